/*
 * Scores how far apart strokes are with a windowed dynamic-programming alignment over their
 * segments; lower means closer. Each segment pair costs a weighted sum of start-point distance,
 * direction gap and an optional pen-state mismatch. The weights live in static fields that callers
 * overwrite.
 */
using System.Collections;
using UnityEngine;

namespace Stem
{
    public static class Matching
    {
        private const int INFINITY = 16777215;	// INF = 0xffffff
        private const int WINDOW_SIZE = 3;		// 傾斜平行四辺形

        // 総当りマッチング
        public static float Match(string alpha, ArrayList tegaki, ArrayList otehon)
        {
            // Strokes are paired by index, so otehon needs at least as many strokes as tegaki. No
            // strokes returns float.MaxValue, one returns its own score, and more return the mean.
            float sc = float.MaxValue;
            float sc_total = 0;
            for (int k = 0; k < tegaki.Count; k++)
            {
                sc = Match(tegaki[k] as ArrayList, otehon[k] as ArrayList);
                sc_total += sc;
            }
            if (tegaki.Count > 1)
            {
                sc = sc_total / tegaki.Count;
            }
            return sc;
        }

        // フリーオーダー用マッチング : 書き順制約なしで多角形ストローク同士をマッチングする
        public static float Match(ArrayList tegaki_pts, ArrayList otehon_pts)
        {
            // These are segment counts. A stroke with fewer than two points yields no segments, and
            // so no match.
            int n_tegaki = tegaki_pts.Count - 1;
            int mi_otehon = otehon_pts.Count - 1;
            int delta, div;
            // With 10 written and 4 model segments, delta = max(6, 3) = 6 and div = 3, so written
            // segment 8 is compared with model segments 2 to 4.
            if (n_tegaki > mi_otehon)
            {
                delta = Mathf.Max(n_tegaki - mi_otehon, WINDOW_SIZE);	// 解の候補数をWINDOW_SIZE個に制約
                div = WINDOW_SIZE;
            }
            else
            {
                delta = WINDOW_SIZE;
                div = Mathf.Max(mi_otehon - n_tegaki, WINDOW_SIZE);	// 解の候補数をWINDOW_SIZE個に制約
            }

            float[] gi = new float[mi_otehon + 1];
            for (int mi = 0; mi <= mi_otehon; mi++)
            {
                gi[mi] = INFINITY;
            }
            gi[0] = 0;

            int low, high;
            float gpw = INFINITY;
            float gp, gpu2, gpu;
            int k_tegaki = 0;

            // インプットのストロークを伸ばしてフリーオーダーストロークに近「似」
            for (int n = 1; n <= n_tegaki; n++)
            {
                if (n <= delta)
                {
                    low = 1;
                }
                else
                {
                    low = n - delta;
                }

                if ((n + div) >= mi_otehon)
                {
                    high = mi_otehon;
                }
                else
                {
                    high = n + div;
                }

                gpw = INFINITY;
                float gi_min = INFINITY;
                int j = low - 1;
                int j0 = low;	// 一時点退避
                int m;
                for (m = j0; m <= high; m++)
                {
                    float dist = Distance(
                        tegaki_pts[k_tegaki] as Point, tegaki_pts[k_tegaki + 1] as Point,
                        otehon_pts[j] as Point, otehon_pts[j + 1] as Point);
                    // gi holds the row above: gp extends the current row, gpu2 takes the diagonal
                    // from gi[m - 1] at double cost, and gpu comes from gi[m]. gi[m - 1] is
                    // overwritten only after being read, so the array becomes the current row as m
                    // advances.
                    gp = gpw + dist;
                    gpu2 = gi[m - 1] + 2 * dist;
                    gpu = gi[m] + dist;
                    gi[m - 1] = gpw;
                    gpw = Mathf.Min(gp, gpu2, gpu);
                    gi_min = Mathf.Min(gi_min, gpw);

                    j++;
                }
                gi[m - 1] = gpw;
                k_tegaki++;
            }

            // The last row always ends at column mi_otehon, so gpw is the full alignment cost;
            // dividing by the total segment count evens out stroke length.
            return gpw / (n_tegaki + mi_otehon);
        }

        public static int COORD_WEIGHT = 1;				// 座標長さ項の重み付け // - 1
        public static int KAKDO_WEIGHT = 1;				// 角度項の重み付け 1 // - 1
        public static int STATE_WEIGHT = 0;				// 角度項の重み付け ストローク情報
        /// <summary>
        /// Indexed by the two pen states: 0 when they are equal, 1 when they differ.
        /// </summary>
        public static int[,] STATE_TABLE = {{0, 1}, {1, 0}};

        private static float Distance(Point tegaki_pt1, Point tegaki_pt2, Point otehon_pt1, Point otehon_pt2)
        {
            float f0 = COORD_WEIGHT == 0 ? 0 : COORD_WEIGHT * Coord.Distance(tegaki_pt1, otehon_pt1);
            float f1 = KAKDO_WEIGHT == 0 ? 0 : KAKDO_WEIGHT * Nasukaku(tegaki_pt1, tegaki_pt2, otehon_pt1, otehon_pt2);
            float f2 = STATE_WEIGHT == 0 ? 0 : STATE_WEIGHT * STATE_TABLE[(int)tegaki_pt1.state, (int)otehon_pt1.state]; // 普通のDP
            return f0 + f1 + f2;
        }

        static float Nasukaku(Point tegaki_pt1, Point tegaki_pt2, Point otehon_pt1, Point otehon_pt2)
        {
            float f0 = Coord.Direction(tegaki_pt1, tegaki_pt2);
            float f1 = Coord.Direction(otehon_pt1, otehon_pt2);
            f0 = Mathf.Abs(f0 - f1);
            // The 360 wrap treats directions as degrees and takes the short way round: 350 against
            // 10 gives 340, returned as 20.
            return Mathf.Min(f0, 360.0F - f0);
        }
    }
}
