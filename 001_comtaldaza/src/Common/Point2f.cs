using System;
using System.Drawing;

namespace com.taldaza.Common
{
	/// <summary>
	/// Summary description for Point2f.
	/// </summary>
	public class Point2f : BasePoint
	{
		float x = 0;
		float y = 0;
		
		/// <summary>
		/// U, alias for X
		/// </summary>
		public float U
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
		/// V, alias for Y
		/// </summary>
		public float V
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


		public Point2f()
		{
		}
		public Point2f(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		/// <summary>
		/// X and Y are fractions of size, with Y flipped because screen y grows downward. With size
		/// 200x100, (0.5, 0.25) maps to (100, 75).
		/// </summary>
		public System.Drawing.PointF ToScreenUnits(System.Drawing.Size size)
		{
			return new PointF(size.Width*this.X, size.Height - size.Height*this.Y); 
		}
		public override string ToString()
		{
			return String.Format("[x={0};y={1}]", this.x, this.y);
		}
	}
}
