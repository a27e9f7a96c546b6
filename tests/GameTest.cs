using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine is global state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, with an empty save folder, and plays commands on it.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected static readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "tower-tests-" + Environment.ProcessId);

    private readonly TextWriter _Console = Console.Out;
    private readonly StringWriter _Output = new StringWriter();

    protected GameTest()
    {
        if (Directory.Exists(SaveFolder)) Directory.Delete(SaveFolder, true);
        Directory.CreateDirectory(SaveFolder);
        Console.SetOut(_Output);
    }

    public void Dispose()
    {
        Console.SetOut(_Console);
        Host.Reset();
        // What a test may change outside the save goes back as a fresh install has it.
        Screen.width = 1920;
        Screen.height = 1080;
        MenuMovie.Interval = Define.MOVIE_INTERVAL_SEC;
        VideoManager.Weight = new[] { 100, 100 };
        Soomla.Store.StoreInventory.SetItemBalance(Define.PURCHASE_ITEM_ID, 0);
        UnityEngine.Advertisements.Advertisement.isShowing = false;
    }

    /// <summary>
    /// A fresh start of the app on the same save folder, at the title screen.
    /// </summary>
    protected void Boot()
    {
        Host.Reset();
        GameManager.StageIndex = -1;
        GameManager.RetryCount = 0;
        StageInit.ShowLoad = false;
        UIHelper.IsShowUI = false;
        AdBanner.Reset();
        AdHalfBanner.Reset();
        AdHalfBannerMenu.Reset();
        AdRectangle.Reset();
        Program.Setup(SaveFolder);
        Host.Load("top");
        Host.Frame();
    }

    /// <summary>
    /// Runs the commands and returns what they printed.
    /// </summary>
    protected string Play(params string[] commands)
    {
        int from = _Output.GetStringBuilder().Length;
        foreach (string command in commands)
        {
            Program.Command(command);
        }
        return _Output.ToString().Substring(from);
    }

    protected static SaveManager Save
    {
        get { return Singleton<SaveManager>.Instance; }
    }

    protected static LifeManager Life
    {
        get { return Singleton<LifeManager>.Instance; }
    }

    protected static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    protected static string TextOf(string name)
    {
        return Find(name).GetComponent<Text>().text;
    }

    protected static string[] VisibleAds()
    {
        return WebViewObject.Live.Where(v => v.IsVisible).Select(v => v.Url).ToArray();
    }
}
