/*
 * Shows the measured frame rate in a Text on the same object, refreshing it about every half
 * second of real time.
 */
using UnityEngine;
using UnityEngine.UI;

public class Fps : MonoBehaviour {

	private float _OldTime;
	private int  _Frame;
	private float _FrameRate;

	private string _View;
	private Text _Text;

	private const float INTERVAL = 0.5f;
	
	private void Start ()
	{
		_OldTime = Time.realtimeSinceStartup;
		_Text = GetComponent<Text> ();
	}
	
	private void Update ()
	{
		_Frame++;
		float time = Time.realtimeSinceStartup - _OldTime;
		// For example, 30 frames over 0.5 s gives 60.00, and using realtimeSinceStartup keeps time
		// scaling out of the count.
		if (time >= INTERVAL) {
			_FrameRate = _Frame / time;
			
			_View = string.Format ("fps:{0:f2}", _FrameRate);
			_Text.text = _View;
			
			_OldTime = Time.realtimeSinceStartup;
			_Frame = 0;
		}
	}
	
	public void OnGUI ()
	{
	}
}
