/*
 * Plays through to the recipe card in free and order mode and checks what the card shows, what
 * saved progress becomes, and the name and capture dialogs. Cook picks the sausage and one more
 * food, fries the sausage, draws 60 points of sauce and reaches the recipe scene, passing the
 * result scene's Recipe button only in order mode. PlayR002 plays Boy's second order with Cook and
 * checks the card's judge marks. Progress is read back from ProgressManager after each play, so
 * later steps in a fact depend on the earlier plays.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Stem.Tests
{
	/// <summary>The recipe card: the name written on it, the screenshot, and the end of a play.</summary>
	public class RecipeTests
	{
		/// <summary>Opens the write dialog, draws a line across the pad when asked, maybe resets, completes.</summary>
		static void Write(bool draw, bool reset = false)
		{
			// Write takes one tap: once its dialog is open, a second tap is refused.
			Game.Click("Write");
			Assert.False(Player.Click("Write"));
			Game.Wait(0.1f);
			// 30 points 20 pixels apart: a 580-pixel horizontal line at y 850.
			if (draw) Player.Drag(Enumerable.Range(0, 30).Select(i => new Vector2(600 + i * 20, 850)).ToList());
			if (reset) Game.Click("WriteReset");
			Game.Click("WriteComplete");
		}

		/// <summary>Runs the game until the object takes a tap, and taps it.</summary>
		static void Tap(string name, float seconds = 30)
		{
			// Fails after seconds × 30 frames, the rate Game.WaitFor counts, printing the screen
			// with Player.Show.
			for (int frame = 0; !Player.Click(name); frame++)
			{
				Assert.True(frame < seconds * 30, name + " never takes a tap\n" + Player.Show());
				Player.Step();
			}
			// One more step lets the game handle the tap before the caller goes on, as Game.Click
			// does.
			Player.Step();
		}

		/// <summary>From the kitchen to the card: the sausage fried and a food as it is, a sauce drawn (Proper).</summary>
		static void Cook(int food, string sauce)
		{
			// Tap rather than Click because the food buttons may not take taps yet when the
			// kitchen opens; food18 goes first, so Fire1 fries it.
			Tap("FoodButtons/food18(Clone)");
			Game.Click("FoodButtons/food" + food.ToString("00") + "(Clone)");
			Game.Wait(1);
			Game.Click("Fire1");
			Game.Click("Make");
			// Up to 60 seconds for the sauce button, then 60 points 8 pixels apart, which the
			// free-play card shows as amount_proper.
			Tap(sauce, 60);
			Player.Drag(Enumerable.Range(0, 60).Select(i => new Vector2(600 + i * 8, 600)).ToList());
			Game.Click("Complete");
			// Only in order mode is the result scene's Recipe button tapped on the way to the
			// card.
			if (GameManager.isOrderMode) Tap("Recipe");
			Game.WaitFor(SceneStatus.ID.Recipe);
			Game.Wait(1);
		}

		/// <summary>
		/// A hidden image reads as "-", so several rows can be compared as one joined string.
		/// </summary>
		static string Shown(string name) { return Game.Find<Image>(name).enabled ? Game.Find<Image>(name).sprite.name : "-"; }

		/// <summary>R002: the sausage fried, the lettuce as it is, ketchup; a VeryGood. Ends the card.</summary>
		static void PlayR002()
		{
			Game.WaitFor(SceneStatus.ID.Order);
			Game.Click("Order@Boy2");
			Game.Click("Button@Make");
			Cook(1, "Ketchup");
			// Order: select, fire, cut, serve and topping judges, then the speech bubble; the cut
			// judge and the bubble are hidden.
			Assert.Equal("judge_verygood judge_verygood - judge_verygood judge_verygood -",
				string.Join(" ", new[] { "select/judge", "fire/judge", "cut/judge", "serve/judge", "topping/judge", "Fukidashi" }.Select(Shown)));
		}

		[Fact]
		public void AFreePlayCardListsTheFoodsAndSaucesWithoutMarksAndEndsOnTheTitle()
		{
			Game.ToTitle();
			Game.Click("Button@FreeStart");
			Cook(2, "Mustard");
			// Free play lists food18 then food02 in the order picked, only food18 under fire, and
			// nothing under cut.
			Assert.NotNull(Player.Find("select/txt01/food18(Clone)"));
			Assert.NotNull(Player.Find("select/txt02/food02(Clone)"));
			Assert.NotNull(Player.Find("fire/txt01/food18(Clone)"));
			Assert.Equal(0, Game.Find<Transform>("cut/txt01").childCount);
			Assert.Equal("Mustard amount_proper -", Shown("topping/txt01") + " " + Shown("topping/txt01_2") + " " + Shown("topping/txt02"));
			// No judge marks and no Order image in free play.
			Assert.All(new[] { "select", "cut", "fire", "serve", "topping" }, row => Assert.Equal("-", Shown(row + "/judge")));
			Assert.Null(Player.Find("Order"));
			Assert.NotNull(Player.Find("RecipeImage/HotDog"));
			Game.Click("End");
			Game.Click("EndGame");
			Game.WaitFor(SceneStatus.ID.Top);
			// Free play saves nothing: progress stays Default.
			Assert.Equal(ProgressStatus.ID.Default, ProgressManager.LoadProgress());
		}

		[Fact]
		public void AFirstVeryGoodClearOpensTheThirdCharacterASecondRaisesNothing()
		{
			Game.ToTitle();
			Game.Click("Button@GameStart");
			PlayR002();
			// A first clear raises progress one step, to Chara3Open; Gramma's button stays closed
			// until the new-character dialog is dismissed by tapping its Black backdrop.
			Assert.Equal("newchara_coming", Shown("NewCharaTxt"));
			Game.Click("End");
			Game.Click("EndGame");
			Game.WaitFor(SceneStatus.ID.Order);
			Assert.Equal(ProgressStatus.ID.Chara3Open, ProgressManager.LoadProgress());
			Assert.Equal("chara_Gramma_close", Game.Find<Image>("NewChara").sprite.name);
			Assert.False(Game.Find<Button>("Order@Gramma1").interactable);
			Tap("NewCharaDialog(Clone)/Black");
			Assert.Null(Player.Find("NewCharaDialog(Clone)"));
			Assert.True(Game.Find<Button>("Order@Gramma1").interactable);

			// Clearing R002 a second time shows no new-character text, leaves progress as it was,
			// and brings no dialog even after three seconds.
			PlayR002();
			Assert.Equal("-", Shown("NewCharaTxt"));
			Game.Click("End");
			Game.Click("EndGame");
			Game.WaitFor(SceneStatus.ID.Order);
			Game.Wait(3);
			Assert.Equal(ProgressStatus.ID.Chara3Open, ProgressManager.LoadProgress());
			Assert.Null(Player.Find("NewCharaDialog(Clone)"));
		}

		[Fact]
		public void TheLastOrderClearedShowsTheCompleteDialogInstead()
		{
			Game.ToTitle();
			// All 32 recipes but R002 are saved, so clearing R002 is the last: progress becomes
			// Complete and the complete dialog shows instead of the new-character one.
			for (int n = 1; n <= 32; n++) if (n != 2) ProgressManager.SaveProgress(RecipeData.ToID(n));
			Game.Click("Button@GameStart");
			PlayR002();
			Game.Click("End");
			Game.Click("EndGame");
			Game.WaitFor(SceneStatus.ID.Order);
			Assert.Equal(ProgressStatus.ID.Complete, ProgressManager.LoadProgress());
			Assert.Null(Player.Find("NewCharaDialog(Clone)"));
			Tap("CompleteDialog(Clone)/Black");
			Assert.Null(Player.Find("CompleteDialog(Clone)"));
		}

		[Fact]
		public void ADrawnNameGoesOnTheCardNothingOrAResetLeavesItBlank()
		{
			Game.Start("recipe");
			Game.Wait(1);
			GameObject blank = Player.Find("RecipeNameDefault");
			Write(false);
			// Completing with nothing drawn, or after a reset, keeps the default name placeholder
			// visible.
			Assert.True(blank.activeSelf);
			Write(true, true);
			Assert.True(blank.activeSelf);
			Write(true);
			Assert.False(blank.activeSelf);
			// The drawn name becomes a texture with at least one pixel whose alpha is not zero,
			// and the dialog has closed, so WriteComplete takes no tap.
			Assert.Contains(Game.Find<PadResult>("RecipeName").MyTex2D.GetPixels32(), p => p.a != 0);
			Assert.False(Player.Click("WriteComplete"));
		}

		[Fact]
		public void CaptureSavesTheScreenAsAPngAndBringsTheDialogBack()
		{
			Game.Start("recipe");
			Game.Wait(1);
			// Files already in the pictures folder are noted, so only the new capture is checked
			// and deleted; the folder itself is deleted only if it did not exist before.
			string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures), Application.productName);
			bool existed = Directory.Exists(folder);
			string[] before = existed ? Directory.GetFiles(folder) : new string[0];
			Game.Click("End");
			Game.Click("Capture");
			// While capturing, the end dialog is gone and the End and Order images are hidden, so
			// they stay out of the picture; the file is there one step later.
			Assert.Null(Player.Find("EndDialog"));
			Assert.False(Game.Find<Image>("End").enabled || Game.Find<Image>("Order").enabled);
			Player.Step();
			string[] made = existed ? Directory.GetFiles(folder).Except(before).ToArray() : Directory.GetFiles(folder);
			try
			{
				Texture2D png = new Texture2D(2, 2);
				Assert.True(png.LoadImage(File.ReadAllBytes(Assert.Single(made))));
				// The PNG has the 2048 by 1536 screen size Game.Start gives the player.
				Assert.Equal((2048, 1536), (png.width, png.height));
			}
			finally
			{
				foreach (string file in made) File.Delete(file);
				if (!existed) Directory.Delete(folder);
			}
			// After the capture the buttons and the end dialog with its Capture button are back.
			Assert.True(Game.Find<Image>("End").enabled && Game.Find<Image>("Order").enabled);
			Assert.NotNull(Player.Find("EndDialog/Capture"));
			// Its last step shows the folder with the desktop's handler, which this machine lacks.
			Assert.True(Game.Logged("start process '" + folder + "'"));
		}
	}
}
