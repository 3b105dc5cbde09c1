using System;
using System.Drawing;

namespace com.taldaza.Common
{
	/// <summary>
	/// A color bearing dot (2D)  
	/// </summary>
	public class Pixel : IComparable
	{
		/// <summary>
		/// A new pixel is opaque black in frame 0 with Value 0. Alpha is kept apart from Color's
		/// own alpha channel and is not range-checked.
		/// </summary>
		int _frame				= 0;					
		float _alpha			= 1f;				
		float _value			= 0;
		Color _color			= Color.Black;		//The pixel color
		

		public static Pixel FromRGB(Color color)
		{
			return new Pixel(color);
		}
		/// <summary>
		/// Color.FromArgb with three bytes sets the colour's alpha to 255. The Alpha property stays
		/// 1.
		/// </summary>
		public static Pixel FromRGB(byte red, byte green, byte blue)
		{
			return new Pixel(Color.FromArgb(red, green, blue));
		}

		public int Frame
		{
			get
			{
				return _frame;
			}
			set
			{
				this._frame = value;
			}
		}
		public float Alpha
		{
			get
			{
				return _alpha;
			}
			set
			{
				this._alpha = value;
			}
		}
		public float Value
		{
			get
			{
				return _value;
			}
			set
			{
				this._value = value;
			}
		}

		public Color Color
		{
			get
			{
				return _color;
			}
			set
			{
				this._color = value;
			}
		}
		
		/// <summary>
		/// CieXYZ color of this pixel
		/// </summary>
		public ColorXYZ ColorXYZ
		{
			// Converted from _color on every read, so a change to Color shows here at once.
			get
			{
				return ColorXYZ.FromRGB(_color);
			}
		}
		
		/// <summary>
		/// Lab color of this pixel
		/// </summary>
		public ColorLab ColorLab
		{
			get
			{
				return ColorLab.FromRGB(_color);
			}
		}

		
		
		public Pixel(){}
		
		public Pixel(Color color)
		{
			this.Color = color;
		}

		/// <summary>
		/// Calculates the color difference with another pixel.
		/// </summary>
		/// <param name="pRef">Pixel to compare with</param>
		/// <returns>The difference in Lab color space</returns>
		public float Difference(Pixel pRef)
		{
			// Both colours are converted to Lab on each call. Callers comparing against one
			// reference repeatedly can convert it once and use the ColorLab overload.
			return Difference(pRef.ColorLab);
		}
		
		public float DifferenceSquared(Pixel pRef)
		{
			return ColorLab.DifferenceSquared(pRef.ColorLab);
		}
	
		public float Difference(ColorLab cRef)
		{
			return ColorLab.Difference(cRef);
		}
		
		public float DifferenceSquared(ColorLab cRef)
		{
			return ColorLab.DifferenceSquared(cRef);
		}
		
		/// <summary>
		/// Interface IComparable. For sorting based on Value
		/// </summary>
		/// <param name="obj">The other pixel.</param>
		/// <returns>-1, 0, or 1</returns>
		public int CompareTo(object obj)
		{
			// Only Value decides the order; Frame and Color are ignored, so pixels with equal
			// Value compare as 0. A non-Pixel argument throws InvalidCastException.
			if (this.Value < ((Pixel)obj).Value) return -1;
			if (this.Value > ((Pixel)obj).Value) return 1;
			return 0;
		}
		
	}
}
