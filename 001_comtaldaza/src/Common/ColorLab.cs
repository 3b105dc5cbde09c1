using System;
using System.Drawing;

namespace com.taldaza.Common
{

	/// <summary>
	/// Represents L*a*b* in a managed class; also provides conversion routines
	/// </summary>
	public class ColorLab
	{
		/// <summary>
		/// Every factory here goes through the static ColorConverter, so results depend on its
		/// current RGBSpace setting.
		/// </summary>
		public static ColorLab FromXYZ(ColorXYZ xyz)
		{
			return ColorConverter.XYZtoLab(xyz);
		}

		public static ColorLab FromXYZ(float x, float y, float z)
		{
			return ColorConverter.XYZtoLab (x,y,z);
		}

		public static ColorLab FromRGB(Color c)
		{
			return ColorConverter.RGBtoLab(c);
		}

		public static ColorLab FromRGB(byte red, byte green, byte blue)
		{
			return ColorConverter.RGBtoLab(red, green, blue);
		}

		public static ColorLab FromRGB(float r, float g, float b)
		{
			return ColorConverter.RGBtoLab(r,g,b);
		}

		/// <summary>
		/// Gets/Sets L :: vertical Lightness in L*a*b* space
		/// </summary>
		public float L
		{
			get { return _l; }
			set { _l = value; }
		}

		/// <summary>
		/// Gets/Sets A :: Red - Green in L*a*b* space
		/// </summary>
		public float A
		{
			get { return _a; }
			set { _a = value; }
		}

		/// <summary>
		/// Gets/Sets B :: Yellow - Blue in L*a*b* space
		/// </summary>
		public float B
		{
			get { return _b; }
			set { _b = value; }
		}
		#region Private Variables
		private float _l = 0;
		private float _a = 0;
		private float _b = 0;
		#endregion

		#region Constructors
		public ColorLab()
		{
		}

		public ColorLab(float l, float a, float b)
		{
			L = l;
			A = a;
			B = b;
		}
		#endregion

        #region Conversion Routines

        /// <summary>
		/// Returns this Lab color converted into an RGB System.Drawing.Color
		/// </summary>
		public System.Drawing.Color ToRGB()
		{
			// This goes through XYZ and a clamped, truncated RGB, so converting back with FromRGB
			// need not give the same Lab values.
			return ColorConverter.LabToRGB(this);
		}

		/// <summary>
		/// Returns this Lab converted into a ColorXYZ object
		/// </summary>
		public ColorXYZ ToXYZ()
		{
			return ColorConverter.LabtoXYZ(this);
		}
		#endregion

        #region Functionality and Overrides

        /// <summary>
		/// Calculates the difference between this color and a reference color
		/// </summary>
		/// <param name="cRef">Reference color to compare with</param>
		/// <returns>The difference as a float</returns>
		public float Difference(ColorLab cRef)
		{
            return (float)Math.Sqrt(this.DifferenceSquared(cRef));
		}

		/// <summary>
		/// The squared Euclidean distance in Lab lets you compare distances without a square root.
		/// Example: (50,0,0) against (53,4,0) gives 9 + 16 = 25, so Difference is 5.
		/// </summary>
		public float DifferenceSquared(ColorLab cRef)
		{
			float diffL, diffa, diffb;
			diffL = this.L - cRef.L;
			diffa = this.A - cRef.A;
			diffb = this.B - cRef.B;
			return diffL*diffL + diffa*diffa + diffb*diffb;
		}

		public override string ToString()
		{
			return String.Format("Color L*a*b [{0};{1};{2}]", this.L, this.A, this.B);
		}

        #endregion
    }
}
