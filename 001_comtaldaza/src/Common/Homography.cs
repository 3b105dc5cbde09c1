using System;
using System.Drawing;


namespace com.taldaza.Common
{
	/// <summary>
	/// Planar mapping between image coordinates and world coordinates.
	/// </summary>
	//=================================================================================
	public class Homography
	{

		/// <summary>
		/// Get/Set distance units used in overall calibration process.  
		/// Default is meters.
		/// </summary>
		public DistanceUnits Units
		{
			get { return _units; }
			set { _units = value; }
		}
	

		/// <summary>
		/// Check if homography has been calibrated.
		/// </summary>
		public bool Calibrated
		{
			get { return _calibrated; }
		}
	

		private DistanceUnits _units = DistanceUnits.m;
		private bool _calibrated = false;

		// 3 x 3 matrix for image-to-world transformation
		private IMatrix _a = null;

		// 3 x 3 matrix for world-to-image transformation
		private IMatrix _ai = null;


		/// <summary>
		/// Homography object
		/// </summary>
		public Homography()
		{
		}
	

		/// <summary>
		/// Create and calibrate homography object.
		/// </summary>
		/// <param name="world">World coordinates for calibration points</param>
		/// <param name="image">Image coordinates for calibration points</param>
		public Homography(PointF[] world, PointF[] image)
		{
			// Calibrate throws ArgumentException if either point array is null.
			Calibrate(world, image);
		}
	
		/// <summary>
		/// Calibrate homography.
		/// </summary>
		/// <param name="world">World coordinates for calibration points</param>
		/// <param name="image">Image coordinates for calibration points</param>
		public void Calibrate(PointF[] world, PointF[] image)
		{
			if (world == null)
				throw new System.ArgumentException("No valid world control points");

			if (image == null)
				throw new ArgumentException("No valid image control points");

			// Allocate least squares equation matrices
			int n = world.Length;
			// Each point pair adds two rows for eight unknowns, because the bottom-right matrix
			// entry is fixed at 1. Four pairs give an 8 x 8 system. With fewer than four, the
			// normal matrix is singular.
			IMatrix L = new Matrix(n * 2, 8);
			IMatrix C = new Matrix(n * 2, 1);

			//=============================================
			// Constuct leat squares matrix equations
			//=============================================
			int p = 0;
			// image is read at the same indices as world, so it must hold at least as many points.
			for (int i = 0; i < n; i++)
			{
				float x = world[i].X;
				float y = world[i].Y;

				float u = image[i].X;
				float v = image[i].Y;

				// Push equation into matrices
				int j = p * 2;
				// This row is x = (a*u + b*v + c) / (g*u + h*v + 1) multiplied out: a*u + b*v + c
				// - g*u*x - h*v*x = x.
				L[j, 0] = u;
				L[j, 1] = v;
				L[j, 2] = 1;
				L[j, 3] = 0;
				L[j, 4] = 0;
				L[j, 5] = 0;
				L[j, 6] = -u * x;
				L[j, 7] = -v * x;
				C[j, 0] = x;

				++j;
				// Same form for y: d*u + e*v + f - g*u*y - h*v*y = y.
				L[j, 0] = 0;
				L[j, 1] = 0;
				L[j, 2] = 0;
				L[j, 3] = u;
				L[j, 4] = v;
				L[j, 5] = 1;
				L[j, 6] = -u * y;
				L[j, 7] = -v * y;
				C[j, 0] = y;

				++p;
			}
			
			//====================================
			// Solve using least squares method
			//====================================
			IMatrix lt = L.Transpose();
			// Normal equations (L^T L) p = L^T C. This is always an 8 x 8 system, however many
			// points are given.
			IMatrix ltl = lt.Multiply(L);
			IMatrix ltc = lt.Multiply(C);
			IMatrix p_matrix = ltl.Solve(ltc);


			// Populate 3 x 3 mapping matrix 
			// from UV to XY coordinates.
			_a = new Matrix(3, 3);
			_a[0, 0] = p_matrix[0, 0];
			_a[0, 1] = p_matrix[1, 0];
			_a[0, 2] = p_matrix[2, 0];

			_a[1, 0] = p_matrix[3, 0];
			_a[1, 1] = p_matrix[4, 0];
			_a[1, 2] = p_matrix[5, 0];

			_a[2, 0] = p_matrix[6, 0];
			_a[2, 1] = p_matrix[7, 0];
			// Fixed scale entry, the one left out of the eight unknowns.
			_a[2, 2] = 1;

			// Calculate inverse matrix for use in XY to UV transform.
			_ai = _a.Inverse;

			// Set only after both matrices are assigned, so no transform runs before the first
			// calibration completes.
			_calibrated = true;
		}
	
		/// <summary>
		/// Convert image coordinates to world coordinates.
		/// </summary>
		/// <param name="uv">array of image coordinates</param>
		/// <returns>World coordinates</returns>
		public PointF[] ImageToWorld(PointF[] uv)
		{
			if (uv == null) return null;

			// An empty array returns an empty array without checking calibration.
			PointF[] xy = new PointF[uv.Length];
			for (int i = 0; i < uv.Length; i++)
				xy[i] = ImageToWorld(uv[i]);

			return xy;
		}


		/// <summary>
		/// Transform image coordinates to world.
		/// </summary>
		/// <param name="uv">X/Y coordinate in image space</param>
		/// <returns>X/Y coordinate in world space</returns>
		public PointF ImageToWorld(Point uv)
		{
			// Integer pixel coordinates are widened to float.
			return ImageToWorld((float) uv.X, (float) uv.Y);
		}


		/// <summary>
		/// Transform image coordinates to world.
		/// </summary>
		/// <param name="uv">X/Y coordinate in image space</param>
		/// <returns>X/Y coordinate in world space</returns>
		public PointF ImageToWorld(PointF uv)
		{
			return ImageToWorld(uv.X, uv.Y);
		}


		/// <summary>
		/// Transform image coordinates to world.
		/// </summary>
		/// <param name="u">X coordinate in image space</param>
		/// <param name="v">Y coordinate in image space</param>
		/// <returns>X/Y coordinate in world space</returns>
		public PointF ImageToWorld(float u, float v)
		{
			if (!_calibrated)
				throw new ApplicationException("Homography not calibrated");

			// Create [u, v, 1] matrix
			IMatrix uv = new Matrix(3, 1);
			uv[0, 0] = u;
			uv[1, 0] = v;
			uv[2, 0] = 1;

			IMatrix xy_matrix = _a.Multiply(uv);

			float x = (float) xy_matrix[0, 0];
			float y = (float) xy_matrix[1, 0];
			float h = (float) xy_matrix[2, 0];

			// Divide by the homogeneous scale. Float division does not throw, so h of zero gives
			// an infinite or NaN point.
			return new PointF(x / h, y / h);
		}
	
		
		/// <summary>
		/// Transform world coordinates to image.
		/// </summary>
		/// <param name="xy">Array of world coordinates</param>
		/// <returns>Array of image coordinates</returns>
		public PointF[] WorldToImage(PointF[] xy)
		{
			if (xy == null) return null;

			PointF[] uv = new PointF[xy.Length];
			for (int i = 0; i < xy.Length; i++)
				uv[i] = WorldToImage(xy[i]);

			return uv;
		}


		/// <summary>
		/// Transform world coordinates to image.
		/// </summary>
		/// <param name="xy">X/Y coordinate in world space</param>
		/// <returns>X/Y coordinate in image space</returns>
		public PointF WorldToImage(PointF xy)
		{
			return WorldToImage(xy.X, xy.Y);
		}
	

		/// <summary>
		/// Transform world coordinates to image.
		/// </summary>
		/// <param name="x">X coordinate in world space</param>
		/// <param name="y">Y coordinate in world space</param>
		/// <returns>X/Y coordinate in image space</returns>
		public PointF WorldToImage(float x, float y)
		{
			if (!_calibrated)
				throw new ApplicationException("Homography not calibrated");

			// Create [x, y, 1] matrix
			IMatrix xy = new Matrix(3, 1);
			xy[0, 0] = x;
			xy[1, 0] = y;
			xy[2, 0] = 1;

			// Uses the inverse computed once in Calibrate. It changes only on recalibration.
			IMatrix uv_matrix = _ai.Multiply(xy);

			float u = (float) uv_matrix[0, 0];
			float v = (float) uv_matrix[1, 0];
			float h = (float) uv_matrix[2, 0];

			// Same homogeneous division as ImageToWorld. h of zero gives an infinite or NaN
			// result.
			return new PointF(u / h, v / h);
		}
	
	}
}
