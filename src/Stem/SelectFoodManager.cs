/*
 * Static store of selected-food slots. Reset creates four empty slots, Set fills one, and the
 * readers return copies or filtered lists. Before the first Reset or Set, and after Dispose, every
 * member except Set and Reset throws.
 */
using System.Collections.Generic;

namespace Stem
{
    public class SelectFoodManager
    {
        static List<SelectFoodState> selectFoodList;

        /// <summary>
        /// Counts empty slots too; selectCount counts only filled ones.
        /// </summary>
        public static int listCount
        {
            get { return selectFoodList.Count; }
        }

        public static int selectCount
        {
            get { return SelectFoodManager.GetStateList().Count; }
        }

        public static void Set(int index, SelectFoodState state)
        {
            // If the list is missing or the index is past the last slot, the list is first
            // replaced with four empty slots, which discards earlier selections.
            if (selectFoodList == null || selectFoodList.Count - 1 < index)
            {
                SelectFoodManager.Reset();
            }

            SelectFoodManager.selectFoodList[index] = state;
        }

        public static List<SelectFoodState> GetList()
        {
            // Shallow copy: callers can reorder it without changing the store, but the state
            // objects themselves are shared.
            return new List<SelectFoodState>(selectFoodList);
        }

        public static List<SelectFoodState> GetStateList()
        {
            List<SelectFoodState> list = new List<SelectFoodState>();
            for (int i = 0; i < selectFoodList.Count; i++)
            {
                if (selectFoodList[i] != null)
                {
                    list.Add(selectFoodList[i]);
                }
            }

            return list;
        }

        public static SelectFoodState GetListAt(int index)
        {
            return selectFoodList[index];
        }

        public static bool GetExist(int index)
        {
            // An index past the end reports false instead of throwing.
            if (selectFoodList.Count - 1 < index)
            {
                return false;
            }

            return selectFoodList[index] != null;
        }

        //state(cut,fire)で判別
        public static List<SelectFoodState> GetStateList(FoodStatus.State state)
        {
            List<SelectFoodState> list = new List<SelectFoodState>();
            for (int i = 0; i < selectFoodList.Count; i++)
            {
                if (selectFoodList[i] != null)
                {
                    FoodStatus.State foodState = selectFoodList[i].state;
                    // Cut_Fire entries match any requested state.
                    if (foodState == state || foodState == FoodStatus.State.Cut_Fire)
                    {
                        list.Add(selectFoodList[i]);
                    }
                }
            }

            return list;
        }

        public static void Reset()
        {
            List<SelectFoodState> list = new List<SelectFoodState>();
            list.Add(null);
            list.Add(null);
            list.Add(null);
            list.Add(null);

            selectFoodList = list;
        }

        public static void Dispose()
        {
            selectFoodList = null;
        }
    }
}
