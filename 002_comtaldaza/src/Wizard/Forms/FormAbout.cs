/*
 * About dialog derived from FormStandard that shows a splash screen inside a scrolling panel and
 * reuses the inherited close and help buttons. GetAgreement can also read the license text
 * embedded in the assembly.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.IO;

namespace com.taldaza.Wizard.Forms
{
	/// <summary>
	/// Summary description for frmAbout.
	/// </summary>
	public class FormAbout : FormStandard
	{
		private com.taldaza.Wizard.Controls.Panel dortebexPanel1;
		private com.taldaza.Wizard.Controls.SplashScreen dortebexSplashScreen1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormAbout()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		private string GetAgreement()
		{
			Assembly asm = Assembly.GetExecutingAssembly();
			// The manifest name must match the embedded resource exactly, or the returned stream
			// is null.
			Stream stm = asm.GetManifestResourceStream("com.taldaza.Wizard.resources.license.txt");
			StreamReader rdr = new StreamReader(stm);
			string license="";
			string tmpstr;
			// Reading line by line rejoins the lines with Environment.NewLine, so every line,
			// including the last, ends with a newline. An empty resource yields an empty string.
			while((tmpstr = rdr.ReadLine()) != null)
				license = license + tmpstr + System.Environment.NewLine;

			return license;
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormAbout));
            this.dortebexPanel1 = new com.taldaza.Wizard.Controls.Panel();
            this.dortebexSplashScreen1 = new com.taldaza.Wizard.Controls.SplashScreen();
            this.dortebexPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmdClose
            // 
            this.cmdClose.Location = new System.Drawing.Point(352, 296);
            this.cmdClose.Name = "cmdClose";
            this.cmdClose.TabIndex = 0;
            // 
            // cmdHelp
            // 
            this.cmdHelp.Name = "cmdHelp";
            // 
            // dortebexPanel1
            // 
            this.dortebexPanel1.AutoScroll = true;
            this.dortebexPanel1.Controls.Add(this.dortebexSplashScreen1);
            this.dortebexPanel1.Location = new System.Drawing.Point(0, 0);
            this.dortebexPanel1.Name = "dortebexPanel1";
            this.dortebexPanel1.Size = new System.Drawing.Size(560, 288);
            this.dortebexPanel1.TabIndex = 4;
            // 
            // dortebexSplashScreen1
            // 
            this.dortebexSplashScreen1.Location = new System.Drawing.Point(8, 8);
            this.dortebexSplashScreen1.Name = "dortebexSplashScreen1";
            this.dortebexSplashScreen1.Size = new System.Drawing.Size(432, 272);
            this.dortebexSplashScreen1.TabIndex = 0;
            // 
            // FormAbout
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(442, 328);
            this.Controls.Add(this.dortebexPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAbout";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About DORTEBEX/Wizard";
            this.Load += new System.EventHandler(this.frmAbout_Load);
            this.Controls.SetChildIndex(this.cmdHelp, 0);
            this.Controls.SetChildIndex(this.dortebexPanel1, 0);
            this.Controls.SetChildIndex(this.cmdClose, 0);
            this.dortebexPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		private void frmAbout_Load(object sender, System.EventArgs e)
		{
		}

	}
}
