/*
 * Runs the game from its start through the opening movie to the title, checking that the movie
 * ends by itself or by skip, and that Escape asks the host to quit.
 */
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Stem.Tests
{
	/// <summary>The start: core, the opening movie and the title, as the host plays them.</summary>
	public class StartTests
	{
		[Fact]
		public void TheMovieEndsByItselfOnTheTitle()
		{
			Game.Start();
			Game.Wait(3);
			Assert.Equal(SceneStatus.ID.Movie, Core.instance.currentScene);

			Game.WaitFor(SceneStatus.ID.Top, 5);

			Assert.NotNull(Player.Find("Button@FreeStart"));
			Assert.NotNull(Player.Find("Button@GameStart"));
			Assert.NotNull(Player.Find("Button@Support"));
			Assert.True(Game.Logged("screen_view screen_name=top"));
		}

		[Fact]
		public void SkipGoesToTheTitleAtOnce()
		{
			Game.Start();
			// Skip comes one second in, and the title must then follow within two seconds, not the
			// five the full movie is given.
			Game.Wait(1);
			Game.Click("Skip");
			Game.WaitFor(SceneStatus.ID.Top, 2);
		}

		[Fact]
		public void EscapeQuits()
		{
			Game.Start();
			Player.Key(KeyCode.Escape);
			Player.Step();
			Assert.True(Player.QuitRequested);
		}
	}
}
