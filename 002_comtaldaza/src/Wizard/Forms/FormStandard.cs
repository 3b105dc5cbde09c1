/*
 * Base wizard form that paints a horizontal gradient from the window colour to the highlight
 * colour. It places Close and Help buttons at the bottom right and a title label and home link at
 * the bottom left, and keeps a dirty flag for derived forms. Derived forms report progress through
 * UpdateStatusBar, which writes the text to trace output and raises StatusChanged. Close serves as
 * both the accept and the cancel button, so Enter and Escape both close the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using com.taldaza.Common;
using com.taldaza.Wizard.Controls;

namespace com.taldaza.Wizard.Forms
{
	public class FormStandard : Form
	{
		public StatusChangedEventHandler StatusChanged;
		private bool dirty = false;

		protected com.taldaza.Wizard.Controls.Button cmdClose;
		protected com.taldaza.Wizard.Controls.Button cmdHelp;
		protected com.taldaza.Wizard.Controls.LabelLight lblProductTitle;
		protected com.taldaza.Wizard.Controls.LinkLabel urlHome;
		private System.ComponentModel.Container components = null;

		public FormStandard()
		{
			InitializeComponent();	
		}

		public bool IsDirty
		{
			get { return(dirty); }
			set { dirty = value; }
		}


		protected void UpdateStatusBar(String status)
		{
			Trace.WriteLine(status);
			StatusArgs args = new StatusArgs();
			args.Message = status;

			// StatusChanged is invoked directly, so a handler must be attached before any call
			// reaches this line.
			StatusChanged(this, args);
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			base.OnPaintBackground (e);	
			// Painting is skipped when either dimension is zero, because a gradient brush cannot
			// be built on an empty rectangle.
			if((ClientRectangle.Width > 0)&(ClientRectangle.Height > 0)){
				LinearGradientBrush myBrush;
				
				myBrush = new LinearGradientBrush( ClientRectangle, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.Highlight, LinearGradientMode.Horizontal );	
				e.Graphics.FillRectangle(myBrush, ClientRectangle );			
				// The brush is disposed after every paint, because a new one is created on each
				// call to match the current client size.
				myBrush.Dispose();
			}

		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.cmdClose = new com.taldaza.Wizard.Controls.Button();
			this.cmdHelp = new com.taldaza.Wizard.Controls.Button();
			this.lblProductTitle = new com.taldaza.Wizard.Controls.LabelLight();
			this.urlHome = new com.taldaza.Wizard.Controls.LinkLabel();
			this.SuspendLayout();
			// 
			// cmdClose
			// 
			this.cmdClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdClose.Location = new System.Drawing.Point(704, 540);
			this.cmdClose.Name = "cmdClose";
			this.cmdClose.TabIndex = 1;
			this.cmdClose.Text = "&Close";
			this.cmdClose.ToolTip = "Close this window";
			this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
			// 
			// cmdHelp
			// 
			this.cmdHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdHelp.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdHelp.Location = new System.Drawing.Point(624, 540);
			this.cmdHelp.Name = "cmdHelp";
			this.cmdHelp.TabIndex = 0;
			this.cmdHelp.Text = "&Help";
			this.cmdHelp.ToolTip = "Display help for this form";
			this.cmdHelp.Click += new System.EventHandler(this.cmdHelp_Click);
			// 
			// lblProductTitle
			// 
			this.lblProductTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblProductTitle.BackColor = System.Drawing.Color.Transparent;
			this.lblProductTitle.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblProductTitle.ForeColor = System.Drawing.SystemColors.MenuText;
			this.lblProductTitle.Location = new System.Drawing.Point(0, 530);
			this.lblProductTitle.Name = "lblProductTitle";
			this.lblProductTitle.Size = new System.Drawing.Size(112, 24);
			this.lblProductTitle.TabIndex = 2;
			this.lblProductTitle.Text = "DORTEBEX/Wizard";
			this.lblProductTitle.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// urlHome
			// 
			this.urlHome.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.urlHome.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.urlHome.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.urlHome.Location = new System.Drawing.Point(0, 552);
			this.urlHome.Name = "urlHome";
			this.urlHome.Size = new System.Drawing.Size(188, 16);
			this.urlHome.TabIndex = 4;
			this.urlHome.TabStop = true;
			this.urlHome.Text = "Evtalin Performance Analysis System";
			this.urlHome.ToolTip = "Click for more information";
			this.urlHome.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.urlHome_LinkClicked);
			// 
			// FormStandard
			// 
			this.AcceptButton = this.cmdClose;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cmdClose;
			this.ClientSize = new System.Drawing.Size(792, 566);
			this.Controls.Add(this.urlHome);
			this.Controls.Add(this.cmdClose);
			this.Controls.Add(this.cmdHelp);
			this.Controls.Add(this.lblProductTitle);
			this.Name = "FormStandard";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.Text = "DORTEBEX/Wizard - Form";
			this.ResumeLayout(false);

		}
		#endregion


		private void cmdClose_Click(object sender, System.EventArgs e)
		{
			Close();
		}


		private void cmdHelp_Click(object sender, System.EventArgs e)
		{
			ShowHelp();
		}

		private void urlHome_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Opens the home page through the global process manager rather than starting a
			// process directly.
			Global.ProcessManager.Start("http://www.dortebex-vendor.example");
		}

	}
}
