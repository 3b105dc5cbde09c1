using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace com.taldaza.Wizard
{
	/// <summary>
	/// A rectangle with eight handles. DrawEllipse, DrawText and DrawImage reuse its rectangle
	/// and handles and only paint differently.
	/// </summary>
	public class DrawRectangle : DrawObject
	{
		/// <summary>
		/// May hold a negative width or height while a handle is dragged past the opposite side;
		/// Normalize makes it positive again.
		/// </summary>
		protected Rectangle _rectangle;

		#region Constructors
		public DrawRectangle()
		{
			SetRectangle(0, 0, 1, 1);
			InitializeProperties();
		}

		public DrawRectangle(int x, int y, int width, int height)
		{
			SetRectangle(x, y, width, height);
			InitializeProperties();
		}
		#endregion

		#region Initialization
		protected override void InitializeProperties()
		{
			base.InitializeProperties();
			Description = "Rectangle";
		}

		protected void SetRectangle(int x, int y, int width, int height)
		{
			_rectangle = new Rectangle(x, y, width, height);
		}

		/// <summary>
		/// The same area with a positive width and height: (10,10,-4,-6) gives (6,4,4,6).
		/// </summary>
		public static Rectangle GetNormalizedRectangle(Rectangle r)
		{
			return Rectangle.FromLTRB(
				Math.Min(r.Left, r.Right), Math.Min(r.Top, r.Bottom),
				Math.Max(r.Left, r.Right), Math.Max(r.Top, r.Bottom));
		}
		#endregion

		#region Drawing
		public override void Paint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

			Rectangle r = GetNormalizedRectangle(_rectangle);

			if (Properties.FillOpacity > 0)
			{
				Brush brush = Properties.GetBrush();
				g.FillRectangle(brush, r);
				brush.Dispose();
			}

			if (Properties.PenOpacity > 0)
			{
				Pen pen = Properties.GetPen();
				g.DrawRectangle(pen, r);
				pen.Dispose();
			}

			// The caption is centred under the rectangle, with its shadow one pixel right and down.
			if (Properties.ShowText & !Properties.Description.Equals(string.Empty))
			{
				SizeF size = g.MeasureString(Properties.Description, Properties.Font);
				float x = r.Left + r.Width / 2f - size.Width / 2;
				float y = r.Bottom;
				if (Properties.ShowTextShadow)
					g.DrawString(Properties.Description, Properties.Font, new SolidBrush(Properties.TextShadowColor), x + 1, y + 1);
				g.DrawString(Properties.Description, Properties.Font, new SolidBrush(Properties.TextColor), x, y);
			}
		}
		#endregion

		#region Handle Management
		/// <summary>
		/// Handles run clockwise from the top-left corner: 1 top-left, 2 top, 3 top-right,
		/// 4 right, 5 bottom-right, 6 bottom, 7 bottom-left, 8 left.
		/// </summary>
		public override int HandleCount
		{
			get{ return 8; }
		}

		public override Point GetHandle(int handleNumber)
		{
			int x = _rectangle.X;
			int y = _rectangle.Y;
			int xCenter = _rectangle.X + _rectangle.Width / 2;
			int yCenter = _rectangle.Y + _rectangle.Height / 2;
			int right = _rectangle.Right;
			int bottom = _rectangle.Bottom;

			switch (handleNumber)
			{
				case 2: x = xCenter; break;
				case 3: x = right; break;
				case 4: x = right; y = yCenter; break;
				case 5: x = right; y = bottom; break;
				case 6: x = xCenter; y = bottom; break;
				case 7: y = bottom; break;
				case 8: y = yCenter; break;
			}
			return new Point(x, y);
		}

		public override Cursor GetHandleCursor(int handleNumber)
		{
			switch (handleNumber)
			{
				case 1: case 5: return Cursors.SizeNWSE;
				case 2: case 6: return Cursors.SizeNS;
				case 3: case 7: return Cursors.SizeNESW;
				case 4: case 8: return Cursors.SizeWE;
			}
			return Cursors.Default;
		}

		/// <summary>
		/// Moves one side or corner; the opposite sides stay put. Handle 5 (bottom-right) is the
		/// one ToolRectangle drags while drawing.
		/// </summary>
		public override void MoveHandleTo(Point point, int handleNumber)
		{
			int left = _rectangle.Left;
			int top = _rectangle.Top;
			int right = _rectangle.Right;
			int bottom = _rectangle.Bottom;

			switch (handleNumber)
			{
				case 1: left = point.X; top = point.Y; break;
				case 2: top = point.Y; break;
				case 3: right = point.X; top = point.Y; break;
				case 4: right = point.X; break;
				case 5: right = point.X; bottom = point.Y; break;
				case 6: bottom = point.Y; break;
				case 7: left = point.X; bottom = point.Y; break;
				case 8: left = point.X; break;
			}
			SetRectangle(left, top, right - left, bottom - top);
		}

		public override void Move(int deltaX, int deltaY)
		{
			_rectangle.X += deltaX;
			_rectangle.Y += deltaY;
		}

		public override void Normalize()
		{
			_rectangle = GetNormalizedRectangle(_rectangle);
		}
		#endregion

		#region Mouse Events
		/// <summary>
		/// As DrawLine: -1 for a miss or a hidden object, a handle number when a selected
		/// object's handle is hit, 0 inside the rectangle.
		/// </summary>
		public override int HitTest(Point point)
		{
			if (!Visible){ return -1; }

			if (Selected)
			{
				for (int i = 1; i <= HandleCount; i++)
				{
					if (GetHandleRectangle(i).Contains(point)){ return i; }
				}
			}

			if (PointInObject(point)){ return 0; }

			return -1;
		}

		protected override bool PointInObject(Point point)
		{
			return GetNormalizedRectangle(_rectangle).Contains(point);
		}

		public override bool IntersectsWith(Rectangle rectangle)
		{
			return GetNormalizedRectangle(_rectangle).IntersectsWith(rectangle);
		}
		#endregion
	}
}
