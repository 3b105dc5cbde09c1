// Stand-in for the scpl plotting library (plots, data adapters, markers, axes, legend settings).
// Written from the program's callers; the drawing is handed on to ZedGraph (see PlotState.cs).
using System;
using System.Drawing;

namespace scpl
{
	/// <summary>
	/// Something that can be added to a plot surface.
	/// </summary>
	public interface IDrawable
	{
	}

	/// <summary>
	/// Which horizontal axis a drawable is plotted against.
	/// </summary>
	public enum XAxisPosition
	{
		Bottom = 0,
		BottomAxis = Bottom,
		Top = 1
	}

	/// <summary>
	/// Which vertical axis a drawable is plotted against.
	/// </summary>
	public enum YAxisPosition
	{
		Left = 0,
		LeftAxis = Left,
		Right = 1,
		RightAxis = Right
	}

	/// <summary>
	/// Marker shapes of a point plot (both spellings the callers use).
	/// </summary>
	public enum MarkerType
	{
		Cross1,
		Cross_1 = Cross1,
		Cross2,
		Cross_2 = Cross2,
		Circle,
		FilledCircle,
		Filled_Circle = FilledCircle,
		Square,
		FilledSquare,
		Filled_Square = FilledSquare,
		Triangle,
		FilledTriangle,
		Filled_Triangle = FilledTriangle
	}

	/// <summary>
	/// The marker drawn at each point of a point plot.
	/// </summary>
	public class Marker
	{
		internal readonly MarkerType Type;
		internal readonly int Size;
		internal readonly Pen Pen;

		public Marker(MarkerType type, int size, Pen pen)
		{
			this.Type = type;
			this.Size = size;
			this.Pen = pen;
		}
	}

	/// <summary>
	/// Pairs an array of x values with an array of y values.
	/// </summary>
	public class ArrayAdapter
	{
		internal readonly double[] X;
		internal readonly double[] Y;

		public ArrayAdapter(float[] x, float[] y) : this(Array.ConvertAll(x, v => (double)v), Array.ConvertAll(y, v => (double)v))
		{
		}

		public ArrayAdapter(double[] x, double[] y)
		{
			this.X = x;
			this.Y = y;
		}
	}

	/// <summary>
	/// Data drawn as a line through its points.
	/// </summary>
	public class LinePlot : IDrawable
	{
		internal readonly ArrayAdapter Data;
		private Pen _pen = new Pen(System.Drawing.Color.Black);
		private string _label = "";

		public LinePlot(ArrayAdapter data)
		{
			this.Data = data;
		}

		/// <summary>
		/// Gets/sets the pen the line is drawn with.
		/// </summary>
		public Pen Pen
		{
			get { return _pen; }
			set { _pen = value; }
		}

		/// <summary>
		/// Gets/sets the colour of the line's pen.
		/// </summary>
		public Color Color
		{
			get { return _pen.Color; }
			set { _pen = new Pen(value, _pen.Width); }
		}

		/// <summary>
		/// Gets/sets the text shown for this line in the legend.
		/// </summary>
		public string Label
		{
			get { return _label; }
			set { _label = value; }
		}
	}

	/// <summary>
	/// Data drawn as a marker at each point.
	/// </summary>
	public class PointPlot : IDrawable
	{
		internal readonly ArrayAdapter Data;
		internal readonly Marker Marker;

		public PointPlot(ArrayAdapter data, Marker marker)
		{
			this.Data = data;
			this.Marker = marker;
		}
	}

	/// <summary>
	/// An axis of a plot surface: its label, grid and world range.
	/// </summary>
	public class Axis
	{
		/// <summary>
		/// How much grid is drawn across the plot for this axis.
		/// </summary>
		public enum GridType
		{
			None,
			Major,
			Fine,
			Both,
			LightGrid
		}

		private string _label = "";
		private GridType _gridDetail = GridType.None;
		private double _worldMin;
		private double _worldMax;

		internal Axis(double worldMin, double worldMax)
		{
			_worldMin = worldMin;
			_worldMax = worldMax;
		}

		public string Label
		{
			get { return _label; }
			set { _label = value; }
		}

		public GridType GridDetail
		{
			get { return _gridDetail; }
			set { _gridDetail = value; }
		}

		/// <summary>
		/// Gets/sets the smallest value shown on the axis.
		/// </summary>
		public double WorldMin
		{
			get { return _worldMin; }
			set { _worldMin = value; }
		}

		/// <summary>
		/// Gets/sets the largest value shown on the axis.
		/// </summary>
		public double WorldMax
		{
			get { return _worldMax; }
			set { _worldMax = value; }
		}
	}

	/// <summary>
	/// Legend settings of a plot surface.
	/// </summary>
	public class Legend
	{
		/// <summary>
		/// Where the legend sits relative to the axis it is attached to.
		/// </summary>
		public enum Placement
		{
			Inside,
			Outside,
			Top,
			Right
		}

		/// <summary>
		/// The legend's frame.
		/// </summary>
		public enum BorderType
		{
			Shadow,
			RoundRectangle
		}
	}
}
