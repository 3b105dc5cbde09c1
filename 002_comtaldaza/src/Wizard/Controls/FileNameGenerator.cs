/*
 * Builds an output file path from a chosen folder, a short name typed by the user and a default
 * extension, and shows it in a label whose text is the FileName value. Any change to the folder,
 * short name, unique-name checkbox or extension runs Refresh. Refresh stores the folder through
 * Global.Registry, rebuilds the path and, when uniqueness is on, adds a number until no existing
 * file has that name. On load the folder and short name are read back from the registry, and
 * setting them runs Refresh again.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;

namespace com.taldaza.Wizard.Controls
{
	public class FileNameGenerator : com.taldaza.Wizard.Controls.BaseControl
	{
		private com.taldaza.Wizard.Controls.CheckBox chkUnique;
		private com.taldaza.Wizard.Controls.FolderSelector folderSelector;
		private com.taldaza.Wizard.Controls.TextBox txtShortName;
		private Label lblShortName;
		private Label lblFileName;
		private Label lblWorkingDirectory;
		
		/// <summary>
		/// Gets or sets whether to create a unique filename
		/// </summary>
		public bool IsUnique
		{
			get{return chkUnique.Checked;}
			set{chkUnique.Checked = value;}
		}

		/// <summary>
		/// Gets or sets the current folder name
		/// </summary>
		public string FolderName
		{
			get
			{
				return folderSelector.FolderName;
			}
			set
			{
				folderSelector.FolderName = value;
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the currently selected file name
		/// </summary>
		public string FileName
		{
			get{return lblFileName.Text;}
			set{lblFileName.Text = value;}
		}

		private string _defaultextension = ".avi";
		/// <summary>
		/// Gets or sets the default extension
		/// </summary>
		public string DefaultExtension
		{
			get { return _defaultextension; }
			set
			{
				_defaultextension = value;
				Refresh();
			}
		}

		private string _registrykey ="WorkingDirectory";
		/// <summary>
		/// Gets or sets the registry key
		/// </summary>
		public string RegistryKey
		{
			get { return _registrykey; }
			set { _registrykey = value; }
		}
		
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The number tried next when the plain name is taken. CreateUniqueFileName starts it at 2
		/// and sets it back to 2 when it is done.
		/// </summary>
		private int counter = 2;
		
		/// <summary>
		/// Initializes a new <see cref="FileNameGenerator"/>
		/// </summary>
		public FileNameGenerator()
		{
			InitializeComponent();
			InitializeControls();
		}

		private void InitializeControls()
		{
			// These handlers are attached only after InitializeComponent, so the designer's
			// starting text and checked state neither run Refresh nor write to the registry.
			txtShortName.TextChanged += new EventHandler(this.txtShortName_TextChanged);
			chkUnique.CheckedChanged += new EventHandler(this.chkUnique_CheckedChanged);
			folderSelector.DirectoryChanged += new DirectoryChangedEventHandler(this.OnDirectoryChanged);
		}

		/// <summary>
		/// Refreshes the control
		/// </summary>
		public override void Refresh()
		{
			if (Directory.Exists(FolderName))
			{
				// The folder is saved only if it exists. A missing folder is still used below to
				// build the file name.
				Global.Registry.SetValue(RegistryKey, FolderName);
			}
			if (IsUnique)
				FileName = CreateUniqueFileName();
			else
				FileName = CreateFileName();
			lblShortName.Text = string.Format("Filename (*{0})", DefaultExtension);
			base.Refresh();
		}

		private string CreateFileName()
		{
			string shortname = txtShortName.Text;
			string filename = Path.Combine(FolderName, shortname);
			// The extension check ignores case. With folder C:\ and short name clip the result is
			// C:\clip.avi, while clip.AVI stays C:\clip.AVI.
			if (!filename.ToLower().EndsWith(DefaultExtension.ToLower()))
				filename += DefaultExtension;
			return filename;
		}

		private string CreateUniqueFileName()
		{
			string filename = CreateFileName();
			while (File.Exists(filename))
			{
				string shortname = txtShortName.Text;
				// Replace is case sensitive and removes the extension wherever it appears in the
				// name, and every numbered name gets DefaultExtension appended. For example, if
				// clip.avi and clip2.avi both exist, the loop returns clip3.avi.
				shortname = shortname.Replace(DefaultExtension, "");
				shortname += counter.ToString();
				filename = Path.Combine(FolderName, shortname);
				filename += DefaultExtension;
				counter++;
			}
			counter=2;
			return filename;
		}

		/// <summary>
		/// Called when the control is being disposed
		/// </summary>
		/// <param name="disposing"></param>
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.folderSelector = new com.taldaza.Wizard.Controls.FolderSelector();
			this.lblWorkingDirectory = new Label();
			this.lblFileName = new Label();
			this.txtShortName = new com.taldaza.Wizard.Controls.TextBox();
			this.lblShortName = new Label();
			this.chkUnique = new com.taldaza.Wizard.Controls.CheckBox();
			this.SuspendLayout();
			// 
			// folderSelector
			// 
			this.folderSelector.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.folderSelector.FolderName = "C:\\";
			this.folderSelector.IsDirty = false;
			this.folderSelector.Location = new System.Drawing.Point(0, 16);
			this.folderSelector.Name = "folderSelector";
			this.folderSelector.ShowGradient = false;
			this.folderSelector.Size = new System.Drawing.Size(304, 21);
			this.folderSelector.TabIndex = 1;
			this.folderSelector.HelpTopic = null;
			// 
			// lblWorkingDirectory
			// 
			this.lblWorkingDirectory.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.lblWorkingDirectory.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblWorkingDirectory.Location = new System.Drawing.Point(0, 0);
			this.lblWorkingDirectory.Name = "lblWorkingDirectory";
			this.lblWorkingDirectory.Size = new System.Drawing.Size(304, 14);
			this.lblWorkingDirectory.TabIndex = 0;
			this.lblWorkingDirectory.Text = "Working directory";
			// 
			// lblFileName
			// 
			this.lblFileName.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.lblFileName.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblFileName.Location = new System.Drawing.Point(0, 80);
			this.lblFileName.Name = "lblFileName";
			this.lblFileName.Size = new System.Drawing.Size(304, 14);
			this.lblFileName.TabIndex = 5;
			this.lblFileName.Text = "Selected filename";
			// 
			// txtShortName
			// 
			this.txtShortName.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.txtShortName.BackColor = System.Drawing.Color.WhiteSmoke;
			this.txtShortName.Filter = "";
			this.txtShortName.Location = new System.Drawing.Point(0, 56);
			this.txtShortName.MaxLength = 255;
			this.txtShortName.Name = "txtShortName";
			this.txtShortName.Size = new System.Drawing.Size(164, 20);
			this.txtShortName.TabIndex = 3;
			this.txtShortName.Text = "DORTEBEX-Video";
			this.txtShortName.ValueAttribute = "value";
			this.txtShortName.XmlElement = null;
			// 
			// lblShortName
			// 
			this.lblShortName.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.lblShortName.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblShortName.Location = new System.Drawing.Point(0, 40);
			this.lblShortName.Name = "lblShortName";
			this.lblShortName.Size = new System.Drawing.Size(164, 14);
			this.lblShortName.TabIndex = 2;
			this.lblShortName.Text = "Filename";
			// 
			// chkUnique
			// 
			this.chkUnique.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.chkUnique.Checked = true;
			this.chkUnique.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkUnique.Filter = "";
			this.chkUnique.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkUnique.Location = new System.Drawing.Point(168, 58);
			this.chkUnique.Name = "chkUnique";
			this.chkUnique.Size = new System.Drawing.Size(136, 16);
			this.chkUnique.TabIndex = 4;
			this.chkUnique.Text = "Create unique filename";
			this.chkUnique.XmlElement = null;
			// 
			// FileNameGenerator
			// 
			this.Controls.Add(this.chkUnique);
			this.Controls.Add(this.lblShortName);
			this.Controls.Add(this.txtShortName);
			this.Controls.Add(this.lblFileName);
			this.Controls.Add(this.lblWorkingDirectory);
			this.Controls.Add(this.folderSelector);
			this.Name = "FileNameGenerator";
			this.Size = new System.Drawing.Size(308, 100);
			this.Load += new System.EventHandler(this.FileNameGenerator_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void txtShortName_TextChanged(object sender, EventArgs e)
		{
			Global.Registry.SetValue("VideoShortName", txtShortName.Text);
			Refresh();
		}

		private void chkUnique_CheckedChanged(object sender, EventArgs e)
		{
			Refresh();
		}

		private void OnDirectoryChanged(object sender, EventArgs e)
		{
			Refresh();
		}

		private void FileNameGenerator_Load(object sender, EventArgs e)
		{
			//Populate the folder name and shortname
			FolderName = Global.Registry.GetValue(RegistryKey, FileManager.TemporaryDirectory).ToString();
			// Setting the text fires txtShortName_TextChanged, which writes the name back to the
			// registry and runs Refresh a second time, after the run from FolderName.
			txtShortName.Text = Global.Registry.GetValue("VideoShortName", "DORTEBEX-Video").ToString();
		}
	}
}
