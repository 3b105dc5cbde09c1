// Stand-in for the SourceGrid2 grid library's Grid control (with its selection and events) as
// EditSpreadSheet.cs uses it, shown with a Windows Forms DataGridView.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using SourceGrid2.Cells;
using SourceGrid2.VisualModels;

namespace SourceGrid2
{
	/// <summary>
	/// The grid's right-click menu.
	/// </summary>
	public enum ContextMenuStyle
	{
		None
	}

	/// <summary>
	/// The keys the grid handles itself.
	/// </summary>
	[Flags]
	public enum GridSpecialKeys
	{
		Default = 0
	}

	/// <summary>
	/// A row and column of the grid.
	/// </summary>
	public struct Position
	{
		private readonly int _row;
		private readonly int _column;

		public Position(int row, int column)
		{
			_row = row;
			_column = column;
		}

		public int Row
		{
			get { return _row; }
		}

		public int Column
		{
			get { return _column; }
		}

		public override string ToString()
		{
			return _row + ";" + _column;
		}
	}

	/// <summary>
	/// An event about a position of the grid.
	/// </summary>
	public class PositionEventArgs : EventArgs
	{
		private readonly Position _position;
		private readonly ICell _cell;

		public PositionEventArgs(Position position) : this(position, null)
		{
		}

		public PositionEventArgs(Position position, ICell cell)
		{
			_position = position;
			_cell = cell;
		}

		public Position Position
		{
			get { return _position; }
		}

		/// <summary>
		/// The cell at the position.
		/// </summary>
		public ICell Cell
		{
			get { return _cell; }
		}
	}

	/// <summary>
	/// A cell got the focus.
	/// </summary>
	public class CellGotFocusEventArgs : PositionEventArgs
	{
		public CellGotFocusEventArgs(Position position) : base(position)
		{
		}
	}

	public delegate void CellGotFocusEventHandler(object sender, CellGotFocusEventArgs e);

	/// <summary>
	/// The grid's selection: the focused cell, drawn with a border.
	/// </summary>
	public class Selection
	{
		private SourceLibrary.Drawing.RectangleBorder _border;

		public event CellGotFocusEventHandler CellGotFocus;

		internal Selection()
		{
			_border.SetColor(Color.Black);
			_border.SetWidth(1);
		}

		/// <summary>
		/// Gets/sets the border drawn around the focused cell.
		/// </summary>
		public SourceLibrary.Drawing.RectangleBorder Border
		{
			get { return _border; }
			set { _border = value; }
		}

		internal void OnCellGotFocus(object sender, CellGotFocusEventArgs e)
		{
			if (CellGotFocus != null) CellGotFocus(sender, e);
		}
	}

	/// <summary>
	/// A grid of cells, each with its own value and look.
	/// </summary>
	public class Grid : Control
	{
		private readonly DataGridView _view = new DataGridView();
		private readonly Selection _selection = new Selection();
		private ICell[,] _cells = new ICell[0, 0];
		private int _fixedRows;
		private int _autoSizeMinHeight = 10;
		private int _autoSizeMinWidth = 10;
		private bool _autoStretchColumnsToFitWidth;
		private bool _autoStretchRowsToFitHeight;
		private bool _customSort;
		private ContextMenuStyle _contextMenuStyle = ContextMenuStyle.None;
		private GridSpecialKeys _specialKeys = GridSpecialKeys.Default;

		public Grid()
		{
			_view.Dock = DockStyle.Fill;
			_view.AllowUserToAddRows = false;
			_view.AllowUserToDeleteRows = false;
			_view.RowHeadersVisible = false;
			_view.ColumnHeadersVisible = false;
			_view.SelectionMode = DataGridViewSelectionMode.CellSelect;
			_view.MultiSelect = false;
			_view.CellEnter += new DataGridViewCellEventHandler(this.View_CellEnter);
			_view.CellLeave += new DataGridViewCellEventHandler(this.View_CellLeave);
			_view.CellValueChanged += new DataGridViewCellEventHandler(this.View_CellValueChanged);
			_view.CellPainting += new DataGridViewCellPaintingEventHandler(this.View_CellPainting);
			this.Controls.Add(_view);
		}

		public int AutoSizeMinHeight
		{
			get { return _autoSizeMinHeight; }
			set { _autoSizeMinHeight = value; }
		}

		public int AutoSizeMinWidth
		{
			get { return _autoSizeMinWidth; }
			set { _autoSizeMinWidth = value; }
		}

		/// <summary>
		/// Gets/sets whether AutoSize stretches the columns to fill the grid's width.
		/// </summary>
		public bool AutoStretchColumnsToFitWidth
		{
			get { return _autoStretchColumnsToFitWidth; }
			set { _autoStretchColumnsToFitWidth = value; }
		}

		/// <summary>
		/// Gets/sets whether AutoSize stretches the rows to fill the grid's height.
		/// </summary>
		public bool AutoStretchRowsToFitHeight
		{
			get { return _autoStretchRowsToFitHeight; }
			set { _autoStretchRowsToFitHeight = value; }
		}

		public bool CustomSort
		{
			get { return _customSort; }
			set { _customSort = value; }
		}

		/// <summary>
		/// Gets/sets whether a cell's text shows as a tool tip.
		/// </summary>
		public bool GridToolTipActive
		{
			get { return _view.ShowCellToolTips; }
			set { _view.ShowCellToolTips = value; }
		}

		public BorderStyle BorderStyle
		{
			get { return _view.BorderStyle; }
			set { _view.BorderStyle = value; }
		}

		public ContextMenuStyle ContextMenuStyle
		{
			get { return _contextMenuStyle; }
			set { _contextMenuStyle = value; }
		}

		public GridSpecialKeys SpecialKeys
		{
			get { return _specialKeys; }
			set { _specialKeys = value; }
		}

		/// <summary>
		/// Gets/sets how many rows at the top stay in place when the grid scrolls.
		/// </summary>
		public int FixedRows
		{
			get { return _fixedRows; }
			set
			{
				_fixedRows = value;
				for (int i = 0; i < _view.RowCount; i++)
				{
					_view.Rows[i].Frozen = i < value;
				}
			}
		}

		public Selection Selection
		{
			get { return _selection; }
		}

		/// <summary>
		/// Sets the number of rows and columns; every cell is emptied.
		/// </summary>
		public void Redim(int rows, int columns)
		{
			_cells = new ICell[rows, columns];
			_view.Rows.Clear();
			_view.ColumnCount = columns;
			foreach (DataGridViewColumn column in _view.Columns)
			{
				column.SortMode = DataGridViewColumnSortMode.NotSortable;
			}
			if (columns > 0) _view.RowCount = rows;
			this.FixedRows = _fixedRows;
		}

		/// <summary>
		/// Gets/sets the cell at a row and column (null for none).
		/// </summary>
		public ICell this[int row, int column]
		{
			get { return _cells[row, column]; }
			set
			{
				_cells[row, column] = value;
				DataGridViewCell viewCell = _view[column, row];
				SourceGrid2.Cells.Real.Cell cell = value as SourceGrid2.Cells.Real.Cell;
				VisualModelBase model = value == null ? null : value.VisualModel;
				viewCell.ValueType = cell == null || cell.ValueType == null ? typeof(object) : cell.ValueType;
				viewCell.Value = cell == null ? null : cell.Value;
				viewCell.ReadOnly = cell == null || cell.ValueType == null || (model != null && model.ReadOnly);
				DataGridViewCellStyle style = new DataGridViewCellStyle();
				if (model != null)
				{
					// A see-through model shows the grid's own background.
					style.BackColor = model.BackColor.A < 255 ? this.BackColor : model.BackColor;
					style.Alignment = model.TextAlignment == SourceLibrary.Drawing.ContentAlignment.MiddleCenter ? DataGridViewContentAlignment.MiddleCenter : DataGridViewContentAlignment.MiddleLeft;
				}
				// The focused cell is shown by the selection border, not by colour.
				style.SelectionBackColor = model != null ? style.BackColor : _view.DefaultCellStyle.BackColor;
				style.SelectionForeColor = _view.DefaultCellStyle.ForeColor;
				viewCell.Style = style;
			}
		}

		/// <summary>
		/// Sizes the columns and rows to fit their contents.
		/// </summary>
		public new void AutoSize()
		{
			foreach (DataGridViewColumn column in _view.Columns)
			{
				column.MinimumWidth = Math.Max(2, _autoSizeMinWidth);
			}
			foreach (DataGridViewRow row in _view.Rows)
			{
				row.MinimumHeight = Math.Max(2, _autoSizeMinHeight);
			}
			_view.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
			_view.AutoResizeRows(DataGridViewAutoSizeRowsMode.AllCells);
			if (_autoStretchColumnsToFitWidth) _view.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			if (_autoStretchRowsToFitHeight && _view.RowCount > 0)
			{
				int height = _view.ClientSize.Height / _view.RowCount;
				foreach (DataGridViewRow row in _view.Rows)
				{
					row.Height = Math.Max(row.Height, height);
				}
			}
		}

		protected override void OnBackColorChanged(EventArgs e)
		{
			_view.BackgroundColor = this.BackColor;
			base.OnBackColorChanged(e);
		}

		private void View_CellEnter(object sender, DataGridViewCellEventArgs e)
		{
			_view.InvalidateCell(e.ColumnIndex, e.RowIndex);
			if (e.RowIndex < 0 || e.ColumnIndex < 0 || _cells[e.RowIndex, e.ColumnIndex] == null) return;
			_selection.OnCellGotFocus(this, new CellGotFocusEventArgs(new Position(e.RowIndex, e.ColumnIndex)));
		}

		private void View_CellLeave(object sender, DataGridViewCellEventArgs e)
		{
			_view.InvalidateCell(e.ColumnIndex, e.RowIndex);
		}

		/// <summary>
		/// A value typed into a cell is set on the cell, which reports it to its behaviour models.
		/// The values the grid is given through its indexer are already the cells' own.
		/// </summary>
		private void View_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
			SourceGrid2.Cells.Real.Cell cell = _cells[e.RowIndex, e.ColumnIndex] as SourceGrid2.Cells.Real.Cell;
			object value = _view[e.ColumnIndex, e.RowIndex].Value;
			if (cell == null || object.Equals(cell.Value, value)) return;
			cell.SetValue(new Position(e.RowIndex, e.ColumnIndex), value);
		}

		/// <summary>
		/// Draws the raised edges of header cells and the selection border of the focused cell.
		/// </summary>
		private void View_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
			if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
			ICell cell = _cells[e.RowIndex, e.ColumnIndex];
			Header header = cell == null ? null : cell.VisualModel as Header;
			DataGridViewCell current = _view.CurrentCell;
			bool focused = current != null && current.RowIndex == e.RowIndex && current.ColumnIndex == e.ColumnIndex;
			if (header == null && !focused) return;
			e.Paint(e.ClipBounds, DataGridViewPaintParts.All);
			Rectangle r = e.CellBounds;
			if (header != null)
			{
				using (Pen light = new Pen(header.HeaderLightColor))
				using (Pen shadow = new Pen(header.HeaderShadowColor))
				{
					e.Graphics.DrawLine(light, r.Left, r.Top, r.Right - 2, r.Top);
					e.Graphics.DrawLine(light, r.Left, r.Top, r.Left, r.Bottom - 2);
					e.Graphics.DrawLine(shadow, r.Left, r.Bottom - 2, r.Right - 2, r.Bottom - 2);
					e.Graphics.DrawLine(shadow, r.Right - 2, r.Top, r.Right - 2, r.Bottom - 2);
				}
			}
			if (focused && _selection.Border.Width > 0)
			{
				using (Pen pen = new Pen(_selection.Border.Color, _selection.Border.Width))
				{
					pen.Alignment = PenAlignment.Inset;
					e.Graphics.DrawRectangle(pen, r.X, r.Y, r.Width - 2, r.Height - 2);
				}
			}
			e.Handled = true;
		}
	}
}
