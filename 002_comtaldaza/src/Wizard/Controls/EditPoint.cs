/*
 * Shows a point element's name and description attributes in a name editor and a memo box, inside
 * one group box that fills the control. XmlElement returns the element exactly as it was given.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml;

namespace com.taldaza.Wizard.Controls {
	public class EditPoint : BaseControl, IControlXml {
		#region Fields
			private XmlElement xmlPoint;
			private com.taldaza.Wizard.Controls.GroupBox groupBox1;
			private com.taldaza.Wizard.Controls.TextBoxMemo txtDescription;
			private com.taldaza.Wizard.Controls.EditPoint3f ePoint3d;
			private com.taldaza.Wizard.Controls.EditText etxtName;
			private System.ComponentModel.IContainer components = null;
		#endregion

		#region Constructors
			public EditPoint() {
				InitializeComponent();
			}
			
			public EditPoint(XmlElement xmlPoint) {
				InitializeComponent();
				// This runs after InitializeComponent because the setter writes into the text
				// fields that method creates.
				XmlElement = xmlPoint; 
			}
		#endregion

		#region IControlXml Members
			public XmlElement XmlElement { 
				get { 
					return xmlPoint; 
				}
				set { 
					xmlPoint = value;
					// A null element is still stored, but both fields keep whatever text they held
					// before.
					if (xmlPoint != null) {
						// GetAttribute gives an empty string for a missing attribute, so an
						// element without a name or description blanks that field.
						etxtName.txtValue.Text = xmlPoint.GetAttribute("name");
						txtDescription.Text = xmlPoint.GetAttribute("description");
					}
				}
			}
		#endregion
		
		public void LoadFromXml() {
		}

		public void SaveToXml() {
		}

		string filter = "";
		public string Filter { 
			get {
				return filter;
			} 
			set { 
				filter = value;
			}
		}
		
		#region Dispose & InitializeComponent
			/// <summary> 
			/// Clean up any resources being used.
			/// </summary>
			protected override void Dispose( bool disposing ) {
				if (disposing) {
					if (components != null) {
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
			private void InitializeComponent() {
				this.groupBox1 = new com.taldaza.Wizard.Controls.GroupBox();
				this.txtDescription = new com.taldaza.Wizard.Controls.TextBoxMemo();
				this.ePoint3d = new com.taldaza.Wizard.Controls.EditPoint3f();
				this.etxtName = new com.taldaza.Wizard.Controls.EditText();
				this.groupBox1.SuspendLayout();
				this.SuspendLayout();
				// 
				// groupBox1
				// 
				this.groupBox1.Controls.Add(this.txtDescription);
				this.groupBox1.Controls.Add(this.ePoint3d);
				this.groupBox1.Controls.Add(this.etxtName);
				this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
				this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
				this.groupBox1.Location = new System.Drawing.Point(0, 0);
				this.groupBox1.Name = "groupBox1";
				this.groupBox1.Size = new System.Drawing.Size(256, 232);
				this.groupBox1.TabIndex = 0;
				this.groupBox1.TabStop = false;
				this.groupBox1.Text = "Point";
				// 
				// txtDescription
				// 
				this.txtDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
					| System.Windows.Forms.AnchorStyles.Left) 
					| System.Windows.Forms.AnchorStyles.Right)));
				this.txtDescription.BackColor = System.Drawing.Color.WhiteSmoke;
				this.txtDescription.Location = new System.Drawing.Point(8, 56);
				this.txtDescription.MaxLength = 32765;
				this.txtDescription.Multiline = true;
				this.txtDescription.Name = "txtDescription";
				this.txtDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
				this.txtDescription.Size = new System.Drawing.Size(240, 88);
				this.txtDescription.TabIndex = 2;
				this.txtDescription.Text = "";
				// 
				// ePoint3d
				// 
				this.ePoint3d.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
				this.ePoint3d.Location = new System.Drawing.Point(168, 152);
				this.ePoint3d.Name = "ePoint3d";
				this.ePoint3d.Size = new System.Drawing.Size(80, 72);
				this.ePoint3d.TabIndex = 1;
				this.ePoint3d.HelpTopic = null;
				// 
				// etxtName
				// 
				this.etxtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
					| System.Windows.Forms.AnchorStyles.Right)));
				this.etxtName.Description = "Name";
				this.etxtName.Location = new System.Drawing.Point(8, 16);
				this.etxtName.Name = "etxtName";
				this.etxtName.Size = new System.Drawing.Size(240, 40);
				this.etxtName.TabIndex = 0;
				this.etxtName.HelpTopic = null;
				// 
				// EditPoint
				// 
				this.Controls.Add(this.groupBox1);
				this.Name = "EditPoint";
				this.Size = new System.Drawing.Size(256, 232);
				this.groupBox1.ResumeLayout(false);
				this.ResumeLayout(false);
			}
			#endregion
		#endregion
	}
}
