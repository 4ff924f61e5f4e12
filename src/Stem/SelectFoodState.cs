/*
 * Mutable record of one selected food: its id, group, UI controls, cooking state and position.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Stem
{
    public class SelectFoodState
    {
        public FoodStatus.ID id;
        public FoodStatus.Group group;
        public FoodButton button;
        public FoodIcon icon;
        public Toggle cut;
        public Toggle fire;
        public FoodStatus.State state;
        public Vector3 posi;
    }
}
