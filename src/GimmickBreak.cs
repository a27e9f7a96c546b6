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
            // Layer mask 1024 is layer 10; only colliders on that layer take taps.
            Collider2D col = Physics2D.OverlapPoint( pos, 1024 );

            if( col ) {

                GameObject go = col.transform.gameObject;

                // Only a tap on a direct child of this object removes it.
                if( go.transform.parent == transform ) {

                    gameObject.SetActive( false );
                    SoundManager.Instance.PlaySe( SoundManager.Se.Tap );
                }
            }
        }
    }
}
