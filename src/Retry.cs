/*
 * Handles restarting the current stage. With lives left it shows a confirmation HUD and an ad;
 * with none it opens MenuMovie instead. Confirming spends a life, counts the retry and reloads the
 * loaded level after a fade.
 */
using UnityEngine;

[RequireComponent(typeof(MenuMovie))]

public class Retry : MonoBehaviour
{
  public GameObject Hud;
  public AdRectangle AdRetry;

  private MenuMovie _Movie;

  //--------------------------------------
  // Event

  void Start()
  {
    _Movie = GetComponent<MenuMovie>();
  }

  void Update()
  {
    // The back key is ignored while loading. With no panel shown it opens the retry prompt, and
    // with the HUD shown it cancels.
    if (UIHelper.OnBackKey() && ! Singleton<GameManager>.Instance.IsLoading) 
    { 
      if (! UIHelper.IsShowUI)
      {
        OnTouchButton(); 
      }
      else if (Hud.activeSelf)
      {
        OnCancel(); 
      }
    }
  }

  //--------------------------------------

  public void OnTouchButton()
  {
    if (Hud != null)
    {
      if (Singleton<LifeManager>.Instance.Life > 0)
      {
        Hud.SetActive(true);
        AdRetry.Show();
      }
      else
      {
        _Movie.OnOpen();
      }
      Singleton<GameManager>.Instance.HalfBanner.Hide();
    }
    UIHelper.IsShowUI = true;
    Singleton<SoundManager>.Instance.PlaySe(SoundManager.Se.Decide);
  }

  public void OnDecide()
  {
    Hud.SetActive(false);
    AdRetry.Hide();
    // The life is taken here, before the fade starts, not in the reload callback.
    Singleton<LifeManager>.Instance.SubLife();
    GameManager.RetryCount ++;
    Singleton<GameManager>.Instance.Banner.Hide();
    Singleton<GameManager>.Instance.HalfBanner.Hide();
    Singleton<FadeManager>.Instance.BlackOut(0.5f, () =>
    {
      Application.LoadLevel(Application.loadedLevel);
    });
    Singleton<SoundManager>.Instance.PlaySe(SoundManager.Se.Decide);
  }

  public void OnCancel()
  {
    Hud.SetActive(false);
    AdRetry.Hide();
    UIHelper.IsShowUI = false;
    Singleton<GameManager>.Instance.HalfBanner.Show();
    Singleton<SoundManager>.Instance.PlaySe(SoundManager.Se.Cancel);
  }
}
