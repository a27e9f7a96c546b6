/*
 * Checks that the stage list shows only released floors, snaps its scroll position to a chosen
 * floor and starts that floor's scene.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Job 23: the stage list.
/// </summary>
public class StageButtonTest : GameTest
{
    [Fact]
    public void TheListOfReleasedFloorsSnapsToTheChosenOneAndStartsIt()
    {
        Boot();
        Save.Stage.EnterLevel = 2;
        Save.Stage.ReleaseLevel = 2;
        string log = Play("press Start", "wait 2", "look");
        Assert.Contains("button stage_select_button [2]: pressable", log);
        Assert.DoesNotContain("button stage_select_button [3]", log);

        CustomScrollRect list = Find("StageList").GetComponent<CustomScrollRect>();
        Play("drag StageList/1 -300");
        // Dragging floor 1 up by 300 leaves the list halfway; pressing it then snaps the list back
        // to position 0.
        Assert.Equal(0.5f, list.verticalNormalizedPosition);
        Play("press StageList/1", "wait 1");
        Assert.Equal(0, list.verticalNormalizedPosition);
        // A fling down past floor 1 comes back to it.
        Play("drag StageList 600", "wait 1");
        Assert.Equal(0, list.verticalNormalizedPosition);
        Play("drag StageList/1 -300", "press StageStart", "wait 1");
        Assert.Equal("stage2", Application.loadedLevelName);
        // Floor 2 maps to StageIndex 1, one below the floor number.
        Assert.Equal(1, GameManager.StageIndex);
    }
}
