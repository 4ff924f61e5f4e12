/*
 * Fades an Image's alpha to cover scene changes. FadeIn resets alpha to 0 and raises it by 0.05
 * per frame up to 1 while the Image blocks raycasts. FadeOut resets alpha to 1, lowers it to 0 and
 * then stops blocking. Input is therefore blocked from the start of a fade in until the end of the
 * next fade out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Stem
{
    /// <summary>
    /// シーン切り替え用のフェイダー
    /// </summary>
    public class CoreFader : MonoBehaviour
    {
        float alpha;

        #region IN/OUT
        public IEnumerator FadeIn()
        {
            // Each fade starts from its fixed end value, whatever alpha the last fade left.
            alpha = 0;
            SetAlpha();
            yield return StartCoroutine(FadeInRoutine());
        }
        public IEnumerator FadeOut()
        {
            alpha = 1;
            SetAlpha();
            yield return StartCoroutine(FadeOutRoutine());
        }
        #endregion

        #region ルーチン
        IEnumerator FadeInRoutine()
        {
            GetComponent<Image>().raycastTarget = true;
            while (alpha < 1)
            {
                // At 0.05 per frame, a fade takes about twenty frames.
                alpha += 0.05f;
                SetAlpha();
                yield return new WaitForEndOfFrame();
            }
        }

        IEnumerator FadeOutRoutine()
        {
            while (alpha > 0)
            {
                alpha -= 0.05f;
                SetAlpha();
                yield return new WaitForEndOfFrame();
            }
            GetComponent<Image>().raycastTarget = false;
        }

        void SetAlpha()
        {
            // Works on a copy of the colour so only its alpha changes.
            Color c = base.GetComponent<Image>().color;
            c.a = alpha;
            base.GetComponent<Image>().color = c;
        }
        #endregion
    }
}
