/*
 * Runs the recipe screen shown after a dish is judged. InitStage attaches the finished dish image,
 * fills the recipe text, and starts two delayed coroutines that reveal the result bubble and the
 * character text in order mode. Players can hand-write a dish name in the write dialog, where the
 * stroke count in PadStatus decides whether the drawing is kept. They can also open an end dialog
 * offering a screenshot or a return to the order or title scene. The Enabled setter gates input
 * through raycast targets, and each dialog path turns it off and back on.
 */
using jp.co.spoke.tbt;
using jp.co.spoke.tbt.sound;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Stem {
	public class RecipeStage : GameOrderStage {
		/// <summary>
		/// 有効/無効
		/// </summary>
		public override bool Enabled {
			// Only raycastTarget changes, so the buttons stay visible but stop receiving clicks;
			// the write button's child "buttonArea" image is switched along with it.
			protected set {
				writeButton
					.GetComponent<Image>()
					.raycastTarget = value;
				writeButton
					.transform
					.Find("buttonArea")
					.GetComponent<Image>()
					.raycastTarget = value;
				orderButton
					.GetComponent<Image>()
					.raycastTarget = value;
				endButton
					.GetComponent<Image>()
					.raycastTarget = value;
			}
		}
		[SerializeField]
		private Draw draw;

		[SerializeField]
		private PadResult recipeImage;
		[SerializeField]
		private PadResult recipeName;

		[SerializeField]
		private Button writeButton;
		[SerializeField]
		private WriteNameDialog writeDialog;

		[SerializeField]
		private Button endButton;
		[SerializeField]
		private GameObject endDialog;
		[SerializeField]
		private Button captureButton;

		[SerializeField]
		private RecipeTxt recipeTxt;

		[SerializeField]
		private ImageChanger fukidashi;
		[SerializeField]
		private ImageChanger newChara;

		/// <summary>
		/// 初期化前
		/// </summary>
		protected override void Awake() {
			// The end button starts unclickable, and only the Enabled = true at the end of
			// InitStage opens it.
			endButton
				.GetComponent<Image>()
				.raycastTarget = false;
			writeDialog.Close();
			orderDialog.Close();
			endDialog.SetActive(false);

			fukidashi
				.GetComponent<Image>()
				.enabled = false;

			// Without Core the scene was started on its own, so debug settings supply an order,
			// selected foods and a result before the base setup runs.
			if (Core.instance == null) {
				// デバッグ用
				debug.DebugSetting.SetOrder();
				debug.DebugSetting.SetSelectFood();
				debug.DebugSetting.SetResult();
			}

			base.Awake();
		}

		/// <summary>
		/// Destroy時 ( ゲーム終了時 )
		/// </summary>
		protected override void OnDestroy() {
			base.OnDestroy();

			// The string overload only stops coroutines started by name, which is how all three
			// are started in this class.
			StopCoroutine("InFukidashi");
			StopCoroutine("InCharaTxt");
			StopCoroutine("CaptureRoutine");

			draw = null;
			recipeImage = null;
			recipeName = null;
			writeButton = null;
			writeDialog = null;
			endButton = null;
			endDialog = null;
			captureButton = null;
			recipeTxt = null;
			fukidashi = null;
			newChara = null;
		}

		private void OnApplicationPause(bool pauseStatus) {
			if (!pauseStatus) {
				if (endDialog.activeSelf) {
				}
			}
		}

		/// <summary>
		/// ステージ開始
		/// </summary>
		public override void InitStage() {
			base.InitStage();
			// 初期化
			PadStatus.Reset();
			PadStatus.currentColor = Color.black;
			draw.ResetDraw();
			// Each finished stroke raises the PadStatus count that OnClickedCompleteWriteName
			// checks.
			draw.OnStroked = () => {
				PadStatus.Stroke();
			};

			// レシピを貼る
			CompleteDishContainer.instance.AttachRecipe(
				recipeImage.transform
			);

			// 名前を消す
			recipeName.Reset();

			// テキストを更新
			recipeTxt.UpdateTxt();

			// ふきだしを消しておく
			fukidashi.GetComponent<Image>().enabled = false;
			StartCoroutine("InFukidashi");

			// 調理中のキャラを消しておく
			newChara.GetComponent<Image>().enabled = false;
			StartCoroutine("InCharaTxt");

			// 操作可能に変更
			Enabled = true;
		}

		/// <summary>
		/// ステージ終了
		/// </summary>
		public override void TermStage() {
			base.TermStage();
			draw.ResetDraw();
			draw.OnStroked = null;

			// 作ったホットドックを片付ける
			recipeImage.Reset();
			// 名前も片付けておく
			recipeName.Reset();
		}

		/// <summary>
		/// 吹き出し表示
		/// </summary>
		private IEnumerator InFukidashi() {
			// ちょっと待つ
			yield return new WaitForSeconds(0.5f);

			// オーダーモードじゃなかったら何も表示しないよ
			if (!GameManager.isOrderMode) {
				// -1 marks that nothing is shown, and OnEndCapture relies on it to keep the bubble
				// hidden after a capture.
				fukidashi
					.image = -1;
				yield break;
			}

			// 結果を表示する
			Result result = ResultManager.result;
			// Only Good and Bad have a bubble; VeryGood and NoJudge fall to -1, so a perfect
			// result shows no bubble.
			switch (result) {
				case Result.Good: {
					fukidashi.image = 0;
				} break;
				case Result.Bad: {
					fukidashi.image = 1;
				} break;
				default: {
					fukidashi.image = -1;
				} break;
			}

			// 表示されるものが無いなら終わり
			if (fukidashi.image == -1) {
				yield break;
			}
			fukidashi
				.GetComponent<Animation>()
				.Play("fukidashi");
			fukidashi
				.GetComponent<Image>()
				.enabled = true;
		}

		/// <summary>
		/// テキストの表示
		/// </summary>
		private IEnumerator InCharaTxt() {
			// 少し待つ
			yield return new WaitForSeconds(0.5f);

			// オーダーモードではなかったら、表示させない
			if (!GameManager.isOrderMode) {
				newChara.image = -1;
				yield break;
			}

			// おためし調理か、初めて作った場合、表示
			bool flag = GameManager.isOrderMode
					&& !GameManager.isAllOpenChara
					&& !OrderManager.isCurrentOrderCleared;

			// 表示するがどうか
			newChara.image = flag
				? (ResultManager.result == Result.VeryGood)
					? 0
					: 1
				: -1;

			// 何も表示しない
			if (newChara.image == -1) {
				yield break;
			}

			// テキスト表示
			newChara
				.GetComponent<MoveItem>()
				.In();
		}

		public override void OnClickedOrder() {
			fukidashi
				.GetComponent<Image>()
				.enabled = false;
			SoundPlayer.instance.PlaySound("SE_CLICK");
			orderDialog.Open();
		}

		public void OnClickedWriteName() {
			SoundPlayer.instance.PlaySound("SE_CLICK");
			OpenWriteNameDialog();
		}

		public void OnClickedResetWriteName() {
			SoundPlayer.instance.PlaySound("SE_CLICK");

			// リセット & 書けるようにする
			PadStatus.ResetStroke();
			// Clearing both the stroke count and the canvas keeps them in step; drawing is then
			// restarted so the dialog stays usable.
			draw.ResetDraw();
			draw.StartDraw();

			// 名前を消しておく
			recipeName.Reset();
		}

		public void OnClickedCompleteWriteName() {
			SoundPlayer.instance.PlaySound("SE_CLICK");
			CloseWriteNameDialog();

			// 絵が無かった場合、表示しない
			if (0 < PadStatus.stroke) {
				recipeName.Set(draw.hwp.TegakiLayer.MyTex2D);
			}

			Enabled = true;
		}


		public void OnClickedEnd() {
			SoundPlayer.instance.PlaySound("SE_CLICK");
			OpenEndDialog();
		}

		public void OnClickedCloseDialog() {
			SoundPlayer.instance.PlaySound("SE_CLICK");
			CloseEndDialog();
		}

		public void OnClickedCapture() {
			SoundPlayer.instance.PlaySound("SE_CLICK");
			StartCapture();
		}

		private void OpenWriteNameDialog() {
			Enabled = false;
			writeDialog.Open();
			draw.StartDraw();
		}

		private void CloseWriteNameDialog() {
			Enabled = true;
			writeDialog.Close();
			draw.EndDraw();
		}

		public void OpenEndDialog() {
			Enabled = true;
			// The dialog opens only once the status callback returns; a status parsed as 0 or more
			// enables the capture button.
			GetComponent<CaptureScreenshotWindows>()
				.GetStatus(
					(string result) => {
						// 0以上ならキャプチャ可能
						captureButton
							.interactable = int.Parse(result) >= 0;
						endDialog.SetActive(true);
					}
				);
		}

		private void CloseEndDialog() {
			Enabled = true;
			endDialog.SetActive(false);
		}

		private void StartCapture() {
			Enabled = false;
			endDialog.SetActive(false);

			// Buttons and overlays are hidden, not just made unclickable, so they do not appear in
			// the screenshot.
			orderButton
				.GetComponent<Image>()
				.enabled = false;
			endButton
				.GetComponent<Image>()
				.enabled = false;

			fukidashi.GetComponent<Image>().enabled = false;
			newChara.GetComponent<Image>().enabled = false;

			StartCoroutine("CaptureRoutine");
		}

		private IEnumerator CaptureRoutine() {
			// ちょっとまつ
			yield return null;

			// キャプチャ撮影
			GetComponent<CaptureScreenshotWindows>()
				.CaptureScreenShot(
					(string path) => {
						OnEndCapture(path);
					}
				);
		}

		private void OnEndCapture(string path = "") {
			endDialog.SetActive(true);
			endButton
				.GetComponent<Image>()
				.enabled = true;
			
			// The order button comes back only in order mode.
			if (GameManager.isOrderMode) {
				orderButton
					.GetComponent<Image>()
					.enabled = true;
			}
			
			// Overlays return only if their coroutines picked an image, that is, anything but -1.
			if (fukidashi.image >= 0) {
				fukidashi.GetComponent<Image>().enabled = true;
			}
			if (newChara.image >= 0) {
				newChara.GetComponent<Image>().enabled = true;
			}

			Enabled = true;
			// The capture status is asked for again after the capture, and a non-empty path is
			// then passed to Process.Start.
			GetComponent<CaptureScreenshotWindows>()
				.GetStatus(
					(string result) => {
						// 0以上ならキャプチャ可能
						captureButton
							.interactable = int.Parse(result) >= 0;

						// パスが入ってる場合、画像を表示するよ
						if (!string.IsNullOrEmpty(path)) {
							System.Diagnostics.Process.Start(path);
						}
					}
				);
		}

		public void OnClickedEndGame() {
			Enabled = false;
			endDialog.SetActive(false);

			// 作ったホットドックを片付ける
			ClearRecipe();

			// The scene change waits for the click sound to finish; the order screen is the target
			// only from the recipe scene in order play mode, otherwise the title.
			SoundPlayer.instance.PlaySound(
				"SE_CLICK",
				() => {
					if (Core.instance.currentScene == SceneStatus.ID.Recipe && GameManager.playMode == PlayMode.Order) {
						GameManager.ReturnOrder();
					} else {
						GameManager.ReturnTitle();
					}
				}
			);
		}
	}
}
