using System.Collections.Generic;
using jp.co.spoke.tbt;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Stem.Scenes
{
	/// <summary>Parts that several scenes hold alike: the order dialog, the drawing pad, the camera.</summary>
	static class Parts
	{
		static readonly string[] groups = System.Enum.GetNames(typeof(FoodStatus.Group));
		static readonly string[] sauces = { "Ketchup", "Mustard", "Mayonnaise", "Choco" };

		/// <summary>
		/// The OrderDialog with its panel, five food rows (food, group, cut, fire, ng) and four sauce
		/// rows (amount, ng), as OrderDialog reads them; its Close button calls close.
		/// </summary>
		public static OrderDialog OrderDialog(Transform parent, UnityAction close)
		{
			GameObject root = Kit.Ui("OrderDialog", parent, 0, 0, 2048, 1536);
			OrderDialog dialog = root.AddComponent<OrderDialog>();
			GameObject panel = Kit.Image("OrderPanel", root.transform, "order_dialog", 0, 0, 1400, 1100).gameObject;
			Kit.Button("OrderClose", panel.transform, close, 600, 450, 120, 120);

			List<Transform> foodRows = new List<Transform>();
			for (int n = 1; n <= 5; n++)
			{
				Transform row = Kit.Ui("Food" + n, panel.transform, -300, 420 - n * 150, 700, 140).transform;
				Kit.Ui("food", row, -250, 0, 120, 120);
				Changer("group", row, -250, groups);
				Changer("cut", row, 0, "cut_do", "cut_dont");
				Changer("fire", row, 150, "fire_do", "fire_dont");
				Changer("ng", row, 300, "ng");
				foodRows.Add(row);
			}
			List<ImageChanger> toppingRows = new List<ImageChanger>();
			for (int n = 1; n <= 4; n++)
			{
				ImageChanger row = Changer("Sauce" + n, panel.transform, 400, 420 - n * 150, sauces);
				Changer("amount", row.transform, 150, "amount_some", "amount_alot");
				Changer("ng", row.transform, 300, "ng");
				toppingRows.Add(row);
			}
			Kit.Set(dialog, "panel", panel);
			Kit.Set(dialog, "foodRows", foodRows);
			Kit.Set(dialog, "toppingRows", toppingRows);
			return dialog;
		}

		/// <summary>An image that shows one of the named sprites (ImageChanger), hidden at first.</summary>
		public static ImageChanger Changer(string name, Transform parent, float x, float y, params string[] sprites)
		{
			Image image = Kit.Image(name, parent, null, x, y, 120, 120);
			image.enabled = false;
			ImageChanger changer = image.gameObject.AddComponent<ImageChanger>();
			changer.sprites = Kit.Sprites(sprites);
			return changer;
		}

		static ImageChanger Changer(string name, Transform parent, float x, params string[] sprites)
		{
			return Changer(name, parent, x, 0, sprites);
		}

		/// <summary>
		/// A Draw scene with its child "HandWritingPad": the BoxCollider2D that takes the pen, and the
		/// "tegaki" PadCanvas on a MeshRenderer, set as its TegakiLayer.
		/// </summary>
		public static Draw Draw(Transform parent, float x, float y, float width, float height)
		{
			GameObject go = Kit.Obj("Draw", parent, x, y);
			Draw draw = go.AddComponent<Draw>();
			GameObject padObject = Kit.Obj("HandWritingPad", go.transform);
			padObject.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
			HandWritingPad pad = padObject.AddComponent<HandWritingPad>();
			GameObject tegaki = Kit.Obj("tegaki", padObject.transform);
			tegaki.AddComponent<MeshRenderer>();
			pad.TegakiLayer = tegaki.AddComponent<PadCanvas>();
			return draw;
		}

		/// <summary>The main camera: one world unit to a screen pixel, the screen's centre at 0,0.</summary>
		public static Camera MainCamera()
		{
			GameObject go = Kit.Obj("Main Camera", null, 0, 0);
			go.transform.position = new Vector3(0, 0, -10);
			go.tag = "MainCamera";
			return go.AddComponent<Camera>();
		}
	}
}
