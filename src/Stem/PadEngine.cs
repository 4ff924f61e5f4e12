/*
 * Turns pointer input from PadInputs into strokes drawn on a child PadCanvas named tegaki, and on
 * an optional ShadowLayer. PadAwake derives the pad's integer bounds from its BoxCollider2D, sizes
 * the canvas to the collider, and starts the input loop with the pad disabled. The PadTouch
 * methods read the clamped cursor in pad units and call MoveTo or LineTo. These shift coordinates
 * so that PadBound.xMin and yMin become pixel 0. Points are packed into uints in PointsHistory and
 * grouped per stroke in StrokeHistory, so UndoStroke can redraw the remaining strokes after a
 * clear.
 */
using System.Collections;
using UnityEngine;

namespace Stem
{
	public class PadEngine : PadInputs
	{
		/// <summary>
		/// Set in PadAwake. This class does not assign ShadowLayer, so it may stay null, which is
		/// why it is checked before use.
		/// </summary>
		[HideInInspector] public PadCanvas	TegakiLayer;
		[HideInInspector] public PadCanvas	ShadowLayer;

		[SerializeField] protected string HaikeiImage=null;
		/// <summary>
		/// Base order; the canvas layers are placed above it.
		/// </summary>
		[SerializeField] protected int SortingOrder=0;

		protected BoxCollider2D	PadBox2D;		//	パッドのコリジョン
		protected Rect	PadBound;			//	パッドの境界ボックス

		/// <summary>
		/// When false, the cursor is still tracked but nothing is drawn, and UndoStroke only
		/// clears.
		/// </summary>
		protected bool	TegakiDraw = true;	//	テガキの描画

		protected Vector2	Cursor1st;		//	ペン先の位置
		protected Vector2	PreCursor;		//	ペン先の直前の位置
	
		//	描画順に関する履歴
		protected ArrayList	StrokeHistory;
		//	ペンストロークに繫がっているポイントの履歴
		protected ArrayList	PointsHistory;

		//	ペンの中心位置
		protected Vector2 CursorPos {
			// Converts the screen position to world space, then to pad units by subtracting the
			// pad position, dividing by its scale and rounding, and clamps the result to PadBound.
			// Example: pad at x 10, scale 1, pointer at world x 35.6 gives 26.
			get {
				Vector3 position = InputPosition;
				position = Camera.main.ScreenToWorldPoint(position);
				position.x = Mathf.Round((position.x-transform.position.x)/transform.lossyScale.x);
				if (position.x < PadBound.xMin) { position.x = PadBound.xMin; }
				if (position.x > PadBound.xMax) { position.x = PadBound.xMax; }
				position.y = Mathf.Round((position.y-transform.position.y)/transform.lossyScale.y);
				if (position.y < PadBound.yMin) { position.y = PadBound.yMin; }
				if (position.y > PadBound.yMax) { position.y = PadBound.yMax; }
				return new Vector2( position.x, position.y );
			}
		}

		public virtual bool Enabled {
			get { return PadBox2D.enabled; }
			// Also toggles InputEnabled, so a disabled pad stops tracking pointers.
			set { if (PadBox2D!=null) { PadBox2D.enabled = value; }; InputEnabled = value; }
		}
		public bool	TegakiVisible {
			get { return TegakiLayer.Visible; }
			set { TegakiLayer.Visible = value; }
		}
		public bool	ShadowVisible {
			get { return ShadowLayer.Visible; }
			set { if (ShadowLayer!=null) { ShadowLayer.Visible = value; } }
		}

		//----------
		protected virtual void PadAwake()
		{
			//	パッド関連のパラメータ
			PadBox2D = GetComponent<BoxCollider2D>();
			// Example: size 200x100 at offset (0,0) gives x from -100 to 99 and y from -50 to 49,
			// which is a Rect of width 199 and height 99.
			int  size_x = (int)PadBox2D.size.x;
			int  size_y = (int)PadBox2D.size.y;
			int  pos_x  = (int)PadBox2D.offset.x;
			int  pos_y  = (int)PadBox2D.offset.y;

			int min_x = 0 - size_x/2;
	 		int max_x = size_x + min_x;
			int min_y = 0 - size_y/2;
			int max_y = size_y + min_y;

			min_x += pos_x;
			max_x += (pos_x-1);
			min_y += pos_y;
			max_y += (pos_y-1);

			PadBound = new Rect( min_x, min_y, max_x-min_x, max_y-min_y );

			// Requires a child named tegaki with a PadCanvas, sized to the collider.
			TegakiLayer = transform.Find("tegaki").GetComponent<PadCanvas>();
			TegakiLayer.transform.localPosition = PadBox2D.offset;
			TegakiLayer.MakeBuffer(size_x, size_y);

			StrokeHistory = new ArrayList();
			PointsHistory = new ArrayList();

			// The pad starts disabled, and callers must set Enabled to true before input is
			// accepted.
			Enabled = false;

			InputLoopStart();
		}

		//----------
		protected virtual void PadDestroy()
		{
			// Stops the input coroutine before the histories are dropped.
			InputLoopClose();
			if (StrokeHistory!=null) { StrokeHistory.Clear(); }
			StrokeHistory = null;
			if (PointsHistory!=null) { PointsHistory.Clear(); }
			PointsHistory = null;
		}

		//----------
		protected virtual void PadStart()
		{
			SortingLayers();
		}

		//----------
		protected virtual void PadTouchDown(PadCanvas layer=null)
		{
			// Stores the stroke start and the last point; a touch-down draws a single dot there.
			Cursor1st = PreCursor = CursorPos;
			if (TegakiDraw)
			{
				MoveTo( PreCursor, layer );
			}
		}

		//----------
		protected virtual bool PadTouchDrag(PadCanvas layer=null)
		{
			Vector2 curr = CursorPos;
			// Returns false when the cursor has not moved a whole unit, so nothing is drawn or
			// updated.
			if ( curr.Equals(PreCursor)) { return false; }
			if (TegakiDraw)
			{
				LineTo( PreCursor, curr, layer );
			}
			PreCursor = curr;
			return true;
		}

		//----------
		protected virtual bool PadTouchUp(PadCanvas layer=null)
		{
			Vector2 curr = CursorPos;
			bool stem = false;

			// Returns true if the pointer moved since the last point, or if it was released where
			// the stroke began, as in a tap, which then gets a zero-length line.
			if ( curr.Equals(PreCursor) == false || curr.Equals(Cursor1st) == true )
			{
				if (TegakiDraw)
				{
					LineTo( PreCursor, curr, layer );
				}
				PreCursor = curr;

				stem = true;
			}

			return stem;
		}

		//----------
		protected virtual void SortingLayers()
		{
			// Keeps tegaki above shadow, and both above the base order.
			TegakiLayer.SortingOrder = SortingOrder + 2;
			if (ShadowLayer!=null) { ShadowLayer.SortingOrder = SortingOrder + 1; }
		}

		//----------
		protected virtual void MoveTo(Vector2 pt, PadCanvas layer=null)
		{
			// Moves pad units to pixels; with PadBound.xMin at -100, pt.x -100 becomes pixel 0.
			int x = (int)(pt.x-PadBound.xMin);
			int y = (int)(pt.y-PadBound.yMin);
			if (layer==null)
			{
				TegakiLayer.DrawPoint(x, y);
				if (ShadowLayer!=null) { ShadowLayer.DrawPoint(x, y, 0); }
			}
			else
			{
				// An explicit layer is drawn on alone, and the shared layers are left untouched.
				layer.DrawPoint(x, y, 0);
			}
		}

		//----------
		protected virtual void LineTo(Vector2 p1, Vector2 p2, PadCanvas layer=null)
		{
			int x1 = (int)(p1.x-PadBound.xMin);
			int y1 = (int)(p1.y-PadBound.yMin);
			int x2 = (int)(p2.x-PadBound.xMin);
			int y2 = (int)(p2.y-PadBound.yMin);
			if (layer==null)
			{
				TegakiLayer.DrawLine(x1, y1, x2, y2);
				if (ShadowLayer!=null) { ShadowLayer.DrawLine(x1, y1, x2, y2); }
			}
			else
			{
				layer.DrawLine(x1, y1, x2, y2);
			}
		}

		//
		//	履歴
		//
		public virtual void ClearAll()
		{
			TegakiLayer.ClearAll();
			if (ShadowLayer!=null) { ShadowLayer.ClearAll(); }
			// Any exception from these clears, such as null lists after PadDestroy, is swallowed.
			try {
				StrokeHistory.Clear();
				PointsHistory.Clear();
			}
			catch (System.Exception)
			{
			}
		}

		//----------
		protected virtual void PushPointsHistory()
		{
			// Packs the last point as x in the high 16 bits and y in the low 16 bits, so (5,7)
			// becomes 0x00050007. It reads PreCursor, so it must be called after PreCursor is
			// updated.
			uint px = (uint)(PreCursor.x-PadBound.xMin);
			uint py = (uint)(PreCursor.y-PadBound.yMin);
			uint v = ((px&0xFFFF)<<16)|(py&0xFFFF);
			PointsHistory.Add( v );
		}
		//----------
		protected virtual void PushStrokeHistory()
		{
			// Snapshots the current points as one uint[] stroke and starts a new point list.
			uint[] pts = (uint[])PointsHistory.ToArray(typeof(uint));
			StrokeHistory.Add( pts );
			PointsHistory.Clear();
		}

		//----------
		protected virtual Vector2 HistoryPoint2Vector2(uint pt)
		{
			// Reverses PushPointsHistory and adds the bound offset back to return to pad units.
			int px = (int)((pt>>16)&0xFFFF) + (int)PadBound.xMin;
			int py = (int)( pt     &0xFFFF) + (int)PadBound.yMin;
			return new Vector2( px, py );
		}

		//----------
		public virtual void RetryStroke()
		{
			if (StrokeHistory.Count == 0) { return; }
			// Drops every stroke and clears both canvases, but PointsHistory is kept.
			StrokeHistory.Clear();
			TegakiLayer.ClearAll();
			if (ShadowLayer!=null) { ShadowLayer.ClearAll(); }
		}

		//----------
		public virtual void UndoStroke()
		{
			if (StrokeHistory.Count == 0) { return; }
			// Removes the last stroke, clears, and redraws each remaining stroke as a dot at its
			// first point followed by connecting lines. Each stored stroke must therefore hold at
			// least one point.
			StrokeHistory.RemoveAt(StrokeHistory.Count-1);
			TegakiLayer.ClearAll();
			if (ShadowLayer!=null) { ShadowLayer.ClearAll(); }
			if (TegakiDraw==false) { return; }
			Vector2 p1, p2;
			foreach (uint[] pts in StrokeHistory)
			{
				p1 = HistoryPoint2Vector2(pts[0]);
				MoveTo( p1 );
				for ( int ii = 1 ; ii < pts.Length ; ii++ )
				{
					p2 = HistoryPoint2Vector2(pts[ii]);
					LineTo( p1, p2 );
					p1 = p2;
				}
			}

		}

	}

}
