/*
 * Rewrites the UVs of this object's mesh so the texture spans as many units along x as the
 * parent's x scale, then applies Sort as the renderer's sorting order.
 */
using UnityEngine;

public class Floor : MonoBehaviour
{
    public int Sort;

    void Start()
    {
        var mf = GetComponent<MeshFilter>();
        // Reading mf.mesh gives this renderer its own mesh instance, so other objects sharing the
        // asset keep their UVs.
        var original = mf.mesh;

        var horizontalSize = transform.parent.localScale.x;
        var verticalSize = 1.0f;

        original.uv = new Vector2[] {
            new Vector2( 0, 0 ),
            new Vector2( horizontalSize, verticalSize ),
            new Vector2( horizontalSize, 0 ),
            new Vector2( 0, verticalSize )
        };

        MeshRenderer mr = GetComponent< MeshRenderer >();
        if( mr ) {
            mr.sortingOrder = Sort;
        }
    }

    void Update()
    {

    }
}
