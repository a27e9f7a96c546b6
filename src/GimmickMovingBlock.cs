/*
 * Moves a block back and forth around a base point on x and y independently, via MovePosition each
 * physics step. Each axis moves at Speed until it reaches BasePos ± Distance, is clamped there and
 * reverses. X starts leftward and y upward.
 */
using UnityEngine;

/// <summary>
/// 移動するしかけオブジェクト.
/// </summary>
public class GimmickMovingBlock : MonoBehaviour
{
    // 移動距離.
    public Vector2 Distance;
    // 移動量.
    public Vector2 Speed;

    public Transform BasePos;
    private Vector3 _BasePos;

    private bool _IsLeft;
    private bool _IsUp;

    void Start()
    {
        // The base point is read once, so moving BasePos later does not shift the path.
        if( BasePos ) {
            _BasePos = BasePos.position;
        } else {
            _BasePos = transform.position;
        }

        _IsLeft = true;
        _IsUp = true;
    }

    private void FixedUpdate()
    {
        var dirX = _IsLeft ? -1.0f : 1.0f;
        var dirY = _IsUp ? 1.0f : -1.0f;

        var speed = Speed;
        speed.x *= dirX;
        speed.y *= dirY;

        var pos = transform.position;
        pos += (Vector3)( speed * Time.fixedDeltaTime );

        // Example: base x 0, Distance.x 2, Speed.x 1. The block heads left, clamps at -2, then
        // turns right toward +2.
        if( _IsLeft && pos.x <= _BasePos.x - Distance.x ) {
            pos.x = _BasePos.x - Distance.x;
            _IsLeft = false;
        } else if( _IsLeft == false && pos.x >= _BasePos.x + Distance.x ) {
            pos.x = _BasePos.x + Distance.x;
            _IsLeft = true;
        }

        if( _IsUp && pos.y >= _BasePos.y + Distance.y ) {
            pos.y = _BasePos.y + Distance.y;
            _IsUp = false;
        } else if( _IsUp == false && pos.y <= _BasePos.y - Distance.y ) {
            pos.y = _BasePos.y - Distance.y;
            _IsUp = true;
        }

        GetComponent<Rigidbody2D>().MovePosition( pos );
    }
}
