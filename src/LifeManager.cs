using UnityEngine;
using System;

/// <summary>
/// Persists across scene loads. One life comes back every Define.LIFE_REC_SEC seconds up to
/// LifeMax, counting the time the game was closed. Lives are kept in SaveManager's Game.
/// </summary>
public class LifeManager : Singleton<LifeManager>
{
    // 起動時の日時と、その時の Time.realtimeSinceStartup.
    public static DateTime BootupDate;
    public static float BootupRealtime;

    public int Life { get { return Data.Life; } }

    public int LifeMax
    {
        get { return Data.LifeMax; }
        set {
            Data.LifeMax = value;
            Singleton<SaveManager>.Instance.Save();
        }
    }

    /// <summary>
    /// Seconds until the next life, 0 when lives are full.
    /// </summary>
    public int LifeRestSec
    {
        get {
            if( Life >= LifeMax ) return 0;
            long sec = Define.LIFE_REC_SEC - ( NowTime.Ticks - Data.TimeStampLife ) / TimeSpan.TicksPerSecond;
            return (int)Math.Max( 0, Math.Min( Define.LIFE_REC_SEC, sec ) );
        }
    }

    public DateTime NowTime
    {
        get { return BootupDate.AddSeconds( Time.realtimeSinceStartup - BootupRealtime ); }
    }

    private SaveManager.GameData Data
    {
        get { return Singleton<SaveManager>.Instance.Game; }
    }

    void Awake()
    {
        if( this != Instance ) {
            Destroy( this.gameObject );
            return;
        }

        DontDestroyOnLoad( this.gameObject );
        BootupDate = DateTime.Now;
        BootupRealtime = Time.realtimeSinceStartup;
    }

    void Update()
    {
        SaveManager.GameData data = Data;
        if( data.Life >= data.LifeMax ) return;

        // 閉じていた間の分もまとめて回復.
        long rec = TimeSpan.TicksPerSecond * Define.LIFE_REC_SEC;
        long now = NowTime.Ticks;
        bool changed = false;
        while( data.Life < data.LifeMax && now - data.TimeStampLife >= rec ) {
            data.Life++;
            data.TimeStampLife += rec;
            changed = true;
        }

        if( changed ) {
            Singleton<SaveManager>.Instance.Save();
        }
    }

    public void SubLife()
    {
        SaveManager.GameData data = Data;
        if( data.Life <= 0 ) return;

        // 満タンから減った時に回復の計測を始める.
        if( data.Life >= data.LifeMax ) {
            data.TimeStampLife = NowTime.Ticks;
        }
        data.Life--;
        Singleton<SaveManager>.Instance.Save();
    }

    public void FullLife()
    {
        Data.Life = Data.LifeMax;
        Singleton<SaveManager>.Instance.Save();
    }

    /// <summary>
    /// A life is taken only when the floor last started was left uncleared.
    /// </summary>
    public void StartStage()
    {
        if( Data.Penalty ) {
            SubLife();
        }
        Data.Penalty = true;
        Singleton<SaveManager>.Instance.Save();
    }
}
