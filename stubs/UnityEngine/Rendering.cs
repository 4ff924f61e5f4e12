// Stand-in for the Unity engine (a plain stand-in, not a rebuild): camera, materials, renderers
// and 2D colliders. Nothing is drawn: the orthographic camera maps screen pixels to world units,
// and Physics2D.Linecast tests the boxes of the enabled BoxCollider2Ds.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		[SerializeField] bool m_Orthographic = true;
		[SerializeField] float m_OrthographicSize = -1;

		public bool orthographic { get { return m_Orthographic; } set { m_Orthographic = value; } }
		/// <summary>Half the view height in world units; by default one unit is one screen pixel.</summary>
		public float orthographicSize { get { return m_OrthographicSize > 0 ? m_OrthographicSize : Screen.height / 2f; } set { m_OrthographicSize = value; } }

		public static Camera main
		{
			get
			{
				foreach (Behaviour b in Engine.behaviours)
					if (b is Camera c && c.isActiveAndEnabled && c.tag == "MainCamera") return c;
				return null;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			// The orthographic mapping is used even when orthographic is false; Unity would
			// project through the perspective frustum.
			float unit = orthographicSize * 2f / Screen.height;
			Vector3 p = transform.position;
			return new Vector3(p.x + (position.x - Screen.width / 2f) * unit, p.y + (position.y - Screen.height / 2f) * unit, p.z + position.z);
		}
	}

	public class Shader : Object { }

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Material(Shader shader) { name = shader == null ? "" : shader.name; }
		public Material(Material source)
		{
			name = source.name;
			mainTexture = source.mainTexture;
			foreach (KeyValuePair<string, Color> pair in source.colors) colors[pair.Key] = pair.Value;
		}
		public Texture mainTexture { get; set; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Color GetColor(string property) { return colors.TryGetValue(property, out Color c) ? c : Color.white; }
		public void SetColor(string property, Color value) { colors[property] = value; }
	}

	public class Renderer : Component
	{
		[SerializeField] bool m_Enabled = true;
		[SerializeField] int m_SortingOrder;
		[SerializeField] Material m_SharedMaterial;
		Material instance;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public int sortingOrder { get { return m_SortingOrder; } set { m_SortingOrder = value; } }
		public Material sharedMaterial { get { return instance ?? m_SharedMaterial; } set { m_SharedMaterial = value; instance = null; } }
		/// <summary>As in Unity, the first read gives this renderer its own copy of the material.</summary>
		public Material material
		{
			get
			{
				if (instance == null) instance = m_SharedMaterial == null ? new Material((Shader)null) : new Material(m_SharedMaterial);
				return instance;
			}
			set { instance = value; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class Collider2D : Behaviour
	{
		[SerializeField] Vector2 m_Offset;
		public Vector2 offset { get { return m_Offset; } set { m_Offset = value; } }
		internal virtual bool Overlaps(Vector2 point) { return false; }
	}

	public class BoxCollider2D : Collider2D
	{
		[SerializeField] Vector2 m_Size = Vector2.one;
		public Vector2 size { get { return m_Size; } set { m_Size = value; } }

		internal override bool Overlaps(Vector2 point)
		{
			Vector3 scale = transform.lossyScale;
			Vector3 center = transform.position + new Vector3(offset.x * scale.x, offset.y * scale.y);
			float w = Mathf.Abs(size.x * scale.x) / 2f, h = Mathf.Abs(size.y * scale.y) / 2f;
			return point.x >= center.x - w && point.x <= center.x + w && point.y >= center.y - h && point.y <= center.y + h;
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		/// <summary>The first enabled collider met along the segment, tested at a pixel's steps.</summary>
		public static RaycastHit2D Linecast(Vector2 start, Vector2 end)
		{
			float length = Vector2.Distance(start, end);
			// Points are sampled along the line one unit apart, so a box narrower than a step can
			// be missed where Unity's exact cast would hit it. The hit carries only the collider,
			// with no point, normal or distance.
			int steps = Mathf.Max(1, Mathf.CeilToInt(length));
			for (int i = 0; i <= steps; i++)
			{
				Vector2 p = Vector2.Lerp(start, end, (float)i / steps);
				foreach (Behaviour b in Engine.behaviours)
					if (b is Collider2D c && c.isActiveAndEnabled && c.Overlaps(p)) return new RaycastHit2D { collider = c };
			}
			return default(RaycastHit2D);
		}
	}
}

namespace UnityEngine.Experimental.Rendering
{
	public enum GraphicsFormat { None = 0, R8G8B8A8_UNorm = 8 }
}
