/*
 * Shows an image in an anchored picture viewer control. The form can start empty, load an image
 * from a file path, or take an image that is already loaded. Only the file-path constructor adds
 * the file's name to the window caption. The other constructors keep the designer title "Image
 * Editor".
 */
using System.Drawing;
using System.Windows.Forms;


using com.taldaza.Wizard.Controls;
using com.taldaza.Common;

namespace com.taldaza.Wizard.Forms
{
	public class FormPictureViewer : FormStandard
	{
		public FormPictureViewer()
		{
			InitializeComponent();
		}

		public FormPictureViewer(string filename)
		{
			InitializeComponent();
			//---------------------------------------------
			pictureviewer.Image = BitmapProcessor.FromFile(filename);
			// Repaints the viewer straight away so the loaded bitmap appears without waiting for
			// another invalidation.
			pictureviewer.Refresh();
			//---------------------------------------------
			Text = Text + " - " + Global.FileManager.GetName(filename);
		}

		public FormPictureViewer(Image image)
		{
			InitializeComponent();
			//---------------------------------------------
			pictureviewer.Image = image;
			pictureviewer.Refresh();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components = null;

		private com.taldaza.Wizard.Controls.PictureViewer pictureviewer;
		
		private void InitializeComponent()
		{
			this.pictureviewer = new com.taldaza.Wizard.Controls.PictureViewer();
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
			// urlHome
			// 
			this.urlHome.Name = "urlHome";
			// 
			// pictureviewer
			// 
			this.pictureviewer.AllowDrop = true;
			this.pictureviewer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pictureviewer.HelpTopic = null;
			this.pictureviewer.Image = null;
			this.pictureviewer.IsDirty = false;
			this.pictureviewer.Location = new System.Drawing.Point(0, 0);
			this.pictureviewer.Name = "pictureviewer";
			this.pictureviewer.ShowGradient = false;
			this.pictureviewer.Size = new System.Drawing.Size(792, 528);
			this.pictureviewer.TabIndex = 4;
			this.pictureviewer.ZoomLevel = 1;
			// 
			// FormPictureViewer
			// 
			this.AcceptButton = null;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(792, 566);
			this.Controls.Add(this.pictureviewer);
			this.HelpTopic = "gui/FormPictureViewer.html";
			this.Name = "FormPictureViewer";
			this.Singleton = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Image Editor";
			this.Controls.SetChildIndex(this.urlHome, 0);
			this.Controls.SetChildIndex(this.pictureviewer, 0);
			this.Controls.SetChildIndex(this.lblProductTitle, 0);
			this.Controls.SetChildIndex(this.cmdHelp, 0);
			this.Controls.SetChildIndex(this.cmdClose, 0);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
