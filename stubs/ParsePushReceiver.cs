// Stand-in for the Parse push notification receiver.
using System;

public static class ParsePushReceiver
{
    public static bool PushOn;

    public static void SetPush(bool on)
    {
        Console.WriteLine("[ParsePush] SetPush " + on);
        PushOn = on;
    }
}
