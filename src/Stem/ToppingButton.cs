/*
 * Button for one topping type: after the base click handling, it reports itself to the
 * ToppingManager singleton, whose Awake must already have run.
 */
using UnityEngine;
using jp.co.spoke.tbt;
using jp.co.spoke.tbt.button.ui;
using UnityEngine.EventSystems;

namespace Stem
{
    public class ToppingButton : UIScaleButton
    {
        public ToppingStatus.ID type;

        public override void OnPointerClick(PointerEventData eventData)
        {
            base.OnPointerClick(eventData);
            ToppingManager.instance.OnSelectedTopping(this);
        }
    }
}
