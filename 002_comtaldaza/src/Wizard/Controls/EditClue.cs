using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;

namespace com.taldaza.Wizard.Controls
{
	/// <summary>
	/// Edits a p:clue element: its definition and hints in a property grid, with a chart of the
	/// clue below that follows each edit. The edits reach the element through SaveToXml, which the
	/// hosts call when the control raises Validated.
	/// </summary>
	public class EditClue : BaseControl, IControlXml
	{
		private XmlElement _xmlElement = null;
		private string _filter = "";
		private Clue _clue = null;

		private System.Windows.Forms.PropertyGrid propertygrid;
		private System.Windows.Forms.Splitter splitter;
		private com.taldaza.Drawing.ChartSimple chart;
		private System.ComponentModel.IContainer components = null;

		public EditClue()
		{
			InitializeComponent();
		}

		public EditClue(XmlElement elem)
		{
			InitializeComponent();
			XmlElement = elem;
		}

		#region IControlXml Members
		/// <summary>
		/// Assigning an element loads it at once; null keeps the current clue.
		/// </summary>
		public XmlElement XmlElement
		{
			get { return _xmlElement; }
			set
			{
				_xmlElement = value;
				LoadFromXml();
			}
		}

		public string Filter
		{
			get { return _filter; }
			set { _filter = value; }
		}

		/// <summary>
		/// A clue that refers to another one ("ref") edits the clue it refers to.
		/// </summary>
		public void LoadFromXml()
		{
			if (_xmlElement == null)
				return;
			_clue = Clue.Get(_xmlElement);
			propertygrid.SelectedObject = _clue;
			chart.Clue = _clue;
			chart.Refresh();
		}

		public void SaveToXml()
		{
			if (_clue == null)
				return;
			_clue.Save();
		}
		#endregion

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
		private void InitializeComponent()
		{
			this.propertygrid = new System.Windows.Forms.PropertyGrid();
			this.splitter = new System.Windows.Forms.Splitter();
			this.chart = new com.taldaza.Drawing.ChartSimple();
			this.SuspendLayout();
			// 
			// propertygrid
			// 
			this.propertygrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.propertygrid.HelpVisible = true;
			this.propertygrid.Location = new System.Drawing.Point(0, 0);
			this.propertygrid.Name = "propertygrid";
			this.propertygrid.Size = new System.Drawing.Size(400, 216);
			this.propertygrid.TabIndex = 0;
			this.propertygrid.ToolbarVisible = false;
			this.propertygrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertygrid_PropertyValueChanged);
			// 
			// splitter
			// 
			this.splitter.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter.Location = new System.Drawing.Point(0, 216);
			this.splitter.Name = "splitter";
			this.splitter.Size = new System.Drawing.Size(400, 4);
			this.splitter.TabIndex = 1;
			this.splitter.TabStop = false;
			// 
			// chart
			// 
			this.chart.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.chart.Location = new System.Drawing.Point(0, 220);
			this.chart.Name = "chart";
			this.chart.ShowEvents = true;
			this.chart.Size = new System.Drawing.Size(400, 180);
			this.chart.TabIndex = 2;
			// 
			// EditClue
			// 
			this.Controls.Add(this.propertygrid);
			this.Controls.Add(this.splitter);
			this.Controls.Add(this.chart);
			this.Name = "EditClue";
			this.Size = new System.Drawing.Size(400, 400);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The clue recomputes its series and the chart is redrawn from it; the element is written
		/// only by SaveToXml.
		/// </summary>
		private void propertygrid_PropertyValueChanged(object s, System.Windows.Forms.PropertyValueChangedEventArgs e)
		{
			IsDirty = true;
			_clue.Refresh();
			chart.Refresh();
		}
	}
}
