// Stand-in for the scpl plotting library: what a plot surface holds (drawables, axes, title, legend
// settings), handed on to a ZedGraph GraphPane for drawing. Shared by Bitmap.PlotSurface2D and
// Windows.PlotSurface2D.
using System;
using System.Collections;
using System.Drawing;
using ZedGraph;

namespace scpl
{
	/// <summary>
	/// The contents and settings of a plot surface, and how they are drawn with ZedGraph.
	/// </summary>
	internal class PlotState
	{
		/// <summary>
		/// A drawable with the axes it was added against.
		/// </summary>
		private class Entry
		{
			public IDrawable Drawable;
			public bool Top;
			public bool Right;
		}

		private readonly ArrayList _entries = new ArrayList();
		public Axis XAxis1, XAxis2, YAxis1, YAxis2;
		public int Padding = 10;
		public string Title = "";
		public Font TitleFont = new Font("Arial", 14F);
		public Color PlotBackColor = Color.White;
		public bool ShowLegend;
		public scpl.Legend.Placement HorizontalEdgeLegendPlacement = scpl.Legend.Placement.Inside;
		public scpl.Legend.Placement VerticalEdgeLegendPlacement = scpl.Legend.Placement.Outside;
		public scpl.Legend.BorderType LegendBorderStyle = scpl.Legend.BorderType.Shadow;
		public float LegendXOffset, LegendYOffset;
		public XAxisPosition LegendX = XAxisPosition.Top;
		public YAxisPosition LegendY = YAxisPosition.Right;

		/// <summary>
		/// Removes every drawable and every axis.
		/// </summary>
		public void Clear()
		{
			_entries.Clear();
			XAxis1 = XAxis2 = YAxis1 = YAxis2 = null;
		}

		/// <summary>
		/// Adds a drawable against the given axes; an axis is created by the first drawable on it,
		/// and its world range is widened to take in the drawable's data.
		/// </summary>
		public void Add(IDrawable drawable, XAxisPosition xp, YAxisPosition yp)
		{
			// An absent drawable (a point plot with no points) adds nothing.
			if (drawable == null) return;
			Entry entry = new Entry();
			entry.Drawable = drawable;
			entry.Top = xp == XAxisPosition.Top;
			entry.Right = yp == YAxisPosition.Right;
			_entries.Add(entry);
			ArrayAdapter data = DataOf(drawable);
			if (entry.Top) XAxis2 = Widen(XAxis2, data.X);
			else XAxis1 = Widen(XAxis1, data.X);
			if (entry.Right) YAxis2 = Widen(YAxis2, data.Y);
			else YAxis1 = Widen(YAxis1, data.Y);
		}

		private static ArrayAdapter DataOf(IDrawable drawable)
		{
			if (drawable is LinePlot) return ((LinePlot)drawable).Data;
			return ((PointPlot)drawable).Data;
		}

		private static Axis Widen(Axis axis, double[] values)
		{
			double min = double.PositiveInfinity, max = double.NegativeInfinity;
			foreach (double v in values)
			{
				if (double.IsNaN(v) || double.IsInfinity(v)) continue;
				min = Math.Min(min, v);
				max = Math.Max(max, v);
			}
			if (axis == null) return min <= max ? new Axis(min, max) : new Axis(0, 0);
			if (min <= max)
			{
				axis.WorldMin = Math.Min(axis.WorldMin, min);
				axis.WorldMax = Math.Max(axis.WorldMax, max);
			}
			return axis;
		}

		/// <summary>
		/// Puts the drawables and settings into a ZedGraph pane.
		/// </summary>
		public void Fill(GraphPane pane, Color backColor)
		{
			pane.CurveList.Clear();
			pane.IsFontsScaled = false;
			pane.Margin.All = Padding;
			pane.Fill = new Fill(backColor);
			pane.Border.IsVisible = false;
			pane.Chart.Fill = new Fill(PlotBackColor);
			pane.Title.Text = Title == null ? "" : Title;
			pane.Title.IsVisible = pane.Title.Text.Length > 0;
			if (TitleFont != null)
			{
				pane.Title.FontSpec = new FontSpec(TitleFont.FontFamily.Name, TitleFont.SizeInPoints, Color.Black, TitleFont.Bold, TitleFont.Italic, TitleFont.Underline);
				pane.Title.FontSpec.Border.IsVisible = false;
			}
			foreach (Entry entry in _entries)
			{
				AddCurve(pane, entry);
			}
			SetAxis(pane.XAxis, XAxis1, true);
			SetAxis(pane.X2Axis, XAxis2, false);
			SetAxis(pane.YAxis, YAxis1, true);
			SetAxis(pane.Y2Axis, YAxis2, false);
			SetLegend(pane.Legend);
		}

		private static void AddCurve(GraphPane pane, Entry entry)
		{
			ArrayAdapter data = DataOf(entry.Drawable);
			PointPairList points = new PointPairList();
			for (int i = 0; i < Math.Min(data.X.Length, data.Y.Length); i++)
			{
				points.Add(data.X[i], data.Y[i]);
			}
			LineItem curve;
			if (entry.Drawable is LinePlot)
			{
				LinePlot line = (LinePlot)entry.Drawable;
				curve = pane.AddCurve(line.Label, points, line.Pen.Color, SymbolType.None);
				curve.Line.Width = line.Pen.Width;
				curve.Line.Style = line.Pen.DashStyle;
				curve.Line.IsAntiAlias = true;
			}
			else
			{
				Marker marker = ((PointPlot)entry.Drawable).Marker;
				curve = pane.AddCurve("", points, marker.Pen.Color, SymbolOf(marker.Type));
				curve.Line.IsVisible = false;
				curve.Symbol.Size = marker.Size;
				curve.Symbol.Border.Width = marker.Pen.Width;
				curve.Symbol.IsAntiAlias = true;
				bool filled = marker.Type == MarkerType.FilledCircle || marker.Type == MarkerType.FilledSquare || marker.Type == MarkerType.FilledTriangle;
				curve.Symbol.Fill = filled ? new Fill(marker.Pen.Color) : new Fill();
				curve.Symbol.Fill.IsVisible = filled;
			}
			curve.IsX2Axis = entry.Top;
			curve.IsY2Axis = entry.Right;
		}

		private static SymbolType SymbolOf(MarkerType type)
		{
			switch (type)
			{
				case MarkerType.Cross1: return SymbolType.XCross;
				case MarkerType.Cross2: return SymbolType.Plus;
				case MarkerType.Circle:
				case MarkerType.FilledCircle: return SymbolType.Circle;
				case MarkerType.Square:
				case MarkerType.FilledSquare: return SymbolType.Square;
				default: return SymbolType.Triangle;
			}
		}

		/// <summary>
		/// Label, grid and range of one axis; a secondary axis shows only when it exists.
		/// </summary>
		private static void SetAxis(ZedGraph.Axis za, Axis axis, bool primary)
		{
			za.IsVisible = primary || axis != null;
			za.Title.Text = axis == null || axis.Label == null ? "" : axis.Label;
			za.Title.IsVisible = za.Title.Text.Length > 0;
			Axis.GridType grid = axis == null ? Axis.GridType.None : axis.GridDetail;
			za.MajorGrid.IsVisible = grid != Axis.GridType.None;
			za.MajorGrid.IsZeroLine = false;
			za.MajorGrid.Color = grid == Axis.GridType.LightGrid ? Color.LightGray : Color.Gray;
			za.MinorGrid.IsVisible = grid == Axis.GridType.Fine || grid == Axis.GridType.Both;
			za.MinorGrid.Color = Color.LightGray;
			// An axis without a range (no axis, or all values equal) is ranged by ZedGraph itself.
			bool ranged = axis != null && axis.WorldMax > axis.WorldMin;
			za.Scale.MinAuto = za.Scale.MaxAuto = !ranged;
			if (ranged)
			{
				za.Scale.Min = axis.WorldMin;
				za.Scale.Max = axis.WorldMax;
			}
		}

		/// <summary>
		/// Once the pane is laid out (after AxisChange), puts a legend that sits inside the plot
		/// at its corner, moved by the legend offsets in pixels.
		/// </summary>
		public void PlaceLegend(GraphPane pane)
		{
			if (pane.Legend.Position == LegendPos.Top || pane.Legend.Position == LegendPos.Bottom || pane.Legend.Position == LegendPos.Left || pane.Legend.Position == LegendPos.Right) return;
			RectangleF chart = pane.Chart.Rect;
			float x = (LegendY == YAxisPosition.Right ? chart.Right : chart.Left) + LegendXOffset;
			float y = (LegendX == XAxisPosition.Top ? chart.Top : chart.Bottom) + LegendYOffset;
			pane.Legend.Position = LegendPos.Float;
			pane.Legend.Location.X = (x - pane.Rect.Left) / pane.Rect.Width;
			pane.Legend.Location.Y = (y - pane.Rect.Top) / pane.Rect.Height;
		}

		private void SetLegend(ZedGraph.Legend legend)
		{
			legend.IsVisible = ShowLegend;
			legend.Border.IsVisible = true;
			bool top = LegendX == XAxisPosition.Top;
			bool right = LegendY == YAxisPosition.Right;
			if (HorizontalEdgeLegendPlacement == scpl.Legend.Placement.Inside && VerticalEdgeLegendPlacement == scpl.Legend.Placement.Inside)
			{
				legend.Position = top ? (right ? LegendPos.InsideTopRight : LegendPos.InsideTopLeft) : (right ? LegendPos.InsideBotRight : LegendPos.InsideBotLeft);
				legend.Location = new Location(0, 0, CoordType.PaneFraction, right ? AlignH.Right : AlignH.Left, top ? AlignV.Top : AlignV.Bottom);
			}
			else if (HorizontalEdgeLegendPlacement != scpl.Legend.Placement.Inside)
			{
				legend.Position = top ? LegendPos.Top : LegendPos.Bottom;
			}
			else
			{
				legend.Position = right ? LegendPos.Right : LegendPos.Left;
			}
		}
	}
}
