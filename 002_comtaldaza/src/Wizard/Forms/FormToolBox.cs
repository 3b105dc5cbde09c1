using System;
using System.Windows.Forms;

namespace com.taldaza.Wizard.Forms
{
	/// <summary>
	/// A tool window: small caption, not in the task bar.
	/// </summary>
	public class FormToolBox : Form
	{
		public FormToolBox()
		{
			this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
			this.ShowInTaskbar = false;
		}
	}
}
