/*
 * Shows one icon per treasure-tagged object in the scene, laid out left to right as dark, faint
 * silhouettes. GetTreasure raises the count of collected icons. Update then fades the first
 * _GetNum icons up to full color over about 0.8 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


public class TreasureIcon : MonoBehaviour 
{
	private const float DEF_X = 60f;
	private const float DEF_WIDTH = 105f;

	private int _GetNum = 0;
	private List<Image> _ImageList = new List<Image>();

	// Use this for initialization
	void Start () 
	{
		GameObject[] objs = GameObject.FindGameObjectsWithTag(Define.TAG_TREASURE);

		GameObject icon = Resources.Load<GameObject>("Prefab/UI/treasure_icon");

		for (int i=0; i<objs.Length; ++i)
		{
			GameObject inst = (GameObject)Instantiate(icon);
			inst.transform.SetParent(this.transform, false);

			Vector3 pos = inst.transform.localPosition;
			// Icon i sits at 60 + 105*i, so the third icon (i = 2) lands at x = 270.
			pos.x = DEF_X + DEF_WIDTH * i;
			inst.transform.localPosition = pos;

			Image img = inst.GetComponent<Image>();
			Color col = img.color;
			col.r = col.g = col.b = 0f;
			col.a = 0.2f;
			img.color = col;

			this._ImageList.Add(img);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		for (int i=0; i<this._GetNum; ++i)
		{
			Color col = this._ImageList[i].color;
			float a = col.a;
			if (a >= 1f)
			{
				continue;
			}

			a += Time.deltaTime;
			a = System.Math.Min(a, 1f);
			// The color channels follow alpha, so the icon goes from black to its sprite's own
			// colors as it becomes opaque.
			col.a = col.r = col.g = col.b = a;
			this._ImageList[i].color = col;
		}
	}

	public void GetTreasure()
	{
		++this._GetNum;
		// Capped at the icon count so extra pickups never index past _ImageList in Update.
		this._GetNum = System.Math.Min(this._GetNum, this._ImageList.Count);

        Singleton<SoundManager>.Instance.PlaySe(SoundManager.Se.Crystal);
	}
}
