/*
 * Wraps AdColony rewarded video behind VideoBase. Init routes the reward result to OnFinished and
 * the video-finished event to OnClosed. Play mutes BGM and shows the zone, and a successful reward
 * calls Complete.
 */
using UnityEngine;

public class VideoAdColony : VideoBase
{
  private bool _IsPlaying = false;

  public override void Init()
  {
    AdColony.OnV4VCResult = OnFinished;
    AdColony.OnVideoFinished = OnClosed;
    AdColony.Configure("version:1.0,store:google", Define.ADCOLONY_APP_ID, new string[] { Define.ADCOLONY_ZONE_ID });
  }

  public override bool IsLoaded()
  {
    return AdColony.IsV4VCAvailable(Define.ADCOLONY_ZONE_ID);
  }

  public override void Play()
  {
		this.PreStart();

    this._IsPlaying = true;
    AdColony.ShowV4VC(false, Define.ADCOLONY_ZONE_ID);
  }

  private void OnFinished(bool success, string name, int amount)
  {
    // The playing flag clears on the reward result, not on close.
    this._IsPlaying = false;

    if (success)
    {
      Complete();
    }
  }

  private void OnClosed(bool ad_shown)
  {
		this.Closed();
  }

  public override bool IsPlay()
  {
    return this._IsPlaying;
  }
}
