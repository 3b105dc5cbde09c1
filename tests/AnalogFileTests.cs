/*
 * Checks that force plate trials read by DORTEBEXFileAnalog from a generated analog file give
 * known forces and moments. WriteAnalog fixes the calibration so each raw sample maps to a
 * predictable value, and each test varies plate type, channel count or marker. FloatNear lets the
 * float results match within a tolerance.
 */
using System;
using com.taldaza.Common;
using Xunit;

namespace com.taldaza.Tests
{
	/// <summary>
	/// Force plate trials read from an analog file written here.
	/// </summary>
	public class AnalogFileTests
	{
		/// <summary>
		/// One trial "Jump" of 2 samples per channel; A/D 0.005 V, home 2048, offsets 0.1 V, scale 100,
		/// moment unit code 0 (x 0.01). Channel c holds raw 2148 + 100 c, then 2048.
		/// </summary>
		internal static string WriteAnalog(int plateType, int toChannel, int marker = -2)
		{
			Bin b = new Bin().S(1).I(1400).At(444).F(0.005f).At(450);
			for (int i = 0; i < 16; i++) b.F(100);
			for (int i = 0; i < 16; i++) b.F(0.1f);
			b.At(968).S(0).At(994).S(plateType).At(1014).S(2048);
			b.At(1400).S(marker, marker).At(1408).T("Jump", 20).At(1444).I(2 * toChannel).At(1468).S(1, toChannel).At(1520);
			for (int c = 0; c < toChannel; c++) b.S(2148 + 100 * c, 2048);
			return b.Save("trial.ana");
		}

		[Fact]
		public void AmtiTrialGivesForcesAndMoments()
		{
			DORTEBEXFileAnalog a = new DORTEBEXFileAnalog(WriteAnalog(2, 6));
			a.SetTrial("Jump");
			Assert.Equal(new object[] { "Jump", 6, 2 }, new object[] { a.CurrentTrial.Name, a.CurrentTrial.ChannelCount, a.CurrentTrial.DataLength });
			// ((2148 - 2048) * 0.005 - 0.1) * 100 = 40; each channel adds 50
			Assert.Equal(new[] { 40f, 90f, 140f }, new[] { a.Forces[0].X, a.Forces[0].Y, a.Forces[0].Z }, new FloatNear(1e-3f));
			// Moments come from channels 3 to 5, which give 190, 240 and 290; times 0.01 these are
			// 1.9, 2.4 and 2.9.
			Assert.Equal(new[] { 1.9f, 2.4f, 2.9f }, new[] { a.Moments[0].X, a.Moments[0].Y, a.Moments[0].Z }, new FloatNear(1e-4f));
			// The second sample is raw 2048, so ((2048 - 2048) * 0.005 - 0.1) * 100 = -10.
			Assert.Equal(-10f, a.Forces[1].X, 3);
		}

		[Fact]
		public void KistlerTrialSumsChannels()
		{
			DORTEBEXFileAnalog a = new DORTEBEXFileAnalog(WriteAnalog(1, 8));
			// With eight channels, X sums channels 0 and 1 (130), Y sums channels 2 and 3 (330),
			// and Z sums channels 4 to 7 (1260).
			a.SetTrial(0);
			// channels give 40, 90, ... 390
			Assert.Equal(new[] { 130f, 330f, 1260f }, new[] { a.Forces[0].X, a.Forces[0].Y, a.Forces[0].Z }, new FloatNear(1e-2f));
			Assert.Equal(new[] { -2f, 12.6f, 12.6f }, new[] { a.Moments[0].X, a.Moments[0].Y, a.Moments[0].Z }, new FloatNear(1e-3f));
		}

		[Theory]
		[InlineData(1, 6, -2)]
		[InlineData(2, 6, 0)]
		public void RejectsTooFewChannelsOrMissingMarkers(int plateType, int toChannel, int marker)
		{
			// Either plate type 1 with six channels or plate type 2 with marker 0 instead of -2
			// must make SetTrial throw.
			DORTEBEXFileAnalog a = new DORTEBEXFileAnalog(WriteAnalog(plateType, toChannel, marker));
			Assert.Throws<Exception>(() => a.SetTrial(0));
		}
	}

	public class FloatNear : System.Collections.Generic.IEqualityComparer<float>
	{
		private readonly float _tolerance;
		public FloatNear(float tolerance) { _tolerance = tolerance; }
		public bool Equals(float x, float y) { return Math.Abs(x - y) <= _tolerance; }
		/// <summary>
		/// A constant hash sends every pair on to Equals, so values within the tolerance count as
		/// equal.
		/// </summary>
		public int GetHashCode(float x) { return 0; }
	}
}
