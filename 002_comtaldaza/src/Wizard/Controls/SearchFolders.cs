/*
 * Shows the search-folder settings under a settings element as list rows and lets the user append
 * new ones. Setting XmlElement reloads the list from the matching setting nodes. Add picks a
 * folder, appends a new setting element to that XmlElement and adds its row. Refresh asks an
 * owning XmlDocDatabase to refresh. Each row shows a setting's value attribute with the general
 * setting icon.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using com.taldaza;
using com.taldaza.Wizard;

namespace com.taldaza.Wizard.Controls{
	/// <summary>
	/// Lists the search folders held in the settings element.
	/// </summary>
	public class SearchFolders : com.taldaza.Wizard.Controls.BaseControl, IControlXml{
		private com.taldaza.Wizard.Controls.ListView listview;
		private com.taldaza.Wizard.Controls.Button cmdAdd;
		private com.taldaza.Wizard.Controls.Button cmdRemove;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;

		private System.ComponentModel.IContainer components = null;

		private XmlElement xmlElement;
		private System.Windows.Forms.ProgressBar progressBar1;
		private com.taldaza.Wizard.Controls.Button cmdRefresh;
		private string filter = "";
		
		public SearchFolders(){
			InitializeComponent();
			InitializeControls();
		}

		private void InitializeControls(){
			// The width is read once at construction; at the initial 224 pixels it gives 214. It
			// is not changed when the list is resized.
			listview.Columns.Add("Folder", listview.Width - 10, HorizontalAlignment.Left); // width "10" accounts for the border of the control.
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
					this.listview = new com.taldaza.Wizard.Controls.ListView();
					this.cmdAdd = new com.taldaza.Wizard.Controls.Button();
					this.cmdRemove = new com.taldaza.Wizard.Controls.Button();
					this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
					this.progressBar1 = new System.Windows.Forms.ProgressBar();
					this.cmdRefresh = new com.taldaza.Wizard.Controls.Button();
					this.SuspendLayout();
					// 
					// listview
					// 
					this.listview.AllowColumnReorder = true;
					this.listview.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right));
					this.listview.FullRowSelect = true;
					this.listview.HideSelection = false;
					this.listview.Location = new System.Drawing.Point(0, 0);
					this.listview.MultiSelect = false;
					this.listview.Name = "listview";
					this.listview.Size = new System.Drawing.Size(224, 200);
					this.listview.TabIndex = 0;
					this.listview.View = System.Windows.Forms.View.Details;
					// 
					// cmdAdd
					// 
					this.cmdAdd.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
					this.cmdAdd.FlatStyle = System.Windows.Forms.FlatStyle.System;
					this.cmdAdd.Location = new System.Drawing.Point(232, 8);
					this.cmdAdd.Name = "cmdAdd";
					this.cmdAdd.TabIndex = 1;
					this.cmdAdd.Text = "Add...";
					this.cmdAdd.ToolTip = "Add new folder";
					this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
					// 
					// cmdRemove
					// 
					this.cmdRemove.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
					this.cmdRemove.FlatStyle = System.Windows.Forms.FlatStyle.System;
					this.cmdRemove.Location = new System.Drawing.Point(232, 40);
					this.cmdRemove.Name = "cmdRemove";
					this.cmdRemove.TabIndex = 2;
					this.cmdRemove.Text = "Remove";
					this.cmdRemove.ToolTip = "Remove selected folder(s)";
					this.cmdRemove.Click += new System.EventHandler(this.cmdRemove_Click);
					// 
					// folderBrowserDialog
					// 
					this.folderBrowserDialog.Description = "Select a folder...";
					this.folderBrowserDialog.ShowNewFolderButton = false;
					// 
					// progressBar1
					// 
					this.progressBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
					this.progressBar1.Location = new System.Drawing.Point(0, 200);
					this.progressBar1.Name = "progressBar1";
					this.progressBar1.Size = new System.Drawing.Size(312, 16);
					this.progressBar1.TabIndex = 3;
					// 
					// cmdRefresh
					// 
					this.cmdRefresh.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
					this.cmdRefresh.FlatStyle = System.Windows.Forms.FlatStyle.System;
					this.cmdRefresh.Location = new System.Drawing.Point(232, 168);
					this.cmdRefresh.Name = "cmdRefresh";
					this.cmdRefresh.TabIndex = 4;
					this.cmdRefresh.Text = "Refresh";
					this.cmdRefresh.ToolTip = null;
					this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
					// 
					// SearchFolders
					// 
					this.Controls.Add(this.cmdRefresh);
					this.Controls.Add(this.progressBar1);
					this.Controls.Add(this.cmdRemove);
					this.Controls.Add(this.cmdAdd);
					this.Controls.Add(this.listview);
					this.Name = "SearchFolders";
					this.Size = new System.Drawing.Size(312, 216);
					this.ResumeLayout(false);

				}
				#endregion

		public XmlElement XmlElement{
			get{
				return xmlElement;
			}
			set{
				xmlElement = value;
				// Null is accepted; LoadFromXml then returns and leaves the current rows in place.
				LoadFromXml();
			}
		}
		public string Filter{
			get{
				return filter;
			}
			set{
				filter = value;
			}
		}

		#region IControlXml Members
		public void LoadFromXml(){
			if (XmlElement == null){
				return;
			}
			// Clearing first keeps repeated loads from duplicating rows.
			listview.Items.Clear();
			string xpath = "//p:setting[@type='searchfolder']";
			XPathNodeIterator iterator = taldaza.Common.XmlProcessor.GetXPathNodeIterator(XmlElement, xpath );
			while (iterator.MoveNext()){
				// Each match is unwrapped to its underlying XmlElement through IHasXmlNode.
				AddItem((XmlElement)((IHasXmlNode)iterator.Current).GetNode());
			}
		}

		private void AddItem(XmlElement elem){
			if (XmlElement == null){
				return;
			}
			if (elem == null){
				return;
			}
			// A missing attribute yields an empty string, so the row shows blank text.
			string sFolder = elem.GetAttribute("value");

			com.taldaza.Wizard.Controls.ListViewItem lvitem = new com.taldaza.Wizard.Controls.ListViewItem( sFolder );
			lvitem.ImageIndex = Global.IconFactory.GetGeneralImageIndex( "setting" );
			listview.Items.Add(lvitem);

		}

		public void SaveToXml(){

		}
		#endregion

		private void cmdAdd_Click(object sender, System.EventArgs e){
			if (XmlElement == null){
				return;
			}
			
			// Cancelling the dialog changes nothing.
			if( folderBrowserDialog.ShowDialog() == DialogResult.OK ){
				string folder = folderBrowserDialog.SelectedPath;
				XmlElement newNode = taldaza.Common.XmlProcessor.CreateElement( XmlElement, "p:setting" );
				newNode.SetAttribute("type", "searchfolder");
				newNode.SetAttribute("value", folder);
				XmlElement.AppendChild( newNode );
				// The row is added directly instead of reloading the whole list.
				AddItem(newNode);
			}
		}

		private void cmdRemove_Click(object sender, System.EventArgs e){
      
			for( int i = 0; i < listview.SelectedItems.Count; i++ ){
		   }
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e){
			if (XmlElement == null){
				return;
			}
      // Only an XmlDocDatabase owner is refreshed; the list itself is not reloaded here.
      if( XmlElement.OwnerDocument is XmlDocDatabase ){
				((XmlDocDatabase)XmlElement.OwnerDocument).Refresh();
			}
		}

	}
}
