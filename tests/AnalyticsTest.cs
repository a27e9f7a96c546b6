/*
 * Clears the recorded hits and walks from the title through the menu into floor 1 and back to the
 * menu. It then checks the logged tracker creation and the exact hit sequence: a session and
 * screen view for each scene, a Play event on the floor, and a session end on leaving a scene.
 */
using Xunit;

/// <summary>
/// Job 19: analytics sessions, screens and events.
/// </summary>
public class AnalyticsTest : GameTest
{
    [Fact]
    public void EachSceneOpensASessionWithItsScreenAndLeavingClosesIt()
    {
        GoogleAnalyticsForApps.Hits.Clear();
        Boot();
        Save.Stage.EnterLevel = 1;
        string log = Play("press Start", "wait 2", "press Start", "press ConfirmYes", "wait 7", "press ReturnTop", "press ReturnYes", "wait 1");
        Assert.Contains("[Analytics] New UA-XXXXXXXX-X BRAIN TOWER【Android】", log);
        Assert.Equal(new[]
        {
            "session start", "appview Top", "session end",
            "session start", "appview Menu", "session end",
            "session start", "appview Game", "event Play label Level1 0", "session end",
            "session start", "appview Menu",
        }, GoogleAnalyticsForApps.Hits);
    }
}
