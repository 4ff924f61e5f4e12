// Stand-in for the Unity engine (a plain stand-in, not a rebuild): the host's side of the player.
// Not a Unity API: the small API that host/ and tests/ use to do what the Unity player and a
// player's hands do: register scenes and prefabs, start a scene, step frames, move the pointer,
// press keys, tap a named object, and print the screen as text.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine.StandIn
{
	public static class Player
	{
		static readonly List<string> lines = new List<string>();
		static readonly List<GameObject> clicks = new List<GameObject>();

		/// <summary>Every line of the game's log (Debug, analytics, opened URLs), as it comes.</summary>
		public static event Action<string> Output;
		public static IReadOnlyList<string> Log { get { return lines; } }
		public static bool QuitRequested { get { return Application.quitRequested; } }
		public static IReadOnlyList<string> OpenedUrls { get { return Application.openedUrls; } }
		public static NetworkReachability Reachability { set { Application.internetReachability = value; } }

		internal static void Print(string line)
		{
			lines.Add(line);
			if (Output != null) Output(line);
		}

		public static void RegisterScene(string name, Action build) { SceneManager.builders[name] = build; }
		public static void RegisterPrefab(string path, Func<GameObject> build) { Resources.builders[path] = build; }

		/// <summary>Forgets everything that runs, sets the screen and loads the first scene.</summary>
		public static void Start(string scene, int width = 1024, int height = 768)
		{
			Reset();
			Screen.SetResolution(width, height, true);
			SceneManager.LoadScene(scene, LoadSceneMode.Single);
		}

		public static void Reset()
		{
			Engine.Reset();
			SceneManager.Reset();
			Resources.Reset();
			Input.Reset();
			Time.Reset();
			Application.openedUrls.Clear();
			Application.quitRequested = false;
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			clicks.Clear();
			lines.Clear();
		}

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++) Engine.Frame();
		}

		public static void Wait(float seconds) { Step(Mathf.CeilToInt(seconds * Time.frameRate)); }

		public static void Pointer(Vector2 position, bool down)
		{
			Input.nextPointer = position;
			Input.nextButton = down;
		}

		/// <summary>Press at the first point, move through the others a frame each, release.</summary>
		public static void Drag(IList<Vector2> points)
		{
			for (int i = 0; i < points.Count; i++)
			{
				Pointer(points[i], true);
				Step();
			}
			Pointer(points[points.Count - 1], false);
			Step();
		}

		public static void Key(KeyCode key) { Input.QueueKey(key); }

		/// <summary>
		/// Taps a named object ("name" or "parent/name") on the next frame: every pointer handler on
		/// it gets enter, down, up, click and exit. False, and nothing happens, where it is not to be
		/// found active, its Graphic takes no raycasts or its Selectable is not interactable.
		/// </summary>
		public static bool Click(string name)
		{
			GameObject target = Find(name);
			if (target == null || !TakesTaps(target)) return false;
			clicks.Add(target);
			return true;
		}

		/// <summary>An active object of a loaded scene by name, or by the end of its path "a/b".</summary>
		public static GameObject Find(string name)
		{
			foreach (SceneData scene in SceneManager.loaded.ToArray())
				foreach (GameObject root in new Scene(scene).GetRootGameObjects())
				{
					GameObject found = Find(root.transform, name.Split('/'));
					if (found != null) return found;
				}
			return null;
		}

		static GameObject Find(Transform t, string[] path)
		{
			if (!t.gameObject.activeInHierarchy) return null;
			if (t.name == path[path.Length - 1])
			{
				Transform p = t;
				int i = path.Length - 1;
				while (i > 0 && p.parent != null && p.parent.name == path[i - 1]) { p = p.parent; i--; }
				if (i == 0) return t.gameObject;
			}
			foreach (Transform child in t.children.ToArray())
			{
				GameObject found = Find(child, path);
				if (found != null) return found;
			}
			return null;
		}

		static bool TakesTaps(GameObject go)
		{
			if (!go || !go.activeInHierarchy) return false;
			Graphic graphic = go.GetComponent<Graphic>();
			if (graphic != null && (!graphic.enabled || !graphic.raycastTarget)) return false;
			Selectable selectable = go.GetComponent<Selectable>();
			if (selectable != null && !selectable.interactable) return false;
			for (Transform t = go.transform; t != null; t = t.parent)
			{
				CanvasGroup group = t.GetComponent<CanvasGroup>();
				if (group != null && group.enabled && (!group.blocksRaycasts || !group.interactable)) return false;
			}
			return true;
		}

		internal static void DispatchPointerEvents()
		{
			GameObject[] targets = clicks.ToArray();
			clicks.Clear();
			foreach (GameObject target in targets)
			{
				if (!TakesTaps(target)) continue;
				Vector3 p = target.transform.position;
				PointerEventData data = new PointerEventData(null) { position = new Vector2(p.x + Screen.width / 2f, p.y + Screen.height / 2f) };
				data.pressPosition = data.position;
				Execute<IPointerEnterHandler>(target, h => h.OnPointerEnter(data));
				Execute<IPointerDownHandler>(target, h => h.OnPointerDown(data));
				Execute<IPointerUpHandler>(target, h => h.OnPointerUp(data));
				Execute<IPointerClickHandler>(target, h => h.OnPointerClick(data));
				Execute<IPointerExitHandler>(target, h => h.OnPointerExit(data));
			}
		}

		/// <summary>As Unity's ExecuteEvents: the nearest object up the tree with a live handler gets it.</summary>
		static void Execute<T>(GameObject target, Action<T> call) where T : class, IEventSystemHandler
		{
			for (Transform t = target.transform; t != null; t = t.parent)
			{
				if (!t) return;
				List<T> handlers = new List<T>();
				foreach (Component c in t.gameObject.components.ToArray())
					if (c is T h && !c.destroyed && (!(c is Behaviour b) || b.isActiveAndEnabled)) handlers.Add(h);
				if (handlers.Count == 0) continue;
				foreach (T h in handlers)
				{
					try { call(h); }
					catch (Exception e) { Debug.LogException(e); }
				}
				return;
			}
		}

		/// <summary>The screen as text: each loaded scene's active objects with what they show.</summary>
		public static string Show()
		{
			StringBuilder text = new StringBuilder();
			foreach (SceneData scene in SceneManager.loaded.ToArray())
			{
				text.Append("[").Append(scene.name).Append("]\n");
				foreach (GameObject root in new Scene(scene).GetRootGameObjects()) Show(text, root.transform, 1);
			}
			return text.ToString();
		}

		static void Show(StringBuilder text, Transform t, int depth)
		{
			GameObject go = t.gameObject;
			if (!go.activeInHierarchy) return;
			text.Append(' ', depth * 2).Append(go.name);
			Image image = go.GetComponent<Image>();
			if (image != null) text.Append(!image.enabled ? " [hidden]" : image.color.a <= 0 ? " [clear]" : image.sprite == null ? " [no sprite]" : " [" + image.sprite.name + "]");
			Text label = go.GetComponent<Text>();
			if (label != null && label.enabled) text.Append(" \"").Append(label.text.Replace("\n", " / ")).Append('"');
			Toggle toggle = go.GetComponent<Toggle>();
			if (toggle != null) text.Append(toggle.isOn ? " (on)" : " (off)");
			if ((go.GetComponent<Selectable>() != null || go.GetComponent<IPointerClickHandler>() != null) && !TakesTaps(go)) text.Append(" (no taps)");
			text.Append('\n');
			foreach (Transform child in t.children.ToArray()) Show(text, child, depth + 1);
		}
	}
}
