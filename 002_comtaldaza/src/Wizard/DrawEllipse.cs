using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using com.taldaza.Common;


namespace com.taldaza.Wizard
{
	/// <summary>
	/// An ellipse drawn inside a rectangle
	/// </summary>
	public class DrawEllipse : DrawRectangle
	{
		#region Constructor



		/// <summary>
		/// Default constructor; creates a 1x1 ellipse at the origin.
		/// </summary>
		public DrawEllipse()
		{
			// This 1x1 rectangle at the origin is a starting size until the shape is reshaped.
			this.SetRectangle(0,0,1,1);
			InitializeProperties();
		}//constructor


		/// <summary>
		/// Constructor that allows specification of where and how big the boundaries are for the ellipse.
		/// </summary>
		/// <param name="x">X position of the left side of the rectangle</param>
		/// <param name="y">Y position of the top side of the rectangle</param>
		/// <param name="width">Width (in px) of the rectangle</param>
		/// <param name="height">Height (in px) of the rectangle</param>
		public DrawEllipse( int x, int y, int width, int height )
		{
			// Boundaries
			SetRectangle(x,y,width,height);
			// Initialize property settings based on our defaults
			InitializeProperties();
		}//constructor

		#endregion

		#region Protected Methods
		/// <summary>
		/// InitializeProperties provides a way for derived classes to redefine the
		/// attribute settings being shared by all drawing objects.  This allows
		/// derived classes to redefine their result's default appearance.
		/// </summary>
		protected override void InitializeProperties()
		{
			// The base defaults are applied first so the description set below is not overwritten.
			base.InitializeProperties();		// always call the base class method!

			// Apply result-specific property settings
			this.Description = "Ellipse";

		}//initializeProperties
		#endregion

		#region Public Methods
		/// <summary>
		/// Paint draws the rectangle shape (or ellipse, in this case) onto the client canvas.
		/// </summary>
		/// <param name="e"></param>
		public override void Paint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

			// Fill, outline and caption all use this one rectangle, so they stay aligned with each
			// other.
			Rectangle normalizedRect = DrawRectangle.GetNormalizedRectangle(this._rectangle);

			//Fill the shape (ellipse)
			if (Properties.FillOpacity > 0)
			{
				Brush brush = Properties.GetBrush();
				g.FillEllipse(brush, normalizedRect);
				brush.Dispose();
			}
			//Draw the shape (ellipse)
			if (Properties.PenOpacity > 0)
			{
				Pen pen = Properties.GetPen();
				g.DrawEllipse(pen, normalizedRect);
				pen.Dispose();
			}
			// The non-short-circuit & evaluates both sides, so Description must be non-null even
			// when ShowText is false.
			if( this.Properties.ShowText & !this.Properties.Description.Equals( String.Empty ) )
			{
				SizeF m_size = g.MeasureString(Properties.Description,Properties.Font);
				// The caption is centred under the ellipse. For left 100, width 80 and text 30
				// wide, x = 100 + 40 - 15 = 125, with the top of the text on the bottom edge.
				float x = normalizedRect.Left + (normalizedRect.Width/2f) - (m_size.Width/2);
				float y = normalizedRect.Bottom;
				// The shadow is drawn first, one pixel right and down, so the caption covers it.
				if(this.Properties.ShowTextShadow)
				{
					g.DrawString(this.Properties.Description,
						Properties.Font, 
						new SolidBrush(Properties.TextShadowColor), 
						x+1,
						y+1);
				}
				g.DrawString(Properties.Description,
					Properties.Font, 
					new SolidBrush(Properties.TextColor), 
					x,
					y);
			}
		}//paint
		#endregion

	}//DrawEllipse Class
}//namespace
