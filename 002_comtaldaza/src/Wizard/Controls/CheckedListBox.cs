/*
 * Turns on three-dimensional check boxes for the standard checked list box when it is constructed.
 */
using System.Windows.Forms;

namespace com.taldaza.Wizard.Controls
{
	public class CheckedListBox : System.Windows.Forms.CheckedListBox
	{
		public CheckedListBox()
		{
			InitializeComponent();
		}

		void InitializeComponent()
		{
			this.ThreeDCheckBoxes = true;
		}
	}
}
