/*
 * Drives the handwriting pad used for toppings: it finds and prepares the pad, enables it one
 * frame later, and turns pad events into the OnStroked and OnEndDraw callbacks that its owner
 * assigns. hwp holds the pad that ResetDraw finds under this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace Stem
{
    public class Draw : HandWritingScene
    {
        List<HandWritingPad> addPadList = new List<HandWritingPad>();

        bool _Enabled;
        public bool Enabled {
            // Reads false while the UI reports itself open, whatever was last assigned.
            get { return _Enabled && !UI.instance.isOpen; }
            set { _Enabled = value; }
        }

		public System.Action OnStroked;
		public System.Action OnEndDraw;

		void Awake()
		{
        }

        void OnDestroy()
        {
            OnStroked = null;
            OnEndDraw = null;
			addPadList = null;
        }


		public override void OnPadEvent (PadEvent id)
		{
			// Records the event in the inherited status before raising the matching callback; any
			// other event only updates status.
			status = id;
			switch (id) {
				case PadEvent.End:
					if (OnEndDraw != null) OnEndDraw();
					break;
				case PadEvent.Write:
					if (OnStroked != null) OnStroked();
					break;
			}
		}

        private void SetHWPad(bool flg)
        {
            if (hwp == null) return;
            hwp.enabled = flg;
            hwp.GetComponent<BoxCollider2D>().enabled = flg;
        }

		public void StartDraw()
		{
            // A null hwp means no pad has been prepared yet, so ResetDraw finds one first; input
            // stays off until DrawStartRoutine runs.
            var first = (hwp == null);
            if (first) ResetDraw();
			Enabled = false;
			StartCoroutine(DrawStartRoutine(first));
		}

        public void ResetDraw()
        {
			for (int i = 0; i < addPadList.Count; i++) {
                try { UnityEngine.GameObject.Destroy(addPadList[i].gameObject); } catch {}
            }

            hwp = transform.Find("HandWritingPad").GetComponent<HandWritingPad>();
            SetHWPad(true);
			hwp.ClearAll();
			hwp.SetPen(PadStatus.currentColor, PadStatus.PEN_THICK);
			hwp.ResetSortingLayers();
			hwp.Initialize(this);
        }

        public void EndDraw()
        {
            SetHWPad(false);
        }

		IEnumerator DrawStartRoutine(bool first = false)
		{
			// Waits for the end of the frame before applying the pen again and switching both
			// flags on.
			yield return new WaitForEndOfFrame();
			if (first) hwp.Initialize(this);
			hwp.SetPen(PadStatus.currentColor, PadStatus.PEN_THICK);
			hwp.Enabled = Enabled = true;
		}
    }
}
