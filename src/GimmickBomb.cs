/*
 * Counts down and explodes a bomb after a qualifying hit. The hit swaps the _Exec delegate from a
 * no-op to ExecExplode. That method steps the sprite through countdown frames with a sound for
 * each. After two seconds it hides the bomb and activates Explosion at its position.
 */
using UnityEngine;

public class GimmickBomb : MonoBehaviour
{
    public GameObject Explosion;
    public GameObject Body;
    public bool IsAir = false;

    private float _Timer;
    private readonly float _SecExplode = 2.0f;
    private SpriteRenderer _Sprite;
    private int _Frame;

    private System.Action _Exec = delegate() {};

    void Start()
    {
        _Timer = 0;

        var sprite = transform.FindChild( "image" );
        if( sprite == null && Body ) {
            sprite = Body.transform.FindChild( "image" );
        }

        if( sprite ) {
            _Sprite = sprite.GetComponent<SpriteRenderer>();
        }
    }

    void Update()
    {
        _Exec();
    }

    public void OnCollisionEnter2D( Collision2D collision )
    {
        // Air bombs start only on floor or treasure tags; others start on anything except floor or
        // non-exploding tags. IndexOf also matches tags that merely contain the constant.
        if( IsAir ) {
            if( collision.gameObject.tag.IndexOf( Define.TAG_FLOOR ) < 0 &&
                collision.gameObject.tag.IndexOf( Define.TAG_TREASURE ) < 0 ) {
                return;
            }
        } else {
            if( collision.gameObject.tag.IndexOf( Define.TAG_FLOOR ) >= 0 ||
                collision.gameObject.tag.IndexOf( Define.TAG_DONT_EXPLOSION_OBJ ) >= 0 ) {
                return;
            }
        }

        if( Body ) {

            Collider2D col = GetComponent<Collider2D>();
            col.enabled = false;
        }

        // Later hits reassign the same delegate, so the timer is not reset.
        _Exec = ExecExplode;
    }

    private void ExecExplode()
    {
        _Timer += Time.deltaTime;
        if( _Timer >= _SecExplode ) {
            gameObject.SetActive( false );
            Explosion.transform.position = transform.position;
            Explosion.SetActive( true );
            if( Body ) {
                Body.SetActive( false );
            }
        } else {
            // The 2 s are split in thirds: bomb_1 shows at about 0.67 s and bomb_2 at 1.33 s, and
            // at 2.0 s the bomb explodes instead.
            float frame = _SecExplode / 3;
            if( _Timer >= frame * ( _Frame + 1 ) ) {
                _Frame++;
                _Sprite.sprite = GetSprite( _Frame );
                SoundManager.Instance.PlaySe( SoundManager.Se.BombCountdown );
            }
        }
    }

    public Sprite GetSprite( int no )
    {
        // リソースのロード
        var sprites = Resources.LoadAll< Sprite >( "Image/bomb" );

        // Array.Findでスプライト名で一致するスプライトを検索.
        return System.Array.Find< Sprite >( sprites, sprite => sprite.name.Equals( string.Format( "bomb_{0}", no ) ) );
    }
}
