/*
 * Static helpers for tick and epoch time conversion, scaling sizes from the base screen size, and
 * building share text from saved stage progress.
 */
using UnityEngine;

public class Utility
{
  static System.DateTime UNIX_EPOCH = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);

  public static long Sec2Ticks(int sec)
  {
    // sec is promoted to long before the multiply, so large values do not overflow int.
    return sec * System.TimeSpan.TicksPerSecond;
  }
  public static int Ticks2Sec(long ticks)
  {
    // Integer division drops any fractional second: 15,000,000 ticks give 1.
    return (int)(ticks / System.TimeSpan.TicksPerSecond);
  }

  public static long UnixMilliseconds(System.DateTime time)
  {
    // Converts to UTC so the difference counts from midnight UTC at the epoch.
    System.DateTime t = time.ToUniversalTime();
    return (long)(t - UNIX_EPOCH).TotalMilliseconds;
  }


  #region 画面サイズから変換

  public static int ScalingWidth(int w)
  {
    float rate = (float)Screen.width / Define.BASE_SCREEN_W;
    return (int)(rate * w);
  }
  
  public static int ScalingHeight(int h)
  {
    float rate = (float)Screen.height / Define.BASE_SCREEN_H;
    return (int)(rate * h);
  }
  
  public static int ScalingHeightAspect(int h)
  {
    // Scales by the height a 16:9 screen of this width would have, not the real height; a
    // 1280-wide screen gives 720.
    float height = Screen.width / 16f * 9f;
    height /= Define.BASE_SCREEN_H;
    return (int)(height * h);
  }

  /// <summary>
  /// iPhone5かを返す
  /// </summary>
  /// <returns></returns>
  public static bool IsOver_iPhone5()
  {
    return Plugins.GetDeviceScreenWidth() > 600; // iPod touch 5は高解像度だがサイズが小さいので例外として考慮する
  }

  /// <summary>
  /// アスペクト比が16:9ではないデバイスははみ出しが存在するのでオフセット値を返す
  /// </summary>
  public static int GetHeightOffsetFromAspect()
  {
    float height = Screen.width / 16f;
    height *= 9f;
    // This is the gap between the real height and the 16:9 height. Example: 1280x800 gives |720 -
    // 800| = 80, returned as 40, half per side. Gaps under 5 pixels count as none.
    height = Mathf.Abs(height - Screen.height);
    if (height < 5f)
    {
      return 0;
    }

    return (int)(height * 0.5f);
  }


  #endregion


  /// <summary>
  /// シェア時のコメント
  /// </summary>
  /// <param name="share"></param>
  /// <returns></returns>
  public static string ShareComment(Define.SHARE_TYPE share)
  {
    string ret = string.Empty;

    int clear_level = Singleton<SaveManager>.Instance.Stage.ClearLevel;
    int enter_level = Singleton<SaveManager>.Instance.Stage.EnterLevel;

    // Equal levels mean the entered stage is cleared, so the clear text is used; otherwise the
    // challenge text with the entered level.
    if (clear_level == enter_level)
    {
      ret = string.Format(Define.SHARE_CLEAR_COMMENT, clear_level);
    }
    else
    {
      ret = string.Format(Define.SHARE_CHALLENGE_COMMENT, enter_level);
    }

    switch(share)
    {
    case Define.SHARE_TYPE.Twitter:
      ret = string.Format(Define.SHARE_TWITTER_COMMENT, ret);
      break;

    case Define.SHARE_TYPE.Line:
      ret = string.Format(Define.SHARE_LINE_COMMENT, ret);
      break;

    case Define.SHARE_TYPE.Instagram:
      // Instagram drops the level text entirely; any other share type returns the base text
      // unchanged.
      ret = Define.SHARE_INSTAGRAM_COMMENT;
      break;
    }

    return ret;
  }
}
