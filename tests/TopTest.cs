/*
 * Checks the title screen: its analytics view and BGM, the back key toggling the exit menu,
 * quitting only after the exit ad's close callback, and Start loading the menu.
 */
using System.Linq;
using Xunit;

/// <summary>
/// Job 1: the title screen.
/// </summary>
public class TopTest : GameTest
{
    [Fact]
    public void StartFadesToTheMenuAndBackOpensTheExitMenuWhoseAdCloseQuits()
    {
        Boot();
        Assert.Contains("appview Top", GoogleAnalyticsForApps.Hits);
        Assert.True(Singleton<SoundManager>.Instance.PlayingBgm == SoundManager.Bgm.Top);

        string log = Play("back", "look");
        Assert.Contains("button ExitYes", log);
        Assert.DoesNotContain("button ExitYes", Play("back", "look"));

        log = Play("back", "press ExitYes");
        Assert.Contains("[IMobile] show " + Define.INST_SID_EXIT, log);
        // Pressing ExitYes only shows the interstitial; the app must not quit until the ad reports
        // it closed.
        Assert.False(UnityEngine.Host.Quit);
        Play("send Top imobileSdkAdsSpotDidClose");
        Assert.True(UnityEngine.Host.Quit);
    }

    [Fact]
    public void StartLoadsTheMenuAfterTheFade()
    {
        Boot();
        Save.Stage.EnterLevel = 1;
        string log = Play("press Start", "wait 1");
        // Leaving the title ends the analytics session.
        Assert.Contains("session end", GoogleAnalyticsForApps.Hits);
        Assert.Contains("scene menu", log);
        Assert.Equal("menu", UnityEngine.Application.loadedLevelName);
    }
}
