/*
 * Lists the events of a kinematics element as rows with thumbnails, above an alpha slider bound to
 * the same kinematics. Assigning XmlElement resolves the view and kinematics elements from either
 * one, binds the slider and rebuilds the list. Changes to the slider's event collection raise
 * EventsChanged, which this control handles itself by rebuilding the list. Selecting a row raises
 * EventSelected, which moves the slider to that event's frame. The context menu adds, edits or
 * removes events, and removing an automatic event is refused. SaveToXml writes nothing; changes
 * reach the XML through Event, the event collection and ControlManager.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using com.taldaza.Common;
using com.taldaza.Wizard.Forms;

namespace com.taldaza.Wizard.Controls
{
	public class EditEvents : BaseControl, IControlXml
	{
		private GroupBox grpEvents;
		private Panel panelBottom;
		private System.Windows.Forms.ContextMenu mnuEvent;
		private System.Windows.Forms.MenuItem mnuEventAdd;
		private System.Windows.Forms.MenuItem mnuEventEdit;
		private System.Windows.Forms.MenuItem mnuEventRemove;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.Splitter splitter1;
		private com.taldaza.Wizard.Controls.ListViewIcons lviEvents;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private com.taldaza.Wizard.Controls.DropDownList ddlTimeline;
		private Button cmdPreviewtimeline;
		private com.taldaza.Wizard.Controls.AlphaSlider alphaslider;
		/// <summary>
		/// Element passed to XmlElement; xmlView and xmlKinematics are resolved from it in
		/// LoadFromXml.
		/// </summary>
		private XmlElement xmlElement;
		private XmlElement xmlView;
		private XmlElement xmlKinematics;
		/// <summary>
		/// Lower-cased id with ".3d" removed, e.g. "Walk.3D" becomes "walk"; lower-casing first is
		/// what lets ".3D" match.
		/// </summary>
		private string code;
		private Icon iconEvent;

		#region Properties
		public System.Drawing.Size ThumbnailSize
		{
			get { return lviEvents.ThumbnailSize; }
			set { lviEvents.ThumbnailSize=value; }
		}
		public bool ShowToolBarText 
		{ 
			get {return lviEvents.ShowToolBarText;}
			set {lviEvents.ShowToolBarText=value;}
		}
		#endregion

		#region Eventhandling
		//
		//  Event: Event gets fired
		//
		public event EventsChangedEventHandler EventsChanged;
		public event EventSelectedEventHandler EventSelected;
		public event ValueChangedDelegate ValueChanged;
		#endregion

		private System.ComponentModel.IContainer components = null;

		private string filter="";

		public EditEvents()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			InitializeControls();
		}
		private void InitializeControls()
		{
			// Setup the listview with columns
			lviEvents.ListView.Columns.Add("Name",70,HorizontalAlignment.Left);
			// RefreshThumbnails adds sub-items in this same column order, so a column added here
			// needs a matching SubItems.Add at the same position there.
			lviEvents.ListView.Columns.Add("Nr",30,HorizontalAlignment.Right);
			lviEvents.ListView.Columns.Add("Value",50,HorizontalAlignment.Right);
			lviEvents.ListView.Columns.Add("Parameter",60,HorizontalAlignment.Left);
			lviEvents.ListView.Columns.Add("Units",60,HorizontalAlignment.Left);
			lviEvents.ListView.Columns.Add("Time",40,HorizontalAlignment.Right);
			lviEvents.ListView.Columns.Add("Frame",40,HorizontalAlignment.Right);
			lviEvents.ListView.Columns.Add("Type",60,HorizontalAlignment.Left);
			lviEvents.ListView.Columns.Add("Description",200,HorizontalAlignment.Left);

			lviEvents.ListView.ContextMenu=mnuEvent;

			// load icon
			this.iconEvent=Global.IconFactory.GetIcon("com.taldaza.Wizard.resources.event.ico");

			// Setup timelines DropDownList
			try
			{
				DirectoryInfo di;
				di=new DirectoryInfo(Global.FileManager.GetFullPath(UriBase.Timelines));
				foreach(FileInfo fi in di.GetFiles("*.xslt"))
				{
					ddlTimeline.Items.Add(fi.Name);
				}
				// The saved timeline is selected before SelectedIndexChanged is wired below, so
				// this first selection does not write the setting back.
				ddlTimeline.SelectedItem=Global.GetAppSetting("UriTemplatesTimelineCurrent");
			}
			catch(Exception e)
			{
				// A failure while reading the timelines folder is only traced; the dropdown keeps
				// whatever entries were added before it.
				Global.Trace(e);
			}
      
      lviEvents.ListView.SelectedIndexChanged+=new EventHandler(ListView_SelectedIndexChanged);
      lviEvents.ListView.DoubleClick+=new EventHandler(EditEvent);
			// A refresh requested by the list itself rebuilds all rows and thumbnails.
			lviEvents.Refreshed+=new RefreshEventHandler(ListViewRefreshed);

			// Wire the Eventhandlers
			this.EventsChanged+=new EventsChangedEventHandler(DORTEBEXEditEvents_EventsChanged);
			this.EventSelected+=new EventSelectedEventHandler(DORTEBEXEditEvents_EventSelected);
			this.ValueChanged+=new ValueChangedDelegate(OnValueChanged);
      
			// Wire the other Eventhandlers
			ddlTimeline.SelectedIndexChanged+=new EventHandler(ddlTimeline_SelectedIndexChanged);
    }

		#region IControlXml Members

		public XmlElement XmlElement
		{
			get { return xmlElement; }
			set 
			{ 
				xmlElement=value; 
				LoadFromXml(); 
			}
		}
		public void LoadFromXml()
		{
			if(XmlElement==null) return;

			// The element may be either the view or the dortebex3d root, and the other one is found by
			// XPath. Any other element name leaves both fields as they were.
			switch(XmlElement.Name)
			{
				case "p:view":
					xmlView=XmlElement;
					// For a view, the nearest dortebex3d element, itself or an ancestor, is the
					// kinematics.
					xmlKinematics=XmlProcessor.SelectSingleElement(xmlView,"ancestor-or-self::p:dortebex3d");
					break;
				case "p:dortebex3d":
					xmlKinematics=XmlElement;
					// For a kinematics, its direct view child is used; xmlView stays null when
					// there is none.
					xmlView=XmlProcessor.SelectSingleElement(xmlKinematics,"child::p:view");
					break;
			}
		
			// The list follows the kinematics' events, wherever they are added, edited or removed; the
			// events of the file shown before are left.
			alphaslider.EventCollection.CollectionChanged-=new CollectionChangedEventHandler(OnCollectionChanged);
			alphaslider.Alpha=Global.Alpha;
			alphaslider.XmlElement=xmlKinematics;
			alphaslider.FrameCount=Kinematics.GetKinematics(xmlKinematics).FrameCount;
			// Removing before adding also keeps repeated loads of the same kinematics from
			// subscribing twice, which would rebuild the list twice per change.
			alphaslider.EventCollection.CollectionChanged+=new CollectionChangedEventHandler(OnCollectionChanged);
			RefreshThumbnails();
		}
		public void SaveToXml()
		{
		}
		#endregion
		#region IControlFilter Members
		public string Filter 
		{ 
			get { return filter; }
			set { filter=value; }
		}
		#endregion

		#region Private method(s)
		private void EnableControls()
		{
		}

		//
		//  Refresh the contents of the picture box
		//
		private void RefreshThumbnails()
		{
			// No rows are built before an element has been assigned.
			if(xmlElement==null) return;

			View view=new View(xmlView);

			grpEvents.Text="Events - "+xmlElement.GetAttribute("name");
			lviEvents.ListView.Items.Clear();

			// Rows and title are reset first, so a kinematics without events still shows an empty
			// list.
			code=xmlElement.GetAttribute("id").ToLower().Replace(".3d","");
			string viewFileName=(xmlView==null?"":Global.FileManager.GetFileInfo(xmlView).FullName);

			//
			// refresh the events tab
			//

			// get events
			XPathNodeIterator xNodes=XmlProcessor.GetXPathNodeIterator(xmlKinematics,"descendant::p:event");
			// With no events, the image lists set by an earlier rebuild are left in place.
			if(xNodes.Count==0) return;

			// Create image lists
			ImageList ilLarge=new ImageList();
			ilLarge.ColorDepth=System.Windows.Forms.ColorDepth.Depth24Bit;
			ilLarge.ImageSize=ThumbnailSize;
			lviEvents.ListView.LargeImageList=ilLarge;
			ImageList ilSmall=new ImageList();
			lviEvents.ListView.SmallImageList=ilSmall;

			while(xNodes.MoveNext())
			{
				// Get xml stuff
				XmlElement xmlEvent=(XmlElement)((IHasXmlNode)xNodes.Current).GetNode();

				// The kinematics' own event
				Event ev=Event.Get(xmlEvent);
				ev.Kinematics=Kinematics.GetKinematics(xmlKinematics);

				// Create a listview item and configure
				ListViewItem lvi=new ListViewItem(ev.Description);
				lvi.Tag=ev;
				lvi.XmlElement=xmlEvent;
				// CurrentPosition is 1-based after MoveNext, so the third event gets index 2, the
				// position of its thumbnail in both image lists.
				lvi.ImageIndex=xNodes.CurrentPosition-1;
				lvi.SubItems.Add("Event");
				lvi.SubItems.Add(ev.Value.ToString("F1"));
				lvi.SubItems.Add(ev.Parameter.ToString());
				lvi.SubItems.Add(ev.Units);
				lvi.SubItems.Add(ev.Time.ToString("F2"));
				lvi.SubItems.Add(ev.Frame.ToString());
				lvi.SubItems.Add("Type");
				lvi.SubItems.Add(ev.Description);

				Bitmap bmp=GetThumbnail(view,ev);
				ilLarge.Images.Add(bmp);
				// The same icon goes into the small list once per row, so small and large images
				// stay at matching indexes.
				ilSmall.Images.Add(iconEvent);
				lviEvents.ListView.Items.Add(lvi);
			}
		}

    private Bitmap GetThumbnail(View view,Event ev)
    {
      // Renders the event's picture from the view at the list's thumbnail size.
      return(Picture.Get(view,ev,ThumbnailSize).Bitmap);
    }

		#endregion
		#region Component Designer generated code

		protected override void Dispose( bool disposing )
		{
			if( disposing )
				alphaslider.EventCollection.CollectionChanged-=new CollectionChangedEventHandler(OnCollectionChanged);
			if( disposing && components != null  )
				components.Dispose();

			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.grpEvents = new GroupBox();
			this.lviEvents = new com.taldaza.Wizard.Controls.ListViewIcons();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panelBottom = new Panel();
			this.cmdPreviewtimeline = new Button();
			this.ddlTimeline = new com.taldaza.Wizard.Controls.DropDownList();
			this.alphaslider = new com.taldaza.Wizard.Controls.AlphaSlider();
			this.mnuEvent = new System.Windows.Forms.ContextMenu();
			this.mnuEventAdd = new System.Windows.Forms.MenuItem();
			this.mnuEventEdit = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.mnuEventRemove = new System.Windows.Forms.MenuItem();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.grpEvents.SuspendLayout();
			this.panelBottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpEvents
			// 
			this.grpEvents.Controls.Add(this.lviEvents);
			this.grpEvents.Controls.Add(this.splitter1);
			this.grpEvents.Controls.Add(this.panelBottom);
			this.grpEvents.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grpEvents.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpEvents.Location = new System.Drawing.Point(0, 0);
			this.grpEvents.Name = "grpEvents";
			this.grpEvents.Size = new System.Drawing.Size(456, 320);
			this.grpEvents.TabIndex = 0;
			this.grpEvents.TabStop = false;
			this.grpEvents.Text = "Events";
			// 
			// lviEvents
			// 
			this.lviEvents.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lviEvents.Location = new System.Drawing.Point(3, 16);
			this.lviEvents.Name = "lviEvents";
			this.lviEvents.ShowToolBarText = true;
			this.lviEvents.Size = new System.Drawing.Size(450, 242);
			this.lviEvents.TabIndex = 2;
			this.lviEvents.ThumbnailSize = new System.Drawing.Size(120, 90);
			this.lviEvents.View = System.Windows.Forms.View.Details;
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter1.Location = new System.Drawing.Point(3, 258);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(450, 3);
			this.splitter1.TabIndex = 1;
			this.splitter1.TabStop = false;
			// 
			// panelBottom
			// 
			this.panelBottom.AutoScroll = true;
			this.panelBottom.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panelBottom.Controls.Add(this.cmdPreviewtimeline);
			this.panelBottom.Controls.Add(this.ddlTimeline);
			this.panelBottom.Controls.Add(this.alphaslider);
			this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelBottom.Location = new System.Drawing.Point(3, 261);
			this.panelBottom.Name = "panelBottom";
			this.panelBottom.Size = new System.Drawing.Size(450, 56);
			this.panelBottom.TabIndex = 0;
			// 
			// cmdPreviewtimeline
			// 
			this.cmdPreviewtimeline.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdPreviewtimeline.Location = new System.Drawing.Point(184, 8);
			this.cmdPreviewtimeline.Name = "cmdPreviewtimeline";
			this.cmdPreviewtimeline.Size = new System.Drawing.Size(64, 23);
			this.cmdPreviewtimeline.TabIndex = 1;
			this.cmdPreviewtimeline.Text = "&Preview...";
			this.cmdPreviewtimeline.ToolTip = "Preview timeline in video window";
			this.cmdPreviewtimeline.Visible = false;
			this.cmdPreviewtimeline.Click += new System.EventHandler(this.cmdPreviewtimeline_Click);
			// 
			// ddlTimeline
			// 
			this.ddlTimeline.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ddlTimeline.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlTimeline.Location = new System.Drawing.Point(24, 8);
			this.ddlTimeline.Name = "ddlTimeline";
			this.ddlTimeline.Size = new System.Drawing.Size(152, 21);
			this.ddlTimeline.TabIndex = 3;
			this.ddlTimeline.Visible = false;
			// 
			// alphaslider
			// 
			this.alphaslider.Alpha = null;
			this.alphaslider.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.alphaslider.ColorEvents = System.Drawing.Color.Yellow;
			this.alphaslider.ColorTicks = System.Drawing.Color.LightGray;
			this.alphaslider.ColorValue = System.Drawing.Color.Red;
			this.alphaslider.Fraction = 0;
			this.alphaslider.FrameCount = 100;
			this.alphaslider.IsDirty = false;
			this.alphaslider.Location = new System.Drawing.Point(0, 0);
			this.alphaslider.Name = "alphaslider";
			this.alphaslider.Size = new System.Drawing.Size(448, 49);
			this.alphaslider.TabIndex = 4;
			this.alphaslider.TimeLine = null;
			this.alphaslider.HelpTopic = null;
			this.alphaslider.Value = 0;
			this.alphaslider.XmlElement = null;
			// 
			// mnuEvent
			// 
			this.mnuEvent.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.mnuEventAdd,
																					 this.mnuEventEdit,
																					 this.menuItem4,
																					 this.mnuEventRemove});
			// 
			// mnuEventAdd
			// 
			this.mnuEventAdd.Index = 0;
			this.mnuEventAdd.Text = "&Add";
			this.mnuEventAdd.Click += new System.EventHandler(this.AddEvent);
			// 
			// mnuEventEdit
			// 
			this.mnuEventEdit.DefaultItem = true;
			this.mnuEventEdit.Index = 1;
			this.mnuEventEdit.Text = "&Edit...";
			this.mnuEventEdit.Click += new System.EventHandler(this.EditEvent);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 2;
			this.menuItem4.Text = "-";
			// 
			// mnuEventRemove
			// 
			this.mnuEventRemove.Index = 3;
			this.mnuEventRemove.Text = "&Remove";
			this.mnuEventRemove.Click += new System.EventHandler(this.RemoveEvent);
			// 
			// EditEvents
			// 
			this.Controls.Add(this.grpEvents);
			this.Name = "EditEvents";
			this.Size = new System.Drawing.Size(456, 320);
			this.grpEvents.ResumeLayout(false);
			this.panelBottom.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Event handlers

		private void AddEvent(object sender, System.EventArgs e)
		{
			// Without a loaded element there is no kinematics to add to.
			if(xmlElement==null) return;

			// create a new event of the kinematics; the list refreshes as their events change
			Event.Create(Kinematics.GetKinematics(xmlKinematics),0);
		}
		private void EditEvent(object sender, System.EventArgs e)
		{
			// Only the first selected row is edited; with none selected nothing happens.
			if(this.lviEvents.ListView.SelectedItems.Count==0) return;
			ListViewItem lvi=(ListViewItem)this.lviEvents.ListView.SelectedItems[0];
			XmlElement xmlEvent=lvi.XmlElement;

			// The list is rebuilt as the editor saves the event.
			ControlManager.EditElement(xmlEvent);
		}
		private void RemoveEvent(object sender, System.EventArgs e)
		{
			// Get event element
			if(this.lviEvents.ListView.SelectedItems.Count==0) return;
			ListViewItem lvi=(ListViewItem)this.lviEvents.ListView.SelectedItems[0];
			XmlElement xmlEvent=lvi.XmlElement;

			// dont delete automatic events
			if(xmlEvent.GetAttribute("type").Equals("automatic"))
			{
				Global.ShowMessage("This event has been generated automatically and cannot be removed.");
				return;
			}
			
			// Can remove the event now: from the kinematics, which rebuilds the list
			xmlEvent.ParentNode.RemoveChild(xmlEvent);
			alphaslider.EventCollection.Remove((Event)lvi.Tag);
		}
    private void DORTEBEXEditEvents_EventsChanged(object sender, System.EventArgs e)
    {
      Global.Trace(this,"Events changed!");
      // Each change rebuilds the whole list, not just the affected row.
      RefreshThumbnails(); 
    }
		private void ListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Get the selected image index
			if(lviEvents.ListView.SelectedItems.Count>0)
			{
				ListViewItem lvi=(ListViewItem)lviEvents.ListView.SelectedItems[0];
				EventEventArgs ea=new EventEventArgs();
				ea.Event=(Event)lvi.Tag;
				// The constructor subscribes DORTEBEXEditEvents_EventSelected, so EventSelected is
				// never null here.
				EventSelected(this,ea);
			}
		}
    private void DORTEBEXEditEvents_EventSelected(object sender, EventEventArgs e)
		{
			// Moves the slider to the selected event's frame.
			alphaslider.Value=e.Event.Frame;
		}
    private void OnCollectionChanged(object sender, CollectionEventArgs e)
    {
      // Passes the collection's arguments on unchanged; the constructor subscribes a handler, so
      // EventsChanged is set.
      EventsChanged(this,e);
    }
    private void ListViewRefreshed(object sender, System.EventArgs e)
    {
			RefreshThumbnails();
    }
		private void cmdPreviewtimeline_Click(object sender, System.EventArgs e)
		{
			FormTimeline fTimeline=new FormTimeline();
			// The timeline form is shown before Play starts on it.
			Global.ShowForm(fTimeline);

			// The timeline file is the dropdown's selected name inside the timelines folder.
			string fileName=Global.FileManager.GetFullPath(UriBase.Timelines,this.ddlTimeline.SelectedItem.ToString());
			fTimeline.Play(xmlKinematics,fileName);
		}
		private void ddlTimeline_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Persisting the choice lets the next control restore it when it fills the dropdown.
			Global.SetAppSetting("UriTemplatesTimelineCurrent",this.ddlTimeline.SelectedItem.ToString());
			this.cmdPreviewtimeline.ToolTip=string.Format("Preview timeline \"{0}\" in video window...",this.ddlTimeline.SelectedItem.ToString());
		}
		private void OnAlphaChanged(object sender, AlphaEventArgs e)
		{
			// Set selected item value
			if(lviEvents.ListView.SelectedItems.Count>0)
			{
				ListViewItem lvi=(ListViewItem)lviEvents.ListView.SelectedItems[0];
				Event ev=(Event)lvi.Tag;
				// The slider's current alpha value becomes the selected event's value.
				ev.Value=(float)alphaslider.Alpha.Value;
			}

			// invoke delegate
			ValueChanged(sender,e);
		}
		private void OnValueChanged(object sender,EventArgs e)
		{
		}
		#endregion
	}
}
