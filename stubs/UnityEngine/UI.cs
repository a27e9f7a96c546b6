// Stand-in for the Unity engine's UI, event system and events: state only, nothing is drawn.
// The host hands a player's taps and drags to these components.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>
    /// UnityEvent keeps its listeners in a list and Invoke calls each one, and Button and
    /// ScrollRect react only when the host calls their pointer and drag methods.
    /// </summary>
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> _Listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            _Listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in _Listeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public GameObject pointerPress;
        public GameObject lastPress;
        public Vector2 delta;
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;
    using UnityEngine.EventSystems;

    public class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
        public int fontSize { get; set; } = 14;
        public TextAnchor alignment { get; set; }
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class LayoutElement : MonoBehaviour
    {
        public float preferredHeight { get; set; }
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public bool interactable { get; set; } = true;
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            if (isActiveAndEnabled && interactable) onClick.Invoke();
        }
    }

    // A drag moves the content by its delta; once let go, the content glides on and slows down,
    // and comes back within its bounds (normalized position 0 to 1), stopping at the end.
    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;
        public bool vertical { get; set; } = true;
        public Vector2 velocity { get; set; }
        public float verticalNormalizedPosition { get; set; }
        private bool _Dragging;

        protected virtual void Start()
        {
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            _Dragging = vertical;
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!_Dragging) return;
            Scroll(eventData.delta.y);
            velocity = new Vector2(0, eventData.delta.y / Time.deltaTime);
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            _Dragging = false;
        }

        protected virtual void LateUpdate()
        {
            if (_Dragging) return;
            if (velocity.magnitude >= 1f)
            {
                Scroll(velocity.y * Time.deltaTime);
                velocity = velocity * (float)Math.Pow(0.135, Time.deltaTime);
                if (velocity.magnitude < 1f) velocity = Vector2.zero;
            }
            float bound = Math.Min(Math.Max(verticalNormalizedPosition, 0f), 1f);
            if (bound == verticalNormalizedPosition) return;
            // An overshoot is snapped back within a single frame here, while Unity's default
            // elastic movement eases it back over time.
            if (content != null) content.anchoredPosition += new Vector2(0, (verticalNormalizedPosition - bound) * content.rect.height);
            verticalNormalizedPosition = bound;
            velocity = Vector2.zero;
        }

        private void Scroll(float dy)
        {
            if (content == null) return;
            Vector2 pos = content.anchoredPosition;
            content.anchoredPosition = new Vector2(pos.x, pos.y + dy);
            if (content.rect.height > 0) verticalNormalizedPosition -= dy / content.rect.height;
        }
    }
}
