using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.taldaza.Wizard.Controls
{
	/// <summary>
	/// Plays a video by rendering its frames: the frame at the shared Alpha's time is drawn
	/// whenever Alpha moves, and the slider below plays, pauses and seeks. The video has no sound
	/// here.
	/// </summary>
	public class AudioVideoRenderer : BaseControl
	{
		private string _url = null;
		private VideoProcessor _videoProcessor = new VideoProcessor();
		private AlphaChangedEventHandler _alphaChanged;
		private System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer();

		private System.Windows.Forms.PictureBox picture;
		private com.taldaza.Wizard.Controls.AlphaSlider slider;
		private System.ComponentModel.IContainer components = null;

		public AudioVideoRenderer()
		{
			InitializeComponent();

			// The handler is kept in a field so Dispose can remove this same instance; otherwise
			// Global.Alpha would go on calling into a disposed renderer.
			_alphaChanged = new AlphaChangedEventHandler(OnAlphaChanged);
			Global.Alpha.AlphaChanged += _alphaChanged;
			// A playing Alpha raises no AlphaChanged: while it plays, the timer draws its frame.
			_timer.Interval = 40;
			_timer.Tick += new EventHandler(OnTick);
		}

		/// <summary>
		/// Opens the video, sets the slider to its frames and duration and starts playing.
		/// </summary>
		public void Play(string url)
		{
			_url = url;
			_videoProcessor.FileName = url;

			EventCollection events = new EventCollection();
			events.FrameCount = _videoProcessor.VideoInfo.FrameCount;
			events.Duration = _videoProcessor.VideoInfo.Duration;
			slider.EventCollection = events;

			RenderFrame(0);
			slider.Play();
			_timer.Start();
		}

		private void RenderFrame(double seconds)
		{
			Image old = picture.Image;
			picture.Image = _videoProcessor.GetFrame(_url, seconds, _videoProcessor.OutputSize);
			if (old != null)
				old.Dispose();
		}

		private void OnAlphaChanged(object sender, AlphaEventArgs e)
		{
			if (_url == null || e == null || e.Alpha == null)
				return;
			RenderFrame(e.Alpha.TimeInSeconds);
		}

		private void OnTick(object sender, EventArgs e)
		{
			if (Global.Alpha.IsPlaying)
				RenderFrame(Global.Alpha.TimeInSeconds);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				Global.Alpha.AlphaChanged -= _alphaChanged;
				_timer.Dispose();
				_videoProcessor.Dispose();

				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.picture = new System.Windows.Forms.PictureBox();
			this.slider = new com.taldaza.Wizard.Controls.AlphaSlider();
			this.SuspendLayout();
			// 
			// picture
			// 
			this.picture.BackColor = System.Drawing.Color.Black;
			this.picture.Dock = System.Windows.Forms.DockStyle.Fill;
			this.picture.Location = new System.Drawing.Point(0, 0);
			this.picture.Name = "picture";
			this.picture.Size = new System.Drawing.Size(432, 396);
			this.picture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.picture.TabIndex = 0;
			this.picture.TabStop = false;
			// 
			// slider
			// 
			this.slider.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.slider.Location = new System.Drawing.Point(0, 396);
			this.slider.Name = "slider";
			this.slider.Size = new System.Drawing.Size(432, 52);
			this.slider.TabIndex = 1;
			// 
			// AudioVideoRenderer
			// 
			this.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.Controls.Add(this.picture);
			this.Controls.Add(this.slider);
			this.Name = "AudioVideoRenderer";
			this.Size = new System.Drawing.Size(432, 448);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
