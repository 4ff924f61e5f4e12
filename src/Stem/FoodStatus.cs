/*
 * Holds the enums for food identity, group and cooking state, plus one timing constant.
 */
using UnityEngine;

namespace Stem {
		public class FoodStatus {
				/// <summary>
				/// Values are fixed and start at 1; FoodButtonsManager sorts by them, so this order
				/// is the order of the buttons.
				/// </summary>
				public enum ID {
						Lettuce = 1,
						Tomato = 2,
						Cucumber = 3,
						Carrot = 4,
						Onion = 5,
						Eggplant = 6,
						Leek = 7,
						Cabbage = 8,
						Mushroom = 9,
						Asparagus = 10,
						BitterGound = 11,
						Paprika = 12,
						Olive = 13,
						Arugula = 14,
						Watercress = 15,
						StemLettuce = 16,
						LotusRoot = 17,
						Sausage = 18,
						Beef = 19,
						Becon = 20,
						Ham = 21,
						Fish = 22,
						Octopas = 23,
						Shrimp = 24,
						Strawberry = 25,
						Banana = 26,
						Avocado = 27,
						Melon = 28,
						Pinapple = 29,
						Orange = 30,
						Kiwi = 31,
						Coriander = 32,
						BluePepper = 33,
						RedPepper = 34,
						MashMaro = 35,
						BoilEgg = 36,
						Cheeze = 37,
						FishPaste = 38,
						Cactus = 39,
						GrassHopper = 40,
						Space = 41,
				}

				/// <summary>
				/// Numbering starts at 1 and follows the order of declaration.
				/// </summary>
				public enum Group {
						/// <summary>野菜</summary>
						Vegetables = 1,
						/// <summary>肉</summary>
						Meat,
						/// <summary>海の幸</summary>
						SeaFood,
						/// <summary>果物</summary>
						Fruit,
						/// <summary>調味料</summary>
						Condiment,
						/// <summary>お菓子</summary>
						Sweets,
						/// <summary>加工食品</summary>
						ProcessedFood,
						/// <summary>ハズレ</summary>
						Other,
				}

				/// <summary>
				/// 食材につくもの
				/// </summary>
				public enum State {
						/// <summary>
						/// Cut_Fire is the combined state Food moves to when a food is both cut and
						/// fired.
						/// </summary>
						Normal = 1,
						Cut,
						Fire,
						Cut_Fire,
				}

				/// <summary>
				/// 食材が皿に移動してくる時間
				/// </summary>
				public const float SELECT_MOVE_TIME = 0.5f;
		}
}
