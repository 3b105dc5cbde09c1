using System;
using System.Windows.Forms;

namespace com.taldaza.Wizard.Forms
{
	/// <summary>
	/// A small window that shows the latest traced status. Global.Trace calls it from any thread.
	/// </summary>
	public class FormShowProgress : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblStatus;

		public FormShowProgress()
		{
			this.lblStatus = new System.Windows.Forms.Label();
			this.lblStatus.Dock = DockStyle.Fill;
			this.Controls.Add(this.lblStatus);
			this.ClientSize = new System.Drawing.Size(400, 48);
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.Name = "FormShowProgress";
			this.Text = "Progress";
		}

		public void SetStatus(object status)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new SetStatusDelegate(SetStatus), new object[] { status });
				return;
			}
			lblStatus.Text = Convert.ToString(status);
		}

		private delegate void SetStatusDelegate(object status);
	}
}
