/*
 * Offers line widths 1 to 30 as string items in a fixed drop-down list.
 */
using System.Windows.Forms;

namespace com.taldaza.Wizard.Controls
{
	public class DropDownListLineWidth : DropDownList
	{
		private void InitializeComponent()
		{
			this.DropDownStyle = ComboBoxStyle.DropDownList;
		}

		public DropDownListLineWidth()
		{
			InitializeComponent();
			for ( int i = 1; i <= 30; i++ )
			{
				base.Items.Add( i.ToString() );
			}
		}
	}
}
