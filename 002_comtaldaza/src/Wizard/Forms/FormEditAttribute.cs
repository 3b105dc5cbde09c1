/*
 * A resizable dialog hosts one EditAttribute control for a single attribute of an element. Its
 * size can grow to at most 640 by 176.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using com.taldaza.Wizard;
using com.taldaza.Wizard.Controls;

namespace com.taldaza.Wizard.Forms
{
	public class FormEditAttribute : FormStandard
	{

		private com.taldaza.Wizard.Controls.Panel dortebexPanel1;
		private EditAttribute editAttribute;
		private System.ComponentModel.Container components = null;

		public FormEditAttribute()
		{
			InitializeComponent();
		}

		public FormEditAttribute(XmlElement xmlSelectedElement, string attribute)
		{
			InitializeComponent();
			// The editAttribute control exists only after InitializeComponent, so it can receive
			// the element and attribute name only after that call.
			this.editAttribute.InitializeAttributes(xmlSelectedElement, attribute);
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
      this.dortebexPanel1 = new com.taldaza.Wizard.Controls.Panel();
      this.editAttribute = new com.taldaza.Wizard.Controls.EditAttribute();
      this.dortebexPanel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // cmdClose
      // 
      this.cmdClose.Location = new System.Drawing.Point(256, 64);
      this.cmdClose.Name = "cmdClose";
      this.cmdClose.TabIndex = 2;
      // 
      // cmdHelp
      // 
      this.cmdHelp.Location = new System.Drawing.Point(176, 64);
      this.cmdHelp.Name = "cmdHelp";
      this.cmdHelp.TabIndex = 1;
      // 
      // dortebexPanel1
      // 
      this.dortebexPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
      this.dortebexPanel1.AutoScroll = true;
      this.dortebexPanel1.Controls.Add(this.editAttribute);
      this.dortebexPanel1.Location = new System.Drawing.Point(0, 0);
      this.dortebexPanel1.Name = "dortebexPanel1";
      this.dortebexPanel1.Size = new System.Drawing.Size(348, 56);
      this.dortebexPanel1.TabIndex = 0;
      // 
      // editAttribute
      // 
      this.editAttribute.HelpTopic = null;
      this.editAttribute.Location = new System.Drawing.Point(8, 8);
      this.editAttribute.Name = "editAttribute";
      this.editAttribute.Size = new System.Drawing.Size(336, 40);
      this.editAttribute.TabIndex = 0;
      // 
      // FormEditAttribute
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(344, 94);
      this.Controls.Add(this.dortebexPanel1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
      this.MaximumSize = new System.Drawing.Size(640, 176);
      this.Name = "FormEditAttribute";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Edit Attribute";
      this.Controls.SetChildIndex(this.dortebexPanel1, 0);
      this.Controls.SetChildIndex(this.cmdClose, 0);
      this.Controls.SetChildIndex(this.cmdHelp, 0);
      this.dortebexPanel1.ResumeLayout(false);
      this.ResumeLayout(false);

    }
		#endregion
	}
}
