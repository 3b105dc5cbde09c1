/*
 * Lists the protocol templates from an XML template file, lets the user switch the list's view,
 * and lets the user remove a template, which also deletes it from the XML. LoadTemplate fills the
 * list. SetState keeps the view toggles, the delete button, the description panel and the stored
 * element in step with the list. It runs after setup, after every toolbar click, after every
 * selection change and after a removal. Double-clicking a selected template raises an "OK"
 * property change through the base control.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using com.taldaza.Common;
using com.taldaza.Wizard;

namespace com.taldaza.Wizard.Controls
{
	/// <summary>
	/// Summary description for NewAnalysis.
	/// </summary>
	public class NewAnalysis : BaseControl
	{
	#region Private Member Fields
		/// <summary>
		/// Element of the selected template, or null when nothing is selected; only SetState
		/// assigns it.
		/// </summary>
		private System.Xml.XmlElement _xmlElement;
	#endregion

	#region Private Windows Forms Controls
		private System.Windows.Forms.ToolBar tbView;
		private System.Windows.Forms.ToolBarButton cmdLargeIcons;
		private System.Windows.Forms.ToolBarButton cmdDetails;
		private System.Windows.Forms.ToolBarButton cmdSmallIcons;
		private System.Windows.Forms.ToolBarButton cmdList;
		private Label lblDescriptionTitle;
		private Panel panel1;
		private System.Windows.Forms.Splitter splitter1;
		private ListView lvTemplates;
		private Label lblDescription;
		private System.Windows.Forms.ToolBarButton sep;
		private System.Windows.Forms.ToolBarButton cmdDelete;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		#endregion

	#region Ctor
		public NewAnalysis()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Runs after InitializeComponent because it sets images, columns and handlers on the
			// controls created there.
			InitializeControls();
		}
	#endregion

	#region Private XmlElement Properties
		/// <summary>
		/// Use this property to get the User's choice of Xml Element.
		/// </summary>
		public System.Xml.XmlElement XmlElement
		{
			get	{
				return _xmlElement;
			}
		}
	#endregion

	#region Private Methods
	#region InitializeControls()
		/// <summary>
		/// Initializes the controls after they have been created in the 
		/// auto-generated code.
		/// </summary>
		private void InitializeControls()
		{
			lvTemplates.SmallImageList = Global.IconFactory.GetSmallImageListNewAnalysis();
			lvTemplates.LargeImageList = Global.IconFactory.GetLargeImageListNewAnalysis();
			// Columns follow the order in which LoadTemplate adds an item's text and subitems:
			// name, group, description. SetState reads index 0 for the name and index 2 for the
			// description.
			lvTemplates.Columns.Add("Name", 240, HorizontalAlignment.Left);
			lvTemplates.Columns.Add("Group", 120, HorizontalAlignment.Left);
			lvTemplates.Columns.Add("Description", 240, HorizontalAlignment.Left);
			tbView.ImageList = Global.IconFactory.GetGeneralImageList();
			cmdLargeIcons.ImageIndex = Global.IconFactory.GetGeneralImageIndex("list-large");
			cmdDetails.ImageIndex = Global.IconFactory.GetGeneralImageIndex("list-details");
			cmdSmallIcons.ImageIndex = Global.IconFactory.GetGeneralImageIndex("list-small");
			cmdList.ImageIndex = Global.IconFactory.GetGeneralImageIndex("list-list");
			cmdDelete.ImageIndex = Global.IconFactory.GetGeneralImageIndex("delete");

			lvTemplates.DoubleClick +=new EventHandler(lvTemplates_DoubleClick);
			lvTemplates.SelectedIndexChanged +=new EventHandler(lvTemplates_SelectedIndexChanged);
			tbView.ButtonClick += new ToolBarButtonClickEventHandler(tbView_ButtonClick);
			// Matches the toggles to the Details view set by the designer, and leaves delete
			// disabled while nothing is selected.
			SetState();
		}
	#endregion
	#region SetState
		/// <summary>
		/// Sets the state of the control and its display.
		/// </summary>
		private void SetState()
		{
			// Pushes the toggle matching the current View and releases the others. This undoes the
			// self-toggling of a clicked ToggleButton, so clicking the view already shown keeps it
			// pushed.
			cmdLargeIcons.Pushed = (lvTemplates.View == System.Windows.Forms.View.LargeIcon);
			cmdDetails.Pushed = (lvTemplates.View == System.Windows.Forms.View.Details);
			cmdSmallIcons.Pushed = (lvTemplates.View == System.Windows.Forms.View.SmallIcon);
			cmdList.Pushed = (lvTemplates.View == System.Windows.Forms.View.List);
			cmdDelete.Enabled = (lvTemplates.SelectedItems.Count > 0);
			// With MultiSelect off, index 0 is the only selected item; its description column
			// fills the panel and its name goes into the delete tooltip.
			if (lvTemplates.SelectedItems.Count > 0) { // item is selected
				_xmlElement = ((ListViewItem)lvTemplates.SelectedItems[0]).XmlElement;
				lblDescription.Text = lvTemplates.SelectedItems[0].SubItems[2].Text;
				cmdDelete.ToolTipText = "Remove " + lvTemplates.SelectedItems[0].SubItems[0].Text; 
			} else { // no item is selected
				_xmlElement = null;
				lblDescription.Text = "";
				cmdDelete.ToolTipText = "Remove";
			}
		}
	#endregion
	#endregion

	#region Public Methods
		public void LoadTemplate(string filename)
		{
			// The list is cleared before the file is read, so a file that fails to load leaves the
			// list empty.
			lvTemplates.Items.Clear();
			XmlDoc xmldoc = new XmlDoc(filename);
			// Only protocol elements whose select attribute is exactly 'true' become templates, at
			// any depth in the file.
			string xpath = "//p:protocol[@select='true']";
			System.Xml.XPath.XPathNodeIterator iter = XmlProcessor.GetXPathNodeIterator(xmldoc, xpath);
			while(iter.MoveNext()) {
				System.Xml.XmlElement xmlElement = (System.Xml.XmlElement)((System.Xml.IHasXmlNode)iter.Current).GetNode();
				// GetAttribute returns an empty string for a missing attribute, so every item
				// still gets a name and a group subitem.
				ListViewItem item = new ListViewItem(xmlElement.GetAttribute("name"));
				item.ImageIndex = Global.IconFactory.GetImageIndexNewAnalysis(xmlElement.GetAttribute("icon"));
				item.XmlElement = xmlElement;
				item.SubItems.Add(xmlElement.GetAttribute("group"));
				xpath = "descendant::p:description";
				System.Xml.XmlElement xmlDescription = XmlProcessor.SelectSingleElement(xmlElement, xpath);
				// A missing description still adds an empty subitem, so SubItems[2] always exists
				// when SetState reads it.
				if (xmlDescription != null) {
					item.SubItems.Add(Global.StripWhiteSpace(xmlDescription.InnerText));
				} else {
					item.SubItems.Add(string.Empty);
				}
				lvTemplates.Items.Add(item);
			}
			lvTemplates.Sort(0);
			// The first item after sorting is selected so that a template is chosen by default; an
			// empty file leaves nothing selected.
			if (lvTemplates.Items.Count > 0) {
				lvTemplates.Items[0].Selected = true;
			}
		}
	#endregion	
	#region Dispose.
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
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.tbView = new System.Windows.Forms.ToolBar();
			this.cmdLargeIcons = new System.Windows.Forms.ToolBarButton();
			this.cmdDetails = new System.Windows.Forms.ToolBarButton();
			this.cmdSmallIcons = new System.Windows.Forms.ToolBarButton();
			this.cmdList = new System.Windows.Forms.ToolBarButton();
			this.sep = new System.Windows.Forms.ToolBarButton();
			this.cmdDelete = new System.Windows.Forms.ToolBarButton();
			this.lblDescriptionTitle = new Label();
			this.panel1 = new Panel();
			this.lblDescription = new Label();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.lvTemplates = new ListView();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tbView
			// 
			this.tbView.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.tbView.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																					  this.cmdLargeIcons,
																					  this.cmdDetails,
																					  this.cmdSmallIcons,
																					  this.cmdList,
																					  this.sep,
																					  this.cmdDelete});
			this.tbView.Divider = false;
			this.tbView.DropDownArrows = true;
			this.tbView.Location = new System.Drawing.Point(4, 4);
			this.tbView.Name = "tbView";
			this.tbView.ShowToolTips = true;
			this.tbView.Size = new System.Drawing.Size(148, 26);
			this.tbView.TabIndex = 1;
			this.tbView.Wrappable = false;
			// 
			// cmdLargeIcons
			// 
			this.cmdLargeIcons.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.cmdLargeIcons.ToolTipText = "Thumbnails";
			// 
			// cmdDetails
			// 
			this.cmdDetails.Pushed = true;
			this.cmdDetails.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.cmdDetails.ToolTipText = "Details";
			// 
			// cmdSmallIcons
			// 
			this.cmdSmallIcons.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.cmdSmallIcons.ToolTipText = "Small Icons";
			// 
			// cmdList
			// 
			this.cmdList.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.cmdList.ToolTipText = "List";
			// 
			// sep
			// 
			this.sep.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// cmdDelete
			// 
			this.cmdDelete.ToolTipText = "Remove";
			// 
			// lblDescriptionTitle
			// 
			this.lblDescriptionTitle.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblDescriptionTitle.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblDescriptionTitle.Location = new System.Drawing.Point(4, 30);
			this.lblDescriptionTitle.Name = "lblDescriptionTitle";
			this.lblDescriptionTitle.Size = new System.Drawing.Size(148, 14);
			this.lblDescriptionTitle.TabIndex = 2;
			this.lblDescriptionTitle.Text = "Description";
			// 
			// panel1
			// 
			this.panel1.AutoScroll = true;
			this.panel1.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panel1.Controls.Add(this.lblDescription);
			this.panel1.Controls.Add(this.lblDescriptionTitle);
			this.panel1.Controls.Add(this.tbView);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel1.DockPadding.All = 4;
			this.panel1.Location = new System.Drawing.Point(500, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(156, 492);
			this.panel1.TabIndex = 5;
			// 
			// lblDescription
			// 
			this.lblDescription.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblDescription.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblDescription.Location = new System.Drawing.Point(4, 44);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(148, 444);
			this.lblDescription.TabIndex = 5;
			this.lblDescription.Text = "...";
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Right;
			this.splitter1.Location = new System.Drawing.Point(497, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 492);
			this.splitter1.TabIndex = 6;
			this.splitter1.TabStop = false;
			// 
			// lvTemplates
			// 
			this.lvTemplates.AllowColumnReorder = true;
			this.lvTemplates.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvTemplates.FullRowSelect = true;
			this.lvTemplates.HideSelection = false;
			this.lvTemplates.Location = new System.Drawing.Point(0, 0);
			this.lvTemplates.MultiSelect = false;
			this.lvTemplates.Name = "lvTemplates";
			this.lvTemplates.Size = new System.Drawing.Size(497, 492);
			this.lvTemplates.SortHeader = true;
			this.lvTemplates.TabIndex = 7;
			this.lvTemplates.View = System.Windows.Forms.View.Details;
			// 
			// NewAnalysis
			// 
			this.Controls.Add(this.lvTemplates);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.panel1);
			this.Name = "NewAnalysis";
			this.Size = new System.Drawing.Size(656, 492);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	#endregion
	#region Events
	#region tbView_ButtonClick(object, ToolBarButtonClickEventArgs)
		private void tbView_ButtonClick(object sender, ToolBarButtonClickEventArgs e) {
			if(e.Button == cmdLargeIcons) {
				lvTemplates.View = System.Windows.Forms.View.LargeIcon;
			}
			if(e.Button == cmdDetails) {
				lvTemplates.View = System.Windows.Forms.View.Details;
			}
			if(e.Button == cmdSmallIcons) {
				lvTemplates.View = System.Windows.Forms.View.SmallIcon;
			}
			if(e.Button == cmdList) {
				lvTemplates.View = System.Windows.Forms.View.List;
			}
			if(e.Button == cmdDelete) {
				DeleteSelectedItem();
			}
			// Runs after every button, including delete, to redraw the toggle states and the
			// delete button.
			SetState();
		}
	#endregion
	#region DeleteSelectedItem()
		private void DeleteSelectedItem() {
			if(lvTemplates.SelectedItems.Count > 0) {
				// The message names the template and this control's Tag, which shows as empty text
				// when Tag is not a string.
				string msg = string.Format("Remove template \"{0}\" from \"{1}\"?", lvTemplates.SelectedItems[0].SubItems[0].Text, Tag as string);
				System.Windows.Forms.DialogResult result = Global.ShowYesNoQuestion(msg);
				if(result == DialogResult.Yes) {
					System.Xml.XmlElement xmlElement = ((ListViewItem)lvTemplates.SelectedItems[0]).XmlElement;
					if(xmlElement != null) {
						try {
							// The element is detached and the owning XmlDoc saved before the list
							// item is removed, so if either step throws, the item stays listed and
							// only the exception's message is shown.
							System.Xml.XmlElement xmlRoot = (System.Xml.XmlElement)xmlElement.ParentNode;
							xmlRoot.RemoveChild(_xmlElement);
							((XmlDoc)xmlRoot.OwnerDocument).Save();
							lvTemplates.Items.Remove(lvTemplates.SelectedItems[0]);
						} catch (Exception exception) {
							Global.ShowMessage(exception.Message);
						}
					}
				}
			}
			SetState();
		}
	#endregion
	#region lvTemplates_SelectedIndexChanged(object, EventArgs)
		private void lvTemplates_SelectedIndexChanged(object sender, EventArgs e)
		{
			SetState();
		}
	#endregion
	#region lvTemplates_DoubleClick(object, EventArgs)
		private void lvTemplates_DoubleClick(object sender, EventArgs e)
		{
			// Signals "OK" only when a template is selected, passing the list view as the sender.
			if(lvTemplates.SelectedItems.Count > 0) {
				NotifyPropertyChanged(sender, new PropertyChangedEventArgs("OK"));
			}
		}
	#endregion
	#endregion
	}
}
