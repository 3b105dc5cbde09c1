/*
 * Builds a flat square grid of lines on the Y=0 plane once, in the constructor, and draws it each
 * frame as a line list in world space.
 */
using System.Drawing;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace com.taldaza.Drawing
{
	public class Grid : IRenderObject
	{
		Device device = null;
		VertexBuffer vb = null;
		float size = 20.0f;
		int lines = 20;
		int count = 0;
		Color color = Color.FromArgb(60, 60, 10);

		public Grid(Device device)
		{
			this.device = device;
			color = com.taldaza.Common.ColorManager.FromString(com.taldaza.Wizard.Global.GetAppSetting("RendererGridColor"));
			// Twenty-one lines run along each axis, so count is 42 lines; the buffer holds two
			// vertices per line, 84 in all.
			count = 2*(lines+1);
			vb = new VertexBuffer(typeof(CustomVertex.PositionColored), 
						count*2, 
						device, 
						Usage.None, 
						CustomVertex.PositionColored.Format, 
						Pool.Managed);
			CustomVertex.PositionColored[] verts = (CustomVertex.PositionColored[])vb.Lock(0, 0);
			int vertnum = 0;
			for (int i=0; i<=lines; i++) {
				// Each pass writes one line parallel to Z at x=-10+i and one parallel to X at
				// z=-10+i, one unit apart for size 20 and 20 divisions.
				verts[vertnum].X = -size/2+i*size/lines; 
				verts[vertnum].Y = 0.0f; 
				verts[vertnum].Z = -size/2;
				verts[vertnum].Color = color.ToArgb();
				vertnum++;	
				verts[vertnum].X = -size/2+i*size/lines; 
				verts[vertnum].Y = 0.0f; 
				verts[vertnum].Z = size/2;
				verts[vertnum].Color = color.ToArgb();
				vertnum++;	
				verts[vertnum].X = -size/2; 
				verts[vertnum].Y = 0.0f; 
				verts[vertnum].Z = -size/2+i*size/lines;
				verts[vertnum].Color = color.ToArgb();
				vertnum++;	
				verts[vertnum].X = size/2; 
				verts[vertnum].Y = 0.0f; 
				verts[vertnum].Z = -size/2+i*size/lines;
				verts[vertnum].Color = color.ToArgb();
				vertnum++;	
			}	
			vb.Unlock();
		}

		public Device Device
		{
			set
			{
				this.device = value;
			}
			get
			{
				return device;
			}
		}

		public void Render() {
			// Only World is reset, so the grid is drawn through the current view and projection.
			device.Transform.World = Matrix.Identity;
			device.SetStreamSource(0, vb, 0);
			device.VertexFormat = CustomVertex.PositionColored.Format;
			device.DrawPrimitives(PrimitiveType.LineList, 0, count);
		}
	}
}
