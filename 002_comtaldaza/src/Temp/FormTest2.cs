using System;
using System.Windows.Forms;

namespace com.taldaza.Temp
{
	/// <summary>
	/// Plain developer test window opened from FormTest.
	/// </summary>
	public class FormTest2 : System.Windows.Forms.Form
	{
		public FormTest2()
		{
			this.Name = "FormTest2";
			this.Text = "FormTest2";
		}
	}
}
