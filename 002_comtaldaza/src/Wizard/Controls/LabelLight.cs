/*
 * A Windows Forms label that starts with a transparent background and text in the system's light
 * control colour.
 */
using System.Drawing;
using System.Windows.Forms;

namespace com.taldaza.Wizard.Controls
{
	public class LabelLight : Label
	{
		public LabelLight()
		{
			InitializeComponent();
		}

		public LabelLight(string name)
		{
			this.Text = name;
			InitializeComponent();
		}


		private void InitializeComponent()
		{
			this.BackColor = System.Drawing.Color.Transparent;
			this.ForeColor=System.Drawing.SystemColors.ControlLight;
		}
 

	}
}
