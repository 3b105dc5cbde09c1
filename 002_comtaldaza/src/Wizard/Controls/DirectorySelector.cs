/*
 * A read-only text box with a "..." button that opens a folder browser. The chosen path is stored,
 * shown in the text box, seeded into the dialog for its next opening, and announced through
 * DirectoryChanged. Setting SelectedPath from code follows the same route.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace com.taldaza.Wizard.Controls
{
	public class DirectorySelector : BaseControl
	{
		public event DirectoryChangedEventHandler DirectoryChanged;

		Button cmdSelect;
		System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		TextBox txtSelectedPath;
		System.Windows.Forms.HelpProvider helpProvider1;
		string selectedPath;

		public string SelectedPath
		{
			get
			{
				return selectedPath;
			}
			set
			{
				UpdateSelectedPath(value);
			}
		}

		public DirectorySelector()
		{
			InitializeComponent();
			// The empty handler keeps DirectoryChanged non-null, so UpdateSelectedPath can raise
			// it directly.
			DirectoryChanged += new DirectoryChangedEventHandler(DORTEBEXDirectorySelector_DirectoryChanged);
		}

		void UpdateSelectedPath(string value)
		{
			// A null path is ignored, leaving the path, text and dialog unchanged and raising no
			// event. SelectedPath starts as null while the box shows "[None]".
			if (value != null)
			{
				selectedPath = value;
				txtSelectedPath.Text = value;
				folderBrowserDialog1.SelectedPath = value;
				DirectoryChanged(this, null);
			}
		}

		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.txtSelectedPath = new TextBox();
			this.cmdSelect = new Button();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.SuspendLayout();
			// 
			// txtSelectedPath
			// 
			this.txtSelectedPath.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.txtSelectedPath.BackColor = System.Drawing.Color.WhiteSmoke;
			this.helpProvider1.SetHelpKeyword(this.txtSelectedPath, "Directory");
			this.helpProvider1.SetHelpNavigator(this.txtSelectedPath, System.Windows.Forms.HelpNavigator.Topic);
			this.txtSelectedPath.Location = new System.Drawing.Point(0, 0);
			this.txtSelectedPath.MaxLength = 255;
			this.txtSelectedPath.Name = "txtSelectedPath";
			this.txtSelectedPath.ReadOnly = true;
			this.helpProvider1.SetShowHelp(this.txtSelectedPath, true);
			this.txtSelectedPath.Size = new System.Drawing.Size(232, 20);
			this.txtSelectedPath.TabIndex = 0;
			this.txtSelectedPath.Text = "[None]";
			// 
			// cmdSelect
			// 
			this.cmdSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdSelect.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.helpProvider1.SetHelpKeyword(this.cmdSelect, "Directory");
			this.helpProvider1.SetHelpNavigator(this.cmdSelect, System.Windows.Forms.HelpNavigator.Topic);
			this.cmdSelect.Location = new System.Drawing.Point(232, 0);
			this.cmdSelect.Name = "cmdSelect";
			this.helpProvider1.SetShowHelp(this.cmdSelect, true);
			this.cmdSelect.Size = new System.Drawing.Size(24, 23);
			this.cmdSelect.TabIndex = 1;
			this.cmdSelect.Text = "...";
			this.cmdSelect.ToolTip = "Select a folder...";
			this.cmdSelect.Click += new System.EventHandler(this.cmdSelect_Click);
			// 
			// DORTEBEXDirectorySelector
			// 
			this.Controls.Add(this.cmdSelect);
			this.Controls.Add(this.txtSelectedPath);
			this.Name = "DORTEBEXDirectorySelector";
			this.Size = new System.Drawing.Size(256, 24);
			this.HelpTopic = "wizard.html";
			this.ResumeLayout(false);
		}
		#endregion

		private void cmdSelect_Click(object sender, System.EventArgs e)
		{
			// Cancelling the dialog keeps the current path.
			if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
			{
				SelectedPath = folderBrowserDialog1.SelectedPath;
			}
		}

		private void DORTEBEXDirectorySelector_DirectoryChanged(object sender, System.EventArgs e)
		{
		}
	}
}
