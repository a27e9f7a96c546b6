// Stand-in for the AdColony SDK: every reward video is watched to the end.
using System;
using System.Collections.Generic;

public static class AdColony
{
    public static Action<bool, string, int> OnV4VCResult;
    public static Action<bool> OnVideoFinished;
    public static string AppId;
    public static List<string> Zones = new List<string>();

    public static void Configure(string version, string appId, params string[] zoneIds)
    {
        Console.WriteLine("[AdColony] Configure " + appId);
        AppId = appId;
        Zones.AddRange(zoneIds);
    }

    public static bool IsV4VCAvailable(string zoneId)
    {
        Console.WriteLine("[AdColony] IsV4VCAvailable " + zoneId);
        return Zones.Contains(zoneId);
    }

    public static void ShowV4VC(bool popup, string zoneId)
    {
        Console.WriteLine("[AdColony] ShowV4VC " + zoneId);
        // Calls back at once, success, amount 0; the SDK waits until the video ends.
        OnV4VCResult?.Invoke(true, "", 0);
        OnVideoFinished?.Invoke(true);
    }
}
