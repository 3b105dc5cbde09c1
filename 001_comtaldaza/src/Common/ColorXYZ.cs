/*
 * Holds one CIE XYZ triple as mutable floats and forwards every conversion to ColorConverter's
 * static methods, so results follow ColorConverter's current RGBSpace setting.
 */
namespace com.taldaza.Common
{
	/// <summary>
	/// Representation of a color in XYZ in a managed class
	/// </summary>
	public class ColorXYZ
	{
        #region FromRGB
        public static ColorXYZ FromRGB(System.Drawing.Color color)
        {
            // Passes the byte channels so the 0–255 scaling in ColorConverter applies; alpha is
            // dropped.
            return ColorConverter.RGBtoXYZ(color.R, color.G, color.B);
        }
        public static ColorXYZ FromRGB(byte red, byte green, byte blue)
        {
            return ColorConverter.RGBtoXYZ(red, green, blue);
        }
        public static ColorXYZ FromRGB(float r, float g, float b)
        {
            return ColorConverter.RGBtoXYZ(r, g, b);
        }
        #endregion

        public static ColorXYZ FromLab(ColorLab c)
        {
            return ColorConverter.LabtoXYZ(c.L, c.A, c.B);
        }

        public static ColorXYZ FromLab(float l, float a, float b)
        {
            return ColorConverter.LabtoXYZ(l, a, b);
        }


        #region X,Y,Z
        /// <summary>
		/// Gets/Sets X :: Y, Z
		/// </summary>
		public float X
		{
			get { return _x; }
			set { _x = value; }
		}

		/// <summary>
		/// Gets/Sets Y :: X, Z
		/// </summary>
		public float Y
		{
			get { return _y; }
			set { _y = value; }
		}

		/// <summary>
		/// Gets/Sets Z :: X, Y
		/// </summary>
		public float Z
		{
			get { return _z; }
			set { _z = value; }
		}
		#endregion

        #region Private Variables
		private float _x = 0;
		private float _y = 0;
		private float _z = 0;
        #endregion

        #region Constructors
        public ColorXYZ()
		{
		}

        /// <summary>
        /// Values are stored as given with no range check and pass unchanged to the converters.
        /// </summary>
        public ColorXYZ(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }
        #endregion

        #region Conversion Routines

        public System.Drawing.Color ToRGB()
		{
			// Clamping to a valid color happens inside XYZtoRGB, so out-of-gamut values still
			// yield a color.
			return ColorConverter.XYZtoRGB(this);
		}

		public ColorLab ToLab()
		{
			return ColorConverter.XYZtoLab(this);
		}
		#endregion

        #region Overrides and Functionality
        public override string ToString()
		{
			// The floats are formatted with the current culture.
			return string.Format("Color XYZ [{0};{1};{2}]", this.X, this.Y, this.Z);
		}
        #endregion
    }
}
