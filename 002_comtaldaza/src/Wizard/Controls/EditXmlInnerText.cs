/*
 * Edits the inner text of one XmlElement in a multiline box. The element constructor copies the
 * text in, and leaving the box writes it back.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;

namespace com.taldaza.Wizard.Controls{
	/// <summary>
	/// Summary description for EditXmlInnerText.
	/// </summary>
	public class EditXmlInnerText : com.taldaza.Wizard.Controls.BaseControl{

		private com.taldaza.Wizard.Controls.Label lblValue;
		private com.taldaza.Wizard.Controls.TextBoxMemo txtInnerText;

		private System.ComponentModel.IContainer components = null;

		private XmlElement xmlElement;

		public EditXmlInnerText(){
			InitializeComponent();
		}

		public EditXmlInnerText(XmlElement xmlElement){
			this.xmlElement = xmlElement;
			InitializeComponent();
			// Set after InitializeComponent, which creates the box.
			txtInnerText.Text = xmlElement.InnerText;
		}
	
				protected override void Dispose( bool disposing ){
					if (disposing){
						if (components != null){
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
					this.txtInnerText = new TextBoxMemo();
					this.lblValue = new com.taldaza.Wizard.Controls.Label();
					this.SuspendLayout();
					// 
					// txtInnerText
					// 
					this.txtInnerText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right));
					this.txtInnerText.BackColor = System.Drawing.Color.WhiteSmoke;
					this.txtInnerText.Location = new System.Drawing.Point(0, 16);
					this.txtInnerText.MaxLength = 32765;
					this.txtInnerText.Multiline = true;
					this.txtInnerText.Name = "txtInnerText";
					this.txtInnerText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
					this.txtInnerText.Size = new System.Drawing.Size(464, 192);
					this.txtInnerText.TabIndex = 0;
					this.txtInnerText.Text = "";
					this.txtInnerText.Leave += new System.EventHandler(this.txtInnerText_Leave);
					// 
					// lblValue
					// 
					this.lblValue.Location = new System.Drawing.Point(0, 0);
					this.lblValue.Name = "lblValue";
					this.lblValue.Size = new System.Drawing.Size(48, 14);
					this.lblValue.TabIndex = 1;
					this.lblValue.Text = "Value";
					// 
					// EditXmlInnerText
					// 
					this.Controls.Add(this.lblValue);
					this.Controls.Add(this.txtInnerText);
					this.Name = "DORTEBEXEditXmlInnerText";
					this.Size = new System.Drawing.Size(464, 208);
					this.ResumeLayout(false);

				}
				#endregion

		private void txtInnerText_Leave(object sender, System.EventArgs e){
			// Assigning InnerText replaces the element's children with a single text node. Only
			// the element constructor sets xmlElement.
			xmlElement.InnerText = txtInnerText.Text;
		}
	}
}
