/*
 * Keeps a bomb's rotation frozen until something not tagged as floor hits it, then lets the
 * rigidbody rotate freely from then on.
 */
using UnityEngine;

/// <summary>
/// 爆発しないボム.
/// </summary>
public class GimmickBombFixed : MonoBehaviour
{
    private Rigidbody2D _Rigid;

    void Start()
    {
        _Rigid = GetComponent<Rigidbody2D>();

        _Rigid.freezeRotation = true;
    }

    void Update()
    {
    }

    public void OnCollisionEnter2D( Collision2D collision )
    {
        if( collision.gameObject.tag.IndexOf( Define.TAG_FLOOR ) >= 0 ) {
            return;
        }

        _Rigid.freezeRotation = false;
    }
}
