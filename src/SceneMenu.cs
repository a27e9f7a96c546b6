/*
 * Controls the menu scene. Awake picks the selected stage from the save data and
 * GameManager.StageIndex, or on a first visit loads the first stage at once. Update shows lives
 * and the refill timer, enables the start button and routes the back key. Starting goes through a
 * confirmation panel: confirming stores StageIndex, starts the stage in LifeManager and loads its
 * scene after a fade. It also shows an interstitial when the app resumes and quits after the exit
 * ad.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;

[RequireComponent(typeof(MenuScroll))]

public class SceneMenu : MonoBehaviour
{
  public Text TextLife;
  public Text TextLifeTime;
  public Button StartButton;
  public GameObject ConfirmUI;
  public Text ConfirmUIText;
  public GameObject ExitMenu;
  public AdBanner Banner;
  public AdRectangle AdSelect;

  [System.NonSerialized]
  public int SelectedIndex = -1;

  [System.NonSerialized]
  public int StageMax;

  private SceneData _SceneData;
  private MenuMovie _Movie;
  private Animator _StartAnim;
  private MenuShop _MenuShop;

  //-------------------------------------
  // Event

  void Awake()
  {
    // EnterLevel 0 means no stage has been entered yet: FirstVisite loads the first stage, and
    // Awake returns before _SceneData and StageMax are set.
    if (Singleton<SaveManager>.Instance.Stage.EnterLevel == 0)
    {
      StartCoroutine(FirstVisite());
      return;
    }

    if (GameManager.StageIndex < 0)
    {
      SelectedIndex = Singleton<SaveManager>.Instance.Stage.ReleaseLevel - 1;
    }
    else
    {
      // Example: back from StageIndex 2 with ClearLevel 3 and ReleaseLevel 4, the floor just
      // played equals ClearLevel, so index 3 is selected; with ClearLevel 5 the selection stays at
      // 2.
      if (Singleton<SaveManager>.Instance.Stage.ClearLevel == (GameManager.StageIndex + 1))
      {
        SelectedIndex = Singleton<SaveManager>.Instance.Stage.ReleaseLevel - 1;
      }
      else
      {
        SelectedIndex = GameManager.StageIndex;
      }
    }
    StartCoroutine(StartWait());

    _SceneData = Resources.Load<SceneData>(Define.PATH_SCENE_DATA);
    StageMax = Mathf.Min(Singleton<SaveManager>.Instance.Stage.ReleaseLevel, _SceneData.List.Count);
    // StageMax ends as the number of scenes, and the stage list builds one entry per scene.
    StageMax = _SceneData.List.Count;
    // Clamped to the last scene: ReleaseLevel 12 with 10 scenes gives 11, which becomes 9.
    SelectedIndex = Mathf.Min(SelectedIndex, _SceneData.List.Count - 1);

    GameObject canvas = GameObject.Find("Canvas");
    if (canvas != null)
    {
      _MenuShop = canvas.GetComponent<MenuShop>();
    }

    UIHelper.IsShowUI = false;
  }

	void Start()
	{
    _Movie = GetComponent<MenuMovie>();
    _StartAnim = StartButton.GetComponent<Animator>();

    Singleton<SoundManager>.Instance.PlayBgm(SoundManager.Bgm.Menu, Define.SEC_BGM_FADE);
    Singleton<Analytics>.Instance.SendScreen("Menu");
  }

  void Update()
  {
    TextLife.text = string.Format("{0}", Singleton<LifeManager>.Instance.Life);
    if (Singleton<LifeManager>.Instance.Life < Singleton<LifeManager>.Instance.LifeMax)
    {
      // LifeRestSec 125 is shown as 2:05.
      TextLifeTime.text = string.Format("{0}:{1:00}", Singleton<LifeManager>.Instance.LifeRestSec / 60, Singleton<LifeManager>.Instance.LifeRestSec % 60);
    }
    else
    {
      TextLifeTime.text = "FULL";
    }

    bool prev = StartButton.interactable;
    // With ReleaseLevel 3, only indices 0 to 2 enable the button.
    StartButton.interactable = Singleton<SaveManager>.Instance.Stage.ReleaseLevel > SelectedIndex;
    // The animator bool is written only when interactable changes, not every frame.
    if (prev != StartButton.interactable)
    {
      if (StartButton.interactable)
      {
        _StartAnim.SetBool("IsLoop", true);
      }
      else
      {
        _StartAnim.SetBool("IsLoop", false);
      }
    }

    // Checked in order: with no panel shown, the exit menu opens; otherwise an open confirm panel
    // or exit menu is closed.
    if (UIHelper.OnBackKey()) 
    {
      if (! UIHelper.IsShowUI)
      {
        ExitMenu.SetActive(true);
        UIHelper.IsShowUI = true;
      }
      else if (ConfirmUI.activeSelf)
      {
        OnCancelConfirm(); 
      }
      else if (ExitMenu.activeSelf)
      {
        ExitMenu.SetActive(false);
        UIHelper.IsShowUI = false;
      }
    }
  }

  //-------------------------------------

  public void OnTouchStart()
  {
    // Taps are ignored while a transition runs.
    if (! Singleton<FadeManager>.Instance.IsTransitionDone) {return;}
    if (Singleton<SaveManager>.Instance.Stage.ReleaseLevel <= SelectedIndex) { return; }

    Singleton<SoundManager>.Instance.PlaySe(SoundManager.Se.Decide);

    if (Singleton<LifeManager>.Instance.Life <= 0)
    {
      _Movie.OnOpen();
    }
    else
    {
      // The prompt shows the one-based floor number, SelectedIndex + 1.
      ConfirmUIText.text = string.Format(Define.TEXT_MENU_CONFIRM_FLOOR_SELECT, SelectedIndex+1);
      ConfirmUI.SetActive(true);
      AdSelect.Show();
      AdHalfBannerMenu.Hide();
      UIHelper.IsShowUI = true;
    }
  }

  public void OnCancelConfirm()
  {
    ConfirmUI.SetActive(false);
    AdSelect.Hide();
    AdHalfBannerMenu.Show();
    UIHelper.IsShowUI = false;
    Singleton<SoundManager>.Instance.PlaySe(SoundManager.Se.Cancel);
  }

  public void OnDecideConfirm()
  {
    Debug.Log(string.Format("{0} {1}", SelectedIndex+1, _SceneData.List[SelectedIndex].Name));
    // Next advances this value after the stage, and Awake uses it to choose the selection on
    // return.
    GameManager.StageIndex = SelectedIndex;
    Singleton<Analytics>.Instance.Disconnect();
    Banner.Hide();
    AdSelect.Hide();
    AdHalfBannerMenu.Hide();
    Singleton<LifeManager>.Instance.StartStage();
    

    Singleton<FadeManager>.Instance.BlackOut(0.5f, () =>
    {
      StageInit.ShowLoad = true;
      SceneData.Data data = _SceneData.List[SelectedIndex];
      Application.LoadLevel(data.Name);
    });

    Singleton<SoundManager>.Instance.PlaySe(SoundManager.Se.Start);
  }

  IEnumerator StartWait()
  {
    yield return new WaitForSeconds(0.3f);
    // After a 0.3-second wait, fades in only when the fade manager reports FadeOut, and shows the
    // banners only once the fade-in completes.
    if (Singleton<FadeManager>.Instance.GetFade() == FadeManager.Fade.FadeOut)
    {
      Singleton<FadeManager>.Instance.BlackIn(0.5f, () =>
      {
        Banner.Show();
        AdHalfBannerMenu.Show();
      });
    }
  }

  IEnumerator FirstVisite()
  {
    yield return new WaitForSeconds(0.1f);
    SelectedIndex = 0;
    GameManager.StageIndex = SelectedIndex;
    Singleton<LifeManager>.Instance.StartStage();
    StageInit.ShowLoad = true;

    _SceneData = Resources.Load<SceneData>(Define.PATH_SCENE_DATA);
    SceneData.Data data = _SceneData.List[SelectedIndex];
    Application.LoadLevel(data.Name);
  }

  public void OnOtherApp()
  {
    Plugins.OpenWall(Define.APP_PROMO_KEY);
    Singleton<SoundManager>.Instance.PlaySe(SoundManager.Se.Decide);
  }

  public void OnApplicationPause(bool pause)
  {
    // On resume an interstitial is shown, except while a video plays or the shop panel is open.
    if (Singleton<VideoManager>.Instance.IsPlay()) { return; }
    if (_MenuShop != null && _MenuShop.Active) { return; }
    if (! pause)
    {
      IMobileSdkAdsUnityPlugin.show(Define.INST_SID_FORE);
    }
  }

  /// <summary>
  /// Quits when called; OnDecideExitMenu registers this object's name as an observer with the ad
  /// plugin just before showing the exit spot.
  /// </summary>
  void imobileSdkAdsSpotDidClose(string value)
  {
    Application.Quit();
  }

  public void OnDecideExitMenu()
  {
    IMobileSdkAdsUnityPlugin.addObserver(gameObject.name);
    IMobileSdkAdsUnityPlugin.show(Define.INST_SID_EXIT);
  }

  public void OnCloseExitMenu()
  {
    ExitMenu.SetActive(false);
    UIHelper.IsShowUI = false;
  }
}
