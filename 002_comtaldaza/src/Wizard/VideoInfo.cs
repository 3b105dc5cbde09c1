using System;
using System.Drawing;
using System.Threading;
using Microsoft.DirectX.AudioVideoPlayback;
using com.taldaza.Common;

namespace com.taldaza.Wizard
{
	public class VideoInfo
	{
		#region attributes...
		
		private double _duration;
		private double _framerate;
		private int _framecount;
		private Size _size;
		private string _filename;

		#endregion
		/// <summary>
		/// Reads the video's information at once (see FileName).
		/// </summary>
		public VideoInfo(string filename)
		{
			FileName = filename;
		}

		#region Properties...

		public double Duration
		{
			get { return _duration; } 
		}
		public double FrameRate
		{
			get {return _framerate;}
		}
		public int FrameCount
		{
			get {return _framecount;}
		}
		public Size Size
		{
			get {return _size;}
			set {_size = value;}
		}
		public string FileName
		{
			get {return _filename;}
			set 
			{
				_filename = value;
                // Setting the name opens the file at once and fills in every other property.
                GetInfo();
			}
		}

		#endregion

		#region Public methods...

		public VideoDeinterlace GetEvenOdd(double time)
		{
			// One period covers two frames, so the result alternates each frame. At 25 fps the
			// period is 0.08 s: 0.03 s is Even and 0.05 s is Odd.
			double frametime = 2.0 / _framerate;
			if ((time % frametime) < frametime / 2.0)
				return VideoDeinterlace.Even;
			else
				return VideoDeinterlace.Odd;
		}
		public VideoDeinterlace GetEvenOdd(Event ev)
		{
			// no event...
			if (ev == null)
				return VideoDeinterlace.None;
			return GetEvenOdd(ev.Time);
		}

		#endregion
		#region Private methods...

		private void GetInfo()
		{
			// obtain datas
			Video player = new Video(FileName);
			_size = player.DefaultSize;
			// AverageTimePerFrame is in seconds per frame, e.g. 0.04 gives 25 fps.
			_framerate = 1.0 / player.AverageTimePerFrame;
			_duration = player.Duration;
			// Rounded rather than truncated, e.g. 10 s at 25 fps gives 250 frames.
			_framecount = (int)(Math.Round(_duration * _framerate));

			// free up memory (else next video capture wouldn't work!!!)
			Thread.Sleep(100);
			if (player != null)
			{
				if (player.Audio != null)
					player.Audio.Dispose();
				player.Dispose();
				player = null;
			}
			Thread.Sleep(100);
			GC.Collect();
            
			Global.Trace(this);
		}
		
		public override string ToString()
		{
            return string.Format("VideoInfo(FileName={0};Size={1};FrameRate={2};Duration={3};FrameCount={4})",
                                 _filename, _size, _framerate, _duration, _framecount);
		}

		#endregion
	}
}
