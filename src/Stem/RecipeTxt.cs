/*
 * Fills the recipe summary with the chosen foods for each cooking step and the toppings, then
 * marks each step with a judge image. Food rows come from SelectFoodManager filtered by state, and
 * toppings come from ToppingManager. The judge marks compare ResultManager's points with the
 * current order's totals, and they are cleared outside order play mode. Each row's own
 * ImageChanger is set to its item count, and its "judge" child holds the mark.
 */
using jp.co.spoke.tbt;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Stem {
	public class RecipeTxt : MonoBehaviour {
		[SerializeField]
		Transform select;
		[SerializeField]
		Transform cut;
		[SerializeField]
		Transform fire;
		[SerializeField]
		Transform serve;
		[SerializeField]
		Transform topping;

		/// <summary>
		/// Looked up on every access, so these follow whatever "judge" child exists under the row
		/// at the time.
		/// </summary>
		ImageChanger selectImage => select.Find("judge").GetComponent<ImageChanger>();

		ImageChanger cutImage => cut.Find("judge").GetComponent<ImageChanger>();

		ImageChanger fireImage => fire.Find("judge").GetComponent<ImageChanger>();

		ImageChanger serveImage => serve.Find("judge").GetComponent<ImageChanger>();

		ImageChanger toppingImage => topping.Find("judge").GetComponent<ImageChanger>();
		/// <summary>
		/// Destroy時 ( ゲーム終了時 )
		/// </summary>
		private void OnDestroy() {
			select = null;
			cut = null;
			fire = null;
			serve = null;
			topping = null;
		}

		/// <summary>
		/// テキスト更新
		/// </summary>
		public void UpdateTxt() {
			SetFood(select, SelectFoodManager.GetStateList());
			SetFood(cut, SelectFoodManager.GetStateList(FoodStatus.State.Cut));
			SetFood(fire, SelectFoodManager.GetStateList(FoodStatus.State.Fire));
			SetFood(serve, SelectFoodManager.GetStateList());
			SetTopping(ToppingManager.GetList());

			if (GameManager.playMode == PlayMode.Order) {
				SetJudge();
			} else {
				NoResult();
			}
		}

		private void NoResult() {
			selectImage.image = -1;
			cutImage.image = -1;
			fireImage.image = -1;
			serveImage.image = -1;
			toppingImage.image = -1;
		}

		/// <summary>
		/// 食材テキスト設定
		/// </summary>
		private void SetFood(Transform txt, List<SelectFoodState> list) {
			// An empty list sets the row image to 0 and adds no foods.
			if (list.Count == 0) {
				txt.GetComponent<ImageChanger>().image = 0;
				return;
			}

			int count = list.Count;
			txt.GetComponent<ImageChanger>().image = count;

			int max = txt.childCount;
			// Slots are children named "txt0" plus a one-based index. Ids of 0 or less, null
			// entries and slots beyond the list stay empty, so a two-food list with four children
			// fills "txt01" and "txt02" only.
			for (int n = 1; n <= max; n++) {
				int id = -1;
				if (n <= list.Count && list[n - 1] != null) {
					id = (int)list[n - 1].id;
				}
				if (0 < id) {
					// A new food object is loaded for each filled slot on every call.
					Transform food = ResourcesLoader.instance.LoadFood((FoodStatus.ID)id, "recipe").transform;
					food.SetParent(txt.Find("txt0" + n));
					food.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
				}
			}
		}

		/// <summary>
		/// トッピングテキスト設定
		/// </summary>
		private void SetTopping(List<ToppingState> list) {
			if (list.Count == 0) {
				topping.GetComponent<ImageChanger>().image = 0;
				foreach (Transform child in topping) {
					child.GetComponent<Image>().enabled = false;
				}
				return;
			}

			int max = list.Count;
			topping.GetComponent<ImageChanger>().image = max;

			// There are always four slots; unused slots get -1 for both id and amount so they show
			// nothing.
			for (int n = 1; n <= 4; n++) {
				int id = -1;
				int amount = -1;
				if (n <= list.Count) {
					id = (int)list[n - 1].id;
					amount = (int)list[n - 1].amount;
				}

				topping.Find("txt0" + n).GetComponent<ImageChanger>().image = id;
				topping.Find("txt0" + n + "_2").GetComponent<ImageChanger>().image = amount;
			}
		}

		/// <summary>
		/// 判定設定
		/// </summary>
		private void SetJudge() {
			RecipeState order = OrderManager.currentOrder;
			ResultState resultState = ResultManager.resultState;

			// A step is very good when its points equal the order total, and good when its points
			// are above 0 but at most the total.
			bool isVeryGoodSelect = (resultState.selectPoint == order.selectTotal);
			bool isVeryGoodCut = (resultState.cutPoint == order.cutTotal);
			bool isVeryGoodFire = (resultState.firePoint == order.fireTotal);
			bool isVeryGoodTopping = (resultState.toppingPoint == order.toppingTotal);

			bool isGoodSelect = (0 < resultState.selectPoint && resultState.selectPoint <= order.selectTotal);
			bool isGoodCut = (0 < resultState.cutPoint && resultState.cutPoint <= order.cutTotal);
			bool isGoodFire = (0 < resultState.firePoint && resultState.firePoint <= order.fireTotal);
			bool isGoodTopping = (0 < resultState.toppingPoint && resultState.toppingPoint <= order.toppingTotal);

			// Mark 0 needs a positive total met exactly, and 1 means good. -1 hides the mark when
			// the order has no such step and none was scored, and 2 covers the rest, such as a
			// miss of -1 or points over the total. With a total of 3, points of 3 give 0, points
			// of 2 give 1, and -1 gives 2.
			selectImage.image = (isVeryGoodSelect && order.selectTotal > 0) ? 0 : isGoodSelect ? 1 : (order.selectTotal == 0 && resultState.selectPoint == 0) ? -1 : 2;
			cutImage.image = (isVeryGoodCut && order.cutTotal > 0) ? 0 : isGoodCut ? 1 : (order.cutTotal == 0 && resultState.cutPoint == 0) ? -1 : 2;
			fireImage.image = (isVeryGoodFire && order.fireTotal > 0) ? 0 : isGoodFire ? 1 : (order.fireTotal == 0 && resultState.firePoint == 0) ? -1 : 2;
			// Serve combines select, cut and fire without the zero-total exception, so an order
			// with no cut or fire still counts those as very good when both are 0.
			serveImage.image = (isVeryGoodSelect && isVeryGoodCut && isVeryGoodFire) ? 0 : (isGoodSelect || isGoodCut || isGoodFire) ? 1 : 2;
			toppingImage.image = (isVeryGoodTopping && order.toppingTotal > 0) ? 0 : isGoodTopping ? 1 : (order.toppingTotal == 0 && resultState.toppingPoint == 0) ? -1 : 2;

			Debug.LogFormat("選択 : {0}/{1}, 切る : {2}/{3}, 焼く : {4}/{5}, トッピング : {6}/{7}", resultState.selectPoint, order.selectTotal, resultState.cutPoint, order.cutTotal, resultState.firePoint, order.fireTotal, resultState.toppingPoint, order.toppingTotal);
		}
	}
}
