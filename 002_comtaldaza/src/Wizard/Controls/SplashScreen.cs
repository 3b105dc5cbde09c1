/*
 * An about-style panel that fills its labels at construction from the application's product name,
 * version and company, the operating system and the runtime version. It also shows an embedded
 * picture and opens two web pages from its link labels.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace com.taldaza.Wizard.Controls
{
	/// <summary>
	/// Summary description for SplashScreen.
	/// </summary>
	public class SplashScreen : System.Windows.Forms.UserControl
	{
		private Label lblVersion;
		private Label lblMore;
		private Label lblTitle;
		private PictureBox dortebexPictureBox1;
		private Label lblWindows;
		private Label lblDotNet;
		private LinkLabel urlWizard;
		private LinkLabel urlDalrano;
		private System.ComponentModel.Container components = null;

		public SplashScreen()
		{
			InitializeComponent();
			InitializeSplashScreen();
		}

		private void InitializeSplashScreen()
		{
			lblTitle.Text = System.Windows.Forms.Application.ProductName;
			lblVersion.Text = "Version " + System.Windows.Forms.Application.ProductVersion;
			// The notice ends at the current year, read at construction.
			lblMore.Text = "Copyright 2003 - " + System.DateTime.Now.Year.ToString() + " © " + System.Windows.Forms.Application.CompanyName;
			// Trim drops surrounding whitespace from the version strings before display.
			lblWindows.Text = System.Environment.OSVersion.ToString().Trim();
			lblDotNet.Text = "Microsoft.NET " + System.Environment.Version.ToString().Trim();

			Assembly thisExe;
			thisExe = System.Reflection.Assembly.GetExecutingAssembly();
			// The name must match the embedded resource's full manifest name; the picture is
			// decoded from this stream into the picture box.
			System.IO.Stream stream = thisExe.GetManifestResourceStream("com.taldaza.Wizard.resources.jump.jpg");
			System.Drawing.Bitmap img = new Bitmap(stream);
			dortebexPictureBox1.Image = img;
		}

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing ){
				if(components != null){
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblVersion = new Label();
			this.lblMore = new Label();
			this.lblTitle = new Label();
			this.dortebexPictureBox1 = new PictureBox();
			this.lblWindows = new Label();
			this.lblDotNet = new Label();
			this.urlWizard = new LinkLabel();
			this.urlDalrano = new LinkLabel();
			this.SuspendLayout();
			// 
			// lblVersion
			// 
			this.lblVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblVersion.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.lblVersion.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblVersion.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblVersion.Location = new System.Drawing.Point(144, 112);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Size = new System.Drawing.Size(280, 23);
			this.lblVersion.TabIndex = 6;
			this.lblVersion.Text = "Version";
			this.lblVersion.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblMore
			// 
			this.lblMore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.lblMore.BackColor = System.Drawing.Color.Transparent;
			this.lblMore.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
			this.lblMore.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblMore.Location = new System.Drawing.Point(88, 228);
			this.lblMore.Name = "lblMore";
			this.lblMore.Size = new System.Drawing.Size(336, 20);
			this.lblMore.TabIndex = 7;
			this.lblMore.Text = "Sample Vendor Ltd.";
			this.lblMore.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblTitle
			// 
			this.lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblTitle.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.lblTitle.Font = new System.Drawing.Font("Arial", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblTitle.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblTitle.Location = new System.Drawing.Point(140, 72);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(288, 40);
			this.lblTitle.TabIndex = 5;
			this.lblTitle.Text = "Title";
			this.lblTitle.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// dortebexPictureBox1
			// 
			this.dortebexPictureBox1.BackColor = System.Drawing.Color.Transparent;
			this.dortebexPictureBox1.Location = new System.Drawing.Point(-24, -16);
			this.dortebexPictureBox1.Name = "dortebexPictureBox1";
			this.dortebexPictureBox1.Size = new System.Drawing.Size(264, 288);
			this.dortebexPictureBox1.TabIndex = 4;
			this.dortebexPictureBox1.TabStop = false;
			// 
			// lblWindows
			// 
			this.lblWindows.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblWindows.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblWindows.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblWindows.Location = new System.Drawing.Point(184, 176);
			this.lblWindows.Name = "lblWindows";
			this.lblWindows.Size = new System.Drawing.Size(240, 14);
			this.lblWindows.TabIndex = 8;
			this.lblWindows.Text = "[None]";
			this.lblWindows.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblDotNet
			// 
			this.lblDotNet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblDotNet.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblDotNet.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblDotNet.Location = new System.Drawing.Point(208, 192);
			this.lblDotNet.Name = "lblDotNet";
			this.lblDotNet.Size = new System.Drawing.Size(216, 14);
			this.lblDotNet.TabIndex = 9;
			this.lblDotNet.Text = "[None]";
			this.lblDotNet.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// urlWizard
			// 
			this.urlWizard.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.urlWizard.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.urlWizard.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.urlWizard.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.urlWizard.Location = new System.Drawing.Point(232, 132);
			this.urlWizard.Name = "urlWizard";
			this.urlWizard.Size = new System.Drawing.Size(192, 16);
			this.urlWizard.TabIndex = 10;
			this.urlWizard.TabStop = true;
			this.urlWizard.Text = "www.wizard-vendor.example/wizard";
			this.urlWizard.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.urlWizard.ToolTip = "Click for more information";
			this.urlWizard.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.urlWizard_LinkClicked);
			// 
			// urlDalrano
			// 
			this.urlDalrano.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.urlDalrano.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.urlDalrano.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.urlDalrano.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.urlDalrano.Location = new System.Drawing.Point(288, 248);
			this.urlDalrano.Name = "urlDalrano";
			this.urlDalrano.Size = new System.Drawing.Size(136, 16);
			this.urlDalrano.TabIndex = 11;
			this.urlDalrano.TabStop = true;
			this.urlDalrano.Text = "www.vendor-home.example";
			this.urlDalrano.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.urlDalrano.ToolTip = "Click for more information";
			this.urlDalrano.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.urlDalrano_LinkClicked);
			// 
			// SplashScreen
			// 
			this.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.Controls.Add(this.urlDalrano);
			this.Controls.Add(this.urlWizard);
			this.Controls.Add(this.lblDotNet);
			this.Controls.Add(this.lblWindows);
			this.Controls.Add(this.lblVersion);
			this.Controls.Add(this.lblMore);
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.dortebexPictureBox1);
			this.Name = "SplashScreen";
			this.Size = new System.Drawing.Size(432, 272);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Process.Start hands the address to the shell, which opens it in the default browser.
		/// </summary>
		private void urlWizard_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process.Start("http://www.wizard-vendor.example/wizard");
		}

		private void urlDalrano_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process.Start("http://www.vendor-home.example");
		}
	}
}
