using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace com.taldaza.Wizard
{
	/// <summary>
	/// A free-hand line through any number of points, drawn with the polygon (pencil) tool.
	/// </summary>
	public class DrawPolygon : DrawLine
	{
		private ArrayList _pointArray;
		private Cursor _cursor;

		public DrawPolygon(int x1, int y1, int x2, int y2)
		{
			_pointArray = new ArrayList();
			_pointArray.Add(new Point(x1, y1));
			_pointArray.Add(new Point(x2, y2));
			InitializeProperties();
		}

		protected override void InitializeProperties()
		{
			base.InitializeProperties();
			_cursor = Global.ResourceManager.GetCursor("crosshair.cur");

			Description = "Polygon";
			Properties.PenWidth = 2;
			Properties.EndCap = LineCap.Flat;
		}

		/// <summary>
		/// Appends a point; it becomes the last handle.
		/// </summary>
		public void AddPoint(Point point)
		{
			_pointArray.Add(point);
			Invalidate();
		}

		public override void Paint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.SmoothingMode = SmoothingMode.AntiAlias;

			if (Properties.PenOpacity > 0.0f)
			{
				Point[] points = (Point[])_pointArray.ToArray(typeof(Point));
				Pen pen = Properties.GetPen();
				g.DrawLines(pen, points);
				pen.Dispose();
			}
		}

		#region Handle Management
		/// <summary>
		/// Every point is a handle, numbered from 1 in drawing order.
		/// </summary>
		public override int HandleCount
		{
			get{ return _pointArray.Count; }
		}

		public override Point GetHandle(int handleNumber)
		{
			return (Point)_pointArray[handleNumber - 1];
		}

		public override Cursor GetHandleCursor(int handleNumber)
		{
			return _cursor;
		}

		public override void MoveHandleTo(Point point, int handleNumber)
		{
			_pointArray[handleNumber - 1] = point;
			Invalidate();
		}

		public override void Move(int deltaX, int deltaY)
		{
			for (int n = 0; n < _pointArray.Count; n++)
			{
				Point p = (Point)_pointArray[n];
				_pointArray[n] = new Point(p.X + deltaX, p.Y + deltaY);
			}
			Invalidate();
		}
		#endregion

		/// <summary>
		/// The hit area is the whole line widened by the pen width, as for DrawLine.
		/// </summary>
		protected override void CreateObjects()
		{
			if (AreaPath != null){ return; }

			AreaPath = new GraphicsPath();
			AreaPen = new Pen(Color.Black, Properties.PenWidth);
			AreaPath.AddLines((Point[])_pointArray.ToArray(typeof(Point)));
			AreaPath.Widen(AreaPen);
			AreaRegion = new Region(AreaPath);
		}
	}
}
