// Stand-in for the native ad web view plug-in: no page is fetched.
using System;
using System.Collections.Generic;

public class WebViewObject
{
    public static List<WebViewObject> Live = new List<WebViewObject>();

    public string Name;
    public string Url;
    public int[] Margins = new int[4];
    public bool IsVisible { get; private set; }

    /// <summary>
    /// Here the callback is dropped and never called, while the plug-in passes it the messages sent
    /// from the loaded page.
    /// </summary>
    public void Init(string name, Action<string> callback)
    {
        Console.WriteLine("[WebView] Init " + name);
        Name = name;
        Live.Add(this);
    }

    public void SetAd()
    {
        Console.WriteLine("[WebView] SetAd " + Name);
    }

    public void LoadURL(string url)
    {
        Console.WriteLine("[WebView] LoadURL " + Name + " " + url);
        Url = url;
    }

    public void SetMargins(int left, int top, int right, int bottom)
    {
        Margins = new int[] { left, top, right, bottom };
        Console.WriteLine("[WebView] SetMargins " + Name + " " + string.Join(",", Margins));
    }

    public void SetVisibility(bool visible)
    {
        Console.WriteLine("[WebView] SetVisibility " + Name + " " + visible);
        IsVisible = visible;
    }

    public void Reload()
    {
        Console.WriteLine("[WebView] Reload " + Name);
    }

    public void OnDestroy()
    {
        Console.WriteLine("[WebView] OnDestroy " + Name);
        Live.Remove(this);
    }
}
