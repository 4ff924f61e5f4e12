/*
 * Plays Boy's second order from the title with Game.Cook and Game.Sauce, varying only the switches
 * and the sauce, then reads the result sprite. After moving on to the recipe scene it checks the
 * log line carrying ResultManager.result in lower case.
 */
using System.Linq;
using jp.co.spoke.tbt.sound;
using UnityEngine.UI;
using Xunit;

namespace Stem.Tests
{
	/// <summary>Result: the dish judged against the order (R002: sausage fried, lettuce not cut, ketchup).</summary>
	public class ResultTests
	{
		static string Play(string sauce, params string[] switches)
		{
			Game.ToTitle();
			Game.Click("Button@GameStart");
			Game.WaitFor(SceneStatus.ID.Order);
			Game.Click("Order@Boy2");
			Game.Click("Button@Make");
			Game.Cook(new[] { "food18", "food01" }.Concat(switches).ToArray());
			if (sauce != null) Game.Sauce(sauce, 20);
			Game.Click("Complete");
			Game.WaitFor(SceneStatus.ID.Result);
			// Five seconds lets the result sound and sprite appear before they are read.
			Game.Wait(5);
			// The result sound is played once: one of the player's sources holds it.
			Assert.Single(SoundPlayer.instance.GetComponents<UnityEngine.AudioSource>(), s => s.clip != null && new[] { "SE_PERFECT", "SE_GOOD", "SE_BAD" }.Contains(s.clip.name));
			string shown = Game.Find<Image>("ResultText").sprite.name;
			Game.Click("Recipe");
			Game.WaitFor(SceneStatus.ID.Recipe);
			Assert.True(Game.Logged("level=result score=" + ResultManager.result.ToString().ToLower()));
			return shown;
		}

		[Fact]
		public void AnOrderFollowedExactlyIsVeryGood() { Assert.Equal("result_verygood", Play("Ketchup", "Fire1")); }

		[Fact]
		public void CuttingWhatTheOrderForbidsIsBad() { Assert.Equal("result_bad", Play("Ketchup", "Fire1", "Cut2")); }

		/// <summary>
		/// With no sauce the topping part is missing, which gives Good, not Bad.
		/// </summary>
		[Fact]
		public void APartMissingIsGood() { Assert.Equal("result_good", Play(null, "Fire1")); }
	}
}
