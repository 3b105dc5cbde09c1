/*
 * Draws a panel whose title label toggles it between full height and title height. Clicking the
 * title flips Expanded, which resizes the panel, raises ExpandedChanged so a containing
 * ExplorerBar re-stacks, and then repaints. The header is drawn over the label in its Paint
 * handler. With a window theme it uses the theme's head, text and chevron parts; without one it
 * draws a chevron bitmap and, on hover, a raised edge. Mouse enter and leave set a hover flag that
 * both paths read.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Resources;
using System.Windows.Forms.Themes;
using System.Drawing.Imaging;
namespace com.taldaza.Controls {
  /// <summary>
  /// A collapsible panel with a clickable title bar.
  /// </summary>
  public class ExplorerGroup : ThemeablePanel {
    private System.ComponentModel.IContainer components;
    protected System.Windows.Forms.Label TitleLabel;
    protected System.Windows.Forms.ImageList imageList1;
    /// <summary>
    /// Starts true, and the setter ignores unchanged values, so the first real change is a
    /// collapse. That collapse saves m_PanelHeight before any expand reads it.
    /// </summary>
    private bool m_Expanded = true;
    /// <summary>
    /// Full height saved on collapse and restored on expand.
    /// </summary>
    private int m_PanelHeight;
    private const int CHEVRON_X_PADDING = 22;
    private const int CHEVRON_Y_PADDING = 4;
    public event EventHandler ExpandedChanged;
    private bool m_MouseIsOverTitle = false;
    public ExplorerGroup() : base("EXPLORERBAR") {
      components = new System.ComponentModel.Container();
      InitializeComponent();
    }
    [Category("Appearance"), Description("The text contained in the control"), Browsable(true)]
    public override string Text {
      get {
        return TitleLabel.Text;
      }
      set {
        TitleLabel.Text = value;
        // Refresh repaints the header, which draws the text itself when themed.
        Refresh();
      }
    }
    [Category("Appearance"), Description("Determines whether the panel's contents are shown or not"), DefaultValue(true), Browsable(true)]
    public bool Expanded {
      get {
        return m_Expanded;
      }
      // An unchanged value leaves the panel and its saved height as they are.
      set {
        if (m_Expanded == value) return;
        m_Expanded = value;
        OnExpandedChanged();
      }
    }
    /// <summary>
    /// Collapsing saves the current height and shrinks the panel to the label's height; expanding
    /// restores the saved height, e.g. 150 to 24 and back to 150. Any height set while collapsed is
    /// lost on expand.
    /// </summary>
    private void ChangeExpansionDisplay() {
      if (m_Expanded) {
        Height = m_PanelHeight;
      } else {
        m_PanelHeight = Height;
        Height = TitleLabel.Height;
      }
    }
    /// <summary>
    /// The label's size placed at the origin, which matches the label's own area because it is
    /// docked at the top.
    /// </summary>
    private Rectangle HeaderBounds {
      get {
        return new Rectangle(0, 0, TitleLabel.Bounds.Width, TitleLabel.Bounds.Height);
      }
    }
    protected void OnExpandedChanged() {
      // Resizes before raising the event, so handlers such as the bar's layout see the new height.
      ChangeExpansionDisplay();
      if (ExpandedChanged != null) {
        EventArgs e = EventArgs.Empty;
        ExpandedChanged(this, e);
      }
      Refresh();
    }
    protected virtual Image ChevronImage {
      get {
        return imageList1.Images[0];
      }
    }
    protected void DrawHeader(Graphics graphics) {
      // The chevron box starts 22 pixels in from the label's right edge and 4 pixels below its
      // top; for a 200-wide label that is x 178, y 4.
      int x = TitleLabel.Bounds.Right - CHEVRON_X_PADDING;
      int y = TitleLabel.Bounds.Top + CHEVRON_Y_PADDING;
      WindowTheme theme = GetCurrentWindowTheme();
      // Unthemed and disabled draws nothing here. Themed and disabled still draws the head and
      // text, while DrawThemedChevron skips the chevron.
      if (theme == null && Enabled) {
        Rectangle destRect = new Rectangle(x, y, 16, 16);
        Image chevronImage = ChevronImage;
        ImageAttributes imageAttr = new ImageAttributes();
        // White in the bitmap becomes transparent.
        imageAttr.SetColorKey(Color.White, Color.White);
        if (!Expanded) {
          chevronImage.RotateFlip(RotateFlipType.RotateNoneFlipY);
        }
        // A 9 by 9 area offset inside the 16-pixel box: x + 16/3 - 2 = x + 3, and y + 3, giving
        // 181, 7 in the example above.
        Rectangle rectangle2 = new Rectangle((x + (destRect.Width / 3)) - 2, y + 3, 9, 9);
        graphics.DrawImage(chevronImage, rectangle2, 0, 0, 9, 9, GraphicsUnit.Pixel, imageAttr);
  
        DrawChevronEdge(graphics);
      } else if (theme != null) {
        Rectangle rectangle3 = this.HeaderBounds;
        // Painting the parent background first lets transparent parts of the head show the panel
        // behind them.
        UxTheme.DrawThemeParentBackground(this, graphics, rectangle3);
        ThemePart part = DrawPart(graphics, rectangle3, HeaderName);
        // Text is inset 10 right and 5 down within the head rectangle and cut off with an
        // ellipsis.
        rectangle3.Offset(10, 5);
        part.DrawTextA(graphics, Text, DrawTextFlags.EndEllipsis, false, rectangle3);
        DrawThemedChevron(graphics, theme);
      }
   }
    private void DrawChevronEdge(Graphics graphics) {
      // Only while hovered: light top and left lines and dark right and bottom lines frame the
      // same 16-pixel box as the chevron.
      if (m_MouseIsOverTitle) {
        Rectangle titleBounds = TitleLabel.Bounds;
        int x = titleBounds.Right - CHEVRON_X_PADDING;
        int y = titleBounds.Top + CHEVRON_Y_PADDING;
        Pen lightPen = new Pen(SystemColors.ControlLightLight);
        Pen darkPen = new Pen(Color.DarkGray);
        Rectangle destRect = new Rectangle(x, y, 16, 16);
        graphics.DrawLine(lightPen, x, y, x, y + destRect.Height);
        graphics.DrawLine(lightPen, x, y, x + destRect.Width, y);
        graphics.DrawLine(darkPen, x + destRect.Width, y, x + destRect.Width, y + destRect.Height);
        graphics.DrawLine(darkPen, x + destRect.Width, y + destRect.Height, x, y + destRect.Height);
      }
    }
    protected void DrawThemedChevron(Graphics graphics, WindowTheme theme) {
      if (Enabled) {
        int x = TitleLabel.Bounds.Right - CHEVRON_X_PADDING;
        int y = TitleLabel.Bounds.Top + CHEVRON_Y_PADDING;
        // The part name depends on Expanded and the state on the hover flag. The part is drawn at
        // its theme size, one pixel above the unthemed position.
        ThemePart part = theme.Parts[ChevronName];
        Size UnscaledSize = part.GetSize(graphics, ThemeSize.Draw);
        Rectangle rectangle = new Rectangle(x, y - 1, UnscaledSize.Width, UnscaledSize.Height);
        string stateName = m_MouseIsOverTitle ? "HOT": "NORMAL";
        ThemePartState state = part.States[stateName];
        state.DrawBackground(graphics, rectangle);
      }
    }
    protected override void OnPaintUnthemedBackground(PaintEventArgs pevent) {
      Pen borderPen = new Pen(SystemColors.Control);
      // DrawRectangle covers width plus one pixels, so subtracting one keeps the 1-pixel border
      // inside the panel.
      Rectangle backgroundBounds = new Rectangle(0, 0, Width - 1, Height - 1);
      pevent.Graphics.DrawRectangle(borderPen, backgroundBounds);
    }
    protected override void OnPaintThemedBackground(PaintEventArgs pevent) {
      DrawPart(pevent.Graphics, this, BackgroundName);
    }
    protected virtual string HeaderName {
      get {
        return "NORMALGROUPHEAD";
      }
    }
    protected virtual string ChevronName {
      get {
        // Collapsed shows the expand glyph; expanded shows the collapse glyph.
        if (!Expanded) {
          return "NORMALGROUPEXPAND";
        }
        return "NORMALGROUPCOLLAPSE";
      }
    }
    protected virtual string BackgroundName {
      get {
        return "NORMALGROUPBACKGROUND";
      }
    }
    private void TitleLabel_MouseUp(object sender, MouseEventArgs e) {
      if (e.Button == MouseButtons.Left) {
        // e.X and e.Y are label coordinates while Bounds is in panel coordinates; they agree
        // because the docked label sits at the origin. Releasing the button after dragging off the
        // label does not toggle.
        if (TitleLabel.Bounds.Contains(e.X, e.Y)) {
          Expanded = !Expanded;
        }
      }
    }
    private void CollapsiblePanel_MouseLeave(object sender, EventArgs e) {
      // Clears the hover state on leaving the panel as well as the label.
      TitleLabel.Cursor = Cursors.Default;
      m_MouseIsOverTitle = false;
      TitleLabel.Refresh();
    }
    private void TitleLabel_MouseLeave(object sender, EventArgs e) {
      TitleLabel.Cursor = Cursors.Default;
      m_MouseIsOverTitle = false;
      TitleLabel.Refresh();
    }
    private void TitleLabel_MouseEnter(object sender, EventArgs e) {
      TitleLabel.Cursor = Cursors.Hand;
      m_MouseIsOverTitle = true;
      // Refresh repaints the label so the hover edge or HOT chevron state appears at once.
      TitleLabel.Refresh();
    }
    private void TitleLabel_Paint(object sender, PaintEventArgs e) {
      DrawHeader(e.Graphics);
    }
    /// <summary>
    /// Docks the title label at the top, routes its paint and mouse events here, and loads the
    /// bitmap list whose first image ChevronImage returns.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ExplorerGroup));
      this.TitleLabel = new System.Windows.Forms.Label();
      this.imageList1 = new System.Windows.Forms.ImageList(this.components);
      this.SuspendLayout();
      // 
      // TitleLabel
      // 
      this.TitleLabel.BackColor = System.Drawing.SystemColors.Control;
      this.TitleLabel.Cursor = System.Windows.Forms.Cursors.Default;
      this.TitleLabel.Dock = System.Windows.Forms.DockStyle.Top;
      this.TitleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.TitleLabel.ForeColor = System.Drawing.SystemColors.MenuText;
      this.TitleLabel.Location = new System.Drawing.Point(206, 19);
      this.TitleLabel.Name = "TitleLabel";
      this.TitleLabel.Size = new System.Drawing.Size(200, 24);
      this.TitleLabel.TabIndex = 0;
      this.TitleLabel.Text = "Title";
      this.TitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.TitleLabel.Paint += new System.Windows.Forms.PaintEventHandler(this.TitleLabel_Paint);
      this.TitleLabel.MouseEnter += new System.EventHandler(this.TitleLabel_MouseEnter);
      this.TitleLabel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TitleLabel_MouseUp);
      this.TitleLabel.MouseLeave += new System.EventHandler(this.TitleLabel_MouseLeave);
      // 
      // imageList1
      // 
      this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
      this.imageList1.ImageSize = new System.Drawing.Size(9, 10);
      this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
      this.imageList1.TransparentColor = System.Drawing.Color.Empty;
      // 
      // ExplorerGroup
      // 
      this.Controls.Add(this.TitleLabel);
      this.MouseLeave += new System.EventHandler(this.CollapsiblePanel_MouseLeave);
      this.ResumeLayout(false);
    }
    protected override void Dispose(bool disposing) {
      if (disposing && components != null) {
        // components owns the image list, so disposing it releases the images.
        components.Dispose();
      }
      base.Dispose(disposing);
    }
  }
}
