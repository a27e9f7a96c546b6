/*
 * Builds the scrolling stage list: two dummy entries, then one MenuStageFloor per stage from last
 * to first, then two more dummies. The scroll limits are set from the stage count. A coroutine
 * loads thumbnails near the selected stage every 0.1 seconds until every stage has tried to load.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;

public class MenuStageSelect : MenuScroll
{
  [Header("CanvasRect")]
  public RectTransform CanvasRect;

  private MenuStageFloor[] _LoadList;

  //------------------------------------------
  // Event

  public override void Start()
  {
    base.Start();

    _PrefabHeight = 240;
    var prefab = Resources.Load<GameObject>(Define.PATH_MENU_STAGE_FLOOR);

    SetDummyButton(prefab, 2);

    _LoadList = new MenuStageFloor[Menu.StageMax];
    // Built from highest to lowest, so the last stage is the first real entry under this
    // transform.
    for (int i = Menu.StageMax - 1; i >= 0; i--)
    {
      int level = i + 1;
      // The lambda captures no, a fresh copy for each iteration; capturing i would give every
      // button its value after the loop, -1.
      int no = i;

      var btn = GameObject.Instantiate(prefab) as GameObject;
      btn.transform.SetParent(transform, false);

      MenuStageFloor com = btn.GetComponent<MenuStageFloor>();
      com.Menu = Menu;
      com.Index = i;
      com.SetText(level.ToString());
      com.SetTextColor(Singleton<SaveManager>.Instance.Stage);
      com.SetButtonEnable(true);
      com.SetUnlock(level <= Singleton<SaveManager>.Instance.Stage.EnterLevel);
      com.SetButtonAction(() =>
      {
        OnTouch(no);
      });

      _LoadList[i] = com;
    }

    StartCoroutine(LoadImage());

    SetDummyButton(prefab, 2);

    StartCoroutine(InitScrollPos());

    // Example: a canvas height of 1136 gives an offset of 380, and with 10 stages the maximum is
    // 240 × 9 + 380 = 2540.
    _Offset = 948f - (CanvasRect.rect.height * 0.5f);
    _Scroll.MinAnchorPosY = _Offset;
    _Scroll.MaxAnchorPosY = (_PrefabHeight * (Menu.StageMax - 1)) + _Offset;
  }

  public void OnDestroy()
  {
    StopAllCoroutines();
  }

  //------------------------------------------

  private void SetDummyButton(GameObject prefab, int num)
  {
    for (int i = 0; i < num; i++)
    {
      var btn = GameObject.Instantiate(prefab) as GameObject;
      btn.transform.SetParent(transform, false);

      var com = btn.GetComponent<MenuStageFloor>();
      com.SetDummy();
    }
  }

  IEnumerator LoadImage()
  {
    while (true)
    {
      // Uses a window of two on each side, clamped to the list: SelectedIndex 0 of 10 stages loads
      // 0 to 2, and SelectedIndex 9 loads 7 to 9.
      int min = System.Math.Max(Menu.SelectedIndex - 2, 0);
      int max = System.Math.Min(Menu.SelectedIndex + 2, _LoadList.Length - 1);
      for (int i = max; i >= min; i--)
      {
        if (_LoadList[i].IsLoadThumbnail) { continue; }
        _LoadList[i].SetThumbnail();
      }

      bool finished = true;

      foreach (var stage in _LoadList)
      {
        if (! stage.IsLoadThumbnail)
        {
          finished = false;
          break;
        }
      }

      if (finished)
      {
        break;
      }
      yield return new WaitForSeconds(0.1f);
    }
  }
}
