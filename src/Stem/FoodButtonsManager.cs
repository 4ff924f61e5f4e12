/*
 * Builds the food ID list for a level, starting from the base list and adding each stage's foods.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Stem {
		public class FoodButtonsManager {

				/// <summary>
				/// Stage4 falls through to Stage3 and Stage2, and each stage adds eight IDs: Stage1
				/// gives 17, Stage2 25, Stage3 33 and Stage4 all 41. A level with no case gets the
				/// base list.
				/// </summary>
				public static List<FoodStatus.ID> GetButtonList(Level level) {
						// first builds a fresh list, so the adds here leave later calls unchanged.
						List<FoodStatus.ID> list = FoodButtonsStatus.first;
						switch (level) {
								case Level.Stage1: break;
								case Level.Stage4:
										//野菜＋２
										list.Add(FoodStatus.ID.Watercress);
										list.Add(FoodStatus.ID.StemLettuce);
										//肉
										list.Add(FoodStatus.ID.LotusRoot);
										//海の幸
										list.Add(FoodStatus.ID.Shrimp);
										//果物＋２
										list.Add(FoodStatus.ID.Kiwi);
										list.Add(FoodStatus.ID.RedPepper);
										list.Add(FoodStatus.ID.GrassHopper);
										list.Add(FoodStatus.ID.Space);
										goto case Level.Stage3;
								case Level.Stage3:
										//野菜＋２
										list.Add(FoodStatus.ID.Olive);
										list.Add(FoodStatus.ID.Arugula);
										//肉＋１
										list.Add(FoodStatus.ID.Ham);
										//果物＋２
										list.Add(FoodStatus.ID.Pinapple);
										list.Add(FoodStatus.ID.Orange);
										//調味料＋２
										list.Add(FoodStatus.ID.BluePepper);
										list.Add(FoodStatus.ID.FishPaste);
										list.Add(FoodStatus.ID.Cactus);
										goto case Level.Stage2;
								case Level.Stage2:
										//野菜＋２
										list.Add(FoodStatus.ID.BitterGound);
										list.Add(FoodStatus.ID.Paprika);
										//肉＋１
										list.Add(FoodStatus.ID.Becon);
										//海の幸
										list.Add(FoodStatus.ID.Octopas);
										//果物＋２
										list.Add(FoodStatus.ID.Avocado);
										list.Add(FoodStatus.ID.Melon);
										//調味料
										list.Add(FoodStatus.ID.Coriander);
										list.Add(FoodStatus.ID.Cheeze);
										break;
						}
						// Sorts by enum value, so Stage4 yields IDs 1 to 41 in order.
						list.Sort();
						return list;
				}
		}
}
