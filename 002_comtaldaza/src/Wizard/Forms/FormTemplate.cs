/*
 * Edits an XML template file in a two-pane window: a tree of the document on the left and, on the
 * right, a view of the selected element. The constructor builds and wires the controls, and the
 * file is only read when the Load event runs LoadForm. After that, selecting a tree node or
 * switching the right tab rebuilds the detail view for the current element. Any change to the
 * document sets IsDirty; Save clears it, and closing asks before discarding edits. RunWizard hands
 * a copy of the selected element to the wizard through a temporary analysis file.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using com.taldaza.Wizard.Controls;

namespace com.taldaza.Wizard.Forms
{
	public class FormTemplate : FormStandard
	{
		/// <summary>
		/// Path of the template on disk. Save writes back here, SaveAs replaces it, and the title,
		/// validation and external viewer all read it.
		/// </summary>
		private string						filename;
		/// <summary>
		/// Stays null until LoadForm runs on Load, so handlers that use it rely on the form having
		/// loaded.
		/// </summary>
		private XmlDocument					xmlDocument;
		/// <summary>
		/// Compiled from the root template element when the form loads.
		/// </summary>
		private System.Xml.Schema.XmlSchema	schema;

		#region Designer Fields ---------------------------------
        private MainMenu mainMenu1;
        private MenuItem mnuFile;
        private MenuItem menuItem2;
        private MenuItem mnuFileSave;
        private MenuItem mnuFileSaveAs;
        private MenuItem menuItem1;
        private MenuItem menuItem3;
        private MenuItem menuItem4;
        private MenuItem menuItem5;
        private SaveFileDialog saveFileDialog;
		private Controls.Button cmdValidateXml;
		private Controls.Button cmdWizard;
		private Controls.Button cmdViewXml;
		private PanelBackground panelMain;
		private ToolBarTree toolBarTree1;
		private PanelBackground panelControls;
		private Controls.TabControl tabControlRight;
		private Controls.TabPage tabEasy;
		private Controls.GroupBox grpCurrentElement;
		private Controls.TabPage tabAdvanced;
		private EditTemplate editTemplate;
		private Controls.TabPage tabPreview;
		private PanelPreview panelPreview;
		private System.Windows.Forms.Splitter splitter1;
		private Controls.TabControl tabControlLeft;
		private Controls.TabPage tabBrowse;
		private Controls.GroupBox grpBrowseTemplate;
		private TreeViewXml treeView;
		private Controls.TabPage tabSearch;
		private Controls.GroupBox grpSearchTemplate;
		private Controls.Label dortebexLabel1;
		private Controls.TabPage tabGroup;
		private Controls.GroupBox grpGroupTemplate;
		private Controls.Label dortebexLabel2;
		private System.ComponentModel.Container components = null;
		#endregion

		#region Constructor/Destructor --------------------------
		
		/// <summary>
		/// The filename is assigned before SetTitle because SetTitle builds a FileInfo from it.
		/// </summary>
		public FormTemplate(string filename)
		{			
			// Required for Windows Form Designer support
			InitializeComponent();

			// Custom initialize
			InitializeControls();
		
			this.filename = filename;

			// Set form title
			SetTitle();
		}

		/// <summary>
		/// The Wizard button goes to RunWizard. Reading the file is deferred to the Load handler.
		/// </summary>
		private void InitializeControls()
		{
			tabControlRight.SelectedIndexChanged	+= new EventHandler(tabs_SelectedIndexChanged);
			treeView.AfterSelect					+= new TreeViewEventHandler(treeView_AfterSelect);
			menuItem5.Click						+= new System.EventHandler(menuItem5_Click);
			mnuFileSave.Click						+= new EventHandler(mnuFileSave_Click);
			mnuFileSaveAs.Click						+= new EventHandler(mnuFileSaveAs_Click);
			cmdValidateXml.Click					+= new EventHandler(cmdValidateXml_Click);
			cmdWizard.Click							+= new EventHandler(RunWizard);
			cmdViewXml.Click						+= new EventHandler(cmdViewXml_Click);
			Closing									+= new System.ComponentModel.CancelEventHandler(FormEditTemplate_Closing);
			// load form
			Load									+= new EventHandler(FormTemplateEditor_Load);
			// hook events
			toolBarTree1.ButtonClicked				+= new ToolBarButtonClickEventHandler(ToolBarButtonClicked);
		}

		private void SetTitle()
		{
			// Only the name part of the path is shown; for example, C:\t\a.xml gives "Template
			// Editor - a.xml".
			this.Text = "Template Editor - " + new FileInfo(filename).Name;
		}

		private void LoadForm()
		{
			// Setup tabs
			tabControlLeft.ImageList				= Global.IconFactory.GetGeneralImageList();
			tabBrowse.ImageIndex					= Global.IconFactory.GetGeneralImageIndex("tree");
			tabSearch.ImageIndex					= Global.IconFactory.GetGeneralImageIndex("find");

			tabControlRight.ImageList				= Global.IconFactory.GetGeneralImageList();
			tabPreview.ImageIndex					= Global.IconFactory.GetGeneralImageIndex("preview");

			// Load document in DOM
			xmlDocument								= new XmlDocument();
			// A missing or malformed file throws here, and the exception escapes the Load handler.
			xmlDocument.Load(filename);

			// Fill tree view
			// Pass XML document and element to render
			treeView.Filter = Global.GetAppSetting("FilterTreeViewTemplateEditor");
			treeView.FillTree(xmlDocument);
			// The toolbar uses the same element filter as the tree.
			toolBarTree1.Filter = treeView.Filter;

			// The first tree node is cast to TreeNodeXmlElement and its element is the one the
			// schema is compiled from.
			TreeNodeXmlElement templateNode			= (TreeNodeXmlElement) treeView.Nodes[0];
			schema									= SchemaManager.ReadAndCompileSchema(templateNode.XmlElement);

			treeView.Nodes[0].Expand();
			// The root and its direct children are expanded, so two levels are visible on open.
			if (treeView.Nodes[0].Nodes.Count > 0)
			{
				for (int i=0; i<treeView.Nodes[0].Nodes.Count;i++)
				{
					treeView.Nodes[0].Nodes[i].Expand();
				}
			}
			treeView.Nodes[0].EnsureVisible();
			// Selecting the root raises AfterSelect, which fills the right pane. The document
			// change handlers are hooked after this, so node changes made while filling or first
			// selecting do not set IsDirty.
			treeView.SelectedNode	= treeView.Nodes[0];

			// Hook events
			xmlDocument.NodeInserted				+= new XmlNodeChangedEventHandler(xmlDocumentChanged);
			xmlDocument.NodeChanged					+= new XmlNodeChangedEventHandler(xmlDocumentChanged);
			xmlDocument.NodeRemoved					+= new XmlNodeChangedEventHandler(xmlDocumentChanged);
		}

		/// <summary>
		/// Only the visible right tab is rebuilt (0 Easy, 1 Advanced, 2 Preview).
		/// tabs_SelectedIndexChanged calls this again, so a tab gets fresh content when it is
		/// shown.
		/// </summary>
		private void UpdateDetails()
		{
			TreeNodeXmlElement treeNodeXmlElement	= (TreeNodeXmlElement) treeView.CurrentNode;
			XmlElement element						= treeNodeXmlElement.XmlElement;

			toolBarTree1.RefreshButtons(element);
			
			if (tabControlRight.SelectedIndex == 0)
			{
				// Layout is suspended while the attribute controls are cleared and re-added, so
				// the group box lays out once instead of once per control.
				grpCurrentElement.SuspendLayout();
				grpCurrentElement.Text				= "Attributes - " + treeNodeXmlElement.Text;
				grpCurrentElement.ClearControls();
				Global.ControlManager.AddControl(grpCurrentElement, element, "template-easy");
				grpCurrentElement.ResumeLayout();
			}

			if (tabControlRight.SelectedIndex == 1)
			{
				editTemplate.XmlElement = element;
			}

			if (tabControlRight.SelectedIndex == 2)
			{

				panelPreview.SuspendLayout();
				panelPreview.ClearControls();
				panelPreview.PopulateControls(element);
				panelPreview.ResumeLayout();
			}
		}

		private void Save()
		{
			xmlDocument.Save(filename);
			// IsDirty is cleared only after the write succeeds; if Save throws, the form stays
			// dirty.
			IsDirty							= false;			
		}

		/// <summary>
		/// Returns the dialog result so callers can detect a cancel. On OK the new path replaces
		/// filename, the document is saved there and the title is updated; on cancel nothing
		/// changes.
		/// </summary>
		private System.Windows.Forms.DialogResult SaveAs(string filter)
		{
			saveFileDialog.Filter			= filter;
			saveFileDialog.FileName			= filename;
			System.Windows.Forms.DialogResult result	= saveFileDialog.ShowDialog(this);
			if (result == System.Windows.Forms.DialogResult.OK)
			{
				filename					= saveFileDialog.FileName;
				Save();
				SetTitle();
			}
			return result;
		}

		#endregion

		#region Constructor/Destructor --------------------------
		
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

		#region Methods - Designer  -----------------------------

		#region InitializeComponent
		private void InitializeComponent()
		{ 
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormTemplate));
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.mnuFile = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.mnuFileSave = new System.Windows.Forms.MenuItem();
			this.mnuFileSaveAs = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.cmdValidateXml = new Controls.Button();
			this.cmdWizard = new Controls.Button();
			this.cmdViewXml = new Controls.Button();
			this.panelMain = new PanelBackground();
			this.panelControls = new PanelBackground();
			this.tabControlRight = new Controls.TabControl();
			this.tabEasy = new Controls.TabPage();
			this.grpCurrentElement = new Controls.GroupBox();
			this.tabAdvanced = new Controls.TabPage();
			this.editTemplate = new Controls.EditTemplate();
			this.tabPreview = new Controls.TabPage();
			this.panelPreview = new Controls.PanelPreview();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.tabControlLeft = new Controls.TabControl();
			this.tabBrowse = new Controls.TabPage();
			this.grpBrowseTemplate = new Controls.GroupBox();
			this.treeView = new TreeViewXml();
			this.tabSearch = new Controls.TabPage();
			this.grpSearchTemplate = new Controls.GroupBox();
			this.dortebexLabel1 = new Controls.Label();
			this.tabGroup = new Controls.TabPage();
			this.grpGroupTemplate = new Controls.GroupBox();
			this.dortebexLabel2 = new Controls.Label();
			this.toolBarTree1 = new ToolBarTree();
			this.panelMain.SuspendLayout();
			this.panelControls.SuspendLayout();
			this.tabControlRight.SuspendLayout();
			this.tabEasy.SuspendLayout();
			this.tabAdvanced.SuspendLayout();
			this.tabPreview.SuspendLayout();
			this.tabControlLeft.SuspendLayout();
			this.tabBrowse.SuspendLayout();
			this.grpBrowseTemplate.SuspendLayout();
			this.tabSearch.SuspendLayout();
			this.grpSearchTemplate.SuspendLayout();
			this.tabGroup.SuspendLayout();
			this.grpGroupTemplate.SuspendLayout();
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
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mnuFile});
			// 
			// mnuFile
			// 
			this.mnuFile.Index = 0;
			this.mnuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.menuItem2,
																					this.mnuFileSave,
																					this.mnuFileSaveAs,
																					this.menuItem3,
																					this.menuItem1,
																					this.menuItem4,
																					this.menuItem5});
			this.mnuFile.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
			this.mnuFile.Text = "&File";
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 0;
			this.menuItem2.MergeOrder = 10;
			this.menuItem2.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
			this.menuItem2.Text = "-";
			// 
			// mnuFileSave
			// 
			this.mnuFileSave.Index = 1;
			this.mnuFileSave.MergeOrder = 11;
			this.mnuFileSave.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
			this.mnuFileSave.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			this.mnuFileSave.Text = "&Save";
			// 
			// mnuFileSaveAs
			// 
			this.mnuFileSaveAs.Index = 2;
			this.mnuFileSaveAs.MergeOrder = 12;
			this.mnuFileSaveAs.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
			this.mnuFileSaveAs.Text = "Save &As...";
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 3;
			this.menuItem3.MergeOrder = 13;
			this.menuItem3.Text = "-";
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 4;
			this.menuItem1.MergeOrder = 14;
			this.menuItem1.Text = "&Print...";
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 5;
			this.menuItem4.MergeOrder = 15;
			this.menuItem4.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
			this.menuItem4.Text = "-";
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 6;
			this.menuItem5.MergeOrder = 16;
			this.menuItem5.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
			this.menuItem5.Text = "&Close";
			// 
			// saveFileDialog
			// 
			this.saveFileDialog.DefaultExt = "xml";
			this.saveFileDialog.Filter = "DORTEBEX/Wizard Template Files (*.xml)|*.xml";
			this.saveFileDialog.Title = "DORTEBEX/Wizard Save As...";
			// 
			// cmdValidateXml
			// 
			this.cmdValidateXml.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.cmdValidateXml.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdValidateXml.Location = new System.Drawing.Point(448, 536);
			this.cmdValidateXml.Name = "cmdValidateXml";
			this.cmdValidateXml.TabIndex = 4;
			this.cmdValidateXml.Text = "&Validate...";
			this.cmdValidateXml.ToolTip = "Validate schema current template";
			// 
			// cmdWizard
			// 
			this.cmdWizard.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.cmdWizard.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdWizard.Location = new System.Drawing.Point(528, 536);
			this.cmdWizard.Name = "cmdWizard";
			this.cmdWizard.TabIndex = 5;
			this.cmdWizard.Text = "&Wizard...";
			this.cmdWizard.ToolTip = "Test currently selected protocol with Wizard";
			// 
			// cmdViewXml
			// 
			this.cmdViewXml.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.cmdViewXml.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdViewXml.Location = new System.Drawing.Point(352, 536);
			this.cmdViewXml.Name = "cmdViewXml";
			this.cmdViewXml.TabIndex = 6;
			this.cmdViewXml.Text = "View &XML...";
			this.cmdViewXml.ToolTip = "View XML in default viewer";
			// 
			// panelMain
			// 
			this.panelMain.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			this.panelMain.AutoScroll = true;
			this.panelMain.BackColor = System.Drawing.SystemColors.ControlLight;
			this.panelMain.Controls.Add(this.panelControls);
			this.panelMain.Controls.Add(this.toolBarTree1);
			this.panelMain.DockPadding.All = 4;
			this.panelMain.Location = new System.Drawing.Point(0, 0);
			this.panelMain.Name = "panelMain";
			this.panelMain.Size = new System.Drawing.Size(792, 528);
			this.panelMain.TabIndex = 7;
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
			this.panelControls.Size = new System.Drawing.Size(784, 492);
			this.panelControls.TabIndex = 4;
			// 
			// tabControlRight
			// 
			this.tabControlRight.Controls.Add(this.tabEasy);
			this.tabControlRight.Controls.Add(this.tabAdvanced);
			this.tabControlRight.Controls.Add(this.tabPreview);
			this.tabControlRight.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControlRight.Location = new System.Drawing.Point(259, 0);
			this.tabControlRight.Name = "tabControlRight";
			this.tabControlRight.SelectedIndex = 0;
			this.tabControlRight.ShowToolTips = true;
			this.tabControlRight.Size = new System.Drawing.Size(525, 492);
			this.tabControlRight.TabIndex = 6;
			// 
			// tabEasy
			// 
			this.tabEasy.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.tabEasy.Controls.Add(this.grpCurrentElement);
			this.tabEasy.DockPadding.All = 4;
			this.tabEasy.ID = "";
			this.tabEasy.Location = new System.Drawing.Point(4, 22);
			this.tabEasy.Name = "tabEasy";
			this.tabEasy.Size = new System.Drawing.Size(517, 466);
			this.tabEasy.TabIndex = 0;
			this.tabEasy.Text = "Easy";
			this.tabEasy.ToolTipText = "Switch to Easy Mode";
			// 
			// grpCurrentElement
			// 
			this.grpCurrentElement.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grpCurrentElement.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpCurrentElement.Location = new System.Drawing.Point(4, 4);
			this.grpCurrentElement.Name = "grpCurrentElement";
			this.grpCurrentElement.Size = new System.Drawing.Size(509, 458);
			this.grpCurrentElement.TabIndex = 2;
			this.grpCurrentElement.TabStop = false;
			this.grpCurrentElement.Text = "Current Element";
			// 
			// tabAdvanced
			// 
			this.tabAdvanced.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.tabAdvanced.Controls.Add(this.editTemplate);
			this.tabAdvanced.DockPadding.All = 4;
			this.tabAdvanced.ID = "";
			this.tabAdvanced.Location = new System.Drawing.Point(4, 22);
			this.tabAdvanced.Name = "tabAdvanced";
			this.tabAdvanced.Size = new System.Drawing.Size(517, 466);
			this.tabAdvanced.TabIndex = 1;
			this.tabAdvanced.Text = "Advanced";
			this.tabAdvanced.ToolTipText = "Switch to Advanced Mode";
			this.tabAdvanced.Visible = false;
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
			this.editTemplate.Size = new System.Drawing.Size(509, 458);
			this.editTemplate.TabIndex = 2;
			this.editTemplate.XmlElement = null;
			// 
			// tabPreview
			// 
			this.tabPreview.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.tabPreview.Controls.Add(this.panelPreview);
			this.tabPreview.DockPadding.All = 4;
			this.tabPreview.ID = "";
			this.tabPreview.Location = new System.Drawing.Point(4, 22);
			this.tabPreview.Name = "tabPreview";
			this.tabPreview.Size = new System.Drawing.Size(517, 466);
			this.tabPreview.TabIndex = 2;
			this.tabPreview.Text = "Preview";
			this.tabPreview.ToolTipText = "Switch to Preview Mode";
			this.tabPreview.Visible = false;
			// 
			// panelPreview
			// 
			this.panelPreview.AutoScroll = true;
			this.panelPreview.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panelPreview.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelPreview.Location = new System.Drawing.Point(4, 4);
			this.panelPreview.Name = "panelPreview";
			this.panelPreview.Size = new System.Drawing.Size(509, 458);
			this.panelPreview.TabIndex = 0;
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(256, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 492);
			this.splitter1.TabIndex = 5;
			this.splitter1.TabStop = false;
			// 
			// tabControlLeft
			// 
			this.tabControlLeft.Controls.Add(this.tabBrowse);
			this.tabControlLeft.Controls.Add(this.tabSearch);
			this.tabControlLeft.Controls.Add(this.tabGroup);
			this.tabControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.tabControlLeft.Location = new System.Drawing.Point(0, 0);
			this.tabControlLeft.Name = "tabControlLeft";
			this.tabControlLeft.SelectedIndex = 0;
			this.tabControlLeft.ShowToolTips = true;
			this.tabControlLeft.Size = new System.Drawing.Size(256, 492);
			this.tabControlLeft.TabIndex = 4;
			// 
			// tabBrowse
			// 
			this.tabBrowse.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.tabBrowse.Controls.Add(this.grpBrowseTemplate);
			this.tabBrowse.DockPadding.All = 4;
			this.tabBrowse.ID = "";
			this.tabBrowse.Location = new System.Drawing.Point(4, 22);
			this.tabBrowse.Name = "tabBrowse";
			this.tabBrowse.Size = new System.Drawing.Size(248, 466);
			this.tabBrowse.TabIndex = 0;
			this.tabBrowse.Text = "Browse";
			this.tabBrowse.ToolTipText = "Browse template document";
			// 
			// grpBrowseTemplate
			// 
			this.grpBrowseTemplate.BackColor = System.Drawing.Color.White;
			this.grpBrowseTemplate.Controls.Add(this.treeView);
			this.grpBrowseTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grpBrowseTemplate.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpBrowseTemplate.Location = new System.Drawing.Point(4, 4);
			this.grpBrowseTemplate.Name = "grpBrowseTemplate";
			this.grpBrowseTemplate.Size = new System.Drawing.Size(240, 458);
			this.grpBrowseTemplate.TabIndex = 1;
			this.grpBrowseTemplate.TabStop = false;
			this.grpBrowseTemplate.Text = "Browse template document";
			// 
			// treeView
			// 
			this.treeView.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.treeView.CurrentNode = null;
			this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeView.Filter = "*";
			this.treeView.HideSelection = false;
			this.treeView.HotTracking = true;
			this.treeView.LabelEdit = true;
			this.treeView.Location = new System.Drawing.Point(3, 16);
			this.treeView.Name = "treeView";
			this.treeView.PathSeparator = "/";
			this.treeView.ShowRootLines = false;
			this.treeView.Size = new System.Drawing.Size(234, 439);
			this.treeView.TabIndex = 0;
			// 
			// tabSearch
			// 
			this.tabSearch.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.tabSearch.Controls.Add(this.grpSearchTemplate);
			this.tabSearch.DockPadding.All = 4;
			this.tabSearch.ID = "";
			this.tabSearch.Location = new System.Drawing.Point(4, 22);
			this.tabSearch.Name = "tabSearch";
			this.tabSearch.Size = new System.Drawing.Size(248, 466);
			this.tabSearch.TabIndex = 1;
			this.tabSearch.Text = "Search";
			this.tabSearch.ToolTipText = "Search template document for specific elements";
			this.tabSearch.Visible = false;
			// 
			// grpSearchTemplate
			// 
			this.grpSearchTemplate.Controls.Add(this.dortebexLabel1);
			this.grpSearchTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grpSearchTemplate.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpSearchTemplate.Location = new System.Drawing.Point(4, 4);
			this.grpSearchTemplate.Name = "grpSearchTemplate";
			this.grpSearchTemplate.Size = new System.Drawing.Size(240, 458);
			this.grpSearchTemplate.TabIndex = 0;
			this.grpSearchTemplate.TabStop = false;
			this.grpSearchTemplate.Text = "Search template document";
			// 
			// dortebexLabel1
			// 
			this.dortebexLabel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.dortebexLabel1.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.dortebexLabel1.Location = new System.Drawing.Point(3, 16);
			this.dortebexLabel1.Name = "dortebexLabel1";
			this.dortebexLabel1.Size = new System.Drawing.Size(234, 14);
			this.dortebexLabel1.TabIndex = 0;
			this.dortebexLabel1.Text = "N/A";
			// 
			// tabGroup
			// 
			this.tabGroup.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.tabGroup.Controls.Add(this.grpGroupTemplate);
			this.tabGroup.DockPadding.All = 4;
			this.tabGroup.ID = "";
			this.tabGroup.Location = new System.Drawing.Point(4, 22);
			this.tabGroup.Name = "tabGroup";
			this.tabGroup.Size = new System.Drawing.Size(248, 466);
			this.tabGroup.TabIndex = 2;
			this.tabGroup.Text = "Group";
			this.tabGroup.ToolTipText = "Group elements in template document by type";
			this.tabGroup.Visible = false;
			// 
			// grpGroupTemplate
			// 
			this.grpGroupTemplate.Controls.Add(this.dortebexLabel2);
			this.grpGroupTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grpGroupTemplate.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpGroupTemplate.Location = new System.Drawing.Point(4, 4);
			this.grpGroupTemplate.Name = "grpGroupTemplate";
			this.grpGroupTemplate.Size = new System.Drawing.Size(240, 458);
			this.grpGroupTemplate.TabIndex = 0;
			this.grpGroupTemplate.TabStop = false;
			this.grpGroupTemplate.Text = "Group template document";
			// 
			// dortebexLabel2
			// 
			this.dortebexLabel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.dortebexLabel2.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.dortebexLabel2.Location = new System.Drawing.Point(3, 16);
			this.dortebexLabel2.Name = "dortebexLabel2";
			this.dortebexLabel2.Size = new System.Drawing.Size(234, 14);
			this.dortebexLabel2.TabIndex = 0;
			this.dortebexLabel2.Text = "N/A";
			// 
			// toolBarTree1
			// 
			this.toolBarTree1.BackColor = System.Drawing.SystemColors.ControlLight;
			this.toolBarTree1.Dock = System.Windows.Forms.DockStyle.Top;
			this.toolBarTree1.Filter = "*";
			this.toolBarTree1.HelpTopic = null;
			this.toolBarTree1.IsDirty = false;
			this.toolBarTree1.Location = new System.Drawing.Point(4, 4);
			this.toolBarTree1.Name = "toolBarTree1";
			this.toolBarTree1.ShowGradient = false;
			this.toolBarTree1.Size = new System.Drawing.Size(784, 28);
			this.toolBarTree1.TabIndex = 0;
			// 
			// FormTemplate
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(792, 566);
			this.Controls.Add(this.panelMain);
			this.Controls.Add(this.cmdViewXml);
			this.Controls.Add(this.cmdWizard);
			this.Controls.Add(this.cmdValidateXml);
			this.HelpTopic = "gui/FormTemplate.html";
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Location = new System.Drawing.Point(10, 10);
			this.Menu = this.mainMenu1;
			this.Name = "FormTemplate";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Template Editor";
			this.Controls.SetChildIndex(this.urlHome, 0);
			this.Controls.SetChildIndex(this.lblProductTitle, 0);
			this.Controls.SetChildIndex(this.cmdValidateXml, 0);
			this.Controls.SetChildIndex(this.cmdWizard, 0);
			this.Controls.SetChildIndex(this.cmdClose, 0);
			this.Controls.SetChildIndex(this.cmdHelp, 0);
			this.Controls.SetChildIndex(this.cmdViewXml, 0);
			this.Controls.SetChildIndex(this.panelMain, 0);
			this.panelMain.ResumeLayout(false);
			this.panelControls.ResumeLayout(false);
			this.tabControlRight.ResumeLayout(false);
			this.tabEasy.ResumeLayout(false);
			this.tabAdvanced.ResumeLayout(false);
			this.tabPreview.ResumeLayout(false);
			this.tabControlLeft.ResumeLayout(false);
			this.tabBrowse.ResumeLayout(false);
			this.grpBrowseTemplate.ResumeLayout(false);
			this.tabSearch.ResumeLayout(false);
			this.grpSearchTemplate.ResumeLayout(false);
			this.tabGroup.ResumeLayout(false);
			this.grpGroupTemplate.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#endregion

		private void FormTemplateEditor_Load(object sender, System.EventArgs e)
		{
			// The document is loaded and the tree is filled here, after the constructor has
			// finished.
			LoadForm();
		}

		private void UpdateContext()
		{
			XmlElement element	= ((TreeNodeXmlElement) treeView.CurrentNode).XmlElement;

			// Wizard is enabled only for an element named exactly "p:protocol" whose select
			// attribute is "true"; a missing attribute leaves it disabled.
			bool enabled		= (element.Name.Equals("p:protocol") && element.GetAttribute("select").Equals("true"));
			cmdWizard.Enabled	= enabled;
		}

		private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			UpdateDetails();
			UpdateContext();
		}

		private void mnuFileSave_Click(object sender, EventArgs e)
		{
			Save();
		}

		private void menuItem5_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void mnuFileSaveAs_Click(object sender, EventArgs e)
		{
			// Offers both .xml and .awe extensions. The returned dialog result is not used here.
			SaveAs("DORTEBEX/Wizard Template (*.xml)|*.xml|DORTEBEX/Wizard Evaluation (*.awe)|*.awe");	
		}

		private void cmdValidateXml_Click(object sender, EventArgs e)
		{
			// Validation reads the file on disk, so edits that have not been saved are not
			// checked.
			Global.ShowForm(new FormValidateXml(filename));
		}

		private void cmdWizard_Click(object sender, EventArgs e)
		{
			Global.ShowNotAvailable();
		}

		private void tabs_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateDetails();
		}

		private void xmlDocumentChanged(object sender, XmlNodeChangedEventArgs e)
		{
			// Any insert, change or removal anywhere in the document marks the form dirty.
			IsDirty = true;
		}

		private void mnuSaveAs_Click(object sender, EventArgs e)
		{			
			Global.ShowNotAvailable();
		}

		private void RunWizard(object sender, EventArgs e)
		{
			XmlElement element							= ((TreeNodeXmlElement) treeView.CurrentNode).XmlElement;;
			// The analysis is made from the same element of a copy of the document, so the run
			// leaves the template as it was.
			XmlNodeList elements						= xmlDocument.SelectNodes("//*");
			// The element's position in the document-order list of all elements is used to find
			// the matching element in the deep copy. For example, the root is index 0 and its
			// first child is index 1.
			int index									= 0;
			while (elements[index] != element) index++;
			element										= (XmlElement) ((XmlDocument) xmlDocument.Clone()).SelectNodes("//*")[index];
			string temp_filename						= System.IO.Path.GetTempPath() + "\\" + "test-analysis.xml";
			// The analysis goes to a fixed file name in the temp folder, overwritten on every run,
			// and the wizard is opened on that file.
			XmlDocAnalysis.CreateNewAnalysis(element, temp_filename);

			FormWizard wizard		= new FormWizard(temp_filename);
			Global.ShowForm(wizard);
		}

		private void FormEditTemplate_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The prompt appears only when there are unsaved edits. Yes saves and then closes, No
			// closes and drops the edits, and Cancel sets e.Cancel so the form stays open.
			if (IsDirty)
			{
				DialogResult result	= Global.ShowYesNoCancelQuestion("Do you want to save your changes?");
				if (result == System.Windows.Forms.DialogResult.Yes)
				{
					Save();
				}
				else
				if (result == System.Windows.Forms.DialogResult.Cancel)
				{
					e.Cancel			= true;
				}				
			}
		}

		private void cmdViewXml_Click(object sender, System.EventArgs e)
		{
			// Opens the file with the program registered for its extension, so it shows the saved
			// file rather than unsaved in-memory edits.
			System.Diagnostics.Process.Start(filename);
		}

		private void ToolBarButtonClicked(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Toolbar clicks are forwarded to the tree view, which acts on its own current node.
			treeView.ToolBarButtonClicked(sender, e);
		}
	}
}
