/*
 * Static conversions between 8-bit or 0–1 float RGB, CIE XYZ and L*a*b*, with every RGB and Lab
 * path passing through XYZ. RGB is linearized with the sRGB piecewise curve when RGBSpace is sRGB
 * and with a plain 2.2 power otherwise, and the matrices M and Mi map linear RGB to XYZ and back.
 * RGBSpace is shared static state, so changing it affects all later conversions on every thread.
 */
using System;
using System.Drawing;

namespace com.taldaza.Common
{
	/// <summary>
	/// Class for offering some useful color space converter functionality
	/// </summary>
	public class ColorConverter
	{
		// Default settings
		private static float _gamma = 2.2f;
		/// <summary>
		/// Inverse gamma used when encoding back to RGB in the non-sRGB branch.
		/// </summary>
		private static float _gammai = 1.0f/2.2f;
		/// <summary>
		/// Rows give X, Y and Z as weighted sums of linear r, g, b; the row sums also serve as the
		/// white point in the Lab code.
		/// </summary>
		private static float[,] _msRGB =  {{0.412424f, 0.357579f, 0.180464f},
											{0.212656f, 0.715158f, 0.0721856f},
											{0.0193324f, 0.119193f, 0.950444f} };
		/// <summary>
		/// Applied in XYZtoRGB to map XYZ back to linear RGB.
		/// </summary>
		private static float[,] _msRGBi = {{3.24071f, -1.53726f, -0.498571f},
											{-0.969258f, 1.87599f, 0.0415557f},
											{0.0556352f, -0.203996f, 1.05707f}};
		private static RGBSpace _space = RGBSpace.sRGB;

		// For RGB/L*a*b* conversions.
		private static float _epsilon = 0.008856452f;
		/// <summary>
		/// Epsilon and kappa set the split between the cube-root and linear segments of the Lab
		/// function; kappa times epsilon is about 8, the L* split used in LabtoXYZ.
		/// </summary>
		private static float _kappa = 903.2963f;
		private static float _onethird = 1.0f / 3.0f;
			
		public static float[,] M { get { return _msRGB; } }
		public static float[,] Mi { get { return _msRGBi; } }
		public static RGBSpace RGBSpace { get { return _space; } set { _space = value; } }
		
		public static ColorXYZ RGBtoXYZ(System.Drawing.Color color)
		{
			return RGBtoXYZ(color.R, color.G, color.B);
		}

		public static ColorXYZ RGBtoXYZ(byte red, byte green, byte blue)
		{
			// Bytes scale to 0–1, e.g. 128 becomes about 0.502.
			float r = ((float)red) / 255.0f;
			float g = ((float)green) / 255.0f;
			float b = ((float)blue) / 255.0f;
			return RGBtoXYZ(r, g, b);
		}

		public static ColorXYZ RGBtoXYZ(float red, float green, float blue)
		{
			float r, g, b;

			if (_space == RGBSpace.sRGB)
			{
				// Values at or below 0.04045 use the linear segment; e.g. 0.5 becomes (0.555 /
				// 1.055)^2.4 ≈ 0.214.
				if (red <= 0.04045f) r = red / 12.92f;
				else r = (float)Math.Pow( (red + 0.055f) / (1 + 0.055f), 2.4f);
				
				if (green <= 0.04045f) g = green / 12.92f;
				else g = (float)Math.Pow((green + 0.055f) / (1 + 0.055f), 2.4f);
				
				if (blue <= 0.04045f) b = blue / 12.92f;
				else b = (float)Math.Pow((blue + 0.055f) / (1 + 0.055f), 2.4f);
				
			}
			else
			{
				r = (float)Math.Pow(red, _gamma);
				g = (float)Math.Pow(green, _gamma);
				b = (float)Math.Pow(blue, _gamma);
			}

			// White (1,1,1) gives the row sums: X ≈ 0.9505, Y ≈ 1.0, Z ≈ 1.089.
			float x = M[0,0]*r + M[0,1]*g + M[0,2]*b;
			float y = M[1,0]*r + M[1,1]*g + M[1,2]*b;
			float z = M[2,0]*r + M[2,1]*g + M[2,2]*b;
			return new ColorXYZ(x, y, z);
		}

		public static System.Drawing.Color XYZtoRGB(float x, float y, float z)
		{
			float _r = Mi[0,0]*x + Mi[0,1]*y + Mi[0,2]*z;
			float _g = Mi[1,0]*x + Mi[1,1]*y + Mi[1,2]*z;
			float _b = Mi[2,0]*x + Mi[2,1]*y + Mi[2,2]*z;
			float r, g, b;
			if (_space == RGBSpace.sRGB)
			{
				// Linear values at or below 0.0031308 use the linear segment; the exponent 1 / 2.4
				// is evaluated in double.
				if (_r <= 0.0031308) r = _r * 12.92f;
				else
					r = 1.055f * (float)Math.Pow(_r, 1 / 2.4) - 0.055f;
				if (_g <= 0.0031308) g = _g * 12.92f;
				else
					g = 1.055f * (float)Math.Pow(_g, 1 / 2.4) - 0.055f;
				if (_b <= 0.0031308) b = _b * 12.92f;
				else
					b = 1.055f * (float)Math.Pow(_b, 1 / 2.4) - 0.055f;
			}
			else
			{
				r = (float)Math.Pow(_r, _gammai);
				g = (float)Math.Pow(_g, _gammai);
				b = (float)Math.Pow(_b, _gammai);
			}
			
			// Prevent saturation
			r = Math.Max(Math.Min(r, 1), 0);
			g = Math.Max(Math.Min(g, 1), 0);
			b = Math.Max(Math.Min(b, 1), 0);
			
			return Color.FromArgb( (int)(r * 255), (int)(g * 255), (int)(b * 255));
		}

		public static System.Drawing.Color XYZtoRGB(ColorXYZ xyz)
		{
			return XYZtoRGB(xyz.X, xyz.Y, xyz.Z);
		}

		public static ColorLab XYZtoLab(ColorXYZ xyz)
		{
			return XYZtoLab(xyz.X, xyz.Y, xyz.Z);
		}

		public static ColorLab XYZtoLab(float x, float y, float z)
		{
			float fx, fy, fz;
			// Dividing by the row sums normalizes against white, so white maps to 1,1,1 and gives
			// L* = 100, a* = b* = 0.
			x /= M[0,0] + M[0,1] + M[0,2];
			y /= M[1,0] + M[1,1] + M[1,2];
			z /= M[2,0] + M[2,1] + M[2,2];
			// Above epsilon the cube root applies, otherwise the linear segment that meets it at
			// the threshold.
			if (x > _epsilon) fx = (float)Math.Pow(x, _onethird);
			else fx = (_kappa * x + 16.0f) / 116.0f;
			
			if (y > _epsilon) fy = (float)Math.Pow(y, _onethird);
			else fy = (_kappa * y + 16.0f) / 116.0f;
			
			if (z > _epsilon) fz = (float)Math.Pow(z, _onethird);
			else fz = (_kappa * z + 16.0f) / 116.0f;
			
			float l = 116.0f * fy - 16.0f;
			float a = 500.0f * (fx - fy);
			float b = 200.0f * (fy - fz);
			
			return new ColorLab(l, a, b);
		}

		public static ColorXYZ LabtoXYZ(float l, float a, float b)
		{
			float x, y, z;
			// L* above about 8 inverts the cube segment for Y; at or below it the linear segment.
			if(l > _kappa * _epsilon) 
				y = (float)Math.Pow((l + 16f) / 116f, 3d);
			else 
				y = l / _kappa;
			
			float fy, fx, fz;
			if(y > _epsilon)
				fy = (l + 16) / 116f;
			else 
				fy = (_kappa * y + 16) / 116f;
			
			fx = a / 500f + fy;
			fz = fy - b / 200f;
		
            float _x = fx * fx * fx;
			if(_x > _epsilon) x = _x;
			else x = (116 * fx - 16) / _kappa;
		
            float  _z = fz*fz*fz;
			if(_z > _epsilon) z = _z;
			else z = (116 * fz - 16) / _kappa;
			// Multiplying by the row sums undoes the white normalization done in XYZtoLab.
			x *= M[0,0] + M[0,1] + M[0,2];
			y *= M[1,0] + M[1,1] + M[1,2];
			z *= M[2,0] + M[2,1] + M[2,2];
						
			return new ColorXYZ(x, y, z);
		}

		public static ColorXYZ LabtoXYZ(ColorLab lab)
		{
			return LabtoXYZ(lab.L, lab.A, lab.B);
		}

		public static Color LabToRGB(ColorLab lab)
		{
			return XYZtoRGB(LabtoXYZ(lab));
		}

		public static Color LabToRGB(float l, float a, float b)
		{
			return XYZtoRGB(LabtoXYZ(l,a,b));
		}

		public static ColorLab RGBtoLab(Color c)
		{
			return XYZtoLab(RGBtoXYZ(c));
		}

		public static ColorLab RGBtoLab(byte red, byte green, byte blue)
		{
			return XYZtoLab(RGBtoXYZ(red, green, blue));
		}

		public static ColorLab RGBtoLab(float r, float g, float b)
		{
			return XYZtoLab(RGBtoXYZ(r,g,b));
		}
	}
}
