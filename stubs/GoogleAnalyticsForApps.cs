// Stand-in for the Google Analytics for apps client: hits are kept, never sent.
using System;
using System.Collections.Generic;

public class GoogleAnalyticsForApps
{
    public static List<string> Hits = new List<string>();

    public GoogleAnalyticsForApps(string profileId, string appName, string version, UnityEngine.MonoBehaviour owner)
    {
        Console.WriteLine("[Analytics] New " + profileId + " " + appName);
    }

    private void Hit(string hit)
    {
        Console.WriteLine("[Analytics] " + hit);
        Hits.Add(hit);
    }

    public void TrackSession(bool start)
    {
        Hit("session " + (start ? "start" : "end"));
    }

    public void TrackAppview(string screen)
    {
        Hit("appview " + screen);
    }

    public void TrackEvent(string category, string label, string action, int value)
    {
        Hit("event " + category + " " + label + " " + action + " " + value);
    }
}
