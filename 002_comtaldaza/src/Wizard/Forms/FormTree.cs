/*
 * Shows a template XML file as a tree. The file selector picks a file from the templates folder,
 * and OnFileChanged parses it into an XmlDoc and fills the tree. On load, the selector is set to
 * the path from the UriTemplatesCurrent app setting.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using com.taldaza.Wizard.Controls;

namespace com.taldaza.Wizard.Forms
{
	public class FormTree : com.taldaza.Wizard.Forms.FormToolBox
	{
		private com.taldaza.Wizard.Controls.FileSelector fileSelector;
		private com.taldaza.Wizard.Controls.TreeViewXml tree;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public FormTree()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			InitializeControls();
		}

		private void InitializeControls()
		{
			// The filter, starting folder and change handler are set at runtime and replace the
			// empty values assigned in InitializeComponent.
			fileSelector.Filter	= Global.GetAppSetting("TemplateFilter");
			fileSelector.InitialDirectory	= Global.FileManager.GetFullPath(com.taldaza.Common.UriBase.Templates);
			fileSelector.FileChanged		+=new FileChangedEventHandler(OnFileChanged);
		}

		private void OnFileChanged(object sender, EventArgs e)
		{
			// Each change builds a new XmlDoc from the selector's current file and refills the
			// whole tree.
			string filename		= fileSelector.FileName;
			XmlDoc doc			= new XmlDoc(filename);
			tree.FillTree(doc);
		}

		private void OnLoad(object sender, EventArgs e)
		{
			fileSelector.FileName	= Global.FileManager.GetFullPathFromAppSetting("UriTemplatesCurrent");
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
	#region Windows Form Designer generated code
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
		private void InitializeComponent()
		{
			this.fileSelector = new com.taldaza.Wizard.Controls.FileSelector();
			this.tree = new com.taldaza.Wizard.Controls.TreeViewXml();
			this.SuspendLayout();
			// 
			// fileSelector
			// 
			this.fileSelector.AllowDrop = true;
			this.fileSelector.Dock = System.Windows.Forms.DockStyle.Top;
			this.fileSelector.Filter = "";
			this.fileSelector.HelpTopic = "wizard.html";
			this.fileSelector.InitialDirectory = "";
			this.fileSelector.IsDirty = false;
			this.fileSelector.Location = new System.Drawing.Point(0, 0);
			this.fileSelector.Name = "fileSelector";
			this.fileSelector.ShowGradient = false;
			this.fileSelector.Size = new System.Drawing.Size(234, 21);
			this.fileSelector.TabIndex = 0;
			this.fileSelector.Title = "";
			this.fileSelector.ToolTip = "Select a new file...";
			// 
			// tree
			// 
			this.tree.CurrentNode = null;
			this.tree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tree.Filter = "*";
			this.tree.HideSelection = false;
			this.tree.HotTracking = true;
			this.tree.LabelEdit = true;
			this.tree.Location = new System.Drawing.Point(0, 21);
			this.tree.Name = "tree";
			this.tree.PathSeparator = "/";
			this.tree.Size = new System.Drawing.Size(234, 273);
			this.tree.TabIndex = 1;
			// 
			// FormTree
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(234, 294);
			this.Controls.Add(this.tree);
			this.Controls.Add(this.fileSelector);
			this.Name = "FormTree";
			this.Text = "Tree - Available components";
			this.Load += new System.EventHandler(this.OnLoad);
			this.ResumeLayout(false);

		}
	#endregion
	}
}
