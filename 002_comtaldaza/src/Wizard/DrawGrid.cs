/*
 * Draws a four-corner reference plane over the image and lets the user drag its corners. The
 * corners are kept as Points in _pa. They start from the image rectangle or from constructor
 * arguments. Edits to the corners, Width, Height or Homography call Calibrate, either directly or
 * through Invalidate. Paint first checks that the quad is usable. It then draws vanishing lines, a
 * checkerboard lattice mapped from world space through the homography, and Width and Height
 * labels; an unusable quad is filled red instead. The handle overrides map handle numbers 1 to 4
 * onto _pa.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

using com.taldaza.Common;

namespace com.taldaza.Wizard
{
	/// <summary> A perspective reference plane drawn as a grid. </summary>
	public partial class DrawGrid : DrawLine
	{
		/// <summary>
		/// World-space size of the plane, in the homography's units; the lattice and both labels
		/// are laid out from 0 up to these values.
		/// </summary>
		private float _width = 1;
		private float _height = 1;
		/// <summary>
		/// Image rectangle that seeds the default corners; changes take effect only on the next
		/// Reset, because these setters neither rebuild _pa nor invalidate.
		/// </summary>
		private int _imageleft = 174;
		private int _imagetop = 90;
		private int _imagewidth = 300;
		private int _imageheight = 300;
		
		private Homography _homography;
		/// <summary>
		/// When true, MoveHandleTo also moves the dragged corner's two neighbours, so a horizontal
		/// or vertical edge through it stays horizontal or vertical.
		/// </summary>
		private bool _lockPerspective = true;
		/// <summary>
		/// The corner Points, boxed in an ArrayList; IsValid, Paint and the lock logic index
		/// entries 0 to 3 directly, so four entries are expected.
		/// </summary>
		private System.Collections.ArrayList _pa;
		private Cursor _cursor;

		public float Width
		{
			get
			{
				return _width;
			}
			set
			{
				// Rebuilds world points and then goes through Invalidate, so Calibrate sees the
				// new size before the next repaint.
				_width = value;
				InitializeWorldPoints();
				Invalidate();
			}
		}

		public float Height
		{
			get
			{
				return _height;
			}
			set
			{
				_height = value;
				InitializeWorldPoints();
				Invalidate();
			}
		}

		public int ImageLeft
		{
			get
			{
				return _imageleft;
			}
			set
			{
				_imageleft = value;
			}
		}

		public int ImageTop
		{
			get
			{
				return _imagetop;
			}
			set
			{
				_imagetop = value;
			}
		}

		public int ImageWidth
		{
			get
			{
				return _imagewidth;
			}
			set
			{
				_imagewidth = value;
			}
		}

		public int ImageHeight
		{
			get
			{
				return _imageheight;
			}
			set
			{
				_imageheight = value;
			}
		}

		/// <summary>
		/// With the defaults this is 174 + 300 = 474, the x of the second and third default
		/// corners.
		/// </summary>
		public int ImageRight
		{
			get
			{
				return _imageleft + _imagewidth;
			}
		}

		public int ImageBottom
		{
			get
			{
				return _imagetop + _imageheight;
			}
		}

		public Homography Homography
		{
			get
			{
				return _homography;
			}
			set
			{
				_homography = value;
				Calibrate();
			}
		}

		public bool LockPerspective
		{
			get
			{
				return _lockPerspective;
			}
			set
			{
				_lockPerspective = value;
			}
		}

		/// <summary>
		/// Unit-square corners, listed in the same order as the corners in _pa.
		/// </summary>
		private PointF[] xy = new PointF[]
			{
				new PointF(0, 0),
				new PointF(1, 0),
				new PointF(1, 1),
				new PointF(0, 1)
			};

		/// <summary>
		/// Corners come from the image rectangle in the order top-left, top-right, bottom-right,
		/// bottom-left; with the defaults they are (174,90), (474,90), (474,390) and (174,390).
		/// </summary>
		public DrawGrid()
		{
			InitializeProperties();
			InitializeImagePoints();
			Invalidate();
		}

		/// <summary>
		/// Corners are taken in the given order; the handles, lock logic and vanishing lines assume
		/// the order goes round the quad, not across it.
		/// </summary>
		public DrawGrid(
			int x1,
			int y1,
			int x2,
			int y2,
			int x3,
			int y3,
			int x4,
			int y4
			)
		{
			InitializeProperties();
			InitializePoints(x1, y1, x2, y2, x3, y3, x4, y4);
			Invalidate();
		}

		private void InitializeImagePoints()
		{
			_pa = new System.Collections.ArrayList();

			_pa.Add(new System.Drawing.Point(ImageLeft, ImageTop));
			_pa.Add(new System.Drawing.Point(ImageRight, ImageTop));
			_pa.Add(new System.Drawing.Point(ImageRight, ImageBottom));
			_pa.Add(new System.Drawing.Point(ImageLeft, ImageBottom));
		}

		private void InitializePoints(
			int x1,
			int y1,
			int x2,
			int y2,
			int x3,
			int y3,
			int x4,
			int y4
			)
		{
			_pa = new System.Collections.ArrayList();
			_pa.Add(new System.Drawing.Point(x1, y1));
			_pa.Add(new System.Drawing.Point(x2, y2));
			_pa.Add(new System.Drawing.Point(x3, y3));
			_pa.Add(new System.Drawing.Point(x4, y4));
		}

		/// <summary>
		/// Discards dragged corners and returns to the image rectangle, picking up any ImageLeft,
		/// ImageTop, ImageWidth or ImageHeight changes.
		/// </summary>
		public void Reset()
		{
			InitializeImagePoints();
			Invalidate();
		}

		protected override void InitializeProperties()
		{
			base.InitializeProperties();
			_cursor = Global.ResourceManager.GetCursor("crosshair.cur");

			Locked = true;
			Visible = false;

			base.Properties.PenWidth = 1;
			base.Properties.PenColor = Color.WhiteSmoke;
			base.Properties.PenOpacity = 0.5f;
			base.Properties.FillOpacity = 0.15f;
			base.Properties.FillColor = Color.Blue;
			base.Properties.Font = new Font("Arial", 11f, FontStyle.Bold);
			// Labels use the pen colour, so they match the outline.
			base.Properties.TextColor = base.Properties.PenColor;
			base.Properties.ShowText = true;
			base.Description = "Reference plane";
		}

		/// <summary>
		/// Calibrate runs before every base invalidation, so each corner or size change reaches it
		/// before the next repaint.
		/// </summary>
		protected override void Invalidate()
		{
			Calibrate();
			base.Invalidate();
		}

        public override void Paint(PaintEventArgs e)
        {
			Graphics g = e.Graphics;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

			// Unboxed copy of the corners for FillPolygon and DrawPolygon.
			Point[] points = new Point[_pa.Count];
			for (int n = 0; n < _pa.Count; n++) 
				points[n] = (Point)_pa[n];
			
			if (IsValid())
			{
				if (Properties.PenOpacity > 0.0f)
				{
					Pen pen = Properties.GetPen();
					PointF p1, p2;

					// The first call intersects the lines through corners 0–1 and 2–3, the second
					// the lines through 3–0 and 1–2; each returns PointF.Empty when its pair is
					// parallel.
					p1 = DrawVanishingLines(g, pen, (PointF)(Point)_pa[0], (PointF)(Point)_pa[1], (PointF)(Point)_pa[2], (PointF)(Point)_pa[3]);
					p2 = DrawVanishingLines(g, pen, (PointF)(Point)_pa[3], (PointF)(Point)_pa[0], (PointF)(Point)_pa[1], (PointF)(Point)_pa[2]);
					pen.Width = 1;

					// The segment joining the two vanishing points is drawn only when both were
					// found.
					if (!p1.IsEmpty & !p2.IsEmpty) 
						g.DrawLine(pen, p1, p2);
				
					pen.Dispose();
				}

				// Lattice divisions per side are 12 for millimetres, 8 for inches or feet, and 10
				// otherwise; the units are read from the layer's homography, not from _homography.
				int max = 10;
				if (Layer.Homography.Units == DistanceUnits.mm)
					max = 12;
				if (Layer.Homography.Units == DistanceUnits.inch)
					max = 8;
				if (Layer.Homography.Units == DistanceUnits.ft)
					max = 8;

				DrawLattice(g, max);

				if (Properties.ShowText)
				{
					// The width label is anchored at world point (Width/2, Height) and shifted
					// left by half its measured width, so it is centred there; a non-empty
					// description is prefixed.
					string s = new Distance(Width, _homography.Units).ToString();
					PointF p = _homography.WorldToImage(Width / 2, Height);
					if (!Properties.Description.Equals(string.Empty))
						s = Properties.Description + " " + s;
			
					SizeF size2 = g.MeasureString(s, Properties.Font);
					p.X -= (size2.Width / 2);
					if (Properties.ShowTextShadow)
						g.DrawString(s, Properties.Font, new SolidBrush(Properties.TextShadowColor), p.X + 1, p.Y + 1);
					g.DrawString(s, Properties.Font, new SolidBrush(Properties.TextColor), p.X, p.Y);
					
					// The height label is anchored at (Width, Height/2) and shifted up by half its
					// measured height, so it is vertically centred on that point.
					string t = new Distance(Height, _homography.Units).ToString();
					PointF q = _homography.WorldToImage(Width, Height / 2);
			
					SizeF size3 = g.MeasureString(t, Properties.Font);
					q.Y -= (size3.Height / 2);
					if (Properties.ShowTextShadow)
						g.DrawString(t, Properties.Font, new SolidBrush(Properties.TextShadowColor), q.X + 1, q.Y + 1);
					g.DrawString(t, Properties.Font, new SolidBrush(Properties.TextColor), q.X, q.Y);
				}
			}
			else
			{
				// An unusable quad gets a translucent red fill (alpha 100) in place of the
				// lattice, but only while fill opacity is non-zero.
				if (Properties.FillOpacity > 0.0f)
				{
					SolidBrush brush = new SolidBrush(Color.FromArgb(100, Color.Red));
					g.FillPolygon(brush, points);
					brush.Dispose();
				}
			}

			// The outline is drawn whether or not the quad is valid, so a bad quad stays visible.
			if (Properties.PenOpacity > 0.0f)
			{
				Pen pen = Properties.GetPen();	
				g.DrawPolygon(pen, points);
				pen.Dispose();
			}
		}

		/// <summary>
		/// A quad is rejected when any two corners coincide, or when HitTest returns a negative
		/// value for the crossing point of diagonals 0–2 and 1–3.
		/// </summary>
		private bool IsValid()
		{
			bool b = true;

			Point p1 = (Point)_pa[0];
			Point p2 = (Point)_pa[1];
			Point p3 = (Point)_pa[2];
			Point p4 = (Point)_pa[3];

			PointF p = this.GetIntersection(p1, p3, p2, p4);
			Point p0 = new Point((int)p.X, (int)p.Y);
			if (this.HitTest(p0) < 0)
				b = false;

			if (p1.Equals(p2) | p1.Equals(p3) | p1.Equals(p4)) 
				b = false;
			if (p2.Equals(p3) | p2.Equals(p4)) 
				b = false;
			if (p3.Equals(p4)) 
				b = false;

			return b;
		}

		private void DrawLattice(Graphics g, Pen pen, int max)
		{
			for (int n = 1; n < max; n++)
			{
				PointF a = _homography.WorldToImage((n) * Width / max, 0);
				PointF b = _homography.WorldToImage((n) * Width / max, Height);
				g.DrawLine(pen, a, b);

				PointF c = _homography.WorldToImage(0, (n) * Height / max);
				PointF d = _homography.WorldToImage(Width, (n) * Height/ max);
				g.DrawLine(pen, c, d);
			}
		}

		/// <summary>
		/// Fills a count-by-count checkerboard. Cell (n, m) spans n·Width/count to
		/// (n+1)·Width/count horizontally, and the same in height. It is drawn only when n + m is
		/// even, with each corner mapped through the homography; with count 10, that is 50 of the
		/// 100 cells.
		/// </summary>
		private void DrawLattice(Graphics g, int count)
		{
			float widthx = Width / count;
			float heighty = Height / count;
			Brush bb = base.Properties.GetBrush();
			Pen pp = new Pen(base.Properties.GetPenColor());

			for (int n = 0; n < count; n++)
			{
				for (int m = 0; m < count; m++)
				{
					if ((m + n) % 2 == 0)
					{
						float x1 = n * Width / count;
						float y1 = m * Height / count;

						PointF[] a = new PointF[4];
						a[0] = _homography.WorldToImage(x1, y1);
						a[1] = _homography.WorldToImage(x1 + widthx, y1);
						a[2] = _homography.WorldToImage(x1 + widthx, y1 + heighty);
						a[3] = _homography.WorldToImage(x1, y1 + heighty);

						if (base.Properties.FillOpacity > 0.0f)
							g.FillPolygon(bb, a);
						if (base.Properties.PenOpacity > 0.0f)
							g.DrawPolygon(pp, a);
					}
				}
			}

			pp.Dispose();
			bb.Dispose();
		}
		
		/// <summary>
		/// Finds where the lines p1–p2 and p3–p4 meet; a point more than 2000 pixels out on either
		/// axis is returned without drawing. Otherwise, dashed lines run to the point from p1 and
		/// p3 when those two are closer together than p2 and p4, and from p2 and p4 otherwise. A
		/// 7-by-7 square then marks the point.
		/// </summary>
		private PointF DrawVanishingLines(Graphics g, Pen pen, PointF p1, PointF p2, PointF p3, PointF p4)
		{
			PointF p = GetIntersection(p1, p2, p3, p4);
			if (p.IsEmpty) return p;
			if ((Math.Abs(p.X) > 2000) | (Math.Abs(p.Y) > 2000)) return p;

			double d1 = Math.Sqrt((p1.X - p3.X) * (p1.X - p3.X) + (p1.Y - p3.Y) * (p1.Y - p3.Y));
			double d2 = Math.Sqrt((p2.X - p4.X) * (p2.X - p4.X) + (p2.Y - p4.Y) * (p2.Y - p4.Y));

			pen.DashStyle = DashStyle.Dash;
			if (d1 < d2)
			{
				g.DrawLine(pen, p1, p);
				g.DrawLine(pen, p3, p);
			}
			else
			{
				g.DrawLine(pen, p2, p);
				g.DrawLine(pen, p4, p);
			}

			// The style is reset to solid because Paint reuses this pen for the second call and
			// for the joining line.
			pen.DashStyle = DashStyle.Solid;
			g.DrawRectangle(pen, p.X - 3, p.Y - 3, 7, 7);			
			
			return p;
		}

		/// <summary>
		/// Solves the lines parametrically. a is the cross product of the two directions and is
		/// zero when they are parallel; ua/a is the parameter t along p1→p2. Example: p1(0,0),
		/// p2(2,0), p3(1,−1), p4(1,1) give a = 4, ua = 2 and t = 0.5, so the result is (1,0).
		/// </summary>
		private PointF GetIntersection(PointF p1, PointF p2, PointF p3, PointF p4)
		{
			float a = (p4.Y - p3.Y) * (p2.X - p1.X) - (p4.X - p3.X) * (p2.Y - p1.Y);
			if (a == 0)
				return PointF.Empty;

			float ua = (p4.X - p3.X) * (p1.Y - p3.Y) - (p4.Y - p3.Y) * (p1.X - p3.X);

			float x1 = ua/a;

			float x = p1.X + x1 * (p2.X - p1.X);
			float y = p1.Y + x1 * (p2.Y - p1.Y);

			return new PointF(x, y);
		}



		#region Handles

		/// <summary>
		/// Returns the number of handles.
		/// </summary>
		public override int HandleCount 
		{
			get
			{
				return 4;
			}
		}

		/// <summary>
		/// Returns the required handle.
		/// </summary>
		public override Point GetHandle(int handleNumber) 
		{
			// Handle numbers are 1-based; out-of-range values are clamped to the first or last
			// corner rather than rejected.
			if (handleNumber < 1)
				handleNumber = 1;

			if (handleNumber > _pa.Count)
				handleNumber = _pa.Count;

			return (Point)_pa[handleNumber - 1];
		}

		/// <summary>
		/// Returns the current handle's cursor.
		/// </summary>
		/// <param name="handleNumber">the handle number requested</param>
		/// <returns> the crosshair cursor. </returns>
		public override Cursor GetHandleCursor(int handleNumber)
		{
			return _cursor;
		}


		/// <summary>
		/// Moves the given handle to the new location.
		/// </summary>
		/// <param name="point">the new location of the handle</param>
		/// <param name="handle">the handle to modify</param>
		public override void MoveHandleTo(Point point, int handle)
		{
			// Clamped as in GetHandle, so handle 0 moves the first corner.
			if (handle < 1)
				handle = 1;

			if (handle > _pa.Count)
				handle = _pa.Count;

			int pos = handle - 1;
			Point oldPoint = (Point)_pa[handle - 1];

			#region LockPerspective
			if (LockPerspective)
			{
				// The shift is measured from the corner's old position, and neighbours are updated
				// from the snapshots p1–p4 taken before any write. A neighbour on edge 0–1 or 2–3
				// takes shift.Y; a neighbour on edge 1–2 or 3–0 takes shift.X. Example with the
				// default corners: dragging handle 1 from (174,90) to (184,100) gives shift
				// (10,10). Corner 2 becomes (474,100) and corner 4 becomes (184,390), so the quad
				// stays a rectangle.
				Point shift = new System.Drawing.Point(point.X - oldPoint.X, point.Y - oldPoint.Y);

				Point p1 = (Point)_pa[0];
				Point p2 = (Point)_pa[1];
				Point p3 = (Point)_pa[2];
				Point p4 = (Point)_pa[3];

				switch (pos)
				{
					case 0:
						_pa[1] = new Point(p2.X, p2.Y + shift.Y);
						_pa[3] = new Point(p4.X + shift.X, p4.Y);
						break;

					case 1:
						_pa[0] = new Point(p1.X, p1.Y + shift.Y);
						_pa[2] = new Point(p3.X + shift.X, p3.Y);
						break;

					case 2:
						_pa[1] = new Point(p2.X + shift.X, p2.Y);
						_pa[3] = new Point(p4.X, p4.Y + shift.Y);
						break;

					case 3:
						_pa[0] = new Point(p1.X + shift.X, p1.Y);
						_pa[2] = new Point(p3.X, p3.Y + shift.Y);
						break;
				}
			}
			#endregion

			_pa[pos] = point;
			Invalidate();
		}

		/// <summary>
		/// Moves the entire shape.
		/// </summary>
		/// <param name="deltaX">the amount to move the shape in the x direction</param>
		/// <param name="deltaY">the amount to move the shape in the y direction</param>
		public override void Move(int deltaX, int deltaY)
		{
			// Translates every corner by the same delta and then recalibrates through Invalidate.
			int c = _pa.Count;

			for (int n = 0; n < c; n++)
				_pa[n] =
					new Point(((Point)_pa[n]).X + deltaX,
						((Point)_pa[n]).Y + deltaY
					);

			Invalidate();
		}

		#endregion

		protected override void CreateObjects()
		{
			// The hit-test path is built only while AreaPath is null. Lines join consecutive
			// corners, and CloseFigure adds the edge from the last corner back to the first.
			if (AreaPath != null)
				return;
			AreaPath = new GraphicsPath();

			int x1 = 0;
			int y1 = 0;

			bool first = true;
			foreach (Point p in _pa)
			{
				if (first)
				{
					x1 = p.X;
					y1 = p.Y;
                    first = false;

                    continue;
				}

				int x2 = p.X;
				int y2 = p.Y;
				AreaPath.AddLine(x1, y1, x2, y2);
				x1 = x2;
				y1 = y2;
			}

			AreaPath.CloseFigure();

			AreaRegion = new Region(AreaPath);
		}
    }
}
