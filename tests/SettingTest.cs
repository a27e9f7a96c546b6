/*
 * Checks that switching sound and push notifications off in the settings panel mutes the menu BGM
 * and sound effects, that a fresh Boot keeps both choices, and that sound comes back when switched
 * on again.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Job 15: the settings.
/// </summary>
public class SettingTest : GameTest
{
    [Fact]
    public void SoundAndPushOffSilenceAndAreKeptAfterClose()
    {
        Boot();
        Save.Stage.EnterLevel = 1;
        string log = Play("press Start", "wait 2", "press Setting", "press SoundOn", "press PushOn", "look", "press SettingClose");
        Assert.Contains("button SoundOff: pressable", log);
        Assert.Contains("button PushOff: pressable", log);
        Assert.Contains("[ParsePush] SetPush False", log);
        Assert.Equal(0, Source("bgm", 1).volume);
        // The close press must not start the cancel effect while sound is off.
        Assert.False(Source("se", (int)SoundManager.Se.Cancel).isPlaying);

        Boot();
        log = Play("press Start", "wait 2", "press Setting", "look");
        Assert.Contains("button SoundOff: pressable", log);
        Assert.Contains("button PushOff: pressable", log);
        Assert.Contains("[ParsePush] SetPush False", log);
        Assert.Equal(0, Source("bgm", 1).volume);
        Play("press SoundOff", "wait 1");
        Assert.Equal(1, Source("bgm", 1).volume);
    }

    /// <summary>
    /// The index is the position among the AudioSource components on the named child, so callers
    /// cast an Se value to pick an effect.
    /// </summary>
    private static AudioSource Source(string holder, int index)
    {
        return Singleton<SoundManager>.Instance.transform.FindChild(holder).GetComponents<AudioSource>()[index];
    }
}
