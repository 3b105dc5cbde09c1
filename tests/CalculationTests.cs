/*
 * Checks the program's numeric and conversion helpers against results worked out by hand:
 * descriptive statistics and t-tests, moving averages, a homography fitted to points from a known
 * projective map, spreadsheet formulas and the expression evaluator, colour-space round trips, and
 * enum descriptions read from XML. Each test builds its own inputs, and no state is shared between
 * tests beyond the read-only sample data.
 */
using System;
using System.Drawing;
using System.Xml;
using com.taldaza.Common;
using com.taldaza.Wizard;
using Xunit;

namespace com.taldaza.Tests
{
	public class StatisticsTests
	{
		/// <summary>
		/// Mean 5 and squared deviations summing to 32, so the sample standard deviation with n - 1
		/// = 7 is sqrt(32 / 7) ≈ 2.138.
		/// </summary>
		static readonly float[] Data = { 2, 4, 4, 4, 5, 5, 7, 9 };

		[Fact]
		public void MeanSdAndExtrema()
		{
			Assert.Equal(5f, Statistics.Mean(Data));
			Assert.Equal(Math.Sqrt(32.0 / 7), Statistics.StandardDeviation(Data), 5);
			// Coefficient of variation is standard deviation over mean: 2.138 / 5 ≈ 0.4276.
			Assert.Equal(0.4276, Statistics.CoefficientOfVariation(Data), 3);
			Assert.Equal(new[] { 2f, 9f }, new[] { Statistics.Minimum(Data), Statistics.Maximum(Data) });
			// The expected values show mixed ints, doubles and numeric strings being compared as
			// numbers, each result coming back as a double.
			Assert.Equal(new[] { -1.5, 7.0 }, new[] { Statistics.Minimum(new object[] { 3, -1.5, "7" }), Statistics.Maximum(new object[] { 3, -1.5, "7" }) });
		}

		[Fact]
		public void LocalExtremaOfTwoWaves()
		{
			float[] wave = new float[100];
			// With a period of 50 samples, the wave is -1 at i = 0 and 50 and +1 at i = 25 and 75.
			for (int i = 0; i < wave.Length; i++) wave[i] = (float)-Math.Cos(2 * Math.PI * i / 50);
			int[] time;
			float[] maxima = Statistics.LocalMaxima(wave, out time);
			// a peak counts only between an up- and a down-crossing of the mean, so the trough at 0 is left out
			Assert.Equal(new[] { 25, 75 }, time);
			Statistics.LocalMinima(wave, out time);
			Assert.Equal(new[] { 50 }, time);
			// Range of motion is the maximum minus the minimum, 1 - (-1) = 2.
			Assert.Equal(2f, Statistics.RangeOfMotion(wave), 2);
		}

		[Fact]
		public void OneSampleStudentT()
		{
			// mean 10, sd 4, n 16 against 8: t = 2, 15 degrees of freedom, one-tailed p = 0.032
			// at 95 % confidence (alpha 0.05) the critical t is the upper 5 % quantile
			Stats s = Statistics.StudentT(10, 4, 16, 8, 0.95);
			Assert.Equal(new object[] { 2.0, 15 }, new object[] { s.StudentT, s.DegreesOfFreedom });
			Assert.Equal(0.032, s.Probability, 3);
			Assert.Equal(1.753, s.StudentTQuantile, 3);
			// three degrees of freedom (n 4) take the small-sample branch of the quantile: 2.353
			Assert.Equal(2.353, Statistics.StudentT(10, 4, 4, 8, 0.95).StudentTQuantile, 3);
			Assert.True(s.NullHypothesis);
			// At 99 % confidence the critical t rises above 2, and the flag changes with it.
			Assert.False(Statistics.StudentT(10, 4, 16, 8, 0.99).NullHypothesis);
			// A confidence outside 0 to 1 yields -1 as the quantile instead of an exception.
			Assert.Equal(-1, Statistics.StudentT(10, 4, 16, 8, 1.5).StudentTQuantile);
		}

		[Fact]
		public void TwoSampleStudentTPoolsTheDeviations()
		{
			// Means 3 and 5, each sample with variance 2.5 and five values, so there are 5 + 5 - 2
			// = 8 degrees of freedom.
			Stats s = Statistics.StudentT(new float[] { 1, 2, 3, 4, 5 }, new float[] { 3, 4, 5, 6, 7 }, 0.95);
			// pooled sd sqrt(2.5); t = -2 / (sqrt(2.5) * sqrt(0.4)) = -2
			Assert.Equal(new object[] { -2.0, 8 }, new object[] { Math.Round(s.StudentT, 6), s.DegreesOfFreedom });
			Assert.Equal(0.0403, s.Probability, 3);
			Assert.False(s.NullHypothesis);
		}

		[Fact]
		public void MovingAverageClipsTheWindowAtTheEnds()
		{
			Assert.Equal(new[] { 0f, 1f, 1f, 1f, 0f }, Filter.MovingAverage(new float[] { 0, 0, 3, 0, 0 }, 3));
			// Width 5, index 1: the clipped window holds 3, 0, 0, 0, giving 0.75; the full window
			// at index 2 gives 6 / 5 = 1.2.
			Assert.Equal(new[] { 1f, 0.75f, 1.2f, 0.75f, 1f }, Filter.MovingAverage(new float[] { 3, 0, 0, 0, 3 }, 5));
			// With an even width of 2 each value comes back unchanged here.
			Assert.Equal(new[] { 3f, 0f }, Filter.MovingAverage(new float[] { 3, 0 }, 2));
		}
	}

	public class HomographyTests
	{
		// image (u, v) -> world: x = (0.01u + 0.002v - 1) / h, y = (0.001u + 0.012v - 2) / h, h = 0.0001u + 0.0002v + 1
		static PointF ToWorld(float u, float v)
		{
			// The shared denominator h makes the map projective rather than affine, so the fitted
			// homography must model perspective.
			float h = 0.0001f * u + 0.0002f * v + 1;
			return new PointF((0.01f * u + 0.002f * v - 1) / h, (0.001f * u + 0.012f * v - 2) / h);
		}

		[Fact]
		public void CalibratedFromSixPointsMapsBothWays()
		{
			PointF[] image = { new PointF(0, 0), new PointF(640, 0), new PointF(0, 480), new PointF(640, 480), new PointF(320, 100), new PointF(100, 300) };
			PointF[] world = Array.ConvertAll(image, p => ToWorld(p.X, p.Y));
			// The constructor takes world points first and image points second.
			Homography h = new Homography(world, image);

			PointF w = h.ImageToWorld(new Point(200, 250));
			Assert.Equal(ToWorld(200, 250).X, w.X, 4);
			Assert.Equal(ToWorld(200, 250).Y, w.Y, 4);
			PointF back = h.WorldToImage(w);
			Assert.Equal(200f, back.X, 2);
			Assert.Equal(250f, back.Y, 2);
			// The array overload maps every world point and keeps the input order.
			Assert.Equal(image[3].X, h.WorldToImage(world)[3].X, 2);
		}

		[Fact]
		public void RefusesWithoutCalibration()
		{
			Assert.Throws<ApplicationException>(() => new Homography().ImageToWorld(1f, 1f));
			Assert.Throws<ApplicationException>(() => new Homography().WorldToImage(1f, 1f));
			// A null world array is rejected at construction, while a null array passed to the
			// mapping just yields null.
			Assert.Throws<ArgumentException>(() => new Homography(null, new PointF[4]));
			Assert.Null(new Homography().ImageToWorld((PointF[])null));
		}
	}

	public class SpreadSheetTests
	{
		const string P = "http://www.taldaza.com/dortebex/wizard/protocol";

		[Fact]
		public void FormulaOverARangeOfCells()
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml("<p:spreadsheet xmlns:p='" + P + "'><p:row><p:cell value='1'/><p:cell value='2'/><p:cell value='6'/></p:row>"
				+ "<p:row><p:cell expression='sum(R0C0:R0C2)/3 + max(R0C1, 4) * (1 - R0C0)'/><p:cell id='total' expression='R1C0 * 2'/><p:cell id='mistake' expression='100/*R0C0'/></p:row></p:spreadsheet>");
			SpreadSheet sheet = new SpreadSheet(doc.DocumentElement);
			// Refresh evaluates the formulas; the reads below expect values that have already been
			// computed.
			sheet.Refresh();
			Assert.Equal(3.0, ((SpreadSheetCell)sheet.Cells["R1C0"]).Value);
			Assert.Equal(6.0, ((SpreadSheetCell)sheet.Cells["total"]).Value);
			// A mistake in a formula becomes the cell's text.
			Assert.Equal("Unknown term '' in expression: 100/*1", ((SpreadSheetCell)sheet.Cells["mistake"]).Value);
		}

		[Theory]
		[InlineData("2+3*4", 14)]
		[InlineData("(2+3)*4 - 8/2/2", 18)]
		[InlineData("-2*-3", 6)]
		[InlineData("avg(1,2,3,4) + average(2)", 4.5)]
		[InlineData("min(5,max(1,3),2)", 2)]
		[InlineData("1.5E+3/3", 500)]
		public void EvaluatesArithmeticAndFunctions(string expression, double value)
		{
			ExpressionEvaluator e = new ExpressionEvaluator();
			e.Expression = expression;
			Assert.Equal(value, e.Evaluate());
		}

		[Theory]
		[InlineData("sum(1,2")]
		[InlineData("2 3")]
		[InlineData("R1C1+1")]
		[InlineData("twice(4)")]
		public void RejectsMalformedExpressions(string expression)
		{
			ExpressionEvaluator e = new ExpressionEvaluator();
			e.Expression = expression;
			Assert.Throws<ApplicationException>(() => e.Evaluate());
		}

		[Fact]
		public void UnknownFunctionsGoToTheAdditionalFunctionHandler()
		{
			ExpressionEvaluator e = new ExpressionEvaluator();
			// The handler gets the function name and its evaluated arguments: twice(4) = 8, plus 1
			// is 9.
			e.AdditionalFunction += (name, args) => name == "twice" ? 2 * (double)args[0] : 0.0;
			e.Expression = "twice(4) + 1";
			Assert.Equal(9.0, e.Evaluate());
		}
	}

	public class ColorAndEnumTests
	{
		[Fact]
		public void LabAndYuvRoundTrips()
		{
			Color[] colors = { Color.FromArgb(255, 0, 0), Color.FromArgb(12, 200, 90), Color.FromArgb(250, 250, 250), Color.FromArgb(30, 30, 120) };
			foreach (Color c in colors)
			{
				Color lab = ColorLab.FromRGB(c).ToRGB();
				Color yuv = ColorYUV.FromArgb(c).Color;
				// Lab is allowed 1 unit of drift per channel and YUV 3, since each round trip
				// rounds back to bytes.
				Assert.True(Math.Abs(lab.R - c.R) <= 1 && Math.Abs(lab.G - c.G) <= 1 && Math.Abs(lab.B - c.B) <= 1, c + " -> Lab -> " + lab);
				Assert.True(Math.Abs(yuv.R - c.R) <= 3 && Math.Abs(yuv.G - c.G) <= 3 && Math.Abs(yuv.B - c.B) <= 3, c + " -> YUV -> " + yuv);
			}
			// White is the reference white: lightness 100 and no colour.
			ColorLab white = ColorLab.FromRGB(Color.White);
			Assert.Equal(new[] { 100.0, 0, 0 }, new[] { Math.Round(white.L, 1), Math.Round(white.A, 1), Math.Round(white.B, 1) });
			ColorXYZ red = ColorXYZ.FromRGB(Color.Red);
			// These are the red column of the standard sRGB-to-XYZ matrix on a 0 to 1 scale.
			Assert.Equal(new[] { 0.4124, 0.2127, 0.0193 }, new[] { Math.Round(red.X, 4), Math.Round(red.Y, 4), Math.Round(red.Z, 4) });
		}

		[Theory]
		[InlineData("Cubic Spline", FilterAlgorithm.CubicSpline)]
		[InlineData("quinticspline", FilterAlgorithm.QuinticSpline)]
		[InlineData("no such filter", FilterAlgorithm.DigitalFilter)]
		public void FilterReadsItsAlgorithmByNameOrDescription(string text, FilterAlgorithm expected)
		{
			XmlDocument doc = new XmlDocument();
			// The attribute matches a description or a name in any case, and an unknown text falls
			// back to DigitalFilter.
			doc.LoadXml("<filter algorithm='" + text + "'/>");
			Filter f = new Filter();
			f.XmlElement = doc.DocumentElement;
			Assert.Equal(expected, f.Algorithm);
		}

		[Fact]
		public void EnumItemsCarryDescriptions()
		{
			Assert.Equal("Quintic Spline", EnumConverter.GetDescription(FilterAlgorithm.QuinticSpline));
			Assert.Equal("Local", EnumConverter.GetDescription(Documentation.Local));
			Assert.Equal(Documentation.Local, EnumConverter.GetValueFromName(typeof(Documentation), "local"));
			Assert.Null(EnumConverter.GetValue(typeof(Documentation), "elsewhere"));
			var items = EnumConverter.GetEnumItems(typeof(FilterAlgorithm));
			// The items come in declaration order, and each one prints its description.
			Assert.Equal(3, items.Count);
			Assert.Equal("Cubic Spline", items[1].ToString());
			Assert.Equal(FilterAlgorithm.CubicSpline, ((EnumItem)items[1]).Value);
		}
	}
}
