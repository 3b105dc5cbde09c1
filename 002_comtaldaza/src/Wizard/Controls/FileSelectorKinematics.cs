/*
 * A wizard page that links one XML element to a 3D kinematic data file and to five tabbed views of
 * it: video capture, digitizing, a quick chart, events and a quick 3D renderer. Setting XmlElement
 * runs LoadFromXml, which passes the element to the child controls, looks up its Kinematics, shows
 * its file and reopens the tab stored in the element's "status" attribute. Picking a new file,
 * switching tabs and changing a video all lead back through Refresh and ManageRenderState. As a
 * result, only the selected tab is updated, and the renderer runs only while its tab is shown. The
 * element is shared state: the child controls read it, and the tab handler writes "status" into
 * it.
 */
using System;
using System.Xml;
using System.Windows.Forms;

namespace com.taldaza.Wizard.Controls
{
	/// <summary>
	/// DORTEBEX Wizard control
	/// </summary>
	public class FileSelectorKinematics : BaseControl, IControlXml
	{
		private XmlElement		_xmlElement = null;
		public XmlElement XmlElement
		{
			get { return _xmlElement; }
			// Null is ignored and the previous element is kept. Every non-null assignment reloads
			// all child controls, even when it is the same element again.
			set
			{ 
				if ( value == null ) return;
				_xmlElement = value; 
				LoadFromXml(); 
			}
		}

		private System.Windows.Forms.HelpProvider helpProvider1;

		/// <summary>
		/// This control's top panel group box and user control...
		/// </summary>
		private Panel panelTop;
		private GroupBox grpFileSelector;
		private com.taldaza.Wizard.Controls.FileSelector dortebexFileSelector;

		/// <summary>
		/// This control's bottom panel group box and user control...
		/// </summary>
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Splitter splitter4;
		private Panel panelBottom;
		private TabControl tabsMain;
		private GroupBox grpQuickChart;
		private com.taldaza.Drawing.ChartQuick quickChart;
		private TabPage tabChart;
		private TabPage tabRenderer;
		private TabPage tabDigitize;
		private System.Windows.Forms.Splitter splitter3;
		private com.taldaza.Wizard.Controls.CaptureVideos ctrlCaptureVideos;
		private com.taldaza.Wizard.Controls.Digitize ctrlDigitize;
		private Label lblName;
		private GroupBox grpCheckQuality;
		private TabPage tabCapture;
		private TabPage tabEvents;
		private com.taldaza.Wizard.Controls.EditEvents ctrlEvents;
		private com.taldaza.Drawing.RendererQuick canvasQuick;
		private com.taldaza.Wizard.Controls.ToolbarDortebex3d tbKinematicTools;
		private Label lblKinematicTools;

		private string filter = "";
		/// <summary>
		/// Filter for certain file types...
		/// </summary>
		public string Filter
		{
			get { return filter; }
			set { filter = value; }
		}

		/// <summary>
		/// Gets/sets the selected file...
		/// </summary>
		public string FileName
		{
			get { return dortebexFileSelector.FileName; }
			set { dortebexFileSelector.FileName = value; }
		}

		/// <summary>
		/// Holds the Kinematics for the current element. It is replaced on each load and each file
		/// change, and left as it was when the lookup throws.
		/// </summary>
		private Kinematics	_kin = null;

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Constructor
		/// </summary>
		public FileSelectorKinematics()
			: base()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Only this constructor sets the tab icons and wires the file, tab and video events. An
		/// instance made with the parameterless constructor gets neither.
		/// </summary>
		public FileSelectorKinematics( XmlElement elem )
			: base()
		{
			InitializeComponent();
			InitializeControls();
			// Assigned last, because LoadFromXml needs the designer controls and reacts through
			// the handlers wired just above.
			XmlElement = elem;
		}

		protected void InitializeControls()
		{
			tabsMain.ImageList = Global.IconFactory.GetGeneralImageList();
			tabCapture.ImageIndex	= Global.IconFactory.GetGeneralImageIndex( "capture" );
			tabDigitize.ImageIndex	= Global.IconFactory.GetGeneralImageIndex( "digitize" );
			tabChart.ImageIndex = Global.IconFactory.GetGeneralImageIndex( "chart" );
			tabRenderer.ImageIndex = Global.IconFactory.GetGeneralImageIndex( "dortebex3d" );
			tabEvents.ImageIndex = Global.IconFactory.GetGeneralImageIndex( "event" );

			dortebexFileSelector.FileChanged += new FileChangedEventHandler( FileChanged );
			tabsMain.SelectedIndexChanged += new EventHandler( tabsMain_SelectedIndexChanged );
			ctrlCaptureVideos.VideoChanged += new VideoChangedEventHandler( OnVideoChanged );
		}

		/// <summary>
		/// Load all our controls based on this XmlElement...
		/// </summary>
		public void LoadFromXml()
		{
			Cursor = Cursors.AppStarting;

			// The child controls receive the same element object, so any change one of them makes
			// to it is visible here and to the others.
			ctrlCaptureVideos.XmlElement = XmlElement;
			ctrlDigitize.XmlElement = XmlElement;
			tbKinematicTools.XmlElement = XmlElement;

			string name = XmlElement.GetAttribute( "name" );
			lblName.Text = name;
			grpCheckQuality.Text = "Check Quality - " + name;
			grpQuickChart.Text = "Quick Chart - " + name;
			dortebexFileSelector.Title = string.Format( "Select new DORTEBEX 3D file for {0}...", name );
			dortebexFileSelector.ToolTip = dortebexFileSelector.Title;

			try
			{
				// When the lookup throws, the error is traced and the selector keeps its previous
				// file name.
				_kin = Kinematics.GetKinematics( XmlElement );
				FileName = _kin.PathLocal3D;
			}
			catch ( Exception ex )  { Global.Trace(ex); }

			// An empty or missing "status" opens the first tab (Capture); "2", for example, opens
			// Quick Chart. A non-empty value must parse as an integer.
			int tabIndex = 0;
			string status = XmlElement.GetAttribute( "status" );
			if ( status.Equals("") == false ) tabIndex = int.Parse( status );
			// Changing the selection here raises SelectedIndexChanged, which writes "status" back
			// and refreshes the page; before the tab control has a handle it raises nothing, so the
			// page is refreshed here.
			tabsMain.SelectedIndex = tabIndex;
			if ( !tabsMain.IsHandleCreated ) { Refresh(); ManageRenderState(); }

			Cursor = Cursors.Default;
		}

		/// <summary>
		/// Save current control value to its XmlElement
		/// </summary>
		public void SaveToXml()
		{
		}

		public override void Refresh()
		{
			Cursor = Cursors.AppStarting;

			// Indices follow the order in which InitializeComponent adds the tabs: 0 Capture, 1
			// Digitize, 2 Chart, 3 Events, 4 Renderer. Index 4 has no case here because
			// ManageRenderState handles it.
			switch ( tabsMain.SelectedIndex )
			{
				case 0:	// Capture video(s)...
					ctrlCaptureVideos.Refresh();
					break;

				case 1:	// Digitize video(s)...
					ctrlDigitize.Refresh();
					break;

				case 2:	// Quick Chart...
					RefreshChart();
					break;

				case 3:	// Events...
					ctrlEvents.XmlElement = this.XmlElement;
					break;
			}

			base.Refresh();

			Cursor = Cursors.Default;
		}

		protected void RefreshChart()
		{
			try
			{
				quickChart.XmlElement = XmlElement;
				// The group box starts hidden in the designer and is shown only once the chart has
				// accepted the element, so a failed assignment leaves it hidden.
				grpQuickChart.Visible = true;
			}
			catch ( Exception ex )  { Global.Trace(ex); }
		}

		protected override void OnKeyDown( KeyEventArgs e )
		{
			// Keys go to the renderer first, whichever tab is showing.
			canvasQuick.EvaluateKeyEvent( e );
			base.OnKeyDown( e );
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// The renderer is stopped before the components are disposed.
				canvasQuick.StopRendering();

				if(components != null)
					components.Dispose();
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
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.dortebexFileSelector = new com.taldaza.Wizard.Controls.FileSelector();
			this.quickChart = new com.taldaza.Drawing.ChartQuick();
			this.panelTop = new Panel();
			this.grpCheckQuality = new GroupBox();
			this.tbKinematicTools = new com.taldaza.Wizard.Controls.ToolbarDortebex3d();
			this.lblKinematicTools = new Label();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.grpFileSelector = new GroupBox();
			this.lblName = new Label();
			this.splitter4 = new System.Windows.Forms.Splitter();
			this.panelBottom = new Panel();
			this.tabsMain = new TabControl();
			this.tabCapture = new TabPage();
			this.ctrlCaptureVideos = new CaptureVideos();
			this.tabDigitize = new TabPage();
			this.ctrlDigitize = new com.taldaza.Wizard.Controls.Digitize();
			this.tabChart = new TabPage();
			this.grpQuickChart = new GroupBox();
			this.tabEvents = new TabPage();
			this.ctrlEvents = new com.taldaza.Wizard.Controls.EditEvents();
			this.tabRenderer = new TabPage();
			this.canvasQuick = new com.taldaza.Drawing.RendererQuick();
			this.splitter3 = new System.Windows.Forms.Splitter();
			this.panelTop.SuspendLayout();
			this.grpCheckQuality.SuspendLayout();
			this.grpFileSelector.SuspendLayout();
			this.panelBottom.SuspendLayout();
			this.tabsMain.SuspendLayout();
			this.tabCapture.SuspendLayout();
			this.tabDigitize.SuspendLayout();
			this.tabChart.SuspendLayout();
			this.grpQuickChart.SuspendLayout();
			this.tabEvents.SuspendLayout();
			this.tabRenderer.SuspendLayout();
			this.SuspendLayout();
			// 
			// dortebexFileSelector
			// 
			this.dortebexFileSelector.AllowDrop = true;
			this.dortebexFileSelector.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.dortebexFileSelector.Filter = "DORTEBEX 3D Files (*.3d)|*.3d";
			this.helpProvider1.SetHelpKeyword(this.dortebexFileSelector, "File");
			this.helpProvider1.SetHelpNavigator(this.dortebexFileSelector, System.Windows.Forms.HelpNavigator.Topic);
			this.dortebexFileSelector.HelpTopic = null;
			this.dortebexFileSelector.InitialDirectory = "";
			this.dortebexFileSelector.IsDirty = false;
			this.dortebexFileSelector.Location = new System.Drawing.Point(8, 32);
			this.dortebexFileSelector.Name = "dortebexFileSelector";
			this.dortebexFileSelector.ShowGradient = false;
			this.helpProvider1.SetShowHelp(this.dortebexFileSelector, true);
			this.dortebexFileSelector.Size = new System.Drawing.Size(196, 24);
			this.dortebexFileSelector.TabIndex = 2;
			this.dortebexFileSelector.Title = "";
			this.dortebexFileSelector.ToolTip = "Select a new file...";
			// 
			// quickChart
			// 
			this.quickChart.BackColor = System.Drawing.SystemColors.ControlLight;
			this.quickChart.Cursor = System.Windows.Forms.Cursors.Default;
			this.quickChart.Dock = System.Windows.Forms.DockStyle.Fill;
			this.quickChart.Filter = "";
			this.helpProvider1.SetHelpKeyword(this.quickChart, "Chart");
			this.helpProvider1.SetHelpNavigator(this.quickChart, System.Windows.Forms.HelpNavigator.Topic);
			this.quickChart.HelpTopic = null;
			this.quickChart.IsDirty = false;
			this.quickChart.Location = new System.Drawing.Point(3, 16);
			this.quickChart.Name = "quickChart";
			this.quickChart.ShowGradient = false;
			this.helpProvider1.SetShowHelp(this.quickChart, true);
			this.quickChart.Size = new System.Drawing.Size(610, 424);
			this.quickChart.TabIndex = 5;
			this.quickChart.XmlElement = null;
			// 
			// panelTop
			// 
			this.panelTop.AutoScroll = true;
			this.panelTop.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panelTop.Controls.Add(this.grpCheckQuality);
			this.panelTop.Controls.Add(this.splitter1);
			this.panelTop.Controls.Add(this.grpFileSelector);
			this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelTop.DockPadding.All = 4;
			this.panelTop.Location = new System.Drawing.Point(0, 0);
			this.panelTop.Name = "panelTop";
			this.panelTop.Size = new System.Drawing.Size(640, 72);
			this.panelTop.TabIndex = 10;
			// 
			// grpCheckQuality
			// 
			this.grpCheckQuality.Controls.Add(this.tbKinematicTools);
			this.grpCheckQuality.Controls.Add(this.lblKinematicTools);
			this.grpCheckQuality.Dock = System.Windows.Forms.DockStyle.Left;
			this.grpCheckQuality.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpCheckQuality.Location = new System.Drawing.Point(220, 4);
			this.grpCheckQuality.Name = "grpCheckQuality";
			this.grpCheckQuality.Size = new System.Drawing.Size(276, 64);
			this.grpCheckQuality.TabIndex = 23;
			this.grpCheckQuality.TabStop = false;
			this.grpCheckQuality.Text = "Check Quality";
			// 
			// tbKinematicTools
			// 
			this.tbKinematicTools.Filter = "";
			this.tbKinematicTools.HelpTopic = null;
			this.tbKinematicTools.IsDirty = false;
			this.tbKinematicTools.Location = new System.Drawing.Point(8, 32);
			this.tbKinematicTools.Name = "tbKinematicTools";
			this.tbKinematicTools.ShowGradient = false;
			this.tbKinematicTools.Size = new System.Drawing.Size(256, 26);
			this.tbKinematicTools.TabIndex = 25;
			this.tbKinematicTools.XmlElement = null;
			// 
			// lblKinematicTools
			// 
			this.lblKinematicTools.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblKinematicTools.Location = new System.Drawing.Point(8, 16);
			this.lblKinematicTools.Name = "lblKinematicTools";
			this.lblKinematicTools.Size = new System.Drawing.Size(224, 14);
			this.lblKinematicTools.TabIndex = 24;
			this.lblKinematicTools.Text = "Kinematic tools (open a new window)";
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(216, 4);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(4, 64);
			this.splitter1.TabIndex = 11;
			this.splitter1.TabStop = false;
			// 
			// grpFileSelector
			// 
			this.grpFileSelector.Controls.Add(this.lblName);
			this.grpFileSelector.Controls.Add(this.dortebexFileSelector);
			this.grpFileSelector.Dock = System.Windows.Forms.DockStyle.Left;
			this.grpFileSelector.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpFileSelector.Location = new System.Drawing.Point(4, 4);
			this.grpFileSelector.Name = "grpFileSelector";
			this.grpFileSelector.Size = new System.Drawing.Size(212, 64);
			this.grpFileSelector.TabIndex = 10;
			this.grpFileSelector.TabStop = false;
			this.grpFileSelector.Text = "Select 3D kinematic data";
			// 
			// lblName
			// 
			this.lblName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblName.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblName.Location = new System.Drawing.Point(8, 16);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(192, 14);
			this.lblName.TabIndex = 25;
			this.lblName.Text = "Select a file...";
			// 
			// splitter4
			// 
			this.splitter4.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter4.Location = new System.Drawing.Point(0, 72);
			this.splitter4.Name = "splitter4";
			this.splitter4.Size = new System.Drawing.Size(640, 3);
			this.splitter4.TabIndex = 11;
			this.splitter4.TabStop = false;
			// 
			// panelBottom
			// 
			this.panelBottom.AutoScroll = true;
			this.panelBottom.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panelBottom.Controls.Add(this.tabsMain);
			this.panelBottom.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelBottom.DockPadding.All = 4;
			this.panelBottom.Location = new System.Drawing.Point(0, 75);
			this.panelBottom.Name = "panelBottom";
			this.panelBottom.Size = new System.Drawing.Size(640, 485);
			this.panelBottom.TabIndex = 12;
			// 
			// tabsMain
			// 
			this.tabsMain.Controls.Add(this.tabCapture);
			this.tabsMain.Controls.Add(this.tabDigitize);
			this.tabsMain.Controls.Add(this.tabChart);
			this.tabsMain.Controls.Add(this.tabEvents);
			this.tabsMain.Controls.Add(this.tabRenderer);
			this.tabsMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabsMain.Location = new System.Drawing.Point(4, 4);
			this.tabsMain.Name = "tabsMain";
			this.tabsMain.SelectedIndex = 0;
			this.tabsMain.ShowToolTips = true;
			this.tabsMain.Size = new System.Drawing.Size(632, 477);
			this.tabsMain.TabIndex = 12;
			// 
			// tabCapture
			// 
			this.tabCapture.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.tabCapture.Controls.Add(this.ctrlCaptureVideos);
			this.tabCapture.DockPadding.All = 4;
			this.tabCapture.ID = "";
			this.tabCapture.Location = new System.Drawing.Point(4, 22);
			this.tabCapture.Name = "tabCapture";
			this.tabCapture.Size = new System.Drawing.Size(624, 451);
			this.tabCapture.TabIndex = 2;
			this.tabCapture.Text = "Capture videos";
			this.tabCapture.ToolTipText = "Capture calibration and activity video(s) using DORTEBEX/CAPDV";
			this.tabCapture.Visible = false;
			// 
			// ctrlCaptureVideos
			// 
			this.ctrlCaptureVideos.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ctrlCaptureVideos.Filter = "";
			this.ctrlCaptureVideos.HelpTopic = null;
			this.ctrlCaptureVideos.IsDirty = false;
			this.ctrlCaptureVideos.Location = new System.Drawing.Point(4, 4);
			this.ctrlCaptureVideos.Name = "ctrlCaptureVideos";
			this.ctrlCaptureVideos.ShowGradient = false;
			this.ctrlCaptureVideos.Size = new System.Drawing.Size(616, 443);
			this.ctrlCaptureVideos.TabIndex = 0;
			this.ctrlCaptureVideos.XmlElement = null;
			// 
			// tabDigitize
			// 
			this.tabDigitize.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.tabDigitize.Controls.Add(this.ctrlDigitize);
			this.tabDigitize.DockPadding.All = 4;
			this.tabDigitize.ID = "";
			this.tabDigitize.Location = new System.Drawing.Point(4, 22);
			this.tabDigitize.Name = "tabDigitize";
			this.tabDigitize.Size = new System.Drawing.Size(624, 451);
			this.tabDigitize.TabIndex = 5;
			this.tabDigitize.Text = "Digitize videos";
			this.tabDigitize.ToolTipText = "Digitize video(s) using DORTEBEX/DIGI4";
			// 
			// ctrlDigitize
			// 
			this.ctrlDigitize.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ctrlDigitize.Filter = "";
			this.ctrlDigitize.HelpTopic = null;
			this.ctrlDigitize.IsDirty = false;
			this.ctrlDigitize.Location = new System.Drawing.Point(4, 4);
			this.ctrlDigitize.Name = "ctrlDigitize";
			this.ctrlDigitize.ShowGradient = false;
			this.ctrlDigitize.Size = new System.Drawing.Size(616, 443);
			this.ctrlDigitize.TabIndex = 0;
			this.ctrlDigitize.XmlElement = null;
			// 
			// tabChart
			// 
			this.tabChart.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.tabChart.Controls.Add(this.grpQuickChart);
			this.tabChart.DockPadding.All = 4;
			this.tabChart.ID = "";
			this.tabChart.Location = new System.Drawing.Point(4, 22);
			this.tabChart.Name = "tabChart";
			this.tabChart.Size = new System.Drawing.Size(624, 451);
			this.tabChart.TabIndex = 0;
			this.tabChart.Text = "Quick Chart";
			this.tabChart.ToolTipText = "Show data of selected element in a Quick Chart";
			// 
			// grpQuickChart
			// 
			this.grpQuickChart.Controls.Add(this.quickChart);
			this.grpQuickChart.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grpQuickChart.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpQuickChart.Location = new System.Drawing.Point(4, 4);
			this.grpQuickChart.Name = "grpQuickChart";
			this.grpQuickChart.Size = new System.Drawing.Size(616, 443);
			this.grpQuickChart.TabIndex = 6;
			this.grpQuickChart.TabStop = false;
			this.grpQuickChart.Text = "Quick Chart";
			this.grpQuickChart.Visible = false;
			// 
			// tabEvents
			// 
			this.tabEvents.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.tabEvents.Controls.Add(this.ctrlEvents);
			this.tabEvents.DockPadding.All = 4;
			this.tabEvents.ID = "";
			this.tabEvents.Location = new System.Drawing.Point(4, 22);
			this.tabEvents.Name = "tabEvents";
			this.tabEvents.Size = new System.Drawing.Size(624, 451);
			this.tabEvents.TabIndex = 4;
			this.tabEvents.Text = "Quick Events";
			this.tabEvents.ToolTipText = "Identify events of interest during this activity";
			// 
			// ctrlEvents
			// 
			this.ctrlEvents.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ctrlEvents.Filter = "";
			this.ctrlEvents.HelpTopic = null;
			this.ctrlEvents.IsDirty = false;
			this.ctrlEvents.Location = new System.Drawing.Point(4, 4);
			this.ctrlEvents.Name = "ctrlEvents";
			this.ctrlEvents.ShowGradient = false;
			this.ctrlEvents.ShowToolBarText = true;
			this.ctrlEvents.Size = new System.Drawing.Size(616, 443);
			this.ctrlEvents.TabIndex = 0;
			this.ctrlEvents.ThumbnailSize = new System.Drawing.Size(180, 120);
			this.ctrlEvents.XmlElement = null;
			// 
			// tabRenderer
			// 
			this.tabRenderer.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.tabRenderer.Controls.Add(this.canvasQuick);
			this.tabRenderer.DockPadding.All = 4;
			this.tabRenderer.ID = "";
			this.tabRenderer.Location = new System.Drawing.Point(4, 22);
			this.tabRenderer.Name = "tabRenderer";
			this.tabRenderer.Size = new System.Drawing.Size(624, 451);
			this.tabRenderer.TabIndex = 1;
			this.tabRenderer.Text = "Quick Renderer";
			this.tabRenderer.ToolTipText = "Show data of selected element in a Quick Renderer";
			this.tabRenderer.Visible = false;
			// 
			// canvasQuick
			// 
			this.canvasQuick.Dock = System.Windows.Forms.DockStyle.Fill;
			this.canvasQuick.DockPadding.All = 1;
			this.canvasQuick.Filter = "";
			this.canvasQuick.HelpTopic = null;
			this.canvasQuick.IsDirty = false;
			this.canvasQuick.Location = new System.Drawing.Point(4, 4);
			this.canvasQuick.Name = "canvasQuick";
			this.canvasQuick.ShowGradient = false;
			this.canvasQuick.Size = new System.Drawing.Size(616, 443);
			this.canvasQuick.TabIndex = 0;
			this.canvasQuick.XmlElement = null;
			// 
			// splitter3
			// 
			this.splitter3.Location = new System.Drawing.Point(0, 0);
			this.splitter3.Name = "splitter3";
			this.splitter3.TabIndex = 0;
			this.splitter3.TabStop = false;
			// 
			// FileSelectorKinematics
			// 
			this.Controls.Add(this.panelBottom);
			this.Controls.Add(this.splitter4);
			this.Controls.Add(this.panelTop);
			this.HelpTopic = "wizard.html";
			this.Name = "FileSelectorKinematics";
			this.Size = new System.Drawing.Size(640, 560);
			this.panelTop.ResumeLayout(false);
			this.grpCheckQuality.ResumeLayout(false);
			this.grpFileSelector.ResumeLayout(false);
			this.panelBottom.ResumeLayout(false);
			this.tabsMain.ResumeLayout(false);
			this.tabCapture.ResumeLayout(false);
			this.tabDigitize.ResumeLayout(false);
			this.tabChart.ResumeLayout(false);
			this.grpQuickChart.ResumeLayout(false);
			this.tabEvents.ResumeLayout(false);
			this.tabRenderer.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void FileChanged( object sender, EventArgs e )
		{
			try
			{
				// The file manager stores the folder in "path" and the name in "value"; for
				// example C:\data\jump.3d is saved as path C:\data and value jump.3d.
				Global.FileManager.SetFileName( XmlElement, FileName );
				// The kinematics are looked up again after the new name is stored, so _kin
				// reflects the chosen file. A failure is traced, and the page still refreshes
				// below.
				_kin = Kinematics.GetKinematics( XmlElement );
				_kin.Refresh();
			}
			catch ( Exception ex ) { Global.Trace(ex); }

			Refresh();
			ManageRenderState();
		}

		/// <summary>
		/// Starts the quick renderer when its tab is selected
		/// and stops it otherwise...
		/// </summary>
		public void ManageRenderState()
		{
			try
			{
				if ( tabsMain.SelectedIndex == 4 )
				{
					// The engine is initialized each time the tab is selected, or the file changes
					// while it is shown, before the element is assigned and rendering starts.
					canvasQuick.InitializeEngine();
					canvasQuick.XmlElement = XmlElement;
					canvasQuick.StartRendering();
				}
				else	canvasQuick.StopRendering();
			}
			catch ( Exception ex )  { Global.Trace(ex); }
		}

		private void tabsMain_SelectedIndexChanged( object sender, EventArgs e )
		{
			// Writing the index back lets the next LoadFromXml reopen the same tab.
			XmlElement.SetAttribute( "status", tabsMain.SelectedIndex.ToString() );
			Refresh();
			ManageRenderState();
		}

		private void OnSettingsChanged( object sender, EventArgs e )
		{
			LoadFromXml();
		}

		private void OnVideoChanged( object sender, EventArgs e )
		{
			// A changed video reloads the whole page from the element, including the selected tab
			// and the file name.
			LoadFromXml();
		}
	}
}
