/*
 * Handles a hanging object held by a left and a right chain that the player cuts by tapping. Start
 * finds the chain visuals and the hung body among the parent's children, either as separate left
 * and right halves or as one combined object. The first cut hides that side, shows the surviving
 * half or the combined object's children, and moves the hinge anchor. It also lifts the
 * rigidbody's constraints so the body can swing. Any later tap hides both chains.
 */
using UnityEngine;

/// <summary>
/// 鎖みたいな感じのしかけ.
/// </summary>
public class GimmickChain : MonoBehaviour
{
    private GameObject _ChainLeft;
    private GameObject _ChainRight;
    private GameObject _SomethingLeft;
    private GameObject _SomethingRight;

    // 統合された吊るされるオブジェクト.
    private GameObject _Something;

    /// <summary>
    /// Chooses between the one-sided release on the first cut and hiding both chains afterwards.
    /// </summary>
    private bool _IsFirstTap;
    private readonly float _HingeAnchorX = 0.55f;
    public bool IsChangeAnchor = true;

    void Start()
    {
        var parent = transform.parent;
        _ChainLeft = parent.FindChild( "chain_left" ).gameObject;
        _ChainRight = parent.FindChild( "chain_right" ).gameObject;
        _SomethingLeft = FindRigidObject( parent, "something_left" );
        _SomethingRight = FindRigidObject( parent, "something_right" );
        // When either half exists, _Something stays null and DissapearChain1 works with the
        // halves.
        if( _SomethingLeft == null && _SomethingRight == null ) {
            _Something = FindRigidObject( parent, "something" );
        }

        _IsFirstTap = false;
    }

    void Update()
    {
        if( GameManager.Instance.IsLoading == false && Input.GetMouseButtonUp( 0 ) ) {

            Vector3 pos = Camera.main.ScreenToWorldPoint( Input.mousePosition );
            Collider2D col = Physics2D.OverlapPoint( pos, (int)Define.Layer.Touch );

            if( col ) {

                GameObject go = col.transform.gameObject;

                // Tap targets are this object's direct children, named left or right to pick the
                // side.
                if( go.transform.parent == transform ) {

                    if( _IsFirstTap == false ) {
                        _IsFirstTap = true;
                        DissapearChain1( go );
                    } else {
                        DissapearChain2( go );
                    }

                    SoundManager.Instance.PlaySe( SoundManager.Se.Tap );
                }
            }
        }
    }

    /// <summary>
    /// If the named child has no Rigidbody2D, returns its first direct child that has one.
    /// Otherwise, or when no child has one, returns the named child itself. Returns null when the
    /// name is not found.
    /// </summary>
    private GameObject FindRigidObject( Transform trans, string name )
    {
        var find = trans.FindChild( name );
        if( find ) {
            var rigid = find.GetComponent<Rigidbody2D>();
            if( rigid == null ) {
                for( int ii = 0; ii < find.childCount; ++ii ) {
                    var child = find.GetChild( ii );
                    if( child ) {
                        rigid = child.GetComponent<Rigidbody2D>();
                        if( rigid ) {
                            return child.gameObject;
                        }
                    }
                }
            }

            return find.gameObject;
        }

        return null;
    }

    private void EnableCollider( GameObject parent, bool enable )
    {
        Collider2D[] col = parent.GetComponents<Collider2D>();
        foreach( Collider2D c in col ) {
            c.enabled = enable;
        }

        for( int ii = 0; ii < parent.transform.childCount; ++ii ) {
            col = parent.transform.GetChild( ii ).GetComponents<Collider2D>();
            foreach( Collider2D c in col ) {
                c.enabled = enable;
            }
        }
    }

    /// <summary>
    /// Touches only direct children; the parent's own active state is left alone.
    /// </summary>
    private void EnableChild( GameObject parent, bool active )
    {
        for( int ii = 0; ii < parent.transform.childCount; ++ii ) {
            var child = parent.transform.GetChild( ii );
            child.gameObject.SetActive( active );
        }
    }

    private void DissapearChain1( GameObject chain )
    {
        Rigidbody2D rigid = null;

        chain.SetActive( false );

        // Cutting the left chain leaves the body on the right chain, so the anchor moves to +0.55
        // on the body that stays.
        if( chain.name.Equals( "left" ) ) {
            _ChainLeft.SetActive( false );

            HingeJoint2D joint = null;

            if( _Something ) {
                EnableChild( _Something, true );
                rigid = _Something.GetComponent<Rigidbody2D>();
                joint = _Something.GetComponent<HingeJoint2D>();
            } else {
                // The left half is hidden and the right half's children shown, so the body appears
                // to break on the cut side.
                _SomethingLeft.SetActive( false );
                EnableChild( _SomethingRight, true );
                rigid = _SomethingRight.GetComponent<Rigidbody2D>();
                joint = _SomethingRight.GetComponent<HingeJoint2D>();
            }

            // Only x changes: an anchor of (0, 1) becomes (0.55, 1), keeping its editor-set y.
            if( IsChangeAnchor && joint ) {
                var anchor = joint.anchor;
                anchor.x = _HingeAnchorX;
                joint.anchor = anchor;
            }
        } else if( chain.name.Equals( "right" ) ) {
            _ChainRight.SetActive( false );

            HingeJoint2D joint = null;

            if( _Something ) {
                EnableChild( _Something, true );
                rigid = _Something.GetComponent<Rigidbody2D>();
                joint = _Something.GetComponent<HingeJoint2D>();
            } else {
                _SomethingRight.SetActive( false );
                EnableChild( _SomethingLeft, true );
                rigid = _SomethingLeft.GetComponent<Rigidbody2D>();
                joint = _SomethingLeft.GetComponent<HingeJoint2D>();
            }

            if( IsChangeAnchor && joint ) {
                var anchor = joint.anchor;
                // Mirrors the left case, moving the anchor toward the left chain.
                anchor.x = -_HingeAnchorX;
                joint.anchor = anchor;
            }
        }

        // Clearing every constraint also lifts any position freeze, so the body can swing from its
        // hinge.
        if( rigid ) {
            rigid.freezeRotation = false;
            rigid.constraints = RigidbodyConstraints2D.None;
        }
    }

    /// <summary>
    /// Whichever side is tapped, both chain visuals and the tapped target are hidden; the body and
    /// its hinge are left as they are.
    /// </summary>
    private void DissapearChain2( GameObject chain )
    {
        _ChainRight.SetActive( false );
        _ChainLeft.SetActive( false );
        chain.SetActive( false );
    }
}
