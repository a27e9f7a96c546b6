/*
 * Checks that SaveManager writes savedata.bin and that a new Boot reads every field back. It also
 * checks that InitData and a file too short to read both give the new-player values, and that
 * saved settings take effect on the menu.
 */
using System;
using System.IO;
using Xunit;

/// <summary>
/// Job 5: save data, and the rules of SaveManager.
/// </summary>
public class SaveTest : GameTest
{
    /// <summary>
    /// Joins the fields in a fixed order so one string compares the whole save: EnterLevel,
    /// ClearLevel, ReleaseLevel, IsBgm, IsPush, IsReview, Life, LifeMax, TimeStampLife,
    /// TimeStampMovie, Penalty.
    /// </summary>
    private static string State()
    {
        SaveManager.StageData s = Save.Stage;
        SaveManager.ConfigData c = Save.Config;
        SaveManager.GameData g = Save.Game;
        return string.Join(" ", s.EnterLevel, s.ClearLevel, s.ReleaseLevel, c.IsBgm, c.IsPush, c.IsReview,
            g.Life, g.LifeMax, g.TimeStampLife, g.TimeStampMovie, g.Penalty);
    }

    [Fact]
    public void ProgressAndSettingsAreReadBackAtTheNextStart()
    {
        Boot();
        Play("press Start", "wait 2", "press HelpClose", "move Treasure 0 0.5", "press ClearMenu", "wait 2");
        Play("press Setting", "press SoundOn", "press PushOn", "press SettingClose");
        Assert.True(File.Exists(Path.Combine(SaveFolder, "savedata.bin")));

        Boot();
        // Expected state: floor 1 entered and cleared, floor 2 released, sound and push off after
        // pressing SoundOn and PushOn, six of six lives, no stamps and no penalty.
        Assert.Equal("1 1 2 False False False 6 6 0 0 False", State());
        string log = Play("press Start", "wait 2", "look");
        Assert.Contains("[ParsePush] SetPush False", log);
        Assert.Contains("button SoundOff: pressable", Play("press Setting", "look"));
    }

    [Fact]
    public void EveryFieldSurvivesARestartAndInitDataWritesANewPlayer()
    {
        Boot();
        long now = DateTime.Now.Ticks;
        Save.Stage.EnterLevel = 3;
        Save.Stage.ClearLevel = 2;
        Save.Stage.ReleaseLevel = 3;
        Save.Config.IsBgm = false;
        Save.Config.IsPush = false;
        Save.Config.IsReview = true;
        Save.Game.Life = 4;
        Save.Game.LifeMax = 12;
        Save.Game.TimeStampLife = now;
        Save.Game.TimeStampMovie = 7;
        Save.Game.Penalty = true;
        Save.Save();
        Boot();
        Assert.Equal("3 2 3 False False True 4 12 " + now + " 7 True", State());

        Save.InitData();
        Boot();
        // The new-player values: nothing entered or cleared, floor 1 released, sound and push on,
        // not reviewed, six of six lives, no stamps and no penalty.
        Assert.Equal("0 0 1 True True False 6 6 0 0 False", State());
    }

    [Fact]
    public void ShortFileReadsAsANewPlayer()
    {
        // Five bytes are too short to read as a save, so Boot falls back to the new-player values.
        File.WriteAllBytes(Path.Combine(SaveFolder, "savedata.bin"), new byte[] { 2, 0, 0, 0, 1 });
        Boot();
        Assert.Equal("0 0 1 True True False 6 6 0 0 False", State());
    }
}
