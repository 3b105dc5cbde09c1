/*
 * Builds a borderless, topmost window centred on screen, filled by a SplashScreen control and kept
 * out of the task bar.
 */
using System;
using System.Windows.Forms;
using com.taldaza.Wizard.Controls;

namespace com.taldaza.Wizard.Forms
{
	/// <summary>
	/// The splash screen shown while the program starts.
	/// </summary>
	public class FormSplash : System.Windows.Forms.Form
	{
		public FormSplash()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private com.taldaza.Wizard.Controls.SplashScreen splashScreen;

		private void InitializeComponent()
		{
			this.splashScreen = new com.taldaza.Wizard.Controls.SplashScreen();
			this.SuspendLayout();
			this.splashScreen.Dock = DockStyle.Fill;
			this.splashScreen.Name = "splashScreen";
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(432, 272);
			this.Controls.Add(this.splashScreen);
			this.FormBorderStyle = FormBorderStyle.None;
			this.Name = "FormSplash";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "DORTEBEX/Wizard";
			this.TopMost = true;
			this.ResumeLayout(false);
		}
		#endregion
	}
}
