// The start: does the Unity player's part and no more. Sets the screen, loads "core" (or one
// scene alone, as playing it in the editor does), runs frames, and reads commands from standard
// input, one a line:
//   click NAME            tap the active object of that name (or "parent/name")
//   drag X,Y X,Y ...      press at the first point, move through the rest a frame each, release
//   key escape            press a key
//   wait SECONDS          run the game for that long
//   show                  print the screen as text
//   quit                  stop (so does the end of the input, and Application.Quit)
// Options: --config-url URL  where the remote config is fetched from (also $STEM_CONFIG_URL).
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.StandIn;

namespace Stem.Host
{
	static class Program
	{
		static int Main(string[] args)
		{
			string scene = "core";
			Scenes.Scenes.RemoteConfigUrl = Environment.GetEnvironmentVariable("STEM_CONFIG_URL") ?? "";
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--config-url" && i + 1 < args.Length) Scenes.Scenes.RemoteConfigUrl = args[++i];
				else scene = args[i];
			}

			Scenes.Scenes.Register();
			Player.Output += Console.WriteLine;
			Player.Start(scene, 2048, 1536);
			Player.Step();

			string line;
			while (!Player.QuitRequested && (line = Console.ReadLine()) != null)
			{
				string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
				if (words.Length == 0 || words[0].StartsWith("#")) continue;
				string rest = line.Trim().Substring(words[0].Length).Trim();
				switch (words[0])
				{
					case "click":
						if (!Player.Click(rest)) Console.WriteLine("> click " + rest + ": nothing there takes a tap");
						Player.Step();
						break;
					case "drag":
						List<Vector2> points = new List<Vector2>();
						for (int i = 1; i < words.Length; i++)
						{
							string[] xy = words[i].Split(',');
							points.Add(new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture)));
						}
						if (points.Count > 0) Player.Drag(points);
						break;
					case "key":
						if (Enum.TryParse(rest, true, out KeyCode key)) { Player.Key(key); Player.Step(); }
						else Console.WriteLine("> unknown key " + rest);
						break;
					case "wait":
						Player.Wait(float.Parse(rest, CultureInfo.InvariantCulture));
						break;
					case "show":
						Console.Write(Player.Show());
						break;
					case "quit":
						return 0;
					default:
						Console.WriteLine("> unknown command " + words[0]);
						break;
				}
			}
			return 0;
		}
	}
}
