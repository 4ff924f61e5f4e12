using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.StandIn;

namespace Stem.Scenes
{
	/// <summary>
	/// The food prefabs that ResourcesLoader loads, "&lt;kind&gt;/food07" for every FoodStatus.ID:
	/// "button" (FoodButton), "icon" (FoodIcon), "food" (FoodObject, in the bun) and "recipe" (an
	/// image for the recipe card and the order). Each Food has its four state sprites.
	/// </summary>
	static class FoodPrefabs
	{
		/// <summary>The group of each food, which an order may ask for ("G2" = any meat).</summary>
		public static FoodStatus.Group GroupOf(FoodStatus.ID id)
		{
			int n = (int)id;
			if (n <= (int)FoodStatus.ID.LotusRoot) return FoodStatus.Group.Vegetables;
			if (n <= (int)FoodStatus.ID.Ham) return FoodStatus.Group.Meat;
			if (n <= (int)FoodStatus.ID.Shrimp) return FoodStatus.Group.SeaFood;
			if (n <= (int)FoodStatus.ID.Kiwi) return FoodStatus.Group.Fruit;
			if (n <= (int)FoodStatus.ID.RedPepper) return FoodStatus.Group.Condiment;
			if (id == FoodStatus.ID.MashMaro) return FoodStatus.Group.Sweets;
			if (n <= (int)FoodStatus.ID.FishPaste) return FoodStatus.Group.ProcessedFood;
			return FoodStatus.Group.Other;
		}

		public static string Name(FoodStatus.ID id)
		{
			int n = (int)id;
			return n >= 10 ? "food" + n : "food0" + n;
		}

		public static void Register()
		{
			foreach (FoodStatus.ID id in System.Enum.GetValues<FoodStatus.ID>())
			{
				FoodStatus.ID food = id;
				string name = Name(food);
				Player.RegisterPrefab("button/" + name, () => Button(food, name));
				Player.RegisterPrefab("icon/" + name, () => Icon(name));
				Player.RegisterPrefab("food/" + name, () => States<FoodObject>(name, "food", 160).gameObject);
				Player.RegisterPrefab("recipe/" + name, () => Kit.Image(name, null, name + "_recipe", 0, 0, 80, 80).gameObject);
			}
		}

		static GameObject Button(FoodStatus.ID id, string name)
		{
			Image image = Kit.Image(name, null, name + "_button", 0, 0, 160, 160);
			FoodButton button = image.gameObject.AddComponent<FoodButton>();
			button.id = id;
			button.group = GroupOf(id);
			button.off = image.sprite;
			button.deactive = Kit.Sprite(name + "_button_deactive", 160, 160);
			return image.gameObject;
		}

		/// <summary>An icon takes no taps until CookingStage has it on the board.</summary>
		static GameObject Icon(string name)
		{
			FoodIcon icon = States<FoodIcon>(name, "icon", 120);
			icon.Enabled = false;
			return icon.gameObject;
		}

		static T States<T>(string name, string kind, int size) where T : Food
		{
			Image image = Kit.Image(name, null, null, 0, 0, size, size);
			T food = image.gameObject.AddComponent<T>();
			string prefix = name + "_" + kind + "_";
			Kit.Set(food, "normal", Kit.Sprite(prefix + "normal", size, size));
			Kit.Set(food, "cut", Kit.Sprite(prefix + "cut", size, size));
			Kit.Set(food, "fire", Kit.Sprite(prefix + "fire", size, size));
			Kit.Set(food, "cutFire", Kit.Sprite(prefix + "cut_fire", size, size));
			return food;
		}
	}
}
