/*
 * Launches any rigidbody that touches it along this object's up direction with an impulse of Power
 * after stopping its motion, then deactivates itself so it fires once.
 */
using UnityEngine;

public class GimmickArrow : MonoBehaviour
{
    // 力.
    public float Power = 55.0f;
    public bool IsForceSetPos = false;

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

            // Snapping both transform and body to the arrow's centre makes the launch path
            // independent of where the body hit.
            if( IsForceSetPos ) {
                collision.gameObject.transform.position = transform.position;
                rigid.position = transform.position;
            }

            rigid.velocity = Vector2.zero;
            rigid.angularVelocity = 0;

            Vector3 v = transform.up * Power;
            rigid.AddForce( v, ForceMode2D.Impulse );

            gameObject.SetActive(false);
        }
    }
}
