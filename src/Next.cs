/*
 * Leaves a finished stage: hides the ads, then after a half-second fade starts the next scene
 * listed in SceneData, or the menu after the last one.
 */
using UnityEngine;

public class Next : MonoBehaviour
{
  private SceneData _SceneData;

  //--------------------------------------
  // Event

  void Start()
  {
    _SceneData = Resources.Load<SceneData>(Define.PATH_SCENE_DATA);
  }

  void Update()
  {

  }

  //--------------------------------------

  public void OnTouch()
  {
    Singleton<Analytics>.Instance.Disconnect();
    Singleton<GameManager>.Instance.Banner.Hide();
    Singleton<GameManager>.Instance.HalfBanner.Hide();
    Singleton<GameManager>.Instance.AdClear.Hide();

    Singleton<FadeManager>.Instance.BlackOut(0.5f, () =>
    {
      Singleton<LifeManager>.Instance.StartStage();
      StageInit.ShowLoad = true;


      // With five scenes and StageIndex 4, 5 >= 5 sends the player to "menu"; otherwise StageIndex
      // advances first and names the scene to load.
      if (GameManager.StageIndex + 1 >= _SceneData.List.Count)
      {
        Application.LoadLevel("menu");
      }
      else
      {
        GameManager.StageIndex ++;
        Application.LoadLevel(_SceneData.List[GameManager.StageIndex].Name);
      }
    });

    Singleton<SoundManager>.Instance.PlaySe(SoundManager.Se.Decide);
  }
}
