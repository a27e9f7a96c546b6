/*
 * Removes an obstacle on tap. When the mouse button is released outside loading, it hit-tests the
 * touch layer at the pointer. If the hit collider belongs to a direct child, it deactivates this
 * object.
 */
using UnityEngine;

/// <summary>
/// 障害物を消すオブジェクト.
/// </summary>
public class GimmickBreak : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
        if( GameManager.Instance.IsLoading == false && Input.GetMouseButtonUp( 0 ) ) {

            Vector3 pos = Camera.main.ScreenToWorldPoint( Input.mousePosition );
            // Only colliders on the touch layer (layer 10) take taps.
            Collider2D col = Physics2D.OverlapPoint( pos, (int)Define.Layer.Touch );

            if( col ) {

                GameObject go = col.transform.gameObject;

                if( go.transform.parent == transform ) {

                    gameObject.SetActive( false );
                    SoundManager.Instance.PlaySe( SoundManager.Se.Tap );
                }
            }
        }
    }
}
