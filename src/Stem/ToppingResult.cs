/*
 * Static store of topping results shared between stages, with one ToppingState for each real ID.
 */
using System.Collections.Generic;

namespace Stem
{
    public class ToppingResult
    {
        public static List<ToppingState> toppingList = defaultList;
        private static List<ToppingState> defaultList {
            get {
                var tmp = new List<ToppingState>();
                // There are 5 names including None, so i runs from 0 to 3 and yields Ketchup,
                // Mustard, Mayonnaise and Choco, each with a zero count.
                for (int i=0; i<System.Enum.GetNames(typeof(ToppingStatus.ID)).Length-1; i++) {
                    var state = new ToppingState();
                    try {
                        state.id = (ToppingStatus.ID)i;
                        tmp.Add(state);
                    } catch { } 
                }
                return tmp;
            }
        }

        public static void Reset() {
            ToppingResult.toppingList = defaultList;
        }
    }
}
