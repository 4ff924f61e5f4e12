/*
 * Debug presets that feed fixed data to the managers. They set a Stage1 order with id R001 for
 * CharaStatus.ID.Boy, put Fish, Sausage and Tomato in selection slots 0 to 2 with state Cut_Fire
 * at the origin, and set a new ResultState.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Stem.debug{
	public class DebugSetting{
		public static void SetOrder(){
			OrderManager.SetOrder (Level.Stage1, "R001", CharaStatus.ID.Boy);
		}

		public static void SetSelectFood(){
			List<FoodStatus.ID> foodList = new List<FoodStatus.ID> {FoodStatus.ID.Fish, FoodStatus.ID.Sausage, FoodStatus.ID.Tomato};
			for (int i = 0; i < foodList.Count; i++) {
				var state = new SelectFoodState ();
				state.id = foodList[i];
				state.state = FoodStatus.State.Cut_Fire;
				state.posi = Vector3.zero;
				SelectFoodManager.Set (i, state);
			}
		}

		public static void SetResult(){
			ResultManager.Set (new ResultState());
		}
	}
}
