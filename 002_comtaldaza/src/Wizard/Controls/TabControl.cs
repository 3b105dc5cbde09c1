/*
 * A tab control that draws its tab icons from the general image list. It shows a one-item context
 * menu wherever the user right-clicks it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.taldaza.Wizard.Controls
{
	/// <summary>
	/// Summary description for TabControl.
	/// </summary>
	public class TabControl : System.Windows.Forms.TabControl
	{
		private System.Windows.Forms.ContextMenu menu;
       
		public TabControl()
		{
			InitializeComponent();
			InitializeControls();
		}

		private void InitializeControls() 
		{
			this.ImageList = Global.IconFactory.GetGeneralImageList();
			this.menu.MenuItems.Add("Open selected tab in new window");
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.menu = new System.Windows.Forms.ContextMenu();
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TabControl_MouseDown);
			this.SelectedIndexChanged += this.TabControl_SelectedIndexChanged;
		}
		#endregion

		private void TabControl_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == System.Windows.Forms.MouseButtons.Right)
			{
				// The mouse position is already in this control's client coordinates, which is
				// what Show expects with this control as the origin.
				Point pos = new Point(e.X,e.Y);
				this.menu.Show(this,pos);
			}
		}

		private void TabControl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}
	}
}
