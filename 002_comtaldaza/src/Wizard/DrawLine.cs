/*
 * Defines a measuring line between two image points. It draws filled discs at both ends and the
 * line itself, with an arrow end cap. Optionally, a label at the midpoint gives the length in
 * world units, found by mapping both endpoints through the layer's homography. Hit testing uses a
 * region cached by CreateObjects; Move and MoveHandleTo discard it through Invalidate, and it is
 * rebuilt on the next hit test.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace com.taldaza.Wizard
{
	#region Namespace elements
	using Common;
	#endregion

	/// <summary>
	/// A line whose length is shown in world units.
	/// </summary>
	public class DrawLine : DrawObject
	{
		#region Private members
		/// <summary>
		/// _p1 is handle 1 and _p2 is handle 2, both in image coordinates.
		/// </summary>
		private Point _p1;
		private Point _p2;
		private Cursor _cursor;

		/// <summary>
		/// Together with the pen and region, this is a cached hit area; a null path means the cache
		/// must be rebuilt.
		/// </summary>
		private System.Drawing.Drawing2D.GraphicsPath _areaPath = null;
		protected System.Drawing.Drawing2D.GraphicsPath AreaPath
		{
			set{ _areaPath = value; }
			get{ return _areaPath; }
		}
		
		private Pen _areaPen = null;
		protected Pen AreaPen
		{
			set{ _areaPen = value; }
			get{ return _areaPen; }
		}

		private Region _areaRegion = null;
		protected Region AreaRegion
		{
			set{ _areaRegion = value; }
			get{ return _areaRegion; }
		}
		#endregion

		#region Constructors
		/// <summary>
		/// The default endpoints are one pixel apart, so the path is never empty.
		/// </summary>
		public DrawLine()
		{
			_p1.X = 0;
			_p1.Y = 0;
			_p2.X = 1;
			_p2.Y = 1;
			InitializeProperties();
		}

		public DrawLine(int x1, int y1, int x2, int y2)
		{
			_p1.X = x1;
			_p1.Y = y1;
			_p2.X = x2;
			_p2.Y = y2;
			InitializeProperties();
		}
		#endregion

		#region Initialization
		protected override void InitializeProperties()
		{
			base.InitializeProperties();
			_cursor = Global.ResourceManager.GetCursor("crosshair.cur");

			Description = "Line";
			// PenWidth sets both the hit band width and the end-disc size.
			Properties.PenWidth = 10;
			Properties.EndCap = LineCap.ArrowAnchor;
			Properties.FillOpacity = 0.1f;
			Properties.ShowText = false;
		}
		#endregion

		#region Drawing
		public override void Paint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			
			if(Properties.FillOpacity > 0.0f)
			{
				Brush fillBrush = Properties.GetBrush();
				// Disc radius is three times the pen width; with 10, each endpoint gets a 60x60
				// disc centred on it.
				int x = Properties.PenWidth * 3;
				g.FillEllipse(fillBrush, _p1.X - x, _p1.Y - x, 2 * x, 2 * x);
				g.FillEllipse(fillBrush, _p2.X - x, _p2.Y - x, 2 * x, 2 * x);
				fillBrush.Dispose();
			}

			if(Properties.PenOpacity > 0.0f)
			{
				Pen pnRegion = Properties.GetPen();
				g.DrawLine(pnRegion, _p1.X, _p1.Y, _p2.X, _p2.Y);
				pnRegion.Dispose();
			}

			if(Properties.ShowText)
			{
				string text = GetLength();
				Font f = Properties.Font;
				if(!Properties.Description.Equals(string.Empty))
				{
					text = Properties.Description + " " + text;
				}

				// Integer midpoint; (0,0) to (5,3) gives (2,1).
				Point p = new Point((_p1.X + _p2.X) / 2, (_p1.Y + _p2.Y) / 2);
				
				// The shadow is drawn one pixel down and right, before the main text, so the text
				// lies on top of it.
				if(Properties.ShowTextShadow)
				{
					g.DrawString(
						text,
						f,
						new SolidBrush(Properties.TextShadowColor),
						p.X + 1,
						p.Y + 1
						);
				}
				g.DrawString(
					text,
					f,
					new SolidBrush(Properties.TextColor), 
					p.X,
					p.Y
					);
			}
		}

		/// <summary>
		/// Determines the length of the line.
		/// </summary>
		public string GetLength()
		{
			PointF z1 = Layer.Homography.ImageToWorld(_p1);
			PointF z2 = Layer.Homography.ImageToWorld(_p2);

			// Euclidean distance in world coordinates; world points (0,0) and (3,4) give 5,
			// wrapped in Distance with the homography's units.
			float r = (float)(Math.Sqrt((z1.X - z2.X) * (z1.X - z2.X) + (z1.Y - z2.Y) * (z1.Y - z2.Y)));
			Distance d = new Distance(r, Layer.Homography.Units);
			
			return d.ToString();
		}
		#endregion

		#region Handle Management
		public override int HandleCount
		{
			get{ return 2; }
		}

		public override Point GetHandle(int handleNumber)
		{
			// Any number other than 1 returns the second endpoint.
			if(handleNumber == 1){ return _p1; }
			else{ return _p2; }
		}
		#endregion

		#region Mouse Events
		public override int HitTest(Point point)
		{
			if(!Visible){ return -1; }

			// Handles are tested only when selected and return 1 or 2; a hit on the body returns 0
			// and a miss returns -1.
			if(Selected)
			{
				for(int i = 1; i <= HandleCount; i++)
				{
					if(GetHandleRectangle(i).Contains(point)){ return i; }
				}
			}

			if(PointInObject(point)){ return 0; }

			return -1;
		}

		protected override bool PointInObject(Point point)
		{
			CreateObjects();
			return AreaRegion.IsVisible(point);
		}
		
		public override bool IntersectsWith(Rectangle rectangle)
		{
			CreateObjects();
			return AreaRegion.IsVisible(rectangle);
		}

		public override Cursor GetHandleCursor(int handleNumber)
		{
			return _cursor;
		}

		public override void MoveHandleTo(Point point, int handleNumber)
		{
			if(handleNumber == 1)
			{
				_p1 = point;
			}
			else
			{
				_p2 = point;
			}
			Invalidate();
		}

		public override void Move(int deltaX, int deltaY)
		{
			_p1.X += deltaX;
			_p1.Y += deltaY;
			_p2.X += deltaX;
			_p2.Y += deltaY;
			Invalidate();
		}
		
		protected virtual void Invalidate()
		{
			// Disposes and nulls all three cached objects, so the next CreateObjects rebuilds them
			// from the moved points.
			if(AreaPath != null){ AreaPath.Dispose(); AreaPath = null; }
			if(AreaPen != null){ AreaPen.Dispose(); AreaPen = null; }
			if(AreaRegion != null){ AreaRegion.Dispose(); AreaRegion = null; }
		}
		#endregion

		#region Internal routines
		protected virtual void CreateObjects()
		{
			// The path stands for the whole cache, since all three objects are created together.
			if(AreaPath != null){ return; }

			AreaPath = new GraphicsPath();
			AreaPen = new Pen(Color.Black, Properties.PenWidth);
			AreaPath.AddLine(_p1.X, _p1.Y, _p2.X, _p2.Y);
			// Widen turns the line into an outline PenWidth thick, so hits count within about half
			// the pen width either side of the line.
			AreaPath.Widen(AreaPen);
			AreaRegion = new Region(AreaPath);
		}
		#endregion
	}
}
