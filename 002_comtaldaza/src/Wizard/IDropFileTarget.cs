/*
 * Declares a contract for objects that accept dropped file names as an untyped Array.
 */
using System;

namespace com.taldaza.Wizard
{
	public interface IDropFileTarget
	{
		void DropFiles(Array filenames);
	}
}
