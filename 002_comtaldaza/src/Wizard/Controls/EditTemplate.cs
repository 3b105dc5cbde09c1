/*
 * Shows an XML element and its direct child elements in an upper list, the attributes of the
 * selected row in a middle list, and that row's formatted XML in a read-only box at the bottom.
 * Assigning XmlElement fills the element list and selects the first row, which raises
 * SelectedIndexChanged and so fills the attribute list and XML box through ListAttributes. Each
 * row keeps a reference to its XmlElement, so removing an element or attribute changes the
 * assigned tree in place as well as the list. Double-click or the context menus open editors, and
 * the Delete key removes the selected row.
 */
namespace com.taldaza.Wizard.Controls
{
	#region Namespace Imports
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Xml;

	using com.taldaza.Common;
	using com.taldaza.Wizard.Forms;
	#endregion


	#region EditTemplate
	/// <summary>
	/// Summary description for EditTemplate.
	/// </summary>
	public class EditTemplate : BaseControl, IControlXml
	{
		/// <summary>
		/// The last non-null element given to the XmlElement setter; the element rows point into
		/// this same tree.
		/// </summary>
		private XmlElement xmlElement = null;

		#region Variables
		private System.Windows.Forms.HelpProvider helpProvider1;
		private GroupBox grpXml;
		private System.Windows.Forms.Splitter splitter1;
		private GroupBox grpAttributes;
		private System.Windows.Forms.Splitter splitter2;
		private GroupBox grpElements;
		private ListView listViewElements;
		private TextBoxMemo txtXml;
		private ListView listViewAttributes;
		private MenuItem menuItemAttributeEdit;
		private MenuItem menuItemAttributeRemove;
		private System.Windows.Forms.ContextMenu mnuAttribute;
		private System.Windows.Forms.ContextMenu mnuElement;
		private MenuItem mnuElementEdit;
		private MenuItem mnuElementRemove;
		private MenuItem menuItem1;
		private System.ComponentModel.IContainer components = null;

		private string filter = "";
		
		#endregion

		public EditTemplate()
		{
			// This call is required by the Windows.Forms Designer
			InitializeComponent();
			// Runs after InitializeComponent because it adds columns to list views that the
			// designer code creates.
			InitializeControls();
		}

		private void InitializeControls()
		{
			// Elements
			listViewElements.AllowColumnReorder=true;
			listViewElements.FullRowSelect=true;
			listViewElements.MultiSelect=false;
			listViewElements.Columns.Add("Type", 100, HorizontalAlignment.Left);
			listViewElements.Columns.Add("ID", 100, HorizontalAlignment.Left);
			listViewElements.Columns.Add("Name", 160, HorizontalAlignment.Left);
			// The last column is given width -2 instead of a fixed size.
			listViewElements.Columns.Add("Value", -2, HorizontalAlignment.Left);

			// Attributes
			listViewAttributes.AllowColumnReorder=true;
			listViewAttributes.FullRowSelect=true;
			listViewAttributes.MultiSelect=false;
			listViewAttributes.Columns.Add("Name", 120, HorizontalAlignment.Left);
			listViewAttributes.Columns.Add("Value", -2, HorizontalAlignment.Left);
		}

		#region Public Properties		
		public XmlElement XmlElement
		{
			get {return this.xmlElement;}
			set
			{
				// A null assignment is ignored, so the previous element and list contents stay in
				// place.
				if (value==null) return;
				this.xmlElement=value;

				
				listViewElements.Items.Clear();
				// The assigned element itself becomes row 0, ahead of its children.
				AddElement(value);
				
				// Only direct children are walked, and only element nodes are kept, so for
				// <t><a/><!--c--><b/></t> the rows are t, a, b.
				foreach (XmlNode node in value)
				{
					if (node is XmlElement)
					{
						AddElement((XmlElement)node);
					}
				}

				if (listViewElements.Items.Count>0)
				{
					// Selecting row 0 raises SelectedIndexChanged, which fills the attribute list
					// and XML box without a separate call.
					listViewElements.Items[0].Selected=true;
				}
			}
		}


		#endregion

		#region ControlBase implements IControlXml
		public void LoadFromXml()
		{
		}



		public void SaveToXml()
		{
		}

		public string Filter
		{
			get {return filter;}
			set {filter=value;}
		}
		#endregion

		private void AddElement(XmlElement elem)
		{
			// The image index 0 set here is replaced two lines down by the icon looked up from the
			// element's local name.
			ListViewItem item = new ListViewItem(elem.LocalName, 0);
			item.XmlElement = elem;
			item.ImageIndex = Global.IconFactory.GetGeneralImageIndex(elem.LocalName);

			// XmlElement.GetAttribute returns an empty string for a missing attribute, so absent
			// id, name or value give blank cells.
			string id = elem.GetAttribute("id");
			string name = elem.GetAttribute("name");
			string val = elem.GetAttribute("value");
			item.SubItems.Add(id);
			item.SubItems.Add(name);
			item.SubItems.Add(val);
			listViewElements.Items.Add(item); 
		}

		private void ListAttributes()
		{
			try
			{
				// When no row is selected, this index throws and the catch traces it, leaving the
				// previous attributes and XML text on screen.
				XmlNode node =((ListViewItem)listViewElements.SelectedItems[0]).XmlElement;

				txtXml.Text = XmlProcessor.FormatXml(node.OuterXml);

				listViewAttributes.Items.Clear();

				for (int i=0; i<node.Attributes.Count; i++)
				{
					// Only attributes without a namespace prefix are listed, so prefixed ones such
					// as xmlns:x are hidden while a plain xmlns still appears.
					if (node.Attributes[i].Prefix.Equals(""))
					{
						ListViewItem item = new ListViewItem(node.Attributes[i].LocalName);
						item.ImageIndex = Global.IconFactory.GetGeneralImageIndex("description");
						item.SubItems.Add(node.Attributes[i].Value);
						listViewAttributes.Items.Add(item);				
					}

				}
			}
			catch (Exception ex)
			{
				Global.Trace(ex);
			}
		}

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer's component container is disposed here; the child controls are
			// handled by the base Dispose.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}		
		#endregion


		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.txtXml = new com.taldaza.Wizard.Controls.TextBoxMemo();
			this.listViewAttributes = new ListView();
			this.mnuAttribute = new System.Windows.Forms.ContextMenu();
			this.menuItemAttributeEdit = new System.Windows.Forms.MenuItem();
			this.menuItemAttributeRemove = new System.Windows.Forms.MenuItem();
			this.listViewElements = new ListView();
			this.mnuElement = new System.Windows.Forms.ContextMenu();
			this.mnuElementEdit = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.mnuElementRemove = new System.Windows.Forms.MenuItem();
			this.grpXml = new GroupBox();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.grpAttributes = new GroupBox();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.grpElements = new GroupBox();
			this.grpXml.SuspendLayout();
			this.grpAttributes.SuspendLayout();
			this.grpElements.SuspendLayout();
			this.SuspendLayout();
			// 
			// txtXml
			// 
			this.txtXml.BackColor = System.Drawing.Color.WhiteSmoke;
			this.txtXml.Dock = System.Windows.Forms.DockStyle.Fill;
			this.helpProvider1.SetHelpKeyword(this.txtXml, "XML");
			this.txtXml.Location = new System.Drawing.Point(3, 16);
			this.txtXml.MaxLength = 32765;
			this.txtXml.Multiline = true;
			this.txtXml.Name = "txtXml";
			this.txtXml.ReadOnly = true;
			this.txtXml.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.helpProvider1.SetShowHelp(this.txtXml, true);
			this.txtXml.Size = new System.Drawing.Size(514, 101);
			this.txtXml.TabIndex = 0;
			this.txtXml.Text = "[None]";
			// 
			// listViewAttributes
			// 
			this.listViewAttributes.AllowColumnReorder = true;
			this.listViewAttributes.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.listViewAttributes.ContextMenu = this.mnuAttribute;
			this.listViewAttributes.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listViewAttributes.FullRowSelect = true;
			this.helpProvider1.SetHelpKeyword(this.listViewAttributes, "Attributes");
			this.listViewAttributes.HideSelection = false;
			this.listViewAttributes.Location = new System.Drawing.Point(3, 16);
			this.listViewAttributes.MultiSelect = false;
			this.listViewAttributes.Name = "listViewAttributes";
			this.helpProvider1.SetShowHelp(this.listViewAttributes, true);
			this.listViewAttributes.Size = new System.Drawing.Size(514, 181);
			this.listViewAttributes.TabIndex = 0;
			this.listViewAttributes.View = System.Windows.Forms.View.Details;
			this.listViewAttributes.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewAttributes_KeyDown);
			this.listViewAttributes.DoubleClick += new System.EventHandler(this.listViewAttributes_DoubleClick);
			// 
			// mnuAttribute
			// 
			this.mnuAttribute.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuItemAttributeEdit,
																						 this.menuItemAttributeRemove});
			// 
			// menuItemAttributeEdit
			// 
			this.menuItemAttributeEdit.DefaultItem = true;
			this.menuItemAttributeEdit.Index = 0;
			this.menuItemAttributeEdit.Text = "&Edit...";
			this.menuItemAttributeEdit.Click += new System.EventHandler(this.menuItemAttributeEdit_Click);
			// 
			// menuItemAttributeRemove
			// 
			this.menuItemAttributeRemove.Index = 1;
			this.menuItemAttributeRemove.Text = "&Remove";
			this.menuItemAttributeRemove.Click += new System.EventHandler(this.menuItemAttributeRemove_Click);
			// 
			// listViewElements
			// 
			this.listViewElements.AllowColumnReorder = true;
			this.listViewElements.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.listViewElements.ContextMenu = this.mnuElement;
			this.listViewElements.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listViewElements.FullRowSelect = true;
			this.helpProvider1.SetHelpKeyword(this.listViewElements, "Elements");
			this.listViewElements.HideSelection = false;
			this.listViewElements.Location = new System.Drawing.Point(3, 16);
			this.listViewElements.MultiSelect = false;
			this.listViewElements.Name = "listViewElements";
			this.helpProvider1.SetShowHelp(this.listViewElements, true);
			this.listViewElements.Size = new System.Drawing.Size(514, 71);
			this.listViewElements.TabIndex = 0;
			this.listViewElements.View = System.Windows.Forms.View.Details;
			this.listViewElements.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewElements_KeyDown);
			this.listViewElements.SelectedIndexChanged += new System.EventHandler(this.listViewElements_SelectedIndexChanged);
			this.listViewElements.DoubleClick += new System.EventHandler(this.listViewElements_DoubleClick);
			// 
			// mnuElement
			// 
			this.mnuElement.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.mnuElementEdit,
																						this.menuItem1,
																						this.mnuElementRemove});
			// 
			// mnuElementEdit
			// 
			this.mnuElementEdit.DefaultItem = true;
			this.mnuElementEdit.Index = 0;
			this.mnuElementEdit.Text = "&Edit...";
			this.mnuElementEdit.Click += new System.EventHandler(this.menuItemElementEdit_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 1;
			this.menuItem1.Text = "-";
			// 
			// mnuElementRemove
			// 
			this.mnuElementRemove.Index = 2;
			this.mnuElementRemove.Text = "&Remove";
			this.mnuElementRemove.Click += new System.EventHandler(this.menuItemElementRemove_Click);
			// 
			// grpXml
			// 
			this.grpXml.Controls.Add(this.txtXml);
			this.grpXml.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.grpXml.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpXml.Location = new System.Drawing.Point(0, 296);
			this.grpXml.Name = "grpXml";
			this.grpXml.Size = new System.Drawing.Size(520, 120);
			this.grpXml.TabIndex = 0;
			this.grpXml.TabStop = false;
			this.grpXml.Text = "XML - Extensible Markup Language";
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter1.Location = new System.Drawing.Point(0, 293);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(520, 3);
			this.splitter1.TabIndex = 2;
			this.splitter1.TabStop = false;
			// 
			// grpAttributes
			// 
			this.grpAttributes.Controls.Add(this.listViewAttributes);
			this.grpAttributes.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.grpAttributes.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpAttributes.Location = new System.Drawing.Point(0, 93);
			this.grpAttributes.Name = "grpAttributes";
			this.grpAttributes.Size = new System.Drawing.Size(520, 200);
			this.grpAttributes.TabIndex = 2;
			this.grpAttributes.TabStop = false;
			this.grpAttributes.Text = "Attributes";
			// 
			// splitter2
			// 
			this.splitter2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter2.Location = new System.Drawing.Point(0, 90);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(520, 3);
			this.splitter2.TabIndex = 1;
			this.splitter2.TabStop = false;
			// 
			// grpElements
			// 
			this.grpElements.Controls.Add(this.listViewElements);
			this.grpElements.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grpElements.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpElements.Location = new System.Drawing.Point(0, 0);
			this.grpElements.Name = "grpElements";
			this.grpElements.Size = new System.Drawing.Size(520, 90);
			this.grpElements.TabIndex = 0;
			this.grpElements.TabStop = false;
			this.grpElements.Text = "Elements";
			// 
			// EditTemplate
			// 
			this.Controls.Add(this.grpElements);
			this.Controls.Add(this.splitter2);
			this.Controls.Add(this.grpAttributes);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.grpXml);
			this.Name = "DORTEBEXEditTemplate";
			this.Size = new System.Drawing.Size(520, 416);
			this.HelpTopic = "wizard.html";
			this.grpXml.ResumeLayout(false);
			this.grpAttributes.ResumeLayout(false);
			this.grpElements.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		#region Event Handlers
		private void listViewElements_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Every selection change, including the one forced by the XmlElement setter, rebuilds
			// the attribute list and XML text.
			ListAttributes();
		}

		private void listViewElements_DoubleClick(object sender, System.EventArgs e)
		{
			EditElement();
		}

		private void menuItemElementAddAttribute_Click(object sender, System.EventArgs e)
		{
			if (listViewElements.SelectedItems.Count==0) return;
			// Opens the attribute dialog with the name "new" for the selected element.
			XmlElement xmlElem = ((ListViewItem)listViewElements.SelectedItems[0]).XmlElement;
			Global.ShowFormDialog(new FormEditAttribute(xmlElem, "new"));
		}

		private void EditElement()
		{
			// This needs exactly one selected element row, and does nothing when there is none.
			if (listViewElements.SelectedItems.Count==0) return;
			XmlElement xmlElem = ((ListViewItem)listViewElements.SelectedItems[0]).XmlElement;
			// Call static methods in ControlManager that will find and instantiate 
			// the approprite control based on tag name of selected XML element.
			ControlManager.EditElement(xmlElem);
		}

		private void menuItemElementEdit_Click(object sender, System.EventArgs e)
		{
			EditElement();
		}

		private void RemoveCurrentElement()
		{
			// Error handler just incase selected item has problems.
			try
			{
				XmlNode node = ((ListViewItem)listViewElements.SelectedItems[0]).XmlElement;
				// The XML node is removed first, so if that throws the list row stays and list and
				// tree remain in step.
				node.ParentNode.RemoveChild(node); // Remove from XmlElement
				listViewElements.Items.Remove(listViewElements.SelectedItems[0]); // Remove from list view
				// Selecting the focused row raises SelectedIndexChanged so the attribute list and
				// XML box show the new current element; if no row is focused the exception goes to
				// the catch after both removals are done.
				listViewElements.FocusedItem.Selected = true; // Make sure Focused item is also selected.
			}
			catch (Exception ex)
			{
				Global.Trace(ex);
			}
		}

		private void menuItemElementRemove_Click(object sender, System.EventArgs e)
		{
			RemoveCurrentElement();
		}

		private void EditCurrentAttribute()
		{
			if (listViewAttributes.SelectedItems.Count==0) return;
			XmlElement xmlElem = ((ListViewItem)listViewElements.SelectedItems[0]).XmlElement;
			// The row text is the attribute's local name, which for the unprefixed attributes
			// listed here is also the name to look up.
			string attributeName = listViewAttributes.SelectedItems[0].Text;
			Global.ShowFormDialog(new FormEditAttribute(xmlElem, attributeName));
		}

		private void menuItemAttributeEdit_Click(object sender, System.EventArgs e)
		{
			EditCurrentAttribute();
		}

		private void RemoveCurrentAttribute()
		{
			// Error handler just incase selected item has problems.
			try
			{
				XmlElement xmlElem = ((ListViewItem)listViewElements.SelectedItems[0]).XmlElement;
				string attributeName = listViewAttributes.SelectedItems[0].Text;
				// Removing by name from the element row's XmlElement changes the assigned tree
				// directly.
				xmlElem.RemoveAttribute(attributeName); // Remove from XmlElement
				listViewAttributes.Items.Remove(listViewAttributes.SelectedItems[0]); // Remove from list view
				// Moves the selection to the focused attribute row; a missing focused row throws
				// into the catch after the attribute is already removed.
				listViewAttributes.FocusedItem.Selected = true; // Make sure Focused item is also selected.
			}
			catch (Exception ex)
			{
				Global.Trace(ex);
			}
		}

		private void menuItemAttributeRemove_Click(object sender, System.EventArgs e)
		{
			RemoveCurrentAttribute();
		}

		private void listViewElements_KeyDown(object sender, KeyEventArgs e)
		{
			// Only Delete is handled; other keys fall through to the list view's default
			// behaviour.
			if (e.KeyCode==Keys.Delete) RemoveCurrentElement();
		}

		private void listViewAttributes_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode==Keys.Delete) RemoveCurrentAttribute();
		}

		private void listViewAttributes_DoubleClick(object sender, System.EventArgs e)
		{
			EditCurrentAttribute();
		}
		#endregion
	}
	#endregion
}
