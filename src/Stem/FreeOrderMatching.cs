/*
 * Pairs the strokes of a handwritten letter with the strokes of stored model letters regardless of
 * writing order, and grades the letter's vertical placement. GetEntries gathers model entries up
 * to a stroke count, GetOtehons turns each into a FreeOrderOtehon through MakeOtehon, and
 * MakeOtehon scores every written stroke against every model stroke in both directions with
 * Matching.Match before choosing pairings. MakeOtehon overwrites the static weights in Matching,
 * so every later Matching call sees them. Line4 compares a written rectangle with a reference band
 * and returns a FreeOrderResult code.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Stem
{
    public static class FreeOrderMatching
    {
        /// <summary>
        /// Match reads only element 0 of each array, and the Dictionary indexer throws
        /// KeyNotFoundException for a letter with no entry.
        /// </summary>
        static public Dictionary<string, int[]> Thresholds = new Dictionary<string, int[]>();

        static public void LoadThresholds(string xml)
        {
        }

        static public void SaveThresholds(string path)
        {
        }

        /// <summary>
        /// Matching scores are distances, so lower is closer: 40.5 against a threshold of 41
        /// passes, while 41 against 41 fails.
        /// </summary>
        static public bool Match(string alpha, float match)
        {
            return match < Thresholds[alpha][0];
        }

        static public int Line4(string alpha, Rect oteRect, Rect srcRect)
        {
            // The band runs from 0 to 506 with 253 between, and the descender value works out to
            // 253 - 506 = -253; unlisted letters keep the full 0..506 band.
            float otehonMin = 0;
            float otehonMax = 506;
            float otehonBase = 253;
            float otehonDescender = otehonBase - otehonMax;
            float judgeLower = otehonMin;
            float judgeUpper = otehonMax;

            // The first group is judged between 0 and 253 and the second between -253 and 253; "i"
            // and "t" get the first band and "j" the second.
            switch (alpha)
            {
                case "a":
                case "c":
                case "e":
                case "m":
                case "n":
                case "o":
                case "r":
                case "s":
                case "u":
                case "v":
                case "w":
                case "x":
                case "z":
                    judgeUpper = otehonBase;
                    break;
                case "g":
                case "p":
                case "q":
                case "y":
                    judgeUpper = otehonBase;
                    judgeLower = otehonDescender;
                    break;
                case "i":
                case "t":
                    judgeUpper = otehonBase;
                    break;
                case "j":
                    judgeUpper = otehonBase;
                    judgeLower = otehonDescender;
                    break;
                default:
                    break;
            }

            // The band only ever widens to cover the model rectangle: a model "a" whose top
            // reaches 270 raises the upper limit from 253 to 270.
            if (oteRect.yMin < judgeLower)
            {
                judgeLower = oteRect.yMin;
            }

            if (oteRect.yMax > judgeUpper)
            {
                judgeUpper = oteRect.yMax;
            }

            // This tolerance equals 253 / 3; an edge within it of its limit counts as in place.
            float pixMin = 84f + (1f / 3f);

            bool upperOver = srcRect.yMax > judgeUpper + pixMin;
            bool upperLess = srcRect.yMax < judgeUpper - pixMin;
            bool lowerOver = srcRect.yMin > judgeLower + pixMin;
            bool lowerLess = srcRect.yMin < judgeLower - pixMin;

            // Each edge falls into one of three zones, giving nine codes. For "a" with its model
            // inside 0..253, a written rectangle from -100 to 260 has its top within 253 ± 84.3
            // and its bottom below -84.3, so lowerLess holds and the result is
            // RESULT_LINE4_LOWER_OVER.
            if (upperOver)
            {
                if (lowerOver)
                {
                    return FreeOrderResult.RESULT_LINE4_UPPER_ZURE;
                }
                else if (lowerLess)
                {
                    return FreeOrderResult.RESULT_LINE4_YSIZE_OVER;
                }
                else {
                    return FreeOrderResult.RESULT_LINE4_UPPER_OVER;
                }
            }
            else if (upperLess)
            {
                if (lowerOver)
                {
                    return FreeOrderResult.RESULT_LINE4_YSIZE_LESS;
                }
                else if (lowerLess)
                {
                    return FreeOrderResult.RESULT_LINE4_LOWER_ZURE;
                }
                else {
                    return FreeOrderResult.RESULT_LINE4_UPPER_LESS;
                }
            }
            else {
                if (lowerOver)
                {
                    return FreeOrderResult.RESULT_LINE4_LOWER_LESS;
                }
                else if (lowerLess)
                {
                    return FreeOrderResult.RESULT_LINE4_LOWER_OVER;
                }
                else {
                    return FreeOrderResult.RESULT_LINE4_OK;
                }
            }
        }

        //--------------------------------
        static public ArrayList GetEntries(string alpha, OtehonModels models, int kakusu)
        {
            // Queries stroke counts 1 to kakusu in turn, so the result is ordered by stroke count
            // and excludes JUDGE.NONE entries; a kakusu of 0 or less, or an unknown letter, gives
            // an empty list.
            ArrayList entries = new ArrayList();
            for (int k = 1; k <= kakusu; k++)
            {
                ArrayList items = models.GetEntries(alpha, k);
                if (items != null && items.Count > 0)
                {
                    entries.AddRange(items);
                }
            }
            return entries;
        }

        /// <summary>
        /// Every item must be an OtehonEntry, because the foreach casts each one.
        /// </summary>
        static public ArrayList GetOtehons(string alpha, ArrayList entries, TegakiEntry tegaki)
        {
            ArrayList otohons = new ArrayList();

            foreach (OtehonEntry entry in entries)
            {
                FreeOrderOtehon otehon = MakeOtehon(entry, tegaki);
                otehon.Judge = entry.judge;
                otohons.Add(otehon);
            }
            return otohons;
        }

        /// <summary>
        /// Each pair of written and model stroke is scored twice, against the model stroke as drawn
        /// (order 0) and reversed (order 1). Each result goes into both the written stroke's row
        /// and the model stroke's column, so the two views share objects and Enabled flags.
        /// </summary>
        static private FreeOrderOtehon MakeOtehon(OtehonEntry otehon, TegakiEntry tegaki)
        {
            ArrayList otehonStrokes = otehon.GetStrokes(false, false);

            ArrayList[] otehons = new ArrayList[] {
                otehonStrokes,
                otehon.GetReverseStrokes(false, false),
            };

            ArrayList strokes = tegaki.GetStrokes(OtehonEntry.GetBoundBox(otehonStrokes), false, false, true, true, true, true);
            ArrayList tegakis = strokes;

            // These are static, so they also apply to every later call: the coordinate and angle
            // terms count once each, and the pen-state term is dropped.
            Matching.COORD_WEIGHT = 1;	// 座標 // 1
            Matching.KAKDO_WEIGHT = 1;	// 角度 // 1
            Matching.STATE_WEIGHT = 0;  // ストーク情報
            int n_man = strokes.Count; // -- まんなか。
            int n_oto = otehonStrokes.Count; // -- 模範

            // マッチング値を計算して貯めておく
            ArrayList matchings_man = new ArrayList();	// 書き順
            for (int man = 0; man < n_man; man++)
            {
                matchings_man.Add(new ArrayList());
            }

            ArrayList matchings_oto = new ArrayList();	// 自由部首順
            for (int oto = 0; oto < n_oto; oto++)
            {
                matchings_oto.Add(new ArrayList());
            }

            // 各マッチング値をマッチング
            ArrayList matchings_tmp;
            ArrayList matchings_tmp2;
            for (int man = 0; man < n_man; man++)
            {
                matchings_tmp = matchings_man[man] as ArrayList;

                for (int oto = 0; oto < n_oto; oto++)
                {
                    matchings_tmp2 = matchings_oto[oto] as ArrayList;

                    for (int order = 0; order < 2; order++)
                    {
                        strokes = tegakis[man] as ArrayList;
                        otehonStrokes = otehons[order][oto] as ArrayList;

                        FreeOrderStroke stroke_matching = new FreeOrderStroke();
                        stroke_matching.TegakiIndex = man;	// man = tegaki
                        stroke_matching.OtehonIndex = oto;	// oto = otehon
                        stroke_matching.OtehonOrder = order; // order = otehon
                        stroke_matching.Tegaki = strokes;
                        stroke_matching.Otehon = otehonStrokes;
                        stroke_matching.Match = Matching.Match(strokes, otehonStrokes);
                        matchings_tmp.Add(stroke_matching);
                        matchings_tmp2.Add(stroke_matching);
                    }
                }
            }

            FreeOrderStroke[] strokes_sorted = new FreeOrderStroke[n_man];
            for (int man = 0; man < n_man; man++)
            {
                strokes_sorted[man] = null;
            }
            // Works through the model strokes in order; a column's candidates are tried from best
            // to worst. A candidate is taken only when it also sorts first in its written stroke's
            // row, and taking it disables that whole row and column.
            FreeOrderStrokeSort methodSort = new FreeOrderStrokeSort();
            for (int oto = 0; oto < n_oto; oto++)
            {
                matchings_tmp2 = matchings_oto[oto] as ArrayList;
                // Example: W0 forward 5, W0 reversed 9, W1 forward 7, W1 reversed 3 against one
                // model stroke sort to 3, 5, 7, 9; W1 reversed is also first in its row, so W1
                // takes the model stroke reversed.
                matchings_tmp2.Sort(methodSort);

                for (int n = 0; n < matchings_tmp2.Count; n++)
                {
                    FreeOrderStroke stroke_matching = matchings_tmp2[n] as FreeOrderStroke;
                    matchings_tmp = matchings_man[stroke_matching.TegakiIndex] as ArrayList;
                    matchings_tmp.Sort(methodSort);
                    int idx = matchings_tmp.IndexOf(stroke_matching);
                    if (idx == 0) {	// 自分が一番最適なマッチングだった場合
                        strokes_sorted[stroke_matching.TegakiIndex] = stroke_matching;
                        foreach (FreeOrderStroke item in matchings_tmp)
                        {
                            item.Enabled = false;
                        }
                        foreach (FreeOrderStroke item in matchings_tmp2)
                        {
                            item.Enabled = false;
                        }
                        break;
                    }
                }
            }

            // Unassigned written strokes take the head of their sorted row: the best enabled
            // candidate, or the lowest score if all are disabled. In the example, W0 then gets the
            // forward match at 5. Several written strokes can share one model stroke, and at least
            // one model stroke is needed, or [0] throws.
            for (int man = 0; man < n_man; man++)
            {
                FreeOrderStroke stroke = strokes_sorted[man];
                if (stroke == null)
                {
                    matchings_tmp = matchings_man[man] as ArrayList;
                    matchings_tmp.Sort(methodSort);
                    stroke = strokes_sorted[man] = matchings_tmp[0] as FreeOrderStroke;
                }
            }
            ArrayList resStrokes = new ArrayList();
            for (int man = 0; man < n_man; man++)
            {
                if (strokes_sorted[man] != null)
                {
                    resStrokes.Add(strokes_sorted[man]);
                }
            }

            return new FreeOrderOtehon(resStrokes);
        }

    }

    /// <summary>
    /// TegakiIndex and OtehonIndex locate this pairing in MakeOtehon's row and column lists, and
    /// OtehonOrder is 0 for the model stroke as drawn and 1 for it reversed.
    /// </summary>
    public class FreeOrderStroke
    {
        public ArrayList Tegaki;
        public ArrayList Otehon;
        public bool Enabled = true;
        public int TegakiIndex = -1;	// man
        public int OtehonIndex = -1;	// oto
        public int OtehonOrder = -1;
        public float Match = float.NaN;
    }

    public class FreeOrderStrokeSort : IComparer
    {
        /// <summary>
        /// Enabled candidates come before disabled ones, then lower Match first. A NaN Match is
        /// neither lower nor higher, so it compares equal.
        /// </summary>
        public int Compare(System.Object x, System.Object y)
        {
            FreeOrderStroke a = x as FreeOrderStroke;
            FreeOrderStroke b = y as FreeOrderStroke;
            if (a.Enabled && !b.Enabled)
            {
                return -1;
            }
            if (!a.Enabled && b.Enabled)
            {
                return 1;
            }
            if (a.Match < b.Match)
            {
                return -1;
            }
            if (a.Match > b.Match)
            {
                return 1;
            }
            return 0;
        }
    }

    /// <summary>
    /// Strokes[i] holds the pairing chosen for written stroke i.
    /// </summary>
    public class FreeOrderOtehon
    {
        public FreeOrderStroke[] Strokes;
        public OtehonEntry.JUDGE Judge;

        /// <summary>
        /// Tegaki and Otehon stay null here, and GetOtehonEntry and GetTegakiEntry enumerate them.
        /// </summary>
        public FreeOrderOtehon(int size)
        {
            Strokes = new FreeOrderStroke[size];
            for (int n = 0; n < size; n++)
            {
                Strokes[n] = new FreeOrderStroke();
            }
        }

        public FreeOrderOtehon(ArrayList strokes)
        {
            int size = strokes.Count;
            Strokes = new FreeOrderStroke[size];
            for (int n = 0; n < size; n++)
            {
                Strokes[n] = strokes[n] as FreeOrderStroke;
            }
        }

        /// <summary>
        /// Follows written-stroke order, so a reversed match adds its points reversed; curves
        /// become NONE, and AddPoint recounts strokes from OFF states.
        /// </summary>
        public OtehonEntry GetOtehonEntry(string alpha = null)
        {
            OtehonEntry otehon = new OtehonEntry(alpha);
            foreach (FreeOrderStroke stroke in Strokes)
            {
                ArrayList otehon_pts = stroke.Otehon;
                foreach (Point pt in otehon_pts)
                {
                    otehon.AddPoint(new OtehonPoint(pt.x, pt.y, pt.state, OtehonPoint.CURVE.NONE));
                }
            }
            return otehon;
        }

        public TegakiEntry GetTegakiEntry()
        {
            TegakiEntry otehon = new TegakiEntry();
            foreach (FreeOrderStroke stroke in Strokes)
            {
                ArrayList pts = stroke.Tegaki;
                foreach (Point pt in pts)
                {
                    otehon.AddPoint(pt.x, pt.y, pt.state);
                }
            }
            return otehon;
        }
    }

    /// <summary>
    /// Line4 returns codes 0 to 8; it never returns RESULT_LINE4_NG.
    /// </summary>
    public class FreeOrderResult
    {
        public const int RESULT_LINE4_OK = 0;
        public const int RESULT_LINE4_YSIZE_OVER = 1;
        public const int RESULT_LINE4_YSIZE_LESS = 2;
        public const int RESULT_LINE4_UPPER_ZURE = 3;
        public const int RESULT_LINE4_UPPER_OVER = 4;
        public const int RESULT_LINE4_UPPER_LESS = 5;
        public const int RESULT_LINE4_LOWER_ZURE = 6;
        public const int RESULT_LINE4_LOWER_OVER = 7;
        public const int RESULT_LINE4_LOWER_LESS = 8;
        public const int RESULT_LINE4_NG = 9;

        public ArrayList Otehon;

        public ArrayList Tegaki;
        public ArrayList Sample;
        public bool Touch;
        public ArrayList Boxies;
        public Point[] Points;
        public int Line4;
        public int Soten;

        public OtehonEntry.JUDGE Judge;
        /// <summary>
        /// Starts at the largest float, so any computed score compares as better.
        /// </summary>
        public float Match = float.MaxValue;
    }
}
