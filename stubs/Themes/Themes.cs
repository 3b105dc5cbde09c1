// Stand-in for the uxtheme.dll wrapper System.Windows.Forms.Themes (UxTheme, ThemeInfo, WindowTheme, ThemePart,
// ThemePartState, DrawTextFlags, ThemeSize) as the program's controls use it (Wizard/Controls/BaseControl.cs,
// Label.cs, LinkLabel.cs; Controls/ThemeablePanel.cs, ExplorerGroup.cs, SideBar.cs). Plain: the application is
// never themed, so every caller takes its unthemed path; there are no window themes, parts or states.
using System;
using System.Drawing;

namespace System.Windows.Forms.Themes
{
	public enum ThemeSize { Min = 0, True = 1, Draw = 2 }

	[Flags]
	public enum DrawTextFlags { EndEllipsis = 0x8000 }

	public static class UxTheme
	{
		public static bool IsAppThemed
		{
			get { return false; }
		}

		public static bool IsThemeDialogTextureEnabled(Control control)
		{
			return false;
		}

		/// <summary>
		/// Nothing is themed, so there is no themed parent background to draw.
		/// </summary>
		public static void DrawThemeParentBackground(Control control, Graphics graphics, Rectangle bounds)
		{
		}
	}

	public class ThemePartState
	{
		public void DrawBackground(Graphics graphics, Rectangle bounds)
		{
		}
	}

	/// <summary>
	/// The states of a part; there are none, so every name is out of range.
	/// </summary>
	public class ThemePartStateCollection
	{
		public ThemePartState this[string stateName]
		{
			get { throw new IndexOutOfRangeException(stateName); }
		}
	}

	public class ThemePart
	{
		public ThemePartStateCollection States = new ThemePartStateCollection();

		public void DrawBackground(Graphics graphics, Rectangle bounds)
		{
		}

		public System.Drawing.Size GetSize(Graphics graphics, ThemeSize themeSize)
		{
			return System.Drawing.Size.Empty;
		}

		public void DrawTextA(Graphics graphics, string text, DrawTextFlags flags, bool disabled, Rectangle bounds)
		{
		}
	}

	/// <summary>
	/// The parts of a window theme; there are none, so every name is out of range.
	/// </summary>
	public class ThemePartCollection
	{
		public ThemePart this[string partName]
		{
			get { throw new IndexOutOfRangeException(partName); }
		}
	}

	public class WindowTheme
	{
		public ThemePartCollection Parts = new ThemePartCollection();
	}

	/// <summary>
	/// The window themes of the current visual style; there are none, so every class name is out of range.
	/// </summary>
	public class ThemeInfo
	{
		public WindowTheme this[string windowClassName]
		{
			get { throw new IndexOutOfRangeException(windowClassName); }
		}
	}
}
