/*
 * Update shows the current clock time, built from the boot date plus real time since start. The
 * touch handlers each do one job: change lives or unlock every stage, reset save data, or schedule
 * or cancel a local notification. Others jump progress to each review floor in turn or clear a
 * movie timestamp. Most of them save and reload the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class test : MonoBehaviour {

	public Text TextNowTime;

	private static int _IndexReview = 0;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Example: with BootupRealtime 5 and realtimeSinceStartup 65, the shown time is the boot
		// date plus 60 seconds.
		TextNowTime.text = LifeManager.BootupDate.AddSeconds( Time.realtimeSinceStartup - LifeManager.BootupRealtime ).ToString();
	}

	public void OnCollisionEnter2D( Collision2D collision ) {
	}


	public void OnTouch() {
		Singleton<LifeManager>.Instance.SubLife();
	}

	public void OnTouch2() {
		Singleton<LifeManager>.Instance.FullLife();
	}

	public void OnTouch3() {

		SceneData sd = Resources.Load<SceneData>( Define.PATH_SCENE_DATA );
		Singleton<SaveManager>.Instance.Stage.ReleaseLevel = sd.List.Count;
		Singleton<SaveManager>.Instance.Save();

		Application.LoadLevel( Application.loadedLevelName );
	}

	public void OnTouch4() {
		Singleton<SaveManager>.Instance.InitData();
		Application.LoadLevel( Application.loadedLevelName );
	}

	public void OnTouch5() {

		// 通知が重複しない様にキャンセル
		Plugins.CancelLocalNotification( Define.LOCAL_NOTIFICATION_NO );

		// This uses the same clock as Update, 30 s ahead, converted to Unix milliseconds for the
		// notification.
		DateTime date = LifeManager.BootupDate.AddSeconds( Time.realtimeSinceStartup - LifeManager.BootupRealtime ).AddSeconds(30);
		Plugins.SendLocalNotification( Utility.UnixMilliseconds( date ), Define.LOCAL_NOTIFICATION_NO, Define.APP_NAME, Define.LOCAL_NOTIFICATION_COMMENT );

	}

	public void OnTouch6() {
		Plugins.CancelLocalNotification( Define.LOCAL_NOTIFICATION_NO );
	}

	public void OnTouch7() {

		int reviewFloor = Define.REVIEW_FLOOR[_IndexReview];

		// A -1 entry is replaced by the scene list length, the last stage.
		if( reviewFloor == -1 ) {
			SceneData sd = Resources.Load<SceneData>( Define.PATH_SCENE_DATA );
			reviewFloor = sd.List.Count;
		}

		Singleton<SaveManager>.Instance.Config.IsReview = false;
		// Example: review floor 5 stores ClearLevel 4, ReleaseLevel 5 and EnterLevel 4.
		Singleton<SaveManager>.Instance.Stage.ClearLevel = reviewFloor - 1;
		Singleton<SaveManager>.Instance.Stage.ReleaseLevel = reviewFloor;
		Singleton<SaveManager>.Instance.Stage.EnterLevel = reviewFloor - 1;
		Singleton<SaveManager>.Instance.Save();
		GameManager.StageIndex = -1;

		Application.LoadLevel( Application.loadedLevelName );

		// Moves to the next review floor, wrapping to 0 after the last, so repeated taps cycle
		// through them.
		_IndexReview++;

		if( _IndexReview >= Define.REVIEW_FLOOR.Length ) {
			_IndexReview = 0;
		}
	}

	public void OnTouch8() {
		Singleton<SaveManager>.Instance.Game.TimeStampMovie = 0;
		Singleton<SaveManager>.Instance.Save();
	}
}
