/*
 * Records handwritten pen input as a flat list of Points, where an OFF point ends a stroke and
 * counts keeps the running point total at each stroke end so that UndoStroke can truncate back.
 * The GetStrokes overloads copy the points and can rescale them into one rect or one rect per
 * stroke. They then run a fixed pipeline on the copy: smoothing, thinning of near points,
 * splitting at sharp turns, merging of short pieces and resampling at DIVIDE_PIXEL spacing. The
 * static helpers compare stroke endpoints or per-point squares, either between two inputs or
 * across the strokes of one input, and return the first failing pair, a flag or null.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Stem {
	public class TegakiEntry {
		/// <summary>
		/// EraseNearPoint1 drops a point that is closer than this to the last kept point on both
		/// axes. The test is strict, so a move of exactly 5 on one axis keeps the point.
		/// </summary>
		private const int NEAR_LIMIT = 5; //近点判定
		/// <summary>
		/// SeparateStrokes compares Coord.Nasukaku against this value; a result of exactly 45 still
		/// splits.
		/// </summary>
		private const float DIVIDE_ANGLE = 45; //分割する角度
		/// <summary>
		/// Sets the target spacing for resampling in DividingStrokes. It is also the total length
		/// below which MergeShortStroke folds a segment into a neighbour.
		/// </summary>
		private const int DIVIDE_PIXEL = 16; //点と点間の予測距離

		public ArrayList points { get; private set; }//手書き座標
		/// <summary>
		/// Holds the cumulative point count at each stroke end. After strokes of 4 and 5 points it
		/// holds [4, 9].
		/// </summary>
		public ArrayList counts { get; private set; }//手書き座標の数

		/// <summary>
		/// Counts finished strokes only; points after the last OFF point are not included.
		/// </summary>
		public int kakusu { //画数
			get {
				return counts.Count;
			}
		}

		public TegakiEntry() {
			points = new ArrayList();
			counts = new ArrayList();
		}

		/// <summary>
		/// An OFF point closes the stroke, so the count it records includes itself.
		/// </summary>
		public void AddPoint(float x = 0, float y = 0, Point.STATE state = Point.STATE.ON) {
			points.Add(new Point(x, y, state));
			if (state == Point.STATE.OFF) {
				counts.Add(points.Count);
			}
		}

		/// <summary>
		/// Closes the current stroke by turning its last point OFF rather than adding a new point.
		/// It does nothing on an empty list.
		/// </summary>
		public void FixPoint() {
			if (points.Count == 0) {
				return;
			}

			(points[points.Count - 1] as Point).state = Point.STATE.OFF;
			counts.Add(points.Count);
		}

		//1画戻る
		public void UndoStroke() {
			if (counts.Count == 0) {
				return;
			}

			counts.RemoveAt(counts.Count - 1);
			// With no earlier stroke left, everything is dropped, including an unfinished stroke.
			if (counts.Count == 0) {
				points.Clear();
				return;
			}
				
			// Example: counts [4, 9] and 12 points (three of them in an unfinished stroke) become
			// counts [4] and the first 4 points. The unfinished points are removed as well.
			int p = (int)(counts[counts.Count - 1]);
			points.RemoveRange(p, points.Count - p);
		}

		public void ClearAll() {
			points.Clear();
			counts.Clear();
		}

		//文字の教師データを生成
		ArrayList GetStrokes(ArrayList points, bool oneStroke = false, bool oneKakusu = false) {
			// Works in place on the list passed in, which each public overload builds from cloned
			// points. Each step rebuilds buf from the previous step's output, and the returned
			// list is that same list, now holding ArrayLists of Points. The early return matters
			// because EraseNearPoint1 reads element 0 without a check.
			if (points.Count == 0) {
				return new ArrayList();
			}
			SmoothingPoints(points); //近傍点を半分にカウントする平滑化
			EraseNearPoint1(points); //N番目の近傍点を上書き
			SeparateStrokes(points); //45°以上の曲がりで分割
			MergeShortStroke(points); //短い線を統合
			DividingStrokes(points, oneStroke, oneKakusu); //点と点の予測データを生成

			return points;
		}

		//文字の教師データを生成
		public ArrayList GetStrokes(Rect fitRect, bool oneStroke = false, bool oneKakusu = false, 
		                            bool centerX = true, bool resizeX = true, bool centerY = false, bool resizeY = false) {
			// The clones are new Point objects, so fitting and the pipeline leave the recorded
			// points untouched.
			ArrayList buff = new ArrayList ();
			foreach (Point p in points) {
				buff.Add(Point.Clone (p));
			}

			//手書き文字の外接矩を求めて、外接矩を中に納める
			Rect boundBox = GetBoundBox (buff);
			// These defaults leave an axis untouched: a scale of 1 with an offset equal to the box
			// minimum maps each coordinate back to itself.
			float scaleX = 1;
			float offsetX = boundBox.xMin;
			float scaleY = 1;
			float offsetY = boundBox.yMin;

			// Example with resizeX and centerX: a box from x 10 to 30 and a fitRect with xMin 0
			// and width 100 give scaleX 5 and offsetX 0, so x 20 maps to 50. Without centerX,
			// offsetX is 10 + (20 - 100) / 2 = -30 and x 20 maps to 20, keeping the box centre
			// where it was.
			if(boundBox.width > 0){
				if(fitRect.width > 0){
					if(resizeX){
						scaleX = fitRect.width/ boundBox.width;
					}
					if(centerX){
						offsetX = fitRect.xMin + (fitRect.width - boundBox.width*scaleX)/2;
					}else{
						offsetX = boundBox.xMin + (boundBox.width - boundBox.width*scaleX)/2;
					}
				}else if(centerX){
					// A fitRect with no width centres the box on fitRect.xMin.
					offsetX = fitRect.xMin - boundBox.width*scaleX/2;
				}
			}else{
				// A zero-width box is placed at the centre of fitRect without scaling. This covers
				// a vertical line or a single point, and also an empty input, whose box width is
				// negative.
				if(centerX){
					offsetX = fitRect.xMin + fitRect.width/2;
				}
			}

			// With the defaults, where centerY and resizeY are both false, y keeps scale 1 and
			// offset yMin. The y coordinates therefore come out unchanged apart from rounding.
			if(boundBox.height > 0){
				if(fitRect.height > 0){
					if(resizeY){
						scaleY = fitRect.height / boundBox.height;
					}
					if(centerY){
						offsetY = fitRect.yMin + (fitRect.height - boundBox.height*scaleY)/2;
					}else{
						offsetY = boundBox.yMin + (boundBox.height - boundBox.height*scaleY)/2;
					}
				}else if(centerY){
					offsetY = fitRect.yMin - boundBox.height*scaleY/2;
				}
			}else{
				if(centerY){
					offsetY = fitRect.yMin + fitRect.height/2;
				}
			}

			foreach(Point p in buff){
				p.x = Mathf.Round((p.x - boundBox.xMin)*scaleX + offsetX);
				p.y = Mathf.Round((p.y - boundBox.yMin)*scaleY + offsetY);
			}

			return GetStrokes (buff, oneStroke, oneKakusu);
		}

		//文字の教師データを生成
		public ArrayList GetStrokes(Rect[] fitRects, bool oneStroke = false, bool oneKakusu = false, 
		                            bool centerX = true, bool resizeX = true, bool centerY = false, bool resizeY = false) {
			ArrayList buff = new ArrayList ();
			foreach (Point p in points) {
				buff.Add(Point.Clone (p));
			}

			int index = 0;

			//手書き文字の外接矩を求めて、外接矩を中に納める
			Rect[] boundBoxArray = GetBoundBoxies (buff);
			// Each fitRect is paired with the box of the stroke at the same index, so fitRects
			// must have no more entries than there are OFF points. Strokes beyond fitRects.Length
			// keep their raw coordinates.
			for (int i = 0; i < fitRects.Length; i++) {
				Rect fitRect = fitRects [i];
				Rect boundBox = boundBoxArray [i];
				float scaleX = 1;
				float offsetX = boundBox.xMin;
				float scaleY = 1;
				float offsetY = boundBox.yMin;

				if (boundBox.width > 0) {
					if (fitRect.width > 0) {
						if (resizeX) {
							scaleX = fitRect.width / boundBox.width;
						}
						if (centerX) {
							offsetX = fitRect.xMin + (fitRect.width - boundBox.width * scaleX) / 2;
						} else {
							offsetX = boundBox.xMin + (boundBox.width - boundBox.width * scaleX) / 2;
						}
					} else if (centerX) {
						offsetX = fitRect.xMin - boundBox.width * scaleX / 2;
					}
				} else {
					if (centerX) {
						offsetX = fitRect.xMin + fitRect.width / 2;
					}
				}

				if (boundBox.height > 0) {
					if (fitRect.height > 0) {
						if (resizeY) {
							scaleY = fitRect.height / boundBox.height;
						}
						if (centerY) {
							offsetY = fitRect.yMin + (fitRect.height - boundBox.height * scaleY) / 2;
						} else {
							offsetY = boundBox.yMin + (boundBox.height - boundBox.height * scaleY) / 2;
						}
					} else if (centerY) {
						offsetY = fitRect.yMin - boundBox.height * scaleY / 2;
					}
				} else {
					if (centerY) {
						offsetY = fitRect.yMin + fitRect.height / 2;
					}
				}

				// Transforms points from index up to and including the next OFF point, then moves
				// index past that point, so each pass handles one stroke.
				for(int j = index; j < buff.Count; j++){
					Point p = buff [j] as Point;
					p.x = Mathf.Round((p.x - boundBox.xMin)*scaleX + offsetX);
					p.y = Mathf.Round((p.y - boundBox.yMin)*scaleY + offsetY);
					if(p.state != Point.STATE.ON){
						index = j+1;
						break;
					}
				}
			}

			return GetStrokes (buff, oneStroke, oneKakusu);

		}

		//文字の教師データを生成
		public ArrayList GetStrokes(bool oneStroke = false, bool oneKakusu = false) {
			ArrayList buff = new ArrayList ();
			foreach (Point p in points) {
				buff.Add(Point.Clone (p));
			}

			return GetStrokes (buff, oneStroke, oneKakusu);
		}

		//3点移動平均
		static void SmoothingPoints(ArrayList buf) {
			// Lists of fewer than three points are left as they are.
			if(buf.Count < 3) {
				return;
			}

			Point p_bf;
			Point p_bk;
			// Uses weights 1, 2, 1 divided by 4 and updates the list in place, so the previous
			// point has already been smoothed when it is read. Example: x values 0, 8, 8 give (0 +
			// 16 + 8) / 4 = 6 for the middle point. The first point of each stroke and every OFF
			// point keep their positions.
			for(int i = 1; i < buf.Count - 1; i++) { //3点間の移動平均の計算
				p_bf = buf[i - 1] as Point;
				if(p_bf.state == Point.STATE.OFF) {
					continue;
				}

				Point p_now = buf[i] as Point;
				if(p_now.state == Point.STATE.OFF) {
					continue;
				}

				p_bk = buf[i + 1] as Point;
				p_now.x = Mathf.Round((p_bf.x + p_now.x * 2 + p_bk.x) / 4);
				p_now.y = Mathf.Round((p_bf.y + p_now.y * 2 + p_bk.y) / 4);
			}
		}

		//近傍点を間引く
		static void EraseNearPoint1(ArrayList buf) {
			ArrayList buf_tmp = buf.Clone() as ArrayList;
			buf.Clear();

			// count is the number of points kept so far in the current stroke, starting at 1 for
			// its first point.
			int count = 1;
			Point p_before = buf_tmp[0] as Point;
			buf_tmp.RemoveAt(0);
			buf.Add(p_before);

			while(buf_tmp.Count > 0) {
				Point p_now = buf_tmp[0] as Point;
				buf_tmp.RemoveAt(0);

				// The first point after an OFF point starts a new stroke and is always kept.
				if(p_before.state == Point.STATE.OFF) {
					count = 1;
				} else {
					if(p_now.state == Point.STATE.ON) {
						// The distance is measured from the last kept point, not the last raw
						// point, so slow movement is dropped until it drifts NEAR_LIMIT away on
						// one axis. Example: from (0,0), the point (3,2) is dropped and (5,2) is
						// kept.
						if(Mathf.Abs(p_before.x - p_now.x) < NEAR_LIMIT && Mathf.Abs(p_before.y - p_now.y) < NEAR_LIMIT) {
							continue;
						}

						count++;
					} else {
						// A near end point replaces the last kept point instead of being dropped,
						// so every stroke keeps its OFF point. The count > 1 check keeps a
						// stroke's first point from being replaced.
						if(Mathf.Abs(p_before.x - p_now.x) < NEAR_LIMIT && Mathf.Abs(p_before.y - p_now.y) < NEAR_LIMIT && count > 1) {
							buf.RemoveAt(buf.Count - 1);
						} else {
							count++;
						}
					}
				}
				buf.Add(p_now);
				p_before = p_now;
			}
		}

		//x,yの変化量から折れたら別の線を作る
		static void SeparateStrokes(ArrayList buf) {
			// Turns the flat point list into a list of segments, each an ArrayList of Points.
			ArrayList buf_tmp = buf.Clone() as ArrayList;
			buf.Clear();

			ArrayList stroke = new ArrayList();
			Point p_next = null;
			while(buf_tmp.Count > 0) {
				Point p_now = buf_tmp[0] as Point;
				buf_tmp.RemoveAt(0);
				stroke.Add(p_now);
				// A segment is added only when its OFF point arrives, so points after the last OFF
				// point never reach buf.
				if(p_now.state == Point.STATE.OFF) {

					//分割する角度に到達したら別の線にする
					if (stroke.Count < 3) {
						// Strokes of one or two points pass through as a single segment.
						buf.Add(stroke);
					} else {
						ArrayList buff = new ArrayList();
						buff.Add (stroke[0]);
						for (int i = 1; i < stroke.Count - 1; i++) {
							Point p_before = stroke[i-1] as Point;
							p_now = stroke[i] as Point;
							p_next = stroke[i+1] as Point;
							buff.Add(p_now);

							// At a corner, the current segment closes on p_now and the next one
							// opens with the same point, so neighbouring segments share it. Only
							// the last segment of a stroke ends on the OFF point; earlier segments
							// end on an ON point, which MergeShortStroke and DividingStrokes use
							// to tell them apart.
							if (Coord.Nasukaku(p_before, p_now, p_next) >= DIVIDE_ANGLE) {
								buf.Add (buff);
								buff = new ArrayList ();
								buff.Add (p_now);
							}
						}
						// After the loop, p_next is the stroke's last point, the OFF point, which
						// closes the final segment.
						buff.Add (p_next);
						buf.Add (buff);
					}

					stroke = new ArrayList();
				}
			}
		}

		//DIVIDE_PIXEL未満なら前か次の要素と結合
		static void MergeShortStroke(ArrayList buf) {
			for(int i = 0; i < buf.Count; i++) {
				ArrayList stroke = buf[i] as ArrayList;
				int sum = 0;
				for(int j = 0; j < stroke.Count - 1; j++) {
					// Each step length is rounded before it is added to sum.
					int d = Mathf.RoundToInt(Coord.Distance(stroke[j] as Point, stroke[j + 1] as Point));
					sum += d;
				}

				// A segment shorter than DIVIDE_PIXEL in total is folded into a neighbour from the
				// same stroke. An OFF-ended segment joins the previous one, but only if that one
				// ends ON; an ON-ended segment joins the next one. Merging therefore never crosses
				// a stroke boundary, and the shared corner point appears twice in the merged list.
				if (sum < DIVIDE_PIXEL) {
					Point.STATE state = (stroke[stroke.Count - 1] as Point).state;
					if(state == Point.STATE.OFF){
						if(i != (0)){
							ArrayList stroke_next = buf[i - 1] as ArrayList;
							if((stroke_next[stroke_next.Count - 1] as Point).state == Point.STATE.ON){
								buf.RemoveAt (i);
								stroke_next.AddRange(stroke);
								// Steps back so that the segment which shifted into index i is
								// examined next.
								i--;
							}
						}
					}else if(state == Point.STATE.ON){
						if(i != (buf.Count-1)){
							ArrayList stroke_next = buf[i + 1] as ArrayList;
							// There is no step back here, so the merged segment, now at index i,
							// is not measured again.
							buf.RemoveAt(i);
							stroke_next.InsertRange(0,stroke);
						}
					}
				}
			}
		}

		//DIVIDE_PIXEL間隔で特異点を打つ
		static void DividingStrokes(ArrayList buf, bool oneStroke, bool oneKakusu) {
			ArrayList buf_tmp = buf.Clone() as ArrayList;
			buf.Clear();

			// oneStroke inserts a two-point bridge from each stroke's OFF end to the first point
			// of the following segment, so pen-up moves are resampled too.
			if(oneStroke){
				ArrayList buff_tmp = new ArrayList ();
				for(int i = 0; i < buf_tmp.Count; i++){
					ArrayList stroke = buf_tmp [i] as ArrayList;
					buff_tmp.Add (stroke);
					if(i < buf_tmp.Count - 1){
						Point p_now = stroke [stroke.Count-1] as Point;
						if(p_now.state == Point.STATE.OFF){
							stroke = buf_tmp [i + 1] as ArrayList;
							Point p_first = stroke [0] as Point;
							stroke = new ArrayList ();
							stroke.Add (p_now);
							stroke.Add (p_first);
							buff_tmp.Add (stroke);
						}
					}
				}
				buf_tmp = buff_tmp;
			}

			float[] buff;
			float rate;
			int[] distances;
			int distance;
			Point p_before;
			Point p_after;
			Point p_next;

			ArrayList stroke_divided = null;

			bool firstPoint = false;
			foreach(ArrayList stroke in buf_tmp) {
				// distances holds cumulative rounded lengths, and buff holds each one as a
				// fraction of the total. Example: points (0,0), (30,0) and (48,0) give distances
				// 0, 30 and 48 and fractions 0, 0.625 and 1.
				distances = new int[stroke.Count];
				distances[0] = 0;
				int sum = 0;
				for(int i = 0; i < stroke.Count - 1; i++) {
					distance = Mathf.RoundToInt(Coord.Distance(stroke[i] as Point, stroke[i + 1] as Point));
					sum += distance;
					distances[i + 1] = sum;
				}

				buff = new float[stroke.Count];
				buff[0] = 0;
				for(int i = 1; i < buff.Length; i++) {
					buff[i] = (float)distances[i] / sum;
				}

				// A new output list starts only after a stroke has been closed. Otherwise the
				// segment's first point equals the previous segment's last point, which is already
				// in the list.
				if(!firstPoint) {
					stroke_divided = new ArrayList();
					p_next = stroke[0] as Point;
					stroke_divided.Add(p_next);
				}

				// Every inserted point takes the state of the segment's first point. Points on a
				// oneStroke bridge, which starts at an OFF point, therefore come out OFF.
				p_next = stroke[0] as Point;
				// loop - 1 points are inserted at equal fractions of the length. Example: a
				// straight segment 48 units long gives loop 3 and points at 16 and 32, followed by
				// the end point. When sum is 0 the fractions are NaN, but loop is then 1, so they
				// are never read.
				int loop = Mathf.Max(1, Mathf.RoundToInt(sum / (float)DIVIDE_PIXEL));
				for(int i = 1; i < loop; i++) {
					rate = (float)i / loop;
					for(int j = 1; j < buff.Length; j++) {
						if(buff[j] >= rate) {
							// Finds the first vertex at or past the target fraction and
							// interpolates linearly within the step that ends there.
							rate = (rate - buff[j - 1]) / (buff[j] - buff[j - 1]);
							p_before = stroke[j - 1] as Point;
							p_after = stroke[j] as Point;
							stroke_divided.Add(new Point(Mathf.Round(p_before.x + (p_after.x - p_before.x) * rate), Mathf.Round(p_before.y + (p_after.y - p_before.y) * rate), p_next.state));

							break;
						}
					}
				}

				p_next = stroke[stroke.Count - 1] as Point;
				stroke_divided.Add(p_next);

				// Segments ending ON continue the same output list, so the corner-split pieces of
				// one pen stroke are joined back together. With oneStroke, every segment and
				// bridge goes into a single list, which is added after the loop.
				firstPoint = (oneStroke || p_next.state == Point.STATE.ON) ? true : false;

				if(!firstPoint) {
					buf.Add(stroke_divided);
				}
			}

			if(oneStroke) {
				buf.Add(stroke_divided);

				// oneKakusu then marks every point ON except the last, leaving a single stroke
				// with no pen-up markers inside it.
				if(oneKakusu){
					for(int i=0;i<stroke_divided.Count;i++){
						p_before = stroke_divided [i] as Point;
						p_before.state = (i<stroke_divided.Count -1) ? Point.STATE.ON : Point.STATE.OFF;
					}
				}
			}
		}

		/// <summary>
		/// Returns the axis-aligned bounds of all points; for an empty list, width and height come
		/// out negative.
		/// </summary>
		public static Rect GetBoundBox(ArrayList points) {
			float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
			foreach(Point p in points) {
				if(p.x < minX) {
					minX = p.x;
				}
				if(p.y < minY) {
					minY = p.y;
				}

				if(p.x > maxX) {
					maxX = p.x;
				}
				if(p.y > maxY) {
					maxY = p.y;
				}
			}

			return new Rect(minX, minY, maxX - minX, maxY - minY);
		}

		/// <summary>
		/// Returns one box per OFF point, covering the points after the previous OFF point up to
		/// and including this one. Points after the last OFF point belong to no box.
		/// </summary>
		public static Rect[] GetBoundBoxies(ArrayList points) {
			int num = 0;
			foreach (var q in points) {
				if((q as Point).state == Point.STATE.OFF){
					num++;
				}

			}

			Rect[] _boundBoxies = new Rect[num];

			int count = 0;
			float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
			foreach (Point p in points) {
				if (p.x < minX) {
					minX = p.x;
				}
				if (p.y < minY) {
					minY = p.y;
				}

				if (p.x > maxX) {
					maxX = p.x;
				}
				if (p.y > maxY) {
					maxY = p.y;
				}

				if (p.state != Point.STATE.ON) {
					_boundBoxies [count] = new Rect (minX, minY, maxX - minX, maxY - minY);
					count++;

					minX = float.MaxValue;
					minY = float.MaxValue;
					maxX = float.MinValue;
					maxY = float.MinValue;
				}
			}

			return _boundBoxies;
		}

		/// <summary>
		/// Returns one entry per stroke, aligned by index. An entry is a two-item list of the
		/// stroke's first point and its OFF point, or null when count_check is set and the stroke
		/// has no points between them. Example: ON, ON, OFF gives label 1 and a pair; ON, OFF gives
		/// null.
		/// </summary>
		public static ArrayList GetStrokeEdges(ArrayList tegaki_points, bool count_check = true){
			ArrayList tegaki_edges = new ArrayList();
			ArrayList edges = null;
			Point.STATE state_old = Point.STATE.OFF;
			Point p_new;
			Point.STATE state_new;
			int label = 0;
			for(int i=0;i<tegaki_points.Count;i++){
				p_new = tegaki_points[i] as Point;
				state_new = p_new.state;
				if(state_old == Point.STATE.OFF && state_new == Point.STATE.ON){
					edges = new ArrayList();
					edges.Add (p_new);
					label = 0;
				}
				else if(state_old == Point.STATE.ON && state_new == Point.STATE.OFF){
					if(!count_check || label > 0){
						edges.Add (p_new);
						tegaki_edges.Add (edges);
					}else{
						tegaki_edges.Add (null);
					}
				}else{
					label++;
				}
				state_old = state_new;
			}

			return tegaki_edges;
		}

		/// <summary>
		/// Checks every pair of endpoints, where item 0 is a stroke's start and item 1 its end,
		/// over strokes present and non-null in both lists. With the default size of 60, endpoints
		/// at most 30 apart in otehon_edges must stay at most 60 apart in tegaki_edges, and those
		/// at least 120 apart must stay at least 60 apart. Pairs in between are not checked.
		/// Returns the first failing pair of tegaki points, or null.
		/// </summary>
		public static Point[] CheckStrokeEdges(ArrayList tegaki_edges, ArrayList otehon_edges, float size = 60){

			Point p_tegaki_1;
			Point p_tegaki_2;
			Point p_otehon_1;
			Point p_otehon_2;

			for(int i=0;i<otehon_edges.Count;i++){
				for(int j=0;j<2;j++){
					if(i <= tegaki_edges.Count - 1 && otehon_edges[i] != null && tegaki_edges[i] != null){
						p_otehon_1 = (otehon_edges [i] as ArrayList) [j] as Point;
						p_tegaki_1 = (tegaki_edges [i] as ArrayList) [j] as Point;

						for(int k=0;k<otehon_edges.Count;k++){
							for(int l=0;l<2;l++){
								if(!(i == k && j == l)){
									if(k <= tegaki_edges.Count - 1 && otehon_edges[k] != null && tegaki_edges[k] != null){
										p_otehon_2 = (otehon_edges [k] as ArrayList) [l] as Point;
										p_tegaki_2 = (tegaki_edges [k] as ArrayList) [l] as Point;

										float dis_otehon = Coord.Distance(p_otehon_1, p_otehon_2);
										float dis_tegaki = Coord.Distance(p_tegaki_1, p_tegaki_2);

										if(dis_otehon <= size/2){
											if(dis_tegaki > size){
												return new Point[]{p_tegaki_1, p_tegaki_2};
											}
										}else if(dis_otehon >= size*2){
											if(dis_tegaki < size){
												return new Point[]{p_tegaki_1, p_tegaki_2};
											}
										}
									}
								}
							}
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Returns one list per finished stroke, holding a square of side size * 2 centred on each
		/// of its points, the OFF point included; with the default size of 30, each square is 60 by
		/// 60. Consecutive OFF points are skipped, and points after the last OFF point are not
		/// returned.
		/// </summary>
		public static ArrayList GetStrokeBoxies(ArrayList tegaki_points, float size = 30){
			int _direction = 0;
			Point.STATE state_new;
			Point.STATE state_old = Point.STATE.OFF;
			object pixel_boxie = null;
			ArrayList stroke_boxie = new ArrayList();
			ArrayList pixel_boxies = new ArrayList();

			foreach(Point p_new in tegaki_points){
				state_new = p_new.state;
				if(!(state_old == Point.STATE.OFF && state_new == Point.STATE.OFF)){

					if(pixel_boxie == null){
						pixel_boxie = new Rect(p_new.x-size, p_new.y-size, (size*2), (size*2));
					}else{
						Rect newPixelArea = (Rect)pixel_boxie;

						int direction = 0;
						if(p_new.x < newPixelArea.xMin){
							direction = (p_new.y >= newPixelArea.yMin && p_new.y <= newPixelArea.yMax) ? 1 : 5;
						}else if(p_new.x > newPixelArea.xMax){
							direction = (p_new.y >= newPixelArea.yMin && p_new.y <= newPixelArea.yMax) ? 3 : 5;
						}else if(p_new.y < newPixelArea.yMin){
							direction = (p_new.x >= newPixelArea.xMin && p_new.x <= newPixelArea.xMax) ? 2 : 5;
						}else if(p_new.y > newPixelArea.yMax){
							direction = (p_new.x >= newPixelArea.xMin && p_new.x <= newPixelArea.xMax) ? 4 : 5;
						}
						direction = 5; //正方形
						if(direction == 5){
							stroke_boxie.Add(newPixelArea);
							_direction = 0;
							pixel_boxie = new Rect(p_new.x-size, p_new.y-size, (size*2), (size*2));
						}else if(_direction == 0 || direction==0 || _direction == direction){
							switch (direction) {
							case 0:
								switch (_direction) {
								case 1:
									if (newPixelArea.xMin > p_new.x - size) {
										newPixelArea.xMin = p_new.x - size;
									}
									break;
								case 3:
									if (newPixelArea.xMax < p_new.x + size) {
										newPixelArea.xMax = p_new.x + size;
									}
									break;
								case 2:
									if (newPixelArea.yMin > p_new.y - size) {
										newPixelArea.yMin = p_new.y - size;
									}
									break;
								case 4:
									if (newPixelArea.yMax < p_new.y + size) {
										newPixelArea.yMax = p_new.y + size;
									}
									break;
								}
								break;
							case 1:
								newPixelArea.xMin = p_new.x - size;
								break;
							case 3:
								newPixelArea.xMax = p_new.x + size;
								break;
							case 2:
								newPixelArea.yMin = p_new.y - size;
								break;
							case 4:
								newPixelArea.yMax = p_new.y + size;
								break;
							}
							if(direction != 0){
								_direction = direction;
							}
							pixel_boxie = newPixelArea;
						}else{
							stroke_boxie.Add(newPixelArea);
							_direction = 0;
							pixel_boxie = new Rect(p_new.x-size, p_new.y-size, (size*2), (size*2));
						}
					}
					// The OFF point's square completes the stroke's list, and the box state resets
					// for the next stroke.
					if (state_old == Point.STATE.ON && state_new == Point.STATE.OFF) {
						stroke_boxie.Add ((Rect)pixel_boxie);
						pixel_boxies.Add (stroke_boxie);
						_direction = 0;
						pixel_boxie = null;
						stroke_boxie = new ArrayList();
					}

					state_old = state_new;
				}
			}

			return pixel_boxies;
		}

		/// <summary>
		/// Returns true only when every stroke has at least one square overlapping a square of some
		/// other stroke. The overlap test is strict, so squares that only touch at an edge do not
		/// count. A single stroke gives false, and an empty list gives true.
		/// </summary>
		public static bool CheckStrokeBoxies(ArrayList pixel_boxies) {

			bool good = true;
			bool result;
			for(int i=0;i<pixel_boxies.Count;i++){
				ArrayList stroke_boxies1 = pixel_boxies [i] as ArrayList;

				result = false;
				for(int j=0;j<pixel_boxies.Count;j++){
					if(i != j){
						ArrayList stroke_boxies2 = pixel_boxies [j] as ArrayList;
						for(int k=0;k<stroke_boxies1.Count;k++){
							Rect rect1 = (Rect)stroke_boxies1[k];
							for(int l=0;l<stroke_boxies2.Count;l++){
								Rect rect2 = (Rect)stroke_boxies2[l];
								if (rect1.xMin < rect2.xMin + rect2.width
								    && rect2.xMin < rect1.xMin + rect1.width
								    && rect1.yMin < rect2.yMin + rect2.height
								    && rect2.yMin < rect1.yMin + rect1.height) {
									result = true;
									// Setting j, k and l to int.MaxValue - 1 ends all three loops
									// once each increments to int.MaxValue. The search for this
									// stroke stops at the first overlap.
									j = int.MaxValue-1;
									k = int.MaxValue-1;
									l = int.MaxValue-1;
								}
							}
						}
					}
				}

				if(!result){
					good = false;
					break;
				}
			}
			return good;
		}

		//prohibit checker
		public static Point[] CheckOnlineEdges(ArrayList tegaki_edges, ArrayList otehon_edges, float size = 20){
			// Checks four fixed y lines in the order top, center, center2, center3, for each
			// endpoint of each stroke present in both lists. If the otehon_edges endpoint lies
			// within size of a line and the matching tegaki_edges endpoint is more than distance
			// away from it, the tegaki point and its vertical projection onto that line are
			// returned. Null means no endpoint failed.
			float top = 203f+303f;
			float center = 253f;
			float center2 = 0;
			float center3 = -253f;
			float distance = 84.333336f;
			Point p_tegaki;
			Point p_otehon;
			for(int i=0;i<otehon_edges.Count;i++){
				for(int j=0;j<2;j++){
					if(i <= tegaki_edges.Count - 1 && otehon_edges[i] != null && tegaki_edges[i] != null){
						p_otehon = (otehon_edges [i] as ArrayList) [j] as Point;
						p_tegaki = (tegaki_edges [i] as ArrayList) [j] as Point;
						if(Mathf.Abs(p_otehon.y - top) <= size){
							if(Mathf.Abs(p_tegaki.y - top) > distance){
								return new Point[]{ p_tegaki, new Point(p_tegaki.x, top, p_tegaki.state) };
							}
						}
						if(Mathf.Abs(p_otehon.y - center) <= size){
							if(Mathf.Abs(p_tegaki.y - center) > distance){
								return new Point[]{ p_tegaki, new Point(p_tegaki.x, center, p_tegaki.state) };
							}
						}
						if(Mathf.Abs(p_otehon.y - center2) <= size){
							if(Mathf.Abs(p_tegaki.y - center2) > distance){
								return new Point[]{ p_tegaki, new Point(p_tegaki.x, center2, p_tegaki.state) };
							}
						}
						if(Mathf.Abs(p_otehon.y - center3) <= size){
							if(Mathf.Abs(p_tegaki.y - center3) > distance){
								return new Point[]{ p_tegaki, new Point(p_tegaki.x, center3, p_tegaki.state) };
							}
						}
					}
				}
			}

			return null;
		}
	}
}
