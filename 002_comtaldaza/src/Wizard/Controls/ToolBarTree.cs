/*
 * Shows a toolbar whose buttons depend on the currently selected element. It always starts with
 * fixed edit buttons, adds extra dortebex3d actions when that element is a dortebex3d, and then
 * adds one "add" button for each child element name that the schema allows and the filter accepts.
 * RefreshButtons rebuilds the button list only when the parent name or the Show Text menu state
 * differs from the last build; these are tracked in lastname and showtext. Button clicks are
 * forwarded through ButtonClicked, and each button's Tag carries its action or child element name.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

using com.taldaza.Common;

namespace com.taldaza.Wizard.Controls
{

	/// <summary>
	/// Summary description for ToolBarTree.
	/// </summary>
	public class ToolBarTree : BaseControl
	{
		#region Public Event
		/// <summary>
		/// Raised for every toolbar click with the original sender and arguments; handlers tell
		/// buttons apart by their Tag.
		/// </summary>
		public event ToolBarButtonClickEventHandler  ButtonClicked;
		#endregion

		#region Variables
		string		filter="*";
		/// <summary>
		/// Parent name of the last build; it starts empty, so a first call with "" while Show Text
		/// is off builds nothing.
		/// </summary>
		string		lastname="";
		bool		showtext=false;
		#endregion


		#region designer code

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private ToolBar			toolBar1;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private ContextMenu contextMenu1;
		private MenuItem mnuShowText;

		#endregion

		#region Initialization

		public ToolBarTree()
		{
			InitializeComponent();

			toolBar1.ImageList = Global.IconFactory.GetGeneralImageList();
			// Keeps ButtonClicked non-null, so raising it in toolBar1_ButtonClick needs no null
			// check.
			ButtonClicked +=new ToolBarButtonClickEventHandler(ToolBarTree_ButtonClicked);
		}
		#endregion

		#region Properties & Methods

		public string Filter
		{
			get { return filter;} 
			set { filter = value;}
		}

		public void RefreshButtons()
		{
			// Reuses the last parent name, so a rebuild happens here only if the Show Text state
			// changed.
			RefreshButtons(lastname);
		}

		public void RefreshButtons(XmlElement xmlElement)
		{
			// A null element maps to the empty parent name.
			if(xmlElement!=null)	
				RefreshButtons(xmlElement.LocalName);
			else
				RefreshButtons("");
		}
		/// <summary>
		/// Use the schema to find out what nested elements can be added to the given element
		/// </summary>
		public void RefreshButtons(string parentname)
		{
			// Rebuilds only when the parent name or the text setting differs from the previous
			// build; calling twice with the same name does nothing the second time.
			if(!lastname.Equals(parentname) | mnuShowText.Checked!=showtext)
			{
				showtext = mnuShowText.Checked;

				this.SuspendLayout();

				toolBar1.Buttons.Clear();

				this.AddGeneralButtons();
				// Button order is fixed: general edit buttons, then dortebex3d actions only for an
				// dortebex3d parent, then one button per allowed child.
				if (parentname.Equals("dortebex3d"))
					this.AddDortebex3dButtons();

				// Child element names that the schema permits inside the parent.
				ArrayList children = SchemaManager.GetArrayListParticles(parentname);

				foreach(object o in children)
				{
					string name = o.ToString();

					if(FilterManager.Check(name,filter))
					{
						int index = Global.IconFactory.GetGeneralImageIndex(name);

						ToolBarButton b= new ToolBarButton();

						b.Tag = name;
						b.ImageIndex = index;
						// For child "view" under "dortebex3d" this reads "Add view to current
						// dortebex3d-element".
						b.ToolTipText=String.Format("Add {0} to current {1}-element",name,parentname);
						if(mnuShowText.Checked)
							b.Text = name;

						toolBar1.Buttons.Add(b);
					}
				}
				
				this.ResumeLayout();
				// Recorded only after a rebuild, so later calls with the same name are skipped.
				lastname=parentname;
			}
		}

		private void AddGeneralButtons()
		{
			AddButton("find",		"Filter");
			AddSeparator();
			AddButton("edit-cut",	"Cut");
			AddButton("edit-copy",	"Copy");
			AddButton("edit-paste",	"Paste");
		}

		private void AddDortebex3dButtons()
		{
			AddSeparator();
			AddButton("capture",	"Capture");
			AddButton("digitize",	"Digitize");
			AddButton("dortebex3d",		"Render");
			AddButton("chart",		"Chart");
			AddButton("dortebex-display", "Display");
			AddButton("dortebex-view", "View");
		}

		private void AddButton(string tag,string text)
		{
			ToolBarButton b= new ToolBarButton();
			b.Tag=tag;
			// The tag also serves as the icon name.
			b.ImageIndex = Global.IconFactory.GetGeneralImageIndex(tag);
			b.ToolTipText=text;
			if(mnuShowText.Checked)
				b.Text = text;
			toolBar1.Buttons.Add(b);
		}

		private void AddSeparator()
		{
			ToolBarButton b= new ToolBarButton();
			b.Style= ToolBarButtonStyle.Separator;
			toolBar1.Buttons.Add(b);

		}
		#endregion

		#region Component Designer generated code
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

		private void InitializeComponent()
		{
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.mnuShowText = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// toolBar1
			// 
			this.toolBar1.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBar1.ContextMenu = this.contextMenu1;
			this.toolBar1.Divider = false;
			this.toolBar1.DropDownArrows = true;
			this.toolBar1.Location = new System.Drawing.Point(0, 0);
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.ShowToolTips = true;
			this.toolBar1.Size = new System.Drawing.Size(336, 40);
			this.toolBar1.TabIndex = 0;
			this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.mnuShowText});
			// 
			// mnuShowText
			// 
			this.mnuShowText.Index = 0;
			this.mnuShowText.Text = "Show Text";
			this.mnuShowText.Click += new System.EventHandler(this.mnuShowText_Click);
			// 
			// ToolBarTree
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.toolBar1);
			this.Name = "ToolBarTree";
			this.Size = new System.Drawing.Size(336, 28);
			this.Load += new System.EventHandler(this.ToolBarTree_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			ButtonClicked(sender,e);
		}



		private void ToolBarTree_ButtonClicked(object sender, ToolBarButtonClickEventArgs e)
		{
		}

		private void mnuShowText_Click(object sender, System.EventArgs e)
		{
			mnuShowText.Checked = !mnuShowText.Checked;
			RefreshButtons();
			// Resizes the control to the toolbar's height after labels are added or removed.
			Height = toolBar1.Height;
		}

		private void ToolBarTree_Load(object sender, System.EventArgs e)
		{
			// Copies the parent's background colour on load, so Parent must already be set by
			// then.
			this.BackColor = this.Parent.BackColor;
		}

	}
}
