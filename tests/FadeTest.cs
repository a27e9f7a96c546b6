/*
 * Checks that scene changes fade out and in, that taps during a fade are ignored, and that a fade
 * started from another fade's callback still runs its own callback.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Job 21: the fades between scenes.
/// </summary>
public class FadeTest : GameTest
{
    [Fact]
    public void ScenesFadeOutAndInAndIgnoreTapsMeanwhile()
    {
        GoogleAnalyticsForApps.Hits.Clear();
        Boot();
        Save.Stage.EnterLevel = 1;
        Play("press Start", "wait 0.2", "press Start");
        // At 0.2 seconds into the fade out, the overlay alpha rounds to 0.5. Only one session end
        // has been sent, so the second Start did nothing.
        Assert.Equal(0.5f, GUI.color.a, 1);
        Assert.Single(GoogleAnalyticsForApps.Hits, "session end");

        Play("wait 0.5", "press Start");
        Assert.Equal("menu", Application.loadedLevelName);
        Assert.Null(Find("Confirm"));
        Play("wait 1");
        Assert.Equal(0, GUI.color.a);
        Play("press Start");
        Assert.NotNull(Find("Confirm"));
    }

    [Fact]
    public void AFadeStartedByAFinishedFadeKeepsItsOwnCallback()
    {
        Boot();
        bool faded_in = false;
        // BlackIn starts inside BlackOut's callback. faded_in turns true only if that inner fade
        // runs its own callback within the 1.5 seconds waited.
        Singleton<FadeManager>.Instance.BlackOut(0.5f, () =>
            Singleton<FadeManager>.Instance.BlackIn(0.5f, () => faded_in = true));
        Play("wait 1.5");
        Assert.True(faded_in);
    }
}
