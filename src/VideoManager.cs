/*
 * Persistent singleton that creates the video providers as child objects and picks one at random
 * by weight on each Play. Weight entries line up with the _Video list order. Unloaded picks are
 * zeroed out and redrawn, and Finished is called directly when no provider is loaded.
 */
using UnityEngine;
using System.Collections.Generic;


public class VideoManager : Singleton<VideoManager>
{
	public static int[] Weight = new int[]{100, 100};

	private enum Order : int
	{
		UnityAds = 0,
		AdColony,
		Maio,
	};

	private VideoBase _CurrentVideo = null;
	private List<VideoBase> _Video = new List<VideoBase>();
	
	
	void Awake()
	{
		// A duplicate destroys itself, so only the first instance survives scene loads.
		if (this != Singleton<VideoManager>.Instance)
		{
			Destroy(this.gameObject);
			return;
		}
		
		DontDestroyOnLoad(this.gameObject);
	}
	
	void Start()
	{
		this._Video.Add(this.Add<VideoUnityAds>());
		this._Video.Add(this.Add<VideoAdColony>());

		foreach (VideoBase video in this._Video)
		{
			video.Init();
		}
	}

	// Update is called once per frame
	void Update () 
	{
	}
	
	public void Play(System.Action Finished)
	{
		foreach (int val in Weight)
		{
			Debug.Log(val);
		}


		int total = 0;
		int[] temp_weights = new int[Weight.Length];
		for (int i=0; i<temp_weights.Length; ++i) 
		{
			temp_weights[i] = Weight[i];
			total += temp_weights[i];
		}

		// ビデオの選択
		int selectedIndex = -1;
		System.Random rand = new System.Random();
		for (int w=0; w<temp_weights.Length; ++w)
		{
			// Weighted draw. With weights 100 and 100, total is 200; a roll of 130 passes c = 100
			// and stops at c = 200, choosing index 1.
			int random = rand.Next(total);
			int c = 0;
			int selected = -1;
			for (int i=0; i<temp_weights.Length; ++i)
			{
				c += temp_weights[i];
				if (random < c)
				{
					selected = i;
					break;
				}
			}
			// With every weight zeroed, Next(0) returns 0 and no running sum exceeds it, so no
			// index is chosen.
			if (selected < 0)
			{
				break;
			}

			if (this._Video[selected].IsLoaded())
			{
				selectedIndex = selected;
				break;
			}

			// 選択したビデオがロードできなかったら
			// 無効化して、もう一回フリーズを回す

			total -= temp_weights[selected];
			// An unloaded provider gets weight 0 so it cannot be drawn again; at most
			// Weight.Length draws are made.
			temp_weights[selected] = 0;
		}

		// 最終的に選択できたビデオを再生する
		if (selectedIndex >= 0)
		{
			this._CurrentVideo = this._Video[selectedIndex];
			this._CurrentVideo.CompleteFunc = Finished;
			this._CurrentVideo.Play();
		}
		else
		{
			Debug.Log("VideoManager.Play() non video.");

			// どのビデオも再生できな場合はそのまま完了してもらう
			Finished();
		}
	}

	public bool IsPlay()
	{
		if (this._CurrentVideo == null)
		{
			return false;
		}

		return this._CurrentVideo.IsPlay();
	}

	private T Add<T>() where T : VideoBase
	{
		// Each provider lives on its own child GameObject named after its type, so it persists
		// along with the manager.
		T video = new GameObject().AddComponent<T>();
		video.transform.SetParent(this.gameObject.transform);
		video.name = video.GetType().Name;
		return video;
	}
}
