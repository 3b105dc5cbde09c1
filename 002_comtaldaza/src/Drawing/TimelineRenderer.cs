/*
 * Draws a 2D timeline bar in clip-space coordinates. It has a colored background with breaks at
 * each event read from the XML, a black progress quad whose right edge follows Global.Alpha, a
 * rectangular border and a caption naming the latest event passed. Setting the position, the size
 * or XmlElement calls Refresh, which rebuilds the vertex buffers. Render swaps in identity
 * matrices so x and y map straight to the screen, draws the parts in order, then restores the
 * matrices. Any part whose buffer or event list is still null is skipped.
 */
using System.Drawing;
using System.Collections;
using System.Xml;
using System.Xml.XPath;
using Microsoft.DirectX;
using Matrix = Microsoft.DirectX.Matrix;
using Microsoft.DirectX.Direct3D;
using com.taldaza.Common;
using System.Windows.Forms;

namespace com.taldaza.Drawing
{
	/// <summary>
	/// 2D timeline
	/// </summary>
	public partial class TimelineRenderer : IRenderObject
	{
		#region Private Fields
		private const string fontName = "Arial";
		private const int fontSize = 10;
		private Device					device;

		private DrawTextFormat			textFormat = DrawTextFormat.None;
		private Microsoft.DirectX.Direct3D.Font outputFont;
		/// <summary>
		/// This default is replaced by the RendererTextColor setting in the constructor.
		/// </summary>
		private System.Drawing.Color	textColor = Color.FromArgb(255, 200, 128, 64);
		private Rectangle				rectangle;

		private VertexBuffer			vbBorder;
		private VertexBuffer			vbBackground;
		private VertexBuffer			vbAlpha;
		/// <summary>
		/// Number of vertices in vbBackground; RenderTimeline draws count-2 triangles from it.
		/// </summary>
		private int						count;

		/// <summary>
		/// Events are keyed by frame; SortedList.Add throws if two events share a frame.
		/// </summary>
		private SortedList				listEvents;
		private XmlElement				xmlElement;

		private	com.taldaza.Wizard.Event	currentEvent;

		private	bool					visible = true;
		/// <summary>
		/// By default the bar spans x from -0.975 to 0.975 and y from -0.96 to -0.91, near the
		/// bottom of the screen.
		/// </summary>
		private	float					x = -0.975f;
		private float					y = -0.960f;
		private	float					width = 1.95f;
		private float					height = 0.05f;
		#endregion

		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		public TimelineRenderer(Device device)
		{
			// Goes through the property so the font is created for this device.
			Device = device;

			textColor = ColorManager.FromString(com.taldaza.Wizard.Global.GetAppSetting("RendererTextColor"));
		}		
		#endregion

		#region Public properties

		#region Drawing Properties

		public Device Device
		{
			get { return device; }
			set 
			{ 
				device = value; 
				// A new font is created on every assignment, tied to the new device.
				outputFont = new Microsoft.DirectX.Direct3D.Font(device, new System.Drawing.Font(fontName,fontSize,FontStyle.Regular)); 
			}
		}

		#endregion

		#region Timeline Properties

		/// <summary>
		/// Sets or Gets the visual state of the timeline
		/// </summary>
		public bool Visible
		{
			get{ return visible; }
			set{ visible = value; }
		}

		/// <summary>
		/// Sets or Gets the property value.
		/// </summary>
		/// <value>The X.</value>
		public float X
		{
			get{ return x; }
			// Each of these setters rebuilds all the buffers, replacing the previous ones.
			set{ x = value; Refresh(); }
		}
		
		/// <summary>
		/// Sets or Gets the property value.
		/// </summary>
		/// <value>The Y.</value>
		public float Y
		{
			get{ return y; }
			set{ y = value; Refresh(); }
		}

		/// <summary>Sets or Gets the width of the timeline</summary>
		public float Width
		{
			get{ return width; }
			set{ width = value; Refresh(); }
		}

		/// <summary>Sets or Gets the height of the timeline</summary>
		public float Height
		{
			get{ return height; }
			set{ height = value; Refresh(); }
		}

		/// <summary>
		/// Sets or Gets the property value.
		/// </summary>
		/// <value>The xml element.</value>
		public XmlElement XmlElement
		{
			get{ return xmlElement; }
			set{ xmlElement = value; Refresh(); }
		}
		#endregion


		#endregion

		#region Private Methods
		/// <summary>
		/// Rebuilds the timeline, progress bar, border and caption
		/// </summary>
		private void Refresh()
		{
			RefreshTimeline();
			RefreshProgress();
			RefreshBorder();
			RefreshCaption();
		}

		/// <summary>
		/// Rebuilds the timeline background from the events
		/// </summary>
		private void RefreshTimeline()
		{
			XmlElement dortebex3d = XmlProcessor.SelectSingleElement(
				this.xmlElement,"ancestor-or-self::p:dortebex3d");

			// Without an dortebex3d ancestor the events and background from the previous refresh are
			// kept.
			if(dortebex3d == null) return;

			string xpath = "descendant-or-self::p:event";
			XPathNodeIterator xpi = XmlProcessor.GetXPathNodeIterator(dortebex3d, xpath);

			listEvents = new SortedList();

			while(xpi.MoveNext())
			{
				XmlElement node = (XmlElement)((IHasXmlNode)xpi.Current).GetNode();
				com.taldaza.Wizard.Event e = new com.taldaza.Wizard.Event(node);				
				listEvents.Add(e.Frame, e);
			}

			// set up a vertex buffer for the events
			count = 4 + (listEvents.Count*4);

			vbBackground = new VertexBuffer(typeof(CustomVertex.PositionColored), 
				count, device, 
				0, CustomVertex.PositionColored.Format, 
				Pool.Managed);
			
			CustomVertex.PositionColored[] verts =
				(CustomVertex.PositionColored[])vbBackground.Lock(0,0);
			
			// background
			verts[0].X = x; verts[0].Y = y; 
			verts[1].X = x; verts[1].Y = y + height; 

			int vertex = 2;
			for(int i=0; i<listEvents.Count; i++)
			{
				// For Fraction 0.5 with the default x and width, f = -0.975 + 0.975 = 0.
				float f = x + (width * (float)((com.taldaza.Wizard.Event)listEvents.GetByIndex(i)).Fraction);

				// break in the timeline
				verts[vertex+0].X = f; verts[vertex+0].Y = y;
				verts[vertex+1].X = f; verts[vertex+1].Y = y + height;

				// fake strips
				verts[vertex+2].X = verts[vertex+0].X;
				verts[vertex+2].Y = verts[vertex+0].Y;

				verts[vertex+3].X = verts[vertex+1].X;
				verts[vertex+3].Y = verts[vertex+1].Y;

				vertex += 4;
			}

			verts[vertex+0].X = x + width;
			verts[vertex+0].Y = y; 
			verts[vertex+1].X = x + width;
			verts[vertex+1].Y = y + height;

			// colors
			Color color = ColorManager.GetColor(0.0f);
			for(int i = 0; i < count; i++)
			{
				// Only vertices 0 and 1 of each group of four get a new color from their position
				// in the buffer (with 16 vertices: 0/16, 1/16, then 4/16, 5/16 and so on);
				// vertices 2 and 3 keep the previous color, so each section is a single color up
				// to its break.
				if(i%4 < 2)
				{
					// keyframes
					color = ColorManager.GetColor((float)i/(float)count);
				}
				
				verts[i].Z = 0f;
				verts[i].Color = color.ToArgb();
			}

			vbBackground.Unlock();
		}

		private void RefreshBorder()
		{
			// create another vertex buffer for the line strip border
			vbBorder = new VertexBuffer(
				typeof(CustomVertex.PositionColored), 5,
				device, 0, 
				CustomVertex.PositionColored.Format, 
				Pool.Managed);
			
			CustomVertex.PositionColored[] verts = 
				(CustomVertex.PositionColored[])vbBorder.Lock(0, 0);
			
			// border color
			int color = ColorManager.FromString(com.taldaza.Wizard.Global.GetAppSetting("RendererClueBorderColor")).ToArgb();

			// simple square border
			verts[0].X = x; 
			verts[0].Y = y;

			verts[1].X = x + width; 
			verts[1].Y = y; 

			verts[2].X = x + width; 
			verts[2].Y = y + height; 

			verts[3].X = x; 
			verts[3].Y = y + height; 

			verts[4].X = x; 
			// The fifth vertex repeats the first to close the rectangle; RenderBorder draws 4
			// lines.
			verts[4].Y = y;

			// apply color to vertices
			for(int i = 0; i < 5; i++)
			{
				verts[i].Z = 0f;
				verts[i].Color = color;
			}

			vbBorder.Unlock(); 
		}

		private void RefreshProgress()
		{
			vbAlpha = new VertexBuffer(
				typeof(CustomVertex.PositionColored), 4,
				device, 0,
				CustomVertex.PositionColored.Format, 
				Pool.Managed);

			CustomVertex.PositionColored[] verts = 
				(CustomVertex.PositionColored[])vbAlpha.Lock(0, 0);
			
			// The quad is inset by this amount at the top and bottom; with height 0.05 it is 0.02
			// tall.
			float yPad = .015f;
			
			// progress bar quad
			verts[0].X = x; 
			verts[0].Y = y + yPad;

			verts[1].X = x; 
			verts[1].Y = y + height - yPad; 

			// The right edge starts at full width; RenderProgress moves it on every frame.
			verts[2].X = x + width; 
			verts[2].Y = y + yPad; 

			verts[3].X = x + width; 
			verts[3].Y = y + height - yPad; 

			// apply color to vertices
			for(int i = 0; i < 4; i++)
			{
				verts[i].Z = 0f;
				verts[i].Color = Color.Black.ToArgb();
			}

			vbAlpha.Unlock(); 
		}
		#endregion
		
		#region Public Methods
		
		#region Render
		/// <summary>
		/// Render the object
		/// </summary>
		public void Render()
		{
			if(!visible) return;

			// The transforms are saved so the 3D scene drawn afterwards keeps its own matrices.
			Matrix oldProjection = device.Transform.Projection;
			Matrix oldWorld = device.Transform.World;
			Matrix oldView = device.Transform.View;

			// With identity matrices, vertex x and y are used directly as clip coordinates from -1
			// to 1.
			device.Transform.Projection = Matrix.Identity;
			device.Transform.World = Matrix.Identity;
			device.Transform.View = Matrix.Identity;

			RenderTimeline();
			RenderProgress();
			RenderBorder();
			RenderCaption();

			device.Transform.View = oldView;
			device.Transform.World = oldWorld;
			device.Transform.Projection = oldProjection;
		}

		private void RenderTimeline()
		{
			if(vbBackground == null) return;

			device.VertexFormat = CustomVertex.PositionColored.Format;
			device.SetStreamSource(0, vbBackground, 0);
			device.DrawPrimitives(PrimitiveType.TriangleStrip, 0, count-2);
		}


		private void RenderProgress()
		{
			if(vbAlpha == null) return;

			CustomVertex.PositionColored[] verts = 
				(CustomVertex.PositionColored[])vbAlpha.Lock(0, 0);

			// determine scaling
			float f = x + (width * (float)com.taldaza.Wizard.Global.Alpha.Value);
			verts[2].X = f;
			verts[3].X = f;

			// render the verts
			vbAlpha.Unlock(); 
			device.VertexFormat = CustomVertex.PositionColored.Format;
			device.SetStreamSource(0, vbAlpha, 0);
			// The vertex order bottom-left, top-left, bottom-right, top-right gives two triangles
			// that fill the quad.
			device.DrawPrimitives(PrimitiveType.TriangleStrip, 0, 2);
		}

		private void RenderBorder()
		{
			if(vbBorder == null) return;
			device.VertexFormat = CustomVertex.PositionColored.Format;
			device.SetStreamSource( 0, vbBorder, 0 );
			device.DrawPrimitives(PrimitiveType.LineStrip, 0, 4);
		}

		private void RenderCaption()
		{
			if(listEvents == null) return;

			double f = com.taldaza.Wizard.Global.Alpha.Value;
			string word = "Start of Activity...";

			// Events are visited in ascending frame order, and the last one whose Fraction is
			// below alpha sets the caption; before any event is passed, the start text stays.
			for(int e = 0; e < listEvents.Count; e++)
			{
				currentEvent = (com.taldaza.Wizard.Event)listEvents.GetByIndex(e);
				
				if(f > currentEvent.Fraction)
				{
					word = string.Format("Event: {0}...", currentEvent.Description);
				}
			}
			
			// The caption is drawn into the rectangle field with the shared font and the
			// configured text color.
			outputFont.DrawText(null, word, rectangle, textFormat, textColor);
		}
		#endregion
		
		#endregion
	}
}
