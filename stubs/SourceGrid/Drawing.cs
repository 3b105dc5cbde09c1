// Stand-in for SourceLibrary.Drawing (alignment and border types of the SourceGrid2 grid library)
// as EditSpreadSheet.cs uses it.
using System;
using System.Drawing;

namespace SourceLibrary.Drawing
{
	/// <summary>
	/// Where text sits in a cell.
	/// </summary>
	public enum ContentAlignment
	{
		MiddleLeft,
		MiddleCenter
	}

	/// <summary>
	/// A rectangular border: its colour and width in pixels.
	/// </summary>
	public struct RectangleBorder
	{
		private Color _color;
		private int _width;

		public void SetColor(Color color)
		{
			_color = color;
		}

		public void SetWidth(int width)
		{
			_width = width;
		}

		internal Color Color
		{
			get { return _color; }
		}

		internal int Width
		{
			get { return _width; }
		}
	}
}
