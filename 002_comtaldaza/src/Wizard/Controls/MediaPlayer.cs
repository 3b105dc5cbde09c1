/*
 * Hosts a Windows Media Player ActiveX control above an event slider and keeps playback in step
 * with the global Alpha object. The constructor subscribes to Alpha's play-state and alpha-changed
 * events. Play-state changes map to Play, Stop or Pause on the player, and alpha changes seek the
 * player to the alpha's time in seconds. The handlers are kept in fields so that Dispose can
 * unsubscribe the same delegate instances; otherwise the global object would keep referencing and
 * calling the disposed control.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using com.taldaza.Common;

namespace com.taldaza.Wizard.Controls
{
	public class MediaPlayer : BaseControl
	{
		private AlphaSliderEvents slider;
		private AxWMPLib.AxWindowsMediaPlayer axWMP;

		/// <summary>
		/// Kept so that RemoveDelegates detaches exactly the delegates added in the constructor.
		/// </summary>
		private PlayStateChangedEventHandler eh1;
		private AlphaChangedEventHandler eh2;

		public EventCollection EventCollection
		{
			get
			{
				return slider.EventCollection;
			}
			set
			{
				// A null assignment is ignored, and the slider keeps its previous collection.
				if (value == null)
				{
					return;
				}

				slider.EventCollection = value;
			}
		}

		/// <summary>
		/// Position in seconds, read and written directly on the player's controls.
		/// </summary>
		public double CurrentPosition
		{
			get
			{
				return axWMP.Ctlcontrols.currentPosition;
			}
			set
			{
				axWMP.Ctlcontrols.currentPosition = value;
			}
		}

		public string URL
		{
			get
			{
				return axWMP.URL;
			}
			set
			{
				axWMP.URL = value;
			}
		}

		public bool StretchToFit
		{
			get
			{
				return axWMP.stretchToFit;
			}
			set
			{
				axWMP.stretchToFit = value;
			}
		}

		/// <summary>
		/// Shows or hides only the event slider, not the player's own controls.
		/// </summary>
		public bool ShowControls
		{
			get
			{
				return slider.Visible;
			}
			set
			{
				slider.Visible = value;
			}
		}

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public MediaPlayer()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			eh1 = new PlayStateChangedEventHandler(OnPlayStateChanged);
			Global.Alpha.PlayStateChanged += eh1;

			eh2 = new AlphaChangedEventHandler(OnAlphaChanged);
			Global.Alpha.AlphaChanged += eh2;
		}

		/// <summary>
		/// Resolves the element to a file through FileManager and plays its full path.
		/// </summary>
		public void Play(XmlElement elem)
		{
			Play(Global.FileManager.GetFileInfo(elem).FullName);
		}

		public void Play(string url)
		{
			// The URL is set before play so that playback starts on the new media.
			axWMP.URL = url;
			Play();
		}

		public void Play()
		{
			axWMP.Ctlcontrols.play();
		}

		public void Pause()
		{
			axWMP.Ctlcontrols.pause();
		}

		public void Stop()
		{
			axWMP.Ctlcontrols.stop();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				RemoveDelegates();

				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void RemoveDelegates()
		{
			Global.Alpha.PlayStateChanged -= eh1;
			Global.Alpha.AlphaChanged -= eh2;
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MediaPlayer));
			this.slider = new com.taldaza.Wizard.Controls.AlphaSliderEvents();
			this.axWMP = new AxWMPLib.AxWindowsMediaPlayer();
			((System.ComponentModel.ISupportInitialize)(this.axWMP)).BeginInit();
			this.SuspendLayout();
			// 
			// slider
			// 
			this.slider.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.slider.IsDirty = false;
			this.slider.Location = new System.Drawing.Point(0, 352);
			this.slider.Name = "slider";
			this.slider.ShowGradient = false;
			this.slider.Size = new System.Drawing.Size(432, 96);
			this.slider.TabIndex = 0;
			this.slider.HelpTopic = null;
			// 
			// axWMP
			// 
			this.axWMP.Dock = System.Windows.Forms.DockStyle.Fill;
			this.axWMP.Enabled = true;
			this.axWMP.Location = new System.Drawing.Point(0, 0);
			this.axWMP.Name = "axWMP";
			this.axWMP.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axWMP.OcxState")));
			this.axWMP.Size = new System.Drawing.Size(432, 352);
			this.axWMP.TabIndex = 1;
			// 
			// MediaPlayer
			// 
			this.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.Controls.Add(this.axWMP);
			this.Controls.Add(this.slider);
			this.Name = "MediaPlayer";
			this.Size = new System.Drawing.Size(432, 448);
			((System.ComponentModel.ISupportInitialize)(this.axWMP)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void OnPlayStateChanged(object sender, PlayStateEventArgs e)
		{
			if (e == null)
			{
				return;
			}

			// Any other play state is ignored.
			switch (e.PlayState)
			{
				case PlayState.Playing:
					Play();
					break;

				case PlayState.Stopped:
					Stop();
					break;

				case PlayState.Paused:
					Pause();
					break;
			}
		}

		private void OnAlphaChanged(object sender, AlphaEventArgs e)
		{
			if (e == null)
			{
				return;
			}

			if (e.Alpha == null)
			{
				return;
			}

			// Seeks the player to the new alpha's time.
			CurrentPosition = e.Alpha.TimeInSeconds;
		}
	}
}
