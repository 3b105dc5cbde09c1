using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Collections;
using com.taldaza.Common;

namespace com.taldaza.Wizard
{
	/// <summary>
	/// An angle defined by three points
	/// </summary>
	public class DrawAngle : DrawLine
	{
		#region Protected Members

		// Point array
		private ArrayList pointArray;

		// The cursor that is displayed when mouse points to the rectangle
		private Cursor _cursor;

		/// <summary>
		/// Scratch values that each arc and angle helper overwrites before use. They carry nothing
		/// from one call to the next.
		/// </summary>
		private Point3f p0;
		private Point3f p1;
		private Point3f p2;
		private Point3f v1;
		private Point3f v2;
		private Point3f vref;

		#endregion

		#region Constructor

		/// <summary>
		/// This is the default constructor.  We'll create a point array of three
		/// Points for the three vertices of an angle.
		/// </summary>
		public DrawAngle()
		{
			// Create the Point array.  These x,y points aren't meaningful yet.
			//(100,100)(200,200)(100,200)
			this.pointArray = new ArrayList();
			// Index 1 is always the vertex. Index 0 ends the first leg and index 2 ends the
			// second.
			this.pointArray.Add( new Point(100,100));
			this.pointArray.Add( new Point(200,200));
			this.pointArray.Add( new Point(100,200));

			InitializeProperties();

		}//constructor

		/// <summary>
		/// An overloaded constructor allowing you to specify the three vertices.
		/// </summary>
		/// <param name="x1">X coordinate of vertex 1</param>
		/// <param name="y1">Y coordinate of vertex 1</param>
		/// <param name="x2">X coordinate of vertex 2</param>
		/// <param name="y2">Y coordinate of vertex 2</param>
		/// <param name="x3">X coordinate of vertex 3</param>
		/// <param name="y3">Y coordinate of vertex 3</param>
		public DrawAngle( int x1, int y1, int x2, int y2, int x3, int y3 )
		{
			// Create the Point array.
			this.pointArray = new ArrayList();
			this.pointArray.Add( new Point(x1,y1));
			this.pointArray.Add( new Point(x2,y2));
			this.pointArray.Add( new Point(x3,y3));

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
			base.InitializeProperties();		// always call the base class method!

			// Apply item-specific property settings
			this.Description = "Angle";

			// the cursor displayed when we mouseover the the selection rectangle
			this._cursor = Global.ResourceManager.GetCursor("crosshair.cur");

			// These defaults make Paint fill the arc at 40% opacity and show the degree label.
			this.Properties.PenWidth = 2;
			this.Properties.FillOpacity = 0.4f;
			this.Properties.ShowText = true;
		}//initializeProperties

		#endregion

		#region Public Methods


		/// <summary>
		/// Paint draws the result onto the client canvas.
		/// </summary>
		/// <param name="e"></param>
		public override void Paint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

			// The arc is sized and oriented from screen pixels, while the label uses world
			// coordinates from GetAngle, so the printed degrees need not match the arc as drawn.
			RectangleF arcRect = this.GetArcBoundaries();
			float angleStart = this.GetArcStartAngle();
			float angleSweep = this.GetArcSweepAngle();

			//Fill the line
			if (this.Properties.FillOpacity > 0)
			{
				Brush brush = this.Properties.GetBrush();
				g.FillPie(brush, arcRect.Left, arcRect.Top, arcRect.Width, arcRect.Height, angleStart, angleSweep);
				brush.Dispose();
			}

			//Draw the line
			if (this.Properties.PenOpacity > 0)
			{
				Point[] p = new Point[this.pointArray.Count];
				for(int i=0;i<this.pointArray.Count;i++)
				{
					p[i]=(Point)this.pointArray[i];
				}

				Pen pen = this.Properties.GetPen();
				g.DrawLines(pen, p);
				// The caps are changed only after DrawLines, so the two legs keep the pen's own
				// caps and only the arc is drawn with flat ends.
				pen.EndCap = LineCap.Flat;
				pen.StartCap = LineCap.Flat;
				g.DrawArc(pen, arcRect, angleStart, angleSweep);
				pen.Dispose();
			}

			if(this.Properties.ShowText)
			{
				// Abs removes the sign that comes from the order of the legs. Math.Round rounds
				// halves to even, so -47.6 shows "48°" and 46.5 shows "46°".
				string m_angleText = String.Format( "{0}°", Math.Abs(Math.Round(this.GetAngle(),0)));
				
				// Properties.Description must not be null here, or Equals throws.
				if ( !this.Properties.Description.Equals( String.Empty ) )
				{
					// If the user has specified a description, append it to the length displayed
					m_angleText = this.Properties.Description + " " + m_angleText ;
				}

				Font textFont = this.Properties.Font;

				//Use overloaded of DrawString that allows specification of antialias settings

				if(this.Properties.ShowTextShadow)
				{
					// The shadow is drawn first, one pixel right and down of the main text, so the
					// main text sits on top of it, 4 pixels below the vertex.
					g.DrawString(m_angleText,
						textFont, 
						new SolidBrush(this.Properties.TextShadowColor), 
						((Point)this.pointArray[1]).X+1, 
						((Point)this.pointArray[1]).Y+5);
				}
				g.DrawString(m_angleText,
					textFont, 
					new SolidBrush(this.Properties.TextColor), 
					((Point)this.pointArray[1]).X, 
					((Point)this.pointArray[1]).Y+4);
			}
		}//paint
			

		private RectangleF GetArcBoundaries()
		{
			
			this.p0 = new Point3f((Point)this.pointArray[0]);
			this.p1 = new Point3f((Point)this.pointArray[1]);
			this.p2 = new Point3f((Point)this.pointArray[2]);

			this.v1 = p0.Sub(p1);
			this.v2 = p2.Sub(p1);

			// The shorter leg gives the arc's diameter, never less than 10. For legs of 100 and 60
			// the square is 60x60, centred on the vertex (radius 30). For legs of 4 and 8 it is
			// 10x10.
			float d = Math.Max(Math.Min(v1.Length,v2.Length),10);

			return new RectangleF(p1.X-d/2,p1.Y-d/2,d,d);
		}
		private float GetArcStartAngle()
		{
			this.p0 = new Point3f((Point)this.pointArray[0]);
			this.p1 = new Point3f((Point)this.pointArray[1]);
			this.p2 = new Point3f((Point)this.pointArray[2]);

			this.v1 = p0.Sub(p1);
			this.vref = new Point3f(1,0,0);

			// The first leg's angle from the x-axis reference gives the start angle for FillPie
			// and DrawArc.
			return v1.AngleDegrees2D(this.vref);
		}
		private float GetArcSweepAngle()
		{
			this.p0 = new Point3f((Point)this.pointArray[0]);
			this.p1 = new Point3f((Point)this.pointArray[1]);
			this.p2 = new Point3f((Point)this.pointArray[2]);

			this.v1 = p0.Sub(p1);
			this.v2 = p2.Sub(p1);

			// Same leg-to-leg measure as GetAngle, but in pixel space, so the sweep follows the
			// legs on screen.
			return v2.AngleDegrees2D(this.v1);
		}
		private float GetAngle()
		{
			// All three points go through Layer.Homography before the angle is measured, so the
			// label reports real-world degrees. Layer.Homography is the shared reference-plane
			// calibration.
			PointF w0 = Layer.Homography.ImageToWorld((Point)this.pointArray[0]);
			PointF w1 = Layer.Homography.ImageToWorld((Point)this.pointArray[1]);
			PointF w2 = Layer.Homography.ImageToWorld((Point)this.pointArray[2]);
			this.p0 = new Point3f(w0);
			this.p1 = new Point3f(w1);
			this.p2 = new Point3f(w2);

			this.v1 = p0.Sub(p1);
			this.v2 = p2.Sub(p1);

			return v2.AngleDegrees2D(this.v1);
		}


		/// <summary>
		/// Returns the number of handles that make up the angle (3).
		/// </summary>
		/// <returns>Number of handles that make up the angle (3).</returns>
		public override int HandleCount
		{
			get
			{
				// This is always 3, because both constructors add three points and nothing adds or
				// removes any.
				return this.pointArray.Count;
			}
		}//get handle count


		/// <summary>
		/// Returns the point that represents the angle's nth handle.  Handles are numbered in the range 
		/// from beginning at 1, moving clockwise.  The result's handles are just a location in the
		/// result array.
		/// </summary>
		/// <param name="handleNumber">Index of handle whose coordinates to obtain</param>
		/// <returns>the point that represents the rectangle's nth handle.</returns>
		public override Point GetHandle( int handleNumber )
		{
			// If the handleNumber is not valid, default to the 1st
			// array element (point)
			if ( handleNumber < 1 )
			{
				// Handles are 1-based. Out-of-range numbers are clamped, so 0 maps to handle 1 and
				// 5 maps to handle 3.
				handleNumber = 1;
			}

			// If handleNumber is greater than the number of handles in our array,
			// default to the number of handles in the array.
			// Remember: The point array contains 3 points, which serve as 3 handles,
			// describing the size and shape of the angle
			if ( handleNumber > this.pointArray.Count )
			{
				handleNumber = this.pointArray.Count;
			}

			// return the handle after adjusting the index to compensate for 
			// the array's 0-based index
			return (Point)this.pointArray[handleNumber - 1];

		}//GetHandle



		/// <summary>
		/// GetHandleCursor returns the cursor that represents the handle's function
		/// when the mouse is hovered over the handle.
		/// </summary>
		/// <param name="handleNumber">Handle in question.</param>
		/// <returns>Cursor type corresponding to the handle</returns>
		public override Cursor GetHandleCursor( int handleNumber )
		{
			// All three handles share the one cursor loaded in InitializeProperties.
			return this._cursor;

		}//Cursor GetHandleCursor




		/// <summary>
		/// The MoveHandleTo method moves one of the point array's points which we're using as handles
		/// for the result.  When you drag one of the result's handles, this method is called to
		/// update the location of the specified handle.
		/// </summary>
		/// <param name="point">Location of the mouse</param>
		/// <param name="handleNumber">Index of the handle being dragged</param>
		public override void MoveHandleTo(Point point, int handleNumber )
		{
			// If the handleNumber is not valid, default to the 1st
			// array element (point)
			if ( handleNumber < 1 )
			{
				handleNumber = 1;
			}

			// If handleNumber is greater than the number of handles in our array,
			// default to the number of handles in the array.
			// Remember: The point array contains 3 points, which serve as 3 handles,
			// describing the size and shape of the angle.
			if ( handleNumber > this.pointArray.Count )
			{
				// The clamp means a bad handle number moves an end point instead of failing.
				handleNumber = this.pointArray.Count;
			}

			// Store the point at the specified handle
			this.pointArray[handleNumber-1] = point;

			// Invalidate the result so that the newly revised result gets
			// redrawn the next time we get a Paint() event.
			Invalidate();

		}//MoveHandleTo




		/// <summary>
		/// The Move method allows this result to move around the canvas.  It simply increases the
		/// x,y values of all three points in the array that defines the angle.
		/// </summary>
		/// <param name="deltaX">X value by which to move or displace the angle (left/right)</param>
		/// <param name="deltaY">Y value by which to move or displace the angle (up/down)</param>
		public override void Move(int deltaX, int deltaY)
		{
			// Move shifts the location of the angle by adjusting its point array.

			// Adjust coordinates on each iteration
			int end = this.pointArray.Count;
			Point p;
			for(int i=0;i<end;i++)
			{
				// Point is a struct boxed in the ArrayList. Changing the unboxed copy would not
				// touch the array, so a new Point is stored back.
				p = new Point(((Point)this.pointArray[i]).X+deltaX,((Point)this.pointArray[i]).Y+deltaY);
				this.pointArray[i] = p;
			}//next i

			// Invalidate the result to request a redraw on next Paint event
			Invalidate();

		}//Move


		/// <summary>
		/// CreateObjects assembles a GraphicsPath that allows us to do various things like
		/// hit-testing.  It's not required, and if you simply want the best performance,
		/// you can not even implement this routine, or simply not call it.
		/// </summary>
		protected override void CreateObjects()
		{
			// If a GraphicsPath object already exists, keep it
			if ( this.AreaPath != null )
			{
				// The path is built only once. A rebuild requires AreaPath to be null first.
				return;
			}//if

			// Create a GraphicsPath object that bounds out the shape and extent
			// or our angle.
			this.AreaPath = new System.Drawing.Drawing2D.GraphicsPath();

			// Setup the initial values of previous X and Y coordinates
			int prevX = 0;
			int prevY = 0;
			bool first = true;

			// Visit each point in the points array and create a polygon

			foreach ( Point p in this.pointArray )
			{
				int newX = p.X;
				int newY = p.Y;

				// Form a line from the previous coordinates to the new coordinates
				if ( !first )
				{
					// The first point has no predecessor, so lines begin at the second point. The
					// two legs plus CloseFigure form a triangle, which serves as the hit-test
					// area.
					this.AreaPath.AddLine(prevX,prevY,newX,newY);
				}
				first = false;

				// Store the current coordinates to be treated as the last coordinates
				// when the next iteration occurs.
				prevX = newX;
				prevY = newY;
			}
			this.AreaPath.CloseFigure();

			// Create the region from the path's outline
			this.AreaRegion = new System.Drawing.Region( this.AreaPath );

		}//CreateObjects


		#endregion

	}//DrawAngle Class
}//namespace
