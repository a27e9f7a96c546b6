/*
 * Empties the lives with TimeStampLife set to now, so none come back, and checks that Start on the
 * menu offers a video in place of the confirm dialog. Watching the video fills the lives and
 * stamps TimeStampMovie. Within the cooldown, the offer is locked and shows the time left.
 */
using Xunit;

/// <summary>
/// Job 13: a video for full lives.
/// </summary>
public class MovieTest : GameTest
{
    [Fact]
    public void WithNoLivesStartOffersAVideoThatFillsTheLives()
    {
        Boot();
        Save.Stage.EnterLevel = 1;
        Save.Game.Life = 0;
        Save.Game.TimeStampLife = Life.NowTime.Ticks;

        string log = Play("press Start", "wait 2", "press Start", "look");
        Assert.Contains("text Life: 0", log);
        Assert.Contains("button MovieYes: pressable", log);
        Assert.Contains("ad AdMovie:", log);
        Assert.DoesNotContain("button ConfirmYes", log);

        log = Play("press MovieYes", "look");
        // Either Unity Ads or AdColony may show the video, so both log lines are accepted.
        Assert.Matches(@"\[UnityAds\] Show|\[AdColony\] ShowV4VC", log);
        Assert.Contains("text Life: 6", log);
        Assert.DoesNotContain("ad AdMovie:", log);
        // The BGM config volume is back at 1 after the video.
        Assert.Equal(1f, Singleton<SoundManager>.Instance.BgmConfigVolume);

        Boot();
        Assert.Equal(6, Save.Game.Life);
        Assert.True(Save.Game.TimeStampMovie > 0);
    }

    [Fact]
    public void WithinTheCooldownTheOfferIsLockedWithTheTimeLeft()
    {
        Boot();
        Save.Stage.EnterLevel = 1;
        Save.Game.Life = 0;
        Save.Game.TimeStampLife = Life.NowTime.Ticks;
        MenuMovie.Interval = 1800;
        Play("press Start", "wait 2");
        // With an Interval of 1800 and the last video 1000 seconds ago, 800 seconds remain, shown
        // as 13 minutes and 20 seconds.
        Save.Game.TimeStampMovie = Life.NowTime.Ticks - 1000 * System.TimeSpan.TicksPerSecond;
        string log = Play("press Start", "look");
        Assert.Contains("button MovieYes: not pressable", log);
        Assert.Equal(string.Format(Define.TEXT_MENU_MOVIE_REST_TIME, 13, 20), TextOf("MovieText"));
    }
}
