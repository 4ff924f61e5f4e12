/*
 * Shows a quit dialog with Yes and No buttons through a static instance, where the first one to
 * wake wins. No disables the buttons, plays a click and hides the dialog at once, but isOpen and
 * the OnClose callback wait until the end of the frame. Yes clears OnClose, disables the buttons
 * and plays a click whose callback returns to the title, and the dialog is hidden after that.
 */
using UnityEngine;
using UnityEngine.UI;
using jp.co.spoke.tbt.sound;

namespace Stem {
	public class UI : MonoBehaviour {
		//シングルトン--------------------
		public static UI instance;	// シングルトン実体用
		//------------------------------

		//game out
		[SerializeField]
		private GameObject quitDialog = default;
		[SerializeField]
		private Button buttonYes = default;
		[SerializeField]
		private Button buttonNo = default;

		private bool Enabled{
			set {
				// Turning off raycastTarget stops the button images from receiving clicks; only
				// OpenQuitDialog turns it back on.
				buttonYes.GetComponent<Image>().raycastTarget = value;
				buttonNo.GetComponent<Image>().raycastTarget = value;
			}
		}

		private void Awake(){
			if(instance == null) {
				instance = this;
			}
			quitDialog.SetActive(false);
		}

		private void OnDestroy(){
			if(instance == this) {
				instance = null;
			}
			quitDialog = null;
			buttonYes = null;
			buttonNo = null;
			OnClose = null;
		}

		public bool isOpen{
			private set;
			get;
		} = false;

		public void OpenQuitDialog(){
			isOpen = true;
			quitDialog.SetActive(true);
			Enabled = true;
		}

		public void CloseQuitDialog(){
			quitDialog.SetActive(false);
			StartCoroutine(CloseRoutine());
		}

		private System.Collections.IEnumerator CloseRoutine(){
			yield return new WaitForEndOfFrame();
			if(OnClose != null){
				OnClose();
			}
			isOpen = false;
		}

		public delegate void UIEventHandler();
		public UIEventHandler OnClose = null;

		public void OnClickedYes(){
			Enabled = false;
			OnClose = null;
			SoundPlayer.instance.PlaySound("SE_CLICK", () => { GameManager.ReturnTitle(() => {
					quitDialog.SetActive(false);
					isOpen = false;
				}); 
			});
		}

		public void OnClickedNo(){
			Enabled = false;
			SoundPlayer.instance.PlaySound("SE_CLICK", null);
			CloseQuitDialog();
		}
	}
}
