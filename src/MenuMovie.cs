/*
 * Panel offering a video that refills life, with a cooldown counted from the last watch. Opening
 * shows a rectangle ad, hides the half banner and refreshes the cooldown; closing or confirming
 * reverses those steps. While the panel is up and the button is locked, Update refreshes the
 * countdown each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuMovie : MonoBehaviour
{
    /// <summary>
    /// Static, so every instance shares one cooldown length, which starts at
    /// Define.MOVIE_INTERVAL_SEC seconds.
    /// </summary>
    public static int Interval = Define.MOVIE_INTERVAL_SEC;

    public GameObject UI;
    public AdRectangle Ad;
    public Button YesButton;
    public Text Text;

    void Start()
    {
    }

    void Update()
    {
        if (UI.activeSelf && !YesButton.interactable)
        {
            UpdateMovieInterval();
        }

        if (UIHelper.OnBackKey() && UI.activeSelf)
        {
            OnClose();
        }
    }

    public void OnOpen()
    {
        UI.SetActive(true);
        Ad.Show();

        if (Singleton<GameManager>.Instance != null)
        {
            Singleton<GameManager>.Instance.HalfBanner.Hide();
        }
        else
        {
            AdHalfBannerMenu.Hide();
        }

        UpdateMovieInterval();

        UIHelper.IsShowUI = true;
        Singleton<SoundManager>.Instance.PlaySe(SoundManager.Se.Decide);
    }

    public void OnClose()
    {
        UI.SetActive(false);
        Ad.Hide();

        if (Singleton<GameManager>.Instance != null)
        {
            Singleton<GameManager>.Instance.HalfBanner.Show();
        }
        else
        {
            AdHalfBannerMenu.Show();
        }

        UIHelper.IsShowUI = false;
        Singleton<SoundManager>.Instance.PlaySe(SoundManager.Se.Cancel);
    }

    public void OnDecide()
    {
        //ライフ最大値まで回復。
        Singleton<VideoManager>.Instance.Play(() =>
            {
                // Runs when the video callback fires: refills life and stores the current tick
                // count as the watch time that UpdateMovieInterval measures from.
                Singleton<LifeManager>.Instance.FullLife();
                Singleton<SaveManager>.Instance.Game.TimeStampMovie = Singleton<LifeManager>.Instance.NowTime.Ticks;
                Singleton<SaveManager>.Instance.Save();
            });

        UI.SetActive(false);
        Ad.Hide();

        if (Singleton<GameManager>.Instance != null)
        {
            Singleton<GameManager>.Instance.HalfBanner.Show();
        }
        else
        {
            AdHalfBannerMenu.Show();
        }

        UIHelper.IsShowUI = false;
        Singleton<SoundManager>.Instance.PlaySe(SoundManager.Se.Decide);
    }

    private void UpdateMovieInterval()
    {
        // A stored time of 0 or less means no video has been watched yet, so the button is
        // enabled.
        if (Singleton<SaveManager>.Instance.Game.TimeStampMovie > 0)
        {
            // The elapsed ticks since the last watch are wrapped in a DateTime only to carry the
            // tick count into Ticks2Sec.
            System.DateTime span = new System.DateTime(Singleton<LifeManager>.Instance.NowTime.Ticks - Singleton<SaveManager>.Instance.Game.TimeStampMovie);
            int sec = Utility.Ticks2Sec(span.Ticks);
            if (sec > Interval)
            {
                YesButton.interactable = true;
                Text.text = string.Empty;
            }
            else
            {
                YesButton.interactable = false;
                // Remaining time is shown as minutes and seconds; e.g. 125 seconds left gives 2
                // and 5.
                sec = Interval - sec;
                Text.text = string.Format(Define.TEXT_MENU_MOVIE_REST_TIME, sec / 60, sec % 60);
            }
        }
        else
        {
            YesButton.interactable = true;
            Text.text = string.Empty;
        }
    }
}
