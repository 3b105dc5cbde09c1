using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;

namespace com.taldaza.Wizard.Controls
{
	/// <summary>
	/// Edits one attribute of an element: its name (only for a new attribute) and its value. Each
	/// validated edit is written into the element at once.
	/// </summary>
	public class EditAttribute : BaseControl
	{
		private XmlElement _xmlElement = null;
		/// <summary>
		/// The attribute as it is now written in the element; empty while a new attribute has no
		/// name yet.
		/// </summary>
		private string _attribute = "";

		private System.Windows.Forms.Label lblName;
		private com.taldaza.Wizard.Controls.TextBox txtName;
		private System.Windows.Forms.Label lblValue;
		private com.taldaza.Wizard.Controls.TextBox txtValue;
		private System.ComponentModel.IContainer components = null;

		public EditAttribute()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Binds the control to an attribute of the element. The name "new" starts a new attribute,
		/// whose name the user types; an existing attribute keeps its name.
		/// </summary>
		public void InitializeAttributes(XmlElement xmlElement, string attribute)
		{
			_xmlElement = xmlElement;
			if (attribute == "new")
			{
				_attribute = "";
				txtName.Text = "";
				txtName.Enabled = true;
				txtValue.Text = "";
			}
			else
			{
				_attribute = attribute;
				txtName.Text = attribute;
				txtName.Enabled = false;
				txtValue.Text = xmlElement.GetAttribute(attribute);
			}
		}

		/// <summary>
		/// Writes name and value into the element. A new attribute that is renamed replaces the one
		/// written before; nothing is written while the name is empty.
		/// </summary>
		private void SaveToXml()
		{
			if (_xmlElement == null)
				return;
			string name = txtName.Text.Trim();
			if (name == "")
				return;
			try
			{
				_xmlElement.SetAttribute(name, txtValue.Text);
				if (_attribute != "" && _attribute != name)
				{
					_xmlElement.RemoveAttribute(_attribute);
				}
				_attribute = name;
				IsDirty = true;
			}
			catch (XmlException ex)
			{
				// A name that is not a valid XML name is refused, and the element stays as it was.
				Global.ShowMessage(ex.Message);
			}
		}

		private void OnTextChanged(object sender, PropertyChangedEventArgs e)
		{
			SaveToXml();
			NotifyPropertyChanged(this, e);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.lblName = new System.Windows.Forms.Label();
			this.txtName = new com.taldaza.Wizard.Controls.TextBox();
			this.lblValue = new System.Windows.Forms.Label();
			this.txtValue = new com.taldaza.Wizard.Controls.TextBox();
			this.SuspendLayout();
			// 
			// lblName
			// 
			this.lblName.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblName.Location = new System.Drawing.Point(0, 0);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(112, 14);
			this.lblName.TabIndex = 0;
			this.lblName.Text = "Name";
			// 
			// txtName
			// 
			this.txtName.Location = new System.Drawing.Point(0, 16);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(112, 20);
			this.txtName.TabIndex = 1;
			this.txtName.Text = "";
			this.txtName.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnTextChanged);
			// 
			// lblValue
			// 
			this.lblValue.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblValue.Location = new System.Drawing.Point(120, 0);
			this.lblValue.Name = "lblValue";
			this.lblValue.Size = new System.Drawing.Size(112, 14);
			this.lblValue.TabIndex = 2;
			this.lblValue.Text = "Value";
			// 
			// txtValue
			// 
			this.txtValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtValue.Location = new System.Drawing.Point(120, 16);
			this.txtValue.Name = "txtValue";
			this.txtValue.Size = new System.Drawing.Size(216, 20);
			this.txtValue.TabIndex = 3;
			this.txtValue.Text = "";
			this.txtValue.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnTextChanged);
			// 
			// EditAttribute
			// 
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.lblValue);
			this.Controls.Add(this.txtValue);
			this.Name = "EditAttribute";
			this.Size = new System.Drawing.Size(336, 40);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
