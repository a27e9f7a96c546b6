/*
 * Builds a vertical stage-select list and snaps its scroll to a single stage. Start fills the
 * parent CustomScrollRect's content with five blank buttons, one button per released stage from
 * highest to lowest, then four more blanks. Update runs whichever handler _Update holds.
 * UpdateWaitDrag waits for the drag to end and the scroll to slow, picks the nearest stage, then
 * hands off to UpdateAutoScroll. UpdateAutoScroll glides to that stage and hands back once IsDrag
 * is set. OnTouchStart fades out and loads the selected stage's scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;


public class StageButton : MonoBehaviour
{
    private CustomScrollRect _Scroll;
	private int StageMax;
	private SceneData _SceneData;
	private static float _ScrollPos = 0f;

	private int SelectedIndex = -1;
	private float _Speed = 1f;
    private System.Action _Update = () => { };

	// Use this for initialization
	void Start()
	{
        this._Scroll = this.transform.parent.GetComponent<CustomScrollRect>();
        this._Update = this.UpdateWaitDrag;

		this._SceneData = Resources.Load<SceneData>(Define.PATH_SCENE_DATA);
		GameObject stage_prefab = Resources.Load<GameObject>(Define.PATH_STAGE_SELECT);

        // The count is capped by both the released level and the scene list length, so a released
        // level past the scene data adds no button.
        this.StageMax = Mathf.Min(Singleton<SaveManager>.Instance.Stage.ReleaseLevel, _SceneData.List.Count);

		SetDummyButton(stage_prefab, 5);

		// Buttons are built from the last stage down, so stage index 0 ends up lowest. Stage i
		// then sits at normalized position i/StageMax, with 0 at the bottom.
		for (int i=this.StageMax-1; i>=0; --i)
		{
			int stage_index = i + 1;
			GameObject inst = Instantiate(stage_prefab) as GameObject;
			inst.transform.SetParent(this.transform, false);


			Transform text = inst.transform.FindChild("Text");
			if (text)
			{
				text.GetComponent<Text>().text = string.Format("{0}", stage_index);
			}



			Button button = inst.GetComponent<Button>();
			button.interactable = true;

			// Copies i so each listener captures its own index rather than the single shared loop
			// variable.
			int no = i;
			button.onClick.AddListener(() => this.OnTouchStage(no));
		}

		SetDummyButton(stage_prefab, 4);

		StartCoroutine(this.InitScrollPos());
	}

	void Update()
	{
        this._Update.Invoke();
	}

	public void OnTouchStage(int index)
	{
		// Clearing IsDrag keeps UpdateAutoScroll from handing straight back. A tap glides at speed
		// 10, faster than the 3 used after a drag.
		this._Scroll.IsDrag = false;
        this._Update = this.UpdateAutoScroll;
		this.SelectedIndex = index;
		this._Speed = 10f;
	}

	/// <summary>
	/// ステージ選択完了ボタン
	/// </summary>
	public void OnTouchStart()
	{
		Debug.Log(string.Format("{0} {1}", this.SelectedIndex + 1, this._SceneData.List[this.SelectedIndex].Name));
		this._Scroll.vertical = false;

		GameManager.StageIndex = this.SelectedIndex;

		Singleton<Analytics>.Instance.Disconnect();

		Singleton<FadeManager>.Instance.BlackOut(0.5f, ()=>
		{
			Singleton<LifeManager>.Instance.StartStage();
			StageInit.ShowLoad = true;
			SceneData.Data data = this._SceneData.List[this.SelectedIndex];
			Application.LoadLevel(data.Name);
		});

		_ScrollPos = this._Scroll.verticalNormalizedPosition;
	}

	IEnumerator InitScrollPos()
	{
		// Waits until the end of the frame so the new buttons are laid out before the scroll
		// position is set.
		yield return new WaitForEndOfFrame();

		float step_v = 1f / this.StageMax;
		_ScrollPos = step_v * this.SelectedIndex;
		this._Scroll.verticalNormalizedPosition = _ScrollPos;
	}

	// ダミーを入れて選択肢の中央に本来のボタンが来るようにする
	private void SetDummyButton(GameObject prefab, int num)
	{
		for (int i=0; i<num; ++i)
		{
			GameObject inst = Instantiate(prefab) as GameObject;
			inst.transform.SetParent(this.transform, false);


			Transform text = inst.transform.FindChild("Text");
			if (text)
			{
				text.GetComponent<Text>().text = "";
			}


			Button button = inst.GetComponent<Button>();
			button.interactable = false;
		}
	}

	// スクロールの終了を待つ
    private void UpdateWaitDrag()
	{
		float step_v = 1f / this.StageMax; // 一段ずつ進むのでステージ数で割る
		if (!this._Scroll.IsDrag)
		{
			if (Mathf.Abs(this._Scroll.velocity.y) <= 300f)
			{
                this._Update = this.UpdateAutoScroll;
				// Adding half a step rounds to the nearest stage. Example: with StageMax 4 (step
				// 0.25) and position 0.6, (0.6 + 0.125) / 0.25 = 2.9, which truncates to stage
				// index 2.
				float nor_v = this._Scroll.verticalNormalizedPosition + step_v * 0.5f;
				this.SelectedIndex = Mathf.Min((int)(nor_v / step_v), this.StageMax-1);
				this._Speed = 3f;
			}
		}

		// 1 - step_v is the last stage's position ((StageMax-1)/StageMax). Clamping there and
		// zeroing velocity stops the list scrolling past it.
		if (this._Scroll.verticalNormalizedPosition > 1f - step_v)
		{
			this._Scroll.verticalNormalizedPosition = 1f - step_v;
			this._Scroll.velocity = Vector2.zero;
		}
	}

	// オートスクロール
    private void UpdateAutoScroll()
	{
		if (this._Scroll.IsDrag)
		{
            this._Update = this.UpdateWaitDrag;
			return;
		}

		float step_v = 1f / this.StageMax;
		// Moves _Speed stage steps per second. Example: with 4 stages at speed 3, that is 0.75 of
		// the normalized range per second.
		float v = step_v * Time.deltaTime * this._Speed;
		float target_v = this.SelectedIndex * step_v;

		float next = this._Scroll.verticalNormalizedPosition;
		if (next > target_v)
		{
			next -= v;	
			if (next <= target_v)
			{
				next = target_v;
				// Setting IsDrag on arrival makes the next frame hand control back to
				// UpdateWaitDrag.
				this._Scroll.IsDrag = true;
			}
		}
		else
		{
			next += v;
			if (next >= target_v)
			{
				next = target_v;
				this._Scroll.IsDrag = true;
			}
		}

		this._Scroll.verticalNormalizedPosition = next;
		this._Scroll.velocity = Vector2.zero;
	}
}
