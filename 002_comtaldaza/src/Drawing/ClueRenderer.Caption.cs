using System.Drawing;

namespace com.taldaza.Drawing
{
	/// <summary>
	/// The caption half of ClueRenderer.
	/// </summary>
	public partial class ClueRenderer
	{
		/// <summary>
		/// Places the "Description: value units" caption in one 16-pixel text line along the top
		/// edge inside the chart, as wide as the chart. The chart is in clip space (-1 to 1, y up)
		/// and the caption in back-buffer pixels (y down): on 800x600 the default chart (x 0.47,
		/// top 0.97) gives (588, 9, 200, 16).
		/// </summary>
		void UpdateCaption()
		{
			int w = device.PresentationParameters.BackBufferWidth;
			int h = device.PresentationParameters.BackBufferHeight;

			int left = (int)((x + 1) / 2 * w);
			int top = (int)((1 - (y + height)) / 2 * h);
			rectangle = new Rectangle(left, top, (int)(width / 2 * w), 16);
		}
	}
}
