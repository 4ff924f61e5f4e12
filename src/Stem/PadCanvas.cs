/*
 * Keeps an RGBA32 pixel buffer in MyBytes that drawing calls write into, and shows it on a
 * point-filtered Texture2D through the inherited renderer. SetPixel only marks the buffer dirty,
 * and Update uploads it at most once per frame; ClearBuffer and MergeBuffer upload at once
 * instead. MakeBuffer must run before SetPixel, DrawPoint or DrawLine, because they index MyBytes
 * directly. Painted records whether anything is on the canvas, so ClearAll and GetTrimImage can
 * skip work. FadeOut lowers the material's _Color alpha to zero over time, then restores it,
 * clears the buffer and fires a one-shot callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Stem
{

	public class PadCanvas : PadHaikei
	{
		/// <summary>
		/// Cleared pixels also take this RGB, with only the alpha set to 0, so soft stroke edges
		/// blend against the same color.
		/// </summary>
		public Color32	PenColor = Color.black;
		/// <summary>
		/// Dot radius in pixels for DrawPoint when no size is given; at 1 or less, DrawLine plots
		/// single pixels.
		/// </summary>
		public int		PenSize = 1;

		public int	MySizeX { get; protected set; }
		public int	MySizeY { get; protected set; }
		public byte[]	MyBytes { get; protected set; }
		
		/// <summary>
		/// Set by SetPixel so that a whole stroke costs one texture upload per frame, not one per
		/// pixel.
		/// </summary>
		bool	Updated = false;
		/// <summary>
		/// True once anything has been drawn or merged; only ClearBuffer resets it.
		/// </summary>
		bool	Painted = false;

		/// <summary>
		/// Alpha of _Color when the fade began, restored by FadeOutDone.
		/// </summary>
		float			FadePreAlpha = 1.0f;
		System.Action	FadeOutEvent = null;
		Coroutine		FadeOutAsync = null;

		//----------
		void Awake()
		{
			PadAwake();
		}

		//----------
		void OnDestroy()
		{
			MyBytes = null;
			// Stopping here skips FadeOutDone, so a pending fade callback never fires.
			if (FadeOutAsync!=null) { StopCoroutine(FadeOutAsync); FadeOutAsync=null; }
			PadDestroy();
		}

		//----------
		void Update()
		{
			if (Updated ==false ) { return; }
			Updated =false;
			if (MyTex2D)
			{
				MyTex2D.LoadRawTextureData(MyBytes);
				MyTex2D.Apply();
			}
		}

		//----------
		public virtual void MakeBuffer(int sx, int sy)
		{
			// An inactive object gets no buffer, and the sizes and MyBytes keep their previous
			// values.
			if (!gameObject.activeSelf) { return; }
			MySizeX = sx;
			MySizeY = sy;
			// Four bytes per pixel, with row y starting at byte MySizeX*y*4; for example, 100x50
			// gives 20000 bytes.
			MyBytes = new byte[MySizeX*MySizeY*4];
			Texture2D tex = new Texture2D(MySizeX, MySizeY, TextureFormat.RGBA32, false);
			tex.filterMode = FilterMode.Point;
			tex.wrapMode = TextureWrapMode.Clamp;
			tex.name = name;
			// ClearBuffer below uploads directly, so no deferred upload is needed.
			Updated = false;
			// LoadTexture also scales the transform to sx by sy, making one world unit equal one
			// pixel.
			LoadTexture( tex );
			ClearBuffer();
		}

		//----------
		public virtual void ClearBuffer()
		{
			if (MyBytes==null) { return; }
			// Every pixel becomes pen RGB with zero alpha, which means fully transparent.
			for ( int ii = 0 ; ii < MyBytes.Length ; ii+=4 )
			{
				MyBytes[ii] = PenColor.r;
				MyBytes[ii+1] = PenColor.g;
				MyBytes[ii+2] = PenColor.b;
				MyBytes[ii+3] = 0;
			}
			if (MyTex2D)
			{
				MyTex2D.LoadRawTextureData(MyBytes);
				MyTex2D.Apply();
			}
			Painted = false;
		}

		//----------
		public virtual void MergeBuffer(byte[] bytes)
		{
			if (MyBytes==null) { return; }
			// A buffer of a different length is ignored. Source pixels with zero alpha leave the
			// canvas unchanged, so the merge lays one drawing over another.
			if (bytes.Length != MyBytes.Length) { return; }
			for ( int ii = 0 ; ii < bytes.Length ; ii+=4 )
			{
				if (bytes[ii+3]!=0) {
					MyBytes[ii] = bytes[ii];
					MyBytes[ii+1] = bytes[ii+1];
					MyBytes[ii+2] = bytes[ii+2];
					MyBytes[ii+3] = bytes[ii+3];
				}
			}
			if (MyTex2D)
			{
				MyTex2D.LoadRawTextureData(MyBytes);
				MyTex2D.Apply();
			}
			// Set even when no source pixel was opaque.
			Painted = true;
		}


		//----------
		public virtual void ClearAll()
		{
			// Skips a full buffer pass and upload when nothing has been drawn.
			if (Painted==true) { ClearBuffer(); }
		}

		//----------
		public virtual void SetPixel(int x, int y)
		{
			// Out-of-range pixels are dropped, which clips dots and lines at the edges.
			if (x<0 || x>=MySizeX) { return; }
			if (y<0 || y>=MySizeY) { return; }
			// Example: MySizeX 100, x 3, y 2 gives (200+3)*4 = 812.
			int ix = (MySizeX*y+x)*4;
			MyBytes[ix] = PenColor.r;
			MyBytes[ix+1] = PenColor.g;
			MyBytes[ix+2] = PenColor.b;
			MyBytes[ix+3] = PenColor.a;
			Updated = Painted = true;
		}

		//----------
		public virtual void DrawPoint(int x, int y, int size=0)
		{
			// Scans a 2size by 2size square of offsets from -size to size-1 and keeps those
			// strictly inside radius size. For size 2, len is 16 and ww is 4, and only the 3x3
			// block from -1 to 1 passes the test.
			if (size<=0) { size=PenSize; }
			int sq = size*size;
			int len = sq<<2;
			int ww = size<<1;
			int dx, dy;
			for ( int ii = 0 ; ii < len ; ii++ )
			{
				dx = ii%ww - size;
				dy = ii/ww - size;
				if ((dx*dx+dy*dy) < sq)
				{
					SetPixel(x+dx,y+dy);
				}
			}
		}
		//----------
		public virtual void DrawLine(int x1, int y1, int x2, int y2)
		{
			// Integer Bresenham: dy is stored negated, and err tracks the distance from the ideal
			// line.
			int dx =  Mathf.Abs(x2-x1);
			int dy = -Mathf.Abs(y2-y1);
			int sx = x1<x2 ? 1 : -1;
			int sy = y1<y2 ? 1 : -1;
			int cnt = 0;
			// A dot is drawn only every margin+1 steps, because wide dots overlap. PenSize 8 gives
			// margin 2, which means a dot every third step.
			int margin = PenSize>>2;
			int err = dx + dy;
			// For a line shorter than margin on both axes, margin shrinks to the line's
			// rounded-down length. With margin 0, every step is plotted, including the start.
			if (dx<margin && -dy<margin) { margin = Mathf.FloorToInt(Mathf.Sqrt(dx*dx + dy*dy)); }
			for ( bool forever = true ; forever ; )
			{
				cnt ++;
				if (cnt>margin) {
					cnt = 0;
					if (PenSize<=1)
					{
						SetPixel(x1, y1);
					}
					else
					{
						DrawPoint(x1, y1, 0);
					}
				}

				// The end point gets its plot chance above before the loop stops; the final error
				// step below has no effect.
				if (x1==x2 && y1==y2) { forever = false; }
				// e2 holds the error before this step, so the y test uses the same value as the x
				// test.
				int e2 = 2*err;
				if (2*err > dy) { err += dy; x1 += sx; }
				if (e2 < dx) { err += dx; y1 += sy; }
			}
		}

		//----------
		public virtual Texture2D GetTrimImage()
		{
			// Returns null when nothing was painted or every pixel is transparent.
			if (Painted==false) { return null; }

			// Finds the first and last columns that contain any opaque pixel and pads each by 3
			// columns, clamped to the canvas. The height is always kept in full.
			int xMin=-1, xMax=-1;
			int ix;
			for (int px=0;px<=MySizeX-1;px++)
			{
				for (int py=0;py<=MySizeY-1;py++)
				{
					ix = (MySizeX*py+px)*4;
					if (MyBytes[ix+3]!=0)
					{
						xMin = Mathf.Max(0,px-3);
						break;
					}
				}
				if (xMin>=0) { break; }
			}
			for (int px=MySizeX-1;px>=0;px--)
			{
				for (int py=0;py<=MySizeY-1;py++)
				{
					ix = (MySizeX*py+px)*4;
					if (MyBytes[ix+3]!=0)
					{
						xMax = Mathf.Min(MySizeX-1,px+3);
						break;
					}
				}
				if (xMax>=0) { break; }
			}
			if (xMin<0 || xMax<0) { return null; }

			int sizeX = xMax-xMin+1;
			int sizeY = MySizeY;
			
			byte[] src = new byte[sizeX*sizeY*4];

			ix=0;
			int six=xMin*4;
			// Copies the column range row by row; six advances by a full canvas row. For example,
			// with MySizeX 100, xMin 10 and xMax 29, each row copies 80 bytes from 40+400*row.
			for (int yy=0;yy<=sizeY-1;yy++)
			{
				System.Array.Copy(MyBytes,six,src,ix,sizeX*4);
				ix += sizeX*4;
				six += MySizeX*4;
			}
			
			Texture2D srcImg = new Texture2D(sizeX, sizeY, TextureFormat.RGBA32, false);
			srcImg.LoadRawTextureData(src);
			srcImg.Apply();

			// Goes through PNG so that LoadImage can replace the 4x4 placeholder with the trimmed
			// size in a mipmapped texture.
			byte[] png = srcImg.EncodeToPNG();
			Texture2D trimImg = new Texture2D(4, 4, TextureFormat.RGBA32, true);
			trimImg.wrapMode = TextureWrapMode.Clamp;
			trimImg.LoadImage(png);

			return trimImg;
		}

		//----------
		public void FadeOut(float time, System.Action callbak=null)
		{
			MeshRenderer render = GetComponent<MeshRenderer>();
			Color color = render.material.GetColor("_Color");
			// Records the current alpha so FadeOutDone can restore it.
			FadePreAlpha = color.a;
			FadeOutEvent = callbak;
			FadeOutAsync = StartCoroutine(FadeOutRoutine(time));
		}

		//----------
		public void FadeOutSkip()
		{
			// Ends a running fade at once: restores the alpha, clears the buffer and fires the
			// callback.
			if (FadeOutAsync==null) { return; }
			StopCoroutine(FadeOutAsync);
			FadeOutDone();
		}

		//----------
		void FadeOutDone()
		{
			FadeOutAsync = null;
			MeshRenderer render = GetComponent<MeshRenderer>();
			Color color = render.material.GetColor("_Color");
			color.a = FadePreAlpha;
			render.material.SetColor("_Color", color);
			ClearBuffer();
			// The callback is cleared before it is invoked, so it fires once even if it starts
			// another fade.
			System.Action callback = FadeOutEvent;
			FadeOutEvent = null;
			if (callback!=null) { callback(); }
		}

		//----------
		IEnumerator FadeOutRoutine(float time)
		{
			MeshRenderer mesh = GetComponent<MeshRenderer>();
			Color color = mesh.material.GetColor("_Color");
			float delta = 0;
			float ratio = 0;
			while (ratio<1.0f)
			{
				delta += Time.deltaTime;
				// The ratio depends on elapsed time, not frame count; for example, time 0.5 at 60
				// fps reaches 1 after about 30 frames.
				ratio = Mathf.Min(1.0f, delta/time);
				color.a = FadePreAlpha*(1.0f-ratio);
				mesh.material.SetColor("_Color", color);
				yield return null;
			}
			FadeOutDone();
		}

		
	}

}
