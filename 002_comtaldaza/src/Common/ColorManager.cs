/*
 * Supplies colors for drawing: a cycling palette, a gradient lookup over a fixed ramp, luminance
 * measures that turn a contrast into an alpha byte, and string conversion used to read colors from
 * app settings. Every member that does work is static, and the cycle position in _last is shared
 * by all callers.
 */
using System;
using System.Drawing;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace com.taldaza.Common
{
	public class ColorManager
	{
		static Color[] colors = new Color[] {
			Color.Blue,
			Color.DarkBlue,
			Color.Navy,
			Color.Purple,
			Color.Red,
			Color.Orange,
			Color.Yellow,
			Color.Silver};
		public static int _last = 0;
		public ColorManager()
		{
		}

		/// <summary>
		/// The index advances before it is read, so from the initial 0 the first call returns index
		/// 1 (Red), and Blue comes back only on the seventh call.
		/// </summary>
		public static Color GetColor() {
			_last++;
			_last %= cycleColors.Length;
			return cycleColors[_last];
		}

		public static Color GetColor(float fraction) {
			// Out-of-range or NaN fractions fall back to 0.1 instead of throwing.
			if ((fraction < 0.0f) | (fraction > 1.0f) | float.IsNaN(fraction)) {
				fraction = 0.1f;
			}
			// Example: 0.5 gives 3.5, so Purple (3) and Red (4) are blended half and half; 1.0
			// gives 7, where i2 is clamped to 7 and Silver is returned unblended.
			float inbetween = fraction*(float)(colors.Length-1);
			int i1 = (int)inbetween;
			int i2 = Math.Min(i1+1, colors.Length-1);
			float rest = inbetween-i1;
			return Lerp(colors[i1], colors[i2], rest);
		}

		/// <summary>
		/// Returns the linear interpolation of the two colors supplied.
		/// </summary>
		public static Color Lerp(Color color1, Color color2, float fraction)
		{	
			return ColorOperator.Lerp(color1, color2, fraction);
		}
	
		static Color[] cycleColors = new Color[] {
			Color.Blue,
			Color.Red,
			Color.Orange,
			Color.Yellow,
			Color.LightCoral,
			Color.Gold,
			Color.Pink};
		
		/// <summary>
		/// Luminance differences at or below t1 map to alpha 0, those at or above t2 map to 255,
		/// and values between are mapped linearly.
		/// </summary>
		static float t1 = 0.03f;
		static float t2 = 0.10f;

		public static byte GetLuminanceDifferenceToAlpha(Color c1, Color c2) {
			return GetLuminanceDifferenceToAlpha(GetLuminanceDifference(c1, c2));
		}

		public static byte GetLuminanceDifferenceToAlpha(byte r1, byte g1, byte b1, byte r2, byte g2, byte b2) {
			return GetLuminanceDifferenceToAlpha(GetLuminanceDifference(r1, g1, b1, r2, g2, b2));
		}

		public static byte GetLuminanceDifferenceToAlpha(float r1, float g1, float b1, float r2, float g2, float b2) {
			return GetLuminanceDifferenceToAlpha(GetLuminanceDifference(r1, g1, b1, r2, g2, b2));
		}

		public static byte GetLuminanceDifferenceToAlpha(float difference) {
			if (difference < 0.0f | difference > 1.0f) {
				throw new ArgumentOutOfRangeException("Luminance difference");
			}
			if (difference <= t1) {
				return 0;
			}
			if (difference >= t2) {
				return 255;
			}
			// Example: a difference of 0.065 lies halfway between the thresholds and yields about
			// 127, because the cast truncates.
			return (byte)(((difference-t1)/(t2-t1))*255.0f);
		}

		public static float GetLuminanceDifference(Color color1, Color color2) {
			return Math.Abs(GetLuminance(color1)-GetLuminance(color2));
		}
		public static float GetLuminanceDifference(byte r1, byte g1, byte b1, byte r2, byte g2, byte b2) {
			return Math.Abs(GetLuminance(r1, g1, b1)-GetLuminance(r2, g2, b2));
		}
		public static float GetLuminanceDifference(float r1, float g1, float b1, float r2, float g2, float b2) {
			return Math.Abs(GetLuminance(r1, g1, b1)-GetLuminance(r2, g2, b2));		
		}

		public static float GetLuminance(Color color) {
			return GetLuminance(color.R, color.G, color.B);
		}

		public static float GetLuminance(byte red, byte green, byte blue) {
			return GetLuminance((float)red/255.0f, (float)green/255.0f, (float)blue/255.0f);
		}

		public static float GetLuminance(float red, float green, float blue) {
			// These are the Rec. 601 luma weights; they sum to 1, so inputs in 0..1 give a
			// luminance in 0..1, and differences stay in the range GetLuminanceDifferenceToAlpha
			// accepts.
			return 0.299f*red+0.587f*green+0.114f*blue;
		}
		
		public static string ToString(Color color) {
			if (color.IsNamedColor) {
				return color.ToKnownColor().ToString();
			} else {
				return color.ToArgb().ToString();
			}
		}

		/// <summary>
		/// Accepts both forms that ToString writes, a known color name or a decimal ARGB integer;
		/// anything else yields Black.
		/// </summary>
		public static Color FromString(string name) {
			Color color = Color.FromName(name);
			if (!color.IsKnownColor) {
				try {
					// try to parse the string as a number
					color = Color.FromArgb(int.Parse(name));
				} catch {
					color = Color.Black;
				}
			}
			return color;
		}
	}
}
