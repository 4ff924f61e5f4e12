/*
 * A food placed on the board that grows to 1.1 times its size over 0.15 seconds when the pointer
 * enters or presses it, and shrinks back on exit or click. A click plays a sound and sends the
 * food's ID through ButtonUpEvent, which the cooking stage uses to take the food off the board.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using jp.co.spoke.tbt.sound;

namespace Stem {
		/// <summary>
		/// 食材のプレハブの親
		/// </summary>
		public class FoodIcon : Food, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerClickHandler {
				
				protected bool isDown;
				protected bool isOver;

				protected float scale = 1.1f;
				protected float time = 0.15f;
				public FoodIconButtonHandler ButtonUpEvent;

				/// <summary>
				/// Clicks only register while the image is a raycast target; the cooking stage
				/// turns this on once the icon has been given a slot.
				/// </summary>
				public bool Enabled {
						get { return GetComponent<Image>().raycastTarget; }
						set { GetComponent<Image>().raycastTarget = value; }
				}

				protected override void OnDestroy() {
						base.OnDestroy();
						// Stops this object's tweens when it is destroyed.
						iTween.Stop(transform.gameObject);
						this.ButtonUpEvent = null;
				}

				/// <summary>
				/// ポインターカーソルがボタン上に入ったときの処理
				/// </summary>
				/// <param name="eventData"></param>
				public virtual void OnPointerEnter(PointerEventData eventData) {
						this.isOver = true;
						iTween.ScaleTo(transform.gameObject, iTween.Hash("x", 1f * scale, "y", 1f * scale, "time", this.time));
				}

				/// <summary>
				/// ボタン上でクリック入力が開始されたときに呼ばれる
				/// </summary>
				/// <param name="eventData"></param>
				public virtual void OnPointerDown(PointerEventData eventData) {
						this.isDown = true;
						iTween.ScaleTo(transform.gameObject, iTween.Hash("x", 1f * scale, "y", 1f * scale, "time", this.time));
				}

				/// <summary>
				/// Called by a BaseInputModule when a click has been detected on the GameObject this event handler is attached to.
				/// </summary>
				/// <param name="eventData"></param>
				public virtual void OnPointerClick(PointerEventData eventData) {
						this.isDown = false;
						iTween.ScaleTo(transform.gameObject, iTween.Hash("x", 1f, "y", 1f, "time", this.time));
						SoundPlayer.instance.PlaySound("SE_CLICK");
						if (ButtonUpEvent != null) {
								ButtonUpEvent(this.id);
						}
				}

				/// <summary>
				/// ボタン上でポインターカーソルの画面上の位置がボタン外になったときの処理
				/// </summary>
				/// <param name="eventData"></param>
				public virtual void OnPointerExit(PointerEventData eventData) {
						this.isOver = false;
						iTween.ScaleTo(transform.gameObject, iTween.Hash("x", 1f, "y", 1f, "time", this.time));
				}

				public delegate void FoodIconButtonHandler(FoodStatus.ID id);
		}
}
