using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.IO;

namespace com.taldaza.Wizard.Controls
{
	/// <summary>
	/// Lets the user select a file by dialog or drag and drop.
	/// </summary>
	public class FileSelector : com.taldaza.Wizard.Controls.BaseControl
	{
		/// <summary>
		/// Event called when the file has been changed
		/// </summary>
		public event FileChangedEventHandler FileChanged = null;

		/// <summary>
		/// Empty until a file is chosen, so IsValid starts out false.
		/// </summary>
		private string fileName=string.Empty;
		/// <summary>
		/// Gets or sets the current file name
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string FileName
		{
			get 
			{
				return fileName;
			}
			set
			{
				// A null is ignored and the current file is kept.
				if (value == null)
					return;
				try
				{
					// fileName is assigned first; if a later step throws, the new path is kept
					// while the display and tooltip may still show the old one.
					fileName = Global.FileManager.GetFullPath(value);
					ddlFileName.Text = Global.FileManager.GetDisplayPath(fileName);
					// Overwrites any text set through the ToolTip property.
					cmdSelect.ToolTip = string.Format("Select file...{0}Currently selected: {1}", Environment.NewLine, FileName);
					// Never null because the constructor subscribes OnFileChanged; the event args
					// are null, so handlers must not read them.
					FileChanged(this, null);
				}catch(Exception ex)
				{
					// Exceptions from path handling or from FileChanged subscribers are traced and
					// not rethrown.
					Global.Trace(ex);
				}
			}
		}

		/// <summary>
		/// Gets or sets the filter to use with the control
		/// </summary>
		public string Filter
		{
			get{return openFileDialog.Filter;}
			set{openFileDialog.Filter = value;}
		}

		/// <summary>
		/// Gets or sets the title of the dialog box
		/// </summary>
		public string Title
		{
			get{return openFileDialog.Title;}
			set{openFileDialog.Title = value;}
		}

		/// <summary>
		/// Gets or sets the tooltip to display on the 'select' button
		/// </summary>
		public string ToolTip
		{
			get{return cmdSelect.ToolTip;}
			set{cmdSelect.ToolTip = value;}
		}

		/// <summary>
		/// Gets or sets the initial directory
		/// </summary>
		public string InitialDirectory
		{
			get
			{
				return openFileDialog.InitialDirectory;
			}
			set
			{
				openFileDialog.InitialDirectory = value;
			}
		}

		/// <summary>
		/// Returns whether the selected file exists
		/// </summary>
		public bool IsValid
		{
			get{return File.Exists(fileName);}
		}

		private Button cmdSelect;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.HelpProvider helpProvider1;
		private com.taldaza.Wizard.Controls.DropDownList ddlFileName;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Initializes a new <see cref="FileSelector"/>
		/// </summary>
		public FileSelector()
		{
			InitializeComponent();
			// Keeps FileChanged non-null so the FileName setter can raise it unguarded.
			this.FileChanged +=new FileChangedEventHandler(OnFileChanged);
			DragEnter +=new DragEventHandler(OnDragEnter);
			DragDrop +=new DragEventHandler(OnDragDrop);
		}

		/// <summary>
		/// Called when the control is destroyed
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
			this.cmdSelect = new Button();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.ddlFileName = new com.taldaza.Wizard.Controls.DropDownList();
			this.SuspendLayout();
			// 
			// cmdSelect
			// 
			this.cmdSelect.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.cmdSelect.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.helpProvider1.SetHelpKeyword(this.cmdSelect, "File");
			this.cmdSelect.Location = new System.Drawing.Point(236, 0);
			this.cmdSelect.Name = "cmdSelect";
			this.helpProvider1.SetShowHelp(this.cmdSelect, true);
			this.cmdSelect.Size = new System.Drawing.Size(20, 21);
			this.cmdSelect.TabIndex = 1;
			this.cmdSelect.Text = "...";
			this.cmdSelect.ToolTip = "Select a new file...";
			this.cmdSelect.Click += new System.EventHandler(this.cmdSelect_Click);
			// 
			// ddlFileName
			// 
			this.ddlFileName.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.ddlFileName.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ddlFileName.Enabled = false;
			this.ddlFileName.Filter = "";
			this.ddlFileName.Location = new System.Drawing.Point(0, 0);
			this.ddlFileName.Name = "ddlFileName";
			this.ddlFileName.Size = new System.Drawing.Size(236, 21);
			this.ddlFileName.TabIndex = 2;
			this.ddlFileName.Text = "ddlFileName";
			this.ddlFileName.XmlElement = null;
			// 
			// FileSelector
			// 
			this.AllowDrop = true;
			this.Controls.Add(this.ddlFileName);
			this.Controls.Add(this.cmdSelect);
			this.HelpTopic = "wizard.html";
			this.Name = "FileSelector";
			this.Size = new System.Drawing.Size(256, 21);
			this.ResumeLayout(false);

		}
		#endregion
		#region Event handlers

		/// <summary>
		/// Handles the 'click' event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmdSelect_Click(object sender, EventArgs e)
		{
			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				FileName = openFileDialog.FileName;
			}
		}

		/// <summary>
		/// Called when the file changes
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnFileChanged(object sender, EventArgs e)
		{
		}

		private void OnDragEnter(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop))
			{
				// Only file drops are accepted; with None, Windows Forms does not raise DragDrop,
				// so OnDragDrop can assume file-drop data.
				e.Effect = DragDropEffects.Link;
			}
			else
				e.Effect = DragDropEffects.None;
		}

		private void OnDragDrop(object sender, DragEventArgs e)
		{
			string[] filenames = (string[])e.Data.GetData(System.Windows.Forms.DataFormats.FileDrop);
			// More than one file only brings up a message; the first one is still taken.
			if(filenames.Length > 1)
			{
				Global.ShowMessage("Only one file can be accepted.");
			}
			FileName = filenames[0];
		}
		#endregion
	}
}
