/*
 * Holds one clue and a panel of seven editors for its display hints. Each editor's PropertyChanged
 * goes to one handler, which passes it on as the panel's own unless the panel is loading values
 * itself. Callers set Clue, call BoToGui to fill the editors, and call GuiToBo when the edits
 * should reach the clue. Editing a control alone leaves the clue unchanged.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace com.taldaza.Wizard.Controls.edit
{
	/// <summary>
	/// Edits the display hints of one clue: its color and opacity, its shadow, its projection and
	/// the widths of its segments and trace. Its visibility is left to the clue list's check box.
	/// BoToGui loads the controls from the clue, GuiToBo writes them back, and every edit raises
	/// PropertyChanged.
	/// </summary>
	public class EditClueHints : BaseControl
	{
		/// <summary>
		/// Null until the Clue property is set; while it is null, BoToGui and GuiToBo do nothing.
		/// </summary>
		private Clue _clue = null;
		/// <summary>
		/// Set while the controls are loaded from the clue, so the change events they fire are not
		/// passed on as edits.
		/// </summary>
		private bool _ignoreEvents = false;

		private com.taldaza.Wizard.Controls.ColorSelector csColor;
		private com.taldaza.Wizard.Controls.EditOpacity editOpacity;
		private com.taldaza.Wizard.Controls.CheckBox chkShadowVisible;
		private com.taldaza.Wizard.Controls.ColorSelector csShadowColor;
		private com.taldaza.Wizard.Controls.CheckBox chkProjectionVisible;
		private System.Windows.Forms.Label lblSegmentWidth;
		private com.taldaza.Wizard.Controls.NumericUpDown numSegmentWidth;
		private System.Windows.Forms.Label lblTraceWidth;
		private com.taldaza.Wizard.Controls.NumericUpDown numTraceWidth;
		private System.ComponentModel.IContainer components = null;

		public EditClueHints()
		{
			InitializeComponent();
			// Must run after InitializeComponent, which creates the editors these handlers are
			// attached to; before that, those fields are null.
			InitializeControls();
		}

		private void InitializeControls()
		{
			csColor.PropertyChanged += new PropertyChangedEventHandler(OnHintChanged);
			editOpacity.PropertyChanged += new PropertyChangedEventHandler(OnHintChanged);
			chkShadowVisible.PropertyChanged += new PropertyChangedEventHandler(OnHintChanged);
			csShadowColor.PropertyChanged += new PropertyChangedEventHandler(OnHintChanged);
			chkProjectionVisible.PropertyChanged += new PropertyChangedEventHandler(OnHintChanged);
			numSegmentWidth.PropertyChanged += new PropertyChangedEventHandler(OnHintChanged);
			numTraceWidth.PropertyChanged += new PropertyChangedEventHandler(OnHintChanged);
		}

		/// <summary>
		/// Gets or sets the clue whose hints are edited. Setting it does not load the controls;
		/// callers call BoToGui.
		/// </summary>
		public Clue Clue
		{
			get { return _clue; }
			set { _clue = value; }
		}

		/// <summary>
		/// Loads the controls from the clue. Without a clue the controls keep their values.
		/// </summary>
		public void BoToGui()
		{
			if (_clue == null)
				return;

			// Stays set for the whole load, so none of the seven assignments below is reported. It
			// must be cleared at the end, or later real edits would be dropped too.
			_ignoreEvents = true;
			csColor.Value = _clue.Color;
			editOpacity.Value = _clue.Opacity;
			chkShadowVisible.Checked = _clue.ShadowVisible;
			csShadowColor.Value = _clue.ShadowColor;
			chkProjectionVisible.Checked = _clue.ProjectionVisible;
			// The widths are floats in the clue but are edited through ValueSingle, on controls
			// the designer limits to at most 30 with one decimal place.
			numSegmentWidth.ValueSingle = _clue.SegmentWidth;
			numTraceWidth.ValueSingle = _clue.TraceWidth;
			_ignoreEvents = false;
		}

		/// <summary>
		/// Writes the controls back into the clue.
		/// </summary>
		public void GuiToBo()
		{
			if (_clue == null)
				return;

			// Every editor value is copied, changed or not, so a caller can call this once after
			// any number of edits.
			_clue.Color = csColor.Value;
			_clue.Opacity = editOpacity.Value;
			_clue.ShadowVisible = chkShadowVisible.Checked;
			_clue.ShadowColor = csShadowColor.Value;
			_clue.ProjectionVisible = chkProjectionVisible.Checked;
			_clue.SegmentWidth = numSegmentWidth.ValueSingle;
			_clue.TraceWidth = numTraceWidth.ValueSingle;
		}

		private void OnHintChanged(object sender, PropertyChangedEventArgs e)
		{
			if (_ignoreEvents)
				return;
			// The editor's own event arguments are passed on, so listeners see the inner control's
			// property name, not one for the panel.
			NotifyPropertyChanged(this, e);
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
		private void InitializeComponent()
		{
			this.csColor = new com.taldaza.Wizard.Controls.ColorSelector();
			this.editOpacity = new com.taldaza.Wizard.Controls.EditOpacity();
			this.chkShadowVisible = new com.taldaza.Wizard.Controls.CheckBox();
			this.csShadowColor = new com.taldaza.Wizard.Controls.ColorSelector();
			this.chkProjectionVisible = new com.taldaza.Wizard.Controls.CheckBox();
			this.lblSegmentWidth = new System.Windows.Forms.Label();
			this.numSegmentWidth = new com.taldaza.Wizard.Controls.NumericUpDown();
			this.lblTraceWidth = new System.Windows.Forms.Label();
			this.numTraceWidth = new com.taldaza.Wizard.Controls.NumericUpDown();
			((System.ComponentModel.ISupportInitialize)(this.numSegmentWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numTraceWidth)).BeginInit();
			this.SuspendLayout();
			// 
			// csColor
			// 
			this.csColor.Description = "Color";
			this.csColor.Location = new System.Drawing.Point(4, 4);
			this.csColor.Name = "csColor";
			this.csColor.Size = new System.Drawing.Size(112, 14);
			this.csColor.TabIndex = 0;
			this.csColor.Value = System.Drawing.Color.Red;
			// 
			// csShadowColor
			// 
			this.csShadowColor.Description = "Shadow color";
			this.csShadowColor.Location = new System.Drawing.Point(4, 22);
			this.csShadowColor.Name = "csShadowColor";
			this.csShadowColor.Size = new System.Drawing.Size(112, 14);
			this.csShadowColor.TabIndex = 1;
			this.csShadowColor.Value = System.Drawing.Color.Black;
			// 
			// chkShadowVisible
			// 
			this.chkShadowVisible.Filter = "";
			this.chkShadowVisible.Location = new System.Drawing.Point(4, 40);
			this.chkShadowVisible.Name = "chkShadowVisible";
			this.chkShadowVisible.Size = new System.Drawing.Size(196, 20);
			this.chkShadowVisible.TabIndex = 2;
			this.chkShadowVisible.Text = "Show shadow";
			this.chkShadowVisible.XmlElement = null;
			// 
			// chkProjectionVisible
			// 
			this.chkProjectionVisible.Filter = "";
			this.chkProjectionVisible.Location = new System.Drawing.Point(4, 60);
			this.chkProjectionVisible.Name = "chkProjectionVisible";
			this.chkProjectionVisible.Size = new System.Drawing.Size(196, 20);
			this.chkProjectionVisible.TabIndex = 3;
			this.chkProjectionVisible.Text = "Show projection";
			this.chkProjectionVisible.XmlElement = null;
			// 
			// lblSegmentWidth
			// 
			this.lblSegmentWidth.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblSegmentWidth.Location = new System.Drawing.Point(4, 84);
			this.lblSegmentWidth.Name = "lblSegmentWidth";
			this.lblSegmentWidth.Size = new System.Drawing.Size(88, 14);
			this.lblSegmentWidth.TabIndex = 4;
			this.lblSegmentWidth.Text = "Segment width";
			// 
			// numSegmentWidth
			// 
			this.numSegmentWidth.DecimalPlaces = 1;
			this.numSegmentWidth.Increment = new System.Decimal(new int[] {5, 0, 0, 65536});
			this.numSegmentWidth.Location = new System.Drawing.Point(4, 100);
			this.numSegmentWidth.Maximum = new System.Decimal(new int[] {30, 0, 0, 0});
			this.numSegmentWidth.Name = "numSegmentWidth";
			this.numSegmentWidth.Size = new System.Drawing.Size(56, 20);
			this.numSegmentWidth.TabIndex = 5;
			this.numSegmentWidth.Value = new System.Decimal(new int[] {3, 0, 0, 0});
			// 
			// lblTraceWidth
			// 
			this.lblTraceWidth.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblTraceWidth.Location = new System.Drawing.Point(104, 84);
			this.lblTraceWidth.Name = "lblTraceWidth";
			this.lblTraceWidth.Size = new System.Drawing.Size(88, 14);
			this.lblTraceWidth.TabIndex = 6;
			this.lblTraceWidth.Text = "Trace width";
			// 
			// numTraceWidth
			// 
			this.numTraceWidth.DecimalPlaces = 1;
			this.numTraceWidth.Increment = new System.Decimal(new int[] {5, 0, 0, 65536});
			this.numTraceWidth.Location = new System.Drawing.Point(104, 100);
			this.numTraceWidth.Maximum = new System.Decimal(new int[] {30, 0, 0, 0});
			this.numTraceWidth.Name = "numTraceWidth";
			this.numTraceWidth.Size = new System.Drawing.Size(56, 20);
			this.numTraceWidth.TabIndex = 7;
			this.numTraceWidth.Value = new System.Decimal(new int[] {3, 0, 0, 0});
			// 
			// editOpacity
			// 
			this.editOpacity.Location = new System.Drawing.Point(4, 124);
			this.editOpacity.Name = "editOpacity";
			this.editOpacity.Size = new System.Drawing.Size(196, 45);
			this.editOpacity.TabIndex = 8;
			this.editOpacity.Value = 0.7F;
			// 
			// EditClueHints
			// 
			this.AutoScroll = true;
			this.Controls.Add(this.csColor);
			this.Controls.Add(this.csShadowColor);
			this.Controls.Add(this.chkShadowVisible);
			this.Controls.Add(this.chkProjectionVisible);
			this.Controls.Add(this.lblSegmentWidth);
			this.Controls.Add(this.numSegmentWidth);
			this.Controls.Add(this.lblTraceWidth);
			this.Controls.Add(this.numTraceWidth);
			this.Controls.Add(this.editOpacity);
			this.Name = "EditClueHints";
			this.Size = new System.Drawing.Size(208, 172);
			((System.ComponentModel.ISupportInitialize)(this.numSegmentWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numTraceWidth)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
