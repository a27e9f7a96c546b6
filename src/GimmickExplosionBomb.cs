/*
 * A short-lived blast. During its first physics step, the circle collider pushes any rigidbody it
 * touches outward with an impulse. Once the collider is off and the animation flag is set, the
 * blast deactivates itself.
 */
using UnityEngine;

/// <summary>
/// 爆発物.
/// </summary>
public class GimmickExplosionBomb : MonoBehaviour {
	// 爆発アニメーションは終わったか.
	public bool IsEndAnimation = false;

	// 力.
	public float Power = 30.0f;
	public float ForcePowerY = 0.2f;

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

	public void OnCollisionEnter2D( Collision2D collision )
    {
		Rigidbody2D rigid = collision.gameObject.GetComponent<Rigidbody2D>();
		if(rigid) {
            var dir = (Vector2)( collision.gameObject.transform.position - transform.position );
            dir.Normalize();

            // Example: a target straight right gives (1, 0). Adding ForcePowerY 0.2 makes (1,
            // 0.2), and times Power 30 that is (30, 6). The lift is added after normalising, so
            // the length exceeds Power.
            if( Mathf.Abs( ForcePowerY ) > Mathf.Epsilon ) {
                dir.y += ForcePowerY;
            }
            dir *= Power;

			rigid.AddForce( dir, ForceMode2D.Impulse );
		}
	}
}
