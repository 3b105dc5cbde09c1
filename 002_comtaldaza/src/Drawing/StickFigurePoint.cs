/*
 * Builds, once, a trace of one named joint across every frame of the motion: a line strip through
 * its scaled positions, with each vertex colored by the joint's relative velocity at that frame. A
 * second buffer holds the same positions with colors dimmed toward black by the reflection
 * attenuation setting. Render draws nothing unless ShowTrace is set. Otherwise it draws the strip
 * and, if DrawReflection is set, draws the dimmed copy through a view mirrored across y=0, then
 * restores the view.
 */
using System.Drawing;
using Microsoft.DirectX;
using Matrix = Microsoft.DirectX.Matrix;
using Microsoft.DirectX.Direct3D;
using com.taldaza.Wizard;
using com.taldaza.Common;

namespace com.taldaza.Drawing
{
	/// <summary>
	/// StickFigure
	/// </summary>
	public class StickFigurePoint
	{
		private int				count;
		private Device			device;
		private VertexBuffer	vb;
		private VertexBuffer	vbReflection;
		/// <summary>
		/// The trace starts hidden, so Render does nothing until ShowTrace is set.
		/// </summary>
		private bool			showtrace = false;
		private	bool			drawReflection = true;

		private	float			reflectionAttenuation = 0.25f;


        public StickFigurePoint( Device device, Kinematics kin, string jointName )
        {
			this.device = device;
			reflectionAttenuation = float.Parse(Global.GetAppSetting("ReflectionAttenuation"));

			// One vertex per frame, in frame order.
			count = kin.FrameCount;
			vb = new VertexBuffer( typeof (CustomVertex.PositionColored),  count, device,
				 0, CustomVertex.PositionColored.Format, Pool.Managed);
			CustomVertex.PositionColored[] verts = (CustomVertex.PositionColored[])vb.Lock(0,0);

			float		[]rels = kin.GetPointRelativeVelocities(jointName);
			for(int i = 0; i < count; i++)
			{
				Common.Point3f	pos = kin.GetPointPositions(jointName)[i];
				verts[i].X = pos.X * kin.ScalingFactor;
				verts[i].Y = pos.Y * kin.ScalingFactor;
				verts[i].Z = -pos.Z * kin.ScalingFactor;
				// rels[i] must exist for every frame, because its value sets the color of vertex
				// i.
				verts[i].Color = ColorManager.GetColor( rels[i] ).ToArgb();
			}

			vb.Unlock();

			vbReflection = new VertexBuffer(
				typeof(CustomVertex.PositionColored), count, device, 
				Usage.None, VertexFormats.Position | VertexFormats.Diffuse, Pool.Managed);

			CustomVertex.PositionColored[] verts2 = (CustomVertex.PositionColored[])vbReflection.Lock(0, LockFlags.None);

			for(int i = 0; i < count; i++)
			{
				verts2[i].X = verts[i].X;
				verts2[i].Y = verts[i].Y;
				verts2[i].Z = verts[i].Z;
				// With attenuation 0.25, each channel of the reflected vertex is a quarter of the
				// original value.
				verts2[i].Color = ColorOperator.Lerp(Color.Black, Color.FromArgb(verts[i].Color), reflectionAttenuation).ToArgb();
			}
			
			vbReflection.Unlock();
		}

		public bool ShowTrace
		{
			get{ return showtrace; }
			set{ showtrace = value; }
		}

		public bool DrawReflection
		{
			get{ return drawReflection; }
			set{ drawReflection = value; }
		}

		public void Render()
		{
			if(!showtrace) return;

			device.SetStreamSource( 0, vb, 0 );
			device.VertexFormat = VertexFormats.Position | VertexFormats.Diffuse;
			// A line strip of count-1 primitives joins all count vertices in frame order.
			device.DrawPrimitives(PrimitiveType.LineStrip, 0, count-1);

			if(drawReflection)
			{
				Matrix savedMatrix = device.Transform.View;

				// reflect about the y-axis
				Microsoft.DirectX.Plane p = new Microsoft.DirectX.Plane(0,1,0,0);
				Matrix reflectionMatrix = new Matrix();
				reflectionMatrix.Reflect(p);

				Matrix newMatrix = reflectionMatrix * savedMatrix;
				device.Transform.View = newMatrix;

				device.SetStreamSource( 0, vbReflection, 0 );
				device.DrawPrimitives(PrimitiveType.LineStrip, 0, count-1);

				device.Transform.View = savedMatrix;				
			}
		}
	}
}
