/*
 * Checks the floor skip panel: sharing on Twitter or watching a video releases the next floor and
 * logs an analytics event, and after a skip the video options stay locked on a cooldown while
 * Twitter stays available.
 */
using Xunit;

/// <summary>
/// Job 14: the floor skip.
/// </summary>
public class SupportTest : GameTest
{
    [Fact]
    public void TwitterReleasesTheNextFloorAndLocksTheSharedCooldown()
    {
        Boot();
        Save.Stage.EnterLevel = 1;
        string log = Play("press Start", "wait 2", "press Support", "look", "press SupportTwitter", "wait 1");
        Assert.Contains("button SupportTwitter: pressable", log);
        Assert.Contains("ad AdMovie: " + Define.URL_AD_RECTANGLE_MOVIE, log);
        Assert.Contains("[OpenURL] https://twitter.com/intent/tweet?text=BRAIN%20TOWER%0A", log);
        Assert.Contains("%0AFLOOR1%0A", log);
        Assert.Contains("event Skip 1 Twitter 0", GoogleAnalyticsForApps.Hits);
        Assert.Contains("scene menu", log);
        Assert.Equal(2, Save.Stage.ReleaseLevel);

        // With the interval set to 300, the wait below covers it, yet the panel still reports 4:59
        // left.
        MenuMovie.Interval = 300;
        log = Play("press Support", "look", "press SupportClose");
        // Using up every life makes the Start press bring up the movie prompt checked below.
        while (Life.Life > 0)
        {
            Life.SubLife();
        }
        log += Play("press Start", "look", "press MovieNo", "wait 300", "press Support");
        Assert.Contains("button SupportVideo: not pressable", log);
        Assert.Contains("text SupportTime: あと4:59で", log);
        Assert.Contains("button MovieYes: not pressable", log);
        Assert.Contains("button SupportTwitter: pressable", Play("look"));
    }

    [Fact]
    public void VideoReleasesTheNextFloorOnlyWhileOneRemains()
    {
        Boot();
        Save.Stage.EnterLevel = 1;
        Play("press Start", "wait 2", "press Support", "press SupportVideo", "wait 1");
        Assert.Contains("event Skip 1 Video 0", GoogleAnalyticsForApps.Hits);
        Assert.Equal(2, Save.Stage.ReleaseLevel);

        // With ReleaseLevel already at 3, another video leaves it unchanged.
        Save.Stage.ReleaseLevel = 3;
        Play("press Support", "press SupportVideo", "wait 1");
        Assert.Equal(3, Save.Stage.ReleaseLevel);
    }
}
