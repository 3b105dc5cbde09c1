/*
 * Declares an event handler type that receives a sender and AlphaEventArgs.
 */
namespace com.taldaza.Wizard
{
	public delegate void AlphaChangedEventHandler(object sender, AlphaEventArgs e);
}
