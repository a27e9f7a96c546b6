/*
 * Runs a game scene's start-up as a chain of steps held in _Update, with coroutines doing the
 * multi-frame work. When ShowLoad is set, the scene blacks out, shows a screenshot panel, puts
 * physics bodies to sleep, saves captures as needed, shows a timed loading panel with an ad, and
 * then starts the game; otherwise it starts at once. Starting wakes the bodies, fades the screen
 * in, shows banners or the first-visit help, and begins the game music. EnterLevel in the save
 * data records the highest level entered and decides which captures are made.
 */
using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;

public class StageInit : MonoBehaviour
{
    /// <summary>
    /// Static request flag, read in Start and cleared once the loading path begins.
    /// </summary>
    public static bool ShowLoad = false;

    public AdRectangle Ad;

    private const int _PrepareFrame = 5;
    private float _Timer;

    /// <summary>
    /// The current step, called once per frame by Update; the empty delegate means nothing is
    /// pending.
    /// </summary>
    private event System.Action _Update = () => { };

    private GameObject _Panel = null;
    private GameObject _SS = null;
    private GameObject _Loading = null;
    private Rigidbody2D[] _RigidList = null;
    private Canvas _Canvas;
    private bool _IsFirstVisit;


    void Awake()
    {
        //UIHelperを止めておく
        UIHelper.IsShowUI = false;
    }

    void Start()
    {
        Application.targetFrameRate = 30;
        //画面システムなど初期化
        Transform canvasTrans = transform.parent.FindChild("Canvas");
        // The panel, loading and screenshot objects are found only when a sibling named Canvas
        // exists.
        if (canvasTrans)
        {
            canvasTrans.gameObject.SetActive(true);

            _Panel = canvasTrans.FindChild("Panel").gameObject;
            _Loading = canvasTrans.FindChild("Loading").gameObject;
            _SS = canvasTrans.FindChild("ScreenShot").gameObject;
            _Canvas = canvasTrans.GetComponent<Canvas>();
        }

        //画面をキャプチャして暗転
        if (ShowLoad)
        {
            GameManager.RetryCount = 0;

            //GA
            Singleton<Analytics>.Instance.SendScreen("Game");
            Singleton<Analytics>.Instance.SendEvent("Play", "label", string.Format("Level{0}", Singleton<GameManager>.Instance.Level), 0);

            _Update = UpdateStartScreenShot;
        }
        else
        {
            //ゲームスタート
            _Update = UpdateStartGame;
        }

        //SoundManager生成
        if (GameObject.Find(Define.PATH_GO_SOUNDMANAGER) == null)
        {
            // Created from its prefab only when the scene has none, since SoundManager keeps one
            // instance across scenes.
            GameObject go = Resources.Load(Define.PATH_PREFAB_SOUNDMANAGER) as GameObject;
            Instantiate(go);
        }
    }

    void Update()
    {
        _Update();
    }

    private void UpdateStartScreenShot()
    {
        // Cleared so a later load of the scene skips this path unless ShowLoad is set again; the
        // step also clears itself so it runs once.
        ShowLoad = false;
        _Update = () => { };
        Singleton<FadeManager>.Instance.BlackOut(0, null);
        _SS.SetActive(true);
        StartCoroutine(SetRigidDisable());
    }

    private IEnumerator SetRigidDisable()
    {
        //Rigidbodyをオフにする処理
        for (int i = 0; i < _PrepareFrame; ++i)
        {
            yield return new WaitForEndOfFrame();
        }

        GameObject[] ary = GameObject.FindObjectsOfType<GameObject>();
        // Active objects with a Rigidbody2D, except those named preset or FadeManager, sleep until
        // UpdateStartGame wakes them.
        GameObject[] gos = ary.Where(d => d.activeInHierarchy).Where(d => !d.name.Equals("preset")).Where(d => !d.name.Equals("FadeManager")).Where(d => d.GetComponent<Rigidbody2D>() != null).ToArray();
        _RigidList = gos.Select(d => d.GetComponent<Rigidbody2D>()).ToArray();
        foreach (Rigidbody2D rigid in _RigidList)
        {
            rigid.Sleep();
        }

        //スクリーンショット
        if (Singleton<GameManager>.Instance.Level > Singleton<SaveManager>.Instance.Stage.EnterLevel)
        {
            // A level beyond the highest one entered gets a screenshot and then a thumbnail; an
            // entered level gets a thumbnail only if its file is missing.
            StartCoroutine(ScreenShot());
        }
        //サムネイル生成
        else if (!File.Exists(string.Format(Define.PATH_STAGE_THUMBNAIL, Singleton<GameManager>.Instance.Level)))
        {
            StartCoroutine(CreateThumbnail());
        }
        else
        {
            _Update = UpdateStartLoading;
        }
    }

    private IEnumerator ScreenShot()
    {
        var rtex = new RenderTexture(Screen.width, Screen.height, 24);
        rtex.enableRandomWrite = false;

        GameObject go = GameObject.Find("Main Camera");
        var camera = go.GetComponent<Camera>();
        camera.targetTexture = rtex;

        yield return new WaitForEndOfFrame();

        RenderTexture.active = rtex;
        camera.Render();

        var tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        tex.Apply();

        camera.targetTexture = null;

        File.WriteAllBytes(Define.PATH_NAME_SCREENSHOT, tex.EncodeToPNG());
        RenderTexture.active = null;
        Destroy(rtex);
        Destroy(tex);

        //サムネイル
        StartCoroutine(CreateThumbnail());
    }

    private IEnumerator CreateThumbnail()
    {
        if (_Canvas != null)
        {
            // Cameras do not draw overlay canvases, so the UI is left out of the thumbnail; the
            // mode is set back to ScreenSpaceCamera afterwards.
            _Canvas.renderMode = RenderMode.ScreenSpaceOverlay;
        }

        //カメラにキャプチャさせる
        int width = Define.THUMBNAIL_W;
        int height = Define.THUMBNAIL_H;

        var rtex = new RenderTexture(width, height, 24);
        rtex.enableRandomWrite = false;

        GameObject go = GameObject.Find("Main Camera");
        var camera = go.GetComponent<Camera>();

        camera.targetTexture = rtex;

        yield return new WaitForEndOfFrame();

        RenderTexture.active = rtex;
        camera.Render();

        var tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();

        camera.targetTexture = null;

        //保存
        string path_thumbnail = string.Format(Define.PATH_STAGE_THUMBNAIL, Singleton<GameManager>.Instance.Level);
        File.WriteAllBytes(path_thumbnail, tex.EncodeToPNG());
        RenderTexture.active = null;
        Destroy(rtex);
        Destroy(tex);

        if (_Canvas != null)
        {
            _Canvas.renderMode = RenderMode.ScreenSpaceCamera;
        }

        //初時開
        if (Singleton<SaveManager>.Instance.Stage.EnterLevel == 0)
        {
            // EnterLevel 0 means no level was entered before, so loading is skipped and the help
            // panel opens later; this reads EnterLevel before it is raised below.
            _Update = UpdateStartGame;
            _SS.SetActive(false);
            _IsFirstVisit = true;
        }
        //ローディングへ
        else
        {
            _Update = UpdateStartLoading;
        }

        if (Singleton<SaveManager>.Instance.Stage.EnterLevel < Singleton<GameManager>.Instance.Level)
        {
            // EnterLevel only rises, and the save is written only when it changes.
            Singleton<SaveManager>.Instance.Stage.EnterLevel = Singleton<GameManager>.Instance.Level;
            Singleton<SaveManager>.Instance.Save();
        }
    }

    private void UpdateStartLoading()
    {
        // One-frame step that reveals the scene instantly, swaps the screenshot for the loading
        // panel and ad, and starts the timer.
        _Update = UpdateWaitLoading;
        _Timer = 0;
        Singleton<FadeManager>.Instance.BlackIn(0, null);
        _SS.SetActive(false);
        _Loading.SetActive(true);
        Ad.Show();
    }

    private void UpdateWaitLoading()
    {
        _Timer += Time.deltaTime;
        // After Define.LOADING_SEC seconds the screen blacks out and any non-game music fades out
        // before the game starts.
        if (_Timer >= Define.LOADING_SEC)
        {
            _Update = UpdateStartGame;
            Singleton<FadeManager>.Instance.BlackOut(0, null);

            //BGM
            if (Singleton<SoundManager>.Instance.PlayingBgm != SoundManager.Bgm.Game)
            {
                Singleton<SoundManager>.Instance.StopBgm(Define.SEC_BGM_FADE);
            }
        }
    }

    private void UpdateStartGame()
    {
        // Clears itself so the start runs once.
        _Update = () => { };
        _Loading.SetActive(false);
        Ad.Hide();
        _Panel.SetActive(true);

        //ゲームスタート
        if (_RigidList != null)
        {
            // _RigidList stays null when ShowLoad was not set, as no bodies were put to sleep.
            foreach (Rigidbody2D rigid in _RigidList)
            {
                rigid.WakeUp();
            }
        }

        Singleton<GameManager>.Instance.IsLoading = false;

        //画面の暗転解除
        if (Singleton<FadeManager>.Instance.GetFade() == FadeManager.Fade.FadeOut)
        {
            // The screen fades in over 0.5 seconds only if it is still blacked out; banners and
            // the help panel appear when the fade ends.
            Singleton<FadeManager>.Instance.BlackIn(0.5f, () =>
                {
                    Singleton<GameManager>.Instance.Banner.Show();

                    //初めて訪れたらヘルプを表示
                    if (_IsFirstVisit)
                    {
                        GameObject go = GameObject.Find(Define.PATH_GO_FIRST_MANUAL);
                        if (go != null)
                        {
                            go.GetComponent<MenuHelp>().OnOpen();
                        }
                    }
                    else
                    {
                        Singleton<GameManager>.Instance.HalfBanner.Show();
                    }
                });
        }


        //BGM
        if (Singleton<SoundManager>.Instance.PlayingBgm != SoundManager.Bgm.Game)
        {
            // Game music starts with a fade unless it is already the playing track.
            Singleton<SoundManager>.Instance.PlayBgm(SoundManager.Bgm.Game, Define.SEC_BGM_FADE);
        }
    }
}
