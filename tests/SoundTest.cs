/*
 * Follows one SoundManager across the title, menu and stage scenes, checking the fade-in volume of
 * each BGM slot and the start effect, and that the same instance survives every scene load.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Job 20: BGM and sound effects.
/// </summary>
public class SoundTest : GameTest
{
    [Fact]
    public void EachSceneFadesItsBgmInOnOneSoundManager()
    {
        Boot();
        Save.Stage.EnterLevel = 1;
        SoundManager sound = Singleton<SoundManager>.Instance;
        Play("wait 0.2");
        Assert.Equal(SoundManager.Bgm.Top, sound.PlayingBgm);
        // Volumes are compared to three decimal places while the title BGM is still fading in.
        Assert.Equal(7 / 15f, Bgm(0).volume, 3);
        Play("wait 1", "press Start", "wait 0.2");
        Assert.Equal(8 / 15f, Bgm(0).volume, 3);
        Assert.True(Source("se", (int)SoundManager.Se.Start).isPlaying);

        Play("wait 0.4");
        Assert.False(Bgm(0).isPlaying);
        Play("wait 2");
        Assert.Same(sound, Singleton<SoundManager>.Instance);
        // Only one SoundManager may exist after the menu loads.
        Assert.Single(Object.FindObjectsOfType<SoundManager>());
        Assert.Equal(SoundManager.Bgm.Menu, sound.PlayingBgm);
        Assert.Equal(1, Bgm(1).volume);

        Play("press Start", "press ConfirmYes", "wait 7");
        Assert.Same(sound, Singleton<SoundManager>.Instance);
        Assert.Equal(SoundManager.Bgm.Game, sound.PlayingBgm);
        Assert.False(Bgm(1).isPlaying);
        Assert.Equal(1, Bgm(2).volume);
    }

    private static AudioSource Bgm(int index)
    {
        return Source("bgm", index);
    }

    private static AudioSource Source(string holder, int index)
    {
        // The index is the AudioSource's position on the named child; here BGM slots 0, 1 and 2
        // hold the title, menu and game tracks.
        return Singleton<SoundManager>.Instance.transform.FindChild(holder).GetComponents<AudioSource>()[index];
    }
}
