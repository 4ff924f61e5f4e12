using System.Collections.Generic;

namespace Stem {
	/// <summary>
	/// One order (レシピ) as RecipeData hands it out. A negative point forbids that food, step or
	/// sauce, and the judge reads choosing it as a miss.
	/// </summary>
	public class RecipeState {
		/// <summary>R001 to R032</summary>
		public string id;
		/// <summary>
		/// The total a dish must score for VeryGood: selectTotal + cutTotal + fireTotal +
		/// toppingTotal.
		/// </summary>
		public int perfect;
		public List<RecipeFoodState> foodState = new List<RecipeFoodState>();
		public List<RecipeToppingState> toppingState = new List<RecipeToppingState>();
		/// <summary>
		/// The most each step can score: the sum of the step's positive points.
		/// </summary>
		public int selectTotal;
		public int cutTotal;
		public int fireTotal;
		/// <summary>
		/// Per sauce the larger of add and alot, when positive.
		/// </summary>
		public int toppingTotal;
	}

	/// <summary>
	/// A food of the order: "F18" is one food (FoodStatus.ID), "G2" any food of a group
	/// (FoodStatus.Group).
	/// </summary>
	public class RecipeFoodState {
		public string id;
		public int select;
		public int cut;
		public int fire;
	}

	/// <summary>
	/// A sauce of the order: "T1" is Ketchup … "T4" is Choco (ToppingStatus.ID + 1). add counts for
	/// a small or proper amount, alot for a lot.
	/// </summary>
	public class RecipeToppingState {
		public string id;
		public int add;
		public int alot;
	}
}
