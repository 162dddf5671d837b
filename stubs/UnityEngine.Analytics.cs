// Stand-in for Unity Analytics (UnityEngine.Analytics): custom events are printed to the console instead of being sent.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics;

public enum AnalyticsResult
{
    Ok
}

public static class Analytics
{
    public static AnalyticsResult CustomEvent(string eventName, IDictionary<string, object> eventData)
    {
        Console.WriteLine("analytics: " + eventName + string.Concat((eventData ?? new Dictionary<string, object>()).Select(p => " " + p.Key + "=" + p.Value)));
        return AnalyticsResult.Ok;
    }
}
