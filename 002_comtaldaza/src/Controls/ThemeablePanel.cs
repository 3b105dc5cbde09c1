/*
 * A Panel base that paints its background either through a visual-style theme looked up by a
 * window class name, or with plain drawing. GetCurrentWindowTheme decides on each call.
 * OnPaintBackground routes to OnPaintThemedBackground, or to base painting followed by
 * OnPaintUnthemedBackground; both hooks can be overridden. The DrawPart overloads draw a named
 * theme part, optionally in a named state, over a rectangle or over a control's full size.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Themes;
using System.Drawing;
namespace com.taldaza.Controls {
  /// <summary>
  /// Summary description for ThemeablePanel.
  /// </summary>
  public class ThemeablePanel : Panel {
    private ThemeInfo m_ThemeInfo;
    private string m_WindowClassName;
    protected ThemeablePanel(string windowClassName) {
      m_WindowClassName = windowClassName;
      m_ThemeInfo = new ThemeInfo();
      BackColor = SystemColors.ControlLightLight;
      // Not selectable, so focus moves past it.
      SetStyle(ControlStyles.Selectable, false);
    }
    protected ThemeablePanel() : this("") {
    }
    protected ThemeInfo ThemeInfo {
      get {
        return m_ThemeInfo;
      }
    }
    /// <summary>
    /// Returns null when the application is not themed, in design mode, or when looking up the
    /// class throws IndexOutOfRangeException.
    /// </summary>
    protected WindowTheme GetCurrentWindowTheme() {
      WindowTheme theme = null;
      try {
        if (UxTheme.IsAppThemed && !DesignMode) {
          theme = this.m_ThemeInfo[this.m_WindowClassName];
        }
      } catch (IndexOutOfRangeException) {
      }
      return theme;
    }
    protected override void OnPaintBackground(PaintEventArgs pevent) {
      if (GetCurrentWindowTheme() == null) {
        // Base painting comes first, so the hook draws on top of the filled background.
        base.OnPaintBackground(pevent);
        this.OnPaintUnthemedBackground(pevent);
      } else {
        this.OnPaintThemedBackground(pevent);
      }
    }
    protected virtual void OnPaintUnthemedBackground(PaintEventArgs pevent) {
    }
    protected virtual void OnPaintThemedBackground(PaintEventArgs pevent) {
      base.OnPaintBackground(pevent);
    }
    /// <summary>
    /// Expects a current theme, since theme.Parts is read without a check. Returns the part so
    /// callers can draw text with it.
    /// </summary>
    protected ThemePart DrawPart(Graphics graphics, Rectangle bounds, string partName) {
      WindowTheme theme = this.GetCurrentWindowTheme();
      ThemePart part = theme.Parts[partName];
      part.DrawBackground(graphics, bounds);
      return part;
    }
    /// <summary>
    /// Same as above, but draws the named state of the part and returns that state.
    /// </summary>
    protected ThemePartState DrawPart(Graphics graphics, Rectangle bounds, string partName, string stateName) {
      WindowTheme theme = this.GetCurrentWindowTheme();
      ThemePart part = theme.Parts[partName];
      ThemePartState state = part.States[stateName];
      state.DrawBackground(graphics, bounds);
      return state;
    }
    protected ThemePart DrawPart(Graphics graphics, Control control, string partName) {
      return DrawPart(graphics, new Rectangle(0, 0, control.Width, control.Height), partName);
    }
    protected ThemePartState DrawPart(Graphics graphics, Control control, string partName, string stateName) {
      return DrawPart(graphics, new Rectangle(0, 0, control.Width, control.Height), partName, stateName);
    }
  }
}
