// Stand-in for in-app purchases: the store starts, and nothing is ever bought.
public class IAPmanager
{
    public static IAPmanager Instance = new IAPmanager();

    public void InitializeIAPmanager() { }
}
