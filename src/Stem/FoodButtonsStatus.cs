/*
 * Supplies the 17 foods that every level starts with.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Stem {
		public class FoodButtonsStatus {
				/// <summary>
				/// Builds a new list on each read, so a caller can add to it without affecting any
				/// other caller.
				/// </summary>
				public static List<FoodStatus.ID> first {
						get {
								List<FoodStatus.ID> list = new List<FoodStatus.ID>();
								//Level 1
								list.Add(FoodStatus.ID.Lettuce);
								list.Add(FoodStatus.ID.Tomato);
								list.Add(FoodStatus.ID.Cucumber);
								list.Add(FoodStatus.ID.Carrot);
								list.Add(FoodStatus.ID.Onion);
								list.Add(FoodStatus.ID.Eggplant);
								list.Add(FoodStatus.ID.Leek);
								list.Add(FoodStatus.ID.Cabbage);
								list.Add(FoodStatus.ID.Mushroom);
								list.Add(FoodStatus.ID.Asparagus);
								list.Add(FoodStatus.ID.Sausage);
								list.Add(FoodStatus.ID.Beef);
								list.Add(FoodStatus.ID.Fish);
								list.Add(FoodStatus.ID.Strawberry);
								list.Add(FoodStatus.ID.Banana);
								list.Add(FoodStatus.ID.MashMaro);
								list.Add(FoodStatus.ID.BoilEgg);
								return list;
						}
				}
		}
}
