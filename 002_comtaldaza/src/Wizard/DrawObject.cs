using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace com.taldaza.Wizard
{
	#region Namespace elements
	using Common;
	#endregion

	/// <summary>
	/// Base class for objects drawn on the canvas.
	/// </summary>
	public abstract class DrawObject
	{
		private DrawingCanvas _drawingCanvas;
		/// <summary>
		/// Gets or sets the DrawingCanvas property.
		/// </summary>
		/// <returns>Returns the drawingCanvas property.</returns>
		public DrawingCanvas DrawingCanvas
		{
			get{ return _drawingCanvas; }
			set{ _drawingCanvas = value; }
		}

		private string _description = "Object";
		/// <summary>
		/// Gets or sets the Description property. 
		/// </summary>
		/// <returns>Returns or sets the Description property.</returns>
		public string Description
		{
			get{ return _description; }
			set{ _description = value; }
		}
		
		private GraphicsProperties _properties;
		/// <summary>
		/// Gets or sets the Properties property.
		/// </summary>
		/// <returns>Returns the properties property.</returns>
		public GraphicsProperties Properties
		{
			get{ return _properties; }
			set{ _properties = value; }
		}

		
		private bool _selected;
		/// <summary>
		/// Gets or sets the Selected property.
		/// </summary>
		/// <returns>Returns the selected status of the object.</returns>
		public bool Selected
		{
			get{ return _selected; }
			set{ _selected = value; }
		}

		private bool _locked = false;
		/// <summary>
		/// Gets or sets the Locked property.
		/// </summary>
		/// <returns>Returns the locked status of the object.</returns>
		public bool Locked
		{
			get{ return _locked; }
			set{ _locked = value; }
		}

		private bool _visible = true;
		/// <summary>
		/// Gets or sets the Visible property.
		/// </summary>
		/// <returns>Returns the visible status of the object.</returns>
		public bool Visible
		{
			get{ return _visible; }
			set{ _visible = value; }
		}
		
		/// <summary>
		/// The base has no handles, so PaintTrackers draws nothing unless a subclass overrides
		/// this.
		/// </summary>
		public virtual int HandleCount
		{
			get{ return 0; }
		}
		
		/// <summary>
		/// Pen and fill start with the same colour from ColorManager. Subclasses call this first,
		/// then adjust.
		/// </summary>
		protected virtual void InitializeProperties()
		{
			Properties = new GraphicsProperties();
			Properties.PenColor = ColorManager.GetColor();
			Properties.FillColor = Properties.PenColor;
			Properties.TextColor = Properties.TextColor;
			Properties.ShowText = true;
		}

		public virtual void Paint(PaintEventArgs e)
		{
		}
		
		public virtual Point GetHandle(int handleNumber)
		{
			return new Point(0, 0);
		}

		/// <summary>
		/// The handle square is 9 by 9, centred on the handle point. Example: point (10,10) gives
		/// (6,6,9,9).
		/// </summary>
		public virtual Rectangle GetHandleRectangle(int handleNumber)
		{
			Point point = GetHandle(handleNumber);
			return new Rectangle(point.X - 4, point.Y - 4, 9, 9);
		}

		/// <summary>
		/// Handles are numbered 1 to HandleCount. Each is filled with the object's brush and
		/// outlined in black, then in white one pixel up and left, so it shows on light or dark
		/// frames.
		/// </summary>
		public virtual void PaintTrackers(PaintEventArgs e)
		{
			if(!Selected){ return; }

			Graphics g = e.Graphics;
			Brush fillBrush = Properties.GetBrush();
			Pen pn = new Pen(Color.Black);

			for(int i = 1; i <= HandleCount; i++)
			{
				Rectangle r = GetHandleRectangle(i);
				g.FillRectangle(fillBrush, r);
				pn.Color = Color.Black;
				g.DrawRectangle(pn, r);
				pn.Color = Color.White;
				g.DrawRectangle(pn, r.X - 1, r.Y - 1, r.Width, r.Height);
			}
			fillBrush.Dispose();
			pn.Dispose();
		}

		/// <summary>
		/// Returns -1 for a miss. DrawLine returns 0 for its body and 1 to HandleCount for a
		/// handle.
		/// </summary>
		public virtual int HitTest(Point point)
		{
			return -1;
		}

		protected virtual bool PointInObject(Point point)
		{
			return false;
		}

		public virtual Cursor GetHandleCursor(int handleNumber)
		{
			return Cursors.Default;
		}

		public virtual bool IntersectsWith(Rectangle rectangle)
		{
			return false;
		}

		public virtual void Move(int deltaX, int deltaY)
		{
		}

		public virtual void MoveHandleTo(Point point, int handleNumber)
		{
		}

		public virtual void Dump()
		{
			Trace.WriteLine("");
			Trace.WriteLine(GetType().Name);
			Trace.WriteLine("Selected = " + Selected.ToString());
		}

		public virtual void Normalize()
		{
		}
	}
}
