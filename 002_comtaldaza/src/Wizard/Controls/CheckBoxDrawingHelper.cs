/*
 * Paints a custom check box into a given rectangle in up to three layers: a diagonal gradient fill
 * with a one-pixel border, an optional two-ring hover highlight, then a check mark or filled
 * square chosen by the CheckState. DrawCheckBox calls the private helpers in that order, so each
 * later layer draws over the earlier ones. Each helper creates its own brush or pen and disposes
 * it before returning. ToInt32 is a separate utility that floors a double to an int.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.taldaza.Wizard.Controls
{
	public class CheckBoxDrawingHelper
	{
		public static void DrawCheckBox(System.Drawing.Graphics g, System.Drawing.Rectangle rect, bool hot, System.Windows.Forms.CheckState state)
		{
			DrawCheckBackground(g, rect);

			if (hot.Equals(true))
			{
				DrawCheckHot(g, rect);
			}

			DrawCheckState(g, rect, state);
		}


		private static void DrawCheckBackground(System.Drawing.Graphics g, System.Drawing.Rectangle rect)
		{
			System.Drawing.Drawing2D.LinearGradientBrush lgb = new System.Drawing.Drawing2D.LinearGradientBrush(rect, System.Drawing.SystemColors.ControlLightLight, System.Drawing.SystemColors.ControlDark, System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal);
			// Gives the gradient a bell-shaped falloff with its focus at the starting corner and a
			// scale of 0.5, instead of a straight linear blend.
			lgb.SetSigmaBellShape(0.0f, 0.5f);

			System.Drawing.Pen p = new System.Drawing.Pen(CheckBoxColors.CheckBoxBorder, 1.0f);

			g.FillRectangle(lgb, rect);
			// GDI+ places a one-pixel outline's right and bottom edges at X+Width and Y+Height,
			// one pixel past the filled area.
			g.DrawRectangle(p, rect);

			lgb.Dispose();
			p.Dispose();
		}

		private static void DrawCheckHot(System.Drawing.Graphics g, System.Drawing.Rectangle rect)
		{
			System.Drawing.Drawing2D.LinearGradientBrush lgb = new System.Drawing.Drawing2D.LinearGradientBrush(rect, CheckBoxColors.CheckBoxHoverLight, CheckBoxColors.CheckBoxHoverDark, System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal);
			// Factors 0, 0.7 and 1 at positions 0, 0.5 and 1 mean that, halfway along the
			// diagonal, the pen colour is already 70% of the way from HoverLight to HoverDark.
			float[] fs = {0.0f, 0.7f, 1.0f};
			float[] pos = {0.0f, 0.5f, 1.0f};
			System.Drawing.Drawing2D.Blend bl = new System.Drawing.Drawing2D.Blend();
			bl.Factors = fs;
			bl.Positions = pos;

			lgb.Blend = bl;
			System.Drawing.Pen p = new System.Drawing.Pen(lgb, 1);
			// Two nested outlines just inside the border; for a 13x13 rect at (0,0), these are
			// (1,1,11,11) and (2,2,9,9).
			System.Drawing.Rectangle rectangle1 = new Rectangle(rect.X + 1, rect.Y + 1, rect.Width - 2, rect.Height - 2);
			System.Drawing.Rectangle rectangle2 = new Rectangle(rect.X + 2, rect.Y + 2, rect.Width - 4, rect.Height - 4);
			g.DrawRectangles(p,new Rectangle[] {rectangle1, rectangle2});

			lgb.Dispose();
			p.Dispose();
		}

		private static void DrawCheckState(System.Drawing.Graphics g, System.Drawing.Rectangle rect, System.Windows.Forms.CheckState state)
		{
			// Unchecked draws nothing, leaving only the background and any hover rings.
			if (state == System.Windows.Forms.CheckState.Checked)
			{
				System.Drawing.Pen p = new System.Drawing.Pen(CheckBoxColors.CheckBoxCheck, 1.0f);

				// The offsets are fixed pixels from the top-left corner and are not scaled to
				// rect. The polyline traces a V from (3,5) to (5,7) to (9,3), drops one pixel,
				// runs back, and then traces it once more, so three stacked Vs form a stroke three
				// pixels thick spanning offsets 3 to 9.
				System.Drawing.PointF[] points = new System.Drawing.PointF[] {new System.Drawing.PointF(rect.X + 3, rect.Y + 5), new System.Drawing.PointF(rect.X + 5, rect.Y + 7), new System.Drawing.PointF(rect.X + 9, rect.Y + 3), new System.Drawing.PointF(rect.X + 9, rect.Y + 4), new System.Drawing.PointF(rect.X + 5, rect.Y + 8), new System.Drawing.PointF(rect.X + 3, rect.Y + 6), new System.Drawing.PointF(rect.X + 3, rect.Y + 7), new System.Drawing.PointF(rect.X + 5, rect.Y + 9), new System.Drawing.PointF(rect.X + 9, rect.Y + 5)};
				g.DrawLines(p, points);

				p.Dispose();
			}
			else if (state == System.Windows.Forms.CheckState.Indeterminate)
			{
				System.Drawing.Brush b = new System.Drawing.SolidBrush(CheckBoxColors.CheckBoxCheck);
				// The square is inset by 3 on the left and top and by 2 on the right and bottom;
				// for a 13x13 rect it is (3,3,8,8).
				System.Drawing.Rectangle rectangle = new Rectangle(rect.X + 3, rect.Y + 3, rect.Width - 5, rect.Height - 5);
				g.FillRectangle(b, rectangle);

				b.Dispose();
			}
		}

		/// <summary>
		/// Floors toward negative infinity by going through decimal: 2.7 gives 2 and -2.3 gives -3.
		/// NaN, infinity, or results outside the int range throw OverflowException.
		/// </summary>
		public static int ToInt32(double value)
		{
			decimal d = new decimal(value);
			return Decimal.ToInt32(Decimal.Floor(d));
		}	
	}
}
