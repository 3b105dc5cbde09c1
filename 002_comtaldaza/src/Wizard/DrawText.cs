/*
 * Draws a text box shape: an optional translucent fill and outline around a normalized rectangle,
 * with the properties' Description written inside it and an optional one-pixel shadow.
 */
using System;
using System.Drawing.Drawing2D;

namespace com.taldaza.Wizard
{
	public class DrawText : DrawRectangle
	{
		public DrawText()
		{
			// Intializes a default rectangle to be drawn

			SetRectangle( 0, 0, 1, 1 );
			// Starts as a 1 by 1 box at the origin.
			InitializeProperties();
		}

		public DrawText( int x, int y, int width, int height )
		{
			// Intializes a rectangle to be drawn

			SetRectangle( x, y, width, height );
			InitializeProperties();
		}

		protected override void InitializeProperties()
		{
			// Initialize Properties

			base.InitializeProperties();
			Description = "Text";
			Properties.PenWidth = 1;
			Properties.PenColor = System.Drawing.Color.White;
			// Pen opacity 0 means Paint draws no outline by default, while the fill shows at 0.2
			// opacity.
			Properties.PenOpacity = 0.0f;
			Properties.FillColor = System.Drawing.Color.White;
			Properties.FillOpacity = 0.2f;
			// Text defaults to the pen color, which is white as set just above.
			Properties.TextColor = Properties.PenColor;
		}

		public override void Paint( System.Windows.Forms.PaintEventArgs e )
		{
			// Paint the Rectangle

			System.Drawing.Graphics gr = e.Graphics;
			gr.SmoothingMode = SmoothingMode.AntiAlias;
			gr.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

			System.Drawing.Rectangle r = GetNormalizedRectangle( _rectangle );

			// Fill and outline are each skipped at zero opacity, and each brush or pen is disposed
			// after use.
			if ( Properties.FillOpacity > 0 )
			{
				System.Drawing.Brush brush = Properties.GetBrush();
				gr.FillRectangle( brush, r );
				brush.Dispose();
			}

			if ( Properties.PenOpacity > 0 )
			{
				System.Drawing.Pen pen = Properties.GetPen();
				gr.DrawRectangle( pen, r );
				pen.Dispose();
			}

			// Draw the Text

			if ( Properties.ShowText & !Properties.Description.Equals( string.Empty ) )
			{
				if ( Properties.ShowTextShadow )
				{
					// The shadow is offset one pixel right and down and drawn first, so the main
					// text paints over it.
					System.Drawing.RectangleF rs = new System.Drawing.RectangleF( r.Left + 1, r.Top + 1, r.Width, r.Height );
					gr.DrawString( Properties.Description, Properties.Font, new System.Drawing.SolidBrush( Properties.TextShadowColor ), rs );
				}

				// Drawing into a RectangleF lets the text wrap within the width of the box.
				System.Drawing.RectangleF t = new System.Drawing.RectangleF( r.Left, r.Top, r.Width, r.Height );
				gr.DrawString( Properties.Description, Properties.Font, new System.Drawing.SolidBrush( Properties.TextColor ), t );
			}
		}
	}
}
