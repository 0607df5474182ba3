// Stand-in for the Facebook SDK, which is not reached here: an app event is logged.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public static class FB
    {
        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            UnityEngine.Debug.Log("[facebook] " + logEvent + " " + SdkLog.Format(parameters));
        }
    }
}
