/*
 * Main MDI window: the constructor registers it as Global.FormMain, and OnLoad shows the navigator
 * and opens the command-line file behind a splash screen. Menu items and toolbar buttons call the
 * command methods, which ask for files through AskForFiles and pass the paths to
 * Global.WindowManager, Global.ShowForm or Global.ProcessManager. AskForFiles stores the chosen
 * folder in the registry, and InitialDirectory reads it back for the next dialog. NewItem and
 * NewMenu build the menus in code, and their merge orders place this window's items among those of
 * its MDI children.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using com.taldaza.Common;
using com.taldaza.Wizard.Controls;

namespace com.taldaza.Wizard.Forms
{
	/// <summary>
	/// The main window: an MDI container whose menus merge with those of its children (File
	/// items below 10 and Exit last, View at 10, Tools, Window and Help after the children's).
	/// </summary>
	public class FormMain : System.Windows.Forms.Form
	{
		private const string FilterAnalysis = "DORTEBEX/Wizard Analysis Files (*.awe)|*.awe";
		private const string Filter3d = "DORTEBEX 3D Files (*.3d)|*.3d";
		/// <summary>
		/// The first entry is the one the open dialog starts with, so every supported type shows at
		/// once. Its video and image extensions repeat FileManager's lists, so a type added there
		/// is offered here only once it is added to this string too.
		/// </summary>
		private const string FilterAll = "All supported files|*.awe;*.3d;*.avi;*.dvr-ms;*.mpg;*.mpeg;*.wmv;*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.tif;*.tiff|" +
			FilterAnalysis + "|" + Filter3d + "|All Files (*.*)|*.*";

		/// <summary>
		/// The file named on the command line, opened once the window has loaded.
		/// </summary>
		private string _fileName;

		public FormMain()
		{
			InitializeComponent();
			Global.FormMain = this;
			// Set after InitializeComponent has added the buttons, each with an ImageIndex equal
			// to its position, so the icons follow the button order.
			toolBar.ImageList = Global.IconFactory.GetToolBarImageList();
		}

		public FormMain(string filename) : this()
		{
			_fileName = filename;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			Global.ShowSplashScreen();
			// If the licence check, the navigator or opening the file throws, finally still hides
			// the splash screen and clears Global.FormSplash before the exception leaves OnLoad.
			try
			{
				Global.IsLicensed(true);
				ShowNavigator();
				if (_fileName != null)
				{
					Global.WindowManager.OpenFile(_fileName);
				}
			}
			finally
			{
				Global.HideSplashScreen();
				Global.FormSplash = null;
			}
		}

		/// <summary>
		/// Asks before the user closes the program, when FormConfirmExit is set; an exit by the
		/// program itself (Global.Exit) is not asked.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if ((e.CloseReason == CloseReason.UserClosing) && Parser.ToBoolean(Global.GetAppSetting("FormConfirmExit")))
			{
				string message = "Do you want to exit " + Application.ProductName + "?";
				// Any answer but Yes cancels. e.Cancel is set before base.OnFormClosing, so the
				// FormClosing handlers already see it.
				e.Cancel = (Global.ShowYesNoQuestion(message) != DialogResult.Yes);
			}
			base.OnFormClosing(e);
		}

		#region Commands
		/// <summary>
		/// Creates an analysis from one of the protocols of the current templates file and opens
		/// it in the wizard.
		/// </summary>
		public void FileNewAnalysis()
		{
			NewAnalysis newAnalysis = new NewAnalysis();
			newAnalysis.Dock = DockStyle.Fill;
			// The protocols come from the templates file named by setting UriTemplatesCurrent; a
			// relative value lies in the application folder.
			newAnalysis.LoadTemplate(Global.FileManager.GetFullPathFromAppSetting("UriTemplatesCurrent"));
			FormDialog dialog = new FormDialog();
			dialog.Text = "New Analysis";
			dialog.ClientSize = new System.Drawing.Size(656, 532);
			dialog.FormBorderStyle = FormBorderStyle.Sizable;
			dialog.Controls.Add(newAnalysis);
			// Docking is turned off once the control is in the dialog, and anchoring is used
			// instead. The control takes 492 of the 532 client pixels, so OK and Cancel, which sit
			// from 500 to 523, stay free.
			newAnalysis.Dock = DockStyle.None;
			newAnalysis.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			newAnalysis.Size = new System.Drawing.Size(656, 492);
			newAnalysis.PropertyChanged += delegate(object sender, PropertyChangedEventArgs e)
			{
				if (e.PropertyName == "OK") dialog.DialogResult = DialogResult.OK;
			};
			DialogResult result = dialog.ShowDialog(this);
			// The protocol is read before Dispose, which disposes the control with the dialog. A
			// null protocol, or any result other than OK, ends the command with nothing written.
			XmlElement protocol = newAnalysis.XmlElement;
			dialog.Dispose();
			if ((result != DialogResult.OK) || (protocol == null))
				return;

			SaveFileDialog save = new SaveFileDialog();
			save.Filter = FilterAnalysis;
			// Unlike AskForFiles, this dialog does not store its folder as the next initial
			// directory.
			save.InitialDirectory = InitialDirectory;
			if (save.ShowDialog(this) == DialogResult.OK)
			{
				XmlDocAnalysis.CreateNewAnalysis(protocol, save.FileName);
				Global.WindowManager.OpenFileAnalysis(save.FileName);
			}
		}

		public void FileOpen()
		{
			string[] files = AskForFiles(FilterAll, true);
			if (files != null)
			{
				Global.WindowManager.OpenFiles(files);
			}
		}

		public void ShowDatabase()
		{
			Global.ShowForm(new FormDatabase());
		}

		public void ShowCharts()
		{
			Global.ShowForm(new FormChart());
		}

		public void ShowRenderer()
		{
			string[] files = AskForFiles(Filter3d, false);
			if (files != null)
			{
				Global.WindowManager.OpenFileInRenderer(files[0]);
			}
		}

		public void ShowCapture()
		{
			Global.ShowForm(new FormCaptureVideo());
		}

		public void ShowStrobe()
		{
			Global.ShowForm(new FormStrobeImage());
		}

		public void ShowNavigator()
		{
			Global.ShowForm(new FormNavigator());
		}

		public void ShowSettings()
		{
			Global.ShowForm(new FormSettings());
		}

		public void ShowTemplate()
		{
			string[] files = AskForFiles(Global.GetAppSetting("TemplateFilter"), false);
			if (files != null)
			{
				Global.ShowForm(new FormTemplate(files[0]));
			}
		}

		/// <summary>
		/// Collects the data of the first 3D element of an analysis.
		/// </summary>
		public void ShowDataCollection()
		{
			string[] files = AskForFiles(FilterAnalysis, false);
			if (files == null)
				return;
			// The current directory moves to the analysis' folder first, so names resolved against
			// it, as FileManager's parameterless constructor does, point into that folder.
			Environment.CurrentDirectory = new FileInfo(files[0]).DirectoryName;
			XmlDocAnalysis doc = new XmlDocAnalysis(files[0]);
			XmlElement elem = XmlProcessor.SelectSingleElement(doc, "//p:dortebex3d");
			if (elem == null)
			{
				Global.ShowMessage(files[0] + " holds no 3D data element.");
				return;
			}
			// The window writes into this copy of the analysis, which is saved as the window closes.
			FormDataCollection form = new FormDataCollection(elem);
			form.FormClosed += delegate { doc.Save(); };
			Global.ShowForm(form);
		}
		#endregion

		/// <summary>
		/// The folder the file dialogs start in: the one the program last remembered.
		/// </summary>
		private string InitialDirectory
		{
			get { return (string)Global.Registry.GetValue("Initial Directory", Environment.CurrentDirectory); }
		}

		private string[] AskForFiles(string filter, bool multiselect)
		{
			OpenFileDialog dialog = new OpenFileDialog();
			dialog.Filter = filter;
			dialog.Multiselect = multiselect;
			dialog.InitialDirectory = InitialDirectory;
			if (dialog.ShowDialog(this) != DialogResult.OK)
				return null;
			// The folder is stored only on OK, taken from the first selected file, so a cancelled
			// dialog keeps the remembered folder. The result is null on cancel and otherwise holds
			// at least one path.
			Global.Registry.SetValue("Initial Directory", new FileInfo(dialog.FileName).DirectoryName);
			return dialog.FileNames;
		}

		private void mnuFileNewAnalysis_Click(object sender, EventArgs e) { FileNewAnalysis(); }
		private void mnuFileOpen_Click(object sender, EventArgs e) { FileOpen(); }
		private void mnuFileExit_Click(object sender, EventArgs e) { Close(); }
		private void mnuViewNavigator_Click(object sender, EventArgs e) { ShowNavigator(); }
		private void mnuViewDatabase_Click(object sender, EventArgs e) { ShowDatabase(); }
		private void mnuViewChart_Click(object sender, EventArgs e) { ShowCharts(); }
		private void mnuViewRenderer_Click(object sender, EventArgs e) { ShowRenderer(); }
		private void mnuViewCapture_Click(object sender, EventArgs e) { ShowCapture(); }
		private void mnuViewStrobe_Click(object sender, EventArgs e) { ShowStrobe(); }
		private void mnuViewTree_Click(object sender, EventArgs e) { Global.ShowForm(new FormTree()); }
		private void mnuViewProperties_Click(object sender, EventArgs e) { Global.ShowForm(new FormProperties(ActiveMdiChild)); }
		private void mnuToolsTemplate_Click(object sender, EventArgs e) { ShowTemplate(); }
		private void mnuToolsDataCollection_Click(object sender, EventArgs e) { ShowDataCollection(); }
		private void mnuToolsAnalog_Click(object sender, EventArgs e) { Global.ProcessManager.StartAnalog(); }
		private void mnuToolsTrimmer_Click(object sender, EventArgs e) { Global.ProcessManager.StartTrimmer(); }
		/// <summary>
		/// Unlike View, Renderer, which opens the file in this program through WindowManager, this
		/// hands the file to ProcessManager.StartRenderer.
		/// </summary>
		private void mnuToolsRenderer_Click(object sender, EventArgs e)
		{
			string[] files = AskForFiles(Filter3d, false);
			if (files != null) Global.ProcessManager.StartRenderer(files[0]);
		}
		private void mnuToolsSettings_Click(object sender, EventArgs e) { ShowSettings(); }
		private void mnuWindowCascade_Click(object sender, EventArgs e) { LayoutMdi(MdiLayout.Cascade); }
		private void mnuWindowTileHorizontal_Click(object sender, EventArgs e) { LayoutMdi(MdiLayout.TileHorizontal); }
		private void mnuWindowTileVertical_Click(object sender, EventArgs e) { LayoutMdi(MdiLayout.TileVertical); }
		private void mnuHelpAbout_Click(object sender, EventArgs e) { Global.ShowFormDialog(new FormAbout()); }

		/// <summary>
		/// The toolbar's buttons follow IconFactory's toolbar images: new, open, database,
		/// chart, renderer, capture, strobe, settings.
		/// </summary>
		private void toolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			// The clicked button's position in Buttons picks the command, so the tips array, the
			// image order and these cases must stay in step. Any other index does nothing.
			switch (toolBar.Buttons.IndexOf(e.Button))
			{
				case 0: FileNewAnalysis(); break;
				case 1: FileOpen(); break;
				case 2: ShowDatabase(); break;
				case 3: ShowCharts(); break;
				case 4: ShowRenderer(); break;
				case 5: ShowCapture(); break;
				case 6: ShowStrobe(); break;
				case 7: ShowSettings(); break;
			}
		}

		#region Windows Form Designer generated code
		private MainMenu mainMenu;
		private ToolBar toolBar;
		private StatusBar statusBar;

		/// <summary>
		/// MergeOrder places the item when a child's menu is merged into this one, lower numbers
		/// first. Separators are made the same way, with a null handler.
		/// </summary>
		private MenuItem NewItem(string text, int mergeOrder, EventHandler click)
		{
			MenuItem item = new MenuItem(text, click);
			item.MergeOrder = mergeOrder;
			return item;
		}

		private MenuItem NewMenu(string text, int mergeOrder, params MenuItem[] items)
		{
			MenuItem menu = new MenuItem(text, items);
			menu.MergeOrder = mergeOrder;
			// With MergeItems, a child's top-level menu with the same merge order adds its items
			// into this menu instead of appearing beside it.
			menu.MergeType = MenuMerge.MergeItems;
			return menu;
		}

		/// <summary>
		/// File uses 0 and 1 for New and Open, and 98 and 99 for the separator and Exit, so merged
		/// child items with orders in between appear above the separator. Window lists the open
		/// child windows because MdiList is set.
		/// </summary>
		private void InitializeComponent()
		{
			MenuItem mnuFileNew = NewItem("&New Analysis...", 0, new EventHandler(mnuFileNewAnalysis_Click));
			mnuFileNew.Shortcut = Shortcut.CtrlN;
			MenuItem mnuFileOpen = NewItem("&Open...", 1, new EventHandler(mnuFileOpen_Click));
			mnuFileOpen.Shortcut = Shortcut.CtrlO;
			MenuItem mnuWindow = NewMenu("&Window", 40,
				NewItem("&Cascade", 0, new EventHandler(mnuWindowCascade_Click)),
				NewItem("Tile &Horizontally", 1, new EventHandler(mnuWindowTileHorizontal_Click)),
				NewItem("Tile &Vertically", 2, new EventHandler(mnuWindowTileVertical_Click)));
			mnuWindow.MdiList = true;
			this.mainMenu = new MainMenu(new MenuItem[] {
				NewMenu("&File", 0, mnuFileNew, mnuFileOpen,
					NewItem("-", 98, null),
					NewItem("E&xit", 99, new EventHandler(mnuFileExit_Click))),
				NewMenu("&View", 10,
					NewItem("&Navigator", 0, new EventHandler(mnuViewNavigator_Click)),
					NewItem("&Database", 1, new EventHandler(mnuViewDatabase_Click)),
					NewItem("&Chart", 2, new EventHandler(mnuViewChart_Click)),
					NewItem("&Renderer...", 3, new EventHandler(mnuViewRenderer_Click)),
					NewItem("Capture &Video", 4, new EventHandler(mnuViewCapture_Click)),
					NewItem("&Strobe Image", 5, new EventHandler(mnuViewStrobe_Click)),
					NewItem("Template &Tree", 6, new EventHandler(mnuViewTree_Click)),
					NewItem("&Properties", 7, new EventHandler(mnuViewProperties_Click))),
				NewMenu("&Tools", 30,
					NewItem("&Template Editor...", 0, new EventHandler(mnuToolsTemplate_Click)),
					NewItem("&Data Collection...", 1, new EventHandler(mnuToolsDataCollection_Click)),
					NewItem("-", 2, null),
					NewItem("DORTEBEX &Analog", 3, new EventHandler(mnuToolsAnalog_Click)),
					NewItem("DORTEBEX T&rimmer", 4, new EventHandler(mnuToolsTrimmer_Click)),
					NewItem("DORTEBEX R&enderer...", 5, new EventHandler(mnuToolsRenderer_Click)),
					NewItem("-", 6, null),
					NewItem("&Settings...", 7, new EventHandler(mnuToolsSettings_Click))),
				mnuWindow,
				NewMenu("&Help", 50,
					NewItem("&About...", 0, new EventHandler(mnuHelpAbout_Click)))});
			this.toolBar = new ToolBar();
			this.statusBar = new StatusBar();
			this.SuspendLayout();
			string[] tips = { "New Analysis", "Open", "Database", "Chart", "Renderer", "Capture Video", "Strobe Image", "Settings" };
			for (int i = 0; i < tips.Length; i++)
			{
				ToolBarButton button = new ToolBarButton();
				button.ImageIndex = i;
				button.ToolTipText = tips[i];
				this.toolBar.Buttons.Add(button);
			}
			this.toolBar.Appearance = ToolBarAppearance.Flat;
			this.toolBar.ShowToolTips = true;
			this.toolBar.Name = "toolBar";
			this.toolBar.ButtonClick += new ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);
			this.statusBar.Name = "statusBar";
			this.statusBar.Text = "Ready";
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1024, 720);
			this.Controls.Add(this.toolBar);
			this.Controls.Add(this.statusBar);
			this.IsMdiContainer = true;
			this.Menu = this.mainMenu;
			this.Name = "FormMain";
			this.Text = Global.ProductName;
			this.WindowState = FormWindowState.Maximized;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
