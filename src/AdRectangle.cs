/*
 * Shows rectangle web-view ads, one per AdType slot in a static array shared by all AdRectangle
 * components. Each slot loads the URL at its own index. Init fills a slot only while it is empty,
 * placing the Load slot from half the screen size and the others by a fixed layout, with a reduced
 * layout for screens 1280 pixels wide or narrower.
 */
using UnityEngine;
using System;

public class AdRectangle : MonoBehaviour {
	public enum AdType 
	{
		Load,
		Movie,
		Retry,
		Back,
		Clear,
		Select,
		Max,
	}

	public AdType Type;
	
	private int _Index;

	/// <summary>
	/// Entries follow AdType order from Load to Select. A new type needs a URL at the matching
	/// index, since Init reads URL by _Index.
	/// </summary>
	private string[] URL = new string[] {
		Define.URL_AD_RECTANGLE_LOADING,
		Define.URL_AD_RECTANGLE_MOVIE,
		Define.URL_AD_RECTANGLE_RETRY,
		Define.URL_AD_RECTANGLE_BACK,
		Define.URL_AD_RECTANGLE_CLEAR,
		Define.URL_AD_RECTANGLE_SELECT,
	};

	private readonly int X = 900;
	private readonly int Y = 750;

	private static WebViewObject[] _WebView = new WebViewObject[(int)AdType.Max];

	private void Start()
	{
		_Index = (int)Type;
		Init ();
	}

	private void Update () 
	{
		foreach (WebViewObject _web in _WebView) 
		{
			if (_web == null) continue;
			if (Singleton<FadeManager>.Instance.IsTransitionDone) continue;
			if (_web.IsVisible) _web.SetVisibility(false);
		}
	}

	private void Init ()
	{
		if (_WebView[_Index] == null) {
			_WebView [_Index] = new WebViewObject ();
			_WebView[_Index].Init (name, (msg) => {
				Debug.Log (msg);
			});
			_WebView[_Index].SetAd ();
			
			_WebView[_Index].LoadURL (URL[_Index]);
			
			if (Type == AdType.Load) {		
				int x = Screen.width / 2 - Utility.ScalingWidth (X) / 2;
				int y = Screen.height / 2 - Utility.ScalingHeight (Y) / 2;
				// On screens 1280 wide or narrower, the box is two thirds of X and Y and is not
				// scaled. At 1280x720 that is 600x500 (integer 900/3*2 and 750/3*2), giving x =
				// 640 - 300 = 340 and y = 360 - 250 = 110.
				if (Screen.width <= 1280) {
					x = Screen.width / 2 - (X / 3 * 2) / 2;
					y = Screen.height / 2 - (Y / 3 * 2) / 2;
				}
				_WebView [_Index].SetMargins (x, y, x, y);				
			} else {
				if (Screen.width > 1280) {
					_WebView[_Index].SetMargins (Utility.ScalingWidth(48), Utility.ScalingHeight(166), Utility.ScalingWidth(Define.BASE_SCREEN_W - 48 - X), Utility.ScalingHeight(166)); 
				} else {
					// ratio scales a 1280-wide layout. At 960 pixels it is 0.75, so the third
					// margin is (1256 - 600) * 0.75 = 492.
					float ratio = (float)Screen.width / 1280;
					_WebView[_Index].SetMargins (Utility.ScalingWidth(24), Utility.ScalingHeight(166), (int)((1256 - (X / 3 * 2)) * ratio), Utility.ScalingHeight(166)); 
				}
			}
		}
	}

	public void Show()
	{	
		if (_WebView[_Index] != null) _WebView[_Index].SetVisibility (true);
	}

	public void Hide()
	{
		if (_WebView[_Index] != null) {
			_WebView[_Index].SetVisibility (false);
			_WebView[_Index].Reload ();
		}
	}

	public static void Reset()
	{
		for (int i=0; i<_WebView.Length; i++) {
			if (_WebView[i] == null) continue;
			_WebView[i].OnDestroy ();
			_WebView[i] = null;
		}
	}

	public void CallTouch(string message) {}

	public void OnApplicationPause(bool pause)
	{
		if (!pause) {
			if (_WebView[_Index] != null) {
				if (_WebView[_Index].IsVisible) {
					_WebView[_Index].OnDestroy ();
					_WebView[_Index] = null;
					Init ();
					_WebView[_Index].SetVisibility(true);
				}
			}
		}
	}
}
