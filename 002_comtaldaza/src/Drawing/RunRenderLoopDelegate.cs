/*
 * Declares an internal callback type that takes no arguments and returns nothing.
 */
using System.Windows.Forms;

namespace com.taldaza.Drawing
{
	internal delegate void RunRenderLoopDelegate();
}
