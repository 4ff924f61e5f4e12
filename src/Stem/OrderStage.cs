/*
 * Runs the order selection screen. InitStage scrolls back toward the last cooked entry and shows a
 * new-character or completion dialog when ClearRecipe flagged one. It then unlocks buttons by
 * progress. A character click fills the order dialog and takes the level from the order code, and
 * Make stores the choice in OrderManager and switches to Cooking.
 */
using UnityEngine;
using UnityEngine.UI;
using jp.co.spoke.tbt;
using jp.co.spoke.tbt.button.ui;
using jp.co.spoke.tbt.sound;

namespace Stem
{
    [System.Serializable]
    public class OrderStageState
    {
        public Level level;
        public GameObject stage;
    }

    public class OrderStage : GameStage
    {
        [SerializeField] OrderDialog orderDialog;
        [SerializeField] Button makeButton;
        [SerializeField] Button topButton;
        [SerializeField] UIScrollSoundButton charaScroll;

        Level selectLevel;
        CharaStatus.ID selectChara;

        /// <summary>
        /// Used if Make is pressed before any character is clicked; selectLevel and selectChara
        /// then keep their default enum values.
        /// </summary>
        string selectOrder = "R001";

        public override bool Enabled
        {
            protected set
            {
                topButton.GetComponent<Image>().raycastTarget = value;
                if (value) topButton.GetComponent<MoveItem>().In();
                else topButton.GetComponent<MoveItem>().Out();

                makeButton.GetComponent<Image>().raycastTarget = value;

                charaScroll.Enabled = value;
            }
        }

        protected override void Awake()
        {
            Enabled = false;
            base.Awake();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            orderDialog = null;
            makeButton = null;
            topButton = null;
            charaScroll = null;
        }

        public override void InitStage()
        {
            // When a dialog is about to be shown, the bgm is not started here; it starts from the
            // dialog's Open callback instead.
            if (!GameManager.isOpenChara && !GameManager.isComplete)
            {
                base.InitStage();
            }

            Enabled = true;

            if (Core.instance.prevScene == SceneStatus.ID.Recipe)
            {
                //一つ選んで戻ってきた場合(あの)
                int imageNum = (int)OrderManager.prevChara + (int)OrderManager.prevLevel * CharaStatus.countID;
                // If the entry lies left of x 0 at the current scroll, the scroll resets to its
                // start. Otherwise it jumps to its end and checks again.
                if (charaScroll.transform.GetChild(imageNum).position.x < 0)
                {
                    charaScroll.SetStart();
                }
                else
                {
                    charaScroll.SetEnd();

                    if (charaScroll.transform.GetChild(imageNum).position.x < 0)
                    {
                        Vector3 localPosition = charaScroll.GetComponent<RectTransform>().anchoredPosition;

                        // space is half the canvas width beyond 2048; for example, a 2436-wide
                        // canvas gives (2436 - 2048) / 2 = 194.
                        float space = (charaScroll.GetCanvas().GetComponent<RectTransform>().sizeDelta.x - 2048) / 2;
                        // Shifts left by one entry width plus spacing for each entry past index 2.
                        // With space 0, spacing 0 and imageNum 5, x = -600 - 524 * 3 = -2172.
                        localPosition.x = -600 + space - (OrderStageStatus.CHARA_ORDER_WIDTH + charaScroll.GetComponent<HorizontalLayoutGroup>().spacing) * (imageNum - 2);

                        charaScroll.SetPosition(localPosition, false);
                    }
                }

                if (GameManager.isOpenChara)
                {
                    // Applies the progress one enum step back first, so the newly unlocked
                    // character stays locked until the Open callback. A result below 0 is clamped
                    // to 0.
                    int progress = (int)ProgressManager.LoadProgress() - 1;
                    if (progress < 0) progress = 0;
                    GetComponent<OpenCharaManager>().Set((ProgressStatus.ID)progress);

                    NewCharaDialog charaDialog =
                        ResourcesLoader.instance.LoadObject("newCharaDialog").GetComponent<NewCharaDialog>();

                    // Each stage picks the character that OpenCharaManager's unlock order opens at
                    // that count; for example, Chara3Open is Gramma, the third entry.
                    switch (ProgressManager.LoadProgress())
                    {
                        case ProgressStatus.ID.Chara3Open: charaDialog.Set(CharaStatus.ID.Gramma); break;
                        case ProgressStatus.ID.Chara4Open: charaDialog.Set(CharaStatus.ID.Cat); break;
                        case ProgressStatus.ID.Chara5Open: charaDialog.Set(CharaStatus.ID.Ninja); break;
                        case ProgressStatus.ID.Chara6Open: charaDialog.Set(CharaStatus.ID.Dinosaur); break;
                        case ProgressStatus.ID.Chara7Open: charaDialog.Set(CharaStatus.ID.Monster); break;
                        case ProgressStatus.ID.Chara8Open: charaDialog.Set(CharaStatus.ID.Alien); break;
                    }

                    charaDialog.onClicked = () =>
                    {
                        SoundPlayer.instance.PlaySound("SE_CLICK");

                        charaDialog.Close();
                        Destroy(charaDialog.gameObject);
                        charaDialog = null;
                    };

                    // The callback re-applies the current progress, which unlocks the new
                    // character, and starts the bgm that InitStage skipped.
                    charaDialog.Open(() =>
                    {
                        GetComponent<OpenCharaManager>().Set(ProgressManager.LoadProgress());
                        PlayBGM();
                    });

                    // Cleared so that a later return does not repeat the dialog. The early return
                    // skips the Set at the end of the method, which the Open callback does
                    // instead.
                    GameManager.isOpenChara = false;
                    return;
                }
                else if (GameManager.isComplete)
                {
                    CompleteDialog completeDialog =
                        ResourcesLoader.instance.LoadObject("completeDialog").GetComponent<CompleteDialog>();

                    completeDialog.onClicked = () =>
                    {
                        SoundPlayer.instance.PlaySound("SE_CLICK");

                        completeDialog.Close();
                        Destroy(completeDialog.gameObject);
                        completeDialog = null;
                    };

                    completeDialog.Open(() =>
                    {
                        PlayBGM();
                    });

                    // There is no return here, so the Set at the end still refreshes the buttons.
                    GameManager.isComplete = false;
                }
            }

            GetComponent<OpenCharaManager>().Set(ProgressManager.LoadProgress());
        }

        public void OnClickedChara(CharaStatus.ID chara, string id)
        {
            SoundPlayer.instance.PlaySound("SE_CLICK");

            orderDialog.Set(id);
            orderDialog.Open();

            selectOrder = id;

            // The level comes from the order number modulo 4: R006 gives 6 % 4 = 2, which is
            // Stage2, and R004 gives 0, which is Stage4. The id must be R followed by digits, or
            // int.Parse throws.
            int num = int.Parse(id.Replace("R", "")) % 4;

            switch (num)
            {
                case 1: selectLevel = Level.Stage1; break;
                case 2: selectLevel = Level.Stage2; break;
                case 3: selectLevel = Level.Stage3; break;
                case 0: selectLevel = Level.Stage4; break;
            }

            selectChara = chara;
        }

        public void OnClickedOrderClose()
        {
            SoundPlayer.instance.PlaySound("SE_CLICK");
            orderDialog.Delete();
        }

        public void OnClickedMake()
        {
            Enabled = false;

            // The order and the scene change run in the sound's callback. Meanwhile the controls
            // stay disabled, so they take no further clicks.
            SoundPlayer.instance.PlaySound("SE_CLICK", () =>
            {
                OrderManager.SetOrder(selectLevel, selectOrder, selectChara);

                ChangeStage(SceneStatus.ID.Cooking, true, () =>
                {
                    Log.SaveRecipe(OrderManager.currentOrder.id);
                });
            });
        }
    }
}
