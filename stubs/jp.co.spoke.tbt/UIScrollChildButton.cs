// Stand-in for the studio's shared toolkit jp.co.spoke.tbt (not in this repository):
// UIScrollChildButton is a button inside a UIScrollButton list. It grows while pressed, shows
// the sprite off when enabled and deactive when not, and reports a tap that is not a drag.
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace jp.co.spoke.tbt.button.ui
{
    public class UIScrollChildButton : UIScaleButton
    {
        /// <summary>Sprite while enabled.</summary>
        public Sprite off;
        /// <summary>Sprite while disabled.</summary>
        public Sprite deactive;

        /// <summary>Called with this button when it is tapped (not dragged) while enabled.</summary>
        public Action<UIScrollChildButton> ButtonUpEvent;

        UIScrollButton parentScroll;
        Image cachedImage;

        protected Image image
        {
            get
            {
                if (cachedImage == null) cachedImage = GetComponent<Image>();
                return cachedImage;
            }
        }

        /// <summary>The list this button is in: the one given to SetParent, else the nearest above.</summary>
        protected UIScrollButton sliderParent
        {
            get
            {
                if (parentScroll == null) parentScroll = GetComponentInParent<UIScrollButton>();
                return parentScroll;
            }
        }

        public override bool Enabled
        {
            get { return base.Enabled; }
            set
            {
                base.Enabled = value;
                Sprite sprite = value ? off : deactive;
                if (sprite != null && image != null) image.sprite = sprite;
            }
        }

        /// <summary>Puts this button at the end of the list's content.</summary>
        public void SetParent(UIScrollButton parent)
        {
            transform.SetParent(parent.transform, false);
            parentScroll = parent;
        }

        public override void OnPointerClick(PointerEventData eventData)
        {
            base.OnPointerClick(eventData);
            if (!Enabled || (sliderParent != null && sliderParent.isDrag)) return;
            if (ButtonUpEvent != null) ButtonUpEvent(this);
        }

        protected virtual void OnDestroy()
        {
            ButtonUpEvent = null;
            parentScroll = null;
        }
    }
}
