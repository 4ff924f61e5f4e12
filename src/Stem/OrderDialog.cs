using System.Collections.Generic;
using UnityEngine;
using jp.co.spoke.tbt;

namespace Stem {
	/// <summary>
	/// Shows what an order asks for: its foods with cut and fry marks, and its sauces.
	/// Scene fields:
	///   panel        GameObject shown by Open and hidden by Close (hidden at start).
	///   foodRows     Transforms, one row per food of the order (up to 5), each with children
	///                "food" (Transform; the food's "recipe" image is put here),
	///                "group" (ImageChanger; FoodStatus.Group - 1 for a group entry),
	///                "cut" and "fire" (ImageChanger; 0 do it, 1 don't),
	///                "ng" (ImageChanger; 0 marks a food the order forbids).
	///   toppingRows  ImageChangers, one per sauce of the order (up to 4), image = ToppingStatus.ID,
	///                each with children "amount" (ImageChanger; 0 some, 1 a lot) and "ng"
	///                (ImageChanger; 0 marks a sauce the order forbids).
	/// An unused row is inactive; -1 hides a mark.
	/// </summary>
	public class OrderDialog : MonoBehaviour {
		[SerializeField]
		GameObject panel;
		[SerializeField]
		List<Transform> foodRows;
		[SerializeField]
		List<ImageChanger> toppingRows;

		void Awake() {
			Close();
		}

		void OnDestroy() {
			panel = null;
			foodRows = null;
			toppingRows = null;
		}

		/// <summary>
		/// 受注内容を設定
		/// </summary>
		public void Set(string id) {
			Clear();

			RecipeState order = RecipeData.GetData(id);
			if (order == null) {
				return;
			}

			for (int n = 0; n < order.foodState.Count && n < foodRows.Count; n++) {
				SetFood(foodRows[n], order.foodState[n]);
			}
			for (int n = 0; n < order.toppingState.Count && n < toppingRows.Count; n++) {
				SetTopping(toppingRows[n], order.toppingState[n]);
			}
		}

		public void Open() {
			panel.SetActive(true);
		}

		public void Close() {
			panel.SetActive(false);
		}

		/// <summary>
		/// Closes and takes away what Set put in.
		/// </summary>
		public void Delete() {
			Close();
			Clear();
		}

		void SetFood(Transform row, RecipeFoodState food) {
			row.gameObject.SetActive(true);

			int number = int.Parse(food.id.Substring(1));
			if (food.id.StartsWith("F")) {
				GameObject image = ResourcesLoader.instance.LoadFood((FoodStatus.ID)number, "recipe");
				if (image != null) {
					image.transform.SetParent(row.Find("food"), false);
					image.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
				}
			} else {
				Mark(row, "group", number - 1);
			}

			// A forbidden food only gets the ng mark; a wanted one gets its steps.
			bool forbidden = food.select < 0;
			Mark(row, "ng", forbidden ? 0 : -1);
			Mark(row, "cut", forbidden ? -1 : StepMark(food.cut));
			Mark(row, "fire", forbidden ? -1 : StepMark(food.fire));
		}

		void SetTopping(ImageChanger row, RecipeToppingState topping) {
			row.gameObject.SetActive(true);
			row.image = int.Parse(topping.id.Substring(1)) - 1;

			bool forbidden = topping.add < 0 && topping.alot < 0;
			Mark(row.transform, "ng", forbidden ? 0 : -1);
			Mark(row.transform, "amount", forbidden ? -1 : (topping.alot > topping.add) ? 1 : 0);
		}

		/// <summary>
		/// 0 when the order wants the step, 1 when it forbids it, -1 when it does not care.
		/// </summary>
		int StepMark(int point) {
			return (point > 0) ? 0 : (point < 0) ? 1 : -1;
		}

		void Mark(Transform row, string name, int image) {
			row.Find(name).GetComponent<ImageChanger>().image = image;
		}

		void Clear() {
			foreach (Transform row in foodRows) {
				Transform food = row.Find("food");
				for (int i = food.childCount - 1; i >= 0; i--) {
					Destroy(food.GetChild(i).gameObject);
				}
				Mark(row, "group", -1);
				Mark(row, "cut", -1);
				Mark(row, "fire", -1);
				Mark(row, "ng", -1);
				row.gameObject.SetActive(false);
			}
			foreach (ImageChanger row in toppingRows) {
				row.image = -1;
				Mark(row.transform, "amount", -1);
				Mark(row.transform, "ng", -1);
				row.gameObject.SetActive(false);
			}
		}
	}
}
