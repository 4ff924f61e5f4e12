// Stand-in for the studio's shared toolkit jp.co.spoke.tbt (not in this repository):
// UIScrollButton is a list of buttons (its children) that the user drags sideways. It sits on
// the content itself and moves its own anchoredPosition.x between where the scene put it (the
// start) and the end, where its last child meets the right edge of the parent (the viewport).
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace jp.co.spoke.tbt.button.ui
{
    public class UIScrollButton : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        /// <summary>The list can be dragged only while true.</summary>
        public virtual bool Enabled { get; set; } = true;

        /// <summary>True from the start of a drag until the frame after it ends, so the click that
        /// ends a drag can be told from a tap.</summary>
        public bool isDrag { get; private set; }

        protected RectTransform rect { get { return GetComponent<RectTransform>(); } }

        protected float startX;

        protected virtual void Awake()
        {
            startX = rect.anchoredPosition.x;
        }

        /// <summary>x of the content when scrolled to the end: the width of its active children and
        /// the layout spacing between them, less the width of the parent.</summary>
        protected float endX
        {
            get
            {
                HorizontalLayoutGroup layout = GetComponent<HorizontalLayoutGroup>();
                float spacing = layout != null ? layout.spacing : 0;
                float width = 0;
                int count = 0;
                foreach (Transform child in transform)
                {
                    RectTransform r = child.GetComponent<RectTransform>();
                    if (r == null || !child.gameObject.activeSelf) continue;
                    width += r.sizeDelta.x;
                    count++;
                }
                if (count > 1) width += spacing * (count - 1);
                RectTransform view = transform.parent != null ? transform.parent.GetComponent<RectTransform>() : null;
                float viewWidth = view != null ? view.sizeDelta.x : 0;
                return startX - Mathf.Max(0, width - viewWidth);
            }
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (!Enabled) return;
            isDrag = true;
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (!isDrag || !Enabled) return;
            Vector2 p = rect.anchoredPosition;
            p.x = Mathf.Clamp(p.x + eventData.delta.x, endX, startX);
            rect.anchoredPosition = p;
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (isDrag) StartCoroutine(EndDrag());
        }

        IEnumerator EndDrag()
        {
            yield return null;
            isDrag = false;
        }
    }
}
