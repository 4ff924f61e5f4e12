// Stand-in for the Unity engine (a plain stand-in, not a rebuild): the player loop.
// Keeps the live objects, calls the scripts' messages as Unity does (Awake and OnEnable when an
// object becomes active, Start before its first Update, OnDisable, OnDestroy) and runs one frame:
// scene loads, Start, UI events, Update, coroutines, LateUpdate, destruction, OnGUI, end of frame.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	static class Engine
	{
		internal static readonly List<GameObject> gameObjects = new List<GameObject>();
		internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
		static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
		internal static bool buildingAsset;
		internal static int suspendMessages;
		internal static Scene buildingScene;

		internal static Scene TargetScene()
		{
			return buildingScene.IsValid() ? buildingScene : SceneManager.GetActiveScene();
		}

		internal static void Added(Component c)
		{
			if (!(c is Behaviour b)) return;
			behaviours.Add(b);
			if (suspendMessages == 0 && c.gameObject.activeInHierarchy) Wake(b);
		}

		internal static void AddedTree(GameObject root)
		{
			foreach (Behaviour b in root.GetComponentsInChildren<Behaviour>(true)) behaviours.Add(b);
			if (suspendMessages == 0 && root.activeInHierarchy) Activate(root);
		}

		static void Wake(Behaviour b)
		{
			if (!(b is MonoBehaviour m)) return;
			if (!m.awoken)
			{
				m.awoken = true;
				Messages.Call(m, "Awake");
			}
			if (m && m.enabled && m.gameObject.activeInHierarchy) Enable(m);
		}

		static void Enable(MonoBehaviour m)
		{
			if (m.enabledCalled) return;
			m.enabledCalled = true;
			Messages.Call(m, "OnEnable");
			if (!m.started && !m.startQueued) { m.startQueued = true; pendingStart.Add(m); }
		}

		static void Disable(MonoBehaviour m)
		{
			if (!m.enabledCalled) return;
			m.enabledCalled = false;
			Messages.Call(m, "OnDisable");
		}

		internal static void EnabledChanged(Behaviour b, bool value)
		{
			if (!(b is MonoBehaviour m) || suspendMessages > 0) return;
			if (value) Wake(m); else Disable(m);
		}

		/// <summary>Awake and OnEnable for every script of a tree that is now active.</summary>
		internal static void Activate(GameObject go)
		{
			if (suspendMessages > 0 || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
				if (c is Behaviour b && !c.destroyed && behaviours.Contains(b)) Wake(b);
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) Activate(child.gameObject);
		}

		/// <summary>OnDisable for a tree about to go inactive; its coroutines end.</summary>
		internal static void Deactivate(GameObject go)
		{
			if (suspendMessages > 0) return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour m && !c.destroyed)
				{
					Disable(m);
					m.StopAllCoroutines();
				}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) Deactivate(child.gameObject);
		}

		internal static void Destroy(Object obj, float delay)
		{
			if (obj == null) return;
			pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		internal static void ProcessDestroys()
		{
			foreach (KeyValuePair<Object, float> pair in pendingDestroy.ToArray())
			{
				if (pair.Value > Time.time) continue;
				pendingDestroy.Remove(pair);
				DestroyNow(pair.Key);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go) DestroyTree(go);
			else if (obj is Transform t) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject '" + t.name + "' instead.");
			else if (obj is Component c)
			{
				DestroyComponent(c);
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			Farewell(c);
			c.destroyed = true;
			if (c is Behaviour b) behaviours.Remove(b);
		}

		/// <summary>OnDisable and OnDestroy of a script going away; it is still alive while they run.</summary>
		static void Farewell(Component c)
		{
			if (!(c is MonoBehaviour m)) return;
			Disable(m);
			m.StopAllCoroutines();
			if (m.awoken) Messages.Call(m, "OnDestroy");
		}

		/// <summary>
		/// Each object's scripts get OnDisable and OnDestroy before its children go, so a script may
		/// still take a child out of the tree in its OnDestroy and keep it. Everything stays alive
		/// until the whole tree has had its messages, as in Unity.
		/// </summary>
		static void DestroyTree(GameObject go)
		{
			List<GameObject> tree = new List<GameObject>();
			Farewells(go, tree);
			foreach (GameObject dead in tree)
			{
				foreach (Component c in dead.components)
				{
					c.destroyed = true;
					if (c is Behaviour b) behaviours.Remove(b);
				}
				dead.destroyed = true;
				gameObjects.Remove(dead);
			}
			Transform t = go.transform;
			if (t.parentTransform != null) t.parentTransform.children.Remove(t);
		}

		static void Farewells(GameObject go, List<GameObject> tree)
		{
			if (go.destroyed || tree.Contains(go)) return;
			tree.Add(go);
			foreach (Component c in go.components.ToArray()) if (!c.destroyed) Farewell(c);
			foreach (Transform child in go.transform.children.ToArray())
				if (ReferenceEquals(child.parentTransform, go.transform)) Farewells(child.gameObject, tree);
		}

		internal static void SendMessage(GameObject go, string name, object value)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour m) || c.destroyed) continue;
				bool withValue = Messages.Find(m.GetType(), name, 1) != null;
				if (!withValue && Messages.Find(m.GetType(), name, 0) == null) continue;
				received = true;
				if (withValue) Messages.Call(m, name, value);
				else Messages.Call(m, name);
			}
			if (!received) Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour m in pendingStart.ToArray())
			{
				if (m.destroyed) { pendingStart.Remove(m); continue; }
				if (!m.isActiveAndEnabled) continue;
				pendingStart.Remove(m);
				m.started = true;
				Messages.Call(m, "Start");
			}
		}

		static void CallAll(string message)
		{
			foreach (Behaviour b in behaviours.ToArray())
			{
				if (!b.isActiveAndEnabled) continue;
				if (b is MonoBehaviour m)
				{
					if (m.started && Messages.Has(m, message)) Messages.Call(m, message);
				}
				else if (message == "Update") b.EngineUpdate();
			}
		}

		/// <summary>One frame of the player loop, in Unity's order.</summary>
		internal static void Frame()
		{
			Time.Advance();
			SceneManager.ProcessPending();
			Input.BeginFrame();
			RunStarts();
			StandIn.Player.DispatchPointerEvents();
			CallAll("Update");
			Coroutines.Run(false);
			RunStarts();
			CallAll("LateUpdate");
			ProcessDestroys();
			foreach (Event e in Input.TakeEvents())
			{
				Event.current = e;
				foreach (Behaviour b in behaviours.ToArray())
					if (b is MonoBehaviour m && m.isActiveAndEnabled && Messages.Has(m, "OnGUI")) Messages.Call(m, "OnGUI");
			}
			Event.current = null;
			Coroutines.Run(true);
			ProcessDestroys();
			Networking.WebTransport.Settle(Time.deltaTime);
		}

		/// <summary>Destroys every live object and forgets all pending work.</summary>
		internal static void Reset()
		{
			foreach (GameObject go in gameObjects.ToArray()) if (go.transform.parent == null) DestroyTree(go);
			gameObjects.Clear();
			behaviours.Clear();
			pendingStart.Clear();
			pendingDestroy.Clear();
			Coroutines.running.Clear();
			suspendMessages = 0;
			buildingAsset = false;
			buildingScene = default(Scene);
		}
	}
}
