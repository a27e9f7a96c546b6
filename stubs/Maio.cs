// Stand-in for the maio video ad SDK: every ad is watched to the end.
using System;

public static class Maio
{
    public enum FailReason
    {
        Unknown,
        NetworkConnection,
        AdStockOut
    }

    public static Action<string, int, bool, string> OnFinishedAd;
    public static Action<string> OnClosedAd;
    public static Action<string, FailReason> OnFailed;
    public static string AppId;

    public static void Start(string appId)
    {
        Console.WriteLine("[Maio] Start " + appId);
        AppId = appId;
    }

    public static bool CanShow()
    {
        Console.WriteLine("[Maio] CanShow");
        return AppId != null;
    }

    public static void Show()
    {
        Console.WriteLine("[Maio] Show");
        // Calls back at once; the SDK waits until the ad is closed.
        OnFinishedAd?.Invoke("", 0, false, "");
        OnClosedAd?.Invoke("");
    }
}
