/*
 * Builds the topping scene. The canvas carries ToppingStage and ToppingManager, and the stage gets
 * the serving chef with its serve sound, the sauce buttons, the top, order and complete buttons
 * and an order dialog. Each sauce button's ToppingStatus.ID comes from its index in the sauces
 * array. The hot dog is made last, in HotDog, and both the stage and the manager get parts of it:
 * the stage gets the dish, and the manager gets the Draw found inside it.
 */
using System.Collections.Generic;
using jp.co.spoke.tbt;
using UnityEngine;
using UnityEngine.UI;

namespace Stem.Scenes
{
	/// <summary>
	/// "topping": ToppingStage and ToppingManager on the canvas; the hot dog with its buns, four food
	/// containers and the Draw pad, as a root after the canvas, so that ToppingStage.OnDestroy can
	/// hand it to CompleteDishContainer before the unloading reaches it.
	/// </summary>
	static class ToppingScene
	{
		/// <summary>
		/// The order matters: index n is cast to ToppingStatus.ID. For example, "Mustard" at index
		/// 1 becomes (ToppingStatus.ID)1. The names also form the object names and the sprite
		/// names, such as "sauce_Ketchup".
		/// </summary>
		static readonly string[] sauces = { "Ketchup", "Mustard", "Mayonnaise", "Choco" };

		public static void Build()
		{
			Parts.MainCamera();
			GameObject canvas = Kit.Canvas();
			ToppingStage stage = canvas.AddComponent<ToppingStage>();
			ToppingManager manager = canvas.AddComponent<ToppingManager>();
			Kit.Set(stage, "id", SceneStatus.ID.Topping);
			Kit.Set(stage, "bgm", Kit.Bgm(canvas, "BGM_TOPPING"));

			GameObject chefParent = Kit.Ui("ServeChefParent", canvas.transform);
			GameObject chef = Kit.Image("ServeChef", chefParent.transform, "serve_chef", 0, 0, 300, 400).gameObject;
			ServeChef serveChef = chef.AddComponent<ServeChef>();
			Kit.Set(serveChef, "foodContainer", Kit.Ui("Foods", chef.transform, 0, 150));
			AudioSource serveSound = chef.AddComponent<AudioSource>();
			serveSound.clip = Resources.Load<AudioClip>("SE_SERVE");
			Kit.Set(serveChef, "serveSound", serveSound);
			Kit.Set(stage, "serveChef", serveChef);
			Kit.Set(stage, "chefBase", Kit.Ui("ChefBase", canvas.transform, 1300, 350));
			Kit.Set(stage, "iconBase", Kit.Ui("IconBase", canvas.transform, -700, 100));

			GameObject buttons = Kit.Ui("ToppingButtons", canvas.transform, 0, -600, 1200, 200);
			for (int n = 0; n < sauces.Length; n++)
			{
				// x = -450 + n * 300 gives -450, -150, 150 and 450, which are four buttons spaced
				// evenly about the centre of the strip.
				GameObject button = Kit.Image(sauces[n], buttons.transform, "sauce_" + sauces[n], -450 + n * 300, 0, 200, 200).gameObject;
				button.AddComponent<ToppingButton>().type = (ToppingStatus.ID)n;
				Kit.Move(button, 0, -400);
			}
			Kit.Set(stage, "buttons", buttons);
			Image mark = Kit.Image("SelectedMark", canvas.transform, "selected_mark", 0, -600, 220, 220);
			// The mark is drawn over the selected button but takes no pointer events, so it does
			// not block taps.
			mark.raycastTarget = false;
			Kit.Set(manager, "selectedMark", mark.gameObject);
			Kit.Button("Undo", canvas.transform, manager.Undo, 800, -600, 160, 160);

			Button top = Kit.Button("Top", canvas.transform, stage.OnClickedTop, -900, 650, 160, 160);
			top.gameObject.AddComponent<TopButton>();
			Kit.Move(top.gameObject, -400, 0, true);
			Kit.Set(stage, "topButton", top);
			Button order = Kit.Button("Order", canvas.transform, stage.OnClickedOrder, 900, 650, 160, 160);
			Kit.Move(order.gameObject, 400, 0);
			Kit.Set(stage, "orderButton", order);
			Button complete = Kit.Button("Complete", canvas.transform, stage.OnClickedComplete, 850, -300, 300, 150);
			Kit.Move(complete.gameObject, 600, 0);
			Kit.Set(stage, "completeButton", complete);
			Kit.Set(stage, "orderDialog", Parts.OrderDialog(canvas.transform, stage.OnClickedClose));

			HotDog dish = HotDog();
			Kit.Set(stage, "dish", dish);
			// includeInactive is true, so the Draw is found even when its object is inactive.
			Kit.Set(manager, "draw", dish.GetComponentInChildren<Draw>(true));
		}

		/// <summary>The bun (back, foods, front) and the pad the sauces are drawn on.</summary>
		static HotDog HotDog()
		{
			// A null parent makes the hot dog a root object of its own, outside the canvas.
			GameObject root = Kit.Ui("HotDog", null, 0, -150, 1000, 500);
			HotDog dish = root.AddComponent<HotDog>();
			List<Sprite> buns = Kit.Sprites("bun1", "bun2", "bun3", "bun4");
			// The back bun is made before the food containers and the front bun after them. UI
			// children draw in sibling order, so the foods appear between the two halves.
			Kit.Set(dish, "back", Bun("Back", root, buns));
			List<GameObject> containers = new List<GameObject>();
			for (int n = 0; n < 4; n++)
			{
				// x = -300 + n * 200 places the four containers at -300, -100, 100 and 300, each
				// 200 wide, at y 50.
				GameObject container = Kit.Ui("Food" + (n + 1), root.transform, -300 + n * 200, 50, 200, 200);
				Kit.Animation(container, Kit.Clip("Food", 0.5f));
				containers.Add(container);
			}
			Kit.Set(dish, "selectedContainer", containers);
			Kit.Set(dish, "front", Bun("Front", root, buns));
			// The pad is made last, so it sits above both buns in drawing order.
			dish.pad = Parts.Draw(root.transform, 0, 0, 1000, 500).GetComponentInChildren<HandWritingPad>(true);
			return dish;
		}

		static ImageChanger Bun(string name, GameObject dish, List<Sprite> buns)
		{
			Image image = Kit.Image(name, dish.transform, null, 0, 0, 1000, 400);
			// The bun does not take pointer events, so it cannot catch touches meant for what is
			// under it.
			image.raycastTarget = false;
			ImageChanger changer = image.gameObject.AddComponent<ImageChanger>();
			// Each bun gets its own copy of the list, so changes to one changer's list do not
			// reach the other.
			changer.sprites = new List<Sprite>(buns);
			Kit.Animation(image.gameObject, Kit.Clip("Pan", 0.5f));
			return changer;
		}
	}
}
