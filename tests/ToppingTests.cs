/*
 * Plays the topping stage after three foods are cooked. Each cooked food shows in the bun under a
 * sprite named after the food and what was done to it. Each sauce drag goes to the sauce chosen
 * and is graded by its length. Undo takes the last stroke off the pen's ink layer.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Stem.Tests
{
	/// <summary>Topping: the cooked foods drop into the bun; sauces are drawn with the pen.</summary>
	public class ToppingTests
	{
		/// <summary>
		/// Reads a sauce's graded amount from the result list, indexed by the sauce's enum value.
		/// </summary>
		static ToppingStatus.Amount Amount(ToppingStatus.ID id) { return ToppingResult.toppingList[(int)id].amount; }

		[Fact]
		public void CookedFoodsFillTheBunAndEachDragGoesToTheSauceChosen()
		{
			Game.ToTitle();
			Game.Click("Button@FreeStart");
			Game.Cook("food02", "food18", "food22", "Cut1", "Fire2", "Cut3", "Fire3");

			string[] foods = Enumerable.Range(1, 3).Select(n => Game.Find<Transform>("HotDog/Food" + n).GetChild(0).GetComponent<Image>().sprite.name).ToArray();
			Assert.Equal(new[] { "food02_food_cut", "food18_food_fire", "food22_food_cut_fire" }, foods);
			Assert.Null(Player.Find("HotDog/Food4"));

			// A drag with no sauce chosen adds nothing to the list.
			Game.Sauce(null, 60);
			Assert.Empty(ToppingManager.GetList());
			Game.Sauce("Ketchup", 60);
			Game.Sauce("Mustard", 10);
			// A drag of 60 grades as Proper, one of 10 as Small.
			Assert.Equal(ToppingStatus.Amount.Proper, Amount(ToppingStatus.ID.Ketchup));
			Assert.Equal(ToppingStatus.Amount.Small, Amount(ToppingStatus.ID.Mustard));

			Game.Click("Complete");
			Game.WaitFor(SceneStatus.ID.Recipe);
			Assert.Equal("RecipeImage", Game.Find<HotDog>("HotDog").transform.parent.name);
		}

		[Fact]
		public void UndoTakesTheLastDragOffThePad()
		{
			Game.Start("topping");
			Game.Wait(9);
			Game.Sauce("Choco", 20);
			PadCanvas ink = Game.Find<HandWritingPad>("HandWritingPad").TegakiLayer;
			Assert.NotNull(ink.GetTrimImage());

			Game.Click("Undo");
			Assert.Null(ink.GetTrimImage());
		}
	}
}
