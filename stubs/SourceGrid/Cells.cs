// Stand-in for the cells, behaviour models and visual models of the SourceGrid2 grid library as
// EditSpreadSheet.cs uses them; the grid (Grid.cs) shows them in a Windows Forms DataGridView.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace SourceGrid2.Cells
{
	/// <summary>
	/// A cell of the grid, with the behaviour models its edits are reported to.
	/// </summary>
	public interface ICell
	{
		SourceGrid2.VisualModels.VisualModelBase VisualModel { get; set; }
		object Tag { get; set; }
		object Value { get; }
		List<SourceGrid2.BehaviorModels.IBehaviorModel> Behaviors { get; }
	}
}

namespace SourceGrid2.BehaviorModels
{
	/// <summary>
	/// What a cell reports to: here only the change of its value.
	/// </summary>
	public interface IBehaviorModel
	{
		void OnValueChanged(PositionEventArgs e);
	}
}

namespace SourceGrid2.Cells.Real
{
	/// <summary>
	/// A cell holding its own value. A cell made with a value type can be edited as that type,
	/// unless its visual model is read-only.
	/// </summary>
	public class Cell : ICell
	{
		private object _value;
		internal readonly Type ValueType;
		private SourceGrid2.VisualModels.VisualModelBase _visualModel = new SourceGrid2.VisualModels.Common(false);
		private object _tag;
		private readonly List<SourceGrid2.BehaviorModels.IBehaviorModel> _behaviors = new List<SourceGrid2.BehaviorModels.IBehaviorModel>();

		public Cell(object value) : this(value, null)
		{
		}

		public Cell(object value, Type valueType)
		{
			_value = value;
			this.ValueType = valueType;
		}

		public object Value
		{
			get { return _value; }
		}

		public List<SourceGrid2.BehaviorModels.IBehaviorModel> Behaviors
		{
			get { return _behaviors; }
		}

		/// <summary>
		/// Sets the value at the position and reports the change (OnValueChanged), as an edit does.
		/// </summary>
		public void SetValue(Position position, object value)
		{
			_value = value;
			OnValueChanged(new PositionEventArgs(position, this));
		}

		/// <summary>
		/// Reports the change of the value to each behaviour model of the cell.
		/// </summary>
		public virtual void OnValueChanged(PositionEventArgs e)
		{
			foreach (SourceGrid2.BehaviorModels.IBehaviorModel behavior in _behaviors)
				behavior.OnValueChanged(e);
		}

		public SourceGrid2.VisualModels.VisualModelBase VisualModel
		{
			get { return _visualModel; }
			set { _visualModel = value; }
		}

		public object Tag
		{
			get { return _tag; }
			set { _tag = value; }
		}
	}

	/// <summary>
	/// A header cell above a column.
	/// </summary>
	public class ColumnHeader : Cell
	{
		private bool _enableSort = true;

		public ColumnHeader(object value) : base(value)
		{
			this.VisualModel = new SourceGrid2.VisualModels.Header(true);
		}

		/// <summary>
		/// Gets/sets whether clicking the header sorts the column.
		/// </summary>
		public bool EnableSort
		{
			get { return _enableSort; }
			set { _enableSort = value; }
		}
	}

	/// <summary>
	/// A header cell at the start of a row.
	/// </summary>
	public class RowHeader : Cell
	{
		public RowHeader(object value) : base(value)
		{
			this.VisualModel = new SourceGrid2.VisualModels.Header(true);
		}
	}
}

namespace SourceGrid2.Cells.Virtual
{
	internal class NamespaceMarker
	{
	}
}

namespace SourceGrid2.Cells.Controllers
{
	internal class NamespaceMarker
	{
	}
}

namespace SourceGrid2.VisualElements
{
	internal class NamespaceMarker
	{
	}
}

namespace SourceGrid2.VisualModels
{
	/// <summary>
	/// How a cell looks: background and text alignment. The cells of a read-only model cannot be
	/// edited.
	/// </summary>
	public class VisualModelBase
	{
		private Color _backColor = SystemColors.Window;
		private SourceLibrary.Drawing.ContentAlignment _textAlignment = SourceLibrary.Drawing.ContentAlignment.MiddleLeft;
		private bool _readOnly;

		protected VisualModelBase(bool readOnly)
		{
			_readOnly = readOnly;
		}

		public Color BackColor
		{
			get { return _backColor; }
			set { _backColor = value; }
		}

		public SourceLibrary.Drawing.ContentAlignment TextAlignment
		{
			get { return _textAlignment; }
			set { _textAlignment = value; }
		}

		internal bool ReadOnly
		{
			get { return _readOnly; }
		}

		/// <summary>
		/// Makes the cells of this model read-only.
		/// </summary>
		public void MakeReadOnly()
		{
			_readOnly = true;
		}

		/// <summary>
		/// A copy of this model, read-only or not.
		/// </summary>
		public object Clone(bool readOnly)
		{
			VisualModelBase clone = (VisualModelBase)this.MemberwiseClone();
			clone._readOnly = readOnly;
			return clone;
		}
	}

	/// <summary>
	/// The look of an ordinary cell.
	/// </summary>
	public class Common : VisualModelBase
	{
		public Common(bool readOnly) : base(readOnly)
		{
		}
	}

	/// <summary>
	/// The look of a header cell: raised, with a light and a shadow edge.
	/// </summary>
	public class Header : VisualModelBase
	{
		private Color _headerLightColor = SystemColors.ControlLightLight;
		private Color _headerShadowColor = SystemColors.ControlDark;

		public Header(bool readOnly) : base(readOnly)
		{
			this.BackColor = SystemColors.Control;
		}

		public Color HeaderLightColor
		{
			get { return _headerLightColor; }
			set { _headerLightColor = value; }
		}

		public Color HeaderShadowColor
		{
			get { return _headerShadowColor; }
			set { _headerShadowColor = value; }
		}
	}
}
