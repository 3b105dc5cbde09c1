/*
 * Edits an interpretation element. Assigning XmlElement hands the element to an Interpretation
 * object, fills a list with its tests and binds the memo box to the same element. Picking a test
 * shows it in the property grid and draws its clue in the chart. The Interpretation instance is
 * created in InitializeComponent, so both constructors must run that before anything touches
 * XmlElement.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace com.taldaza.Wizard.Controls { 
	public class EditInterpretation : BaseControl, IControlXml {
		#region Fields	
			private Wizard.Interpretation interpretation;
			private com.taldaza.Drawing.ChartSimple chartSimple1;
			private System.Windows.Forms.TrackBar trackBar1;
			private com.taldaza.Wizard.Controls.Label label1;
			private com.taldaza.Wizard.Controls.Label label2;
			private com.taldaza.Wizard.Controls.ListView lvTests;
			private com.taldaza.Wizard.Controls.CheckBox chkOverride;
			private com.taldaza.Wizard.Controls.TextBoxMemo txtInterpretation;
			private com.taldaza.Wizard.Controls.Button cmdModel;
			private System.Windows.Forms.PropertyGrid propertygrid1;
			private System.ComponentModel.IContainer components = null;
		#endregion

		#region Constructors
			public EditInterpretation() {
				InitializeComponent();
				InitializeControls();
			}
			
			public EditInterpretation(XmlElement elem) {
				InitializeComponent();
				InitializeControls();
				XmlElement = elem;
			}
		#endregion

		#region IControlXml Members
			public XmlElement XmlElement { 
				get { 
					return interpretation.XmlElement; 
				}
				set { 
					// The element is assigned first because InitializeDataBindings reads the
					// element and the tests back from the interpretation.
					interpretation.XmlElement = value;
					InitializeDataBindings();
				}
			}
		#endregion

		#region Methods
			void InitializeControls() {
				// The list is in Details view, where item text appears only in a column, so this
				// one column holds each test's ToString text.
				lvTests.Columns.Add("Name", 80, HorizontalAlignment.Left);
			}
			
			void InitializeDataBindings() {
				// The interpretation typed in is kept in the element's value attribute.
				txtInterpretation.XmlElement = interpretation.XmlElement;
				// The list is cleared first so that assigning again replaces the items instead of
				// appending to them.
				lvTests.Items.Clear();
				foreach (Wizard.Test test in interpretation.TestCollection) {
					com.taldaza.Wizard.Controls.ListViewItem item = new com.taldaza.Wizard.Controls.ListViewItem(test.ToString());
						// The Test is kept in Tag so that the selection handler can cast it back.
						item.Tag = test;
						item.ImageIndex = Global.IconFactory.GetGeneralImageIndex("test");
					lvTests.Items.Add(item);
				}
			}
		#endregion

		#region Dispose & InitializeComponent
			/// <summary> 
			/// Clean up any resources being used.
			/// </summary>
			protected override void Dispose( bool disposing ) {
				if (disposing) {
					if (components != null) {
						components.Dispose();
					}
				}
				base.Dispose( disposing );
			}

			/// <summary> 
			/// Required method for Designer support - do not modify 
			/// the contents of this method with the code editor.
			/// </summary>
			private void InitializeComponent() {
				this.interpretation = new com.taldaza.Wizard.Interpretation();
				this.lvTests = new com.taldaza.Wizard.Controls.ListView();
				this.chartSimple1 = new com.taldaza.Drawing.ChartSimple();
				this.trackBar1 = new System.Windows.Forms.TrackBar();
				this.chkOverride = new com.taldaza.Wizard.Controls.CheckBox();
				this.txtInterpretation = new com.taldaza.Wizard.Controls.TextBoxMemo();
				this.label1 = new com.taldaza.Wizard.Controls.Label();
				this.label2 = new com.taldaza.Wizard.Controls.Label();
				this.cmdModel = new com.taldaza.Wizard.Controls.Button();
				this.propertygrid1 = new System.Windows.Forms.PropertyGrid();
				((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
				this.SuspendLayout();
				// 
				// interpretation
				// 
				this.interpretation.Id = "";
				this.interpretation.XmlElement = null;
				// 
				// lvTests
				// 
				this.lvTests.AllowColumnReorder = true;
				this.lvTests.FullRowSelect = true;
				this.lvTests.HideSelection = false;
				this.lvTests.Location = new System.Drawing.Point(0, 16);
				this.lvTests.MultiSelect = false;
				this.lvTests.Name = "lvTests";
				this.lvTests.Size = new System.Drawing.Size(184, 112);
				this.lvTests.TabIndex = 1;
				this.lvTests.View = System.Windows.Forms.View.Details;
				this.lvTests.SelectedIndexChanged += new System.EventHandler(this.lvTests_SelectedIndexChanged);
				// 
				// chartSimple1
				// 
				this.chartSimple1.DockPadding.All = 1;
				this.chartSimple1.Filter = "";
				this.chartSimple1.IsDirty = false;
				this.chartSimple1.Location = new System.Drawing.Point(192, 0);
				this.chartSimple1.Name = "chartSimple1";
				this.chartSimple1.ShowEvents = false;
				this.chartSimple1.ShowInfo = true;
				this.chartSimple1.Size = new System.Drawing.Size(344, 256);
				this.chartSimple1.Clue = null;
				this.chartSimple1.TabIndex = 2;
				this.chartSimple1.HelpTopic = null;
				this.chartSimple1.XmlElement = null;
				// 
				// trackBar1
				// 
				this.trackBar1.Location = new System.Drawing.Point(192, 344);
				this.trackBar1.Name = "trackBar1";
				this.trackBar1.Size = new System.Drawing.Size(256, 45);
				this.trackBar1.TabIndex = 4;
				// 
				// chkOverride
				// 
				this.chkOverride.Filter = "";
				this.chkOverride.FlatStyle = System.Windows.Forms.FlatStyle.System;
				this.chkOverride.Location = new System.Drawing.Point(192, 320);
				this.chkOverride.Name = "chkOverride";
				this.chkOverride.Size = new System.Drawing.Size(184, 24);
				this.chkOverride.TabIndex = 5;
				this.chkOverride.Text = "Override automatic interpretation";
				this.chkOverride.XmlElement = null;
				// 
				// txtInterpretation
				// 
				this.txtInterpretation.BackColor = System.Drawing.Color.WhiteSmoke;
				this.txtInterpretation.Filter = "";
				this.txtInterpretation.Location = new System.Drawing.Point(192, 256);
				this.txtInterpretation.MaxLength = 32765;
				this.txtInterpretation.Multiline = true;
				this.txtInterpretation.Name = "txtInterpretation";
				this.txtInterpretation.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
				this.txtInterpretation.Size = new System.Drawing.Size(344, 56);
				this.txtInterpretation.TabIndex = 6;
				this.txtInterpretation.Text = "";
				this.txtInterpretation.ValueAttribute = "value";
				this.txtInterpretation.XmlElement = null;
				// 
				// label1
				// 
				this.label1.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
				this.label1.Location = new System.Drawing.Point(0, 240);
				this.label1.Name = "label1";
				this.label1.Size = new System.Drawing.Size(184, 14);
				this.label1.TabIndex = 7;
				this.label1.Text = "Interpretation";
				// 
				// label2
				// 
				this.label2.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
				this.label2.Location = new System.Drawing.Point(0, 0);
				this.label2.Name = "label2";
				this.label2.Size = new System.Drawing.Size(184, 14);
				this.label2.TabIndex = 8;
				this.label2.Text = "Tests";
				// 
				// cmdModel
				// 
				this.cmdModel.FlatStyle = System.Windows.Forms.FlatStyle.System;
				this.cmdModel.Location = new System.Drawing.Point(456, 352);
				this.cmdModel.Name = "cmdModel";
				this.cmdModel.TabIndex = 11;
				this.cmdModel.Text = "Model";
				this.cmdModel.ToolTip = null;
				// 
				// propertygrid1
				// 
				this.propertygrid1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
					| System.Windows.Forms.AnchorStyles.Left)));
				this.propertygrid1.CommandsVisibleIfAvailable = true;
				this.propertygrid1.LargeButtons = false;
				this.propertygrid1.LineColor = System.Drawing.SystemColors.ScrollBar;
				this.propertygrid1.Location = new System.Drawing.Point(0, 136);
				this.propertygrid1.Name = "propertygrid1";
				this.propertygrid1.Size = new System.Drawing.Size(184, 264);
				this.propertygrid1.TabIndex = 12;
				this.propertygrid1.Text = "propertyGrid1";
				this.propertygrid1.ViewBackColor = System.Drawing.SystemColors.Window;
				this.propertygrid1.ViewForeColor = System.Drawing.SystemColors.WindowText;
				// 
				// EditInterpretation
				// 
				this.Controls.Add(this.propertygrid1);
				this.Controls.Add(this.cmdModel);
				this.Controls.Add(this.label2);
				this.Controls.Add(this.label1);
				this.Controls.Add(this.txtInterpretation);
				this.Controls.Add(this.chkOverride);
				this.Controls.Add(this.trackBar1);
				this.Controls.Add(this.chartSimple1);
				this.Controls.Add(this.lvTests);
				this.Name = "EditInterpretation";
				this.Size = new System.Drawing.Size(536, 400);
				((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
				this.ResumeLayout(false);
			}
		#endregion

		#region Custom Code

		public string Filter { 
			get { 
				return null; 
			}
			set { 
			}
		}

		public void LoadFromXml() {
		}

		public void SaveToXml() {
		}
		
		private void lvTests_SelectedIndexChanged(object sender, System.EventArgs e) {
			// The event also fires when the selection is cleared. Then the count is zero, and the
			// grid and chart keep showing the last test.
			if (lvTests.SelectedItems.Count > 0) {
				// MultiSelect is off, so the first selected item is the only one.
				System.Windows.Forms.ListViewItem item = lvTests.SelectedItems[0];
				Wizard.Test test = (Wizard.Test)item.Tag;
				propertygrid1.SelectedObject = test;
				// The chart shows the test's (first) clue.
				chartSimple1.Clue = test.Clue1;
				chartSimple1.Refresh();
			}
		}
		
		#endregion
	}
}
