// Stand-in for the DirectShow capture wrapper com.DORTEBEX.DirectShow.Capture (Filters, device collections, Capture,
// property pages) and the two DirectShow declarations com.DORTEBEX.DirectShow.AMMediaType and ISampleGrabber, as
// 002_comtaldaza/src/Wizard/Controls/CaptureVideo.cs and Wizard/IMediaDet.cs use them. Plain: there is one stand-in
// camera and one stand-in microphone and no compressors; a capture shows no preview and, when stopped, records a
// test-pattern clip (with a test tone) as long as the capture ran, to its Filename with ffmpeg.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace com.DORTEBEX.DirectShow
{
	/// <summary>
	/// A DirectShow media type (declaration only).
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public class AMMediaType
	{
	}

	/// <summary>
	/// The DirectShow sample grabber (declaration only).
	/// </summary>
	public interface ISampleGrabber
	{
	}
}

namespace com.DORTEBEX.DirectShow.Capture
{
	/// <summary>
	/// A capture device or compressor.
	/// </summary>
	public class Filter
	{
		public string Name;

		public Filter(string name)
		{
			Name = name;
		}
	}

	public class FilterCollection
	{
		private List<Filter> _filters = new List<Filter>();

		public FilterCollection(params Filter[] filters)
		{
			_filters.AddRange(filters);
		}

		public int Count
		{
			get { return _filters.Count; }
		}

		public Filter this[int index]
		{
			get { return _filters[index]; }
		}
	}

	/// <summary>
	/// The filters of this machine: one stand-in camera, one stand-in microphone, no compressors.
	/// </summary>
	public class Filters
	{
		public FilterCollection VideoInputDevices = new FilterCollection(new Filter("Stand-in camera (test pattern)"));
		public FilterCollection AudioInputDevices = new FilterCollection(new Filter("Stand-in microphone (test tone)"));
		public FilterCollection VideoCompressors = new FilterCollection();
		public FilterCollection AudioCompressors = new FilterCollection();
	}

	/// <summary>
	/// An input (line) of an audio device.
	/// </summary>
	public class Source
	{
		public string Name;

		public Source(string name)
		{
			Name = name;
		}

		public override string ToString()
		{
			return Name;
		}
	}

	public class SourceCollection
	{
		private List<Source> _sources = new List<Source>();

		public SourceCollection(params Source[] sources)
		{
			_sources.AddRange(sources);
		}

		public int Count
		{
			get { return _sources.Count; }
		}

		public Source this[int index]
		{
			get { return _sources[index]; }
		}
	}

	/// <summary>
	/// A settings page of a device; the stand-in devices have no settings, so Show shows nothing.
	/// </summary>
	public class PropertyPage
	{
		public string Name;

		public PropertyPage(string name)
		{
			Name = name;
		}

		public void Show(Control owner)
		{
		}
	}

	public class PropertyPageCollection
	{
		private List<PropertyPage> _pages = new List<PropertyPage>();

		public PropertyPageCollection(params PropertyPage[] pages)
		{
			_pages.AddRange(pages);
		}

		public int Count
		{
			get { return _pages.Count; }
		}

		public PropertyPage this[int index]
		{
			get { return _pages[index]; }
		}
	}

	/// <summary>
	/// A capture from a video and/or an audio device into Filename.
	/// </summary>
	public class Capture : IDisposable
	{
		private Filter _videoDevice;
		private Filter _audioDevice;
		private DateTime _started;

		public Control PreviewWindow;
		public Filter AudioCompressor, VideoCompressor;
		public SourceCollection AudioSources;
		public Source AudioSource;
		public PropertyPageCollection PropertyPages;
		public string Filename;
		public bool Capturing;

		/// <summary>
		/// Raised by Stop once the clip is written.
		/// </summary>
		public event EventHandler CaptureComplete;

		public Capture(Filter videoDevice, Filter audioDevice)
		{
			_videoDevice = videoDevice;
			_audioDevice = audioDevice;
			AudioSources = audioDevice == null ? new SourceCollection() : new SourceCollection(new Source("Microphone"));
			AudioSource = AudioSources.Count > 0 ? AudioSources[0] : null;
			PropertyPages = videoDevice == null ? new PropertyPageCollection() : new PropertyPageCollection(new PropertyPage("Video Capture Device"));
		}

		public bool Stopped
		{
			get { return !Capturing; }
		}

		public void Start()
		{
			_started = DateTime.Now;
			Capturing = true;
		}

		/// <summary>
		/// Writes the clip (as long as the capture ran) with ffmpeg, then raises CaptureComplete.
		/// </summary>
		public void Stop()
		{
			string seconds = Math.Max(0.04, (DateTime.Now - _started).TotalSeconds).ToString("0.###", CultureInfo.InvariantCulture);
			Capturing = false;
			string inputs = "";
			if (_videoDevice != null)
				inputs += " -f lavfi -i testsrc=size=320x240:rate=25";
			if (_audioDevice != null)
				inputs += " -f lavfi -i sine=frequency=440:sample_rate=44100";
			ProcessStartInfo info = new ProcessStartInfo("ffmpeg", "-nostdin -loglevel error -y" + inputs + " -t " + seconds + " \"" + Filename + "\"");
			info.UseShellExecute = false;
			info.RedirectStandardError = true;
			using (Process ffmpeg = Process.Start(info))
			{
				string errors = ffmpeg.StandardError.ReadToEnd();
				ffmpeg.WaitForExit();
				if (ffmpeg.ExitCode != 0)
					throw new ApplicationException("Recording " + Filename + " failed: " + errors);
			}
			if (CaptureComplete != null)
				CaptureComplete(this, EventArgs.Empty);
		}

		public void Dispose()
		{
		}
	}
}
