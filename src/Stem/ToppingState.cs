/*
 * Serializable record for one topping: its id, pen color, stroke total and graded Amount.
 */
using UnityEngine;

namespace Stem
{
    [System.Serializable]
    public class ToppingState
    {
        public ToppingStatus.ID id;
        public Color color;
        public ToppingStatus.Amount amount;
        public int amountCount;
	}
}
