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
			Game.Click("Write");
			Assert.False(Player.Click("Write"));
			Game.Wait(0.1f);
			if (draw) Player.Drag(Enumerable.Range(0, 30).Select(i => new Vector2(600 + i * 20, 850)).ToList());
			if (reset) Game.Click("WriteReset");
			Game.Click("WriteComplete");
		}

		[Fact]
		public void ADrawnNameGoesOnTheCardNothingOrAResetLeavesItBlank()
		{
			Game.Start("recipe");
			Game.Wait(1);
			GameObject blank = Player.Find("RecipeNameDefault");
			Write(false);
			Assert.True(blank.activeSelf);
			Write(true, true);
			Assert.True(blank.activeSelf);
			Write(true);
			Assert.False(blank.activeSelf);
			Assert.Contains(Game.Find<PadResult>("RecipeName").MyTex2D.GetPixels32(), p => p.a != 0);
			Assert.False(Player.Click("WriteComplete"));
		}

		[Fact]
		public void CaptureSavesTheScreenAsAPngAndBringsTheDialogBack()
		{
			Game.Start("recipe");
			Game.Wait(1);
			string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures), Application.productName);
			bool existed = Directory.Exists(folder);
			string[] before = existed ? Directory.GetFiles(folder) : new string[0];
			Game.Click("End");
			Game.Click("Capture");
			Assert.Null(Player.Find("EndDialog"));
			Assert.False(Game.Find<Image>("End").enabled || Game.Find<Image>("Order").enabled);
			Player.Step();
			string[] made = existed ? Directory.GetFiles(folder).Except(before).ToArray() : Directory.GetFiles(folder);
			try
			{
				Texture2D png = new Texture2D(2, 2);
				Assert.True(png.LoadImage(File.ReadAllBytes(Assert.Single(made))));
				Assert.Equal((2048, 1536), (png.width, png.height));
			}
			finally
			{
				foreach (string file in made) File.Delete(file);
				if (!existed) Directory.Delete(folder);
			}
			Assert.True(Game.Find<Image>("End").enabled && Game.Find<Image>("Order").enabled);
			Assert.NotNull(Player.Find("EndDialog/Capture"));
			// Its last step shows the folder with the desktop's handler, which this machine lacks.
			Assert.True(Game.Logged("start process '" + folder + "'"));
		}
	}
}
