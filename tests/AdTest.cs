/*
 * Checks the ad web views the game creates, through WebViewObject.Live: which URLs are visible on
 * the menu and on a floor, and their margins in left, top, right, bottom order. It also checks
 * that a pause and resume logs the IMobile interstitial, except while the shop or a video is up.
 * GameTest.Dispose puts back the screen sizes changed here after each test.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>
/// Job 18: the ad views and the interstitial on resume.
/// </summary>
public class AdTest : GameTest
{
    [Fact]
    public void BannersShowHideInTransitionsAndAreRebuiltOnResumeWithAnInterstitial()
    {
        Boot();
        Save.Stage.EnterLevel = 1;
        Play("press Start", "wait 2");
        // Ordering by URL length makes the check independent of the order of Live; each expected
        // array lists the shorter URL first.
        Assert.Equal(new[] { Define.URL_AD_BANNER_MENU, Define.URL_AD_HALF_BANNER_MENU }, VisibleAds().OrderBy(u => u.Length));
        WebViewObject banner = View("AdBanner");
        Assert.Equal(new[] { 1750, 0, 0, 0 }, banner.Margins);
        Assert.Equal(new[] { 400, 0, 1020, 830 }, View("AdHalfBannerMenu").Margins);

        string log = Play("pause", "resume");
        Assert.Contains("[IMobile] show " + Define.INST_SID_FORE, log);
        // After the resume, the banner seen before is no longer in Live, yet two ads are visible
        // again.
        Assert.DoesNotContain(banner, WebViewObject.Live);
        Assert.Equal(2, VisibleAds().Length);

        Play("press Support", "press SupportTwitter", "wait 0.2");
        Assert.Empty(VisibleAds());
        Play("wait 2", "press Start", "press ConfirmYes", "wait 7");
        Assert.Equal(new[] { Define.URL_AD_BANNER_GAME, Define.URL_AD_HALF_BANNER }, VisibleAds().OrderBy(u => u.Length));
        Assert.Equal(new[] { 0, 178, 1706, 432 }, View("AdHalfBanner").Margins);
        Assert.Contains("[IMobile] show " + Define.INST_SID_FORE, Play("pause", "resume"));
    }

    [Fact]
    public void SmallScreenRectanglesAndNoInterstitialWhileTheShopOrAVideoIsUp()
    {
        Screen.width = 1280;
        Screen.height = 720;
        Boot();
        Save.Stage.EnterLevel = 1;
        Play("press Start", "wait 2", "press Start");
        Assert.Equal(new[] { 16, 110, 656, 110 }, View("AdSelect").Margins);
        Play("press ConfirmYes", "wait 1");
        // AdLoad has left and right margins of 340 each, so on a 1280-wide screen it is centred
        // and 600 pixels wide.
        Assert.Equal(new[] { 340, 110, 340, 110 }, View("AdLoad").Margins);

        Screen.width = 1920;
        Screen.height = 1080;
        Boot();
        Play("press Start", "wait 2", "press Shop");
        Assert.DoesNotContain("[IMobile]", Play("pause", "resume"));

        VideoManager.Weight = new[] { 1, 0 };
        Play("press ShopClose", "press Support", "press SupportVideo");
        // With isShowing set, a Unity Ads video counts as on screen during the pause and resume;
        // Dispose sets it back to false.
        Advertisement.isShowing = true;
        Assert.DoesNotContain("[IMobile]", Play("pause", "resume"));
    }

    [Fact]
    public void TheHalfBannerOfATallerScreenIsOffsetByHalfTheExtraHeight()
    {
        Screen.width = 1280;
        Screen.height = 800;
        Boot();
        Play("press Start", "wait 3");
        // At 1280 wide, a 16:9 screen is 720 tall, so 800 leaves 80 extra. The bottom of 328 is
        // two thirds of the 1920x1080 value 432 (288), plus half the extra (40).
        Assert.Equal(new[] { 0, 158, 1138, 328 }, View("AdHalfBanner").Margins);
    }

    /// <summary>
    /// Takes the view of that name added to Live most recently, and throws when there is none.
    /// </summary>
    private static WebViewObject View(string name)
    {
        return WebViewObject.Live.Last(v => v.Name == name);
    }
}
