/*
 * Drives the cooking scene through Game and Player: it taps food buttons by their cloned object
 * names and the per-slot switches, then checks the scene, the served icons and SelectFoodManager's
 * state list. Pick and Food build the food button paths, and MakeShown reads whether Make is both
 * tappable and slid fully in. Each fact starts the game afresh, so the facts share no state. Waits
 * sit between taps because picked icons and slides move over several frames.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Stem.Tests
{
	/// <summary>The kitchen: pick foods, switch cut and fry, make, as the host plays it.</summary>
	public class CookingTests
	{
		/// <summary>
		/// Taps every food button in the given order, then waits one second so the picked icons
		/// finish moving into the selection before the caller goes on.
		/// </summary>
		static void Pick(params int[] foods)
		{
			foreach (int food in foods) Game.Click("FoodButtons/" + Food(food));
			Game.Wait(1);
		}

		/// <summary>
		/// The number is written with two digits: 2 gives "food02(Clone)" and 22 gives
		/// "food22(Clone)".
		/// </summary>
		static string Food(int n) { return "food" + n.ToString("00") + "(Clone)"; }

		static bool MakeShown()
		{
			MoveItem slide = Game.Find<MoveItem>("MakeSlide");
			// Make counts as shown only when its image takes raycasts and the slide sits at its
			// inPosition, so a slide still moving in or out reads as hidden.
			return Game.Find<Image>("Make").raycastTarget && ((RectTransform)slide.transform).anchoredPosition == slide.inPosition;
		}

		[Fact]
		public void FreePlayCutsFriesAndServesIntoTopping()
		{
			Game.Start();
			Game.WaitFor(SceneStatus.ID.Top, 10);
			Game.Click("Button@FreeStart");
			Game.WaitFor(SceneStatus.ID.Cooking);
			// Free play starts with no order, so there is no order button.
			Assert.Null(Player.Find("OrderButton"));

			// Foods 2, 18 and 22 fill slots 1 to 3; Cut1, Fire2, and Cut3 with Fire3 give them
			// cut, fire and cut-and-fire, in that slot order.
			Pick(2, 18, 22);
			Game.Click("Cut1");
			Game.Click("Fire2");
			Game.Click("Cut3");
			Game.Click("Fire3");
			Game.Click("Make");
			// Steps at most 450 frames, 15 seconds at the 30 frames a second that Game.WaitFor
			// counts, until the third food shows among the served foods.
			for (int frame = 0; frame < 450 && Player.Find("ServeFoods/" + Food(22)) == null; frame++) Player.Step();
			Assert.Equal("food22_icon_cut_fire", Game.Find<Image>("ServeFoods/" + Food(22)).sprite.name);

			Game.WaitFor(SceneStatus.ID.Topping, 15);
			Assert.Equal(new[] { FoodStatus.State.Cut, FoodStatus.State.Fire, FoodStatus.State.Cut_Fire },
				SelectFoodManager.GetStateList().Select(s => s.state));
			Assert.Equal(new[] { FoodStatus.ID.Tomato, FoodStatus.ID.Sausage, FoodStatus.ID.Fish },
				SelectFoodManager.GetStateList().Select(s => s.id));
		}

		[Fact]
		public void AloneItTakesFourFoodsAtMostAndMakeGoesWithTheLast()
		{
			// Starting straight in the cooking scene keeps the order mode Game.Fresh sets, with
			// R001 as the current order.
			Game.Start("cooking");
			Game.Wait(2);
			Assert.Equal(SceneStatus.ID.Cooking, Core.instance.currentScene);
			Assert.Equal("R001", OrderManager.currentOrder.id);
			Game.Click("OrderButton");
			Assert.NotNull(Player.Find("OrderPanel"));
			Game.Click("OrderClose");
			Assert.False(MakeShown());

			Game.Click("FoodButtons/" + Food(1));
			// While the first icon is still moving toward the selection it must refuse taps, so
			// Player.Click is called directly and must return false.
			Assert.False(Player.Click("SelectFoods/" + Food(1)), "an icon on its way takes a tap");
			Pick(2, 3, 4, 5);
			// Five foods were tapped but only four are taken: the fifth button stays enabled, no
			// fifth icon appears, and Make slides in with the fourth.
			Assert.Equal(4, Game.Find<Transform>("SelectFoods").childCount);
			Assert.True(Game.Find<FoodButton>("FoodButtons/" + Food(5)).Enabled);
			Assert.Null(Player.Find("SelectFoods/" + Food(5)));
			Assert.True(MakeShown());

			// Taking back three of the four leaves Make shown; only taking back the last hides it
			// and brings selectCount back to 0.
			foreach (int food in new[] { 1, 2, 3 }) Game.Click("SelectFoods/" + Food(food));
			Game.Wait(1);
			Assert.True(MakeShown());
			Assert.True(Game.Find<FoodButton>("FoodButtons/" + Food(2)).Enabled);
			Game.Click("SelectFoods/" + Food(4));
			Game.Wait(1);
			Assert.False(MakeShown());
			Assert.Equal(0, SelectFoodManager.selectCount);
		}
	}
}
