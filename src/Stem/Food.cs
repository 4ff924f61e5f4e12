/*
 * Base for food images whose sprite follows one of four states: Normal, Cut, Fire and Cut_Fire.
 * Set is the one place that swaps the sprite, sizes the image to it and records currentState; the
 * other methods work out a target state and pass it to Set.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using jp.co.spoke.tbt.button.ui;
using jp.co.spoke.tbt.sound;

namespace Stem {
		/// <summary>
		/// 食材
		/// </summary>
		public abstract class Food : MonoBehaviour {

				/// <summary>
				/// プレハブのナンバー
				/// </summary>
				[HideInInspector]
				public FoodStatus.ID id;
				/// <summary>
				/// 食材グループ
				/// </summary>
				[HideInInspector]
				public FoodStatus.Group group;

				#region スプライト
				[SerializeField]
				private Sprite normal;

				[SerializeField]
				private Sprite cut;

				[SerializeField]
				private Sprite fire;

				[SerializeField]
				private Sprite cutFire;
				#endregion
				/// <summary>
				/// 現在のステート
				/// </summary>
				public FoodStatus.State currentState { get; private set; }
				private Image _image;
				/// <summary>
				/// Falls back to GetComponent whenever the cached field is null.
				/// </summary>
				private Image image {
						get {
								return _image != null ? _image : GetComponent<Image>();
						}
				}

				/// <summary>
				/// Each food starts in Normal with its normal sprite.
				/// </summary>
				protected virtual void Awake() {
						Set(FoodStatus.State.Normal);
				}

				protected virtual void OnDestroy() {
						normal = null;
						cut = null;
						fire = null;
						cutFire = null;
						_image = null;
				}

				/// <summary>
				/// A state outside the four cases keeps the current sprite but is still recorded
				/// and resized.
				/// </summary>
				public void Set(FoodStatus.State state) {
						switch (state) {
								case FoodStatus.State.Normal: image.sprite = normal; break;
								case FoodStatus.State.Cut: image.sprite = cut; break;
								case FoodStatus.State.Fire: image.sprite = fire; break;
								case FoodStatus.State.Cut_Fire: image.sprite = cutFire; break;
						}
						// Resizes to the new sprite's native size, since the state sprites may
						// differ in size.
						image.SetNativeSize();
						currentState = state;
				}

				/// <summary>
				/// ステータスをリセット
				/// </summary>
				public void Reset() {
						Set(FoodStatus.State.Normal);
				}

				/// <summary>
				/// 親をセットして、ステート変更
				/// </summary>
				public void SetParent(FoodStatus.State state, Transform parent, Vector3 posi) {
						// Resets to Normal before applying the given state, then reparents and
						// places the food at posi in the parent's space.
						Reset();
						ChangeStatus(state);
						transform.SetParent(parent);
						transform.localPosition = posi;
				}

				/// <summary>
				/// ステートを状態で追加していく
				/// </summary>
				public FoodStatus.State ChangeStatus(FoodStatus.State state, bool flg) {
						// flg true adds the state and false removes it; the result is read back
						// from currentState.
						if (flg) {
								AddStatus(state);
						} else {
								RemoveStatus(state);
						}
						return currentState;
				}

				private void ChangeStatus(FoodStatus.State state) {
						Set(state);
				}

				/// <summary>
				/// ステートを追加する
				/// </summary>
				private void AddStatus(FoodStatus.State state) {
						// Combines the new state with the current one: adding Cut to a Fire food
						// or Fire to a Cut food gives Cut_Fire, and adding Normal to a Cut or Fire
						// food keeps that state.
						switch (state) {
								case FoodStatus.State.Normal:
										//現在の値
										switch (currentState) {
												case FoodStatus.State.Cut: state = FoodStatus.State.Cut; break;
												case FoodStatus.State.Fire: state = FoodStatus.State.Fire; break;
										}
										break;
								case FoodStatus.State.Cut:
										//現在の値
										switch (currentState) {
												case FoodStatus.State.Fire: state = FoodStatus.State.Cut_Fire; break;
										}
										break;
								case FoodStatus.State.Fire:
										//現在の値
										switch (currentState) {
												case FoodStatus.State.Cut: state = FoodStatus.State.Cut_Fire; break;
										}
										break;
						}
						Set(state);
				}

				private void RemoveStatus(FoodStatus.State state) {
						// Removing Cut from a Cut food, or Fire from a Fire food, returns it to
						// Normal.
						switch (state) {
								case FoodStatus.State.Cut:
										if (currentState == FoodStatus.State.Cut) {
												state = FoodStatus.State.Normal;
										}
										break;
								case FoodStatus.State.Fire:
										if (currentState == FoodStatus.State.Fire) {
												state = FoodStatus.State.Normal;
										}
										break;
								case FoodStatus.State.Cut_Fire:
										//現在の値
										switch (currentState) {
												case FoodStatus.State.Cut: state = FoodStatus.State.Fire; break;
												case FoodStatus.State.Fire: state = FoodStatus.State.Cut; break;
										}
										break;
						}
						Set(state);
				}
		}
}
