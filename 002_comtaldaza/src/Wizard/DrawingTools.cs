/*
 * Mouse-driven tools that create and size shapes on a Layer. A press calls AddNewObject, which
 * deselects everything, adds the new shape to the layer's GraphicsList as the selected one,
 * captures the mouse, redraws and marks the layer dirty. Left-button drags move one handle of
 * GraphicsList[0], which the tools treat as the shape being drawn. Releasing normalizes that
 * shape, switches back to the Pointer tool and frees the capture. Subclasses differ only in the
 * shape they create, the handle they drag and their cursor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.taldaza.Wizard
{
	/// <summary>
	/// Summary description for Tool.
	/// </summary>
	public abstract class Tool
	{
		private DrawingCanvas _drawingCanvas;
		/// <summary>
		/// Each object created through AddNewObject gets whatever value this holds at press time,
		/// including null.
		/// </summary>
		public DrawingCanvas DrawingCanvas
		{
			get { return _drawingCanvas; }
			set { _drawingCanvas = value; }
		}
		/// <summary>
		/// The default handlers do nothing, so a subclass overrides only the mouse events it needs.
		/// </summary>
		public virtual void OnMouseDown(Layer layer, MouseEventArgs e)
		{
		}
		public virtual void OnMouseMove(Layer layer, MouseEventArgs e)
		{
		}
		public virtual void OnMouseUp(Layer layer, MouseEventArgs e)
		{
		}

	}

	/// <summary>
	/// Summary description for ToolObject.
	/// </summary>
	public abstract class ToolObject : Tool
	{
		// Fields
		private Cursor _cursor;
		
		// Properties
		protected Cursor Cursor
		{
			get { return _cursor; }
			set { _cursor = value; }
		}

		// Methods
		public override void OnMouseUp(Layer layer, MouseEventArgs e)
		{
			// Normalize runs on the first entry, which is the one the move handlers resized.
			if (layer.GraphicsList[0] != null)
				layer.GraphicsList[0].Normalize();

			// After one shape is drawn the layer returns to the Pointer tool, so the tool must be
			// chosen again for the next shape.
			layer.ActiveToolType = Layer.DrawingToolType.Pointer;
			layer.Capture = false;
			layer.Refresh();
		}
		protected void AddNewObject(Layer layer,DrawObject o)
		{
			// Clearing the selection first leaves the new object as the only selected one.
			layer.GraphicsList.UnselectAll();
			o.Selected = true;
			o.DrawingCanvas = this.DrawingCanvas;
			layer.GraphicsList.Add(o);
			// Capture keeps moves and the release routed to the layer while the button is held;
			// OnMouseUp releases it.
			layer.Capture = true;
			layer.Refresh();
			layer.SetDirty();
		}

	}
	public class ToolLine : ToolObject
	{
		public ToolLine()
		{
			Cursor = Global.ResourceManager.GetCursor("Line.cur");
		}
		public override void OnMouseDown(Layer layer, MouseEventArgs e)
		{
			// The end point starts one pixel right and down from the press, so the line is not
			// zero length before the first drag.
			AddNewObject(layer,new DrawLine(e.X, e.Y, e.X + 1, e.Y + 1));
		}
		
		public override void OnMouseMove(Layer layer, MouseEventArgs e)
		{
			layer.Cursor = base.Cursor;

			if (e.Button == MouseButtons.Left)
			{
				Point point = new Point(e.X, e.Y);
				// Handle 2 follows the mouse; ToolAngle and ToolGrid inherit this handler, so
				// handle 2 is also the one dragged for their shapes.
				layer.GraphicsList[0].MoveHandleTo(point, 2);
				layer.Refresh();
			}
		}
	}
	public class ToolAngle : ToolLine
	{
		public ToolAngle()
		{
		}
		public override void OnMouseDown(Layer layer, MouseEventArgs e)
		{
			// Three points: the press point, one pixel to its right, and 100 pixels to its right.
			// A press at (10,20) gives (10,20), (11,20), (110,20). The cursor comes from the
			// ToolLine constructor.
			AddNewObject(layer,new DrawAngle(e.X, e.Y, e.X + 1, e.Y, e.X + 100, e.Y));
		}
	}


	public class ToolRectangle : ToolObject
	{
		public ToolRectangle()
		{
			Cursor = Global.ResourceManager.GetCursor("Rectangle.cur");
		}
		public override void OnMouseDown(Layer layer, MouseEventArgs e)
		{
			// Starts as a 1 by 1 rectangle at the press point, and dragging handle 5 grows it.
			AddNewObject(layer,new DrawRectangle(e.X, e.Y, 1, 1));
		}
		
		public override void OnMouseMove(Layer layer, MouseEventArgs e)
		{
			layer.Cursor = base.Cursor;
			
			if (e.Button == MouseButtons.Left)
			{
				Point point = new Point(e.X, e.Y);
				layer.GraphicsList[0].MoveHandleTo(point, 5);
				layer.Refresh();
			}
		}
	}
	public class ToolEllipse : ToolRectangle
	{
		public ToolEllipse()
		{
			Cursor = Global.ResourceManager.GetCursor("Ellipse.cur");
		}
		public override void OnMouseDown(Layer layer, MouseEventArgs e)
		{
			AddNewObject(layer,new DrawEllipse(e.X, e.Y, 1, 1));
		}
	}

	public class ToolGrid : ToolLine
	{
		public ToolGrid()
		{
		}
		public override void OnMouseDown(Layer layer, MouseEventArgs e)
		{
			// Four corners of a 100 by 100 square starting at the press point. A press at (10,20)
			// gives (10,20), (110,20), (110,120), (10,120).
			AddNewObject(layer,new DrawGrid(e.X, e.Y, e.X + 100, e.Y, e.X + 100, e.Y + 100, e.X, e.Y + 100));
		}
	}

	public class ToolImage : ToolRectangle
	{
		private System.Drawing.Image _image = null;
		public System.Drawing.Image Image
		{
			get { 
                return _image; 
            }
			set { 
                _image = value; 
            }
		}
		/// <summary>
		/// Set only by a press with this tool, so moves and releases that did not start here are
		/// ignored.
		/// </summary>
		private bool _mousedown = false;
		
		public ToolImage()
		{
			Cursor = Global.ResourceManager.GetCursor("Rectangle.cur");
		}
		public override void OnMouseDown(Layer layer, MouseEventArgs e)
		{	
			_mousedown = true;
            var image = new DrawImage(e.X, e.Y, 1, 1);
            // The image is assigned to the shape at press time and is null if Image was never set.
            image.Image = Image;
			AddNewObject(layer, image);
		}
		public override void OnMouseMove(Layer layer, MouseEventArgs e)
		{
			layer.Cursor = base.Cursor;
		
			if (_mousedown)
			{
				base.OnMouseMove (layer, e);
			}
		}
		public override void OnMouseUp(Layer layer, MouseEventArgs e)
		{
			if (_mousedown)
			{
				_mousedown = false;
				base.OnMouseUp (layer, e);
			}
		}
	}

	public class ToolText : ToolRectangle
	{
		public ToolText()
		{
			Cursor = Global.ResourceManager.GetCursor("drawtool-text.cur");
		}
		public override void OnMouseDown(Layer layer, MouseEventArgs e)
		{
			AddNewObject(layer,new DrawText(e.X, e.Y, 1, 1));
		}
	}
}
