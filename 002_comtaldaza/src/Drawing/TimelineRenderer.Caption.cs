using System.Drawing;

namespace com.taldaza.Drawing
{
	/// <summary>
	/// The caption half of TimelineRenderer.
	/// </summary>
	public partial class TimelineRenderer
	{
		/// <summary>
		/// Places the caption in one 16-pixel text line just above the timeline, as wide as the
		/// timeline. The timeline is in clip space (-1 to 1, y up) and the caption in back-buffer
		/// pixels (y down): on 800x600 the default timeline (x -0.975, top -0.91) gives
		/// (10, 557, 780, 16).
		/// </summary>
		private void RefreshCaption()
		{
			int w = device.PresentationParameters.BackBufferWidth;
			int h = device.PresentationParameters.BackBufferHeight;

			int left = (int)((x + 1) / 2 * w);
			int top = (int)((1 - (y + height)) / 2 * h);
			rectangle = new Rectangle(left, top - 16, (int)(width / 2 * w), 16);
		}
	}
}
