/*
 * Plays the judging scene. InitStage runs the judge, stores the result in ResultManager and starts
 * StartStage. That coroutine slides the character in and plays the bite. It then waits for the
 * judge and result sounds while the pose, result text and stomach image change. Last it reveals
 * the recipe button and enables input, and that button leads to the recipe scene.
 */
using jp.co.spoke.tbt;
using jp.co.spoke.tbt.anime;
using jp.co.spoke.tbt.sound;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Stem {
	public class ResultStage : GameStage {
		/// <summary>
		/// 有効/無効
		/// </summary>
		public override bool Enabled {
			// Besides switching clicks, this slides the top button in or out, so Enabled = false
			// in Awake also moves it out.
			protected set {
				topButton
					.GetComponent<Image>()
					.raycastTarget = value;
				if (value) {
					topButton
						.GetComponent<MoveItem>()
						.In();
				} else {
					topButton
						.GetComponent<MoveItem>()
						.Out();
				}

				recipeButton
					.GetComponent<Image>()
					.raycastTarget = value;
			}
		}

		[SerializeField]
		Button topButton;
		[SerializeField]
		Button recipeButton;
		[SerializeField]
		Transform hotDogContainer;

		[SerializeField]
		ResultChara chara;
		[SerializeField]
		Transform charaBase;

		[SerializeField]
		ResultImage resultTxt;
		[SerializeField]
		GameObject stomach;
		[SerializeField]
		ResultImage stomachImage;

		[SerializeField]
		ImageAnime bite;

		/// <summary>
		/// 初期化前
		/// </summary>
		protected override void Awake() {
			Enabled = false;

			if (Core.instance == null) {
				// デバッグ用
				debug.DebugSetting.SetOrder();
				debug.DebugSetting.SetSelectFood();
			}

			// ホットドックを貼り付ける
			if (CompleteDishContainer.instance != null) {
				CompleteDishContainer.instance.Attach(
					hotDogContainer
				);
			}

			// Stays hidden until PlaySERoutine ends, and StartStage then slides it in.
			recipeButton.gameObject.SetActive(false);
			resultTxt.Remove();
			bite.image = -1;

			base.Awake();
		}

		/// <summary>
		/// Destroy時 ( ゲーム終了時 )
		/// </summary>
		protected override void OnDestroy() {
			base.OnDestroy();

			topButton = null;
			recipeButton = null;
			chara = null;
			charaBase = null;
			resultTxt = null;
			stomachImage = null;
		}

		/// <summary>
		/// ステージ開始
		/// </summary>
		public override void InitStage() {
			// 判定
			ResultManager.Set(JudgeManager.Judge());
			Result result = ResultManager.result;

			// キャラクター
			chara.Init(OrderManager.currentChara);

			// 遷移
			StartCoroutine(StartStage(result));
		}

		/// <summary>
		/// ステージ終了
		/// </summary>
		public override void TermStage() {
			base.TermStage();

			Enabled = false;
		}

		/// <summary>
		/// 遷移
		/// </summary>
		private IEnumerator StartStage(Result result) {
			yield return MoveChara();

			// かむ
			bite.Play();

			// 判定SE
			yield return PlaySERoutine(result);

			recipeButton
				.GetComponent<MoveItem>()
				.In();

			// 操作可能にする
			Enabled = true;
			// BGM再生
			PlayBGM();
			// 背景を非表示にしておく
			Core.instance.backGround
				.sprite = null;
		}

		/// <summary>
		/// キャラクターの移動
		/// </summary>
		private IEnumerator MoveChara() {
			Vector3 anchoredPos = charaBase
				.GetComponent<RectTransform>()
				.anchoredPosition;
			// The base is moved before the tween reads its world position, so the character ends
			// at x 0 for the dinosaur and at -50 for everyone else.
			anchoredPos.x = (OrderManager.currentChara == CharaStatus.ID.Dinosaur) ? 0 : -50;
			charaBase
				.GetComponent<RectTransform>()
				.anchoredPosition = anchoredPos;

			iTween.MoveTo(
				chara.gameObject,
				iTween.Hash(
					"x", charaBase.position.x,
					"time", 1f
				)
			);

			// Polls each frame until no iTween is left on the character, so the bite starts only
			// after the move ends.
			while (iTween.Count(chara.gameObject) > 0) {
				yield return null;
			}
		}

		/// <summary>
		/// 判定SE再生
		/// </summary>
		private IEnumerator PlaySERoutine(Result result) {
			yield return SoundPlayer.instance.PlaySoundRoutine("SE_JUDGE");
			string se = "";
			switch (result) {
				case Result.VeryGood: {
					se = "SE_PERFECT";
					break;
				}
				case Result.Good: {
					se = "SE_GOOD";
					break;
				}
				case Result.Bad: {
					se = "SE_BAD";
					break;
				}
			}

			// The dish is handed back only when the container holds exactly one child.
			if (CompleteDishContainer.instance != null
				&& hotDogContainer.childCount == 1) {
				CompleteDishContainer.instance.Set(
					hotDogContainer.GetChild(0).gameObject
				);
			}

			chara.Set(result);
			resultTxt.Set(result);

			bite.image = -1;

			// おなかをアニメーションさせるよ
			iTween.MoveTo(
				stomach,
				iTween.Hash(
					"y", stomach.transform.parent.Find("base").position.y,
					"time", 0.5f
				)
			);

			stomachImage.Set(result);
			yield return SoundPlayer.instance.PlaySoundRoutine(se);

			recipeButton.gameObject.SetActive(true);
		}

		public void OnClickedRecipe() {
			Enabled = false;
			SoundPlayer.instance.PlaySound(
				"SE_CLICK",
				() => {
					// The scene change waits for the click sound, and the result is saved in the
					// callback given to SetScene.
					Core.instance.SetScene(SceneStatus.ID.Recipe, true,
						() => {
							Log.SaveResult(ResultManager.result);
						}
					);
				}
			);
		}
	}
}
