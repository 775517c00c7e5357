// Stand-in for the analytics service: an event is one log line.
using UnityEngine;

public static class CustomAnalytics
{
    public static void logDesignEvent(string eventName) => Debug.Log("Analytics: " + eventName);
}
