/*
 * Checks the first start: Start passes through the menu into floor 1 without the loading ad. It
 * saves a screenshot and a floor 1 thumbnail, records EnterLevel 1 and opens the help. A second
 * start then stays on the menu.
 */
using System.IO;
using Xunit;

/// <summary>
/// Job 2: the first run.
/// </summary>
public class FirstRunTest : GameTest
{
    [Fact]
    public void FirstStartPlaysFloorOneWithCaptureNoLoadingAndTheHelp()
    {
        Boot();
        string log = Play("press Start", "wait 2", "look");
        Assert.Contains("scene menu\n", log);
        Assert.Contains("scene stage1\n", log);
        Assert.DoesNotContain("SetVisibility AdLoad True", log);
        Assert.True(File.Exists(Path.Combine(SaveFolder, "ss.png")));
        Assert.True(File.Exists(Path.Combine(SaveFolder, "StageThumbnail", "Level1")));
        Assert.Equal(1, Save.Stage.EnterLevel);
        Assert.Contains("button HelpClose: pressable", log);
        // With the help open, the floor's half banner is not visible.
        Assert.DoesNotContain(Define.URL_AD_HALF_BANNER, VisibleAds());

        // Once floor 1 is entered, a restart stays on the menu.
        Boot();
        log = Play("press Start", "wait 2");
        Assert.DoesNotContain("scene stage1", log);
        Assert.Equal("menu", UnityEngine.Application.loadedLevelName);
    }
}
