/*
 * Shows a sprite for a judge result at its native size, and hides it again on Remove.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Stem {
	public class ResultImage : MonoBehaviour {
		[SerializeField]
		Sprite perfect;
		[SerializeField]
		Sprite good;
		[SerializeField]
		Sprite bad;

		/// <summary>
		/// 設定
		/// </summary>
		public virtual void Set(Result result) {
			// NoJudge or any other value keeps the current sprite but still enables the image and
			// resizes it.
			switch (result) {
				case Result.VeryGood: {
					GetComponent<Image>().sprite = perfect;
					break;
				}
				case Result.Good: {
					GetComponent<Image>().sprite = good;
					break;
				}
				case Result.Bad: {
					GetComponent<Image>().sprite = bad;
					break;
				}
			}
			GetComponent<Image>().enabled = true;
			GetComponent<Image>().SetNativeSize();
		}

		/// <summary>
		/// 非表示
		/// </summary>
		public void Remove() {
			GetComponent<Image>().enabled = false;
		}
	}
}
