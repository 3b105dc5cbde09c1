/*
 * A WinForms control that edits the pen, fill and text settings of a GraphicsProperties object in
 * three collapsible sections. Assigning Properties copies the object's values into the child
 * controls while a flag suppresses change handling. After that, any child change writes every
 * control's value back into the same object and raises a property-changed notification. SetState
 * recomputes the height and enabled state after loads, edits and collapses, and the font is edited
 * separately through a dialog opened from a link.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace com.taldaza.Wizard.Controls
{
	public class EditGraphicsProperties : BaseControl
	{
		/// <summary>
		/// The object being edited, changed in place. While it is null the three inner panels are
		/// disabled, and GetValues, SetValues and the font link do nothing.
		/// </summary>
		private GraphicsProperties	_props = null;

		private System.Windows.Forms.FontDialog fontDialog;

		private CollapsiblePanel	panelPropertiesPen;
		private CollapsiblePanel	panelPropertiesFill;
		private CollapsiblePanel	panelPropertiesText;
		private Panel panelPen;
		private Label lblStyle;
		private DropDownListEnum ddlPenStyle;
		private DropDownListEnum ddlPenStartCap;
		private Label lblPenStart;
		private Label lblWidth;
		private ColorSelector csPenColor;
		private DropDownListLineWidth ddlPenWidth;
		private Label label2;
		private DropDownListEnum ddlPenEndCap;
		private EditOpacity editPenOpacity;
		private Panel panelFill;
		private EditOpacity editFillOpacity;
		private ColorSelector csFillColor;
		private Panel panelText;
		private LinkLabel urlFont;
		private TextBoxMemo txtDescription;
		private CheckBox chkShowText;
		private ColorSelector csTextColor;
		private CheckBox chkShowTextShadow;
		/// <summary>
		/// Set while GetValues loads values into the child controls, so the PropertyChanged events
		/// those assignments raise do not call SetValues and write half-loaded values back into
		/// _props.
		/// </summary>
		private bool _ignoreEvents = false;
		private System.ComponentModel.IContainer components = null;

		public EditGraphicsProperties()
		{
			InitializeComponent();

			InitializeControls();
		}

		private void InitializeControls()
		{
			// Populate drop downs
			ddlPenStyle.Type = typeof(System.Drawing.Drawing2D.DashStyle);
			// The designer leaves Type null, so the enum types are set here. SetValues casts
			// SelectedValue back to LineCap and DashStyle, so each list's Type must match the cast
			// applied to it.
			ddlPenEndCap.Type = typeof(System.Drawing.Drawing2D.LineCap);
			ddlPenStartCap.Type = typeof(System.Drawing.Drawing2D.LineCap);

			// Catch changed events
			csPenColor.PropertyChanged += new PropertyChangedEventHandler(OnPropertiesChanged);
			ddlPenWidth.PropertyChanged += new PropertyChangedEventHandler(OnPropertiesChanged);
			ddlPenStyle.PropertyChanged += new PropertyChangedEventHandler(OnPropertiesChanged);
			ddlPenEndCap.PropertyChanged += new PropertyChangedEventHandler(OnPropertiesChanged);
			ddlPenStartCap.PropertyChanged += new PropertyChangedEventHandler(OnPropertiesChanged);

			editPenOpacity.PropertyChanged += new PropertyChangedEventHandler(OnPropertiesChanged);
			csFillColor.PropertyChanged += new PropertyChangedEventHandler(OnPropertiesChanged);
			editFillOpacity.PropertyChanged += new PropertyChangedEventHandler(OnPropertiesChanged);
			chkShowText.PropertyChanged += new PropertyChangedEventHandler(OnPropertiesChanged);
			chkShowTextShadow.PropertyChanged += new PropertyChangedEventHandler(OnPropertiesChanged);
			csTextColor.PropertyChanged += new PropertyChangedEventHandler(OnPropertiesChanged);
			txtDescription.PropertyChanged += new PropertyChangedEventHandler(OnPropertiesChanged);
		}

		public GraphicsProperties Properties
		{
			get { return _props; }
			// SetState runs first so that a null value still disables the panels, even though
			// GetValues then returns early.
			set { _props = value; SetState(); GetValues(); }
		}

		public void SetState()
		{
			this.SuspendLayout();

			// Set the height of the control from child control heights
			this.Height = panelPropertiesPen.Height + panelPropertiesFill.Height + panelPropertiesText.Height;

			// Handle text visibility
			chkShowTextShadow.Enabled = chkShowText.Checked;
			urlFont.Enabled = chkShowText.Checked;
			csTextColor.Enabled = chkShowText.Checked;
			txtDescription.Enabled = chkShowText.Checked;

			panelPen.Enabled = (_props != null);
			panelFill.Enabled = (_props != null);
			panelText.Enabled = (_props != null);

			OnLayout(new LayoutEventArgs(this, "Height"));

			this.ResumeLayout();
		}

		private void GetValues()
		{
			if (_props == null)
				return;

			_ignoreEvents = true;

			// Get control values from wizard file
			csPenColor.Value = _props.PenColor;
			// The width list holds "1" to "30" at indexes 0 to 29, so a pen width of 3 selects
			// index 2. SetValues adds the 1 back.
			ddlPenWidth.SelectedIndex = _props.PenWidth - 1;
			editPenOpacity.Value = _props.PenOpacity;
			ddlPenStartCap.SelectedValue = _props.StartCap;
			ddlPenEndCap.SelectedValue = _props.EndCap;
			ddlPenStyle.SelectedValue = _props.DashStyle;

			csFillColor.Value = _props.FillColor;
			editFillOpacity.Value = _props.FillOpacity;

			chkShowText.Checked = _props.ShowText;
			chkShowTextShadow.Checked = _props.ShowTextShadow;
			csTextColor.Value = _props.TextColor;
			txtDescription.Text = _props.Description;

			_ignoreEvents = false;
			SetState();
		}

		private void SetValues()
		{
			if (_props == null)
				return;

			_props.PenColor = csPenColor.Value;
			_props.PenWidth = ddlPenWidth.SelectedIndex + 1;
			_props.PenOpacity = editPenOpacity.Value;
			_props.StartCap = (System.Drawing.Drawing2D.LineCap)ddlPenStartCap.SelectedValue;
			_props.EndCap = (System.Drawing.Drawing2D.LineCap)ddlPenEndCap.SelectedValue;
			_props.DashStyle = (System.Drawing.Drawing2D.DashStyle)ddlPenStyle.SelectedValue;

			_props.FillColor = csFillColor.Value;
			_props.FillOpacity = editFillOpacity.Value;

			_props.ShowText = chkShowText.Checked;
			_props.ShowTextShadow = chkShowTextShadow.Checked;
			_props.TextColor = csTextColor.Value;
			_props.Description = txtDescription.Text;

			// This is raised only after every field has been copied, so a single control change
			// rewrites the whole object before listeners are told.
			NotifyPropertyChanged(this, new PropertyChangedEventArgs("All"));
		}


		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panelPropertiesPen = new CollapsiblePanel();
			this.panelPen = new Panel();
			this.editPenOpacity = new EditOpacity();
			this.lblStyle = new Label();
			this.ddlPenStyle = new DropDownListEnum();
			this.ddlPenStartCap = new DropDownListEnum();
			this.lblPenStart = new Label();
			this.lblWidth = new Label();
			this.csPenColor = new ColorSelector();
			this.ddlPenWidth = new DropDownListLineWidth();
			this.label2 = new Label();
			this.ddlPenEndCap = new DropDownListEnum();
			this.panelPropertiesFill = new CollapsiblePanel();
			this.panelFill = new Panel();
			this.editFillOpacity = new EditOpacity();
			this.csFillColor = new ColorSelector();
			this.panelPropertiesText = new CollapsiblePanel();
			this.panelText = new Panel();
			this.chkShowTextShadow = new CheckBox();
			this.csTextColor = new ColorSelector();
			this.urlFont = new LinkLabel();
			this.txtDescription = new TextBoxMemo();
			this.chkShowText = new CheckBox();
			this.fontDialog = new System.Windows.Forms.FontDialog();
			this.panelPropertiesPen.SuspendLayout();
			this.panelPen.SuspendLayout();
			this.panelPropertiesFill.SuspendLayout();
			this.panelFill.SuspendLayout();
			this.panelPropertiesText.SuspendLayout();
			this.panelText.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelPropertiesPen
			// 
			this.panelPropertiesPen.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panelPropertiesPen.Controls.Add(this.panelPen);
			this.panelPropertiesPen.Description = "Pen";
			this.panelPropertiesPen.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelPropertiesPen.Location = new System.Drawing.Point(0, 0);
			this.panelPropertiesPen.Name = "panelPropertiesPen";
			this.panelPropertiesPen.Size = new System.Drawing.Size(208, 160);
			this.panelPropertiesPen.TabIndex = 0;
			this.panelPropertiesPen.CollapsedStateChanged += new CollapsedStateChangedEventHandler(OnCollapsedStateChanged);
			// 
			// panelPen
			// 
			this.panelPen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panelPen.AutoScroll = true;
			this.panelPen.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panelPen.Controls.Add(this.editPenOpacity);
			this.panelPen.Controls.Add(this.lblStyle);
			this.panelPen.Controls.Add(this.ddlPenStyle);
			this.panelPen.Controls.Add(this.ddlPenStartCap);
			this.panelPen.Controls.Add(this.lblPenStart);
			this.panelPen.Controls.Add(this.lblWidth);
			this.panelPen.Controls.Add(this.csPenColor);
			this.panelPen.Controls.Add(this.ddlPenWidth);
			this.panelPen.Controls.Add(this.label2);
			this.panelPen.Controls.Add(this.ddlPenEndCap);
			this.panelPen.Location = new System.Drawing.Point(0, 16);
			this.panelPen.Name = "panelPen";
			this.panelPen.Size = new System.Drawing.Size(208, 144);
			this.panelPen.TabIndex = 10;
			// 
			// editPenOpacity
			// 
			this.editPenOpacity.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.editPenOpacity.HelpTopic = null;
			this.editPenOpacity.IsDirty = false;
			this.editPenOpacity.Location = new System.Drawing.Point(0, 99);
			this.editPenOpacity.Name = "editPenOpacity";
			this.editPenOpacity.ShowGradient = false;
			this.editPenOpacity.Size = new System.Drawing.Size(208, 45);
			this.editPenOpacity.TabIndex = 18;
			this.editPenOpacity.Value = 1;
			// 
			// lblStyle
			// 
			this.lblStyle.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblStyle.Location = new System.Drawing.Point(108, 18);
			this.lblStyle.Name = "lblStyle";
			this.lblStyle.Size = new System.Drawing.Size(40, 14);
			this.lblStyle.TabIndex = 12;
			this.lblStyle.Text = "Style";
			// 
			// ddlPenStyle
			// 
			this.ddlPenStyle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ddlPenStyle.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ddlPenStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlPenStyle.Filter = "";
			this.ddlPenStyle.Location = new System.Drawing.Point(108, 34);
			this.ddlPenStyle.Name = "ddlPenStyle";
			this.ddlPenStyle.Size = new System.Drawing.Size(100, 21);
			this.ddlPenStyle.TabIndex = 13;
			this.ddlPenStyle.Type = null;
			this.ddlPenStyle.XmlElement = null;
			// 
			// ddlPenStartCap
			// 
			this.ddlPenStartCap.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ddlPenStartCap.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlPenStartCap.Filter = "";
			this.ddlPenStartCap.Location = new System.Drawing.Point(4, 74);
			this.ddlPenStartCap.Name = "ddlPenStartCap";
			this.ddlPenStartCap.Size = new System.Drawing.Size(100, 21);
			this.ddlPenStartCap.TabIndex = 15;
			this.ddlPenStartCap.Type = null;
			this.ddlPenStartCap.XmlElement = null;
			// 
			// lblPenStart
			// 
			this.lblPenStart.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblPenStart.Location = new System.Drawing.Point(4, 58);
			this.lblPenStart.Name = "lblPenStart";
			this.lblPenStart.Size = new System.Drawing.Size(40, 14);
			this.lblPenStart.TabIndex = 14;
			this.lblPenStart.Text = "Start";
			// 
			// lblWidth
			// 
			this.lblWidth.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblWidth.Location = new System.Drawing.Point(4, 18);
			this.lblWidth.Name = "lblWidth";
			this.lblWidth.Size = new System.Drawing.Size(40, 14);
			this.lblWidth.TabIndex = 10;
			this.lblWidth.Text = "Width";
			// 
			// csPenColor
			// 
			this.csPenColor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.csPenColor.Description = "Pen";
			this.csPenColor.HelpTopic = null;
			this.csPenColor.IsDirty = false;
			this.csPenColor.Location = new System.Drawing.Point(4, 2);
			this.csPenColor.Name = "csPenColor";
			this.csPenColor.ShowColor = true;
			this.csPenColor.ShowGradient = false;
			this.csPenColor.Size = new System.Drawing.Size(200, 14);
			this.csPenColor.TabIndex = 9;
			this.csPenColor.Value = System.Drawing.Color.Red;
			// 
			// ddlPenWidth
			// 
			this.ddlPenWidth.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ddlPenWidth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlPenWidth.Filter = "";
			this.ddlPenWidth.Items.AddRange(new object[] {
															 "1",
															 "2",
															 "3",
															 "4",
															 "5",
															 "6",
															 "7",
															 "8",
															 "9",
															 "10",
															 "11",
															 "12",
															 "13",
															 "14",
															 "15",
															 "16",
															 "17",
															 "18",
															 "19",
															 "20",
															 "21",
															 "22",
															 "23",
															 "24",
															 "25",
															 "26",
															 "27",
															 "28",
															 "29",
															 "30"});
			this.ddlPenWidth.Location = new System.Drawing.Point(4, 34);
			this.ddlPenWidth.Name = "ddlPenWidth";
			this.ddlPenWidth.Size = new System.Drawing.Size(60, 21);
			this.ddlPenWidth.TabIndex = 11;
			this.ddlPenWidth.XmlElement = null;
			// 
			// label2
			// 
			this.label2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label2.Location = new System.Drawing.Point(108, 58);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(40, 14);
			this.label2.TabIndex = 16;
			this.label2.Text = "End";
			// 
			// ddlPenEndCap
			// 
			this.ddlPenEndCap.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ddlPenEndCap.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ddlPenEndCap.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlPenEndCap.Filter = "";
			this.ddlPenEndCap.Location = new System.Drawing.Point(108, 74);
			this.ddlPenEndCap.Name = "ddlPenEndCap";
			this.ddlPenEndCap.Size = new System.Drawing.Size(100, 21);
			this.ddlPenEndCap.TabIndex = 17;
			this.ddlPenEndCap.Type = null;
			this.ddlPenEndCap.XmlElement = null;
			// 
			// panelPropertiesFill
			// 
			this.panelPropertiesFill.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panelPropertiesFill.Controls.Add(this.panelFill);
			this.panelPropertiesFill.Description = "Fill";
			this.panelPropertiesFill.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelPropertiesFill.Location = new System.Drawing.Point(0, 160);
			this.panelPropertiesFill.Name = "panelPropertiesFill";
			this.panelPropertiesFill.Size = new System.Drawing.Size(208, 84);
			this.panelPropertiesFill.TabIndex = 1;
			this.panelPropertiesFill.CollapsedStateChanged += new CollapsedStateChangedEventHandler(OnCollapsedStateChanged);
			// 
			// panelFill
			// 
			this.panelFill.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panelFill.AutoScroll = true;
			this.panelFill.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panelFill.Controls.Add(this.editFillOpacity);
			this.panelFill.Controls.Add(this.csFillColor);
			this.panelFill.Location = new System.Drawing.Point(0, 16);
			this.panelFill.Name = "panelFill";
			this.panelFill.Size = new System.Drawing.Size(208, 64);
			this.panelFill.TabIndex = 1;
			// 
			// editFillOpacity
			// 
			this.editFillOpacity.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.editFillOpacity.HelpTopic = null;
			this.editFillOpacity.IsDirty = false;
			this.editFillOpacity.Location = new System.Drawing.Point(0, 19);
			this.editFillOpacity.Name = "editFillOpacity";
			this.editFillOpacity.ShowGradient = false;
			this.editFillOpacity.Size = new System.Drawing.Size(208, 45);
			this.editFillOpacity.TabIndex = 3;
			this.editFillOpacity.Value = 1;
			// 
			// csFillColor
			// 
			this.csFillColor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.csFillColor.Description = "Fill";
			this.csFillColor.HelpTopic = null;
			this.csFillColor.IsDirty = false;
			this.csFillColor.Location = new System.Drawing.Point(4, 3);
			this.csFillColor.Name = "csFillColor";
			this.csFillColor.ShowColor = true;
			this.csFillColor.ShowGradient = false;
			this.csFillColor.Size = new System.Drawing.Size(196, 14);
			this.csFillColor.TabIndex = 2;
			this.csFillColor.Value = System.Drawing.Color.Transparent;
			// 
			// panelPropertiesText
			// 
			this.panelPropertiesText.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panelPropertiesText.Controls.Add(this.panelText);
			this.panelPropertiesText.Description = "Text";
			this.panelPropertiesText.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelPropertiesText.Location = new System.Drawing.Point(0, 244);
			this.panelPropertiesText.Name = "panelPropertiesText";
			this.panelPropertiesText.Size = new System.Drawing.Size(208, 112);
			this.panelPropertiesText.TabIndex = 2;
			this.panelPropertiesText.CollapsedStateChanged += new CollapsedStateChangedEventHandler(OnCollapsedStateChanged);
			// 
			// panelText
			// 
			this.panelText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panelText.AutoScroll = true;
			this.panelText.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panelText.Controls.Add(this.chkShowTextShadow);
			this.panelText.Controls.Add(this.csTextColor);
			this.panelText.Controls.Add(this.urlFont);
			this.panelText.Controls.Add(this.txtDescription);
			this.panelText.Controls.Add(this.chkShowText);
			this.panelText.Location = new System.Drawing.Point(0, 16);
			this.panelText.Name = "panelText";
			this.panelText.Size = new System.Drawing.Size(208, 96);
			this.panelText.TabIndex = 1;
			// 
			// chkShowTextShadow
			// 
			this.chkShowTextShadow.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.chkShowTextShadow.Checked = true;
			this.chkShowTextShadow.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkShowTextShadow.Filter = "";
			this.chkShowTextShadow.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkShowTextShadow.Location = new System.Drawing.Point(60, 4);
			this.chkShowTextShadow.Name = "chkShowTextShadow";
			this.chkShowTextShadow.Size = new System.Drawing.Size(60, 14);
			this.chkShowTextShadow.TabIndex = 5;
			this.chkShowTextShadow.Text = "Shadow";
			this.chkShowTextShadow.XmlElement = null;
			// 
			// csTextColor
			// 
			this.csTextColor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.csTextColor.Description = "Text";
			this.csTextColor.HelpTopic = null;
			this.csTextColor.IsDirty = false;
			this.csTextColor.Location = new System.Drawing.Point(4, 22);
			this.csTextColor.Name = "csTextColor";
			this.csTextColor.ShowColor = true;
			this.csTextColor.ShowGradient = false;
			this.csTextColor.Size = new System.Drawing.Size(196, 14);
			this.csTextColor.TabIndex = 3;
			this.csTextColor.Value = System.Drawing.Color.Transparent;
			// 
			// urlFont
			// 
			this.urlFont.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.urlFont.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.urlFont.Location = new System.Drawing.Point(128, 4);
			this.urlFont.Name = "urlFont";
			this.urlFont.Size = new System.Drawing.Size(76, 14);
			this.urlFont.TabIndex = 2;
			this.urlFont.TabStop = true;
			this.urlFont.Text = "Change font...";
			this.urlFont.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.urlFont.ToolTip = "Click for more information";
			this.urlFont.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.urlFont_LinkClicked);
			// 
			// txtDescription
			// 
			this.txtDescription.AcceptsReturn = true;
			this.txtDescription.AcceptsTab = true;
			this.txtDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtDescription.BackColor = System.Drawing.Color.WhiteSmoke;
			this.txtDescription.Filter = "";
			this.txtDescription.Location = new System.Drawing.Point(4, 40);
			this.txtDescription.MaxLength = 255;
			this.txtDescription.MonitorTextChange = true;
			this.txtDescription.Multiline = true;
			this.txtDescription.Name = "txtDescription";
			this.txtDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtDescription.Size = new System.Drawing.Size(200, 52);
			this.txtDescription.TabIndex = 4;
			this.txtDescription.Text = "";
			this.txtDescription.ValueAttribute = "value";
			this.txtDescription.XmlElement = null;
			// 
			// chkShowText
			// 
			this.chkShowText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.chkShowText.Checked = true;
			this.chkShowText.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkShowText.Filter = "";
			this.chkShowText.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkShowText.Location = new System.Drawing.Point(4, 4);
			this.chkShowText.Name = "chkShowText";
			this.chkShowText.Size = new System.Drawing.Size(48, 14);
			this.chkShowText.TabIndex = 0;
			this.chkShowText.Text = "Show";
			this.chkShowText.XmlElement = null;
			// 
			// fontDialog
			// 
			this.fontDialog.FontMustExist = true;
			// 
			// EditGraphicsProperties
			// 
			this.Controls.Add(this.panelPropertiesText);
			this.Controls.Add(this.panelPropertiesFill);
			this.Controls.Add(this.panelPropertiesPen);
			this.Name = "EditGraphicsProperties";
			this.Size = new System.Drawing.Size(208, 360);
			this.panelPropertiesPen.ResumeLayout(false);
			this.panelPen.ResumeLayout(false);
			this.panelPropertiesFill.ResumeLayout(false);
			this.panelFill.ResumeLayout(false);
			this.panelPropertiesText.ResumeLayout(false);
			this.panelText.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void OnCollapsedStateChanged(object sender, EventArgs e)
		{
			// Notifies with the collapsed section as sender, then SetState resizes the control to
			// the new total height.
			NotifyPropertyChanged(sender, new PropertyChangedEventArgs("Collapsed"));
			SetState();
		}

		private void urlFont_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			if (_props == null)
				return;

			// The font is not handled by GetValues or SetValues, only here. It changes only when
			// the dialog returns OK, but the notification below is raised either way.
			fontDialog.Font = _props.Font;
			if (fontDialog.ShowDialog() == DialogResult.OK)
				_props.Font = fontDialog.Font;

			NotifyPropertyChanged(sender, new PropertyChangedEventArgs("Font"));
		}

		private void OnPropertiesChanged(object sender, PropertyChangedEventArgs e)
		{
			// During loading SetValues is skipped, but SetState still runs, so the text options
			// follow the Show checkbox as it is loaded.
			if (!_ignoreEvents)
				SetValues();

			SetState();
		}
	}
}
