/*
 * Opens the help panel on the menu and on floor 1 and checks that the half banner hides while the
 * panel is open and returns after HelpClose. It also checks that the back key closes the floor
 * help without opening the retry dialog.
 */
using Xunit;

/// <summary>
/// Job 17: the help panel.
/// </summary>
public class HelpTest : GameTest
{
    [Fact]
    public void MenuHelpHidesTheHalfBannerUntilClosed()
    {
        Boot();
        Save.Stage.EnterLevel = 1;
        Play("press Start", "wait 2", "press Help");
        Assert.NotNull(Find("HelpPanel"));
        Assert.DoesNotContain(Define.URL_AD_HALF_BANNER_MENU, VisibleAds());
        Play("press HelpClose");
        Assert.Null(Find("HelpPanel"));
        Assert.Contains(Define.URL_AD_HALF_BANNER_MENU, VisibleAds());
    }

    [Fact]
    public void FloorHelpHidesTheHalfBannerUntilClosed()
    {
        Floor();
        Assert.Contains(Define.URL_AD_HALF_BANNER, VisibleAds());
        Play("press Help");
        Assert.DoesNotContain(Define.URL_AD_HALF_BANNER, VisibleAds());
        Play("press HelpClose");
        Assert.Contains(Define.URL_AD_HALF_BANNER, VisibleAds());
    }

    [Fact]
    public void TheBackKeyClosesTheFloorHelpAndOpensNothingElse()
    {
        Floor();
        Play("press Help", "back");
        Assert.Null(Find("HelpPanel"));
        Assert.Null(Find("RetryPanel"));
    }

    /// <summary>
    /// With EnterLevel 1, Start stops at the menu instead of going straight into floor 1. The floor
    /// is then entered through the confirm dialog, with 7 seconds allowed for it to come up.
    /// </summary>
    private void Floor()
    {
        Boot();
        Save.Stage.EnterLevel = 1;
        Play("press Start", "wait 2", "press Start", "press ConfirmYes", "wait 7");
    }
}
