using System;
using System.Diagnostics;
using System.IO;
using Stem.Stubs;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Stem.Tests
{
	/// <summary>The parents' page: links from the remote config (the stub server), behind the child lock.</summary>
	public class SupportTests : IDisposable
	{
		const string Site = "https://example.com/";
		static readonly string[] Words = { "zero", "one", "two", "three", "four", "five", "six", "seven", "eight", "nine" };
		readonly string file = Path.GetTempFileName();
		ConfigServer server;

		public void Dispose()
		{
			server?.Dispose();
			File.Delete(file);
		}

		/// <summary>Core fetches the config from the stub server; the title's support button opens the page.</summary>
		void OpenSupport(string trainUrl = Site + "train")
		{
			File.WriteAllText(file, "{\"NpoHomePageUrl\": \"" + Site + "npo\", \"RolypolyStoreUrl\": \"" + Site + "rolypoly\", "
				+ "\"PrincessStoreUrl\": \"" + Site + "princess\", \"DinosaurStoreUrl\": \"" + Site + "dinosaur\", \"TrainStoreUrl\": \"" + trainUrl + "\"}");
			server = new ConfigServer(file);
			Game.Start("core", server.Url);
			Game.Wait(1);
			Game.Click("Skip");
			Game.WaitFor(SceneStatus.ID.Top);
			// Frames run faster than the clock: the reply takes real time, as a child takes to reach the page.
			Stopwatch clock = Stopwatch.StartNew();
			while (Core.RemoteConfig == null || Core.RemoteConfig.AppConfig.NpoHomePageUrl == "")
			{
				Assert.True(clock.Elapsed.TotalSeconds < 10, "the config never came");
				Player.Step();
			}
			Game.Click("Button@Support");
			Game.WaitFor(SceneStatus.ID.Support);
		}

		static string[] Question() { return Game.Find<Text>("Question").text.Split(", "); }

		[Fact]
		public void ALinkOpensOnlyOnceTheLockIsPassedThenHomeReturnsToTheTitle()
		{
			OpenSupport();
			Game.Click("Button@Npo");
			Assert.Empty(Player.OpenedUrls);

			// No network when the lock is passed: the link waits and opens when the network is back.
			Player.Reachability = NetworkReachability.NotReachable;
			foreach (string word in Question()) Game.Click("Number" + Array.IndexOf(Words, word));
			Assert.Null(Player.Find("Childlock"));
			Game.Wait(1);
			Assert.Empty(Player.OpenedUrls);
			Player.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Game.Wait(0.2f);
			Assert.Equal(new[] { Site + "npo" }, Player.OpenedUrls);

			// The page stays unlocked: the next link opens without the lock.
			Game.Click("Button@Rolypoly");
			Assert.Null(Player.Find("Childlock"));
			Assert.Equal(new[] { Site + "npo", Site + "rolypoly" }, Player.OpenedUrls);

			Game.Click("Button@Home");
			Game.WaitFor(SceneStatus.ID.Top);
		}

		[Fact]
		public void AFailedOrClosedLockOpensNothing()
		{
			OpenSupport();
			Game.Click("Button@Dinosaur");
			foreach (string word in Question()) Game.Click("Number" + (Array.IndexOf(Words, word) + 1) % 10);
			Assert.Null(Player.Find("Childlock"));

			Game.Click("Button@Dinosaur");
			Assert.NotNull(Player.Find("Childlock"));
			Game.Click("Button@Close");
			Assert.Null(Player.Find("Childlock"));
			Game.Wait(1);
			Assert.Empty(Player.OpenedUrls);
		}

		[Fact]
		public void ButtonsFollowTheConfigAndTheArrowsHideAtTheEnds()
		{
			OpenSupport(trainUrl: "");
			Assert.True(Game.Find<Button>("Button@Princess").interactable);
			Assert.False(Player.Click("Button@Train"));

			Assert.Null(Player.Find("Button@PageL"));
			Game.Click("Button@PageR");
			Game.Wait(0.5f);
			Assert.Null(Player.Find("Button@PageR"));
			Game.Click("Button@PageL");
			Game.Wait(0.5f);
			Assert.Null(Player.Find("Button@PageL"));
			Assert.NotNull(Player.Find("Button@PageR"));
		}
	}
}
