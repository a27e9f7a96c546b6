/*
 * Checks the floor menu after a first-run clear of floor 1: the colours, locks and thumbnails of
 * the list, the life texts, and selection by press or drag. It also covers the confirm dialog with
 * its rectangle ad, the order of the back key and starting a floor. The second test checks which
 * floor is preselected from the saved levels.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Job 3: the floor menu.
/// </summary>
public class MenuTest : GameTest
{
    [Fact]
    public void ListsTheFloorsSelectsByTapOrDragAndStartsAfterConfirming()
    {
        // Floor 1 cleared on the first run: floors 1 and 2 released, floor 1 entered.
        Boot();
        Play("press Start", "wait 2", "press HelpClose", "move Treasure 0 0.5", "press ClearMenu", "wait 2");
        // Only MenuStageFloor objects that have a Menu are taken, ordered by Index, which yields
        // the three floors.
        MenuStageFloor[] floors = Object.FindObjectsOfType<MenuStageFloor>().Where(f => f.Menu != null).OrderBy(f => f.Index).ToArray();
        // Floors 1 and 2 are expected with red names and floor 3 with gray. Lock is inactive only
        // on floor 1, and only floor 1, the one played, has a thumbnail.
        Assert.Equal(new[] { Color.red, Color.red, Color.gray }, floors.Select(f => f.Text.color));
        Assert.Equal(new[] { false, true, true }, floors.Select(f => f.Lock.activeSelf));
        Assert.Equal(new[] { true, false, false }, floors.Select(f => f.Thumbnail.sprite != null));
        string log = Play("look");
        Assert.Contains("text Life: 6\n", log);
        Assert.Contains("text LifeTime: FULL", log);
        Assert.Contains("button Start: pressable", log);

        // Floor 3 is not released yet.
        Assert.Contains("button Start: not pressable", Play("press FloorScroll/3", "wait 1", "look"));
        Play("drag FloorScroll/3 300");
        Assert.Equal(888, Find("Content").GetComponent<RectTransform>().anchoredPosition.y);

        log = Play("press FloorScroll/1", "look");
        // The output of look writes the newline as the two characters \n, whereas TextOf gives the
        // real newline.
        Assert.Contains("text ConfirmText: FLOOR1\\nに挑戦しますか？", log);
        Assert.Contains(Define.URL_AD_RECTANGLE_SELECT, VisibleAds());
        // The first back closes the confirm dialog and its rectangle ad, the next opens the exit
        // dialog, and one more closes it before OtherApp opens the app wall.
        log = Play("back", "look");
        Assert.DoesNotContain("ConfirmText", log);
        Assert.DoesNotContain("ExitYes", log);
        Assert.DoesNotContain(Define.URL_AD_RECTANGLE_SELECT, VisibleAds());
        Assert.Contains("button ExitYes", Play("back", "look"));
        Assert.Contains("[Plugins] OpenWall " + Define.APP_PROMO_KEY, Play("back", "press OtherApp"));
        Assert.Contains("scene stage1", Play("press Start", "press ConfirmYes", "wait 1"));
    }

    [Fact]
    public void SelectsTheLastFloorPlayedOrTheNewestReleasedOneWithinTheList()
    {
        // Every floor cleared: ReleaseLevel 4 is past the three floors.
        Boot();
        // ReleaseLevel 4 is past the three floors, so the preselected floor is kept at 3.
        Save.Stage.EnterLevel = 3;
        Save.Stage.ClearLevel = 3;
        Save.Stage.ReleaseLevel = 4;
        Play("press Start", "wait 2", "press Start");
        Assert.Equal("FLOOR3\nに挑戦しますか？", TextOf("ConfirmText"));

        // Floor 1 left uncleared: the menu comes back to it.
        Play("press ConfirmNo", "press FloorScroll/1", "wait 1", "press FloorScroll/1", "press ConfirmYes", "wait 7");
        Assert.Equal("stage1", Application.loadedLevelName);
        Play("press ReturnTop", "press ReturnYes", "wait 2", "press Start");
        Assert.Equal("FLOOR1\nに挑戦しますか？", TextOf("ConfirmText"));
    }
}
