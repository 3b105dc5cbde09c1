/*
 * Declares an event handler type that receives a sender and EventEventArgs.
 */
namespace com.taldaza.Wizard
{
	public delegate void EventSelectedEventHandler(object sender, EventEventArgs e);
}
