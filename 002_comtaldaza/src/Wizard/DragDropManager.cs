using System;
using System.Windows.Forms;

namespace com.taldaza.Wizard
{
	/// <summary>
	/// Lets files be dropped on a control that is an IDropFileTarget, or on any of the child
	/// controls it has when the manager is made; the dropped names go to its DropFiles.
	/// </summary>
	public class DragDropManager
	{
		private Control _target;

		public DragDropManager(Control target)
		{
			_target = target;
			Attach(target);
		}

		private void Attach(Control control)
		{
			control.AllowDrop = true;
			control.DragEnter += new DragEventHandler(OnDragEnter);
			control.DragDrop += new DragEventHandler(OnDragDrop);
			foreach (Control child in control.Controls)
				Attach(child);
		}

		private void OnDragEnter(object sender, DragEventArgs e)
		{
			e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
		}

		private void OnDragDrop(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
				((IDropFileTarget)_target).DropFiles((Array)e.Data.GetData(DataFormats.FileDrop));
		}
	}
}
