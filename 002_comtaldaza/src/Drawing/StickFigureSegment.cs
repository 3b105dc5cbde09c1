/*
 * Precomputes, for the segment at index seg, one line per frame from the segment's first joint to
 * its second. Each endpoint is colored by that joint's relative velocity and dimmed toward black
 * by its own attenuation setting. Render(frame) draws only the first frame lines, so the segment's
 * past poses pile up as frame grows.
 */
using System.Drawing;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using com.taldaza.Wizard;
using com.taldaza.Common;

namespace com.taldaza.Drawing
{
	public class StickFigureSegment
	{
		private int		count;
		private Device	device;
		private VertexBuffer vb;
		
		private Color	colorFade = Color.Black;
		private float	segmentHistoryAttenuation1 = 0.2f;
		private	float	segmentHistoryAttenuation2 = 0.4f;


		public StickFigureSegment(Device device, Kinematics kin, int seg)
		{
			this.device = device;

			// Endpoint 1 uses the first setting and endpoint 2 the second, so the line's
			// brightness shifts along its length when the two differ.
			segmentHistoryAttenuation1 = float.Parse(Global.GetAppSetting("SegmentHistoryAttenuation1"));
			segmentHistoryAttenuation2 = float.Parse(Global.GetAppSetting("SegmentHistoryAttenuation2"));

			count = kin.FrameCount;
			// Vertices 2i and 2i+1 hold the line for frame i.
			vb = new VertexBuffer(
				typeof(CustomVertex.PositionColored), count*2, device, 
				Usage.None, VertexFormats.Position | VertexFormats.Diffuse, Pool.Managed);
			
			CustomVertex.PositionColored[] verts = (CustomVertex.PositionColored[])vb.Lock(0, LockFlags.None);	
			int currentVertex = 0;

			float[] rel1 = kin.GetPointRelativeVelocities(kin.Segments[seg].Joint1.Name);
			float[] rel2 = kin.GetPointRelativeVelocities(kin.Segments[seg].Joint2.Name);

			for(int i = 0; i < count; i++)
			{
				Common.Point3f p1 = kin.Segments[seg].Joint1.Positions[i];
				Common.Point3f p2 = kin.Segments[seg].Joint2.Positions[i];

				// point 1
				verts[currentVertex].X = p1.X * kin.ScalingFactor;
				verts[currentVertex].Y = p1.Y * kin.ScalingFactor;
				verts[currentVertex].Z = -p1.Z * kin.ScalingFactor;

				Color color1 = ColorManager.GetColor(rel1[i]);
				verts[currentVertex].Color = ColorOperator.Lerp(colorFade, color1, segmentHistoryAttenuation1).ToArgb();
          
				currentVertex++;

				// point 2
				verts[currentVertex].X = p2.X * kin.ScalingFactor;
				verts[currentVertex].Y = p2.Y * kin.ScalingFactor;
				verts[currentVertex].Z = -p2.Z * kin.ScalingFactor;

				Color color2 = ColorManager.GetColor(rel2[i]);
				verts[currentVertex].Color = ColorOperator.Lerp(colorFade, color2, segmentHistoryAttenuation2).ToArgb();
          
				currentVertex++;
			}
			vb.Unlock();
		}

		public void Render(int frame)
		{
			device.SetStreamSource(0, vb, 0);
			device.VertexFormat = VertexFormats.Position | VertexFormats.Diffuse;
			// Frame counts lines from frame 0, so frame 5 draws frames 0 through 4; the buffer
			// holds count lines.
			device.DrawPrimitives(PrimitiveType.LineList, 0, frame);
		}
	}
}
