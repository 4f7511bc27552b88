// Stand-in for Facebook sign-in (FaceBLogin and Facebook.Unity.FB): nobody is signed in unless a
// test sets FB.IsLoggedIn.
public class FaceBLogin
{
    public static FaceBLogin faceBLoginScript = new FaceBLogin();

    public void InitializeFaceB() { }
}

namespace Facebook.Unity
{
    public static class FB
    {
        public static bool IsLoggedIn { get; set; }
    }
}
