using System;
using System.Xml;
using System.Windows.Forms;

namespace com.taldaza.Wizard.Controls
{
	/// <summary>
	/// Wizard page for a p:video element: a file selector for the video, whose path is kept in the
	/// element's value attribute, and a player for the selected video.
	/// </summary>
	public class FileSelectorVideo : BaseControl, IControlXml
	{
		private XmlElement _xmlElement = null;
		private string _filter = "";
		/// <summary>
		/// Set while the element is loaded, so showing its file does not write it back.
		/// </summary>
		private bool _loading = false;

		private com.taldaza.Wizard.Controls.Panel panelTop;
		private com.taldaza.Wizard.Controls.GroupBox grpFileSelector;
		private com.taldaza.Wizard.Controls.FileSelector fileSelector;
		private com.taldaza.Wizard.Controls.MediaPlayer mediaPlayer;
		private System.ComponentModel.IContainer components = null;

		public FileSelectorVideo()
		{
			InitializeComponent();
		}

		public FileSelectorVideo(XmlElement elem)
		{
			InitializeComponent();
			InitializeControls();
			XmlElement = elem;
		}

		private void InitializeControls()
		{
			fileSelector.Filter = FileManager.FilterOpenVideos;
			fileSelector.FileChanged += new FileChangedEventHandler(FileChanged);
		}

		/// <summary>
		/// A null assignment is ignored and keeps the previous element.
		/// </summary>
		public XmlElement XmlElement
		{
			get { return _xmlElement; }
			set
			{
				if (value == null) return;
				_xmlElement = value;
				LoadFromXml();
			}
		}

		public string Filter
		{
			get { return _filter; }
			set { _filter = value; }
		}

		/// <summary>
		/// Gets/sets the selected file.
		/// </summary>
		public string FileName
		{
			get { return fileSelector.FileName; }
			set { fileSelector.FileName = value; }
		}

		public void LoadFromXml()
		{
			string name = _xmlElement.GetAttribute("name");
			grpFileSelector.Text = "Video - " + name;
			fileSelector.Title = string.Format("Select video for {0}...", name);
			fileSelector.ToolTip = fileSelector.Title;

			_loading = true;
			// The value may be relative to the path of the element or of an ancestor.
			if (_xmlElement.GetAttribute("value") != "")
			{
				FileName = Global.FileManager.GetFullPath(_xmlElement);
			}
			_loading = false;
			ShowVideo();
		}

		/// <summary>
		/// Writes the selected file, with its full path, into the value attribute.
		/// </summary>
		public void SaveToXml()
		{
			if (_xmlElement == null) return;
			_xmlElement.SetAttribute("value", FileName);
		}

		private void ShowVideo()
		{
			// A missing file leaves the player as it was.
			if (fileSelector.IsValid)
			{
				mediaPlayer.URL = FileName;
			}
		}

		private void FileChanged(object sender, EventArgs e)
		{
			if (_loading) return;
			SaveToXml();
			ShowVideo();
		}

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
		private void InitializeComponent()
		{
			this.panelTop = new com.taldaza.Wizard.Controls.Panel();
			this.grpFileSelector = new com.taldaza.Wizard.Controls.GroupBox();
			this.fileSelector = new com.taldaza.Wizard.Controls.FileSelector();
			this.mediaPlayer = new com.taldaza.Wizard.Controls.MediaPlayer();
			this.panelTop.SuspendLayout();
			this.grpFileSelector.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelTop
			// 
			this.panelTop.Controls.Add(this.grpFileSelector);
			this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelTop.DockPadding.All = 4;
			this.panelTop.Location = new System.Drawing.Point(0, 0);
			this.panelTop.Name = "panelTop";
			this.panelTop.Size = new System.Drawing.Size(480, 56);
			this.panelTop.TabIndex = 0;
			// 
			// grpFileSelector
			// 
			this.grpFileSelector.Controls.Add(this.fileSelector);
			this.grpFileSelector.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grpFileSelector.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpFileSelector.Location = new System.Drawing.Point(4, 4);
			this.grpFileSelector.Name = "grpFileSelector";
			this.grpFileSelector.Size = new System.Drawing.Size(472, 48);
			this.grpFileSelector.TabIndex = 0;
			this.grpFileSelector.TabStop = false;
			this.grpFileSelector.Text = "Video";
			// 
			// fileSelector
			// 
			this.fileSelector.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.fileSelector.Location = new System.Drawing.Point(8, 18);
			this.fileSelector.Name = "fileSelector";
			this.fileSelector.Size = new System.Drawing.Size(456, 21);
			this.fileSelector.TabIndex = 0;
			// 
			// mediaPlayer
			// 
			this.mediaPlayer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mediaPlayer.Location = new System.Drawing.Point(0, 56);
			this.mediaPlayer.Name = "mediaPlayer";
			this.mediaPlayer.Size = new System.Drawing.Size(480, 424);
			this.mediaPlayer.TabIndex = 1;
			// 
			// FileSelectorVideo
			// 
			this.Controls.Add(this.mediaPlayer);
			this.Controls.Add(this.panelTop);
			this.Name = "FileSelectorVideo";
			this.Size = new System.Drawing.Size(480, 480);
			this.panelTop.ResumeLayout(false);
			this.grpFileSelector.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
