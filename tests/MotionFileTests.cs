using System;
using System.Drawing;
using System.IO;
using com.taldaza.Common;
using Xunit;

namespace com.taldaza.Tests
{
	/// <summary>
	/// .3d, .cf and camera view files (written here) read through part 001's readers; DLT projection.
	/// </summary>
	public class MotionFileTests
	{
		// A camera as DLT coefficients L1..L11; its projection centre is (-1, -20, -3).
		static readonly double[] L = { 0.1, 0.02, 0, 0.5, 0, 0.01, 0.1, 0.5, 0, 0.05, 0 };
		static readonly float[][] Cp = { new float[] { 0, 0, 0 }, new float[] { 2, 0, 0 }, new float[] { 0, 2, 0 }, new float[] { 0, 0, 2 },
			new float[] { 2, 2, 0 }, new float[] { 2, 0, 2 }, new float[] { 0, 2, 2 }, new float[] { 2, 2, 2 }, new float[] { 1, 1, 1 }, new float[] { 1, 0, 2 } };

		static PointF Project(float[] p)
		{
			double h = L[8] * p[0] + L[9] * p[1] + L[10] * p[2] + 1;
			return new PointF((float)((L[0] * p[0] + L[1] * p[1] + L[2] * p[2] + L[3]) / h), (float)((L[4] * p[0] + L[5] * p[1] + L[6] * p[2] + L[7]) / h));
		}

		/// <summary>Body model: unit code, 10 control points in cm (2 decimals), 3 joints, 1 segment.</summary>
		static string WriteCf(int unit, int controlPoints = 10)
		{
			Bin b = new Bin().S(unit).At(12).S(2, controlPoints).T("Jump test", 78).At(176);
			for (int i = 0; i < controlPoints; i++) b.S(2, (int)(Cp[i][0] * 100), (int)(Cp[i][1] * 100), (int)(Cp[i][2] * 100));
			b.At(542).T("Head", 10).T("Hip", 10).T("Toe", 10).At(1150).S(1).At(1554).T("Leg", 10).B(2).B(3).F(12.5f, 0.4f, 0.3f);
			return b.Save("trial.cf");
		}

		/// <summary>Camera view (revision 3.20): control points (3 missing), 2 points x 3 frames, then -99 -99.</summary>
		static string WriteView(int headerX)
		{
			Bin b = new Bin().T("DORTEBEX VIEW", 16).B(32).At(90);
			for (int i = 0; i < 10; i++)
			{
				PointF uv = Project(Cp[i]);
				if (i == 3) b.S(0, 0, 0); else b.S(1, (int)Math.Round(uv.X * 9000), (int)Math.Round(uv.Y * 9000));
			}
			b.At(840).S(-3, -3).At(846).S(640, 480).T("trial.cam1.avi", 50).At(940);
			for (int f = 0; f < 3; f++)
				b.S(1, headerX, 40 * f, f, 1).S(1, 900 * (f + 1), 1800, 1, 0, 0);
			return b.S(-99, -99).Save("trial.1t");
		}

		[Fact]
		public void ReadsViewAndProjectsThroughDlt()
		{
			DORTEBEXFileCf cf = new DORTEBEXFileCf(WriteCf(3));
			DORTEBEXFileView view = new DORTEBEXFileView(WriteView(0), cf);

			Assert.Equal(new object[] { "Jump test", (short)3, (short)10, "m", 1f }, new object[] { cf.Title, cf.PointCount, cf.ControlPointCount, cf.Unit, cf.ScalingFactor });
			Assert.Equal(1, cf.GetPointIndex(" HIP "));
			Assert.Equal(new object[] { "Leg", (byte)2, (byte)3, 12.5f }, new object[] { cf.Segments[0].Label, cf.Segments[0].JointNr1, cf.Segments[0].JointNr2, cf.Segments[0].Xmass });
			Assert.Equal(1.0f, cf.ControlPoints[8].Y);

			Assert.Equal(new object[] { "trial.cam1.avi", 3, 9 }, new object[] { view.VideoFile, view.FrameCount, view.ControlPointCount });
			Assert.Equal(new PointF(0.3f, 0.2f), new PointF(view.Points[0][2].X, view.Points[0][2].Y));
			Assert.True(view.Points[1][0].IsMissing);
			PointF d = view.GetPointDigitizedCoordinates(0, new Size(200, 100))[2];
			Assert.Equal(new[] { 60.0, 80.0 }, new[] { Math.Round(d.X, 3), Math.Round(d.Y, 3) });
			Assert.Equal(new PointF(0f, 100f), view.GetControlPointsDigitizedCoordinates(new Size(200, 100))[3]);

			// The missing control point (3) is left out of the fit, so it is projected where the camera sees it.
			for (int i = 0; i < Cp.Length; i++)
			{
				Point2f uv = view.GetProjection(cf.ControlPoints[i]);
				Assert.Equal(Project(Cp[i]).X, uv.X, 3);
				Assert.Equal(Project(Cp[i]).Y, uv.Y, 3);
			}
			Point3f c = view.CameraPosition;
			Assert.Equal(new[] { -1.0, -20.0, -3.0 }, new double[] { Math.Round(c.X), Math.Round(c.Y), Math.Round(c.Z) });
		}

		[Fact]
		public void DltNeedsSixControlPoints()
		{
			DORTEBEXFileCf cf = new DORTEBEXFileCf(WriteCf(3, 5));
			DORTEBEXFileView view = new DORTEBEXFileView(WriteView(0), cf);
			Assert.Null(view.CameraPosition);
			Assert.Throws<ApplicationException>(() => view.GetProjection(cf.ControlPoints[0]));
		}

		[Fact]
		public void FrameHeaderValue99DoesNotEndTheFrames()
		{
			DORTEBEXFileView view = new DORTEBEXFileView(WriteView(99), new DORTEBEXFileCf(WriteCf(3)));
			Assert.Equal(3, view.FrameCount);
		}

		[Theory]
		[InlineData(1, "mm", 0.001f)]
		[InlineData(5, "in", 0.0254f)]
		[InlineData(6, "ft", 0.3048f)]
		[InlineData(9, "", 1f)]
		public void CfUnitGivesMetresPerUnit(int code, string name, float factor)
		{
			DORTEBEXFileCf cf = new DORTEBEXFileCf(WriteCf(code));
			Assert.Equal(name, cf.Unit);
			Assert.Equal(factor, cf.ScalingFactor);
		}

		/// <summary>.3d file: 2 points x 3 frames, optionally with the extended block (positions, velocities, accelerations).</summary>
		static string Write3d(bool extended, int frames = 3)
		{
			Bin b = new Bin().At(8).S(3).At(24).S(2, frames).F(0, 2, -1, 1, 0, 0);
			for (int f = 0; f < 3; f++)
			{
				b.S(0, 1000 + 20 * f);
				for (int p = 0; p < 2; p++) b.F(f, p, 0, 0).S(0);
			}
			if (extended)
			{
				b.At(2 * (30 + 3 * (2 + 2 * 9) + 2 * 6));
				for (int f = 0; f < 3; f++)
				{
					b.S(0, 1000 + 50 * f);
					for (int p = 0; p < 2; p++) b.F(f + 10, p, 0, 1, 2, 3, 4, 5, 6);
				}
			}
			return b.Save("trial.3d");
		}

		[Fact]
		public void Reads3dFrames()
		{
			DORTEBEXFile3d d = new DORTEBEXFile3d(Write3d(false));
			Assert.Equal(new object[] { (short)2, (short)3, (short)2 }, new object[] { d.PointCount, d.FrameCount, d.Dimension });
			Assert.Equal(new[] { 1f, 1.02f, 1.04f }, d.Time);
			Assert.Equal(0.04f, d.Duration, 5);
			Assert.Equal(new[] { 2f, 1f }, new[] { d.GetPointPositions(1)[2].X, d.GetPointPositions(1)[2].Y });
			Assert.Same(d.PositionsRaw, d.Positions);
		}

		[Fact]
		public void Reads3dExtendedBlock()
		{
			DORTEBEXFile3d d = new DORTEBEXFile3d(Write3d(true));
			Assert.Equal(new[] { 1f, 1.05f, 1.1f }, d.Time);
			Assert.Equal(12f, d.GetPointPositions(1)[2].X);
			Assert.Equal(2f, d.PositionsRaw[1][2].X);
			Assert.Equal(new[] { 1f, 4f }, new[] { d.GetPointVelocities(0)[0].X, d.GetPointAccelerations(0)[0].X });
		}

		[Fact]
		public void Rejects3dShorterThanItsCounts()
		{
			Assert.Throws<InvalidDataException>(() => new DORTEBEXFile3d(Write3d(false, 50)));
		}
	}
}
