/*
 * Draws a black full-screen overlay whose alpha is moved over time to fade the screen out or back
 * in. BlackOut or BlackIn sets the state, the duration and an optional callback. Update advances
 * the elapsed time and alpha, and when the duration is reached it clears IsFading and runs the
 * callback. OnGUI paints the 1x1 white texture tinted black at that alpha. IsTransitionDone goes
 * false on BlackOut and true again when a fade-in ends or starts with zero length.
 */
using UnityEngine;
using System;

public class FadeManager : Singleton<FadeManager>
{
    public enum Fade
    {
        None,
        FadeIn,
        FadeOut,
        Max
    }

    private Texture2D Texture;
    private float FadeAlpha;
    public bool IsTransitionDone { get; set; }

    private bool IsFading;
    private Fade FadeState;
    private float FadeSecMax;
    private float FadeSec;
    private Action OnFinished;

    public void Awake()
    {
        // A second copy destroys its own GameObject and skips the setup below.
        if( this != Instance ) {
            Destroy( this.gameObject );
            return;
        }

        DontDestroyOnLoad( this.gameObject );
        Texture = new Texture2D( 1, 1, TextureFormat.ARGB32, false );
        Texture.SetPixel( 0, 0, Color.white );
        Texture.Apply();

        IsTransitionDone = true;
    }

    public void OnGUI()
    {
        // FadeState keeps its last value after a fade ends, so a finished fade-out leaves the
        // screen black (alpha 1) until a fade-in runs.
        if( FadeState == Fade.None ) return;
        GUI.color = new Color( 0, 0, 0, FadeAlpha );
        GUI.DrawTexture( new Rect( 0, 0, Screen.width, Screen.height ), Texture );
    }

    public void Update()
    {
        switch( FadeState ) {
        case Fade.FadeIn:
            FadeSec += Time.deltaTime;
            // Example: with sec 0.5 and 0.25 s elapsed, t is 0.5 and alpha is 0.5; Lerp clamps t,
            // so alpha stays at 0 once FadeSec passes FadeSecMax.
            FadeAlpha = Mathf.Lerp( 1.0f, 0.0f, ( FadeSec / FadeSecMax ) );
            break;

        case Fade.FadeOut:
            FadeSec += Time.deltaTime;
            FadeAlpha = Mathf.Lerp( 0.0f, 1.0f, ( FadeSec / FadeSecMax ) );
            break;
        }

        // This runs every frame, even after a fade ends; with the callback already cleared, it
        // only resets IsFading.
        if( FadeSec >= FadeSecMax ) {

            IsFading = false;
            if( FadeState == Fade.FadeIn ) {
                IsTransitionDone = true;
            }

            if( OnFinished != null ) {
                Action func = OnFinished;
                // Cleared before the call so the callback runs only once per fade, and a fade it
                // starts keeps its own callback.
                OnFinished = null;
                func();
            }
        }
    }

    public bool IsFade()
    {
        return IsFading;
    }

    public Fade GetFade()
    {
        return FadeState;
    }

    public void BlackIn( float sec, Action func )
    {
        FadeState = Fade.FadeIn;
        FadeSec = 0;
        FadeSecMax = sec;
        OnFinished = func;
        IsFading = true;

        if( sec <= 0 ) {
            IsTransitionDone = true;
        }
    }

    public void BlackOut( float sec, Action func )
    {
        FadeState = Fade.FadeOut;
        FadeSec = 0;
        FadeSecMax = sec;
        OnFinished = func;
        IsFading = true;
        IsTransitionDone = false;
    }
}
