/*
 * Drives the settings panel and its two toggles. Opening the panel marks UI as shown and hides the
 * half banner ad. Closing it saves the config and shows the banner again. Each toggle flips its
 * flag in the saved config, then redraws its on/off object pair from that flag. Start redraws both
 * pairs so they match the loaded config.
 */
using UnityEngine;

public class Setting : MonoBehaviour
{
  public GameObject SettingUI;
  public GameObject SoundOn;
  public GameObject SoundOff;
  public GameObject PushOn;
  public GameObject PushOff;

  void Start()
  {
    this.SetSoundButton();
    this.SetPushButton();
  }
	
	// Update is called once per frame
	void Update ()
  {
    // The back key closes the panel only while it is visible; otherwise it is ignored here.
    if (UIHelper.OnBackKey() && this.SettingUI.activeSelf)
    {
      this.OnCloseSetting();
    }

	}

  public void OnOpenSetting()
  {
    this.SettingUI.SetActive(true);
    UIHelper.IsShowUI = true;
    AdHalfBannerMenu.Hide();
    Singleton<SoundManager>.Instance.PlaySe(SoundManager.Se.Decide);
  }

  public void OnCloseSetting()
  {
    this.SettingUI.SetActive(false);
    UIHelper.IsShowUI = false;

    // The toggles only change the in-memory config, and this save is what persists them.
    Singleton<SaveManager>.Instance.Save();
    AdHalfBannerMenu.Show();
    Singleton<SoundManager>.Instance.PlaySe(SoundManager.Se.Cancel);
  }

  public void OnTouchSound()
  {
    Singleton<SoundManager>.Instance.PlaySe(SoundManager.Se.Decide);
    Singleton<SaveManager>.Instance.Config.IsBgm = !Singleton<SaveManager>.Instance.Config.IsBgm;
    this.SetSoundButton();
    // BGM volume is fully on (1) or fully off (0), matching the flag flipped just above.
    Singleton<SoundManager>.Instance.BgmConfigVolume = (Singleton<SaveManager>.Instance.Config.IsBgm ? 1 : 0);
  }

  public void OnTouchPush()
  {
    Singleton<SaveManager>.Instance.Config.IsPush = !Singleton<SaveManager>.Instance.Config.IsPush;
    this.SetPushButton();
    Singleton<SoundManager>.Instance.PlaySe(SoundManager.Se.Decide);
  }

  private void SetSoundButton()
  {
    if (Singleton<SaveManager>.Instance.Config.IsBgm)
    {
      this.SoundOn.SetActive(true);
      this.SoundOff.SetActive(false);
    }
    else
    {
      this.SoundOn.SetActive(false);
      this.SoundOff.SetActive(true);
    }
  }

  private void SetPushButton()
  {
    if (Singleton<SaveManager>.Instance.Config.IsPush)
    {
      this.PushOn.SetActive(true);
      this.PushOff.SetActive(false);
      // Every redraw also passes the flag to the push receiver, so push state follows the button,
      // including at Start.
      ParsePushReceiver.SetPush(true);
    }
    else
    {
      this.PushOn.SetActive(false);
      this.PushOff.SetActive(true);
      ParsePushReceiver.SetPush(false);
    }
  }
}
