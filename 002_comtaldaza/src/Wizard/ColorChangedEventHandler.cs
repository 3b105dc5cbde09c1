/*
 * Declares an event handler type that takes a sender and plain EventArgs.
 */
using System;

namespace com.taldaza.Wizard
{
	public delegate void ColorChangedEventHandler(object sender, EventArgs e);
}
