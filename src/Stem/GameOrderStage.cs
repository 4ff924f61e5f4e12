/*
 * Adds an order dialog to a stage. After the base Awake starts, GameManager.playMode decides the
 * setup: Order mode waits for ResourcesLoader and then fills the dialog with
 * OrderManager.currentOrder, and Free mode hides the order button and closes the dialog. Any other
 * mode leaves both as they are.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using jp.co.spoke.tbt;
using jp.co.spoke.tbt.sound;

namespace Stem
{
    public abstract class GameOrderStage : GameStage
    {
        [SerializeField] protected Button orderButton;
        [SerializeField] protected OrderDialog orderDialog;

        protected override void Awake()
        {
            base.Awake();
            SetFromMode();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            orderButton = null;
            orderDialog = null;
        }

        protected void SetFromMode()
        {
            switch (GameManager.playMode)
            {
                case PlayMode.Order: InitOrderDialog(); break;
                case PlayMode.Free: RemoveOrderDialog(); break;
            }
        }

        protected void InitOrderDialog()
        {
            // The handle goes into the shared coroutine field, so TermStage stops this wait if it
            // is still pending. A later Delay or ChangeStage call overwrites the handle.
            coroutine = StartCoroutine(InitOrderDialogRoutine());
        }

        IEnumerator InitOrderDialogRoutine()
        {
            while (ResourcesLoader.instance == null)
            {
                yield return null;
            }

            orderDialog.Set(OrderManager.currentOrder.id);
        }

        protected void RemoveOrderDialog()
        {
            orderButton.gameObject.SetActive(false);
            orderDialog.Close();
        }

        public virtual void OnClickedOrder()
        {
            SoundPlayer.instance.PlaySound("SE_CLICK");

            orderDialog.Open();
        }

        public void OnClickedClose()
        {
            SoundPlayer.instance.PlaySound("SE_CLICK");

            orderDialog.Close();
        }
    }
}
