using System;

namespace com.taldaza.Common
{
	/// <summary>
	/// A point in 3D space
	/// </summary>
	public class Point3f : BasePoint
	{
		float x = 0;
		float y = 0;
		float z = 0;
		 
		/// <summary>
		/// X coordinate
		/// </summary>
		public float X
		{
			get
			{
				return x;
			}
			set
			{
				x = value;
			}
		}
		/// <summary>
		/// Y coordinate
		/// </summary>
		public float Y
		{
			get
			{
				return y;
			}
			set
			{
				y = value;
			}
		}
		/// <summary>
		/// Z coordinate
		/// </summary>
		public float Z
		{
			get
			{
				return z;
			}
			set
			{
				z = value;
			}
		}
		public Point3f()
		{
		}
		/// <summary>
		/// Expects "x,y,z" split on commas, so numbers must not use a decimal comma. A failure
		/// keeps the coordinates already read and leaves the rest 0, so "1,2" gives (1, 2, 0).
		/// </summary>
		public Point3f(string xyz)
		{
			try
			{
				string[] tokens = xyz.Split(new char[]{','});
				this.x = Parser.ToFloat(tokens[0]);
				this.y = Parser.ToFloat(tokens[1]);
				this.z = Parser.ToFloat(tokens[2]);
			}
			catch {}
		}

		public Point3f(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
		
		public Point3f(Point3f point)
		{
			this.x = point.X;
			this.y = point.Y;
			this.z = point.Z;
		}

        /// <summary>
        /// Z is set to 0, placing the point in the XY plane.
        /// </summary>
        public Point3f(System.Drawing.Point point)
		{
			this.x = point.X;
			this.y = point.Y;
			this.z = 0;
		}

      public Point3f(System.Drawing.PointF point)
      {
        this.x = point.X;
        this.y = point.Y;
        this.z = 0;
      }
		public float Length
		{
			get
			{
				return (float)Math.Sqrt(this.X*this.X + Y*Y + Z*Z);
			}
		}
		/// <summary>
		/// Add a point to this and return the result
		/// </summary>
		/// <param name="p">The point you want to add</param>
		/// <returns>The result</returns>
		public Point3f Add(Point3f p)
		{
			return new Point3f(this.X + p.X, this.Y + p.Y, this.Z + p.Z);
		}
		/// <summary>
		/// Subtract a point from this one
		/// </summary>
		/// <param name="p">The point you want to subtract</param>
		/// <returns>The result</returns>
		public Point3f Sub(Point3f p)
		{
			return new Point3f(this.X - p.X, this.Y - p.Y, this.Z - p.Z);
		}
		/// <summary>
		/// Get a point that is a fraction along the line between two points 
		/// </summary>
		/// <param name="p">The point to interpolate to (fraction=1)</param>
		/// <param name="fraction">A number between 0 and 1 that indicates where the new point is with respect to 'this' and 'p'</param>
		/// <returns>The result</returns>
		public Point3f Interpolate(Point3f p, float fraction)
		{
			// Out-of-range fractions return this or p itself, not a copy, so changing the result
			// changes that point. From (0,0,0) to (10,0,0), a fraction of 0.3 gives (3,0,0).
			if (fraction < 0)
				return this;
			if (fraction > 1) 
				return p;
			else
				return new Point3f(this.X + fraction*(p.X - X), this.Y + fraction*(p.Y - Y), this.Z + fraction*(p.Z - Z));
		}
		/// <summary>
		/// compute cross product of this point with supplied point
		/// </summary>
		/// <param name="p">Other point for computing cross product</param>
		/// <returns>Cross product of this point with input point</returns>
		public Point3f Cross(Point3f p)
		{
			return new Point3f(this.Y*p.Z - this.Z*p.Y, this.Z*p.X - this.X*p.Z, this.X*p.y - this.Y*p.X);
		}
		/// <summary>
		/// compute the dot product of this point with supplied point
		/// </summary>
		/// <param name="p">Other point for computing dot product</param>
		/// <returns>Dot Product of this point with input point</returns>
		public float Dot(Point3f p)
		{
			return this.X*p.X + this.Y*p.Y + this.Z*p.Z;
		}
		public float AngleDegrees(Point3f p)
		{
			return (float)(180.0 * this.Angle(p) / Math.PI);
		}
		public float AngleDegrees2D(Point3f p, Point3f lookAt)
		{
			return (float)(180.0 * this.Angle2D(p, lookAt) / Math.PI);
		}
		public float AngleDegrees2D(Point3f p)
		{
			Point3f lookAt = new Point3f(0, 0, -1);
			return this.AngleDegrees2D(p, lookAt);
		}
		public float Angle(Point3f p)
		{
			// The result ranges from 0 to π. A zero-length vector, or rounding that pushes the
			// ratio past 1, makes Acos return NaN here; only Angle2D maps NaN to 0.
			float radians = (float)Math.Acos(Dot(p)/(this.Length * p.Length));
			return radians;
		}
		/// <summary>
		/// The magnitude is the full 3D angle; only the sign comes from the z of the cross product.
		/// Of lookAt only Z is read, and Z &gt;= 0 flips the sign. For (1,0,0) to (0,1,0) with the
		/// default lookAt (0,0,-1), cross z is 1, so the result is -π/2, or -90 degrees.
		/// </summary>
		public float Angle2D(Point3f p, Point3f lookAt)
		{
			float radians = (float)Math.Acos(Dot(p)/(this.Length * p.Length));
			
			if (this.Cross(p).z > 0)
			{
				radians = -radians;
			}
			if (lookAt.Z >= 0)
			{
				radians = -radians;
			}
			if (float.IsNaN(radians))
				radians = 0;

			return radians;
		}

		public override string ToString()
		{
			return String.Format("[x={0};y={1};z={2}]", this.x, this.y, this.z);
		}
	}
}
