// Stand-in for the device's native plug-in.
using System;
using System.Collections.Generic;

public static class Plugins
{
    public static string[] LastAlert;
    public static string ReviewAppId;
    public static string WallKey;
    public static Dictionary<int, long> Notifications = new Dictionary<int, long>();

    public static int GetDeviceScreenWidth()
    {
        Console.WriteLine("[Plugins] GetDeviceScreenWidth");
        // Always 360, unlike the device's real width.
        return 360;
    }

    public static void ShowAlert(string title, string message, string yes, string no, string objectName, string methodName)
    {
        Console.WriteLine("[Plugins] ShowAlert " + title);
        // Only recorded: no dialog shows and methodName is never called back.
        LastAlert = new string[] { title, message, yes, no, objectName, methodName };
    }

    public static void ShowReviewPage(string appId)
    {
        Console.WriteLine("[Plugins] ShowReviewPage " + appId);
        ReviewAppId = appId;
    }

    public static void OpenWall(string key)
    {
        Console.WriteLine("[Plugins] OpenWall " + key);
        WallKey = key;
    }

    public static void SendLocalNotification(long unixMilliseconds, int no, string title, string message)
    {
        Console.WriteLine("[Plugins] SendLocalNotification " + no);
        Notifications[no] = unixMilliseconds;
    }

    public static void CancelLocalNotification(int no)
    {
        Console.WriteLine("[Plugins] CancelLocalNotification " + no);
        Notifications.Remove(no);
    }
}
