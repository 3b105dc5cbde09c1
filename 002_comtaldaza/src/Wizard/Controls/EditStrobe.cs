/*
 * A wizard control takes the user through making a strobe image from a video, using five tabs:
 * introduction, capture, events, strobe image and tutorial. Selecting a tab is what builds its
 * content. tabs_SelectedIndexChanged empties every tab except the first, fills the chosen one with
 * a new capture control, media player, strobe control or web browser, and then SetState updates
 * the Strobe Image button. The video path lives in the file selector. The event collection is
 * passed by reference to the player and the strobe control, so the events gathered during playback
 * are the ones the strobe uses. The links and icon buttons only change the selected tab or open a
 * file dialog.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using AxSHDocVw;

namespace com.taldaza.Wizard.Controls
{
	public class EditStrobe : BaseControl
	{
		#region Fields
		/// <summary>
		/// Set only by CaptureVideo and replaced each time the capture tab is entered, so
		/// OnCaptureComplete reads the control that was built last.
		/// </summary>
		CaptureVideo capturevideo = null;
		private System.ComponentModel.IContainer components = null;
		#endregion

		#region Properties
		/// <summary>
		/// A null value is ignored, so after InitializeControls the getter never returns null. Each
		/// collection assigned here gets OnCollectionChanged attached, so adding or removing events
		/// reruns SetState.
		/// </summary>
		public EventCollection EventCollection
		{
			get { return _eventcollection; }
			set
			{
				if(value == null) { return; }
				_eventcollection = value; 
				value.CollectionChanged += new CollectionChangedEventHandler(OnCollectionChanged);
			}
		}
		/// <summary>
		/// There is no backing field; the path is read from and written to the file selector
		/// itself.
		/// </summary>
		public string FileName
		{
			get { return fileSelector1.FileName; }
			set { fileSelector1.FileName = value; } 
		}
		#endregion

		#region Members
		EventCollection _eventcollection;
		AlphaSliderEvents alphaSliderEvents1;
		private Label lblFileName;
		private TabControl tabs;
		private System.Windows.Forms.TabPage tabCapture;
		private System.Windows.Forms.TabPage tabEvents;
		private System.Windows.Forms.TabPage tabTutorial;
		private Panel panelBottom;
		private GroupBox grpOptions;
		private System.Windows.Forms.TabPage tabIntro;
		private LinkLabel urlShowTutorial;
		private LinkLabel urlCreateStrobe;
		private LinkLabel urlIdentifyEvents;
		private LinkLabel urlCapture;
		private Label label1;
		private com.taldaza.Wizard.Controls.ButtonIcon cmdShowTutorial;
		private com.taldaza.Wizard.Controls.ButtonIcon cmdCreateStrobe;
		private com.taldaza.Wizard.Controls.ButtonIcon cmdIdentifyEvents;
		private com.taldaza.Wizard.Controls.ButtonIcon cmdCaptureVideo;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private com.taldaza.Wizard.Controls.ButtonIcon cmdOpenVideo;
		private LinkLabel urlOpenVideo;
		private Label lblMoreInfo;
		private System.Windows.Forms.TabPage tabStrobeImage;
		private Button cmdStrobe;
		private com.taldaza.Wizard.Controls.FileSelector fileSelector1;

		#endregion

		#region Constructor/Dispose
		public EditStrobe()
		{
			InitializeComponent();
			InitializeControls();
		}
		void InitializeControls()
		{
			// This must come before the SetState call at the end, which reads
			// EventCollection.Count.
			EventCollection = new EventCollection();

			// background image
			System.Reflection.Assembly myassembly=System.Reflection.Assembly.GetExecutingAssembly();
			Stream strobe = myassembly.GetManifestResourceStream("com.taldaza.Wizard.resources.strobe-process.png");
			Bitmap png = new Bitmap(strobe);
			tabIntro.BackgroundImage = png;
			lblMoreInfo.Text = String.Empty;

			// set up icons
			tabs.ImageList = Global.IconFactory.GetGeneralImageList();
			tabIntro.ImageIndex = Global.IconFactory.GetGeneralImageIndex("text");
			tabCapture.ImageIndex = Global.IconFactory.GetGeneralImageIndex("capture");
			tabEvents.ImageIndex = Global.IconFactory.GetGeneralImageIndex("event");
			tabStrobeImage.ImageIndex = Global.IconFactory.GetGeneralImageIndex("strobe");
			tabTutorial.ImageIndex = Global.IconFactory.GetGeneralImageIndex("help");

			fileSelector1.FileChanged += new FileChangedEventHandler(OnFileChanged);

			SetState();
		}
		/// <summary>
		/// The strobe button is enabled only when all three checks pass. For example, an existing
		/// file with 3 events on the Events tab gives enabled. The same case on the Strobe Image
		/// tab gives disabled, because clicking would only reselect the tab already shown.
		/// </summary>
		void SetState()
		{
			// check if file exists and we have at least one event!
			bool accept = true;
			if(!File.Exists(FileName)) { accept = false; };
			if(tabs.SelectedTab == tabStrobeImage) { accept = false; }
			if(EventCollection.Count < 1) { accept = false; };
			this.cmdStrobe.Enabled = accept;
		}

		/// <summary>
		/// Index 0 is the introduction tab, which holds the designer-built links and the background
		/// image. Every other tab is rebuilt on selection, so clearing it drops the previous
		/// player, capture control or browser. Dispose also relies on this.
		/// </summary>
		void ClearTabs()
		{
			// skip introduction tab
			for(int i = 1; i < tabs.TabCount; i++)
			{
				Global.ControlManager.ClearControls(tabs.TabPages[i]);
			}
		}
		void Introduction()
		{
			this.SuspendLayout();
			ClearTabs();
			this.ResumeLayout();
		}
		void CaptureVideo()
		{
			this.SuspendLayout();
			ClearTabs();
			capturevideo = new CaptureVideo();
			capturevideo.CaptureComplete +=new CaptureCompleteEventHandler(OnCaptureComplete);
			capturevideo.Dock = DockStyle.Fill;
			tabCapture.Controls.Add(capturevideo);
			this.ResumeLayout();
		}
		void IdentifyEvents()
		{
			this.SuspendLayout();
			ClearTabs();

			// With no existing file the Events tab stays empty. Duration and FrameCount are filled
			// in before the player receives the shared collection.
			if(IsValid(FileName))
			{
				// run it!
				MediaPlayer player = new MediaPlayer();
				player.Dock = DockStyle.Fill;
				tabEvents.Controls.Add(player);

				// get video stats
				VideoInfo info = new VideoInfo(FileName);
				this.EventCollection.Duration = info.Duration;
				this.EventCollection.FrameCount = info.FrameCount;

				// share event collection
				player.EventCollection = this.EventCollection;

				// play!			
				player.Play(FileName);
			}
			
			this.ResumeLayout();
		}
		void CreateStrobe()
		{
			this.SuspendLayout();

			ClearTabs();
			EditStrobeSimple ctrl = new EditStrobeSimple();
			ctrl.Dock = DockStyle.Fill;
			tabStrobeImage.Controls.Add(ctrl);
			ctrl.FileName = FileName;
			// The file name and the event collection are both assigned before Process runs.
			ctrl.EventCollection = this.EventCollection;
			ctrl.Process();

			this.ResumeLayout();


		}
		void Tutorial()
		{
			this.SuspendLayout();
			ClearTabs();
			WebBrowser web = new WebBrowser();
			web.Dock = DockStyle.Fill;
			tabTutorial.Controls.Add(web);
			web.Navigate("http://www.vendor-site.example/wizard/tutorial");
			this.ResumeLayout();
		}

		/// <summary>
		/// Only existence is checked; any existing path counts as valid.
		/// </summary>
		bool IsValid(String value)
		{
			// ONE: make sure file exists
			if(!File.Exists(value)) { return false;}
			// assume that things are valid!
			FileInfo info = new FileInfo(value);
			return true;
		}

		void ShowCapture()
		{
			tabs.SelectedTab = tabCapture;		
		}
		void ShowEvents()
		{
			// When no file exists, the tab is not changed; the user is asked to pick a video
			// instead.
			if(File.Exists(FileName)) { this.tabs.SelectedTab = this.tabEvents; return;}
			// need to select video!
			SelectVideo();
		}
		void ShowStrobe()
		{
			// change events to strobe
			if(File.Exists(FileName)) { this.tabs.SelectedTab = this.tabStrobeImage; return;}
			// need to select video!
			SelectVideo();

		}
		void SelectVideo()
		{
			// On cancel, FileName keeps its previous value.
			if(openFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				FileName = openFileDialog.FileName;
			}
		}
		void ShowTutorial()
		{
			tabs.SelectedTab = tabTutorial;
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				ClearTabs();
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Code
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(EditStrobe));
			this.alphaSliderEvents1 = new com.taldaza.Wizard.Controls.AlphaSliderEvents();
			this.lblFileName = new Label();
			this.panelBottom = new Panel();
			this.grpOptions = new GroupBox();
			this.fileSelector1 = new com.taldaza.Wizard.Controls.FileSelector();
			this.cmdStrobe = new Button();
			this.tabs = new TabControl();
			this.tabIntro = new System.Windows.Forms.TabPage();
			this.lblMoreInfo = new Label();
			this.cmdOpenVideo = new com.taldaza.Wizard.Controls.ButtonIcon();
			this.urlOpenVideo = new LinkLabel();
			this.cmdShowTutorial = new com.taldaza.Wizard.Controls.ButtonIcon();
			this.cmdCreateStrobe = new com.taldaza.Wizard.Controls.ButtonIcon();
			this.cmdIdentifyEvents = new com.taldaza.Wizard.Controls.ButtonIcon();
			this.cmdCaptureVideo = new com.taldaza.Wizard.Controls.ButtonIcon();
			this.label1 = new Label();
			this.urlShowTutorial = new LinkLabel();
			this.urlCreateStrobe = new LinkLabel();
			this.urlIdentifyEvents = new LinkLabel();
			this.urlCapture = new LinkLabel();
			this.tabCapture = new System.Windows.Forms.TabPage();
			this.tabEvents = new System.Windows.Forms.TabPage();
			this.tabStrobeImage = new System.Windows.Forms.TabPage();
			this.tabTutorial = new System.Windows.Forms.TabPage();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.panelBottom.SuspendLayout();
			this.grpOptions.SuspendLayout();
			this.tabs.SuspendLayout();
			this.tabIntro.SuspendLayout();
			this.SuspendLayout();
			// 
			// alphaSliderEvents1
			// 
			this.alphaSliderEvents1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.alphaSliderEvents1.HelpTopic = null;
			this.alphaSliderEvents1.IsDirty = false;
			this.alphaSliderEvents1.Location = new System.Drawing.Point(2, 472);
			this.alphaSliderEvents1.Name = "alphaSliderEvents1";
			this.alphaSliderEvents1.ShowGradient = false;
			this.alphaSliderEvents1.Size = new System.Drawing.Size(784, 96);
			this.alphaSliderEvents1.TabIndex = 0;
			// 
			// lblFileName
			// 
			this.lblFileName.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblFileName.Location = new System.Drawing.Point(8, 16);
			this.lblFileName.Name = "lblFileName";
			this.lblFileName.Size = new System.Drawing.Size(312, 14);
			this.lblFileName.TabIndex = 16;
			this.lblFileName.Text = "Source video - drag file from Windows Explorer";
			// 
			// panelBottom
			// 
			this.panelBottom.AutoScroll = true;
			this.panelBottom.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panelBottom.Controls.Add(this.grpOptions);
			this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelBottom.Location = new System.Drawing.Point(2, 538);
			this.panelBottom.Name = "panelBottom";
			this.panelBottom.Size = new System.Drawing.Size(796, 60);
			this.panelBottom.TabIndex = 17;
			// 
			// grpOptions
			// 
			this.grpOptions.Controls.Add(this.fileSelector1);
			this.grpOptions.Controls.Add(this.cmdStrobe);
			this.grpOptions.Controls.Add(this.lblFileName);
			this.grpOptions.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grpOptions.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpOptions.Location = new System.Drawing.Point(0, 0);
			this.grpOptions.Name = "grpOptions";
			this.grpOptions.Size = new System.Drawing.Size(796, 60);
			this.grpOptions.TabIndex = 0;
			this.grpOptions.TabStop = false;
			this.grpOptions.Text = "Strobe options";
			// 
			// fileSelector1
			// 
			this.fileSelector1.AllowDrop = true;
			this.fileSelector1.Filter = "";
			this.fileSelector1.HelpTopic = "wizard.html";
			this.fileSelector1.InitialDirectory = "";
			this.fileSelector1.IsDirty = false;
			this.fileSelector1.Location = new System.Drawing.Point(8, 32);
			this.fileSelector1.Name = "fileSelector1";
			this.fileSelector1.ShowGradient = false;
			this.fileSelector1.Size = new System.Drawing.Size(316, 20);
			this.fileSelector1.TabIndex = 18;
			this.fileSelector1.Title = "";
			this.fileSelector1.ToolTip = "Select a new file...";
			// 
			// cmdStrobe
			// 
			this.cmdStrobe.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdStrobe.Location = new System.Drawing.Point(332, 16);
			this.cmdStrobe.Name = "cmdStrobe";
			this.cmdStrobe.Size = new System.Drawing.Size(92, 36);
			this.cmdStrobe.TabIndex = 0;
			this.cmdStrobe.Text = "Strobe Image";
			this.cmdStrobe.ToolTip = "Create strobe image";
			this.cmdStrobe.Click += new System.EventHandler(this.cmdStrobe_Click);
			// 
			// tabs
			// 
			this.tabs.Controls.Add(this.tabIntro);
			this.tabs.Controls.Add(this.tabCapture);
			this.tabs.Controls.Add(this.tabEvents);
			this.tabs.Controls.Add(this.tabStrobeImage);
			this.tabs.Controls.Add(this.tabTutorial);
			this.tabs.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabs.Location = new System.Drawing.Point(2, 2);
			this.tabs.Name = "tabs";
			this.tabs.SelectedIndex = 0;
			this.tabs.ShowToolTips = true;
			this.tabs.Size = new System.Drawing.Size(796, 536);
			this.tabs.TabIndex = 0;
			this.tabs.SelectedIndexChanged += new System.EventHandler(this.tabs_SelectedIndexChanged);
			// 
			// tabIntro
			// 
			this.tabIntro.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.tabIntro.Controls.Add(this.lblMoreInfo);
			this.tabIntro.Controls.Add(this.cmdOpenVideo);
			this.tabIntro.Controls.Add(this.urlOpenVideo);
			this.tabIntro.Controls.Add(this.cmdShowTutorial);
			this.tabIntro.Controls.Add(this.cmdCreateStrobe);
			this.tabIntro.Controls.Add(this.cmdIdentifyEvents);
			this.tabIntro.Controls.Add(this.cmdCaptureVideo);
			this.tabIntro.Controls.Add(this.label1);
			this.tabIntro.Controls.Add(this.urlShowTutorial);
			this.tabIntro.Controls.Add(this.urlCreateStrobe);
			this.tabIntro.Controls.Add(this.urlIdentifyEvents);
			this.tabIntro.Controls.Add(this.urlCapture);
			this.tabIntro.Location = new System.Drawing.Point(4, 23);
			this.tabIntro.Name = "tabIntro";
			this.tabIntro.Size = new System.Drawing.Size(788, 509);
			this.tabIntro.TabIndex = 4;
			this.tabIntro.Text = "Introduction";
			// 
			// lblMoreInfo
			// 
			this.lblMoreInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblMoreInfo.BackColor = System.Drawing.Color.Transparent;
			this.lblMoreInfo.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblMoreInfo.Location = new System.Drawing.Point(204, 64);
			this.lblMoreInfo.Name = "lblMoreInfo";
			this.lblMoreInfo.Size = new System.Drawing.Size(384, 196);
			this.lblMoreInfo.TabIndex = 11;
			this.lblMoreInfo.Text = "Label";
			// 
			// cmdOpenVideo
			// 
			this.cmdOpenVideo.Image = ((System.Drawing.Image)(resources.GetObject("cmdOpenVideo.Image")));
			this.cmdOpenVideo.Location = new System.Drawing.Point(28, 96);
			this.cmdOpenVideo.Name = "cmdOpenVideo";
			this.cmdOpenVideo.Size = new System.Drawing.Size(28, 28);
			this.cmdOpenVideo.TabIndex = 9;
			this.cmdOpenVideo.ToolTip = "Select existing video";
			this.cmdOpenVideo.Click += new System.EventHandler(this.cmdOpenVideo_Click);
			// 
			// urlOpenVideo
			// 
			this.urlOpenVideo.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.urlOpenVideo.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.urlOpenVideo.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.urlOpenVideo.Location = new System.Drawing.Point(64, 96);
			this.urlOpenVideo.Name = "urlOpenVideo";
			this.urlOpenVideo.Size = new System.Drawing.Size(132, 28);
			this.urlOpenVideo.TabIndex = 10;
			this.urlOpenVideo.TabStop = true;
			this.urlOpenVideo.Text = "Open video...";
			this.urlOpenVideo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.urlOpenVideo.ToolTip = "Click for more information";
			this.urlOpenVideo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.urlOpenVideo_LinkClicked);
			// 
			// cmdShowTutorial
			// 
			this.cmdShowTutorial.Image = ((System.Drawing.Image)(resources.GetObject("cmdShowTutorial.Image")));
			this.cmdShowTutorial.Location = new System.Drawing.Point(28, 232);
			this.cmdShowTutorial.Name = "cmdShowTutorial";
			this.cmdShowTutorial.Size = new System.Drawing.Size(28, 28);
			this.cmdShowTutorial.TabIndex = 7;
			this.cmdShowTutorial.ToolTip = "Show tutorial";
			this.cmdShowTutorial.Click += new System.EventHandler(this.cmdShowTutorial_Click);
			// 
			// cmdCreateStrobe
			// 
			this.cmdCreateStrobe.Image = ((System.Drawing.Image)(resources.GetObject("cmdCreateStrobe.Image")));
			this.cmdCreateStrobe.Location = new System.Drawing.Point(28, 180);
			this.cmdCreateStrobe.Name = "cmdCreateStrobe";
			this.cmdCreateStrobe.Size = new System.Drawing.Size(28, 28);
			this.cmdCreateStrobe.TabIndex = 5;
			this.cmdCreateStrobe.ToolTip = "Create strobe";
			this.cmdCreateStrobe.Click += new System.EventHandler(this.cmdCreateStrobe_Click);
			// 
			// cmdIdentifyEvents
			// 
			this.cmdIdentifyEvents.Image = ((System.Drawing.Image)(resources.GetObject("cmdIdentifyEvents.Image")));
			this.cmdIdentifyEvents.Location = new System.Drawing.Point(28, 148);
			this.cmdIdentifyEvents.Name = "cmdIdentifyEvents";
			this.cmdIdentifyEvents.Size = new System.Drawing.Size(28, 28);
			this.cmdIdentifyEvents.TabIndex = 3;
			this.cmdIdentifyEvents.ToolTip = "Identify events";
			this.cmdIdentifyEvents.Click += new System.EventHandler(this.cmdIdentifyEvents_Click);
			// 
			// cmdCaptureVideo
			// 
			this.cmdCaptureVideo.Image = ((System.Drawing.Image)(resources.GetObject("cmdCaptureVideo.Image")));
			this.cmdCaptureVideo.Location = new System.Drawing.Point(28, 64);
			this.cmdCaptureVideo.Name = "cmdCaptureVideo";
			this.cmdCaptureVideo.Size = new System.Drawing.Size(28, 28);
			this.cmdCaptureVideo.TabIndex = 1;
			this.cmdCaptureVideo.ToolTip = "Capture new video";
			this.cmdCaptureVideo.Click += new System.EventHandler(this.cmdCaptureVideo_Click);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label1.Location = new System.Drawing.Point(28, 36);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(168, 24);
			this.label1.TabIndex = 0;
			this.label1.Text = "DORTEBEX/Wizard Strobe";
			// 
			// urlShowTutorial
			// 
			this.urlShowTutorial.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.urlShowTutorial.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.urlShowTutorial.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.urlShowTutorial.Location = new System.Drawing.Point(64, 232);
			this.urlShowTutorial.Name = "urlShowTutorial";
			this.urlShowTutorial.Size = new System.Drawing.Size(132, 28);
			this.urlShowTutorial.TabIndex = 8;
			this.urlShowTutorial.TabStop = true;
			this.urlShowTutorial.Text = "Show tutorial";
			this.urlShowTutorial.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.urlShowTutorial.ToolTip = "Click for more information";
			this.urlShowTutorial.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.urlShowTutorial_LinkClicked);
			// 
			// urlCreateStrobe
			// 
			this.urlCreateStrobe.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.urlCreateStrobe.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.urlCreateStrobe.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.urlCreateStrobe.Location = new System.Drawing.Point(64, 180);
			this.urlCreateStrobe.Name = "urlCreateStrobe";
			this.urlCreateStrobe.Size = new System.Drawing.Size(132, 28);
			this.urlCreateStrobe.TabIndex = 6;
			this.urlCreateStrobe.TabStop = true;
			this.urlCreateStrobe.Text = "Create strobe";
			this.urlCreateStrobe.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.urlCreateStrobe.ToolTip = "Click for more information";
			this.urlCreateStrobe.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.urlCreateStrobe_LinkClicked);
			// 
			// urlIdentifyEvents
			// 
			this.urlIdentifyEvents.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.urlIdentifyEvents.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.urlIdentifyEvents.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.urlIdentifyEvents.Location = new System.Drawing.Point(64, 148);
			this.urlIdentifyEvents.Name = "urlIdentifyEvents";
			this.urlIdentifyEvents.Size = new System.Drawing.Size(132, 28);
			this.urlIdentifyEvents.TabIndex = 4;
			this.urlIdentifyEvents.TabStop = true;
			this.urlIdentifyEvents.Text = "Identify events";
			this.urlIdentifyEvents.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.urlIdentifyEvents.ToolTip = "Click for more information";
			this.urlIdentifyEvents.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.urlIdentifyEvents_LinkClicked);
			// 
			// urlCapture
			// 
			this.urlCapture.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.urlCapture.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.urlCapture.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.urlCapture.Location = new System.Drawing.Point(64, 64);
			this.urlCapture.Name = "urlCapture";
			this.urlCapture.Size = new System.Drawing.Size(132, 28);
			this.urlCapture.TabIndex = 2;
			this.urlCapture.TabStop = true;
			this.urlCapture.Text = "New video";
			this.urlCapture.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.urlCapture.ToolTip = "Click for more information";
			this.urlCapture.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.urlCapture_LinkClicked);
			// 
			// tabCapture
			// 
			this.tabCapture.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.tabCapture.Location = new System.Drawing.Point(4, 23);
			this.tabCapture.Name = "tabCapture";
			this.tabCapture.Size = new System.Drawing.Size(788, 509);
			this.tabCapture.TabIndex = 0;
			this.tabCapture.Text = "Capture";
			this.tabCapture.ToolTipText = "Capture video";
			// 
			// tabEvents
			// 
			this.tabEvents.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.tabEvents.Location = new System.Drawing.Point(4, 23);
			this.tabEvents.Name = "tabEvents";
			this.tabEvents.Size = new System.Drawing.Size(788, 509);
			this.tabEvents.TabIndex = 1;
			this.tabEvents.Text = "Events";
			this.tabEvents.ToolTipText = "Identify events";
			this.tabEvents.Visible = false;
			// 
			// tabStrobeImage
			// 
			this.tabStrobeImage.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.tabStrobeImage.Location = new System.Drawing.Point(4, 23);
			this.tabStrobeImage.Name = "tabStrobeImage";
			this.tabStrobeImage.Size = new System.Drawing.Size(788, 509);
			this.tabStrobeImage.TabIndex = 2;
			this.tabStrobeImage.Text = "Strobe Image";
			this.tabStrobeImage.ToolTipText = "Create strobe image";
			this.tabStrobeImage.Visible = false;
			// 
			// tabTutorial
			// 
			this.tabTutorial.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.tabTutorial.Location = new System.Drawing.Point(4, 23);
			this.tabTutorial.Name = "tabTutorial";
			this.tabTutorial.Size = new System.Drawing.Size(788, 509);
			this.tabTutorial.TabIndex = 3;
			this.tabTutorial.Text = "Tutorial";
			this.tabTutorial.ToolTipText = "Show tutorial";
			this.tabTutorial.Visible = false;
			// 
			// openFileDialog
			// 
			this.openFileDialog.Filter = "All videos (*.mpg;*.mpeg;*.avi;*.wmv)|*.mpg;*.mpeg;*.avi;*.wmv";
			// 
			// EditStrobe
			// 
			this.BackColor = System.Drawing.SystemColors.ControlLight;
			this.Controls.Add(this.tabs);
			this.Controls.Add(this.panelBottom);
			this.DockPadding.All = 2;
			this.Name = "EditStrobe";
			this.Size = new System.Drawing.Size(800, 600);
			this.panelBottom.ResumeLayout(false);
			this.grpOptions.ResumeLayout(false);
			this.tabs.ResumeLayout(false);
			this.tabIntro.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// A path that does not exist does nothing. Switching to the Events tab raises
		/// SelectedIndexChanged, which builds the player. If the Events tab is already shown, no
		/// selection event fires, so IdentifyEvents is called directly to reload with the new file.
		/// </summary>
		private void OnFileChanged(object sender, EventArgs e)
		{
			if(File.Exists(FileName))
			{
				if(this.tabs.SelectedTab != tabEvents)
				{
					tabs.SelectedTab = tabEvents;
				}
				else
				{
					IdentifyEvents();
				}
			}

		}

		private void tabs_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// At most one branch matches the selected tab. SetState runs afterwards so the button
			// reflects the newly selected tab.
			if(this.tabs.SelectedTab == this.tabIntro) { this.Introduction(); }
			if(this.tabs.SelectedTab == this.tabCapture) { this.CaptureVideo(); }
			if(this.tabs.SelectedTab == this.tabEvents) { IdentifyEvents(); }
			if(this.tabs.SelectedTab == this.tabStrobeImage) { CreateStrobe(); }
			if(this.tabs.SelectedTab == this.tabTutorial) { Tutorial(); }

			SetState();

		}
		private void OnCaptureComplete(object sender, EventArgs e)
		{
			// This stops the handler from reading a capture result when no capture control exists.
			if(capturevideo == null) return;
			this.FileName = capturevideo.FileLastCaptured;

		}

		private void urlCapture_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			this.ShowCapture();
		}

		private void urlIdentifyEvents_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			this.ShowEvents();
		}

		private void urlCreateStrobe_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			this.ShowStrobe();
		}

		private void urlShowTutorial_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			this.ShowTutorial();
		}

		private void cmdCaptureVideo_Click(object sender, System.EventArgs e)
		{
			ShowCapture();
		}

		private void cmdIdentifyEvents_Click(object sender, System.EventArgs e)
		{
			ShowEvents();
		}

		private void cmdCreateStrobe_Click(object sender, System.EventArgs e)
		{
			ShowStrobe();
		}

		private void cmdShowTutorial_Click(object sender, System.EventArgs e)
		{
			ShowTutorial();
		}

		private void cmdOpenVideo_Click(object sender, System.EventArgs e)
		{
			SelectVideo();
		}

		private void urlOpenVideo_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			SelectVideo();
		}

		private void cmdStrobe_Click(object sender, System.EventArgs e)
		{
			// The click goes through ShowStrobe, so a missing file opens the dialog. Otherwise
			// selecting the strobe tab triggers CreateStrobe.
			this.ShowStrobe();
		}
		private void OnCollectionChanged(object sender, CollectionEventArgs e)
		{
			// Keeps the "at least one event" rule in SetState up to date as events are added or
			// removed.
			this.SetState();
		}
		#endregion

	}
}
