/*
 * Title stage with three buttons that lead to free cooking, the order game or the support screen.
 * Each route first turns input off, then plays a sound and changes stage only in that sound's
 * callback, so taps during the sound do nothing. Input stays off from Awake until InitStage.
 * DebugSave also blocks input while it rewrites saved progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using jp.co.spoke.tbt;
using jp.co.spoke.tbt.button.ui;
using jp.co.spoke.tbt.sound;
using jp.co.spoke.tbt.utils;
using Record = Stem.record.Record;

namespace Stem
{
    public class TopStage : GameStage
    {
        [SerializeField]
        private Button helpButton;

        [SerializeField]
        private Button freeStartButton;

        [SerializeField]
        private Button gamestartButton;


        public override bool Enabled
        {
            // The getter reads only the help button; the setter toggles it and stops the two
            // start-button images from receiving raycasts.
            get { return helpButton.enabled;}
            protected set{
                helpButton.enabled = value;
                freeStartButton.GetComponent<Image>().raycastTarget = value;
                gamestartButton.GetComponent<Image>().raycastTarget = value;
            }
        }

        List<string> debugRecipe = new List<string>() {
            "R001",
            "R005",
            "R009",
            "R017",
            "R013",
            "R021",
            "R025",
            "R029",
        };

		/// <summary>
		/// Deletes the saved record, saves progress for each given recipe name one frame apart,
		/// then waits half a second before turning input back on.
		/// </summary>
		IEnumerator DebugSave(string[] args)
		{
			Enabled = false;
			Record.Delete();
			foreach (string recipeName in args)
			{
				ProgressManager.SaveProgress(recipeName);
				yield return new WaitForEndOfFrame ();
			}
			yield return new WaitForSeconds (0.5f);
			Enabled = true;
		}

        protected override void Awake()
        {
            // Set before base.Awake so the buttons do not respond until InitStage.
            Enabled = false;
            base.Awake();
        }

        protected override void OnDestroy()
        {
            helpButton = null;
            freeStartButton = null;
            gamestartButton = null;
            debugRecipe = null;
        }

        public override void InitStage()
        {
            base.InitStage();
            Enabled = true;
        }

        public override void TermStage()
        {
            base.TermStage();
        }
        public void OnClickedButton(Button button)
        {
            // Routes by GameObject name; a button with any other name is ignored.
            switch(button.name)
            {
                case "Button@FreeStart":
                    GoToCooking();
                    break;
                case "Button@GameStart":
                    GoToOrder();
                    break;
                case "Button@Support":
                    GotoSupport();
                    break;
            }
        }

        void GoToOrder()
        {
            Enabled = false;
            StopBGM();
            // Play mode is set before the sound so that the next stage can read it; recipe data
            // loads in ChangeStage's callback.
            GameManager.playMode = PlayMode.Order;
            jp.co.spoke.tbt.sound.SoundPlayer.instance.PlaySound("SE_START", ()=>{
                ChangeStage(SceneStatus.ID.Order, ()=>{
                    RecipeData.Load();
                });
            });
        }

        void GoToCooking()
        {
            Enabled = false;
            StopBGM();
            GameManager.playMode = PlayMode.Free;

            jp.co.spoke.tbt.sound.SoundPlayer.instance.PlaySound("SE_START", ()=>{
                ChangeStage(SceneStatus.ID.Cooking, true);
            });
        }

        void GotoSupport()
        {
            Enabled = false;
            // Unlike the other two routes, this one leaves the BGM playing.
            jp.co.spoke.tbt.sound.SoundPlayer.instance.PlaySound("SE_CLICK", ()=>{
                ChangeStage(SceneStatus.ID.Support, true);
            });
        }
    }
}
