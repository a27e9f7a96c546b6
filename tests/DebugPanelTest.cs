/*
 * Presses each debug panel button on the menu and checks its effect on LifeManager, the scheduled
 * notifications and the save. Boot is used to read the save back wherever the effect must reach
 * the disk.
 */
using System;
using Xunit;

/// <summary>
/// Job 24: the debug panel.
/// </summary>
public class DebugPanelTest : GameTest
{
    [Fact]
    public void ClockLivesNotificationAndMovieStamp()
    {
        Boot();
        Save.Stage.EnterLevel = 1;
        Play("press Start", "wait 2");
        // The NowTime text, parsed with DateTime.Parse, must lie within 1.1 seconds of the
        // LifeManager clock.
        Assert.InRange((Life.NowTime - DateTime.Parse(TextOf("NowTime"))).TotalSeconds, 0, 1.1);
        Play("press DebugLifeDown", "press DebugLifeDown");
        Assert.Equal(4, Life.Life);
        Play("press DebugLifeFull");
        Assert.Equal(6, Life.Life);

        // DebugNotify is expected to schedule the local notification 30 seconds after NowTime,
        // keyed by its number and given in Unix milliseconds.
        long due = new DateTimeOffset(Life.NowTime.AddSeconds(30)).ToUnixTimeMilliseconds();
        Play("press DebugNotify");
        Assert.Equal(due, Plugins.Notifications[Define.LOCAL_NOTIFICATION_NO]);
        Play("press DebugNotifyCancel");
        Assert.Empty(Plugins.Notifications);

        // The stamp is saved first, so only the reset can bring the saved value back to 0.
        Save.Game.TimeStampMovie = Life.NowTime.Ticks;
        Save.Save();
        Play("press DebugMovieReset");
        Boot();
        Assert.Equal(0, Save.Game.TimeStampMovie);
    }

    [Fact]
    public void ReleaseAllReviewSetupAndResetRewriteTheSave()
    {
        Boot();
        Save.Stage.EnterLevel = 1;
        Play("press Start", "wait 2", "press DebugReleaseAll", "wait 1");
        Assert.Equal(3, Save.Stage.ReleaseLevel);

        Save.Config.IsReview = true;
        // DebugReview is pressed up to three times, stopping once EnterLevel is 2. The result must
        // be floor 2 cleared, floor 3 released and IsReview false.
        for (int i = 0; i < 3 && Save.Stage.EnterLevel != 2; i++)
        {
            Play("press DebugReview", "wait 1");
        }
        Assert.Equal(2, Save.Stage.ClearLevel);
        Assert.Equal(3, Save.Stage.ReleaseLevel);
        Assert.False(Save.Config.IsReview);

        Play("press DebugReset", "wait 1");
        Assert.Equal("stage1", UnityEngine.Application.loadedLevelName);
        Assert.Equal(1, Save.Stage.ReleaseLevel);
    }
}
