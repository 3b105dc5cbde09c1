/*
 * Opens a window whose embedded browser loads a generated HTML file, with the file's name added to
 * the caption.
 */
using System;
using System.Windows.Forms;
using com.taldaza.Wizard.Controls;

namespace com.taldaza.Wizard.Forms
{
	/// <summary>
	/// Shows a generated HTML report.
	/// </summary>
	public class FormReportViewer : FormStandard
	{
		public FormReportViewer(string htmlFile)
		{
			InitializeComponent();
			browser.Navigate(htmlFile);
			// For example, the caption reads "Report - " plus the name that Global.FileManager
			// takes from the path.
			Text = Text + " - " + Global.FileManager.GetName(htmlFile);
		}

		#region Windows Form Designer generated code
		private com.taldaza.Wizard.Controls.WebBrowser browser;

		private void InitializeComponent()
		{
			this.browser = new com.taldaza.Wizard.Controls.WebBrowser();
			this.SuspendLayout();
			this.browser.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.browser.Location = new System.Drawing.Point(0, 0);
			this.browser.Name = "browser";
			this.browser.Size = new System.Drawing.Size(792, 528);
			this.browser.TabIndex = 4;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(792, 566);
			this.Controls.Add(this.browser);
			this.Controls.SetChildIndex(this.browser, 0);
			this.HelpTopic = "gui/FormReportViewer.html";
			this.Name = "FormReportViewer";
			this.Singleton = false;
			this.StartPosition = FormStartPosition.Manual;
			this.Text = "Report";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
