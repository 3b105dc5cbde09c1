/*
 * Shows two thumbnail lists, calibration on the left and activity on the right, both built from
 * the same XML element. Each p:view child of that element gives one item in each list: the
 * calibration list reads its "calvideo" attribute and the activity list reads its "video"
 * attribute. Setting XmlElement also hands the element to the two embedded capture controls, and
 * Refresh rebuilds both lists. Context-menu handlers edit attributes directly on the selected
 * item's element and then raise VideoChanged. Changes reported by the capture controls are
 * forwarded through the same event.
 */
using System;
using System.ComponentModel; 
using System.Drawing; 
using System.Windows.Forms;
using System.IO;
using System.Xml; 
using System.Xml.XPath;
using com.taldaza.Common;
using com.taldaza.Wizard.Forms;

namespace com.taldaza.Wizard.Controls
{
	public class CaptureVideos : BaseControl, IControlXml
	{
		/// <summary>
		/// Thumbnail size in pixels. It is used for the ImageList, the blank bitmaps, the border
		/// drawing and the cached frame's file name.
		/// </summary>
		private int width = 240;
		private int height = 180;

		/// <summary>
		/// Raised after every attribute edit and every forwarded capture change. Callers invoke it
		/// without a null check.
		/// </summary>
		public event VideoChangedEventHandler VideoChanged;

		private Panel panelCalibration;
		private GroupBox grpVideosCalibration;
		private Splitter splitter1;
		private Panel panelActivity;
		private GroupBox grpVideosActivity;
		private ContextMenu menuCalibrationVideos;
		private MenuItem mnuCalibrationPlay;
		private MenuItem mnuCalibrationChange;
		private CaptureActivity ctrlCaptureActivityVideos;
		private ContextMenu menuActivityVideos;
		private MenuItem mnuActivityPlay;
		private MenuItem menuItem3;
		private OpenFileDialog openFileDialog;
		private MenuItem menuItem1;
		private MenuItem menuItem4;
		private Label lblCalibration;
		private ListView listVideosCalibration;
		private Label lblActivity;
		private ListView listVideosActivity;
		private MenuItem mnuActivityStrobe;
		private MenuItem menuItem5;
		private MenuItem mnuActivityView;
		private MenuItem mnuCalibrationCopy;
		private MenuItem mnuCalibrationPaste;
		private MenuItem mnuCalibrationProperties;
		private MenuItem mnuSep;
		private MenuItem mnuCalibrationClear;
		private CaptureCalibration ctrlCaptureCalibrationVideos;
		private MenuItem mnuActivitySelect;
		private MenuItem mnuActivityProperties;
		private MenuItem menuItem2;
		private MenuItem mnuActivityClear;
		private System.ComponentModel.IContainer components = null;

		public CaptureVideos()
		{
			InitializeComponent();
			InitializeControls();
		}

		private string filter = "";

		private void InitializeControls()
		{
			// Double-clicking an item runs the same handler as the Play menu item for that list.
			this.listVideosCalibration.DoubleClick += new EventHandler(mnuCalibrationPlay_Click);
			this.listVideosActivity.DoubleClick += new EventHandler(mnuActivityPlay_Click);
			// Both capture controls report through OnCapture, which re-raises this control's own
			// VideoChanged with the original sender.
			this.ctrlCaptureCalibrationVideos.VideoChanged += new VideoChangedEventHandler(this.OnCapture);
			this.ctrlCaptureActivityVideos.VideoChanged += new VideoChangedEventHandler(this.OnCapture);
			// Subscribing here means VideoChanged always has at least one handler. Without it, the
			// direct invocations in the menu handlers would throw when nobody else had subscribed.
			this.VideoChanged += new VideoChangedEventHandler(this.OnVideoChanged);
		}

		#region IControlXml Members

		private XmlElement xmlElement;

		public XmlElement XmlElement
		{
			get { return xmlElement; }
			// Assigning the element reloads immediately. The two capture controls then hold the
			// same element instance as this control, not copies.
			set
			{ 
				this.xmlElement = value; 
				this.LoadFromXml();
			}
		}

		public string Filter
		{
			get { return filter; }
			set { filter = value; }
		}

		public void LoadFromXml()
		{
			this.ctrlCaptureCalibrationVideos.XmlElement = this.XmlElement;
			this.ctrlCaptureActivityVideos.XmlElement = this.XmlElement;
		}
		public void SaveToXml()
		{
		}

		#endregion

		/// <summary>
		/// Both lists are rebuilt from the element's current attributes before the base refresh
		/// repaints.
		/// </summary>
		public override void Refresh()
		{
			Global.Trace(this, "Refresh Videos");
			this.RefreshVideos(listVideosCalibration, "calvideo");
			this.RefreshVideos(listVideosActivity, "video");
			base.Refresh();
		}

		/// <summary>
		/// Clears the list and builds one item per p:view child, reading the file path from the
		/// given attribute. A fresh ImageList is filled in the same order, so each item's
		/// ImageIndex matches its image's position.
		/// </summary>
		private void RefreshVideos(ListView lv, string attribute)
		{
			lv.Items.Clear();
			ImageList il = new ImageList();
			il.ColorDepth = ColorDepth.Depth24Bit;
			il.ImageSize = new Size(width, height);
			int index = 0;

			XPathNodeIterator iterator = XmlProcessor.GetXPathNodeIterator(this.XmlElement, "child::p:view");
			while(iterator.MoveNext())
			{
				XmlElement xmlElement = (XmlElement)((IHasXmlNode)iterator.Current).GetNode();
				string filename = xmlElement.GetAttribute(attribute);
				string name = xmlElement.GetAttribute("name");
				// This blank bitmap stays as the thumbnail when the file is missing or frame
				// extraction fails.
				Bitmap bitmap = new Bitmap(width, height);
				if (File.Exists(filename))
				{
					FileInfo info = new FileInfo(filename);

					// Thumbnails are cached beside the video, e.g. "run.avi" becomes
					// "run.frame0.240x180.jpg". Only the final extension of the file name is
					// swapped, or appended if there is none. Changing width or
					// height yields a new cache name rather than reusing an old size.
					string framename = Path.ChangeExtension(info.FullName, string.Format(".frame{0}.{1}x{2}.jpg", 0, width, height));
					// Any failure while extracting or loading the frame is only traced. The item
					// is still listed, with the blank thumbnail.
					try
					{
						if (!File.Exists(framename))
						{
							VideoProcessor videoProcessor = new VideoProcessor();
							Bitmap frame = videoProcessor.GetDeinterlacedFrame(filename, 0, new Size(width, height));
							frame.Save(framename, System.Drawing.Imaging.ImageFormat.Jpeg);
						}
						bitmap = new Bitmap(framename);
					}
					catch(Exception e)
					{
						Global.Trace(e);
					}

					// The label gains the file's creation time and, on a second line, its bare
					// name. For example, "Front" becomes "Front - <time>" followed by a line
					// "run.avi".
					name += " - " + info.CreationTime.ToString();
					name += Environment.NewLine + info.Name;
				}
				else
				{
					name += " - Not Available";
				}

				// Draws a one-pixel ControlDark frame. With 240x180 that covers rows 0 and 179 and
				// columns 0 and 239.
				for(int x=0; x<width; x++)
				{
					bitmap.SetPixel(x, 0, SystemColors.ControlDark);
					bitmap.SetPixel(x, height-1, SystemColors.ControlDark);
				}
				for(int y=0; y<height; y++)
				{
					bitmap.SetPixel(0, y, SystemColors.ControlDark);
					bitmap.SetPixel(width-1, y, SystemColors.ControlDark);
				}
				il.Images.Add(bitmap);

				// Each item carries its view element, so the menu handlers can edit the attributes
				// without searching the XML again.
				ListViewItem lvi = new ListViewItem(name);
				lvi.XmlElement = xmlElement;
				lvi.ImageIndex = index;
				lv.Items.Add(lvi);
				index++;
			}

			// The image list is attached only after every item has been added.
			lv.LargeImageList = il;
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null)
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Private Methods

		private void InitializeComponent()
		{
			this.panelCalibration = new Panel();
			this.grpVideosCalibration = new GroupBox();
			this.listVideosCalibration = new ListView();
			this.menuCalibrationVideos = new System.Windows.Forms.ContextMenu();
			this.mnuCalibrationChange = new System.Windows.Forms.MenuItem();
			this.mnuCalibrationPlay = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.mnuCalibrationCopy = new System.Windows.Forms.MenuItem();
			this.mnuCalibrationPaste = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.mnuCalibrationProperties = new System.Windows.Forms.MenuItem();
			this.lblCalibration = new Label();
			this.ctrlCaptureCalibrationVideos = new com.taldaza.Wizard.Controls.CaptureCalibration();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panelActivity = new Panel();
			this.grpVideosActivity = new GroupBox();
			this.listVideosActivity = new ListView();
			this.menuActivityVideos = new System.Windows.Forms.ContextMenu();
			this.mnuActivitySelect = new System.Windows.Forms.MenuItem();
			this.mnuActivityPlay = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.mnuActivityStrobe = new System.Windows.Forms.MenuItem();
			this.mnuActivityView = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.mnuActivityProperties = new System.Windows.Forms.MenuItem();
			this.lblActivity = new Label();
			this.ctrlCaptureActivityVideos = new com.taldaza.Wizard.Controls.CaptureActivity();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.mnuSep = new System.Windows.Forms.MenuItem();
			this.mnuCalibrationClear = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.mnuActivityClear = new System.Windows.Forms.MenuItem();
			this.panelCalibration.SuspendLayout();
			this.grpVideosCalibration.SuspendLayout();
			this.panelActivity.SuspendLayout();
			this.grpVideosActivity.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelCalibration
			// 
			this.panelCalibration.AutoScroll = true;
			this.panelCalibration.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panelCalibration.Controls.Add(this.grpVideosCalibration);
			this.panelCalibration.Controls.Add(this.ctrlCaptureCalibrationVideos);
			this.panelCalibration.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelCalibration.DockPadding.All = 4;
			this.panelCalibration.Location = new System.Drawing.Point(0, 0);
			this.panelCalibration.Name = "panelCalibration";
			this.panelCalibration.Size = new System.Drawing.Size(320, 480);
			this.panelCalibration.TabIndex = 1;
			// 
			// grpVideosCalibration
			// 
			this.grpVideosCalibration.Controls.Add(this.listVideosCalibration);
			this.grpVideosCalibration.Controls.Add(this.lblCalibration);
			this.grpVideosCalibration.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grpVideosCalibration.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpVideosCalibration.Location = new System.Drawing.Point(4, 4);
			this.grpVideosCalibration.Name = "grpVideosCalibration";
			this.grpVideosCalibration.Size = new System.Drawing.Size(312, 352);
			this.grpVideosCalibration.TabIndex = 2;
			this.grpVideosCalibration.TabStop = false;
			this.grpVideosCalibration.Text = "Calibration video(s)";
			// 
			// listVideosCalibration
			// 
			this.listVideosCalibration.AllowColumnReorder = true;
			this.listVideosCalibration.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.listVideosCalibration.ContextMenu = this.menuCalibrationVideos;
			this.listVideosCalibration.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listVideosCalibration.FullRowSelect = true;
			this.listVideosCalibration.HideSelection = false;
			this.listVideosCalibration.Location = new System.Drawing.Point(3, 48);
			this.listVideosCalibration.MultiSelect = false;
			this.listVideosCalibration.Name = "listVideosCalibration";
			this.listVideosCalibration.Size = new System.Drawing.Size(306, 301);
			this.listVideosCalibration.SortHeader = true;
			this.listVideosCalibration.TabIndex = 1;
			// 
			// menuCalibrationVideos
			// 
			this.menuCalibrationVideos.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                                  this.mnuCalibrationPlay,
                                                                                                  this.mnuSep,
                                                                                                  this.mnuCalibrationChange,
                                                                                                  this.mnuCalibrationClear,
                                                                                                  this.menuItem4,
                                                                                                  this.mnuCalibrationCopy,
                                                                                                  this.mnuCalibrationPaste,
                                                                                                  this.menuItem1,
                                                                                                  this.mnuCalibrationProperties});
            // 
			// mnuCalibrationChange
			// 
			this.mnuCalibrationChange.Index = 2;
			this.mnuCalibrationChange.Text = "Select...";
			this.mnuCalibrationChange.Click += new System.EventHandler(this.mnuCalibrationChange_Click);
			// 
			// mnuCalibrationPlay
			// 
			this.mnuCalibrationPlay.DefaultItem = true;
			this.mnuCalibrationPlay.Index = 0;
			this.mnuCalibrationPlay.Text = "Play...";
			this.mnuCalibrationPlay.Click += new System.EventHandler(this.mnuCalibrationPlay_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 4;
			this.menuItem4.Text = "-";
			// 
			// mnuCalibrationCopy
			// 
			this.mnuCalibrationCopy.Index = 5;
			this.mnuCalibrationCopy.Text = "Copy";
			this.mnuCalibrationCopy.Click += new System.EventHandler(this.mnuCalibrationSave_Click);
			// 
			// mnuCalibrationPaste
			// 
			this.mnuCalibrationPaste.Index = 6;
			this.mnuCalibrationPaste.Text = "Paste";
			this.mnuCalibrationPaste.Click += new System.EventHandler(this.mnuCalibrationReset_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 7;
			this.menuItem1.Text = "-";
			// 
			// mnuCalibrationProperties
			// 
			this.mnuCalibrationProperties.Index = 8;
			this.mnuCalibrationProperties.Text = "Properties...";
			this.mnuCalibrationProperties.Click += new System.EventHandler(this.mnuCalibrationEdit_Click);
			// 
			// lblCalibration
			// 
			this.lblCalibration.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblCalibration.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblCalibration.Location = new System.Drawing.Point(3, 16);
			this.lblCalibration.Name = "lblCalibration";
			this.lblCalibration.Size = new System.Drawing.Size(306, 32);
			this.lblCalibration.TabIndex = 0;
			this.lblCalibration.Text = "Video(s)";
			// 
			// ctrlCaptureCalibrationVideos
			// 
			this.ctrlCaptureCalibrationVideos.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.ctrlCaptureCalibrationVideos.Filter = "";
			this.ctrlCaptureCalibrationVideos.HelpTopic = null;
			this.ctrlCaptureCalibrationVideos.IsDirty = false;
			this.ctrlCaptureCalibrationVideos.Location = new System.Drawing.Point(4, 356);
			this.ctrlCaptureCalibrationVideos.Name = "ctrlCaptureCalibrationVideos";
			this.ctrlCaptureCalibrationVideos.ShowGradient = false;
			this.ctrlCaptureCalibrationVideos.Size = new System.Drawing.Size(312, 120);
			this.ctrlCaptureCalibrationVideos.TabIndex = 0;
			this.ctrlCaptureCalibrationVideos.XmlElement = null;
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(320, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 480);
			this.splitter1.TabIndex = 2;
			this.splitter1.TabStop = false;
			// 
			// panelActivity
			// 
			this.panelActivity.AutoScroll = true;
			this.panelActivity.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panelActivity.Controls.Add(this.grpVideosActivity);
			this.panelActivity.Controls.Add(this.ctrlCaptureActivityVideos);
			this.panelActivity.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelActivity.DockPadding.All = 4;
			this.panelActivity.Location = new System.Drawing.Point(323, 0);
			this.panelActivity.Name = "panelActivity";
			this.panelActivity.Size = new System.Drawing.Size(317, 480);
			this.panelActivity.TabIndex = 3;
			// 
			// grpVideosActivity
			// 
			this.grpVideosActivity.Controls.Add(this.listVideosActivity);
			this.grpVideosActivity.Controls.Add(this.lblActivity);
			this.grpVideosActivity.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grpVideosActivity.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpVideosActivity.Location = new System.Drawing.Point(4, 4);
			this.grpVideosActivity.Name = "grpVideosActivity";
			this.grpVideosActivity.Size = new System.Drawing.Size(309, 352);
			this.grpVideosActivity.TabIndex = 3;
			this.grpVideosActivity.TabStop = false;
			this.grpVideosActivity.Text = "Activity videos(s)";
			// 
			// listVideosActivity
			// 
			this.listVideosActivity.AllowColumnReorder = true;
			this.listVideosActivity.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.listVideosActivity.ContextMenu = this.menuActivityVideos;
			this.listVideosActivity.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listVideosActivity.FullRowSelect = true;
			this.listVideosActivity.HideSelection = false;
			this.listVideosActivity.Location = new System.Drawing.Point(3, 48);
			this.listVideosActivity.MultiSelect = false;
			this.listVideosActivity.Name = "listVideosActivity";
			this.listVideosActivity.Size = new System.Drawing.Size(303, 301);
			this.listVideosActivity.SortHeader = true;
			this.listVideosActivity.TabIndex = 2;
			// 
			// menuActivityVideos
			// 
			this.menuActivityVideos.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                                this.mnuActivityPlay,
                                                                                                this.menuItem2,
                                                                                                this.mnuActivitySelect,
                                                                                                this.mnuActivityClear,
                                                                                                this.menuItem5,
                                                                                                this.mnuActivityStrobe,
                                                                                                this.mnuActivityView,
                                                                                                this.menuItem3,
                                                                                                this.mnuActivityProperties});
            // 
			// mnuActivitySelect
			// 
			this.mnuActivitySelect.Index = 2;
			this.mnuActivitySelect.Text = "Select...";
			this.mnuActivitySelect.Click += new System.EventHandler(this.mnuActivityChange_Click);
			// 
			// mnuActivityPlay
			// 
			this.mnuActivityPlay.DefaultItem = true;
			this.mnuActivityPlay.Index = 0;
			this.mnuActivityPlay.Text = "Play...";
			this.mnuActivityPlay.Click += new System.EventHandler(this.mnuActivityPlay_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 4;
			this.menuItem5.Text = "-";
			// 
			// mnuActivityStrobe
			// 
			this.mnuActivityStrobe.Index = 5;
			this.mnuActivityStrobe.Text = "Strobe...";
			this.mnuActivityStrobe.Click += new System.EventHandler(this.mnuActivityStrobe_Click);
			// 
			// mnuActivityView
			// 
			this.mnuActivityView.Index = 6;
			this.mnuActivityView.Text = "View...";
			this.mnuActivityView.Click += new System.EventHandler(this.mnuActivityView_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 7;
			this.menuItem3.Text = "-";
			// 
			// mnuActivityProperties
			// 
			this.mnuActivityProperties.Index = 8;
			this.mnuActivityProperties.Text = "Properties...";
			this.mnuActivityProperties.Click += new System.EventHandler(this.mnuActivityEdit_Click);
			// 
			// lblActivity
			// 
			this.lblActivity.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblActivity.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblActivity.Location = new System.Drawing.Point(3, 16);
			this.lblActivity.Name = "lblActivity";
			this.lblActivity.Size = new System.Drawing.Size(303, 32);
			this.lblActivity.TabIndex = 0;
			this.lblActivity.Text = "Video(s)";
			// 
			// ctrlCaptureActivityVideos
			// 
			this.ctrlCaptureActivityVideos.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.ctrlCaptureActivityVideos.Filter = "";
			this.ctrlCaptureActivityVideos.HelpTopic = null;
			this.ctrlCaptureActivityVideos.IsDirty = false;
			this.ctrlCaptureActivityVideos.Location = new System.Drawing.Point(4, 356);
			this.ctrlCaptureActivityVideos.Name = "ctrlCaptureActivityVideos";
			this.ctrlCaptureActivityVideos.ShowGradient = false;
			this.ctrlCaptureActivityVideos.Size = new System.Drawing.Size(309, 120);
			this.ctrlCaptureActivityVideos.TabIndex = 0;
			this.ctrlCaptureActivityVideos.XmlElement = null;
			// 
			// openFileDialog
			// 
			this.openFileDialog.Filter = "All videos (*.mpg;*.mpeg;*.avi;*.wmv)|*.mpg;*.mpeg;*.avi;*.wmv";
			// 
			// mnuSep
			// 
			this.mnuSep.Index = 1;
			this.mnuSep.Text = "-";
			// 
			// mnuCalibrationClear
			// 
			this.mnuCalibrationClear.Index = 3;
			this.mnuCalibrationClear.Text = "Clear";
			this.mnuCalibrationClear.Click += new System.EventHandler(this.mnuCalibrationClear_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 1;
			this.menuItem2.Text = "-";
			// 
			// mnuActivityClear
			// 
			this.mnuActivityClear.Index = 3;
			this.mnuActivityClear.Text = "Clear";
			this.mnuActivityClear.Click += new System.EventHandler(this.mnuActivityClear_Click);
			// 
			// CaptureVideos
			// 
			this.Controls.Add(this.panelActivity);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.panelCalibration);
			this.Name = "CaptureVideos";
			this.Size = new System.Drawing.Size(640, 480);
			this.panelCalibration.ResumeLayout(false);
			this.grpVideosCalibration.ResumeLayout(false);
			this.panelActivity.ResumeLayout(false);
			this.grpVideosActivity.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Plays the selected calibration video by passing only its file name. A missing file gives
		/// a message instead.
		/// </summary>
		private void mnuCalibrationPlay_Click(object sender, EventArgs e)
		{
			if(this.listVideosCalibration.SelectedItems.Count > 0)
			{
				ListViewItem lvi = (ListViewItem) this.listVideosCalibration.SelectedItems[0];
				XmlElement xmlElement = lvi.XmlElement;

				string filename = xmlElement.GetAttribute("calvideo");
				if (File.Exists(filename))
				{
					FormAudioVideoPlayer form = new FormAudioVideoPlayer(filename);
					Global.ShowForm(form);
				}
				else
				{
					Global.ShowMessage(string.Format("Video \"{0}\" is currently not available.", filename));
				}
			}
		}

		/// <summary>
		/// Removes the attribute entirely. On the next refresh the item is labelled "Not
		/// Available".
		/// </summary>
		private void mnuCalibrationClear_Click(object sender, EventArgs e)
		{
			if(this.listVideosCalibration.SelectedItems.Count > 0)
			{
				ListViewItem lvi = (ListViewItem) this.listVideosCalibration.SelectedItems[0];
				XmlElement xmlElement = lvi.XmlElement;
				xmlElement.RemoveAttribute("calvideo");
				this.VideoChanged(sender, e);
			}
		}

		/// <summary>
		/// The title is set first. Because &amp;&amp; short-circuits, the dialog opens only when an
		/// item is selected, and the attribute changes only when the user confirms.
		/// </summary>
		private void mnuCalibrationChange_Click(object sender, System.EventArgs e)
		{
			this.openFileDialog.Title = "Select calibration video";
			if(this.listVideosCalibration.SelectedItems.Count > 0 && this.openFileDialog.ShowDialog() == DialogResult.OK)
			{
				ListViewItem lvi = (ListViewItem) this.listVideosCalibration.SelectedItems[0];
				XmlElement xmlElement = lvi.XmlElement;
				xmlElement.SetAttribute("calvideo", this.openFileDialog.FileName);
				this.VideoChanged(sender, e);
			}
		}

		/// <summary>
		/// VideoChanged is raised after the dialog closes, whatever the dialog returned.
		/// </summary>
		private void mnuCalibrationEdit_Click(object sender, EventArgs e)
		{
			if(this.listVideosCalibration.SelectedItems.Count == 0)
				return;
			ListViewItem lvi = (ListViewItem) this.listVideosCalibration.SelectedItems[0];
			XmlElement xmlElement =  lvi.XmlElement;
			FormEditElement form = new FormEditElement(xmlElement);
			Global.ShowFormDialog(form);
			this.VideoChanged(sender, e);
		}

		/// <summary>
		/// Unlike the calibration player, this player receives the whole view element rather than
		/// just the file name.
		/// </summary>
		private void mnuActivityPlay_Click(object sender, EventArgs e)
		{
			if(this.listVideosActivity.SelectedItems.Count > 0)
			{
				ListViewItem lvi = (ListViewItem) this.listVideosActivity.SelectedItems[0];
				XmlElement xmlElement = lvi.XmlElement;

				string filename = xmlElement.GetAttribute("video");
				if (File.Exists(filename))
				{
					FormAudioVideoPlayer form = new FormAudioVideoPlayer(xmlElement);
					Global.ShowForm(form);
				}
				else
				{
					Global.ShowMessage(string.Format("Video \"{0}\" is currently not available.", filename));
				}
			}
		}

		private void mnuActivityClear_Click(object sender, EventArgs e)
		{
			if(this.listVideosActivity.SelectedItems.Count > 0)
			{
				ListViewItem lvi = (ListViewItem) this.listVideosActivity.SelectedItems[0];
				XmlElement xmlElement = lvi.XmlElement;
				xmlElement.RemoveAttribute("video");
				this.VideoChanged(sender, e);
			}
		}

		/// <summary>
		/// Strobe and View open forms on the element but do not raise VideoChanged.
		/// </summary>
		private void mnuActivityStrobe_Click(object sender, EventArgs e)
		{
			if(this.listVideosActivity.SelectedItems.Count > 0)
			{
				ListViewItem lvi = (ListViewItem) this.listVideosActivity.SelectedItems[0];
				XmlElement xmlElement = lvi.XmlElement;
				FormStrobeImage form = new FormStrobeImage(xmlElement);
				Global.ShowForm(form);
			}
		}

		private void mnuActivityView_Click(object sender, EventArgs e)
		{
			if(this.listVideosActivity.SelectedItems.Count > 0)
			{
				ListViewItem lvi = (ListViewItem) this.listVideosActivity.SelectedItems[0];
				XmlElement xmlElement = lvi.XmlElement;
				FormView form = new FormView(xmlElement);
				Global.ShowForm(form);
			}
		}

		private void mnuActivityChange_Click(object sender, System.EventArgs e)
		{
			this.openFileDialog.Title = "Select activity video";
			if(this.listVideosActivity.SelectedItems.Count > 0 && this.openFileDialog.ShowDialog() == DialogResult.OK)
			{
				ListViewItem lvi = (ListViewItem) this.listVideosActivity.SelectedItems[0];
				XmlElement xmlElement = lvi.XmlElement;				
				xmlElement.SetAttribute("video", this.openFileDialog.FileName);
				this.VideoChanged(sender, e);
			}
		}

		private void mnuActivityEdit_Click(object sender, EventArgs e)
		{
			if(this.listVideosActivity.SelectedItems.Count == 0)
				return;
			ListViewItem lvi = (ListViewItem) this.listVideosActivity.SelectedItems[0];
			XmlElement xmlElement =  lvi.XmlElement;
			FormEditElement form = new FormEditElement(xmlElement);
			Global.ShowFormDialog(form);
			this.VideoChanged(sender, e);
		}

		/// <summary>
		/// Bound to the Copy item. It stores the selected calvideo path in an app setting keyed by
		/// the view's camera attribute. For example, camera "2" gives the key
		/// "LastCalibrationVideo2". A missing calvideo is stored as an empty string.
		/// </summary>
		private void mnuCalibrationSave_Click(object sender, System.EventArgs e)
		{
			if(this.listVideosCalibration.SelectedItems.Count > 0)
			{
				ListViewItem lvi = (ListViewItem) this.listVideosCalibration.SelectedItems[0];
				XmlElement xmlElement = lvi.XmlElement;
				string setting = "LastCalibrationVideo" + xmlElement.GetAttribute("camera");
				Global.SetAppSetting(setting, xmlElement.GetAttribute("calvideo"));
			}
		}

		/// <summary>
		/// Bound to the Paste item. It reads the key for this view's camera, so only a path copied
		/// from a view with the same camera value comes back.
		/// </summary>
		private void mnuCalibrationReset_Click(object sender, System.EventArgs e)
		{
			if(this.listVideosCalibration.SelectedItems.Count > 0)
			{
				ListViewItem lvi = (ListViewItem) this.listVideosCalibration.SelectedItems[0];
				XmlElement xmlElement = lvi.XmlElement;
				string setting = "LastCalibrationVideo" + xmlElement.GetAttribute("camera");
				xmlElement.SetAttribute("calvideo", Global.GetAppSetting(setting));
				this.VideoChanged(sender, e);
			}
		}

		#endregion

		#region Event Handlers

		private void OnCapture(object sender, EventArgs e)
		{
			this.VideoChanged(sender, e);
		}

		private void OnVideoChanged(object sender, EventArgs e)
		{
		}
		#endregion
	}
}
