/*
 * Wraps a VideoTimelinePlayer control in a standard form. Each Play overload and the XmlElement
 * setter pass their argument straight to the control and set the window title. The XmlElement
 * variants look up the file name through Global.FileManager.GetFileInfo.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

using com.taldaza.Common;

namespace com.taldaza.Wizard.Forms
{
	public class FormVideoTimelinePlayer : com.taldaza.Wizard.Forms.FormStandard
	{
		private com.taldaza.Wizard.Controls.Panel panel;
		private com.taldaza.Wizard.Controls.VideoTimelinePlayer videoplayer;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Constructors and Destructor

		public FormVideoTimelinePlayer()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public void Play(string filename)
		{
			// The title shows the name exactly as given, full path included.
			Text		= "Video - " + filename;
			videoplayer.Play(filename);
		}

		public void Play(XmlElement elem)
		{
			// A null element is ignored, leaving both the title and the player unchanged.
			if (elem == null) return;

			Text		= "Video - " + Global.FileManager.GetFileInfo(elem).Name;
			videoplayer.Play(elem);
		}

		public void Play(XmlElement elem, string xslt)
		{
			if (elem == null) return;

			Text		= "Video - " + Global.FileManager.GetFileInfo(elem).Name;
			videoplayer.Play(elem, xslt);
		}

		public XmlElement XmlElement
		{
			get {return videoplayer.XmlElement; }
			// Unlike the Play overloads, a null value still reaches the player; only the title
			// update is skipped.
			set 
			{ 
				videoplayer.XmlElement	= value;
				if (value == null) return;

				Text					= "Video - " + Global.FileManager.GetFileInfo(value).Name;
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

		#endregion Constructors and Destructor

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel = new com.taldaza.Wizard.Controls.Panel();
			this.videoplayer = new com.taldaza.Wizard.Controls.VideoTimelinePlayer();
			this.panel.SuspendLayout();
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
			// panel
			// 
			this.panel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panel.AutoScroll = true;
			this.panel.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panel.Controls.Add(this.videoplayer);
			this.panel.Location = new System.Drawing.Point(0, 0);
			this.panel.Name = "panel";
			this.panel.Size = new System.Drawing.Size(792, 528);
			this.panel.TabIndex = 4;
			// 
			// videoplayer
			// 
			this.videoplayer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.videoplayer.IsDirty = false;
			this.videoplayer.Location = new System.Drawing.Point(0, 0);
			this.videoplayer.Name = "videoplayer";
			this.videoplayer.Size = new System.Drawing.Size(792, 528);
			this.videoplayer.TabIndex = 0;
			this.videoplayer.HelpTopic = null;
			this.videoplayer.ShowVelocity = false;
			this.videoplayer.XmlElement = null;
			// 
			// FormVideoPlayer
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(792, 566);
			this.Controls.Add(this.panel);
			this.Name = "FormVideoPlayer";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Controls.SetChildIndex(this.panel, 0);
			this.Controls.SetChildIndex(this.lblProductTitle, 0);
			this.Controls.SetChildIndex(this.cmdHelp, 0);
			this.Controls.SetChildIndex(this.cmdClose, 0);
			this.panel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
