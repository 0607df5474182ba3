// Stand-in for Unity Analytics, which is not reached here: a custom event is logged.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Debug.Log("[unity analytics] " + customEventName + " " + SdkLog.Format(eventData));
        }
    }
}
