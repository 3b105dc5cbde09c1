using System.Windows.Forms;

namespace com.taldaza.Wizard.Controls
{
	/// <summary>
	/// Summary description for PictureBox.
	/// </summary>
	public class PictureBox : System.Windows.Forms.PictureBox
	{
		/// <summary>
		/// Adds nothing to the base control. The viewer's thumbnail uses this type.
		/// </summary>
		public PictureBox()
		{
		}
	}
}
