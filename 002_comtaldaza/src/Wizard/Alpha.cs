/* ***************************************************************************
 * Alpha.cs
 * 
 * 17-DEC-07  Added DurationInTicks.
 * 
 * *************************************************************************** */
using System;
using com.taldaza.Common;

namespace com.taldaza.Wizard
{
	/// <summary>
	/// <para>This Alpha Object class public methods.</para>
	/// </summary>
	public class Alpha
	{
		// Variables.
		private double duration = 1000.0;
		private int frames = 100;
		private long oldTicks = 0;
		private double relativespeed = 1.0;
		private double totalduration = 1.0;
		private double startValue = 0.0;
		private double synchValue = 0.0;
		private PlayState _playstate = PlayState.Playing;

		// Events.
		public event AlphaChangedEventHandler AlphaChanged;
		public event PlayStateChangedEventHandler PlayStateChanged;

		/// <summary>
		/// <para>This Alpha object class constructor.</para>
		/// </summary>
		public Alpha(double durationInSeconds, double relativeSpeed)
		{
			// Subscribe base object events.
			this.AlphaChanged += new AlphaChangedEventHandler(OnAlphaChanged);
			this.PlayStateChanged += new PlayStateChangedEventHandler(OnPlayStateChanged);

			// Initialize variables and data.	
			this.DurationInSeconds = durationInSeconds;
			this.RelativeSpeed = relativeSpeed;
			this.oldTicks = HighResolutionTimer.Ticks;
		}

		public PlayState PlayState
		{
			get { return _playstate;}
			set
			{
				if(_playstate == value)
				{
					return;
				}
				else
				{
					_playstate = value;
					this.PlayStateChanged(this, new PlayStateEventArgs(value));
				}
			}
		}

		/// <summary>
		/// <para>Alpha object public properties.</para>
		/// <para>The duration of the Alpha.</para>
		/// </summary>
		public double DurationInMilliseconds
		{
			get { return duration; }
			set 
			{ 
				// Pausing first stores the current value as the synch point, and the later Play
				// re-bases startValue, so the position is kept across the duration change.
				this.IsPaused = true;
				duration = value; 
				this.Refresh(); 
				this.IsPaused = false;
			}
		}
		public double DurationInSeconds
		{
			get { return duration/1000.0; }
			set 
			{ 
				this.IsPaused = true;
				duration = value * 1000.0; 
				this.Refresh(); 
				this.IsPaused = false;
			}
		}
		public double DurationInTicks
		{
			get { return duration * 10000.0; }
			set 
			{ 
				this.IsPaused = true;
				duration = value / 10000.0; 
				this.Refresh(); 
				this.IsPaused = false;
			}
		}

		public double RelativeSpeed
		{
			get { return relativespeed; }
			// A speed of zero leaves the Alpha paused, and Refresh keeps the previous loop length.
			set { this.IsPaused = true; relativespeed = value; this.Refresh(); this.IsPaused = (value==0.0)?true:false; }
		}

		/// <summary>
		/// <para>[Optional] The number of frames in the Alpha.</para>
		/// </summary>
		public int FrameCount
		{
			get { return frames; }
			set { frames = value; }
		}

		/// <summary>
		/// <para>Current value of the Alpha.</para>
		/// </summary>
		public double Value
		{
			get 
			{
				double newValue = 0.0;

				if(PlayState == PlayState.Playing)
				{
					// Shifts the free-running clock by the offset between the last Play and the
					// last synched value, so playback resumes from where it paused. For example,
					// with start 0.9 and synch 0.2, a clock reading of 0.95 gives 0.25.
					newValue = this.CurrentValue - (this.startValue - this.synchValue);
					// Keeps only the fractional part, so the result wraps into 0 to 1 and playback
					// loops.
					newValue = newValue - Math.Floor(newValue);
				}
				else
				{
					// When paused or stopped, the frozen value from Pause, Stop or the setter is
					// returned.
					return synchValue;
				}

				if( (newValue < 0.0) | newValue > 1.0)
				{
					throw new ArithmeticException(string.Format("Alpha value of {0} is not between 0.0 and 1.0", newValue));
				}

				return newValue;
			}
			set 
			{ 
				this.synchValue = value; 
				// Setting a value freezes playback at that point, and the event is raised after
				// the state change.
				this.PlayState = Common.PlayState.Paused;
				this.AlphaChanged(this, new AlphaEventArgs(this));
			}
		}

		/// <summary>
		/// <para>[ReadOnly] Current value of the Alpha.</para>
		/// </summary>
		public double CurrentValue
		{
			get 
			{
				// Converts timer ticks to milliseconds since the timer origin, not since
				// construction.
				double newValue = (double)(1000 * HighResolutionTimer.Ticks)/(double)HighResolutionTimer.Frequency;
				// Gives the position within one loop of the speed-scaled duration. For example,
				// 2500 ms with a 1000 ms loop gives 0.5.
				newValue = (newValue % totalduration) / totalduration;
				if( (newValue < 0.0) | newValue > 1.0)
				{
					throw new ArithmeticException(string.Format("Alpha value of {0} is not between 0.0 and 1.0", newValue));
				}

				return newValue;
			}
		}

		/// <summary>
		/// <para>[ReadOnly] Time in seconds of the Alpha.</para>
		/// </summary>
		public double TimeInSeconds
		{
			get { return this.Value * this.DurationInSeconds; }
		}

		/// <summary>
		/// <para>[ReadOnly] Time in ticks of the Alpha.</para>
		/// </summary>
		public double TimeInTicks
		{
			get { return this.Value * this.DurationInTicks; }
		}

		/// <summary>
		/// <para>[ReadOnly] Time in milliseconds of the Alpha.</para>
		/// </summary>
		public double TimeInMilliseconds
		{
			get { return this.Value * this.DurationInMilliseconds; }
		}

		/// <summary>
		/// <para>[ReadOnly] Time in h.mm.ss.fff format for display purpose.</para>
		/// </summary>
		public string Time
		{
			get 
			{ 
				// Ten thousand ticks make one millisecond, which matches DurationInTicks.
				TimeSpan time = new TimeSpan((long)this.TimeInTicks); 
				string s = time.ToString();
				// Keeps the h:mm:ss part plus the first two fraction digits, and drops the rest of
				// the fraction.
				if(s.Length > 11)
				{
					s = s.Substring(0, 11);
				}
				return s;
			}
		}

		/// <summary>
		/// <para>[ReadOnly] Current frame number in an animation sequence.</para>
		/// </summary>
		public double Frame
		{
			get { return Value * (double)frames; }
		}

		/// <summary>
		/// <para>[ReadOnly] Current rotation angle based on current value.</para>
		/// </summary>
		public double CurrentRotationAngle
		{
			// The negative sign makes rotation run clockwise, with one full turn per loop.
			get { return (-2.0 * Math.PI) * Value;  }
		}

		/// <summary>
		/// <para>[Boolean] Play or Pause the Alpha value changes.</para>
		/// </summary>
		public bool IsPlaying
		{
			get { return (PlayState == Common.PlayState.Playing)?true:false; }
			set 
			{ 
				if(value == true)
				{
					this.Play();
				}
				else
				{	
					this.Pause();
				}
			}
		}

		/// <summary>
		/// <para>[Boolean] Pause or Play the Alpha value changes.</para>
		/// </summary>
		public bool IsPaused
		{
			get { return (PlayState == Common.PlayState.Paused)?true:false; }
			set 
			{ 
				if(value == true)
				{
					this.Pause();
				}
				else
				{	
					this.Play();
				}
			}
		}

		/// <summary>
		/// <para>[Boolean] Stop or Play the Alpha value changes.</para>
		/// </summary>
		public bool IsStopped
		{
			get { return (PlayState == Common.PlayState.Stopped)?true:false; }
			set 
			{ 
				if(value == true)
				{
					this.Stop();
				}
				else
				{	
					this.Play();
				}
			}
		}

		public void Play()
		{
			if(this.PlayState == Common.PlayState.Playing)
			{
				return;
			}
			// Must run before the state becomes Play. Otherwise Value would use a stale startValue
			// and jump.
			this.startValue = this.CurrentValue;  // Sets the startValue so it is in sync with the current time.
			this.PlayState = Common.PlayState.Playing;
		}
		public void Pause()
		{
			// Value is read while still playing, which captures the live position before it is
			// frozen.
			this.synchValue = this.Value;	
			this.PlayState = Common.PlayState.Paused;
		}
		public void Stop()
		{
			// The setter pauses and raises AlphaChanged before the state becomes Stopped, so two
			// state events fire.
			this.Value = 0.0; 
			this.PlayState = Common.PlayState.Stopped;
		}

		public void Refresh()
		{
			if(this.relativespeed != 0.0)
			{
				// Faster speed shortens the real-time loop. For example, 1000 ms at speed 2 gives
				// 500 ms. Zero speed is skipped to avoid dividing by zero.
				totalduration = duration / relativespeed;
			}
		}

		public override string ToString()
		{
			double percent = 100.0 * this.Value;
			
			return string.Format("Time = {0} seconds [{1}%]", this.TimeInSeconds.ToString("F2"), percent.ToString("F0"));
		}

		// Play state changed event.
		private void OnPlayStateChanged(object sender, PlayStateEventArgs e)
		{
			
		}

		// Alpha changed event.
		private void OnAlphaChanged(object sender, AlphaEventArgs e)
		{
			
		}
	}
}//end namespace.
