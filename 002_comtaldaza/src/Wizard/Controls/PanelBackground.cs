/*
 * A panel whose constructor sets its background to the system's light control color.
 */
using System.Drawing;
using System.Windows.Forms;

namespace com.taldaza.Wizard.Controls
{
	public class PanelBackground : System.Windows.Forms.Panel
	{
		public PanelBackground()
		{
			//This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		
		#region " Windows Form Designer generated code "

		/// <summary>
		/// Called only from the constructor.
		/// </summary>
		private void InitializeComponent()
		{
			this.BackColor = System.Drawing.SystemColors.ControlLight;
		}
		#endregion
	}
}
