/*
 * Declares an event handler type with a sender and plain EventArgs.
 */
using System;

namespace com.taldaza.Wizard
{
	public delegate void EventsChangedEventHandler(object sender, EventArgs e);
}
