/*
 * A WinForms control that binds an analog acquisition settings object to editor widgets and plots
 * force data from a chosen analog file. Loading an XML element passes it to the analog object and
 * then shows its values in the widgets under a loading flag, while widget change events copy
 * values back. Choosing a file stores its name on the analog object and rebuilds the trial list.
 * Selecting a trial records its name in the element as "trialid" and draws X, Y and Z force lines.
 * Saving only asks the analog object to save.
 */
using com.taldaza.Common;

namespace com.taldaza.Wizard.Controls
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;

	public class FileSelectorAnalog : BaseControl, IControlXml
	{
		private System.Xml.XmlElement xmlElement;
		private System.Windows.Forms.HelpProvider helpProvider1;
		private com.taldaza.Drawing.Chart plot;
		/// <summary>
		/// X-axis values in seconds, rebuilt by PlotForce for each line it draws.
		/// </summary>
		private float[] time;
		private com.taldaza.Wizard.Analog analog;
		private Label lblTrial;
		private DropDownList ddlTrials;
		private System.Windows.Forms.ToolBar toolbar;
		private com.taldaza.Wizard.Controls.FileSelector dortebexFileSelector;
		private System.Windows.Forms.ToolBarButton cmdRefresh;
		private System.Windows.Forms.ToolBarButton cmdPrevious;
		private System.Windows.Forms.ToolBarButton cmdNext;
		private System.Windows.Forms.ToolBarButton cmdSeparator;
		private System.Windows.Forms.ToolBarButton cmdPlotList1;
		private System.Windows.Forms.ToolBarButton cmdPlotList2;
		private System.Windows.Forms.ToolBarButton cmdPlotList3;
		private RadioButton radioButton3;
		private RadioButton radioButton2;
		private RadioButton radioButton1;
		private LinkLabel linkLabel1;
		private Label label11;
		private Label label10;
		private Label label9;
		private DropDownList ddlFirstChannel;
		private Label label7;
		private Label label1;
		private DropDownList ddlLastChannel;
		private Label label3;
		private Label label2;
		private NumericUpDown numSamplingRate;
		private NumericUpDown numDuration;
		private Label lblUnits;
		private DropDownList ddlUnits;
		private DropDownList ddlTriggerChannel;
		private Label label4;
		private NumericUpDown numTriggerValue;
		private Label label5;
		private Label label6;
		private NumericUpDown numPreTriggerPercentage;
		private CheckBox checkBox1;
		private Panel panelRight;
		private com.taldaza.Wizard.Controls.CollapsiblePanel cp1;
		private com.taldaza.Wizard.Controls.CollapsiblePanel cp2;
		private com.taldaza.Wizard.Controls.CollapsiblePanel cp3;
		private com.taldaza.Wizard.Controls.CollapsiblePanel cp4;
		private GroupBox grpVideo;
		private string filter = "";
		/// <summary>
		/// True while BoToGui pushes analog values into widgets, so AnalogChanged ignores the
		/// change events those assignments raise and does not copy a half-updated set of widgets
		/// back.
		/// </summary>
		private bool _loading = false;
		private System.ComponentModel.IContainer components = null;

		public FileSelectorAnalog()
		{
			InitializeComponent();
			InitializeControls();
		}

		public FileSelectorAnalog(System.Xml.XmlElement elem)
		{
			InitializeComponent();
			InitializeControls();

			// Assigning the property rather than the field runs LoadFromXml, so the widgets show
			// the element's values once construction ends.
			this.XmlElement = elem;
		}	

		private void InitializeControls()
		{
			cp3.Collapse();
			cp4.Collapse();
			toolbar.ImageList = Global.IconFactory.GetGeneralImageList();
			cmdRefresh.ImageIndex = Global.IconFactory.GetGeneralImageIndex("refresh");
			cmdPrevious.ImageIndex = Global.IconFactory.GetGeneralImageIndex("previous");
			cmdNext.ImageIndex = Global.IconFactory.GetGeneralImageIndex("next");

			// Add channels
			for(int i=0; i<16; i++)
			{
				string channel = String.Format("Channel {0}", i);
				this.ddlFirstChannel.Items.Add(channel);
				this.ddlLastChannel.Items.Add(channel);
				this.ddlTriggerChannel.Items.Add(channel);
			}

			// Add units
			this.ddlUnits.Items.Add("Default");
			this.ddlUnits.Items.Add("Newtons [N]");
			this.ddlUnits.Items.Add("Kilograms [kg]");
			this.ddlUnits.Items.Add("Pounds [Lbs]");
			// Restores the last unit choice from the registry, with 0 ("Default") as fallback; the
			// stored index must fall within the four items above. ddlUnits is wired to
			// AnalogChanged, so this assignment also runs GuiToBo.
			this.ddlUnits.SelectedIndex = (int)Global.Registry.GetValue("ChartUnitsForce", 0);

			// Plot controls
			this.dortebexFileSelector.FileChanged += new FileChangedEventHandler(FileChanged);
		}

		public string FileName
		{
			get {return this.dortebexFileSelector.FileName;}
			set {this.dortebexFileSelector.FileName = value;}
		}

		public System.Xml.XmlElement XmlElement
		{
			get {return this.xmlElement;}
			set 
			{
				this.xmlElement = value;
				LoadFromXml();
			}
		}

		/// <summary>
		/// The order matters: analog reads the element first, BoToGui then displays the values it
		/// parsed, and the file name is taken from analog last.
		/// </summary>
		public void LoadFromXml()
		{
			this.analog.XmlElement = this.XmlElement;
			this.BoToGui();
			this.FileName = this.analog.FileName;
		}

		/// <summary>
		/// GUI edits have already been copied into analog by AnalogChanged and FileChanged, so
		/// only the save call is needed here.
		/// </summary>
		public void SaveToXml()
		{
			// Save to file
			this.analog.Save();
		}

		private void AnalogChanged(object sender, EventArgs e)
		{
			if (_loading) return;
			this.GuiToBo();
		}

		private void BoToGui()
		{
			_loading = true;
			this.numDuration.ValueDouble = this.analog.Duration;
			this.ddlFirstChannel.SelectedIndex = this.analog.FirstChannel;
			this.ddlLastChannel.SelectedIndex = this.analog.LastChannel;
			this.numPreTriggerPercentage.ValueDouble = this.analog.PreTriggerPercentage;
			this.numSamplingRate.ValueInt32 = this.analog.SamplingRate;
			this.ddlTriggerChannel.SelectedIndex  = this.analog.TriggerChannel;
			this.numTriggerValue.ValueDouble = this.analog.TriggerValue;
			_loading = false;
		}

		/// <summary>
		/// All seven settings are copied whichever widget changed; a drop-down with nothing
		/// selected passes -1 as the channel.
		/// </summary>
		private void GuiToBo()
		{
			this.analog.Duration = this.numDuration.ValueDouble;
			this.analog.FirstChannel = this.ddlFirstChannel.SelectedIndex;
			this.analog.LastChannel = this.ddlLastChannel.SelectedIndex;
			this.analog.PreTriggerPercentage = this.numPreTriggerPercentage.ValueDouble;
			this.analog.SamplingRate = this.numSamplingRate.ValueInt32;
			this.analog.TriggerChannel = this.ddlTriggerChannel.SelectedIndex;
			this.analog.TriggerValue = this.numTriggerValue.ValueDouble;
		}

		public string Filter
		{
			get{return filter;}
			set{filter = value;}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Auto-generated code

		private void InitializeComponent()
		{
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.dortebexFileSelector = new com.taldaza.Wizard.Controls.FileSelector();
			this.analog = new com.taldaza.Wizard.Analog();
			this.checkBox1 = new CheckBox();
			this.ddlTriggerChannel = new com.taldaza.Wizard.Controls.DropDownList();
			this.label4 = new Label();
			this.numTriggerValue = new com.taldaza.Wizard.Controls.NumericUpDown();
			this.label5 = new Label();
			this.label6 = new Label();
			this.numPreTriggerPercentage = new com.taldaza.Wizard.Controls.NumericUpDown();
			this.label11 = new Label();
			this.label10 = new Label();
			this.label9 = new Label();
			this.ddlFirstChannel = new com.taldaza.Wizard.Controls.DropDownList();
			this.label7 = new Label();
			this.label1 = new Label();
			this.ddlLastChannel = new com.taldaza.Wizard.Controls.DropDownList();
			this.label3 = new Label();
			this.label2 = new Label();
			this.numSamplingRate = new com.taldaza.Wizard.Controls.NumericUpDown();
			this.numDuration = new com.taldaza.Wizard.Controls.NumericUpDown();
			this.lblUnits = new Label();
			this.ddlUnits = new com.taldaza.Wizard.Controls.DropDownList();
			this.radioButton3 = new RadioButton();
			this.radioButton2 = new RadioButton();
			this.radioButton1 = new RadioButton();
			this.linkLabel1 = new LinkLabel();
			this.lblTrial = new Label();
			this.ddlTrials = new com.taldaza.Wizard.Controls.DropDownList();
			this.toolbar = new System.Windows.Forms.ToolBar();
			this.cmdRefresh = new System.Windows.Forms.ToolBarButton();
			this.cmdPrevious = new System.Windows.Forms.ToolBarButton();
			this.cmdNext = new System.Windows.Forms.ToolBarButton();
			this.cmdSeparator = new System.Windows.Forms.ToolBarButton();
			this.cmdPlotList1 = new System.Windows.Forms.ToolBarButton();
			this.cmdPlotList2 = new System.Windows.Forms.ToolBarButton();
			this.cmdPlotList3 = new System.Windows.Forms.ToolBarButton();
			this.panelRight = new Panel();
			this.cp4 = new com.taldaza.Wizard.Controls.CollapsiblePanel();
			this.cp3 = new com.taldaza.Wizard.Controls.CollapsiblePanel();
			this.cp2 = new com.taldaza.Wizard.Controls.CollapsiblePanel();
			this.cp1 = new com.taldaza.Wizard.Controls.CollapsiblePanel();
			this.grpVideo = new GroupBox();
			this.plot = new com.taldaza.Drawing.Chart();
			((System.ComponentModel.ISupportInitialize)(this.numTriggerValue)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPreTriggerPercentage)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numSamplingRate)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numDuration)).BeginInit();
			this.panelRight.SuspendLayout();
			this.cp4.SuspendLayout();
			this.cp3.SuspendLayout();
			this.cp2.SuspendLayout();
			this.cp1.SuspendLayout();
			this.grpVideo.SuspendLayout();
			this.SuspendLayout();
			// 
			// dortebexFileSelector
			// 
			this.dortebexFileSelector.AllowDrop = true;
			this.dortebexFileSelector.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.dortebexFileSelector.Filter = "DORTEBEX Analog files (*.ana)|*.ana";
			this.helpProvider1.SetHelpKeyword(this.dortebexFileSelector, "Analog");
			this.helpProvider1.SetHelpNavigator(this.dortebexFileSelector, System.Windows.Forms.HelpNavigator.Topic);
			this.dortebexFileSelector.HelpTopic = null;
			this.dortebexFileSelector.InitialDirectory = "";
			this.dortebexFileSelector.IsDirty = false;
			this.dortebexFileSelector.Location = new System.Drawing.Point(4, 20);
			this.dortebexFileSelector.Name = "dortebexFileSelector";
			this.dortebexFileSelector.ShowGradient = false;
			this.helpProvider1.SetShowHelp(this.dortebexFileSelector, true);
			this.dortebexFileSelector.Size = new System.Drawing.Size(209, 24);
			this.dortebexFileSelector.TabIndex = 0;
			this.dortebexFileSelector.Title = "";
			this.dortebexFileSelector.ToolTip = "Select a new file...";
			// 
			// analog
			// 
			this.analog.DORTEBEXFileAnalog = null;
			this.analog.AutoStart = true;
			this.analog.AutoZero = true;
			this.analog.DateTimeLastAccessed = new System.DateTime(2005, 9, 9, 7, 38, 5, 9);
			this.analog.Description = "Analog";
			this.analog.Duration = 10;
			this.analog.FileName = "";
			this.analog.FirstChannel = 0;
			this.analog.Id = "";
			this.analog.IsDirty = false;
			this.analog.Key = "";
			this.analog.LastChannel = 5;
			this.analog.ListenToPropertyChanges = true;
			this.analog.Mode = com.taldaza.Common.AnalogMode.Review;
			this.analog.Parent = null;
			this.analog.PreTriggerPercentage = 0;
			this.analog.Repeat = 1;
			this.analog.SamplingRate = 1000;
			this.analog.TrialId = "";
			this.analog.TriggerChannel = 2;
			this.analog.TriggerValue = 0;
			this.analog.XmlElement = null;
			// 
			// checkBox1
			// 
			this.checkBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.checkBox1.Filter = "";
			this.checkBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkBox1.Location = new System.Drawing.Point(8, 20);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(184, 24);
			this.checkBox1.TabIndex = 20;
			this.checkBox1.Text = "Start data collection automatically";
			this.checkBox1.XmlElement = null;
			// 
			// ddlTriggerChannel
			// 
			this.ddlTriggerChannel.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ddlTriggerChannel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlTriggerChannel.Filter = "";
			this.ddlTriggerChannel.Location = new System.Drawing.Point(4, 64);
			this.ddlTriggerChannel.Name = "ddlTriggerChannel";
			this.ddlTriggerChannel.Size = new System.Drawing.Size(104, 21);
			this.ddlTriggerChannel.TabIndex = 9;
			this.ddlTriggerChannel.XmlElement = null;
			this.ddlTriggerChannel.SelectedIndexChanged += new System.EventHandler(this.AnalogChanged);
			// 
			// label4
			// 
			this.label4.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.label4.Location = new System.Drawing.Point(4, 48);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(96, 14);
			this.label4.TabIndex = 17;
			this.label4.Text = "Trigger channel";
			// 
			// numTriggerValue
			// 
			this.numTriggerValue.BackColor = System.Drawing.Color.WhiteSmoke;
			this.numTriggerValue.DecimalPlaces = 1;
			this.numTriggerValue.Location = new System.Drawing.Point(112, 64);
			this.numTriggerValue.Name = "numTriggerValue";
			this.numTriggerValue.Size = new System.Drawing.Size(48, 20);
			this.numTriggerValue.TabIndex = 12;
			this.numTriggerValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numTriggerValue.ValueDouble = 0;
			this.numTriggerValue.ValueInt32 = 0;
			this.numTriggerValue.ValueSingle = 0F;
			this.numTriggerValue.ValueChanged += new System.EventHandler(this.AnalogChanged);
			// 
			// label5
			// 
			this.label5.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.label5.Location = new System.Drawing.Point(108, 48);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(40, 14);
			this.label5.TabIndex = 18;
			this.label5.Text = "Trigger";
			// 
			// label6
			// 
			this.label6.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.label6.Location = new System.Drawing.Point(164, 48);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(32, 14);
			this.label6.TabIndex = 19;
			this.label6.Text = "Pre";
			// 
			// numPreTriggerPercentage
			// 
			this.numPreTriggerPercentage.BackColor = System.Drawing.Color.WhiteSmoke;
			this.numPreTriggerPercentage.DecimalPlaces = 1;
			this.numPreTriggerPercentage.Location = new System.Drawing.Point(164, 64);
			this.numPreTriggerPercentage.Name = "numPreTriggerPercentage";
			this.numPreTriggerPercentage.Size = new System.Drawing.Size(48, 20);
			this.numPreTriggerPercentage.TabIndex = 13;
			this.numPreTriggerPercentage.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numPreTriggerPercentage.ValueDouble = 0;
			this.numPreTriggerPercentage.ValueInt32 = 0;
			this.numPreTriggerPercentage.ValueSingle = 0F;
			this.numPreTriggerPercentage.ValueChanged += new System.EventHandler(this.AnalogChanged);
			// 
			// label11
			// 
			this.label11.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.label11.Location = new System.Drawing.Point(4, 136);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(112, 14);
			this.label11.TabIndex = 25;
			this.label11.Text = "Total samples";
			// 
			// label10
			// 
			this.label10.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.label10.Location = new System.Drawing.Point(4, 120);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(112, 14);
			this.label10.TabIndex = 24;
			this.label10.Text = "Samples per channel";
			// 
			// label9
			// 
			this.label9.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.label9.Location = new System.Drawing.Point(4, 104);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(112, 14);
			this.label9.TabIndex = 23;
			this.label9.Text = "Rate per channel";
			// 
			// ddlFirstChannel
			// 
			this.ddlFirstChannel.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ddlFirstChannel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlFirstChannel.Filter = "";
			this.ddlFirstChannel.Location = new System.Drawing.Point(4, 36);
			this.ddlFirstChannel.Name = "ddlFirstChannel";
			this.ddlFirstChannel.Size = new System.Drawing.Size(112, 21);
			this.ddlFirstChannel.TabIndex = 20;
			this.ddlFirstChannel.XmlElement = null;
			this.ddlFirstChannel.SelectedIndexChanged += new System.EventHandler(this.AnalogChanged);
			// 
			// label7
			// 
			this.label7.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.label7.Location = new System.Drawing.Point(4, 20);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(76, 14);
			this.label7.TabIndex = 21;
			this.label7.Text = "First channel";
			// 
			// label1
			// 
			this.label1.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.label1.Location = new System.Drawing.Point(116, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(76, 14);
			this.label1.TabIndex = 14;
			this.label1.Text = "Last channel";
			// 
			// ddlLastChannel
			// 
			this.ddlLastChannel.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ddlLastChannel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlLastChannel.Filter = "";
			this.ddlLastChannel.Location = new System.Drawing.Point(116, 36);
			this.ddlLastChannel.Name = "ddlLastChannel";
			this.ddlLastChannel.Size = new System.Drawing.Size(96, 21);
			this.ddlLastChannel.TabIndex = 22;
			this.ddlLastChannel.XmlElement = null;
			this.ddlLastChannel.SelectedIndexChanged += new System.EventHandler(this.AnalogChanged);
			// 
			// label3
			// 
			this.label3.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.label3.Location = new System.Drawing.Point(56, 60);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(56, 14);
			this.label3.TabIndex = 16;
			this.label3.Text = "Rate";
			// 
			// label2
			// 
			this.label2.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.label2.Location = new System.Drawing.Point(4, 60);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(48, 14);
			this.label2.TabIndex = 15;
			this.label2.Text = "Duration";
			// 
			// numSamplingRate
			// 
			this.numSamplingRate.BackColor = System.Drawing.Color.WhiteSmoke;
			this.numSamplingRate.Location = new System.Drawing.Point(60, 76);
			this.numSamplingRate.Maximum = new System.Decimal(new int[] {
																			20000,
																			0,
																			0,
																			0});
			this.numSamplingRate.Name = "numSamplingRate";
			this.numSamplingRate.Size = new System.Drawing.Size(56, 20);
			this.numSamplingRate.TabIndex = 11;
			this.numSamplingRate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numSamplingRate.Value = new System.Decimal(new int[] {
																		  1000,
																		  0,
																		  0,
																		  0});
			this.numSamplingRate.ValueDouble = 1000;
			this.numSamplingRate.ValueInt32 = 1000;
			this.numSamplingRate.ValueSingle = 1000F;
			this.numSamplingRate.ValueChanged += new System.EventHandler(this.AnalogChanged);
			// 
			// numDuration
			// 
			this.numDuration.BackColor = System.Drawing.Color.WhiteSmoke;
			this.numDuration.DecimalPlaces = 1;
			this.numDuration.Location = new System.Drawing.Point(4, 76);
			this.numDuration.Maximum = new System.Decimal(new int[] {
																		3600,
																		0,
																		0,
																		0});
			this.numDuration.Name = "numDuration";
			this.numDuration.Size = new System.Drawing.Size(52, 20);
			this.numDuration.TabIndex = 10;
			this.numDuration.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numDuration.Value = new System.Decimal(new int[] {
																	   10,
																	   0,
																	   0,
																	   0});
			this.numDuration.ValueDouble = 10;
			this.numDuration.ValueInt32 = 10;
			this.numDuration.ValueSingle = 10F;
			this.numDuration.ValueChanged += new System.EventHandler(this.AnalogChanged);
			// 
			// lblUnits
			// 
			this.lblUnits.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblUnits.Location = new System.Drawing.Point(116, 60);
			this.lblUnits.Name = "lblUnits";
			this.lblUnits.Size = new System.Drawing.Size(40, 14);
			this.lblUnits.TabIndex = 7;
			this.lblUnits.Text = "Units";
			// 
			// ddlUnits
			// 
			this.ddlUnits.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ddlUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlUnits.Filter = "";
			this.ddlUnits.Location = new System.Drawing.Point(116, 76);
			this.ddlUnits.Name = "ddlUnits";
			this.ddlUnits.Size = new System.Drawing.Size(96, 21);
			this.ddlUnits.TabIndex = 2;
			this.ddlUnits.XmlElement = null;
			this.ddlUnits.SelectedIndexChanged += new System.EventHandler(this.AnalogChanged);
			// 
			// radioButton3
			// 
			this.radioButton3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.radioButton3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButton3.Location = new System.Drawing.Point(4, 72);
			this.radioButton3.Name = "radioButton3";
			this.radioButton3.Size = new System.Drawing.Size(181, 16);
			this.radioButton3.TabIndex = 29;
			this.radioButton3.Text = "Real-time COP";
			// 
			// radioButton2
			// 
			this.radioButton2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.radioButton2.Checked = true;
			this.radioButton2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButton2.Location = new System.Drawing.Point(4, 56);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size(181, 16);
			this.radioButton2.TabIndex = 28;
			this.radioButton2.TabStop = true;
			this.radioButton2.Text = "Collect data";
			// 
			// radioButton1
			// 
			this.radioButton1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.radioButton1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButton1.Location = new System.Drawing.Point(4, 40);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(181, 16);
			this.radioButton1.TabIndex = 27;
			this.radioButton1.Text = "Review data";
			// 
			// linkLabel1
			// 
			this.linkLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.linkLabel1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.linkLabel1.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.linkLabel1.Location = new System.Drawing.Point(4, 20);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(181, 16);
			this.linkLabel1.TabIndex = 26;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "Collect data using DORTEBEX/Analog";
			this.linkLabel1.ToolTip = "Click for more information";
			this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
			// 
			// lblTrial
			// 
			this.lblTrial.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblTrial.Location = new System.Drawing.Point(4, 68);
			this.lblTrial.Name = "lblTrial";
			this.lblTrial.Size = new System.Drawing.Size(36, 14);
			this.lblTrial.TabIndex = 6;
			this.lblTrial.Text = "Trial";
			// 
			// ddlTrials
			// 
			this.ddlTrials.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ddlTrials.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ddlTrials.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlTrials.Filter = "";
			this.ddlTrials.Location = new System.Drawing.Point(4, 84);
			this.ddlTrials.Name = "ddlTrials";
			this.ddlTrials.Size = new System.Drawing.Size(209, 21);
			this.ddlTrials.TabIndex = 1;
			this.ddlTrials.XmlElement = null;
			this.ddlTrials.SelectedIndexChanged += new System.EventHandler(this.ddlTrials_SelectedIndexChanged);
			// 
			// toolbar
			// 
			this.toolbar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.toolbar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolbar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																					   this.cmdRefresh,
																					   this.cmdPrevious,
																					   this.cmdNext,
																					   this.cmdSeparator,
																					   this.cmdPlotList1,
																					   this.cmdPlotList2,
																					   this.cmdPlotList3});
			this.toolbar.Divider = false;
			this.toolbar.Dock = System.Windows.Forms.DockStyle.None;
			this.toolbar.DropDownArrows = true;
			this.toolbar.Location = new System.Drawing.Point(4, 44);
			this.toolbar.Name = "toolbar";
			this.toolbar.ShowToolTips = true;
			this.toolbar.Size = new System.Drawing.Size(193, 26);
			this.toolbar.TabIndex = 8;
			this.toolbar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolbar_ButtonClick);
			// 
			// cmdRefresh
			// 
			this.cmdRefresh.ToolTipText = "Refresh";
			// 
			// cmdPrevious
			// 
			this.cmdPrevious.ToolTipText = "Select previous trial";
			// 
			// cmdNext
			// 
			this.cmdNext.ToolTipText = "Select next trial";
			// 
			// cmdSeparator
			// 
			this.cmdSeparator.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// panelRight
			// 
			this.panelRight.AutoScroll = true;
			this.panelRight.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panelRight.Controls.Add(this.cp4);
			this.panelRight.Controls.Add(this.cp3);
			this.panelRight.Controls.Add(this.cp2);
			this.panelRight.Controls.Add(this.cp1);
			this.panelRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelRight.Location = new System.Drawing.Point(640, 0);
			this.panelRight.Name = "panelRight";
			this.panelRight.Size = new System.Drawing.Size(224, 568);
			this.panelRight.TabIndex = 4;
			// 
			// cp4
			// 
			this.cp4.BackColor = System.Drawing.Color.Transparent;
			this.cp4.Controls.Add(this.checkBox1);
			this.cp4.Controls.Add(this.ddlTriggerChannel);
			this.cp4.Controls.Add(this.label4);
			this.cp4.Controls.Add(this.numTriggerValue);
			this.cp4.Controls.Add(this.label5);
			this.cp4.Controls.Add(this.label6);
			this.cp4.Controls.Add(this.numPreTriggerPercentage);
			this.cp4.Description = "More advanced options";
			this.cp4.Dock = System.Windows.Forms.DockStyle.Top;
			this.cp4.Location = new System.Drawing.Point(0, 364);
			this.cp4.Name = "cp4";
			this.cp4.Size = new System.Drawing.Size(224, 92);
			this.cp4.TabIndex = 3;
			// 
			// cp3
			// 
			this.cp3.BackColor = System.Drawing.Color.Transparent;
			this.cp3.Controls.Add(this.label9);
			this.cp3.Controls.Add(this.ddlFirstChannel);
			this.cp3.Controls.Add(this.label7);
			this.cp3.Controls.Add(this.label1);
			this.cp3.Controls.Add(this.ddlLastChannel);
			this.cp3.Controls.Add(this.label3);
			this.cp3.Controls.Add(this.label2);
			this.cp3.Controls.Add(this.numSamplingRate);
			this.cp3.Controls.Add(this.numDuration);
			this.cp3.Controls.Add(this.lblUnits);
			this.cp3.Controls.Add(this.ddlUnits);
			this.cp3.Controls.Add(this.label11);
			this.cp3.Controls.Add(this.label10);
			this.cp3.Description = "Configure channels and duration";
			this.cp3.Dock = System.Windows.Forms.DockStyle.Top;
			this.cp3.Location = new System.Drawing.Point(0, 208);
			this.cp3.Name = "cp3";
			this.cp3.Size = new System.Drawing.Size(224, 156);
			this.cp3.TabIndex = 2;
			// 
			// cp2
			// 
			this.cp2.BackColor = System.Drawing.Color.Transparent;
			this.cp2.Controls.Add(this.radioButton1);
			this.cp2.Controls.Add(this.linkLabel1);
			this.cp2.Controls.Add(this.radioButton3);
			this.cp2.Controls.Add(this.radioButton2);
			this.cp2.Description = "Collect new data";
			this.cp2.Dock = System.Windows.Forms.DockStyle.Top;
			this.cp2.Location = new System.Drawing.Point(0, 112);
			this.cp2.Name = "cp2";
			this.cp2.Size = new System.Drawing.Size(224, 96);
			this.cp2.TabIndex = 1;
			// 
			// cp1
			// 
			this.cp1.BackColor = System.Drawing.Color.Transparent;
			this.cp1.Controls.Add(this.lblTrial);
			this.cp1.Controls.Add(this.dortebexFileSelector);
			this.cp1.Controls.Add(this.ddlTrials);
			this.cp1.Controls.Add(this.toolbar);
			this.cp1.Description = "Review existing data";
			this.cp1.Dock = System.Windows.Forms.DockStyle.Top;
			this.cp1.Location = new System.Drawing.Point(0, 0);
			this.cp1.Name = "cp1";
			this.cp1.Size = new System.Drawing.Size(224, 112);
			this.cp1.TabIndex = 0;
			// 
			// grpVideo
			// 
			this.grpVideo.Controls.Add(this.plot);
			this.grpVideo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grpVideo.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpVideo.Location = new System.Drawing.Point(0, 0);
			this.grpVideo.Name = "grpVideo";
			this.grpVideo.Size = new System.Drawing.Size(640, 568);
			this.grpVideo.TabIndex = 5;
			this.grpVideo.TabStop = false;
			this.grpVideo.Text = "Selected analog data";
			// 
			// plot
			// 
			this.plot.AllowSelection = true;
			this.plot.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.plot.Dock = System.Windows.Forms.DockStyle.Fill;
			this.plot.HorizontalEdgeLegendPlacement = scpl.Legend.Placement.Top;
			this.plot.LegendBorderStyle = scpl.Legend.BorderType.RoundRectangle;
			this.plot.LegendXOffset = 10F;
			this.plot.LegendYOffset = 1F;
			this.plot.Location = new System.Drawing.Point(3, 16);
			this.plot.Name = "plot";
			this.plot.Padding = 10;
			this.plot.PlotBackColor = System.Drawing.Color.White;
			this.plot.ShowLegend = false;
			this.plot.Size = new System.Drawing.Size(634, 549);
			this.plot.TabIndex = 4;
			this.plot.Title = "";
			this.plot.TitleFont = new System.Drawing.Font("Arial", 14F);
			this.plot.VerticalEdgeLegendPlacement = scpl.Legend.Placement.Right;
			this.plot.XAxis1 = null;
			this.plot.XAxis2 = null;
			this.plot.YAxis1 = null;
			this.plot.YAxis2 = null;
			// 
			// FileSelectorAnalog
			// 
			this.Controls.Add(this.grpVideo);
			this.Controls.Add(this.panelRight);
			this.HelpTopic = "wizard.html";
			this.Name = "FileSelectorAnalog";
			this.Size = new System.Drawing.Size(864, 568);
			((System.ComponentModel.ISupportInitialize)(this.numTriggerValue)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPreTriggerPercentage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numSamplingRate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numDuration)).EndInit();
			this.panelRight.ResumeLayout(false);
			this.cp4.ResumeLayout(false);
			this.cp3.ResumeLayout(false);
			this.cp2.ResumeLayout(false);
			this.cp1.ResumeLayout(false);
			this.grpVideo.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Trials and plotting

		private void FileChanged(object sender, EventArgs e)
		{
			// The chosen file is copied into analog like the other GUI edits.
			this.analog.FileName = this.FileName;
			// Reloads the trial list from the newly named file and reselects the stored trial.
			this.Refresh();
		}

		public override void Refresh()
		{
			// Is the file valid
			if(!System.IO.File.Exists(this.FileName))
				return;

			// If the file is valid, create an analog file object
			this.analog.DORTEBEXFileAnalog = new com.taldaza.Common.DORTEBEXFileAnalog(this.FileName);

			// Now use the file to populate the trial list
			this.ddlTrials.Items.Clear();
			for(int i=0; i<this.analog.DORTEBEXFileAnalog.Trials.Length; i++)
			{
				this.ddlTrials.Items.Add(this.analog.DORTEBEXFileAnalog.Trials[i]);
			}

			// Now select the trial
			if(this.ddlTrials.Items.Count > 0)
			{
				// The trial name saved by UpdatePlot is mapped back to an index. Setting
				// SelectedIndex raises ddlTrials_SelectedIndexChanged, which draws that trial.
				// XmlElement must already be set here.
				string trialId = this.XmlElement.GetAttribute("trialid");				
				this.ddlTrials.SelectedIndex = this.analog.DORTEBEXFileAnalog.TrialNameToIndex(trialId);
			}

			base.Refresh();
		}

		public void Previous()
		{
			// Wraps around: with 5 trials, index 0 moves to 4. With no selection (-1) it moves to
			// the last trial.
			if(this.ddlTrials.SelectedIndex > 0)
				this.ddlTrials.SelectedIndex -= 1;
			else
				this.ddlTrials.SelectedIndex = this.ddlTrials.Items.Count - 1;
		}

		public void Next()
		{
			// Wraps around: with 5 trials, index 4 moves back to 0.
			if(this.ddlTrials.SelectedIndex < this.ddlTrials.Items.Count - 1)
				this.ddlTrials.SelectedIndex += 1;
			else
				this.ddlTrials.SelectedIndex = 0;
		}

		private void cmdAnalog_Click(object sender, System.EventArgs e)
		{
			this.analog.LaunchAnalog();
			this.Refresh();
			// Selects the last trial in the reloaded list; an empty list gives -1, which clears
			// the selection.
			this.ddlTrials.SelectedIndex = this.ddlTrials.Items.Count -1;			
		}

		private void ddlTrials_SelectedIndexChanged(object sender, System.EventArgs e)
		{			
			this.UpdatePlot();
			// Index 2 of 7 items reads "Selected 3 out of 7".
			this.lblTrial.Text = String.Format("Selected {0} out of {1}", this.ddlTrials.SelectedIndex + 1, this.ddlTrials.Items.Count);
		}

		private void UpdatePlot()
		{
			// Are we initialized
			if(this.analog == null)	return;
			// No plot until Refresh has created the file object for an existing file.
			if(this.analog.DORTEBEXFileAnalog == null)	return;

			// Update the model object
			this.analog.DORTEBEXFileAnalog.SetTrial(this.ddlTrials.SelectedIndex);
			// Writing the trial name back lets a later Refresh or reload reselect the same trial.
			this.XmlElement.SetAttribute("trialid", this.analog.DORTEBEXFileAnalog.CurrentTrial.Name);
			
			// Clear plot
			this.plot.Clear();

			// Plot
			this.PlotForces();			

			// General
			this.plot.PlotBackColor = System.Drawing.Color.Beige;
			this.plot.XAxis1.GridDetail = scpl.Axis.GridType.LightGrid;
			this.plot.YAxis1.GridDetail = scpl.Axis.GridType.LightGrid;
			this.plot.Refresh();
		}

		private void PlotForces()
		{
			this.PlotForce(0);
			this.PlotForce(1);
			this.PlotForce(2);
		}

		/// <summary>
		/// idx 0, 1 and 2 take the X, Y or Z force component and draw it red, green or blue. Forces
		/// must hold at least DataLength entries for the current trial.
		/// </summary>
		private void PlotForce(int idx)
		{
			// Get the data
			float[] data = new float[analog.DORTEBEXFileAnalog.CurrentTrial.DataLength];
			for(int i=0; i<analog.DORTEBEXFileAnalog.CurrentTrial.DataLength; i++)
			{
				switch(idx)
				{
					case 0:
						data[i] = analog.DORTEBEXFileAnalog.Forces[i].X;
						break;
					case 1:
						data[i] = analog.DORTEBEXFileAnalog.Forces[i].Y;
						break;
					case 2:
						data[i] = analog.DORTEBEXFileAnalog.Forces[i].Z;
						break;
				}

			}

			// Get the time series
			this.time = new float[analog.DORTEBEXFileAnalog.CurrentTrial.DataLength];
			for(int i=0; i<analog.DORTEBEXFileAnalog.CurrentTrial.DataLength; i++)
			{
				// Time is sample index divided by 1000, whatever SamplingRate holds, so sample
				// 2500 is plotted at 2.5 s.
				time[i] = i/1000.0f;
			}
		
			// Create a connection class to configure the line
			scpl.LinePlot line = new scpl.LinePlot(new scpl.ArrayAdapter(this.time, data));

			// Set color
			switch(idx)
			{
				case 0:
					line.Pen = new Pen(Color.Red);
					break;
				case 1:
					line.Pen = new Pen(Color.Green);
					break;
				case 2:
					line.Pen = new Pen(Color.Blue);
					break;
			}
		
			// Plot the line
			this.plot.Add(line);
		}

		private void ddlUnits_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Writes the same registry key that InitializeControls reads, so the unit choice
			// persists to the next session before the plot is redrawn.
			Global.Registry.SetValue("ChartUnitsForce", this.ddlUnits.SelectedIndex);
			this.UpdatePlot();
		}

		private void toolbar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Buttons are matched by reference; the separator and the three plot-list buttons fall
			// through with no action.
			if(e.Button == cmdRefresh)
			{
				this.Refresh();
			}

			if(e.Button == cmdPrevious)
			{
				this.Previous();
			}

			if(e.Button == cmdNext)
			{
				this.Next();
			}
		}

		private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Same sequence as cmdAnalog_Click: run the acquisition, reload the file, then select
			// the last trial.
			this.analog.LaunchAnalog();
			this.Refresh();
			this.ddlTrials.SelectedIndex = this.ddlTrials.Items.Count -1;
		}
		#endregion		
	}
}
