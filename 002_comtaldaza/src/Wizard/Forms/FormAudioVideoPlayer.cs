/*
 * Hosts a media player control that fills the form and starts playback either from a URL or from
 * an XML element. For an element, the form reads the element's kinematics to give the player an
 * event collection, then resolves the element to a file through the global file manager and plays
 * that file's full path. Setting the XmlElement property is itself a play request.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using com.taldaza.Common;
using com.taldaza.Wizard.Controls;

namespace com.taldaza.Wizard.Forms
{
	public class FormAudioVideoPlayer : Form
	{
		private System.Xml.XmlElement _xmlElement;
		private com.taldaza.Wizard.Controls.MediaPlayer audioVideoPlayer;
		private System.ComponentModel.IContainer components = null;

		public FormAudioVideoPlayer() {
			InitializeComponent();
		}

		public FormAudioVideoPlayer(string url) 
		{
			InitializeComponent();
			Play(url);
		}

		public FormAudioVideoPlayer(System.Xml.XmlElement elem) 
		{
			InitializeComponent();
			XmlElement = elem;
		}

		public void Play(string url)
		{
			this.audioVideoPlayer.Play(url);
		}

		public System.Xml.XmlElement XmlElement 
		{
			get 
			{
				return _xmlElement;
			}
			// When new value set, play:
			set 
			{
				// A null value is ignored, so the stored element and the current playback stay as
				// they were.
				if (value == null ) {
					return;
				}
				_xmlElement = value;
				Play(_xmlElement);

			}
		}

		public void Play(XmlElement xmlElement) 
		{
			if (xmlElement == null) {
				return;
			}
			Kinematics kinematics = Kinematics.GetKinematics(xmlElement);
			// The event collection is handed over before Play is called, so it is already in place
			// when playback of the file begins.
			this.audioVideoPlayer.EventCollection = kinematics.EventCollection;
			Play(Global.FileManager.GetFileInfo(xmlElement).FullName);
		}

		protected override void OnMove(EventArgs e)
		{
			// Passing true also invalidates the player's child controls, so everything repaints
			// after the form moves.
			this.audioVideoPlayer.Invalidate(true);
			base.OnMove (e);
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormAudioVideoPlayer));
			this.audioVideoPlayer = new com.taldaza.Wizard.Controls.MediaPlayer();
			this.SuspendLayout();
			// 
			// audioVideoPlayer
			// 
			this.audioVideoPlayer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.audioVideoPlayer.HelpTopic = null;
			this.audioVideoPlayer.IsDirty = false;
			this.audioVideoPlayer.Location = new System.Drawing.Point(0, 0);
			this.audioVideoPlayer.Name = "audioVideoPlayer";
			this.audioVideoPlayer.ShowGradient = false;
			this.audioVideoPlayer.Size = new System.Drawing.Size(492, 466);
			this.audioVideoPlayer.TabIndex = 0;
			// 
			// FormAudioVideoPlayer
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(492, 466);
			this.Controls.Add(this.audioVideoPlayer);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormAudioVideoPlayer";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Video player";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
