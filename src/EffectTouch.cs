/*
 * Loads the touch effect prefab from Resources once into a static shared by every instance, and on
 * Awake attaches a copy under this object only when it already has children.
 */
using UnityEngine;

/// <summary>
/// 子オブジェクトを持つ子オブジェクトの追加.
/// </summary>
public class EffectTouch : MonoBehaviour
{
    private static GameObject _Prefab;

    void Awake()
    {
        if ( _Prefab == null ) {
            _Prefab = (GameObject)Resources.Load( "Prefab/effect_touch" );
        }

        if ( transform.childCount > 0 ) {
            GameObject go = (GameObject)Instantiate( _Prefab );
            go.transform.SetParent( transform, false );
        }
    }
}
//end of file
