/*
 * A pad that also shows guide images for one letter on a PadLayers child, tinted with ImageColor.
 * LoadImages builds file names from the letter's case and the stroke count, loading one image into
 * layer 0 or one image per stroke into successive layers. ClearAll also unloads these images.
 */
using UnityEngine;

namespace Stem
{
	public class PadImages : PadEngine
	{
		[SerializeField] Color	ImageColor = new Color32(0xCC,0xE2,0xFF,0xFF);

		[HideInInspector] public PadLayers	ImagesLayer;

		//----------
		protected Color	Color_WaterBlue { get { return ImageColor; } }
		
		//----------
		protected override void PadAwake()
		{
			base.PadAwake();
		}

		//----------
		protected override void SortingLayers()
		{
			TegakiLayer.SortingOrder = SortingOrder + 7;
			// Unlike the base class, this requires ShadowLayer to be set.
			ShadowLayer.SortingOrder = SortingOrder + 6;
		}

		//----------
		public virtual void LoadImages(OtehonEntry entry)
		{
			LoadImages(entry.alpha, entry.kakusu);
		}

		//----------
		protected virtual void LoadImages(string alpha, int kakusu)
		{
			// Uppercase maps to 0 and lowercase to 1; any other first character keeps its
			// character code. For example, alpha b with kakusu 2 loads Image/1b1.png and
			// Image/1b2.png.
			int ch = (int)alpha[0];
			if (ch>='A' && ch<='Z') { ch = 0; }
			else if (ch>='a' && ch<='z') { ch = 1; }

			string prefix = "hwp/Alphabets/";
			if (kakusu == 1)
			{
			ImagesLayer.LoadTextureAsync(0, string.Format("{0}Image/{1}{2}.png",prefix,ch,alpha));
			}
			else
			{
				string[] paths = new string[kakusu];
				for ( int ii = 0 ; ii < kakusu ; ii++ )
				{
					paths[ii] = string.Format("{0}Image/{1}{2}{3}.png",prefix,ch,alpha,ii+1);
				}
				ImagesLayer.LoadTexturesAsync(paths);
			}

			for ( int ii = 0 ; ii < kakusu ; ii++ )
			{
				ImagesLayer.SetColor(ii, Color_WaterBlue);
			}
		}

		//----------
		public virtual void KillImages()
		{
			if (ImagesLayer != null)
			{
				ImagesLayer.KillTexture();
			}
		}

		//----------
		public override void ClearAll()
		{
			base.ClearAll();
			KillImages();
		}

	}

}
