// Stand-in for the Unity engine (a plain stand-in, not a rebuild): scenes.
// A scene is built by the code that scenes/ registers under its name (Unity's scene files can't
// be had); LoadScene loads it on the next frame as Unity does: its objects are created, then
// Awake/OnEnable run, then sceneLoaded fires. Unloading destroys its objects, then sceneUnloaded fires.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		internal SceneData data;
		internal Scene(SceneData data) { this.data = data; }
		public string name { get { return data == null ? null : data.name; } }
		public bool isLoaded { get { return data != null && data.loaded; } }
		public bool IsValid() { return data != null; }
		public GameObject[] GetRootGameObjects()
		{
			List<GameObject> roots = new List<GameObject>();
			foreach (GameObject go in Engine.gameObjects)
				if (go.transform.parent == null && go.rootScene.data == data) roots.Add(go);
			return roots.ToArray();
		}
		public static bool operator ==(Scene a, Scene b) { return a.data == b.data; }
		public static bool operator !=(Scene a, Scene b) { return a.data != b.data; }
		public override bool Equals(object o) { return o is Scene s && s.data == data; }
		public override int GetHashCode() { return data == null ? 0 : data.GetHashCode(); }
	}

	internal sealed class SceneData
	{
		internal string name;
		internal bool loaded;
	}

	public static class SceneManager
	{
		internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		internal static readonly List<SceneData> loaded = new List<SceneData>();
		static readonly List<Action> pending = new List<Action>();

		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
		public static event UnityAction<Scene> sceneUnloaded;

		public static Scene GetActiveScene() { return loaded.Count > 0 ? new Scene(loaded[0]) : default(Scene); }
		public static Scene GetSceneByName(string name)
		{
			foreach (SceneData d in loaded) if (d.name == name) return new Scene(d);
			return default(Scene);
		}

		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
		public static void LoadScene(string sceneName, LoadSceneMode mode)
		{
			if (!builders.ContainsKey(sceneName))
			{
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			pending.Add(() => Load(sceneName, mode));
		}

		public static AsyncOperation UnloadSceneAsync(string sceneName)
		{
			// Unity refuses to unload the last loaded scene and returns null; here it is unloaded
			// like any other.
			Scene scene = GetSceneByName(sceneName);
			if (!scene.IsValid()) throw new ArgumentException("Scene to unload is invalid");
			AsyncOperation op = new SceneOperation();
			pending.Add(() => { Unload(scene.data); op.done = true; });
			return op;
		}

		sealed class SceneOperation : AsyncOperation { }

		internal static void ProcessPending()
		{
			Action[] work = pending.ToArray();
			pending.Clear();
			foreach (Action a in work) a();
		}

		static void Load(string name, LoadSceneMode mode)
		{
			if (mode == LoadSceneMode.Single) foreach (SceneData d in loaded.ToArray()) Unload(d);
			SceneData data = new SceneData { name = name };
			loaded.Add(data);
			Scene scene = new Scene(data);
			Engine.buildingScene = scene;
			Engine.suspendMessages++;
			try { builders[name](); }
			finally
			{
				Engine.suspendMessages--;
				Engine.buildingScene = default(Scene);
			}
			data.loaded = true;
			foreach (GameObject root in scene.GetRootGameObjects()) Engine.Activate(root);
			if (sceneLoaded != null) sceneLoaded(scene, mode);
		}

		static void Unload(SceneData data)
		{
			if (!loaded.Contains(data)) return;
			Scene scene = new Scene(data);
			foreach (GameObject root in scene.GetRootGameObjects())
				if (root && root.transform.parent == null && root.rootScene.data == data) Engine.DestroyNow(root);
			loaded.Remove(data);
			data.loaded = false;
			if (sceneUnloaded != null) sceneUnloaded(scene);
		}

		internal static void Reset()
		{
			pending.Clear();
			loaded.Clear();
			sceneLoaded = null;
			sceneUnloaded = null;
		}
	}
}
