using UnityEngine;
using UnityEngine.UI;

public class StageName : MonoBehaviour 
{
	private Text _Text;
	
	// Use this for initialization
	void Start () 
	{
		this._Text = this.GetComponent<Text>();
        // Level is formatted into the stage-name template and centred.
        this._Text.text = string.Format(Define.VIEWE_STAGE_NAME, Singleton<GameManager>.Instance.Level);
        this._Text.alignment = TextAnchor.MiddleCenter;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
