// Plain stand-in for the AppsFlyer attribution API as called by src/ (not the SDK): events are
// only logged.
using System.Collections.Generic;
using System.Linq;

public static class AppsFlyer
{
    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        string values = eventValues == null
            ? ""
            : string.Join(", ", eventValues.Select(pair => pair.Key + "=" + pair.Value));
        UnityEngine.Debug.Log("AppsFlyer event '" + eventName + "' {" + values + "}");
    }
}
