/*
 * Runs the title screen. Start reports the screen view and starts the title BGM. The back key
 * toggles the exit menu. OnStart plays a sound, fades to black, loads the menu scene and fades out
 * the BGM. Confirming exit shows an interstitial ad, and the app quits when that ad closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class Top : MonoBehaviour
{
	public GameObject ExitMenu;

	// Use this for initialization
	void Start() 
	{
		Singleton<Analytics>.Instance.SendScreen("Top");
		Singleton<SoundManager>.Instance.PlayBgm(SoundManager.Bgm.Top, Define.SEC_BGM_FADE);
	}
	
	// Update is called once per frame
	void Update() 
	{
		if (UIHelper.OnBackKey())
		{
			if (this.ExitMenu.activeSelf)
			{
				this.OnCancelExit();
				UIHelper.IsShowUI = false;
			}			
			else if (!this.ExitMenu.activeSelf)
			{	
				this.ExitMenu.SetActive(true);
				UIHelper.IsShowUI = true;
			}
		}
	}

	public void OnStart()
	{
		// Returns early while a transition runs, which blocks repeat taps.
		if (!Singleton<FadeManager>.Instance.IsTransitionDone)
		{
			return;
		}

		Singleton<SoundManager>.Instance.PlaySe(SoundManager.Se.Start);

		Singleton<Analytics>.Instance.Disconnect();
		
		Singleton<FadeManager>.Instance.BlackOut(0.5f, ()=>
		{
			Application.LoadLevel("menu");
		});

		Singleton<SoundManager>.Instance.StopBgm(Define.SEC_BGM_FADE);
	}

	public void OnDecideExit()
	{
		// Registers this object by name as the receiver of the ad plugin's callbacks, such as
		// imobileSdkAdsSpotDidClose below.
		IMobileSdkAdsUnityPlugin.addObserver(this.gameObject.name);
		IMobileSdkAdsUnityPlugin.show(Define.INST_SID_EXIT);
	}

	public void OnCancelExit()
	{
		this.ExitMenu.SetActive(false);
		UIHelper.IsShowUI = false;
	}


	void imobileSdkAdsSpotDidClose(string value) {
		Application.Quit();
	}
}
