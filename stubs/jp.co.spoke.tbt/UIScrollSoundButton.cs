// Stand-in for the studio's shared toolkit jp.co.spoke.tbt (not in this repository):
// UIScrollSoundButton is the order menu's sideways list of characters: a UIScrollButton that
// plays a sound when a drag starts and can be put at its start, its end or a given place.
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using jp.co.spoke.tbt.sound;

namespace jp.co.spoke.tbt.button.ui
{
    public class UIScrollSoundButton : UIScrollButton
    {
        /// <summary>Resources name of the sound played when a drag starts; none if empty.</summary>
        public string sound;
        /// <summary>Seconds an animated SetPosition takes.</summary>
        public float time = 0.3f;

        Coroutine slide;

        public void SetStart()
        {
            SetPosition(new Vector3(startX, rect.anchoredPosition.y, 0), false);
        }

        public void SetEnd()
        {
            SetPosition(new Vector3(endX, rect.anchoredPosition.y, 0), false);
        }

        /// <summary>Puts the content at anchoredPosition (x, y), at once or over time.</summary>
        public void SetPosition(Vector3 localPosition, bool animate)
        {
            if (slide != null) StopCoroutine(slide);
            slide = null;
            Vector2 target = new Vector2(localPosition.x, localPosition.y);
            if (animate && gameObject.activeInHierarchy && time > 0) slide = StartCoroutine(Slide(target));
            else rect.anchoredPosition = target;
        }

        /// <summary>The Canvas this list is drawn on.</summary>
        public Canvas GetCanvas()
        {
            return GetComponentInParent<Canvas>();
        }

        public override void OnBeginDrag(PointerEventData eventData)
        {
            base.OnBeginDrag(eventData);
            if (!isDrag) return;
            if (slide != null) StopCoroutine(slide);
            slide = null;
            if (!string.IsNullOrEmpty(sound) && SoundPlayer.instance != null) SoundPlayer.instance.PlaySound(sound);
        }

        IEnumerator Slide(Vector2 target)
        {
            Vector2 from = rect.anchoredPosition;
            for (float t = 0; t < time; )
            {
                t += Time.deltaTime;
                float k = Mathf.Clamp01(t / time);
                rect.anchoredPosition = Vector2.Lerp(from, target, 1 - (1 - k) * (1 - k));
                yield return null;
            }
            rect.anchoredPosition = target;
            slide = null;
        }
    }
}
