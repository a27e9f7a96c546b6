/*
 * Checks the share text for each network, pixel scaling against a 1280 by 800 screen, the aspect
 * height offset and the large-phone check.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Job 25: the share texts, screen scaling and device checks.
/// </summary>
public class UtilityTest : GameTest
{
    [Fact]
    public void ShareTextsTellAClearOrAChallenge()
    {
        Boot();
        Save.Stage.ClearLevel = 2;
        Save.Stage.EnterLevel = 2;
        string url = Define.STORE_URL;
        // ClearLevel equals EnterLevel, so the floor reads as cleared; raising EnterLevel to 3
        // turns it into a challenge.
        Assert.Equal("BRAIN TOWER\n" + url + "\nFLOOR2 クリア!\n\n#BRAINTOWER\n#物理ゲーム", Utility.ShareComment(Define.SHARE_TYPE.Twitter));
        Save.Stage.EnterLevel = 3;
        Assert.Equal("BRAIN TOWER " + url + " FLOOR3 挑戦中!", Utility.ShareComment(Define.SHARE_TYPE.Line));
        Assert.Equal("BRAIN TOWER\n" + url, Utility.ShareComment(Define.SHARE_TYPE.Instagram));
    }

    [Fact]
    public void ScalingFollowsTheScreenAndTheDeviceIsNoLargePhone()
    {
        Boot();
        Screen.width = 1280;
        Screen.height = 800;
        Assert.Equal(113, Utility.ScalingWidth(170));
        Assert.Equal(166, Utility.ScalingHeight(225));
        Assert.Equal(118, Utility.ScalingHeightAspect(178));
        Assert.Equal(40, Utility.GetHeightOffsetFromAspect());
        // Lowering the height from 800 to 724 drops the aspect offset from 40 to 0.
        Screen.height = 724;
        Assert.Equal(0, Utility.GetHeightOffsetFromAspect());
        Assert.False(Utility.IsOver_iPhone5());
    }
}
