/*
 * Pairs a folder path box with a "..." button that opens a folder browser, and raises
 * DirectoryChanged with null event data when a folder is picked or the box text changes.
 */
namespace com.taldaza.Wizard.Controls
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using com.taldaza.Wizard;

	public class FolderSelector : BaseControl
	{
		public event DirectoryChangedEventHandler DirectoryChanged;
		private Button cmdSelect;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		private DropDownList ddlFolderName;
		private System.ComponentModel.IContainer components = null;

		public FolderSelector()
		{
			InitializeComponent();
			// Subscribing the empty handler keeps DirectoryChanged non-null, so the raise calls
			// below need no null check even when nobody outside listens.
			DirectoryChanged += new DirectoryChangedEventHandler(OnDirectoryChanged);
		}

		public string FolderName
		{
			get
			{
				return ddlFolderName.Text;
			}
			set
			{
				ddlFolderName.Text = value;
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.ddlFolderName = new DropDownList();
			this.cmdSelect = new Button();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.SuspendLayout();
			// 
			// ddlFolderName
			// 
			this.ddlFolderName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ddlFolderName.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ddlFolderName.Filter = "";
			this.ddlFolderName.Location = new System.Drawing.Point(0, 0);
			this.ddlFolderName.Name = "ddlFolderName";
			this.ddlFolderName.Size = new System.Drawing.Size(216, 21);
			this.ddlFolderName.TabIndex = 0;
			this.ddlFolderName.Text = "C:\\";
			this.ddlFolderName.XmlElement = null;
			this.ddlFolderName.TextChanged += new System.EventHandler(this.ddlFolderName_TextChanged);
			// 
			// cmdSelect
			// 
			this.cmdSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdSelect.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdSelect.Location = new System.Drawing.Point(216, 0);
			this.cmdSelect.Name = "cmdSelect";
			this.cmdSelect.Size = new System.Drawing.Size(24, 21);
			this.cmdSelect.TabIndex = 2;
			this.cmdSelect.Text = "...";
			this.cmdSelect.ToolTip = "Select a folder...";
			this.cmdSelect.Click += new System.EventHandler(this.cmdSelect_Click);
			// 
			// FolderSelector
			// 
			this.Controls.Add(this.cmdSelect);
			this.Controls.Add(this.ddlFolderName);
			this.Name = "FolderSelector";
			this.Size = new System.Drawing.Size(240, 21);
			this.ResumeLayout(false);

		}
		#endregion

		private void cmdSelect_Click(object sender, System.EventArgs e)
		{
			// Cancelling the dialog leaves the path as it was and raises nothing.
			if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
			{
				this.FolderName = folderBrowserDialog1.SelectedPath;
				DirectoryChanged(this, null);
			}
		}

		private void ddlFolderName_TextChanged(object sender, System.EventArgs e)
		{
			DirectoryChanged(this, null);
		}

		private void OnDirectoryChanged(object sender, EventArgs e)
		{

		}
	}
}
