using System;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

namespace Stem {
	/// <summary>
	/// The order table, read from Resources/recipe.json:
	/// "recipes": { "R001": { "food": [[id, select, cut, fire], …], "topping": [[id, add, alot], …] } }.
	/// The table holds only ids and points; the totals and perfect are worked out here.
	/// </summary>
	public class RecipeData {
		const string PATH = "recipe";

		static Dictionary<string, RecipeState> table;

		public static bool isLoaded { get; private set; }

		/// <summary>
		/// 1 gives "R001".
		/// </summary>
		public static string ToID(int number) {
			return "R" + number.ToString("000");
		}

		public static void Load() {
			if (isLoaded) {
				return;
			}

			TextAsset asset = Resources.Load<TextAsset>(PATH);
			if (asset == null) {
				Debug.LogErrorFormat("レシピが見つかりません : {0}", PATH);
				return;
			}

			var root = Json.Deserialize(asset.text) as Dictionary<string, object>;
			var recipes = root["recipes"] as Dictionary<string, object>;
			table = new Dictionary<string, RecipeState>();
			foreach (KeyValuePair<string, object> pair in recipes) {
				table[pair.Key] = Parse(pair.Key, pair.Value as Dictionary<string, object>);
			}
			isLoaded = true;
		}

		/// <summary>
		/// A fresh copy on every call, because the judge removes the entries it matches. Null for
		/// an unknown id.
		/// </summary>
		public static RecipeState GetData(string id) {
			Load();

			RecipeState data;
			if (table == null || !table.TryGetValue(id, out data)) {
				Debug.LogErrorFormat("レシピがありません : {0}", id);
				return null;
			}

			RecipeState copy = new RecipeState();
			copy.id = data.id;
			copy.perfect = data.perfect;
			copy.selectTotal = data.selectTotal;
			copy.cutTotal = data.cutTotal;
			copy.fireTotal = data.fireTotal;
			copy.toppingTotal = data.toppingTotal;
			foreach (RecipeFoodState food in data.foodState) {
				copy.foodState.Add(new RecipeFoodState { id = food.id, select = food.select, cut = food.cut, fire = food.fire });
			}
			foreach (RecipeToppingState topping in data.toppingState) {
				copy.toppingState.Add(new RecipeToppingState { id = topping.id, add = topping.add, alot = topping.alot });
			}
			return copy;
		}

		static RecipeState Parse(string id, Dictionary<string, object> dic) {
			RecipeState state = new RecipeState();
			state.id = id;

			foreach (object entry in (List<object>)dic["food"]) {
				List<object> e = (List<object>)entry;
				RecipeFoodState food = new RecipeFoodState();
				food.id = (string)e[0];
				food.select = Convert.ToInt32(e[1]);
				food.cut = Convert.ToInt32(e[2]);
				food.fire = Convert.ToInt32(e[3]);
				state.foodState.Add(food);

				state.selectTotal += Math.Max(food.select, 0);
				state.cutTotal += Math.Max(food.cut, 0);
				state.fireTotal += Math.Max(food.fire, 0);
			}

			foreach (object entry in (List<object>)dic["topping"]) {
				List<object> e = (List<object>)entry;
				RecipeToppingState topping = new RecipeToppingState();
				topping.id = (string)e[0];
				topping.add = Convert.ToInt32(e[1]);
				topping.alot = Convert.ToInt32(e[2]);
				state.toppingState.Add(topping);

				// Only one amount of a sauce can be drawn, so the better of the two counts.
				state.toppingTotal += Math.Max(Math.Max(topping.add, topping.alot), 0);
			}

			state.perfect = state.selectTotal + state.cutTotal + state.fireTotal + state.toppingTotal;
			return state;
		}
	}
}
