// Stand-in for the studio's shared toolkit jp.co.spoke.tbt (not in this repository):
// UIScrollSlide shows one page (child) of its content at a time and slides to the next or the
// previous page over a short time. It sits on the content and moves its own anchoredPosition.x:
// page n is at the scene's x less n * (pageWidth + margin).
using System;
using System.Collections;
using UnityEngine;

namespace jp.co.spoke.tbt.button.ui
{
    public class UIScrollSlide : MonoBehaviour
    {
        /// <summary>Width of one page.</summary>
        public float pageWidth = 2048;
        /// <summary>Seconds a page turn takes.</summary>
        public float time = 0.3f;

        /// <summary>Called with the page shown when a move has ended.</summary>
        public Action<int> onEndMoveEvent;

        float margin;
        float startX;
        int currentPage;
        bool moving;

        /// <summary>Number of pages: the children of the content.</summary>
        public int maxPage { get { return transform.childCount; } }

        RectTransform rect { get { return GetComponent<RectTransform>(); } }

        void Awake()
        {
            startX = rect.anchoredPosition.x;
        }

        /// <summary>Sets the extra distance between two pages.</summary>
        public void SetMagin(float value)
        {
            margin = value;
        }

        /// <summary>Moves delta pages (kept within the pages), then calls onEndMoveEvent.</summary>
        public void SetPage(int delta)
        {
            if (moving) return;
            currentPage = Mathf.Clamp(currentPage + delta, 0, Mathf.Max(0, maxPage - 1));
            StartCoroutine(Move(startX - currentPage * (pageWidth + margin)));
        }

        IEnumerator Move(float x)
        {
            moving = true;
            float from = rect.anchoredPosition.x;
            for (float t = 0; t < time; )
            {
                t += Time.deltaTime;
                float k = Mathf.Clamp01(t / time);
                rect.anchoredPosition = new Vector2(Mathf.Lerp(from, x, 1 - (1 - k) * (1 - k)), rect.anchoredPosition.y);
                yield return null;
            }
            rect.anchoredPosition = new Vector2(x, rect.anchoredPosition.y);
            moving = false;
            if (onEndMoveEvent != null) onEndMoveEvent(currentPage);
        }
    }
}
