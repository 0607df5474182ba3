// Stand-in for the Amplitude SDK, which is not reached here: an event is logged.
using System.Collections.Generic;
using UnityEngine;

public class Amplitude
{
    public static readonly Amplitude Instance = new Amplitude();

    public void logEvent(string evt, IDictionary<string, object> properties)
    {
        Debug.Log("[amplitude] " + evt + " " + SdkLog.Format(properties));
    }
}
