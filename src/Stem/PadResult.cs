/*
 * Displays a texture on a PadCanvas. Set loads it and hides defaultObject; Reset clears the canvas
 * and shows defaultObject again.
 */
using UnityEngine;

namespace Stem{
	public class PadResult : PadCanvas{
		[SerializeField]
		protected Vector2 fitSize = new Vector2(0, 0);

		[SerializeField]
		protected GameObject defaultObject = default;
		public void Set(Texture2D tex){
			SortingOrder = 10;
			LoadTexture(tex);
			
			// The object is scaled uniformly by the smaller of the two ratios. Example: localScale
			// (2, 4) with fitSize (10, 10) gives ratios 5 and 2.5, so the scale becomes (5, 10).
			var scaleX = fitSize.x / transform.localScale.x;
			var scaleY = fitSize.y / transform.localScale.y;
			transform.localScale *= scaleX < scaleY ? scaleX : scaleY;

			if(defaultObject){
				defaultObject.SetActive(false);
			}
		}

		public void Reset(){
			ClearAll();

			if(defaultObject){
				defaultObject.SetActive(true);
			}
		}
	}
}
