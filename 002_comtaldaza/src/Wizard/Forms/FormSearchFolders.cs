/*
 * Hands the database root element to a SearchFolders control for editing; the dialog keeps no
 * state of its own.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using com.taldaza.Wizard.Controls;

namespace com.taldaza.Wizard.Forms
{
	/// <summary>
	/// Edits the folders that the local database searches for files.
	/// </summary>
	public class FormSearchFolders : FormDialog
	{
		public FormSearchFolders(XmlElement databaseRoot)
		{
			InitializeComponent();
			searchFolders.XmlElement = databaseRoot;
		}

		#region Windows Form Designer generated code
		private com.taldaza.Wizard.Controls.SearchFolders searchFolders;

		private void InitializeComponent()
		{
			this.searchFolders = new com.taldaza.Wizard.Controls.SearchFolders();
			this.SuspendLayout();
			this.searchFolders.Location = new System.Drawing.Point(8, 8);
			this.searchFolders.Name = "searchFolders";
			this.searchFolders.Size = new System.Drawing.Size(312, 216);
			this.searchFolders.TabIndex = 0;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(328, 264);
			this.Controls.Add(this.searchFolders);
			this.Name = "FormSearchFolders";
			this.Text = "Search Folders";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
