/*
 * A dialog lists an element's attributes for editing through EditAttributes, checked against an
 * XML schema. Both constructors set the title and show the attributes. One compiles the schema
 * itself, and the other takes a schema the caller already has.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using com.taldaza.Wizard;
using com.taldaza.Wizard.Controls;

namespace com.taldaza.Wizard.Forms
{
	public class FormEditElement : FormStandard
	{
		private com.taldaza.Wizard.Controls.Panel dortebexPanel1;
		private com.taldaza.Wizard.Controls.GroupBox grpElement;
		private EditAttributes editAttributes;
		private System.ComponentModel.Container components = null;

		public FormEditElement()
		{
			InitializeComponent();
		}

		public FormEditElement(XmlElement xmlElement)
		{
			InitializeComponent();
			this.SetTitle(xmlElement);
			// Each construction reads and compiles the schema again, from the path that
			// FileManager resolves from the "UriSchemaProtocol" setting.
			XmlSchema schema=SchemaManager.ReadAndCompileSchema(Global.FileManager.GetFullPathFromAppSetting("UriSchemaProtocol"));
			this.ShowAttributes(schema, xmlElement);
		}

		public FormEditElement(XmlSchema schema, XmlElement xmlElement)
		{
			InitializeComponent();
			this.SetTitle(xmlElement);
			this.ShowAttributes(schema, xmlElement);
		}

		private void SetTitle(System.Xml.XmlElement xmlElement)
		{
			// For an element <node name="a">, the title becomes "Edit node - a".
			this.Text = "Edit "+xmlElement.LocalName+" - "+xmlElement.GetAttribute("name");
		}
		
		public void ShowAttributes(XmlSchema schema, XmlElement xmlElement)
		{
			this.editAttributes.ShowAttributes(schema, xmlElement);
			// The form's height follows its content, capped at 600. For example, a ContentHeight
			// of 300 gives 400, while 700 gives 600, and the scrolling panel shows the rest.
			this.Height = Math.Min(this.editAttributes.ContentHeight+100,600);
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
			this.grpElement = new com.taldaza.Wizard.Controls.GroupBox();
      this.editAttributes = new com.taldaza.Wizard.Controls.EditAttributes();
      this.dortebexPanel1.SuspendLayout();
      this.grpElement.SuspendLayout();
      this.SuspendLayout();
      // 
      // cmdClose
      // 
      this.cmdClose.Location = new System.Drawing.Point(392, 280);
      this.cmdClose.Name = "cmdClose";
      // 
      // cmdHelp
      // 
      this.cmdHelp.Location = new System.Drawing.Point(312, 280);
      this.cmdHelp.Name = "cmdHelp";
      // 
      // lblProductTitle
      // 
      this.lblProductTitle.Name = "lblProductTitle";
      // 
      // dortebexPanel1
      // 
      this.dortebexPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
      this.dortebexPanel1.AutoScroll = true;
      this.dortebexPanel1.Controls.Add(this.grpElement);
      this.dortebexPanel1.DockPadding.All = 4;
      this.dortebexPanel1.Location = new System.Drawing.Point(0, 0);
      this.dortebexPanel1.Name = "dortebexPanel1";
      this.dortebexPanel1.Size = new System.Drawing.Size(480, 272);
      this.dortebexPanel1.TabIndex = 3;
      // 
      // grpElement
      // 
      this.grpElement.Controls.Add(this.editAttributes);
      this.grpElement.Dock = System.Windows.Forms.DockStyle.Fill;
      this.grpElement.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.grpElement.Location = new System.Drawing.Point(4, 4);
      this.grpElement.Name = "grpElement";
      this.grpElement.Size = new System.Drawing.Size(472, 264);
      this.grpElement.TabIndex = 0;
      this.grpElement.TabStop = false;
      this.grpElement.Text = "Current Element";
      // 
      // editAttributes
      // 
      this.editAttributes.AutoScroll = true;
      this.editAttributes.Dock = System.Windows.Forms.DockStyle.Fill;
      this.editAttributes.Location = new System.Drawing.Point(3, 16);
      this.editAttributes.Name = "editAttributes";
      this.editAttributes.Size = new System.Drawing.Size(466, 245);
      this.editAttributes.TabIndex = 0;
      // 
      // FormEditElement
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(480, 310);
      this.Controls.Add(this.dortebexPanel1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
      this.Name = "FormEditElement";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Edit Element";
      this.Controls.SetChildIndex(this.lblProductTitle, 0);
      this.Controls.SetChildIndex(this.dortebexPanel1, 0);
      this.Controls.SetChildIndex(this.cmdClose, 0);
      this.Controls.SetChildIndex(this.cmdHelp, 0);
      this.dortebexPanel1.ResumeLayout(false);
      this.grpElement.ResumeLayout(false);
      this.ResumeLayout(false);

    }
		#endregion

	
	}
}
