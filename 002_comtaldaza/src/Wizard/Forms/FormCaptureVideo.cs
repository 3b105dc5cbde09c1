/*
 * Dialog derived from FormStandard that hosts a CaptureVideo control above the inherited close and
 * help buttons, product title and home link.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace com.taldaza.Wizard.Forms
{
	/// <summary>
	/// Summary description for FormCaptureVideo.
	/// </summary>
	public class FormCaptureVideo : com.taldaza.Wizard.Forms.FormStandard
	{
        private com.taldaza.Wizard.Controls.CaptureVideo captureVideo1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// InitializeComponent sets all the layout, including the help topic page and the capture
		/// control anchored to every edge so it resizes with the form.
		/// </summary>
		public FormCaptureVideo()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only a call from Dispose() frees the designer components, but the base class is
			// disposed in both cases.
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormCaptureVideo));
            this.captureVideo1 = new com.taldaza.Wizard.Controls.CaptureVideo();
            this.SuspendLayout();
            // 
            // cmdClose
            // 
            this.cmdClose.Location = new System.Drawing.Point(552, 576);
            this.cmdClose.Name = "cmdClose";
            // 
            // cmdHelp
            // 
            this.cmdHelp.Location = new System.Drawing.Point(472, 576);
            this.cmdHelp.Name = "cmdHelp";
            // 
            // lblProductTitle
            // 
            this.lblProductTitle.Location = new System.Drawing.Point(0, 568);
            this.lblProductTitle.Name = "lblProductTitle";
            // 
            // urlHome
            // 
            this.urlHome.Location = new System.Drawing.Point(0, 592);
            this.urlHome.Name = "urlHome";
            // 
            // captureVideo1
            // 
            this.captureVideo1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.captureVideo1.Duration = 10F;
            this.captureVideo1.Elapsed = 0F;
            this.captureVideo1.HelpTopic = null;
            this.captureVideo1.IsDirty = false;
            this.captureVideo1.Location = new System.Drawing.Point(0, 0);
            this.captureVideo1.Name = "captureVideo1";
            this.captureVideo1.ShowFormStrobe = true;
            this.captureVideo1.ShowGradient = false;
            this.captureVideo1.Size = new System.Drawing.Size(640, 568);
            this.captureVideo1.TabIndex = 4;
            // 
            // FormCaptureVideo
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(640, 606);
            this.Controls.Add(this.captureVideo1);
            this.HelpTopic = "gui/FormCaptureVideo.html";
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormCaptureVideo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Capture video";
            this.Controls.SetChildIndex(this.urlHome, 0);
            this.Controls.SetChildIndex(this.captureVideo1, 0);
            this.Controls.SetChildIndex(this.lblProductTitle, 0);
            this.Controls.SetChildIndex(this.cmdHelp, 0);
            this.Controls.SetChildIndex(this.cmdClose, 0);
            this.ResumeLayout(false);

        }
		#endregion
	}
}
