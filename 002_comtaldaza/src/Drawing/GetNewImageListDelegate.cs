/*
 * Declares a parameterless callback type that returns a Windows Forms ImageList.
 */
using System.Windows.Forms;

namespace com.taldaza.Drawing
{
	public delegate System.Windows.Forms.ImageList GetNewImageListDelegate();
}
