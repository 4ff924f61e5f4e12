/*
 * Scrolls a background image left by a fixed amount every frame. Each frame it reapplies offsetMax
 * and resets offsetMin once the rect's width reaches twice imageWidth.
 */
using UnityEngine;

/// <summary>
/// Background を表示する。
/// </summary>
public class CityImage : MonoBehaviour
{
	//	**************************************************
	//	Private Member Variables
	//	**************************************************

	// 画像の横幅
	[SerializeField]
	private float imageWidth = 1024f;
	// スクロール速度
	[SerializeField]
	private float scrollSpeed = 1f;
	// RectTransform
	private RectTransform rectTransform;
	// height
	private float height;

	private void Awake() {
		rectTransform = GetComponent<RectTransform>();
		// The height is captured once here and reapplied as offsetMax.y every frame.
		height = GetComponent<RectTransform>().sizeDelta.y;
	}

	private void Update() {
		this.Scroll();
	}

	/// <summary>
	/// 画像をスクロールする。
	/// </summary>
	private void Scroll() {
		// スクロールさせる
		Vector3 tmp = this.rectTransform.position;
		// The image moves by scrollSpeed units per frame, not scaled by frame time.
		tmp.x -= this.scrollSpeed;
		this.rectTransform.position = tmp;
		// 画面をはみ出た分は縮小
		this.rectTransform.offsetMax = new Vector2(0f, this.height);
		// 画像の横幅が imageWidth * 2 以上のとき、左端あわせに戻す
		if(this.rectTransform.sizeDelta.x >= this.imageWidth * 2) {
			// With imageWidth at 1024, the reset happens once sizeDelta.x reaches 2048.
			this.rectTransform.offsetMin = Vector2.zero;
		}
	}
}
