// Stand-in for the studio's shared toolkit jp.co.spoke.tbt (not in this repository):
// MoveItem slides a UI element (its RectTransform.anchoredPosition) in and out of the screen.
// It is in the global namespace because its callers name no toolkit namespace that holds it.
using System.Collections;
using UnityEngine;

public class MoveItem : MonoBehaviour
{
    /// <summary>anchoredPosition when shown.</summary>
    public Vector2 inPosition;
    /// <summary>anchoredPosition when put away.</summary>
    public Vector2 outPosition;
    /// <summary>Seconds a slide takes.</summary>
    public float time = 0.3f;

    Vector2 from, to;
    float elapsed;
    bool moving;

    RectTransform rect { get { return GetComponent<RectTransform>(); } }

    public void In()
    {
        Move(inPosition);
    }

    public void Out()
    {
        Move(outPosition);
    }

    /// <summary>Slides out and ends once the item is out.</summary>
    public IEnumerator OutRoutine()
    {
        Out();
        while (moving) yield return null;
    }

    void Move(Vector2 target)
    {
        // An inactive or disabled item gets no frames, so it is put there at once.
        if (time <= 0 || !enabled || !gameObject.activeInHierarchy)
        {
            rect.anchoredPosition = target;
            moving = false;
            return;
        }
        from = rect.anchoredPosition;
        to = target;
        elapsed = 0;
        moving = true;
    }

    void Update()
    {
        if (!moving) return;
        elapsed += Time.deltaTime;
        float t = Mathf.Clamp01(elapsed / time);
        // eases out: fast start, soft stop
        rect.anchoredPosition = Vector2.Lerp(from, to, 1 - (1 - t) * (1 - t));
        if (t >= 1)
        {
            rect.anchoredPosition = to;
            moving = false;
        }
    }
}
