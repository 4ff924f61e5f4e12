using UnityEngine;

namespace Stem {
	/// <summary>
	/// Keeps the finished dish from the topping scene to the result and recipe scenes. Lives in
	/// the "core" scene, so what it holds survives the unloading of the other scenes; no
	/// serialized fields. A kept dish is hidden until it is attached again.
	/// </summary>
	public class CompleteDishContainer : MonoBehaviour {
		public static CompleteDishContainer instance;

		GameObject dish;

		void Awake() {
			if (instance == null) {
				instance = this;
			}
		}

		void OnDestroy() {
			if (instance == this) {
				instance = null;
			}
			dish = null;
		}

		/// <summary>
		/// Takes the dish under this container and hides it. A different dish kept before is
		/// destroyed.
		/// </summary>
		public void Set(GameObject dish) {
			if (dish == null) {
				return;
			}
			if (this.dish != null && this.dish != dish) {
				Destroy(this.dish);
			}
			this.dish = dish;
			dish.transform.SetParent(transform, true);
			dish.SetActive(false);
		}

		/// <summary>
		/// Shows the kept dish under the parent (the result scene's dish place).
		/// </summary>
		public void Attach(Transform parent) {
			Put(parent);
		}

		/// <summary>
		/// Shows the kept dish on the recipe card, shrunk to fit the parent's size when both have
		/// one.
		/// </summary>
		public void AttachRecipe(Transform parent) {
			if (!Put(parent)) {
				return;
			}

			RectTransform area = parent.GetComponent<RectTransform>();
			RectTransform rect = dish.GetComponent<RectTransform>();
			if (area == null || rect == null || rect.sizeDelta.x <= 0 || rect.sizeDelta.y <= 0) {
				return;
			}
			float scale = Mathf.Min(area.sizeDelta.x / rect.sizeDelta.x, area.sizeDelta.y / rect.sizeDelta.y);
			if (0 < scale && scale < 1) {
				dish.transform.localScale = Vector3.one * scale;
			}
		}

		/// <summary>
		/// 破棄
		/// </summary>
		public void Dispose() {
			if (dish != null) {
				Destroy(dish);
			}
			dish = null;
		}

		/// <summary>
		/// The dish sits at the parent's centre at scale 1 and takes no more drawing.
		/// </summary>
		bool Put(Transform parent) {
			if (dish == null || parent == null) {
				return false;
			}
			dish.transform.SetParent(parent, false);
			dish.transform.localPosition = Vector3.zero;
			dish.transform.localScale = Vector3.one;
			dish.SetActive(true);

			Dish d = dish.GetComponent<Dish>();
			if (d != null && d.pad != null) {
				d.pad.Enabled = false;
			}
			return true;
		}
	}
}
