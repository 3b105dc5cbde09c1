using System;
using System.Windows.Forms;

namespace com.taldaza.Temp
{
	/// <summary>
	/// Plain developer test window opened from FormTest.
	/// </summary>
	public class FormTest3 : System.Windows.Forms.Form
	{
		public FormTest3()
		{
			this.Name = "FormTest3";
			this.Text = "FormTest3";
		}
	}
}
