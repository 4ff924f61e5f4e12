using UnityEngine;
using UnityEngine.EventSystems;

namespace Stem {
	/// <summary>
	/// On a stage's top (back to title) button: tells whether it is held down, so the drawing pad
	/// ignores the touch. No serialized fields.
	/// </summary>
	public class TopButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
		public static TopButton instance;

		public bool isButtonDown { get; private set; }

		void Awake() {
			if (instance == null) {
				instance = this;
			}
		}

		void OnDisable() {
			isButtonDown = false;
		}

		void OnDestroy() {
			if (instance == this) {
				instance = null;
			}
		}

		public void OnPointerDown(PointerEventData eventData) {
			isButtonDown = true;
		}

		public void OnPointerUp(PointerEventData eventData) {
			isButtonDown = false;
		}
	}
}
