/*
 * Holds a list of Event objects together with the timing they share: a duration, a frame count, a
 * first-to-last frame window and a separate reference event. Add and Insert stamp each event with
 * the collection's frame count and duration. The generator methods clear the list and rebuild it
 * from the window by a fixed frame step, by even time spacing or by random frames. Changes to
 * timing, to the window or through SetEventReference raise CollectionChanged with an Other action.
 * Lookups by frame scan the list in order; Previous and Next sort it first.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using com.taldaza.Common;
using Action = com.taldaza.Common.Action;

namespace com.taldaza.Wizard
{
	/// <summary>
	/// Summary description for EventCollection.
	/// </summary>
	public class EventCollection : CustomCollectionBase
	{
		public EventCollection()
		{
			_type = typeof(Event);
			// Field initializers have already run, so this reference event sits at frame 0 of 100
			// frames over 2 seconds.
			SetEventReference(0);
		}

		// Some default properties

		double _duration = 2;	// seconds
		int _framecount = 100;
		int _firstframe = 0;
		/// <summary>
		/// This follows FrameCount: setting the count resets it to the count minus one.
		/// </summary>
		int _lastframe = 99;
		Event _eventreference = null;		// default to the first frame always

		public void AddEventsRepeat(int n)
		{
			if(_firstframe > _lastframe)
				throw new ApplicationException("First frame cannot come after last frame");
	
			Clear();
			// Adds one event every n frames from FirstFrame through LastFrame inclusive; for
			// example, n=10 over 0..99 gives 0, 10, …, 90. Expects n of at least 1. FrameCount is
			// set before Frame because Frame is range-checked against the count.
			for(int i = FirstFrame; i<= LastFrame; i+= n)
				{
					Event e = new Event();
					e.Source = EventSource.Repeat;
					e.Type = EventType.Single;
					e.FrameCount = FrameCount;
					e.Duration = Duration;
					e.Frame = i;
					Add(e);
				}
		}

		public void AddEventsSpread(int n)
		{
			if(n < 2)
				throw new ArgumentException("Expecting at least 2 events");
			Clear();

			// Example: frames 0..99 of 100 over 2 s give t0 0 and t1 1.98. With n=4 the hop is
			// 0.66, giving times 0, 0.66, 1.32 and 1.98.
			double t0 = (double)FirstFrame/FrameCount * Duration;
			double t1 = (double)LastFrame/FrameCount * Duration;
			double tdelta = t1 - t0;
			double hop = tdelta / (n-1);

			for(int i = 0; i < n; i++)
				{
					Event e = new Event();
					e.Source = EventSource.Spread;
					e.Type = EventType.Single;
					e.FrameCount = FrameCount;
					e.Duration = Duration;
					// Duration and FrameCount must be in place first, because Time is checked
					// against the duration and the frame is derived from the count by truncation.
					e.Time = t0 + i*hop;
					Add(e);
				}
		}

		public void AddEventsRandom(int n)
		{
			if(n < 2)
				throw new ArgumentException("Expecting at least 2 events");
			if(n > FrameCount/2)
				throw new ArgumentException(string.Format("No more than {0} events allowed",FrameCount/2));
			Clear(); int frame = 0;
			Random rand = new Random();
			for(int i = 0; i < n; i++)
				{
					do
					{
						// Random.Next excludes its upper bound, so LastFrame itself is never
						// picked. Frames already used are redrawn, so every event gets a distinct
						// frame and the list comes out unordered.
						frame = rand.Next(FirstFrame, LastFrame);
					}
					while(Contains(frame));
					Event e = new Event();
					e.Source = EventSource.Random;
					e.Type = EventType.Single;
					e.FrameCount = FrameCount;
					e.Duration = Duration;
					e.Frame = frame;
					Add(e);
				}
		}

		public void AddEventsClue(Clue clue)
		{
			Global.ShowNotAvailable();
		}

		public void SetEventStart()
		{
			// The cast truncates the fractional part of the frame.
			int frame = (int)Global.Alpha.Frame;
			FirstFrame = frame;
		}

		public void SetEventFinish()
		{
			int frame = (int)Global.Alpha.Frame;
			LastFrame = frame;
		}

		public void SetEventReference()
		{
			int frame = (int)Global.Alpha.Frame;
			SetEventReference(frame);
		}

		public void SetEventReference(int frame)
		{
			// A new event replaces the reference, and listeners are told with an Other action.
			EventReference = new Event();
			EventReference.Source = EventSource.Manual;
			EventReference.Type = EventType.Single;
			EventReference.FrameCount = FrameCount;
			EventReference.Duration = Duration;
			EventReference.Frame = frame;
			CollectionChanged(this,new CollectionEventArgs(EventReference,Action.Other));
		}

		public override void LoadFromXml(XmlElement elem)
		{
			// Each child p:event goes through Event.Get, which reuses any instance its Kinematics
			// already tracks. Add then restamps it with this collection's frame count and
			// duration.
			base.LoadFromXml(elem);

			XPathNodeIterator iterator = XmlProcessor.GetXPathNodeIterator(elem,"child::p:event");
			while(iterator.MoveNext())
				{
					XmlElement child = XmlProcessor.GetCurrentElement(iterator);
					Add(Event.Get(child));
				}
		}

		public double Duration
		{
			set 
			{	
				if( _duration == value )
					return;
				// Zero passes this check, though Event.Duration itself requires a positive value.
				// Events already in the list keep their own duration.
				if( value < 0 )
					throw new ArgumentOutOfRangeException("Duration");

				_duration = value;

				CollectionChanged(this,new CollectionEventArgs(null,Action.Other));
			}
			
			get {return _duration;}
		}

		public int FrameCount
		{
			set 
			{	
				if( _framecount == value )
					return;
				if( value <= 0 )
					throw new ArgumentOutOfRangeException("FrameCount");

				_framecount = value;
				// For example, a count of 50 gives LastFrame 49.
				_lastframe = _framecount - 1;

				CollectionChanged(this,new CollectionEventArgs(null,Action.Other));
			}

			get {return _framecount;}
		}

		public int FirstFrame
		{
			set 
			{	
				if( _firstframe == value )
					return;
				if( value < 0 )
					throw new ArgumentOutOfRangeException("FirstFrame");
				if( value > _lastframe )
					throw new ApplicationException("First frame cannot come after last frame");

				_firstframe = value;

				CollectionChanged(this,new CollectionEventArgs(null,Action.Other));
			}

			get {return _firstframe;}
		}

		public int LastFrame
		{
			set 
			{	
				if( _lastframe == value )
					return;
				// Accepts values from 1 to FrameCount-1 and never below FirstFrame.
				if( value <= 0 )
					throw new ArgumentOutOfRangeException("LastFrame");
				if( value > FrameCount - 1 )
					throw new ArgumentOutOfRangeException("LastFrame");
				if( _firstframe > value )
					throw new ApplicationException("First frame cannot come after last frame");

				_lastframe = value;

				CollectionChanged(this,new CollectionEventArgs(null,Action.Other));
			}

			get {return _lastframe;}
		}

		public Event EventReference
		{
			set
			{
				// Assigning this directly raises no CollectionChanged, unlike SetEventReference.
				_eventreference = value;
			}

			get
			{
				return _eventreference;
			}
		}

		// These are collection specific

		public Event this[int index]
		{
			get
			{
				return (Event)(List[index]);
			}
			set
			{
				List[index] = value;
			}
		}

		public Event First()
		{
			if(Count > 0)
				return this[0];
			return null;
		}

		public Event Last()
		{
			if(Count > 0)
				return this[Count-1];
			return null;
		}

		public Event Previous(int frame)
		{
			Sort();
			Event prev = null;
			// Scanning from the end keeps the first event found below the frame, which after an
			// ascending sort is the nearest earlier one. Returns null when none exists.
			for(int i = Count-1; i >= 0; i--)
				if(this[i].Frame < frame)
					if(prev == null)
						prev = this[i];

			return prev;
		}

		public Event Next(int frame)
		{
			Sort();
			Event next = null;
			// Keeps the first event above the frame, which after sorting is the nearest later one.
			// Returns null when none exists.
			foreach(Event evt in this)
				if(evt.Frame > frame)
					if(next == null)
						next = evt;
			return next;
		}

		public int Add(Event value)
		{
			// The event's frame is kept and is not rechecked against the new count.
			value.FrameCount = FrameCount;
			value.Duration = Duration;
			return List.Add(value);
		}

		public int Add(int frame)
		{
			Event value = new Event();
			value.Source = EventSource.Manual;
			value.Type = EventType.Single;
			value.FrameCount = FrameCount;
			value.Duration = Duration;
			// The frame must lie below FrameCount, since the count is set first.
			value.Frame = frame;
			return List.Add(value);
		}

		public int IndexOf(Event value)
		{
			return List.IndexOf(value);
		}

		public void Insert(int index, Event value)
		{
			value.FrameCount = FrameCount;
			value.Duration = Duration;
			List.Insert(index,value);
		}

		public void Remove(Event value)
		{
			List.Remove(value);
		}

		public void Remove(int frame)
		{
			foreach(Event evt in this)
				if(evt.Frame == frame)
				{
					// Only the first event on that frame is removed. Returning at once also stops
					// the enumeration before the list changes under it.
					Remove(evt);
					return;
				}
		}

		public bool Contains(Event value)
		{
			return List.Contains(value);
		}

		public bool Contains(int frame)
		{
			foreach(Event evt in this)
				if(evt.Frame == frame)
					return true;
			return false;
		}

		public Event Get(int frame)
		{
			// Returns the first event on the frame, or null.
			foreach(Event evt in this)
				if(evt.Frame == frame)
					return evt;
			return null;
		}
	}
}
