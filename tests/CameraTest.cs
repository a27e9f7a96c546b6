/*
 * Boots at a chosen screen size, enters floor 1 and checks that Camera.main.rect keeps a 16:9
 * view, along with the FPS text and the platform objects.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Job 22: the camera letterbox, the FPS counter and the platform objects.
/// </summary>
public class CameraTest : GameTest
{
    [Fact]
    public void AFourByThreeScreenIsLetterboxedWithFpsAndAndroidObjectsShown()
    {
        Rect rect = CameraRectOn(1440, 1080);
        // At 1440 wide, a 16:9 view is 810 tall, which is 0.75 of 1080, leaving 0.125 above and
        // below.
        Assert.Equal(new Rect(0, 0.125f, 1, 0.75f), rect);
        Assert.Equal("fps:30.00", TextOf("Fps"));
        Assert.NotNull(Find("AndroidOnly"));
        Assert.Null(Find("IOSOnly"));
    }

    [Fact]
    public void AWideScreenIsPillarboxed()
    {
        Rect rect = CameraRectOn(2340, 1080);
        // At 1080 tall, a 16:9 view is 1920 wide, about 0.8205 of 2340; half the rest, 0.0897, is
        // the left offset.
        Assert.Equal(0.0897f, rect.x, 3);
        Assert.Equal(0.8205f, rect.width, 3);
        Assert.Equal(1, rect.height);
    }

    private Rect CameraRectOn(int width, int height)
    {
        Screen.width = width;
        Screen.height = height;
        Boot();
        Play("press Start", "wait 3");
        Assert.Equal("stage1", Application.loadedLevelName);
        return Camera.main.rect;
    }
}
