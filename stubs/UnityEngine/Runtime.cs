// Stand-in for the Unity engine (a plain stand-in, not a rebuild): time, screen, input, the
// application and the log. Frames run at a fixed Time.deltaTime; input comes from the host's
// commands; Application.Quit and OpenURL are recorded and printed; Debug writes to the host's log.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		internal static float frameRate = 30f;
		/// <summary>
		/// Fixed at 1/frameRate for every frame (with the default 30, about 0.0333 seconds), where
		/// Unity measures the real time between frames.
		/// </summary>
		public static float deltaTime { get { return 1f / frameRate; } }
		public static float time { get; private set; }
		public static int frameCount { get; private set; }
		internal static void Advance() { frameCount++; time += deltaTime; }
		internal static void Reset() { frameCount = 0; time = 0; }
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1024;
		public static int height { get; private set; } = 768;
		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		internal static readonly List<string> openedUrls = new List<string>();
		internal static bool quitRequested;

		public static string productName { get { return "Stem"; } }
		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
		public static NetworkReachability internetReachability { get; internal set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		/// <summary>
		/// Unlike a Unity player, the process does not end here: the request is only flagged in
		/// quitRequested, PlayerPrefs are saved and a line is printed.
		/// </summary>
		public static void Quit()
		{
			quitRequested = true;
			PlayerPrefs.Save();
			StandIn.Player.Print("Application.Quit");
		}

		public static void OpenURL(string url)
		{
			openedUrls.Add(url);
			StandIn.Player.Print("Application.OpenURL " + url);
		}
	}

	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Debug
	{
		public static void Log(object message) { Write(LogType.Log, message); }
		/// <summary>
		/// The context object is ignored, where Unity uses it to point at the object in the editor.
		/// </summary>
		public static void Log(object message, Object context) { Write(LogType.Log, message); }
		public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args)); }
		public static void LogWarning(object message) { Write(LogType.Warning, message); }
		public static void LogError(object message) { Write(LogType.Error, message); }
		public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args)); }
		public static void LogException(Exception exception) { Write(LogType.Exception, exception.GetType().FullName + ": " + exception.Message + "\n" + exception.StackTrace); }

		static void Write(LogType type, object message)
		{
			string text = message == null ? "Null" : message.ToString();
			StandIn.Player.Print(type == LogType.Log ? text : type + ": " + text);
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode { None = 0, Escape = 27 }
	public enum EventType { KeyDown = 4, Repaint = 7 }

	public class Event
	{
		public static Event current { get; internal set; }
		public EventType type { get; set; }
		public KeyCode keyCode { get; set; }
	}

	public static class Input
	{
		static Vector3 pointer;
		static bool button;
		internal static Vector3 nextPointer;
		internal static bool nextButton;
		static readonly List<Event> events = new List<Event>();

		public static Vector3 mousePosition { get { return pointer; } }
		public static bool GetMouseButton(int index) { return index == 0 && button; }
		public static int touchCount { get { return 0; } }
		public static Touch[] touches { get { return new Touch[0]; } }

		internal static void BeginFrame()
		{
			button = nextButton;
			pointer = nextPointer;
		}

		internal static void QueueKey(KeyCode key)
		{
			events.Add(new Event { type = EventType.KeyDown, keyCode = key });
		}

		/// <summary>The frame's events for OnGUI, ending with Repaint.</summary>
		internal static List<Event> TakeEvents()
		{
			List<Event> list = new List<Event>(events);
			events.Clear();
			list.Add(new Event { type = EventType.Repaint });
			return list;
		}

		internal static void Reset()
		{
			pointer = nextPointer = Vector3.zero;
			button = nextButton = false;
			events.Clear();
		}
	}
}
