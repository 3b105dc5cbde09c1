/*
 * A radio button that switches its flat style to System at construction, so the operating system
 * draws it.
 */
namespace com.taldaza.Wizard.Controls
{
	/// <summary>
	/// Summary description for RadioButton.
	/// </summary>
	public class RadioButton : System.Windows.Forms.RadioButton
	{        
		#region constructors
		public RadioButton()
		{
			InitializeComponent();
		}
		#endregion

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.FlatStyle = System.Windows.Forms.FlatStyle.System;	
		}
		#endregion
	}
}
