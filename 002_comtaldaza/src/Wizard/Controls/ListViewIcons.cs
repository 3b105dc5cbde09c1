/*
 * A user control that pairs a toolbar with a list view, with toggle buttons for the view mode and
 * a size menu on the refresh button. Every view change goes through UpdateView. UpdateView sets
 * the list view, presses the matching toggle button, and rewrites the caption of each item whose
 * Tag is an Event to suit the mode. Refresh raises Refreshed before reapplying the current view,
 * so items that handlers add get the right captions. Choosing a size in the menu sets
 * ThumbnailSize, which in turn calls Refresh.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;

namespace com.taldaza.Wizard.Controls
{
	/// <summary>
	/// Combines a listview and a toolbar to offer the same UI as Explorer.
	/// </summary>
	public class ListViewIcons : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Raised by Refresh with this control as sender and null event arguments, before the view
		/// is reapplied.
		/// </summary>
		public RefreshEventHandler Refreshed;

		/// <summary>
		/// When true, InitializeControl copies each button's tooltip into its caption; when false,
		/// it clears the captions.
		/// </summary>
		private bool showToolBarText;
		/// <summary>
		/// Set through the size menu, from 80 x 60 up to 240 x 180. The field starts at 0 x 0 until
		/// a menu item is clicked, even though Medium is checked at start.
		/// </summary>
		private System.Drawing.Size thumbnailSize;

		#region Child controls
		private ListView listView;

		private System.Windows.Forms.ToolBar toolBar;
		private System.Windows.Forms.ToolBarButton cmdSmallIcons;
		private System.Windows.Forms.ToolBarButton cmdDetails;
		private System.Windows.Forms.ToolBarButton cmdList;
		private System.Windows.Forms.ToolBarButton cmdLargeIcons;
		private System.Windows.Forms.ContextMenu mnuSize;
		private System.Windows.Forms.MenuItem mnuSizeSmall;
		private System.Windows.Forms.MenuItem mnuSizeMedium;
		private System.Windows.Forms.MenuItem mnuSizeLarge;
		private System.Windows.Forms.ToolBarButton cmdRefresh;
		private System.Windows.Forms.ToolBarButton cmdSeparator;
		private System.Windows.Forms.MenuItem mnuSizeVeryLarge;
		private System.ComponentModel.Container components = null;
		#endregion

		public ListViewIcons()
		{
			// InitializeComponent must run first, because InitializeControl sets properties on the
			// buttons that it creates.
			InitializeComponent();
			InitializeControl();
		}

		public ListView ListView
		{
			get
			{
				return listView;
			}
		}

		public System.Windows.Forms.ToolBar ToolBar
		{
			get
			{
				return toolBar;
			}
		}

		/// <summary>
		/// The setter goes through UpdateView, so the toolbar state and the item captions follow
		/// the new mode.
		/// </summary>
		public System.Windows.Forms.View View
		{
			get
			{
				return listView.View;
			}
			set
			{
				UpdateView(value);
			}
		}

		public bool ShowToolBarText
		{
			get
			{
				return showToolBarText;
			}
			set
			{
				showToolBarText = value;
				// Reruns the whole setup, which also reassigns the image list and icon indexes,
				// not just the captions.
				InitializeControl();
			}
		}

		public System.Drawing.Size ThumbnailSize
		{
			get
			{
				return thumbnailSize;
			}
			set
			{
				thumbnailSize = value;
				Refresh();
			}
		}

		/// <summary>
		/// Takes the shared general image list and looks up each button's icon by key, then sets
		/// the captions according to showToolBarText.
		/// </summary>
		private void InitializeControl()
		{
			toolBar.ImageList = Global.IconFactory.GetGeneralImageList();

			cmdLargeIcons.ImageIndex = Global.IconFactory.GetGeneralImageIndex("list-large");
			cmdDetails.ImageIndex = Global.IconFactory.GetGeneralImageIndex("list-details");
			cmdSmallIcons.ImageIndex = Global.IconFactory.GetGeneralImageIndex("list-small");
			cmdList.ImageIndex = Global.IconFactory.GetGeneralImageIndex("list-list");
			cmdRefresh.ImageIndex = Global.IconFactory.GetGeneralImageIndex("refresh");

			if (showToolBarText)
			{
				cmdLargeIcons.Text = cmdLargeIcons.ToolTipText;
				cmdDetails.Text = cmdDetails.ToolTipText;
				cmdSmallIcons.Text = cmdSmallIcons.ToolTipText;
				cmdList.Text = cmdList.ToolTipText;
				cmdRefresh.Text = cmdRefresh.ToolTipText;
			}
			else
			{
				cmdLargeIcons.Text = "";
				cmdDetails.Text = "";
				cmdSmallIcons.Text = "";
				cmdList.Text = "";
				cmdRefresh.Text = "";
			}
		}

		/// <summary>
		/// Handlers run first so that items they add or change get their captions fixed by
		/// UpdateView; base.Refresh then repaints.
		/// </summary>
		public override void Refresh()
		{
			Global.Trace(this, "Refresh");
			if (Refreshed != null)
			{
				Refreshed(this, null);
			}
			UpdateView(View);
			base.Refresh();
		}

		/// <summary>
		/// Reads View back after assigning it, so every later comparison uses the list view's
		/// actual mode.
		/// </summary>
		public void UpdateView(System.Windows.Forms.View value)
		{			
			listView.View = value;

			cmdLargeIcons.Pushed = View == System.Windows.Forms.View.LargeIcon;
			cmdDetails.Pushed = View == System.Windows.Forms.View.Details;
			cmdSmallIcons.Pushed = View == System.Windows.Forms.View.SmallIcon;
			cmdList.Pushed = View == System.Windows.Forms.View.List;

			// The refresh button is a drop-down offering the size menu only in LargeIcon mode; in
			// the other modes it is a plain push button.
			if (View == System.Windows.Forms.View.LargeIcon)
			{
				cmdRefresh.Style = ToolBarButtonStyle.DropDownButton;
			}
			else
			{
				cmdRefresh.Style = ToolBarButtonStyle.PushButton;
			}

			// Items whose Tag is not an Event keep their text. Event captions get the Description
			// in LargeIcon and Details, Time formatted with "F2" in SmallIcon, and the literal
			// "Event" in List.
			for (int i = 0; i < listView.Items.Count; i++)
			{
				if (listView.Items[i].Tag is Event)
				{
					Event evt = (Event) listView.Items[i].Tag;

					if (View == System.Windows.Forms.View.LargeIcon)
					{
						listView.Items[i].Text = evt.Description;
					}

					if (View == System.Windows.Forms.View.Details)
					{
						listView.Items[i].Text = evt.Description;
					}

					if (View == System.Windows.Forms.View.SmallIcon)
					{
						listView.Items[i].Text = evt.Time.ToString("F2");
					}

					if (View == System.Windows.Forms.View.List)
					{
						listView.Items[i].Text = string.Format("Event");
					}
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.toolBar = new System.Windows.Forms.ToolBar();
			this.cmdRefresh = new System.Windows.Forms.ToolBarButton();
			this.mnuSize = new System.Windows.Forms.ContextMenu();
			this.mnuSizeSmall = new System.Windows.Forms.MenuItem();
			this.mnuSizeMedium = new System.Windows.Forms.MenuItem();
			this.mnuSizeLarge = new System.Windows.Forms.MenuItem();
			this.mnuSizeVeryLarge = new System.Windows.Forms.MenuItem();
			this.cmdSeparator = new System.Windows.Forms.ToolBarButton();
			this.cmdLargeIcons = new System.Windows.Forms.ToolBarButton();
			this.cmdDetails = new System.Windows.Forms.ToolBarButton();
			this.cmdSmallIcons = new System.Windows.Forms.ToolBarButton();
			this.cmdList = new System.Windows.Forms.ToolBarButton();
			this.listView = new com.taldaza.Wizard.Controls.ListView();
			this.SuspendLayout();
			// 
			// toolBar
			// 
			this.toolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																					   this.cmdRefresh,
																					   this.cmdSeparator,
																					   this.cmdLargeIcons,
																					   this.cmdDetails,
																					   this.cmdSmallIcons,
																					   this.cmdList});
			this.toolBar.Divider = false;
			this.toolBar.DropDownArrows = true;
			this.toolBar.Location = new System.Drawing.Point(0, 0);
			this.toolBar.Name = "toolBar";
			this.toolBar.ShowToolTips = true;
			this.toolBar.Size = new System.Drawing.Size(150, 26);
			this.toolBar.TabIndex = 0;
			this.toolBar.TextAlign = System.Windows.Forms.ToolBarTextAlign.Right;
			this.toolBar.Wrappable = false;
			this.toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);
			// 
			// cmdRefresh
			// 
			this.cmdRefresh.DropDownMenu = this.mnuSize;
			this.cmdRefresh.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			this.cmdRefresh.ToolTipText = "Refresh";
			// 
			// mnuSize
			// 
			this.mnuSize.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.mnuSizeSmall,
																					this.mnuSizeMedium,
																					this.mnuSizeLarge,
																					this.mnuSizeVeryLarge});
			// 
			// mnuSizeSmall
			// 
			this.mnuSizeSmall.Index = 0;
			this.mnuSizeSmall.Text = "Small (80 x 60)";
			this.mnuSizeSmall.Click += new System.EventHandler(this.mnuSizeSmall_Click);
			// 
			// mnuSizeMedium
			// 
			this.mnuSizeMedium.Checked = true;
			this.mnuSizeMedium.Index = 1;
			this.mnuSizeMedium.Text = "Medium (120 x 90)";
			this.mnuSizeMedium.Click += new System.EventHandler(this.mnuSizeMedium_Click);
			// 
			// mnuSizeLarge
			// 
			this.mnuSizeLarge.Index = 2;
			this.mnuSizeLarge.Text = "Large (160 x 120)";
			this.mnuSizeLarge.Click += new System.EventHandler(this.mnuSizeLarge_Click);
			// 
			// mnuSizeVeryLarge
			// 
			this.mnuSizeVeryLarge.Index = 3;
			this.mnuSizeVeryLarge.Text = "Very large (240 x 180)";
			this.mnuSizeVeryLarge.Click += new System.EventHandler(this.mnuSizeVeryLarge_Click);
			// 
			// cmdSeparator
			// 
			this.cmdSeparator.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// cmdLargeIcons
			// 
			this.cmdLargeIcons.Pushed = true;
			this.cmdLargeIcons.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.cmdLargeIcons.ToolTipText = "Thumbnails";
			// 
			// cmdDetails
			// 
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
			// listView
			// 
			this.listView.AllowColumnReorder = true;
			this.listView.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView.FullRowSelect = true;
			this.listView.HideSelection = false;
			this.listView.Location = new System.Drawing.Point(0, 26);
			this.listView.MultiSelect = false;
			this.listView.Name = "listView";
			this.listView.Size = new System.Drawing.Size(150, 4);
			this.listView.TabIndex = 1;
			// 
			// ListViewIcons
			// 
			this.Controls.Add(this.listView);
			this.Controls.Add(this.toolBar);
			this.Name = "ListViewIcons";
			this.Size = new System.Drawing.Size(150, 30);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The tests are independent, but a click matches at most one button. Clicking the
		/// separator does nothing, and the refresh button's drop-down arrow opens mnuSize instead
		/// of raising this event.
		/// </summary>
		private void toolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if (e.Button == cmdLargeIcons)
			{
				View = System.Windows.Forms.View.LargeIcon;
			}

			if (e.Button == cmdDetails)
			{
				View = System.Windows.Forms.View.Details;
			}

			if (e.Button == cmdSmallIcons)
			{
				View = System.Windows.Forms.View.SmallIcon;
			}

			if (e.Button == cmdList)
			{
				View = System.Windows.Forms.View.List;
			}

			if (e.Button == cmdRefresh)
			{
				Refresh();
			}
		}

		/// <summary>
		/// Each size handler checks its own item, unchecks the other three, and then sets
		/// ThumbnailSize, which triggers Refresh.
		/// </summary>
		private void mnuSizeSmall_Click(object sender, System.EventArgs e)
		{
			mnuSizeSmall.Checked = true;
			mnuSizeMedium.Checked = false;
			mnuSizeLarge.Checked = false;
			mnuSizeVeryLarge.Checked = false;

			ThumbnailSize = new Size(80, 60);
		}

		private void mnuSizeMedium_Click(object sender, System.EventArgs e)
		{
			mnuSizeSmall.Checked = false;
			mnuSizeMedium.Checked = true;
			mnuSizeLarge.Checked = false;
			mnuSizeVeryLarge.Checked = false;

			ThumbnailSize = new Size(120, 90);
		}

		private void mnuSizeLarge_Click(object sender, System.EventArgs e)
		{
			mnuSizeSmall.Checked = false;
			mnuSizeMedium.Checked = false;
			mnuSizeLarge.Checked = true;
			mnuSizeVeryLarge.Checked = false;

			ThumbnailSize = new Size(160, 120);
		}
		
		private void mnuSizeVeryLarge_Click(object sender, System.EventArgs e)
		{
			mnuSizeSmall.Checked = false;
			mnuSizeMedium.Checked = false;
			mnuSizeLarge.Checked = false;
			mnuSizeVeryLarge.Checked = true;

			ThumbnailSize = new Size(240, 180);
		}

		private void RefreshHandler(object sender, System.EventArgs e)
		{
		}
	}

	/// <summary>
	/// A list item that also carries an XmlElement; both constructors pass text and image index
	/// straight to the base item.
	/// </summary>
	public class ListViewItem : System.Windows.Forms.ListViewItem
	{
		private XmlElement xmlElement;

		/// <summary>
		/// Plain storage, with no validation or side effects.
		/// </summary>
		public XmlElement XmlElement
		{
			get
			{
				return xmlElement;
			}
			set
			{
				xmlElement = value;
			}
		}

		public ListViewItem(string text) : base(text)
		{
		}

		public ListViewItem(string text, int imageIndex) : base(text, imageIndex)
		{
		}
	}
}
