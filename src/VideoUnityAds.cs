/*
 * Adapts Unity Ads to VideoBase. Init initializes the SDK only on supported platforms. Play mutes
 * BGM and shows an ad with no placement id, using OnFinished as the result callback. IsPlay
 * reports the SDK's showing state.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class VideoUnityAds : VideoBase
{
    //ゾーン情報
    const string _ZoneName = "rewardedVideoZone";

    /// <summary>
    /// 初期化処理
    /// </summary>
    public override void Init()
    {
        if (!Advertisement.isSupported)
        {
            return;
        }
       
        Advertisement.Initialize(Define.UNITY_ADS_APP_ID, false);
    }

    /// <summary>
    /// 再生準備できているか
    /// </summary>
    public override bool IsLoaded()
    {
        return Advertisement.IsReady();
    }

    /// <summary>
    /// 再生する
    /// </summary>
    public override void Play()
    {
      this.PreStart();

      ShowOptions option = new ShowOptions()
      {
          resultCallback = OnFinished
      };

      Advertisement.Show(null, option);
    }

    /// <summary>
    /// Only a Finished result grants the reward through Complete; skipped and failed shows just
    /// log.
    /// </summary>
    public void OnFinished(ShowResult result)
    {
        switch (result)
        {
		        case ShowResult.Finished:
		            Debug.Log("The ad was successfully shown.");
		            Complete();
		            break;
		
		        case ShowResult.Skipped:
		            Debug.Log("The ad was skipped before reaching the end.");
		            break;
		
		        case ShowResult.Failed:
		            Debug.LogError("The ad failed to be shown.");
		            break;
        }

        // Closed runs after every result, so BGM volume is restored whether the ad finished, was
        // skipped or failed.
        this.Closed();
    }

    /// <summary>
    /// 再生中？
    /// </summary>
    public override bool IsPlay()
    {
        return Advertisement.isShowing;
    }
}
