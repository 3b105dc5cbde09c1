using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using com.taldaza.Common;

namespace com.taldaza.Wizard
{
	/// <summary>
	/// One drawing layer over a DrawingCanvas: its objects, one instance of each tool, and the
	/// active tool that receives the canvas' mouse events. Objects are kept in image
	/// coordinates (the picture widened by its pixel aspect ratio, as PictureViewer saves it);
	/// the layer maps them to the zoomed and scrolled canvas.
	/// </summary>
	public class Layer
	{
		/// <summary>
		/// The tools; the value is the index of the tool in the layer's tool array.
		/// </summary>
		public enum DrawingToolType
		{
			Pointer,
			Text,
			Line,
			Rectangle,
			Ellipse,
			Image,
			Polygon,
			Angle,
			Grid
		}

		private static DrawGrid _grid = new DrawGrid();
		/// <summary>
		/// The reference plane shared by all layers; it sits in every layer's list, locked, so
		/// its corners can be dragged but it is neither moved whole nor deleted.
		/// </summary>
		public static DrawGrid Grid
		{
			get { return _grid; }
		}

		/// <summary>
		/// The calibration of the reference plane: image to world units for lengths and angles.
		/// </summary>
		public static Homography Homography
		{
			get { return _grid.Homography; }
		}

		private DrawingCanvas _drawingCanvas;
		private GraphicsList _graphicsList = new GraphicsList();
		private Tool[] _tools;
		private DrawingToolType _activeToolType = DrawingToolType.Pointer;

		public Layer(DrawingCanvas drawingCanvas)
		{
			_drawingCanvas = drawingCanvas;

			// Same order as DrawingToolType.
			_tools = new Tool[]
				{
					new ToolPointer(),
					new ToolText(),
					new ToolLine(),
					new ToolRectangle(),
					new ToolEllipse(),
					new ToolImage(),
					new ToolPolygon(),
					new ToolAngle(),
					new ToolGrid()
				};
			foreach (Tool tool in _tools)
				tool.DrawingCanvas = drawingCanvas;

			_graphicsList.Add(_grid);
		}

		public GraphicsList GraphicsList
		{
			get { return _graphicsList; }
		}

		public DrawingToolType ActiveToolType
		{
			get { return _activeToolType; }
			set { _activeToolType = value; }
		}

		public Tool ActiveTool
		{
			get { return _tools[(int)_activeToolType]; }
		}

		public bool Capture
		{
			get { return _drawingCanvas.Capture; }
			set { _drawingCanvas.Capture = value; }
		}

		public Cursor Cursor
		{
			get { return _drawingCanvas.Cursor; }
			set { _drawingCanvas.Cursor = value; }
		}

		public void Refresh()
		{
			_drawingCanvas.Refresh();
		}

		public void SetDirty()
		{
			_drawingCanvas.IsDirty = true;
		}

		/// <summary>
		/// Paints the objects scaled by the zoom level and shifted by the scroll offsets, so they
		/// stay on the picture.
		/// </summary>
		public void Paint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			GraphicsState state = g.Save();
			g.TranslateTransform(-_drawingCanvas.OffsetX, -_drawingCanvas.OffsetY);
			g.ScaleTransform(_drawingCanvas.ZoomLevel, _drawingCanvas.ZoomLevel);
			_graphicsList.Paint(e);
			g.Restore(state);
		}

		#region Mouse
		public void OnMouseDown(DrawingCanvas drawingCanvas, MouseEventArgs e)
		{
			ActiveTool.OnMouseDown(this, ToLayer(drawingCanvas, e));
		}

		public void OnMouseMove(DrawingCanvas drawingCanvas, MouseEventArgs e)
		{
			ActiveTool.OnMouseMove(this, ToLayer(drawingCanvas, e));
		}

		public void OnMouseUp(DrawingCanvas drawingCanvas, MouseEventArgs e)
		{
			ActiveTool.OnMouseUp(this, ToLayer(drawingCanvas, e));
		}

		/// <summary>
		/// The inverse of Paint's mapping: at zoom 2 with offsets (100,50), canvas point (40,30)
		/// is layer point (70,40).
		/// </summary>
		private static MouseEventArgs ToLayer(DrawingCanvas drawingCanvas, MouseEventArgs e)
		{
			int x = (int)Math.Round((e.X + drawingCanvas.OffsetX) / drawingCanvas.ZoomLevel);
			int y = (int)Math.Round((e.Y + drawingCanvas.OffsetY) / drawingCanvas.ZoomLevel);
			return new MouseEventArgs(e.Button, e.Clicks, x, y, e.Delta);
		}
		#endregion

		#region Selection
		public void SelectAll()
		{
			for (int i = 0; i < _graphicsList.Count; i++)
				_graphicsList[i].Selected = true;
			Refresh();
		}

		public void UnselectAll()
		{
			_graphicsList.UnselectAll();
			Refresh();
		}

		/// <summary>
		/// Deletes the selected objects; the locked grid stays.
		/// </summary>
		public void Delete()
		{
			_graphicsList.DeleteSelection();
			SetDirty();
			Refresh();
		}

		/// <summary>
		/// Deletes every object but the locked grid.
		/// </summary>
		public void DeleteAll()
		{
			for (int i = _graphicsList.Count - 1; i >= 0; i--)
			{
				if (!_graphicsList[i].Locked)
					_graphicsList.RemoveAt(i);
			}
			SetDirty();
			Refresh();
		}

		public void MoveSelectionToFront()
		{
			_graphicsList.MoveSelectionToFront();
			SetDirty();
			Refresh();
		}

		public void MoveSelectionToBack()
		{
			_graphicsList.MoveSelectionToBack();
			SetDirty();
			Refresh();
		}
		#endregion

		/// <summary>
		/// Puts the reference plane back to its starting square.
		/// </summary>
		public void ResetPerspective()
		{
			_grid.Reset();
		}
	}
}
