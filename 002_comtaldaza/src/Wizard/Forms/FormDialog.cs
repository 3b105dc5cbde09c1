/*
 * Dialog base whose constructor creates the OK and Cancel buttons and wires them as AcceptButton
 * and CancelButton, so Enter and Escape answer as they do. It also gives the window a fixed border
 * with no minimize or maximize box, centred on its owner.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.taldaza.Wizard.Forms
{
	/// <summary>
	/// Base of the program's dialogs: OK and Cancel in the bottom right corner, answering
	/// DialogResult.OK and DialogResult.Cancel.
	/// </summary>
	public class FormDialog : Form
	{
		protected com.taldaza.Wizard.Controls.Button cmdOK;
		protected com.taldaza.Wizard.Controls.Button cmdCancel;

		public FormDialog()
		{
			this.cmdOK = new com.taldaza.Wizard.Controls.Button();
			this.cmdCancel = new com.taldaza.Wizard.Controls.Button();
			this.SuspendLayout();
			this.cmdOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.cmdOK.DialogResult = DialogResult.OK;
			// OK starts 168 pixels left of the client's right edge and ends 93 from it, while
			// Cancel starts at 84, leaving 9 pixels between them and 9 to the edge. Both sit 32
			// above the bottom. These positions come from the client size at construction, and the
			// Bottom and Right anchors keep the buttons in the corner when a subclass resizes the
			// window.
			this.cmdOK.Location = new Point(this.ClientSize.Width - 168, this.ClientSize.Height - 32);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Size = new Size(75, 23);
			this.cmdOK.Text = "OK";
			this.cmdCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.cmdCancel.DialogResult = DialogResult.Cancel;
			this.cmdCancel.Location = new Point(this.ClientSize.Width - 84, this.ClientSize.Height - 32);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new Size(75, 23);
			this.cmdCancel.Text = "Cancel";
			this.AcceptButton = this.cmdOK;
			this.CancelButton = this.cmdCancel;
			this.Controls.Add(this.cmdOK);
			this.Controls.Add(this.cmdCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Singleton = false;
			this.ResumeLayout(false);
		}
	}
}
