/*
 * A bare form whose client area is filled by an audio-video renderer control. Play requests for a
 * URL are passed straight to that control. Unlike the player form, it takes no XML element and
 * sets no event collection.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using com.taldaza.Wizard.Controls;

namespace com.taldaza.Wizard.Forms {
	public class FormAudioVideoRenderer : Form {
		private com.taldaza.Wizard.Controls.AudioVideoRenderer audiovideorenderer;
		private System.ComponentModel.IContainer components = null;

		public FormAudioVideoRenderer()
		{
			InitializeComponent();
		}
		public void Play(string url)
		{
			this.audiovideorenderer.Play(url);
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
			this.audiovideorenderer = new com.taldaza.Wizard.Controls.AudioVideoRenderer();
			this.SuspendLayout();
			// 
			// audiovideorenderer
			// 
			this.audiovideorenderer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.audiovideorenderer.HelpTopic = null;
			this.audiovideorenderer.IsDirty = false;
			this.audiovideorenderer.Location = new System.Drawing.Point(0, 0);
			this.audiovideorenderer.Name = "audiovideorenderer";
			this.audiovideorenderer.ShowGradient = false;
			this.audiovideorenderer.Size = new System.Drawing.Size(624, 566);
			this.audiovideorenderer.TabIndex = 0;
			// 
			// FormAudioVideoRenderer
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(624, 566);
			this.Controls.Add(this.audiovideorenderer);
			this.Name = "FormAudioVideoRenderer";
			this.ResumeLayout(false);

		}
		#endregion

	
	}
}
