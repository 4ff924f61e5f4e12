/*
 * Hot-dog dish that picks front and back bun images to match how many foods were chosen, and
 * animates each food dropping into its slot. SetFood lifts the first empty container and starts
 * SetFoodRoutine, which tweens it back down with sound and animations. The routine runs the
 * callback when the tween ends, and the coroutine form of Dish.SetFood waits on that callback.
 * OnDisable stops the routine and all tweens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using jp.co.spoke.tbt.sound;
using jp.co.spoke.tbt.utils;
using System;

namespace Stem
{
    public class HotDog : Dish
    {
        [SerializeField]
        private jp.co.spoke.tbt.ImageChanger front;

        [SerializeField]
        private jp.co.spoke.tbt.ImageChanger back;


        private float fixY;

        private Coroutine coroutine;

        protected override void OnDestroy()
        {
            base.OnDestroy();
            front = null;
            back = null;
        }

        void OnDisable()
        {
            if(coroutine != null)
            {
                StopCoroutine(coroutine);
            }
            coroutine = null;
            try
            {
                // Stops every running iTween, not only this dish's tweens; any exception it throws
                // is swallowed.
                iTween.Stop();
            }
            catch
            {


            }
        }

        public override void Init()
        {
            base.Init();
            var childCount = 0;
            var select = SelectFoodManager.GetList();
            // Counts the non-null selections; with three chosen, both bun images take index 2.
            // With none, an error is logged and the images stay as they were.
            for (int i=0; i<select.Count; i++) {
                if (select[i] != null) childCount++;
            }
            if (childCount == 0) {
                Debug.LogError("[Error] : 食べ物が選択されていません");
                return;
            }
            
            front.image = childCount - 1;
            back.image = childCount - 1;
        }

        public override void SetFood(FoodStatus.State state, FoodObject food, Action cbk) {
            for (int i = 0; i < selectedContainer.Count; i++) {
                // If food is null or no container is empty, the animation is skipped and the
                // callback runs at once.
                if (selectedContainer[i].transform.childCount <= 0 && food != null) {
                    var trans = selectedContainer[i].transform;
                    food.SetParent(state, trans, Vector3.zero);
                    food.GetComponent<UnityEngine.UI.Image>().SetNativeSize();
                    food.transform.localScale = Vector3.one;

                    var container = selectedContainer[i];
                    // Raises the container DEFAULT_Y units so SetFoodRoutine can animate it back down.
                    container.transform.position = Vector.AddY(container.transform.position, HotDogSetting.DEFAULT_Y);

                    // Only the latest routine is kept for OnDisable to stop.
                    this.coroutine = StartCoroutine(SetFoodRoutine(container, cbk));
                    return;
                }
            }
            if (cbk != null) cbk();
        }
        IEnumerator SetFoodRoutine(GameObject container, Action cbk)
        {
            // Target y undoes the DEFAULT_Y lift and adds fixY.
            iTween.MoveTo(container, iTween.Hash("y", container.transform.position.y - HotDogSetting.DEFAULT_Y + fixY, "time", HotDogSetting.SET_INTERVAL));
            // Sound and animations start a quarter second into the SET_INTERVAL tween; the
            // callback waits until no tween remains on the container.
            yield return new WaitForSeconds(0.25f);

            SoundPlayer.instance.PlaySound("SE_FOOD_SET");
            front.GetComponent<Animation>().Play("Pan");
            back.GetComponent<Animation>().Play("Pan");
            container.GetComponent<Animation>().Play("Food");
            while (iTween.Count(container) > 0) {
                yield return null;
            }
            if (cbk != null) cbk();
        }
    }
}
