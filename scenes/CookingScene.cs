using System.Collections.Generic;
using jp.co.spoke.tbt.anime;
using jp.co.spoke.tbt.button.ui;
using UnityEngine;
using UnityEngine.UI;

namespace Stem.Scenes
{
	/// <summary>
	/// "cooking": the kitchen. CookingStage and CookingManager on the canvas; the board (SelectChef,
	/// four holes in rows), the cut and fire chefs (a hat and four switches, one a row), the serve
	/// chef under its parent, each with its food container; the food-button scroll, the top and
	/// order buttons, the make slide and the order dialog.
	/// </summary>
	static class CookingScene
	{
		static readonly float[] rows = { 300, 150, 0, -150 };

		public static void Build()
		{
			GameObject canvas = Kit.Canvas();
			CookingStage stage = canvas.AddComponent<CookingStage>();
			CookingManager cooking = canvas.AddComponent<CookingManager>();
			Kit.Set(stage, "id", SceneStatus.ID.Cooking);
			Kit.Set(stage, "bgm", Kit.Bgm(canvas, "BGM_COOKING"));

			SelectChef select = Chef<SelectChef>("SelectChef", canvas.transform, -700, "SelectFoods");
			List<GameObject> holes = new List<GameObject>();
			for (int i = 0; i < rows.Length; i++) holes.Add(Kit.Ui("Hole" + (i + 1), select.transform, 0, rows[i] - 150, 120, 120));
			Kit.Set(select, "holeList", holes);
			GameObject serve = Kit.Ui("Serve", canvas.transform);
			ServeChef serveChef = Chef<ServeChef>("ServeChef", serve.transform, 750, "ServeFoods");
			AudioSource serveSound = serveChef.gameObject.AddComponent<AudioSource>();
			serveSound.clip = Resources.Load<AudioClip>("SE_SERVE");
			Kit.Set(serveChef, "serveSound", serveSound);
			stage.chefs = new Chefs
			{
				SelectChef = select,
				CutChef = Cook("Cut", canvas.transform, -250),
				FireChef = Cook("Fire", canvas.transform, 250),
				ServeChef = serveChef,
			};
			Kit.Set(cooking, "serveTarget", Kit.Ui("ServeTarget", canvas.transform, 1400, 150).transform);

			GameObject scroll = Kit.Ui("FoodScroll", canvas.transform, 0, -640, 2048, 220);
			GameObject foods = Kit.Ui("FoodButtons", scroll.transform, 0, 0, 2048, 200);
			foods.AddComponent<UIScrollButton>();
			foods.AddComponent<HorizontalLayoutGroup>().spacing = 20;
			Kit.Set(stage, "foodButtons", foods);

			Button top = Kit.Button("TopButton", canvas.transform, stage.OnClickedTop, -900, 660, 160, 160);
			Kit.Move(top.gameObject, 0, 300, true);
			Kit.Set(stage, "topButton", top);
			Button order = Kit.Button("OrderButton", canvas.transform, stage.OnClickedOrder, 880, 660, 200, 160);
			Kit.Move(order.gameObject, 0, 300, true);
			Kit.Set(stage, "orderButton", order);

			GameObject slide = Kit.Ui("MakeSlide", canvas.transform, 600, -400, 520, 160);
			ImageAnime makeBase = Kit.Image("MakeBase", slide.transform, "make_base", 0, 0, 520, 160).gameObject.AddComponent<ImageAnime>();
			makeBase.sprites = Kit.Sprites("make_base1", "make_base2");
			makeBase.loop = true;
			Kit.Set(stage, "makeBase", makeBase);
			Button make = Kit.Button("Make", slide.transform, null, -180, 0, 160, 160);
			make.gameObject.AddComponent<UISlideButton>().maxX = 180;
			Kit.Set(stage, "makeButton", make.GetComponent<UISlideButton>());
			Kit.Move(slide, 0, -600);

			Kit.Set(stage, "orderDialog", Parts.OrderDialog(canvas.transform, stage.OnClickedClose));
		}

		/// <summary>A chef: its picture (ImageAnime), a "hat" whose x the foods are carried to, and its food container.</summary>
		static T Chef<T>(string name, Transform parent, float x, string container) where T : Chef
		{
			Image image = Kit.Image(name, parent, name + "1", x, 150, 300, 640);
			ImageAnime anime = image.gameObject.AddComponent<ImageAnime>();
			anime.sprites = Kit.Sprites(name + "1", name + "2");
			anime.loop = true;
			Kit.Ui("hat", image.transform, 0, 340);
			T chef = image.gameObject.AddComponent<T>();
			Kit.Set(chef, "foodContainer", Kit.Ui(container, image.transform));
			return chef;
		}

		/// <summary>The cut or fire chef with its four switches "Cut1"…: a Toggle with its image and a mark child.</summary>
		static CookChef Cook(string kind, Transform parent, float x)
		{
			CookChef chef = Chef<CookChef>(kind + "Chef", parent, x, kind + "Foods");
			List<Toggle> toggles = new List<Toggle>();
			for (int i = 0; i < rows.Length; i++)
			{
				Image image = Kit.Image(kind + (i + 1), chef.transform, kind.ToLower() + "_switch", 170, rows[i] - 150, 90, 90);
				Kit.Image("Mark", image.transform, kind.ToLower() + "_mark", 0, 0, 60, 60);
				toggles.Add(image.gameObject.AddComponent<Toggle>());
				image.gameObject.AddComponent<CookToggle>();
			}
			Kit.Set(chef, "toggles", toggles);
			return chef;
		}
	}
}
