/*
 * Shows the menu half-banner web-view ad from a static field shared by all instances. Unlike the
 * other banners, Show, Hide and Reset here are static, so callers need no component reference.
 * Init creates and loads the view once and resets its margins on each call, and Update hides it
 * until the fade transition is done.
 */
using UnityEngine;

public class AdHalfBannerMenu : MonoBehaviour {
	private static WebViewObject _WebView;

	private readonly int X = 400;

	private readonly int Width = 500;
	private readonly int Height = 250;

	private void Start()
	{
		Init ();
	}

	private void Update () 
	{
		if (_WebView != null) {
			if (Singleton<FadeManager>.Instance.IsTransitionDone) return;
			if (_WebView.IsVisible) _WebView.SetVisibility(false);
		}
	}

	private void Init ()
	{
		if (_WebView == null) {
			_WebView = new WebViewObject ();
			_WebView.Init (name, (msg) => {
				Debug.Log (msg);
			});
			_WebView.SetAd ();
			
			_WebView.LoadURL (Define.URL_AD_HALF_BANNER_MENU);
		}
		
		_WebView.SetMargins (Utility.ScalingWidth(X), 0, Screen.width - Utility.ScalingWidth(Width) - Utility.ScalingWidth(X), Screen.height - Utility.ScalingHeight(Height)); 
	}

	public static void Show()
	{
		if (_WebView != null) _WebView.SetVisibility (true);
	}
	
	public static void Hide()
	{
		if (_WebView != null) {
			_WebView.SetVisibility (false);
			_WebView.Reload ();
		}
	}

	public static void Reset()
	{
		if (_WebView != null) {
			_WebView.OnDestroy();
			_WebView = null;
		}
	}

	public void OnApplicationPause(bool pause)
	{
		// A resume while the view is showing rebuilds it through Init, which also recomputes its
		// margins.
		if (!pause) {
			if (_WebView != null) {
				if (_WebView.IsVisible) {
					_WebView.OnDestroy ();
					_WebView = null;
					Init ();
					_WebView.SetVisibility(true);
				}
			}
		}
	}
}
