/*
 * Label that collapses repeated spaces in its text, and paints the parent's themed dialog texture
 * behind itself when the parent uses one, outside design mode.
 */
namespace com.taldaza.Wizard.Controls
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Windows.Forms.Themes;
	using com.taldaza.Wizard;

	public class Label : System.Windows.Forms.Label
	{

		public Label()
		{
			InitializeComponent();
		}

		public Label(string name)
		{
			InitializeComponent();
			// Each pass halves runs of spaces, so four spaces become one after two passes; the
			// pass count is fixed at twenty.
			for (int i=0; i < 20; i++)
			{
				name = name.Replace("  "," ");
			}
			this.Text=name;
		}

		protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs pevent)
		{
			if (UxTheme.IsThemeDialogTextureEnabled(this.Parent) && !this.DesignMode)
			{
				UxTheme.DrawThemeParentBackground(this, pevent.Graphics, new Rectangle(0, 0, this.Width, this.Height));
			}
			else
			{
				base.OnPaintBackground (pevent);
			}
		}


		private void InitializeComponent()
		{
			this.ForeColor = SystemColors.ControlText;
			this.Size = new System.Drawing.Size(100, 14);
			this.Text = "Label";
		}
	}
}
