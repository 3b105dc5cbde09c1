/*
 * Paints a stored image stretched into the object's rectangle, using the fill opacity as the
 * image's alpha. It then adds an optional dashed border and a caption centred below the rectangle.
 * Nothing is drawn while no image is set.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace com.taldaza.Wizard
{
	/// <summary>
	/// An image drawn inside a rectangle.
	/// </summary>
	public class DrawImage : DrawRectangle
	{
		private Image _image = null;
		public Image Image
		{
			get
			{
				return _image;
			}
			set
			{
				_image = value;
			}
		}

		public DrawImage() : base()
		{
			SetRectangle(0, 0, 360, 240);
			InitializeProperties();
		}

		public DrawImage(int x, int y, int width, int height)
		{
			SetRectangle(x, y, width, height);
			InitializeProperties();
		}
		
		protected override void InitializeProperties()
		{
			base.InitializeProperties();

			base.Properties.PenWidth = 1;
			base.Properties.PenOpacity = 0.30f;
			base.Properties.FillColor = Color.Transparent;
			// A fill opacity of 1 draws the image fully opaque by default; Paint uses this value
			// as an alpha scale, not as a fill.
			base.Properties.FillOpacity = 1.0f;
			base.Properties.TextColor = Color.WhiteSmoke;
			
			base.Description = "Image";
		}

		public override void Paint(PaintEventArgs e)
		{
			if (_image == null) return;

			Graphics g = e.Graphics;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

			Rectangle rect = DrawRectangle.GetNormalizedRectangle(_rectangle);

			if (base.Properties.FillOpacity > 0.0f)
			{
				ImageAttributes attributes = new ImageAttributes();
				ColorMatrix m = new ColorMatrix();
				// Matrix33 scales each pixel's alpha, so 0.5 draws the image half transparent; the
				// source rectangle is the whole image, stretched to rect.
				m.Matrix33 = base.Properties.FillOpacity;
				attributes.SetColorMatrix(m);
				g.DrawImage(
					_image, 
					rect,
					0, 
					0,		// for the source image
					_image.Width, //source rectangle width
					_image.Height, //source rectangle height
					GraphicsUnit.Pixel,
					attributes
					);
			}

			if (base.Properties.PenOpacity > 0.0f)
			{
				Pen pen = base.Properties.GetPen();
				pen.DashStyle = DashStyle.Dash;
				g.DrawRectangle(pen, rect);
				pen.Dispose();
			}

			if (base.Properties.ShowText && !base.Properties.Description.Equals(string.Empty))
			{
				SizeF size = g.MeasureString(base.Properties.Description, base.Properties.Font);
				// The caption is centred under the rectangle. For rect.Left 0, width 360 and text
				// 60 wide, x = 0 + 180 − 30 = 150, with y at rect.Bottom.
				float x = rect.Left + rect.Width / 2f - size.Width / 2;
				float y = rect.Bottom;
				
				if (base.Properties.ShowTextShadow)
					g.DrawString(
						base.Properties.Description, 
						base.Properties.Font, 
						new SolidBrush(base.Properties.TextShadowColor), 
						x + 1, y + 1);

				g.DrawString(
					base.Properties.Description, 
					base.Properties.Font, 
					new SolidBrush(base.Properties.TextColor), 
					x, y);
			}
		}
    }
}
