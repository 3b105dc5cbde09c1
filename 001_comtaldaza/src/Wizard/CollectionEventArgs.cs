/*
 * Event data for a collection change: the affected object, or null when the change covers the
 * whole list, and the Action taken on it.
 */
using System;
using Action = com.taldaza.Common.Action;

namespace com.taldaza.Wizard
{
	public class CollectionEventArgs : EventArgs 
	{
		private Action _action;
		private object _bo;
		
		public Action Action
		{
			get {return _action;}
			set {_action = value;}
		}

		public object BusinessObject
		{
			get {return _bo;}
			set {_bo = value;}
		}

		public CollectionEventArgs() {}

		public CollectionEventArgs(object bo,Action action) 
		{
			_bo     = bo;
			_action = action;
		}
	}
}
