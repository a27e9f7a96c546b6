/*
 * Runs a panel that lets the player skip to the next stage by sharing on Twitter or by watching a
 * video. Both buttons share a cooldown that runs from the saved TimeStampMovie for
 * MenuMovie.Interval seconds, and the remaining time is shown while they are locked. Decide closes
 * the panel, logs the choice and runs ReleaseStage, either right after the share or in the video's
 * completion callback.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;

public class MenuSupport : MonoBehaviour
{
  public GameObject UI;
  public AdRectangle Ad;
  public Button ButtonLeft;
  public Button ButtonRight;
  public Text TextTime;

  private enum HelpType {Twitter, Video};

  private HelpType _Type;
  private Share _Share;
  private SceneMenu _Menu;

  //----------------------------------------------------
  // Event

  void Start()
  {
    _Share = GetComponent<Share>();
    _Menu = GetComponent<SceneMenu>();
  }

	void Update()
  {
    // While the buttons are locked, the countdown is refreshed each frame; this is also how they
    // unlock once the interval has passed.
    if (UI.activeSelf && ! ButtonLeft.interactable)
    {
      UpdateMovieInterval();
    }
    if (UIHelper.OnBackKey() && UI.activeSelf) 
    { 
      OnCancel(); 
    }
  }

  //----------------------------------------------------

  public void OnOpen()
  {
    UI.SetActive(true);
    Ad.Show();
    AdHalfBannerMenu.Hide();
    UIHelper.IsShowUI = true;

    UpdateMovieInterval();

    Singleton<SoundManager>.Instance.PlaySe(SoundManager.Se.Decide);
  }

  void Close()
  {
    UI.SetActive(false);
    UIHelper.IsShowUI = false;
    Ad.Hide();
    AdHalfBannerMenu.Show();
  }

  public void Decide()
  {
    Close();

    Action ReleaseStage = () =>
    {
      // Nothing happens once every scene is released. Otherwise the release and clear levels each
      // rise by one, and the cooldown restarts from the current time.
      if (Singleton<SaveManager>.Instance.Stage.ReleaseLevel < _Menu.StageMax)
      {
        Singleton<SaveManager>.Instance.Stage.ReleaseLevel++;
        Singleton<SaveManager>.Instance.Stage.ClearLevel++;
        Singleton<SaveManager>.Instance.Game.TimeStampMovie = Singleton<LifeManager>.Instance.NowTime.Ticks;
        Singleton<SaveManager>.Instance.Save();
        // StageIndex -1 makes SceneMenu.Awake select ReleaseLevel - 1, the newly released stage,
        // after the reload.
        GameManager.StageIndex = -1;

        
        Singleton<FadeManager>.Instance.BlackOut(0.0f, null);
        Application.LoadLevel(Application.loadedLevelName);
      }
    };

    // ReleaseLevel is read here, before ReleaseStage increments it.
    Singleton<Analytics>.Instance.SendEvent(
      "Skip",
      Singleton<SaveManager>.Instance.Stage.ReleaseLevel.ToString(),
      _Type == HelpType.Twitter ? "Twitter": "Video",
      0
    );

    Singleton<SoundManager>.Instance.PlaySe(SoundManager.Se.Decide);

    switch (_Type)
    {
      case HelpType.Twitter:
        // Without a Share component, the Twitter choice closes the panel without releasing a
        // stage.
        if (_Share != null)
        {
          string text = string.Format(Define.SUPPORT_SHARE,
            Singleton<SaveManager>.Instance.Stage.EnterLevel);
          _Share.Twitter(text);
          ReleaseStage();
        }
        break;
      case HelpType.Video:
        Singleton<VideoManager>.Instance.Play(() =>
        {
          ReleaseStage();
        });
        break;
    }
  }

  public void OnDecideTwitter()
  {
    _Type = HelpType.Twitter;
    Decide();
  }

  public void OnDecideVideo()
  {
    _Type = HelpType.Video;
    Decide();
  }

  public void OnCancel()
  {
    Close();
    Singleton<SoundManager>.Instance.PlaySe(SoundManager.Se.Cancel);
  }

  void UpdateMovieInterval()
  {
    if (Singleton<SaveManager>.Instance.Game.TimeStampMovie > 0)
    {
      var gap = new DateTime(Singleton<LifeManager>.Instance.NowTime.Ticks - Singleton<SaveManager>.Instance.Game.TimeStampMovie);
      int sec = Utility.Ticks2Sec(gap.Ticks);

      if (sec> MenuMovie.Interval)
      {
        ButtonLeft.interactable = true;
        ButtonRight.interactable = true;
        TextTime.text = string.Empty;
      }
      else
      {
        ButtonLeft.interactable = false;
        ButtonRight.interactable = false;
        // Example: with an interval of 600 and 125 seconds elapsed, 475 remain and are formatted
        // as 7 and 55.
        sec = MenuMovie.Interval - sec;
        TextTime.text = string.Format(Define.SUPPORT_TEXT_REST_TIME, sec/60, sec%60);
      }
    }
    else
    {
      ButtonLeft.interactable = true;
      ButtonRight.interactable = true;
      TextTime.text = string.Empty;
    }
  }
}
