/*
 * Holds one camera's settings, backed by an XML element, and renders them as three stacked
 * bitmaps. Layer1 is a strobe background from the VideoProcessor, Layer2 adds events, joints,
 * segments and clues, and Layer3 adds the stick figure at the current Frame. Each upper layer is
 * created lazily by cloning the one below, so replacing or refreshing a lower layer throws away
 * the layers above it. Setters skip unchanged values and report changes through
 * SetPropertyChanged. LoadFromXml reads the camera number, and Refresh writes the derived
 * actualduration and actualframes attributes and appends a thumbnail.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;
using System.Xml;
using com.taldaza.Common;

#pragma warning disable 1591

namespace com.taldaza.Wizard
{
	public partial class View: BusinessObject
	{
		#region Delegates
		/// <summary>
		/// This is a public delegate field rather than an event; InitializeView adds
		/// StatusChangedEvent to it, and that handler has an empty body.
		/// </summary>
		public StatusChangedEventHandler StatusChanged;
		#endregion Delegates

		#region Constructors
		public static View Get()
		{
			return new View();
		}
		/// <summary>
		/// Wraps an existing element, unlike the parameterless overload.
		/// </summary>
		public static View Get(XmlElement elem)
		{
			return new View(elem);
		}
		#endregion Constructors

		#region Accessors
		/// <summary>
		/// Each read makes a new Graphics over the layer, which may create that layer lazily, so
		/// callers must dispose it, as RefreshLayer2 and RefreshLayer3 do with using.
		/// </summary>
		public Graphics Graphics1	{get{return Graphics.FromImage(Layer1);}}
		public Graphics Graphics2	{get{return Graphics.FromImage(Layer2);}}
		public Graphics Graphics3	{get{return Graphics.FromImage(Layer3);}}
		public StrobeBackgroundMode BackgroundMode
		{
			get{return _backgroundmode;}
			set
			{
				if(_backgroundmode == value)return;
				_backgroundmode = value;
				SetPropertyChanged(this,MethodInfo.GetCurrentMethod());
			}
		}
		/// <summary>
		/// Same bitmap as Layer3, the topmost composite.
		/// </summary>
		public Bitmap Bitmap
		{
			get{return Layer3;}
			set{Layer3 = value;}
		}
		/// <summary>
		/// The first read on an empty view builds the whole chain: Layer3 clones Layer2, which
		/// clones Layer1, which is a blank bitmap of OutputSize, so with 640x480 all three come out
		/// blank at 640x480.
		/// </summary>
		public Bitmap Layer3
		{
			get
			{
				if(_layer3 == null)
					_layer3 = (Bitmap)Layer2.Clone();
				return _layer3;
			}
			set
			{
				_layer3 = value;
				SetPropertyChanged(this,MethodInfo.GetCurrentMethod());
			}
		}
		public Bitmap Layer2
		{
			get
			{
				if(_layer2 == null)
					_layer2 = (Bitmap)Layer1.Clone();
				return _layer2;
			}
			// The cached Layer3 is forgotten so that the next read clones the new Layer2.
			set
			{
				_layer2 = value;
				_layer3 = null;
				SetPropertyChanged(this,MethodInfo.GetCurrentMethod());
			}
		}
		public Bitmap Layer1
		{
			get
			{
				if(_layer1 == null)
					_layer1 = new Bitmap(OutputSize.Width,OutputSize.Height);
				return _layer1;
			}
			// Both upper layers are forgotten because they were derived from the old background.
			set
			{
				_layer1 = value;
				_layer2 = null;
				_layer3 = null;
				SetPropertyChanged(this,MethodInfo.GetCurrentMethod());
			}
		}
		/// <summary>
		/// Returns null when there is no XmlElement; otherwise the kinematics are parsed from the
		/// element once and cached, and setting null, as Reset does, makes the next read parse them
		/// again.
		/// </summary>
		public Kinematics Kinematics
		{
			get
			{
				if(XmlElement == null)
					return null;

				if(_kinematics == null)
					_kinematics = Kinematics.GetKinematics(XmlElement);
				return _kinematics;
			}
			set
			{
				if(_kinematics ==value)return;
				_kinematics = value;
				SetPropertyChanged(this,MethodInfo.GetCurrentMethod());
			}
		}
		public int Frame
		{
			get {return _frame;}
			set
			{
				if(_frame == value)
					return;
				_frame = value;
				SetPropertyChanged(this,MethodInfo.GetCurrentMethod());
			}
		}
		public int Camera
		{
			get {return _camera;}
			set
			{
				if(_camera == value)
					return;
				_camera = value;
				SetPropertyChanged(this,MethodInfo.GetCurrentMethod());
			}
		}
		public Size InputSize
		{
			get{return _inputSize;}
			set
			{
				if(_inputSize == value)return;
				_inputSize = value;
				SetPropertyChanged(this,MethodInfo.GetCurrentMethod());
			}
		}
		public VideoDeinterlace Deinterlace
		{
			get{return _deinterlace;}
			set
			{
				if(_deinterlace == value)return;
				_deinterlace = value;
				SetPropertyChanged(this,MethodInfo.GetCurrentMethod());
			}
		}
		public int MedianEventCount
		{
			get{return _medianEventCount;}
			set
			{
				if(_medianEventCount == value)return;
				_medianEventCount = value;
				SetPropertyChanged(this,MethodInfo.GetCurrentMethod());
			}
		}
		public int Threshold
		{
			get {return _threshold;}
			set
			{
				if(_threshold == value)return;
				_threshold = value;
				SetPropertyChanged(this,MethodInfo.GetCurrentMethod());
			}
		}
		public int EventCount
		{
			get{return _eventCount;}
			set
			{
				if(_eventCount == value)return;
				_eventCount = value;
				SetPropertyChanged(this,MethodInfo.GetCurrentMethod());
			}
		}
		public Size OutputSize
		{
			get{return _outputSize;}
			set
			{
				if(_outputSize == value)return;
				_outputSize = value;
				SetPropertyChanged(this,MethodInfo.GetCurrentMethod());
			}
		}
		public int Quality
		{
			get {return _quality;}
			set
			{
				if(_quality == value)return;
				_quality = value;
				SetPropertyChanged(this,MethodInfo.GetCurrentMethod());
			}
		}
		/// <summary>
		/// The path is resolved through Global.FileManager from the element, and assigning null is
		/// ignored without raising a change.
		/// </summary>
		public string FileName
		{
			#region Accessors
			get
			{
				if(XmlElement == null)
					return null;
				return Global.FileManager.GetFullPath(XmlElement);
			}
			set
			{
				if(value == null)
					return;
				Global.FileManager.SetFileName(XmlElement,value);
				SetPropertyChanged(this,MethodInfo.GetCurrentMethod());
			}
			#endregion Accessors
		}
		#endregion Accessors

		#region Member Variables
		StrobeBackgroundMode _backgroundmode;
		Bitmap _layer3;
		Bitmap _layer2;
		Bitmap _layer1;
		Kinematics _kinematics;
		int _frame;
		int _camera;
		Size _inputSize;
		VideoDeinterlace _deinterlace;
		int _medianEventCount;
		int _threshold;
		int _eventCount;
		Size _outputSize;
		int _quality;
		#endregion Member Variables

		#region Internal Methods
		/// <summary>
		/// The handler is attached to the EventCollection of whichever Kinematics exists at this
		/// moment, and reading Kinematics here parses it if an element is present.
		/// </summary>
		private void InitializeView()
		{
			VideoProcessor = new VideoProcessor();
			_xmlElementName = "p:view";
			_name = "View";
			StatusChanged += new StatusChangedEventHandler(StatusChangedEvent);
			if(Kinematics != null)
				Kinematics.EventCollection.CollectionChanged += new CollectionChangedEventHandler(EventCollectionChangedEvent);
		}
		/// <summary>
		/// The camera is clamped to at least 1, so a parsed 0 or a negative value becomes camera 1;
		/// Refresh then brings the derived attributes and the thumbnail up to date.
		/// </summary>
		protected override void LoadFromXml()
		{
			base.LoadFromXml();
			Camera = Math.Max(1,Parser.ToInt32(GetAttribute("camera")));
			Refresh();
		}
		/// <summary>
		/// Only the camera attribute is written back.
		/// </summary>
		protected override void SaveToXml()
		{
			SetAttribute("camera",Camera.ToString());
		}
		/// <summary>
		/// Updates the XML-derived data only and does not redraw any bitmap.
		/// </summary>
		public override void Refresh()
		{
			RefreshAttributes();
			RefreshThumbnail();
		}
		/// <summary>
		/// Layer1 is kept as it is; only the overlay and the stick figure are rebuilt on top of it.
		/// </summary>
		public void RefreshLayers()
		{
			base.Refresh();
			RefreshLayer2();
			RefreshLayer3();
		}
		void RefreshAttributes()
		{
			if(XmlElement == null)
				return;

			// actualduration is written only when the video file exists, so a missing file leaves
			// any earlier value unchanged.
			string realpath = Global.FileManager.GetFileInfo(XmlElement).FullName;
			if(File.Exists(realpath))
				XmlElement.SetAttribute("actualduration",new VideoInfo(realpath).Duration.ToString());

			// The frame count is taken from the first source that gives a non-zero value: the
			// enclosing p:dortebex3d element, then the kinematics, then the video file. A value of 0
			// means unknown and falls through to the next source.
			int actualframes = 0;
			// The XPath matches this element itself or its nearest ancestor of that name. For
			// example, with actualframes 0 there and 120 frames in the kinematics, 120 is stored
			// and the video file is never opened.
			string xpath = "ancestor-or-self::p:dortebex3d";
			XmlElement elem3d = XmlProcessor.SelectSingleElement(XmlElement,xpath);
			if(elem3d != null)
			{
				actualframes = Parser.ToInt32(elem3d.GetAttribute("actualframes"));
			}
			if(actualframes == 0 && Kinematics != null)
				actualframes = Kinematics.FrameCount;
			if(actualframes == 0 && File.Exists(realpath))
				actualframes = new VideoInfo(realpath).FrameCount;

			XmlElement.SetAttribute("actualframes",actualframes.ToString());
		}
		/// <summary>
		/// Builds a Picture for an empty Event and attaches its element under this view only when
		/// the Picture produced one.
		/// </summary>
		void RefreshThumbnail()
		{
			Picture thumbnail = GetPicture();
			if(thumbnail.XmlElement == null)
				return;
			XmlElement.AppendChild(thumbnail.XmlElement);
		}
		/// <summary>
		/// All three overloads end in Picture.Get(this, ev).
		/// </summary>
		public Picture GetPicture()
		{
			return GetPicture(new Event());
		}
		public Picture GetPicture(XmlElement xmlEvent)
		{
			return GetPicture(new Event(xmlEvent));
		}
		public Picture GetPicture(Event ev)
		{
			return Picture.Get(this,ev);
		}
		/// <summary>
		/// Drops the cached kinematics so they are parsed again on the next read, and disposes all
		/// three layer bitmaps.
		/// </summary>
		void Reset()
		{
			Kinematics = null;
			ResetLayer1();
			ResetLayer2();
			ResetLayer3();
		}
		void ResetLayer1()
		{
			if(_layer1 != null)_layer1.Dispose();
			_layer1 = null;
		}
		void ResetLayer2()
		{
			if(_layer2 != null)_layer2.Dispose();
			_layer2 = null;
		}
		void ResetLayer3()
		{
			if(_layer3 != null)_layer3.Dispose();
			_layer3 = null;
		}
		/// <summary>
		/// This rebuilds everything: DrawBackground resets the kinematics and every layer before
		/// the new background is set.
		/// </summary>
		public Bitmap GetLayer1()
		{
			RefreshLayer1();
			return Layer1;
		}
		public Bitmap GetLayer2()
		{
			RefreshLayer2();
			return Layer2;
		}
		public Bitmap GetLayer3()
		{
			RefreshLayer3();
			return Layer3;
		}
		void RefreshLayer1()
		{
			DrawBackground();
		}
		/// <summary>
		/// Both layers are cleared so that the Graphics2 getter clones a fresh Layer2 from the
		/// current background. Drawing order sets stacking, so clues end up above segments, points
		/// and events.
		/// </summary>
		void RefreshLayer2()
		{
			ResetLayer2();
			ResetLayer3();
			using(Graphics g2 = Graphics2)
			{
				DrawEvents(g2);
				DrawSelectedPoints(g2);
				DrawSelectedSegments(g2);
				DrawSelectedClues(g2);
			}
		}
		/// <summary>
		/// Clearing Layer3 makes Graphics3 clone the current Layer2, so a change of Frame needs
		/// only this step and not an overlay redraw.
		/// </summary>
		void RefreshLayer3()
		{
			ResetLayer3();
			using(Graphics g3 = Graphics3)
				DrawStickFigure(g3);
		}
		#endregion Internal Methods

		#region Accessors
		public VideoProcessor VideoProcessor
        {
            get { return _vp; }
            set { _vp = value; }
        }
		#endregion Accessors

		#region Member Variables
		private VideoProcessor _vp;
		#endregion Member Variables

		#region Private Methods
		/// <summary>
		/// Reset disposes the old bitmaps first; the Layer1 setter by itself would only drop the
		/// references to the upper layers.
		/// </summary>
		void DrawBackground()
		{
			Reset();
			Layer1 = VideoProcessor.CreateStrobeV2();
		}
		/// <summary>
		/// The projected points of each visible joint, for this camera and output size, are drawn
		/// as a red curve.
		/// </summary>
		private void DrawSelectedPoints(Graphics g)
		{
			if(Kinematics == null) return;
			Pen p = new Pen(Color.Red);
			for(int i=0;i<Kinematics.Joints.Length;++i)
			{
				if(Kinematics.Joints[i].Visible)
				{
					PointF[] pf = Kinematics.GetPointProjections(
						i,
						Camera,
						OutputSize);
					DrawTrace(g,p,pf);
				}
			}
		}
		/// <summary>
		/// Each visible segment is looked up by its two joint names, and every point array returned
		/// is drawn as its own red polyline.
		/// </summary>
		private void DrawSelectedSegments(Graphics g)
		{
			if(Kinematics == null) return;
			Pen p = new Pen(Color.Red);
			for(int i=0;i<Kinematics.Segments.Length;++i)
			{
				if(Kinematics.Segments[i].Visible)
				{
					string j1 = Kinematics.Segments[i].Joint1.Name;
					string j2 = Kinematics.Segments[i].Joint2.Name;
					PointF[][] pf = Kinematics.GetSegmentProjections(
						j1,j2,
						Camera,
						OutputSize);
					DrawLines(g,p,pf);
				}
			}
		}
		/// <summary>
		/// Opacity maps to alpha, for example 0.5 gives (int)127.5 = 127. For each visible clue the
		/// floor shadows of its four points are drawn first, then the point-to-floor line, then
		/// segments P1-P2 and P3-P4, then the traces of the four points, so later strokes sit on
		/// top.
		/// </summary>
		private void DrawSelectedClues(Graphics g)
		{
			if(Kinematics == null) return;
			IEnumerator e = Kinematics.ClueCollection.GetEnumerator();
			while(e.MoveNext())
			{
				Clue c = (Clue)e.Current;
				if(c.Visible)
				{
					int alpha = (int)(255*c.Opacity);

					if(c.ShadowVisible)
					{
						var sh = new Pen(Color.FromArgb(alpha,c.ShadowColor),c.TraceWidth);
						DrawTrace(g,sh,c.GetPointOnFloorProjections(c.P1,Camera,OutputSize));
						DrawTrace(g,sh,c.GetPointOnFloorProjections(c.P2,Camera,OutputSize));
						DrawTrace(g,sh,c.GetPointOnFloorProjections(c.P3,Camera,OutputSize));
						DrawTrace(g,sh,c.GetPointOnFloorProjections(c.P4,Camera,OutputSize));
					}
					if(c.ProjectionVisible)
					{
						Color shc = Color.FromArgb(alpha,c.ShadowColor);
						Color pc = Color.FromArgb(alpha,c.Color);
						// The projection pen takes the colour halfway between the shadow and clue
						// colours.
						Color mc = ColorManager.Lerp(shc,pc,0.5f);
						var pr = new Pen(Color.FromArgb(alpha,mc),c.SegmentWidth);
						DrawLines(g,pr,c.GetPointToFloorProjections(c.P1,Camera,OutputSize));
					}

					Pen p;
					p = new Pen(Color.FromArgb(alpha,c.Color),c.SegmentWidth);
					DrawLines(g,p,c.GetSegmentProjections(c.P1,c.P2,Camera,OutputSize));
					DrawLines(g,p,c.GetSegmentProjections(c.P3,c.P4,Camera,OutputSize));
					p = new Pen(Color.FromArgb(alpha,c.Color),c.TraceWidth);
					DrawTrace(g,p,c.GetPointProjections(c.P1,Camera,OutputSize));
					DrawTrace(g,p,c.GetPointProjections(c.P2,Camera,OutputSize));
					DrawTrace(g,p,c.GetPointProjections(c.P3,Camera,OutputSize));
					DrawTrace(g,p,c.GetPointProjections(c.P4,Camera,OutputSize));
				}
			}
		}
		/// <summary>
		/// For each event the figure at that event's frame is drawn, with its floor shadow first so
		/// that the figure covers it.
		/// </summary>
		private void DrawEvents(Graphics g)
		{
			if(Kinematics == null) return;

			int alpha = (int)(255*Kinematics.Opacity);

			if(Kinematics.EventsVisible)
			{
				IEnumerator e = Kinematics.EventCollection.GetEnumerator();
				while(e.MoveNext())
				{
					Event ev = (Event)e.Current;
					Pen p;
					if(Kinematics.ShadowVisible)
					{
						p = new Pen(Color.FromArgb(alpha,Kinematics.ShadowColor),Kinematics.SegmentWidth);
						DrawLines(g,p,Kinematics.GetFrameSegmentOnFloorProjections(ev.Frame,Camera,OutputSize));
					}
					p = new Pen(Color.FromArgb(alpha,Kinematics.EventsColor),Kinematics.SegmentWidth);
					DrawLines(g,p,Kinematics.GetFrameSegmentProjections(ev.Frame,Camera,OutputSize));
				}
			}
		}
		/// <summary>
		/// Draws the figure at the current Frame, using the same shadow-then-figure order as
		/// DrawEvents.
		/// </summary>
		private void DrawStickFigure(Graphics g)
		{
			if(Kinematics == null)return;

			int alpha = (int)(255*Kinematics.Opacity);

			if(Kinematics.Visible)
			{
				Pen p;
				if(Kinematics.ShadowVisible)
				{
					p = new Pen(Color.FromArgb(alpha,Kinematics.ShadowColor),Kinematics.SegmentWidth);
					DrawLines(g,p,Kinematics.GetFrameSegmentOnFloorProjections(Frame,Camera,OutputSize));
				}
				p = new Pen(Color.FromArgb(alpha,Kinematics.Color),Kinematics.SegmentWidth);
				DrawLines(g,p,Kinematics.GetFrameSegmentProjections(Frame,Camera,OutputSize));
			}
		}
		/// <summary>
		/// A missing Graphics throws, but null points, a null pen or a pen narrower than 1 are
		/// skipped silently, so a width of 0.5 draws nothing.
		/// </summary>
		void DrawLines(Graphics g, Pen pen, PointF[] points)
		{
			if(g == null)
				throw new ApplicationException("Graphics not available");
			if(points == null)return;
			if(pen == null)return;
			if(pen.Width < 1)return;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			g.DrawLines(pen,points);
		}
		/// <summary>
		/// Each inner array becomes a separate polyline, and the arrays are not joined to one
		/// another.
		/// </summary>
		void DrawLines(Graphics g, Pen pen, PointF[][] pf)
		{
			if(pf == null)return;
			for(int i=0;i<pf.Length;++i)
				DrawLines(g,pen,pf[i]);
		}
		/// <summary>
		/// Same guards as DrawLines, but the points are joined by a smooth curve through them
		/// instead of straight lines.
		/// </summary>
		void DrawCurve(Graphics g, Pen pen, PointF[] points)
		{
			if(g == null)
				throw new ApplicationException("Graphics not available");
			if(points == null)return;
			if(pen == null)return;
			if(pen.Width < 1)return;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			g.DrawCurve(pen,points);
		}
		/// <summary>
		/// Every trace is drawn as a curve.
		/// </summary>
		void DrawTrace(Graphics g, Pen pen, PointF[] points)
		{
			DrawCurve(g,pen,points);
		}
		#endregion Private Methods

		#region Event Handling Methods
		/// <summary>
		/// Reset disposes the layer bitmaps before the base class cleans up.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
				Reset();
			base.Dispose(disposing);
		}
		void StatusChangedEvent(object sender,StatusArgs e)
		{
		}
		void EventCollectionChangedEvent(object sender,CollectionEventArgs e)
		{
		}
		#endregion Event Handling Methods

		#region Default ToString Operator
		/// <summary>
		/// For example, Camera 2 with Description "Left" gives "Camera 2 - Left".
		/// </summary>
		public override string ToString()
		{
			return String.Format("Camera {0} - {1}",Camera,Description);
		}
		#endregion Default ToString Operator
	}
}
