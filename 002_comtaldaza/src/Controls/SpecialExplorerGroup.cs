/*
 * Explorer group variant that supplies the theme's special-group part names for header, chevron
 * and background, uses the second image list entry as its chevron, and colours the title with
 * active caption colours.
 */
using System.Drawing;
using System.Windows.Forms;

namespace com.taldaza.Controls
{
	public class SpecialExplorerGroup : ExplorerGroup
	{
		protected override string HeaderName
		{
			get{ return "SPECIALGROUPHEAD"; }
		}
		protected override string ChevronName
		{
			get
			{ 
				if(!Expanded)
					return "SPECIALGROUPEXPAND";
				else
					return "SPECIALGROUPCOLLAPSE";
			}
		}
		protected override string BackgroundName
		{
			get{ return "SPECIALGROUPBACKGROUND"; }
		}

		protected override Image ChevronImage
		{
			get{ return imageList1.Images[1]; }
		}

		public SpecialExplorerGroup()
		{
			TitleLabel.BackColor = SystemColors.ActiveCaption;
			TitleLabel.ForeColor = SystemColors.ActiveCaptionText;
		}
	}
}
