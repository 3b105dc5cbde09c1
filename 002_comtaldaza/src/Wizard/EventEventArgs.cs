using System;

namespace com.taldaza.Wizard
{
	/// <summary>
	/// Summary description for EventEventArgs.
	/// </summary>
	public class EventEventArgs : EventArgs
	{
		Event ev;
		/// <summary>
		/// Carries the event a notification refers to.
		/// </summary>
		public Event Event
		{
			set{ev = value;}
			get{return ev;}
		}
		
		public EventEventArgs()
		{}
	}
}
