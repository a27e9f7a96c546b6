/*
 * Base for rewarded video providers. Subclasses implement loading, playing and play-state checks,
 * and call Complete to run the caller's CompleteFunc. PreStart and Closed bracket playback by
 * muting BGM and restoring it.
 */
using UnityEngine;
using System;

public abstract class VideoBase : MonoBehaviour
{
  public System.Action CompleteFunc { get; set; }
	private float _BgmVolume;


  public abstract void Init();
  public abstract bool IsLoaded ();
  public abstract void Play ();
  public abstract bool IsPlay();

	public VideoBase()
	{
		this.CompleteFunc = null;
	}

  protected void Complete()
  {
    Debug.Log("VideoBase Complete Video.");
    if (this.CompleteFunc != null)
    {
      this.CompleteFunc();
    }
  }

	protected void PreStart()
	{
		// Closed restores this saved value, so PreStart must run before Closed.
		this._BgmVolume = Singleton<SoundManager>.Instance.BgmConfigVolume;
		Singleton<SoundManager>.Instance.BgmConfigVolume = 0f;
	}

	protected void Closed()
	{
		Singleton<SoundManager>.Instance.BgmConfigVolume = this._BgmVolume;
	}

}
