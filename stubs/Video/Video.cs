// Stand-in for Managed DirectX's Microsoft.DirectX.AudioVideoPlayback (Video, Audio) as VideoInfo.cs
// uses it: the size, frame time and duration of a video file, read with ffprobe.
using System;
using System.Collections;
using System.Drawing;
using stubs.Video;

namespace Microsoft.DirectX.AudioVideoPlayback
{
	/// <summary>
	/// A video file and what it holds.
	/// </summary>
	public class Video : IDisposable
	{
		private readonly Size _defaultSize;
		private readonly double _averageTimePerFrame;
		private readonly double _duration;
		private Audio _audio;

		/// <summary>
		/// Opens a video file; throws when it cannot be read or holds no video.
		/// </summary>
		public Video(string fileName)
		{
			Hashtable[] probe = FFmpeg.Probe(fileName);
			Hashtable video = null;
			for (int i = 1; i < probe.Length; i++)
			{
				if (video == null && (string)probe[i]["codec_type"] == "video") video = probe[i];
				if (_audio == null && (string)probe[i]["codec_type"] == "audio") _audio = new Audio();
			}
			if (video == null) throw new ArgumentException("No video stream in " + fileName);
			_defaultSize = new Size((int)FFmpeg.Number(video, "width"), (int)FFmpeg.Number(video, "height"));
			double rate = FFmpeg.Number(video, "avg_frame_rate");
			if (rate == 0) rate = FFmpeg.Number(video, "r_frame_rate");
			_averageTimePerFrame = 1.0 / rate;
			_duration = FFmpeg.Number(probe[0], "duration");
			if (_duration == 0) _duration = FFmpeg.Number(video, "duration");
		}

		/// <summary>
		/// Gets the size of the video's frames.
		/// </summary>
		public Size DefaultSize
		{
			get { return _defaultSize; }
		}

		/// <summary>
		/// Gets the time of one frame in seconds.
		/// </summary>
		public double AverageTimePerFrame
		{
			get { return _averageTimePerFrame; }
		}

		/// <summary>
		/// Gets the length of the video in seconds.
		/// </summary>
		public double Duration
		{
			get { return _duration; }
		}

		/// <summary>
		/// Gets the video's sound, or null when it has none.
		/// </summary>
		public Audio Audio
		{
			get { return _audio; }
		}

		public void Dispose()
		{
			_audio = null;
		}
	}

	/// <summary>
	/// The sound of a video.
	/// </summary>
	public class Audio : IDisposable
	{
		public void Dispose()
		{
		}
	}
}
