// Stand-in for the studio's shared toolkit jp.co.spoke.tbt (not in this repository):
// UISlideButton is a knob the user drags to the right; reaching maxX raises OnSlide, letting go
// before that puts the knob back where the scene placed it.
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace jp.co.spoke.tbt.button.ui
{
    public class UISlideButton : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        /// <summary>anchoredPosition.x at which the slide is done.</summary>
        public float maxX;

        /// <summary>The knob can be dragged only while true.</summary>
        public bool Enabled { get; set; } = true;

        /// <summary>Raised when the knob has been dragged to maxX.</summary>
        public event Action OnSlide;

        float startX;
        bool dragging;

        RectTransform rect { get { return GetComponent<RectTransform>(); } }

        void Awake()
        {
            startX = rect.anchoredPosition.x;
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            dragging = Enabled;
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (!dragging || !Enabled) return;
            Vector2 p = rect.anchoredPosition;
            p.x = Mathf.Clamp(p.x + eventData.delta.x, startX, maxX);
            rect.anchoredPosition = p;
            if (p.x < maxX) return;
            dragging = false;
            if (OnSlide != null) OnSlide();
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (!dragging) return;
            dragging = false;
            rect.anchoredPosition = new Vector2(startX, rect.anchoredPosition.y);
        }
    }
}
