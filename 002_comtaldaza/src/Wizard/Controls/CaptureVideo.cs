/*
 * Hosts a video capture panel. When it is built, it fills drop-down lists with the capture devices
 * and compressors found and restores earlier choices by index from Global.Registry. It then
 * creates a Capture object that previews into panelPreview. Picking a different device disposes
 * the current capture and builds a new one, while picking a compressor or audio source changes the
 * existing one. Start checks the file and folder, then runs the capture with a 100 ms timer that
 * adds to Elapsed until it passes Duration and Stop runs. Stop records the file name, raises
 * CaptureComplete and can offer a strobe picture.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.IO;


using com.DORTEBEX.DirectShow.Capture;

namespace com.taldaza.Wizard.Controls
{
	/// <summary>
	/// Duration, Elapsed and the progress bar all work in seconds, and numTimeOut is the only place
	/// in this control that writes Duration.
	/// </summary>
	public class CaptureVideo:BaseControl
	{
		#region Constructor
		public CaptureVideo()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		
			// The tick handler is attached once here rather than in InitializeControls, so
			// pressing Refresh never adds it twice; ticks arrive only after Start calls
			// timer.Start.
			timer.Tick += new EventHandler(TimerTick);

      // Stop invokes CaptureComplete directly, and this subscription gives the event a listener
      // even when no outside code attaches one.
      CaptureComplete += new CaptureCompleteEventHandler(OnCaptureStopped);

			// Initialize controls if device can be found, otherwise
			// display error view...
			TryInitializeControls();
		}
		#endregion

		#region Initialization
		/// <summary>
		/// Any exception from building the device lists or the capture is shown in errorviewer
		/// instead of leaving the constructor or the Refresh link, so the control still appears
		/// without hardware, possibly with partly filled lists.
		/// </summary>
		private void TryInitializeControls()
		{
			try
			{
				InitializeControls();
			}
			catch (Exception x)
			{
				// Show error control
				errorviewer.Exception = x;
				errorviewer.Visible = true;
			}
		}
		
		/// <summary>
		/// The lists are filled before their handlers are attached, so setting SelectedIndex while
		/// filling does not build captures early. OnDeviceChanged is then called by hand to create
		/// the capture, and the property pages and audio sources are read from that capture, so
		/// they must come after it.
		/// </summary>
		private void InitializeControls()
		{
			// Disable video related controls
			ddlAudioSources.Enabled = false;
			ddlFrameRates.Enabled   = false;
			ddlFrameSizes.Enabled   = false;

			// Initialize directshow filters
			filters = new Filters();

			// Detach handlers from a previous initialization so refreshing neither doubles them
			// nor rebuilds the capture while the lists are refilled.
			ddlAudioInputDevices.SelectedIndexChanged -= new EventHandler(OnDeviceChanged);
			ddlVideoInputDevices.SelectedIndexChanged -= new EventHandler(OnDeviceChanged);
			ddlVideoCompressors.SelectedIndexChanged  -= new EventHandler(OnCompressorChanged);
			ddlAudioCompressors.SelectedIndexChanged  -= new EventHandler(OnCompressorChanged);
			ddlAudioSources.SelectedIndexChanged      -= new EventHandler(OnAudioSourceChanged);

			InitializeVideoDevices();
			InitializeVideoCompressors();
			InitializeAudioDevices();
			InitializeAudioCompressors();
			
			ddlAudioInputDevices.SelectedIndexChanged += new EventHandler(OnDeviceChanged);
			ddlVideoInputDevices.SelectedIndexChanged += new EventHandler(OnDeviceChanged);

			ddlVideoCompressors.SelectedIndexChanged  += new EventHandler(OnCompressorChanged);
			ddlAudioCompressors.SelectedIndexChanged  += new EventHandler(OnCompressorChanged);

			// With sender set to this, OnCompressorChanged matches neither list, so it only writes
			// both compressor indexes back to the registry; the compressors were already applied
			// inside OnDeviceChanged.
			OnDeviceChanged   (this, null);
			OnCompressorChanged(this, null);

			InitializeFrameRates();
			InitializeFrameSizes();
			InitializePropertyPages();
			InitializeAudioSources();

			// Focus moves and the error view is hidden only if every step above succeeded. The
			// audio source handler is attached last so that InitializeAudioSources setting
			// SelectedItem does not fire it.
			cmdStart.Focus();
			errorviewer.Visible = false;
			ddlAudioSources.SelectedIndexChanged += new EventHandler(OnAudioSourceChanged);
		}

		/// <summary>
		/// Returns how many video devices were found. When none are found no selection is made, so
		/// SelectedIndex stays at -1 after Clear.
		/// </summary>
		private int InitializeVideoDevices()
		{
			ddlVideoInputDevices.Items.Clear();
			for (int i=0;i<filters.VideoInputDevices.Count;i++)
				ddlVideoInputDevices.Items.Add(filters.VideoInputDevices[i].Name);
		
			if (ddlVideoInputDevices.Items.Count > 0)
			{
				// The saved index is capped at the last entry, so saved 3 with two devices gives
				// index 1. A saved -1, which is written when nothing was selected, passes through
				// Min unchanged and leaves no selection.
				int idx = (int)Global.Registry.GetValue("VideoInputDevice", 0);
				idx = Math.Min(idx, ddlVideoInputDevices.Items.Count-1);
				ddlVideoInputDevices.SelectedIndex = idx;
			}
		
			return filters.VideoInputDevices.Count;
		}
		
		private void InitializeVideoCompressors()
		{
			ddlVideoCompressors.Items.Clear();
			for (int i=0;i<filters.VideoCompressors.Count;i++)
				ddlVideoCompressors.Items.Add(filters.VideoCompressors[i].Name);
		
			if (ddlVideoCompressors.Items.Count > 0)
			{
				// Clamped the same way as the video device index, under its own registry value
				// name.
				int idx = (int)Global.Registry.GetValue("VideoCompressor", 0);
				idx = Math.Min(idx, ddlVideoCompressors.Items.Count-1);
				ddlVideoCompressors.SelectedIndex = idx;
			}
		}
		
		private void InitializeAudioDevices()
		{
			ddlAudioInputDevices.Items.Clear();
			for (int i=0;i<filters.AudioInputDevices.Count;i++)
				ddlAudioInputDevices.Items.Add(filters.AudioInputDevices[i].Name);
		
			if (ddlAudioInputDevices.Items.Count > 0)
			{
				int idx = (int)Global.Registry.GetValue("AudioInputDevice", 0);
				idx = Math.Min(idx, ddlAudioInputDevices.Items.Count-1);
				ddlAudioInputDevices.SelectedIndex = idx;
			}
		}
		
		private void InitializeAudioCompressors()
		{
			ddlAudioCompressors.Items.Clear();
			for (int i=0;i<filters.AudioCompressors.Count;i++)
				ddlAudioCompressors.Items.Add(filters.AudioCompressors[i].Name);
		
			if (ddlAudioCompressors.Items.Count > 0)
			{
				int idx = (int)Global.Registry.GetValue("AudioCompressor", 0);
				idx = Math.Min(idx, ddlAudioCompressors.Items.Count-1);
				ddlAudioCompressors.SelectedIndex = idx;
			}
		}

		/// <summary>
		/// The items are the source objects themselves, not their names, so assigning
		/// capture.AudioSource to SelectedItem can match one of them by equality.
		/// </summary>
		private void InitializeAudioSources()
		{
			ddlAudioSources.Items.Clear();
			for (int i=0;i<capture.AudioSources.Count;i++)
				ddlAudioSources.Items.Add(capture.AudioSources[i]);

			ddlAudioSources.SelectedItem = capture.AudioSource;
		}

		/// <summary>
		/// The first page is preselected so ShowPropertyPages has an index to use whenever any page
		/// exists.
		/// </summary>
		private void InitializePropertyPages()
		{
			ddlPropertyPages.Items.Clear();
			for (int i=0;i<capture.PropertyPages.Count;i++)
				ddlPropertyPages.Items.Add(capture.PropertyPages[i].Name);

			if (ddlPropertyPages.Items.Count > 0)
				ddlPropertyPages.SelectedIndex = 0;
		}
		
		/// <summary>
		/// Only the display text is set and no value reaches the capture, so the device's own rate
		/// applies.
		/// </summary>
		private void InitializeFrameRates()
		{
			// Frame rate is not set here, so use defaults of device.
			ddlFrameRates.Text = "Set by device";
		}
		
		private void InitializeFrameSizes()
		{
			// Frame size is not set here, so use defaults of device
			ddlFrameSizes.Text = "Set by device";
		}
		#endregion

		#region Events
		/// <summary>
		/// Raised by Stop after FileLastCaptured has been set; the sender is this control and the
		/// event arguments are null.
		/// </summary>
		public event CaptureCompleteEventHandler CaptureComplete;

    // Duration video should be captured (in seconds)
    public float  Duration
    {
      get {return _duration;}
      set {_duration = value;}
    }
    /// <summary>
    /// The default of 10 seconds matches the starting value of numTimeOut.
    /// </summary>
    private float _duration = 10.0f;

    // Time that video is captured already (in seconds)
    public float Elapsed
    {
      get {return _elapsed;}
      set {_elapsed = value;}
    }
    /// <summary>
    /// Reset to zero by both Start and Stop; only TimerTick increases it.
    /// </summary>
    private float _elapsed = 0.0f;

    // Show selected form as optional follow up form immediately after
    // File has been captured
    public bool ShowFormStrobe
    {
      get {return _showformstrobe;}
      set {_showformstrobe = value;}
    }
    private bool _showformstrobe = false;

    // File that last was captured (public read-only value).
    public string FileLastCaptured
    {
      get {return _filelastcaptured;}
    }
    /// <summary>
    /// Stays empty until the first Stop that gets past its checks.
    /// </summary>
    private string _filelastcaptured = string.Empty;
		#endregion

		#region Private variables
		private com.DORTEBEX.DirectShow.Capture.Filters filters;
		/// <summary>
		/// Null until OnDeviceChanged builds one, and again after Cleanup. Start, Stop,
		/// ShowPropertyPages and the change handlers return early when it is null.
		/// </summary>
		private com.DORTEBEX.DirectShow.Capture.Capture capture = null;
		private System.ComponentModel.IContainer      components;
		#endregion

		#region Startup / Shutdown
		/// <summary>
		/// Does nothing without a capture or while one is already running. Answering No to either
		/// the overwrite or the create-folder question cancels before capture.Start, so the timer
		/// is not started.
		/// </summary>
		private void Start()
		{
			// Check capture
			if (capture == null) return;

			// Already started?
			if (capture.Capturing) return;

			// Check file
			string filename = fileNameGenerator.FileName;
			if ((File.Exists(filename)) && 
				(Global.ShowYesNoQuestion(string.Format("File {0} already exists. Overwrite?", filename)) == DialogResult.No)) 
				// Do not overwrite existing file
				return;

			// Check directory
			string sPath = new System.IO.FileInfo(filename).DirectoryName;
			if (!Directory.Exists(sPath))
			{
				// Directory does not exists
				if (Global.ShowYesNoQuestion(string.Format("Directory {0} does not exist. Create?", sPath)) == DialogResult.Yes)
				{
					// Create directory
					Directory.CreateDirectory(sPath);
				}
				else
					return;
			}

			// Ok, start capturing video
			capture.Filename = filename;
			// Filename is assigned just before Start, so the capture writes to the name the
			// generator produced.
			capture.Start();

			// Start timer control
			Elapsed = 0.0f;
			// Each tick adds Interval/1000 seconds to Elapsed, 0.1 s here, so a 10 s Duration ends
			// after about 100 ticks, once Elapsed exceeds 10. Elapsed counts ticks, not clock
			// time.
			timer.Interval = 100;
			timer.Start();

			// Set focus to stop button
			cmdStop.Focus();
		}
		
		private void Stop()
		{
			// Check capture
			if (capture == null) return;
			// Captured already?
			if (capture.Stopped) return;
			// The timer stops before the capture, so no later tick can call Stop again while this
			// one runs.
			timer.Stop();
			capture.Stop();

			//  Reset timer control
			Elapsed = 0.0f;
			// After the reset, UpdateProgress puts the bar back to 0 and the label to 00:00:00.
			UpdateProgress();
			// Set focus to start button
			cmdStart.Focus();

			// Save name to public variable and raise capturecomplete 
			// event
      _filelastcaptured = capture.Filename;
      // Listeners run before the strobe question is asked, and FileLastCaptured already holds the
      // new name when they do.
      CaptureComplete.Invoke(this, null);

			// Show strobe image
      if (ShowFormStrobe)
      {
        // Ask if user wants to generate the strobe pictures
        string message = string.Format("Do you wish to generate a strobe picture based on {0}?", 
          _filelastcaptured);
        if (Global.ShowYesNoQuestion(message) == DialogResult.Yes)
        {
  				com.taldaza.Wizard.Forms.FormStrobeImage f = new
					com.taldaza.Wizard.Forms.FormStrobeImage();
		    	Global.ShowForm(f);
					f.FileName = _filelastcaptured;
				}
      }

			// Update file
			fileNameGenerator.Refresh();
		}

		private void ShowPropertyPages()
		{
			if (capture == null) return;
			// Uses the list's index directly as an index into capture.PropertyPages, which relies
			// on ddlPropertyPages having been filled from that collection in the same order.
			capture.PropertyPages[ddlPropertyPages.SelectedIndex].Show(this);
		}

		/// <summary>
		/// When Elapsed passes Duration, Stop resets Elapsed to 0 before UpdateProgress runs, so
		/// the final display shows the reset state.
		/// </summary>
		private void TimerTick(object sender, EventArgs e)
		{
			// Update progress text and progressbar
			Elapsed += timer.Interval/1000.0f;
			if (Elapsed > Duration)
				Stop();
			UpdateProgress();
		}

		/// <summary>
		/// The percentage is Elapsed divided by Duration times 100, truncated, so 2.5 s of 10 gives
		/// 25. TimeSpan text such as 00:00:02.5000000 is cut to its first ten characters,
		/// 00:00:02.5, showing tenths, while 00:00:00 is shorter and kept whole.
		/// </summary>
		private void UpdateProgress()
		{
			// Update progress text
			progressBar.Value = (int) ((Elapsed/Duration)*100.0f);
			string elapsedtext = TimeSpan.FromSeconds(Elapsed).ToString();
			if (elapsedtext.Length >= 10)
				elapsedtext = elapsedtext.Substring(0, 10);
			lblElapsed.Text = elapsedtext;
		}
		#endregion

    #region Cleanup
    /// <summary>
    /// The preview window is detached before Dispose, and the field is then nulled, so the null
    /// checks elsewhere treat the control as having no capture.
    /// </summary>
    private void Cleanup()
		{
			// Dispose capture device
			if (capture == null) return;
			capture.PreviewWindow = null;
			capture.Dispose();
			capture = null;
		}
    #endregion
		#region Dispose

		/// <summary>
		/// Cleanup releases the capture only on explicit disposal. The designer components,
		/// including the timer and tooltips, go with the components container.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				Cleanup ();
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose (disposing);
		}

		#endregion

		#region Windows Forms Designer

		private System.Windows.Forms.Button cmdStart;
		private System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.Timer timer;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label lblElapsed;
		private System.Windows.Forms.Button cmdStop;
		private System.Windows.Forms.Panel panelBottom;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private com.taldaza.Wizard.Controls.DropDownList ddlVideoInputDevices;
		private System.Windows.Forms.LinkLabel urlRefresh;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label4;
		private com.taldaza.Wizard.Controls.DropDownList ddlVideoCompressors;
		private com.taldaza.Wizard.Controls.DropDownList ddlPropertyPages;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.LinkLabel urlShowPropertyPage;
		private com.taldaza.Wizard.Controls.DropDownList ddlAudioCompressors;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label11;
		private com.taldaza.Wizard.Controls.FileNameGenerator fileNameGenerator;
		private System.Windows.Forms.Panel panelTop;
		private System.Windows.Forms.Panel panelPreview;
		private com.taldaza.Wizard.Controls.NumericUpDown numTimeOut;
		private System.Windows.Forms.Label lblFrameRate;
		private System.Windows.Forms.Label lblFrameSize;
		private com.taldaza.Wizard.Controls.DropDownList ddlFrameRates;
		private com.taldaza.Wizard.Controls.DropDownList ddlFrameSizes;
		private System.Windows.Forms.Label label7;
		private com.taldaza.Wizard.Controls.DropDownList ddlAudioInputDevices;
		private com.taldaza.Wizard.Controls.DropDownList ddlAudioSources;
		private System.Windows.Forms.Label lblAudioSource;
		private ErrorViewer errorviewer;

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.cmdStart = new System.Windows.Forms.Button();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.lblFrameRate = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.lblFrameSize = new System.Windows.Forms.Label();
			this.timer = new System.Windows.Forms.Timer(this.components);
			this.ddlFrameRates = new com.taldaza.Wizard.Controls.DropDownList();
			this.lblElapsed = new System.Windows.Forms.Label();
			this.ddlFrameSizes = new com.taldaza.Wizard.Controls.DropDownList();
			this.label1 = new System.Windows.Forms.Label();
			this.ddlVideoInputDevices = new com.taldaza.Wizard.Controls.DropDownList();
			this.cmdStop = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.urlRefresh = new System.Windows.Forms.LinkLabel();
			this.ddlVideoCompressors = new com.taldaza.Wizard.Controls.DropDownList();
			this.label4 = new System.Windows.Forms.Label();
			this.numTimeOut = new com.taldaza.Wizard.Controls.NumericUpDown();
			this.ddlPropertyPages = new com.taldaza.Wizard.Controls.DropDownList();
			this.label5 = new System.Windows.Forms.Label();
			this.urlShowPropertyPage = new System.Windows.Forms.LinkLabel();
			this.ddlAudioCompressors = new com.taldaza.Wizard.Controls.DropDownList();
			this.label8 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.panelTop = new System.Windows.Forms.Panel();
			this.panelPreview = new System.Windows.Forms.Panel();
			this.errorviewer = new com.taldaza.Wizard.Controls.ErrorViewer();
			this.panelBottom = new System.Windows.Forms.Panel();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.fileNameGenerator = new com.taldaza.Wizard.Controls.FileNameGenerator();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lblAudioSource = new System.Windows.Forms.Label();
			this.ddlAudioSources = new com.taldaza.Wizard.Controls.DropDownList();
			this.label7 = new System.Windows.Forms.Label();
			this.ddlAudioInputDevices = new com.taldaza.Wizard.Controls.DropDownList();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.panelTop.SuspendLayout();
			this.panelPreview.SuspendLayout();
			this.panelBottom.SuspendLayout();
			this.groupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numTimeOut)).BeginInit();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// cmdStart
			// 
			this.cmdStart.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdStart.Location = new System.Drawing.Point(8, 16);
			this.cmdStart.Name = "cmdStart";
			this.cmdStart.Size = new System.Drawing.Size(96, 56);
			this.cmdStart.TabIndex = 0;
			this.cmdStart.Text = "Start";
			new System.Windows.Forms.ToolTip(this.components).SetToolTip(this.cmdStart, "Start capturing video");
			this.cmdStart.Click += new System.EventHandler(this.cmdStart_Click);
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(8, 80);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(192, 12);
			this.progressBar.TabIndex = 2;
			// 
			// lblFrameRate
			// 
			this.lblFrameRate.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblFrameRate.Location = new System.Drawing.Point(4, 60);
			this.lblFrameRate.Name = "lblFrameRate";
			this.lblFrameRate.Size = new System.Drawing.Size(72, 14);
			this.lblFrameRate.TabIndex = 3;
			this.lblFrameRate.Text = "Frame Rate";
			// 
			// label9
			// 
			this.label9.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label9.Location = new System.Drawing.Point(8, 100);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(56, 14);
			this.label9.TabIndex = 3;
			this.label9.Text = "Elapsed";
			// 
			// lblFrameSize
			// 
			this.lblFrameSize.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblFrameSize.Location = new System.Drawing.Point(104, 60);
			this.lblFrameSize.Name = "lblFrameSize";
			this.lblFrameSize.Size = new System.Drawing.Size(72, 14);
			this.lblFrameSize.TabIndex = 5;
			this.lblFrameSize.Text = "Frame Size";
			// 
			// ddlFrameRates
			// 
			this.ddlFrameRates.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ddlFrameRates.Filter = "";
			this.ddlFrameRates.Location = new System.Drawing.Point(4, 76);
			this.ddlFrameRates.Name = "ddlFrameRates";
			this.ddlFrameRates.Size = new System.Drawing.Size(96, 21);
			this.ddlFrameRates.TabIndex = 4;
			this.ddlFrameRates.XmlElement = null;
			// 
			// lblElapsed
			// 
			this.lblElapsed.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblElapsed.Location = new System.Drawing.Point(8, 120);
			this.lblElapsed.Name = "lblElapsed";
			this.lblElapsed.Size = new System.Drawing.Size(92, 14);
			this.lblElapsed.TabIndex = 4;
			this.lblElapsed.Text = "00:00:00.0";
			// 
			// ddlFrameSizes
			// 
			this.ddlFrameSizes.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ddlFrameSizes.Filter = "";
			this.ddlFrameSizes.Location = new System.Drawing.Point(104, 76);
			this.ddlFrameSizes.Name = "ddlFrameSizes";
			this.ddlFrameSizes.Size = new System.Drawing.Size(96, 21);
			this.ddlFrameSizes.TabIndex = 6;
			this.ddlFrameSizes.XmlElement = null;
			// 
			// label1
			// 
			this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label1.Location = new System.Drawing.Point(4, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(76, 14);
			this.label1.TabIndex = 0;
			this.label1.Text = "Video device";
			// 
			// ddlVideoInputDevices
			// 
			this.ddlVideoInputDevices.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ddlVideoInputDevices.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlVideoInputDevices.Filter = "";
			this.ddlVideoInputDevices.Location = new System.Drawing.Point(4, 32);
			this.ddlVideoInputDevices.Name = "ddlVideoInputDevices";
			this.ddlVideoInputDevices.Size = new System.Drawing.Size(196, 21);
			this.ddlVideoInputDevices.TabIndex = 2;
			this.ddlVideoInputDevices.XmlElement = null;
			// 
			// cmdStop
			// 
			this.cmdStop.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdStop.Location = new System.Drawing.Point(108, 16);
			this.cmdStop.Name = "cmdStop";
			this.cmdStop.Size = new System.Drawing.Size(92, 56);
			this.cmdStop.TabIndex = 1;
			this.cmdStop.Text = "Stop";
			new System.Windows.Forms.ToolTip(this.components).SetToolTip(this.cmdStop, "Stop capturing video");
			this.cmdStop.Click += new System.EventHandler(this.cmdStop_Click);
			// 
			// label3
			// 
			this.label3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label3.Location = new System.Drawing.Point(108, 100);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(60, 14);
			this.label3.TabIndex = 5;
			this.label3.Text = "Stop after";
			// 
			// urlRefresh
			// 
			this.urlRefresh.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.urlRefresh.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.urlRefresh.Location = new System.Drawing.Point(152, 16);
			this.urlRefresh.Name = "urlRefresh";
			this.urlRefresh.Size = new System.Drawing.Size(44, 16);
			this.urlRefresh.TabIndex = 1;
			this.urlRefresh.TabStop = true;
			this.urlRefresh.Text = "Refresh";
			this.urlRefresh.TextAlign = System.Drawing.ContentAlignment.TopRight;
			new System.Windows.Forms.ToolTip(this.components).SetToolTip(this.urlRefresh, "Refresh list of of devices");
			this.urlRefresh.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.urlRefresh_LinkClicked);
			// 
			// ddlVideoCompressors
			// 
			this.ddlVideoCompressors.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ddlVideoCompressors.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlVideoCompressors.Filter = "";
			this.ddlVideoCompressors.Location = new System.Drawing.Point(8, 32);
			this.ddlVideoCompressors.Name = "ddlVideoCompressors";
			this.ddlVideoCompressors.Size = new System.Drawing.Size(212, 21);
			this.ddlVideoCompressors.TabIndex = 5;
			this.ddlVideoCompressors.XmlElement = null;
			// 
			// label4
			// 
			this.label4.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label4.Location = new System.Drawing.Point(8, 16);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(112, 14);
			this.label4.TabIndex = 4;
			this.label4.Text = "Video compression";
			// 
			// numTimeOut
			// 
			this.numTimeOut.BackColor = System.Drawing.Color.WhiteSmoke;
			this.numTimeOut.DecimalPlaces = 1;
			this.numTimeOut.Location = new System.Drawing.Point(108, 116);
			this.numTimeOut.Minimum = new System.Decimal(new int[] {
																																 1,
																																 0,
																																 0,
																																 0});
			this.numTimeOut.Name = "numTimeOut";
			this.numTimeOut.Size = new System.Drawing.Size(48, 20);
			this.numTimeOut.TabIndex = 6;
			this.numTimeOut.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numTimeOut.Value = new System.Decimal(new int[] {
																															 10,
																															 0,
																															 0,
																															 0});
			this.numTimeOut.ValueDouble = 10;
			this.numTimeOut.ValueInt32 = 10;
			this.numTimeOut.ValueSingle = 10;
			this.numTimeOut.ValueChanged += new System.EventHandler(this.numTimeOut_ValueChanged);
			// 
			// ddlPropertyPages
			// 
			this.ddlPropertyPages.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ddlPropertyPages.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlPropertyPages.Filter = "";
			this.ddlPropertyPages.Location = new System.Drawing.Point(8, 112);
			this.ddlPropertyPages.Name = "ddlPropertyPages";
			this.ddlPropertyPages.Size = new System.Drawing.Size(212, 21);
			this.ddlPropertyPages.TabIndex = 8;
			this.ddlPropertyPages.XmlElement = null;
			// 
			// label5
			// 
			this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.label5.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label5.Location = new System.Drawing.Point(8, 56);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(108, 14);
			this.label5.TabIndex = 2;
			this.label5.Text = "Audio compression";
			// 
			// urlShowPropertyPage
			// 
			this.urlShowPropertyPage.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.urlShowPropertyPage.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.urlShowPropertyPage.Location = new System.Drawing.Point(224, 116);
			this.urlShowPropertyPage.Name = "urlShowPropertyPage";
			this.urlShowPropertyPage.Size = new System.Drawing.Size(56, 16);
			this.urlShowPropertyPage.TabIndex = 7;
			this.urlShowPropertyPage.TabStop = true;
			this.urlShowPropertyPage.Text = "Options...";
			this.urlShowPropertyPage.TextAlign = System.Drawing.ContentAlignment.TopRight;
			new System.Windows.Forms.ToolTip(this.components).SetToolTip(this.urlShowPropertyPage, "Change compression settings of selected codec");
			this.urlShowPropertyPage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.urlShowPropertyPage_LinkClicked);
			// 
			// ddlAudioCompressors
			// 
			this.ddlAudioCompressors.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ddlAudioCompressors.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlAudioCompressors.Filter = "";
			this.ddlAudioCompressors.Location = new System.Drawing.Point(8, 72);
			this.ddlAudioCompressors.Name = "ddlAudioCompressors";
			this.ddlAudioCompressors.Size = new System.Drawing.Size(212, 21);
			this.ddlAudioCompressors.TabIndex = 3;
			this.ddlAudioCompressors.XmlElement = null;
			// 
			// label8
			// 
			this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.label8.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label8.Location = new System.Drawing.Point(8, 96);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(84, 14);
			this.label8.TabIndex = 6;
			this.label8.Text = "Property pages";
			// 
			// label11
			// 
			this.label11.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label11.Location = new System.Drawing.Point(156, 120);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(48, 14);
			this.label11.TabIndex = 7;
			this.label11.Text = "seconds";
			// 
			// panelTop
			// 
			this.panelTop.AutoScroll = true;
			this.panelTop.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panelTop.Controls.Add(this.panelPreview);
			this.panelTop.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelTop.DockPadding.All = 4;
			this.panelTop.Location = new System.Drawing.Point(0, 0);
			this.panelTop.Name = "panelTop";
			this.panelTop.Size = new System.Drawing.Size(640, 424);
			this.panelTop.TabIndex = 4;
			// 
			// panelPreview
			// 
			this.panelPreview.AutoScroll = true;
			this.panelPreview.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panelPreview.Controls.Add(this.errorviewer);
			this.panelPreview.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelPreview.Location = new System.Drawing.Point(4, 4);
			this.panelPreview.Name = "panelPreview";
			this.panelPreview.Size = new System.Drawing.Size(632, 416);
			this.panelPreview.TabIndex = 0;
			// 
			// errorviewer
			// 
			this.errorviewer.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.errorviewer.Dock = System.Windows.Forms.DockStyle.Top;
			this.errorviewer.Exception = null;
			this.errorviewer.HelpTopic = null;
			this.errorviewer.IsDirty = false;
			this.errorviewer.Location = new System.Drawing.Point(0, 0);
			this.errorviewer.Name = "errorviewer";
			this.errorviewer.ShowGradient = false;
			this.errorviewer.Size = new System.Drawing.Size(632, 150);
			this.errorviewer.TabIndex = 4;
			this.errorviewer.Visible = false;
			// 
			// panelBottom
			// 
			this.panelBottom.AutoScroll = true;
			this.panelBottom.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panelBottom.Controls.Add(this.groupBox3);
			this.panelBottom.Controls.Add(this.tabControl1);
			this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelBottom.DockPadding.All = 4;
			this.panelBottom.Location = new System.Drawing.Point(0, 424);
			this.panelBottom.Name = "panelBottom";
			this.panelBottom.Size = new System.Drawing.Size(640, 176);
			this.panelBottom.TabIndex = 5;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.numTimeOut);
			this.groupBox3.Controls.Add(this.label3);
			this.groupBox3.Controls.Add(this.label11);
			this.groupBox3.Controls.Add(this.label9);
			this.groupBox3.Controls.Add(this.progressBar);
			this.groupBox3.Controls.Add(this.cmdStop);
			this.groupBox3.Controls.Add(this.cmdStart);
			this.groupBox3.Controls.Add(this.lblElapsed);
			this.groupBox3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox3.Location = new System.Drawing.Point(428, 28);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(208, 140);
			this.groupBox3.TabIndex = 0;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Controls";
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tabPage3);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Left;
			this.tabControl1.Location = new System.Drawing.Point(4, 4);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(420, 168);
			this.tabControl1.TabIndex = 23;
			// 
			// tabPage1
			// 
			this.tabPage1.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.tabPage1.Controls.Add(this.groupBox4);
			this.tabPage1.DockPadding.All = 2;
			this.tabPage1.Location = new System.Drawing.Point(4, 23);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(412, 141);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Destination";
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.fileNameGenerator);
			this.groupBox4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox4.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox4.Location = new System.Drawing.Point(2, 2);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(408, 137);
			this.groupBox4.TabIndex = 25;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Capture video - Destination";
			// 
			// fileNameGenerator
			// 
			this.fileNameGenerator.DefaultExtension = ".avi";
			this.fileNameGenerator.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fileNameGenerator.FileName = "C:\\DOCUME~1\\User\\LOCALS~1\\Temp\\DORTEBEX\\DORTEBEX-Video.avi";
			this.fileNameGenerator.FolderName = "C:\\DOCUME~1\\User\\LOCALS~1\\Temp\\DORTEBEX";
			this.fileNameGenerator.HelpTopic = null;
			this.fileNameGenerator.IsDirty = false;
			this.fileNameGenerator.IsUnique = true;
			this.fileNameGenerator.Location = new System.Drawing.Point(3, 16);
			this.fileNameGenerator.Name = "fileNameGenerator";
			this.fileNameGenerator.RegistryKey = "VideoCaptureDirectory";
			this.fileNameGenerator.ShowGradient = false;
			this.fileNameGenerator.Size = new System.Drawing.Size(402, 118);
			this.fileNameGenerator.TabIndex = 0;
			// 
			// tabPage2
			// 
			this.tabPage2.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.tabPage2.Controls.Add(this.groupBox1);
			this.tabPage2.DockPadding.All = 2;
			this.tabPage2.Location = new System.Drawing.Point(4, 23);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(412, 141);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "Settings";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.lblAudioSource);
			this.groupBox1.Controls.Add(this.ddlAudioSources);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.ddlAudioInputDevices);
			this.groupBox1.Controls.Add(this.ddlFrameSizes);
			this.groupBox1.Controls.Add(this.lblFrameSize);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.ddlVideoInputDevices);
			this.groupBox1.Controls.Add(this.urlRefresh);
			this.groupBox1.Controls.Add(this.ddlFrameRates);
			this.groupBox1.Controls.Add(this.lblFrameRate);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox1.Location = new System.Drawing.Point(2, 2);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(408, 137);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Capture video - Settings";
			// 
			// lblAudioSource
			// 
			this.lblAudioSource.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.lblAudioSource.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblAudioSource.Location = new System.Drawing.Point(208, 60);
			this.lblAudioSource.Name = "lblAudioSource";
			this.lblAudioSource.Size = new System.Drawing.Size(76, 14);
			this.lblAudioSource.TabIndex = 10;
			this.lblAudioSource.Text = "Audio source";
			// 
			// ddlAudioSources
			// 
			this.ddlAudioSources.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ddlAudioSources.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlAudioSources.Filter = "";
			this.ddlAudioSources.Location = new System.Drawing.Point(208, 76);
			this.ddlAudioSources.Name = "ddlAudioSources";
			this.ddlAudioSources.Size = new System.Drawing.Size(184, 21);
			this.ddlAudioSources.TabIndex = 9;
			this.ddlAudioSources.XmlElement = null;
			// 
			// label7
			// 
			this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.label7.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label7.Location = new System.Drawing.Point(208, 16);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(76, 14);
			this.label7.TabIndex = 7;
			this.label7.Text = "Audio device";
			// 
			// ddlAudioInputDevices
			// 
			this.ddlAudioInputDevices.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ddlAudioInputDevices.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlAudioInputDevices.Filter = "";
			this.ddlAudioInputDevices.Location = new System.Drawing.Point(208, 32);
			this.ddlAudioInputDevices.Name = "ddlAudioInputDevices";
			this.ddlAudioInputDevices.Size = new System.Drawing.Size(184, 21);
			this.ddlAudioInputDevices.TabIndex = 8;
			this.ddlAudioInputDevices.XmlElement = null;
			// 
			// tabPage3
			// 
			this.tabPage3.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.tabPage3.Controls.Add(this.groupBox2);
			this.tabPage3.DockPadding.All = 2;
			this.tabPage3.Location = new System.Drawing.Point(4, 23);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Size = new System.Drawing.Size(412, 141);
			this.tabPage3.TabIndex = 2;
			this.tabPage3.Text = "Advanced";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Controls.Add(this.ddlVideoCompressors);
			this.groupBox2.Controls.Add(this.ddlPropertyPages);
			this.groupBox2.Controls.Add(this.label5);
			this.groupBox2.Controls.Add(this.urlShowPropertyPage);
			this.groupBox2.Controls.Add(this.ddlAudioCompressors);
			this.groupBox2.Controls.Add(this.label8);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox2.Location = new System.Drawing.Point(2, 2);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(408, 137);
			this.groupBox2.TabIndex = 0;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Capture video - Advanced options";
			// 
			// CaptureVideo
			// 
			this.Controls.Add(this.panelTop);
			this.Controls.Add(this.panelBottom);
			this.Name = "CaptureVideo";
			this.Size = new System.Drawing.Size(640, 600);
			this.Load += new System.EventHandler(this.CaptureVideo_Load);
			this.panelTop.ResumeLayout(false);
			this.panelPreview.ResumeLayout(false);
			this.panelBottom.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numTimeOut)).EndInit();
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.tabPage3.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Event handlers
		/// <summary>
		/// Any existing capture is disposed first because a capture is built for specific devices.
		/// With no audio device selected, audDevice is null, so video-only capture is still
		/// created. The current compressor choices are reapplied because they were set only on the
		/// disposed capture.
		/// </summary>
		private void OnDeviceChanged(object sender, EventArgs e)
		{
			// Be sure to cleanup
			if (capture != null)
				Cleanup();

			// Get video and audio device
			Filter vidDevice = filters.VideoInputDevices[ddlVideoInputDevices.SelectedIndex];
			Filter audDevice = (ddlAudioInputDevices.SelectedIndex >= 0) ? filters.AudioInputDevices[ddlAudioInputDevices.SelectedIndex] : null;

			// Now create capture based on these devices
			if ((vidDevice != null) || (audDevice != null))
			{
				capture = new com.DORTEBEX.DirectShow.Capture.Capture(vidDevice, audDevice);
				capture.PreviewWindow = panelPreview;
				capture.CaptureComplete += new EventHandler(OnCaptureComplete);

				// Apply the compressors currently chosen to the new capture
				if (ddlVideoCompressors.SelectedIndex >= 0) capture.VideoCompressor = filters.VideoCompressors[ddlVideoCompressors.SelectedIndex];
				if (ddlAudioCompressors.SelectedIndex >= 0) capture.AudioCompressor = filters.AudioCompressors[ddlAudioCompressors.SelectedIndex];

				// Refill the lists that depend on the capture
				InitializePropertyPages();
				InitializeAudioSources();
			}

			// Save settings to registry
			Global.Registry.SetValue("VideoInputDevice", ddlVideoInputDevices.SelectedIndex);
			Global.Registry.SetValue("AudioInputDevice", ddlAudioInputDevices.SelectedIndex);
		}

		/// <summary>
		/// Only the list that raised the event is applied to the capture, but both indexes are
		/// saved. With no capture, the method returns before anything is saved.
		/// </summary>
		private void OnCompressorChanged(object sender, EventArgs e)
		{
			if (capture == null) return;
			if (sender == ddlAudioCompressors) capture.AudioCompressor = filters.AudioCompressors[ddlAudioCompressors.SelectedIndex];
			if (sender == ddlVideoCompressors) capture.VideoCompressor = filters.VideoCompressors[ddlVideoCompressors.SelectedIndex];

			// Save settings to registry
			Global.Registry.SetValue("VideoCompressor", ddlVideoCompressors.SelectedIndex);
			Global.Registry.SetValue("AudioCompressor", ddlAudioCompressors.SelectedIndex);
		}
		
		private void OnAudioSourceChanged(object sender, EventArgs e)
		{
			if (capture == null) return;
			// The index is valid for capture.AudioSources because ddlAudioSources was filled from
			// that same collection in order.
			capture.AudioSource = capture.AudioSources[ddlAudioSources.SelectedIndex];
		}

		private void OnCaptureComplete(object sender, EventArgs e)
		{

		}

		private void urlShowPropertyPage_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			ShowPropertyPages();
		}

		private void cmdStart_Click(object sender, System.EventArgs e)
		{
			Start();
		}

		private void cmdStop_Click(object sender, System.EventArgs e)
		{
			Stop();
		}

		/// <summary>
		/// Rebuilds everything, including a new Filters and capture, and shows errorviewer if that
		/// fails.
		/// </summary>
		private void urlRefresh_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Try to (re-)initialize controls
			TryInitializeControls();
		}

		private void CaptureVideo_Load(object sender, EventArgs e)
		{
		}

		private void OnCaptureStopped(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// numTimeOut has one decimal place and a minimum of 1, so Duration runs from 1 s upward in
		/// 0.1 s steps. A change made during a capture is seen on the next tick.
		/// </summary>
		private void numTimeOut_ValueChanged(object sender, EventArgs e)
		{
			Duration = numTimeOut.ValueSingle;
		}
		#endregion
	}
}
