namespace com.taldaza.Wizard.Controls { using System;
using System.Drawing;

/// <summary>
/// The range band and the event marker of the timeline.
/// </summary>
public partial class EditEventsTimeline
{
    /// <summary>
    /// Shades the frames from EventCollection.FirstFrame to LastFrame (the range events are
    /// added in) in a light tint of ColorRange, under the ticks and events.
    /// </summary>
    private void PaintRange(Graphics g)
    {
        if (EventCollection == null)
            return;

        int x1 = FrameToX(EventCollection.FirstFrame);
        int x2 = FrameToX(EventCollection.LastFrame);

        SolidBrush brush = new SolidBrush(Color.FromArgb(64, ColorRange));
        g.FillRectangle(brush, x1, 0, x2 - x1 + 1, Height);
        brush.Dispose();
    }

    /// <summary>
    /// An upward triangle under the tick band with its tip at x: for x = 50 the points are
    /// (50,10), (54,15) and (46,15).
    /// </summary>
    private Point[] GetEventTriangle(int x)
    {
        return new Point[]
            {
                new Point(x, 10),
                new Point(x + 4, 15),
                new Point(x - 4, 15)
            };
    }
}
} // namespace
