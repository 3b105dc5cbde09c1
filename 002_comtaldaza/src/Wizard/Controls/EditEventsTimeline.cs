/*
 * Draws a horizontal timeline for an EventCollection and lets the user drag events along it with
 * the mouse. XToFrame and FrameToX map between pixel columns and frames inside a Margin on each
 * side, using Width and FrameCount, so both depend on the control's current size. OnPaint draws
 * the range, tick marks, event triangles, the reference line and the Value marker in that order,
 * with later layers drawn over earlier ones. Mouse down picks the event under the cursor, mouse
 * move shifts its Frame and updates Global.Alpha, and mouse up sorts the collection if an event
 * was dragged.
 */
namespace com.taldaza.Wizard.Controls { using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;


using com.taldaza;
using com.taldaza.Common;

public partial class EditEventsTimeline : BaseControl
{  
    #region Members

    private EventCollection _eventcollection;

    #endregion

    #region Properties
    
    public EventCollection EventCollection
    {
        get
        {
            return _eventcollection;
        }

        set
        {
            if (value == null)
                return;

            _eventcollection = value;
            // FrameCount is copied only at assignment; later changes to the collection's frame
            // count are not picked up unless the collection is assigned again.
            FrameCount = value.FrameCount;
        }
    }

    private int _framecount = 100;
    public int FrameCount
    {
        get
        {
            return _framecount;
        }

        set
        {
            _framecount = value;
        }
    }

    private Color _colorevents = Color.Yellow;
    public Color ColorEvents
    {
        get
        {
            return _colorevents;
        }

        set
        {
            _colorevents = value;
        }
    }

    private Color _colorticks = Color.Gray;
    public Color ColorTicks
    {
        get
        {
            return _colorticks;
        }

        set
        {
            _colorticks = value;
        }
    }

    private Color _colorrange = Color.Red;
    public Color ColorRange
    {
        get
        {
            return _colorrange;
        }

        set
        {
            _colorrange = value;
        }
    }

    private Color _colorvalue = Color.Red;
    public Color ColorValue
    {
        get
        {
            return _colorvalue;
        }

        set
        {
            _colorvalue = value;
        }
    }

    private int _value = 0;
    public int Value
    {
        get
        {
            return _value;
        }

        set
        {
            _value = value;
        }
    }

    private int _margin = 4;
    /// <summary>
    /// Hides the inherited Control.Margin; this integer is the pixel gap left empty at both ends of
    /// the timeline.
    /// </summary>
    public new int Margin
    {
        get
        {
            return _margin;
        }
        set
        {
            _margin = value;
        }
    }

    #endregion

    #region Fields

    private System.ComponentModel.IContainer components = null;

    #endregion

    #region Selected Event Editing

    /// <summary>
    /// Event being dragged between mouse down and mouse up; null while no drag is in progress.
    /// </summary>
    private Event _event = null;

    #endregion

    #region Constructors

    /// <summary>
    /// Creates a new instance, initializing all the settings
    /// </summary>
    public EditEventsTimeline()
    {
        InitializeComponent();
        EnableDoubleBuffering();
    }

    public int XToFrame(Point point)
    {
        return XToFrame(point.X);
    }

    /// <summary>
    /// Clamps to frame 0 at or left of the margin and to the last frame at or right of it,
    /// otherwise scales and rounds. With Width 300, Margin 4 and 100 frames, x 77 gives p = 73 /
    /// 292 = 0.25, and 0.25 * 99 = 24.75 rounds to frame 25.
    /// </summary>
    private int XToFrame(int x)
    {
        if (x <= Margin)
            return 0;

        if (x >= Width - Margin)
            return FrameCount-1;

        float p = (float) (x - Margin) / (float) (Width - 2 * Margin);
        return Convert.ToInt32(Math.Round((double) (p * (FrameCount-1))));
    }

    #endregion

    #region Helpers

    /// <summary>
    /// Inverse of XToFrame, but it truncates instead of rounding and spans one pixel less. With
    /// Width 300, Margin 4 and 100 frames, frame 25 gives 25 / 99 * 291 = 73.48, truncated to 73,
    /// plus 4 is x 77; frame 0 maps to 4 and frame 99 to 295.
    /// </summary>
    private int FrameToX(int frame)
    {
        float p = (float) frame / (float) (FrameCount - 1);
        return Margin + (int) (p * (float) (Width - 2 * Margin - 1));
    }

    #endregion

    #region Layout

    protected override void OnLayout(LayoutEventArgs levent)
    {
        // Invalidating on layout makes a resize repaint with the new Width that both mappings
        // depend on.
        Invalidate();

        base.OnLayout(levent);
    }

    #endregion

    #region Rending

    protected override void OnPaint(PaintEventArgs e)
    {
        e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

        PaintRange(e.Graphics);
        PaintTicks(e.Graphics);
        PaintEvents(e.Graphics);
        PaintReference(e.Graphics);
        PaintValue(e.Graphics);

        base.OnPaint(e);
    }

    private void PaintTicks(Graphics g)
    {
        Pen pen = new Pen(ColorTicks);
        // Tick spacing in frames grows with length: 10 up to 200 frames, 20 up to 500, 50 up to
        // 1000, then a tenth of FrameCount, so 1500 frames give a tick every 150.
        int delta = 10;

        if (FrameCount > 200)
            delta = 20;

        if (FrameCount > 500)
            delta = 50;

        if (FrameCount > 1000)
            delta = FrameCount / 10;

        // Ticks run from frame 0 through FrameCount inclusive, each a short line from y 2 to y 10;
        // 100 frames give 11 ticks.
        for (int x = 0; x <= FrameCount; x += delta)
        {
            int cx = FrameToX(x);
            Point p1 = new Point(cx, 2);
            Point p2 = new Point(cx, 10);

            g.DrawLine(pen, p1, p2);
        }
    }

    private void PaintEvents(Graphics g)
    {
        if (EventCollection == null)
            return;

        SolidBrush brush = new SolidBrush(ColorEvents);
        Pen pen = new Pen(Color.Black);

        foreach (Event e in EventCollection)
        {
            Point[] pts = GetEventTriangle(FrameToX(e.Frame));
            g.FillPolygon(brush, pts);
            g.DrawPolygon(pen, pts);
        }
    }

    private void PaintReference(Graphics g)
    {
        if (EventCollection == null)
            return;

        if (EventCollection.EventReference == null)
            return;

        // No line is drawn when there is no reference event or when it sits at frame 0.
        if (EventCollection.EventReference.Frame == 0)
            return;

        Pen pen = new Pen(Color.Blue);
        int x = FrameToX(EventCollection.EventReference.Frame);

        Point p1 = new Point(x, 0);
        Point p2 = new Point(x, 12);
        g.DrawLine(pen, p1, p2); 
    }

    private void PaintValue(Graphics g)
    {
        SolidBrush brush = new SolidBrush(ColorValue);
        Pen pen = new Pen(ColorValue);

        // Value is a frame number; its marker is drawn last and only as an outline, on top of any
        // event triangle at the same frame.
        Point[] pts = GetEventTriangle(FrameToX(Value));
        g.DrawPolygon(pen, pts);
    }

    #endregion

    #region Cursor And Resizeable Range

    protected override void OnMouseDown(MouseEventArgs e)
    {
        int frame = XToFrame(e.X);

        // Contains and Get take a frame number, so an event is hit only when the mouse position
        // maps to exactly its frame.
        if (this.EventCollection != null && this.EventCollection.Contains(frame))
        {
            _event = this.EventCollection.Get(frame);
            Cursor = Cursors.SizeWE;
        }
        else
        {
            _event = null;
        }

        base.OnMouseDown(e);
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
        int frame = XToFrame(e.X);

        if (_event != null)
        {
            // Frame, Alpha and the repaint are updated only when the mouse crosses into a
            // different frame, not on every move.
            if (_event.Frame != frame)
            {
                _event.Frame = frame;

                // Alpha gets the frame as a fraction of the last frame, so frame 25 of 100 frames
                // gives 25 / 99, about 0.2525.
                if (Global.Alpha != null)
                    Global.Alpha.Value = (frame / (double) (FrameCount-1));

                Invalidate();
            }
        }
        else
        {
            // With no drag in progress, the cursor only signals whether an event lies under the
            // pointer.
            if (EventCollection != null)
            {
                if (this.EventCollection.Contains(frame))
                    Cursor = Cursors.SizeWE;
                else
                    Cursor = Cursors.Default;
            }
        }

        base.OnMouseMove(e);
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
        // A dragged event is put in frame order, and the lists and the analysis are told.
        if (_event != null)
            EventCollection.Sort();
        _event = null;
        Cursor = Cursors.Default;

        base.OnMouseUp(e);
    }

    #endregion


    #region Dispose

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        
        base.Dispose(disposing);
    }

    #endregion

    #region Windows Generated Code
	
    private void InitializeComponent()
    {
            this.Name = "TimelineViewer";
            this.Size = new System.Drawing.Size(300, 16);
    }
    #endregion
}
} // namespace
