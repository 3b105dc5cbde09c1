/*
 * Declares an event handler type that receives a sender and plain EventArgs.
 */
using System;

namespace com.taldaza.Wizard
{
	public delegate void DirectoryChangedEventHandler(object sender, EventArgs e);
}
