/*
 * Each frame after loading ends, this collects the treasure-tagged objects once and marks each one
 * as got the first time its y falls to the clear height, telling the treasure icon. When the got
 * count reaches the total, Clear records progress, may pick a review, plays the clear sound and
 * saves. IsClear then stops further checks.
 */
using UnityEngine;
using System;

/// <summary>
/// クリア判定. A treasure that comes down to Define.CLEAR_HEIGHT or below counts as got; the floor
/// is cleared once all are got.
/// </summary>
public class Judgment : MonoBehaviour
{
    public bool IsClear { get; private set; }

    private GameObject[] _Treasures;
    private bool[] _IsGot;
    private int _GetNum;
    private TreasureIcon _Icon;

    void Update()
    {
        if( IsClear || GameManager.Instance.IsLoading ) return;

        // ロード完了時に宝を探す.
        if( _Treasures == null ) {
            // Found only once, so a treasure made later is never counted. A treasure destroyed
            // before it is got stays uncounted.
            _Treasures = GameObject.FindGameObjectsWithTag( Define.TAG_TREASURE );
            _IsGot = new bool[ _Treasures.Length ];
            _Icon = FindObjectOfType<TreasureIcon>();
        }

        for( int i = 0; i < _Treasures.Length; ++i ) {
            if( _IsGot[ i ] || _Treasures[ i ] == null ) continue;

            if( _Treasures[ i ].transform.position.y <= Define.CLEAR_HEIGHT ) {
                _IsGot[ i ] = true;
                ++_GetNum;
                if( _Icon != null ) _Icon.GetTreasure();
            }
        }

        // With no treasures the length is 0, so the floor clears on the first check.
        if( _GetNum >= _Treasures.Length ) {
            Clear();
        }
    }

    private void Clear()
    {
        SaveManager save = Singleton<SaveManager>.Instance;
        int level = GameManager.Instance.Level;
        // For ClearLevel 3 and level 4, first is true, ClearLevel becomes 4 and ReleaseLevel at
        // least 5.
        bool first = save.Stage.ClearLevel < level;

        save.Stage.ClearLevel = Math.Max( save.Stage.ClearLevel, level );
        save.Stage.ReleaseLevel = Math.Max( save.Stage.ReleaseLevel, level + 1 );
        save.Game.Penalty = false;

        // 初クリアがレビュー階ならレビューを出す. -1 は最終階.
        if( first && !save.Config.IsReview ) {
            for( int i = 0; i < Define.REVIEW_FLOOR.Length; ++i ) {
                int floor = Define.REVIEW_FLOOR[ i ];
                if( floor == -1 ) {
                    floor = Resources.Load<SceneData>( Define.PATH_SCENE_DATA ).List.Count;
                }
                if( floor == level ) {
                    GameManager.Instance.ReviewIndex = i;
                    break;
                }
            }
        }

        Singleton<SoundManager>.Instance.PlaySe( SoundManager.Se.Clear );
        save.Save();
        IsClear = true;
    }
}
