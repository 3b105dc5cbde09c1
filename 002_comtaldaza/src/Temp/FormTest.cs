/*
 * A debugging form where each button runs one library feature by hand: previewing and exporting
 * .xtl timelines from a fixed media folder, color-space round trips, event collections,
 * audio/video playback, image-to-world projection, distance unit conversion, file version parsing
 * and grabbing a video's first frame. The constructor builds the designer controls, then fills the
 * timeline list and gives one shared EventCollection to the event editor and the slider. The Load
 * handler calibrates the Homography kept in field h, which the Project button then reads. The
 * timeline handlers build their paths from directory plus the selected list entry.
 */
using System;
using System.IO;
using System.Drawing;
using System.Xml.XPath;
using System.Xml;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

using com.taldaza.Wizard;
using com.taldaza.Wizard.Forms;
using com.taldaza.Common;

namespace com.taldaza.Temp
{
	/// <summary>
	/// Summary description for FormTest.
	/// </summary>
	public class FormTest : com.taldaza.Wizard.Forms.FormStandard
	{
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		/// <summary>
		/// Base folder for the .xtl listing and for the timeline handlers, which append the file
		/// name directly, so it must keep its trailing backslash.
		/// </summary>
		private string directory = @"C:\DX90SDK\Samples\Media\";
		private com.taldaza.Wizard.Clue clue = new com.taldaza.Wizard.Clue();
		private com.taldaza.Wizard.Controls.Button cmdTimeline;
		private com.taldaza.Wizard.Controls.DropDownList ddlFileName;
		private System.ComponentModel.IContainer components;
		private com.taldaza.Wizard.Controls.Button dortebexButton1;
		private com.taldaza.Wizard.Controls.Button cmdExport;
		private com.taldaza.Wizard.View view;
		private System.Windows.Forms.TextBox txtRed;
		private System.Windows.Forms.TextBox txtGreen;
		private System.Windows.Forms.TextBox txtBlue;
		private com.taldaza.Wizard.Controls.Button cmdRGB;
		private com.taldaza.Wizard.Controls.TextBoxMemo txtColors;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		private com.taldaza.Wizard.Controls.Button cmdEventCollection;
		private com.taldaza.Wizard.Controls.Panel panel1;
		private com.taldaza.Wizard.Controls.EditEventSource editEventSource;
		private com.taldaza.Wizard.Controls.AlphaSlider alphaSlider;
		private com.taldaza.Wizard.Controls.ButtonIcon buttonIcon1;
		private com.taldaza.Wizard.Controls.Button cmdDraw;
		private com.taldaza.Wizard.Controls.Button cmdBlend;
		private System.Windows.Forms.Button button1;
		private com.taldaza.Wizard.Controls.Button cmdAlpha;
		private com.taldaza.Wizard.Controls.TextBoxMemo txtOutput;
		private System.Windows.Forms.TextBox txtU;
		private System.Windows.Forms.TextBox txtV;
		private com.taldaza.Wizard.Controls.Button cmdHomography;
		private com.taldaza.Wizard.Controls.DropDownListEnum ddlUnitsFrom;
		private com.taldaza.Wizard.Controls.DropDownListEnum ddlUnitsTo;
		private System.Windows.Forms.TextBox txtDistanceFrom;
		private System.Windows.Forms.TextBox txtDistanceTo;
		private com.taldaza.Wizard.Controls.Button cmdConvert;
		private com.taldaza.Wizard.Controls.Button cmdAudioVideo;
		private com.taldaza.Wizard.Controls.Button button2;
		private com.taldaza.Wizard.Controls.Button cmdFileVersion;
		private com.taldaza.Wizard.Controls.Button cmdBindings;
		private com.taldaza.Wizard.Controls.Button cmdVideoInfo;
		private System.Windows.Forms.PictureBox pictureBox1;

		public FormTest()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			InitializeControls();
		}

		private void InitializeControls()
		{

			// If the folder is missing or holds no .xtl files, the exception from GetFiles or from
			// setting SelectedIndex on an empty list is swallowed, and the list is left with no
			// selection.
			try
			{
				DirectoryInfo info = new DirectoryInfo(directory);

				foreach (FileInfo file in info.GetFiles("*.xtl"))
				{
					ddlFileName.Items.Add(file.Name);
				}

				ddlFileName.SelectedIndex = 0;
				
			}
			catch
			{
			}

			{
				// One collection is shared by the editor and the slider, so edits in one show in
				// the other; 100 frames and duration 2 match the slider's designer settings.
				EventCollection events = new EventCollection();
				events.FrameCount = 100;
				events.Duration = 2;

				editEventSource.EventCollection = events;
				alphaSlider.EventCollection = events;
				alphaSlider.Pause();
				// Setting Type is what fills both lists with DistanceUnits values, and
				// cmdConvert_Click casts SelectedValue back to that enum.
				ddlUnitsFrom.Type = typeof(DistanceUnits);
				ddlUnitsTo.Type = typeof(DistanceUnits);
			}
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are disposed only on an explicit Dispose, not from a finalizer;
			// the base class always gets the call.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormTest));
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.cmdTimeline = new com.taldaza.Wizard.Controls.Button();
			this.ddlFileName = new com.taldaza.Wizard.Controls.DropDownList();
			this.dortebexButton1 = new com.taldaza.Wizard.Controls.Button();
			this.cmdExport = new com.taldaza.Wizard.Controls.Button();
			this.view = new com.taldaza.Wizard.View();
			this.txtRed = new System.Windows.Forms.TextBox();
			this.txtGreen = new System.Windows.Forms.TextBox();
			this.txtBlue = new System.Windows.Forms.TextBox();
			this.cmdRGB = new com.taldaza.Wizard.Controls.Button();
			this.txtColors = new com.taldaza.Wizard.Controls.TextBoxMemo();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.cmdEventCollection = new com.taldaza.Wizard.Controls.Button();
			this.panel1 = new com.taldaza.Wizard.Controls.Panel();
			this.alphaSlider = new com.taldaza.Wizard.Controls.AlphaSlider();
			this.editEventSource = new com.taldaza.Wizard.Controls.EditEventSource();
			this.cmdAudioVideo = new com.taldaza.Wizard.Controls.Button();
			this.buttonIcon1 = new com.taldaza.Wizard.Controls.ButtonIcon();
			this.cmdDraw = new com.taldaza.Wizard.Controls.Button();
			this.cmdBlend = new com.taldaza.Wizard.Controls.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.cmdAlpha = new com.taldaza.Wizard.Controls.Button();
			this.txtOutput = new com.taldaza.Wizard.Controls.TextBoxMemo();
			this.txtU = new System.Windows.Forms.TextBox();
			this.txtV = new System.Windows.Forms.TextBox();
			this.cmdHomography = new com.taldaza.Wizard.Controls.Button();
			this.ddlUnitsFrom = new com.taldaza.Wizard.Controls.DropDownListEnum();
			this.ddlUnitsTo = new com.taldaza.Wizard.Controls.DropDownListEnum();
			this.txtDistanceFrom = new System.Windows.Forms.TextBox();
			this.txtDistanceTo = new System.Windows.Forms.TextBox();
			this.cmdConvert = new com.taldaza.Wizard.Controls.Button();
			this.button2 = new com.taldaza.Wizard.Controls.Button();
			this.cmdFileVersion = new com.taldaza.Wizard.Controls.Button();
			this.cmdBindings = new com.taldaza.Wizard.Controls.Button();
			this.cmdVideoInfo = new com.taldaza.Wizard.Controls.Button();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// cmdClose
			// 
			this.cmdClose.Location = new System.Drawing.Point(492, 464);
			this.cmdClose.Name = "cmdClose";
			// 
			// cmdHelp
			// 
			this.cmdHelp.Location = new System.Drawing.Point(912, 764);
			this.cmdHelp.Name = "cmdHelp";
			// 
			// lblProductTitle
			// 
			this.lblProductTitle.Location = new System.Drawing.Point(0, 756);
			this.lblProductTitle.Name = "lblProductTitle";
			// 
			// urlHome
			// 
			this.urlHome.Location = new System.Drawing.Point(0, 520);
			this.urlHome.Name = "urlHome";
			// 
			// openFileDialog
			// 
			this.openFileDialog.Filter = "DORTEBEX 3D files|*.3d";
			this.openFileDialog.RestoreDirectory = true;
			// 
			// cmdTimeline
			// 
			this.cmdTimeline.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdTimeline.Location = new System.Drawing.Point(136, 12);
			this.cmdTimeline.Name = "cmdTimeline";
			this.cmdTimeline.Size = new System.Drawing.Size(120, 23);
			this.cmdTimeline.TabIndex = 29;
			this.cmdTimeline.Text = "Preview Timeline";
			this.cmdTimeline.ToolTip = null;
			this.cmdTimeline.Click += new System.EventHandler(this.cmdTimeline_Click);
			// 
			// ddlFileName
			// 
			this.ddlFileName.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ddlFileName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlFileName.Filter = "";
			this.ddlFileName.Location = new System.Drawing.Point(8, 12);
			this.ddlFileName.Name = "ddlFileName";
			this.ddlFileName.Size = new System.Drawing.Size(124, 21);
			this.ddlFileName.TabIndex = 30;
			this.ddlFileName.XmlElement = null;
			// 
			// dortebexButton1
			// 
			this.dortebexButton1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.dortebexButton1.Location = new System.Drawing.Point(388, 12);
			this.dortebexButton1.Name = "dortebexButton1";
			this.dortebexButton1.Size = new System.Drawing.Size(120, 23);
			this.dortebexButton1.TabIndex = 31;
			this.dortebexButton1.Text = "Show XTL File";
			this.dortebexButton1.ToolTip = null;
			this.dortebexButton1.Click += new System.EventHandler(this.dortebexButton1_Click);
			// 
			// cmdExport
			// 
			this.cmdExport.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdExport.Location = new System.Drawing.Point(260, 12);
			this.cmdExport.Name = "cmdExport";
			this.cmdExport.Size = new System.Drawing.Size(120, 23);
			this.cmdExport.TabIndex = 32;
			this.cmdExport.Text = "Export Timeline";
			this.cmdExport.ToolTip = null;
			this.cmdExport.Click += new System.EventHandler(this.cmdExport_Click);
			// 
			// view
			// 
			this.view.BackgroundMode = com.taldaza.Common.StrobeBackgroundMode.Automatic;
			this.view.Bitmap = ((System.Drawing.Bitmap)(resources.GetObject("view.Bitmap")));
			this.view.Camera = 0;
			this.view.DateTimeLastAccessed = new System.DateTime(2005, 9, 2, 11, 16, 50, 268);
			this.view.Deinterlace = com.taldaza.Common.VideoDeinterlace.None;
			this.view.Description = "View";
			this.view.EventCount = 4;
			this.view.FileName = null;
			this.view.Frame = 0;
			this.view.Id = "";
			this.view.InputSize = new System.Drawing.Size(720, 480);
			this.view.IsDirty = true;
			this.view.Key = "";
			this.view.Kinematics = null;
			this.view.Layer1 = ((System.Drawing.Bitmap)(resources.GetObject("view.Layer1")));
			this.view.Layer2 = ((System.Drawing.Bitmap)(resources.GetObject("view.Layer2")));
			this.view.Layer3 = ((System.Drawing.Bitmap)(resources.GetObject("view.Layer3")));
			this.view.ListenToPropertyChanges = true;
			this.view.MedianEventCount = 5;
			this.view.OutputSize = new System.Drawing.Size(720, 480);
			this.view.Parent = null;
			this.view.Quality = 75;
			this.view.Threshold = 250;
			this.view.VideoProcessor = null;
			this.view.XmlElement = null;
			// 
			// txtRed
			// 
			this.txtRed.Location = new System.Drawing.Point(8, 44);
			this.txtRed.Name = "txtRed";
			this.txtRed.Size = new System.Drawing.Size(68, 20);
			this.txtRed.TabIndex = 59;
			this.txtRed.Text = "10";
			// 
			// txtGreen
			// 
			this.txtGreen.Location = new System.Drawing.Point(84, 44);
			this.txtGreen.Name = "txtGreen";
			this.txtGreen.Size = new System.Drawing.Size(68, 20);
			this.txtGreen.TabIndex = 60;
			this.txtGreen.Text = "20";
			// 
			// txtBlue
			// 
			this.txtBlue.Location = new System.Drawing.Point(160, 44);
			this.txtBlue.Name = "txtBlue";
			this.txtBlue.Size = new System.Drawing.Size(68, 20);
			this.txtBlue.TabIndex = 61;
			this.txtBlue.Text = "30";
			// 
			// cmdRGB
			// 
			this.cmdRGB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdRGB.Location = new System.Drawing.Point(232, 44);
			this.cmdRGB.Name = "cmdRGB";
			this.cmdRGB.TabIndex = 62;
			this.cmdRGB.Text = "RGB";
			this.cmdRGB.ToolTip = null;
			this.cmdRGB.Click += new System.EventHandler(this.cmdRGB_Click);
			// 
			// txtColors
			// 
			this.txtColors.BackColor = System.Drawing.Color.WhiteSmoke;
			this.txtColors.Filter = "";
			this.txtColors.Font = new System.Drawing.Font("Courier New", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtColors.Location = new System.Drawing.Point(8, 68);
			this.txtColors.MaxLength = 32765;
			this.txtColors.MonitorTextChange = false;
			this.txtColors.Multiline = true;
			this.txtColors.Name = "txtColors";
			this.txtColors.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtColors.Size = new System.Drawing.Size(404, 108);
			this.txtColors.TabIndex = 63;
			this.txtColors.Text = "";
			this.txtColors.ValueAttribute = "value";
			this.txtColors.XmlElement = null;
			// 
			// cmdEventCollection
			// 
			this.cmdEventCollection.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdEventCollection.Location = new System.Drawing.Point(460, 60);
			this.cmdEventCollection.Name = "cmdEventCollection";
			this.cmdEventCollection.Size = new System.Drawing.Size(112, 23);
			this.cmdEventCollection.TabIndex = 65;
			this.cmdEventCollection.Text = "Event Collection";
			this.cmdEventCollection.ToolTip = null;
			this.cmdEventCollection.Click += new System.EventHandler(this.cmdEventCollection_Click);
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.AutoScroll = true;
			this.panel1.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panel1.Controls.Add(this.alphaSlider);
			this.panel1.Controls.Add(this.editEventSource);
			this.panel1.Location = new System.Drawing.Point(0, 184);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(404, 100);
			this.panel1.TabIndex = 68;
			// 
			// alphaSlider
			// 
			this.alphaSlider.Alpha = null;
			this.alphaSlider.ColorEvents = System.Drawing.Color.Gold;
			this.alphaSlider.ColorTicks = System.Drawing.Color.Gray;
			this.alphaSlider.ColorValue = System.Drawing.Color.Red;
			this.alphaSlider.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.alphaSlider.Duration = 2;
			this.alphaSlider.Filter = "";
			this.alphaSlider.Fraction = 0;
			this.alphaSlider.FrameCount = 100;
			this.alphaSlider.HelpTopic = null;
			this.alphaSlider.IsDirty = false;
			this.alphaSlider.Location = new System.Drawing.Point(0, 48);
			this.alphaSlider.Name = "alphaSlider";
			this.alphaSlider.PlayState = com.taldaza.Common.PlayState.Stopped;
			this.alphaSlider.ShowGradient = false;
			this.alphaSlider.ShowVelocity = false;
			this.alphaSlider.Size = new System.Drawing.Size(404, 52);
			this.alphaSlider.TabIndex = 67;
			this.alphaSlider.TimeLine = null;
			this.alphaSlider.Value = 0;
			this.alphaSlider.XmlElement = null;
			// 
			// editEventSource
			// 
			this.editEventSource.EventCollection = null;
			this.editEventSource.HelpTopic = null;
			this.editEventSource.IsDirty = false;
			this.editEventSource.Location = new System.Drawing.Point(8, 4);
			this.editEventSource.Name = "editEventSource";
			this.editEventSource.ShowGradient = false;
			this.editEventSource.Size = new System.Drawing.Size(392, 40);
			this.editEventSource.TabIndex = 66;
			// 
			// cmdAudioVideo
			// 
			this.cmdAudioVideo.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdAudioVideo.Location = new System.Drawing.Point(416, 212);
			this.cmdAudioVideo.Name = "cmdAudioVideo";
			this.cmdAudioVideo.Size = new System.Drawing.Size(112, 23);
			this.cmdAudioVideo.TabIndex = 69;
			this.cmdAudioVideo.Text = "Audio Video Player";
			this.cmdAudioVideo.ToolTip = null;
			this.cmdAudioVideo.Click += new System.EventHandler(this.cmdVideoInfo_Click);
			// 
			// buttonIcon1
			// 
			this.buttonIcon1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonIcon1.Image = ((System.Drawing.Image)(resources.GetObject("buttonIcon1.Image")));
			this.buttonIcon1.Location = new System.Drawing.Point(548, 88);
			this.buttonIcon1.Name = "buttonIcon1";
			this.buttonIcon1.Size = new System.Drawing.Size(24, 24);
			this.buttonIcon1.TabIndex = 73;
			this.buttonIcon1.ToolTip = "Test";
			// 
			// cmdDraw
			// 
			this.cmdDraw.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdDraw.Location = new System.Drawing.Point(416, 112);
			this.cmdDraw.Name = "cmdDraw";
			this.cmdDraw.TabIndex = 74;
			this.cmdDraw.Text = "Draw";
			this.cmdDraw.ToolTip = null;
			this.cmdDraw.Click += new System.EventHandler(this.cmdDrawing_Click);
			// 
			// cmdBlend
			// 
			this.cmdBlend.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdBlend.Location = new System.Drawing.Point(496, 112);
			this.cmdBlend.Name = "cmdBlend";
			this.cmdBlend.TabIndex = 75;
			this.cmdBlend.Text = "Blend";
			this.cmdBlend.ToolTip = null;
			this.cmdBlend.Click += new System.EventHandler(this.cmdBlend_Click);
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(416, 140);
			this.button1.Name = "button1";
			this.button1.TabIndex = 76;
			this.button1.Text = "Color";
			this.button1.Click += new System.EventHandler(this.button1_Click_3);
			// 
			// cmdAlpha
			// 
			this.cmdAlpha.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdAlpha.Location = new System.Drawing.Point(496, 140);
			this.cmdAlpha.Name = "cmdAlpha";
			this.cmdAlpha.TabIndex = 77;
			this.cmdAlpha.Text = "Alpha";
			this.cmdAlpha.ToolTip = "Create alpha test picture";
			this.cmdAlpha.Click += new System.EventHandler(this.cmdAlpha_Click);
			// 
			// txtOutput
			// 
			this.txtOutput.BackColor = System.Drawing.Color.WhiteSmoke;
			this.txtOutput.Filter = "";
			this.txtOutput.Font = new System.Drawing.Font("Courier New", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtOutput.Location = new System.Drawing.Point(8, 316);
			this.txtOutput.MaxLength = 32765;
			this.txtOutput.MonitorTextChange = false;
			this.txtOutput.Multiline = true;
			this.txtOutput.Name = "txtOutput";
			this.txtOutput.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtOutput.Size = new System.Drawing.Size(272, 108);
			this.txtOutput.TabIndex = 78;
			this.txtOutput.Text = "";
			this.txtOutput.ValueAttribute = "value";
			this.txtOutput.XmlElement = null;
			// 
			// txtU
			// 
			this.txtU.Location = new System.Drawing.Point(8, 292);
			this.txtU.Name = "txtU";
			this.txtU.Size = new System.Drawing.Size(68, 20);
			this.txtU.TabIndex = 79;
			this.txtU.Text = "10";
			// 
			// txtV
			// 
			this.txtV.Location = new System.Drawing.Point(84, 292);
			this.txtV.Name = "txtV";
			this.txtV.Size = new System.Drawing.Size(68, 20);
			this.txtV.TabIndex = 80;
			this.txtV.Text = "10";
			// 
			// cmdHomography
			// 
			this.cmdHomography.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdHomography.Location = new System.Drawing.Point(160, 292);
			this.cmdHomography.Name = "cmdHomography";
			this.cmdHomography.TabIndex = 81;
			this.cmdHomography.Text = "Project";
			this.cmdHomography.ToolTip = null;
			this.cmdHomography.Click += new System.EventHandler(this.cmdHomography_Click);
			// 
			// ddlUnitsFrom
			// 
			this.ddlUnitsFrom.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ddlUnitsFrom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlUnitsFrom.Filter = "";
			this.ddlUnitsFrom.Location = new System.Drawing.Point(84, 436);
			this.ddlUnitsFrom.Name = "ddlUnitsFrom";
			this.ddlUnitsFrom.Size = new System.Drawing.Size(84, 21);
			this.ddlUnitsFrom.TabIndex = 82;
			this.ddlUnitsFrom.Type = null;
			this.ddlUnitsFrom.XmlElement = null;
			// 
			// ddlUnitsTo
			// 
			this.ddlUnitsTo.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ddlUnitsTo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlUnitsTo.Filter = "";
			this.ddlUnitsTo.Location = new System.Drawing.Point(84, 460);
			this.ddlUnitsTo.Name = "ddlUnitsTo";
			this.ddlUnitsTo.Size = new System.Drawing.Size(84, 21);
			this.ddlUnitsTo.TabIndex = 83;
			this.ddlUnitsTo.Type = null;
			this.ddlUnitsTo.XmlElement = null;
			// 
			// txtDistanceFrom
			// 
			this.txtDistanceFrom.Location = new System.Drawing.Point(12, 436);
			this.txtDistanceFrom.Name = "txtDistanceFrom";
			this.txtDistanceFrom.Size = new System.Drawing.Size(68, 20);
			this.txtDistanceFrom.TabIndex = 84;
			this.txtDistanceFrom.Text = "10";
			// 
			// txtDistanceTo
			// 
			this.txtDistanceTo.Enabled = false;
			this.txtDistanceTo.Location = new System.Drawing.Point(12, 460);
			this.txtDistanceTo.Name = "txtDistanceTo";
			this.txtDistanceTo.Size = new System.Drawing.Size(68, 20);
			this.txtDistanceTo.TabIndex = 85;
			this.txtDistanceTo.Text = "10";
			// 
			// cmdConvert
			// 
			this.cmdConvert.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdConvert.Location = new System.Drawing.Point(172, 460);
			this.cmdConvert.Name = "cmdConvert";
			this.cmdConvert.Size = new System.Drawing.Size(68, 23);
			this.cmdConvert.TabIndex = 86;
			this.cmdConvert.Text = "Convert";
			this.cmdConvert.ToolTip = null;
			this.cmdConvert.Click += new System.EventHandler(this.cmdConvert_Click);
			// 
			// button2
			// 
			this.button2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.button2.Location = new System.Drawing.Point(416, 236);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(112, 23);
			this.button2.TabIndex = 87;
			this.button2.Text = "Audio Video Renderer";
			this.button2.ToolTip = null;
			this.button2.Click += new System.EventHandler(this.button2_Click_2);
			// 
			// cmdFileVersion
			// 
			this.cmdFileVersion.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdFileVersion.Location = new System.Drawing.Point(496, 184);
			this.cmdFileVersion.Name = "cmdFileVersion";
			this.cmdFileVersion.TabIndex = 89;
			this.cmdFileVersion.Text = "Version";
			this.cmdFileVersion.ToolTip = null;
			this.cmdFileVersion.Click += new System.EventHandler(this.cmdFileVersion_Click);
			// 
			// cmdBindings
			// 
			this.cmdBindings.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdBindings.Location = new System.Drawing.Point(416, 184);
			this.cmdBindings.Name = "cmdBindings";
			this.cmdBindings.TabIndex = 90;
			this.cmdBindings.Text = "Bindings";
			this.cmdBindings.ToolTip = null;
			this.cmdBindings.Click += new System.EventHandler(this.cmdBindings_Click);
			// 
			// cmdVideoInfo
			// 
			this.cmdVideoInfo.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdVideoInfo.Location = new System.Drawing.Point(276, 460);
			this.cmdVideoInfo.Name = "cmdVideoInfo";
			this.cmdVideoInfo.TabIndex = 92;
			this.cmdVideoInfo.Text = "Video Info";
			this.cmdVideoInfo.ToolTip = null;
			this.cmdVideoInfo.Click += new System.EventHandler(this.cmdVideoInfo_Click_1);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Location = new System.Drawing.Point(316, 304);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(180, 132);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox1.TabIndex = 93;
			this.pictureBox1.TabStop = false;
			// 
			// FormTest
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(580, 494);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.cmdVideoInfo);
			this.Controls.Add(this.cmdBindings);
			this.Controls.Add(this.cmdFileVersion);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.cmdConvert);
			this.Controls.Add(this.txtDistanceTo);
			this.Controls.Add(this.txtDistanceFrom);
			this.Controls.Add(this.ddlUnitsTo);
			this.Controls.Add(this.ddlUnitsFrom);
			this.Controls.Add(this.cmdHomography);
			this.Controls.Add(this.txtV);
			this.Controls.Add(this.txtU);
			this.Controls.Add(this.txtOutput);
			this.Controls.Add(this.cmdAlpha);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.cmdBlend);
			this.Controls.Add(this.cmdDraw);
			this.Controls.Add(this.buttonIcon1);
			this.Controls.Add(this.cmdAudioVideo);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.cmdEventCollection);
			this.Controls.Add(this.txtColors);
			this.Controls.Add(this.cmdRGB);
			this.Controls.Add(this.txtBlue);
			this.Controls.Add(this.txtGreen);
			this.Controls.Add(this.txtRed);
			this.Controls.Add(this.cmdExport);
			this.Controls.Add(this.dortebexButton1);
			this.Controls.Add(this.ddlFileName);
			this.Controls.Add(this.cmdTimeline);
			this.Name = "FormTest";
			this.Text = "Debugging";
			this.Load += new System.EventHandler(this.FormTest_Load);
			this.Controls.SetChildIndex(this.urlHome, 0);
			this.Controls.SetChildIndex(this.lblProductTitle, 0);
			this.Controls.SetChildIndex(this.cmdHelp, 0);
			this.Controls.SetChildIndex(this.cmdClose, 0);
			this.Controls.SetChildIndex(this.cmdTimeline, 0);
			this.Controls.SetChildIndex(this.ddlFileName, 0);
			this.Controls.SetChildIndex(this.dortebexButton1, 0);
			this.Controls.SetChildIndex(this.cmdExport, 0);
			this.Controls.SetChildIndex(this.txtRed, 0);
			this.Controls.SetChildIndex(this.txtGreen, 0);
			this.Controls.SetChildIndex(this.txtBlue, 0);
			this.Controls.SetChildIndex(this.cmdRGB, 0);
			this.Controls.SetChildIndex(this.txtColors, 0);
			this.Controls.SetChildIndex(this.cmdEventCollection, 0);
			this.Controls.SetChildIndex(this.panel1, 0);
			this.Controls.SetChildIndex(this.cmdAudioVideo, 0);
			this.Controls.SetChildIndex(this.buttonIcon1, 0);
			this.Controls.SetChildIndex(this.cmdDraw, 0);
			this.Controls.SetChildIndex(this.cmdBlend, 0);
			this.Controls.SetChildIndex(this.button1, 0);
			this.Controls.SetChildIndex(this.cmdAlpha, 0);
			this.Controls.SetChildIndex(this.txtOutput, 0);
			this.Controls.SetChildIndex(this.txtU, 0);
			this.Controls.SetChildIndex(this.txtV, 0);
			this.Controls.SetChildIndex(this.cmdHomography, 0);
			this.Controls.SetChildIndex(this.ddlUnitsFrom, 0);
			this.Controls.SetChildIndex(this.ddlUnitsTo, 0);
			this.Controls.SetChildIndex(this.txtDistanceFrom, 0);
			this.Controls.SetChildIndex(this.txtDistanceTo, 0);
			this.Controls.SetChildIndex(this.cmdConvert, 0);
			this.Controls.SetChildIndex(this.button2, 0);
			this.Controls.SetChildIndex(this.cmdFileVersion, 0);
			this.Controls.SetChildIndex(this.cmdBindings, 0);
			this.Controls.SetChildIndex(this.cmdVideoInfo, 0);
			this.Controls.SetChildIndex(this.pictureBox1, 0);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void cmdTimeline_Click(object sender, System.EventArgs e)
		{
			FormVideoTimelinePlayer form = new FormVideoTimelinePlayer();
			com.taldaza.Wizard.Global.ShowForm(form);
			// Play runs after ShowForm, so the player window exists before playback starts.
			form.Play(directory + ddlFileName.SelectedItem.ToString());
		}


		private void dortebexButton1_Click(object sender, System.EventArgs e)
		{
			// Process.Start opens the .xtl file with whatever program the shell associates with
			// it.
			System.Diagnostics.Process.Start(directory + ddlFileName.SelectedItem.ToString());
		}

		private void cmdFileManager_Click(object sender, System.EventArgs e)
		{
			// Calls GetFileInfo on web URLs, UNC paths, local paths, every UriBase value and
			// relative forms with both slash styles; the results are discarded, so this is meant
			// for stepping through in a debugger.
			com.taldaza.Wizard.FileManager fileManager = new com.taldaza.Wizard.FileManager();


			// Absolute URL's 
			fileManager.GetFileInfo(@"http://fileserver.example/wizard");
			fileManager.GetFileInfo(@"http://fileserver.example/wizard/");
			fileManager.GetFileInfo(@"http://fileserver.example/default.aspx");
			fileManager.GetFileInfo(@"http://fileserver.example/default.aspx");
			

			// Absolute UNC's
			fileManager.GetFileInfo(@"\\fileserver.example\data");
			fileManager.GetFileInfo(@"\\fileserver.example\data\demo");
			fileManager.GetFileInfo(@"\\fileserver.example\data\demo\lshab.jpg");

			// Absolute File System
			fileManager.GetFileInfo(@"C:\data\demo\");
			fileManager.GetFileInfo(@"C:\data\demo\lshab.jpg");
			fileManager.GetFileInfo(@"C:\data\demo\doesnotexist");
			fileManager.GetFileInfo(@"C:\data\demo\doesnotexist.jpg");

			// Absolute UriBase
			fileManager.GetFileInfo(Common.UriBase.Web,@"lshab.jpg");
			fileManager.GetFileInfo(Common.UriBase.WebDirectory,@"lshab.jpg");
			fileManager.GetFileInfo(Common.UriBase.WebServer,@"lshab.jpg");
			fileManager.GetFileInfo(Common.UriBase.UncDirectory,@"lshab.jpg");
			fileManager.GetFileInfo(Common.UriBase.UncServer,@"lshab.jpg");
			fileManager.GetFileInfo(Common.UriBase.UncShare,@"lshab.jpg");
			fileManager.GetFileInfo(Common.UriBase.FileDirectory,@"lshab.jpg");
			fileManager.GetFileInfo(Common.UriBase.Unknown,@"lshab.jpg");
			fileManager.GetFileInfo(Common.UriBase.None,@"lshab.jpg");

			// Relative files
			fileManager.GetFileInfo(@"lshab.jpg");
			fileManager.GetFileInfo(@"/lshab.jpg");
			fileManager.GetFileInfo(@"./lshab.jpg");
			fileManager.GetFileInfo(@"../lshab.jpg");
			fileManager.GetFileInfo(@"demo/lshab.jpg");
			fileManager.GetFileInfo(@"\lshab.jpg");
			fileManager.GetFileInfo(@".\lshab.jpg");
			fileManager.GetFileInfo(@"demo\lshab.jpg");
			fileManager.GetFileInfo(@"\demo\lshab.jpg");
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			// Type.GetType with a name that has no assembly part searches only the calling
			// assembly and mscorlib, and returns null if the type is not found there.
			Type t1 = System.Type.GetType("com.taldaza.Drawing.Grid");
			com.taldaza.Drawing.IRenderObject ox = (com.taldaza.Drawing.IRenderObject) Activator.CreateInstance(t1);
		}

		private void button2_Click(object sender, System.EventArgs e)
		{
			HighResolutionTimer timer = new HighResolutionTimer();

			// Each of the 100 passes sums a million cosines and prints the timer's
			// ElapsedMilliseconds to the console, giving a series of readings for comparison.
			for (int i=0; i<100; i++)
			{
				double y = 0;
				for (int j=0; j<1000000; j++)
				{
					y = Math.Cos(j) + y;
				}

				Console.WriteLine(timer.ElapsedMilliseconds);
			}
		}

		private void cmdExport_Click(object sender, System.EventArgs e)
		{
			string source = directory + ddlFileName.SelectedItem.ToString();
			// The output path is fixed, so each export writes to the same file.
			string dest = @"c:\temp\_test.avi";
			
			TimeLine timeLine = new TimeLine();
			timeLine.Export(source, dest);
			Global.ShowMessage(string.Format("Exported timeline to {0}",dest));
		}


		private void cmdVideo_Click(object sender, System.EventArgs e)
		{
		}

		private void cmdFile_Click(object sender, System.EventArgs e)
		{
			openFileDialog.Filter = "DORTEBEX 3D Files (*.3d)|*.3d";
			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				string fileName = openFileDialog.FileName;

				com.taldaza.Wizard.Kinematics.GetKinematics(fileName);
			}
		}

		private void button1_Click_1(object sender, System.EventArgs e)
		{
			openFileDialog.Filter = "DORTEBEX 3D Files (*.3d)|*.3d";
			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				string fileName = openFileDialog.FileName;

				com.taldaza.Wizard.Kinematics.GetKinematics(fileName);
			}
		}

		/// <summary>
		/// Folds the two inputs into one value over 11 rounds, each adding a residue mod 16381 to a
		/// residue mod 16369.
		/// </summary>
		private int ChallengeResponse(int r1, int r2)
		{
			int m1 = 7956996;
			int m2 = 1926099881;
			int result = 0;

			for (int i=0; i<11; i++)
			{
				// Products wrap in unchecked int arithmetic, and C# % keeps the dividend's sign,
				// so terms can be negative. Example with r1 = r2 = 0: each round gives 7956996 %
				// 16381 = 12211 plus 1926099881 % 16369 = 8758, so the result stays 20969.
				result = ((result*r1 + m1) % 16381) + ((result*r2 + m2) % 16369);
			}

			return result;
		}

		private void button2_Click_1(object sender, System.EventArgs e)
		{
		}

		private void button3_Click(object sender, System.EventArgs e)
		{
			Assembly myAssembly = Assembly.GetExecutingAssembly();
			Type[] myArrayTypeVal = myAssembly.GetTypes();
			// GetTypes loads every type in the assembly and throws ReflectionTypeLoadException if
			// any type cannot be loaded.
			for (int i=0; i	 < myArrayTypeVal.Length ;i++)
			{
			}
		}

		/// <summary>
		/// Has the shape of the TypeFilter delegate used by Type.FindInterfaces, and matches when
		/// the type's full name equals criteriaObj's string form.
		/// </summary>
		public  bool MyInterfaceFilter(Type typeObj,Object criteriaObj)
		{ 
			if(typeObj.ToString() == criteriaObj.ToString())
				return true;
			else
				return false;
		}

		private void button4_Click(object sender, System.EventArgs e)
		{
			com.taldaza.Wizard.Forms.FormFilterParticles form = new FormFilterParticles();
			com.taldaza.Wizard.Global.ShowForm(form);
		}

		private void button5_Click(object sender, System.EventArgs e)
		{
			// Rewrites the protocol file in place: each p:clue with a color attribute gets that
			// value moved into a p:hint child with type="color".
			com.taldaza.Wizard.XmlDoc doc = new com.taldaza.Wizard.XmlDoc(@"C:\data\source\C#\DORTEBEXWizard\DORTEBEXWizard\templates\protocols\protocols_local.xml");
			XPathNodeIterator iterator = doc.GetXPathNodeIterator("//p:clue");

			while (iterator.MoveNext())
			{
				XmlElement clue = XmlProcessor.GetCurrentElement(iterator);
				string color = clue.GetAttribute("color");

				// GetAttribute returns an empty string when the attribute is absent, so clues
				// without a color are left unchanged.
				if (color != "")
				{
					XmlElement hint = XmlProcessor.SelectOrCreateChildElement(clue,"p:hint");
					hint.SetAttribute("type","color");
					hint.SetAttribute("value",color);
					clue.RemoveAttribute("color");
				}
			}

			// Save writes back to the file the document was loaded from, so running this twice
			// finds no color attributes left to move.
			doc.Save();
		}

		private void ddlEnum_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ComboBox comboBox = (ComboBox) sender;
			object o = comboBox.SelectedItem;
		}

		private void button5_Click_1(object sender, System.EventArgs e)
		{
			FormCaptureVideo form = new FormCaptureVideo();
			com.taldaza.Wizard.Global.ShowForm(form);
		}

		private void button6_Click(object sender, System.EventArgs e)
		{
			Random rand = new Random();
			EventCollection collection = new EventCollection();

			// Frames are random values from 0 to 99 and can repeat, so Sort has to handle equal
			// frames; the comparison it uses is defined by Event.
			for (int i=0; i<100; i++)
			{
				com.taldaza.Wizard.Event e1 = new com.taldaza.Wizard.Event();
				collection.Add(e1);
				e1.Frame = rand.Next(100);
			}

			foreach (com.taldaza.Wizard.Event e1 in collection)
			{
			}

			// Sorting
			collection.Sort();
			
			foreach (com.taldaza.Wizard.Event e1 in collection)
			{
			}

		}

		private void cmdRGB_Click(object sender, System.EventArgs e)
		{
			// Convert.ToByte throws FormatException for non-numeric text and OverflowException for
			// values outside 0..255.
			byte Red    = Convert.ToByte(txtRed.Text);
			byte Green     = Convert.ToByte(txtGreen.Text);
			byte Blue   = Convert.ToByte(txtBlue.Text);


			// Prints five lines: the RGB color, its XYZ, its Lab, the XYZ rebuilt from that Lab,
			// and the RGB rebuilt from that XYZ. Comparing the first and last lines checks the
			// round trip.
			Pixel p = Pixel.FromRGB(Red,Green,Blue);
			txtColors.Text = p.Color.ToString();

			txtColors.AppendText(Environment.NewLine);
			txtColors.AppendText(p.ColorXYZ.ToString());
			txtColors.AppendText(Environment.NewLine);
			txtColors.AppendText(p.ColorLab.ToString());
			txtColors.AppendText(Environment.NewLine);
			ColorXYZ d = ColorXYZ.FromLab(p.ColorLab);
			txtColors.AppendText(d.ToString());
			txtColors.AppendText(Environment.NewLine);
			txtColors.AppendText(com.taldaza.Common.ColorConverter.XYZtoRGB(d).ToString());
		}

		private void cmdEventCollection_Click(object sender, System.EventArgs e)
		{
			EventCollection events = new EventCollection();
			events.Duration = 2;
			events.FrameCount = 50;
			// Asks for 11 events spread over the 50 frames; the collection is discarded
			// afterwards.
			events.AddEventsSpread(11);
		}

		/// <summary>
		/// Wired to the "Audio Video Player" button (cmdAudioVideo), not to cmdVideoInfo.
		/// </summary>
		private void cmdVideoInfo_Click(object sender, System.EventArgs e)
		{
			openFileDialog.Filter = FileManager.FilterOpenVideos;
			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				FormAudioVideoPlayer form = new FormAudioVideoPlayer();
				com.taldaza.Wizard.Global.ShowForm(form);
				form.Play(openFileDialog.FileName);
			}
		}


		private void button1_Click_2(object sender, System.EventArgs e)
		{
			Bitmap bitmap = Global.WindowManager.CaptureBackgroundDesktop();

			Global.ShowForm(new FormPictureViewer(bitmap));
		}

		private void cmdDrawing_Click(object sender, System.EventArgs e)
		{
			openFileDialog.Filter = "Images (*.bmp;*.jpg)|*.bmp;*.jpg";
			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				string fileName = openFileDialog.FileName;

				// Image.FromFile keeps the file locked until the image is disposed.
				Image image = Image.FromFile(fileName);
				FormPictureViewer form = new FormPictureViewer(image);

				Global.ShowForm(form);
			}
		}

		private void cmdBlend_Click(object sender, System.EventArgs e)
		{
			// Shown modeless with Show rather than through Global.ShowForm.
			FormTest2 form = new FormTest2();
			form.Show();
		}

		private void button1_Click_3(object sender, System.EventArgs e)
		{
			ColorManager.GetColor();

		}

		private void cmdAlpha_Click(object sender, System.EventArgs e)
		{
			Bitmap image = BitmapProcessor.FromFile(@"c:\temp\alpha\motion5.0.bmp");
			Bitmap alpha = BitmapProcessor.FromFile(@"c:\temp\alpha\median.bmp");

			// Fixed input paths: alpha values taken from median.bmp are written into
			// motion5.0.bmp's pixels, and the result is saved as output.bmp.
			BitmapProcessor.SetAlphaChannel(image,alpha);
			image.Save(@"c:\temp\alpha\output.bmp",System.Drawing.Imaging.ImageFormat.Bmp);
		}

		private void FormTest_Load(object sender, System.EventArgs e)
		{
			// Load runs before any button can be clicked, so h is calibrated before
			// cmdHomography_Click reads it.
			h = new Homography();

			PointF[] p1 = new PointF[]
			{
				new PointF(10,10), new PointF(20,10), new PointF(10,20), new PointF(20,20)
			};

			PointF[] p2 = new PointF[]
			{
				new PointF(0,0), new PointF(2,0), new PointF(0,1), new PointF(2,1)
			};

			// The arrays pair up by index: (10,10) with (0,0), (20,10) with (2,0), (10,20) with
			// (0,1) and (20,20) with (2,1), so a 10 by 10 square corresponds to a 2 by 1
			// rectangle.
			h.Calibrate(p2,p1);
		}
		Homography h;

		private void cmdHomography_Click(object sender, System.EventArgs e)
		{
			// float.Parse uses the current culture and throws on empty or non-numeric text.
			float u = float.Parse(txtU.Text);
			float v = float.Parse(txtV.Text);
			PointF p1 = new PointF(u,v);
			
			// With the default boxes u = 10 and v = 10, the input is the first calibration point,
			// (10,10).
			txtOutput.Text = h.ImageToWorld(p1).ToString();
		

		}

		private void cmdConvert_Click(object sender, System.EventArgs e)
		{
			float distance = float.Parse(txtDistanceFrom.Text);
			// SelectedValue is an enum value only because InitializeControls set Type; the cast
			// throws if nothing is selected.
			DistanceUnits from = (DistanceUnits) ddlUnitsFrom.SelectedValue;
			DistanceUnits to = (DistanceUnits) ddlUnitsTo.SelectedValue;

			Distance d = new Distance(distance, from);
			// txtDistanceTo is disabled in the designer, so it only shows the converted value.
			txtDistanceTo.Text = d.Convert(to).ToString();
		}

		private void button2_Click_2(object sender, System.EventArgs e)
		{
			// Same flow as cmdVideoInfo_Click, but with the renderer form; wired to button2.
			openFileDialog.Filter = FileManager.FilterOpenVideos;
			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				FormAudioVideoRenderer form = new FormAudioVideoRenderer();
				Global.ShowForm(form);
				form.Play(openFileDialog.FileName);
			}
		}

		private void cmdFileVersion_Click(object sender, System.EventArgs e)
		{
			openFileDialog.Filter = "All files (*.*)|*.*";
			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				FileVersionInfo info = FileVersionInfo.GetVersionInfo(openFileDialog.FileName);
				string strVersion = info.FileVersion == null ? string.Empty : info.FileVersion;
				strVersion = strVersion.Replace(" ",string.Empty);
				strVersion = strVersion.Replace(",",".");
				Version version;
				try
				{
					version = new Version(strVersion);
				}
				catch (Exception)
				{
					version = new Version(info.FileMajorPart, info.FileMinorPart, info.FileBuildPart, info.FilePrivatePart);
				}

				Global.ShowMessage(string.Format("File: {0}, version: {1}",openFileDialog.FileName,version.ToString()));
			}
		}

		private void cmdBindings_Click(object sender, System.EventArgs e)
		{
			FormTest3 form = new FormTest3();
			form.Show();
		}

		private void cmdVideoInfo_Click_1(object sender, System.EventArgs e)
		{
			openFileDialog.Filter = FileManager.FilterOpenVideos;
			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				string fileName = openFileDialog.FileName;

				VideoInfo videoInfo = new VideoInfo(fileName);

				VideoProcessor videoProcessor = new VideoProcessor();

				// Grabs frame 0 at the video's own size; the picture box uses AutoSize, so it
				// resizes to fit the bitmap.
				Bitmap bitmap = videoProcessor.GetFrame(fileName, 0 ,videoInfo.Size);
				this.pictureBox1.Image = bitmap;
				this.pictureBox1.Refresh();
			}
		}


	}
}
