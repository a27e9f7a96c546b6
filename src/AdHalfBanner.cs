/*
 * Shows one half-banner web-view ad held in a static field, so every AdHalfBanner shares it. Init
 * creates and loads the view only once but recomputes its margins on every call, choosing them
 * from the aspect-based height offset and the screen height. Update hides the view until the fade
 * transition is done, and Reset destroys it so the next Init starts fresh.
 */
using UnityEngine;

public class AdHalfBanner : MonoBehaviour {
	private static WebViewObject _WebView;

	private readonly int X = 214;
	private readonly int TOP = 178;
	private readonly int BOTTOM = 432;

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
			
			_WebView.LoadURL (Define.URL_AD_HALF_BANNER);
		}
		
		int h = Utility.GetHeightOffsetFromAspect ();
		// A positive offset from Utility.GetHeightOffsetFromAspect is added to the second and
		// fourth margin values. Screens taller than the 1080 base use TOP and BOTTOM unscaled, and
		// other screens scale them first.
		if (h > 0) {
			if (Screen.height > Define.BASE_SCREEN_H) {
				_WebView.SetMargins (0, TOP + h, Screen.width - Utility.ScalingWidth(X), BOTTOM + h); 
			} else {
				_WebView.SetMargins (0, Utility.ScalingHeightAspect(TOP) + h, Screen.width - Utility.ScalingWidth(X), Utility.ScalingHeightAspect(BOTTOM) + h); 
			}
		} else {
			_WebView.SetMargins (0, Utility.ScalingHeight(TOP), Screen.width - Utility.ScalingWidth(X), Utility.ScalingHeight(BOTTOM)); 
		}
	}

	public void Show()
	{
		if (_WebView != null) _WebView.SetVisibility (true);
	}
	
	public void Hide()
	{
		if (_WebView != null) {
			_WebView.SetVisibility (false);
			_WebView.Reload ();
		}
	}

	public static void Reset()
	{
		if (_WebView != null) {
			_WebView.OnDestroy ();
			_WebView = null;
		}
	}

	public void OnApplicationPause(bool pause)
	{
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
