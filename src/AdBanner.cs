/*
 * Shows a web-view ad banner for the menu or the game, with one view per AdType kept in a static
 * array. All AdBanner components of one Type share that view, and it outlives them. Init builds,
 * loads and places a slot only while it is empty, and Show and Hide toggle it, with Hide also
 * reloading it. Every instance's Update hides all visible slots until the fade transition is done.
 */
using UnityEngine;

public class AdBanner : MonoBehaviour {
	public enum AdType 
	{
		Menu,
		Game,
		/// <summary>
		/// Max is the slot count that sizes the static array, not a banner of its own.
		/// </summary>
		Max,
	}

	public AdType Type;

	private int _Index;

	private readonly int X = 170;

	private static WebViewObject[] _WebView = new WebViewObject[(int)AdType.Max]; 

	private void Start()
	{
		_Index = (int)Type;
		Init();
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
			_WebView[_Index] = new WebViewObject ();
			_WebView[_Index].Init (name, (msg) => {
				Debug.Log (msg);
			});
			_WebView[_Index].SetAd ();
			
			switch (Type) {
			case AdType.Menu :
				_WebView[_Index].LoadURL (Define.URL_AD_BANNER_MENU);
				break;
			case AdType.Game :
				_WebView[_Index].LoadURL (Define.URL_AD_BANNER_GAME);
				break;
			}
			
			_WebView[_Index].SetMargins (Screen.width - Utility.ScalingWidth(X), 0, 0, 0); 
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

	public void OnApplicationPause(bool pause)
	{
		// On resume, a slot that was visible is destroyed, rebuilt by Init and shown again, while
		// hidden slots are left as they are.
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
