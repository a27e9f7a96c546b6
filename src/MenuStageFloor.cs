/*
 * One entry in the stage list, with a button, a floor number, a lock state and a thumbnail read
 * from disk. Each frame it grows toward full size when its Index equals the menu's SelectedIndex
 * and shrinks toward 0.6 otherwise. Its layout height and font size follow that scale.
 * MenuStageSelect creates these entries and calls the setters.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.IO;

public class MenuStageFloor : MonoBehaviour
{
  public Button Button;
  public Image Thumbnail;
  public Text Text;
  public RectTransform BaseTrans;
  public GameObject Lock;
  public GameObject Unlock;

  public SceneMenu Menu { get; set; }
  public int Index { get; set; }
  public bool IsLoadThumbnail { get; set; }

  private static float _SpeedScaling = 1.0f;
  private static float _ScalingMax = 1.0f;
  private static float _ScalingMin = 0.6f;

  private LayoutElement _Layout;
  private float _BaseHeight;
  private int _BaseFontSize;

  //-------------------------------------------
  // Event

  void Start()
  {
    IsLoadThumbnail = false;
    _Layout = GetComponent<LayoutElement>();
    // Base values are captured once, so every frame scales from the original size rather than from
    // the previous frame's result.
    _BaseHeight = _Layout.preferredHeight;
    _BaseFontSize = Text.fontSize;
  }

  void Update()
  {
    if (Menu == null) { return; }
    Vector3 scale = BaseTrans.localScale;

    if (Index == Menu.SelectedIndex)
    {
      if (scale.x < _ScalingMax)
      {
        // At speed 1.0 the scale goes from 0.6 to 1.0 in 0.4 seconds. Only x is animated, and it
        // also drives height and font: a base height of 200 and font 40 become 120 and 24 at 0.6.
        scale.x = Mathf.Min(scale.x + (Time.deltaTime * _SpeedScaling), _ScalingMax);
      }
    }
    else
    {
      if (scale.x > _ScalingMin)
      {
        scale.x = Mathf.Max(scale.x - (Time.deltaTime * _SpeedScaling), _ScalingMin);
      }
    }
    _Layout.preferredHeight = _BaseHeight * scale.x;
    Text.fontSize = (int)(_BaseFontSize * scale.x);
    BaseTrans.localScale = scale;
  }

  //-------------------------------------------

  public void SetText(string text)
  {
    if (Text != null)
    {
      Text.text = text;
    }
  }

  public void SetTextColor(SaveManager.StageData data)
  {
    // Index is zero-based and floors are one-based: Index 4 with ReleaseLevel 3 is floor 5 and
    // turns gray, while floors at or below ReleaseLevel turn red.
    int clearVal = Index + 1;
    if (clearVal > data.ReleaseLevel)
    {
      Text.color = Color.gray;
    }
    else if (clearVal < data.ClearLevel)
    {
      Text.color = Color.red;
    }
    else
    {
      Text.color = Color.red;
    }
  }

  public void SetButtonEnable(bool enable)
  {
    if (Button == null) { return; }
    Button.interactable = enable;
    Button.enabled = enable;
  }

  public void SetButtonAction(UnityEngine.Events.UnityAction act)
  {
    if (Button == null) { return; }
    Button.onClick.AddListener(act);
  }

  public void SetThumbnail()
  {
    // Set before any early return, so a missing component or file still counts as loaded and
    // LoadImage stops retrying it.
    IsLoadThumbnail = true;
    if (Thumbnail == null) { return; }

    string path = string.Format(Define.PATH_STAGE_THUMBNAIL, Index + 1);
    if (! File.Exists(path))
    {
      return;
    }

    // Any read or decode failure is swallowed, and the thumbnail keeps its previous sprite and
    // color.
    try
    {
      FileStream fs = new FileStream(path, FileMode.Open);
      BinaryReader bin = new BinaryReader(fs);
      byte[] data = bin.ReadBytes((int)bin.BaseStream.Length);
      bin.Close();
      Texture2D tex = new Texture2D(Screen.width, Screen.height);
      tex.LoadImage(data);

      // Cuts a strip from each side in proportion to the image width: at BASE_SCREEN_W it cuts 240
      // pixels from the left and the right, and at half that width it cuts 120.
      int offset = 240 * tex.width / Define.BASE_SCREEN_W;

      Thumbnail.sprite = Sprite.Create(tex,
        new Rect(offset, 0, tex.width - offset * 2, tex.height),
        new Vector2(0.5f, 0.5f));
      Thumbnail.color = Color.white;
    }
    catch
    {
    }
  }

  public void SetUnlock(bool unlock)
  {
    Lock.SetActive(!unlock);
    Unlock.SetActive(unlock);
  }

  public void SetDummy()
  {
    // Dummy entries never get a Menu, so Update returns at once and they keep their prefab scale.
    SetButtonEnable(false);
    Lock.SetActive(false);
    Unlock.SetActive(false);
  }
}
