using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections;
using System.Xml;
using DexterLib;
using BitmapProcessor = com.taldaza.Common.BitmapProcessor;
using ConvolutionMatrix = com.taldaza.Common.ConvolutionMatrix;
using BlendMode = com.taldaza.Common.BlendMode;

namespace com.taldaza.Wizard
{
    /// <summary>
    /// Supports processing of video clips.
    /// WIZARD is used for the digitizing of video based motion analysis projects and
    /// includes the DORTEBEX/Wizard Strobe procedure. DORTEBEX/Wizard Strobe
    /// may be used to facilitate the digitizing process by providing a spatio-temporal
    /// analysis of user defined video events. The diagnostics of this analysis
    /// are used to create a strobe image of the user or subject that identifies 
    /// the most likely interpretation of each video image being analyzed.
    /// </summary>
    public class VideoProcessor:IDisposable
    {
        public StatusChangedEventHandler StatusChanged=null;

        #region Member Variables

        private static string videoGUID = @"{73646976-0000-0010-8000-00AA00389B71}";

		private com.taldaza.Common.ProcessingState _state;        
		private string _filename;
		private VideoInfo _vi;
		private EventCollection _eventCollection;
        private bool _saveImages;

        private com.taldaza.Common.VideoDeinterlace		_deinterlace;
		private com.taldaza.Common.StrobeBlendMode		_blendmode;
		private com.taldaza.Common.StrobeBlendOptions   _blendoptions;
		private Color   _referencecolor;
		private string  _referencevideo;
		private int     _blendlevel;
		private com.taldaza.Common.StrobeBackgroundMode _backgroundmode;
		private Size    _inputsize;
		private Size    _outputsize;
		private int			_framesmedian;
		private com.taldaza.Common.Pixel[,][] pixels;
        #endregion

        #region Member Properties

        public string FileName
		{
			get{ return _filename; }
			set
			{
                _filename = value;
                // The sizes are reset only when the file exists. Assigning FileName replaces any
                // OutputSize set earlier.
                if (File.Exists(_filename))
				{
					_vi       = new VideoInfo(_filename);
					InputSize = _vi.Size;
					OutputSize= _vi.Size;
				}
			}
		}

		public VideoInfo VideoInfo
		{ 
			get{ return _vi; }
		}

		/// <summary>
		/// Collection of user defined events.
		/// </summary>
		public EventCollection EventCollection
		{ 
			get{ return _eventCollection; }
			set{ _eventCollection = value; }
		}

        /// <summary>
        /// Set True if you want to save intermediate image files.
        /// </summary>
        public bool SaveImages
        {
            get { return _saveImages; }
            set { _saveImages = value; }
        }

        /// <summary>
        /// Determines how to apply interlacing to each frame for Motion Blur processing.
        /// </summary>
        public com.taldaza.Common.VideoDeinterlace Deinterlace
		{ 
			get{ return _deinterlace; }
			set{ _deinterlace = value; }
		}

        public com.taldaza.Common.StrobeBlendMode StrobeBlendMode
		{ 
			get{ return _blendmode; }
			set{ _blendmode = value; }
		}

        public com.taldaza.Common.StrobeBlendOptions StrobeBlendOptions
		{ 
			get{ return _blendoptions; }
			set{ _blendoptions = value; }
		}

		public Color ReferenceColor
		{ 
			get{ return _referencecolor; }
			set{ _referencecolor = value; }
		}

		public string ReferenceVideo
		{ 
			get{ return _referencevideo; }
			set{ _referencevideo = value; }
		}

		/// <summary>
		/// Blend depth of frames.
		/// Value of 3 works best when between 10 and 20 frames are analyzed.
		/// </summary>
		public int BlendLevel
		{ 
			get{ return _blendlevel; }
			set{ _blendlevel = value; }
		}

        public com.taldaza.Common.StrobeBackgroundMode StrobeBackgroundMode
		{ 
			get{ return _backgroundmode; }
			set{ _backgroundmode = value; }
		}

		public Size InputSize
		{ 
			get{ return _inputsize; }
			set{ _inputsize = value; }
		}

		public Size OutputSize
		{ 
			get{ return _outputsize; }
			set{ _outputsize = value; }
		}

		/// <summary>
		/// Allows user to shoot for a specified number of frames when creating temporal medians.
		/// Used in cases where a digitizer wants to track scene changes throughout an entire clip.
		/// The system will try to achieve this number of frames when dealing with user defined scenes (3D).
		/// When zero, the number of frames is determined by the user defined scenes.
		/// </summary>
		public int FramesMedian
		{
			get{ return _framesmedian; }
			set{ _framesmedian = value; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Extracts a bitmap image of an entire video frame at offset of 0.
		/// </summary>
		/// <param name="filename">The full path and filename of a video clip.</param>
		/// <returns>Bitmap image representing an entire video frame at time offset of 0.</returns>
        public Bitmap GetFrame(string filename)
		{
			VideoInfo vi = new VideoInfo(filename);
			return GetFrame(filename, 0, vi.Size);
		}

		/// <summary>
		/// Extracts a bitmap image of an entire video frame at the specified stream time and size.
		/// </summary>
		/// <param name="videofilename">The full path and filename of a video clip.</param>
		/// <param name="streamtime">A time offset measured in seconds.</param>
		/// <param name="size">Width and height to use when rendering this image.</param>
		/// <returns>Bitmap image representing an entire video frame.</returns>
        public Bitmap GetFrame(string videofilename, double streamtime,  Size size)
		{
            return GetFrame(videofilename, streamtime, size, PixelFormat.Format32bppArgb);
		}

        /// <summary>
        /// Extracts a bitmap image of an entire video frame at the specified stream time and size.
        /// </summary>
        /// <param name="filename">The full path and filename of a video clip.</param>
        /// <param name="format">Must match format for median image</param>
        public Bitmap GetFrame(string filename, double streamtime, Size size, PixelFormat format)
        {
            Bitmap bitmap = null;
            Bitmap b = null;
            MediaDet med = new MediaDetClass();
            med.Filename = filename;
            bool found = false;
            for (int i = 0; i < med.OutputStreams; i++)
            {
                // StreamTypeB describes the current stream, so the stream must be selected before
                // it is read.
                med.CurrentStream = i;

                string id = med.StreamTypeB;
                // Only a stream whose type equals this GUID is used. When none matches, null is
                // returned.
                if (string.Compare(id, videoGUID) == 0)
                {
                    found = true;
                    break;
                }
            }
            if (found)
            {
                int pos = 0;
                IMediaDet med2 = (IMediaDet)med;


                // The first call, with a zero buffer, only reports in pos how many bytes the frame
                // needs. The second call fills a buffer of that size.
                med2.GetBitmapBits(streamtime, out pos, System.IntPtr.Zero, size.Width, size.Height);

                // create an intptr to hold them
                IntPtr piece = System.Runtime.InteropServices.Marshal.AllocHGlobal(pos);

                // and get them
                med2.GetBitmapBits(streamtime, out pos, piece, size.Width, size.Height);
                bitmap = BitmapProcessor.FromBits(size, piece);
                System.Runtime.InteropServices.Marshal.FreeHGlobal(piece);
                // The frame is converted to the requested format. This must match the median
                // image, because they are blended pixel by pixel later.
                b = BitmapProcessor.ConvertPixelFormat(bitmap, format);
                BitmapProcessor.Destroy(bitmap);
                med2 = null;
                med = null;
            }

            return b;
        }

        /// <summary>
        /// Extracts a bitmap image of an entire video frame at the specified stream time and size.
        /// This method alows you to request a different pixel type.
        /// </summary>
        /// <param name="videofilename">The full path and filename of a video clip.</param>
        /// <param name="streamtime">A time offset measured in seconds.</param>
        /// <param name="size">Width and height to use when rendering this image.</param>
        /// <param name="format">Bitmap format of video bitmap ImageData.PixelFormat.Format24bppRgb or ImageData.PixelFormat.Format32bppArgb.
        /// Must match format for median image.</param>
        /// <returns>Bitmap image representing an entire video frame.</returns>
        public Bitmap GetFrameOld(string videofilename, double streamtime, Size size, PixelFormat format)
		{
			if(!File.Exists(videofilename))
			{
				throw new FileNotFoundException(string.Format("File '{0}' cannot be found",videofilename));
			}

			string filename   = FileManager.GetTempFileName();
			Bitmap bitmap =null;
			Bitmap b = null;           
			MediaDet med = new MediaDetClass();
			med.Filename = videofilename;
			bool found=false;
			for(int i = 0; i < med.OutputStreams; i++)
			{
				med.CurrentStream = i;

				string id = med.StreamTypeB;
				if(string.Compare(id,videoGUID)==0)
				{
					found=true;
					break;
				}
			}
			if(found)
			{ 
				// The frame is written to a temporary file and reloaded; that file is deleted
				// below.
				med.WriteBitmapBits(streamtime,size.Width,size.Height,filename);

				bitmap = new Bitmap(filename);			
				b = BitmapProcessor.ConvertPixelFormat(bitmap, format);
				BitmapProcessor.Destroy(bitmap);
			}
            med = null;
            FileManager.Delete(filename);
            return b;
		}

		/// <summary>
		/// Gets interlaced field corresponding to current stream time.
		/// The selected field is based on the motion sense value within the 
		/// Field base of the video clip.
		/// </summary>
		/// <param name="videofilename">The full path and filename of a video clip.</param>
		/// <returns>Bitmap image representing an entire video frame.</returns>
		public Bitmap GetDeinterlacedFrame(string videofilename)
		{
			return GetDeinterlacedFrame(videofilename,0);
		}

		/// <summary>
		/// Gets interlaced field corresponding to current stream time.
		/// The selected field is based on the motion sense value within the 
		/// Field base of the video clip.
		/// </summary>
		/// <param name="videofilename">The full path and filename of a video clip.</param>
		/// <param name="streamtime">A time offset measured in seconds.</param>
		/// <returns>Bitmap image representing an entire video frame.</returns>
		public Bitmap GetDeinterlacedFrame(string videofilename, double streamtime)
		{
			// The default size is 240 by 180.
			return GetDeinterlacedFrame(videofilename,streamtime,new Size(240,180));
		}

		/// <summary>
		/// Gets interlaced field corresponding to current stream time.
		/// The selected field is based on the motion sense value within the 
		/// Field base of the video clip.
		/// </summary>
		/// <param name="videofilename">The full path and filename of a video clip.</param>
		/// <param name="streamtime">A time offset measured in seconds.</param>
		/// <param name="size">Width and height to use when rendering this image.</param>
		/// <returns>Bitmap image representing an entire video frame.</returns>
		public Bitmap GetDeinterlacedFrame(string videofilename, double streamtime, Size size)
		{
            VideoInfo vi = new VideoInfo(videofilename);
            // The frame is taken at the clip's native size so the field lines stay intact. It is
            // only scaled to the requested size at the end.
            Bitmap interlaced = GetFrame(videofilename, streamtime, vi.Size);
			// This overload always uses the even field.
			Bitmap field = BitmapProcessor.Deinterlace(interlaced,com.taldaza.Common.VideoDeinterlace.Even);
            // The alpha is made fully opaque, so the deinterlaced frame shows as a solid image.
            BitmapProcessor.SetAlphaChannel(field, 255);
			return BitmapProcessor.Scale(field, size);
		}

		/// <summary>
		/// This method extracts video frames defined within the XmlElement
		/// and creates an image based on the selected extraction method.
		/// This method preserves the results using a temporal median.
		/// </summary>
		/// <param name="elem">This is the parent node containing the p:dortebex3d element.
		/// It is used to determine the filename of the video clip.
		/// </param>
		/// <returns>Bitmap image representing average background of
		/// selected video frames including all scenes defined within the xmlelement.</returns>
        public Bitmap CreateTemporalMedian(XmlElement elem)
		{
			string path = Global.FileManager.GetFileInfo(elem).FullName;
			return CreateTemporalMedian(path);
		}

		/// <summary>
		/// This method extracts video frames defined within the XmlElement
		/// and creates an image based on the selected extraction method.
		/// This method preserves the results using a temporal median.
		/// </summary>
		/// <param name="elem">This is the parent node containing the p:dortebex3d element.
		/// It is used to determine the filename of the video clip.
		/// </param>
		/// <param name="frames">Number of frames to use when creating median image.</param>
		/// <returns>Bitmap image representing average background of
		/// selected video frames including all scenes defined within the xmlelement.</returns>
        public Bitmap CreateTemporalMedian(XmlElement elem, int frames)
		{
			string path = Global.FileManager.GetFileInfo(elem).FullName;
			return CreateTemporalMedian(path,frames);
		}

		/// <summary>
		/// This method extracts video frames defined within the XmlElement
		/// and creates an image based on the selected extraction method.
		/// This method preserves the results using a temporal median.
		/// </summary>
		/// <param name="videofilename">The full path and filename of a video clip.</param>
		/// <param name="frames">Number of frames to use when creating median image.</param>
		/// <returns>Bitmap image representing average background of
		/// selected video frames including all scenes defined within the xmlelement.</returns>
        public Bitmap CreateTemporalMedian(string videofilename, int frames)
		{
			// This also stores the count in FramesMedian, so later calls that don't pass a count
			// reuse it.
			FramesMedian = frames;
			return CreateTemporalMedian(videofilename);
		}

		/// <summary>
		/// This method extracts video frames defined within the XmlElement
		/// and creates an image based on the selected extraction method.
		/// This method preserves the results using a temporal median.
		/// </summary>
		/// <param name="videofilename">The full path and filename of a video clip.</param>
		/// <returns>Bitmap image representing average background of
		/// selected video frames including all scenes defined within the xmlelement.</returns>
        public Bitmap CreateTemporalMedian(string videofilename)
		{
			EventCollection ev = new EventCollection();
			VideoInfo vi = new VideoInfo(videofilename);
			ev.FrameCount = vi.FrameCount;
			ev.Duration   = vi.Duration;
			// The events are spread over the whole clip using FramesMedian, independent of any
			// user-defined events.
			ev.AddEventsSpread(FramesMedian);
			return CreateTemporalMedian(videofilename,ev);			
		}

		/// <summary>
		/// This method extracts video frames defined within the XmlElement
		/// and creates an image based on the selected extraction method.
		/// This method preserves the results using a temporal median.
		/// </summary>
		/// <param name="videofilename">The full path and filename of a video clip.</param>
		/// <param name="eventcollection">An EvenetCollection defined by the user.</param>
		/// <returns>Bitmap image representing average background of
		/// selected video frames including all scenes defined within the xmlelement.</returns>
		/// <exception cref="System.IO.FileNotFoundException">Thrown if the video file cannot be found.</exception>
		/// <exception cref="System.ApplicationException">Thrown if the events are missing or fewer than 3.</exception>
        public Bitmap CreateTemporalMedian(string videofilename, EventCollection eventcollection)
		{
			if(!File.Exists(videofilename))
			{
				throw new FileNotFoundException(string.Format("Requested video file '{0}' cannot be found", videofilename));
			}
			if(eventcollection==null)
			{
				throw new ApplicationException("EventCollection cannot be determined");
			}
			// At least three events are required before any frames are extracted.
			if(eventcollection.Count < 3)
			{
				throw new ApplicationException("DORTEBEX/Wizard Strobe needs a minimum of 3 events to generate temporal median image");
			}

			ArrayList filenames = new ArrayList();                        
			// The shared processor size is set to the input size before frames are taken and
			// combined.
			BitmapProcessor.Size = InputSize;
			SetStatus(0.1f, "Initialized");

			foreach(Event ev in eventcollection)
			{
				int frame  = ev.Frame;
				SetStatus(0.2f + 0.3f * filenames.Count/eventcollection.Count, "Extracting frame "+frame);
				if(_state==com.taldaza.Common.ProcessingState.Canceled)
				{
					return null;
				}
				double time = ev.Time;
				Bitmap bmp	= GetFrame(videofilename, time, InputSize);
				string filename = FileManager.GetTempFileName();
				// Frames are written to temporary files, so the median step works from file names
				// rather than keeping every bitmap open.
				bmp.Save(filename, ImageFormat.Bmp);
				filenames.Add(filename);
				bmp.Dispose();
				bmp = null;
			}

			SetStatus(0.5f, "Determining background...");
			if(_state==com.taldaza.Common.ProcessingState.Canceled)
			{
				return null;
			}
			// The frame files are deleted right after the median is built.
			Bitmap median =  BitmapProcessor.CreateTemporalMedian(filenames);
			FileManager.DeleteTempFiles();
			SetStatus(1, "Finished");
			return median;
		}

		/// <summary>
		/// This method extracts video frames defined within the XmlElement
		/// and creates an image based on the selected extraction method.
		/// This method preserves the results using a strobe. This method is limited in that it cannot detect
		/// camera motion and the full extent of spatio-temporal relationships.
		/// </summary>
		/// <param name="videofilename">The full path and filename of a video clip.</param>
		/// <param name="eventCollection">An EvenetCollection defined by the user.</param>
		/// <returns>Bitmap image representing average background of
		/// selected video frames including all scenes defined within the xmlelement.</returns>
		/// <exception cref="System.IO.FileNotFoundException">Thrown if the video file cannot be found.</exception>
		/// <exception cref="System.ApplicationException">Thrown if fewer than 3 events are defined.</exception>
        public Bitmap CreateStrobeV1(string videofilename, EventCollection eventCollection)
		{
			if(!File.Exists(videofilename))
			{
				throw new FileNotFoundException(string.Format("Requested file {0} does not exist", videofilename));
			}
			// Frames are processed at the video's own size; only the result is scaled to OutputSize.
			InputSize = new VideoInfo(videofilename).Size;
			if(eventCollection.Count<3)
			{
				throw new ApplicationException("DORTEBEX/Wizard Strobe needs a minimum of 3 events to generate strobe image");
			}
			
			// The events are sorted so the strobe layers frames in the collection's order.
			eventCollection.Sort();
			Bitmap strobe = null;

			// The median of the same events serves as the background. Each frame's motion is
			// measured against it, and it is also passed to BlendStrobe.
			Bitmap reference = CreateTemporalMedian(videofilename, eventCollection);

			int total=eventCollection.Count;
			for(int i = 0; i < total; i++)
			{
				SetStatus(0.6f + 0.4f * i/total, "Extracting frame "+ i);
				if(_state==com.taldaza.Common.ProcessingState.Canceled)
				{
					return null;
				}
				Event ev  = eventCollection[i];
				Bitmap bitmap = GetFrame(videofilename, ev.Time, InputSize);

				SetStatus(0.6f + 0.4f * i/total, "Initial motion detection frame "+ i);
                // Each frame becomes its absolute difference from the background, so still areas
                // end up near zero.
                bitmap = BitmapProcessor.Blend(bitmap, reference, BlendMode.Distance);

                if (Deinterlace != com.taldaza.Common.VideoDeinterlace.None)
                {
                    SetStatus(0.6f + 0.4f * i / total, "");
                    SetStatus(0.6f + 0.4f * i / total, "Deinterlacing motion separate fields " + i);

                    ConvolutionMatrix m = new ConvolutionMatrix(3, 3);
                    m.M = new int[,]
					{
                        {1,2,1},
                        {0,0,0},
                        {1,2,1}
					};
                    Bitmap b = BitmapProcessor.Convolve(bitmap, m, com.taldaza.Common.Channel.Alpha, com.taldaza.Common.VideoDeinterlace.Even);

                    SetStatus(0.6f + 0.4f * i / total, "Blending motion deinterlaced fields " + i);
                    bitmap = BitmapProcessor.Blend(bitmap, b, BlendMode.Multiply);
                    b.Dispose();
                    b = null;

                    SetStatus(0.6f + 0.4f * i / total, "Adding alpha motion blur " + i);
                    ConvolutionMatrix m2 = new ConvolutionMatrix(3, 3);
                    m2.M = new int[,]
					{
                        {0,0,0},
                        {1,2,1},
                        {0,0,0}
					};
                    bitmap = BitmapProcessor.Convolve(bitmap, m2, com.taldaza.Common.Channel.Alpha, com.taldaza.Common.VideoDeinterlace.None);

                    SetStatus(0.6f + 0.4f * i / total, "Spatio-temporal deinterlacing field " + i);
                    bitmap = BitmapProcessor.Deinterlace(bitmap, com.taldaza.Common.VideoDeinterlace.Even);
				}
				
				SetStatus(0.6f + 0.4f * i/total, "Strobe blend overlay "+ i);
				// The first processed frame becomes the base that later frames are blended onto.
				// It is not disposed here, because it is now the strobe.
				if(strobe==null) 
				{
					strobe = bitmap;           
				}
				else
				{
					strobe = BitmapProcessor.BlendStrobe(strobe, bitmap, reference);
					bitmap.Dispose();
					bitmap=null;
				}
			}

			SetStatus(1, string.Format("Resizing picture to {0} x {1} pixels", OutputSize.Width, OutputSize.Height));
			// The strobe is built at InputSize and only scaled to OutputSize at the end.
			Bitmap scaled = BitmapProcessor.Scale(strobe, OutputSize);
			strobe.Dispose();
			strobe=null;
            BitmapProcessor.AddText(scaled, Global.ProductName);
            SetStatus(1, "Finished");
			return scaled;
		}

		public Bitmap CreateStrobeV1(XmlElement xmlElement)
		{
			if(xmlElement==null)
			{
				throw new ApplicationException("XmlElement is null");
			}

			XmlElement media=null;
			XmlElement dortebex=null;
			switch(xmlElement.Name)
			{
				case "p:view":
					media = xmlElement;
                    // A view is accepted directly, and its enclosing dortebex3d element supplies the
                    // events.
                    dortebex = com.taldaza.Common.XmlProcessor.SelectSingleElement(media, "ancestor-or-self::p:dortebex3d");
				break;
				case "p:dortebex3d":
					 dortebex = xmlElement;
                     // An dortebex3d element supplies the events itself, and its child view names the
                     // video.
                     media = com.taldaza.Common.XmlProcessor.SelectSingleElement(dortebex, "child::p:view");
				break;
			}

			if(media==null)
			{
				throw new ApplicationException("No valid view found");
			}

			string videofilename = Global.FileManager.GetFileInfo(media).FullName;
			EventCollection eventCollection = new EventCollection();
            eventCollection.LoadFromXml(dortebex);
			return CreateStrobeV1(videofilename, eventCollection);
		}

		public Bitmap CreateStrobeV1(View view)
		{
			string videofilename = Global.FileManager.GetFileInfo(view.FileName).FullName;
			return CreateStrobeV1(videofilename, view.Kinematics.EventCollection);
		}

		/// <summary>
		/// This method extracts video frames defined within the XmlElement
		/// and creates an image based on the selected extraction method.
		/// </summary>
		/// <returns>Bitmap image representing background of
		/// selected video frames including all events defined in the EventCollection.</returns>
        public unsafe Bitmap CreateStrobeV2()
		{
			if(!File.Exists(_filename))
			{
				throw new FileNotFoundException(string.Format("Requested video file '{0}' does not exist", _filename));
			}
			if(_eventCollection==null)
			{
				throw new ArgumentException("EventCollection cannot be determined");
			}
			if(_eventCollection.Count<2)
			{
				throw new ArgumentException("DORTEBEX/Wizard Strobe needs a minimum of 2 events to generate strobe image");
			}
            // Only the Mode1 blend mode is handled below; any other mode is rejected up front.
            if (_blendmode != com.taldaza.Common.StrobeBlendMode.Mode1)
			{
                throw new NotImplementedException(string.Format("'{0}' currently not available.", _blendmode));
			}
			// Without a separate reference video, the Video and Manual background modes read
			// from the clip itself.
			if(string.IsNullOrEmpty(ReferenceVideo))
			{
				ReferenceVideo=_filename;
			}

			string savedir = new FileInfo(_filename).DirectoryName;
			// This is the clip name without its extension, used as the prefix for the intermediate
			// image files.
			string savename= Path.GetFileNameWithoutExtension(_filename);

			Bitmap strobe = null;
			Bitmap reference = CreateTemporalMedian(_filename, _eventCollection);
			int channels = 4;
			int numevents = _eventCollection.Count;
            Rectangle rect;
            PixelFormat pxformat;
            System.Drawing.Imaging.BitmapData data = null;

			// Each image position keeps one Pixel per event, and slot i always belongs to event i.
			// Median, DetermineValues, the noise filter and Blend all read across these arrays.
			pixels = new com.taldaza.Common.Pixel[InputSize.Width,InputSize.Height][];
			for(int x = 0; x < InputSize.Width; x++)
			{
				for(int y = 0; y < InputSize.Height; y++)
				{
                    pixels[x, y] = new com.taldaza.Common.Pixel[numevents];
				}
			}
			com.taldaza.Common.VideoDeinterlace evenOdd;

			// Generate frames
			for(int i = 0; i < numevents; i++)
			{
				float progress = (float)i/(float)numevents;
				Event eventStrobe	= _eventCollection[i];
				eventStrobe.Refresh();
				SetStatus(0.2f * progress,"Extracting frame "+ eventStrobe.Frame);
				if(_state==com.taldaza.Common.ProcessingState.Canceled)
				{
					return null;
				}
				Bitmap bitmap = GetFrame(_filename, eventStrobe.Time, InputSize);
				
				SetStatus(0.2f * progress,"Initial motion detection frame "+ eventStrobe.Frame);
				if(_state==com.taldaza.Common.ProcessingState.Canceled)
				{
					return null;
				}
                bitmap = BitmapProcessor.Blend(bitmap, reference, BlendMode.Distance);
				// When fields are processed, the motion map is filtered and reduced to one field
				// before its pixels are stored.
				if(Deinterlace!=com.taldaza.Common.VideoDeinterlace.None)
				{ 
					evenOdd = Deinterlace;
                    if(evenOdd==com.taldaza.Common.VideoDeinterlace.Automatic)
					{ 
						// In Automatic mode the field is chosen for each event from the video
						// information, rather than fixed for the whole clip.
						evenOdd = _vi.GetEvenOdd(eventStrobe);
					}
					
					SetStatus(0.2f * progress,"Distributing motion deinterlaced fields "+ eventStrobe.Frame);
					if(_state==com.taldaza.Common.ProcessingState.Canceled)
					{
						return null;
					}
                    ConvolutionMatrix m = new ConvolutionMatrix(3, 3);
                    // The weights sit only in the rows above and below, so each line is compared
                    // with its neighbours from the other field. The filter works on the alpha
                    // channel of the chosen field.
                    m.M = new int[,]
					{
                        {1,2,1},
                        {0,0,0},
                        {1,2,1}
					};
                    Bitmap b = BitmapProcessor.Convolve(bitmap, m, com.taldaza.Common.Channel.Alpha, evenOdd);
					
					SetStatus(0.2f * progress,"Blending motion deinterlaced fields "+ eventStrobe.Frame);
					if(_state==com.taldaza.Common.ProcessingState.Canceled)
					{
						return null;
					}
					// Multiplying keeps motion only where the line and its neighbouring lines both
					// show a difference.
					bitmap = BitmapProcessor.Blend(bitmap, b, BlendMode.Multiply);
					b.Dispose();
					b = null;
					
					SetStatus(0.2f * progress,"Adding Gaussian blur to alpha channel "+ eventStrobe.Frame);
					if(_state==com.taldaza.Common.ProcessingState.Canceled)
					{
						return null;
					}
                    ConvolutionMatrix m2 = new ConvolutionMatrix(3, 3);
                    // A horizontal 1-2-1 smoothing of the alpha channel over the whole frame.
                    m2.M = new int[,]
					{
                        {0,0,0},
                        {1,2,1},
                        {0,0,0}
					};
                    bitmap = BitmapProcessor.Convolve(bitmap, m2, com.taldaza.Common.Channel.Alpha, com.taldaza.Common.VideoDeinterlace.None);

					SetStatus(0.2f * progress,"Spatio-temporal deinterlacing field "+ eventStrobe.Frame);
					// The map is cut down to the chosen field after filtering, so the filters
					// still see both fields.
					bitmap = BitmapProcessor.Deinterlace(bitmap, evenOdd);
				}
				
				SetStatus(0.2f * progress,"Preparing frame for spatio-temporal analysis "+ eventStrobe.Frame);
				if(_state==com.taldaza.Common.ProcessingState.Canceled)
				{
					return null;
				}
                rect = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
                pxformat = bitmap.PixelFormat;
				data = bitmap.LockBits(rect, ImageLockMode.ReadOnly, pxformat);
				IntPtr ptrFirstPixel = data.Scan0;
				// Stride can be wider than the pixel data, so this many padding bytes are skipped
				// at the end of each row. The walk assumes 4 bytes per pixel. For example, at 320
				// pixels wide with a stride of 1280 the offset is 0; a stride of 1284 would skip 4
				// bytes per row.
				int offset = data.Stride - bitmap.Width * channels;
				byte* ptr = (byte*)(void*) ptrFirstPixel;
				for (int y = 0; y < InputSize.Height; y++)
				{
					for (int x = 0; x < InputSize.Width; x++)
					{
                        // GDI+ keeps 32-bit pixels in memory as blue, green, red, alpha, so bytes
                        // 2, 1 and 0 are passed as red, green and blue.
                        com.taldaza.Common.Pixel pixel = com.taldaza.Common.Pixel.FromRGB(ptr[2], ptr[1], ptr[0]);
						// Frame holds the event index, not the video frame number. Blend relies on
						// it after sorting, because the sort moves each pixel away from its
						// original slot.
						pixel.Frame = i;
						pixels[x,y][i] = pixel;
						ptr+=channels;
					}
					ptr += offset;
				}
				bitmap.UnlockBits(data);
				bitmap = null;
			}

			SetStatus(0.3f, "Determining reference frame");
			if(_state==com.taldaza.Common.ProcessingState.Canceled)
			{
				return null;
			}
            // The background is worked out in Lab from the stored pixels. This is why all frames
            // are gathered before it.
            com.taldaza.Common.ColorLab[,] labReference = GetLabReference();
			if(_state==com.taldaza.Common.ProcessingState.Canceled)
			{
				return null;
			}
            Bitmap bLabReference = null;

			bLabReference = BitmapProcessor.ConvertLabToBitmap(labReference);

			// The intermediate images use the Lab background as their alpha channel. They are
			// written next to the clip.
			if(SaveImages)
			{
                bLabReference.Save(Path.Combine(savedir, savename + "-aw-ref.bmp"), ImageFormat.Bmp);
				for(int i = 0; i < numevents; i++)
				{
					float progress = (float)i/(float)numevents;
					SetStatus(0.4f + 0.1f * progress, string.Format("Saving intermediate image {0}%",(int)(progress*100)));
					if(_state==com.taldaza.Common.ProcessingState.Canceled)
					{
						return null;
					}
					Bitmap bb = BitmapProcessor.ConvertPixelsToBitmap(pixels, i);
                    BitmapProcessor.SetAlphaChannel(bb, bLabReference);
                    bb.Save(Path.Combine(savedir, string.Format(savename + "-aw-ev-{0}.bmp", i)), ImageFormat.Bmp);
					BitmapProcessor.Destroy(bb);
				}
			}

			float activityLevel;
			float progress1;
			for(int y = 0; y < InputSize.Height; y++)
			{
				progress1 = (float)y/(float)InputSize.Height;
				// Progress and stop checks run every 25 rows to keep the overhead of reporting
				// low.
				if(y % 25 == 0)
				{ 
					SetStatus(0.5f + 0.1f * progress1, string.Format("Determining spatio-temporal activity {0}%",(int)(progress1*100)));
					if(_state==com.taldaza.Common.ProcessingState.Canceled)
					{
						return null;
					}
				}
				for(int x = 0; x < InputSize.Width; x++)
				{
					// This must run before the noise filter, which reads the Value set here.
					DetermineValues(pixels[x,y], labReference[x,y]);
				}
			}

			float[,,] blur = new float[InputSize.Width,InputSize.Height,numevents];
            ConvolutionMatrix m3 = new ConvolutionMatrix(5, 5);
            // The weights add up to 20 and form a diamond, so the centre pixel counts most and the
            // corners of the 5x5 square count nothing.
            m3.M = new int[,]
			{
                {0,0,1,0,0},
                {0,1,2,1,0},
                {1,2,4,2,1},
                {0,1,2,1,0},
                {0,0,1,0,0}
			};
			int xoffset= (m3.Width - 1)/2;
			int yoffset= (m3.Height - 1)/2;
			float v = 0;

			for(int i=0; i < numevents; i++)
			{
				float progress3 =(float) i/(float)numevents;
				SetStatus(0.6f+0.1f*progress3, string.Format("Removing noise from spatio-temporal activity {0}%",(int)(progress3*100)));
				if(_state==com.taldaza.Common.ProcessingState.Canceled)
				{
					return null;
				}
				for(int y = 0; y < InputSize.Height; y++)
				{
					for(int x = 0; x < InputSize.Width; x++)
					{
						// The kernel needs two pixels of margin on each side. The outer two rows
						// and columns keep their unfiltered values.
						if(x >= xoffset && x < InputSize.Width-xoffset && y >= yoffset && y < InputSize.Height-yoffset)
						{
							v = 0;
							for (int i1 = 0; i1 < m3.Width; i1++)
							{
								for (int j1 = 0; j1 < m3.Height; j1++)
								{	
									// Row i1 of the kernel moves y and column j1 moves x. The
									// kernel is symmetric, so which axis each index drives does
									// not change the result.
									float value = pixels[x + j1 - xoffset, y + i1 - yoffset][i].Value;
									float weight = (float)m3.M[i1, j1];
									v += value * weight ;
								}
							}
							v = v / m3.Factor + m3.Offset;
							blur[x, y, i] = v;
						}
						else
						{
							blur[x, y, i] = pixels[x, y][i].Value;
						}
					}
				}
			}

			SetStatus(0.7f, "Blending frames based on spatio-temporal activity");
			if(_state==com.taldaza.Common.ProcessingState.Canceled)
			{
				return null;
			}
			activityLevel = 0;
			for(int y = 0; y < InputSize.Height; y++)
			{
				for(int x = 0; x < InputSize.Width; x++)
				{
					float sum =0;
					for(int i = 0; i < numevents; i++)
					{
						// Alpha and Value both take the smoothed activity, because Blend ranks and
						// weights each pixel by these values.
						pixels[x,y][i].Alpha = blur[x,y,i];
						pixels[x,y][i].Value = blur[x,y,i];
						sum+=pixels[x,y][i].Value;
					}
					activityLevel = Math.Max(activityLevel, sum);
					Blend(pixels[x,y]);
				}
			}

			SetStatus(0.8f,"Constructing final strobe image");
			if(_state==com.taldaza.Common.ProcessingState.Canceled)
			{
				return null;
			}
			// Each output pixel is built from the per-event pixels, using the alphas that Blend
			// set.
			strobe = BitmapProcessor.Blend(pixels);
			if(SaveImages)
			{
				Bitmap bb = (Bitmap)strobe.Clone();
                BitmapProcessor.SetAlphaChannel(bb, bLabReference);
                bb.Save(Path.Combine(savedir, savename + "-aw-strobe.bmp"), ImageFormat.Bmp);
				BitmapProcessor.Destroy(bb);
			}
			SetStatus(0.9f, string.Format("Resizing picture to {0} x {1} pixels", OutputSize.Width, OutputSize.Height));
			if(_state==com.taldaza.Common.ProcessingState.Canceled)
			{
				return null;
			}
			Bitmap bb2 = BitmapProcessor.Scale(strobe, OutputSize);
			BitmapProcessor.Destroy(strobe);
			BitmapProcessor.Destroy(reference);
            BitmapProcessor.Destroy(bLabReference);
            pixels=null;
            blur = null;
            // The temporary frame files are removed only after the median and the strobe are
            // complete.
            FileManager.DeleteTempFiles();
			SetStatus(0.95f,"Adding copyright information");
			if(_state==com.taldaza.Common.ProcessingState.Canceled)
			{
				return null;
			}
            BitmapProcessor.AddText(bb2, Global.ProductName);
            SetStatus(1, "Finished");
			return bb2;
		}

		private com.taldaza.Common.ColorLab[,]  GetLabReference()
		{
			Bitmap bReference = null;
			com.taldaza.Common.ColorLab[,] labReference = null;
			// Video takes the background from the reference event's time in ReferenceVideo.
			// Manual uses time 0 of that video.
			switch(StrobeBackgroundMode)
			{
				case com.taldaza.Common.StrobeBackgroundMode.Automatic:
					labReference = new com.taldaza.Common.ColorLab[InputSize.Width,InputSize.Height];
					for(int y = 0; y < InputSize.Height; y++)
					{
						float progress = (float)y/(float)InputSize.Height;
						if(y % 25 == 0)
						{ 
							SetStatus(0.4f + 0.1f * progress, string.Format("Determining reference image {0}%",(int)(progress*100)));
							if(_state==com.taldaza.Common.ProcessingState.Canceled)
							{
								// Stopping here returns null to CreateStrobeV2.
								return null;
							}
						}
						for(int x = 0; x < InputSize.Width; x++)
						{
							labReference[x,y] = Median(pixels[x,y]);
						}
					}
				break;
				case com.taldaza.Common.StrobeBackgroundMode.Color:
					labReference = new com.taldaza.Common.ColorLab[InputSize.Width,InputSize.Height];
					com.taldaza.Common.ColorLab cl = com.taldaza.Common.ColorLab.FromRGB(ReferenceColor);
					for(int y = 0; y < InputSize.Height; y++)
					{
						float progress = (float)y/(float)InputSize.Height;
						if(y % 25 == 0)
						{ 
							SetStatus(0.4f + 0.1f * progress, string.Format("Determining reference image {0}%",(int)(progress*100)));
							if(_state==com.taldaza.Common.ProcessingState.Canceled)
							{
								return null;
							}
						}
						for(int x = 0; x < InputSize.Width; x++)
						{
							labReference[x,y] = cl;
						}
					}
				break;
				case com.taldaza.Common.StrobeBackgroundMode.Video:
					double streamtime = _eventCollection.EventReference.Time;
					bReference = GetFrame(ReferenceVideo, streamtime, InputSize);
					labReference = BitmapProcessor.ConvertBitmapToLab(bReference);
				break;
				case com.taldaza.Common.StrobeBackgroundMode.Manual:
					streamtime = 0;
					bReference = GetFrame(ReferenceVideo, streamtime, InputSize);
					labReference = BitmapProcessor.ConvertBitmapToLab(bReference);
				break;
			}
			// Only the video-based modes create a bitmap here. It is no longer needed once it has
			// been turned into Lab values.
			if(bReference!=null) bReference.Dispose();
			bReference=null;

			return labReference;
		}

        private void DetermineValues(com.taldaza.Common.Pixel[] pixels, com.taldaza.Common.ColorLab clReference)
		{
			for(int i = 0; i < pixels.Length; i++)
			{
				// Value becomes the squared Lab distance from the background estimate. The larger
				// it is, the more that pixel is taken to be moving at that event.
				pixels[i].Value = pixels[i].DifferenceSquared(clReference);
			}
		}

        private void Blend(com.taldaza.Common.Pixel[] pixels)
		{
			// After this sort, only the last BlendLevel entries keep their alpha; the earlier ones
			// are zeroed. For example, with 12 events and BlendLevel 3, entries 0 to 8 are cleared
			// and 9, 10 and 11 stay. If BlendLevel is count or more, nothing is cleared.
			Array.Sort(pixels);
			int count = pixels.Length;

			for(int i = 0; i < count; i++)
			{
				if(count-i > BlendLevel)
				{
					pixels[i].Alpha=0.0f;
				}
			}
			switch(StrobeBlendOptions)
			{
                case com.taldaza.Common.StrobeBlendOptions.Linear:
					for(int i = 0; i < count; i++)
					{
						// Linear weighting grows with the event index. With 10 events, event 0 is
						// scaled by 0.1 and event 9 by 1.0, so later events show more strongly.
						float progress = (float)(pixels[i].Frame+1)/(float)count;
						pixels[i].Alpha = progress * pixels[i].Alpha;
					}
				break;
                case com.taldaza.Common.StrobeBlendOptions.MaximumLastIndex:
					float max=1;
					int index = 0;
					for(int i = 0; i < count; i++)
					{
						// This finds the highest event index whose alpha is above 1. If none
						// qualifies, index stays 0, and the entry for event 0 is the one boosted
						// fourfold below.
						if(pixels[i].Frame > index && pixels[i].Alpha > max)
						{
							index=pixels[i].Frame;
						}
					}
					for(int i = 0; i < count; i++)
					{
						if(pixels[i].Frame == index)
						{
							pixels[i].Alpha = pixels[i].Alpha * 4;
						}
					}
				break;
                case com.taldaza.Common.StrobeBlendOptions.MaximumOnly:
				break;
			}

			float best=0;
			for(int i = 0; i < count; i++)
			{
				best += pixels[i].Alpha;
			}
			// The alphas are scaled to sum to 1, so the final blend is a weighted average. For
			// example, alphas 2, 1 and 1 become 0.5, 0.25 and 0.25.
			if(best > 0)
			{
				for(int i = 0; i < count; i++)
				{
					pixels[i].Alpha = pixels[i].Alpha / best;
				}
			}
			else
			{
				// When no entry has any weight, the last entry in sorted order takes the whole
				// pixel, so every position still gets exactly one source.
				for(int i = 0; i < count-1; i++)
				{
					pixels[i].Alpha=0;
				}
				pixels[count-1].Alpha=1;
			}
		}

		/// <summary>
		/// This function sorts an array of floating point numbers and returns the middle value.
		/// </summary>
		Common.ColorLab Median(com.taldaza.Common.Pixel[] pixels)
		{
			int count = pixels.Length;
			float[] rL = new float[count];
			float[] rA = new float[count];
			float[] rB = new float[count];
			for(int i = 0; i < count; i++)
			{
				rL[i] = pixels[i].ColorLab.L;
				rA[i] = pixels[i].ColorLab.A;
				rB[i] = pixels[i].ColorLab.B;
			}
			// Each channel is reduced on its own, so the resulting colour need not match any
			// single frame's pixel.
			float L = Median(rL);
			float A = Median(rA);
			float B = Median(rB);
            return new com.taldaza.Common.ColorLab(L, A, B);
		}

		float Median(float[] list)
		{
			if(list==null)
			{
				throw new ArgumentException("List of values unknown");
			}
			int n = list.Length;
			// At least two samples are required. CreateStrobeV2 insists on two events, which meets
			// this for every pixel.
			if(n < 2)
			{
				throw new ArgumentException(string.Format("Cannot determine median based on {0} values",n));
			}
			// The array is sorted in place. Median(Pixel[]) passes fresh copies, so the pixel
			// arrays themselves are untouched here.
			Array.Sort(list);
			if((n % 2)==1)
			{
				return list[(n-1)/2];
			}
			// With an even count the two middle values are averaged. For example, 1, 3, 5 and 7
			// give 4.
			return (list[n/2-1] + list[n/2])/2;
		}

		/// <summary>
		/// This method returns a number representing the pixel aspect ratio.
		/// </summary>
		/// <param name="type">The type of media format.</param>
		/// <returns>The known aspect ratio for the requested media type.</returns>
        public static float GetAspectRatio(com.taldaza.Common.PixelAspectRatioType type)
		{
			switch(type)
			{
                case com.taldaza.Common.PixelAspectRatioType.NTSC:
					return 0.9f;
                case com.taldaza.Common.PixelAspectRatioType.NTSCW:
					return 1.2f;
                case com.taldaza.Common.PixelAspectRatioType.PAL:
					return 1.066f;
                case com.taldaza.Common.PixelAspectRatioType.PALW:
					return 1.42f;
                case com.taldaza.Common.PixelAspectRatioType.Anamorphic:
					return 2.0f;
				// Any type not listed is treated as square, with ratio 1.0.
				default:
					return 1.0f;
			}
		}

		private void SetStatus(float progress, string message)
		{
			Global.Trace(message);
            com.taldaza.Common.StatusArgs args = new com.taldaza.Common.StatusArgs();
			args.Message=message;
			args.Progress=progress;
			// A handler, where one is attached, can set args.State, and the value copied back here
			// is what each Canceled check reads.
			if(StatusChanged != null) StatusChanged(this, args);
			// Every processing loop checks this state after reporting progress, so a stop request
			// takes effect at the next status update.
			_state = args.State;
		}

		/// <summary>
		/// Handle status changed events.
		/// </summary>
		private void OnStatusChanged(object sender, com.taldaza.Common.StatusArgs e)
		{
		}

        #endregion

        public void Dispose()
        {
            // Dispose does no per-instance cleanup; it hands over to Global.Cleanup.
            Global.Cleanup();
        }
    }
}
