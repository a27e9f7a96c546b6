/*
 * While Type is Collision, any collision sets each listed rigidbody's mass to its configured
 * value. Every hit repeats this, so later collisions just reapply the same masses.
 */
using UnityEngine;
using System;

/// <summary>
/// 物の重さを変更させるオブジェのスクリプト.
/// </summary>
public class GimmickChangeMass : MonoBehaviour
{
    [Serializable]
    public class RigidData
    {
        public Rigidbody2D Rigid;
        public int Mass;
    }

    public enum ChangeType
    {
        Collision,
    }

    public ChangeType Type;

    public RigidData[] Data;

    void Start()
    {
    }

    void Update()
    {

    }

    public void OnCollisionEnter2D( Collision2D collision )
    {
        // 衝突した時に実行
        if( Type == ChangeType.Collision ) {
            foreach( RigidData d in Data ) {
                d.Rigid.mass = d.Mass;
            }
        }
    }
}
