/*
 * A short-lived blast with ForcePowerY 0 by default. A touched rigidbody gets an outward impulse
 * of Power. When IsTorque is set, it also gets a spin impulse of a third of Power. The blast
 * deactivates once its collider is off and the animation flag is set.
 */
using UnityEngine;

/// <summary>
/// 爆発物.
/// </summary>
public class GimmickExplosionTNT : MonoBehaviour {

	// 力.
	public float Power = 30.0f;
	public float ForcePowerY = 0;
	public bool IsTorque = true;
	// 爆発アニメーションは終わったか.
	public bool IsEndAnimation = false;

	// 経過フレーム数.
	private int _Frame = 0;

	private CircleCollider2D _Collider;

	void Start() {
		IsEndAnimation = false;
        _Collider = GetComponent<CircleCollider2D>();

		SoundManager.Instance.PlaySe( SoundManager.Se.Bomb );
	}

	void Update() {

		// アニメーションが終わり、衝突判定がなければ削除.
		if( gameObject.activeSelf && IsEndAnimation && !_Collider.enabled ) {
			gameObject.SetActive( false );
		}
	}

    public void FixedUpdate()
    {
        _Frame++;

        // ２フレーム後疑似衝突判定オフ.
        if( _Frame > 1 ) {
            _Collider.enabled = false;
        }
    }

	public void OnCollisionEnter2D( Collision2D collision ) {

		Rigidbody2D rigid = collision.gameObject.GetComponent<Rigidbody2D>();
		if(rigid) {

            var dir = (Vector2)( collision.gameObject.transform.position - transform.position );
            dir.Normalize();

            if( Mathf.Abs( ForcePowerY ) > Mathf.Epsilon ) {
                dir.y += ForcePowerY;
            }
            dir *= Power;

			rigid.AddForce( dir, ForceMode2D.Impulse );

			if( IsTorque ) {
				float f = Power / 3;
				// Example: Power 30 gives 10. A target right of the blast gets -10, a clockwise
				// spin, while one on the left gets +10.
				if( transform.position.x < collision.gameObject.transform.position.x ) {
					f = -f;
				}

				rigid.AddTorque( f, ForceMode2D.Impulse );
			}
		}
	}
}
