using System;
using System.Drawing;

using com.taldaza.Common;

namespace com.taldaza.Wizard
{
	/// <summary> The calibration half of the reference plane. </summary>
	public partial class DrawGrid
	{
		/// <summary>
		/// Rebuilds the world corners from Width and Height in the order of the image corners:
		/// (0,0), (Width,0), (Width,Height), (0,Height).
		/// </summary>
		private void InitializeWorldPoints()
		{
			xy = new PointF[]
				{
					new PointF(0, 0),
					new PointF(Width, 0),
					new PointF(Width, Height),
					new PointF(0, Height)
				};
		}

		/// <summary>
		/// Calibrates the homography so that each image corner maps to its world corner. The
		/// first call (from the constructor) finds no homography yet and makes one. While three
		/// corners lie on one line the system is singular; the last calibration is kept then, and
		/// Paint shows such a shape as invalid.
		/// </summary>
		private void Calibrate()
		{
			if (_homography == null)
				_homography = new Homography();

			PointF[] image = new PointF[_pa.Count];
			for (int n = 0; n < _pa.Count; n++)
				image[n] = (Point)_pa[n];

			try
			{
				_homography.Calibrate(xy, image);
			}
			catch (InvalidOperationException)
			{
			}
		}
	}
}
