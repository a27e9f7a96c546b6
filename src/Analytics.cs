/*
 * Sets the shared CGoogleAnalytics values in Awake, so they are in place before Start opens a
 * session through the lazily connecting analytics property. The other methods pass screen views,
 * events and the session end straight through.
 */
using UnityEngine;

public class Analytics : Singleton<Analytics>
{
	public CGoogleAnalytics ga;

	private void Awake()
	{
		Instance.ga.appname = "BRAIN TOWER【Android】";
		Instance.ga.profileId = "UA-XXXXXXXX-X";
		Instance.ga.appversion = Define.VERSION;
	}

	// Use this for initialization
	private void Start () 
	{
		ga.analytics.TrackSession(true);
	}
	
	// Update is called once per frame
	private void Update ()
	{
	}

	public void OnDestroy()
	{
	}

	public void Disconnect()
	{
		ga.analytics.TrackSession(false);
	}

	public void SendScreen(string screen)
	{
		ga.analytics.TrackAppview(screen);
	}
	
	public void SendEvent(string category = "category", string label = "label", string action = "action", int value = 0)
	{
		ga.analytics.TrackEvent(category, label, action, value);
	}
}
