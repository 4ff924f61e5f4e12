/*
 * Resizes a container's height every frame to fit its direct children. For each child it takes the
 * absolute value of the child's y minus its height and keeps the largest; with no children the
 * height becomes 0.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

namespace Spoke.Contents
{
    public class ContainerSize : MonoBehaviour
    {
        RectTransform rectTransform;
        private IEnumerator Start()
        {
            yield return new WaitUntil(() => GetComponent<RectTransform>());
            rectTransform = this.GetComponent<RectTransform>();

            StartCoroutine(RenderProc());
        }

        IEnumerator RenderProc()
        {
            while(true)
            {
                var height = 0f;
                foreach (Transform t in this.transform)
                {
                    // This local shadows the field of the same name; the field still holds the
                    // container's own RectTransform, which is resized below.
                    var rectTransform = t.GetComponent<RectTransform>();
                    // Example: children at y -100 with height 50 and at y -20 with height 300 give
                    // 150 and 320, so the container becomes 320 high.
                    height = Mathf.Max(height, Mathf.Abs(rectTransform.anchoredPosition3D.y - rectTransform.sizeDelta.y));
                }
                rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, height);

                yield return null;
            }

        }
    }
}
