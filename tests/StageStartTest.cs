/*
 * Covers starting a floor from the menu, where a loading screen with its ad holds the physics for
 * about five seconds before the floor name and game ads appear, and a retry that reloads without
 * the loading ad; a second test checks the life recovery timer text.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Job 6: the stage start.
/// </summary>
public class StageStartTest : GameTest
{
    [Fact]
    public void MenuStartShowsTheLoadingAdForFiveSecondsAndRetryStartsStraight()
    {
        Boot();
        Save.Stage.EnterLevel = 1;
        Save.Stage.ReleaseLevel = 2;
        Play("press Start", "wait 2", "press Start", "press ConfirmYes", "wait 1");
        Assert.Equal("stage2", Application.loadedLevelName);
        // Starting the floor writes a thumbnail file for that level under the save folder.
        Assert.True(File.Exists(Path.Combine(SaveFolder, "StageThumbnail", "Level2")));
        Assert.Equal(2, Save.Stage.EnterLevel);
        Play("wait 4");
        Assert.NotNull(Find("Loading"));
        Assert.Equal(new[] { Define.URL_AD_RECTANGLE_LOADING }, VisibleAds());
        // The treasure's body sleeps while the loading screen covers the stage and wakes once it
        // closes.
        Assert.True(Find("Treasure").GetComponent<Rigidbody2D>().IsSleeping());
        Assert.Null(Find("StageName"));

        Play("wait 2");
        Assert.Null(Find("Loading"));
        Assert.False(Find("Treasure").GetComponent<Rigidbody2D>().IsSleeping());
        Assert.Equal("FLOOR\n2", TextOf("StageName"));
        Assert.Equal(SoundManager.Bgm.Game, Singleton<SoundManager>.Instance.PlayingBgm);
        Assert.Equal(new[] { Define.URL_AD_BANNER_GAME, Define.URL_AD_HALF_BANNER }, VisibleAds());

        string log = Play("press Retry", "press RetryYes", "wait 1");
        Assert.Contains("scene stage2", log);
        Assert.DoesNotContain("AdLoad True", log);
        Assert.Equal("FLOOR\n2", TextOf("StageName"));
        Assert.Equal("5/6", TextOf("Life"));
    }

    [Fact]
    public void LifeCountdownIsPaddedToTwoDigits()
    {
        Boot();
        Play("press Start", "wait 2");
        Assert.Equal("6/6", TextOf("Life"));
        Assert.Equal("--:--", TextOf("LifeTime"));
        Life.SubLife();
        // Moving the stamp 55 seconds back leaves 245 seconds, shown as (4:05) with the seconds
        // padded to two digits.
        Save.Game.TimeStampLife = Life.NowTime.Ticks - TimeSpan.FromSeconds(55).Ticks;
        Play("wait 0.1");
        Assert.Equal(245, Life.LifeRestSec);
        Assert.Equal("5/6", TextOf("Life"));
        Assert.Equal("(4:05)", TextOf("LifeTime"));
    }
}
