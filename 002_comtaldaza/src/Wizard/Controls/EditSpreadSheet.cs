/*
 * Shows a spreadsheet model, read from an XML element, as a SourceGrid2 grid, with a text box
 * above it that shows the focused cell. Assigning XmlElement runs LoadFromXml, which hands the
 * element to the model, refreshes it, sizes and styles the grid, builds a grid cell for each model
 * cell, then sets the selection border and autosizes. Each grid cell keeps its model cell in Tag.
 * Focus changes read that model cell for the text box, and edits in writable cells come back
 * through OnValueChanged into the model.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using SourceGrid2;
using SourceGrid2.Cells;
using SourceGrid2.Cells.Real;
using SourceGrid2.Cells.Virtual;
using SourceGrid2.Cells.Controllers;
using SourceLibrary.Drawing;
using SourceGrid2.VisualModels;
using SourceGrid2.VisualElements;


namespace com.taldaza.Wizard.Controls
{
	public class EditSpreadSheet : BaseControl, IControlXml, SourceGrid2.BehaviorModels.IBehaviorModel
	{
		private System.Windows.Forms.Panel panel1;
		private com.taldaza.Wizard.SpreadSheet spreadsheet;
		private string _filter="";
		private XmlElement _xmlElement;
		private SourceGrid2.VisualModels.Header _visualmodelColumnHeader = new SourceGrid2.VisualModels.Header(false);
		private SourceGrid2.VisualModels.Header _visualmodelRowHeader = new SourceGrid2.VisualModels.Header(false);
		private SourceGrid2.VisualModels.Common _visualmodelCell = new SourceGrid2.VisualModels.Common(false);
		private SourceGrid2.VisualModels.Common _visualmodelCellReadOnly = new SourceGrid2.VisualModels.Common(false);
		private SourceGrid2.Grid grid;
		private com.taldaza.Wizard.Controls.TextBox txtCurrentCell;
		private System.ComponentModel.IContainer components = null;

		public EditSpreadSheet()
		{
			this.InitializeComponent();
		}

		public EditSpreadSheet(System.Xml.XmlElement elem) 
		{
			this.InitializeComponent();
			// This must follow InitializeComponent, because the setter loads straight into the
			// grid and the model that it creates.
			this.XmlElement = elem;			
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.txtCurrentCell = new com.taldaza.Wizard.Controls.TextBox();
			this.spreadsheet = new com.taldaza.Wizard.SpreadSheet();
			this.grid = new SourceGrid2.Grid();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.AutoScroll = true;
			this.panel1.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panel1.Controls.Add(this.txtCurrentCell);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(480, 20);
			this.panel1.TabIndex = 0;
			// 
			// txtCurrentCell
			// 
			this.txtCurrentCell.BackColor = System.Drawing.Color.WhiteSmoke;
			this.txtCurrentCell.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtCurrentCell.Filter = "";
			this.txtCurrentCell.Location = new System.Drawing.Point(0, 0);
			this.txtCurrentCell.MaxLength = 255;
			this.txtCurrentCell.Name = "txtCurrentCell";
			this.txtCurrentCell.Size = new System.Drawing.Size(480, 20);
			this.txtCurrentCell.TabIndex = 0;
			this.txtCurrentCell.Text = "";
			this.txtCurrentCell.ValueAttribute = "value";
			this.txtCurrentCell.XmlElement = null;
			// 
			// spreadsheet
			// 
			this.spreadsheet.Id = "";
			this.spreadsheet.XmlElement = null;
			// 
			// grid
			// 
			this.grid.AutoSizeMinHeight = 10;
			this.grid.AutoSizeMinWidth = 10;
			this.grid.AutoStretchColumnsToFitWidth = false;
			this.grid.AutoStretchRowsToFitHeight = false;
			this.grid.BackColor = System.Drawing.SystemColors.ControlLight;
			this.grid.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.grid.ContextMenuStyle = SourceGrid2.ContextMenuStyle.None;
			this.grid.CustomSort = false;
			this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grid.GridToolTipActive = true;
			this.grid.Location = new System.Drawing.Point(0, 20);
			this.grid.Name = "grid";
			this.grid.SpecialKeys = SourceGrid2.GridSpecialKeys.Default;
			this.grid.Size = new System.Drawing.Size(480, 396);
			this.grid.TabIndex = 1;
			// 
			// EditSpreadSheet
			// 
			this.Controls.Add(this.grid);
			this.Controls.Add(this.panel1);
			this.Name = "EditSpreadSheet";
			this.Size = new System.Drawing.Size(480, 416);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Properties
		public System.Xml.XmlElement XmlElement
		{
			get{return this._xmlElement;}
			set{this._xmlElement = value;LoadFromXml();}
		}

		public string Filter
		{
			get{return this._filter;}
			set{this._filter = value;}
		}
		#endregion

		#region XML
		public void LoadFromXml()
		{
			this.spreadsheet.XmlElement = this.XmlElement;
			this.spreadsheet.Refresh();

			// Initialize everything
			InitializeGrid();
			// Bind the Grid with the collections
			BindGrid();
			// Various required Visual Stuff
			VisualStuff();
		}
		#endregion

		#region Gridding
		private void InitializeGrid()
		{
			// Sets row and column count
			this.grid.Redim(spreadsheet.RowCount, spreadsheet.ColumnCount);
			
			// Fix the Row Headers
			this.grid.FixedRows = 1;
			
			this._visualmodelColumnHeader = new SourceGrid2.VisualModels.Header(false);
			this._visualmodelColumnHeader.TextAlignment = SourceLibrary.Drawing.ContentAlignment.MiddleCenter;
			this._visualmodelColumnHeader.BackColor = System.Drawing.Color.LightSteelBlue;
			this._visualmodelColumnHeader.HeaderLightColor = System.Drawing.Color.White;
			this._visualmodelColumnHeader.HeaderShadowColor = System.Drawing.Color.SteelBlue;
			
			
			this._visualmodelColumnHeader.MakeReadOnly();
			
			// The row header style is a copy of the locked column header style, cloned with false
			// so that the copy can still take its own left alignment.
			this._visualmodelRowHeader = (SourceGrid2.VisualModels.Header)this._visualmodelColumnHeader.Clone(false);
			this._visualmodelRowHeader.TextAlignment = SourceLibrary.Drawing.ContentAlignment.MiddleLeft;
			
			
			//Custom VisualModel with no background
			this._visualmodelCellReadOnly.BackColor = System.Drawing.Color.Transparent;

			this.grid.Selection.CellGotFocus += new SourceGrid2.CellGotFocusEventHandler(this.Selection_CellGotFocus);
		}

		private void Selection_CellGotFocus(object sender,SourceGrid2.CellGotFocusEventArgs e)
		{
			Global.Trace("Grid.Selection.CellGotFocus " + e.Position.ToString());
			ICell c = this.grid[e.Position.Row,e.Position.Column];
			// The Tag set in BindGrid links the grid cell back to its model cell.
			SpreadSheetCell spreadcell = (SpreadSheetCell)c.Tag;
			this.txtCurrentCell.Text = spreadcell.ToString();
		}

		/// <summary>
		/// An editable cell reports the value typed into it here (BindGrid); it is kept in its
		/// element.
		/// </summary>
		public void OnValueChanged(SourceGrid2.PositionEventArgs e)
		{
			SpreadSheetCell spreadcell = (SpreadSheetCell)e.Cell.Tag;
			// The grid value is written to the model cell and saved at once, one cell per edit.
			spreadcell.Value = e.Cell.Value;
			spreadcell.Save();
		}

		private void BindGrid()
		{
			int rowCounter=0;
			foreach(SpreadSheetRow r in this.spreadsheet.Rows)
			{
				int colCounter=0;
				foreach(SpreadSheetCell c in r.Cells)
				{
					ICell cellForGrid;
					// The model cell's Type picks the grid cell: "null" leaves the slot empty, the
					// header types get the header styles with sorting off, and any other type
					// becomes a data cell.
					switch(c.Type)
					{
						case "null":
							cellForGrid = null;
							break;
						case "columnheader":
							cellForGrid = new SourceGrid2.Cells.Real.ColumnHeader(c.Value.ToString());
							cellForGrid.VisualModel = this._visualmodelColumnHeader;
							((SourceGrid2.Cells.Real.ColumnHeader)cellForGrid).EnableSort = false;
							break;
						case "rowheader":
							cellForGrid = new SourceGrid2.Cells.Real.RowHeader(c.Value.ToString());
							cellForGrid.VisualModel = this._visualmodelRowHeader;
							break;
						default:
							if(!c.ReadOnly)
							{
								// Editable cells are typed as string, get the plain style and
								// register this control as a behavior, so that edits reach
								// OnValueChanged.
								cellForGrid = new SourceGrid2.Cells.Real.Cell(c.Value.ToString(),typeof(System.String));
								cellForGrid.VisualModel = this._visualmodelCell;
								cellForGrid.Behaviors.Add(this);
							}
							else
							{
								// Read-only cells carry no value type and no behavior, and they
								// use the transparent style.
								cellForGrid = new SourceGrid2.Cells.Real.Cell(c.Value.ToString());
								cellForGrid.VisualModel = this._visualmodelCellReadOnly;
							}
							break;
					}
					
					// set the cell a pointer to this object
					if(cellForGrid!=null)
					{
						cellForGrid.Tag = c;

						// add the cell to the grid
						this.grid[rowCounter,colCounter]=cellForGrid;
					}
					// The counter also advances for empty slots, so a "null" cell at column 2
					// leaves grid column 2 empty and the next cell lands in column 3.
					colCounter++;
				}
				rowCounter++;
			}
		}

		private void VisualStuff()
		{
			// Set the border, this is a required for Visual reasons because the 
			//  Background of the Controller Edit KeyControl is the same as the Cell
			RectangleBorder b = this.grid.Selection.Border;
			b.SetColor(Color.SteelBlue);
			b.SetWidth(2);
			// The border is read, changed and then assigned back, so that the new color and width
			// take effect on the selection.
			this.grid.Selection.Border = b;

			this.grid.AutoSize(); // Apply AutoSize to columns
		}
		
		public void SaveToXml()
		{
			// This only delegates to the model, since OnValueChanged has already copied each edit
			// into the model cells.
			this.spreadsheet.Save();
		}

		#endregion	
	}
}
