/*
 * Shared topping definitions: IDs, amount grades with their thresholds and labels, and pen colors.
 */
using UnityEngine;

namespace Stem
{
    public class ToppingStatus
    {
        /// <summary>
        /// None is -1, so real toppings start at 0, which matches the indices ToppingResult casts
        /// from.
        /// </summary>
        public enum ID
        {
            None = -1,
            Ketchup,
            Mustard,
            Mayonnaise,
            Choco,
        }

        public enum Amount
        {
            None = -1,
            Small,
            Proper,
            ALot,
        }


        /// <summary>
        /// Lower bounds of each grade, as used by ToppingManager.Add.
        /// </summary>
        public static readonly int AMOUNT_NONE = 0;
        public static readonly int AMOUNT_SMAL = 1;
        public static readonly int AMOUNT_PROP = 50;
        public static readonly int AMOUNT_ALOT = 120;

        public static readonly string AMOUNT_NONE_STATE = "なし";
        public static readonly string AMOUNT_SMAL_STATE = "少ない";
        public static readonly string AMOUNT_PROP_STATE = "ふつう";
        public static readonly string AMOUNT_ALOT_STATE = "たっぷり";

		public static readonly Color COLOR_KETCHUP = UnityEngine.Color.red;
        public static readonly Color COLOR_MUSTARD = UnityEngine.Color.yellow;
        /// <summary>
        /// Three-argument colors have alpha 1, so no topping color equals Color.clear.
        /// </summary>
        public static readonly Color COLOR_CHOCO = new Color(100f/ 255, 0, 0);
        public static readonly Color COLOR_MAYO = new Color(1f, 1f, 204f/255);
    }
}
