// Stand-in for the i-mobile interstitial ad plug-in; never calls back.
using System;
using System.Collections.Generic;

public static class IMobileSdkAdsUnityPlugin
{
    public static List<string> ShownSpots = new List<string>();
    public static string Observer;

    public static void addObserver(string gameObjectName)
    {
        Console.WriteLine("[IMobile] addObserver " + gameObjectName);
        Observer = gameObjectName;
    }

    public static void show(string spotId)
    {
        Console.WriteLine("[IMobile] show " + spotId);
        ShownSpots.Add(spotId);
    }
}
