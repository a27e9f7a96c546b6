/*
 * Checks that Next after clearing floor 1 loads floor 2 through the loading ad, keeps all six
 * lives and leaves the penalty set for the uncleared floor 2.
 */
using Xunit;

/// <summary>
/// Job 10: Next after a clear.
/// </summary>
public class NextTest : GameTest
{
    [Fact]
    public void NextLoadsTheNextFloorThroughTheLoadingScreenWithoutTakingALife()
    {
        Boot();
        Play("press Start", "wait 2", "press HelpClose", "move Treasure 0 0.5");

        string log = Play("press Next", "wait 1", "look");
        Assert.Contains("scene stage2", log);
        Assert.Contains("ad AdLoad:", log);
        Assert.DoesNotContain("ad AdClear:", log);

        log = Play("wait 6", "look");
        Assert.Contains("text StageName: FLOOR\\n2", log);
        Assert.Contains("text Life: 6/6", log);
        Assert.True(Save.Game.Penalty);
    }
}
