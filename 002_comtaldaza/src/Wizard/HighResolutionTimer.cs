using System;
using System.Diagnostics;

namespace com.taldaza.Wizard
{
	/// <summary>
	/// High-resolution clock over the system's performance counter: Ticks counted at Frequency
	/// per second, the milliseconds since this timer was made, and the frame rate of whoever
	/// reads FramesPerSecond once per frame.
	/// </summary>
	public class HighResolutionTimer
	{
		private long _start;
		private long _frameStart;
		private int _frames;
		private double _framesPerSecond;

		public HighResolutionTimer()
		{
			_start = Ticks;
			_frameStart = _start;
		}

		public static long Ticks
		{
			get { return Stopwatch.GetTimestamp(); }
		}

		/// <summary>
		/// Ticks per second.
		/// </summary>
		public static long Frequency
		{
			get { return Stopwatch.Frequency; }
		}

		public double ElapsedMilliseconds
		{
			get { return (Ticks - _start) * 1000.0 / Frequency; }
		}

		/// <summary>
		/// Each read counts one frame; the rate is measured over about one second and kept until
		/// the next second is full.
		/// </summary>
		public double FramesPerSecond
		{
			get
			{
				_frames++;
				long now = Ticks;
				double seconds = (double)(now - _frameStart) / Frequency;
				if (seconds >= 1.0)
				{
					_framesPerSecond = _frames / seconds;
					_frames = 0;
					_frameStart = now;
				}
				return _framesPerSecond;
			}
		}
	}
}
