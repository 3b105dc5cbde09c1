using System;
using System.Drawing;

namespace com.taldaza.Common
{
	/// <summary>
	/// All color spaces refer to HSL
	/// </summary>
	public class ColorHSL
	{
		/// <summary>
		/// Gets/Sets hue in HSL. Change of value always wraps around to 360
		/// </summary>
		public float Hue
		{
			get { return _hue; }
			// Math.Abs is applied before the modulo, so -30 becomes 30 and 370 becomes 10.
			set { _hue = Math.Abs(value) %360f; }
		}

		/// <summary>
		/// Gets/Sets saturation in HSL. Change of value is always capped to 0 and 1
		/// </summary>
		public float Saturation
		{
			get { return _saturation;  }
			set 
			{ 
				_saturation = Math.Max(Math.Min(1, value), 0); 
			} 
		}

		/// <summary>
		/// Gets/Sets luminance in HSL. Change of value is always capped to 0 and 1
		/// </summary>
		public float Luminance
		{
			get { return _luminance; }
			set 
			{ 
				_luminance = Math.Max(Math.Min(1, value), 0); 
			} 
		}

        #region Private Variables
		private float _hue = 0;
		private float _saturation = 0;
		private float _luminance = 0;
		#endregion

		public ColorHSL(){}

		public ColorHSL(float hue, float saturation, float luminance)
		{
			Hue = hue;
			Saturation = saturation;
			Luminance = luminance;
		}

		public static ColorHSL FromRGB(byte alpha, byte red, byte green, byte blue)
		{
			return FromRGB(Color.FromArgb(alpha, red, green, blue));
		}

		public static ColorHSL FromRGB(byte red, byte green, byte blue)
		{
			return FromRGB(Color.FromArgb(red, green, blue));
		}

		public static ColorHSL FromRGB(Color c)
		{
			// GetHue already returns 0..360 and GetSaturation and GetBrightness 0..1; alpha is
			// dropped.
			return new ColorHSL(c.GetHue(), c.GetSaturation(), c.GetBrightness());
		}
	}
}
