/*
 * Writes .cf, camera view and .3d files with MotionFiles and checks what the readers return:
 * header fields, unit scaling, point lookup, digitized coordinates, DLT projection and camera
 * position, frames, the extended block and files shorter than their counts.
 */
using System;
using System.Drawing;
using System.IO;
using com.taldaza.Common;
using Xunit;
using static com.taldaza.Tests.MotionFiles;

namespace com.taldaza.Tests
{
	/// <summary>
	/// .3d, .cf and camera view files (written here) read through part 001's readers; DLT projection.
	/// </summary>
	public class MotionFileTests
	{
		[Fact]
		public void ReadsViewAndProjectsThroughDlt()
		{
			DORTEBEXFileCf cf = new DORTEBEXFileCf(WriteCf(3));
			DORTEBEXFileView view = new DORTEBEXFileView(WriteView(0), cf);

			Assert.Equal(new object[] { "Jump test", (short)3, (short)10, "m", 1f }, new object[] { cf.Title, cf.PointCount, cf.ControlPointCount, cf.Unit, cf.ScalingFactor });
			// A label padded with spaces still finds point 1.
			Assert.Equal(1, cf.GetPointIndex(" HIP "));
			Assert.Equal(new object[] { "Leg", (byte)2, (byte)3, 12.5f }, new object[] { cf.Segments[0].Label, cf.Segments[0].JointNr1, cf.Segments[0].JointNr2, cf.Segments[0].Xmass });
			Assert.Equal(1.0f, cf.ControlPoints[8].Y);

			Assert.Equal(new object[] { "trial.cam1.avi", 3, 9 }, new object[] { view.VideoFile, view.FrameCount, view.ControlPointCount });
			Assert.Equal(new PointF(0.3f, 0.2f), new PointF(view.Points[0][2].X, view.Points[0][2].Y));
			Assert.True(view.Points[1][0].IsMissing);
			// Point 2 of frame 0 is (0.3, 0.2); in a 200x100 frame X is 0.3*200 = 60 and Y is (1 -
			// 0.2)*100 = 80, so Y is measured from the bottom edge.
			PointF d = view.GetPointDigitizedCoordinates(0, new Size(200, 100))[2];
			Assert.Equal(new[] { 60.0, 80.0 }, new[] { Math.Round(d.X, 3), Math.Round(d.Y, 3) });
			Assert.Equal(new PointF(0f, 100f), view.GetControlPointsDigitizedCoordinates(new Size(200, 100))[3]);

			// The missing control point (3) is left out of the fit, so it is projected where the camera sees it.
			for (int i = 0; i < Cp.Length; i++)
			{
				// Each control point, projected through the fitted DLT, must land where Project
				// puts it, to three decimals.
				Point2f uv = view.GetProjection(cf.ControlPoints[i]);
				Assert.Equal(Project(Cp[i]).X, uv.X, 3);
				Assert.Equal(Project(Cp[i]).Y, uv.Y, 3);
			}
			Point3f c = view.CameraPosition;
			// The camera position is compared after rounding to whole units.
			Assert.Equal(new[] { -1.0, -20.0, -3.0 }, new double[] { Math.Round(c.X), Math.Round(c.Y), Math.Round(c.Z) });
		}

		[Fact]
		public void DltNeedsSixControlPoints()
		{
			// With too few control points for a fit, there is no camera position, and projection
			// throws instead of returning a point.
			DORTEBEXFileCf cf = new DORTEBEXFileCf(WriteCf(3, 5));
			DORTEBEXFileView view = new DORTEBEXFileView(WriteView(0), cf);
			Assert.Null(view.CameraPosition);
			Assert.Throws<ApplicationException>(() => view.GetProjection(cf.ControlPoints[0]));
		}

		[Fact]
		public void FrameHeaderValue99DoesNotEndTheFrames()
		{
			// A frame header of 99 is read as data, so all three frames are still read.
			DORTEBEXFileView view = new DORTEBEXFileView(WriteView(99), new DORTEBEXFileCf(WriteCf(3)));
			Assert.Equal(3, view.FrameCount);
		}

		/// <summary>
		/// Each unit code gives a name and metres per unit; code 9 gives no name and a factor of 1.
		/// </summary>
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

		[Fact]
		public void Reads3dFrames()
		{
			DORTEBEXFile3d d = new DORTEBEXFile3d(Write3d(false));
			Assert.Equal(new object[] { (short)2, (short)3, (short)2 }, new object[] { d.PointCount, d.FrameCount, d.Dimension });
			// Times come from the file; the duration is last minus first: 1.04 - 1 = 0.04.
			Assert.Equal(new[] { 1f, 1.02f, 1.04f }, d.Time);
			Assert.Equal(0.04f, d.Duration, 5);
			Assert.Equal(new[] { 2f, 1f }, new[] { d.GetPointPositions(1)[2].X, d.GetPointPositions(1)[2].Y });
			// Without the extended block the positions are the raw ones, the same array.
			Assert.Same(d.PositionsRaw, d.Positions);
		}

		[Fact]
		public void Reads3dExtendedBlock()
		{
			DORTEBEXFile3d d = new DORTEBEXFile3d(Write3d(true));
			Assert.Equal(new[] { 1f, 1.05f, 1.1f }, d.Time);
			// With the extended block, positions (12) differ from the raw ones (2), and velocities
			// and accelerations are read as well.
			Assert.Equal(12f, d.GetPointPositions(1)[2].X);
			Assert.Equal(2f, d.PositionsRaw[1][2].X);
			Assert.Equal(new[] { 1f, 4f }, new[] { d.GetPointVelocities(0)[0].X, d.GetPointAccelerations(0)[0].X });
		}

		[Fact]
		public void Rejects3dShorterThanItsCounts()
		{
			// Counts that promise more than the file holds throw InvalidDataException.
			Assert.Throws<InvalidDataException>(() => new DORTEBEXFile3d(Write3d(false, 50)));
		}
	}
}
