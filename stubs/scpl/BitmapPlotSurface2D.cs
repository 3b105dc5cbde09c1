// Stand-in for scpl.Bitmap.PlotSurface2D of the scpl plotting library: a plot drawn into a bitmap
// (the reports save it as PNG). The drawing is handed on to a ZedGraph GraphPane.
using System;
using System.Drawing;
using ZedGraph;

namespace scpl.Bitmap
{
	/// <summary>
	/// A plot surface that draws into a bitmap of a fixed size.
	/// </summary>
	public class PlotSurface2D
	{
		private readonly PlotState _state = new PlotState();
		private readonly System.Drawing.Bitmap _bitmap;
		private readonly GraphPane _pane;

		public PlotSurface2D(int width, int height)
		{
			_bitmap = new System.Drawing.Bitmap(width, height);
			_pane = new GraphPane(new RectangleF(0, 0, width, height), "", "", "");
		}

		/// <summary>
		/// Removes every drawable and axis.
		/// </summary>
		public void Clear()
		{
			_state.Clear();
		}

		/// <summary>
		/// Adds a drawable against the bottom and left axes.
		/// </summary>
		public void Add(IDrawable drawable)
		{
			_state.Add(drawable, XAxisPosition.Bottom, YAxisPosition.Left);
		}

		public Axis XAxis1
		{
			get { return _state.XAxis1; }
			set { _state.XAxis1 = value; }
		}

		public Axis YAxis1
		{
			get { return _state.YAxis1; }
			set { _state.YAxis1 = value; }
		}

		/// <summary>
		/// Gets/sets the space in pixels around the plot.
		/// </summary>
		public int Padding
		{
			get { return _state.Padding; }
			set { _state.Padding = value; }
		}

		/// <summary>
		/// Draws the plot into the bitmap.
		/// </summary>
		public void Refresh()
		{
			_state.Fill(_pane, Color.White);
			using (Graphics g = Graphics.FromImage(_bitmap))
			{
				_pane.AxisChange(g);
				_state.PlaceLegend(_pane);
				_pane.Draw(g);
			}
		}

		/// <summary>
		/// Gets the bitmap the plot is drawn into.
		/// </summary>
		public System.Drawing.Bitmap Bitmap
		{
			get { return _bitmap; }
		}
	}
}
