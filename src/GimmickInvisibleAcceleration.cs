/*
 * Sends any rigidbody that touches it toward TargetPos. It cancels the body's motion and applies
 * an impulse of Power along the direction to that world point. It can add a spin of a third of
 * Power, and it deactivates itself when IsOnce is set.
 */
using UnityEngine;

/// <summary>
/// 目に見えない急加速装置.
/// </summary>
public class GimmickInvisibleAcceleration : MonoBehaviour
{
    public Vector2 TargetPos;
    public float Power = 55.0f;
    public bool IsOnce = true;
    public bool IsTorque = true;

    void Start()
    {

    }

    void Update()
    {

    }

    public void OnCollisionEnter2D( Collision2D collision )
    {
        Rigidbody2D rigid = collision.gameObject.GetComponent<Rigidbody2D>();
        if(rigid) {

            rigid.velocity = Vector2.zero;
            rigid.angularVelocity = 0;

            // Aiming from the body's own position means bodies hitting at different points all
            // head for TargetPos.
            var dir = TargetPos - (Vector2)rigid.transform.position;
            dir.Normalize();
            dir *= Power;
            
            rigid.AddForce( dir, ForceMode2D.Impulse );

            if( IsTorque ) {
                float f = Power / 3;
                if( transform.position.x < collision.gameObject.transform.position.x ) {
                    f = -f;
                }

                rigid.AddTorque( f, ForceMode2D.Impulse );
            }

            if( IsOnce ) {
                gameObject.SetActive(false);
            }
        }
    }
}
