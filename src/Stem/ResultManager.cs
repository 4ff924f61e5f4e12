/*
 * Scores the player's dish against the current order and stores the outcome. Judge walks the
 * selected foods and the toppings and matches each to one entry of the order. It adds that entry's
 * points for the state or amount used, and flags a miss for any negative entry value.
 * ResultManager holds the last ResultState statically, so the result and recipe stages read it
 * until Dispose clears it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Stem {
	public class JudgeManager {
		/// <summary>
		/// 判定
		/// </summary>
		public static ResultState Judge() {
			RecipeState order = OrderManager.currentOrder;
			List<SelectFoodState> selectList = SelectFoodManager.GetList();
			List<ToppingState> toppingList = ToppingManager.GetList();

			ResultState resultState = new ResultState();
			resultState.result = Result.NoJudge;

			bool isMiss = false;
			bool isMissCut = false;
			bool isMissFire = false;
			foreach (SelectFoodState food in selectList) {
				// 食材が無い場合、飛ばして判定
				if (food == null) {
					continue;
				}
				// Each match removes the entry from the current order's list and breaks out at
				// once, so an entry scores at most one food and judging consumes the order's
				// lists.
				foreach (RecipeFoodState _food in order.foodState) {
					bool isEqual = false;
					// An "F" id matches an exact food id and a "G" id matches a food group, so
					// "F12" compares against food id 12; an id with neither letter never matches.
					if (_food.id.IndexOf("F") >= 0) {
						FoodStatus.ID id = (FoodStatus.ID)int.Parse(_food.id.Replace("F", ""));
						isEqual = (food.id == id);
					} else if (_food.id.IndexOf("G") >= 0) {
						FoodStatus.Group group = (FoodStatus.Group)int.Parse(_food.id.Replace("G", ""));
						isEqual = (food.group == group);
					}
					if (isEqual) {
						// Select points are added for any matched food, but a negative select
						// value counts as a miss only when the food was left in its normal state.
						resultState.selectPoint += _food.select;
						switch (food.state) {
							case FoodStatus.State.Normal: {
								if (_food.select < 0) {
									isMiss = true;
								}
							} break;
							case FoodStatus.State.Cut: {
								if (_food.cut < 0) {
									isMissCut = true;
								}
								resultState.cutPoint += _food.cut;
							} break;
							case FoodStatus.State.Fire: {
								if (_food.fire < 0) {
									isMissFire = true;
								}
								resultState.firePoint += _food.fire;
							} break;
							case FoodStatus.State.Cut_Fire: {
								if (_food.cut < 0) {
									isMissCut = true;
								}
								if (_food.fire < 0) {
									isMissFire = true;
								}
								resultState.cutPoint += _food.cut;
								resultState.firePoint += _food.fire;
							} break;
						}
						order.foodState.Remove(_food);
						break;
					}
				}
			}

			bool isMissTopping = false;
			foreach (ToppingState topping in toppingList) {
				// トッピングを入れていない場合、飛ばして判定
				if (topping == null) {
					continue;
				}
				foreach (RecipeToppingState _topping in order.toppingState) {
					bool isEqual = false;
					if (_topping.id.IndexOf("T") >= 0) {
						// Topping ids in the order are one-based, so "T3" matches topping id 2.
						ToppingStatus.ID id = (ToppingStatus.ID)(int.Parse(_topping.id.Replace("T", "")) - 1);
						isEqual = (topping.id == id);
					}
					if (isEqual) {
						// Proper and Small score the add value and ALot scores the alot value; any
						// other amount scores nothing, though the entry is still removed.
						switch (topping.amount) {
							case ToppingStatus.Amount.Proper:
							case ToppingStatus.Amount.Small: {
								if (_topping.add < 0) {
									isMissTopping = true;
								}
								resultState.toppingPoint += _topping.add;
							} break;
							case ToppingStatus.Amount.ALot: {
								if (_topping.alot < 0) {
									isMissTopping = true;
								}
								resultState.toppingPoint += _topping.alot;
							} break;
						}
						order.toppingState.Remove(_topping);
						break;
					}
				}
			}

			// Any miss makes the result Bad and sets the missed category's points to -1.
			if (isMiss || isMissCut || isMissFire || isMissTopping) {
				resultState.result = Result.Bad;
			}
			if (isMiss) {
				resultState.selectPoint = -1;
			}
			if (isMissCut) {
				resultState.cutPoint = -1;
			}
			if (isMissFire) {
				resultState.firePoint = -1;
			}
			if (isMissTopping) {
				resultState.toppingPoint = -1;
			}

			if (resultState.result != Result.Bad) {
				// Without a miss the total decides: 2 select + 1 cut + 0 fire + 1 topping makes 4,
				// which gives VeryGood against a perfect of 4 and Good against 5.
				if (resultState.GetTotalPoint() == order.perfect) {
					resultState.result = Result.VeryGood;
				} else {
					resultState.result = Result.Good;
				}
			}

			Debug.LogFormat("判定結果 : {0} | ポイント : {1} / {2}", resultState.result.ToString(), resultState.GetTotalPoint(), order.perfect);
			return resultState;
		}
	}

	public class ResultManager {
		/// <summary>
		/// 判定結果
		/// </summary>
		public static ResultState resultState {
			get;
			private set;
		}

		/// <summary>
		/// 結果
		/// </summary>
		public static Result result {
			// Reads NoJudge before a result is set or after Dispose.
			get {
				if (resultState != null) {
					return resultState.result;
				}
				return Result.NoJudge;
			}
		}

		/// <summary>
		/// 設定
		/// </summary>
		public static void Set(ResultState state) {
			resultState = state;
		}

		/// <summary>
		/// 破棄
		/// </summary>
		public static void Dispose() {
			resultState = null;
		}
	}
}
