// Stand-in for the Unity engine (a plain stand-in, not a rebuild): the object model.
// Object, GameObject, Component, Behaviour, Transform and RectTransform with Unity's meaning:
// a destroyed object compares == null, Instantiate deep-copies a GameObject tree with the
// serialized fields of its components, references inside the tree pointing at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>
	/// In this stub SerializeField only marks fields for the copy Instantiate makes here; nothing
	/// is saved or shown in an inspector.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }

	public class Object
	{
		static int lastId;
		readonly int id = ++lastId;
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }
		public int GetInstanceID() { return id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override bool Equals(object other) { return other is Object o && this == o; }
		public override int GetHashCode() { return id; }

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = ReferenceEquals(x, null), yNull = ReferenceEquals(y, null);
			if (xNull && yNull) return true;
			if (yNull) return x.destroyed;
			if (xNull) return y.destroyed;
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		public static void Destroy(Object obj, float t = 0f) { Engine.Destroy(obj, t); }
		public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Instantiate(original); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool isAsset;
		internal Scene rootScene;
		Transform transformValue;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			isAsset = Engine.buildingAsset;
			rootScene = Engine.TargetScene();
			bool rect = Array.IndexOf(types, typeof(RectTransform)) >= 0;
			transformValue = rect ? new RectTransform() : new Transform();
			Attach(transformValue);
			if (!isAsset) Engine.gameObjects.Add(this);
			foreach (Type t in types) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
		}

		public Transform transform { get { return transformValue; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// In this stub any string is accepted as a tag, while Unity throws when the tag is not
		/// defined in its tag manager.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || isAsset) return false;
				for (Transform t = transformValue; t != null; t = t.parentTransform)
					if (!t.gameObject.activeSelfValue) return false;
				return true;
			}
		}
		public Scene scene { get { return transformValue.root.gameObject.rootScene; } }

		public void SetActive(bool value)
		{
			if (activeSelfValue == value) return;
			bool was = activeInHierarchy;
			if (!value && was) Engine.Deactivate(this);
			activeSelfValue = value;
			if (value && activeInHierarchy) Engine.Activate(this);
		}

		internal void Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
		}

		internal void ReplaceTransform(RectTransform rect)
		{
			Transform old = transformValue;
			rect.owner = this;
			rect.CopyFrom(old);
			components[components.IndexOf(old)] = rect;
			transformValue = rect;
			old.destroyed = true;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (type == typeof(RectTransform))
			{
				if (!(transformValue is RectTransform)) ReplaceTransform(new RectTransform());
				return transformValue;
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (!isAsset) Engine.Added(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in components) if (!c.destroyed && c is T t) list.Add(t);
			return list.ToArray();
		}
		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> list = new List<T>();
			Collect(transformValue, includeInactive, list);
			return list.ToArray();
		}
		static void Collect<T>(Transform t, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !t.gameObject.activeInHierarchy && !t.gameObject.isAsset) return;
			foreach (Component c in t.gameObject.components) if (!c.destroyed && c is T x) list.Add(x);
			foreach (Transform child in t.children) Collect(child, includeInactive, list);
		}
		public T GetComponentInParent<T>()
		{
			// Each object is checked whether or not it is active, while Unity's
			// GetComponentInParent by default skips components on inactive GameObjects.
			for (Transform t = transformValue; t != null; t = t.parentTransform)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null && !(c is Object o && o.destroyed)) return c;
			}
			return default(T);
		}

		public void SendMessage(string methodName) { Engine.SendMessage(this, methodName, null); }
		public void SendMessage(string methodName, object value) { Engine.SendMessage(this, methodName, value); }
	}

	public class Component : Object
	{
		internal GameObject owner;
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return ReferenceEquals(owner, null) ? null : owner.transform; } }
		public override string name { get { return ReferenceEquals(owner, null) ? base.name : owner.name; } set { if (!ReferenceEquals(owner, null)) owner.name = value; else base.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return owner.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
		public void SendMessage(string methodName) { owner.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		[SerializeField] bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				bool live = owner != null && owner.activeInHierarchy && !destroyed;
				m_Enabled = value;
				if (live) Engine.EnabledChanged(this, value);
			}
		}
		public bool isActiveAndEnabled { get { return m_Enabled && owner != null && owner.activeInHierarchy && !destroyed; } }

		/// <summary>Per-frame work of the engine's own components (animation, layout).</summary>
		internal virtual void EngineUpdate() { }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		[SerializeField] Vector3 m_LocalPosition;
		[SerializeField] Vector3 m_LocalScale = Vector3.one;

		/// <summary>Takes the other's values; with place, also its place in the tree (a Transform replaced by a RectTransform).</summary>
		internal virtual void CopyFrom(Transform other, bool place = true)
		{
			m_LocalPosition = other.m_LocalPosition;
			m_LocalScale = other.m_LocalScale;
			if (!place) return;
			parentTransform = other.parentTransform;
			if (parentTransform != null) parentTransform.children[parentTransform.children.IndexOf(other)] = this;
			children.AddRange(other.children);
			foreach (Transform c in children) c.parentTransform = this;
		}

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
		public Vector3 lossyScale { get { return parentTransform == null ? m_LocalScale : Vector3.Scale(parentTransform.lossyScale, m_LocalScale); } }
		public Vector3 position
		{
			// Position here is built only from the parents' positions and scales. Transform has no
			// rotation in this stub, unlike Unity's.
			get { return parentTransform == null ? m_LocalPosition : parentTransform.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}
		/// <summary>
		/// In this stub the point is only scaled and offset, while Unity's TransformPoint also
		/// applies the rotations of the object and its parents.
		/// </summary>
		public Vector3 TransformPoint(Vector3 p) { return position + Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale, d = p - position;
			return new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
		}

		public Transform parent { get { return parentTransform; } set { SetParent(value); } }
		public Transform root { get { Transform t = this; while (t.parentTransform != null) t = t.parentTransform; return t; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.parentTransform) if (t == p) return true; return false; }

		public void SetParent(Transform newParent) { SetParent(newParent, true); }
		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			if (ReferenceEquals(newParent, parentTransform)) return;
			if (newParent != null && newParent.IsChildOf(this)) throw new InvalidOperationException("A transform cannot be parented to its own child.");
			Vector3 world = position, scale = lossyScale;
			bool wasActive = gameObject.activeInHierarchy;
			Scene scene = gameObject.scene;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add(this);
			else gameObject.rootScene = scene;
			if (worldPositionStays)
			{
				Vector3 ps = newParent == null ? Vector3.one : newParent.lossyScale;
				m_LocalScale = new Vector3(ps.x == 0 ? 0 : scale.x / ps.x, ps.y == 0 ? 0 : scale.y / ps.y, ps.z == 0 ? 0 : scale.z / ps.z);
				position = world;
			}
			bool isActive = gameObject.activeInHierarchy;
			if (wasActive && !isActive) Engine.Deactivate(gameObject);
			else if (!wasActive && isActive) Engine.Activate(gameObject);
		}

		/// <summary>Finds a child by name, or a descendant by a path "a/b".</summary>
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children) if (!c.destroyed && c.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}

	public class RectTransform : Transform
	{
		[SerializeField] Vector2 m_SizeDelta = new Vector2(100, 100);
		[SerializeField] Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

		internal override void CopyFrom(Transform other, bool place = true)
		{
			base.CopyFrom(other, place);
			if (other is RectTransform r) { m_SizeDelta = r.m_SizeDelta; m_Pivot = r.m_Pivot; }
		}

		public Vector2 anchoredPosition
		{
			// The anchored position is simply the local position, as if the anchors always sat at
			// the parent's pivot, while Unity measures it from the anchor reference point. So
			// offsetMin and offsetMax below match Unity only in that case.
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
		public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }
		public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; } }
		public Vector2 pivot { get { return m_Pivot; } set { m_Pivot = value; } }
		public Rect rect { get { return new Rect(-m_SizeDelta.x * m_Pivot.x, -m_SizeDelta.y * m_Pivot.y, m_SizeDelta.x, m_SizeDelta.y); } }

		public Vector2 offsetMin
		{
			get { return anchoredPosition - Vector2.Scale(m_SizeDelta, m_Pivot); }
			set
			{
				Vector2 offset = value - offsetMin;
				m_SizeDelta -= offset;
				anchoredPosition += Vector2.Scale(offset, Vector2.one - m_Pivot);
			}
		}
		public Vector2 offsetMax
		{
			get { return anchoredPosition + Vector2.Scale(m_SizeDelta, Vector2.one - m_Pivot); }
			set
			{
				Vector2 offset = value - offsetMax;
				m_SizeDelta += offset;
				anchoredPosition += Vector2.Scale(offset, m_Pivot);
			}
		}
	}

	/// <summary>
	/// Instantiate: copies a GameObject tree as Unity's serializer would, field by field for
	/// public and [SerializeField] fields; references into the copied tree are pointed at the copies.
	/// </summary>
	static class Cloner
	{
		internal static Object Instantiate(Object original)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is GameObject go) return CloneTree(go);
			if (original is Component c)
			{
				GameObject copy = CloneTree(c.gameObject);
				return copy.components[c.gameObject.components.IndexOf(c)];
			}
			// In this stub the copied Material keeps the source's name, while Unity's Instantiate
			// adds "(Clone)" to the name of every clone.
			if (original is Material m) return new Material(m);
			// Only a GameObject, a Component or a Material can be copied here. Unity's Instantiate
			// also copies other objects, such as a ScriptableObject.
			throw new NotSupportedException("Instantiate of " + original.GetType().Name);
		}

		static GameObject CloneTree(GameObject source)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root;
			Engine.suspendMessages++;
			try
			{
				root = CopyObjects(source, map);
				foreach (KeyValuePair<Object, Object> pair in map)
					if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, map, 0);
			}
			finally { Engine.suspendMessages--; }
			root.name = source.name + "(Clone)";
			if (!root.isAsset) Engine.AddedTree(root);
			return root;
		}

		static GameObject CopyObjects(GameObject source, Dictionary<Object, Object> map)
		{
			bool rect = source.transform is RectTransform;
			GameObject copy = rect ? new GameObject(source.name, typeof(RectTransform)) : new GameObject(source.name);
			copy.activeSelfValue = source.activeSelfValue;
			copy.tag = source.tag;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.CopyFrom(source.transform, false);
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject childCopy = CopyObjects(child.gameObject, map);
				childCopy.transform.parentTransform = copy.transform;
				copy.transform.children.Add(childCopy.transform);
			}
			return copy;
		}

		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		internal static FieldInfo[] SerializedFields(Type type)
		{
			if (fieldCache.TryGetValue(type, out FieldInfo[] cached)) return cached;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0) continue;
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					list.Add(f);
				}
			}
			return fieldCache[type] = list.ToArray();
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
		{
			foreach (FieldInfo f in SerializedFields(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
		}

		static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
		{
			if (value == null) return null;
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			Type type = value.GetType();
			if (type.IsValueType || value is string) return value;
			if (depth > 10) return null;
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
				return copy;
			}
			if (value is IList list && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object item in list) copy.Add(CopyValue(item, map, depth + 1));
				return copy;
			}
			if ((type.Attributes & TypeAttributes.Serializable) != 0)
			{
				object copy = Activator.CreateInstance(type, true);
				CopyFields(value, copy, map, depth + 1);
				return copy;
			}
			// In this stub, a field whose value is not an array, a List, a [Serializable] object
			// or an engine object becomes null in the copy, overwriting the field's initial value.
			// Unity does not serialize such fields, so its clone keeps their initial value.
			return null;
		}
	}
}
