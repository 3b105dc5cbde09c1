// Stand-in for DexterLib's media detector (MediaDet, MediaDetClass; DirectShow's qedit.dll) as
// VideoProcessor.cs uses it: streams of a media file and frames of its video, read with
// ffprobe/ffmpeg. MediaDetClass also implements the program's own IMediaDet declaration, so that
// GetBitmapBits works through it.
using System;
using System.Collections;
using System.Runtime.InteropServices;
using com.DORTEBEX.DirectShow;
using com.taldaza.Wizard;
using stubs.Video;

namespace DexterLib
{
	/// <summary>
	/// Finds the streams of a media file and grabs frames of its video.
	/// </summary>
	public interface MediaDet
	{
		string Filename { get; set; }
		int OutputStreams { get; }
		int CurrentStream { get; set; }
		string StreamTypeB { get; }
		void WriteBitmapBits(double StreamTime, int Width, int Height, string Filename);
	}

	/// <summary>
	/// The media detector, handing on to ffprobe (streams) and ffmpeg (frames).
	/// </summary>
	public class MediaDetClass : MediaDet, IMediaDet
	{
		private const int S_OK = 0;
		private const int E_FAIL = unchecked((int)0x80004005);
		private const int E_NOTIMPL = unchecked((int)0x80004001);
		private const string MEDIATYPE_Video = "{73646976-0000-0010-8000-00AA00389B71}";
		private const string MEDIATYPE_Audio = "{73647561-0000-0010-8000-00AA00389B71}";
		private const string GUID_NULL = "{00000000-0000-0000-0000-000000000000}";
		private const int BitmapInfoHeaderSize = 40;

		private string _filename;
		private Hashtable[] _probe = new Hashtable[] { new Hashtable() };
		private int _currentStream;

		/// <summary>
		/// Gets/sets the media file; setting it reads the file's streams.
		/// </summary>
		public string Filename
		{
			get { return _filename; }
			set
			{
				_probe = FFmpeg.Probe(value);
				_filename = value;
				_currentStream = 0;
			}
		}

		/// <summary>
		/// Gets the number of streams in the file.
		/// </summary>
		public int OutputStreams
		{
			get { return _probe.Length - 1; }
		}

		/// <summary>
		/// Gets/sets the stream the other queries and the frame grabbing refer to.
		/// </summary>
		public int CurrentStream
		{
			get { return _currentStream; }
			set
			{
				if (value < 0 || value >= OutputStreams) throw new ArgumentOutOfRangeException("CurrentStream");
				_currentStream = value;
			}
		}

		/// <summary>
		/// Gets the major media type of the current stream as a GUID string.
		/// </summary>
		public string StreamTypeB
		{
			get
			{
				switch (Stream["codec_type"] as string)
				{
					case "video": return MEDIATYPE_Video;
					case "audio": return MEDIATYPE_Audio;
					default: return GUID_NULL;
				}
			}
		}

		private Hashtable Stream
		{
			get { return _probe.Length > _currentStream + 1 ? _probe[_currentStream + 1] : new Hashtable(); }
		}

		/// <summary>
		/// Writes the frame at the given time, scaled to the given size, to a 24-bit BMP file.
		/// </summary>
		public void WriteBitmapBits(double StreamTime, int Width, int Height, string Filename)
		{
			FFmpeg.Run("ffmpeg", string.Format("-v error -ss {0} -i {1} -map 0:{2} -frames:v 1 -vf scale={3}:{4} -pix_fmt bgr24 -f image2 -c:v bmp -y {5}",
				FFmpeg.Seconds(StreamTime), FFmpeg.Quote(_filename), _currentStream, Width, Height, FFmpeg.Quote(Filename)));
		}

		/// <summary>
		/// The frame at the given time, scaled to the given size, as 24-bit pixels (blue, green,
		/// red), rows bottom-up without padding; null when there is no frame at that time.
		/// </summary>
		private byte[] GetPixels(double streamTime, int width, int height)
		{
			byte[] pixels = FFmpeg.Run("ffmpeg", string.Format("-v error -ss {0} -i {1} -map 0:{2} -frames:v 1 -vf scale={3}:{4},vflip -pix_fmt bgr24 -f rawvideo -",
				FFmpeg.Seconds(streamTime), FFmpeg.Quote(_filename), _currentStream, width, height));
			return pixels.Length == width * height * 3 ? pixels : null;
		}

		#region IMediaDet

		int IMediaDet.get_Filter(out IntPtr pVal)
		{
			pVal = IntPtr.Zero;
			return E_NOTIMPL;
		}

		int IMediaDet.put_Filter(IntPtr newVal)
		{
			return E_NOTIMPL;
		}

		int IMediaDet.get_OutputStreams(out int pVal)
		{
			pVal = OutputStreams;
			return S_OK;
		}

		int IMediaDet.get_CurrentStream(out int pVal)
		{
			pVal = _currentStream;
			return S_OK;
		}

		int IMediaDet.put_CurrentStream(int newVal)
		{
			CurrentStream = newVal;
			return S_OK;
		}

		int IMediaDet.get_StreamType(out Guid pVal)
		{
			pVal = new Guid(StreamTypeB);
			return S_OK;
		}

		int IMediaDet.get_StreamTypeB(out string pVal)
		{
			pVal = StreamTypeB;
			return S_OK;
		}

		int IMediaDet.get_StreamLength(out double pVal)
		{
			pVal = FFmpeg.Number(Stream, "duration");
			if (pVal == 0) pVal = FFmpeg.Number(_probe[0], "duration");
			return S_OK;
		}

		int IMediaDet.get_Filename(out string pVal)
		{
			pVal = _filename;
			return S_OK;
		}

		int IMediaDet.put_Filename(string newVal)
		{
			Filename = newVal;
			return S_OK;
		}

		/// <summary>
		/// With a zero buffer, gives the size needed; otherwise fills the buffer with a
		/// BITMAPINFOHEADER followed by the frame's pixels (see GetPixels).
		/// </summary>
		int IMediaDet.GetBitmapBits(double StreamTime, out int pBufferSize, IntPtr pBuffer, int Width, int Height)
		{
			pBufferSize = BitmapInfoHeaderSize + Width * Height * 3;
			if (pBuffer == IntPtr.Zero) return S_OK;
			byte[] header = new byte[BitmapInfoHeaderSize];
			BitConverter.GetBytes(BitmapInfoHeaderSize).CopyTo(header, 0);
			BitConverter.GetBytes(Width).CopyTo(header, 4);
			BitConverter.GetBytes(Height).CopyTo(header, 8);
			BitConverter.GetBytes((short)1).CopyTo(header, 12);
			BitConverter.GetBytes((short)24).CopyTo(header, 14);
			BitConverter.GetBytes(Width * Height * 3).CopyTo(header, 20);
			Marshal.Copy(header, 0, pBuffer, header.Length);
			byte[] pixels = GetPixels(StreamTime, Width, Height);
			Marshal.Copy(pixels == null ? new byte[Width * Height * 3] : pixels, 0, pBuffer + BitmapInfoHeaderSize, Width * Height * 3);
			return pixels == null ? E_FAIL : S_OK;
		}

		int IMediaDet.WriteBitmapBits(double StreamTime, int Width, int Height, string Filename)
		{
			WriteBitmapBits(StreamTime, Width, Height, Filename);
			return S_OK;
		}

		int IMediaDet.get_StreamMediaType(AMMediaType pVal)
		{
			return E_NOTIMPL;
		}

		int IMediaDet.GetSampleGrabber(out ISampleGrabber ppVal)
		{
			ppVal = null;
			return E_NOTIMPL;
		}

		int IMediaDet.get_FrameRate(out double pVal)
		{
			pVal = FFmpeg.Number(Stream, "avg_frame_rate");
			return S_OK;
		}

		int IMediaDet.EnterBitmapGrabMode(double SeekTime)
		{
			return S_OK;
		}

		#endregion
	}
}
