/*
 * An Event marks one frame of a recording and is stored as a p:event XML element. Frame, time and
 * fraction are three views of one position: setting any one of them recomputes the other two from
 * the frame count and duration, which are copied from the owning Kinematics. The static helpers
 * find an existing event and create one when none matches, either by frame under the enclosing
 * dortebex3d element or by element in the owner's EventCollection. Loading reads attributes
 * straight into fields, Refresh re-derives fraction and time from the frame, and saving writes all
 * three back.
 */
using System;
using System.Reflection;
using System.Xml;
using com.taldaza.Common;

namespace com.taldaza.Wizard
{
	/// <summary>
	/// Summary description for Event.
	/// </summary>
	public class Event : BusinessObject, IComparable
	{
		/// <summary>
		/// Frame is set while the defaults of 100 frames are still in place, so frame must be below
		/// 100 here. Adding the event to the owner's collection then overwrites its frame count and
		/// duration with the collection's own.
		/// </summary>
		public static Event Create(BusinessObject parent, int frame)
		{
			Event e = new Event(parent);
			e.Frame = frame;
			e.Kinematics.EventCollection.Add(e);
			return e;
		}

		/// <summary>
		/// Reuses the event the owning Kinematics already holds for this exact element, compared by
		/// reference, with the last match winning. Otherwise it builds a new event from the element
		/// and attaches it, which copies the owner's timing when the owner has frames. Refresh then
		/// re-derives fraction and time from the frame.
		/// </summary>
		public static Event Get(XmlElement elem)
		{
			Event e = null;			// result
			Kinematics k = Kinematics.GetKinematics(elem);	// owning kinematic object
			foreach(Event evt in k.EventCollection)
				if(evt.XmlElement == elem)
					e = evt;
			if(e == null)
			{
				e = new Event(elem);
				e.Kinematics = k;
			}
			e.Refresh();
			return e;
		}

		/// <summary>
		/// Returns the event at this frame anywhere under the enclosing dortebex3d element, or appends
		/// a new one to the given element and saves it at once.
		/// </summary>
		public static Event Get(XmlElement elem, int frame)
		{
			XmlElement e = Event.Find(elem,frame);
			// A match is wrapped in a new Event object each call, not taken from any collection.
			if(e != null)
				return new Event(e);

			e = XmlProcessor.CreateElement(elem,"p:event");
			elem.AppendChild(e);
			Event evt = new Event(e);
			// The fresh event still has the default count of 100, so frame must be below 100.
			// Saving writes the frame attribute that Find matches on.
			evt.Frame = frame;
			evt.Save();
			return evt;
		}

		public static XmlElement Find(XmlElement elem, int frame)
		{
			// Searching from the dortebex3d root keeps frames unique across the whole project, not
			// just under the given element.
			XmlElement dortebex3d = XmlProcessor.SelectSingleElement(elem,"ancestor-or-self::p:dortebex3d");
			// Frames are matched as exact attribute text, so 7 matches frame='7' only.
			string xpath = string.Format("descendant::p:event[@frame='{0}']",frame);
			return XmlProcessor.SelectSingleElement(dortebex3d,xpath);
		}

		public static bool Exists(XmlElement elem, int frame)
		{
			XmlElement e = Find(elem,frame);
			return e != null;
		}

		public EventSource Source
		{
			set
			{
				if(value == _source)
					return;
				_source = value;
				SetPropertyChanged(this,MethodInfo.GetCurrentMethod());
			}
			
			get {return _source;}
		}
		
		public EventType Type
		{
			set
			{
				if(value == _type)
					return;
				_type = value;
				SetPropertyChanged(this,MethodInfo.GetCurrentMethod());
			}
			
			get {return _type;}
		}
		
		/// <summary>
		/// Duration is copied before FrameCount because the FrameCount setter recomputes time from
		/// the current duration. The change is reported only when timing is copied.
		/// </summary>
		public Kinematics Kinematics
		{
			set 
			{	
				if( _kinematics == value )
					return;
				_kinematics = value;
				// A dead object, or kinematics without 3-D data (no frames), has no timing to hand on.
				if( _kinematics == null || _kinematics.FrameCount == 0 )
					return;
				Duration = value.Duration;
				FrameCount = value.FrameCount;
				SetPropertyChanged(this,MethodInfo.GetCurrentMethod());
			}
			
			get
			{
				// The owner is looked up from the XML element on the first read and then cached.
				if(_kinematics == null)
					_kinematics = Kinematics.GetKinematics(XmlElement);
				return _kinematics;
			}
		}

		public ClueParameter Parameter
		{
			set 
			{	
				if( _parameter == value )
					return;
				_parameter = value;
				SetPropertyChanged(this,MethodInfo.GetCurrentMethod());
			}
			
			get {return _parameter;}
		}
		
		public string Units
		{
			set 
			{	
				if( _units == value )
					return;
				_units = value;
				SetPropertyChanged(this,MethodInfo.GetCurrentMethod());
			}
			
			get {return _units;}
		}

		public float Value
		{
			set 
			{	
				if( _val == value )
					return;
				_val = value;
				SetPropertyChanged(this,MethodInfo.GetCurrentMethod());
			}
			
			get {return _val;}
		}


		public bool IsAutomatic	{get{return !IsManual;}}
		public bool IsManual {get {return Source == EventSource.Manual;}}

		/// <summary>
		/// Duration must be positive. Setting it does not recompute the stored time; only the
		/// FrameCount, Frame and Fraction setters and Refresh derive time from duration.
		/// </summary>
		public double Duration
		{
			set 
			{	
				if( _duration == value )
					return;
				if( value <= 0 )
					throw new ArgumentOutOfRangeException("Duration");
				_duration = value;
				SetPropertyChanged(this,MethodInfo.GetCurrentMethod());
			}
			
			get {return _duration;}
		}

		public int FrameCount
		{
			set 
			{	
				if( _frameCount == value )
					return;
				if( value <= 0 )
					throw new ArgumentOutOfRangeException("FrameCount");
				_frameCount = value;
				// Example: frame 25 with a new count of 50 over 2 s gives fraction 0.5 and time
				// 1.0. The frame itself is kept as it is.
				_fraction = (double)_frame / (double)_frameCount;
				_time = _fraction * _duration;
				SetPropertyChanged(this,MethodInfo.GetCurrentMethod());
			}
			
			get {return _frameCount;}
		}
		
		public int Frame
		{
			set 
			{	
				if( _frame == value )
					return;
				// The valid range is 0 to FrameCount-1. Example: frame 30 of 100 over 2 s gives
				// fraction 0.3 and time 0.6.
				if( value < 0 | value >= _frameCount )
					throw new ArgumentOutOfRangeException("Frame");
				_frame = value;
				_fraction = (double)_frame / (double)_frameCount;
				_time = _fraction * _duration;
				SetPropertyChanged(this,MethodInfo.GetCurrentMethod());
			}
			
			get {return _frame;}
		}
		
		public double Time
		{
			set 
			{	
				if( _time == value)
					return;
				// Time may run from 0 up to Duration inclusive. The frame is truncated, so time
				// 1.99 of 2 s over 100 frames gives fraction 0.995 and frame 99.
				if( value < 0 | value > _duration )
					throw new ArgumentOutOfRangeException("Time");
				_time = value;
				_fraction = Time / Duration;
				_frame = (int)(_fraction * _frameCount);
				SetPropertyChanged(this,MethodInfo.GetCurrentMethod());
			}
			
			get {return _time;}
		}
		
		public double Fraction
		{
			set 
			{	
				if( _fraction == value)
					return;
				// The frame is truncated while the time stays exact: 0.337 of 100 frames over 2 s
				// gives frame 33 and time 0.674.
				if( value < 0 | value > 1 )
					throw new ArgumentOutOfRangeException("Fraction");
				_fraction = value;
				_frame = (int)(_fraction * _frameCount);
				_time = _fraction * _duration;
				SetPropertyChanged(this,MethodInfo.GetCurrentMethod());
			}
			
			get {return _fraction;}
		}


		EventSource	_source = EventSource.Manual; 
		EventType _type	= EventType.Single;
		string _units = "";
		float _val = 0;
		Kinematics _kinematics;
		ClueParameter _parameter;
		/// <summary>
		/// The defaults, 2 seconds over 100 frames starting at frame 0, agree with each other, so
		/// the setters can derive values before any owner is attached.
		/// </summary>
		double _duration = 2;
		int _frameCount = 100;
		int _frame = 0;
		double _time = 0;
		double _fraction = 0;


		public Event()
		{
			InitializeEvent();
		}
	
		public Event(BusinessObject parent)
		{
			InitializeEvent();
			Parent = parent;
		}

		public Event(XmlElement elem)
		{
			InitializeEvent();
			XmlElement = elem;
		}

		private void InitializeEvent()
		{
			_xmlElementName = "p:event";
			_name = "Event";
		}

		public override void Refresh()
		{
			// This overrides the fraction and time that LoadFromXml read, recomputing them from
			// the frame.
			_fraction = (double)_frame / (double)_frameCount;
			_time = _fraction * _duration;
			RefreshDescription();
			RefreshThumbnail();
		}

		private void RefreshDescription()
		{
		}

		private void RefreshThumbnail()
		{
			// create a thumbnail image corresponding to this event

			if(XmlElement == null)
				return;
			
			// find the corresponding view
			
			string xpath = "ancestor::p:view";
			// The nearest view ancestor is tried first, then a view directly under the dortebex3d
			// ancestor. If neither exists, or if Picture.Get yields no element, nothing is
			// appended.
			XmlElement view = XmlProcessor.SelectSingleElement(XmlElement,xpath);
			if(view == null)
				{
					xpath = "ancestor::p:dortebex3d/p:view";
					view = XmlProcessor.SelectSingleElement(XmlElement,xpath);
				}
			if(view == null)
				return;

			// create the picture
			
			View v = new View(view);
			Picture pic = Picture.Get(v,this);
			if(pic.XmlElement == null)
				return;

			// add the image to this event
			
			XmlElement.AppendChild(pic.XmlElement);
		}

		protected override void LoadFromXml()
		{
			// Fields are assigned directly, which bypasses the setters' range checks and change
			// notifications. Frame count and duration are not read here; they come from the owner.
			base.LoadFromXml();
			
			_fraction = Parser.ToDouble(GetAttribute("fraction"));
			_frame = Parser.ToInt32(GetAttribute("frame"));
			_time = Parser.ToDouble(GetAttribute("time"));
			_units = GetAttribute("units");
			_val = Parser.ToFloat(GetAttribute("value"));
			
			string attr = GetAttribute("parameter");
			// An empty parameter, source or type attribute keeps the default. Enum.Parse throws if
			// the text is not a member name.
			if(attr != "")
				_parameter = Clue.StringToParameter(attr);

			attr = GetAttribute("source");
			if(attr != "")
				_source = (EventSource)Enum.Parse(typeof(EventSource),attr);

			attr = GetAttribute("type");
			if(attr != "")
				_type = (EventType)Enum.Parse(typeof(EventType),attr);
		}

		protected override void SaveToXml()
		{
			base.SaveToXml();

			// Values are written through the public getters, so all three views of the position
			// are stored together.
			SetAttribute("fraction",Fraction);
			SetAttribute("frame",Frame);
			SetAttribute("parameter",Parameter);
			SetAttribute("time",Time);
			SetAttribute("units",Units);
			SetAttribute("value",Value);
			SetAttribute("source",Source.ToString());
			SetAttribute("type",Type.ToString());
		}

		public override string ToString()
		{
			return string.Format("Event {0} at {1}s",Frame, Time);
		}

		public override int CompareTo(object obj)
		{
			int result = 0;
			// Events are ordered by frame alone, so two events on one frame compare equal. Any
			// argument that is not an Event throws on the cast.
			Event e = (Event)obj;
			if(Frame < e.Frame)
				result = -1;
			if(Frame > e.Frame)
				result = 1;
			return result; 
		}
	}
}
