/*
 * Offers a confirmation panel for leaving a stage for the menu. OnTouch hides the ads, fades out
 * over half a second, loads "menu" and fades the music out.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReturnTop : MonoBehaviour
{
  public GameObject Hud;
  public AdRectangle Ad;

  //------------------------------------
  // Event

  void Start()
  {
  }

  void Update()
  {
    if (UIHelper.OnBackKey() && Hud.activeSelf) { OnTouchClose(); }
  }

  //------------------------------------

  public void OnTouchOpen()
  {
    Hud.SetActive(true);
    Ad.Show();
    UIHelper.IsShowUI = true;
    Singleton<GameManager>.Instance.HalfBanner.Hide();
    Singleton<SoundManager>.Instance.PlaySe(SoundManager.Se.Decide);
  }

  public void OnTouchClose()
  {
    Hud.SetActive(false);
    Ad.Hide();
    UIHelper.IsShowUI = false;
    Singleton<GameManager>.Instance.HalfBanner.Show();
    Singleton<SoundManager>.Instance.PlaySe(SoundManager.Se.Cancel);
  }

  public void OnTouch()
  {
    Singleton<Analytics>.Instance.Disconnect();
    Ad.Hide();
    Singleton<GameManager>.Instance.Banner.Hide();
    Singleton<GameManager>.Instance.HalfBanner.Hide();

    Singleton<FadeManager>.Instance.BlackOut(0.5f, () =>
    {
      Application.LoadLevel("menu");
    });

    // The interstitial is shown only when leaving from the open confirmation panel.
    if (Hud.activeSelf)
    {
      IMobileSdkAdsUnityPlugin.show(Define.INST_SID_CLEAR);
    }
    Singleton<SoundManager>.Instance.PlaySe(SoundManager.Se.Decide);
    Singleton<SoundManager>.Instance.StopBgm(Define.SEC_BGM_FADE);
  }

  public void OnTouchWithClear()
  {
    // Clears the saved Penalty flag and saves it before following the same path as OnTouch.
    Singleton<SaveManager>.Instance.Game.Penalty = false;
    Singleton<SaveManager>.Instance.Save();
    Singleton<GameManager>.Instance.AdClear.Hide();
    OnTouch();
  }
}
