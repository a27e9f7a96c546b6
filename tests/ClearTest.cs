/*
 * Plays clears of floor 1 and floor 3 and checks what each clear shows, whether the review prompt
 * appears in place of Next and the clear ad, and what a new Boot reads back from the save. The
 * review prompt is expected only on the first clear of floor 3 while IsReview is false. Opening
 * the store sets IsReview; closing the prompt leaves it false.
 */
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs 8 and 9: clearing a floor, and the review prompt after a first clear of a review floor.
/// </summary>
public class ClearTest : GameTest
{
    /// <summary>
    /// Text searched for in the output of look, to tell whether the clear ad view is listed.
    /// </summary>
    private const string ClearAd = "ad AdClear:";

    // Floor 3, the last and a review floor, started from the menu.
    private void StartLastFloor(int clearLevel, bool reviewed)
    {
        Boot();
        Save.Stage.EnterLevel = 3;
        Save.Stage.ClearLevel = clearLevel;
        // ReleaseLevel one past ClearLevel matches what a clear saves, so with clearLevel 2, floor
        // 3 is released but not yet cleared.
        Save.Stage.ReleaseLevel = clearLevel + 1;
        Save.Config.IsReview = reviewed;
        Play("press Start", "wait 2", "press Start", "press ConfirmYes", "wait 7");
    }

    [Fact]
    public void TreasureDownLightsItsIconClearsAndSavesProgress()
    {
        Boot();
        Play("press Start", "wait 2", "press HelpClose");
        Image icon = Find("TreasureIcon/treasure_icon").GetComponent<Image>();
        Assert.Equal(0.2f, icon.color.a);

        // The treasure icon goes from alpha 0.2 to 1, and the clear offers Next, ClearMenu, the
        // clear ad and the clear interstitial.
        string log = Play("move Treasure 0 0.5", "wait 1", "look");
        Assert.Equal(1f, icon.color.a);
        Assert.Contains("button Next: pressable", log);
        Assert.Contains("button ClearMenu: pressable", log);
        Assert.Contains(ClearAd, log);
        Assert.Contains("[IMobile] show " + Define.INST_SID_CLEAR, log);

        // Boot reloads the save, so these checks see only what the clear wrote: floor 1 cleared,
        // floor 2 released and no penalty.
        Boot();
        Assert.Equal(1, Save.Stage.ClearLevel);
        Assert.Equal(2, Save.Stage.ReleaseLevel);
        Assert.False(Save.Game.Penalty);
    }

    [Fact]
    public void FirstClearOfTheLastFloorAsksForAReviewThatOpensTheStore()
    {
        StartLastFloor(2, false);
        string log = Play("move Treasure 0 0.5", "look");
        Assert.Contains("text ReviewComment: " + Define.REVIEW_COMMENT2, log);
        Assert.DoesNotContain("button Next", log);
        Assert.DoesNotContain(ClearAd, log);

        // Opening the store page removes the prompt and brings the clear ad; the saved IsReview
        // becomes true and floor 3 counts as cleared.
        log = Play("press ReviewOpen", "look");
        Assert.Contains("[Plugins] ShowReviewPage " + Define.APP_ID, log);
        Assert.Contains(ClearAd, log);
        Assert.DoesNotContain("ReviewComment", log);
        Boot();
        Assert.True(Save.Config.IsReview);
        Assert.Equal(3, Save.Stage.ClearLevel);
    }

    [Fact]
    public void ClosedReviewBringsTheClearAdAndIsNotAskedOnASecondClear()
    {
        StartLastFloor(2, false);
        Play("move Treasure 0 0.5");
        Assert.Contains(ClearAd, Play("press ReviewClose", "look"));

        // Floor 3 already counts as cleared, so the replay shows no prompt even though IsReview
        // stayed false.
        string log = Play("press ClearMenu", "wait 2", "press Start", "press ConfirmYes", "wait 7",
            "move Treasure 0 0.5", "look");
        Assert.Contains("scene stage3", log);
        Assert.DoesNotContain("ReviewComment", log);
        Assert.Contains(ClearAd, log);
        Assert.False(Save.Config.IsReview);
    }

    [Fact]
    public void NoPromptOnceReviewedAndAReplayedLowerFloorKeepsProgress()
    {
        StartLastFloor(2, true);
        string log = Play("move Treasure 0 0.5", "look");
        Assert.DoesNotContain("ReviewComment", log);
        Assert.Contains(ClearAd, log);

        // Replaying floor 1 after every floor is cleared leaves ClearLevel 3 and ReleaseLevel 4 as
        // they were.
        log = Play("press ClearMenu", "wait 2", "press FloorScroll/1", "wait 1", "press Start",
            "press ConfirmYes", "wait 7", "move Treasure 0 0.5", "look");
        Assert.Contains("scene stage1", log);
        Assert.Contains(ClearAd, log);
        Assert.Equal(3, Save.Stage.ClearLevel);
        Assert.Equal(4, Save.Stage.ReleaseLevel);
    }
}
