/*
 * Loads the motion data of one .3d file, with its .cf sibling and up to six numbered view files,
 * and keeps an XML analysis element in step with it. Instances are shared through a static cache
 * keyed by file path, so every p:dortebex3d element that resolves to the same file gets the same
 * object, and each lookup reassigns its XmlElement. The constructor fetches and parses the files.
 * LoadFromXml reads attributes, display hints and the event, picture and clue collections from the
 * element, and SaveToXml, Refresh and the event-collection handler write them back. Capture and
 * digitizing run external programs fed by an instructions file built from a clone of the element,
 * and the other methods derive screen projections, displacements, velocities, angles and their
 * derivatives from per-point, per-frame data.
 */
using System;

using System.IO;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using System.Xml;
using System.Xml.XPath;

using System.Diagnostics;
using System.Reflection;

using com.taldaza.Common;

namespace com.taldaza.Wizard
{
	/// <summary>
	/// Key holds the file uri this instance was built for. XmlElement is the bound analysis
	/// element. GetHint, SetHint, SetAttribute, SelectOrCreateChildElement and SetPropertyChanged,
	/// used below, come from BusinessObject.
	/// </summary>
	public class Kinematics : BusinessObject
	{
		//This value determines at which index different parameters can be found in chart.controlpoints
		public const int DISPLACEMENT = 0;
		public const int POSITION = 1;
		public const int VELOCITY = 2;
		public const int ACCELERATION = 3;
	
		/// <summary>
		/// View files are numbered 1 to this count through the extensions .1t to .6t, and the same
		/// bound limits the p:view elements written in SaveToXmlViews.
		/// </summary>
		public const int MAXVIEWCOUNT = 6;

		public const int D3 = 0;
		public const int X = 1;
		public const int Y = 2;
		public const int Z = 3;
		

		#region Static methods

		/// <summary>
		/// Shared by all instances and keyed by the uri passed to GetKinematics(string). Entries
		/// are plain Kinematics objects, so one file yields one object for the whole process until
		/// the cache is cleared.
		/// </summary>
		private static Hashtable _cache = new Hashtable();

		/// <summary>
		/// Returns null when elem is null or has no p:dortebex3d ancestor-or-self. Otherwise the
		/// root's full path selects the cached instance.
		/// </summary>
		public static Kinematics GetKinematics(XmlElement elem)
		{
			if (elem == null)
				return null;
			//
			XmlElement elemRoot = XmlProcessor.SelectSingleElement(elem, "ancestor-or-self::p:dortebex3d");
			if (elemRoot == null)
				return null;
			//
			string filename = Global.FileManager.GetFullPath(elemRoot);
			// Two elements under the same root, or under different roots naming the same file,
			// both land on this one cached instance.
			Kinematics kinematics = GetKinematics(filename);
			// The element passed in, not the root, becomes XmlElement, so whichever caller looked
			// the instance up last owns the binding.
			if (kinematics != null)
				kinematics.XmlElement = elem;
			return kinematics;
		}

		/// <summary>
		/// An empty uri gives null. A cache miss constructs the instance, which downloads and
		/// parses the files while the lock is held, so concurrent first lookups of the same uri
		/// cannot build two objects.
		/// </summary>
		public static Kinematics GetKinematics(string uri)
		{
			if (uri.Equals(string.Empty))
				return null;

			Kinematics kinematics = null;
			lock (_cache)
			{
				if (_cache.ContainsKey(uri))
				{
					kinematics = (Kinematics)_cache[uri];
					// Only a cache hit refreshes the access time. A new instance keeps whatever
					// its constructor or base class set.
					kinematics.DateTimeLastAccessed = DateTime.Now;
				}
				else
				{
					kinematics = new Kinematics(uri);
					AddToCache(uri, kinematics);
				}
			}
			return kinematics;
		}

		/// <summary>
		/// The cache is emptied wholesale rather than trimmed. With 26 entries the next add clears
		/// it and leaves 1, so at most 26 are ever held. GetKinematics calls this inside its lock.
		/// </summary>
		public static void AddToCache(string key, object o)
		{
			if (_cache.Count > 25)
				ClearCache();
			_cache.Add(key, o);
		}

		public static void ClearCache()
		{
			_cache.Clear();
		}

		#endregion

		
		VideoCapture _videocapture;
		public VideoCapture VideoCapture
		{
			get { return _videocapture; }
		}


		Filter _filter;
		public Filter Filter
		{
			get { return _filter; }
		}


		Sequence _sequence;
		public Sequence Sequence
		{
			get { return _sequence; }
		}

		/// <summary>
		/// Filled by LoadFromXml (and name also by InitializeKinematics), and read when writing the
		/// capture, sequence and view elements and when building capture video paths.
		/// </summary>
		private string name;
		private string avipath;
		private string temppath;
		private string code;
		private string calbase;


		EventCollection _eventcollection = new EventCollection();
		// The p:dortebex3d element whose events the collection holds, and whether they are loading.
		XmlElement _xmlEvents;
		bool _loadingEvents;
		public EventCollection EventCollection
		{
			get { return _eventcollection; }
		}
	
		PictureCollection _picturecollection = new PictureCollection();
		public PictureCollection PictureCollection 
		{
			get { return _picturecollection; }
		}

		ClueCollection _cluecollection = new ClueCollection();
		public ClueCollection ClueCollection 
		{
			get { return _cluecollection; }
		}
	
		ViewCollection _viewcollection = new ViewCollection();
		public ViewCollection ViewCollection 
		{
			get { return _viewcollection; }
		}

		/// <summary>
		/// Each setter returns early on an equal value, so SetPropertyChanged fires only on a real
		/// change. The constructor and LoadFromXml hints, by contrast, write the fields directly
		/// and raise nothing.
		/// </summary>
		int _cameras = 1;
		public int CamerasSpecified
		{
			set 
			{ 
				if (_cameras == value) 
					return;
				_cameras = value; 
				SetPropertyChanged(this, MethodBase.GetCurrentMethod());
			}
			get { return _cameras; }
		}
	
		float _durationactivity = 10F;
		public float DurationActivity
		{
			set
			{
				if (_durationactivity == value)
					return;
				_durationactivity = value;
				SetPropertyChanged(this, MethodBase.GetCurrentMethod());
			}
			get { return _durationactivity; }
		}

		float _durationcalibration = 1F;
		public float DurationCalibration
		{
			set
			{
				if (_durationcalibration == value)
					return;
				_durationcalibration = value;
				SetPropertyChanged(this, MethodBase.GetCurrentMethod());
			}
			get { return _durationcalibration; }
		}



		Color _color = Color.Red;
		/// <summary>
		/// Category and Description group and label these properties when the object is shown in a
		/// PropertyGrid.
		/// </summary>
		[Category("Hints"), Description("Color")]
		public Color Color
		{
			set
			{
				if (_color == value)
					return;
				_color = value;
				SetPropertyChanged(this, MethodBase.GetCurrentMethod());
			}
			get { return _color; }
		}
	
		/// <summary>
		/// The initializer defaults of this block (visible false, opacity 0.7, widths 3) differ
		/// from the defaults LoadFromXml uses when a hint is missing (visible true, opacity 0.4,
		/// widths 1).
		/// </summary>
		bool _visible = false;
		[Category("Hints"), Description("Visible")]
		public bool Visible
		{
			set
			{
				if (_visible == value)
					return;
				_visible = value;
				SetPropertyChanged(this, MethodBase.GetCurrentMethod());
			}
			get { return _visible; }
		}
	
		float _opacity = 0.7F;
		[Category("Hints"), Description("Opacity")]
		public float Opacity
		{
			set
			{
				if (_opacity == value)
					return;
				_opacity = value;
				SetPropertyChanged(this, MethodBase.GetCurrentMethod());
			}
			get { return _opacity; }
		}

		bool _shadowvisible = true;
		[Category("Hints"), Description("Shadow Visible")]
		public bool ShadowVisible
		{
			set
			{
				if (_shadowvisible == value)
					return;
				_shadowvisible = value;
				SetPropertyChanged(this, MethodBase.GetCurrentMethod());
			}
			get { return _shadowvisible; }
		}

		Color _shadowcolor = Color.Black;
		[Category("Hints"), Description("Shadow color")]
		public Color ShadowColor 
		{ 
			set 
			{ 
				if (_shadowcolor == value)
					return;
				_shadowcolor = value;
				SetPropertyChanged(this, MethodBase.GetCurrentMethod());
			} 
			get { return _shadowcolor; } 
		}

		bool _eventsvisible = false;
		[Category("Hints"), Description("Events Visible")]
		public bool EventsVisible 
		{ 
			set 
			{ 
				if (_eventsvisible == value)
					return;
				_eventsvisible = value;
				SetPropertyChanged(this, MethodBase.GetCurrentMethod());
			} 
			get { return _eventsvisible; } 
		}

		Color _eventscolor = Color.Gold;
		[Category("Hints"), Description("Events color")]
		public Color EventsColor 
		{ 
			set 
			{
				if (_eventscolor == value)
					return;
				_eventscolor = value;
				SetPropertyChanged(this, MethodBase.GetCurrentMethod());
			} 
			get { return _eventscolor; } 
		}

		float _segmentwidth = 3;
		[Category("Hints"), Description("Segment width")]
		public float SegmentWidth 
		{ 
			set 
			{ 
				if (_segmentwidth == value)
					return;
				_segmentwidth = value;
				SetPropertyChanged(this, MethodBase.GetCurrentMethod());
			} 
			get { return _segmentwidth; } 
		}

		float _tracewidth = 3;
		[Category("Hints"), Description("Trace width")]
		public float TraceWidth
		{ 
			set 
			{ 
				if (_tracewidth == value)
					return;
				_tracewidth = value;
				SetPropertyChanged(this, MethodBase.GetCurrentMethod());
			} 
			get { return _tracewidth; }

		}





		/// <summary>
		/// These stay empty until DownloadFiles runs. Name reports "no data" while the .3d path is
		/// empty.
		/// </summary>
		string _pathLocal3D = string.Empty;
		string _pathLocalCf = string.Empty;
		/// <summary>
		/// These start as default-constructed objects. ReadDataFromFiles replaces them only when
		/// both local files exist.
		/// </summary>
		DORTEBEXFile3d _DortebexFile3d = new DORTEBEXFile3d();
		DORTEBEXFileCf _DortebexFileCf = new DORTEBEXFileCf();
		/// <summary>
		/// Keyed by the 1-based view number taken from the file extension, e.g. a ".2t" file is
		/// stored under key 2. Only views whose file exists locally are present.
		/// </summary>
		SortedList _DortebexFileViews = new SortedList();


		/// <summary>
		/// The handler is attached before the uri check, so even an instance without data writes
		/// event changes back once _xmlEvents is set.
		/// </summary>
		public Kinematics(string uri)
		{
			base.Key = uri;
			// Events changed in a list, on a slider or by an event source are written into the
			// analysis at once, so they are one set wherever they are shown.
			EventCollection.CollectionChanged += new CollectionChangedEventHandler(OnEventCollectionChanged);
			// A uri not ending in ".3d", compared case-insensitively, leaves the instance without
			// files or data.
			if (!IsValidFileUri(uri))
				return;
			//
			DownloadFiles();
			// This reads the local paths that DownloadFiles filled, so it has to come second.
			ReadDataFromFiles();
		}


		/// <summary>
		/// Only the extension is checked, so "RUN.3D" passes and "run.3d.bak" fails.
		/// </summary>
		private bool IsValidFileUri(string uri)
		{
			bool isValid = true;
			//
			//extensions
			if (!uri.ToLower().EndsWith(".3d"))
				isValid = false;
			//
			return isValid;
		}

		/// <summary>
		/// A failure fetching the .3d or .cf file propagates out of the constructor. Failures on
		/// view files are swallowed, since any of them may be absent.
		/// </summary>
		private void DownloadFiles()
		{
			// download .3d file
			_pathLocal3D = Global.FileManager.GetFileInfo(base.Key).FullName;
			//
			// download .cf file
			_pathLocalCf = Global.FileManager.GetFileInfo(Path.ChangeExtension(base.Key, ".cf")).FullName;
			//
			// download view files
			for(int i = 0; i < MAXVIEWCOUNT; i++)
			{
				try
				{
					// For a key "walk.3d" this asks for "walk.1t" through "walk.6t".
					string uri = Path.ChangeExtension(base.Key, String.Format(".{0}t", i + 1));
					Global.FileManager.GetFileInfo(uri);
				}
				catch
				{}
			}
		}

		private void ReadDataFromFiles()
		{
			// Both local files must exist. If either is missing, the file objects, joints and
			// views are left as they were.
			if (!File.Exists(_pathLocalCf))
				return;
			if (!File.Exists(_pathLocal3D))
				return;
			//
			// read the dortebex data from file
			_DortebexFileCf			= new DORTEBEXFileCf(_pathLocalCf);
			_DortebexFile3d		= new DORTEBEXFile3d(_pathLocal3D);
			//
			// attach data to joints
			for(int i = 0; i < Joints.Length; i++)
			{
				// Joint i takes row i of the .3d data, so the .cf joint order must match the point
				// order of the .3d file.
				Joints[i].Positions		= _DortebexFile3d.GetPointPositions(i);
				Joints[i].Velocities	= _DortebexFile3d.GetPointVelocities(i);
				Joints[i].Accelerations	= _DortebexFile3d.GetPointAccelerations(i);
			}
			//
			// make sure the segments can point to the joints
			for(int i = 0; i < Segments.Length; i++)
			{
				// The joint numbers stored on a segment are 1-based: JointNr1 = 1 links Joints[0].
				Segments[i].Joint1 = Joints[Segments[i].JointNr1 - 1];
				Segments[i].Joint2 = Joints[Segments[i].JointNr2 - 1];
			}
			//
			// load the views only if needed
			for (int i = 0; i < MAXVIEWCOUNT; i++)
			{
				try
				{
					int index = i + 1;
					// The view path is derived from the local .3d path, so only files that
					// DownloadFiles put beside it are found.
					string uri = Path.ChangeExtension(_pathLocal3D, String.Format(".{0}t", index));
					if (File.Exists(uri))
					{
						DORTEBEXFileView view = new DORTEBEXFileView(uri, _DortebexFileCf);
						// A view file that fails to parse is traced and skipped, and its number is
						// simply absent from the list.
						_DortebexFileViews.Add(index, view);
					}
				}
				catch(Exception exc)
				{
					Trace.WriteLine("Kinematics: " + exc.Message); 
				}
			}
			//
			this.EventCollection.Duration	= Duration;
			// The event collection takes the length of the recording from the parsed .3d file, so
			// this runs only after it has been read.
			this.EventCollection.FrameCount	= FrameCount;
		}

		//this method will initialize kinematics in the same way as the XmlElement sets it
		public void InitializeKinematics()
		{
			// These base fields are the ones binding to a p:dortebex3d element would set. Capture,
			// filter and sequence objects are fetched only if not already present, so repeated
			// calls keep the existing ones.
			_xmlElementName = "p:dortebex3d";
			_name = "Kinematics";
			name = Key;
			if (_videocapture == null)
				_videocapture = VideoCapture.Get(this);
			if (_filter == null)
				_filter	= Filter.Get(this);
			if (_sequence == null)
				_sequence	= Sequence.Get(this);
		}

		/// <summary>
		/// Each overload sets Parent before adding, so a handler reacting to the add already sees
		/// the owner.
		/// </summary>
		private void Add(Event ev)
		{
			ev.Parent = this;
			this.EventCollection.Add(ev);
		}
	
		private void Add(Picture picture)
		{
			picture.Parent = this;
			this.PictureCollection.Add(picture);
		}
	
		private void Add(Clue clue)
		{
			clue.Parent = this;
			this.ClueCollection.Add(clue);
		}
	
		private void Add(View view)
		{
			view.Parent = this;
			this.ViewCollection.Add(view);
		}

		/// <summary>
		/// Reads the bound element. Attribute values are applied only when non-empty, so a missing
		/// attribute keeps the current value. The collections are read from the p:dortebex3d root,
		/// which may differ from XmlElement.
		/// </summary>
		protected override void LoadFromXml()
		{
			// Capture videos and the .cf reference are written relative to the process's current
			// directory at load time, with a trailing backslash. The temporary video path comes
			// from a registry value and falls back to the system temp folder.
			avipath = Environment.CurrentDirectory + @"\";
			temppath = (string)new Registry().GetValue("PathTemporaryVideos", System.IO.Path.GetTempPath());

			// Written back unchanged by SaveToXml unless Digitize replaces it.
			val = base.XmlElement.GetAttribute("value");

			// cameras goes straight into the field without a change notification, while the two
			// durations below use their setters and notify on change.
			if (!base.XmlElement.GetAttribute("cameras").Equals(""))
				_cameras = Parser.ToInt32(base.XmlElement.GetAttribute("cameras"));	// CAMERAS
			//
			if (!base.XmlElement.GetAttribute("duration").Equals(""))
				DurationActivity = Parser.ToFloat(base.XmlElement.GetAttribute("duration"));	// DURATION
			//
			if (!base.XmlElement.GetAttribute("calduration").Equals(""))
				DurationCalibration = Parser.ToFloat(base.XmlElement.GetAttribute("calduration"));	// CALDURATION
			//
			code = base.XmlElement.GetAttribute("id").ToLower().Replace(".3d", "");
			name = base.XmlElement.GetAttribute("name");
			// For an id "Walk.3D", code is "walk" and calbase "walk.cal".
			calbase = code + ".cal";

			// hints
			_color				= ColorManager.FromString(base.GetHint("color",				ColorManager.ToString(Color.Red)));	// OBSERVED COLOR
			//
			_visible			= Parser.ToBoolean(base.GetHint("visible",					true));								// OBSERVED VISIBLE
			//
			_opacity			= Parser.ToFloat(base.GetHint("opacity",					0.4F));								// OBSERVED OPACITY
			//
			_shadowvisible		= Parser.ToBoolean(base.GetHint("shadow-visible",			true));								// SHADOW VISIBLE
			// Hints are stored in the fields directly, so loading raises no property-change
			// notifications.
			_shadowcolor		= ColorManager.FromString(base.GetHint("shadow-color",		ColorManager.ToString(Color.Black)));
			//
			_eventsvisible		= Parser.ToBoolean(base.GetHint("events-visible",			false));
			_eventscolor		= ColorManager.FromString(base.GetHint("events-color",		ColorManager.ToString(Color.Gold)));
			//
			_segmentwidth		= Parser.ToFloat(base.GetHint("segment-width",				1F));								// OBSERVED SEGMENT THICKNESS
			_tracewidth			= Parser.ToFloat(base.GetHint("trace-width",				1F));								// OBSERVED TRACE THICKNESS

			// Events, pictures and clues always come from the root element, even when XmlElement
			// is a descendant of it.
			XmlElement xmlKinematics = XmlProcessor.SelectSingleElement(base.XmlElement, "ancestor-or-self::p:dortebex3d");


			//load collections of events, pictures and clues
			LoadCollectionsFromXml(xmlKinematics);
		}

		/// <summary>
		/// Events load first. Pictures and clues keep any collection already filled, which matters
		/// because one cached instance serves every element of the same file.
		/// </summary>
		private void LoadCollectionsFromXml(XmlElement xmlKinematics)
		{
			LoadEventCollectionFromXml(xmlKinematics);
			LoadPictureCollectionFromXml(xmlKinematics);
			LoadClueCollectionFromXml(xmlKinematics);
		}

		private void LoadEventCollectionFromXml(XmlElement xmlKinematics)
		{
			// The events load once for each element, so repeated LoadFromXml calls do not duplicate
			// them; another analysis of the same file gets its own events. A listener that asks for
			// the kinematics while they load gets the events as far as they are loaded.
			if (_loadingEvents || xmlKinematics == _xmlEvents)
				return;
			// _xmlEvents is recorded before loading, so a load that throws is not retried for the
			// same element. The finally block makes sure the loading flag never stays set.
			_xmlEvents = xmlKinematics;
			_loadingEvents = true;
			try
			{
				// Clear and each Add raise CollectionChanged. The loading flag keeps
				// OnEventCollectionChanged from rewriting the XML halfway through reading it.
				this.EventCollection.Clear();
				// Only direct children are read, matching what SaveCollectionsToXml writes.
				XPathNodeIterator xpni = XmlProcessor.GetXPathNodeIterator(xmlKinematics, "child::p:event");
				while (xpni.MoveNext())
				{
					XmlElement xmlEvent = XmlProcessor.GetCurrentElement(xpni);
					Event ev = new Event(xmlEvent);
					ev.Kinematics = this;
					Add(ev);
				}
			}
			finally
			{
				_loadingEvents = false;
			}
		}

		/// <summary>
		/// Each change outside loading rewrites every p:event child at once. Nothing is written
		/// before the events have been bound to an element.
		/// </summary>
		private void OnEventCollectionChanged(object sender, CollectionEventArgs e)
		{
			if (_xmlEvents != null && !_loadingEvents)
				SaveCollectionsToXml();
		}
		
		/// <summary>
		/// Once any picture is held, later loads from other elements add none. descendant:: also
		/// finds pictures nested at any depth below the root.
		/// </summary>
		private void LoadPictureCollectionFromXml(XmlElement xmlKinematics)
		{
			if (this.PictureCollection.Count > 0)
				return;
			XPathNodeIterator xpni = XmlProcessor.GetXPathNodeIterator(xmlKinematics, "descendant::p:picture");
			while (xpni.MoveNext())
			{
				XmlElement xmlPicture = XmlProcessor.GetCurrentElement(xpni);
				Add(Picture.Get(xmlPicture));
			}
		}

		/// <summary>
		/// Same rule as pictures: the first non-empty load wins and nested clues are included.
		/// </summary>
		private void LoadClueCollectionFromXml(XmlElement xmlKinematics)
		{
			if (this.ClueCollection.Count > 0)
				return;
			XPathNodeIterator xpni = XmlProcessor.GetXPathNodeIterator(xmlKinematics, "descendant::p:clue");
			while (xpni.MoveNext())
			{
				XmlElement xmlClue = XmlProcessor.GetCurrentElement(xpni);
				Add(Clue.Get(xmlClue));
			}
		}

		/// <summary>
		/// Same pattern for p:view elements: it loads only while the view collection is empty.
		/// </summary>
		private void LoadViewCollectionFromXml(XmlElement xmlKinematics)
		{
			if (this.ViewCollection.Count > 0)
				return;
			XPathNodeIterator xpni = XmlProcessor.GetXPathNodeIterator(xmlKinematics, "descendant::p:view");
			while(xpni.MoveNext())
			{
				XmlElement xmlView = XmlProcessor.GetCurrentElement(xpni);
				Add(View.Get(xmlView));
			}
		}

		/// <summary>
		/// actualframes and actualduration come from the parsed .3d file, while duration and
		/// calduration are the requested values. The events are rewritten last.
		/// </summary>
		protected override void SaveToXml()
		{
			base.SetAttribute	("value",			val);
			base.SetAttribute	("actualframes",	FrameCount);
			base.SetAttribute	("actualduration",	Duration);
			//
			base.SetAttribute	("cameras",			CamerasSpecified);
			base.SetAttribute	("duration",		DurationActivity);
			base.SetAttribute	("calduration",		DurationCalibration);
			//
			base.SetHint		("color", 			ColorManager.ToString(Color));											// OBSERVED COLOR
			//
			base.SetHint		("visible", 		Visible);																// OBSERVED VISIBLE
			//
			base.SetHint		("opacity",			Opacity);																// OBSERVED OPACITY
			//
			base.SetHint		("shadow-visible",	ShadowVisible);															// SHADOW VISIBLE
			base.SetHint		("shadow-color",	ColorManager.ToString(ShadowColor));									// SHADOW COLOR
			//
			base.SetHint		("events-visible",	EventsVisible);															// EVENTS VISIBLE
			base.SetHint		("events-color",	ColorManager.ToString(EventsColor));									// EVENTS COLOR
			//
			base.SetHint		("segment-width",	SegmentWidth);															// OBSERVED SEGMENT THICKNESS
			base.SetHint		("trace-width",		TraceWidth);															// OBSERVED TRACE THICKNESS

			//
			SaveCollectionsToXml();
		}

		/// <summary>
		/// Writes the events as LoadEventCollectionFromXml reads them back: one child p:event of the
		/// p:dortebex3d element for each event the collection holds, in its own element when it has
		/// one there, in a new one otherwise (events added on the slider, by Repeat or Spread).
		/// Elements of events no longer held are removed.
		/// </summary>
		private void SaveCollectionsToXml()
		{
			// Events are written under the element they were loaded from, not under XmlElement.
			XmlElement xmlKinematics = _xmlEvents;
			// The elements are gathered before removal because removing children while the XPath
			// iterator walks them would disturb the iteration.
			ArrayList xmlEvents = new ArrayList();
			XPathNodeIterator xpni = XmlProcessor.GetXPathNodeIterator(xmlKinematics, "child::p:event");
			while (xpni.MoveNext())
				xmlEvents.Add(XmlProcessor.GetCurrentElement(xpni));
			foreach (XmlElement xmlEvent in xmlEvents)
				xmlKinematics.RemoveChild(xmlEvent);
			foreach (Event ev in EventCollection)
			{
				// An event keeps its element only if that element was a child just removed here.
				// An event whose element sits elsewhere gets a new one, so each held event ends up
				// as exactly one child, in collection order.
				XmlElement xmlEvent = xmlEvents.Contains(ev.XmlElement) ? ev.XmlElement : XmlProcessor.CreateElement(xmlKinematics, "p:event");
				ev.Save(xmlEvent);
				xmlKinematics.AppendChild(xmlEvent);
			}
		}

		/// <summary>
		/// SaveToXmlViews may raise CamerasSpecified, which the capture element has already written
		/// with the earlier value by then.
		/// </summary>
		public override void Refresh()
		{
			SaveToXmlCapture();
			SaveToXmlSequence();
			SaveToXmlViews();
			SaveToXmlClues();
		}

		private void SaveToXmlCapture()
		{
			string method = "SaveToXmlCapture()";
			Global.Trace(this, method);

			//
			XmlElement xmlCapture = SelectOrCreateChildElement("p:capture");
			// SelectOrCreateChildElement reuses an existing p:capture child, so repeated refreshes
			// overwrite attributes rather than add elements.
			xmlCapture.SetAttribute("base", code);
			xmlCapture.SetAttribute("cameras", CamerasSpecified.ToString());
			// Durations are written with two decimals, e.g. 10 becomes "10.00".
			xmlCapture.SetAttribute("duration", DurationActivity.ToString("F2"));
			xmlCapture.SetAttribute("calbase", calbase);
			xmlCapture.SetAttribute("calduration", DurationCalibration.ToString("F2"));
			xmlCapture.SetAttribute("avipath", avipath);
			xmlCapture.SetAttribute("temppath", temppath);
		}

		private void SaveToXmlSequence()
		{
			string method = "SaveToXmlSequence()";
			Global.Trace(this, method);

			XmlElement xmlSequence = SelectOrCreateChildElement("p:sequence");
			xmlSequence.SetAttribute("name", name);
			// With code "walk" this is the load-time current directory followed by "walk.cf".
			xmlSequence.SetAttribute("cf", avipath + code + ".cf");
		}

		private void SaveToXmlViews()
		{
			Global.Trace(this, "SaveToXmlViews()");

			//
			for (int i = 0; i < Kinematics.MAXVIEWCOUNT; i++)
			{
				// CamerasSpecified is raised to at least the number of loaded view files, e.g. 2
				// specified and 3 view files gives 3. Cameras 1 to 3 then get p:view elements and
				// cameras 4 to 6 lose any they had.
				int cam = i + 1;
				//
				string xpathView = String.Format("child::p:view[@camera='{0}']", cam);
				// The camera attribute identifies each view element, so one element per camera
				// number is kept.
				XmlElement xmlView = SelectSingleElement(xpathView);
				//
				CamerasSpecified = Math.Max(CamerasSpecified, _DortebexFileViews.Count);
				//
				if (cam <= CamerasSpecified)
				{
					if (xmlView == null)
					{
						// The new element is created in the context of XmlElement, so it carries
						// the same namespace prefix handling as the other p: elements.
						xmlView = XmlProcessor.CreateElement(this.XmlElement, "p:view");
						this.XmlElement.AppendChild(xmlView);
					}
					//
					xmlView.SetAttribute("name", "View " + cam);
					xmlView.SetAttribute("camera", cam.ToString());

					// Left empty unless a matching video is found, so File.Exists(video) below
					// fails and the default name is written.
					string video = string.Empty;
					//
					try
					{
						// This takes the view at position cam - 1 in key order. When fewer views
						// are loaded, the lookup throws and the catch below leaves video empty.
						DORTEBEXFileView view = (DORTEBEXFileView)_DortebexFileViews.GetByIndex(cam - 1);
						//
						FileInfo fi = new FileInfo(view.VideoFile);
						//
						if (File.Exists(fi.Name))
						{
							// Only the bare file name is tested and stored, so it resolves against
							// the current directory.
							video = fi.Name;
							xmlView.SetAttribute("video", video);
						}
					}
					catch
					{}

					// The default follows the capture naming, e.g. "walk.cam2.avi" under avipath.
					if (!File.Exists(video))
						xmlView.SetAttribute("video", avipath + code + ".cam" + cam + ".avi");
					//
					string calvideo = xmlView.GetAttribute("calvideo");
					// An existing calibration video is kept. Otherwise the default
					// "code.cal.camN.avi" is tried, then the last calibration video remembered for
					// that camera number in the application settings.
					if (!File.Exists(calvideo))
					{
						calvideo = avipath + code + ".cal.cam" + cam + ".avi";
						if (!File.Exists(calvideo)) 
							calvideo = Global.GetAppSetting(String.Format("LastCalibrationVideo{0}", cam));
					}
					xmlView.SetAttribute("calvideo", calvideo);
				}
				else
				{
					// Surplus view elements are removed from their own parent, which is XmlElement
					// since only child:: views are selected.
					if (xmlView != null) xmlView.ParentNode.RemoveChild(xmlView);
				}
			}
		}


		/// <summary>
		/// Only the first p:clue child is refreshed. Any failure is traced and does not stop the
		/// caller.
		/// </summary>
		private void SaveToXmlClues()
		{
			Global.Trace(this, "SaveToXmlClues()");
			//
			try
			{
				string xpathClue	= "child::p:clue";
				XmlElement xmlClue	= SelectSingleElement(xpathClue);
				if (xmlClue == null)
					return;
				//
				Clue clue = new Clue(xmlClue);
				// A fresh Clue wraps the element for this call only. It is not taken from or added
				// to ClueCollection.
				clue.Refresh();
				//
			}
			catch(Exception ex)
			{
				Global.Trace(ex);
			}
		}
	
		/// <summary>
		/// Builds one picture per view and event pair, e.g. 2 views and 3 events add 6. Nothing is
		/// cleared first, so a second call adds duplicates.
		/// </summary>
		private void RefreshPictureCollection()
		{
			foreach (View view in ViewCollection)
			{
				foreach(Event ev in EventCollection)
				{
					Picture picture = Picture.Get(view, ev);
					picture.Parent = this;
					PictureCollection.Add(picture);
				}
			}
		}

		/// <summary>
		/// The mode and the video paths are set before capturing because CreateInstructions clones
		/// XmlElement, so the external program sees them.
		/// </summary>
		public void CaptureActivity()
		{
			SetMode("data");
			//
			XPathNodeIterator xpni = XmlProcessor.GetXPathNodeIterator(base.XmlElement, "child::p:view");
			while (xpni.MoveNext())
			{
				XmlElement viewxml = (XmlElement)xpni.Current.UnderlyingObject;
				string camera = viewxml.GetAttribute("camera");
				string video = string.Format(@"{0}{1}.cam{2}.avi", avipath, code, camera);
				viewxml.SetAttribute("video", video);
			}
			// Blocks until the capture program exits.
			CaptureVideo();
		}

		/// <summary>
		/// Same flow as CaptureActivity, but for calibration videos.
		/// </summary>
		public void CaptureCalibration()
		{
			SetMode("calibration");
			//
			XPathNodeIterator xpni = XmlProcessor.GetXPathNodeIterator(base.XmlElement, "child::p:view");
			while (xpni.MoveNext())
			{
				XmlElement viewxml = (XmlElement)xpni.Current.UnderlyingObject;
				string camera = viewxml.GetAttribute("camera");
				string video = string.Format(@"{0}{1}.cal.cam{2}.avi", avipath, code, camera);
				viewxml.SetAttribute("calvideo", video);
				// The key uses the camera attribute, e.g. "LastCalibrationVideo2", which
				// SaveToXmlViews falls back on.
				Global.SetAppSetting("LastCalibrationVideo" + camera, video);
			}
			CaptureVideo();
		}

		/// <summary>
		/// Restores each view's calvideo from the remembered settings. A missing or empty setting
		/// leaves the attribute as it is.
		/// </summary>
		public void ResetAllCalibrationVideos()
		{
			XPathNodeIterator xpni = XmlProcessor.GetXPathNodeIterator(base.XmlElement, "child::p:view");
			while (xpni.MoveNext())
			{
				XmlElement viewxml = (XmlElement)xpni.Current.UnderlyingObject;
				// The key number is the view's 1-based position among the p:view children, not its
				// camera attribute, so it matches CaptureCalibration's keys only while views
				// appear in camera order.
				string appsetting = string.Format("LastCalibrationVideo{0}", xpni.CurrentPosition);
				string video = Global.GetAppSetting(appsetting);
				if (video != null && !video.Equals(string.Empty))
					viewxml.SetAttribute("calvideo", video);
			}
		}
	
		/// <summary>
		/// Stores each view's calvideo under the same position-based keys that
		/// ResetAllCalibrationVideos reads.
		/// </summary>
		public void SaveAllCalibrationVideos()
		{
			XPathNodeIterator xpni = XmlProcessor.GetXPathNodeIterator(base.XmlElement, "child::p:view");
			while (xpni.MoveNext())
			{
				XmlElement viewxml = (XmlElement)xpni.Current.UnderlyingObject;
				string appsetting = string.Format("LastCalibrationVideo{0}", xpni.CurrentPosition);
				Global.SetAppSetting(appsetting, viewxml.GetAttribute("calvideo"));
			}
		}

		/// <summary>
		/// Runs the digitizer synchronously. If it produced "code.3d" under avipath, that file name
		/// becomes the value attribute and the element is saved. Otherwise value is left unchanged.
		/// </summary>
		public void Digitize()
		{
			SetMode("automatic");
			//
			string path = Global.GetDORTEBEXInstallationPath();
			string exePath = path + "digi4_32.exe";
			ProcessStartInfo psi = new ProcessStartInfo(exePath);
			
			psi.Arguments = CreateInstructions();
			psi.WorkingDirectory = path;

			// The main form is repainted before the wait, since the UI thread is blocked until the
			// process ends.
			Global.FormMain.Refresh();

			Process p = Process.Start(psi);
			p.WaitForExit();

			string fileName = avipath + code + ".3d";
			if (File.Exists(fileName))
			{
				val = new FileInfo(fileName).Name;
				SaveToXml();
			}

		}

		/// <summary>
		/// Holds the value attribute: read in LoadFromXml, written in SaveToXml, and set to the
		/// produced file name by Digitize.
		/// </summary>
		private string val;

		/// <summary>
		/// Launches capdv.exe from the installation folder with the instructions file and waits for
		/// it to exit. It is used for both activity and calibration capture, and the mode attribute
		/// tells them apart.
		/// </summary>
		private void CaptureVideo()
		{
			string path = Global.GetDORTEBEXInstallationPath();
			string exePath = path + "capdv.exe";
			ProcessStartInfo psi = new ProcessStartInfo(exePath);
			
			psi.Arguments = CreateInstructions();
			psi.WorkingDirectory = path;

			Global.FormMain.Refresh();

			Process p = Process.Start(psi);
			p.WaitForExit();
		}

		/// <summary>
		/// Written on XmlElement, so it reaches the external program through the clone in
		/// CreateInstructions.
		/// </summary>
		private void SetMode(string mode)
		{
			base.XmlElement.SetAttribute("mode", mode);
		}

		/// <summary>
		/// Writes an XML instructions file and returns the command-line argument naming it. The
		/// file holds a p:protocol element with the subject's height and weight inputs, when
		/// present, and a full clone of XmlElement.
		/// </summary>
		private string CreateInstructions()
		{
			// The name is fixed, so each call overwrites the previous instructions file.
			string fileName = Path.GetTempPath() + "dortebex3d-instructions.xml";
			XmlTextWriter xtw = new XmlTextWriter(fileName, null);
			//
			xtw.Formatting = System.Xml.Formatting.Indented;
			xtw.WriteStartDocument();
			xtw.WriteComment("Generated by DORTEBEX/Wizard on " + DateTime.Today.ToLongDateString() + " at " + DateTime.Now.ToLongTimeString());
			//
			XmlElement elementp = XmlProcessor.CreateElement(base.XmlElement, "p:protocol");
			{
				// The leading // searches the whole document, and only the first match of each
				// type is copied.
				string xpath = "//p:input-numeric[@type='subject-height']";
				XmlNode n = XmlProcessor.SelectSingleNode(this.XmlElement, xpath);
				if (n != null) elementp.AppendChild(n.Clone());

				xpath = "//p:input-numeric[@type='subject-weight']";
				XmlNode n2 = XmlProcessor.SelectSingleNode(this.XmlElement, xpath);
				if (n2 != null) elementp.AppendChild(n2.Clone());
				//
				XmlElement element3d = (XmlElement)this.XmlElement.Clone();
				elementp.AppendChild(element3d);
				//
				xtw.WriteRaw(XmlProcessor.FormatXml(elementp.OuterXml));
			}
			//
			xtw.Flush();
			// The writer is closed before the optional form opens the file. The returned argument
			// quotes the path so a temp folder with spaces stays one argument.
			xtw.Close();
			//
			if (Parser.ToBoolean(Global.GetAppSetting("DataCollectionShowCommunicationSettings")))
			{
				// An application setting can show the written instructions in a form before the
				// external program starts.
				Forms.FormTemplate ft = new com.taldaza.Wizard.Forms.FormTemplate(fileName);
				Global.ShowForm(ft);
			}
			//
			return "xml=\"" + fileName + "\"";			
		}

		/// <summary>
		/// True only if every view has both an existing video and an existing calibration video.
		/// With no p:view children it returns true.
		/// </summary>
		public bool CheckVideoFiles()
		{
			bool retval = true;
			//
			XPathNodeIterator xpni = XmlProcessor.GetXPathNodeIterator(base.XmlElement, "child::p:view");
			while (xpni.MoveNext())
			{
				XmlElement viewxml = (XmlElement)xpni.Current.UnderlyingObject;
				//
				if (!File.Exists(viewxml.GetAttribute("video"))) 
					retval = false;
				//
				if (!File.Exists(viewxml.GetAttribute("calvideo"))) 
					retval = false;
			}
			return retval;
		}

		/// <summary>
		/// Point and segment lookups by name go to the parsed .cf file and reflect the last file
		/// read.
		/// </summary>
		public int GetPointIndex(string pointname)
		{
			return _DortebexFileCf.GetPointIndex(pointname);
		}


		public bool PointExists(string pointname)
		{
			return _DortebexFileCf.PointExists(pointname);
		}
	


	
		public int GetSegmentIndex(string segmentname)
		{
			return _DortebexFileCf.GetSegmentIndex(segmentname);
		}


		public bool SegmentExists(string segmentname)
		{
			return _DortebexFileCf.SegmentExists(segmentname);
		}



	
		/// <summary>
		/// viewindex is the 1-based view number. GetView throws if that view was not loaded.
		/// </summary>
		public PointF[] GetControlPointsDigitizedCoordinates(int viewindex, Size size)
		{
			return GetView(viewindex).GetControlPointsDigitizedCoordinates(size);
		}
	
		/// <summary>
		/// Projects every .cf control point through the view's DLT and scales it to size, giving
		/// one screen point per control point.
		/// </summary>
		public PointF[] GetControlPointsProjectedPositions(int viewindex, Size size)
		{
			DORTEBEXFileView _view = GetView(viewindex);
			//
			int npoints = _DortebexFileCf.ControlPoints.Length;
			PointF[] pf = new PointF[npoints];
			for (int i = 0; i < npoints; i++)
				pf[i] = _view.DLT.GetProjection(_DortebexFileCf.ControlPoints[i]).ToScreenUnits(size);
			//
			return pf;
		}




	
		/// <summary>
		/// The name-based overloads return null for an unknown point instead of throwing.
		/// </summary>
		public PointF[] GetPointDigitizedCoordinates(string pointname, int viewindex, Size size)
		{
			if (PointExists(pointname))
				return GetPointDigitizedCoordinates(_DortebexFileCf.GetPointIndex(pointname), viewindex, size);
			//
			return null;
		}
	
		public PointF[] GetPointDigitizedCoordinates(int pointindex, int viewindex, Size size)
		{
			return GetView(viewindex).GetPointDigitizedCoordinates(pointindex, size);
		}

		public PointF[] GetPointProjections(string pointname, int viewindex, Size size)
		{
			if (PointExists(pointname))
				return GetPointProjections(_DortebexFileCf.GetPointIndex(pointname), viewindex, size);
			//
			return null;
		}
	
		/// <summary>
		/// Positions is indexed by point first, then frame, so this projects the point's whole
		/// trajectory, one screen point per frame.
		/// </summary>
		public PointF[] GetPointProjections(int pointindex, int viewindex, Size size)
		{
			return GetPointProjections(Positions[pointindex], viewindex, size);
		}
	
		public PointF[] GetPointProjections(Point3f[] points, int viewindex, Size size)
		{
			return GetView(viewindex).GetProjections(points, size);
		}
	
		public PointF[] GetPointOnFloorProjections(string pointname, int viewindex, Size size)
		{
			if (PointExists(pointname))
				return GetPointOnFloorProjections(_DortebexFileCf.GetPointIndex(pointname), viewindex, size);
			//
			return null;
		}
	
		public PointF[] GetPointOnFloorProjections(int pointindex, int viewindex, Size size)
		{
			return GetPointOnFloorProjections(Positions[pointindex], viewindex, size);
		}
	
		/// <summary>
		/// Setting Y to 0 drops each point vertically onto the floor plane, e.g. (1.2, 0.9, 3.0)
		/// becomes (1.2, 0, 3.0).
		/// </summary>
		public PointF[] GetPointOnFloorProjections(Point3f[] points, int viewindex, Size size)
		{
			if (points == null)
				throw new ApplicationException("Points have not been properly initialized!");
			//
			Point3f[] groundpoints = new Point3f[points.Length];
			for (int i = 0; i < points.Length; i++)
			{
				Point3f p = points[i];
				groundpoints[i] = new Point3f(p.X, 0, p.Z);
			}
			//
			return GetPointProjections(groundpoints, viewindex, size);
		}
	
		/// <summary>
		/// Pairs each frame's projected point with its floor projection, giving one vertical line
		/// per frame.
		/// </summary>
		public PointF[][] GetPointToFloorProjections(string pointname, int viewindex, Size size)
		{
			if (!PointExists(pointname))
				return null;
			//
			PointF[] projs1 = GetPointProjections(pointname, viewindex, size);
			PointF[] projs2 = GetPointOnFloorProjections(pointname, viewindex, size);
			//
			return CreateSegments(projs1, projs2);
		}	
	
		public PointF[][] GetSegmentProjections(string pn1, string pn2, int viewindex, Size size)
		{
			// The non-short-circuit | checks both names. Either one missing gives null.
			if (!PointExists(pn1) | !PointExists(pn2))
				return null;
			//
			PointF[] projs1 = GetPointProjections(pn1, viewindex, size);
			PointF[] projs2 = GetPointProjections(pn2, viewindex, size);
			//
			return CreateSegments(projs1, projs2);
		}
	
		public PointF[] GetFramePointProjections(int frameindex, int viewindex, Size size)
		{
			// frameindex is clamped into range: with 100 frames, 150 becomes 99 and -3 becomes 0.
			DORTEBEXFileView view = GetView(viewindex);
			//
			frameindex = System.Math.Max(0, System.Math.Min(frameindex, FrameCount - 1));
			//
			PointF[] projs = new PointF[PointCount];
			for (int i = 0; i < PointCount; i++)
				projs[i] = view.GetProjection(Joints[i].Positions[frameindex]).ToScreenUnits(size);
			return projs;
		}
	
		/// <summary>
		/// One two-point line per segment, from its first joint to its second, at the clamped
		/// frame.
		/// </summary>
		public PointF[][] GetFrameSegmentProjections(int frameindex, int viewindex, Size size)
		{
			DORTEBEXFileView view = GetView(viewindex);
			//
			frameindex = System.Math.Max(0, System.Math.Min(frameindex, FrameCount - 1));
			//
			PointF[][] projs = new PointF[SegmentCount][];
            for (int i = 0; i < SegmentCount; i++)
			{
				projs[i] = new PointF[2];
				projs[i][0] = view.GetProjection(Segments[i].Joint1.Positions[frameindex]).ToScreenUnits(size);
				projs[i][1] = view.GetProjection(Segments[i].Joint2.Positions[frameindex]).ToScreenUnits(size);
			}
			return projs;
		}
	
		/// <summary>
		/// Same as GetFrameSegmentProjections, but both ends are first dropped to Y = 0 to draw the
		/// segment's shadow on the floor.
		/// </summary>
		public PointF[][] GetFrameSegmentOnFloorProjections(int frameindex, int viewindex, Size size)
		{
			DORTEBEXFileView view = GetView(viewindex);
			//
			frameindex = System.Math.Max(0, System.Math.Min(frameindex, FrameCount - 1));
			//
			PointF[][] projs = new PointF[SegmentCount][];
			for (int i = 0; i < SegmentCount; i++)
			{
				projs[i] = new PointF[2];
				//
				Point3f p3 = Segments[i].Joint1.Positions[frameindex];
				Point3f p0 = new Point3f(p3.X, 0, p3.Z);
				projs[i][0] = view.GetProjection(p0).ToScreenUnits(size);
				//
				p3 = Segments[i].Joint2.Positions[frameindex];
				p0 = new Point3f(p3.X, 0, p3.Z);
				projs[i][1] = view.GetProjection(p0).ToScreenUnits(size);
			}
			return projs;
		}
	
	
	
	
	
	
	
	
	
		/// <summary>
		/// Views are looked up by their 1-based number. An unloaded number throws instead of
		/// returning null.
		/// </summary>
		private DORTEBEXFileView GetView(int viewindex)
		{
			if (_DortebexFileViews == null)
				throw new ApplicationException("Views have not been properly initialized!");
			//
			if(!_DortebexFileViews.ContainsKey(viewindex))
				throw new ApplicationException("Specified view does not exist!");
			//
			return (DORTEBEXFileView)_DortebexFileViews[viewindex];
		}

		/// <summary>
		/// Zips two equal-length projection lists into two-point lines. Null input or differing
		/// lengths throw.
		/// </summary>
		private PointF[][] CreateSegments(PointF[] pf1, PointF[] pf2)
		{
			if (pf1 == null | pf2 == null)
				throw new ApplicationException("List of projections are not available");
			//
			if (pf1.Length != pf2.Length)
				throw new ApplicationException("List of projections appear to have different lengths");
			//
			PointF[][] projs = new PointF[pf1.Length][];
			for (int i = 0; i < pf1.Length; i++)
			{
				projs[i] = new PointF[2];
				projs[i][0] = pf1[i];
				projs[i][1] = pf2[i];
			}
			return projs;
		}
	
	
	
	
	



		public Point3f[] GetPointPositions(int pointindex)
		{
			return _DortebexFile3d.GetPointPositions(pointindex);
		}

		public Point3f[] GetPointPositions(string pointname)
		{
			return GetPointPositions(_DortebexFileCf.GetPointIndex(pointname));
		}

		/// <summary>
		/// Each frame is taken relative to frame 0, so entry 0 is always the zero vector. Frames
		/// beyond the point's data would throw.
		/// </summary>
		public Point3f[] GetPointDisplacements(string pointname)
		{
			//
			Point3f[] positions = new Point3f[FrameCount];
			//
			// get original positions
			Point3f[] poss = GetPointPositions(pointname);
			//
			// calculate displacements for each frame
			for (int i = 0; i < FrameCount; i++)
				positions[i] = poss[i].Sub(poss[0]);		// calculate displacements
			//
			return positions;
		}
	
		/// <summary>
		/// The magnitude of each displacement, e.g. (3, 4, 0) gives 5.
		/// </summary>
		public float[] GetPointDisplacements3D(string pointname)
		{
			//
			float[] displacements = new float[FrameCount];
			//
			Point3f[] poss = GetPointDisplacements(pointname);
			//
			for (int i = 0; i < FrameCount; i++)
			{
				Point3f d = poss[i];
				displacements[i] = d.Length;
			}
			//
			return displacements;
		}
	
		public Point3f[] GetPointVelocities(string pointname)
		{
			return _DortebexFile3d.GetPointVelocities(_DortebexFileCf.GetPointIndex(pointname));
		}

		/// <summary>
		/// The speed per frame is the length of each velocity vector.
		/// </summary>
		public float[] GetPointAbsoluteVelocities(string pointname)
		{
			float[] dt = new float[FrameCount];
			//
			Point3f[] velocities = GetPointVelocities(pointname);
			//
			for (int i = 0; i < FrameCount; i++)
			{
				Point3f v = velocities[i];
				dt[i] = v.Length;
			}
			//
			return dt;
		}

		/// <summary>
		/// Speeds are scaled by their global maximum, so the peak becomes 1. If any step throws,
		/// the fallback is a ramp i / FrameCount, e.g. 0, 0.25, 0.5, 0.75 for 4 frames. A zero
		/// maximum throws nothing in float division and yields NaN instead.
		/// </summary>
		public float[] GetPointRelativeVelocities(string pointname)
		{
			float[] dt = new float[FrameCount];
			//
			try
			{
				float[] absvelocities = GetPointAbsoluteVelocities(pointname);
				//
				float high = new DataProcessor(absvelocities, (float[])Time).GlobalMaximum();
				//
				for(int i = 0; i < FrameCount; i++)
					dt[i] = absvelocities[i] / high;
			}
			catch
			{
				for (int i = 0; i < FrameCount; i++)
					dt[i] = ((float)i/FrameCount);
			}
			//
			return dt;
		}
	
		public Point3f[] GetPointAccelerations(string pointname)
		{
			return _DortebexFile3d.GetPointAccelerations(_DortebexFileCf.GetPointIndex(pointname));
		}
	
		public float[] GetPointAbsoluteAccelerations(string pointname)
		{
			float[] dt = new float[FrameCount];
			//
			Point3f[] accelerations = GetPointAccelerations(pointname);
			//
			for (int i = 0; i < FrameCount; i++)
			{
				Point3f a = accelerations[i];
				dt[i] = a.Length;
			}
			//
			return dt;
		}
	
		/// <summary>
		/// Gives, per frame, the angle in degrees between the step from the previous frame and its
		/// horizontal part. The sign follows the vertical direction. Requires at least three
		/// frames.
		/// </summary>
		public float[] GetPointProjectionAngles(string pointname)
		{
			float[] angles = new float[FrameCount];
			//
			Point3f[] positions = GetPointPositions(pointname);
			//
			float[] relVelocities = GetPointRelativeVelocities(pointname);
			//
			for (int i = 1; i < FrameCount; i++)
			{
				// Below 1% of peak speed the direction of the step is noise, so the angle is set
				// to 0.
				if (relVelocities[i] < 0.01)
					angles[i] = 0;
				else
				{
					Point3f p = positions[i].Sub(positions[i-1]);
					Point3f p2 = new Point3f(p.X, 0, p.Z);
					angles[i] = p.AngleDegrees(p2);
					// A falling step gives a negative angle, so climbing and descending are told
					// apart.
					if (positions[i].Y - positions[i - 1].Y < 0)
						angles[i] = -angles[i];
				}
			}
			// Frame 0 has no previous step, so it is extrapolated linearly: angles of 10 and 14 at
			// frames 1 and 2 give 6.
			angles[0] = angles[1] - (angles[2] - angles[1]);
			return angles;
		}
	
		/// <summary>
		/// Per frame, the vector from point 2 to point 1. Its components keep the direction as well
		/// as the distance.
		/// </summary>
		public Point3f[] GetPointDistances(string pointname1, string pointname2)
		{
			Point3f[] points1 = GetPointPositions(pointname1);
			Point3f[] points2 = GetPointPositions(pointname2);
			Point3f[] dists = new Point3f[FrameCount];
			//
			for (int i = 0; i < FrameCount; i++)
				dists[i] = points1[i].Sub(points2[i]);					
			//
			return dists;
		}





		/// <summary>
		/// Gives, per frame, the angle of the vector from point 1 to point 2 against norm. 3D data
		/// uses the full spatial angle, other data AngleDegrees2D with lookat. Both trajectories
		/// are fetched again for every frame.
		/// </summary>
		public float[] GetSegmentAngles(string pointname1, string pointname2, Point3f norm, Point3f lookat)
		{
			float[] angles = new float[FrameCount];
			for (int i = 0; i < FrameCount; i++)
			{
				Point3f p1 = GetPointPositions(pointname1)[i];
				Point3f p2 = GetPointPositions(pointname2)[i];
				//
				Point3f p = p2.Sub(p1);
				if (Dimension == 3)
					angles[i] = p.AngleDegrees(norm);
				else
					angles[i] = p.AngleDegrees2D(norm, lookat);
			}
			return angles;
		}
		
		public float[] GetSegmentAngles(string pointName1, string pointName2, string norm, string lookat)
		{
			return GetSegmentAngles(pointName1, pointName2, new Point3f(norm), new Point3f(lookat));
		}

		/// <summary>
		/// The default reference is the Y axis, which the floor projections treat as vertical,
		/// viewed along negative Z.
		/// </summary>
		public float[] GetSegmentAngles(string pointName1, string pointName2)
		{
			Point3f norm	= new Point3f(0, 1, 0);
			Point3f lookat	= new Point3f(0, 0, -1);
			return GetSegmentAngles(pointName1, pointName2, norm, lookat);
		}

		/// <summary>
		/// Gives, per frame, the angle between the vectors p1 to p2 and p3 to p4, e.g. between two
		/// body segments, using the same 3D or 2D rule.
		/// </summary>
		public float[] GetSegmentAngles(string p1, string p2, string p3, string p4, Point3f lookat)
		{
			float[] angles = new float[FrameCount];
			for (int i = 0; i < FrameCount; i++)
			{
				Point3f a0 = GetPointPositions(p1)[i];
				Point3f a1 = GetPointPositions(p2)[i];
				Point3f a2 = GetPointPositions(p3)[i];
				Point3f a3 = GetPointPositions(p4)[i];
				Point3f p = a1.Sub(a0);
				Point3f q = a3.Sub(a2);
				if (Dimension == 3)
					angles[i] = p.AngleDegrees(q);
				else
					angles[i] = p.AngleDegrees2D(q, lookat);
			}
			return angles;
		}

		public float[] GetSegmentAnglesHorizon(string p1, string p2)
		{
			float[] angles = new float[FrameCount];
			for (int i = 0; i < FrameCount; i++)
			{
				Point3f a0 = GetPointPositions(p1)[i];
				Point3f a1 = GetPointPositions(p2)[i];
				Point3f p = a1.Sub(a0);
				Point3f q = new Point3f(a1.X, 0, a1.Z);
				angles[i] = p.AngleDegrees(q);
			}
			return angles;
		}

		/// <summary>
		/// Each angular velocity is the smoothed derivative of the matching angle overload, and
		/// each angular acceleration differentiates that again, so accelerations are smoothed
		/// twice.
		/// </summary>
		public float[] GetSegmentAngularVelocities(string	pointName1,	string	pointName2)
		{
			return GetDerivative(GetSegmentAngles(pointName1, pointName2));
		}

		public float[] GetSegmentAngularVelocities(string	pointName1,	string	pointName2, Point3f norm, Point3f lookAt)
		{
			return GetDerivative(GetSegmentAngles(pointName1, pointName2, norm, lookAt));
		}
	
		public float[] GetSegmentAngularVelocities(string pointName1, string pointName2, string norm, string lookAt)
		{
			return GetDerivative(GetSegmentAngles(pointName1, pointName2, norm, lookAt));
		}
	
		public float[] GetSegmentAngularVelocities(string p1, string p2, string p3, string p4, Point3f lookAt)
		{
			return GetDerivative(GetSegmentAngles(p1, p2, p3, p4, lookAt));
		}


		public float[] GetSegmentAngularAccelerations(string pointName1, string pointName2)
		{
			return GetDerivative(GetSegmentAngularVelocities(pointName1, pointName2));
		}

		public float[] GetSegmentAngularAccelerations(string pointName1, string pointName2, Point3f norm, Point3f lookAt)
		{
			return GetDerivative(GetSegmentAngularVelocities(pointName1, pointName2, norm, lookAt));
		}

		public float[] GetSegmentAngularAccelerations(string pointName1, string pointName2, string norm, string lookAt)
		{
			return GetDerivative(GetSegmentAngularVelocities(pointName1, pointName2, norm, lookAt));
		}

		public float[] GetSegmentAngularAccelerations(string p1, string p2, string p3, string p4, Point3f lookAt)
		{
			return GetDerivative(GetSegmentAngularVelocities(p1, p2, p3, p4, lookAt));
		}


		/// <summary>
		/// Smooths the data with a 5-sample moving average, then takes backward differences divided
		/// by a mean sample period. The result has the input's length and needs at least two
		/// samples.
		/// </summary>
		private float[] GetDerivative(float[] data)
		{
			// The period is the time span over the sample count: 100 samples from 0 to 0.99 give
			// 0.0099.
			float period = (Time[Time.Length - 1] - Time[0]) / Time.Length;
			float[] smoothedData = Filter.MovingAverage(data, 5);
			float[] dt = new float[data.Length];
			for (int j = 1; j < data.Length; j++)
				dt[j] = (smoothedData[j] - smoothedData[j - 1]) / period;
			// Frame 0 has no predecessor, so it copies frame 1's rate.
			dt[0] = dt[1];
			//			
			return dt;
		}



		public override string ToString()
		{
			return Name;
		}
	
		
		/// <summary>
		/// Shows the local .3d file name, or "Kinematics [no data]" when the uri was rejected and
		/// no path was set.
		/// </summary>
		public string Name
		{
			get
			{
				if (PathLocal3D != string.Empty)
					return (new FileInfo(PathLocal3D)).Name;
				else
					return "Kinematics [no data]";					
			}
		}
	
		/// <summary>
		/// The point and frame counts come from the .3d file, while joints, segments and control
		/// points come from the .cf file.
		/// </summary>
		public short PointCount
		{
			get { return _DortebexFile3d.PointCount; }
		}

		public short SegmentCount
		{
			get { return _DortebexFileCf.SegmentCount; }
		}
	
		public short FrameCount
		{
			get { return _DortebexFile3d.FrameCount; }
		}
	
		public Joint[] Joints
		{
			get { return _DortebexFileCf.Joints; }
		}
	
		public Segment[] Segments 
		{ 
			get { return _DortebexFileCf.Segments; } 
		}
	
		public string Unit
		{
			get { return _DortebexFileCf.Unit; }
		}
	
		public string Title
		{
			get { return _DortebexFileCf.Title; }
		}
	
		public float ScalingFactor
		{
			get { return _DortebexFileCf.ScalingFactor; }
		}

		public float[] Time
		{
			get { return _DortebexFile3d.Time; }
		}
	
		public Point3f[] ControlPoints
		{
			get { return _DortebexFileCf.ControlPoints; }
		}

		public short Dimension
		{
			get { return _DortebexFile3d.Dimension; }
		}
	
		/// <summary>
		/// The number of view files actually loaded, which can be lower than CamerasSpecified.
		/// </summary>
		public int Cameras
		{
			get { return _DortebexFileViews.Count; }
		}


		


		public float Duration
		{
			get { return _DortebexFile3d.Duration; }
		}

		/// <summary>
		/// NaN with no frames, e.g. 2.0 over 50 frames gives 0.04.
		/// </summary>
		public float AverageFrameDuration
		{
			get
			{
				if (FrameCount == 0)
					return float.NaN;
				else return Duration / FrameCount;
			}
		}
	
		public Point3f[][] PositionsRaw
		{
			get { return _DortebexFile3d.PositionsRaw; }
		}
	
		/// <summary>
		/// Indexed by point, then frame, as GetPointProjections(int, ...) uses them.
		/// </summary>
		public Point3f[][] Positions
		{
			get { return _DortebexFile3d.Positions; }
		}

		public Point3f[][] Velocities
		{
			get { return _DortebexFile3d.Velocities; }
		}
	
		public Point3f[][] Accelerations
		{
			get { return _DortebexFile3d.Accelerations; }
		}


		/// <summary>
		/// The extents across the recording, as computed by the parsed .3d file.
		/// </summary>
		public float XMin
		{
			get { return _DortebexFile3d.XMin; }
		}
	
		public float XMax
		{
			get { return _DortebexFile3d.XMax; }
		}

		public float YMin
		{
			get { return _DortebexFile3d.YMin; }
		}
	
		public float YMax
		{
			get { return _DortebexFile3d.YMax; }
		}
	
		public float ZMin
		{
			get { return _DortebexFile3d.ZMin; }
		}
	
		public float ZMax
		{
			get { return _DortebexFile3d.ZMax; }
		}
	
		/// <summary>
		/// The full local paths resolved by DownloadFiles, empty for a rejected uri.
		/// </summary>
		public string PathLocal3D
		{
			get	{ return _pathLocal3D; }
		}
	
		public string PathLocalCf
		{
			get	{ return _pathLocalCf; }
		}
	}
}
