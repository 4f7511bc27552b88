// Stand-in for the analytics service: each event is logged through Debug.Log.
using UnityEngine;

public class LogFireBase
{
    public static LogFireBase logFirebaseScript = new LogFireBase();

    public void SetLog(string eventName)
    {
        Debug.Log("analytics: " + eventName);
    }
}
