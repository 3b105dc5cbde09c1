using System;
using System.Collections;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Xml;
using System.Xml.Schema;
using System.Xml.XPath; 

using com.taldaza.Common;
using com.taldaza.Wizard.Forms;

namespace com.taldaza.Wizard.Controls
{
	/// <summary>
	/// Summary description for TreeViewXml.
	/// </summary>
	public class TreeViewXml: System.Windows.Forms.TreeView
	{
		//events
		public TreeViewChangedEventHandler ContentsChanged	= null;	

		//variables
		private string				filter = "*";			// filter string for displaying particles
		private XmlDocument			doc = null;				// the loaded xml document

		//properties
		private TreeNode			currentnode	= null;		// currently selected node

		public TreeNode CurrentNode 
		{
			get { return currentnode; }
			set { currentnode = value; }
		}

		public string Filter 
		{ 
			get { return filter; } 
			set { filter = value; } 
		}

		public TreeViewXml()
		{
			InitializeComponent();
			InitializeTree();
			InitializeMenu();
		}

		//core
		public void AddTreeNodeXmlElement(string name)
		{
			AddTreeNodeXmlElement(CurrentNode, name);
		}

		/// <summary>
		/// Creates a child element in the parent's namespace with a "p:" prefix and a placeholder
		/// name attribute, then adds a matching tree node. Nothing happens unless the node is a
		/// TreeNodeXmlElement.
		/// </summary>
		public void AddTreeNodeXmlElement(TreeNode node, string name)
		{
			if (node is TreeNodeXmlElement)
			{
				XmlElement xe0 = ((TreeNodeXmlElement) node).XmlElement;
		
				// add XmlElement to the XML Document
				XmlElement xe = xe0.OwnerDocument.CreateElement("p:" + name, xe0.NamespaceURI);
				xe.SetAttribute("name", "[New " + name + "]");
				xe0.AppendChild(xe);
		
				// add TreeNode to the TreeView
				TreeNodeXmlElement tne = new TreeNodeXmlElement(name);
				tne.XmlElement = xe;
				tne.ImageIndex = 
					Global.IconFactory.GetGeneralImageIndex(xe.LocalName);
				tne.SelectedImageIndex = tne.ImageIndex;

				// add/update the TreeView
				node.Nodes.Add(tne);
				this.SelectedNode = tne;

				// Every new element except "clue" opens the property editor at once, so the
				// placeholder name can be replaced straight away.
				if (name != "clue")	EditTreeNodeXmlElement(tne);
			}
		}

		public void EditTreeNodeXmlElement()
		{
			EditTreeNodeXmlElement(CurrentNode);
		}

		/// <summary>
		/// Edits the element behind either node kind. For TreeNodeClues only the first clue's
		/// element is edited, and an empty Clues list throws into the catch below.
		/// </summary>
		public void EditTreeNodeXmlElement(TreeNode node)
		{
			try
			{
				XmlElement xe = null;

				// get XmlElement from TreeNode
				if (node is TreeNodeXmlElement)
					xe = ((TreeNodeXmlElement) node).XmlElement;

				// get XmlElement from TreeNodeClues
				if (node is TreeNodeClues)
				{
					Clue clue = (Clue) ((TreeNodeClues) node).Clues[0];
					xe = clue.XmlElement;
				}

				if (xe != null)
				{
					// edit the XmlElement
					ControlManager.EditElement(xe);

					if (node is TreeNodeXmlElement)
						((TreeNodeXmlElement) node).Refresh();

					// ContentsChanged is called directly with no null check. It is always non-null
					// because InitializeTree subscribes OnContentsChanged.
					ContentsChanged(
						this, 
						new TreeViewEventArgs(node));
				}
				else 
					Global.ShowMessage(string.Format("The element \"{0}\" cannot be edited!", node.Text));
			}
			catch (Exception exc) { Global.Trace(exc); }
		}

		/// <summary>
		/// Does nothing unless the current node is a TreeNodeXmlElement.
		/// </summary>
		public void RemoveCurrentNode()
		{
			if (!(CurrentNode is TreeNodeXmlElement)) return;
			((TreeNodeXmlElement) CurrentNode).RemoveNode();
			ContentsChanged(this, null);
		}

		#region Event Handlers

		//event handlers
		void InitializeTree()
		{
			// Node image indices come from this list, so it must be set before any node is added.
			ImageList = Global.IconFactory.GetGeneralImageList();

			// event handlers
			this.MouseDown += new MouseEventHandler(TreeView_MouseDown);
			this.MouseUp += new MouseEventHandler(TreeViewXml_MouseUp);
			this.DoubleClick += new EventHandler(mnuEdit_Click);
			this.AfterSelect += new TreeViewEventHandler(TreeView_AfterSelect);

			//allow node drag and drop
			this.DragEnter += new DragEventHandler(TreeView_DragEnter);
			this.ItemDrag += new ItemDragEventHandler(TreeView_ItemDrag);
			this.DragDrop += new DragEventHandler(TreeView_DragDrop);
			this.KeyDown += new KeyEventHandler(TreeView_KeyDown);

			//custom events
			this.ContentsChanged += new TreeViewChangedEventHandler(OnContentsChanged);
			this.AfterLabelEdit += new NodeLabelEditEventHandler(TreeViewXml_AfterLabelEdit);
		}

		void TreeView_ItemDrag(object sender, ItemDragEventArgs e)
		{
			// Set the drag node and initiate the DragDrop
			DoDragDrop(e.Item, DragDropEffects.Move);
		}

		void TreeView_DragEnter(object sender, DragEventArgs e)
		{
			e.Effect = DragDropEffects.Move;
		}

		/// <summary>
		/// The data format name must match the full type name of the dragged node, or GetData
		/// returns null and the drop is ignored.
		/// </summary>
		void TreeView_DragDrop(object sender, DragEventArgs e)
		{
			try
			{
				//get source node
				TreeNodeXmlElement sn = (TreeNodeXmlElement)e.Data.GetData("com.taldaza.Wizard.Controls.TreeNodeXmlElement");

				//make sure that source is not null
				if (sn == null) return;

				//make sure that the source node contains an xml element
				if (sn.XmlElement == null) return;

				//get xml element for source node
				XmlElement se = sn.XmlElement;

				//get coordinates of node where xml element will be copied/cut to
				Point point = ((TreeView)sender).PointToClient(new Point(e.X, e.Y));

				//get target node
				TreeNodeXmlElement tn = (TreeNodeXmlElement)((TreeView)sender).GetNodeAt(point);

				//make sure that target is not null
				if (tn == null) return;

				//make sure that the target node contains an xml element
				if (tn.XmlElement == null) return;

				//get target xml element
				XmlElement te = tn.XmlElement;

				//attribute processor
				XmlProcessor.CopyAttributesFromAncestor(se);

				//different tree views: copy node
				if (sn.TreeView != tn.TreeView)
				{
					//update xml
					te.InnerXml += se.OuterXml;

					//update tree view
					(tn).Refresh();
					
					//fire contents changed event
					this.ContentsChanged(
						this, 
						new TreeViewEventArgs(tn));
				}

				//same tree view: move node
				if (sn.TreeView == tn.TreeView)
				{
					//a node cannot be moved into itself or its own subtree
					for (TreeNode p = tn; p != null; p = p.Parent) if (p == sn) return;

					//update xml
					te.InnerXml += se.OuterXml;
					
					//update tree view
					(tn).Refresh();
					// The source is removed only after the copy is appended, so a failed append
					// leaves the original in place.
					sn.RemoveNode();
				
					//fire contents changed event
					this.ContentsChanged(
						this, 
						new TreeViewEventArgs(tn));
				}	
			}
			catch (Exception exc)
			{ Global.Trace(exc); }
		}

		void OnContentsChanged(object sender, TreeViewEventArgs e) 
		{
		}

		void TreeView_MouseDown(object sender, MouseEventArgs e) 
		{
			if (e.Button == MouseButtons.Right)
			{
				Point point = new Point(e.X, e.Y);
				// Selecting on right-click makes the context menu act on the node under the
				// cursor, not the old selection.
				this.SelectedNode = this.GetNodeAt(point);
			}
		}

		void TreeViewXml_MouseUp(object sender, MouseEventArgs e) 
		{
			//left mouse click
			if (e.Button == MouseButtons.Left)
			{
				//get current node
				Point point = new Point(e.X, e.Y);
				TreeNode node = this.GetNodeAt(point);

				//make sure current node is an xmlelement 
				if (node is TreeNodeXmlElement)
				{
					//try to refresh event
					try 
					{ 
						XmlElement xe = ((TreeNodeXmlElement) node).XmlElement;
						// The name compared here includes the prefix.
						if (xe.Name.Equals("p:event"))	ContentsChanged.Invoke(this, new TreeViewEventArgs(node)); 
					}

					//element not available
					catch (Exception exc) { Global.Trace(exc); }
				}
			}
		}
		#endregion

		#region Context Menu Handlers

		//variables
		protected ContextMenu								contextMenu;
		protected System.Windows.Forms.MenuItem				mnuEdit;
		protected System.Windows.Forms.MenuItem				mnuDivider0;
		protected System.Windows.Forms.MenuItem				mnuAdd;
		protected System.Windows.Forms.MenuItem				mnuRemove;
		protected System.Windows.Forms.MenuItem				mnuDivider1;
		protected System.Windows.Forms.MenuItem				mnuMoveUp;
		protected System.Windows.Forms.MenuItem				mnuMoveDown;
		protected System.Windows.Forms.MenuItem				mnuDivider2;
		protected System.Windows.Forms.MenuItem				mnuExpand;
		protected System.Windows.Forms.MenuItem				mnuExpandAll;
		protected System.Windows.Forms.MenuItem				mnuCollapse;
		protected System.Windows.Forms.MenuItem				mnuDivider3;
		protected System.Windows.Forms.MenuItem				mnuCut;
		protected System.Windows.Forms.MenuItem				mnuCopy;
		protected System.Windows.Forms.MenuItem				mnuPaste;

		/// <summary>
		/// Menu order follows the order of the adds. mnuAdd has no click handler because its
		/// sub-items are rebuilt on every selection.
		/// </summary>
		void InitializeMenu()
		{
			//properties
			mnuEdit = new System.Windows.Forms.MenuItem();
			mnuEdit.Text = "&Properties...";
			mnuEdit.DefaultItem = true;
			mnuEdit.Click += new System.EventHandler(mnuEdit_Click);
			// contextMenu must already exist, which is why the constructor runs
			// InitializeComponent before this.
			contextMenu.MenuItems.Add(mnuEdit);

			//divider0
			mnuDivider0 = new System.Windows.Forms.MenuItem();
			mnuDivider0.Text = "-";
			contextMenu.MenuItems.Add(mnuDivider0);

			//add
			mnuAdd = new System.Windows.Forms.MenuItem();
			mnuAdd.Text = "&Add";
			contextMenu.MenuItems.Add(mnuAdd);

			//remove
			mnuRemove = new System.Windows.Forms.MenuItem();
			mnuRemove.Text = "&Remove";
			mnuRemove.Click += new System.EventHandler(mnuRemove_Click);
			contextMenu.MenuItems.Add(mnuRemove);
			
			//divider1
			mnuDivider1 = new System.Windows.Forms.MenuItem();
			mnuDivider1.Text = "-";
			contextMenu.MenuItems.Add(mnuDivider1);

			//move up
			mnuMoveUp = new System.Windows.Forms.MenuItem();
			mnuMoveUp.Text = "Move &Up";
			mnuMoveUp.Click += new System.EventHandler(mnuMoveUp_Click);
			contextMenu.MenuItems.Add(mnuMoveUp);

			//move down
			mnuMoveDown = new System.Windows.Forms.MenuItem();
			mnuMoveDown.Text = "Move &Down";
			mnuMoveDown.Click += new System.EventHandler(mnuMoveDown_Click);
			contextMenu.MenuItems.Add(mnuMoveDown);

			//divider2
			mnuDivider2 = new System.Windows.Forms.MenuItem();
			mnuDivider2.Text = "-";
			contextMenu.MenuItems.Add(mnuDivider2);

			//expand
			mnuExpand = new System.Windows.Forms.MenuItem();
			mnuExpand.Text = "Expand";
			mnuExpand.Click += new System.EventHandler(mnuExpand_Click);
			contextMenu.MenuItems.Add(mnuExpand);

			//expand all
			mnuExpandAll = new System.Windows.Forms.MenuItem();
			mnuExpandAll.Text = "&Expand all";
			mnuExpandAll.Click += new System.EventHandler(mnuExpandAll_Click);
			contextMenu.MenuItems.Add(mnuExpandAll);

			//collapse
			mnuCollapse = new System.Windows.Forms.MenuItem();
			mnuCollapse.Text = "&Collapse";
			mnuCollapse.Click += new System.EventHandler(mnuCollapse_Click);
			contextMenu.MenuItems.Add(mnuCollapse);

			//divider3
			mnuDivider3 = new System.Windows.Forms.MenuItem();
			mnuDivider3.Text = "-";
			contextMenu.MenuItems.Add(mnuDivider3);

			//cut
			mnuCut = new System.Windows.Forms.MenuItem();
			mnuCut.Text = "Cut";
			mnuCut.Click += new System.EventHandler(OnEditCut);
			contextMenu.MenuItems.Add(mnuCut);

			//copy
			mnuCopy = new System.Windows.Forms.MenuItem();
			mnuCopy.Text = "Copy";
			mnuCopy.Click += new System.EventHandler(OnEditCopy);
			contextMenu.MenuItems.Add(mnuCopy);

			//paste
			mnuPaste = new System.Windows.Forms.MenuItem();
			mnuPaste.Text = "Paste";
			mnuPaste.Click += new System.EventHandler(OnEditPaste);
			contextMenu.MenuItems.Add(mnuPaste);
		}

		public void FillTree()
		{
			FillTree(doc);
		}

		public void FillTree(string filename)
		{
			doc = new XmlDocument();
			// A null resolver stops the load from fetching external DTDs or entities.
			doc.XmlResolver = null;
			doc.Load(filename);
			FillTree(doc);
		}

		public void FillTree(XmlDocument doc)
		{
			this.doc = doc;
			this.Nodes.Clear();
			TreeNodeXmlElement tne = new TreeNodeXmlElement(doc.DocumentElement, Filter);
			this.Nodes.Add(tne);

			try
			{
				//expand grandchild in tree
				if (this.Nodes.Count > 0)
				{
					// With a root that has no children, FirstNode is null and this throws. The
					// catch leaves the root unselected in that case.
					this.Nodes[0].FirstNode.EnsureVisible();
					this.SelectedNode = this.Nodes[0];
				}
			}
			
			//no action required
			catch (Exception exc)
			{ Global.Trace(exc); }
		}

		void OnEditCut(object sender, System.EventArgs e) 
		{
			// Cut is copy followed by remove. If the copy throws, nothing is removed.
			OnEditCopy(sender, e);
			RemoveCurrentNode();
		}
		
		void OnEditCopy(object sender, System.EventArgs e) 
		{
			//get current element
			if (!(CurrentNode is TreeNodeXmlElement)) return;
			XmlElement xe = ((TreeNodeXmlElement) CurrentNode).XmlElement;
			if (xe == null) return;

			//copy attributes from ancestral xml nodes
			XmlProcessor.CopyAttributesFromAncestor(xe);

			//copy xml data to clipboard
			Clipboard.SetDataObject(xe.OuterXml, false);
		}

		/// <summary>
		/// Any text on the clipboard is appended as raw XML. Malformed text makes the InnerXml
		/// assignment throw, and that exception is not caught here.
		/// </summary>
		void OnEditPaste(object sender, System.EventArgs e) 
		{
			if (!(CurrentNode is TreeNodeXmlElement)) return;
			//get clipboard data
			IDataObject idat = Clipboard.GetDataObject();

			//paste data to the current element
			if (idat.GetDataPresent(DataFormats.Text))
			{
				//get current element
				XmlElement xe = ((TreeNodeXmlElement) CurrentNode).XmlElement;
				if (xe == null) return;

				//update xml element using string concatenation				
				xe.InnerXml += (string) idat.GetData(DataFormats.Text);
			}
			
			//update the node
			((TreeNodeXmlElement) CurrentNode).Refresh();
			ContentsChanged.Invoke(this, new TreeViewEventArgs(CurrentNode));
		}

		private void InitializeComponent()
		{
			// 
			// contextMenu
			// 
			this.contextMenu = new ContextMenu();
			this.ContextMenu = contextMenu;

			// 
			// TreeViewXml
			// 
			this.HideSelection = false;
			this.HotTracking = true;
			this.LabelEdit = true;
			this.PathSeparator = "/";
		}
		#endregion

		#region Advanced Event Handlers

		//Delete Key Remove Current Element
		void TreeView_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
				RemoveCurrentNode();
		}

		/// <summary>
		/// Label edits write to the name attribute of CurrentNode, which AfterSelect keeps in line
		/// with the selected node.
		/// </summary>
		void TreeViewXml_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
		{ 
			try 
			{ 
				//edit was cancelled or left unchanged
				if (e.Label == null) return;

				//read the new name from the text box
				((TreeNodeXmlElement) CurrentNode).XmlElement.SetAttribute("name", e.Label);
				
				//trigger element changed event
				ContentsChanged(
					this, 
					new TreeViewEventArgs(CurrentNode)); 
			}

			catch (Exception exc)
			{ Global.Trace(exc); }
		}

		#endregion

		#region Command Interface
		void mnuExpand_Click(object sender, System.EventArgs e)
		{
			CurrentNode.Expand();
		}

		void mnuExpandAll_Click(object sender, System.EventArgs e)
		{
			CurrentNode.ExpandAll();
		}

		void mnuCollapse_Click(object sender, System.EventArgs e)
		{
			CurrentNode.Collapse();
		}

		void mnuEdit_Click(object sender, System.EventArgs e) 
		{
			EditTreeNodeXmlElement(CurrentNode);
		}

		/// <summary>
		/// Rebuilds the Add submenu from the schema particles allowed under the element, skipping
		/// those rejected by Filter. The menu stays disabled when nothing passes.
		/// </summary>
		void UpdateContext()
		{
			//Update the "Add" Menu
			mnuAdd.MenuItems.Clear();
			mnuAdd.Enabled = false;
			if (CurrentNode is TreeNodeXmlElement)
			{
				//get the current element
				XmlElement xe = ((TreeNodeXmlElement) SelectedNode).XmlElement;
				IEnumerator e = SchemaManager.GetArrayListParticles(xe.LocalName).GetEnumerator();

				while (e.MoveNext())
				{
					string particle = e.Current.ToString();
					if (!FilterManager.Check(particle, Filter)) continue;
					
					mnuAdd.Enabled = true;
					mnuAdd.MenuItems.Add(particle, new EventHandler(mnuAdd_Click));
				}
			}
		}

		void UpdateChildren()
		{
			//Update current element
			if (CurrentNode is TreeNodeXmlElement)
			{
				//get the current element
				XmlElement xe = ((TreeNodeXmlElement) SelectedNode).XmlElement;
				if (xe == null) return;

				// Analysis elements are reloaded from their referenced file on every selection,
				// which replaces any in-memory children.
				if (xe.LocalName == "analysis") 
				{
					//get full path of xml file
					string filename = Global.FileManager.GetFullPath(xe);

					if (File.Exists(filename))
					{
						//remove element child nodes
						XmlDocAnalysis doc = new XmlDocAnalysis(filename);
						xe.InnerXml = doc.DocumentElement.InnerXml;
					}
				}

				//update the node
				((TreeNodeXmlElement) CurrentNode).Refresh();
			}
		}

		void mnuAdd_Click(object sender, System.EventArgs e)
		{
			AddTreeNodeXmlElement(CurrentNode, ((MenuItem)sender).Text);
		}

		void mnuRemove_Click(object sender, System.EventArgs e) 
		{
			RemoveCurrentNode();
		}

		/// <summary>
		/// Moves the element in the DOM and then swaps the element references of the two tree
		/// nodes, so the tree nodes never move. On the first sibling, PrevNode is null and the
		/// catch absorbs the failure.
		/// </summary>
		void mnuMoveUp_Click(object sender, System.EventArgs e)
		{
			try
			{
				TreeNodeXmlElement current	= ((TreeNodeXmlElement) CurrentNode);
				TreeNodeXmlElement previous = ((TreeNodeXmlElement) CurrentNode.PrevNode);
               
				//get xml elements
				XmlElement currentElement	= current.XmlElement;
				XmlElement previousElement	= previous.XmlElement;
                
				//modify dom
				currentElement.ParentNode.InsertBefore(currentElement, previousElement);

				//update tree nodes
				previous.XmlElement = currentElement;
				current.XmlElement = previousElement;

				//move node
				SelectedNode = previous; 
			}

			catch (Exception exc)
			{ Global.Trace(exc); }
		}

		/// <summary>
		/// The mirror of Move Up. On the last sibling, NextNode is null and the exception is
		/// caught.
		/// </summary>
		void mnuMoveDown_Click(object sender, System.EventArgs e)
		{
			try
			{
				TreeNodeXmlElement current	= ((TreeNodeXmlElement) CurrentNode);
				TreeNodeXmlElement next		= ((TreeNodeXmlElement) CurrentNode.NextNode);
               
				//get xml elements
				XmlElement currentElement	= current.XmlElement;
				XmlElement nextElement		= next.XmlElement;
                
				//modify dom
				currentElement.ParentNode.InsertAfter(currentElement, nextElement);

				//update tree nodes
				next.XmlElement = currentElement;
				current.XmlElement = nextElement;

				//move node
				SelectedNode = next; 
			}

			catch (Exception exc)
			{ Global.Trace(exc); }
		}

		void TreeView_AfterSelect(object sender, TreeViewEventArgs e) 
		{
			CurrentNode = SelectedNode;
			UpdateContext();
			UpdateChildren();
		}

		/// <summary>
		/// Rebuilds the whole tree so the new filter takes effect. Expansion state is lost.
		/// </summary>
		public void UpdateFilter()
		{
			FormFilterParticles dlg = new FormFilterParticles();
			dlg.Filter = Filter;
			Global.ShowFormDialog(dlg);	
			Filter = dlg.Filter;
			FillTree();
		}

		public void ToolBarButtonClicked(
			object sender, ToolBarButtonClickEventArgs e) { 
			string n = (string)e.Button.Tag;
			switch (n) {
				case "find":	UpdateFilter(); return;
				case "edit-cut":
				case "edit-copy":
				// Cut, copy and paste buttons deliberately do nothing here. Any other tag is
				// treated as an element name to add.
				case "edit-paste":	break;
				default:	AddTreeNodeXmlElement(CurrentNode, n); break;
			}
		}

#endregion
}
}
