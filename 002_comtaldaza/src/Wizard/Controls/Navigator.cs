/*
 * A start panel offers nine destinations, and each destination has both an icon button and a link
 * label. Both handlers for a destination call one shared private Show method. That method forwards
 * to the main form held in Global, opens a settings form, or starts a web page through the process
 * manager. The constructor builds the child controls first and then loads an embedded image into
 * the picture box. Icons sit at x 228 and links at x 264, grouped under three bordered header
 * labels on the right of the 448 by 380 panel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using com.taldaza.Wizard.Forms;

namespace com.taldaza.Wizard.Controls
{
	public class Navigator : BaseControl
	{
        #region Class-scope variables
        /// <summary>
        /// No size is set for the picture box at design time; InitializeControls sizes it from the
        /// loaded image.
        /// </summary>
        private System.Windows.Forms.PictureBox picturebox;
        private LinkLabel urlNewAnalysis;
        private LinkLabel urlOpenAnalysis;
        private System.Windows.Forms.Label label1;
        private LinkLabel urlDatabase;
        private LinkLabel urlRenderer;
        private LinkLabel urlChart;
        private System.Windows.Forms.Label label2;
        private LinkLabel urlStrobe;
        private LinkLabel urlCaptureVideo;
        private System.Windows.Forms.Label label3;
        private LinkLabel urlSettings;
        private LinkLabel urlTutorial;
        private com.taldaza.Wizard.Controls.ButtonIcon cmdNewAnalysis;
        private com.taldaza.Wizard.Controls.ButtonIcon cmdOpenAnalysis;
        private com.taldaza.Wizard.Controls.ButtonIcon cmdCaptureVideo;
        private com.taldaza.Wizard.Controls.ButtonIcon cmdRenderer;
        private com.taldaza.Wizard.Controls.ButtonIcon cmdChart;
        private com.taldaza.Wizard.Controls.ButtonIcon cmdDatabase;
        private com.taldaza.Wizard.Controls.ButtonIcon cmdStrobe;
        private com.taldaza.Wizard.Controls.ButtonIcon cmdSettings;
        private com.taldaza.Wizard.Controls.ButtonIcon cmdTutorial;

		private System.ComponentModel.Container components = null;
        #endregion
		
        #region Constructor
        public Navigator()
		{
			InitializeComponent();
			// Must run after InitializeComponent, because it writes to picturebox, which is only
			// created there; reversing the calls would dereference a null field.
			InitializeControls();
		}
        #endregion

        #region Initialization
        private void InitializeControls()
        {
            System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
            // Manifest resource names are the default namespace plus the folder path, so moving or
            // renaming the image file changes the name this lookup needs; a name that doesn't
            // match yields a null stream and the Bitmap constructor then throws.
            System.IO.Stream jumpStream = assembly.GetManifestResourceStream("com.taldaza.Wizard.resources.jump.jpg");
            Bitmap jump = new Bitmap(jumpStream);
            picturebox.Image = jump;
            // Copying the bitmap's dimensions makes the image show at its native size, starting at
            // (0, 24) to the left of the link columns.
            picturebox.Width = jump.Width;
            picturebox.Height = jump.Height;
         }
        #endregion

        #region Navigation methods
        /// <summary>
        /// Both the link and the button for a destination route through these methods, so changing
        /// a destination here changes both controls at once.
        /// </summary>
        private void ShowNewAnalysis()
        {
            Global.FormMain.FileNewAnalysis();
        }

        private void ShowOpenAnalysis()
        {
            Global.FormMain.FileOpen();
        }

        private void ShowDatabase()
        {
            Global.FormMain.ShowDatabase();
        }

        private void ShowChart()
        {
            Global.FormMain.ShowCharts();
        }

        private void ShowRenderer()
        {
            Global.FormMain.ShowRenderer();
        }

        private void ShowCapture()
        {
            Global.FormMain.ShowCapture();
        }

        private void ShowStrobe()
        {
            Global.FormMain.ShowStrobe();
        }

        private void ShowTutorial()
        {
            // The tutorial is the only destination that leaves the application, opening a web
            // address through the process manager.
            Global.ProcessManager.Start(@"http://www.taldaza.example/wizard/tutorial");
        }

        private void ShowSettings()
        {
            // A new settings form is built on every click and handed to Global.ShowForm, so no
            // settings form instance is kept or reused here.
            Global.ShowForm(new FormSettings());
        }
        #endregion

        protected override void Dispose( bool disposing )
		{
			// The components container is released only on explicit disposal, not from a
			// finalizer; disposal then continues in the base class either way.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Navigator));
            this.picturebox = new System.Windows.Forms.PictureBox();
            this.urlNewAnalysis = new LinkLabel();
            this.urlOpenAnalysis = new LinkLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.urlDatabase = new LinkLabel();
            this.urlRenderer = new LinkLabel();
            this.urlChart = new LinkLabel();
            this.label2 = new System.Windows.Forms.Label();
            this.urlStrobe = new LinkLabel();
            this.urlCaptureVideo = new LinkLabel();
            this.label3 = new System.Windows.Forms.Label();
            this.urlSettings = new LinkLabel();
            this.urlTutorial = new LinkLabel();
            this.cmdNewAnalysis = new com.taldaza.Wizard.Controls.ButtonIcon();
            this.cmdOpenAnalysis = new com.taldaza.Wizard.Controls.ButtonIcon();
            this.cmdCaptureVideo = new com.taldaza.Wizard.Controls.ButtonIcon();
            this.cmdRenderer = new com.taldaza.Wizard.Controls.ButtonIcon();
            this.cmdChart = new com.taldaza.Wizard.Controls.ButtonIcon();
            this.cmdDatabase = new com.taldaza.Wizard.Controls.ButtonIcon();
            this.cmdStrobe = new com.taldaza.Wizard.Controls.ButtonIcon();
            this.cmdSettings = new com.taldaza.Wizard.Controls.ButtonIcon();
            this.cmdTutorial = new com.taldaza.Wizard.Controls.ButtonIcon();
            this.SuspendLayout();
            // 
            // picturebox
            // 
            this.picturebox.Location = new System.Drawing.Point(0, 24);
            this.picturebox.Name = "picturebox";
            this.picturebox.TabIndex = 0;
            this.picturebox.TabStop = false;
            // 
            // urlNewAnalysis
            // 
            this.urlNewAnalysis.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.urlNewAnalysis.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.urlNewAnalysis.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.urlNewAnalysis.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.urlNewAnalysis.Location = new System.Drawing.Point(264, 28);
            this.urlNewAnalysis.Name = "urlNewAnalysis";
            this.urlNewAnalysis.Size = new System.Drawing.Size(176, 28);
            this.urlNewAnalysis.TabIndex = 2;
            this.urlNewAnalysis.TabStop = true;
            this.urlNewAnalysis.Text = "New Analysis...";
            this.urlNewAnalysis.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.urlNewAnalysis.ToolTip = "Click for more information";
            this.urlNewAnalysis.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.urlNewAnalysis_LinkClicked);
            // 
            // urlOpenAnalysis
            // 
            this.urlOpenAnalysis.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.urlOpenAnalysis.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.urlOpenAnalysis.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.urlOpenAnalysis.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.urlOpenAnalysis.Location = new System.Drawing.Point(264, 60);
            this.urlOpenAnalysis.Name = "urlOpenAnalysis";
            this.urlOpenAnalysis.Size = new System.Drawing.Size(176, 28);
            this.urlOpenAnalysis.TabIndex = 4;
            this.urlOpenAnalysis.TabStop = true;
            this.urlOpenAnalysis.Text = "Open Analysis...";
            this.urlOpenAnalysis.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.urlOpenAnalysis.ToolTip = "Click for more information";
            this.urlOpenAnalysis.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.urlOpenAnalysis_LinkClicked);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label1.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.label1.Location = new System.Drawing.Point(224, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(216, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = " Kinematics";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // urlDatabase
            // 
            this.urlDatabase.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.urlDatabase.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.urlDatabase.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.urlDatabase.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.urlDatabase.Location = new System.Drawing.Point(264, 92);
            this.urlDatabase.Name = "urlDatabase";
            this.urlDatabase.Size = new System.Drawing.Size(176, 28);
            this.urlDatabase.TabIndex = 6;
            this.urlDatabase.TabStop = true;
            this.urlDatabase.Text = "Database...";
            this.urlDatabase.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.urlDatabase.ToolTip = "Click for more information";
            this.urlDatabase.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.urlDatabase_LinkClicked);
            // 
            // urlRenderer
            // 
            this.urlRenderer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.urlRenderer.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.urlRenderer.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.urlRenderer.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.urlRenderer.Location = new System.Drawing.Point(264, 156);
            this.urlRenderer.Name = "urlRenderer";
            this.urlRenderer.Size = new System.Drawing.Size(176, 28);
            this.urlRenderer.TabIndex = 10;
            this.urlRenderer.TabStop = true;
            this.urlRenderer.Text = "Renderer...";
            this.urlRenderer.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.urlRenderer.ToolTip = "Click for more information";
            this.urlRenderer.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.urlRenderer_LinkClicked);
            // 
            // urlChart
            // 
            this.urlChart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.urlChart.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.urlChart.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.urlChart.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.urlChart.Location = new System.Drawing.Point(264, 124);
            this.urlChart.Name = "urlChart";
            this.urlChart.Size = new System.Drawing.Size(176, 28);
            this.urlChart.TabIndex = 8;
            this.urlChart.TabStop = true;
            this.urlChart.Text = "Chart...";
            this.urlChart.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.urlChart.ToolTip = "Click for more information";
            this.urlChart.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.urlChart_LinkClicked);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label2.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.label2.Location = new System.Drawing.Point(224, 196);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(216, 20);
            this.label2.TabIndex = 11;
            this.label2.Text = " Video and Strobe";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // urlStrobe
            // 
            this.urlStrobe.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.urlStrobe.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.urlStrobe.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.urlStrobe.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.urlStrobe.Location = new System.Drawing.Point(264, 252);
            this.urlStrobe.Name = "urlStrobe";
            this.urlStrobe.Size = new System.Drawing.Size(176, 28);
            this.urlStrobe.TabIndex = 15;
            this.urlStrobe.TabStop = true;
            this.urlStrobe.Text = "Strobe...";
            this.urlStrobe.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.urlStrobe.ToolTip = "Click for more information";
            this.urlStrobe.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.urlStrobe_LinkClicked);
            // 
            // urlCaptureVideo
            // 
            this.urlCaptureVideo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.urlCaptureVideo.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.urlCaptureVideo.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.urlCaptureVideo.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.urlCaptureVideo.Location = new System.Drawing.Point(264, 220);
            this.urlCaptureVideo.Name = "urlCaptureVideo";
            this.urlCaptureVideo.Size = new System.Drawing.Size(176, 28);
            this.urlCaptureVideo.TabIndex = 13;
            this.urlCaptureVideo.TabStop = true;
            this.urlCaptureVideo.Text = "Capture Video...";
            this.urlCaptureVideo.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.urlCaptureVideo.ToolTip = "Click for more information";
            this.urlCaptureVideo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.urlCaptureVideo_LinkClicked);
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.label3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label3.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.label3.Location = new System.Drawing.Point(224, 292);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(216, 20);
            this.label3.TabIndex = 16;
            this.label3.Text = " Miscellanious";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // urlSettings
            // 
            this.urlSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.urlSettings.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.urlSettings.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.urlSettings.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.urlSettings.Location = new System.Drawing.Point(264, 348);
            this.urlSettings.Name = "urlSettings";
            this.urlSettings.Size = new System.Drawing.Size(176, 28);
            this.urlSettings.TabIndex = 20;
            this.urlSettings.TabStop = true;
            this.urlSettings.Text = "Settings...";
            this.urlSettings.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.urlSettings.ToolTip = "Click for more information";
            this.urlSettings.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.urlSettings_LinkClicked);
            // 
            // urlTutorial
            // 
            this.urlTutorial.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.urlTutorial.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.urlTutorial.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.urlTutorial.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.urlTutorial.Location = new System.Drawing.Point(264, 316);
            this.urlTutorial.Name = "urlTutorial";
            this.urlTutorial.Size = new System.Drawing.Size(176, 28);
            this.urlTutorial.TabIndex = 18;
            this.urlTutorial.TabStop = true;
            this.urlTutorial.Text = "Tutorial...";
            this.urlTutorial.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.urlTutorial.ToolTip = "Click for more information";
            this.urlTutorial.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.urlTutorial_LinkClicked);
            // 
            // cmdNewAnalysis
            // 
            this.cmdNewAnalysis.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdNewAnalysis.Image = ((System.Drawing.Image)(resources.GetObject("cmdNewAnalysis.Image")));
            this.cmdNewAnalysis.Location = new System.Drawing.Point(228, 28);
            this.cmdNewAnalysis.Name = "cmdNewAnalysis";
            this.cmdNewAnalysis.Size = new System.Drawing.Size(28, 28);
            this.cmdNewAnalysis.TabIndex = 1;
            this.cmdNewAnalysis.ToolTip = "New analysis";
            this.cmdNewAnalysis.Click += new System.EventHandler(this.cmdNewAnalysis_Click);
            // 
            // cmdOpenAnalysis
            // 
            this.cmdOpenAnalysis.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdOpenAnalysis.Image = ((System.Drawing.Image)(resources.GetObject("cmdOpenAnalysis.Image")));
            this.cmdOpenAnalysis.Location = new System.Drawing.Point(228, 60);
            this.cmdOpenAnalysis.Name = "cmdOpenAnalysis";
            this.cmdOpenAnalysis.Size = new System.Drawing.Size(28, 28);
            this.cmdOpenAnalysis.TabIndex = 3;
            this.cmdOpenAnalysis.ToolTip = "Open analysis";
            this.cmdOpenAnalysis.Click += new System.EventHandler(this.cmdOpenAnalysis_Click);
            // 
            // cmdCaptureVideo
            // 
            this.cmdCaptureVideo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdCaptureVideo.Image = ((System.Drawing.Image)(resources.GetObject("cmdCaptureVideo.Image")));
            this.cmdCaptureVideo.Location = new System.Drawing.Point(228, 220);
            this.cmdCaptureVideo.Name = "cmdCaptureVideo";
            this.cmdCaptureVideo.Size = new System.Drawing.Size(28, 28);
            this.cmdCaptureVideo.TabIndex = 12;
            this.cmdCaptureVideo.ToolTip = "Capture video";
            this.cmdCaptureVideo.Click += new System.EventHandler(this.cmdCaptureVideo_Click);
            // 
            // cmdRenderer
            // 
            this.cmdRenderer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdRenderer.Image = ((System.Drawing.Image)(resources.GetObject("cmdRenderer.Image")));
            this.cmdRenderer.Location = new System.Drawing.Point(228, 156);
            this.cmdRenderer.Name = "cmdRenderer";
            this.cmdRenderer.Size = new System.Drawing.Size(28, 28);
            this.cmdRenderer.TabIndex = 9;
            this.cmdRenderer.ToolTip = "Renderer";
            this.cmdRenderer.Click += new System.EventHandler(this.cmdRenderer_Click);
            // 
            // cmdChart
            // 
            this.cmdChart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdChart.Image = ((System.Drawing.Image)(resources.GetObject("cmdChart.Image")));
            this.cmdChart.Location = new System.Drawing.Point(228, 124);
            this.cmdChart.Name = "cmdChart";
            this.cmdChart.Size = new System.Drawing.Size(28, 28);
            this.cmdChart.TabIndex = 7;
            this.cmdChart.ToolTip = "Chart";
            this.cmdChart.Click += new System.EventHandler(this.cmdChart_Click);
            // 
            // cmdDatabase
            // 
            this.cmdDatabase.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdDatabase.Image = ((System.Drawing.Image)(resources.GetObject("cmdDatabase.Image")));
            this.cmdDatabase.Location = new System.Drawing.Point(228, 92);
            this.cmdDatabase.Name = "cmdDatabase";
            this.cmdDatabase.Size = new System.Drawing.Size(28, 28);
            this.cmdDatabase.TabIndex = 5;
            this.cmdDatabase.ToolTip = "Database";
            this.cmdDatabase.Click += new System.EventHandler(this.cmdDatabase_Click);
            // 
            // cmdStrobe
            // 
            this.cmdStrobe.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdStrobe.Image = ((System.Drawing.Image)(resources.GetObject("cmdStrobe.Image")));
            this.cmdStrobe.Location = new System.Drawing.Point(228, 252);
            this.cmdStrobe.Name = "cmdStrobe";
            this.cmdStrobe.Size = new System.Drawing.Size(28, 28);
            this.cmdStrobe.TabIndex = 14;
            this.cmdStrobe.ToolTip = "Strobe";
            this.cmdStrobe.Click += new System.EventHandler(this.cmdStrobe_Click);
            // 
            // cmdSettings
            // 
            this.cmdSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdSettings.Image = ((System.Drawing.Image)(resources.GetObject("cmdSettings.Image")));
            this.cmdSettings.Location = new System.Drawing.Point(228, 348);
            this.cmdSettings.Name = "cmdSettings";
            this.cmdSettings.Size = new System.Drawing.Size(28, 28);
            this.cmdSettings.TabIndex = 19;
            this.cmdSettings.ToolTip = "Settings";
            this.cmdSettings.Click += new System.EventHandler(this.cmdSettings_Click);
            // 
            // cmdTutorial
            // 
            this.cmdTutorial.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdTutorial.Image = ((System.Drawing.Image)(resources.GetObject("cmdTutorial.Image")));
            this.cmdTutorial.Location = new System.Drawing.Point(228, 316);
            this.cmdTutorial.Name = "cmdTutorial";
            this.cmdTutorial.Size = new System.Drawing.Size(28, 28);
            this.cmdTutorial.TabIndex = 17;
            this.cmdTutorial.ToolTip = "Tutorial";
            this.cmdTutorial.Click += new System.EventHandler(this.cmdTutorial_Click);
            // 
            // Navigator
            // 
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Controls.Add(this.cmdTutorial);
            this.Controls.Add(this.cmdSettings);
            this.Controls.Add(this.cmdStrobe);
            this.Controls.Add(this.cmdDatabase);
            this.Controls.Add(this.cmdChart);
            this.Controls.Add(this.cmdRenderer);
            this.Controls.Add(this.cmdCaptureVideo);
            this.Controls.Add(this.cmdOpenAnalysis);
            this.Controls.Add(this.cmdNewAnalysis);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.urlSettings);
            this.Controls.Add(this.urlTutorial);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.urlStrobe);
            this.Controls.Add(this.urlCaptureVideo);
            this.Controls.Add(this.urlChart);
            this.Controls.Add(this.urlRenderer);
            this.Controls.Add(this.urlDatabase);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.urlOpenAnalysis);
            this.Controls.Add(this.urlNewAnalysis);
            this.Controls.Add(this.picturebox);
            this.Name = "Navigator";
            this.Size = new System.Drawing.Size(448, 380);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// The link handlers ignore sender and event args and only forward to the matching Show
        /// method.
        /// </summary>
        private void urlNewAnalysis_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            ShowNewAnalysis();
        }

        private void urlOpenAnalysis_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            ShowOpenAnalysis();        
        }

        private void urlDatabase_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            ShowDatabase();
        }

        private void urlChart_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            ShowChart();
        }

        private void urlRenderer_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            ShowRenderer();
        }

        private void urlCaptureVideo_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            ShowCapture();
        }

        private void urlStrobe_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            ShowStrobe();
        }

        private void urlTutorial_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            ShowTutorial();
        }

        private void urlSettings_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            ShowSettings();
        }

        /// <summary>
        /// The button handlers mirror the link handlers one for one, so both paths reach the same
        /// destination.
        /// </summary>
        private void cmdNewAnalysis_Click(object sender, System.EventArgs e)
        {
            ShowNewAnalysis();
        }

        private void cmdOpenAnalysis_Click(object sender, System.EventArgs e)
        {
            ShowOpenAnalysis();
        }

        private void cmdDatabase_Click(object sender, System.EventArgs e)
        {
            ShowDatabase();
        }

        private void cmdChart_Click(object sender, System.EventArgs e)
        {
            ShowChart();
        }

        private void cmdRenderer_Click(object sender, System.EventArgs e)
        {
            ShowRenderer();
        }

        private void cmdCaptureVideo_Click(object sender, System.EventArgs e)
        {
            ShowCapture();
        }

        private void cmdStrobe_Click(object sender, System.EventArgs e)
        {
            ShowStrobe();
        }

        private void cmdTutorial_Click(object sender, System.EventArgs e)
        {
            ShowTutorial();
        }

        private void cmdSettings_Click(object sender, System.EventArgs e)
        {
            ShowSettings();
        }

	}
}
