/*
 * Calls the game's classes directly, without scenes: OrderManager.SetOrder, SelectFoodManager.Set
 * and a ToppingManager feed JudgeManager.Judge, while ProgressManager, RecipeData, FoodObject and
 * FoodButtonsManager are checked on their own. The constructor runs Game.Fresh, so each fact
 * starts with no saved progress and empty selections and toppings. Select writes one slot;
 * Toppings builds a ToppingManager on an inactive object.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Stem.Tests
{
	/// <summary>The rules the jobs rest on, through the game's own classes.</summary>
	public class RuleTests
	{
		public RuleTests() { Game.Fresh(); }

		static void Select(int slot, FoodStatus.ID id, FoodStatus.Group group, FoodStatus.State state)
		{
			SelectFoodManager.Set(slot, new SelectFoodState { id = id, group = group, state = state });
		}

		/// <summary>A ToppingManager as the topping scene holds it; Add needs nothing else.</summary>
		static ToppingManager Toppings()
		{
			GameObject go = new GameObject("ToppingManager");
			// The object is made inactive before AddComponent, so Unity calls none of the
			// component's Awake or Start; Add is used without them.
			go.SetActive(false);
			return go.AddComponent<ToppingManager>();
		}

		[Fact]
		public void AnOrderFollowedExactlyIsVeryGood()
		{
			OrderManager.SetOrder(Level.Stage2, "R002", CharaStatus.ID.Boy);
			Select(0, FoodStatus.ID.Sausage, FoodStatus.Group.Meat, FoodStatus.State.Fire);
			Select(1, FoodStatus.ID.Lettuce, FoodStatus.Group.Vegetables, FoodStatus.State.Normal);
			Toppings().Add(ToppingStatus.ID.Ketchup, 10);

			ResultState result = JudgeManager.Judge();

			Assert.Equal(Result.VeryGood, result.result);
			// A VeryGood's total equals the order's perfect score.
			Assert.Equal(OrderManager.currentOrder.perfect, result.GetTotalPoint());
		}

		[Fact]
		public void AGroupEntryTakesAnyFoodOfItsGroup()
		{
			// R014 names a group, so a fish and a shrimp both count toward it.
			OrderManager.SetOrder(Level.Stage2, "R014", CharaStatus.ID.Cat);
			Select(0, FoodStatus.ID.Fish, FoodStatus.Group.SeaFood, FoodStatus.State.Fire);
			Select(1, FoodStatus.ID.Shrimp, FoodStatus.Group.SeaFood, FoodStatus.State.Normal);
			Toppings().Add(ToppingStatus.ID.Mayonnaise, 10);

			Assert.Equal(Result.VeryGood, JudgeManager.Judge().result);
		}

		[Fact]
		public void APartMissingIsGood()
		{
			OrderManager.SetOrder(Level.Stage2, "R002", CharaStatus.ID.Boy);
			Select(0, FoodStatus.ID.Sausage, FoodStatus.Group.Meat, FoodStatus.State.Normal);
			Select(1, FoodStatus.ID.Lettuce, FoodStatus.Group.Vegetables, FoodStatus.State.Normal);

			ResultState result = JudgeManager.Judge();

			Assert.Equal(Result.Good, result.result);
			// The unfried sausage scores 0 for fire, not the −1 that a forbidden step scores
			// below.
			Assert.Equal(0, result.firePoint);
		}

		[Fact]
		public void AForbiddenCutOrFoodIsBad()
		{
			// R016 wants the fish fried but not cut.
			OrderManager.SetOrder(Level.Stage4, "R016", CharaStatus.ID.Cat);
			// Cut_Fire includes a cut, so cutPoint is −1 and the whole result Bad.
			Select(0, FoodStatus.ID.Fish, FoodStatus.Group.SeaFood, FoodStatus.State.Cut_Fire);
			ResultState cut = JudgeManager.Judge();
			Assert.Equal(Result.Bad, cut.result);
			Assert.Equal(-1, cut.cutPoint);

			// R004 forbids the blue pepper.
			OrderManager.SetOrder(Level.Stage4, "R004", CharaStatus.ID.Boy);
			Select(0, FoodStatus.ID.BluePepper, FoodStatus.Group.Condiment, FoodStatus.State.Normal);
			ResultState food = JudgeManager.Judge();
			Assert.Equal(Result.Bad, food.result);
			Assert.Equal(-1, food.selectPoint);
		}

		[Fact]
		public void SauceStrokesAreGradedAt1And50And120()
		{
			ToppingManager toppings = Toppings();
			ToppingState ketchup = ToppingResult.toppingList[(int)ToppingStatus.ID.Ketchup];

			// Add accumulates: 0 is None, 0 + 49 = 49 is Small, 49 + 1 = 50 is Proper, 50 + 70 =
			// 120 is ALot; GetList holds only the ketchup.
			toppings.Add(ToppingStatus.ID.Ketchup, 0);
			Assert.Equal(ToppingStatus.Amount.None, ketchup.amount);
			toppings.Add(ToppingStatus.ID.Ketchup, 49);
			Assert.Equal(ToppingStatus.Amount.Small, ketchup.amount);
			toppings.Add(ToppingStatus.ID.Ketchup, 1);
			Assert.Equal(ToppingStatus.Amount.Proper, ketchup.amount);
			toppings.Add(ToppingStatus.ID.Ketchup, 70);
			Assert.Equal(ToppingStatus.Amount.ALot, ketchup.amount);
			Assert.Equal(new[] { ketchup }, ToppingManager.GetList());
		}

		[Fact]
		public void EachFirstClearIsOneStepAndTheLastRecipeCompletes()
		{
			// Saving the same clear twice counts once: one step, to Chara3Open.
			ProgressManager.SaveProgress("R001");
			ProgressManager.SaveProgress("R001");
			Assert.Equal(ProgressStatus.ID.Chara3Open, ProgressManager.LoadProgress());
			Assert.True(ProgressManager.GetIsClear("R001"));
			Assert.False(ProgressManager.GetIsClear("R002"));

			// With R001 to R031 cleared progress is Chara8Open; only R032 brings Complete.
			for (int n = 2; n <= 31; n++) ProgressManager.SaveProgress(RecipeData.ToID(n));
			Assert.Equal(ProgressStatus.ID.Chara8Open, ProgressManager.LoadProgress());
			ProgressManager.SaveProgress("R032");
			Assert.Equal(ProgressStatus.ID.Complete, ProgressManager.LoadProgress());
		}

		[Fact]
		public void EachOrderIsAFreshCopyWithItsTotalsWorkedOut()
		{
			RecipeState first = RecipeData.GetData("R004");
			// Emptying the first copy's food list leaves the second with its four entries, so each
			// GetData call returns its own copy.
			first.foodState.Clear();
			RecipeState second = RecipeData.GetData("R004");

			Assert.Equal(4, second.foodState.Count);
			// The four part totals add up to perfect: 3 + 2 + 2 + 3 = 10.
			Assert.Equal(new[] { 3, 2, 2, 3, 10 }, new[] { second.selectTotal, second.cutTotal, second.fireTotal, second.toppingTotal, second.perfect });
		}

		[Fact]
		public void CutAndFriedIsCutFireAndTakingTheOnlyStepBackIsNormal()
		{
			GameObject go = new GameObject("food", typeof(RectTransform), typeof(Image));
			// Made inactive so the FoodObject's Awake does not run before Set.
			go.SetActive(false);
			FoodObject food = go.AddComponent<FoodObject>();
			food.Set(FoodStatus.State.Normal);

			// Cut on Normal gives Cut and Fire on top of that gives Cut_Fire; from Fire, switching
			// fire off goes back to Normal.
			Assert.Equal(FoodStatus.State.Cut, food.ChangeStatus(FoodStatus.State.Cut, true));
			Assert.Equal(FoodStatus.State.Cut_Fire, food.ChangeStatus(FoodStatus.State.Fire, true));
			food.Set(FoodStatus.State.Fire);
			Assert.Equal(FoodStatus.State.Normal, food.ChangeStatus(FoodStatus.State.Fire, false));
		}

		[Fact]
		public void EachLevelOffersTheFoodsOfTheLevelsBelowInIdOrder()
		{
			// Stage1 to Stage4 offer 17, 25, 33 and 41 foods, eight more a level; Stage4 lists
			// every FoodStatus.ID in enum order, and Stage1 equals FoodButtonsStatus.first.
			int[] counts = Enum.GetValues<Level>().Select(level => FoodButtonsManager.GetButtonList(level).Count).ToArray();
			var all = FoodButtonsManager.GetButtonList(Level.Stage4);

			Assert.Equal(new[] { 17, 25, 33, 41 }, counts);
			Assert.Equal(Enum.GetValues<FoodStatus.ID>(), all);
			Assert.Equal(FoodButtonsStatus.first, FoodButtonsManager.GetButtonList(Level.Stage1));
		}
	}
}
