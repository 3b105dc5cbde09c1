/*
 * Hosts playback of a timeline object in a form with a toolbar, menu, trackbar and status bar.
 * Either Play overload disposes any previous com.taldaza.Common.TimeLine and builds a new one that
 * renders into this form. It then sizes the trackbar to the timeline's duration and refreshes the
 * controls through UpdateGUI. Toolbar buttons, menu items and trackbar drags all act on the same
 * timeline field and then call UpdateGUI. Window messages with id 0x8001 are forwarded to
 * timeline.OnGraphNotify. The field stays null until the first Play, which the menu, trackbar,
 * resize and message handlers check before use.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using System.Xml;

 
namespace com.taldaza.Wizard.Forms
{
	public class FormTimeline : com.taldaza.Wizard.Forms.Form
	{
		/// <summary>
		/// The single live timeline; it is disposed and replaced on every Play and disposed again
		/// with the form.
		/// </summary>
		private com.taldaza.Common.TimeLine timeline = null;

		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.ToolBarButton cmdPlay;
		private System.Windows.Forms.ToolBarButton cmdStop;
		private System.Windows.Forms.ToolBarButton cmdPrevious;
		private System.Windows.Forms.ToolBarButton cmdNext;
		private System.Windows.Forms.StatusBar statusBar1;
		private System.Windows.Forms.StatusBarPanel statusBarPanel1;
		private System.Windows.Forms.StatusBarPanel statusBarPanel2;
		private System.Windows.Forms.StatusBarPanel statusBarPanel3;
		private System.Windows.Forms.TrackBar trackBar1;
		private System.Windows.Forms.MenuItem mnuControl;
		private System.Windows.Forms.MenuItem mnuControlPlay;
		private System.Windows.Forms.MenuItem mnuControlStop;
		private System.Windows.Forms.MenuItem mnuControlPause;
		private System.Windows.Forms.MenuItem mnuControlRepeat;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.ToolBarButton cmdExport;
		private System.Windows.Forms.SaveFileDialog saveFileDialog;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormTimeline()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// This must follow InitializeComponent, because the toolbar and its buttons only exist
			// once that has created them.
			toolBar1.ImageList	= Global.IconFactory.GetGeneralImageList();
			cmdPlay.ImageIndex	= Global.IconFactory.GetGeneralImageIndex("play");
			cmdStop.ImageIndex	= Global.IconFactory.GetGeneralImageIndex("stop");
			cmdPrevious.ImageIndex= Global.IconFactory.GetGeneralImageIndex("previous");
			cmdNext.ImageIndex	= Global.IconFactory.GetGeneralImageIndex("next");
		}

		public void Play(XmlElement xmlDortebex3d, string xsltfile)
		{
			this.Cursor		= Cursors.WaitCursor;
			this.Text		= "Timeline - " + xmlDortebex3d.GetAttribute("id");

			// Disposing first keeps at most one timeline alive when Play is called again on the
			// same form.
			if (timeline != null) timeline.Dispose();
			timeline		= new com.taldaza.Common.TimeLine();
			timeline.Play(this, xmlDortebex3d, xsltfile);

			// The trackbar counts in hundredths of Duration: a Duration of 12.5 gives Maximum
			// 1250, and trackBar1_Scroll divides Value by 100 to get back to a position.
			trackBar1.Maximum	= (int) (timeline.Duration * 100);

			UpdateGUI();

			this.Cursor		= Cursors.Default;
		}

		/// <summary>
		/// Follows the same sequence as the XML overload, but loads from a file name and leaves the
		/// window title unchanged.
		/// </summary>
		public void Play(string xtlfilename)
		{
			this.Cursor		= Cursors.WaitCursor;
			
			if (timeline != null) timeline.Dispose();
			timeline		= new com.taldaza.Common.TimeLine();
			timeline.Play(this, xtlfilename);

			trackBar1.Maximum	= (int) (timeline.Duration * 100);
			UpdateGUI();

			this.Cursor		= Cursors.Default;
		}

		public void SetVideoSize(int width, int height)
		{
			// When the size actually changes, OnResize runs and passes the new video area on to
			// the timeline.
			ClientSize = new Size(width, height);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);

			if (timeline != null)
			{
				// code for changing the video window sizes
				int nWidth = this.ClientRectangle.Width;
				// The video area ends where the trackbar begins, so it spans the full client width
				// and everything above the docked trackbar.
				int nHeight = this.trackBar1.Top;

				timeline.Resize(nWidth, nHeight);
			}
		}

		
		#region Overrides

		/// <summary>
		/// Messages with this id are consumed here and never reach base.WndProc, even before any
		/// timeline exists.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			// if we have some event from the graph, let it know
			if (m.Msg == 0x8001)
			{
				if (timeline != null)
				{
					timeline.OnGraphNotify();
					// Handling the notification can change the play state, so the controls are
					// refreshed afterwards.
					UpdateGUI();
				}
				return;
			}

			base.WndProc(ref m);
		}
		
		protected override void Dispose( bool disposing )
		{
			this.Cursor = Cursors.WaitCursor;
         
			// if the player exists get rid of it
			if( disposing) 
			{
				if (timeline != null)
				{
					timeline.Dispose();
				}
   
				if (components != null) 
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}

		#endregion Overrides		

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormTimeline));
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.mnuControl = new System.Windows.Forms.MenuItem();
			this.mnuControlPlay = new System.Windows.Forms.MenuItem();
			this.mnuControlPause = new System.Windows.Forms.MenuItem();
			this.mnuControlStop = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.mnuControlRepeat = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.cmdPlay = new System.Windows.Forms.ToolBarButton();
			this.cmdStop = new System.Windows.Forms.ToolBarButton();
			this.cmdPrevious = new System.Windows.Forms.ToolBarButton();
			this.cmdNext = new System.Windows.Forms.ToolBarButton();
			this.cmdExport = new System.Windows.Forms.ToolBarButton();
			this.statusBar1 = new System.Windows.Forms.StatusBar();
			this.statusBarPanel1 = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanel2 = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanel3 = new System.Windows.Forms.StatusBarPanel();
			this.trackBar1 = new System.Windows.Forms.TrackBar();
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mnuControl});
			// 
			// mnuControl
			// 
			this.mnuControl.Index = 0;
			this.mnuControl.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.mnuControlPlay,
																					   this.mnuControlPause,
																					   this.mnuControlStop,
																					   this.menuItem8,
																					   this.mnuControlRepeat});
			this.mnuControl.MergeOrder = 11;
			this.mnuControl.Text = "Control";
			// 
			// mnuControlPlay
			// 
			this.mnuControlPlay.Index = 0;
			this.mnuControlPlay.Text = "Play";
			this.mnuControlPlay.Click += new System.EventHandler(this.mnuControlPlay_Click);
			// 
			// mnuControlPause
			// 
			this.mnuControlPause.Index = 1;
			this.mnuControlPause.Text = "Pause";
			this.mnuControlPause.Click += new System.EventHandler(this.mnuControlPause_Click);
			// 
			// mnuControlStop
			// 
			this.mnuControlStop.Index = 2;
			this.mnuControlStop.Text = "Stop";
			this.mnuControlStop.Click += new System.EventHandler(this.mnuControlStop_Click);
			// 
			// menuItem8
			// 
			this.menuItem8.Index = 3;
			this.menuItem8.Text = "-";
			// 
			// mnuControlRepeat
			// 
			this.mnuControlRepeat.Checked = true;
			this.mnuControlRepeat.Index = 4;
			this.mnuControlRepeat.Text = "Repeat";
			this.mnuControlRepeat.Click += new System.EventHandler(this.mnuControlRepeat_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = -1;
			this.menuItem2.Text = "Play";
			// 
			// menuItem3
			// 
			this.menuItem3.Index = -1;
			this.menuItem3.Text = "";
			// 
			// toolBar1
			// 
			this.toolBar1.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						this.cmdPlay,
																						this.cmdStop,
																						this.cmdPrevious,
																						this.cmdNext,
																						this.cmdExport});
			this.toolBar1.Divider = false;
			this.toolBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.toolBar1.DropDownArrows = true;
			this.toolBar1.Location = new System.Drawing.Point(0, 257);
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.ShowToolTips = true;
			this.toolBar1.Size = new System.Drawing.Size(412, 26);
			this.toolBar1.TabIndex = 16;
			this.toolBar1.TextAlign = System.Windows.Forms.ToolBarTextAlign.Right;
			this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
			// 
			// cmdPlay
			// 
			this.cmdPlay.ToolTipText = "Play";
			// 
			// cmdStop
			// 
			this.cmdStop.ToolTipText = "Stop";
			// 
			// cmdPrevious
			// 
			this.cmdPrevious.ToolTipText = "Previous";
			// 
			// cmdNext
			// 
			this.cmdNext.ToolTipText = "Next";
			// 
			// cmdExport
			// 
			this.cmdExport.Text = "Save...";
			this.cmdExport.ToolTipText = "Save timeline to video file...";
			// 
			// statusBar1
			// 
			this.statusBar1.Location = new System.Drawing.Point(0, 283);
			this.statusBar1.Name = "statusBar1";
			this.statusBar1.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																						  this.statusBarPanel1,
																						  this.statusBarPanel2,
																						  this.statusBarPanel3});
			this.statusBar1.ShowPanels = true;
			this.statusBar1.Size = new System.Drawing.Size(412, 22);
			this.statusBar1.TabIndex = 15;
			this.statusBar1.Text = "statusBar1";
			// 
			// statusBarPanel1
			// 
			this.statusBarPanel1.Width = 60;
			// 
			// statusBarPanel3
			// 
			this.statusBarPanel3.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.statusBarPanel3.Width = 236;
			// 
			// trackBar1
			// 
			this.trackBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.trackBar1.Location = new System.Drawing.Point(0, 228);
			this.trackBar1.Maximum = 30;
			this.trackBar1.Name = "trackBar1";
			this.trackBar1.Size = new System.Drawing.Size(416, 45);
			this.trackBar1.TabIndex = 17;
			this.trackBar1.TickStyle = System.Windows.Forms.TickStyle.None;
			this.trackBar1.Scroll += new System.EventHandler(this.trackBar1_Scroll);
			// 
			// saveFileDialog
			// 
			this.saveFileDialog.DefaultExt = "avi";
			this.saveFileDialog.Filter = "AVI video files|*.avi";
			this.saveFileDialog.Title = "Export timeline to video file";
			// 
			// FormTimeline
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(412, 305);
			this.Controls.Add(this.toolBar1);
			this.Controls.Add(this.statusBar1);
			this.Controls.Add(this.trackBar1);
			this.HelpTopic = "gui/FormTimeline.html";
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu1;
			this.Name = "FormTimeline";
			this.Text = "Timeline";
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Exceptions from any button, an export failure included, go to Global.Trace instead
			// of escaping the event handler.
			try
			{
				if (e.Button == cmdPlay)
				{
					timeline.PlayPause();
				}

				if (e.Button == cmdStop)
				{
					timeline.Stop();
				}

				if (e.Button == cmdPrevious)
				{
					// Previous rewinds to position 0.0 without changing the play state.
					timeline.CurrentPosition = 0.0;
				}
		
				if (e.Button == cmdExport)
				{
					ExportTimeline();
				}

				UpdateGUI();
			}
			catch (Exception ex)
			{
				Global.Trace(ex);
			}
		}

		private void ExportTimeline()
		{
			// Playback is stopped before the dialog opens, and the suggested file name is reset on
			// every export.
			timeline.Stop();

			saveFileDialog.FileName = "_awtimeline.avi";

			if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				// Repaints the main window so it is drawn before timeline.Export runs.
				Global.FormMain.Refresh();
				String filename = saveFileDialog.FileName;

				timeline.Export(filename);
				
				// This is reached only when Export returns normally; if it throws, the message is
				// skipped and the exception reaches toolBar1_ButtonClick's catch.
				Global.ShowMessage("Succesfully exported video timeline to " + filename);
			}
		}

		/// <summary>
		/// The three state checks are independent: if more than one flag were true the last block
		/// would win, and if none is true the controls keep their previous state. cmdNext is
		/// disabled on every call.
		/// </summary>
		private void UpdateGUI()
		{
			if (timeline == null) return;

			cmdNext.Enabled = false;

			if (timeline.IsPlaying)
			{
				cmdPlay.ImageIndex	= Global.IconFactory.GetGeneralImageIndex("pause");
				cmdPlay.ToolTipText	= "Pause";
				cmdStop.Enabled		= true;
				cmdPrevious.Enabled	= true;
				mnuControlPlay.Enabled	= false;
				mnuControlPause.Enabled = true;
				mnuControlStop.Enabled  = true;
			}
			if (timeline.IsPaused)
			{
				cmdPlay.ImageIndex	= Global.IconFactory.GetGeneralImageIndex("play");
				cmdPlay.ToolTipText	= "Play";
				cmdStop.Enabled		= true;
				cmdPrevious.Enabled	= true;
				mnuControlPlay.Enabled	= true;
				mnuControlPause.Enabled = false;
				mnuControlStop.Enabled  = true;
			}
			if (timeline.IsStopped)
			{
				cmdPlay.ImageIndex	= Global.IconFactory.GetGeneralImageIndex("play");
				cmdPlay.ToolTipText	= "Play";
				cmdStop.Enabled		= false;
				cmdPrevious.Enabled	= false;
				mnuControlPlay.Enabled	= true;
				mnuControlPause.Enabled = false;
				mnuControlStop.Enabled  = false;
			}
		}

		private void trackBar1_Scroll(object sender, System.EventArgs e)
		{
			if (timeline == null) return;
			
			// Dragging pauses playback and then maps the trackbar value back, so Value 450 sets
			// CurrentPosition to 4.5. Global.Alpha then receives the relative position.
			timeline.Pause();
			timeline.CurrentPosition	= (double) trackBar1.Value / 100.0;
			Global.Alpha.Value			= timeline.CurrentRelativePosition;
			UpdateGUI();
		}

		private void mnuControlPlay_Click(object sender, System.EventArgs e)
		{
			if (timeline == null) return;

			timeline.Play();
			UpdateGUI();
		}

		private void mnuControlPause_Click(object sender, System.EventArgs e)
		{
			if (timeline == null) return;

			timeline.Pause();
			UpdateGUI();
		}

		private void mnuControlStop_Click(object sender, System.EventArgs e)
		{
			if (timeline == null) return;

			timeline.Stop();
			UpdateGUI();
		}

		private void mnuControlRepeat_Click(object sender, System.EventArgs e)
		{
			if (timeline == null) return;

			UpdateGUI();
		}

	}
}
