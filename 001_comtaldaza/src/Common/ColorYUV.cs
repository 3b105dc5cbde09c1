using System;
using System.Drawing;

namespace com.taldaza.Common
{
	/// <summary>
	/// Helper class that provides YUV values and converts them into RGB Values of the colors
	/// </summary>
	public class ColorYUV
	{
		public byte Y,U,V;

		/// <summary>
		/// The "to Color" computation uses integer arithmetic for the
		/// ITU Rec 601 YCrCb conversion:
		///
		/// R = 1.164*Y - 1.596*V - 222
		///	G = 1.164*Y - 0.813*V - 0.391*U + 135
		///	B = 1.164*Y + 2.018*U - 276
		///
		/// Since all multiplicants in the transform matrix are rational numbers,
		/// it can be written with integers only:
		///
		///		temp0 = (Y - 16) * 298 + 128;
		///		temp1 = temp0 + (V - 128) * 409;
		///		temp2 = temp0 - (V - 128) * 208 - (U - 128) * 100;
		///		temp3 = temp0 + (U - 128) * 516;
		///
		///		R = clamp (temp1 >> 8);
		///		G = clamp (temp2 >> 8);
		///		B = clamp (temp3 >> 8);
		///		where clamp clamps its input to the range [0,255]
		///
		///	</summary>
		public System.Drawing.Color Color
		{
			get 
			{ 
				int temp0 = Y - 16;
				int temp1 = U - 128;
				int temp2 = V - 128;
				// Clamping is done on int before the byte cast. Example: Y 235 with U and V at 128
				// gives (298 * 219 + 128) >> 8 = 255, and Y 16 gives 0.
				byte r = (byte)Math.Max(Math.Min(((298 * temp0 + 409 * temp2 + 128) >> 8), 255), 0);
				byte g = (byte)Math.Max(Math.Min(((298 * temp0 - 100 * temp1 - 208 * temp2 + 128) >> 8), 255), 0);
				byte b = (byte)Math.Max(Math.Min(((298 * temp0 + 516 * temp1 + 128) >> 8), 255), 0);

				return Color.FromArgb(r, g, b);
			}	
		}

		public ColorYUV(byte y, byte u, byte v)
		{
			Y = y;
			U = u;
			V = v;
		}
		
		/// <summary>
		/// RGB to YUV conversion, per pixel:
		///
		///		Y = (( 66*R + 129*G +  25*B + 128) >> 8) +  16
		///		U = ((-38*R -  74*G + 112*B + 128) >> 8) + 128
		///		V = ((112*R -  94*G -  18*B + 128) >> 8) + 128
		/// </summary>
		public static ColorYUV FromArgb(byte alpha, byte red, byte green, byte blue)
		{
			// Alpha is accepted but takes no part in the result.
			return FromArgb(Color.FromArgb(alpha, red, green, blue));
		}

		public static ColorYUV FromArgb(byte red, byte green, byte blue)
		{
			return FromArgb(Color.FromArgb(red, green, blue));
		}

		public static ColorYUV FromArgb(Color c)
		{
			// No clamp is needed here: for any 8-bit input, Y stays within 16..235, and U and V
			// within 16..240.
			byte y = (byte)(((  66*c.R + 129*c.G + 25 * c.B + 128) >> 8) +  16);
			byte u = (byte)((( -38*c.R -  74*c.G + 112 * c.B + 128) >> 8) + 128);
			byte v = (byte)((( 112*c.R -  94*c.G -  18 * c.B + 128) >> 8) + 128);

			return new ColorYUV(y, u, v);
		}
	}
}
