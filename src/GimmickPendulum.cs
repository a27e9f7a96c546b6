/*
 * Releases a hanging setup on tap. When the touch-layer collider under the released pointer is
 * this object, it hides itself and DissapearObject. It then sends OnGimmickPendulum to each listed
 * target and plays the tap sound.
 */
using UnityEngine;

/// <summary>
/// 吊り下げ装置.
/// </summary>
public class GimmickPendulum : MonoBehaviour
{
    // タップで消えるオブジェクト.
    public GameObject DissapearObject;
    public GameObject[] OnGimmickPendulum;

    void Start()
    {
    }

    void Update()
    {
        if( GameManager.Instance.IsLoading == false && Input.GetMouseButtonUp( 0 ) ) {

            Vector3 pos = Camera.main.ScreenToWorldPoint( Input.mousePosition );
            Collider2D col = Physics2D.OverlapPoint( pos, (int)Define.Layer.Touch );

            if( col ) {

                GameObject go = col.transform.gameObject;

                if( go == gameObject ) { // 対象物はこの自身であるべき.

                    gameObject.SetActive( false );

                    if( DissapearObject ) {
                        DissapearObject.SetActive( false );
                    }

                    foreach( GameObject target in OnGimmickPendulum ) {
                        // SendMessage by default requires a receiver, so each target needs a
                        // component with an OnGimmickPendulum method, such as
                        // GimmickFreezeRotation.
                        target.SendMessage( "OnGimmickPendulum" );
                    }

                    SoundManager.Instance.PlaySe( SoundManager.Se.Tap );
                }
            }
        }
    }
}
