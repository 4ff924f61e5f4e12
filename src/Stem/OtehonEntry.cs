/*
 * A model letter stored as a flat point list where a point with state OFF closes a stroke, and
 * kakusu counts those points. GetStrokes and GetReverseStrokes split the list into strokes and
 * fill long segments with points from DivideSegment, straight or along a quarter ellipse; the
 * reverse version runs each stroke from end to start. Clone and Load build entries through
 * AddPoint, so kakusu stays in step with the points.
 */
using System.Collections;
using UnityEngine;
using Generic = System.Collections.Generic;
using System.Xml;
using System;

namespace Stem
{
    public class OtehonEntry
    {
        public enum JUDGE
        {
            NONE,
            OK,
            NO,
            S2,
        }

        public JUDGE judge { get; private set; }

        public string alpha { get; private set; }

        public ArrayList points { get; private set; }

        public int kakusu { get; private set; }

        public OtehonEntry(string alpha, JUDGE judge = JUDGE.NONE)
        {
            this.alpha = alpha;
            this.judge = judge;
            this.points = new ArrayList();
            this.kakusu = 0;
        }

        public void AddPoint(OtehonPoint pt)
        {
            points.Add(pt);
            if (pt.state == Point.STATE.OFF)
            {
                kakusu++;
            }
        }

        public ArrayList GetStrokes(bool oneStroke = false, bool oneKakusu = false)
        {
            ArrayList strokes = new ArrayList();
            if (points.Count == 0)
            {
                return strokes;
            }
            ArrayList stroke = new ArrayList();
            // Each stroke starts with a copy of its first point. For each later point, the filler
            // points go in first, carrying the previous point's state, then a copy of the point
            // itself.
            OtehonPoint otehonPt1 = points[0] as OtehonPoint;
            stroke.Add(Point.Clone(otehonPt1));
            for (int n = 1; n < points.Count; n++)
            {
                OtehonPoint otehonPt2 = points[n] as OtehonPoint;
                ArrayList divs = DivideSegment(otehonPt1, otehonPt2);
                while (divs.Count > 0)
                {
                    Coord c = divs[0] as Coord;
                    divs.RemoveAt(0);
                    stroke.Add(new Point(Mathf.Round(c.x), Mathf.Round(c.y), otehonPt1.state));
                }

                stroke.Add(Point.Clone(otehonPt2));
                otehonPt1 = otehonPt2;
                // A non-ON point ends the stroke, and n++ makes the next point start a fresh one
                // so no segment spans the pen-up gap. A trailing stroke not ending on such a point
                // is not added, and a single-point entry yields nothing unless oneStroke is set.
                if (!oneStroke && otehonPt1.state != Point.STATE.ON)
                {
                    strokes.Add(stroke);
                    if (n == points.Count - 1)
                    {
                        break;
                    }
                    n++; // next
                    otehonPt1 = points[n] as OtehonPoint;
                    stroke = new ArrayList();
                    stroke.Add(Point.Clone(otehonPt1));
                }
            }

            // With oneStroke every point, gaps included, forms one stroke; oneKakusu then leaves
            // only the last point OFF.
            if (oneStroke)
            {
                strokes.Add(stroke);
                if (oneKakusu)
                {
                    for (int n = 0; n < stroke.Count; n++)
                    {
                        Point pt = stroke[n] as Point;
                        pt.state = n < stroke.Count - 1 ? Point.STATE.ON : Point.STATE.OFF;
                    }
                }
            }

            return strokes;
        }

        public ArrayList GetReverseStrokes(bool oneStroke = false, bool oneKakusu = false)
        {
            ArrayList strokes = new ArrayList();
            if (points.Count == 0)
            {
                return strokes;
            }
            ArrayList stroke = new ArrayList();
            OtehonPoint otehonPt1 = points[0] as OtehonPoint;
            // Inserting at the front reverses the stroke: the original end leads as ON and the
            // original start, added first, ends it as OFF. Filler points put at index 0 one by one
            // also come out reversed.
            stroke.Add(Point.Clone(otehonPt1, Point.STATE.OFF));
            for (int n = 1; n < points.Count; n++)
            {
                OtehonPoint otehonPt2 = points[n] as OtehonPoint;
                ArrayList divs = DivideSegment(otehonPt1, otehonPt2);
                while (divs.Count > 0)
                {
                    Coord c = divs[0] as Coord;
                    divs.RemoveAt(0);
                    stroke.Insert(0, new Point(Mathf.Round(c.x), Mathf.Round(c.y), otehonPt1.state));
                }

                stroke.Insert(0, Point.Clone(otehonPt2, Point.STATE.ON));
                otehonPt1 = otehonPt2;
                // The split tests the source point's state, not the state given to the copy.
                if (!oneStroke && otehonPt1.state != Point.STATE.ON)
                {
                    strokes.Add(stroke);
                    if (n == points.Count - 1)
                    {
                        break;
                    }
                    n++; // next
                    otehonPt1 = points[n] as OtehonPoint;
                    stroke = new ArrayList();
                    stroke.Add(Point.Clone(otehonPt1, Point.STATE.OFF));
                }
            }

            if (oneStroke)
            {
                strokes.Add(stroke);
                if (oneKakusu)
                {
                    for (int n = 0; n < stroke.Count; n++)
                    {
                        Point pt = stroke[n] as Point;
                        pt.state = n < stroke.Count - 1 ? Point.STATE.ON : Point.STATE.OFF;
                    }
                }
            }

            return strokes;
        }

        public static Rect GetBoundBox(ArrayList strokes)
        {
            float minX = float.MaxValue;
            float minY = float.MaxValue;
            float maxX = float.MinValue;
            float maxY = float.MinValue;

            foreach (ArrayList stroke in strokes)
            {
                foreach (Point pt in stroke)
                {
                    if (pt.x < minX) minX = pt.x;
                    if (pt.y < minY) minY = pt.y;
                    if (pt.x > maxX) maxX = pt.x;
                    if (pt.y > maxY) maxY = pt.y;
                }
            }
            return new Rect(minX, minY, maxX - minX, maxY - minY);
        }

        public static Rect[] GetBoundBoxies(ArrayList strokes)
        {
            Rect[] rects = new Rect[strokes.Count];
            for (int n = 0; n < strokes.Count; n++)
            {
                ArrayList stroke = strokes[n] as ArrayList;
                float minX = float.MaxValue;
                float minY = float.MaxValue;
                float maxX = float.MinValue;
                float maxY = float.MinValue;

                foreach (Point pt in stroke)
                {
                    if (pt.x < minX) minX = pt.x;
                    if (pt.y < minY) minY = pt.y;
                    if (pt.x > maxX) maxX = pt.x;
                    if (pt.y > maxY) maxY = pt.y;
                }
                rects[n] = new Rect(minX, minY, maxX - minX, maxY - minY);
            }
            return rects;
        }

        static ArrayList DivideSegment(OtehonPoint p1, OtehonPoint p2)
        {
            // Roughly one part per 16 units, at least one: a distance of 50 gives round(3.125) = 3
            // parts, so fillers at 1/3 and 2/3. Any distance under 24 gives no fillers.
            int n_div = Mathf.Max(1, Mathf.RoundToInt(Coord.Distance(p1, p2) / 16f));
            ArrayList divs = new ArrayList();
            // An axis-aligned segment stays straight, because a zero width or height would flatten
            // the ellipse.
            if (p1.curve == OtehonPoint.CURVE.NONE || p1.x == p2.x || p1.y == p2.y)
            {
                for (int s = 1; s < n_div; s++)
                {
                    float p = (float)s / n_div;
                    float x = p1.x + (p2.x - p1.x) * p;
                    float y = p1.y + (p2.y - p1.y) * p;
                    divs.Add(new Coord(x, y));
                }
            }
            else
            {
                Coord center = new Coord(0, 0);
                float from = 0;
                float to = 0;
                float width = Mathf.Abs(p2.x - p1.x);
                float height = Mathf.Abs(p2.y - p1.y);
                // The center sits at a corner of the segment's box, and the angles make the sweep
                // run from p1 to p2. For TYPE1 from (0, 0) to (10, 10), the center is (10, 0) and
                // the sweep runs from 180 to 90: at 180 the point is (0, 0), at 90 it is (10, 10).
                switch (p1.curve)
                {
                    case OtehonPoint.CURVE.TYPE1:
                        center = new Coord(p2.x, p1.y);
                        from = (p1.x < p2.x) ? 180 : (p1.y < p2.y) ? 0 : 360;
                        to = (p1.y < p2.y) ? 90 : 270;
                        break;

                    case OtehonPoint.CURVE.TYPE2:
                        center = new Coord(p1.x, p2.y);
                        from = (p1.y < p2.y) ? 270 : 90;
                        to = (p1.x < p2.x) ? ((p1.y < p2.y) ? 360 : 0) : 180;
                        break;
                }
                for (int s = 1; s < n_div; s++)
                {
                    float p = (float)s / n_div;
                    // The angle is swept linearly, then converted to radians.
                    p = (from + (to - from) * p) * Coord.Deg2Rad;
                    float x = Mathf.Cos(p) * width + center.x;
                    float y = Mathf.Sin(p) * height + center.y;
                    divs.Add(new Coord(x, y));
                }
            }

            return divs;
        }

        //--------------------------------
        public static OtehonEntry Clone(OtehonEntry src)
        {
            OtehonEntry dst = new OtehonEntry(src.alpha, src.judge);
            for (int n = 0; n < src.points.Count; n++)
            {
                dst.AddPoint(OtehonPoint.Clone(src.points[n] as OtehonPoint));
            }
            return dst;
        }

        public static OtehonEntry Load(XmlNode node)
        {
            XmlNodeList childs = node.ChildNodes;
            // judge is parsed as an integer and cast to JUDGE; each child node becomes one point.
            OtehonEntry dst = new OtehonEntry(node.Attributes["alpha"].Value, (JUDGE)(Int32.Parse(node.Attributes["judge"].Value)));
            foreach (XmlNode child in childs)
            {
                dst.AddPoint(OtehonPoint.Load(child));
            }
            return dst;
        }
    }
}
