/*
 * Adapts the Maio SDK to VideoBase. Init subscribes to its finished, closed and failed events and
 * starts it. An unskipped view calls Complete, while close and failure both clear the playing flag
 * and restore BGM.
 */
using UnityEngine;

public class VideoMaio : VideoBase
{
	private bool _IsPlaying = false;

	public override void Init()
	{
		// Handlers are added with +=, so each Init call subscribes again.
		Maio.OnFinishedAd += (string zoneId, int playtime, bool skipped, string rewardParam)=>
		{
			this.OnFinished(skipped);
		};
		Maio.OnClosedAd += (string zoneId)=>
		{
			this.OnClose();
		};
		Maio.OnFailed += (string zoneId, Maio.FailReason reason)=>
		{
			this.OnFailed();
		};

		Maio.Start( Define.MAIO_APP_ID );
	}
	
	public override bool IsLoaded()
	{
		return Maio.CanShow();
	}
	
	public override void Play()
	{
		this.PreStart();

		this._IsPlaying = true;
		Maio.Show();
	}
	
	private void OnFinished(bool skipped)
	{
		if(!skipped)
		{
			this.Complete();
		}
	}
	
	private void OnClose()
	{
		this._IsPlaying = false;
		this.Closed();
	}
	
	private void OnFailed()
	{
		this.OnClose();
	}
	
	public override bool IsPlay()
	{
		return this._IsPlaying;
	}
}
