/*
 * Positions ExplorerGroup children in a vertical stack with 12-pixel gaps and side margins,
 * stretching each to the bar's width. Groups are hooked as they are added, so expanding or
 * collapsing one forces a new layout that moves the groups below it. BeginInit and EndInit mark a
 * span in which layout is skipped.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
namespace com.taldaza.Controls {
  /// <summary>
  /// Stacks its explorer groups from the top, one below the other.
  /// </summary>
  public class ExplorerBar : ThemeablePanel, ISupportInitialize {
    private bool m_Initializing = false;
    private const int V_PADDING = 12;
    private const int H_PADDING = 12;
    public ExplorerBar() : base("EXPLORERBAR") {
      Layout += new LayoutEventHandler(this.ExplorerBar_Layout);
    }
    /// <summary>
    /// Anchoring left and right keeps a group's width following the bar between layouts. Other
    /// controls are neither anchored nor positioned here.
    /// </summary>
    protected override void OnControlAdded(ControlEventArgs e) {
      base.OnControlAdded(e);
      if (e.Control is ExplorerGroup) {
        e.Control.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        ((ExplorerGroup) e.Control).ExpandedChanged += new EventHandler(this.panel_IsExpandedChanged);
      }
    }
    private void panel_IsExpandedChanged(object sender, EventArgs e) {
      PerformLayout();
    }
    private void ExplorerBar_Layout(object sender, LayoutEventArgs e) {
      if (this.m_Initializing) {
        return;
      }
      // Walks from the last child to the first, so the last child sits at the top. For example,
      // with two groups and no scrolling, index 1 gets Top 12; if it is 100 high, index 0 gets Top
      // 124. Width is Width minus 24, less the scrollbar width when one shows.
      for (int i = Controls.Count - 1; i >= 0; i--) {
        ExplorerGroup group = Controls[i] as ExplorerGroup;
        if (group != null) {
          if (i == Controls.Count - 1) {
            group.Top = this.AutoScrollPosition.Y + V_PADDING;
          } else {
            // Uses the bottom of whichever control is at i + 1, even when that control is not a
            // group.
            group.Top = this.Controls[i + 1].Bottom + V_PADDING;
          }
          group.Left = H_PADDING;
          group.Width = this.Width - 2 * H_PADDING;
          if (this.VScroll) {
            group.Width = group.Width - SystemInformation.VerticalScrollBarWidth;
          }
        }
      }
    }
    public void BeginInit() {
      this.m_Initializing = true;
    }
    public void EndInit() {
      // Only clears the flag; the layout is not redone until the next Layout event.
      this.m_Initializing = false;
    }
  }
}
