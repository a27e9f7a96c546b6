/*
 * Snaps the stage list so the selected stage sits in the window centre, driving the parent
 * CustomScrollRect through a per-frame step held in _Update. The step moves from waiting for a
 * drag, to tracking the index under the centre while dragging, to an automatic glide to the
 * selected stage's position, then back to waiting. Tapping a different stage jumps straight to the
 * glide.
 */
using System.Collections;
using UnityEngine;

//プレビュー画像をスクロールさせるメニュー
//マイメニュー専用
public class MenuScroll : MonoBehaviour
{
    public SceneMenu Menu;

    protected int _PrefabHeight = 400;
    protected float _Offset;

    private float _Speed = 100;

    private RectTransform _Trans;
    protected CustomScrollRect _Scroll;

    private System.Action _Update = () => { };

    public virtual void Start()
    {
        _Trans = transform.GetComponent<RectTransform>();
        _Scroll = transform.parent.GetComponent<CustomScrollRect>();
        _Update = UpdateWaitDrag;
    }

    void Update()
    {
        // Copied every frame so CustomScrollRect can tell whether the selection changed during a
        // drag.
        _Scroll.Index = Menu.SelectedIndex;

        //処理段階
        _Update();
    }

    protected IEnumerator InitScrollPos()
    {
        yield return new WaitForEndOfFrame();

        // Set after one frame so CustomScrollRect.Update applies it as a one-shot position.
        _Scroll.AnchorPosY = GetScrollPos();
    }

    protected void OnTouch(int index)
    {
        if (Menu.SelectedIndex == index)
        {
            Menu.OnTouchStart();
        }
        else
        {
            _Update = UpdateAutoScroll;
            Menu.SelectedIndex = index;
            // Speed for a tap-triggered glide; a weak drag release uses 500.
            _Speed = 900;
            //SE
            Singleton<SoundManager>.Instance.PlaySe(SoundManager.Se.Cancel);
        }
    }

    protected void UpdateWaitDrag()
    {
        //ドラッグ開始
        if (_Scroll.IsDrag)
        {
            _Update = UpdateWaitDragEnd;
        }
    }

    protected void UpdateWaitDragEnd()
    {
        //ウィンドウ中央にくるように補正
        int newIdx = GetScrollIndex();
        if (Menu.SelectedIndex != newIdx)
        {
            Menu.SelectedIndex = newIdx;

            //SE
            Singleton<SoundManager>.Instance.PlaySe(SoundManager.Se.Cancel);
        }

        //ドラッグ終了
        if (!_Scroll.IsDrag)
        {
            //スクロールが弱いとき補正する
            if (Mathf.Abs(_Scroll.velocity.y) <= 300)
            {
                // A faster release stays in this step, re-reading the index each frame as inertia
                // slows it, until the speed drops to 300 or below.
                _Update = UpdateAutoScroll;
                _Speed = 500;
            }
        }
    }

    protected void UpdateAutoScroll()
    {
        //ドラッグ中は補正処理を止める
        if (_Scroll.IsDrag)
        {
            _Update = UpdateWaitDragEnd;
            return;
        }

        // Distance per frame; e.g. at speed 500 and 30 frames per second, about 16.7 units.
        float speed = Time.deltaTime * _Speed;
        float anchorY = GetScrollPos();
        float rectY = _Trans.anchoredPosition.y;
        if (rectY < _Scroll.MinAnchorPosY)
        {
            rectY = _Scroll.MinAnchorPosY;
        }
        else if (rectY > _Scroll.MaxAnchorPosY)
        {
            rectY = _Scroll.MaxAnchorPosY;
        }

        // Moves toward the target and snaps onto it once it would overshoot, then returns to
        // waiting.
        if (rectY > anchorY)
        {
            rectY -= speed;
            if (rectY <= anchorY)
            {
                rectY = anchorY;
                _Update = UpdateWaitDrag;
            }
        }
        else
        {
            rectY += speed;
            if (rectY >= anchorY)
            {
                rectY = anchorY;
                _Update = UpdateWaitDrag;
            }
        }

        //Velocityをクリアしないと止めてもスルスルと動く
        _Scroll.velocity = Vector2.zero;

        _Scroll.AnchorPosY = rectY;
    }

    protected float GetScrollPos()
    {
        int idx = Menu.SelectedIndex + 1;
        int rest = Menu.StageMax - idx;
        // The first stage gets the largest Y: e.g. with 10 stages, index 0 gives 400 * 9 + offset
        // and index 9 gives just the offset.
        return _PrefabHeight * rest + _Offset;
    }

    protected int GetScrollIndex()
    {
        float screenHeight = Define.BASE_SCREEN_H / 2;
        int layerIndex = (int)((_Trans.anchoredPosition.y - _Offset + screenHeight - _PrefabHeight) / _PrefabHeight);
        layerIndex = Menu.StageMax - layerIndex;
        layerIndex = Mathf.Min(layerIndex, Menu.StageMax - 1);
        // The truncated layer count is mirrored to a stage index and clamped to 0 through StageMax
        // - 1.
        layerIndex = Mathf.Max(layerIndex, 0);

        return layerIndex;
    }
}
