/*
 * Detonates a TNT block when anything but a bomb touches it fast enough or is an explosion.
 * CheckExplosion runs on both enter and stay and arms the _Exec delegate. After 0.1 s, ExecExplode
 * hides the block and activates Explosion.
 */
using UnityEngine;

public class GimmickBombTNT : MonoBehaviour
{
    public GameObject Explosion;
    private float _Timer;
    private readonly float _SecExplode = 0.1f;
    private readonly float _DeadZone = 0.1f; // 慣性を無視処理の値

    private System.Action _Exec = delegate() {};

    void Start()
    {
    }

    void Update()
    {
        _Exec();
    }

    public void OnCollisionEnter2D( Collision2D collision )
    {
        CheckExplosion( collision );
    }

    public void OnCollisionStay2D( Collision2D collision )
    {
        CheckExplosion( collision );
    }

    private void CheckExplosion( Collision2D collision )
    {
        if( collision.gameObject.tag.Equals( Define.TAG_BOMB ) ) {
            return;
        }

        if( IsForce( collision.relativeVelocity ) ||
            collision.gameObject.tag.Equals( Define.TAG_EXPLOSION ) ) {
            _Exec = ExecExplode;
        }
    }

    private bool IsForce( Vector2 vel )
    {
        // Either axis above 0.1 counts: a relative velocity of (0.05, 0.2) triggers, but (0.05,
        // -0.08) does not.
        return ( Mathf.Abs( vel.x ) > _DeadZone || Mathf.Abs( vel.y ) > _DeadZone );            
    }

    private void ExecExplode()
    {
        _Timer += Time.deltaTime;
        if( _Timer >= _SecExplode ) {
            gameObject.SetActive( false );
            // Copying localPosition lines the two up in world space only when both share a parent
            // transform.
            Explosion.transform.localPosition = transform.localPosition;
            Explosion.SetActive( true );
        }
    }
}
