/*
 * Picture ties a thumbnail image to one camera view at one event frame and size, named on disk by
 * a key built from those values. Get overloads build it in memory with paths taken from the view's
 * video file; GetStored finds or creates a matching p:picture XML element, then loads or extracts
 * the image and saves it. The Bitmap getter fills itself lazily from the thumbnail file, then the
 * video, then a blank image.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using com.taldaza.Common;

namespace com.taldaza.Wizard
{
	public class Picture : BusinessObject
	{
		private Bitmap _bitmap;
		private string _filenamebitmap = string.Empty;
		private string _filenamevideo = string.Empty;
		private View _view = null;
		private Event _event = null;
		private int _camera;
		private int _frame;
		private Size _size;

		public Bitmap Bitmap
		{
			set
			{
				if (_bitmap == value) return;
				_bitmap = value;
				SetPropertyChanged(this, System.Reflection.MethodInfo.GetCurrentMethod());			
			}
			get
			{
				// Loads only on first read; later changes to the file names or Size do not refresh
				// an image already cached.
				if (_bitmap == null)
					_bitmap = GetBitmap();
				return _bitmap; 
			}
		}

		private Bitmap GetBitmap()
		{
			// An existing thumbnail file wins, so one already on disk is reused rather than
			// regenerated.
			if (File.Exists(FileNameBitmap))
			{
				Global.Trace(this, string.Format("Getting existing thumbnail {0}...", FileNameBitmap));
				return new Bitmap(FileNameBitmap);
			}

			Bitmap bitmap = null;

			// With neither file present, e.g. while both names are still empty, a blank bitmap of
			// Size is made and nothing is written.
			if (File.Exists(FileNameVideo))
			{
				Global.Trace(this, string.Format("Creating new thumbnail {0}...", FileNameBitmap));
				// Without an Event the frame is taken from time 0.0 of the video.
				double time = 0.0;
				if (this.Event != null)
					time = this.Event.Time;

				VideoProcessor vp = new VideoProcessor();
				bitmap = vp.GetFrame(FileNameVideo, time, Size);
				// Writing the grabbed frame to FileNameBitmap lets the next load take the first
				// branch.
				BitmapProcessor.SaveAs(bitmap, FileNameBitmap);
			}
			else
				bitmap = BitmapProcessor.Create(Size);

			return bitmap;
		}

		public string FileNameBitmap
		{
			set
			{
				if (_filenamebitmap == value) return;
				_filenamebitmap = value;
				SetPropertyChanged(this, System.Reflection.MethodInfo.GetCurrentMethod());			
			}
			get
			{
				return _filenamebitmap; 
			}
		}

		public string FileNameVideo
		{
			set
			{
				if (_filenamevideo == value) return;
				_filenamevideo = value;
				SetPropertyChanged(this, System.Reflection.MethodInfo.GetCurrentMethod());			
			}
			get
			{
				return _filenamevideo; 
			}
		}

		public View View
		{
			set
			{
				if (_view == value) return;
				_view = value;
				SetPropertyChanged(this, System.Reflection.MethodInfo.GetCurrentMethod());			
			}
			get
			{
				return _view; 
			}
		}

		public Event Event
		{
			set
			{
				if (_event == value) return;
				_event = value;
				SetPropertyChanged(this, System.Reflection.MethodInfo.GetCurrentMethod());			
			}
			get
			{
				return _event; 
			}
		}

		public int Camera
		{
			set
			{
				if (_camera == value) return;
				_camera = value;
				SetPropertyChanged(this, System.Reflection.MethodInfo.GetCurrentMethod());			
			}
			get
			{
				return _camera; 
			}
		}

		public int Frame
		{
			set
			{
				if (_frame == value) return;
				_frame = value;
				SetPropertyChanged(this, System.Reflection.MethodInfo.GetCurrentMethod());			
			}
			get
			{
				return _frame; 
			}
		}
		public Size Size
		{
			set
			{
				if (_size == value) return;
				_size = value;
				SetPropertyChanged(this, System.Reflection.MethodInfo.GetCurrentMethod());			
			}
			get
			{
				return _size;
			}
		}

		/// <summary>
		/// Width and Height write into the _size struct field directly, so Size changes too, but
		/// the change notice names Width or Height rather than Size.
		/// </summary>
		public int Width
		{
			set
			{
				if (_size.Width == value) return;
				_size.Width = value;
				SetPropertyChanged(this, System.Reflection.MethodInfo.GetCurrentMethod());			
			}
			get
			{
				return _size.Width;
			}
		}

		public int Height
		{
			set
			{
				if (_size.Height == value) return;
				_size.Height = value;
				SetPropertyChanged(this, System.Reflection.MethodInfo.GetCurrentMethod());			
			}
			get
			{
				return _size.Height;
			}
		}

		public static Picture Get()
		{
			return new Picture();
		}

		public static Picture Get(XmlElement elem)
		{
			return new Picture(elem);
		}

		public static Picture Get(View view, Event ev)
		{
			return Get(view, ev, new Size(240, 180));
		}

		/// <summary>
		/// Both view and ev are dereferenced, so neither may be null; paths are set only when the
		/// view has an XML element, otherwise Bitmap falls back to a blank image.
		/// </summary>
		public static Picture Get(View view, Event ev, Size size)
		{
			Picture picture = Get();
			picture.View = view;
			picture.Event = ev;
			picture.Camera = view.Camera;
			picture.Frame = ev.Frame;
			picture.Size = size;

			if (picture.View.XmlElement != null)
			{
				FileInfo fi = Global.FileManager.GetFileInfo(picture.View.XmlElement);
				picture.FileNameVideo = fi.FullName;

				// Replaces the video extension with the frame key, e.g. run.avi for camera 2,
				// frame 15 at 240x180 becomes run.cam-2.frame-15.240x180.jpg.
				picture.FileNameBitmap = Path.ChangeExtension(fi.FullName, 
					string.Format(".cam-{0}.frame-{1}.{2}x{3}.jpg", picture.Camera, picture.Frame, picture.Width, picture.Height)); 
			}
			return picture;
		}

		/// <summary>
		/// Always uses 240x180: finds a child p:picture of the view whose camera, frame, width and
		/// height all match, creates one if none does, makes sure the thumbnail file exists and
		/// saves.
		/// </summary>
		public static Picture GetStored(View view, Event ev)
		{
			int width = 240;
			int height = 180;

			string xpath = "";
			XmlProcessor.SelectSingleElement(view.XmlElement, "ancestor-or-self::p:dortebex3d");
			XmlElement elem;
			Picture picture;

			xpath = "child::p:picture[@camera='{0}'][@frame='{1}'][@width='{2}'][@height='{3}']";
			xpath = string.Format(xpath,
				view.Camera, ev.Frame, width, height);

			elem = XmlProcessor.SelectSingleElement(view.XmlElement, xpath);
			if (elem == null)
				elem = XmlProcessor.CreateElement(view.XmlElement, "p:picture");

			// The four values are assigned after construction so they hold even for a freshly
			// created element.
			picture = new Picture(elem);
			picture.Camera = view.Camera;
			picture.Frame = ev.Frame;
			picture.Width = width;
			picture.Height = height;

			FileInfo fi = Global.FileManager.GetFileInfo(view.XmlElement);
			string filenamebitmap = Path.ChangeExtension(fi.FullName, 
				string.Format(".cam-{0}.frame-{1}.{2}x{3}.jpg", picture.Camera, picture.Frame, picture.Width, picture.Height));

			picture.FileNameBitmap = filenamebitmap;

			// Unlike GetBitmap, a missing thumbnail is grabbed deinterlaced and from ev.Time;
			// Event itself is not set on the picture here.
			if (File.Exists(filenamebitmap))
				picture.Bitmap = new Bitmap(filenamebitmap);
			else
			{
				Global.Trace(picture, string.Format("Creating thumbnail {0}...", new FileInfo(filenamebitmap).Name));
				VideoProcessor vp = new VideoProcessor();
				picture.Bitmap = vp.GetDeinterlacedFrame(fi.FullName, ev.Time, picture.Size);
				BitmapProcessor.SaveAs(picture.Bitmap, filenamebitmap);
			}
			// SaveToXml writes the four attributes that the XPath above matches on.
			picture.Save();

			return picture;
		}

		public Picture()
		{
			InitializePicture();
		}

		public Picture(XmlElement elem)
		{
			InitializePicture();
			XmlElement = elem;
		}

		private void InitializePicture()
		{
			_xmlElementName = "p:picture";
			_name = "Picture";
		}

		protected override void LoadFromXml()
		{
			// Reads the same four attributes that SaveToXml writes.
			Camera = Parser.ToInt32(GetAttribute("camera"));
			Frame = Parser.ToInt32(GetAttribute("frame"));
			Width = Parser.ToInt32(GetAttribute("width"));
			Height = Parser.ToInt32(GetAttribute("height"));
		}

		protected override void SaveToXml()
		{
			SetAttribute("camera", Camera);
			SetAttribute("frame", Frame);
			SetAttribute("width", Width);
			SetAttribute("height", Height);
		}
	}
}
