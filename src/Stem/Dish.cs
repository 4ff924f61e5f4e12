/*
 * Holds a fixed set of container objects for placed foods, plus a handwriting pad for toppings.
 * Init shows as many containers as foods were selected, and SetFood fills only empty ones.
 * SetState, SetNativeSize and ResetFood then act on the children already placed. Subclasses
 * override the callback form of SetFood to animate placement, and the coroutine overload waits on
 * whichever override runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

namespace Stem
{
    public class Dish : MonoBehaviour
    {
        [SerializeField]
        protected List<GameObject> selectedContainer;


        [SerializeField]
        public HandWritingPad pad;

        /// <summary>
        /// Zero-pads single digits: 7 gives "food07" and 12 gives "food12".
        /// </summary>
        protected string ConvertFoodName(int id)
        {
            return (id >= 10) ? "food" + id : "food0" + id;
        }

        void Awake()
        {
        }

        protected virtual void OnDestroy()
        {
            selectedContainer = null;
            pad = null;
        }

        public virtual void Reset()
        {
            ResetFood();
        }

        public virtual void Init()
        {
            var selectInfo = SelectFoodManager.GetList();
            // Walks the whole selection list, so selectedContainer needs at least that many
            // entries; only indices below selectCount stay active.
            for (int i=0; i<selectInfo.Count; i++) {
                selectedContainer[i].SetActive(i < SelectFoodManager.selectCount);
            }
        }

        public IEnumerator SetFood(FoodStatus.State state, FoodObject food)
        {
            // Turns the callback form into something a coroutine can yield on, checking once per
            // frame; if the callback never runs, the coroutine keeps waiting.
            bool isBusy = true;
            SetFood(state, food, () => isBusy = false);
            while (isBusy) { yield return null; }
        }

        public virtual void SetFood(FoodStatus.State state, FoodObject food, Action cbk=null)
        {
            var count = selectedContainer.Count;
            // This base version puts the food into the first empty container, and the callback
            // always runs at once.
            for (int i=0; i<count; i++) {
                var container = selectedContainer[i];
                if (container.transform.childCount <= 0) {
                    var trans = container.transform;
                    food.SetParent(state, trans, Vector3.zero);
                    break;
                }
            }
            if (cbk != null) cbk();
        }

        public void ResetFood()
        {
            var count = selectedContainer.Count;
            // Destroys only the first child of each container; Unity defers Destroy to the end of
            // the frame, so the containers still count as occupied until then.
            for (int i = 0; i < count; i++) {
                var trans = selectedContainer[i].transform;
                if (trans.childCount == 0) continue;
                UnityEngine.GameObject.Destroy(trans.GetChild(0).gameObject);
            }
        }

        public void SetState(List<SelectFoodState> list)
        {
            // list is read by container index and must be at least as long as selectedContainer;
            // every child needs a Food component.
            for (int i = 0; i < selectedContainer.Count; i++) {
                if (selectedContainer[i] == null) continue;
                if (list[i] == null) continue;
                foreach (Transform child in selectedContainer[i].transform)
                {
                    child.GetComponent<Food>().Set(list[i].state);
                }
            }
        }

        public void SetToppingStatus(UnityEngine.Color color, int size) {
            pad.SetPen(color, size);
        }

        public void SetNativeSize() {
            for (int i = 0; i < selectedContainer.Count; i++) {
                foreach (Transform child in selectedContainer[i].transform)
                {
                    child.GetComponent<Image>().SetNativeSize();
                }
            }
        }
    }
}
