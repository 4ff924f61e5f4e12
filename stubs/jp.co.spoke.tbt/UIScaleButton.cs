// Stand-in for the studio's shared toolkit jp.co.spoke.tbt (not in this repository):
// UIScaleButton grows while pressed and takes touches only while Enabled.
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace jp.co.spoke.tbt.button.ui
{
    public class UIScaleButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler, IPointerClickHandler
    {
        /// <summary>Scale factor while pressed.</summary>
        public float pressScale = 1.1f;

        bool enable = true;
        bool pressed;
        Vector3 baseScale;

        /// <summary>Takes touches (the Image's raycastTarget) and grows on press only when true.</summary>
        public virtual bool Enabled
        {
            get { return enable; }
            set
            {
                enable = value;
                Image img = GetComponent<Image>();
                if (img != null) img.raycastTarget = value;
                if (!value) Release();
            }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (pressed || !Enabled) return;
            pressed = true;
            baseScale = transform.localScale;
            transform.localScale = baseScale * pressScale;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            Release();
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            Release();
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            Release();
        }

        void Release()
        {
            if (!pressed) return;
            pressed = false;
            transform.localScale = baseScale;
        }
    }
}
