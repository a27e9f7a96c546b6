/*
 * Holds tracking settings and creates the tracker on demand. Reading analytics connects first when
 * autoConnect is set, and Connect builds the tracker only once, so appname, profileId and
 * appversion must be assigned before the first read.
 */
using UnityEngine;

public class CGoogleAnalytics : MonoBehaviour 
{
	public GoogleAnalyticsForApps analytics 
	{
		get { 
			if (m_ga == null && autoConnect) {
				Connect ();
			}
			return m_ga; 
		}
	}
 
	public string appname;
	public string profileId;
	public string appversion = "0.0.1";
	public bool autoConnect = true;
	private GoogleAnalyticsForApps m_ga;

	void Start () {
	}
		
	void Update () 
	{
	}
	
	public void Connect()
	{
		if (m_ga == null) {
			m_ga = new GoogleAnalyticsForApps (profileId, appname, appversion, this);
		}
	}
}
