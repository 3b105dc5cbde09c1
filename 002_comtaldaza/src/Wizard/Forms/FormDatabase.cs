/*
 * Lets the user browse an XML database file, picked from three sources, in a tree, and shows the
 * selected element in one of three right-hand tabs. On load the controls are set up and the online
 * source is opened. The source path is resolved and parsed into a new document, the tree is
 * rebuilt from it, and the selection is handled as if it had changed. The handler sets the last
 * selected element, which the active tab then displays. The database, document and element fields
 * are the state that these steps share. On closing, a changed document can be saved.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

using com.taldaza.Common;
using com.taldaza.Drawing;
using com.taldaza.Wizard.Controls;


namespace com.taldaza.Wizard.Forms
{
	public class FormDatabase : FormStandard
	{
		/// <summary>
		/// Which source's toggle is pushed and which path is loaded. It starts at Online to match
		/// the designer's pushed online button.
		/// </summary>
		private Database database = Database.Online;
		/// <summary>
		/// Set only when an element node is selected. Selecting any other kind of node keeps the
		/// previous element, and the field stays null until one is chosen.
		/// </summary>
		private XmlElement xmlElement = null;
		/// <summary>
		/// Null until the first load succeeds. Closing skips its save prompt while it is null.
		/// </summary>
		private XmlDocDatabase xmldatabase = null;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;

		private PanelBackground panelMain;
		private ToolBarTree toolBarTreeViewOnline;
		private PanelBackground panelControls;
		private System.Windows.Forms.Splitter splitter1;
		private com.taldaza.Wizard.Controls.TabControl tabControlLeft;
		private com.taldaza.Wizard.Controls.TabControl tabControlRight;
		private com.taldaza.Wizard.Controls.GroupBox grpBrowseDatabase;

		private com.taldaza.Wizard.Controls.TabPage tabQuickRenderer;
		private com.taldaza.Wizard.Controls.TabPage tabQuickEdit;
		private com.taldaza.Wizard.Controls.TabPage tabQuickInfo;
		private com.taldaza.Wizard.Controls.TabPage tabBrowse;

		private com.taldaza.Wizard.Controls.EditTemplate editTemplate;
		private com.taldaza.Drawing.RendererQuick canvasQuick;

		private com.taldaza.Wizard.Controls.GroupBox grpInfo;
		private TreeViewXml treeview;
		private System.Windows.Forms.ToolBar toolbar;
		private System.Windows.Forms.ToolBarButton cmdOnline;
		private System.Windows.Forms.ToolBarButton cmdLocal;
		private System.Windows.Forms.ToolBarButton cmdRefresh;
		private System.Windows.Forms.ToolBarButton sep1;
		private System.Windows.Forms.ToolBarButton cmdCustom;
		private System.Windows.Forms.TabPage tabSearch;
		private com.taldaza.Wizard.Controls.Label lblDatabase;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private com.taldaza.Wizard.Controls.Button cmdReport;
		private com.taldaza.Wizard.Controls.Panel panelBrowseDatabase;

		private System.ComponentModel.Container components = null;

		public FormDatabase()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The element last selected in the tree; a caller that shows this window as a picker
		/// reads it after the window closes.
		/// </summary>
		public XmlElement XmlElement
		{
			get { return xmlElement; }
		}

		#region Boiler Plate

		/// <summary>
		/// Controls and handlers must be set up before the first load. That way the settings filter
		/// is on the tree before FillTree runs.
		/// </summary>
		private void FormDatabase_Load(object sender, System.EventArgs e)
		{
			InitializeControls();
			SwitchDatabase();
		}

		private void InitializeControls()
		{
			#region toolbar
			toolbar.ImageList = Global.IconFactory.GetGeneralImageList();
			cmdOnline.ImageIndex  = Global.IconFactory.GetGeneralImageIndex("online");
			cmdLocal.ImageIndex   = Global.IconFactory.GetGeneralImageIndex("local");
			cmdCustom.ImageIndex  = Global.IconFactory.GetGeneralImageIndex("explorer");
			cmdRefresh.ImageIndex = Global.IconFactory.GetGeneralImageIndex("refresh");
			#endregion

			tabControlLeft.ImageList = Global.IconFactory.GetGeneralImageList();
			tabBrowse.ImageIndex = Global.IconFactory.GetGeneralImageIndex("tree");
			tabSearch.ImageIndex = Global.IconFactory.GetGeneralImageIndex("find");

			tabControlRight.ImageList    = Global.IconFactory.GetGeneralImageList();
			tabQuickInfo.ImageIndex      = Global.IconFactory.GetGeneralImageIndex("chart");
			tabQuickRenderer.ImageIndex  = Global.IconFactory.GetGeneralImageIndex("dortebex3d");
			tabQuickEdit.ImageIndex      = Global.IconFactory.GetGeneralImageIndex("design");

			// The tree toolbar gets the same filter so its buttons match what the tree shows.
			treeview.Filter = Global.GetAppSetting("FilterTreeViewDatabase");
			toolBarTreeViewOnline.Filter = treeview.Filter;

			tabControlRight.SelectedIndexChanged += new EventHandler(tabControl_SelectedIndexChanged);
			toolBarTreeViewOnline.ButtonClicked  += new ToolBarButtonClickEventHandler(ToolBarButtonClicked);
			treeview.AfterSelect    += new TreeViewEventHandler(SelectionChanged);
			treeview.ContentsChanged    += new TreeViewChangedEventHandler(OnContentsChanged);

			// hide expert functions
			this.cmdReport.Visible = false;
		}

		/// <summary>
		/// Syncs the three toggle buttons to the chosen source and then loads that source's file. A
		/// FileNotFoundException from the path check is not caught here and reaches the caller.
		/// </summary>
		private void SwitchDatabase()
		{
			cmdOnline.Pushed = (this.database == Database.Online);
			cmdLocal.Pushed  = (this.database == Database.Local);
			cmdCustom.Pushed = (this.database == Database.Custom);

			// For example, Local resolves the "UriDatabaseLocal" setting to a full path through
			// FileManager.
			switch (this.database)
			{
				case Database.Online:
					this.SwitchDatabase(Global.FileManager.GetFullPathFromAppSetting("UriDatabaseOnline"));
					break;
				case Database.Local:
					this.SwitchDatabase(Global.FileManager.GetFullPathFromAppSetting("UriDatabaseLocal"));
					break;
				case Database.Custom:
					if (this.openFileDialog.ShowDialog() == DialogResult.OK)
					{
						this.SwitchDatabase(this.openFileDialog.FileName);
					}
					else
					{
						// Cancelling the file dialog falls back to the online database: its
						// button and its document.
						this.database = Database.Online;
						this.SwitchDatabase();
					}
					break;
				default:
					break;
			}
		}

		private void SwitchDatabase(string filename)
		{
			// A missing file throws here, so the current tree and document stay as they were; the
			// button handler tells the user and keeps the database that is loaded.
			if (!System.IO.File.Exists(filename))
			{
				throw new System.IO.FileNotFoundException("Database cannot be found.", filename);
			}

			// The new document replaces the old one before the tree is rebuilt from it.
			this.xmldatabase = new XmlDocDatabase(filename);
			this.LoadDatabase();
		}


		/// <summary>
		/// Needs a loaded document. It is also reused by the refresh button after the folder
		/// search, so the tree reflects any changes.
		/// </summary>
		private void LoadDatabase()
		{
			this.treeview.Nodes.Clear();
			this.treeview.FillTree(xmldatabase);
			// Called with null event args. SelectionChanged reads the tree's current node instead
			// of the args, so it updates the title and tabs for whatever node FillTree left
			// current.
			this.SelectionChanged(this, null);
		}
	
		/// <summary>
		/// KeyPreview is on, so the form sees keys before its child controls. The renderer handles
		/// them first, and its errors are only traced so that base handling still runs.
		/// </summary>
		protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
		{
			try
			{
				canvasQuick.EvaluateKeyEvent(e);
			}
			catch (Exception ex)
			{
				Global.Trace(ex);
			}
			base.OnKeyDown (e);
		}
		#region Dispose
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
		#endregion
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormDatabase));
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.panelMain = new com.taldaza.Wizard.Controls.PanelBackground();
            this.panelControls = new com.taldaza.Wizard.Controls.PanelBackground();
            this.tabControlRight = new com.taldaza.Wizard.Controls.TabControl();
            this.tabQuickInfo = new com.taldaza.Wizard.Controls.TabPage();
            this.grpInfo = new com.taldaza.Wizard.Controls.GroupBox();
            this.tabQuickRenderer = new com.taldaza.Wizard.Controls.TabPage();
            this.canvasQuick = new com.taldaza.Drawing.RendererQuick();
            this.tabQuickEdit = new com.taldaza.Wizard.Controls.TabPage();
            this.editTemplate = new com.taldaza.Wizard.Controls.EditTemplate();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.tabControlLeft = new com.taldaza.Wizard.Controls.TabControl();
            this.tabBrowse = new com.taldaza.Wizard.Controls.TabPage();
            this.grpBrowseDatabase = new com.taldaza.Wizard.Controls.GroupBox();
            this.treeview = new com.taldaza.Wizard.Controls.TreeViewXml();
            this.panelBrowseDatabase = new com.taldaza.Wizard.Controls.Panel();
            this.lblDatabase = new com.taldaza.Wizard.Controls.Label();
            this.toolbar = new System.Windows.Forms.ToolBar();
            this.cmdOnline = new System.Windows.Forms.ToolBarButton();
            this.cmdLocal = new System.Windows.Forms.ToolBarButton();
            this.cmdCustom = new System.Windows.Forms.ToolBarButton();
            this.sep1 = new System.Windows.Forms.ToolBarButton();
            this.cmdRefresh = new System.Windows.Forms.ToolBarButton();
            this.tabSearch = new System.Windows.Forms.TabPage();
            this.toolBarTreeViewOnline = new com.taldaza.Wizard.Controls.ToolBarTree();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.cmdReport = new com.taldaza.Wizard.Controls.Button();
            this.panelMain.SuspendLayout();
            this.panelControls.SuspendLayout();
            this.tabControlRight.SuspendLayout();
            this.tabQuickInfo.SuspendLayout();
            this.tabQuickRenderer.SuspendLayout();
            this.tabQuickEdit.SuspendLayout();
            this.tabControlLeft.SuspendLayout();
            this.tabBrowse.SuspendLayout();
            this.grpBrowseDatabase.SuspendLayout();
            this.panelBrowseDatabase.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmdClose
            // 
            this.cmdClose.Name = "cmdClose";
            // 
            // cmdHelp
            // 
            this.cmdHelp.Name = "cmdHelp";
            // 
            // lblProductTitle
            // 
            this.lblProductTitle.Name = "lblProductTitle";
            // 
            // urlHome
            // 
            this.urlHome.Name = "urlHome";
            // 
            // panelMain
            // 
            this.panelMain.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.panelMain.AutoScroll = true;
            this.panelMain.BackColor = System.Drawing.SystemColors.ControlLight;
            this.panelMain.Controls.Add(this.panelControls);
            this.panelMain.Controls.Add(this.toolBarTreeViewOnline);
            this.panelMain.DockPadding.All = 4;
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(792, 536);
            this.panelMain.TabIndex = 4;
            // 
            // panelControls
            // 
            this.panelControls.AutoScroll = true;
            this.panelControls.BackColor = System.Drawing.SystemColors.ControlLight;
            this.panelControls.Controls.Add(this.tabControlRight);
            this.panelControls.Controls.Add(this.splitter1);
            this.panelControls.Controls.Add(this.tabControlLeft);
            this.panelControls.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControls.Location = new System.Drawing.Point(4, 32);
            this.panelControls.Name = "panelControls";
            this.panelControls.Size = new System.Drawing.Size(784, 500);
            this.panelControls.TabIndex = 5;
            // 
            // tabControlRight
            // 
            this.tabControlRight.Controls.Add(this.tabQuickInfo);
            this.tabControlRight.Controls.Add(this.tabQuickRenderer);
            this.tabControlRight.Controls.Add(this.tabQuickEdit);
            this.tabControlRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlRight.Location = new System.Drawing.Point(243, 0);
            this.tabControlRight.Name = "tabControlRight";
            this.tabControlRight.SelectedIndex = 0;
            this.tabControlRight.ShowToolTips = true;
            this.tabControlRight.Size = new System.Drawing.Size(541, 500);
            this.tabControlRight.TabIndex = 7;
            // 
            // tabQuickInfo
            // 
            this.tabQuickInfo.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.tabQuickInfo.Controls.Add(this.grpInfo);
            this.tabQuickInfo.DockPadding.All = 4;
            this.tabQuickInfo.ID = "";
            this.tabQuickInfo.Location = new System.Drawing.Point(4, 22);
            this.tabQuickInfo.Name = "tabQuickInfo";
            this.tabQuickInfo.Size = new System.Drawing.Size(533, 474);
            this.tabQuickInfo.TabIndex = 0;
            this.tabQuickInfo.Text = "Quick Info";
            this.tabQuickInfo.ToolTipText = "Show data of selected element in a Quick Chart";
            // 
            // grpInfo
            // 
            this.grpInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpInfo.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpInfo.Location = new System.Drawing.Point(4, 4);
            this.grpInfo.Name = "grpInfo";
            this.grpInfo.Size = new System.Drawing.Size(525, 466);
            this.grpInfo.TabIndex = 0;
            this.grpInfo.TabStop = false;
            this.grpInfo.Text = "More information";
            // 
            // tabQuickRenderer
            // 
            this.tabQuickRenderer.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.tabQuickRenderer.Controls.Add(this.canvasQuick);
            this.tabQuickRenderer.DockPadding.All = 4;
            this.tabQuickRenderer.ID = "";
            this.tabQuickRenderer.Location = new System.Drawing.Point(4, 22);
            this.tabQuickRenderer.Name = "tabQuickRenderer";
            this.tabQuickRenderer.Size = new System.Drawing.Size(533, 474);
            this.tabQuickRenderer.TabIndex = 1;
            this.tabQuickRenderer.Text = "Quick Renderer";
            this.tabQuickRenderer.ToolTipText = "Show data of selected element in a Quick Renderer";
            this.tabQuickRenderer.Visible = false;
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
            this.canvasQuick.Size = new System.Drawing.Size(525, 466);
            this.canvasQuick.TabIndex = 0;
            this.canvasQuick.XmlElement = null;
            // 
            // tabQuickEdit
            // 
            this.tabQuickEdit.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.tabQuickEdit.Controls.Add(this.editTemplate);
            this.tabQuickEdit.DockPadding.All = 4;
            this.tabQuickEdit.ID = "";
            this.tabQuickEdit.Location = new System.Drawing.Point(4, 22);
            this.tabQuickEdit.Name = "tabQuickEdit";
            this.tabQuickEdit.Size = new System.Drawing.Size(533, 474);
            this.tabQuickEdit.TabIndex = 2;
            this.tabQuickEdit.Text = "Quick Edit";
            // 
            // editTemplate
            // 
            this.editTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.editTemplate.Filter = "";
            this.editTemplate.HelpTopic = "wizard.html";
            this.editTemplate.IsDirty = false;
            this.editTemplate.Location = new System.Drawing.Point(4, 4);
            this.editTemplate.Name = "editTemplate";
            this.editTemplate.ShowGradient = false;
            this.editTemplate.Size = new System.Drawing.Size(525, 466);
            this.editTemplate.TabIndex = 0;
            this.editTemplate.XmlElement = null;
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(240, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 500);
            this.splitter1.TabIndex = 6;
            this.splitter1.TabStop = false;
            // 
            // tabControlLeft
            // 
            this.tabControlLeft.Controls.Add(this.tabBrowse);
            this.tabControlLeft.Controls.Add(this.tabSearch);
            this.tabControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.tabControlLeft.Location = new System.Drawing.Point(0, 0);
            this.tabControlLeft.Name = "tabControlLeft";
            this.tabControlLeft.SelectedIndex = 0;
            this.tabControlLeft.ShowToolTips = true;
            this.tabControlLeft.Size = new System.Drawing.Size(240, 500);
            this.tabControlLeft.TabIndex = 5;
            // 
            // tabBrowse
            // 
            this.tabBrowse.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.tabBrowse.Controls.Add(this.grpBrowseDatabase);
            this.tabBrowse.DockPadding.All = 4;
            this.tabBrowse.ID = "";
            this.tabBrowse.Location = new System.Drawing.Point(4, 22);
            this.tabBrowse.Name = "tabBrowse";
            this.tabBrowse.Size = new System.Drawing.Size(232, 474);
            this.tabBrowse.TabIndex = 0;
            this.tabBrowse.Text = "Browse";
            this.tabBrowse.ToolTipText = "Browse database of online kinematic data";
            // 
            // grpBrowseDatabase
            // 
            this.grpBrowseDatabase.BackColor = System.Drawing.Color.White;
            this.grpBrowseDatabase.Controls.Add(this.treeview);
            this.grpBrowseDatabase.Controls.Add(this.panelBrowseDatabase);
            this.grpBrowseDatabase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpBrowseDatabase.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpBrowseDatabase.Location = new System.Drawing.Point(4, 4);
            this.grpBrowseDatabase.Name = "grpBrowseDatabase";
            this.grpBrowseDatabase.Size = new System.Drawing.Size(224, 466);
            this.grpBrowseDatabase.TabIndex = 1;
            this.grpBrowseDatabase.TabStop = false;
            this.grpBrowseDatabase.Text = "Browse database";
            // 
            // treeview
            // 
            this.treeview.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeview.CurrentNode = null;
            this.treeview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeview.Filter = "*";
            this.treeview.HideSelection = false;
            this.treeview.HotTracking = true;
            this.treeview.LabelEdit = true;
            this.treeview.Location = new System.Drawing.Point(3, 56);
            this.treeview.Name = "treeview";
            this.treeview.PathSeparator = "/";
            this.treeview.ShowRootLines = false;
            this.treeview.Size = new System.Drawing.Size(218, 407);
            this.treeview.TabIndex = 3;
            // 
            // panelBrowseDatabase
            // 
            this.panelBrowseDatabase.AutoScroll = true;
            this.panelBrowseDatabase.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panelBrowseDatabase.Controls.Add(this.lblDatabase);
            this.panelBrowseDatabase.Controls.Add(this.toolbar);
            this.panelBrowseDatabase.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelBrowseDatabase.Location = new System.Drawing.Point(3, 16);
            this.panelBrowseDatabase.Name = "panelBrowseDatabase";
            this.panelBrowseDatabase.Size = new System.Drawing.Size(218, 40);
            this.panelBrowseDatabase.TabIndex = 2;
            this.panelBrowseDatabase.Visible = false;
            // 
            // lblDatabase
            // 
            this.lblDatabase.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblDatabase.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblDatabase.Location = new System.Drawing.Point(0, 26);
            this.lblDatabase.Name = "lblDatabase";
            this.lblDatabase.Size = new System.Drawing.Size(218, 14);
            this.lblDatabase.TabIndex = 11;
            this.lblDatabase.Text = "Database";
            // 
            // toolbar
            // 
            this.toolbar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.toolbar.AutoSize = false;
            this.toolbar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.cmdOnline,
            this.cmdLocal,
            this.cmdCustom,
            this.sep1,
            this.cmdRefresh});
            this.toolbar.ButtonSize = new System.Drawing.Size(36, 36);
            this.toolbar.Divider = false;
            this.toolbar.DropDownArrows = true;
            this.toolbar.Location = new System.Drawing.Point(0, 0);
            this.toolbar.Name = "toolbar";
            this.toolbar.ShowToolTips = true;
            this.toolbar.Size = new System.Drawing.Size(218, 24);
            this.toolbar.TabIndex = 10;
            this.toolbar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolbar_ButtonClick);
            // 
            // cmdOnline
            // 
            this.cmdOnline.Pushed = true;
            this.cmdOnline.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            this.cmdOnline.ToolTipText = "Online database [ taldaza.com ]";
            // 
            // cmdLocal
            // 
            this.cmdLocal.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            this.cmdLocal.ToolTipText = "Local database";
            // 
            // cmdCustom
            // 
            this.cmdCustom.ToolTipText = "Custom database";
            // 
            // sep1
            // 
            this.sep1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // cmdRefresh
            // 
            this.cmdRefresh.ToolTipText = "Refresh database";
            // 
            // tabSearch
            // 
            this.tabSearch.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.tabSearch.Location = new System.Drawing.Point(4, 22);
            this.tabSearch.Name = "tabSearch";
            this.tabSearch.Size = new System.Drawing.Size(232, 474);
            this.tabSearch.TabIndex = 2;
            this.tabSearch.Text = "Search";
            // 
            // toolBarTreeViewOnline
            // 
            this.toolBarTreeViewOnline.BackColor = System.Drawing.SystemColors.ControlLight;
            this.toolBarTreeViewOnline.Dock = System.Windows.Forms.DockStyle.Top;
            this.toolBarTreeViewOnline.Filter = "*";
            this.toolBarTreeViewOnline.HelpTopic = null;
            this.toolBarTreeViewOnline.IsDirty = false;
            this.toolBarTreeViewOnline.Location = new System.Drawing.Point(4, 4);
            this.toolBarTreeViewOnline.Name = "toolBarTreeViewOnline";
            this.toolBarTreeViewOnline.ShowGradient = false;
            this.toolBarTreeViewOnline.Size = new System.Drawing.Size(784, 28);
            this.toolBarTreeViewOnline.TabIndex = 4;
            this.toolBarTreeViewOnline.Visible = false;
            // 
            // openFileDialog
            // 
            this.openFileDialog.DefaultExt = "xml";
            this.openFileDialog.Filter = "DORTEBEX/Wizard Database XML Files (*.xml)|*.xml";
            this.openFileDialog.Title = "Select database file";
            // 
            // cmdReport
            // 
            this.cmdReport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdReport.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdReport.Location = new System.Drawing.Point(528, 540);
            this.cmdReport.Name = "cmdReport";
            this.cmdReport.TabIndex = 5;
            this.cmdReport.Text = "&Report...";
            this.cmdReport.ToolTip = "Generate report for currently selected element";
            this.cmdReport.Click += new System.EventHandler(this.cmdReport_Click);
            // 
            // FormDatabase
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(792, 566);
            this.Controls.Add(this.cmdReport);
            this.Controls.Add(this.panelMain);
            this.HelpTopic = "gui/FormDatabase.html";
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "FormDatabase";
            this.Singleton = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Database";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FormDatabase_Closing);
            this.Load += new System.EventHandler(this.FormDatabase_Load);
            this.Controls.SetChildIndex(this.urlHome, 0);
            this.Controls.SetChildIndex(this.lblProductTitle, 0);
            this.Controls.SetChildIndex(this.cmdHelp, 0);
            this.Controls.SetChildIndex(this.cmdClose, 0);
            this.Controls.SetChildIndex(this.panelMain, 0);
            this.Controls.SetChildIndex(this.cmdReport, 0);
            this.panelMain.ResumeLayout(false);
            this.panelControls.ResumeLayout(false);
            this.tabControlRight.ResumeLayout(false);
            this.tabQuickInfo.ResumeLayout(false);
            this.tabQuickRenderer.ResumeLayout(false);
            this.tabQuickEdit.ResumeLayout(false);
            this.tabControlLeft.ResumeLayout(false);
            this.tabBrowse.ResumeLayout(false);
            this.grpBrowseDatabase.ResumeLayout(false);
            this.panelBrowseDatabase.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
		#endregion

		#region Methods

		private void SelectionChanged(object sender, TreeViewEventArgs e)
		{
			// Uses CurrentNode rather than the event args, because LoadDatabase passes null.
			// CurrentNode must therefore be set.
			this.Text = "Database - " + this.treeview.CurrentNode.Text;
			if (this.treeview.CurrentNode is TreeNodeXmlElement)
			{
				xmlElement = ((TreeNodeXmlElement)treeview.CurrentNode).XmlElement;
			}
			RefreshControls();
		}

		/// <summary>
		/// Updates the contents of the currently active control element
		/// based on the currently selected xmlElement.
		/// </summary>
		public override void Refresh()
		{
			RefreshControls();
			base.Refresh ();
		}

		public void RefreshControls()
		{
			// The busy cursor and suspended layout cover the whole tab update and are restored
			// afterwards.
			this.Cursor = System.Windows.Forms.Cursors.AppStarting;
            this.SuspendLayout();

			toolBarTreeViewOnline.RefreshButtons(this.xmlElement);

			// Index 0 and any unexpected index show Quick Info. The render engine runs only while
			// tab 1 is active and is stopped for the other tabs.
			switch (this.tabControlRight.SelectedIndex)
			{
				case 0:
				default:
					this.canvasQuick.StopRendering();
					this.UpdateQuickInfo();
					break;
				case 1:
					this.canvasQuick.InitializeEngine();
					this.UpdateQuickRenderer();
					break;
				case 2:
					this.canvasQuick.StopRendering();
					this.UpdateQuickEdit();
					break;
			}

			this.ResumeLayout();
			this.Cursor = System.Windows.Forms.Cursors.Default;
		}

		private void SaveCurrentElement()
		{
			// Writes back only when the info group hosts an EditClue. The cast assumes EditClue
			// implements IControlXml.
			if ((this.grpInfo.Controls.Count > 0)
				&& (this.grpInfo.Controls[0] is EditClue))
			{
				IControlXml c = (IControlXml)grpInfo.Controls[0];
				c.SaveToXml();
			}
		}


		/// <summary>
		/// Reuses the hosted info control when its full type name equals the type the control
		/// manager picks for this element. Otherwise it builds a new one.
		/// </summary>
		private void UpdateQuickInfo()
		{
			this.SuspendLayout();

			string type = Global.ControlManager.GetTypeName(xmlElement, "database-info");
			string name = "";
			try
			{
				// On the first call the group is empty, so indexing throws. The error is traced,
				// the name stays "" and never equals the type, and a control gets created.
				name = this.grpInfo.Controls[0].GetType().FullName;
			}
			catch (Exception e)
			{
				Global.Trace(e);
			}

			if (type == name)
			{
				((IControlXml)this.grpInfo.Controls[0]).XmlElement = this.xmlElement;
			}
			else
			{
				this.grpInfo.Controls.Clear();
				Control c = Global.ControlManager.AddControl(this.grpInfo, this.xmlElement, "database-info");
				// Validated leads to OnValidated and then SaveCurrentElement, so edits in the info
				// control reach the XML.
				c.Validated += new EventHandler(this.OnValidated);
			}

			this.ResumeLayout();
		}

		private void RefreshLocalDatabase()
		{
			// Shows a modal folder search over the document root. The caller reloads the tree
			// afterwards.
			FormSearchFolders f = new FormSearchFolders(this.xmldatabase.DocumentElement);
			Global.ShowFormDialog(f);
		}

		private void UpdateQuickRenderer()
		{
			this.canvasQuick.InitializeEngine();
			// The element is set before rendering starts so that the first frame shows it.
			this.canvasQuick.XmlElement = this.xmlElement;
			this.canvasQuick.StartRendering();
		}

		private void UpdateQuickEdit()
		{
			this.editTemplate.XmlElement = this.xmlElement;
		}

		private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Reruns the update so the newly visible tab gets the current element and the renderer
			// starts or stops.
			RefreshControls();
		}

		private void FormDatabase_Closing(object sender, CancelEventArgs e)
		{
			if (xmldatabase == null)
			{
				return;
			}

			// Yes saves, No closes without saving, and Cancel keeps the form open.
			if (xmldatabase.IsDirty)
			{
				string message = "Do you want to save your changes?";
				DialogResult result = Global.ShowYesNoCancelQuestion(message);
				if (result == DialogResult.Yes)
				{
					this.xmldatabase.Save();
				}
				else if (result == DialogResult.Cancel)
				{
					e.Cancel = true;
				}
			}
		}
		#endregion

		#region Events

		private void ToolBarButtonClicked(object sender, ToolBarButtonClickEventArgs e)
		{
			// Forwards the tree toolbar's buttons to the tree, which performs the actions.
			treeview.ToolBarButtonClicked(sender,e);
		}

		private void OnContentsChanged(object sender, TreeViewEventArgs e)
		{
			// Goes through the Refresh override, which updates the tabs before the base repaint.
			this.Refresh();
		}

		private void toolbar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Remembered so that a missing file can restore the previous source.
			Database loaded = this.database;
			try
			{
				if (e.Button == this.cmdOnline)
				{
					this.database = Database.Online;
					this.SwitchDatabase();
				}
				if (e.Button == this.cmdLocal)
				{
					this.database = Database.Local;
					this.SwitchDatabase();
				}
				if (e.Button == this.cmdCustom)
				{
					this.database = Database.Custom;
					this.SwitchDatabase();
				}
			}
			catch (System.IO.FileNotFoundException ex)
			{
				// The database that is loaded stays, and so do its buttons.
				this.database = loaded;
				cmdOnline.Pushed = (this.database == Database.Online);
				cmdLocal.Pushed  = (this.database == Database.Local);
				cmdCustom.Pushed = (this.database == Database.Custom);
				Global.ShowMessage(ex.Message + " " + ex.FileName);
			}
			// Refresh acts only while the local database is loaded. It rebuilds the tree after the
			// folder search closes.
			if ((e.Button == this.cmdRefresh) && (this.database == Database.Local))
			{
				this.RefreshLocalDatabase();
				this.LoadDatabase();
			}
		}

		private void cmdReport_Click(object sender, System.EventArgs e)
		{
			// Uses the tree's selected node, not the stored element. The cast requires that node
			// to be an element node.
			TreeNodeXmlElement node = (TreeNodeXmlElement)this.treeview.SelectedNode;
			XmlElement xmlElement = node.XmlElement;

			// Builds an analysis document from that element and opens the report generator
			// modally.
			XmlDocAnalysis xmlReport = new XmlDocAnalysis(xmlElement);
			FormReportGenerator f = new FormReportGenerator(xmlReport);
			Global.ShowFormDialog(f);
		}

		private void OnValidated(object sender, System.EventArgs e)
		{
			this.SaveCurrentElement();
		}

		#endregion
	}
}
