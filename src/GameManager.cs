/*
 * Runs one stage's clear flow as a small state machine held in the _Update delegate. It waits for
 * the Judgment component to report a clear, shows the clear UI, then opens a review prompt or
 * shows the clear ads, and finally idles. Level comes from the static StageIndex, which survives
 * scene reloads. The stage list decides whether the Next button stays. Returning to the foreground
 * shows an interstitial unless a video is playing.
 */
using UnityEngine;
using System;

/// <summary>
/// ゲーム毎の固有処理.
/// </summary>
public class GameManager : Singleton<GameManager>
{
    /// <summary>
    /// Tap gimmicks ignore input while this is true, and nothing in this class sets it to false.
    /// </summary>
    [NonSerialized]
    public bool IsLoading = true;
    private event Action _Update = delegate(){};

    public static int RetryCount = 0;

    [NonSerialized]
    public int Level;
    [NonSerialized]
    public string StageName;

    public GameObject ClearUI;
    public GameObject NextButton;
    public GameObject FailedUI;
    public Review Review;
    public AdBanner Banner;
    public AdHalfBanner HalfBanner;
    public AdRectangle AdClear;

    private Judgment _Judgment;

    // ひとつ前の表示を最新の物にする為に静的.
    public static int StageIndex = -1;

    public int ReviewIndex { get; set; }

    void Awake()
    {
        _Update = UpdateWaitClear;

        StageName = Application.loadedLevelName;
        // Example: StageIndex 4 gives Level 5; the default -1 gives Level 1.
        Level = StageIndex + 1;
        // Negative means no review; any value of 0 or more sends the clear through UpdateReview.
        ReviewIndex = -1;
        _Judgment = GetComponent< Judgment >();
    }

    void Update()
    {
        _Update();
    }

    // クリア判定が出るまで待機.
    private void UpdateWaitClear()
    {
        if( _Judgment.IsClear ) {

            if( ReviewIndex >= 0 ) {
                // レビュー.
                _Update = UpdateReview;

                string str = string.Empty;
                // A non-negative index other than 0, 1 or 2 opens the review with an empty
                // comment.
                switch( ReviewIndex ) {
                case 0: {
                    str = Define.REVIEW_COMMENT0;
                    break;
                }
                case 1: {
                    str = Define.REVIEW_COMMENT1;
                    break;
                }
                case 2: {
                    str = Define.REVIEW_COMMENT2;
                    break;
                }
                }

                Review.OnOpen( str );

            } else {
                _Update = UpdateWait;

                // クリア広告 - 広告を表示する.
                AdClear.Show();
                IMobileSdkAdsUnityPlugin.show( Define.INST_SID_CLEAR );
            }

            FailedUI.SetActive( false );
            ClearUI.SetActive( true );
            HalfBanner.Hide();

            // クリアしたのでUI殻し操作を止める.
            UIHelper.IsShowUI = true;

            SceneData sd = Resources.Load<SceneData>( Define.PATH_SCENE_DATA );

            // 最終場面なら次へボタンを隠す.
            if( Level >= sd.List.Count ) {
                NextButton.SetActive( false );
            }
        }
    }

    // 待機.
    private void UpdateWait()
    {
    }

    private void UpdateReview()
    {
        // The clear ad waits until the review window closes, so it does not show over it.
        if( !Review.Active ) {
            _Update = UpdateWait;

            // クリア広告 - 広告を表示する.
            AdClear.Show();
        }
    }

    public void OnApplicationPause( bool pause )
    {
        // 動画中は処理しない.
        if( Singleton<VideoManager>.Instance != null &&
            Singleton<VideoManager>.Instance.IsPlay() ) {
            return;
        }

        // フォアグラウンド
        if( !pause ) {
            IMobileSdkAdsUnityPlugin.show( Define.INST_SID_FORE );
        }
    }
}
