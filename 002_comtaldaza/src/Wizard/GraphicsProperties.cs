using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace com.taldaza.Wizard
{
	/// <summary>
	/// The pen, fill and text style of one drawing object. EditGraphicsProperties edits it in
	/// place, so a change shows at the next paint.
	/// </summary>
	public class GraphicsProperties
	{
		private Color _penColor = Color.Black;
		public Color PenColor
		{
			get{ return _penColor; }
			set{ _penColor = value; }
		}

		private int _penWidth = 1;
		public int PenWidth
		{
			get{ return _penWidth; }
			set{ _penWidth = value; }
		}

		private float _penOpacity = 1.0f;
		/// <summary>
		/// 0 (invisible) to 1 (opaque); objects skip their outline at 0.
		/// </summary>
		public float PenOpacity
		{
			get{ return _penOpacity; }
			set{ _penOpacity = value; }
		}

		private LineCap _startCap = LineCap.Flat;
		public LineCap StartCap
		{
			get{ return _startCap; }
			set{ _startCap = value; }
		}

		private LineCap _endCap = LineCap.Flat;
		public LineCap EndCap
		{
			get{ return _endCap; }
			set{ _endCap = value; }
		}

		private DashStyle _dashStyle = DashStyle.Solid;
		public DashStyle DashStyle
		{
			get{ return _dashStyle; }
			set{ _dashStyle = value; }
		}

		private Color _fillColor = Color.White;
		public Color FillColor
		{
			get{ return _fillColor; }
			set{ _fillColor = value; }
		}

		private float _fillOpacity = 0.2f;
		/// <summary>
		/// 0 (invisible) to 1 (opaque); objects skip their fill at 0.
		/// </summary>
		public float FillOpacity
		{
			get{ return _fillOpacity; }
			set{ _fillOpacity = value; }
		}

		private bool _showText = true;
		public bool ShowText
		{
			get{ return _showText; }
			set{ _showText = value; }
		}

		private bool _showTextShadow = true;
		public bool ShowTextShadow
		{
			get{ return _showTextShadow; }
			set{ _showTextShadow = value; }
		}

		private Color _textColor = Color.White;
		public Color TextColor
		{
			get{ return _textColor; }
			set{ _textColor = value; }
		}

		private Color _textShadowColor = Color.Black;
		public Color TextShadowColor
		{
			get{ return _textShadowColor; }
			set{ _textShadowColor = value; }
		}

		private string _description = string.Empty;
		/// <summary>
		/// The caption drawn with the object; empty means none. Never null, because the objects
		/// call Equals on it.
		/// </summary>
		public string Description
		{
			get{ return _description; }
			set{ _description = value; }
		}

		private Font _font = new Font("Arial", 10f);
		public Font Font
		{
			get{ return _font; }
			set{ _font = value; }
		}

		/// <summary>
		/// The pen colour with PenOpacity as its alpha: opacity 0.5 gives alpha 127.
		/// </summary>
		public Color GetPenColor()
		{
			return Color.FromArgb(ToAlpha(PenOpacity), PenColor);
		}

		/// <summary>
		/// A new pen in GetPenColor, PenWidth, the caps and the dash style. The caller disposes it.
		/// </summary>
		public Pen GetPen()
		{
			Pen pen = new Pen(GetPenColor(), PenWidth);
			pen.StartCap = StartCap;
			pen.EndCap = EndCap;
			pen.DashStyle = DashStyle;
			return pen;
		}

		/// <summary>
		/// A new solid brush in FillColor with FillOpacity as its alpha. The caller disposes it.
		/// </summary>
		public Brush GetBrush()
		{
			return new SolidBrush(Color.FromArgb(ToAlpha(FillOpacity), FillColor));
		}

		private static int ToAlpha(float opacity)
		{
			return (int)(opacity * 255);
		}
	}
}
