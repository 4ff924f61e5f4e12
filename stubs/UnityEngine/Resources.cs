// Stand-in for the Unity engine (a plain stand-in, not a rebuild): Resources.
// Prefabs come from the registry that scenes/ fills (built once, in code, as assets that never
// run); a TextAsset is read from the Resources folder copied beside the program; any other
// AudioClip name gives a blank clip.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		internal static readonly Dictionary<string, Func<Object>> builders = new Dictionary<string, Func<Object>>();
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		static readonly string[] textExtensions = { ".txt", ".json", ".xml", ".bytes", ".csv" };
		internal const float BlankClipLength = 0.5f;

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type type)
		{
			Object asset = Asset(path);
			if (asset is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
			if (asset != null) return type.IsInstanceOfType(asset) ? asset : null;
			if (type == typeof(TextAsset) || type == typeof(Object))
			{
				foreach (string ext in textExtensions)
				{
					string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
					if (File.Exists(file)) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
				}
			}
			if (type == typeof(AudioClip))
				return loaded[path] = AudioClip.Create(Path.GetFileName(path), (int)(BlankClipLength * 44100), 1, 44100, false);
			return null;
		}

		static Object Asset(string path)
		{
			if (loaded.TryGetValue(path, out Object asset) && asset) return asset;
			if (!builders.TryGetValue(path, out Func<Object> build)) return null;
			bool was = Engine.buildingAsset;
			Engine.buildingAsset = true;
			Engine.suspendMessages++;
			try { asset = build(); }
			finally
			{
				Engine.suspendMessages--;
				Engine.buildingAsset = was;
			}
			return loaded[path] = asset;
		}

		public static AsyncOperation UnloadUnusedAssets() { return AsyncOperation.Done(); }

		internal static void Reset() { loaded.Clear(); }
	}
}
