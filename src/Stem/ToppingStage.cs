/*
 * Topping stage: a chef carries the selected foods in, each food drops onto the dish, and then the
 * player draws toppings and completes. InitStage waits SET_DISH_DELAY and then runs SetDish, which
 * prepares and moves the chef, fills the dish through MoveFood, brings the buttons in and starts
 * ToppingManager. Completing in Order mode captures the screen as Core's background before going
 * to the result stage; in Free mode it goes straight to the recipe stage. When this stage is
 * destroyed, a completed dish's GameObject is handed to CompleteDishContainer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Experimental.Rendering;
using jp.co.spoke.tbt;
using jp.co.spoke.tbt.button.ui;

using jp.co.spoke.tbt.sound;

namespace Stem
{
    public class ToppingStage : GameOrderStage
    {
        [SerializeField]
        private Button topButton;

        [SerializeField]
        private Dish dish;

        [SerializeField]
        private GameObject buttons;

        [SerializeField]
        private ServeChef serveChef;

        [SerializeField]
        private GameObject chefBase;

        [SerializeField]
        private GameObject iconBase;

        [SerializeField]
        private Button completeButton;

        public override bool Enabled
        {
            // Only the setter is overridden; besides raycasts it slides the top button in or out,
            // and every child of buttons must carry an Image and a ToppingButton.
            protected set
            {
                topButton.GetComponent<Image>().raycastTarget = value;
                if (value) {
                    topButton.GetComponent<MoveItem>().In();
                } else {
                    topButton.GetComponent<MoveItem>().Out();
                }

                foreach (Transform child in buttons.transform) {
                    child.GetComponent<Image>().raycastTarget = value;
                    child.GetComponent<ToppingButton>().enabled = value;
                }

                orderButton.GetComponent<Image>().raycastTarget = value;
                completeButton.GetComponent<Image>().raycastTarget = value;
            }
        }

        public Dish GetDish(){
            return dish;
        }

        bool isComplete;

        protected override void Awake()
        {
            Enabled = false;
            // Without Core the stage was opened directly, so debug order and food choices are
            // filled in first.
            if (Core.instance == null) {
                Stem.debug.DebugSetting.SetOrder();
                Stem.debug.DebugSetting.SetSelectFood();
            }
            base.Awake();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            try { iTween.Stop(); } catch { }

            // This runs before dish is cleared below, and passes the dish object on so that it can
            // outlast this stage.
            if (isComplete==true && CompleteDishContainer.instance!=null) {
                CompleteDishContainer.instance.Set(dish.gameObject);
            }

            topButton = null;
            dish = null;
            buttons = null;
            serveChef = null;
            chefBase = null;
            iconBase = null;
            completeButton = null;
        }

        public override void InitStage()
        {
            Enabled = false;
            dish.Init();

            Delay(()=>{
                coroutine = StartCoroutine(SetDish());
            }, ToppingStageStatus.SET_DISH_DELAY);
        }

        public override void TermStage()
        {
            base.TermStage();
            try { iTween.Stop(); } catch { }
        }


        IEnumerator SetDish()
        {
            // Without a chef, the stage never turns input on or starts topping.
            if (serveChef == null) yield break;

            InitChef();
            SetIcon();
            yield return InChef();
            yield return MoveFood();
            yield return OutChef();

            PlayBGM();
            InButtons();
            Enabled = true;
			ToppingManager.instance.StartTopping();
        }

        void InButtons()
        {
            foreach (Transform child in buttons.transform) {
                child.GetComponent<MoveItem>().In();
            }
            if (GameManager.playMode == PlayMode.Order) {
                orderButton.GetComponent<MoveItem>().In();
            }
            completeButton.GetComponent<MoveItem>().In();
        }

        void InitChef()
        {
            serveChef.transform.position = chefBase.transform.position;
        }

        void SetIcon()
        {
            // The selection index i is kept as the chef slot; an empty selection leaves its slot
            // unused.
            for (int i=0; i<SelectFoodManager.GetList().Count; i++) {
                 var state = SelectFoodManager.GetListAt(i);
                if (state == null) continue;
                var icon = ResourcesLoader.instance.LoadFood<Food>(state.id, "icon");
                icon.Set(state.state);
                serveChef.Set(icon.gameObject, i, false);
                icon.transform.localPosition = state.posi;
            }
        }

        IEnumerator InChef()
        {
            yield return serveChef.StartServe(ToppingStageStatus.CHEF_IN_X);
        }

        IEnumerator OutChef()
        {
            yield return serveChef.Move(chefBase.transform.position.x);
            serveChef.EndServe();
        }

        IEnumerator MoveFood()
        {
            var list = SelectFoodManager.GetStateList();
            var count = 0;
            // Icons leave the chef in order, and the count-th icon is paired with the count-th
            // entry of GetStateList, so both must follow the same order.
            while (serveChef.numChildren > 0) {
                var child = serveChef.GetChildAndRemove(0);
                iTween.MoveTo(child.gameObject, iTween.Hash("y", iconBase.transform.position.y, "time", ToppingStageStatus.SET_FOOD_TIME));
                while (iTween.Count(child.gameObject) > 0) { yield return null; }
                var state = list[count];
                var food = LoadFood(state);
                // Waits for the dish's placement callback, which for HotDog comes at the end of
                // its drop tween.
                yield return dish.SetFood(state.state, food);
                yield return new WaitForEndOfFrame();
                ++count;
            }
            SoundPlayer.instance.PlaySound("SE_FOOD_SET_COMPLETE");
        }

        FoodObject LoadFood(SelectFoodState state)
        {
            var food = ResourcesLoader.instance.LoadFood<FoodObject>(state.id, "food");
            food.id = state.id;
            food.group = state.group;
            return food;
        }

        public void OnClickedComplete()
        {
            // Input goes off at once so that Complete cannot be triggered twice during the click
            // sound; isComplete tells OnDestroy to hand the dish over.
            Enabled = false;
            isComplete = true;

            SoundPlayer.instance.PlaySound("SE_CLICK", ()=>{
                Complete();
            });
        }

        void Complete()
        {
            GetComponent<ToppingManager>().Complete();
            // Play modes other than Order and Free do nothing beyond stopping the pad.
            switch (GameManager.playMode) {
                case PlayMode.Order: StartCoroutine(CompleteRoutine()); break;
                case PlayMode.Free:  ChangeStage(SceneStatus.ID.Recipe, true); break;
            }
        }

        IEnumerator CompleteRoutine()
        {
            foreach (Transform child in buttons.transform) {
                child.GetComponent<MoveItem>().Out();
            }
            orderButton.GetComponent<MoveItem>().Out();
            
            yield return completeButton.GetComponent<MoveItem>().OutRoutine();

            // ReadPixels copies from the rendered frame, so it waits for the end of the frame
            // after the buttons have left; Apply uploads the pixels before the sprite uses them.
            var texture = new Texture2D(Screen.width, Screen.height);
            yield return new WaitForEndOfFrame();
            texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
            texture.Apply();
            var sprite = Sprite.Create(texture, new Rect(0, 0, Screen.width, Screen.height), Vector2.zero);
            Core.instance.backGround.sprite = sprite;

            ChangeStage(SceneStatus.ID.Result);
        }
    }
}
