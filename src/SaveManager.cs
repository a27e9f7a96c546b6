/*
 * Keeps the player's floor progress, settings and lives in one binary file and loads it lazily.
 * Each of the three public data getters calls Load, which runs only once: it fills in defaults,
 * then overwrites them from the file if the file exists. Save writes the eleven fields in the same
 * fixed order that Load reads them, so the two lists must change together. Callers change the
 * returned objects in place and then call Save.
 */
using UnityEngine;
using System.IO;

/// <summary>
/// Persists across scene loads. The data is read from Define.SAVE_FILE on first access, so other
/// scripts may use it in their own Awake.
/// </summary>
public class SaveManager : Singleton<SaveManager>
{
    public class StageData
    {
        public int EnterLevel;
        public int ClearLevel;
        public int ReleaseLevel;
    }

    public class ConfigData
    {
        public bool IsBgm;
        public bool IsPush;
        public bool IsReview;
    }

    public class GameData
    {
        public int Life;
        public int LifeMax;
        // NowTime の Ticks. 0 は未記録.
        public long TimeStampLife;
        public long TimeStampMovie;
        // 最後に始めた階を未クリアで抜けたか.
        public bool Penalty;
    }

    /// <summary>
    /// Set before the file is read, so a failed read is not retried. Load is reached from every
    /// getter, from Save and from InitData.
    /// </summary>
    private bool _IsLoaded;
    private StageData _Stage;
    private ConfigData _Config;
    private GameData _Game;

    /// <summary>
    /// Each getter returns the live object, not a copy. SetDefault swaps in new objects, so a
    /// reference held across InitData points at a discarded one.
    /// </summary>
    public StageData Stage { get { Load(); return _Stage; } }
    public ConfigData Config { get { Load(); return _Config; } }
    public GameData Game { get { Load(); return _Game; } }

    /// <summary>
    /// A second copy arriving with a later scene destroys itself, so Instance stays the first one.
    /// </summary>
    void Awake()
    {
        if( this != Instance ) {
            Destroy( this.gameObject );
            return;
        }

        DontDestroyOnLoad( this.gameObject );
    }

    public void Save()
    {
        Load();
        // FileMode.Create truncates any old file, so no bytes from an earlier, longer file are
        // left at the end.
        using( BinaryWriter w = new BinaryWriter( File.Open( Define.SAVE_FILE, FileMode.Create ) ) ) {
            w.Write( _Stage.EnterLevel );
            w.Write( _Stage.ClearLevel );
            w.Write( _Stage.ReleaseLevel );
            w.Write( _Config.IsBgm );
            w.Write( _Config.IsPush );
            w.Write( _Config.IsReview );
            w.Write( _Game.Life );
            w.Write( _Game.LifeMax );
            w.Write( _Game.TimeStampLife );
            w.Write( _Game.TimeStampMovie );
            w.Write( _Game.Penalty );
        }
    }

    // 新規プレイヤーの状態に戻して保存.
    public void InitData()
    {
        // Load runs first so that the lazy Load inside Save finds _IsLoaded set and cannot read
        // the old file back over the fresh defaults.
        Load();
        SetDefault();
        Save();
    }

    private void Load()
    {
        if( _IsLoaded ) return;
        _IsLoaded = true;

        // StageInit がサムネイルを書き込む前に作っておく.
        Directory.CreateDirectory( Define.DIC_THUMBNAIL );

        // Defaults come first so that a missing file still leaves every field set.
        SetDefault();
        if( !File.Exists( Define.SAVE_FILE ) ) return;

        // A file that ends early throws EndOfStreamException, which is an IOException, so the
        // fields already read are reset to defaults rather than mixed with them. Other exception
        // types are not caught here.
        try {
            using( BinaryReader r = new BinaryReader( File.OpenRead( Define.SAVE_FILE ) ) ) {
                // The read order must match Save's write order field for field: Int32, Boolean and
                // Int64 reads consume 4, 1 and 8 bytes.
                _Stage.EnterLevel = r.ReadInt32();
                _Stage.ClearLevel = r.ReadInt32();
                _Stage.ReleaseLevel = r.ReadInt32();
                _Config.IsBgm = r.ReadBoolean();
                _Config.IsPush = r.ReadBoolean();
                _Config.IsReview = r.ReadBoolean();
                _Game.Life = r.ReadInt32();
                _Game.LifeMax = r.ReadInt32();
                _Game.TimeStampLife = r.ReadInt64();
                _Game.TimeStampMovie = r.ReadInt64();
                _Game.Penalty = r.ReadBoolean();
            }
        } catch( IOException ) {
            // 壊れた・短いファイルは新規データとして扱う.
            SetDefault();
        }
    }

    private void SetDefault()
    {
        _Stage = new StageData();
        _Stage.EnterLevel = 0;
        _Stage.ClearLevel = 0;
        _Stage.ReleaseLevel = 1;

        _Config = new ConfigData();
        _Config.IsBgm = true;
        _Config.IsPush = true;
        _Config.IsReview = false;

        _Game = new GameData();
        // Lives start full, so LifeManager's Update does nothing until SubLife records a
        // timestamp.
        _Game.Life = Define.LIFE;
        _Game.LifeMax = Define.LIFE;
        _Game.TimeStampLife = 0;
        _Game.TimeStampMovie = 0;
        // With Penalty false, the first StartStage takes no life.
        _Game.Penalty = false;
    }
}
