/*
 * ScrollRect that records drag state, turns a slow release on the pressed object into a Button
 * click, and each frame applies position commands and limits to its child named "Content".
 * MenuScroll writes Index and reads IsDrag; AnchorPosY, MinAnchorPosY and MaxAnchorPosY use -1 to
 * mean unset.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CustomScrollRect : ScrollRect
{
    public bool IsDrag { get; set; }

    public int Index { get; set; }

    [System.NonSerialized]
    public float AnchorPosY = -1;

    [System.NonSerialized]
    public float MinAnchorPosY = -1;

    [System.NonSerialized]
    public float MaxAnchorPosY = -1;


    private RectTransform _Trans;

    private GameObject TapGO;

    private int _Index;

    public override void OnBeginDrag(PointerEventData eventData)
    {
        base.OnBeginDrag(eventData);

        // Saved so OnEndDrag can check that the press stayed on one object and that Index did not
        // change.
        TapGO = eventData.pointerPress;

        IsDrag = true;

        _Index = Index;
    }

    public override void OnDrag(PointerEventData eventData)
    {
        base.OnDrag(eventData);
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        base.OnEndDrag(eventData);

        IsDrag = false;

        //スクロールしてないとき
        if (Mathf.Abs(velocity.y) < 50 && Index == _Index)
        {
            // A release below 50 units/s with Index unchanged counts as a tap, so the press is
            // delivered as a click to its Button.
            GameObject obj = eventData.lastPress;
            if (obj == TapGO && obj != null)
            {
                Button btn = obj.GetComponent<Button>();
                if (btn != null)
                {
                    btn.OnPointerClick(eventData);
                }
            }
        }
    }

    protected override void Start()
    {
        base.Start();

        _Trans = transform.FindChild("Content").GetComponent<RectTransform>();
    }

    private void Update()
    {
        //フェード中はスクロールできないように
        vertical = Singleton<FadeManager>.Instance.IsTransitionDone;

        //強制的にY座標を指定
        Vector2 pos = _Trans.anchoredPosition;
        if (AnchorPosY >= 0)
        {
            pos.y = AnchorPosY;
            // Applied once, then reset so the content moves freely afterward.
            AnchorPosY = -1;
        }

        if (pos.y < MinAnchorPosY && MinAnchorPosY >= 0)
        {
            pos.y = MinAnchorPosY;
            // Stops inertia at the limit.
            velocity = Vector2.zero;
        }
        else if (pos.y > MaxAnchorPosY && MaxAnchorPosY >= 0)
        {
            pos.y = MaxAnchorPosY;
            velocity = Vector2.zero;
        }

        _Trans.anchoredPosition = pos;
    }
}
