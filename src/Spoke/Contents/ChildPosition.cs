/*
 * Keeps a UI element stacked directly below another one and places it again every frame. Once its
 * RectTransform is found, the target defaults to the preceding sibling if none is assigned.
 * LayoutProc then sets this element's y to the target's y minus the target's height minus offsetY,
 * and leaves x and z unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

namespace Spoke.Contents
{
    public class ChildPosition : MonoBehaviour
    {
        [SerializeField]
        RectTransform target;

        [SerializeField]
        float offsetY;

        RectTransform rectTransform;

        private IEnumerator Start()
        {
            yield return new WaitUntil(() => GetComponent<RectTransform>());
            rectTransform = this.GetComponent<RectTransform>();

            // The brother lookup compares against rectTransform, so it must run after the
            // assignment above.
            if (target == null)
            {
                target = this.brother;
            }

            StartCoroutine(LayoutProc());
        }

        /// <summary>
        /// GetComponentInChildren&lt;Transform&gt; on the parent yields the parent's own transform,
        /// and enumerating it visits its direct children in order. The getter returns the child
        /// just before this element, or null if this element is not found.
        /// </summary>
        RectTransform brother
        {
            get
            {
                RectTransform rectTransform = null;
                Transform prevRectTransform = null;
                foreach(Transform t in transform.parent.transform.GetComponentInChildren<Transform>())
                {
                    if (t == this.rectTransform)
                    {
                        rectTransform = prevRectTransform.GetComponent<RectTransform>();
                        break;
                    }
                    prevRectTransform = t;
                }
                return rectTransform;
            }
        }

        IEnumerator LayoutProc()
        {
            while (true)
            {
                // Example: a target at y -100 with height 50 and offsetY 10 places this element at
                // y -160.
                var targetHeight = target.anchoredPosition3D.y - target.sizeDelta.y - offsetY;
                rectTransform.anchoredPosition3D = new Vector3(rectTransform.anchoredPosition3D.x, targetHeight, rectTransform.anchoredPosition3D.z);

                yield return null;
            }
        }
    }
}
