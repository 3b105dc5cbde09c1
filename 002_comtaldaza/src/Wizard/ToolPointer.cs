using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.taldaza.Wizard
{
	/// <summary>
	/// The pointer tool: selects an object by clicking it, moves the selection by dragging its
	/// body and resizes an object by dragging one of its handles.
	/// </summary>
	public class ToolPointer : Tool
	{
		private enum SelectionMode
		{
			None,
			Move,
			Size
		}

		private SelectionMode _selectMode = SelectionMode.None;
		private DrawObject _resizedObject = null;
		private int _resizedObjectHandle = 0;
		private Point _lastPoint = new Point(0, 0);

		/// <summary>
		/// Handles of selected objects are tried first, then object bodies, each from the top
		/// (index 0) down. A handle starts a resize of that object alone; a body selects the
		/// object (keeping the selection when it already was selected) and starts a move; a miss
		/// unselects everything.
		/// </summary>
		public override void OnMouseDown(Layer layer, MouseEventArgs e)
		{
			GraphicsList list = layer.GraphicsList;
			Point point = new Point(e.X, e.Y);
			_selectMode = SelectionMode.None;

			for (int i = 0; i < list.Count; i++)
			{
				int handle = list[i].HitTest(point);
				if (list[i].Selected && handle > 0)
				{
					_selectMode = SelectionMode.Size;
					_resizedObject = list[i];
					_resizedObjectHandle = handle;
					list.UnselectAll();
					_resizedObject.Selected = true;
					break;
				}
			}

			if (_selectMode == SelectionMode.None)
			{
				DrawObject hit = null;
				for (int i = 0; i < list.Count; i++)
				{
					if (list[i].HitTest(point) == 0)
					{
						hit = list[i];
						break;
					}
				}

				if (hit == null)
				{
					list.UnselectAll();
				}
				else
				{
					if (!hit.Selected)
					{
						list.UnselectAll();
						hit.Selected = true;
					}
					_selectMode = SelectionMode.Move;
				}
			}

			_lastPoint = point;
			layer.Capture = true;
			layer.Refresh();
		}

		/// <summary>
		/// Without a button pressed this only sets the cursor for what lies under the mouse. With
		/// the left button it moves the selected unlocked objects by the mouse step, or drags the
		/// handle picked on mouse down.
		/// </summary>
		public override void OnMouseMove(Layer layer, MouseEventArgs e)
		{
			GraphicsList list = layer.GraphicsList;
			Point point = new Point(e.X, e.Y);

			if (e.Button == MouseButtons.None)
			{
				Cursor cursor = Cursors.Default;
				for (int i = 0; i < list.Count; i++)
				{
					int n = list[i].HitTest(point);
					if (n > 0)
					{
						cursor = list[i].GetHandleCursor(n);
						break;
					}
					if (n == 0)
					{
						if (!list[i].Locked)
							cursor = Cursors.SizeAll;
						break;
					}
				}
				layer.Cursor = cursor;
				return;
			}

			if (e.Button != MouseButtons.Left)
				return;

			int dx = point.X - _lastPoint.X;
			int dy = point.Y - _lastPoint.Y;
			_lastPoint = point;

			if (_selectMode == SelectionMode.Size)
			{
				_resizedObject.MoveHandleTo(point, _resizedObjectHandle);
				layer.SetDirty();
				layer.Refresh();
			}

			if (_selectMode == SelectionMode.Move)
			{
				for (int i = 0; i < list.Count; i++)
				{
					if (list[i].Selected && !list[i].Locked)
						list[i].Move(dx, dy);
				}
				layer.SetDirty();
				layer.Refresh();
			}
		}

		public override void OnMouseUp(Layer layer, MouseEventArgs e)
		{
			if (_selectMode == SelectionMode.Size)
				_resizedObject.Normalize();

			_resizedObject = null;
			_selectMode = SelectionMode.None;
			layer.Capture = false;
			layer.Refresh();
		}
	}

	/// <summary>
	/// The polygon (pencil) tool: pressing starts a DrawPolygon, and dragging adds a point each
	/// time the mouse is more than MinDistance pixels from the last point added; in between it
	/// moves the last point.
	/// </summary>
	public class ToolPolygon : ToolObject
	{
		private const int MinDistance = 15;
		private DrawPolygon _newPolygon;
		private Point _lastPoint;

		public ToolPolygon()
		{
			Cursor = Global.ResourceManager.GetCursor("crosshair.cur");
		}

		public override void OnMouseDown(Layer layer, MouseEventArgs e)
		{
			_newPolygon = new DrawPolygon(e.X, e.Y, e.X + 1, e.Y + 1);
			_lastPoint = new Point(e.X, e.Y);
			AddNewObject(layer, _newPolygon);
		}

		public override void OnMouseMove(Layer layer, MouseEventArgs e)
		{
			layer.Cursor = base.Cursor;

			if (e.Button != MouseButtons.Left || _newPolygon == null)
				return;

			Point point = new Point(e.X, e.Y);
			int dx = point.X - _lastPoint.X;
			int dy = point.Y - _lastPoint.Y;

			if (dx * dx + dy * dy < MinDistance * MinDistance)
			{
				_newPolygon.MoveHandleTo(point, _newPolygon.HandleCount);
			}
			else
			{
				_newPolygon.AddPoint(point);
				_lastPoint = point;
			}
			layer.Refresh();
		}

		public override void OnMouseUp(Layer layer, MouseEventArgs e)
		{
			_newPolygon = null;
			base.OnMouseUp(layer, e);
		}
	}
}
