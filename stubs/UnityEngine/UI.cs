// Stand-in for the Unity engine (a plain stand-in, not a rebuild): UnityEngine.Events,
// UnityEngine.EventSystems and UnityEngine.UI, with the members the game and its stand-ins call.
// Nothing is drawn; pointer events come from the host (see StandIn.Player.Click).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	/// <summary>A call kept with the event, as a scene or prefab holds it: target, method, argument.</summary>
	[Serializable]
	public class PersistentCall
	{
		public Object target;
		public string methodName;
		public object argument;
		public bool hasArgument;

		internal void Invoke(object eventArgument, bool eventHasArgument)
		{
			if (!target) return;
			object[] args = hasArgument ? new[] { argument } : eventHasArgument ? new[] { eventArgument } : new object[0];
			MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public, null, Array.ConvertAll(args, a => a == null ? typeof(object) : a.GetType()), null)
				?? target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public);
			method.Invoke(target, args);
		}
	}

	[Serializable]
	public abstract class UnityEventBase
	{
		[SerializeField] internal List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

		protected void InvokePersistent(object argument, bool hasArgument)
		{
			foreach (PersistentCall call in m_PersistentCalls.ToArray())
			{
				try { call.Invoke(argument, hasArgument); }
				catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			}
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void Invoke()
		{
			InvokePersistent(null, false);
			foreach (UnityAction a in listeners.ToArray())
			{
				try { a(); }
				catch (Exception e) { Debug.LogException(e); }
			}
		}
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
		public void Invoke(T0 arg0)
		{
			InvokePersistent(arg0, true);
			foreach (UnityAction<T0> a in listeners.ToArray())
			{
				try { a(arg0); }
				catch (Exception e) { Debug.LogException(e); }
			}
		}
	}
}

namespace UnityEditor.Events
{
	/// <summary>The editor's way to wire a persistent call, used by the scenes built in code.</summary>
	public static class UnityEventTools
	{
		public static void AddPersistentListener(UnityEventBase unityEvent, UnityAction call) { Add(unityEvent, call, null, false); }
		public static void AddIntPersistentListener(UnityEventBase unityEvent, UnityAction<int> call, int argument) { Add(unityEvent, call, argument, true); }
		public static void AddObjectPersistentListener<T>(UnityEventBase unityEvent, UnityAction<T> call, T argument) where T : UnityEngine.Object { Add(unityEvent, call, argument, true); }

		static void Add(UnityEventBase unityEvent, Delegate call, object argument, bool hasArgument)
		{
			if (!(call.Target is UnityEngine.Object target)) throw new ArgumentException("A persistent call needs a UnityEngine.Object target.");
			unityEvent.m_PersistentCalls.Add(new PersistentCall { target = target, methodName = call.Method.Name, argument = argument, hasArgument = hasArgument });
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}

	public class EventSystem : UIBehaviour { }

	public class BaseEventData
	{
		/// <summary>
		/// The event system is ignored, where Unity's event data keeps it.
		/// </summary>
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
		public Vector2 position { get; set; }
		public Vector2 pressPosition { get; set; }
		public Vector2 delta { get; set; }
		public bool dragging { get; set; }
	}

	public interface IEventSystemHandler { }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour
	{
		[SerializeField] Color m_Color = Color.white;
		[SerializeField] bool m_RaycastTarget = true;
		public Color color { get { return m_Color; } set { m_Color = value; } }
		public bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }
		public RectTransform rectTransform { get { return transform as RectTransform; } }
		public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }
		public virtual void SetNativeSize() { }
	}

	public class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic
	{
		[SerializeField] Sprite m_Sprite;
		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
		/// <summary>Sizes the RectTransform to the sprite's pixels.</summary>
		public override void SetNativeSize()
		{
			// The sprite's rect size is taken as is. Unity divides it by the sprite's
			// pixelsPerUnit over the canvas's reference pixels per unit, so the two agree only
			// when that ratio is 1, as with the defaults of 100 and 100.
			if (m_Sprite != null && rectTransform != null) rectTransform.sizeDelta = m_Sprite.rect.size;
		}
	}

	public class Text : MaskableGraphic
	{
		[SerializeField] string m_Text = "";
		public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
	}

	public class Selectable : UIBehaviour
	{
		[SerializeField] bool m_Interactable = true;
		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
		public Image image { get { return GetComponent<Image>(); } }
		/// <summary>
		/// Only this component's own flag counts. Unity's also turns false when a parent
		/// CanvasGroup has interactable off.
		/// </summary>
		public virtual bool IsInteractable() { return m_Interactable; }
	}

	public class Button : Selectable, IPointerClickHandler
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
		public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			// eventData is ignored, so any click counts, where Unity's Button reacts only to the
			// left button.
			if (!IsActive() || !IsInteractable()) return;
			m_OnClick.Invoke();
		}
	}

	public class Toggle : Selectable, IPointerClickHandler
	{
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }
		[SerializeField] bool m_IsOn;
		[SerializeField] ToggleEvent m_OnValueChanged = new ToggleEvent();
		public Graphic graphic;
		public ToggleEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

		public bool isOn
		{
			get { return m_IsOn; }
			set
			{
				// Unlike Unity, which fades graphic in or out here, the graphic is left untouched,
				// and only onValueChanged fires.
				if (m_IsOn == value) return;
				m_IsOn = value;
				m_OnValueChanged.Invoke(value);
			}
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			// As with Button, eventData is ignored, so a click with any button flips the value.
			if (!IsActive() || !IsInteractable()) return;
			isOn = !isOn;
		}
	}

	public abstract class LayoutGroup : UIBehaviour { }

	/// <summary>Lays its active children out in a row from its left edge, spacing apart.</summary>
	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
		[SerializeField] float m_Spacing;
		public float spacing { get { return m_Spacing; } set { m_Spacing = value; } }
	}

	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
		void LateUpdate()
		{
			RectTransform self = transform as RectTransform;
			// Runs on each LateUpdate, with no padding or child alignment, which Unity's group
			// has. Each child's y is left as it is.
			float x = self == null ? 0 : self.rect.xMin;
			foreach (Transform child in transform)
			{
				if (!child.gameObject.activeSelf || !(child is RectTransform r)) continue;
				r.anchoredPosition = new Vector2(x + r.sizeDelta.x * r.pivot.x, r.anchoredPosition.y);
				x += r.sizeDelta.x + spacing;
			}
		}
	}
}

namespace UnityEngine
{
	public class Canvas : Behaviour { }

	public class CanvasGroup : Behaviour
	{
		[SerializeField] float m_Alpha = 1f;
		[SerializeField] bool m_Interactable = true;
		[SerializeField] bool m_BlocksRaycasts = true;
		public float alpha { get { return m_Alpha; } set { m_Alpha = Mathf.Clamp01(value); } }
		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
		public bool blocksRaycasts { get { return m_BlocksRaycasts; } set { m_BlocksRaycasts = value; } }
	}
}
