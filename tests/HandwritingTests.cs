/*
 * Checks free-order handwriting matching against the models read from data/otehon.xml beside the
 * test binary. DrawnL builds a 23-point stroke, and Score runs it through FreeOrderMatching's
 * entries and candidates and returns the first stroke's Match value; lower is closer, as the asL <
 * asO check shows.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

namespace Stem.Tests
{
	/// <summary>Handwriting matching against model letters read from a model file.</summary>
	public class HandwritingTests
	{
		static OtehonModels Models()
		{
			OtehonModels models = new OtehonModels();
			models.Load(File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "data", "otehon.xml")));
			return models;
		}

		/// <summary>An "l" a little slanted, from y0 up to y0+506, drawn downwards or upwards.</summary>
		static TegakiEntry DrawnL(float y0, bool up = false)
		{
			TegakiEntry tegaki = new TegakiEntry();
			// n runs 0 to 22, so y steps by 23 from 0 to 506; x is 400 + y / 40 in integer
			// division, drifting 12 pixels over the height (506 / 40 = 12). Only the last point is
			// OFF, which ends the stroke.
			for (int n = 0; n <= 22; n++)
			{
				int y = up ? n * 23 : 506 - n * 23;
				tegaki.AddPoint(400 + y / 40, y0 + y, n == 22 ? Point.STATE.OFF : Point.STATE.ON);
			}
			return tegaki;
		}

		static float Score(OtehonModels models, string alpha, TegakiEntry tegaki)
		{
			ArrayList entries = FreeOrderMatching.GetEntries(alpha, models, tegaki.kakusu);
			FreeOrderOtehon otehon = FreeOrderMatching.GetOtehons(alpha, entries, tegaki)[0] as FreeOrderOtehon;
			Assert.Equal(OtehonEntry.JUDGE.OK, otehon.Judge);
			return otehon.Strokes[0].Match;
		}

		[Fact]
		public void ADrawnLMatchesLBetterThanOAndSitsOnTheLines()
		{
			OtehonModels models = Models();
			TegakiEntry l = DrawnL(0);

			float asL = Score(models, "l", l), upwards = Score(models, "l", DrawnL(0, true)), asO = Score(models, "o", l);
			Assert.True(asL < asO, asL + " against " + asO);
			// With a threshold of 20 for both letters, both l scores pass and the o score is
			// refused.
			FreeOrderMatching.Thresholds["l"] = FreeOrderMatching.Thresholds["o"] = new[] { 20 };
			Assert.True(FreeOrderMatching.Match("l", asL) && FreeOrderMatching.Match("l", upwards));
			Assert.False(FreeOrderMatching.Match("o", asO));
			// A stroke of one point (no segment) is no match at all, not a perfect one.
			ArrayList dot = new ArrayList { new Point(400, 250, Point.STATE.OFF) };
			Assert.True(Matching.Match(dot, models.GetEntry("l", 0).GetStrokes()[0] as ArrayList) > asL);

			// Line4 compares the drawn bounding box with the model's: the stroke from y 0 gives
			// RESULT_LINE4_OK, and the same stroke raised by 200 gives RESULT_LINE4_UPPER_ZURE.
			Rect model = OtehonEntry.GetBoundBox(models.GetEntry("l", 0).GetStrokes());
			Assert.Equal(FreeOrderResult.RESULT_LINE4_OK, FreeOrderMatching.Line4("l", model, TegakiEntry.GetBoundBox(l.points)));
			Assert.Equal(FreeOrderResult.RESULT_LINE4_UPPER_ZURE, FreeOrderMatching.Line4("l", model, TegakiEntry.GetBoundBox(DrawnL(200).points)));
		}
	}
}
