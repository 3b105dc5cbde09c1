/*
 * A Windows Forms panel that lets the user pick a report template, an XSLT layout and a CSS style
 * for an analysed XML document, then builds the report on a background thread and opens the
 * output. Setting XmlAnalysis fills the three pickers from the XSLT folder and shows the HTML
 * output path beside the document. Generate starts GenerateSlow asynchronously, and status events
 * from the ReportProcessor are marshalled back to the UI thread. The state field, shared by the
 * button, the status handler and the finish callback, decides whether the finished output is
 * shown. Picker changes are saved as app settings, which become the preselected defaults next
 * time.
 */
namespace com.taldaza.Wizard.Controls
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing;
	using System.Xml;
	using System.Xml.XPath;
	using System.Windows.Forms;
	using System.IO;

	using com.taldaza.Common;
	using com.taldaza.Wizard.Forms;

	public class EditReport : BaseControl
	{
		private System.ComponentModel.IContainer components = null;
		
		private Panel			panelMain;
		private Label			lblStyle;
		private Label			lblLayout;
		private ListView		lvTemplates;
		private DropDownList	ddlStyle;
		private DropDownList	ddlLayout;
		private FileSelector	fileselector;
		private Button cmdPreview;
		private Button cmdCreate;
		private GroupBox grpActions;
		private GroupBox grpTemplates;
		private Label lblCreatedOn;
		private Label lblCreatedBy;
		private GroupBox grpProgress;
		private TextBoxMemo txtStatus;
		private System.Windows.Forms.ProgressBar progressbar;
		private CheckBox chkRecreateImages;

		private XmlDocAnalysis xmlAnalysis;
		/// <summary>
		/// Read and written from the UI thread and from the worker's completion callback.
		/// </summary>
		private ProcessingState state = ProcessingState.Idle;
		/// <summary>
		/// Kept after a run so ShowIntermediateReport and ShowReport can read its output paths.
		/// </summary>
		private ReportProcessor rp;

		public EditReport()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		
		/// <summary>
		/// Each assignment repopulates the pickers, so set it once the analysed document is ready.
		/// </summary>
		public XmlDocAnalysis XmlAnalysis
		{
			set
			{
				xmlAnalysis = value;
				InitializeControls();
			}
			get
			{
				return xmlAnalysis;
			}
		}
		private void InitializeControls()
		{
			// A null assignment leaves the controls unchanged.
			if (XmlAnalysis == null)
				return;
			
			DirectoryInfo di = new DirectoryInfo(Global.FileManager.GetFullPath(UriBase.Xslt));
			
			InitializeTemplates(di);
			InitializeLayouts(di);
			InitializeStyles(di);
			DirectoryInfo curDi = Global.FileManager.GetDirectoryInfo(XmlAnalysis.DocumentElement);
			FileManager fm = new FileManager(curDi.FullName);
			fileselector.FileName = fm.GetFullPath("_dortebex.wizard.report.html");
			SetState(ProcessingState.Idle);
		}
		/// <summary>
		/// Lists each distinct template attribute of a p:report element whose file exists in the
		/// XSLT folder. The first element wins, so two reports naming the same template give one
		/// row carrying the first report's name. The Description column is the list width minus
		/// 140, so 236 at the designer width of 376.
		/// </summary>
		private void InitializeTemplates(DirectoryInfo di)
		{
			string strTemplatePath = Global.FileManager.GetFullPath(UriBase.Xslt);
			Hashtable ht = new Hashtable();
			lvTemplates.Columns.Add("Report", 120, HorizontalAlignment.Left);
			lvTemplates.Columns.Add("Description", lvTemplates.Width - 140, HorizontalAlignment.Left);

			XPathNodeIterator myXPathIterator = XmlProcessor.GetXPathNodeIterator(xmlAnalysis, "//p:report");
									
			while (myXPathIterator.MoveNext()) 
			{
				XmlElement xeReport = XmlProcessor.GetCurrentElement(myXPathIterator);
				string curReportTemplate = xeReport.GetAttribute("template");

				if (File.Exists(strTemplatePath + "\\" + curReportTemplate))
				{
					if (!ht.ContainsKey(curReportTemplate))
					{
						// The hashtable serves only as a seen-set; the stored hash value is never
						// read.
						ht.Add(curReportTemplate, curReportTemplate.GetHashCode());
						ListViewItem lvItem = new ListViewItem(curReportTemplate, 0); //icon
						lvItem.XmlElement = xeReport;
						lvItem.SubItems.Add(xeReport.GetAttribute("name"));
						lvItem.ImageIndex = Global.IconFactory.GetGeneralImageIndex("report");
						lvTemplates.Items.Add(lvItem);
					}
				}
			}
			// Reselects the last saved template. A failed setting lookup is traced and leaves
			// nothing selected.
			try
			{
				string rep = Global.GetAppSetting("ReportDefaultTemplate");
				for (int i = 0; i < lvTemplates.Items.Count; i++)
					if (lvTemplates.Items[i].Text.Equals(rep))
						lvTemplates.Items[i].Selected = true;
			}
			catch (Exception ex)
			{
				Global.Trace(ex);
			}
		}

		/// <summary>
		/// Reads the same folder as the templates, so template files also appear as layouts.
		/// </summary>
		private void InitializeLayouts(DirectoryInfo di)
		{
			foreach (FileInfo f in di.GetFiles("*.xslt"))
				ddlLayout.Items.Add(f.Name);
			
			try
			{
				ddlLayout.SelectedItem = Global.GetAppSetting("ReportDefaultLayout");
			}
			catch (Exception ex)
			{
				Global.Trace(ex);
			}
		}
		private void InitializeStyles(DirectoryInfo di)
		{
			foreach (FileInfo f in di.GetFiles("*.css"))
				ddlStyle.Items.Add(f.Name);
			
			try
			{
				ddlStyle.SelectedItem = Global.GetAppSetting("ReportDefaultStyle");
			}
			catch (Exception ex)
			{
				Global.Trace(ex);
			}
		}

		/// <summary>
		/// Both checks run before the state switch, so a Cancel click also needs a template, layout
		/// and style selected.
		/// </summary>
		public void Generate()
		{
			if (lvTemplates.SelectedItems.Count == 0)
			{
				Global.ShowMessage("Please select desired report template...");
				return;
			}
			if (ddlLayout.SelectedItem == null || ddlStyle.SelectedItem == null)
			{
				Global.ShowMessage("Please select desired report layout and style...");
				return;
			}

			// One button both starts and cancels. A click while Idle starts a run, a click while
			// Running asks for cancellation, and a click while Canceled does nothing because
			// SetState disables the button.
			switch (state)
			{
				case ProcessingState.Idle:
					SetState(ProcessingState.Running);
					DelegateGeneral asyncdown = new DelegateGeneral(GenerateSlow);
					// The delegate travels as AsyncState so ReportFinishedCallback can call
					// EndInvoke on it.
					asyncdown.BeginInvoke(new AsyncCallback(ReportFinishedCallback), asyncdown);
				break;
				case ProcessingState.Running:
					SetState(ProcessingState.Canceled);
				break;
			}
		}
		private void SetState(ProcessingState state)
		{
			this.state = state;
			this.Cursor = (state == ProcessingState.Running ? Cursors.AppStarting : Cursors.Default);
			this.cmdCreate.Text = (state == ProcessingState.Idle ? "Create" : "Cancel");
			// While Canceled the button stays disabled until the worker ends, so a second run
			// can't start before the first has stopped.
			this.cmdCreate.Enabled = (state != ProcessingState.Canceled);
		}
		/// <summary>
		/// Runs on a thread-pool thread. Both outputs are written in the analysed document's
		/// directory.
		/// </summary>
		private void GenerateSlow()
		{
			rp = new ReportProcessor(XmlAnalysis);
			// Subscribes before Generate so every status report reaches the panel.
			rp.StatusChanged += new StatusChangedEventHandler(StatusChangedEvent);

			DirectoryInfo curDi = Global.FileManager.GetDirectoryInfo(XmlAnalysis.DocumentElement);
			FileManager fm = new FileManager(curDi.FullName);

			rp.FileManager = fm;
			rp.RecreateImages = chkRecreateImages.Checked;
			rp.Template = fm.GetFullPath(UriBase.Xslt, this.lvTemplates.SelectedItems[0].Text);
			rp.Layout = fm.GetFullPath(UriBase.Xslt, this.ddlLayout.SelectedItem.ToString());
			rp.Style = fm.GetFullPath(UriBase.Xslt, this.ddlStyle.SelectedItem.ToString());
			rp.OutputXml = fm.GetFullPath("_dortebex.wizard.report.xml");
			rp.OutputHtml = fm.GetFullPath("_dortebex.wizard.report.html");

			rp.Generate();
		}
		/// <summary>
		/// Worker calls re-enter through Invoke, so the controls are touched only on the UI thread.
		/// </summary>
		private void StatusChangedEvent(object sender, StatusArgs e)
		{
			if (this.InvokeRequired)
			{
				StatusChangedEventHandler d = new StatusChangedEventHandler(this.StatusChangedEvent);
				this.Invoke(d, new object[] { sender, e });
			}
			else
			{
				// Progress is a fraction. With the default Maximum of 100, a Progress of 0.25
				// gives 25.
				progressbar.Value = (int) (progressbar.Maximum * e.Progress);
				txtStatus.AppendText(Environment.NewLine + e.Message);
				// Copies the panel's current state, including Canceled, into the event arguments
				// for the sender to read.
				e.State = state;
			}
		}
		/// <summary>
		/// Runs on the worker thread once GenerateSlow ends.
		/// </summary>
		private void ReportFinishedCallback(IAsyncResult ar)
		{
			try
			{
				((DelegateGeneral) ar.AsyncState).EndInvoke(ar);
			}
			catch (Exception ex)
			{
				Global.Trace(ex);
				state = ProcessingState.Canceled;
			}
			ShowReports();
		}
		private void ShowReports()
		{
			if (this.InvokeRequired)
			{
				DelegateGeneral d = new DelegateGeneral(this.ShowReports);
				this.Invoke(d);
			}
			else
			{
				// Only a run that ends still in Running opens its output; a run that ends in
				// Canceled shows nothing. Either way the panel goes back to Idle.
				if (state == ProcessingState.Running)
				{
					ShowIntermediateReport();
					ShowReport();
				}
				SetState(ProcessingState.Idle);
			}
		}
		/// <summary>
		/// Offers the XML preview only when ReportSaveXML is true. "Default XML" hands the file to
		/// the system's default program; any other value opens it in an in-app form.
		/// </summary>
		private void ShowIntermediateReport()
		{
			if (rp == null)
				return;

			if (Parser.ToBoolean(Global.GetAppSetting("ReportSaveXML")))
			{
				DialogResult choice = Global.ShowYesNoQuestion("Preview intermediate report?");
				if (choice == DialogResult.Yes)
				{
					if (Global.GetAppSetting("ReportPreviewWith").Equals("Default XML"))
					{
						Global.ProcessManager.Start(rp.OutputXml);
					}
					else
					{
						Global.ShowFormDialog(new FormTemplate(rp.OutputXml));
					}
				}
			}
		}
		private void ShowReport()
		{
			if (rp == null)
				return;

			// "Default HTML" opens the file with the system handler; any other value uses the
			// built-in viewer.
			if (Global.GetAppSetting("ReportViewWith").Equals("Default HTML"))
			{
				Global.ProcessManager.Start(rp.OutputHtml);
			}
			else
			{
				Global.ShowForm(new FormReportViewer(rp.OutputHtml));
			}
		}
		protected override void Dispose( bool disposing )
		{
			if (disposing)
				if (components != null)
					components.Dispose();

			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.panelMain = new Panel();
			this.grpProgress = new GroupBox();
			this.progressbar = new System.Windows.Forms.ProgressBar();
			this.txtStatus = new TextBoxMemo();
			this.grpTemplates = new GroupBox();
			this.lblStyle = new Label();
			this.lblLayout = new Label();
			this.lvTemplates = new ListView();
			this.ddlStyle = new DropDownList();
			this.ddlLayout = new DropDownList();
			this.grpActions = new GroupBox();
			this.chkRecreateImages = new CheckBox();
			this.lblCreatedBy = new Label();
			this.lblCreatedOn = new Label();
			this.fileselector = new FileSelector();
			this.cmdPreview = new Button();
			this.cmdCreate = new Button();
			this.panelMain.SuspendLayout();
			this.grpProgress.SuspendLayout();
			this.grpTemplates.SuspendLayout();
			this.grpActions.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelMain
			// 
			this.panelMain.AutoScroll = true;
			this.panelMain.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panelMain.Controls.Add(this.grpProgress);
			this.panelMain.Controls.Add(this.grpTemplates);
			this.panelMain.Controls.Add(this.grpActions);
			this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelMain.DockPadding.All = 8;
			this.panelMain.Location = new System.Drawing.Point(0, 0);
			this.panelMain.Name = "panelMain";
			this.panelMain.Size = new System.Drawing.Size(408, 392);
			this.panelMain.TabIndex = 15;
			// 
			// grpProgress
			// 
			this.grpProgress.Controls.Add(this.progressbar);
			this.grpProgress.Controls.Add(this.txtStatus);
			this.grpProgress.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grpProgress.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpProgress.Location = new System.Drawing.Point(8, 168);
			this.grpProgress.Name = "grpProgress";
			this.grpProgress.Size = new System.Drawing.Size(392, 120);
			this.grpProgress.TabIndex = 7;
			this.grpProgress.TabStop = false;
			this.grpProgress.Text = "Progress";
			// 
			// progressbar
			// 
			this.progressbar.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.progressbar.Location = new System.Drawing.Point(8, 96);
			this.progressbar.Name = "progressbar";
			this.progressbar.Size = new System.Drawing.Size(376, 16);
			this.progressbar.TabIndex = 1;
			// 
			// txtStatus
			// 
			this.txtStatus.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtStatus.BackColor = System.Drawing.Color.WhiteSmoke;
			this.txtStatus.Filter = "";
			this.txtStatus.Location = new System.Drawing.Point(8, 16);
			this.txtStatus.MaxLength = 32765;
			this.txtStatus.Multiline = true;
			this.txtStatus.Name = "txtStatus";
			this.txtStatus.ReadOnly = true;
			this.txtStatus.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtStatus.Size = new System.Drawing.Size(376, 72);
			this.txtStatus.TabIndex = 0;
			this.txtStatus.Text = "";
			this.txtStatus.ValueAttribute = "value";
			this.txtStatus.XmlElement = null;
			// 
			// grpTemplates
			// 
			this.grpTemplates.Controls.Add(this.lblStyle);
			this.grpTemplates.Controls.Add(this.lblLayout);
			this.grpTemplates.Controls.Add(this.lvTemplates);
			this.grpTemplates.Controls.Add(this.ddlStyle);
			this.grpTemplates.Controls.Add(this.ddlLayout);
			this.grpTemplates.Dock = System.Windows.Forms.DockStyle.Top;
			this.grpTemplates.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpTemplates.Location = new System.Drawing.Point(8, 8);
			this.grpTemplates.Name = "grpTemplates";
			this.grpTemplates.Size = new System.Drawing.Size(392, 160);
			this.grpTemplates.TabIndex = 0;
			this.grpTemplates.TabStop = false;
			this.grpTemplates.Text = "Report templates - Contents, Layout and Style";
			// 
			// lblStyle
			// 
			this.lblStyle.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblStyle.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblStyle.Location = new System.Drawing.Point(196, 136);
			this.lblStyle.Name = "lblStyle";
			this.lblStyle.Size = new System.Drawing.Size(32, 14);
			this.lblStyle.TabIndex = 2;
			this.lblStyle.Text = "Style";
			// 
			// lblLayout
			// 
			this.lblLayout.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblLayout.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblLayout.Location = new System.Drawing.Point(4, 136);
			this.lblLayout.Name = "lblLayout";
			this.lblLayout.Size = new System.Drawing.Size(40, 14);
			this.lblLayout.TabIndex = 0;
			this.lblLayout.Text = "Layout";
			// 
			// lvTemplates
			// 
			this.lvTemplates.AllowColumnReorder = true;
			this.lvTemplates.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Bottom)));
			this.lvTemplates.FullRowSelect = true;
			this.lvTemplates.HideSelection = false;
			this.lvTemplates.Location = new System.Drawing.Point(8, 16);
			this.lvTemplates.MultiSelect = false;
			this.lvTemplates.Name = "lvTemplates";
			this.lvTemplates.Size = new System.Drawing.Size(376, 108);
			this.lvTemplates.TabIndex = 23;
			this.lvTemplates.View = System.Windows.Forms.View.Details;
			this.lvTemplates.SelectedIndexChanged += new System.EventHandler(this.lvTemplates_SelectedIndexChanged);
			// 
			// ddlStyle
			// 
			this.ddlStyle.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.ddlStyle.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ddlStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlStyle.Filter = "";
			this.ddlStyle.Location = new System.Drawing.Point(232, 132);
			this.ddlStyle.Name = "ddlStyle";
			this.ddlStyle.Size = new System.Drawing.Size(152, 21);
			this.ddlStyle.TabIndex = 3;
			this.ddlStyle.XmlElement = null;
			this.ddlStyle.SelectedIndexChanged += new System.EventHandler(this.ddlStyle_SelectedIndexChanged);
			// 
			// ddlLayout
			// 
			this.ddlLayout.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.ddlLayout.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ddlLayout.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlLayout.Filter = "";
			this.ddlLayout.Location = new System.Drawing.Point(48, 132);
			this.ddlLayout.Name = "ddlLayout";
			this.ddlLayout.Size = new System.Drawing.Size(144, 21);
			this.ddlLayout.TabIndex = 1;
			this.ddlLayout.XmlElement = null;
			this.ddlLayout.SelectedIndexChanged += new System.EventHandler(this.ddlLayout_SelectedIndexChanged);
			// 
			// grpActions
			// 
			this.grpActions.Controls.Add(this.chkRecreateImages);
			this.grpActions.Controls.Add(this.lblCreatedBy);
			this.grpActions.Controls.Add(this.lblCreatedOn);
			this.grpActions.Controls.Add(this.fileselector);
			this.grpActions.Controls.Add(this.cmdPreview);
			this.grpActions.Controls.Add(this.cmdCreate);
			this.grpActions.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.grpActions.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpActions.Location = new System.Drawing.Point(8, 288);
			this.grpActions.Name = "grpActions";
			this.grpActions.Size = new System.Drawing.Size(392, 96);
			this.grpActions.TabIndex = 6;
			this.grpActions.TabStop = false;
			this.grpActions.Text = "Output";
			// 
			// chkRecreateImages
			// 
			this.chkRecreateImages.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.chkRecreateImages.Filter = "";
			this.chkRecreateImages.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkRecreateImages.Location = new System.Drawing.Point(88, 60);
			this.chkRecreateImages.Name = "chkRecreateImages";
			this.chkRecreateImages.Size = new System.Drawing.Size(112, 24);
			this.chkRecreateImages.TabIndex = 25;
			this.chkRecreateImages.Text = "Recreate images";
			this.chkRecreateImages.ThreeState = true;
			this.chkRecreateImages.XmlElement = null;
			// 
			// lblCreatedBy
			// 
			this.lblCreatedBy.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblCreatedBy.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblCreatedBy.Location = new System.Drawing.Point(180, 40);
			this.lblCreatedBy.Name = "lblCreatedBy";
			this.lblCreatedBy.Size = new System.Drawing.Size(196, 14);
			this.lblCreatedBy.TabIndex = 24;
			this.lblCreatedBy.Text = "By";
			// 
			// lblCreatedOn
			// 
			this.lblCreatedOn.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblCreatedOn.Location = new System.Drawing.Point(8, 40);
			this.lblCreatedOn.Name = "lblCreatedOn";
			this.lblCreatedOn.Size = new System.Drawing.Size(184, 14);
			this.lblCreatedOn.TabIndex = 23;
			this.lblCreatedOn.Text = "Created on";
			// 
			// fileselector
			// 
			this.fileselector.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.fileselector.Enabled = false;
			this.fileselector.Filter = "";
			this.fileselector.InitialDirectory = "";
			this.fileselector.IsDirty = false;
			this.fileselector.Location = new System.Drawing.Point(8, 16);
			this.fileselector.Name = "fileselector";
			this.fileselector.Size = new System.Drawing.Size(376, 21);
			this.fileselector.TabIndex = 19;
			this.fileselector.Title = "";
			this.fileselector.ToolTip = "Select a new file...";
			this.fileselector.HelpTopic = "wizard.html";
			// 
			// cmdPreview
			// 
			this.cmdPreview.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdPreview.Enabled = false;
			this.cmdPreview.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdPreview.Location = new System.Drawing.Point(312, 60);
			this.cmdPreview.Name = "cmdPreview";
			this.cmdPreview.Size = new System.Drawing.Size(72, 24);
			this.cmdPreview.TabIndex = 18;
			this.cmdPreview.Text = "&Preview...";
			this.cmdPreview.ToolTip = "Create report based on selected template, layout, and style";
			// 
			// cmdCreate
			// 
			this.cmdCreate.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cmdCreate.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdCreate.Location = new System.Drawing.Point(8, 60);
			this.cmdCreate.Name = "cmdCreate";
			this.cmdCreate.Size = new System.Drawing.Size(72, 24);
			this.cmdCreate.TabIndex = 17;
			this.cmdCreate.Text = "&Create...";
			this.cmdCreate.ToolTip = "Create report based on selected template, layout, and style";
			this.cmdCreate.Click += new System.EventHandler(this.cmdCreate_Click);
			// 
			// ReportGenerator
			// 
			this.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.Controls.Add(this.panelMain);
			this.Name = "ReportGenerator";
			this.Size = new System.Drawing.Size(408, 392);
			this.panelMain.ResumeLayout(false);
			this.grpProgress.ResumeLayout(false);
			this.grpTemplates.ResumeLayout(false);
			this.grpActions.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void cmdCreate_Click(object sender, EventArgs e)
		{
			Generate();
		}
		/// <summary>
		/// The saved choices are read back by the Initialize methods to preselect these items next
		/// time.
		/// </summary>
		private void lvTemplates_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.lvTemplates.SelectedItems.Count > 0)
				Global.SetAppSetting("ReportDefaultTemplate", this.lvTemplates.SelectedItems[0].Text);
		}
		private void ddlLayout_SelectedIndexChanged(object sender, EventArgs e)
		{
			Global.SetAppSetting("ReportDefaultLayout", this.ddlLayout.SelectedItem.ToString());
		}
		private void ddlStyle_SelectedIndexChanged(object sender, EventArgs e)
		{
			Global.SetAppSetting("ReportDefaultStyle", this.ddlStyle.SelectedItem.ToString());
		}
	}
}
