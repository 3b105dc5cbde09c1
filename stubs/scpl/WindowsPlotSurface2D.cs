// Stand-in for scpl.Windows.PlotSurface2D of the scpl plotting library: the Windows Forms plot
// control (the program's own com.taldaza.Drawing.Chart extends it). The drawing is handed on to
// ZedGraph's ZedGraphControl.
using System;
using System.Drawing;
using ZedGraph;

namespace scpl.Windows
{
	/// <summary>
	/// A Windows Forms control showing a plot. What is added shows after Refresh.
	/// </summary>
	public class PlotSurface2D : ZedGraphControl
	{
		private readonly PlotState _state = new PlotState();
		private bool _allowSelection;

		public PlotSurface2D()
		{
			this.AllowSelection = false;
			this.IsShowPointValues = false;
			_state.Fill(this.GraphPane, this.BackColor);
		}

		/// <summary>
		/// Gets/sets whether the user may select (zoom into) a part of the plot with the mouse.
		/// </summary>
		public bool AllowSelection
		{
			get { return _allowSelection; }
			set
			{
				_allowSelection = value;
				this.IsEnableHZoom = this.IsEnableVZoom = value;
				this.IsEnableHPan = this.IsEnableVPan = value;
				this.IsEnableWheelZoom = value;
				this.IsShowContextMenu = value;
			}
		}

		public bool ShowLegend
		{
			get { return _state.ShowLegend; }
			set { _state.ShowLegend = value; }
		}

		public scpl.Legend.Placement HorizontalEdgeLegendPlacement
		{
			get { return _state.HorizontalEdgeLegendPlacement; }
			set { _state.HorizontalEdgeLegendPlacement = value; }
		}

		public scpl.Legend.Placement VerticalEdgeLegendPlacement
		{
			get { return _state.VerticalEdgeLegendPlacement; }
			set { _state.VerticalEdgeLegendPlacement = value; }
		}

		public scpl.Legend.BorderType LegendBorderStyle
		{
			get { return _state.LegendBorderStyle; }
			set { _state.LegendBorderStyle = value; }
		}

		public float LegendXOffset
		{
			get { return _state.LegendXOffset; }
			set { _state.LegendXOffset = value; }
		}

		public float LegendYOffset
		{
			get { return _state.LegendYOffset; }
			set { _state.LegendYOffset = value; }
		}

		/// <summary>
		/// Puts the legend at the corner where the given axes meet.
		/// </summary>
		public void LegendAttachTo(XAxisPosition xp, YAxisPosition yp)
		{
			_state.LegendX = xp;
			_state.LegendY = yp;
		}

		/// <summary>
		/// Gets/sets the space in pixels around the plot.
		/// </summary>
		public new int Padding
		{
			get { return _state.Padding; }
			set { _state.Padding = value; }
		}

		public Color PlotBackColor
		{
			get { return _state.PlotBackColor; }
			set { _state.PlotBackColor = value; }
		}

		public string Title
		{
			get { return _state.Title; }
			set { _state.Title = value; }
		}

		public Font TitleFont
		{
			get { return _state.TitleFont; }
			set { _state.TitleFont = value; }
		}

		public Axis XAxis1
		{
			get { return _state.XAxis1; }
			set { _state.XAxis1 = value; }
		}

		public Axis XAxis2
		{
			get { return _state.XAxis2; }
			set { _state.XAxis2 = value; }
		}

		public Axis YAxis1
		{
			get { return _state.YAxis1; }
			set { _state.YAxis1 = value; }
		}

		public Axis YAxis2
		{
			get { return _state.YAxis2; }
			set { _state.YAxis2 = value; }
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

		/// <summary>
		/// Adds a drawable against the given axes.
		/// </summary>
		public void Add(IDrawable drawable, XAxisPosition xp, YAxisPosition yp)
		{
			_state.Add(drawable, xp, yp);
		}

		/// <summary>
		/// Shows what was added and set since the last refresh.
		/// </summary>
		public override void Refresh()
		{
			_state.Fill(this.GraphPane, this.BackColor);
			this.AxisChange();
			_state.PlaceLegend(this.GraphPane);
			this.Invalidate();
			base.Refresh();
		}
	}
}
