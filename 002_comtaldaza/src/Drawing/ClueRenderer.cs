/*
 * Draws one clue as a small line chart over the 3D scene, with a border, a moving cursor and a
 * caption. Setting XmlElement to a clue element reads its normalized time sequence and creates two
 * vertex buffers; UpdatePlot fills them from x, y, width and height, and the geometry setters
 * refill them. Render swaps in identity transforms, so those four values are clip-space units from
 * -1 to 1, and it moves the cursor to the global Alpha position every frame.
 */
using System;
using System.Drawing;
using System.Xml;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace com.taldaza.Drawing
{
	public partial class ClueRenderer : IRenderObject
	{
		private const string fontName = "Arial";
		private const int fontSize = 10;
		private Device device = null;
		private Microsoft.DirectX.Direct3D.Font outputFont = null;
		DrawTextFormat textFormat = (DrawTextFormat)0;
		Color textColor = Color.FromArgb(255, 200, 128, 64);		// Orange
		Rectangle rectangle = new Rectangle();
		VertexBuffer vbLinePlot = null;
		VertexBuffer vbBorder = null;
		float margin = 0.03f;
		bool visible = true;
		XmlElement xmlElement = null;
		com.taldaza.Wizard.Clue clue = null;
		float[] data;
		int count = 0;
		/// <summary>
		/// The constructor moves the chart to the upper right, setting x to 0.47 and y to 0.61 and
		/// leaving a 0.03 margin.
		/// </summary>
		float x = 0.0f, y = 0.0f, width = 0.5f, height = 0.36f;

		public ClueRenderer(Device device) 
		{
			Device = device;
			textColor = com.taldaza.Common.ColorManager.FromString(com.taldaza.Wizard.Global.GetAppSetting("RendererTextColor"));
			x = 1.0f-width-margin;
			y = 1.0f-height-margin;
		}

		public Device Device
		{
			set
			{
				device = value;
				outputFont = new Microsoft.DirectX.Direct3D.Font(device, new System.Drawing.Font(fontName, fontSize, FontStyle.Regular));
			}
			get
			{
				return device;
			}
		}

		public bool Visible
		{
			set
			{
				visible = value;
			}
			get
			{
				return visible;
			}
		}

		public float X
		{
			set
			{
				x = value;
				UpdatePlot();
			}
			get
			{
				return x;
			}
		}

		public float Y
		{
			set
			{
				y = value;
				UpdatePlot();
			}
			get
			{
				return y;
			}
		}

		public float Width
		{
			set
			{
				width = value;
				UpdatePlot();
			}
			get
			{
				return width;
			}
		}
		public float Height
		{
			set
			{
				height = value;
				UpdatePlot();
			}
			get
			{
				return height;
			}
		}

		public XmlElement XmlElement
		{
			set
			{
				this.xmlElement = value;
				if (value == null) {
					visible = false;
					return;
				} else {
					visible = true;
				}
				// A non-clue element keeps the renderer visible but leaves the data and buffers
				// from any earlier clue in place.
				if (value.LocalName != "clue") {
					return;
				}
				clue = new com.taldaza.Wizard.Clue(value);
				data = clue.GetTimeSequenceNormalized();
				count = data.Length;
				vbLinePlot = new VertexBuffer(
						typeof(CustomVertex.PositionColored), 
						count,
						device,
						Usage.None,
						CustomVertex.PositionColored.Format,
						Pool.Managed);
				// Seven border vertices: the first five close the rectangle and the last two form
				// the vertical cursor line.
				vbBorder = new VertexBuffer(
						typeof(CustomVertex.PositionColored), 
						7,
						device,
						Usage.None,
						CustomVertex.PositionColored.Format,
						Pool.Managed);
				UpdatePlot();
			}
			get
			{
				return xmlElement;
			}
		}

		public void Render()
		{
			if (!visible) {
				return;
			}
			// The transforms are saved and restored around drawing so the rest of the scene keeps
			// its camera.
			Matrix projection = device.Transform.Projection;
			Matrix world = device.Transform.World;
			Matrix view = device.Transform.View;
			device.Transform.Projection = Matrix.Identity;
			device.Transform.World = Matrix.Identity;
			device.Transform.View = Matrix.Identity;
			RenderChart();
			RenderText();
			device.Transform.View = view;
			device.Transform.World = world;
			device.Transform.Projection = projection;
		}

		private void RenderChart()
		{
			if (vbLinePlot == null) {
				return;
			}
			if (vbBorder == null) {
				return;
			}

			// Update Cursor
			CustomVertex.PositionColored[] verts1 = (CustomVertex.PositionColored[])vbBorder.Lock(0, 0);
			// An Alpha.Value of 0 puts the cursor on the left edge and 1 puts it on the right;
			// with the defaults, 0.5 gives 0.47+0.5*0.5=0.72.
			float cx = x+width*(float)com.taldaza.Wizard.Global.Alpha.Value;
			verts1[5].X = cx;
			verts1[6].X = cx;
			vbBorder.Unlock();

			device.VertexFormat = CustomVertex.PositionColored.Format;

			// Plot
			device.SetStreamSource(0, vbLinePlot, 0);
			// A line strip over count points has count-1 segments.
			device.DrawPrimitives(PrimitiveType.LineStrip, 0, count-1);
			
			// Border & Cursor
			device.SetStreamSource(0, vbBorder, 0);
			// Six segments: four border sides, a run along the bottom edge to the cursor, then the
			// cursor itself.
			device.DrawPrimitives(PrimitiveType.LineStrip, 0, 6);
		}

		private void RenderText()
		{
			if (clue == null) {
				return;
			}
			float value = clue.GetValueSI(com.taldaza.Wizard.Global.Alpha.Frame);
			string s = String.Format("{0}: {1} {2}", 
				clue.Description,
				value.ToString("F2"),
				clue.Units);
			outputFont.DrawText(null, s, rectangle, textFormat, textColor);
		}

		void UpdatePlot()
		{
			// Exceptions are traced, not thrown, so geometry setters called before a clue has
			// created the buffers return normally; the later XmlElement set fills the buffers from
			// the stored values.
			try {
				UpdateLinePlot();
				UpdateBorder();
				UpdateCaption();
			} catch (Exception e) {
				com.taldaza.Wizard.Global.Trace(e);
			}
		}

		void UpdateLinePlot()
		{
			CustomVertex.PositionColored[] verts = (CustomVertex.PositionColored[])vbLinePlot.Lock(0, 0);
			for (int i=0; i<count; i++) {
				// Because x uses i/count, the last point falls one step short of the right edge.
				verts[i].X = x+width*((float)i/(float)count);
				// A data value of 0 sits 0.025 above the bottom edge and a value of 1 sits
				// 0.025+0.9*height above it, which is 0.349 with the default height.
				verts[i].Y = y+0.025f+0.9f*height*data[i];
				verts[i].Z = 0.0f;
				verts[i].Color = clue.Color.ToArgb();
			}
			vbLinePlot.Unlock();
		}

		void UpdateBorder()
		{
			CustomVertex.PositionColored[] verts = (CustomVertex.PositionColored[])vbBorder.Lock(0, 0);

			verts[0].X = x;
			verts[0].Y = y;
			verts[1].X = x+width;
			verts[1].Y = y;
			verts[2].X = x+width;
			verts[2].Y = y+height;
			verts[3].X = x;
			verts[3].Y = y+height;
			verts[4].X = x;
			verts[4].Y = y;
			verts[5].X = x;
			verts[5].Y = y;
			verts[6].X = x;
			verts[6].Y = y+height;

			// The border color is read from the app settings again on each update.
			int color = com.taldaza.Common.ColorManager.FromString(com.taldaza.Wizard.Global.GetAppSetting("RendererClueBorderColor")).ToArgb();
			for (int i=0; i<7; i++) {
				verts[i].Z = 0.0f;
				verts[i].Color = color;
			}
			vbBorder.Unlock();
		}
	}
}
