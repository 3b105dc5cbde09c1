// Stand-in for the math types of Managed DirectX 9 (Microsoft.DirectX: Matrix, Vector3, Plane), with the members
// the program calls. They compute for real as Direct3D does: row vectors (v' = v * M), left-handed coordinates.
using System;

namespace Microsoft.DirectX
{
	/// <summary>
	/// A vector of three floats.
	/// </summary>
	public struct Vector3
	{
		public float X, Y, Z;

		public Vector3(float x, float y, float z)
		{
			X = x;
			Y = y;
			Z = z;
		}

		/// <summary>
		/// Scales the vector to length 1; a zero vector stays zero.
		/// </summary>
		public void Normalize()
		{
			float length = (float)Math.Sqrt(X * X + Y * Y + Z * Z);
			if (length == 0)
				return;
			X /= length;
			Y /= length;
			Z /= length;
		}
	}

	/// <summary>
	/// The plane a*x + b*y + c*z + d = 0.
	/// </summary>
	public struct Plane
	{
		public float A, B, C, D;

		public Plane(float a, float b, float c, float d)
		{
			A = a;
			B = b;
			C = c;
			D = d;
		}
	}

	/// <summary>
	/// A 4x4 matrix applied to row vectors. new Matrix() is all zeros.
	/// </summary>
	public struct Matrix
	{
		public float M11, M12, M13, M14;
		public float M21, M22, M23, M24;
		public float M31, M32, M33, M34;
		public float M41, M42, M43, M44;

		public static Matrix Identity
		{
			get
			{
				Matrix m = new Matrix();
				m.M11 = m.M22 = m.M33 = m.M44 = 1;
				return m;
			}
		}

		/// <summary>
		/// Replaces this matrix with this * m (m applies after this).
		/// </summary>
		public void Multiply(Matrix m)
		{
			this = this * m;
		}

		/// <summary>
		/// Makes this matrix the reflection about the plane (normalised first).
		/// </summary>
		public void Reflect(Plane p)
		{
			float n = (float)Math.Sqrt(p.A * p.A + p.B * p.B + p.C * p.C);
			float a = p.A / n, b = p.B / n, c = p.C / n, d = p.D / n;
			M11 = 1 - 2 * a * a; M12 = -2 * b * a; M13 = -2 * c * a; M14 = 0;
			M21 = -2 * a * b; M22 = 1 - 2 * b * b; M23 = -2 * c * b; M24 = 0;
			M31 = -2 * a * c; M32 = -2 * b * c; M33 = 1 - 2 * c * c; M34 = 0;
			M41 = -2 * a * d; M42 = -2 * b * d; M43 = -2 * c * d; M44 = 1;
		}

		/// <summary>
		/// Rotation about the x axis by angle radians (clockwise looking along +x toward the origin, left-handed).
		/// </summary>
		public static Matrix RotationX(float angle)
		{
			float c = (float)Math.Cos(angle), s = (float)Math.Sin(angle);
			Matrix m = Identity;
			m.M22 = c; m.M23 = s;
			m.M32 = -s; m.M33 = c;
			return m;
		}

		/// <summary>
		/// Rotation about the y axis by angle radians.
		/// </summary>
		public static Matrix RotationY(float angle)
		{
			float c = (float)Math.Cos(angle), s = (float)Math.Sin(angle);
			Matrix m = Identity;
			m.M11 = c; m.M13 = -s;
			m.M31 = s; m.M33 = c;
			return m;
		}

		public static Matrix Translation(Vector3 v)
		{
			Matrix m = Identity;
			m.M41 = v.X; m.M42 = v.Y; m.M43 = v.Z;
			return m;
		}

		/// <summary>
		/// Left-handed perspective projection from a vertical field of view (radians), aspect (width/height) and the
		/// near and far planes; depth maps to 0..1.
		/// </summary>
		public static Matrix PerspectiveFovLH(float fieldOfViewY, float aspectRatio, float znearPlane, float zfarPlane)
		{
			float yScale = 1 / (float)Math.Tan(fieldOfViewY / 2);
			Matrix m = new Matrix();
			m.M11 = yScale / aspectRatio;
			m.M22 = yScale;
			m.M33 = zfarPlane / (zfarPlane - znearPlane);
			m.M34 = 1;
			m.M43 = -znearPlane * zfarPlane / (zfarPlane - znearPlane);
			return m;
		}

		public static Matrix operator *(Matrix a, Matrix b)
		{
			Matrix r;
			r.M11 = a.M11 * b.M11 + a.M12 * b.M21 + a.M13 * b.M31 + a.M14 * b.M41;
			r.M12 = a.M11 * b.M12 + a.M12 * b.M22 + a.M13 * b.M32 + a.M14 * b.M42;
			r.M13 = a.M11 * b.M13 + a.M12 * b.M23 + a.M13 * b.M33 + a.M14 * b.M43;
			r.M14 = a.M11 * b.M14 + a.M12 * b.M24 + a.M13 * b.M34 + a.M14 * b.M44;
			r.M21 = a.M21 * b.M11 + a.M22 * b.M21 + a.M23 * b.M31 + a.M24 * b.M41;
			r.M22 = a.M21 * b.M12 + a.M22 * b.M22 + a.M23 * b.M32 + a.M24 * b.M42;
			r.M23 = a.M21 * b.M13 + a.M22 * b.M23 + a.M23 * b.M33 + a.M24 * b.M43;
			r.M24 = a.M21 * b.M14 + a.M22 * b.M24 + a.M23 * b.M34 + a.M24 * b.M44;
			r.M31 = a.M31 * b.M11 + a.M32 * b.M21 + a.M33 * b.M31 + a.M34 * b.M41;
			r.M32 = a.M31 * b.M12 + a.M32 * b.M22 + a.M33 * b.M32 + a.M34 * b.M42;
			r.M33 = a.M31 * b.M13 + a.M32 * b.M23 + a.M33 * b.M33 + a.M34 * b.M43;
			r.M34 = a.M31 * b.M14 + a.M32 * b.M24 + a.M33 * b.M34 + a.M34 * b.M44;
			r.M41 = a.M41 * b.M11 + a.M42 * b.M21 + a.M43 * b.M31 + a.M44 * b.M41;
			r.M42 = a.M41 * b.M12 + a.M42 * b.M22 + a.M43 * b.M32 + a.M44 * b.M42;
			r.M43 = a.M41 * b.M13 + a.M42 * b.M23 + a.M43 * b.M33 + a.M44 * b.M43;
			r.M44 = a.M41 * b.M14 + a.M42 * b.M24 + a.M43 * b.M34 + a.M44 * b.M44;
			return r;
		}
	}
}
