// Stand-in for the AppsFlyer SDK, which is not reached here: what it is given is logged.
using System.Collections.Generic;
using UnityEngine;

public static class AppsFlyer
{
    public static void setAppsFlyerKey(string key) { Debug.Log("[appsflyer] key " + key); }

    public static void setAppID(string appId) { Debug.Log("[appsflyer] app id " + appId); }

    public static void init(string devKey, string callbackObject) { Debug.Log("[appsflyer] init " + devKey + ", callbacks to " + callbackObject); }

    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        Debug.Log("[appsflyer] event " + eventName + " " + SdkLog.Format(eventValues));
    }
}
