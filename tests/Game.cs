using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The game keeps static state, so its tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Stem.Tests
{
	/// <summary>Starts the game afresh on the engine stand-in and plays it as the host does.</summary>
	static class Game
	{
		static Game() { Scenes.Scenes.Register(); }

		/// <summary>A fresh start: no saved progress, no state left from another test.</summary>
		public static void Start(string scene = "core", string configUrl = "")
		{
			Fresh();
			Scenes.Scenes.RemoteConfigUrl = configUrl;
			Player.Start(scene, 2048, 1536);
			Player.Step();
		}

		/// <summary>The state the game keeps between scenes, as a first run has it: nothing saved.</summary>
		public static void Fresh()
		{
			PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "stem-tests-" + Environment.ProcessId + ".json");
			PlayerPrefs.DeleteAll();
			Player.Reset();
			Core.isLoaded = false;
			GameManager.playMode = PlayMode.Order;
			GameManager.isOpenChara = false;
			GameManager.isComplete = false;
			OrderManager.Reset();
			SelectFoodManager.Reset();
			ToppingManager.Reset();
			ResultManager.Dispose();
			PadStatus.Reset();
		}

		public static void Wait(float seconds) { Player.Wait(seconds); }

		public static void Click(string name)
		{
			Assert.True(Player.Click(name), name + " takes no tap");
			Player.Step();
		}

		/// <summary>Waits until the scene is the current one and its fade has gone.</summary>
		public static void WaitFor(SceneStatus.ID scene, float seconds = 15)
		{
			for (int frame = 0; frame < seconds * 30; frame++)
			{
				if (Core.instance != null && Core.instance.currentScene == scene && Player.Find("Fader").GetComponent<UnityEngine.UI.Image>().color.a <= 0) return;
				Player.Step();
			}
			Assert.Fail("never reached " + scene + "\n" + Player.Show());
		}

		/// <summary>A fresh start, the movie skipped: on the title.</summary>
		public static void ToTitle()
		{
			Start();
			Wait(1);
			Click("Skip");
			WaitFor(SceneStatus.ID.Top);
		}

		/// <summary>
		/// On the cooking scene: taps each food button ("food18") or switch ("Cut1"), then Make, and
		/// waits for the topping scene with its sauce buttons in.
		/// </summary>
		public static void Cook(params string[] taps)
		{
			WaitFor(SceneStatus.ID.Cooking);
			foreach (string tap in taps)
			{
				Click(tap.StartsWith("food") ? "FoodButtons/" + tap + "(Clone)" : tap);
				if (tap.StartsWith("food")) Wait(1);
			}
			Click("Make");
			WaitFor(SceneStatus.ID.Topping, 20);
			for (int frame = 0; frame < 600 && !Find<UnityEngine.UI.Image>("Complete").raycastTarget; frame++) Player.Step();
			Player.Step();
		}

		/// <summary>On the topping scene: a sauce (or none) and a drag of that many points across the pad.</summary>
		public static void Sauce(string sauce, int points)
		{
			if (sauce != null) Click(sauce);
			List<Vector2> line = new List<Vector2>();
			for (int i = 0; i < points; i++) line.Add(new Vector2(600 + i * 8, 600));
			Player.Drag(line);
		}

		public static T Find<T>(string name) where T : Component
		{
			GameObject go = Player.Find(name);
			Assert.True(go != null, name + " is not on the screen");
			return go.GetComponent<T>();
		}

		public static bool Logged(string text) { return Player.Log.Any(line => line.Contains(text)); }
	}
}
