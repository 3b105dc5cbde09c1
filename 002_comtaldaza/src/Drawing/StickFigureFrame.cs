/*
 * Draws one frame of a moving stick figure from a Kinematics object. Joints appear as textured
 * point sprites, each with a fading trail, and segments appear as lines between pairs of joints.
 * When DrawReflection is set, Render first draws everything with dimmed colors through a view
 * matrix mirrored across the y=0 plane, then draws it again normally. Each position comes from
 * GetPoint, which blends the two stored frames on either side of a fractional frame number; the
 * result is scaled by the kinematics scaling factor and has its Z negated. The vertex buffers are
 * sized from the joint count, the trail length and the segment count, and they are rebuilt
 * whenever a trail setting changes.
 */
using System;
using System.Drawing;
using Microsoft.DirectX;
using Matrix = Microsoft.DirectX.Matrix;
using Microsoft.DirectX.Direct3D;
using com.taldaza.Common;
using com.taldaza.Wizard;

namespace com.taldaza.Drawing
{
	/// <summary>
	/// Summary description for StickFigure.
	/// </summary>
	public class StickFigureFrame
	{
		#region class members

		private	Device						device;
		private	Kinematics					kin;
		/// <summary>
		/// Holds two vertices per segment for a line list and is refilled on every RenderSegments
		/// call.
		/// </summary>
		private VertexBuffer				vbSegments;
		/// <summary>
		/// Holds pointHistoryCount vertices per joint, stored joint by joint, and is refilled on
		/// every RenderPoints call.
		/// </summary>
		private	VertexBuffer				vbPoints;
		/// <summary>
		/// Number of vertices in vbPoints, set by ResetVertexBuffers and passed as the primitive
		/// count for the point list.
		/// </summary>
		private	int							count;
		/// <summary>
		/// Relative velocity per joint and per integer frame, indexed in the same order as
		/// kin.Joints; it colors the points when showPoints is not Plain.
		/// </summary>
		private	float[][]					relvel;

		private ShowPoints					showPoints = ShowPoints.Plain;
		private ShowSegments				showSegments = ShowSegments.Current;

		/// <summary>
		/// These defaults are replaced by app settings in the constructor.
		/// </summary>
		private int							pointHistoryCount = 5;
		private float						pointHistoryDuration = 0.5f;

		private Color						colorPoint = Color.Yellow;
		/// <summary>
		/// Both the trail fade and the reflection dimming lerp toward this color, so black makes
		/// faded points vanish under the additive blend in RenderPoints.
		/// </summary>
		private Color						colorFade = Color.Black;
        
		private Texture						pointTexture = null;

		private	bool						drawReflection = true;

		private Common.Point3f				p = new Common.Point3f();  // temp joint position

		/// <summary>
		/// Lerp weight from colorFade toward the real color during the mirrored pass: 1.0 keeps
		/// full color and 0.25 keeps a quarter of each channel.
		/// </summary>
		private	float						reflectionAttenuation = 0.25f;

		#endregion

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="StickFigureFrame"/> class.
		/// </summary>
		/// <param name="device">The device.</param>
		/// <param name="kin">The kin.</param>
		public StickFigureFrame(Device device, Kinematics kin)
		{
			this.device = device;
			this.kin = kin;

			// If a setting does not parse as a number, int.Parse or float.Parse throws and
			// construction fails.
			pointHistoryCount = int.Parse(Global.GetAppSetting("RendererPointTrailCount"));
			pointHistoryDuration = float.Parse(Global.GetAppSetting("RendererPointTrailDuration"));

			relvel = new float[(int)kin.PointCount][];
			for(int i=0; i<kin.PointCount; i++)
			{
				// Entry i must match kin.Joints[i], because RenderPoints reads relvel[i] for that
				// joint.
				relvel[i] = kin.GetPointRelativeVelocities(kin.Joints[i].Name);
			}
			
			System.Reflection.Assembly assem = System.Reflection.Assembly.GetExecutingAssembly();
			// The sprite texture is read from a bitmap embedded in the executing assembly.
			System.IO.Stream stream = assem.GetManifestResourceStream("com.taldaza.Wizard.resources.particle.bmp");
			
			pointTexture = TextureLoader.FromStream(device, stream);

			reflectionAttenuation = float.Parse(Global.GetAppSetting("ReflectionAttenuation"));

			// This runs after pointHistoryCount has been read, so the buffer sizes match the
			// configured trail length.
			ResetVertexBuffers();
		}

		#endregion
		
		#region Public Properties

		/// <summary>
		/// Sets or Gets the ShowPoints value.
		/// </summary>
		/// <value>The show points.</value>
		public ShowPoints ShowPoints
		{
			get{ return showPoints; }
			set{ showPoints = value; }
		}

		/// <summary>
		/// Sets or Gets the ShowSegments value.
		/// </summary>
		/// <value>The show segments.</value>
		public ShowSegments ShowSegments
		{
			get{ return showSegments; }
			set{ showSegments = value; }
		}

		/// <summary>
		/// Sets or Gets the DrawReflection value.
		/// </summary>
		/// <value><c>true</c> if [draw reflection]; otherwise, <c>false</c>.</value>
		public bool DrawReflection
		{
			get{ return drawReflection; }
			set{ drawReflection = value; }
		}

		#endregion
		
		#region Public Methods
		
		#region Render
		/// <summary>
		/// Renders the specified frame.
		/// </summary>
		/// <param name="frame">The frame.</param>
		public void Render(float frame)
		{		
			if(drawReflection)
			{
				// The view is saved so that the mirror applies only to the reflected pass.
				Matrix savedMatrix = device.Transform.View;

				// reflect about the y-axis
				Microsoft.DirectX.Plane p = new Microsoft.DirectX.Plane(0,1,0,0);
				Matrix reflectionMatrix = new Matrix();
				// The plane (0,1,0,0) is y=0, so the matrix maps each point (x, y, z) to (x, -y,
				// z).
				reflectionMatrix.Reflect(p);

				// The mirror is applied before the view transform, so the figure is flipped in
				// world space, below the floor.
				Matrix newMatrix = reflectionMatrix * savedMatrix;
				device.Transform.View = newMatrix;

				if(showPoints != ShowPoints.None)
				{
					RenderPoints(frame, reflectionAttenuation);
				}
				
				if(showSegments != ShowSegments.None)
				{
					RenderSegments(frame, reflectionAttenuation);
				}
				
				// The original view must be restored before the normal pass, or that pass would
				// also be drawn mirrored.
				device.Transform.View = savedMatrix;
			}

			if(showPoints != ShowPoints.None)
			{
				RenderPoints(frame, 1.0f);
			}
			
			if(showSegments != ShowSegments.None)
			{
				RenderSegments(frame, 1.0f);
			}
		}

		#endregion
		
		#region Point History

		/// <summary>
		/// Sets or Gets the point history count.
		/// </summary>
		/// <value>The point history count.</value>
		public int PointHistoryCount
		{
			get{ return pointHistoryCount; }
			set
			{	
				pointHistoryCount = value;
				// Replaces both buffers with new ones sized for the new count.
				ResetVertexBuffers();
			}
		}

		/// <summary>
		/// Sets or Gets the point history duration.
		/// </summary>
		/// <value>The point history duration.</value>
		public float PointHistoryDuration
		{
			get{ return pointHistoryDuration; }
			set
			{	
				pointHistoryDuration = value;
				// Duration only changes the spacing of the trail samples in RenderPoints, but the
				// buffers are rebuilt here as well.
				ResetVertexBuffers();
			}
		}

		/// <summary>
		/// Updates our VertexBuffers to match our HistoryCount
		/// </summary>
		private void ResetVertexBuffers()
		{
			// For example, 20 joints with a trail of 5 give 100 point vertices.
			count = kin.PointCount * pointHistoryCount;
			vbPoints = new VertexBuffer(
				typeof(CustomVertex.PositionColored), count, device, 
				Usage.None, VertexFormats.Position | VertexFormats.Diffuse, Pool.Managed);

			vbSegments = new VertexBuffer(
				typeof(CustomVertex.PositionColored), kin.SegmentCount*2, device, 
				Usage.None, VertexFormats.Position | VertexFormats.Diffuse, Pool.Managed);		
		}

		#endregion
		
		#region Segments

		/// <summary>
		/// Renders the segments.
		/// </summary>
		/// <param name="frame">The frame.</param>
		/// <param name="attenuation">The attenuation.</param>
		private void RenderSegments(float frame, float attenuation)
		{
			// Silver is lerped from colorFade by attenuation, so at 1.0 the lines are pure silver
			// and at 0.25 they sit a quarter of the way from black.
			Color segmentColor = Color.Silver;

			CustomVertex.PositionColored[] verts = (CustomVertex.PositionColored[])vbSegments.Lock(0, LockFlags.None);
			int currentVertex = 0;

			for(int i = 0; i < kin.SegmentCount; i++)
			{
				// GetPoint is called again for each coordinate; Z is negated here and in the other
				// stick-figure classes so all geometry shares one axis convention.
				verts[currentVertex].X = GetPoint(kin.Segments[i].Joint1, frame).X * kin.ScalingFactor;
				verts[currentVertex].Y = GetPoint(kin.Segments[i].Joint1, frame).Y * kin.ScalingFactor;
				verts[currentVertex].Z = -GetPoint(kin.Segments[i].Joint1, frame).Z * kin.ScalingFactor;
				verts[currentVertex].Color = ColorOperator.Lerp(colorFade, segmentColor, attenuation).ToArgb();
				currentVertex++;
				
				verts[currentVertex].X = GetPoint(kin.Segments[i].Joint2, frame).X * kin.ScalingFactor;
				verts[currentVertex].Y = GetPoint(kin.Segments[i].Joint2, frame).Y * kin.ScalingFactor;
				verts[currentVertex].Z = -GetPoint(kin.Segments[i].Joint2, frame).Z * kin.ScalingFactor;		
				verts[currentVertex].Color = ColorOperator.Lerp(colorFade, segmentColor, attenuation).ToArgb();
				currentVertex++;
			}

			vbSegments.Unlock();
			
			device.SetStreamSource(0, vbSegments, 0);
			device.VertexFormat = VertexFormats.Position | VertexFormats.Diffuse;
			// A line list of SegmentCount primitives uses exactly the 2 * SegmentCount vertices
			// written above.
			device.DrawPrimitives(PrimitiveType.LineList, 0, kin.SegmentCount);
		}
		#endregion
		
		#region Points

		/// <summary>
		/// Renders the points.
		/// </summary>
		/// <param name="frame">The frame.</param>
		/// <param name="attenuation">The attenuation.</param>
		private void RenderPoints(float frame, float attenuation)
		{
			
			// The z-buffer state is remembered so it can be restored; the sprites themselves are
			// drawn without depth testing.
			bool depthBuffering = false;
			if(device.RenderState.ZBufferEnable)
			{
				depthBuffering = true;
				device.RenderState.ZBufferEnable = false;
			}

			// One/One blending adds each sprite onto what is already drawn, so a color faded to
			// black adds nothing.
			device.RenderState.AlphaBlendEnable = true;
			device.RenderState.SourceBlend = Blend.One;
			device.RenderState.DestinationBlend = Blend.One;
			// Point sprites with scaling turn each vertex into a textured, sized quad that uses
			// pointTexture.
			device.RenderState.PointScaleEnable = true;
            
			device.RenderState.PointSpriteEnable = true;

			device.SetTexture(0, pointTexture);
			
			CustomVertex.PositionColored[] verts = (CustomVertex.PositionColored[])vbPoints.Lock(0, LockFlags.None);
			int currentVertex = 0;

			for(int i = 0; i < kin.PointCount; i++)
			{
				for(int tr = 0; tr < pointHistoryCount; tr++)
				{
					// start at current frame, make sure we don't go negative
					float f = frame - (tr * (pointHistoryDuration / pointHistoryCount));
					// With frame 10, duration 0.5 and count 5, the samples fall at 10.0, 9.9, 9.8,
					// 9.7 and 9.6; near the start the clamp makes every sample frame 0.
					f = Math.Max(0.0f, f);

					verts[currentVertex].X = GetPoint(kin.Joints[i], f).X * kin.ScalingFactor;
					verts[currentVertex].Y = GetPoint(kin.Joints[i], f).Y * kin.ScalingFactor;
					verts[currentVertex].Z = -GetPoint(kin.Joints[i], f).Z * kin.ScalingFactor;

					Color color;
					if(showPoints == ShowPoints.Plain)
					{
						color = colorPoint;
					}
					else
					{
						// Uses the velocity at the current whole frame, so all trail samples of
						// one joint share the same color.
						color = ColorManager.GetColor(relvel[i][(int)frame]);
					}

					// fade this color with increasing values of tr
					float alpha = (float)tr / (float)pointHistoryCount;
					Color color1 = ColorOperator.Lerp(color, colorFade, alpha);
					// The faded color is then dimmed again by attenuation, which is below 1 only
					// in the reflected pass.
					Color color2 = ColorOperator.Lerp(colorFade, color1, attenuation);

					verts[currentVertex].Color = color2.ToArgb();
					currentVertex++;
				}
			}

			vbPoints.Unlock();
			
			device.SetStreamSource(0, vbPoints, 0);
			device.VertexFormat = VertexFormats.Position | VertexFormats.Diffuse;
			device.DrawPrimitives(PrimitiveType.PointList, 0, count);

			// These states are set to fixed values afterwards rather than to the values they had
			// before.
			device.RenderState.AlphaBlendEnable = false;
			device.RenderState.SourceBlend = Blend.Zero;
			device.RenderState.DestinationBlend = Blend.Zero;
			device.RenderState.PointScaleEnable = false;
			device.RenderState.PointSpriteEnable = false;
			device.SetTexture(0, null);

			if(depthBuffering)
			{
				// The z-buffer is turned back on only if it was on when the method began.
				device.RenderState.ZBufferEnable = depthBuffering;
			}
		}
		#endregion

		#region GetPoint
		/// <summary>
		/// Gets the joint position interpolated at the given frame.
		/// </summary>
		/// <value>The interpolated joint position.</value>
        private com.taldaza.Common.Point3f GetPoint(com.taldaza.Common.Joint joint, float frame)
        {
			// For frame 3.4 and FrameCount 10: frame0 is 3, frame1 is 4 and the blend is 0.4. At
			// 9.7 both indices clamp to 9, giving the last pose; at 12.5 frame0 is also 9 and the
			// blend of 3.5 is clamped to 1.
			int frame0 = (int)frame;
			int frame1 = frame0 + 1;
			frame0 = Math.Min(frame0, kin.FrameCount-1);
			frame1 = Math.Min(frame1, kin.FrameCount-1);

			// clamp the interpolation part between [0,1]
			float interpPart = frame - frame0;
			interpPart = Math.Max(0.0f, Math.Min(1.0f, interpPart));

			return joint.Positions[frame0].Interpolate(joint.Positions[frame1], interpPart);
        }
		
		#endregion
		#endregion
		
	}
}
