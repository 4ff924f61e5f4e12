/*
 * Builds a HandWritingPad by hand: a 200 by 100 collider, a PadCanvas child for ink, and a
 * PadLayers object holding two layer renderers, then initializes it. It writes blank PNGs where
 * the pad reads letter images, loads a two-stroke entry and waits until the second layer has its
 * texture, since loading takes several frames. Then it draws ink, trims it and fades it out. The
 * constructor runs Game.Fresh so the pad starts without state left by other tests.
 */
using System;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Stem.Tests
{
	/// <summary>The pad's letter images, and its ink trimmed and faded out.</summary>
	public class PadTests
	{
		public PadTests() { Game.Fresh(); }

		static GameObject Child(string name, Transform parent, params Type[] types)
		{
			// SetParent with worldPositionStays false keeps the new child's identity local
			// transform under its parent.
			GameObject go = new GameObject(name, types);
			go.transform.SetParent(parent, false);
			return go;
		}

		/// <summary>A letter image of the given size where the pad looks for it.</summary>
		static void Png(string file, int width, int height)
		{
			string path = Path.Combine(Application.streamingAssetsPath, "hwp/Alphabets/Image", file);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			// A new Texture2D encoded to PNG gives an image of exactly that size, which the test
			// later reads back as each layer's scale.
			File.WriteAllBytes(path, new Texture2D(width, height).EncodeToPNG());
		}

		[Fact]
		public void ThePadShowsTintedLetterImagesAndTrimsAndFadesItsInk()
		{
			GameObject go = new GameObject("HandWritingPad");
			go.AddComponent<BoxCollider2D>().size = new Vector2(200, 100);
			PadCanvas ink = Child("tegaki", go.transform, typeof(MeshRenderer), typeof(PadCanvas)).GetComponent<PadCanvas>();
			Transform images = Child("images", go.transform).transform;
			MeshRenderer layer1 = Child("layer1", images, typeof(MeshRenderer)).GetComponent<MeshRenderer>();
			MeshRenderer layer2 = Child("layer2", images, typeof(MeshRenderer)).GetComponent<MeshRenderer>();
			HandWritingPad pad = go.AddComponent<HandWritingPad>();
			// The ink child, the layers and ImagesLayer are all in place before Initialize runs.
			pad.ImagesLayer = images.gameObject.AddComponent<PadLayers>();
			pad.Initialize();

			// A two-stroke "t": an image a stroke, each on its own layer, tinted water blue.
			Png("1t1.png", 3, 5);
			Png("1t2.png", 4, 6);
			OtehonEntry t = new OtehonEntry("t");
			// Two ON-then-OFF pairs make two strokes, so images 1t1 and 1t2 are expected, one on
			// each layer.
			foreach (Point.STATE state in new[] { Point.STATE.ON, Point.STATE.OFF, Point.STATE.ON, Point.STATE.OFF })
				t.AddPoint(new OtehonPoint(0, 0, state, OtehonPoint.CURVE.NONE));
			pad.LoadImages(t);
			// At most 300 frames with a 10 ms sleep each, giving the load real time to finish
			// while the game steps.
			for (int frame = 0; frame < 300 && layer2.material.mainTexture == null; frame++) { Player.Step(); Thread.Sleep(10); }
			// Each layer is scaled to its image's pixel size: 3 by 5 and 4 by 6, depth 1.
			Assert.Equal(new Vector3(3, 5, 1), layer1.transform.localScale);
			Assert.Equal(new Vector3(4, 6, 1), layer2.transform.localScale);
			Assert.Equal("1t2", layer2.material.mainTexture.name);
			Assert.Equal((Color)new Color32(0xCC, 0xE2, 0xFF, 0xFF), layer2.material.GetColor("_Color"));

			// A line over x 50..120 trims to its 71 columns and 3 more either side, at full height.
			ink.DrawLine(50, 40, 120, 60);
			// The trim starts 3 columns before x 50, so trim column = x − 47: column 2 is empty,
			// column 3 is x 50 at y 40, and column 73 is x 120 at y 60.
			Texture2D trim = ink.GetTrimImage();
			Assert.Equal(71 + 6, trim.width);
			Assert.Equal(100, trim.height);
			Assert.Equal(0f, trim.GetPixel(2, 40).a);
			Assert.Equal(1f, trim.GetPixel(3, 40).a);
			Assert.Equal(1f, trim.GetPixel(73, 60).a);

			bool faded = false;
			// Halfway through the 0.5 second fade the ink colour's alpha is below 1; once it ends
			// the callback has run, alpha is back at 1 and GetTrimImage returns null.
			ink.FadeOut(0.5f, () => faded = true);
			Player.Wait(0.25f);
			Material look = ink.GetComponent<MeshRenderer>().material;
			Assert.True(look.GetColor("_Color").a < 1);
			Player.Wait(0.5f);
			Assert.True(faded);
			Assert.Equal(1, look.GetColor("_Color").a);
			Assert.Null(ink.GetTrimImage());
		}
	}
}
