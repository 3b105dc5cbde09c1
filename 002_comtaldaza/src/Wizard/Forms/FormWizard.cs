/*
 * Hosts the editor window for one analysis document. The form loads the XML file named at
 * construction and shows it on the left as a tree and as a list grouped by element type. On the
 * right it shows the selected element as a data-entry preview, a design editor or a help page.
 * Every selection or tab change goes through UpdateDetails, which renumbers the tree nodes in
 * depth-first order, refreshes the step progress bar and status text, and fills whichever
 * right-hand tab is active. Node events on the loaded document set a dirty flag that enables
 * saving and makes closing prompt. Saving writes the current step into the root element so the
 * next load returns to it.
 */
namespace com.taldaza.Wizard.Forms
{
    using com.taldaza.Common;
    using com.taldaza.Wizard.Controls;
    using System;
    using System.ComponentModel;
    using System.Collections;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.XPath;
    using Button = com.taldaza.Wizard.Controls.Button;
    using TabControl = com.taldaza.Wizard.Controls.TabControl;
    using TabPage = com.taldaza.Wizard.Controls.TabPage;
    using Panel = com.taldaza.Wizard.Controls.Panel;
    using GroupBox = com.taldaza.Wizard.Controls.GroupBox;
    using ListView = com.taldaza.Wizard.Controls.ListView;
    using WebBrowser = com.taldaza.Wizard.Controls.WebBrowser;
	
	/// <summary>
	/// Wizard Analyses
	/// </summary>
	[CLSCompliant(false)]
	public class FormWizard : FormStandard
	{
		// Attributes
		private string filename	= String.Empty ;

		/// <summary>
		/// Instance of XmlDocAnalysis
		/// </summary>
		private XmlDocAnalysis xmlAnalysis ;

		/// <summary>
		/// True once the loaded document has raised a node change, insert or remove event since the
		/// last save; checked when the form closes.
		/// </summary>
		private bool isDirty = false;
		/// <summary>
		/// Running counter for ProcessNode; after a numbering pass it holds the node count plus
		/// one, which ProcessNodesInTreeView turns into the progress bar maximum.
		/// </summary>
		private int step = 1;
		/// <summary>
		/// Maps each step number to its tree node's text; it is rebuilt on every numbering pass and
		/// handed to the go-to-step dialog.
		/// </summary>
		private Hashtable hashSteps ;
        private Button cmdPrevious;
        private Button cmdNext;
        private StatusBar statusBar;
        private ProgressBar progressBar;
        private StatusBarPanel statusPanelStep;
        private StatusBarPanel statusPanelUrl;
        private StatusBarPanel statusBarTest;
        private Button cmdSave;
		// References
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        private MenuItem menuItem1;
        private MainMenu mainMenu;
        private MenuItem menuItem2;
        private MenuItem menuItem4;
        private SaveFileDialog saveFileDialog;
        private MenuItem mnuFile;
        private MenuItem mnuFileSave;
        private MenuItem mnuFileSaveAs;
        private MenuItem mnuFileSaveAsTemplate;
        private MenuItem mnuFileClose;
        private MenuItem mnuView;
        private MenuItem mnuViewPrevious;
        private MenuItem mnuViewNext;
        private MenuItem mnuViewGoto;
        private MenuItem menuItem6;
        private MenuItem menuItem5;
        private MenuItem mnuFileReport;
        private PanelBackground panelMain;
        private TabControl tabControlRight;
        private TabControl tabControlLeft;
        private TabPage tabPreview;
        private PanelPreview panelPreview;
        private TabPage tabModifyDesign;
        private Panel panelDesign;
        private EditTemplate editTemplate;
        private TabPage tabMoreInformation;
        private WebBrowser browser;
        private ToolBarTree toolBarTree1;
        private PanelBackground panelControls;
        private Splitter splitter1;
        private TabPage tabBrowse;
        private GroupBox grpBrowseDocument;
        private TreeViewXml tree;
        private TabPage tabList;
        private GroupBox grpListDocument;
        private ListView listDocument;
        private Button cmdReport;
        private MenuItem mnuViewFilter;
        private MenuItem menuItem7;


		// Constructors
		public FormWizard ( string filename )
		{
            // The path must be stored before FileManager is built from its folder and before
            // SetTitle reads it; the document itself is loaded later, in the Load handler.
            this.filename = filename;             
			FileManager = new FileManager(new System.IO.FileInfo(filename).DirectoryName);
			Global.FileManager = FileManager;

			// InitializeComponent creates the controls that InitializeControls then wires, so
			// these two calls cannot be swapped.
			InitializeComponent();
			InitializeControls();
			SetTitle();
		}

		#region Methods

        /// <summary>
        /// Initializes controls.
        /// </summary>
        private void InitializeControls()
        {
            // Controls (cmdClose and cmdHelp are wired by FormStandard)
            cmdPrevious.Click += new System.EventHandler(cmdPrevious_Click);
            cmdNext.Click += new System.EventHandler(cmdNext_Click);
            cmdSave.Click += new System.EventHandler(cmdSave_Click);

            // Switching a right-hand tab recomputes the details so the newly shown tab is filled
            // for the current element.
            tabControlRight.SelectedIndexChanged += new System.EventHandler(tabs_SelectedIndexChanged);
            tabControlLeft.SelectedIndexChanged += new System.EventHandler(tabControlLeft_SelectedIndexChanged);
            listDocument.SelectedIndexChanged += new System.EventHandler(listDocument_SelectedIndexChanged);
            cmdReport.Click += new System.EventHandler(cmdReport_Click);

            // Menus
            this.mnuFileSave.Click += new System.EventHandler(mnuFileSave_Click);
            this.mnuFileSaveAs.Click += new System.EventHandler(mnuFileSaveAs_Click);
            this.mnuFileSaveAsTemplate.Click += new System.EventHandler(mnuFileSaveAsTemplate_Click);
            this.mnuFileReport.Click += new System.EventHandler(mnuViewReports_Click);
            this.mnuFileClose.Click += new System.EventHandler(mnuFileClose_Click);

            this.mnuViewPrevious.Click += new System.EventHandler(mnuViewPrevious_Click);
            this.mnuViewNext.Click += new System.EventHandler(mnuViewNext_Click);
            this.mnuViewFilter.Click += new System.EventHandler(mnuViewFilter_Click);	
            this.mnuViewGoto.Click += new System.EventHandler(mnuViewGoto_Click);

            // Miscellaneous
            Closing += new System.ComponentModel.CancelEventHandler(FormWizard_Closing);

            toolBarTree1.ButtonClicked += new System.Windows.Forms.ToolBarButtonClickEventHandler(ToolBarButtonClicked);
            tree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(treeView1_AfterSelect);

            // Sections not implemented
            cmdReport.Visible = false;
            mnuFileReport.Visible = false;
        }

        /// <summary>
        /// Dispose of resources that have been created.
        /// </summary>
        /// <param name="disposing">Clean up </param>
		protected override void Dispose( bool disposing )
		{
            // The browser is disposed once, before the designer components are; Mono disposes a
            // closed MDI child twice. A finalizer leaves it alone.
            if (disposing && browser != null)
            {
                browser.Dispose();
                browser = null;
            }

			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

        /// <summary>
		/// Loads XML document and go to last step
		/// </summary>
		/// <param name="filename">Document name</param>
		private void LoadDocument (string filename)
		{
			// Load document
			xmlAnalysis = new XmlDocAnalysis(filename);
			// Changes, insertions and removals of nodes mark the analysis as modified.
			xmlAnalysis.NodeChanged += new System.Xml.XmlNodeChangedEventHandler(xmlAnalysis_NodeChanged);
			xmlAnalysis.NodeInserted += new System.Xml.XmlNodeChangedEventHandler(xmlAnalysis_NodeChanged);
			xmlAnalysis.NodeRemoved += new System.Xml.XmlNodeChangedEventHandler(xmlAnalysis_NodeChanged);

			// The tree must be filled and numbered before GoToStep, which finds the saved step by
			// searching the Step values of the tree nodes.
			UpdateTreeView();
			
			// Goto last step
			GoToStep(Parser.ToInt32(xmlAnalysis.DocumentElement.GetAttribute("step")));
		}

		/// <summary>
		/// Updates the tree view
		/// </summary>
		private void UpdateTreeView()
		{
			tree.Nodes.Clear();

			// The filter comes from an application setting and is copied to the toolbar so both
			// work on the same element set.
			tree.Filter = Global.GetAppSetting("FilterTreeViewWizard");
			toolBarTree1.Filter = tree.Filter;

			// Numbering runs after every refill, because GoToStep and the progress bar read the
			// Step values it assigns.
			tree.FillTree(xmlAnalysis);

			// Set tags on nodes
			ProcessNodesInTreeView();
		}

		/// <summary>
		/// Updates the list view
		/// </summary>
		private void UpdateListView()
		{
			listDocument.Items.Clear();

			// Each query appends one group of rows, so protocols come first and the other element
			// types follow in this fixed order, each group in document order.
			AddItemsToList("//p:protocol");
			AddItemsToList("//p:analog");
			AddItemsToList("//p:dortebex3d");
			AddItemsToList("//p:clue");
			AddItemsToList("//p:picture");
			AddItemsToList("//p:video");
			AddItemsToList("//p:input-date");
			AddItemsToList("//p:input-group");
			AddItemsToList("//p:input-memo");
			AddItemsToList("//p:input-numeric");
			AddItemsToList("//p:input-select");
			AddItemsToList("//p:input-text");

			// Selecting the first row gives UpdateDetails an element to show once the list tab
			// opens.
			listDocument.Items[0].Selected = true;
		}

		/// <summary>
		/// Adds items to list
		/// </summary>
		private void AddItemsToList (string xpath)
		{
			// Retrieve message boxes
			XPathNodeIterator xpni = XmlProcessor.GetXPathNodeIterator(xmlAnalysis, xpath);
			// Each match is cast to an element; the iterator's current navigator exposes the
			// underlying DOM node through IHasXmlNode.
			while (xpni.MoveNext())
			{
				XmlElement xmlelmNode = (XmlElement)((IHasXmlNode)xpni.Current).GetNode();
				
				// Store item for node
				Controls.ListViewItem item = new Controls.ListViewItem(xmlelmNode.GetAttribute("name"));
				// The row keeps its element so UpdateDetails can show it when the row is selected.
				item.XmlElement = xmlelmNode;

                item.ImageIndex = Global.IconFactory.GetGeneralImageIndex(xmlelmNode.LocalName);

				// Cells follow the columns added in FormWizard_Load: Name, Value, Category (the
				// parent element's name attribute) and Type (the element's local name).
				item.SubItems.Add(xmlelmNode.GetAttribute("value"));

				// When the parent is not an element, such as the document node above the root
				// element, the cast throws and the Category cell is left empty.
				try
				{
					item.SubItems.Add(((XmlElement)xmlelmNode.ParentNode).GetAttribute("name"));
				}
				catch (Exception exc)
				{
					Global.Trace(exc);
					item.SubItems.Add("");
				}
				
				item.SubItems.Add(xmlelmNode.LocalName);

				listDocument.Items.Add(item);
			}
		}

		/// <summary>
		/// Updates details for current node
		/// </summary>
		private void UpdateDetails ()
		{
			// SetStatus runs here with the old numbering and again at the end of
			// ProcessNodesInTreeView with the new one, so the bar ends in the renumbered state.
			SetStatus();
			ProcessNodesInTreeView();

			XmlNode xmlCurrentTreeNode = null;

			// Index 0 is the tree tab and index 1 the list tab; either may have no selection,
			// which leaves the node null.
			if (tabControlLeft.SelectedIndex == 0)
			{
				if (tree.CurrentNode != null)
					xmlCurrentTreeNode = ((TreeNodeXmlElement)tree.CurrentNode).XmlElement;
			}
			else
			{
				if (listDocument.SelectedItems.Count>0)
				{
					xmlCurrentTreeNode = ((Controls.ListViewItem)listDocument.SelectedItems[0]).XmlElement;
				}			
			}

			// The toolbar is refreshed even when nothing is selected, receiving null in that case.
			toolBarTree1.RefreshButtons((XmlElement)xmlCurrentTreeNode);

			if (xmlCurrentTreeNode!=null)
			{
				// Only the visible right-hand tab is filled: index 0 rebuilds the preview
				// controls, and index 1 hands the element to the design editor.
				panelPreview.ClearControls();
				if (this.tabControlRight.SelectedIndex==0)
					panelPreview.PopulateControls((XmlElement)xmlCurrentTreeNode);


				if (this.tabControlRight.SelectedIndex == 1)
				{
					editTemplate.XmlElement =(XmlElement)xmlCurrentTreeNode;
				}

				// The help page loads when its tab is shown, or on every selection when the
				// FormKeepDocumentationSynchronized setting parses as true; the single | evaluates
				// both sides.
				if (this.tabControlRight.SelectedIndex == 2 | Parser.ToBoolean(Global.GetAppSetting("FormKeepDocumentationSynchronized")))
				{
					UpdateTabMoreInformation(xmlCurrentTreeNode);
				}
			}		
		}

		/// <summary>
		/// Updates more information tab with the url of the current element
		/// or an ancestor, if it exist.
		/// </summary>
		/// <param name="xmlCurrentTreeNode">Current xml node</param>
		private void UpdateTabMoreInformation (XmlNode xmlCurrentTreeNode)
		{
			// This fixed address is kept when no element on the path to the root has a non-empty
			// url attribute.
			string urlHelp = "http://www.wizard-manual.example/wizard/manual";
			// Matches the current element and each ancestor whose url attribute is present and not
			// empty.
			string expression = "ancestor-or-self::*[@url!='']";

			// Find an url.
			XPathNodeIterator xpni = XmlProcessor.GetXPathNodeIterator(xmlCurrentTreeNode, expression);
			while (xpni.MoveNext())
			{
				// Count is the total number of matches, so only the last node the iterator yields
				// sets the address.
				if (xpni.CurrentPosition == xpni.Count)
				{
					XmlElement xmlElmUrl = (XmlElement) ((IHasXmlNode)xpni.Current).GetNode();
					urlHelp = xmlElmUrl.GetAttribute("url");
				}
			}

			// Navigate to procedure
			browser.Navigate(urlHelp);
		}

		/// <summary>
		/// Sets status bar message
		/// </summary>
		private void SetStatus()
		{
			try
			{
				// UpdateUrl information
				TreeNodeXmlElement treeNodeXmlElement = (TreeNodeXmlElement)tree.CurrentNode;
				// This local hides the counter field and holds the selected node's own step; with
				// no selection, or a step outside the bar's range, the exception is traced and the
				// status is left as it was.
				int step = treeNodeXmlElement.Step;
				
				// Progress bar
				progressBar.Value = step;
				
				// Example with four steps: at step 1 only Next is enabled, at step 4 only
				// Previous, and in between both are enabled.
				cmdNext.Enabled	= ( progressBar.Value < progressBar.Maximum );
				cmdPrevious.Enabled = ( progressBar.Value > 1 );

				string message = "Step " + step + " of " + progressBar.Maximum.ToString() + " - " + ((TreeNodeXmlElement)tree.CurrentNode).Text;
				// Panel index 1 is the spring-sized middle panel; the first panel lies under the
				// progress bar added in FormWizard_Load.
				statusBar.Panels[1].Text = message ;
			}
			catch(Exception exc)
			{
				Global.Trace(exc);
			}
		}

		/// <summary>
		/// Goes to previous node
		/// </summary>
		private void Previous ()
		{
			try
			{
				// Moves to the node drawn just above the selection, which skips children of
				// collapsed nodes; exceptions such as having no selection are traced and ignored.
				tree.SelectedNode = this.tree.SelectedNode.PrevVisibleNode;
			}			
			catch (Exception exc)
			{
				Global.Trace(exc);
			}
		}

		/// <summary>
		/// Goes to next node
		/// </summary>
		private void Next ()
		{
			try
			{
				// Expanding first makes the node's first child the next visible node, so stepping
				// forward follows the same depth-first order as the step numbers.
				tree.SelectedNode.Expand();
				tree.SelectedNode = this.tree.SelectedNode.NextVisibleNode;
			}			
			catch (Exception exc)
			{
				Global.Trace(exc);
			}
		}

		/// <summary>
		/// Saves XML document
		/// </summary>
		private void Save ()
		{
			// Save current step, where one is selected
			if (tree.CurrentNode != null)
			{
				// Storing the step changes the document, which raises a node event and sets the
				// dirty flag; SetDirty(false) after the write clears it again.
				int step = ((TreeNodeXmlElement)tree.CurrentNode).Step;
				xmlAnalysis.DocumentElement.SetAttribute("step", step.ToString());
			}

			xmlAnalysis.Save(filename);
			SetDirty(false);
		}

		/// <summary>
		/// Saves XML document as...
		/// </summary>
		private void SaveAs ()
		{
			// The dialog starts at the current path; on cancel the file name, title and document
			// stay unchanged.
			this.saveFileDialog.FileName = filename;
			if (this.saveFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				// The new path must be stored before Save, which writes to this field, and before
				// SetTitle, which displays it.
				filename = this.saveFileDialog.FileName;

				Save();
				SetTitle();
			}
		}

		/// <summary>
		/// Displays the Report Generator dialog
		/// </summary>
		private void GenerateReport()
		{
            // The dialog is modal, so it is disposed only after the user closes it.
            FormReportGenerator frm = new FormReportGenerator(xmlAnalysis);

            frm.ShowDialog(this);
            frm.Dispose();
		}

		/// <summary>
		/// Sets "dirty" flag
		/// </summary>
		/// <param name="dirty">True if dirty, false otherwise</param>
		private void SetDirty (bool dirty)
		{
			isDirty = dirty;
			
			if (isDirty)
			{
				// Panel index 2 is the right-hand status panel that shows the save state.
				statusBar.Panels[2].Text = "Analysis has been modified";
			}
			else
			{
				statusBar.Panels[2].Text = "Analysis saved succesfully";
			}

			// The Save button, which is also the form's AcceptButton, is enabled only while there
			// are unsaved changes.
			cmdSave.Enabled = isDirty;
		}

		/// <summary>
		/// Process nodes
		/// </summary>
		private void ProcessNodesInTreeView()
		{		
			// A new table and a counter reset to 1 make each pass renumber from scratch, so
			// repeated calls never add duplicate keys.
			hashSteps = new Hashtable();
			step = 1;

			// Process each node 
			foreach (TreeNode treeNode in tree.Nodes)
			{
				ProcessNode(treeNode);
			}

			// Set progress bar 
			progressBar.Minimum = 1;
			// Example: a root A with children B and C, where B has a child D, is numbered A=1,
			// B=2, D=3, C=4; the counter ends at 5, so the maximum is 4.
			progressBar.Maximum = step-1;

			// Set status current row
			SetStatus();
		}

		/// <summary>
		/// Process nodes
		/// </summary>
		private void ProcessNode (TreeNode treeNode)
		{
			// Store step
			hashSteps.Add(step, treeNode.Text);
			((TreeNodeXmlElement)treeNode).Step = this.step++;
		
			// Recursion
			foreach (TreeNode node in treeNode.Nodes)
			{
				// Children are numbered after their parent and before the parent's next sibling,
				// which gives pre-order numbering.
				ProcessNode(node);
			}
		}

		/// <summary>
		/// Goes to a given step
		/// </summary>
		/// <param name="step">Step number</param>
		public void GoToStep (int step)
		{
			// Steps are unique, so at most one node matches; it becomes the selection, which
			// raises AfterSelect and so UpdateDetails. If no node matches, the selection is
			// unchanged.
			foreach (TreeNode treeNode in tree.Nodes)
			{
				GoToStep(treeNode, step);
			}
		}

		/// <summary>
		/// Goes to a given step
		/// </summary>
		/// <param name="treeNode">Current tree node</param>
		/// <param name="step">Number of step</param>
		private void GoToStep (TreeNode treeNode, int step)
		{
			// Every node must be a TreeNodeXmlElement for this cast; a match stops the descent
			// below that node, but the caller's loop goes on through its siblings.
			TreeNodeXmlElement stepNode = (TreeNodeXmlElement) treeNode;
			if (stepNode.Step == step)
			{
				tree.SelectedNode = treeNode;
				return;
			}

			foreach (TreeNode node in treeNode.Nodes)
			{
				GoToStep(node, step);
			}
		}

		#endregion // Methods

		#region Initialization

		/// <summary>
		/// Initializes XML documents
		/// </summary>
		private void InitializeComponent()
		{
            this.cmdPrevious = new Button();
            this.cmdNext = new Button();
            this.cmdSave = new Button();
            this.statusBar = new StatusBar();
            this.statusPanelStep = new StatusBarPanel();
            this.statusPanelUrl = new StatusBarPanel();
            this.statusBarTest = new StatusBarPanel();
            this.cmdReport = new Button();
            this.mainMenu = new System.Windows.Forms.MainMenu();
            this.mnuFile = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.mnuFileSave = new System.Windows.Forms.MenuItem();
            this.mnuFileSaveAs = new System.Windows.Forms.MenuItem();
            this.mnuFileSaveAsTemplate = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.mnuFileReport = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.mnuFileClose = new System.Windows.Forms.MenuItem();
            this.mnuView = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.mnuViewPrevious = new System.Windows.Forms.MenuItem();
            this.mnuViewNext = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.mnuViewFilter = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.mnuViewGoto = new System.Windows.Forms.MenuItem();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.panelMain = new PanelBackground();
            this.panelControls = new PanelBackground();
            this.tabControlRight = new TabControl();
            this.tabPreview = new TabPage();
            this.panelPreview = new PanelPreview();
            this.tabModifyDesign = new TabPage();
            this.panelDesign = new Panel();
            this.editTemplate = new EditTemplate();
            this.tabMoreInformation = new TabPage();
            this.browser = new WebBrowser();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.tabControlLeft = new TabControl();
            this.tabBrowse = new TabPage();
            this.grpBrowseDocument = new GroupBox();
            this.tree = new TreeViewXml();
            this.tabList = new TabPage();
            this.grpListDocument = new GroupBox();
            this.listDocument = new ListView();
            this.toolBarTree1 = new ToolBarTree();
            ((System.ComponentModel.ISupportInitialize)(this.statusPanelStep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusPanelUrl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarTest)).BeginInit();
            this.panelMain.SuspendLayout();
            this.panelControls.SuspendLayout();
            this.tabControlRight.SuspendLayout();
            this.tabPreview.SuspendLayout();
            this.tabModifyDesign.SuspendLayout();
            this.panelDesign.SuspendLayout();
            this.tabMoreInformation.SuspendLayout();
            this.tabControlLeft.SuspendLayout();
            this.tabBrowse.SuspendLayout();
            this.grpBrowseDocument.SuspendLayout();
            this.tabList.SuspendLayout();
            this.grpListDocument.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmdClose
            // 
            this.cmdClose.Location = new System.Drawing.Point(712, 493);
            this.cmdClose.Name = "cmdClose";
            // 
            // cmdHelp
            // 
            this.cmdHelp.Location = new System.Drawing.Point(240, 493);
            this.cmdHelp.Name = "cmdHelp";
            // 
            // lblProductTitle
            // 
            this.lblProductTitle.Location = new System.Drawing.Point(0, 484);
            this.lblProductTitle.Name = "lblProductTitle";
            // 
            // urlHome
            // 
            this.urlHome.BackColor = System.Drawing.Color.Transparent;
            this.urlHome.Location = new System.Drawing.Point(0, 508);
            this.urlHome.Name = "urlHome";
            // 
            // cmdPrevious
            // 
            this.cmdPrevious.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.cmdPrevious.FlatStyle = FlatStyle.System;
            this.cmdPrevious.Location = new System.Drawing.Point(346, 493);
            this.cmdPrevious.Name = "cmdPrevious";
            this.cmdPrevious.TabIndex = 2;
            this.cmdPrevious.Text = "< &Previous";
            this.cmdPrevious.ToolTip = "Go to the previous step";
            // 
            // cmdNext
            // 
            this.cmdNext.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.cmdNext.FlatStyle = FlatStyle.System;
            this.cmdNext.Location = new System.Drawing.Point(426, 493);
            this.cmdNext.Name = "cmdNext";
            this.cmdNext.TabIndex = 3;
            this.cmdNext.Text = "&Next >";
            this.cmdNext.ToolTip = "Go to the next step";
            // 
            // cmdSave
            // 
            this.cmdSave.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.cmdSave.FlatStyle = FlatStyle.System;
            this.cmdSave.Location = new System.Drawing.Point(634, 493);
            this.cmdSave.Name = "cmdSave";
            this.cmdSave.TabIndex = 5;
            this.cmdSave.Text = "&Save";
            this.cmdSave.ToolTip = "Save your changes";
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 523);
            this.statusBar.Name = "statusBar";
            this.statusBar.Panels.AddRange(new StatusBarPanel[] {
            this.statusPanelStep,
            this.statusPanelUrl,
            this.statusBarTest});
            this.statusBar.ShowPanels = true;
            this.statusBar.Size = new System.Drawing.Size(792, 22);
            this.statusBar.TabIndex = 8;
            // 
            // statusPanelStep
            // 
            this.statusPanelStep.Width = 200;
            // 
            // statusPanelUrl
            // 
            this.statusPanelUrl.AutoSize = StatusBarPanelAutoSize.Spring;
            this.statusPanelUrl.Width = 376;
            // 
            // statusBarTest
            // 
            this.statusBarTest.Width = 200;
            // 
            // cmdReport
            // 
            this.cmdReport.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.cmdReport.FlatStyle = FlatStyle.System;
            this.cmdReport.Location = new System.Drawing.Point(530, 493);
            this.cmdReport.Name = "cmdReport";
            this.cmdReport.TabIndex = 4;
            this.cmdReport.Text = "&Report...";
            this.cmdReport.ToolTip = "Print report based on this analysis";
            // 
            // mainMenu
            // 
            this.mainMenu.MenuItems.AddRange(new MenuItem[] {
            this.mnuFile,
            this.mnuView});
            // 
            // mnuFile
            // 
            this.mnuFile.Index = 0;
            this.mnuFile.MenuItems.AddRange(new MenuItem[] {
            this.menuItem1,
            this.mnuFileSave,
            this.mnuFileSaveAs,
            this.mnuFileSaveAsTemplate,
            this.menuItem5,
            this.mnuFileReport,
            this.menuItem4,
            this.mnuFileClose});
            this.mnuFile.MergeType = MenuMerge.MergeItems;
            this.mnuFile.Text = "&File";
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 0;
            this.menuItem1.MergeOrder = 20;
            this.menuItem1.Text = "-";
            // 
            // mnuFileSave
            // 
            this.mnuFileSave.Index = 1;
            this.mnuFileSave.MergeOrder = 21;
            this.mnuFileSave.Shortcut = Shortcut.CtrlS;
            this.mnuFileSave.Text = "&Save";
            // 
            // mnuFileSaveAs
            // 
            this.mnuFileSaveAs.Index = 2;
            this.mnuFileSaveAs.MergeOrder = 22;
            this.mnuFileSaveAs.Text = "Save &As...";
            // 
            // mnuFileSaveAsTemplate
            // 
            this.mnuFileSaveAsTemplate.Index = 3;
            this.mnuFileSaveAsTemplate.MergeOrder = 23;
            this.mnuFileSaveAsTemplate.Text = "Save as &Template...";
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 4;
            this.menuItem5.MergeOrder = 24;
            this.menuItem5.Text = "-";
            // 
            // mnuFileReport
            // 
            this.mnuFileReport.Index = 5;
            this.mnuFileReport.MergeOrder = 25;
            this.mnuFileReport.Shortcut = Shortcut.CtrlR;
            this.mnuFileReport.Text = "&Report...";
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 6;
            this.menuItem4.MergeOrder = 26;
            this.menuItem4.Text = "-";
            // 
            // mnuFileClose
            // 
            this.mnuFileClose.Index = 7;
            this.mnuFileClose.MergeOrder = 27;
            this.mnuFileClose.Text = "&Close";
            // 
            // mnuView
            // 
            this.mnuView.Index = 1;
            this.mnuView.MenuItems.AddRange(new MenuItem[] {
            this.menuItem2,
            this.mnuViewPrevious,
            this.mnuViewNext,
            this.menuItem6,
            this.mnuViewFilter,
            this.menuItem7,
            this.mnuViewGoto});
            this.mnuView.MergeOrder = 10;
            this.mnuView.MergeType = MenuMerge.MergeItems;
            this.mnuView.Text = "&View";
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 0;
            this.menuItem2.MergeOrder = 21;
            this.menuItem2.Text = "-";
            // 
            // mnuViewPrevious
            // 
            this.mnuViewPrevious.Index = 1;
            this.mnuViewPrevious.MergeOrder = 22;
            this.mnuViewPrevious.Shortcut = Shortcut.AltLeftArrow;
            this.mnuViewPrevious.Text = "&Previous";
            // 
            // mnuViewNext
            // 
            this.mnuViewNext.Index = 2;
            this.mnuViewNext.MergeOrder = 23;
            this.mnuViewNext.Shortcut = Shortcut.AltRightArrow;
            this.mnuViewNext.Text = "&Next";
            // 
            // menuItem6
            // 
            this.menuItem6.Index = 3;
            this.menuItem6.MergeOrder = 24;
            this.menuItem6.Text = "-";
            // 
            // mnuViewFilter
            // 
            this.mnuViewFilter.Index = 4;
            this.mnuViewFilter.MergeOrder = 25;
            this.mnuViewFilter.Text = "Filter...";
            // 
            // menuItem7
            // 
            this.menuItem7.Index = 5;
            this.menuItem7.MergeOrder = 26;
            this.menuItem7.Text = "-";
            // 
            // mnuViewGoto
            // 
            this.mnuViewGoto.Index = 6;
            this.mnuViewGoto.MergeOrder = 27;
            this.mnuViewGoto.Shortcut = Shortcut.CtrlG;
            this.mnuViewGoto.Text = "&Go to Step...";
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "awe";
            this.saveFileDialog.FileName = "Analysis.awe";
            this.saveFileDialog.Filter = "DORTEBEX/Wizard Evaluations|*.awe";
            this.saveFileDialog.Title = "Save DORTEBEX/Wizard Analysis";
            // 
            // panelMain
            // 
            this.panelMain.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.panelMain.AutoScroll = true;
            this.panelMain.BackColor = System.Drawing.SystemColors.ControlLight;
            this.panelMain.Controls.AddRange(new Control[] {
            this.panelControls,
            this.toolBarTree1});
            this.panelMain.DockPadding.All = 4;
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(792, 484);
            this.panelMain.TabIndex = 11;
            // 
            // panelControls
            // 
            this.panelControls.AutoScroll = true;
            this.panelControls.BackColor = System.Drawing.SystemColors.ControlLight;
            this.panelControls.Controls.AddRange(new Control[] {
            this.tabControlRight,
            this.splitter1,
            this.tabControlLeft});
            this.panelControls.Dock = DockStyle.Fill;
            this.panelControls.Location = new System.Drawing.Point(4, 32);
            this.panelControls.Name = "panelControls";
            this.panelControls.Size = new System.Drawing.Size(784, 448);
            this.panelControls.TabIndex = 2;
            // 
            // tabControlRight
            // 
            this.tabControlRight.Controls.AddRange(new Control[] {
            this.tabPreview,
            this.tabModifyDesign,
            this.tabMoreInformation});
            this.tabControlRight.Dock = DockStyle.Fill;
            this.tabControlRight.HotTrack = true;
            this.tabControlRight.Location = new System.Drawing.Point(243, 0);
            this.tabControlRight.Name = "tabControlRight";
            this.tabControlRight.SelectedIndex = 0;
            this.tabControlRight.ShowToolTips = true;
            this.tabControlRight.Size = new System.Drawing.Size(541, 448);
            this.tabControlRight.TabIndex = 8;
            // 
            // tabPreview
            // 
            this.tabPreview.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.tabPreview.Controls.AddRange(new Control[] {
            this.panelPreview});
            this.tabPreview.DockPadding.All = 4;
            this.tabPreview.ID = "";
            this.tabPreview.Location = new System.Drawing.Point(4, 23);
            this.tabPreview.Name = "tabPreview";
            this.tabPreview.Size = new System.Drawing.Size(533, 421);
            this.tabPreview.TabIndex = 0;
            this.tabPreview.Text = "Data Collection";
            this.tabPreview.ToolTipText = "Data collection";
            // 
            // panelPreview
            // 
            this.panelPreview.AutoScroll = true;
            this.panelPreview.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panelPreview.Dock = DockStyle.Fill;
            this.panelPreview.DockPadding.All = 4;
            this.panelPreview.Location = new System.Drawing.Point(4, 4);
            this.panelPreview.Name = "panelPreview";
            this.panelPreview.Size = new System.Drawing.Size(525, 413);
            this.panelPreview.TabIndex = 0;
            // 
            // tabModifyDesign
            // 
            this.tabModifyDesign.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.tabModifyDesign.Controls.AddRange(new Control[] {
            this.panelDesign});
            this.tabModifyDesign.DockPadding.All = 4;
            this.tabModifyDesign.ID = "";
            this.tabModifyDesign.Location = new System.Drawing.Point(4, 23);
            this.tabModifyDesign.Name = "tabModifyDesign";
            this.tabModifyDesign.Size = new System.Drawing.Size(533, 421);
            this.tabModifyDesign.TabIndex = 4;
            this.tabModifyDesign.Text = "Modify Design";
            this.tabModifyDesign.ToolTipText = "Modify design of this analysis";
            this.tabModifyDesign.Visible = false;
            // 
            // panelDesign
            // 
            this.panelDesign.AutoScroll = true;
            this.panelDesign.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panelDesign.Controls.AddRange(new Control[] {
            this.editTemplate});
            this.panelDesign.Dock = DockStyle.Fill;
            this.panelDesign.Location = new System.Drawing.Point(4, 4);
            this.panelDesign.Name = "panelDesign";
            this.panelDesign.Size = new System.Drawing.Size(525, 413);
            this.panelDesign.TabIndex = 0;
            // 
            // editTemplate
            // 
            this.editTemplate.Dock = DockStyle.Fill;
            this.editTemplate.Filter = "";
            this.editTemplate.HelpTopic = "wizard.html";
            this.editTemplate.IsDirty = false;
            this.editTemplate.Location = new System.Drawing.Point(0, 0);
            this.editTemplate.Name = "editTemplate";
            this.editTemplate.ShowGradient = false;
            this.editTemplate.Size = new System.Drawing.Size(525, 413);
            this.editTemplate.TabIndex = 0;
            this.editTemplate.XmlElement = null;
            // 
            // tabMoreInformation
            // 
            this.tabMoreInformation.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.tabMoreInformation.Controls.AddRange(new Control[] {
            this.browser});
            this.tabMoreInformation.DockPadding.All = 4;
            this.tabMoreInformation.ID = "";
            this.tabMoreInformation.Location = new System.Drawing.Point(4, 23);
            this.tabMoreInformation.Name = "tabMoreInformation";
            this.tabMoreInformation.Size = new System.Drawing.Size(533, 421);
            this.tabMoreInformation.TabIndex = 2;
            this.tabMoreInformation.Text = "More Information";
            this.tabMoreInformation.ToolTipText = "Show more information online";
            this.tabMoreInformation.Visible = false;
            // 
            // browser
            // 
            this.browser.Dock = DockStyle.Fill;
            this.browser.Filter = "";
            this.browser.HelpTopic = null;
            this.browser.IsDirty = false;
            this.browser.Location = new System.Drawing.Point(4, 4);
            this.browser.Name = "browser";
            this.browser.ShowGradient = false;
            this.browser.Size = new System.Drawing.Size(525, 413);
            this.browser.TabIndex = 0;
            this.browser.XmlElement = null;
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(240, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 448);
            this.splitter1.TabIndex = 7;
            this.splitter1.TabStop = false;
            // 
            // tabControlLeft
            // 
            this.tabControlLeft.Controls.AddRange(new Control[] {
            this.tabBrowse,
            this.tabList});
            this.tabControlLeft.Dock = DockStyle.Left;
            this.tabControlLeft.Location = new System.Drawing.Point(0, 0);
            this.tabControlLeft.Name = "tabControlLeft";
            this.tabControlLeft.SelectedIndex = 0;
            this.tabControlLeft.ShowToolTips = true;
            this.tabControlLeft.Size = new System.Drawing.Size(240, 448);
            this.tabControlLeft.TabIndex = 6;
            // 
            // tabBrowse
            // 
            this.tabBrowse.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.tabBrowse.Controls.AddRange(new Control[] {
            this.grpBrowseDocument});
            this.tabBrowse.DockPadding.All = 4;
            this.tabBrowse.ID = "";
            this.tabBrowse.Location = new System.Drawing.Point(4, 23);
            this.tabBrowse.Name = "tabBrowse";
            this.tabBrowse.Size = new System.Drawing.Size(232, 421);
            this.tabBrowse.TabIndex = 0;
            this.tabBrowse.Text = "Browse";
            this.tabBrowse.ToolTipText = "Browse document";
            // 
            // grpBrowseDocument
            // 
            this.grpBrowseDocument.BackColor = System.Drawing.Color.White;
            this.grpBrowseDocument.Controls.AddRange(new Control[] {
            this.tree});
            this.grpBrowseDocument.Dock = DockStyle.Fill;
            this.grpBrowseDocument.FlatStyle = FlatStyle.System;
            this.grpBrowseDocument.Location = new System.Drawing.Point(4, 4);
            this.grpBrowseDocument.Name = "grpBrowseDocument";
            this.grpBrowseDocument.Size = new System.Drawing.Size(224, 413);
            this.grpBrowseDocument.TabIndex = 1;
            this.grpBrowseDocument.TabStop = false;
            this.grpBrowseDocument.Text = "Browse document";
            // 
            // tree
            // 
            this.tree.AllowDrop = true;
            this.tree.BorderStyle = BorderStyle.None;
            this.tree.CurrentNode = null;
            this.tree.Dock = DockStyle.Fill;
            this.tree.Filter = "*";
            this.tree.HideSelection = false;
            this.tree.HotTracking = true;
            this.tree.LabelEdit = true;
            this.tree.Location = new System.Drawing.Point(3, 16);
            this.tree.Name = "tree";
            this.tree.PathSeparator = "/";
            this.tree.ShowRootLines = false;
            this.tree.Size = new System.Drawing.Size(218, 394);
            this.tree.TabIndex = 0;
            // 
            // tabList
            // 
            this.tabList.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.tabList.Controls.AddRange(new Control[] {
            this.grpListDocument});
            this.tabList.DockPadding.All = 4;
            this.tabList.ID = "";
            this.tabList.Location = new System.Drawing.Point(4, 23);
            this.tabList.Name = "tabList";
            this.tabList.Size = new System.Drawing.Size(232, 421);
            this.tabList.TabIndex = 1;
            this.tabList.Text = "List";
            this.tabList.ToolTipText = "List elements in document by type";
            this.tabList.Visible = false;
            // 
            // grpListDocument
            // 
            this.grpListDocument.Controls.AddRange(new Control[] {
            this.listDocument});
            this.grpListDocument.Dock = DockStyle.Fill;
            this.grpListDocument.FlatStyle = FlatStyle.System;
            this.grpListDocument.Location = new System.Drawing.Point(4, 4);
            this.grpListDocument.Name = "grpListDocument";
            this.grpListDocument.Size = new System.Drawing.Size(224, 413);
            this.grpListDocument.TabIndex = 0;
            this.grpListDocument.TabStop = false;
            this.grpListDocument.Text = "List of elements in document";
            // 
            // listDocument
            // 
            this.listDocument.AllowColumnReorder = true;
            this.listDocument.BorderStyle = BorderStyle.None;
            this.listDocument.Dock = DockStyle.Fill;
            this.listDocument.FullRowSelect = true;
            this.listDocument.HideSelection = false;
            this.listDocument.Location = new System.Drawing.Point(3, 16);
            this.listDocument.MultiSelect = false;
            this.listDocument.Name = "listDocument";
            this.listDocument.Size = new System.Drawing.Size(218, 394);
            this.listDocument.SortHeader = true;
            this.listDocument.TabIndex = 0;
            this.listDocument.View = View.Details;
            // 
            // toolBarTree1
            // 
            this.toolBarTree1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.toolBarTree1.Dock = DockStyle.Top;
            this.toolBarTree1.Filter = "*";
            this.toolBarTree1.HelpTopic = null;
            this.toolBarTree1.IsDirty = false;
            this.toolBarTree1.Location = new System.Drawing.Point(4, 4);
            this.toolBarTree1.Name = "toolBarTree1";
            this.toolBarTree1.ShowGradient = false;
            this.toolBarTree1.Size = new System.Drawing.Size(784, 28);
            this.toolBarTree1.TabIndex = 0;
            this.toolBarTree1.Visible = false;
            // 
            // FormWizard
            // 
            this.AcceptButton = this.cmdSave;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(792, 545);
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.cmdReport);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.cmdSave);
            this.Controls.Add(this.cmdNext);
            this.Controls.Add(this.cmdPrevious);
            this.HelpTopic = "gui/FormWizard.html";
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(30, 10);
            this.Menu = this.mainMenu;
            this.MinimumSize = new System.Drawing.Size(368, 376);
            this.Name = "FormWizard";
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Wizard";
            this.Load += new System.EventHandler(this.FormWizard_Load);
            this.Controls.SetChildIndex(this.urlHome, 0);
            this.Controls.SetChildIndex(this.cmdHelp, 0);
            this.Controls.SetChildIndex(this.cmdPrevious, 0);
            this.Controls.SetChildIndex(this.cmdNext, 0);
            this.Controls.SetChildIndex(this.cmdSave, 0);
            this.Controls.SetChildIndex(this.statusBar, 0);
            this.Controls.SetChildIndex(this.cmdReport, 0);
            this.Controls.SetChildIndex(this.cmdClose, 0);
            this.Controls.SetChildIndex(this.lblProductTitle, 0);
            this.Controls.SetChildIndex(this.panelMain, 0);
            ((System.ComponentModel.ISupportInitialize)(this.statusPanelStep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusPanelUrl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarTest)).EndInit();
            this.panelMain.ResumeLayout(false);
            this.panelControls.ResumeLayout(false);
            this.tabControlRight.ResumeLayout(false);
            this.tabPreview.ResumeLayout(false);
            this.tabModifyDesign.ResumeLayout(false);
            this.panelDesign.ResumeLayout(false);
            this.tabMoreInformation.ResumeLayout(false);
            this.tabControlLeft.ResumeLayout(false);
            this.tabBrowse.ResumeLayout(false);
            this.grpBrowseDocument.ResumeLayout(false);
            this.tabList.ResumeLayout(false);
            this.grpListDocument.ResumeLayout(false);
            this.ResumeLayout(false);
        }

		/// <summary>
		/// Adds the list columns and tab icons, places the progress bar over the first status
		/// panel, and only then loads the document.
		/// </summary>
		private void FormWizard_Load(object sender, System.EventArgs e)
		{
			// Columns
            listDocument.Columns.Add("Name", 100, HorizontalAlignment.Left);
            listDocument.Columns.Add("Value", 60, HorizontalAlignment.Left);
            listDocument.Columns.Add("Category", 100, HorizontalAlignment.Left);
            listDocument.Columns.Add("Type", 60, HorizontalAlignment.Left);

            // Set icons
            this.tabControlLeft.ImageList = Global.IconFactory.GetGeneralImageList();
            tabBrowse.ImageIndex = Global.IconFactory.GetGeneralImageIndex("tree");
            tabList.ImageIndex = Global.IconFactory.GetGeneralImageIndex("list");

            // Set icons
            this.tabControlRight.ImageList = Global.IconFactory.GetGeneralImageList();
            tabPreview.ImageIndex = Global.IconFactory.GetGeneralImageIndex("input-text");
            tabModifyDesign.ImageIndex = Global.IconFactory.GetGeneralImageIndex("design");
            tabMoreInformation.ImageIndex = Global.IconFactory.GetGeneralImageIndex("online");

			// Progress bar on status bar
            progressBar = new ProgressBar();
            this.progressBar.Left = 2;
            this.progressBar.Top = 4;
            this.progressBar.Height = 16;
            this.progressBar.Width = 194;

            // The progress bar becomes a child of the status bar and fits inside the 200-pixel
            // first panel.
            this.statusBar.Controls.Add(this.progressBar);

			// The dirty flag is cleared after the document is loaded and its step shown, whose
			// editors write their values back, so loading alone does not mark the analysis as
			// modified.
			LoadDocument(filename);
			SetDirty(false);
			// Subscribing after the load keeps the first filling of the tree from reaching
			// OnContentsChanged; later edits in the tree refresh the details.
			this.tree.ContentsChanged += new TreeViewChangedEventHandler(OnContentsChanged);
		}

		/// <summary>
		/// Sets the title
		/// </summary>
		private void SetTitle ()
		{
			// The title joins the application's product name with FileManager's display form of
			// the current path.
			this.Text = Application.ProductName + " - " + FileManager.GetDisplayPath(filename);
		}
		#endregion // Initialization

		#region Controls event handlers
		// Controls
		private void cmdClose_Click(object sender, System.EventArgs e)
		{
			this.Close();		
		}

		private void cmdPrevious_Click(object sender, System.EventArgs e)
		{
			Previous();
		}

		private void cmdNext_Click(object sender, System.EventArgs e)
		{
			Next();		
		}

		private void treeView1_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			UpdateDetails ();
		}

		// Form
		private void FormWizard_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// With no unsaved changes the form closes without asking. Yes saves and closes, Cancel
			// keeps the form open, and No closes without saving.
			if (isDirty)
			{
				// Prompt save
				string strInformation = "Do you want to save your changes?";
				DialogResult dlgRes = Global.ShowYesNoCancelQuestion(strInformation);

				if (dlgRes == DialogResult.Yes)
				{
					Save();
				}
				else
				{
					if (dlgRes == DialogResult.Cancel)
					{
						e.Cancel = true;
					}
				}
			}
		}

		// Command buttons
		private void cmdReport_Click(object sender, System.EventArgs e)
		{
			GenerateReport();
		}

		private void tabs_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateDetails();
		}

		private void cmdHelp_Click(object sender, System.EventArgs e)
		{
			string helpNamespace = com.taldaza.Common.HelpProvider.HelpNamespace;
			// The keyword form opens the same topic (HelpNavigator.Topic) and is the one Mono's help carries out.
			Help.ShowHelp(this, helpNamespace, this.HelpTopic);		
		}

		private void cmdSave_Click(object sender, System.EventArgs e)
		{
			Save();
		}

		private void xmlAnalysis_NodeChanged(object sender, System.Xml.XmlNodeChangedEventArgs e)
		{
			// One handler serves change, insert and remove events, so any edit to the document
			// marks it modified.
			SetDirty(true);
		}

		// Menus
		private void mnuFileSave_Click(object sender, System.EventArgs e)
		{
			Save();		
		}

		private void mnuFileSaveAs_Click(object sender, System.EventArgs e)
		{
			SaveAs();
		}

		/// <summary>
		/// Saves current XmlElement as a template
		/// </summary>
		private void mnuFileSaveAsTemplate_Click(object sender, System.EventArgs e)
		{
			// Prepare dialog
			FormSaveAsTemplate frm = new FormSaveAsTemplate();
			// The dialog starts with the document's first protocol element, found with the same p
			// prefix the list queries use.
			frm.XmlElement = XmlProcessor.SelectSingleElement(xmlAnalysis, "//p:protocol");
			
			// Display dialog and save template if necessary
			if (Global.ShowFormDialog(frm) == DialogResult.OK)
			{
				// Save node in template document
				XmlDocTemplate docTemplate = new XmlDocTemplate(frm.FileName);
				XmlElement xmlelmProtocol = XmlProcessor.SelectSingleElement(docTemplate, "//p:protocol");

				// ImportNode makes a deep copy owned by the template document, which it must have
				// before it can be appended there; the analysis itself is not altered.
				XmlElement xmlelmNode = (XmlElement) docTemplate.ImportNode(frm.XmlElement, true);
				xmlelmProtocol.AppendChild(xmlelmNode);

				// Clean-up and save document
				docTemplate.Cleanup();
				docTemplate.Save();
			}

			// The dialog is disposed on both paths, after its file name and element have been
			// read.
			frm.Dispose();
		}

		private void mnuFileClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void mnuViewPrevious_Click(object sender, System.EventArgs e)
		{
			Previous();		
		}

		private void mnuViewNext_Click(object sender, System.EventArgs e)
		{
			Next();		
		}

		private void mnuViewReports_Click(object sender, System.EventArgs e)
		{
			GenerateReport();
		}

		private void mnuViewFilter_Click(object sender, System.EventArgs e)
		{
			this.tree.UpdateFilter();		
		}

		/// <summary>
		/// Goes to step
		/// </summary>
		private void mnuViewGoto_Click(object sender, System.EventArgs e)
		{
			// The dialog gets this form, the step-to-text table from the last numbering pass, and
			// the bar's maximum and current value as its range and starting step.
			FormGotoStep frm  = new FormGotoStep(this, hashSteps);
			frm.Maximum = progressBar.Maximum;
			frm.Value = progressBar.Value;

			Global.ShowFormDialog(frm);
		}

		/// <summary>
		/// Updates list when necessary
		/// </summary>
		private void tabControlLeft_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The list is rebuilt each time its tab is chosen, so it matches the document as it is
			// at that moment.
			if (tabControlLeft.SelectedIndex == 1)
			{
				UpdateListView();
			}

			UpdateDetails();
		}

		/// <summary>
		/// Contents have changed in tree view
		/// </summary>
		private void OnContentsChanged(object sender, TreeViewEventArgs e)
		{
			// Update status
			UpdateDetails();
		}

		private void listDocument_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateDetails();
		}

		private void ToolBarButtonClicked(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Toolbar clicks are handled by the tree itself; this form only forwards them.
			this.tree.ToolBarButtonClicked(sender, e);
		}
		#endregion // Controls event handlers
	}
}
