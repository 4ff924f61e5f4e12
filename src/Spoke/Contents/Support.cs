/*
 * Sets up the support scene. It registers the first instance as a static handle and keeps the
 * scene disabled until a page sets Enabled. It also widens the horizontal scroller to match the
 * canvas width. If the scene opens without Core present, Start first loads Core with Support as
 * the current scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;


namespace Spoke.Contents
{
    public class Support : SceneBase
    {
        static public Support instance;

        public ChildlockManager childlock;
        [SerializeField]
        Canvas canvas;
        [SerializeField]
        jp.co.spoke.tbt.button.ui.UIScrollSlide scroll;

        #region Unity
        void Awake()
        {
            // Only the first Support registers; OnDestroy clears the handle only if it still
            // points to this one.
            if(instance == null)instance = this;

            Enabled = false;
        }

        void OnDestroy()
        {
            if (instance == this)instance = null;

            childlock = null;
            canvas = null;
            scroll = null;
        }

        IEnumerator Start()
        {
            if(Stem.Core.instance == null)yield return Stem.Core.LoadCore(SceneStatus.ID.Support);

            // Half of the canvas width beyond 2048 is added to the scroller parent's x. Twice the
            // new x becomes the margin, and the new x is added to the layout spacing. For a
            // 2400-wide canvas and a parent at x 0, that gives x 176, margin 352 and spacing
            // increased by 176.
            var width = (canvas.GetComponent<RectTransform>().sizeDelta.x - 2048) / 2;
            var r = scroll.transform.parent.GetComponent<RectTransform>();
            var x = r.anchoredPosition.x + width;
            r.anchoredPosition = new Vector2(x, r.anchoredPosition.y);
            scroll.SetMagin(x * 2);

            // g and the component fetched again below are the same layout group, so this adds x to
            // its own spacing.
            var g = scroll.GetComponent<HorizontalOrVerticalLayoutGroup>();
            scroll.GetComponent<HorizontalOrVerticalLayoutGroup>().spacing = g.spacing + x;
        }
        #endregion
    }
}
