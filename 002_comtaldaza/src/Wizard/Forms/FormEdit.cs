/*
 * A form edits one XmlElement through controls that the panel builds from it. When the form
 * closes, it writes their values back into the XML.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using com.taldaza.Wizard;
using com.taldaza.Wizard.Controls;

namespace com.taldaza.Wizard.Forms
{
	public class FormEdit : FormStandard
	{
		private System.Xml.XmlElement xmlElement;
		public XmlElement XmlElement
		{
			get {return this.xmlElement;}
			// The setter stores the element before the null check, so the getter returns even a
			// null value. Only a non-null element makes panelMain build its editing controls with
			// the "template-easy" template.
			set
			{
				this.xmlElement = value;
				if (value == null) return;
				this.panelMain.AddControl(value, "template-easy");
			}
		}

		private System.ComponentModel.IContainer components = null;
		private com.taldaza.Wizard.Controls.Panel panelMain;

		public FormEdit()
		{
			InitializeComponent();
		}
		public FormEdit(System.Xml.XmlElement elem)
		{
			InitializeComponent();
			// This assignment must follow InitializeComponent, because the setter uses panelMain,
			// which is created there.
			this.XmlElement=elem;
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// Try to save the data into the xml data.
			for (int i=0; i<panelMain.Controls.Count; i++)
			{
				// Only the direct children of panelMain are visited. Controls nested inside them
				// are not saved here.
				System.Windows.Forms.Control c=panelMain.Controls[i];
				if (Global.ControlManager.HasInterface(c, "com.taldaza.Wizard.Controls.IControlXml"))
				{
					((IControlXml)c).SaveToXml();
				}
			}

			// The saves run before base.OnClosing raises Closing, so they have already happened
			// even if a handler then cancels the close.
			base.OnClosing (e);
		}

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
		private void InitializeComponent()
		{
      this.panelMain = new com.taldaza.Wizard.Controls.Panel();
      this.SuspendLayout();
      // 
      // cmdClose
      // 
      this.cmdClose.Name = "cmdClose";
      // Closing always writes the edits back, so closing answers OK to ControlManager.EditElement.
      this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.OK;
      // 
      // cmdHelp
      // 
      this.cmdHelp.Name = "cmdHelp";
      // 
      // lblProductTitle
      // 
      this.lblProductTitle.Name = "lblProductTitle";
      // 
      // panelMain
      // 
      this.panelMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
      this.panelMain.AutoScroll = true;
      this.panelMain.BackColor = System.Drawing.SystemColors.ControlLightLight;
      this.panelMain.DockPadding.All = 4;
      this.panelMain.Location = new System.Drawing.Point(0, 0);
      this.panelMain.Name = "panelMain";
      this.panelMain.Size = new System.Drawing.Size(792, 528);
      this.panelMain.TabIndex = 4;
      // 
      // FormEdit
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(792, 566);
      this.Controls.Add(this.panelMain);
      this.Name = "FormEditGeneral";
      this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
      this.Text = "DORTEBEX/Wizard - Edit Element";
      this.Controls.SetChildIndex(this.panelMain, 0);
      this.Controls.SetChildIndex(this.lblProductTitle, 0);
      this.Controls.SetChildIndex(this.cmdHelp, 0);
      this.Controls.SetChildIndex(this.cmdClose, 0);
      this.ResumeLayout(false);

    }
		#endregion
	}
}
