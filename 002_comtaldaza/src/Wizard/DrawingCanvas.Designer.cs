using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using com.taldaza.Common;

namespace com.taldaza.Wizard
{
	public partial class DrawingCanvas : com.taldaza.Wizard.Controls.BaseControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.VScrollBar vScrollBar;
        private System.Windows.Forms.HScrollBar hScrollBar;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.vScrollBar = new System.Windows.Forms.VScrollBar();
			this.hScrollBar = new System.Windows.Forms.HScrollBar();
			this.SuspendLayout();
			// 
			// vScrollBar
			// 
			this.vScrollBar.Dock = System.Windows.Forms.DockStyle.Right;
			this.vScrollBar.Location = new System.Drawing.Point(384, 0);
			this.vScrollBar.Name = "vScrollBar";
			this.vScrollBar.Size = new System.Drawing.Size(16, 400);
			this.vScrollBar.TabIndex = 0;
			this.vScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.OnScroll);
			// 
			// hScrollBar
			// 
			this.hScrollBar.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.hScrollBar.Location = new System.Drawing.Point(0, 384);
			this.hScrollBar.Name = "hScrollBar";
			this.hScrollBar.Size = new System.Drawing.Size(384, 16);
			this.hScrollBar.TabIndex = 1;
			this.hScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.OnScroll);
			// 
			// DrawingCanvas
			// 
			this.Controls.Add(this.hScrollBar);
			this.Controls.Add(this.vScrollBar);
			this.Name = "DrawingCanvas";
			this.Size = new System.Drawing.Size(400, 400);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Drawing.Image _image = null;
		public Image Image
		{
			get
			{
				return _image;
			}
			set
			{
				_image = value;
				SetScrollBars();
			}
		}

		private float _zoomLevel = 1.0f;
		private float _minZoomLevel = 0.1f;
		private float _maxZoomLevel = 16.0f;
		public float ZoomLevel
		{
			get
			{
				return _zoomLevel;
			}
			set
			{
				if (_zoomLevel == value) return;
				_zoomLevel = Math.Min(Math.Max(value, _minZoomLevel), _maxZoomLevel);
				SetScrollBars();
			}
		}

		private float _aspectRatio = 1.0f;
		public float AspectRatio
		{
			get
			{
				return _aspectRatio;
			}
		}

		public int VirtualWidth
		{
			get
			{
				if (_image != null)
					return (int)(_image.Width * _zoomLevel * _aspectRatio);
				return this.Width;
			}
		}

		public int VirtualHeight
		{
			get
			{
				if (_image != null)
					return (int)(_image.Height * _zoomLevel);
				return this.Height;
			}
		}

		public int VisibleWidth
		{
			get
			{
				if (vScrollBar.Visible)
					return this.Width - vScrollBar.Width;
				return this.Width;
			}
		}

		public int VisibleHeight
		{
			get
			{
				if (hScrollBar.Visible)
					return this.Height - hScrollBar.Height;
				return this.Height;
			}
		}

		public int OffsetX
		{
			get
			{
				return hScrollBar.Value;
			}
		}

		public int OffsetY
		{
			get
			{
				return vScrollBar.Value;
			}
		}

		private PixelAspectRatioType _part = PixelAspectRatioType.Square;
		public PixelAspectRatioType PixelAspectRatioType
		{
			get
			{
				return _part;
			}
			set
			{
				_part = value;
				_aspectRatio = VideoProcessor.GetAspectRatio(value);
				SetScrollBars();
			}
		}

		#region Scrollbars

		private void SetScrollBars()
		{
			if (_image == null) return;
			if (vScrollBar == null) return;
			if (hScrollBar == null) return;

			vScrollBar.Minimum = 0;
			hScrollBar.Minimum = 0;

			if (VirtualWidth > VisibleWidth)
			{
				hScrollBar.Visible = true;
				hScrollBar.Maximum = VirtualWidth - VisibleWidth;
			}
			else
			{
				hScrollBar.Visible = false;
				hScrollBar.Value = 0;
			}

			if (VirtualHeight > VisibleHeight)
			{
				vScrollBar.Maximum = VirtualHeight - VisibleHeight;
				vScrollBar.Visible = true;
			}
			else
			{
				vScrollBar.Visible = false;
				vScrollBar.Value = 0;
			}
			
			if (vScrollBar.Visible)
			{
				hScrollBar.Maximum += vScrollBar.Width;
			}
			
			if (hScrollBar.Visible)
			{
				vScrollBar.Maximum += hScrollBar.Height;
			}

			hScrollBar.SmallChange = 10;
			hScrollBar.LargeChange = VirtualWidth / 10;
			hScrollBar.Maximum += hScrollBar.LargeChange;
			vScrollBar.SmallChange = 10;
			vScrollBar.LargeChange = VirtualHeight / 10;
			vScrollBar.Maximum += vScrollBar.LargeChange;
			Invalidate(true);
		}

		#endregion

		protected override void OnPaint(PaintEventArgs e)
		{
			if (Image != null)
			{
				Rectangle sourceRect = new Rectangle(0, 0, VisibleWidth, VisibleHeight);
				int imageOffsetX = (int)((float)OffsetX / (float)VirtualWidth * Image.Width);
				int imageOffsetY = (int)((float)OffsetY / (float)VirtualHeight * Image.Height);
				int imageSizeWidth = (int)((float)VisibleWidth / (float)VirtualWidth * Image.Width);
				int imageSizeHeight = (int)((float)VisibleHeight / (float)VirtualHeight * Image.Height);
				Rectangle destRect = new Rectangle(imageOffsetX, imageOffsetY, imageSizeWidth, imageSizeHeight);
				
				if (Gamma == 1)
				{
					e.Graphics.DrawImage(Image, sourceRect, destRect, GraphicsUnit.Pixel);
				}
				else
				{
					ImageAttributes imageAttributes = new ImageAttributes();
					imageAttributes.SetGamma(Gamma, ColorAdjustType.Bitmap);
					e.Graphics.DrawImage(Image, sourceRect, destRect.Left, destRect.Top, destRect.Width, destRect.Height, GraphicsUnit.Pixel, imageAttributes);
				}
			}

			ActiveLayer.Paint(e);

			base.OnPaint (e);
		}

		protected override void OnResize(EventArgs e)
		{
			SetScrollBars();
			base.OnResize (e);
		}

		#region OnControl

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
				ActiveLayer.OnMouseDown(this, e);
			base.OnMouseDown (e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			ActiveLayer.OnMouseMove(this, e);

			base.OnMouseMove (e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
				ActiveLayer.OnMouseUp(this, e);
			base.OnMouseUp (e);
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
			{
				ActiveLayer.Delete();
			}

			base.OnKeyUp (e);
		}

		private void OnScroll(object sender, ScrollEventArgs e) 
		{
			Invalidate(true);
		}
		#endregion



		private float _gamma = 1.0f;

		public float Gamma
		{
			get
			{
				return _gamma;
			}
			set
			{ 
				if (_gamma == value) return;
				_gamma = value;
			}
		}



		#region Layer
		
		private Layer _activelayer;
		public Layer ActiveLayer
		{
			get
			{
				return _activelayer;
			}
			set
			{
				_activelayer = value;
			}
		}

		public Layer.DrawingToolType ActiveToolType
		{
			get
			{
				return ActiveLayer.ActiveToolType;
			}
			set
			{
				ActiveLayer.ActiveToolType = value;
			}
		}

		public Tool ActiveTool
		{
			get
			{
				return ActiveLayer.ActiveTool;
			}
		}

		public GraphicsList ActiveGraphicsList
		{
			get
			{
				return ActiveLayer.GraphicsList;
			}
		}
		#endregion

		public DrawingCanvas()
		{
			InitializeComponent();

			InitializeControls();
		}

		private void InitializeControls()
		{
			EnableDoubleBuffering();

			ActiveLayer = new Layer(this);
		}
    }
}
