/*
 * Turns one clue XML element into a derived time series read from a Kinematics object. Parameter
 * chooses the quantity (point position, velocity, acceleration, displacement, distance, or a
 * segment or projection angle), Component chooses X, Y, Z or magnitude, and P1–P4 name the points.
 * GetTimeSequence pulls raw values from Kinematics, and GetTimeSequenceSI scales metre-based ones,
 * caches them and fixes Minimum and Maximum. Those cached values then feed normalization,
 * per-frame sampling, the line and event plots, and a list view row. LoadFromXml and SaveToXml map
 * the definition and display hints onto the element. Refresh, which OnPropertyChanged calls, drops
 * the caches and rederives Mode and the unused point names from Parameter.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Drawing.Design;
using System.Xml;
using System.Xml.XPath;
using com.taldaza.Common;
using System.ComponentModel;
using scpl;
using System.Reflection;
using com.taldaza.Wizard.Controls;
using EnumConverter = com.taldaza.Common.EnumConverter;

#endregion

namespace com.taldaza.Wizard
{
	//#####################################################################
	/// <summary>
	/// The Clue class is used to generate a non-editable parameter time
	/// series which serves as a hint for the digitizing process.
	/// </summary>
	public class Clue : BusinessObject
	{
		#region Enumerators
		/// <summary>
		/// Definition of the series: what is measured, which component, and up to four point names.
		/// Refresh decides which of P2–P4 survive, based on Mode.
		/// </summary>
		private ClueParameter				_parameter		= ClueParameter.Position;
		private ClueComponent				_component		= ClueComponent.Magnitude;
		private string						_p1				= "";
		private string						_p2				= "";
		private string						_p3				= "";
		private string						_p4				= "";
		/// <summary>
		/// _vector is the reference direction for segment angles outside TwoSegmentToTwoSegment
		/// mode. _lookat is passed to every segment-angle call in both modes.
		/// </summary>
		private Point3f						_vector			= new Point3f(0, 1, 0);
		private Point3f						_lookat			= new Point3f(0, 0, -1);
		private bool						_autoevents			= false;
		private string						_maxname			= "";
		private string						_minname			= "";
		private ClueMode					_mode				= ClueMode.PointToPoint;
		/// <summary>
		/// Only GetTimeSequenceSI writes these, and GetTimeSequenceNormalized reads them.
		/// ResetCache leaves them alone, so they keep the last computed extremes until the SI
		/// series is computed again.
		/// </summary>
		private float						_max				= float.NaN;
		private float						_min				= float.NaN;
		private bool						_showVector			= false;
		//-------------------------------------------------------------------------
		//stores hint attributes
		private Color						_color				= Color.Red;
		private bool						_visible			= false;
		/// <summary>
		/// Kept in the 0–1 range, because GetPen multiplies it by 255 to get the alpha byte.
		/// </summary>
		private float						_opacity			= 0.7f;
		private bool						_shadowvisible		= true;
		private Color						_shadowcolor		= Color.Black;
		private bool						_projectionvisible	= false;
		private float						_segmentwidth		= 3.0f;
		private float						_tracewidth			= 3.0f;
		//-------------------------------------------------------------------------
		private EventCollection				_eventcollection	= new EventCollection();
		/// <summary>
		/// The Kinematics getter resolves this lazily from the XML element. ResetCache clears it
		/// only when an element exists to resolve it again.
		/// </summary>
		private Kinematics					_kinematics			= null;
		/// <summary>
		/// Cached SI series, returned to callers as this very array. Code that changes values
		/// clones it first, as GetLinePlotSI and GetTimeSequenceNormalized do.
		/// </summary>
		private float[]						_sequencesi			= null;
		/// <summary>
		/// Cached 0–1 copy of the SI series, built on first request and dropped by ResetCache.
		/// </summary>
		private float[]						_sequencenorm		= null;
		#endregion

		#region Constructor and Initialization
		public Clue()
		{
			InitializeClue();
		}

		public Clue(Kinematics kin)
		{
			InitializeClue();
			_kinematics = kin;
		}

		/// <summary>
		/// This is the only constructor that calls LoadFromXml, through the private InitializeClue
		/// overload. Clue(XmlElement) just attaches the element.
		/// </summary>
		public Clue(Kinematics kin, XmlElement elem)
		{
			InitializeClue();
			this.XmlElement = elem;
			InitializeClue(elem, kin);
		}
		
		public Clue(XmlElement elem)
		{
			InitializeClue();
			this.XmlElement = elem;
		}

		/// <summary>
		/// Every constructor runs this first, so the element name and default name are in place
		/// before any XML is attached or loaded.
		/// </summary>
		private void InitializeClue()
		{
			_xmlElementName = "p:clue";			// Set the default name of the XML element
			_name = "Clue";
		}
		#endregion

		#region Public
		/// <summary>
		/// Resolves an element that may be a reference into the clue it points to. A null element
		/// gives null rather than an exception.
		/// </summary>
		static public Clue Get(XmlElement elem)
		{
			if (elem == null) return null;
			string clueref = elem.GetAttribute("ref");
			// A non-empty ref attribute marks a reference. The XPath starts with //, so the
			// matching id is searched across the whole document: ref "a" finds the clue whose id
			// is "a".
			if (clueref != "")
			{
				string xp = string.Format("//p:clue[@id='{0}']",clueref);
				XmlElement e = XmlProcessor.SelectSingleElement(elem, xp);
				// A dangling reference throws instead of producing an empty clue.
				if (e == null) throw new System.ApplicationException(string.Format("Clue {0} cannot be found", clueref));
				return new Clue(e);
			}
			return new Clue(elem);
		}

		#region Properties
		/// <summary>
		/// The definition setters return early on an unchanged value, so SetPropertyChanged is
		/// reached only on a real change.
		/// </summary>
		[Category("Definition"),
		Description("Parameter")]
		public ClueParameter Parameter
		{
			get { return _parameter; }
			set
			{
				if (_parameter == value) return;
				_parameter = value;
				SetPropertyChanged(this, MethodInfo.GetCurrentMethod());
			}
		}

		[Category("Definition"),
		Description("Component")]
		public ClueComponent Component
		{
			get { return _component; }
			set
			{
				if (_component == value) return;
				_component = value;
				SetPropertyChanged(this, MethodInfo.GetCurrentMethod());
			}
		}

		[Category("Definition"),
		Description("Point name 1")]
		public string P1
		{
			get { return _p1; }
			set
			{
				if (_p1 == value) return;
				_p1 = value;
				SetPropertyChanged(this, MethodInfo.GetCurrentMethod());
			}
		}

		[Category("Definition"),
		Description("Point name 2 - used for angular parameters")]
		public string P2
		{
			get { return _p2; }
			set
			{
				if (_p2 == value) return;
				_p2 = value;
				SetPropertyChanged(this, MethodInfo.GetCurrentMethod());
			}
		}

		[Category("Definition"),
		Description("Point name 3 - used for angular parameters")]
		public string P3
		{
			get { return _p3; }
			set
			{
				if (_p3 == value) return;
				_p3 = value;
				SetPropertyChanged(this, MethodInfo.GetCurrentMethod());
			}
		}

		[Category("Definition"),
		Description("Point name 4 - used for angular parameters")]
		public string P4
		{
			get { return _p4; }
			set
			{
				if (_p4 == value) return;
				_p4 = value;
				SetPropertyChanged(this, MethodInfo.GetCurrentMethod());
			}
		}

		[Category("Definition"),
		Description("Reference vector")]
		public Point3f Vector
		{
			get { return _vector; }
			set
			{
				if (_vector == value) return;
				_vector = value;
				SetPropertyChanged(this, MethodInfo.GetCurrentMethod());
			}
		}

		[Category("Definition"),
		Description("Lookat vector")]
		public Point3f LookAt
		{
			get { return _lookat; }
			set
			{
				if (_lookat == value) return;
				_lookat = value;
				SetPropertyChanged(this, MethodInfo.GetCurrentMethod());
			}
		}

		[Category("Definition"),
		Description("Kinematics")]
		public Kinematics Kinematics
		{
			get
			{
				// With no Kinematics supplied, it is looked up from this clue's element on first
				// use and cached until ResetCache.
				if (_kinematics == null)
					_kinematics = Kinematics.GetKinematics(this.XmlElement);
				return _kinematics;
			}
			set
			{
				if (_kinematics == value) return;
				_kinematics = value;
				SetPropertyChanged(this, MethodInfo.GetCurrentMethod());
			}
		}

		[Category("Statistics"),
		Description("Events are generated for local maxima and minima")]
		public bool AutoEvents
		{
			get { return _autoevents; }
			set
			{
				if (_autoevents == value) return;
				_autoevents = value;
				SetPropertyChanged(this, MethodInfo.GetCurrentMethod());
			}
		}

		[Category("Statistics"),
		Description("Name used to identify a local maximum")]
		public string MaxName
		{
			get { return _maxname; }
			set
			{
				if (_maxname == value) return;
				_maxname = value;
				SetPropertyChanged(this, MethodInfo.GetCurrentMethod());
			}
		}

		[Category("Statistics"),
		Description("Name used to identify a local minimum")]
		public string MinName
		{
			get { return _minname; }
			set
			{
				if (_minname == value) return;
				_minname = value;
				SetPropertyChanged(this, MethodInfo.GetCurrentMethod());
			}
		}

		/// <summary>
		/// Read-only extremes of the SI series. They are meaningful only after GetTimeSequenceSI
		/// has run, which is why RefreshListViewItem calls it first.
		/// </summary>
		[Category("Statistics"),
		Description("Global maximum")]
		public float Maximum
		{
			get { return _max; }
		}

		[Category("Stats"),
		Description("Global minimum")]
		public float Minimum
		{
			get { return _min; }
		}

		/// <summary>
		/// Refresh overwrites this from Parameter for every parameter its switch lists, so a value
		/// set here lasts only for parameters that switch leaves alone.
		/// </summary>
		public ClueMode Mode
		{
			get { return _mode; }
			set
			{
				if (_mode == value) return;
				_mode = value;
				SetPropertyChanged(this, MethodInfo.GetCurrentMethod());
			}
		}

		//-------------------------------------------------------------------------
		/// <summary>
		/// Returns the units corresponding to the currently-selected parameter.
		/// </summary>
		public string Units
		{
			get
			{
				// The metre-based parameters (position and displacement in m, velocity,
				// acceleration, distance) match exactly those that ScaleUnits multiplies by
				// ScalingFactor. The angle family stays in degrees, unscaled.
				switch (this.Parameter)
				{
					case ClueParameter.Velocity:
						return "m/s";

					case ClueParameter.Acceleration:
						return "m/s²";

					case ClueParameter.SegmentAngle:
						return "degrees";

					case ClueParameter.ProjectionAngle:
						return "degrees";

					case ClueParameter.SegmentAngularVelocity:
						return "degrees/s";

					case ClueParameter.SegmentAngularAcceleration:
						return "degrees/s²";

					default:
						return "m";
				}
			}
		}

		public string Label
		{
			get
			{
				// Yields the description text of Parameter followed by the units: a velocity clue
				// gives its description plus " [m/s]".
				return EnumConverter.GetDescription(this.Parameter) + " [" + this.Units + "]";
			}
		}

		public string Title
		{
			get
			{
				string label = this.Description;
				string parameter = EnumConverter.GetDescription(this.Parameter);
				string component = EnumConverter.GetDescription(this.Component);
				// With Description "Knee", this gives "Knee - [ P C ]", where P and C are the
				// description texts of Parameter and Component.
				return string.Format("{0} - [ {1} {2} ]", label, parameter, component);
			}
		}

		public bool ShowPoint
		{
			// ShowPoint and ShowSegments are exact complements, both driven by Mode.
			get { return _mode == ClueMode.PointToPoint; }
		}

		public bool ShowSegments
		{
			get { return _mode != ClueMode.PointToPoint; }
		}

		public bool ShowVector
		{
			get { return _showVector; }
			set
			{
				if (_showVector == value) return;
				_showVector = value;
				SetPropertyChanged(this, MethodInfo.GetCurrentMethod());
			}
		}

		public bool ShowSegment2
		{
			// A second segment is shown only in four-point mode, and only while no reference
			// vector is shown.
			get { return _mode == ClueMode.TwoSegmentToTwoSegment && !ShowVector; }
		}

		[Category("Hints"),
		Description("Color")]
		public Color Color
		{
			get { return _color; }
			set
			{
				if (_color == value) return;
				_color = value;
				// The display hints raise PropertyChanged directly with the property name instead
				// of going through SetPropertyChanged.
				this.PropertyChanged(this, new PropertyChangedEventArgs("Color"));
			}
		}

		[Category("Hints"),
		Description("Visible")]
		public bool Visible
		{
			get { return _visible; }
			set
			{
				if (_visible == value) return;
				_visible = value;
				this.PropertyChanged(this, new PropertyChangedEventArgs("Visible"));
			}
		}

		[Category("Hints"),
		Description("Opacity")]
		public float Opacity
		{
			get { return _opacity; }
			set
			{
				if (_opacity == value) return;
				_opacity = value;
				this.PropertyChanged(this, new PropertyChangedEventArgs("Opacity"));
			}
		}

		[Category("Hints"),
		Description("Shadow visible")]
		public bool ShadowVisible
		{
			get { return _shadowvisible; }
			set
			{
				if (_shadowvisible == value) return;
				_shadowvisible = value;
				this.PropertyChanged(this, new PropertyChangedEventArgs("ShadowVisible"));
			}
		}

		[Category("Hints"),
		Description("Shadow color")]
		public Color ShadowColor
		{
			get { return _shadowcolor; }
			set
			{
				if (_shadowcolor == value) return;
				_shadowcolor = value;
				this.PropertyChanged(this, new PropertyChangedEventArgs("ShadowColor"));
			}
		}

		[Category("Hints"),
		Description("Projection visible")]
		public bool ProjectionVisible
		{
			get { return _projectionvisible; }
			set
			{
				if (_projectionvisible == value) return;
				_projectionvisible = value;
				this.PropertyChanged(this, new PropertyChangedEventArgs("ProjectionVisible"));
			}
		}

		[Category("Hints"),
		Description("Segment width")]
		public float SegmentWidth
		{
			get { return _segmentwidth; }
			set
			{
				if (_segmentwidth == value) return;
				_segmentwidth = value;
				this.PropertyChanged(this, new PropertyChangedEventArgs("SegmentWidth"));
			}
		}

		[Category("Hints"),
		Description("Trace width")]
		public float TraceWidth
		{
			get { return _tracewidth; }
			set
			{
				if (_tracewidth == value) return;
				_tracewidth = value;
				this.PropertyChanged(this, new PropertyChangedEventArgs("TraceWidth"));
			}
		}

		[Category("Statistics"),
		Description("Collection of events")]
		public EventCollection EventCollection
		{
			get { return _eventcollection; }
		}
		
		#endregion

		//-------------------------------------------------------------------------
		#region Parameter conversion methods

		static public ClueParameter StringToParameter(string parameter)
		{
			// Enum.Parse is case-sensitive here. Anything it rejects (null, empty or an unknown
			// name) falls back to Position, so a missing parameter attribute loads as Position.
			try
			{
				return (ClueParameter)Enum.Parse(typeof(ClueParameter), parameter);
			}
			catch
			{
				return ClueParameter.Position;
			}
		}

		public void SetParameter(string parameter)
		{
			this.Parameter = StringToParameter(parameter);
		}

		static public string ParameterToString(ClueParameter parameter)
		{
			// Enum.GetName returns null for a value not defined in ClueParameter.
			return Enum.GetName(typeof(ClueParameter), parameter);
		}

		/// <summary>
		/// Same fallback pattern as StringToParameter: an unparsable component becomes Magnitude.
		/// </summary>
		static public ClueComponent StringToComponent(string component)
		{
			try
			{
				return (ClueComponent)Enum.Parse(typeof(ClueComponent), component);
			}
			catch
			{
				return ClueComponent.Magnitude;
			}
		}

		public void SetComponent(string component)
		{
			this.Component = StringToComponent(component);
		}

		static public string ComponentToString(ClueComponent component)
		{
			return Enum.GetName(typeof(ClueComponent), component);
		}

		/// <summary>
		/// An unparsable mode becomes PointToPoint. Refresh may then replace it anyway, based on
		/// Parameter.
		/// </summary>
		static public ClueMode StringToMode(string mode)
		{
			try
			{
				return (ClueMode)Enum.Parse(typeof(ClueMode), mode);
			}
			catch
			{
				return ClueMode.PointToPoint;
			}
		}

		public void SetMode(string mode)
		{
			this.Mode = StringToMode(mode);
		}

		#endregion
		//-------------------------------------------------------------------------
		#region Data accessor methods

		public float GetValueSI(Event ev)
		{
			// A missing event reads as NaN, the same marker the series uses for missing samples.
			if (ev == null) return float.NaN;
			return GetValueSI(ev.Frame);
		}

		public float GetValueSI(int frame)
		{
			float[] seq = this.GetTimeSequenceSI();
			// The frame is clamped into the series. With 100 samples, frame 120 reads sample 99
			// and frame -3 reads sample 0.
			frame = Math.Min(frame, seq.Length-1);
			frame = Math.Max(frame, 0);
			return seq[frame];
		}

		public float GetValueSI(double frame)
		{
			// Linear interpolation between neighbouring frames. For frame 4.25, f is 4 and r is
			// 0.25, giving v4 + 0.25·(v5 − v4). At the last frame, f+1 is clamped, so the last
			// value comes back.
			int f = (int)Math.Floor(frame);
			float r = (float)(frame-Math.Floor(frame));
			return GetValueSI(f) + r * (GetValueSI(f+1) - GetValueSI(f));
		}
		public float[] GetTimeSequenceSI()
		{	
			// The first call does the work. Later calls return the cache until ResetCache clears
			// it.
			if (_sequencesi != null) return _sequencesi;

			_sequencesi = GetTimeSequence();
			
			// Only metre-based parameters are scaled. Angles come back from Kinematics already in
			// degrees and are kept as they are.
			if (ScaleUnits())
			{
				for (int i=0; i<_sequencesi.Length; i++)
				{
					_sequencesi[i] *= this.Kinematics.ScalingFactor;
				}
			}	

			// Minimum and Maximum stay NaN until the SI series has been computed once.
			_min = Statistics.Minimum(_sequencesi);
			_max = Statistics.Maximum(_sequencesi);

			return _sequencesi;
		}

		public float[] GetTimeSequenceNormalized()
		{
			if (_sequencenorm != null) return _sequencenorm;
			
			// Works on a copy, so the cached SI values stay untouched by normalization.
			_sequencenorm = (float[])this.GetTimeSequenceSI().Clone();

			for (int i=0; i<_sequencenorm.Length; i++)
			{
				// A constant series (max equal to min) would divide by zero, so every sample is
				// set to 1 instead.
				if (_max == _min)
				{
					_sequencenorm[i] = 1.0f;
				}
				else
				{
					// Min-max scaling into 0–1. With min 2 and max 6, a value of 5 becomes
					// (5−2)/(6−2) = 0.75.
					_sequencenorm[i] = (_sequencenorm[i]-_min)/(_max-_min);
				}
			}
			return _sequencenorm;
		}

		private bool ScaleUnits()
		{
			// Lists the parameters whose values are lengths or derivatives of length and so need
			// ScalingFactor. This list must stay in step with the metre cases of Units.
			return this.Parameter == ClueParameter.Position ||
				this.Parameter == ClueParameter.Velocity ||
				this.Parameter == ClueParameter.Acceleration ||
				this.Parameter == ClueParameter.Displacement ||
				this.Parameter == ClueParameter.DistanceBetweenTwoPoints;
		}

		private float[] GetTimeSequence()
		{	
			float[] seq;
			Point3f[] points = null;

			// Start with those that require custom methods
			switch (this.Parameter)
			{
				// Angle-type parameters already come back as one float per sample, so they skip
				// the component selection below.
				case ClueParameter.SegmentAngle:
					return GetSegmentAngles();

				case ClueParameter.SegmentAngularVelocity:
					return GetSegmentAngularVelocities();

				case ClueParameter.SegmentAngularAcceleration:
					return GetSegmentAngularAccelerations();

				case ClueParameter.ProjectionAngle:
					return this.Kinematics.GetPointProjectionAngles(this.P1);

				// Distance uses both P1 and P2. The remaining point parameters use P1 only.
				case ClueParameter.DistanceBetweenTwoPoints:
					points = this.Kinematics.GetPointDistances(this.P1, this.P2);
					break;
				
				case ClueParameter.Displacement:
					points = this.Kinematics.GetPointDisplacements(this.P1);
					break;

				case ClueParameter.Position:
					points = this.Kinematics.GetPointPositions(this.P1);
					break;

				case ClueParameter.Velocity:
					points = this.Kinematics.GetPointVelocities(this.P1);
					break;

				case ClueParameter.Acceleration:
					points = this.Kinematics.GetPointAccelerations(this.P1);
					break;

				default:
					// Not possible to arrive here
					break;
			}

			// Point-based parameters arrive here as one Point3f per sample. Component then picks a
			// coordinate or the length: (3, 4, 0) gives 5 for Magnitude.
			seq = new float[points.Length];

			for (int i=0; i<points.Length; i++)
			{
				switch (this.Component)
				{
					case ClueComponent.X:
						seq[i] = points[i].X;
						break;

					case ClueComponent.Y:
						seq[i] = points[i].Y;
						break;

					case ClueComponent.Z:
						seq[i] = points[i].Z;
						break;

					case ClueComponent.Magnitude:
						seq[i] = points[i].Length;
						break;

					// Any component outside X, Y, Z is read as magnitude.
					default:
						seq[i] = points[i].Length;
						break;
				}
			}

			return seq;
		}

		/// <summary>
		/// Writes the fields directly, skipping the per-property notifications, then raises a
		/// single "All" change. Mode and P2–P4 are not touched.
		/// </summary>
		public void SetProperties(string name, ClueParameter parameter, ClueComponent component, 
			string p1, Color color)
		{
			_name = name;
			_parameter = parameter;
			_component = component;
			_p1 = p1;
			_color = color;
			this.PropertyChanged(this, new PropertyChangedEventArgs("All"));
		}

		private float[] GetSegmentAngles()
		{
			// With four points, the angle is taken between segments P1–P2 and P3–P4. Otherwise
			// segment P1–P2 is measured against Vector.
			if (this.Mode == ClueMode.TwoSegmentToTwoSegment)
			{
				return this.Kinematics.GetSegmentAngles(P1, P2, P3, P4, LookAt);
			}
			else
			{
				return this.Kinematics.GetSegmentAngles(P1, P2, Vector, LookAt);
			}
		}

		private float[] GetSegmentAngularVelocities()
		{
			if (this.Mode == ClueMode.TwoSegmentToTwoSegment)
			{
				return this.Kinematics.GetSegmentAngularVelocities(P1, P2, P3, P4, LookAt);
			}
			else
			{
				return this.Kinematics.GetSegmentAngularVelocities(P1, P2, Vector, LookAt);
			}
		}

		private float[] GetSegmentAngularAccelerations()
		{
			if (this.Mode == ClueMode.TwoSegmentToTwoSegment)
			{
				return this.Kinematics.GetSegmentAngularAccelerations(P1, P2, P3, P4, LookAt);
			}
			else
			{
				return this.Kinematics.GetSegmentAngularAccelerations(P1, P2, Vector, LookAt);
			}
		}

		/// <summary>
		/// These projection helpers pass straight through to Kinematics for the given view index
		/// and image size.
		/// </summary>
		public PointF[] GetPointDigitizedCoordinates(string pointname, int viewindex, Size size)
		{
			return this.Kinematics.GetPointDigitizedCoordinates(pointname, viewindex, size);
		}
		public PointF[] GetPointProjections(string pointname, int viewindex, Size size)
		{
			return this.Kinematics.GetPointProjections(pointname, viewindex, size);
		}
		public PointF[] GetPointOnFloorProjections(string pointname, int viewindex, Size size)
		{
			return this.Kinematics.GetPointOnFloorProjections(pointname, viewindex, size);
		}
		public PointF[][] GetPointToFloorProjections(string pointname, int viewindex, Size size)
		{
			return this.Kinematics.GetPointToFloorProjections(pointname, viewindex, size);
		}
		public PointF[][] GetSegmentProjections(string pn1, string pn2, int viewindex, Size size)
		{
			// Segment projections exist only for parameters defined by two points. Point-only
			// parameters (position, velocity, acceleration, displacement) get null.
			switch (this.Parameter)
			{
				case ClueParameter.SegmentAngle:
					return this.Kinematics.GetSegmentProjections(pn1, pn2, viewindex, size);

				case ClueParameter.SegmentAngularVelocity:
					return this.Kinematics.GetSegmentProjections(pn1, pn2, viewindex, size);

				case ClueParameter.SegmentAngularAcceleration:
					return this.Kinematics.GetSegmentProjections(pn1, pn2, viewindex, size);

				case ClueParameter.ProjectionAngle:
					return this.Kinematics.GetSegmentProjections(pn1, pn2, viewindex, size);

				case ClueParameter.DistanceBetweenTwoPoints:
					return this.Kinematics.GetSegmentProjections(pn1, pn2, viewindex, size);

				default:
					return null;
			}
		}


		public LinePlot GetLinePlotSI()
		{
			float[] seq = (float[])GetTimeSequenceSI().Clone();
			for (int i=0; i<seq.Length; i++)
			{
				// NaN entries are replaced by zero in a copy, so the cached SI array used by
				// GetValueSI and normalization keeps them as missing.
				if (float.IsNaN(seq[i])) seq[i] = 0;
			}
			// X values come from Kinematics.Time and are paired with the series by index.
			LinePlot lp = new LinePlot(new ArrayAdapter(this.Kinematics.Time, seq));
			lp.Pen = GetPen();
			return lp;
		}

		public LinePlot GetLinePlot()
		{
			// Plots the raw series: not scaled to SI, not cached, and with any NaN values kept.
			LinePlot lp = new LinePlot(new ArrayAdapter(this.Kinematics.Time, GetTimeSequence()));
			lp.Pen = GetPen();
			return lp;
		}

		public Pen GetPen()
		{
			// Opacity 0.7 gives alpha 178.5, truncated to 178. Color.FromArgb throws if the result
			// falls outside 0–255.
			int alpha = (int)(255.0f * this.Opacity);
			Color col = Color.FromArgb(alpha, this.Color);
			return new Pen(col, this.TraceWidth);
		}

		public PointPlot GetPointPlotSI()
		{
			// Events are found through the document tree, so a clue without an element cannot plot
			// them.
			if (XmlElement == null) throw new ApplicationException("XmlElement not available for current clue");
			XmlElement eDoc = (XmlElement)XmlElement.ParentNode;
			PointPlot pp = null;
			// Selects every event element anywhere below the parent element, not only the children
			// of this clue.
			string xpath = "descendant::p:event";
			XPathNodeIterator xni = XmlProcessor.GetXPathNodeIterator(eDoc, xpath);
			// With no events, the method returns null rather than an empty plot.
			if (xni.Count > 0)
			{
				float[] timevals = new float[xni.Count];
				float[] datavals = new float[xni.Count];
				while (xni.MoveNext())
				{
					XmlElement e = (XmlElement)((IHasXmlNode)xni.Current).GetNode();
					Event ev = new Event(e);
					// CurrentPosition is 1-based after MoveNext, hence the −1 when filling the
					// arrays.
					timevals[xni.CurrentPosition-1] = (float)ev.Time;
					datavals[xni.CurrentPosition-1] = GetValueSI(ev.Frame);
				}
				// A missing or unrecognised marker setting leaves the default cross.
				MarkerType markertype = MarkerType.Cross_1;
				switch (Global.GetAppSetting("ChartEventMarkerType"))
				{
					case "Circle":
						markertype = MarkerType.Circle;
						break;

					case "Cross 1":
						markertype = MarkerType.Cross_1;
						break;

					case "Cross 2":
						markertype = MarkerType.Cross_2;
						break;

					case "Filled Circle":
						markertype = MarkerType.Filled_Circle;
						break;

					case "Filled Square":
						markertype = MarkerType.Filled_Square;
						break;

					case "Filled Triangle":
						markertype = MarkerType.Filled_Triangle;
						break;

					case "Square":
						markertype = MarkerType.Square;
						break;

					case "Triangle":
						markertype = MarkerType.Triangle;
						break;

					default:
						// do nothing
						break;
				}
				// Marker size and pen width come from application settings, converted through
				// Parser.
				int size = Parser.ToInt32(Global.GetAppSetting("ChartEventMarkerSize"));
				float thickness = Parser.ToFloat(Global.GetAppSetting("ChartEventMarkerWidth"));
				Marker mk = new Marker(markertype, size, new Pen(Color.Black, thickness));
				pp = new PointPlot(new ArrayAdapter(timevals, datavals), mk);
			}
			return pp;
		}
		#endregion

		//-------------------------------------------------------------------------
		#region IntegrationIntoListView

		public ListViewItem GetListViewItem()
		{
			ListViewItem item = new ListViewItem(this.Description);
			// Turned off so the per-cell colours set in RefreshListViewItem take effect.
			item.UseItemStyleForSubItems = false;
			item.Checked = this.Visible;
			item.ImageIndex = Global.IconFactory.GetGeneralImageIndex("point");
			// The row keeps a reference to its clue, so selection handlers can get back to it.
			item.Tag = this;
			// The item already holds sub-item 0 from its text. Seven more give indices 0–7, which
			// RefreshListViewItem fills.
			for (int i=0; i<7; i++)
			{
				item.SubItems.Add("");
			}
			RefreshListViewItem(item);
			return item;
		}

		public void RefreshListViewItem(ListViewItem item)
		{
			// Minimum and Maximum are set when the SI series is computed, so it is computed first.
			// A clue whose series cannot be computed (e.g. a segment angle still without P2) is
			// listed all the same, with NaN.
			try
			{
				this.GetTimeSequenceSI();
			}
			catch
			{
			}
			item.SubItems[0].Text = this.Description;
			item.SubItems[1].Text = Color.ToString();
			item.SubItems[2].Text = this.Parameter.ToString();
			item.SubItems[3].Text = Component.ToString();
			// If the series could not be computed, the extremes are NaN and display as such.
			item.SubItems[4].Text = Minimum.ToString("F2");
			item.SubItems[5].Text = Maximum.ToString("F2");
			item.SubItems[6].Text = this.Units;
			item.SubItems[7].Text = this.Kinematics.Key;
			// Column 1 gets the same fore and back colour, so it shows as a solid swatch of the
			// clue colour.
			item.SubItems[0].ForeColor = Color;
			item.SubItems[1].ForeColor = Color;
			item.SubItems[1].BackColor = Color;
		}
		#endregion

		#region Private
		/// <summary>
		/// Kinematics is set before LoadFromXml runs, so anything during loading that reads
		/// Kinematics sees the supplied object rather than a lookup.
		/// </summary>
		private void InitializeClue(XmlElement xmlElement, Kinematics kin)
		{
			_kinematics = kin;
			this.XmlElement = xmlElement;
			LoadFromXml();
		}
		#endregion

		#region Xml
		//---------------------------------------------------------------------
		protected override void LoadFromXml()
		{
			// Base attributes load first. Then the clue's own attributes are written to the fields
			// directly, with one "All" notification at the end.
			base.LoadFromXml();

			_autoevents = Parser.ToBoolean(this.GetAttribute("autoevents"));
			_maxname = this.GetAttribute("maxname");
			_minname = this.GetAttribute("minname");
			// Invalid or missing values fall back through the StringTo helpers to PointToPoint,
			// Position and Magnitude.
			_mode = StringToMode(this.GetAttribute("mode"));
			_parameter = StringToParameter(this.GetAttribute("parameter"));
			_component = StringToComponent(this.GetAttribute("component"));
			_p1 = this.GetAttribute("p1");
			_p2 = this.GetAttribute("p2");
			_p3 = this.GetAttribute("p3");
			_p4 = this.GetAttribute("p4");
			_vector = new Point3f(this.GetAttribute("vector"));
			_lookat = new Point3f(this.GetAttribute("lookat"));
			//---------------------------------------------------------------------
			//stores hint attributes
			_color = ColorManager.FromString(GetHint("color", ColorManager.ToString(Color.Red)));
			_visible = Parser.ToBoolean(GetHint("visible", false));
			_opacity = Parser.ToFloat(GetHint("opacity", 0.4f));
			_shadowvisible = Parser.ToBoolean(GetHint("shadow-visible", true));
			_shadowcolor = ColorManager.FromString(GetHint("shadow-color", ColorManager.ToString(Color.Black)));
			_projectionvisible = Parser.ToBoolean(GetHint("projection-visible", false));
			_segmentwidth = Parser.ToFloat(GetHint("segment-width", 1.0f));
			_tracewidth = Parser.ToFloat(GetHint("trace-width", 3.0f));
			//---------------------------------------------------------------------
			PropertyChanged(this, new PropertyChangedEventArgs("All"));
		}
		
		//---------------------------------------------------------------------
		protected override void SaveToXml()
		{
			// Attribute and hint names written here must match those read in LoadFromXml, or a
			// saved clue will not reload its settings.
			base.SaveToXml();

			this.SetAttribute("autoevents", this.AutoEvents);
			this.SetAttribute("maxname", this.MaxName);
			this.SetAttribute("minname", this.MinName);
			this.SetAttribute("mode", this.Mode);
			this.SetAttribute("parameter", this.Parameter);
			this.SetAttribute("component", this.Component);
			this.SetAttribute("p1", this.P1);
			this.SetAttribute("p2", this.P2);
			this.SetAttribute("p3", this.P3);
			this.SetAttribute("p4", this.P4);
			
			if ((this.Vector != null) | (this.Vector == new Point3f(0, 0, 0)))
			{
				this.SetAttribute("vector", this.Vector.ToString());
			}
			else
			{
				this.RemoveAttribute("vector");
			}

			if ((this.LookAt != null) | (this.LookAt == new Point3f(0, 0, 0)))
			{
				this.SetAttribute("lookat", this.LookAt.ToString());
			}
			else
			{
				this.RemoveAttribute("lookat");
			}

			//---------------------------------------------------------------------
			//stores hint attributes
			SetHint("color", ColorManager.ToString(this.Color));
			SetHint("visible", this.Visible);
			SetHint("opacity", this.Opacity);
			SetHint("shadow-visible", this.ShadowVisible);
			SetHint("shadow-color", ColorManager.ToString(this.ShadowColor));
			SetHint("projection-visible", this.ProjectionVisible);
			SetHint("segment-width", this.SegmentWidth);
			SetHint("trace-width", this.TraceWidth);
			//---------------------------------------------------------------------
		}
		//---------------------------------------------------------------------

		private void RefreshEvents()
		{
		}

		private void SaveEvents()
		{
			if (this.XmlElement == null) return;
			// Children are removed from the end, because removing from the front would shift the
			// live ChildNodes indices and skip nodes.
			for (int i = this.XmlElement.ChildNodes.Count-1; i >= 0; i--)
			{
				this.XmlElement.RemoveChild(this.XmlElement.ChildNodes[i]);
			}
			for (int i = 0; i < _eventcollection.Count; i++)
			{
				Event ev = _eventcollection[i];
				XmlElement e = XmlProcessor.CreateElement(this.XmlElement, "p:event");
				ev.Save(e);
				this.XmlElement.AppendChild(e);
			}
		}
		#endregion
		#endregion
		//---------------------------------------------------------------------
		#region Protected
		protected override void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// After the base handling, Refresh clears the caches and renormalizes Mode and the
			// point names.
			base.OnPropertyChanged(sender, e);
			this.Refresh();
		}
		private void ResetCache()
		{
			// Kinematics is dropped only when it can be looked up again from the element. A clue
			// built without XML keeps the object it was given.
			if (this.XmlElement != null)
			{
				_kinematics = null;
			}
			_sequencesi = null;
			_sequencenorm = null;
		}
		#endregion
		//---------------------------------------------------------------------
		#region Public virtual
		public override void Refresh()
		{
			ResetCache();

			switch (_parameter)
			{
				case ClueParameter.SegmentAngle:
				case ClueParameter.SegmentAngularAcceleration:
				case ClueParameter.SegmentAngularVelocity:
					// Angle parameters use the one-segment form whenever a reference vector is
					// shown or both P3 and P4 are empty. Otherwise they use four points.
					if (this.ShowVector | (_p3 == "" & _p4 == ""))
					{
						_mode = ClueMode.PointToSegment;
					}
					else
					{
						_mode = ClueMode.TwoSegmentToTwoSegment;
					}
					break;

				case ClueParameter.ProjectionAngle:
					_mode = ClueMode.PointToPoint;
					break;

				case ClueParameter.DistanceBetweenTwoPoints:
					_mode = ClueMode.PointToSegment;
					break;

				case ClueParameter.Displacement:
				case ClueParameter.Position:
				case ClueParameter.Velocity:
				case ClueParameter.Acceleration:
					_mode = ClueMode.PointToPoint;
					break;

				default:
					// do nothing
					break;
			}

			// Point names that the mode does not use are cleared. Switching a four-point segment
			// angle to Velocity sets PointToPoint, which empties P2, P3 and P4. These are direct
			// field writes, so no further notification is raised here.
			switch (_mode)
			{
				case ClueMode.PointToPoint:
					_p2 = "";
					_p3 = "";
					_p4 = "";
					break;

				case ClueMode.PointToSegment:
					_p3 = "";
					_p4 = "";
					break;

				case ClueMode.TwoSegmentToTwoSegment:
					break;

				default:
					// do nothing
					break;
			}
			//---------------------------------------------------------------------
			RefreshEvents();
			//---------------------------------------------------------------------
		}
		//---------------------------------------------------------------------
		public override string ToString()
		{
			// The list view and other displays show a clue by its Description.
			return this.Description;
		}
		#endregion
	}
}
