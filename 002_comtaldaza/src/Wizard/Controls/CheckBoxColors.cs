using System.Drawing;

namespace com.taldaza.Wizard.Controls
{
	/// <summary>
	/// The palette CheckBoxDrawingHelper paints a check box with: a blue-grey border, an orange
	/// hover ring fading from light to dark, and a green tick.
	/// </summary>
	public class CheckBoxColors
	{
		public static Color CheckBoxBorder = Color.FromArgb(28, 81, 128);
		public static Color CheckBoxHoverLight = Color.FromArgb(255, 240, 207);
		public static Color CheckBoxHoverDark = Color.FromArgb(248, 179, 48);
		public static Color CheckBoxCheck = Color.FromArgb(33, 161, 33);
	}
}
