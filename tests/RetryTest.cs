/*
 * Checks the retry dialog on floor 1. Confirming costs one life and reloads the floor without the
 * loading ad, the back key toggles the dialog, and cancelling costs nothing. With no lives, the
 * video offer replaces the dialog.
 */
using Xunit;

/// <summary>
/// Job 11: retrying a floor.
/// </summary>
public class RetryTest : GameTest
{
    [Fact]
    public void RetryTakesALifeAndReloadsTheFloorWithoutLoadingScreen()
    {
        Boot();
        Play("press Start", "wait 2", "press HelpClose");

        string log = Play("press Retry", "look");
        Assert.Contains("button RetryYes: pressable", log);
        Assert.Contains("ad AdRetry:", log);

        log = Play("press RetryYes", "wait 1", "look");
        Assert.Contains("scene stage1", log);
        Assert.DoesNotContain("ad AdRetry:", log);
        // A retry reloads stage1 directly, so neither the retry ad nor the loading ad is listed,
        // and the life count drops from 6 to 5.
        Assert.DoesNotContain("ad AdLoad:", log);
        Assert.Contains("text Life: 5/6", log);
        Assert.Contains("button Retry: pressable", log);
        Assert.Equal(5, Save.Game.Life);
    }

    [Fact]
    public void BackKeyOpensAndClosesTheDialogAndNoLivesOffersTheVideo()
    {
        Boot();
        Play("press Start", "wait 2", "press HelpClose");

        Assert.Contains("button RetryYes", Play("back", "look"));
        string log = Play("back", "look");
        Assert.DoesNotContain("button RetryYes", log);
        Assert.DoesNotContain("ad AdRetry:", log);
        Assert.Contains("ad AdHalfBanner:", log);
        Play("press Retry", "press RetryNo");
        Assert.Equal(6, Save.Game.Life);

        // TimeStampLife set to now keeps the lives at 0 while Retry is pressed.
        Save.Game.Life = 0;
        Save.Game.TimeStampLife = Life.NowTime.Ticks;
        log = Play("press Retry", "look");
        Assert.DoesNotContain("button RetryYes", log);
        Assert.Contains("button MovieYes: pressable", log);
        Assert.Contains("ad AdMovie:", log);
    }
}
