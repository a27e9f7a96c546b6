// Stand-in for the Unity Ads SDK: every video plays to the end at once.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Finished,
        Skipped,
        Failed
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool isSupported = true;
        public static bool isShowing;
        public static string AppId;

        public static void Initialize(string appId, bool testMode)
        {
            Console.WriteLine("[UnityAds] Initialize " + appId);
            AppId = appId;
        }

        public static bool IsReady()
        {
            Console.WriteLine("[UnityAds] IsReady");
            return AppId != null;
        }

        public static void Show(string placement, ShowOptions options)
        {
            Console.WriteLine("[UnityAds] Show " + placement);
            isShowing = true;
            // Calls back inside Show, always Finished; the real SDK calls back once the ad closes.
            options?.resultCallback?.Invoke(ShowResult.Finished);
            isShowing = false;
        }
    }
}
