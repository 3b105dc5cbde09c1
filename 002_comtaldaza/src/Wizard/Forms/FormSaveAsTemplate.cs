/*
 * Collects a target template file plus a name and group for a protocol element, then on OK stamps
 * them onto a deep copy. The caller sets XmlElement before showing the dialog and reads FileName
 * and XmlElement afterwards.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using com.taldaza.Wizard.Controls;

namespace com.taldaza.Wizard.Forms
{
	/// <summary>
	/// Picks the template file that a protocol is saved into, and the name and group under
	/// which a new analysis offers it.
	/// </summary>
	public class FormSaveAsTemplate : FormDialog
	{
		private XmlElement _xmlElement;

		public FormSaveAsTemplate()
		{
			InitializeComponent();
			// The filter and starting file both come from application settings.
			fileSelector.Filter = Global.GetAppSetting("TemplateFilter");
			fileSelector.FileName = Global.FileManager.GetFullPathFromAppSetting("UriTemplatesCurrent");
		}

		/// <summary>
		/// The protocol to save. After OK it is a copy carrying the name and group given here.
		/// </summary>
		public XmlElement XmlElement
		{
			get { return _xmlElement; }
			set
			{
				_xmlElement = value;
				// GetAttribute gives an empty string for a missing attribute, so the boxes then
				// start empty.
				txtName.Text = value.GetAttribute("name");
				txtGroup.Text = value.GetAttribute("group");
			}
		}

		public string FileName
		{
			get { return fileSelector.FileName; }
		}

		private void cmdOK_Click(object sender, EventArgs e)
		{
			// Deep clone, so the caller's element stays unchanged; XmlElement must be set before
			// OK is clicked.
			_xmlElement = (XmlElement)_xmlElement.CloneNode(true);
			_xmlElement.SetAttribute("name", txtName.Text);
			_xmlElement.SetAttribute("group", txtGroup.Text);
			_xmlElement.SetAttribute("select", "true");
		}

		#region Windows Form Designer generated code
		private com.taldaza.Wizard.Controls.FileSelector fileSelector;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.TextBox txtGroup;
		private com.taldaza.Wizard.Controls.Label lblName;
		private com.taldaza.Wizard.Controls.Label lblGroup;

		private void InitializeComponent()
		{
			this.fileSelector = new com.taldaza.Wizard.Controls.FileSelector();
			this.txtName = new System.Windows.Forms.TextBox();
			this.txtGroup = new System.Windows.Forms.TextBox();
			this.lblName = new com.taldaza.Wizard.Controls.Label();
			this.lblGroup = new com.taldaza.Wizard.Controls.Label();
			this.SuspendLayout();
			this.fileSelector.Location = new System.Drawing.Point(8, 8);
			this.fileSelector.Name = "fileSelector";
			this.fileSelector.Size = new System.Drawing.Size(290, 24);
			this.fileSelector.TabIndex = 0;
			this.lblName.Location = new System.Drawing.Point(8, 44);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(64, 20);
			this.lblName.Text = "Name:";
			this.txtName.Location = new System.Drawing.Point(80, 40);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(218, 20);
			this.txtName.TabIndex = 1;
			this.lblGroup.Location = new System.Drawing.Point(8, 72);
			this.lblGroup.Name = "lblGroup";
			this.lblGroup.Size = new System.Drawing.Size(64, 20);
			this.lblGroup.Text = "Group:";
			this.txtGroup.Location = new System.Drawing.Point(80, 68);
			this.txtGroup.Name = "txtGroup";
			this.txtGroup.Size = new System.Drawing.Size(218, 20);
			this.txtGroup.TabIndex = 2;
			this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(306, 136);
			this.Controls.Add(this.fileSelector);
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.lblGroup);
			this.Controls.Add(this.txtGroup);
			this.Name = "FormSaveAsTemplate";
			this.Text = "Save as Template";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
