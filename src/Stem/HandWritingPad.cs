/*
 * Drawing pad that turns pointer input into strokes and reports progress to an optional
 * HandWritingScene. Initialize must run first. Pressing, dragging and releasing then draw through
 * the base class and push point and stroke history. LineTo, UndoStroke and RetryAgain send None,
 * Write or End events to the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using Stem;

namespace Stem
{
    public class HandWritingPad : PadImages
    {
        private HandWritingScene hws;
        private bool PadTouchStart;

        public override bool Enabled
        {
            get
            {
                // Input is also blocked while UI.instance.isOpen is true or an existing TopButton
                // is held down.
                return base.Enabled &&
                    !UI.instance.isOpen && 
                    (TopButton.instance == null || TopButton.instance != null && !TopButton.instance.isButtonDown);
            }
            set
            {
                base.Enabled = value;
                // Clearing the flag drops an unfinished stroke, so a later drag or release is
                // ignored until a new press.
                if (!value) {
                    PadTouchStart = false;
                }
            }
        }

        private void OnDestroy()
        {
            PadDestroy();
            hws = null;
        }

        public bool WritingNow
        {
            get { return PadTouchStart; }
        }

        protected override void SortingLayers()
        {
            TegakiLayer.SortingOrder = SortingOrder + PadStatus.sortCount;
            if (ShadowLayer != null)
            {
                ShadowLayer.SortingOrder = SortingOrder + PadStatus.sortCount - 1;
            }
        }

        public virtual void ResetSortingLayers()
        {
            SortingLayers();
        }

        protected override void OnInputDown()
        {
            if (!Enabled) {
                return;
            }
            PadTouchStart = true;
            PadTouchDown();
            PushPointsHistory();
        }

        protected override void OnInputDrag()
        {
            if (!Enabled || !PadTouchStart) {
                return;
            }
            if (PadTouchDrag()) {
                PushPointsHistory();
            }
        }

        protected override void OnInputUp()
        {
            if (!Enabled || !PadTouchStart) {
                return;
            }
            PadTouchStart = false;
            if (PadTouchUp()) {
                PushPointsHistory();
            }
            PushStrokeHistory();
            // Unity's object test treats a destroyed scene like null.
            if (hws) {
                hws.OnPadEvent(PadEvent.End);
            }
        }

        /// <summary>
        /// PadAwake and PadStart must run before the layers are used. Both layers are then made
        /// visible and drawing is turned on; a given scene is told None.
        /// </summary>
        public void Initialize(HandWritingScene hws = null)
        {
            PadAwake();
            PadStart();
            this.hws = hws;
            TegakiVisible = true;
            ShadowVisible = true;
            TegakiDraw = true;
            if (hws) {
                hws.OnPadEvent(PadEvent.None);
            }
        }

        public int FinalJudge()
        {
            Enabled = false;
            return 0;
        }

        protected override void LineTo(Vector2 p1, Vector2 p2, PadCanvas layer = null)
        {
            base.LineTo(p1, p2, layer);
            if (hws)
            {
                // Sent on every drawn segment; the scene keeps only a change of status.
                hws.OnPadEvent(PadEvent.Write);
            }
        }

        public FreeOrderResult FinalJudge(OtehonModels models)
        {
            Enabled = false;
            return null;
        }

        public void RetryAgain()
        {
            base.RetryStroke();
            Enabled = true;
            if (hws) {
                hws.OnPadEvent(PadEvent.None);
            }
        }

        public override void UndoStroke()
        {
            base.UndoStroke();
            Enabled = true;
            // The scene hears None when no strokes remain and End otherwise, matching what is left
            // on the pad.
            if (StrokeHistory.Count == 0)
            {
                if (hws) {
                    hws.OnPadEvent(PadEvent.None);
                }
            }
            else {
                if (hws) {
                    hws.OnPadEvent(PadEvent.End);
                }
            }
        }

        public override void ClearAll()
        {
            base.ClearAll();
        }

        public void SetPen(Color color, int size)
        {
            TegakiLayer.PenColor = color;
            TegakiLayer.PenSize = size;
            if (ShadowLayer != null)
            {
                // A transparent main pen gives the shadow PadStatus.DEFAULT_COLOR; any other
                // colour gives black at 30 percent alpha.
                ShadowLayer.PenColor = color == Color.clear ? PadStatus.DEFAULT_COLOR : new Color(0f, 0f, 0f, 0.3f);
                ShadowLayer.PenSize = size;
            }
        }

    }
}
