/*
 * Opens and closes a help panel, marking UIHelper.IsShowUI while it is up, playing the decide or
 * cancel sound, and swapping out whichever half banner is present.
 */
using UnityEngine;

public class MenuHelp : MonoBehaviour
{
    public GameObject UI;

    void Start()
    {
    }

    void Update()
    {
        // The back key closes the panel only while it is active.
        if (UIHelper.OnBackKey() && UI.activeSelf)
        {
            OnClose();
        }
    }

    public void OnOpen()
    {
        UI.SetActive(true);
        UIHelper.IsShowUI = true;
        Singleton<SoundManager>.Instance.PlaySe(SoundManager.Se.Decide);

        // The half banner is hidden here and shown again in OnClose: the menu's with no
        // GameManager instance, else the floor's.
        if (Singleton<GameManager>.Instance == null)
        {
            AdHalfBannerMenu.Hide();
        }
        else
        {
            Singleton<GameManager>.Instance.HalfBanner.Hide();
        }
    }

    public void OnClose()
    {
        UI.SetActive(false);
        UIHelper.IsShowUI = false;
        Singleton<SoundManager>.Instance.PlaySe(SoundManager.Se.Cancel);

        if (Singleton<GameManager>.Instance != null)
        {
            Singleton<GameManager>.Instance.HalfBanner.Show();
        }
        else
        {
            AdHalfBannerMenu.Show();
        }       
    }
}
