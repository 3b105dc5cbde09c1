namespace com.taldaza.Wizard.Controls
{
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// A square button that shows only its Image, with its text given as the ToolTip.
	/// </summary>
	public class ButtonIcon : Button
	{
		public ButtonIcon()
		{
			InitializeComponent();
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			// Popup draws no border until the mouse is over the icon.
			this.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.Size = new System.Drawing.Size(28, 28);
			this.Text = "";
		}
		#endregion
	}
}
