using System;

namespace com.taldaza.Common
{
	/// <summary>
	/// Direct Linear Transformation: the camera model of one view, fitted by least squares
	/// from control points known in 3D space and digitised in the view.
	/// </summary>
	public class DLT
	{
		// The 11 DLT coefficients L1..L11 (null when too few control points were digitised)
		private double[] _l = null;

		/// <summary>
		/// Position of the camera's projection centre in 3D space, or null when not calibrated.
		/// </summary>
		public Point3f CameraPosition
		{
			get
			{
				if (_l == null) return null;

				// The centre is the point that all rays pass through:
				// [L1 L2 L3; L5 L6 L7; L9 L10 L11] * P = -[L4; L8; 1]
				IMatrix a = new Matrix(3, 3);
				IMatrix b = new Matrix(3, 1);
				for (int i = 0; i < 3; i++)
				{
					a[0, i] = _l[i];
					a[1, i] = _l[4 + i];
					a[2, i] = _l[8 + i];
				}
				b[0, 0] = -_l[3];
				b[1, 0] = -_l[7];
				b[2, 0] = -1;
				IMatrix p = a.Solve(b);
				return new Point3f((float) p[0, 0], (float) p[1, 0], (float) p[2, 0]);
			}
		}

		/// <summary>
		/// Fit the DLT from pairs of control points (paired by index). Pairs with a missing
		/// point are skipped; at least 6 pairs are needed to calibrate.
		/// </summary>
		/// <param name="controlPoints3d">Control points in 3D space</param>
		/// <param name="controlPoints2d">The same control points digitised in the view</param>
		public DLT(Point3f[] controlPoints3d, Point2f[] controlPoints2d)
		{
			int n = Math.Min(controlPoints3d.Length, controlPoints2d.Length);
			int count = 0;
			for (int i = 0; i < n; i++)
				if (IsPair(controlPoints3d[i], controlPoints2d[i])) count++;
			if (count < 6) return;

			IMatrix L = new Matrix(count * 2, 11);
			IMatrix C = new Matrix(count * 2, 1);
			int j = 0;
			for (int i = 0; i < n; i++)
			{
				if (!IsPair(controlPoints3d[i], controlPoints2d[i])) continue;
				Point3f p = controlPoints3d[i];
				float u = controlPoints2d[i].U;
				float v = controlPoints2d[i].V;

				L[j, 0] = p.X; L[j, 1] = p.Y; L[j, 2] = p.Z; L[j, 3] = 1;
				L[j, 8] = -u * p.X; L[j, 9] = -u * p.Y; L[j, 10] = -u * p.Z;
				C[j, 0] = u;
				++j;
				L[j, 4] = p.X; L[j, 5] = p.Y; L[j, 6] = p.Z; L[j, 7] = 1;
				L[j, 8] = -v * p.X; L[j, 9] = -v * p.Y; L[j, 10] = -v * p.Z;
				C[j, 0] = v;
				++j;
			}

			IMatrix coefficients = L.Solve(C);
			_l = new double[11];
			for (int i = 0; i < 11; i++)
				_l[i] = coefficients[i, 0];
		}

		/// <summary>
		/// Project a point in 3D space on the view.
		/// </summary>
		/// <param name="p">Point in 3D space</param>
		/// <returns>The point in view coordinates (the units of the digitised control points)</returns>
		public Point2f GetProjection(Point3f p)
		{
			if (_l == null)
				throw new ApplicationException("DLT not calibrated");

			double h = _l[8] * p.X + _l[9] * p.Y + _l[10] * p.Z + 1;
			double u = (_l[0] * p.X + _l[1] * p.Y + _l[2] * p.Z + _l[3]) / h;
			double v = (_l[4] * p.X + _l[5] * p.Y + _l[6] * p.Z + _l[7]) / h;
			return new Point2f((float) u, (float) v);
		}

		private static bool IsPair(Point3f p, Point2f q)
		{
			return !p.IsMissing && !q.IsMissing;
		}
	}
}
