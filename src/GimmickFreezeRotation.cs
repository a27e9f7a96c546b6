/*
 * Keeps Body's rotation frozen from start until OnGimmickPendulum arrives, then unfreezes it and
 * wakes it so it reacts at once.
 */
using UnityEngine;

/// <summary>
/// 回転固定解除オブジェ.
/// </summary>
public class GimmickFreezeRotation : MonoBehaviour
{
    // 入力イベントを受け取るGimmickPendulum側に設定する対象物.
    public Rigidbody2D Body;

    void Start()
    {
        Body.freezeRotation = true;
    }

    void Update()
    {

    }

    public void OnGimmickPendulum()
    {
        Body.freezeRotation = false;
        Body.WakeUp();
    }
}
