/*
 * Turns topping choices and pad strokes into per-topping amounts. A ToppingButton click selects a
 * topping, gives the dish pad that topping's pen color, moves the selection mark and starts
 * drawing. Each Write event from Draw raises the PadStatus stroke count. Each End event adds that
 * count to the chosen topping's amountCount and grades its Amount again. Amounts live in
 * ToppingResult's static list, so they persist after this component is gone.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using jp.co.spoke.tbt.sound;

////////////////////////////////////////////////////
//  トッピングを受け取るクラス.

namespace Stem
{
    public class ToppingManager : MonoBehaviour
    {
        public static ToppingManager instance;

        [HideInInspector]
        public ToppingStatus.ID currentTopping;

        [SerializeField]
        private GameObject selectedMark;

        [SerializeField]
        private Draw draw;

        /// <summary>
        /// Read through on every access, so a list replaced by ToppingResult.Reset is picked up.
        /// </summary>
        static List<ToppingState> toppingList
        {
            get { return ToppingResult.toppingList; }
        }

        /// <summary>
        /// Any value outside the four cases falls back to the none label.
        /// </summary>
        public string GetAmountState(ToppingStatus.Amount amount)
        {
            switch (amount) {
                case ToppingStatus.Amount.None   : return ToppingStatus.AMOUNT_NONE_STATE;
                case ToppingStatus.Amount.Small  : return ToppingStatus.AMOUNT_SMAL_STATE;
                case ToppingStatus.Amount.Proper : return ToppingStatus.AMOUNT_PROP_STATE;
                case ToppingStatus.Amount.ALot   : return ToppingStatus.AMOUNT_ALOT_STATE;
            }
            return ToppingStatus.AMOUNT_NONE_STATE;
        }

        void Awake()
        {
            // The first instance wins; OnDestroy clears it only while it is still this one.
            if (instance == null) {
                instance = this;
            }

            // The pad and callbacks are wired before any drawing can start; the mark stays hidden
            // until a topping is chosen.
            PadStatus.Reset();
            draw.ResetDraw();
            draw.OnStroked = OnStroked;
            draw.OnEndDraw = OnEndDrow;
            selectedMark.GetComponent<Image>().enabled = false;
        }

        void OnDestroy()
        {
            if (instance == this) instance = null;
            selectedMark = null;
            draw = null;
        }

        public void StartTopping()
        {
            draw.StartDraw();
        }

        public void Add(ToppingStatus.ID type, int add)
        {
            // Adds to the first entry with this id; ID.None has no entry, so for it nothing
            // changes.
            ToppingState state = null;
            for (int i=0; i < ToppingResult.toppingList.Count; i++) {
                if (toppingList[i].id != type) continue;
                state = toppingList[i];
                state.amountCount += add;
                break;
            }

            if (state == null) return;
            // Grades by the thresholds 0, 1, 50 and 120: 49 is Small, 50 is Proper, 120 and up is
            // ALot; a negative total matches no branch and keeps its old grade.
            var amount = state.amountCount;
            if (amount == ToppingStatus.AMOUNT_NONE) { 
                state.amount = ToppingStatus.Amount.None;
            } else if (ToppingStatus.AMOUNT_SMAL <= amount && amount < ToppingStatus.AMOUNT_PROP) { 
                state.amount = ToppingStatus.Amount.Small;
            } else if (ToppingStatus.AMOUNT_PROP <= amount && amount < ToppingStatus.AMOUNT_ALOT) {
                state.amount = ToppingStatus.Amount.Proper;
            } else  if (ToppingStatus.AMOUNT_ALOT <= amount) {
                state.amount = ToppingStatus.Amount.ALot;
            }
        }

        public static List<ToppingState> GetList()
        {
            // Keeps only toppings with a positive amountCount, in ID order.
            var list = new List<ToppingState>();
            for (int i=0; i<ToppingManager.toppingList.Count; i++) {
                if (toppingList[i].amountCount <= 0) continue;
                list.Add(toppingList[i]);
            }
            return list;
        }

       
    	public Color GetToppingColor(ToppingStatus.ID id)
		{
			switch(id)
			{
				case ToppingStatus.ID.Ketchup: return ToppingStatus.COLOR_KETCHUP;
				case ToppingStatus.ID.Mustard: return ToppingStatus.COLOR_MUSTARD;
				case ToppingStatus.ID.Choco: return ToppingStatus.COLOR_CHOCO;
				case ToppingStatus.ID.Mayonnaise: return ToppingStatus.COLOR_MAYO;
				// new Color() is all zeros and so equals Color.clear, which OnStroked treats as no
				// topping.
				default: return new Color();
			}
		}
        ///////////////////////////////////////////////////////////////////////////////////
        //	Event
        ///////////////////////////////////////////////////////////////////////////////////

        public void OnSelectedTopping(ToppingButton button)
        {
            SoundPlayer.instance.PlaySound("SE_CLICK");
            SetTopping(button.type, GetToppingColor(button.type), button.transform.position);
            StartDraw();
        }

		void SetTopping(ToppingStatus.ID id, Color color, Vector3 trans)
		{
			currentTopping = id;
			PadStatus.currentColor = color;
			// The pen width is PEN_THICK here, matching Draw.
			GetComponent<ToppingStage>().GetDish().SetToppingStatus(PadStatus.currentColor, PadStatus.PEN_THICK);
			selectedMark.transform.position = trans;
			selectedMark.GetComponent<Image>().enabled = true;
		}

		
		void StartDraw()
		{
			draw.StartDraw();
		}

		void OnStroked()
		{
			// Strokes made before a topping is picked, or with a clear pen, are not counted.
			if (currentTopping == ToppingStatus.ID.None || PadStatus.currentColor==Color.clear) { 
				return;
			}
			PadStatus.Stroke();
		}

		void OnEndDrow()
		{
			// Adds this drawing's strokes to the current topping, then zeroes the count so the
			// next drawing starts fresh.
			instance.Add(currentTopping, PadStatus.stroke);
			PadStatus.ResetStroke();
			string s = "";
			for (int i = 0; i < toppingList.Count; i++) {
				var list = toppingList[i];
				s += list.id.ToString() + " : " + list.amountCount + " / " + GetAmountState(list.amount)+"\n";
			}
		}

		public void Undo()
		{
			draw.hwp.UndoStroke();
		}

		public void Complete()
		{
			// Turns the pad off and hides the mark; the amounts stay in ToppingResult.
			draw.EndDraw();
			selectedMark.gameObject.SetActive(false);
		}

        public static void Reset()
        {
            // Discards all amounts by swapping in a fresh default list.
            ToppingResult.Reset();
        }
    }
}
