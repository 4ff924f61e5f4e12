/*
 * Opens and closes the name-writing dialog by switching its camera on or off, letting its
 * background catch touches, and enabling or disabling its complete and reset buttons together.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Stem {
	public class WriteNameDialog : MonoBehaviour {
		/// <summary>
		/// 有効 / 無効
		/// </summary>
		public bool Enabled {
			// Setting both interactable and raycastTarget makes the buttons stop responding and
			// stop taking touches.
			set {
				completeButton.interactable = value;
				completeButton.GetComponent<Image>().raycastTarget = value;
				resetButton.interactable = value;
				resetButton.GetComponent<Image>().raycastTarget = value;
			}
		}

		[SerializeField]
		private Camera targetCamera;
		[SerializeField]
		private Image bg;
		[SerializeField]
		private Button completeButton;
		[SerializeField]
		private Button resetButton;

		/// <summary>
		/// Destroy時 ( ゲーム終了時 )
		/// </summary>
		void OnDestroy() {
			targetCamera = null;
		}

		/// <summary>
		/// 開く
		/// </summary>
		public void Open() {
			Enabled = true;
			targetCamera.enabled = true;
			bg.raycastTarget = true;
		}

		/// <summary>
		/// 閉じる
		/// </summary>
		public void Close() {
			Enabled = false;
			targetCamera.enabled = false;
			bg.raycastTarget = false;
		}
	}
}
