/*
 * Persistent audio singleton that plays background music and sound effects from AudioSources on
 * two child objects. Each enum value indexes its list, so Bgm value i plays the i-th AudioSource
 * on "bgm", and Se values work the same way on "se". PlayBgm and StopBgm only start a fade; Update
 * then advances it each frame, scaling volume by the curve, the default volume and
 * BgmConfigVolume, which Start sets to 1 or 0 from the saved config.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : Singleton<SoundManager>
{
    public enum Bgm
    {
        Top,
        Menu,
        Game,
        None,
    }

    public enum Se
    {
        Decide,
        Cancel,
        Start,
        Bomb,
        BombCountdown,
        Crystal,
        Tap,
        Clear,
    }

    private enum VolumeFade
    {
        None,
        In,
        Out,
    }

    public AnimationCurve BgmCurve;

    public float BgmConfigVolume { get; set; }

    public Bgm PlayingBgm { get { return (Bgm)_PlayingBgm; } }

    private readonly string NameBgmObj = "bgm";
    private readonly string NameSeObj = "se";

    private List<AudioSource> _Bgm = new List<AudioSource>();
    private List<AudioSource> _Se = new List<AudioSource>();

    private float _DefaultBgmVolume = 1;

    private int _PlayingBgm = (int)Bgm.None;

    private float _BgmFadeTime;
    private VolumeFade _BgmVolFade;
    private float _BgmCurveTimer;

    private AudioSource _CurrentBgm;


    void Awake()
    {
        // A second copy destroys itself, so only the first instance survives scene loads.
        if (Instance != this)
        {
            Destroy(gameObject); return;
        }

        DontDestroyOnLoad(gameObject);

        //bgm
        Transform bgmObj = transform.FindChild(NameBgmObj);
        AudioSource[] components = bgmObj.GetComponents<AudioSource>();
        for (int i = 0; i < components.Length; i++)
        {
            _Bgm.Add(components[i]);
        }

        //se
        Transform seObj = transform.FindChild(NameSeObj);
        components = seObj.GetComponents<AudioSource>();
        for (int i = 0; i < components.Length; i++)
        {
            _Se.Add(components[i]);
        }
    }

    void Start()
    {
        BgmConfigVolume = Singleton<SaveManager>.Instance.Config.IsBgm ? 1 : 0;
    }

    void Update()
    {
        UpdateBgm();
        UpdateSe();
    }

    public void PlayBgm(Bgm bgm, float time)
    {
        // None has no source, so it is ignored.
        if (bgm == Bgm.None) return;

        //bgm停止
        if (_CurrentBgm != null)
            _CurrentBgm.Stop();

        //新規bgm再生
        _PlayingBgm = (int)bgm;
        _CurrentBgm = _Bgm[_PlayingBgm];
        _CurrentBgm.Play();

        //フェードイン
        if (time > 0)
        {
            // Fade-in starts silent; UpdateBgm raises the volume.
            _CurrentBgm.volume = 0;
            _BgmCurveTimer = 0;
            _BgmVolFade = VolumeFade.In;
            _BgmFadeTime = time;
        }
        else
        {
            _CurrentBgm.volume = _DefaultBgmVolume * BgmConfigVolume;
        }
    }

    public void StopBgm(float time)
    {
        _PlayingBgm = (int)Bgm.Top;
        // Nothing happens when music is off in the config; with time 0 the current source, which
        // PlayBgm must have set, stops at once.
        if (Singleton<SaveManager>.Instance.Config.IsBgm)
        {
            if (time > 0)
            {
                _BgmCurveTimer = 0;
                _BgmVolFade = VolumeFade.Out;
                _BgmFadeTime = time;
            }
            else
            {
                _CurrentBgm.Stop();
            }
        }
    }

    public void PauseBgm()
    {
        if (_PlayingBgm == (int)Bgm.None) return;

        _CurrentBgm.Pause();
    }

    public void ResumeBgm()
    {
        if (_PlayingBgm == (int)Bgm.None) return;

        _CurrentBgm.UnPause();
    }

    public void PlaySe(Se type)
    {
        // Sound effects also follow the config's IsBgm flag.
        if (!Singleton<SaveManager>.Instance.Config.IsBgm) return;

        try
        {
            // Any exception from the lookup or Play is swallowed, so an Se value with no matching
            // source plays nothing.
            _Se[(int)type].Play();
        }
        catch
        { }
    }

    private void UpdateBgm()
    {
        if (_PlayingBgm == (int)Bgm.None) return;

        if (!_CurrentBgm) return;

        float vol = 0;

        //フェード有
        switch (_BgmVolFade)
        {
            case VolumeFade.In:
                // The timer runs from 0 to 1 over _BgmFadeTime seconds; e.g. a 2-second fade at 30
                // frames per second adds about 0.0167 per frame and finishes in 60 frames.
                _BgmCurveTimer += Time.deltaTime * (1 / _BgmFadeTime);

                if (_BgmCurveTimer >= 1)
                {
                    _BgmCurveTimer = 1;
                    _BgmVolFade = VolumeFade.None;
                }

                float lerpV = BgmCurve.Evaluate(_BgmCurveTimer);
                vol = lerpV * _DefaultBgmVolume;
                break;

            case VolumeFade.Out:
                _BgmCurveTimer += Time.deltaTime * (1 / _BgmFadeTime);

                // At the end of a fade-out the source stops; the volume below evaluates the curve
                // from 1 back to 0.
                if (_BgmCurveTimer >= 1)
                {
                    _BgmCurveTimer = 1;
                    _BgmVolFade = VolumeFade.None;
                    _CurrentBgm.Stop();
                }

                float lerpOutV = BgmCurve.Evaluate(1f - _BgmCurveTimer);
                vol = lerpOutV * _DefaultBgmVolume;
                break;

            default:
                // With no fade running, a stopped source is held at volume 0.
                if (_CurrentBgm.isPlaying)
                {
                    vol = _DefaultBgmVolume;
                }
                break;
        }

        // A BgmConfigVolume of 0 mutes music without stopping it.
        _CurrentBgm.volume = vol * BgmConfigVolume;
    }

    private void UpdateSe()
    {
    }
}
