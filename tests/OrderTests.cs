/*
 * Plays from the title to the order scene and checks which characters' order buttons are open,
 * what the order panel shows, what a made order leaves in OrderManager, and the quit dialog.
 * ToOrder saves the given clears after the fresh start and before the title, so the order scene is
 * built with them. Open keeps the characters whose four level buttons are all interactable and
 * fails on any character that is partly open.
 */
using System;
using System.Linq;
using jp.co.spoke.tbt;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Stem.Tests
{
	/// <summary>Order play: the order menu from the title, and the quit dialog of its top button.</summary>
	public class OrderTests
	{
		static void ToOrder(params string[] cleared)
		{
			Game.Start();
			// Saved after Game.Start has wiped progress, and before the order scene is entered, so
			// its buttons reflect these clears.
			foreach (string id in cleared) ProgressManager.SaveProgress(id);
			Game.Wait(1);
			Game.Click("Skip");
			Game.WaitFor(SceneStatus.ID.Top);
			Game.Click("Button@GameStart");
			Game.WaitFor(SceneStatus.ID.Order);
		}

		/// <summary>The characters whose four order buttons take taps; none is half open.</summary>
		static string[] Open()
		{
			// Enum.GetNames keeps declaration order, so the open characters come back in
			// CharaStatus.ID order.
			return Enum.GetNames(typeof(CharaStatus.ID)).Where(chara =>
			{
				int taking = Enumerable.Range(1, 4).Count(level => Game.Find<Button>("Order@" + chara + level).interactable);
				Assert.True(taking == 0 || taking == 4, chara + " is half open");
				return taking == 4;
			}).ToArray();
		}

		[Fact]
		public void AnOrderPickedAndMadeGoesToCooking()
		{
			ToOrder();
			// With nothing cleared only Boy and Girl are open, and Gramma's first button refuses
			// taps.
			Assert.Equal(new[] { "Boy", "Girl" }, Open());
			Assert.False(Player.Click("Order@Gramma1"));

			Game.Click("Order@Girl2");
			// Girl2's panel has two food rows and no third.
			Assert.NotNull(Player.Find("OrderPanel/Food2"));
			Assert.Null(Player.Find("OrderPanel/Food3"));
			// The row is held before closing so it can still be checked once the panel is gone:
			// closing leaves it inactive.
			UnityEngine.GameObject row = Player.Find("OrderPanel/Food1");
			Game.Click("OrderClose");
			Assert.Null(Player.Find("OrderPanel"));
			Assert.False(row.activeSelf);

			// R004: the number mod 4 is 0, the last level; it forbids its fourth food.
			Game.Click("Order@Boy4");
			Assert.True(Game.Find<Image>("Food4/ng").enabled);
			Assert.False(Game.Find<Image>("Food4/cut").enabled);
			Game.Click("Button@Make");
			Game.WaitFor(SceneStatus.ID.Cooking);

			// Make stores the chosen order, level and character, and logs the recipe id.
			Assert.Equal("R004", OrderManager.currentOrder.id);
			Assert.Equal(Level.Stage4, OrderManager.currentLevel);
			Assert.Equal(CharaStatus.ID.Boy, OrderManager.currentChara);
			Assert.True(Game.Logged("level=recipe score=R004"));
		}

		[Fact]
		public void SavedClearsOpenMoreAndMarkTheirOrders()
		{
			// With R001 and R006 cleared, Gramma and Cat open too; Boy1 shows its ok sprite, and
			// Girl2's state image is index 1 while Girl1's stays 0.
			ToOrder("R001", "R006");
			Assert.Equal(new[] { "Boy", "Girl", "Gramma", "Cat" }, Open());
			Assert.Equal("order_Boy1_ok", Game.Find<Image>("Order@Boy1").sprite.name);
			Assert.Equal(1, Game.Find<ImageChanger>("Order@Girl2/State").image);
			Assert.Equal(0, Game.Find<ImageChanger>("Order@Girl1/State").image);
		}

		[Fact]
		public void TheQuitDialogsNoGivesControlBackAndYesGoesToTheTitle()
		{
			ToOrder();
			Game.Click("Button@Top");
			Assert.NotNull(Player.Find("QuitDialog"));
			// While the dialog is up, the top button takes no tap.
			Assert.False(Player.Click("Button@Top"));

			Game.Click("No");
			// The dialog closes over time, so a second passes before it is checked as gone.
			Game.Wait(1);
			Assert.Null(Player.Find("QuitDialog"));

			Game.Click("Button@Top");
			Game.Click("Yes");
			Game.WaitFor(SceneStatus.ID.Top);
			Assert.Null(Player.Find("QuitDialog"));
		}
	}
}
