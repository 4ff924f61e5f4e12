/*
 * A scrollable food button that reports itself through FoodButtonUpEvent when tapped, unless the
 * tap ended a drag of the parent scroller.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using jp.co.spoke.tbt.button.ui;
using jp.co.spoke.tbt.anime;

namespace Stem {
		/// <summary>
		/// 食材ボタンの親
		/// UIScrollChildButtonがついている
		/// </summary>
		public class FoodButton : UIScrollChildButton {
				/// <summary>
				/// プレハブのナンバー
				/// </summary>
				public FoodStatus.ID id;
				/// <summary>
				/// 食材グループ
				/// </summary>
				public FoodStatus.Group group;
				/// <summary>
				/// コールバック
				/// </summary>
				public FoodButtonEventHandler FoodButtonUpEvent;

				/// <summary>
				/// Only changes clicks on an enabled button, so a food already on the board stays
				/// blocked.
				/// </summary>
				public bool RayCast {
						set {
								if (Enabled) {
										image.raycastTarget = value;
								}
						}
				}

				/// <summary>
				/// Read from image alpha: the setter draws a disabled button at half alpha with the
				/// deactive sprite, and an enabled one at full alpha with the off sprite.
				/// </summary>
				public override bool Enabled {
						get {
								return (image.color.a == 1);
						}
						set {
								image.raycastTarget = value;
								if (value && off && image) {
										image.sprite = off;
								} else if (!value && deactive && image) {
										image.sprite = deactive;
								}
								image.color = new Color(1, 1, 1, (value) ? 1 : 0.5f);
						}
				}

				protected override void OnDestroy() {
						base.OnDestroy();
						ButtonUpEvent = null;
				}

				public override void OnPointerClick(PointerEventData eventData) {
						base.OnPointerClick(eventData);
						if (sliderParent.isDrag) {
								return;
						}
						if (FoodButtonUpEvent != null) {
								FoodButtonUpEvent(this);
						}
				}

				public delegate void FoodButtonEventHandler(FoodButton button);
		}
}
