/*
 * Checks leaving floor 1 for the menu: the dialog and its ad, then the interstitial and music fade
 * after confirming. It also checks the penalty, which stays set without a clear and is lifted when
 * ClearMenu is used after one.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Job 12: back to the menu from a floor.
/// </summary>
public class ReturnTopTest : GameTest
{
    [Fact]
    public void ConfirmedReturnShowsTheInterstitialFadesTheMusicAndLoadsTheMenu()
    {
        Boot();
        Play("press Start", "wait 2", "press HelpClose");
        // Picks the floor's BGM source from the AudioSources on the bgm object, at the Bgm.Game
        // index.
        AudioSource bgm = Find("SoundManager/bgm").GetComponents<AudioSource>()[(int)SoundManager.Bgm.Game];

        string log = Play("press ReturnTop", "look");
        Assert.Contains("button ReturnYes: pressable", log);
        Assert.Contains("ad AdBack:", log);
        log = Play("press ReturnNo", "look");
        Assert.DoesNotContain("button ReturnYes", log);
        Assert.DoesNotContain("ad AdBack:", log);

        log = Play("press ReturnTop", "press ReturnYes", "wait 0.3");
        Assert.Contains("[IMobile] show " + Define.INST_SID_CLEAR, log);
        // At 0.3 seconds after confirming, the volume must be partway through the fade, between
        // 0.1 and 0.9.
        Assert.InRange(bgm.volume, 0.1f, 0.9f);
        Assert.Contains("scene menu", Play("wait 1"));
        Assert.True(Save.Game.Penalty);
    }

    [Fact]
    public void MenuAfterAClearLiftsThePenaltyWithoutTheDialog()
    {
        Boot();
        Play("press Start", "wait 2", "press HelpClose", "move Treasure 0 0.5");

        string log = Play("press ClearMenu", "wait 1", "look");
        Assert.Contains("scene menu", log);
        Assert.DoesNotContain("ad AdClear:", log);
        Boot();
        Assert.False(Save.Game.Penalty);
    }
}
