/*
 * Shows one picture of a collection as a stretched thumbnail, with toolbar buttons to step back
 * and forth through the collection. The toolbar keeps its own current index and clamps it to the
 * collection's bounds. It then passes the index to SetIndex, which loads the picture at that index
 * into the thumbnail.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using com.taldaza.Common;


namespace com.taldaza.Wizard.Controls
{
	/// <summary>
	/// Summary description for PictureCollectionViewer.
	/// </summary>
	public class PictureCollectionViewer : BaseControl
	{
		#region Private Fields
		private PictureCollection _picturecollection;
		#endregion
		#region Public Properties
		public PictureCollection PictureCollection
		{
			get { return _picturecollection;}
			set { _picturecollection = value; }
		}
		#endregion

		#region Private Fields
		/// <summary>
		/// Position from which Next and Previous step; SetIndex and SetPicture do not update it, so
		/// a direct call does not change where the buttons continue from.
		/// </summary>
		private int _currentindex=0;
		#endregion
		#region Private Windows Forms Controls
		private System.Windows.Forms.ToolBar toolbar;
		private System.Windows.Forms.ToolBarButton cmdPrevious;
		private System.Windows.Forms.ToolBarButton cmdNext;
		private System.Windows.Forms.ToolBarButton cmdShow;
		private PictureBox imgThumbnail;
			/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		#endregion
		#region Ctor
		public PictureCollectionViewer()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			InitializeControl();
		}

		#endregion
		#region Private Methods
		#region InitializeControl()
		private void InitializeControl() {
			toolbar.ImageList = com.taldaza.Wizard.Global.IconFactory.GetGeneralImageList();
			cmdPrevious.ImageIndex = Global.IconFactory.GetGeneralImageIndex("previous");
			cmdNext.ImageIndex = Global.IconFactory.GetGeneralImageIndex("next");
			cmdShow.ImageIndex = Global.IconFactory.GetGeneralImageIndex("preview");
		}
		#endregion
		#endregion

		#region Public methods
		public void SetIndex(int index)
		{

			if (this.PictureCollection==null) return;
			// A null collection or an out-of-range index leaves the shown picture unchanged.
			if (index < 0 || this.PictureCollection.Count<=index) return;
			Picture p = this.PictureCollection[index];
			SetPicture(p);
		}
		public void SetPicture(Picture picture)
		{
			// The picture is refreshed before its Bitmap is taken, and the thumbnail is redrawn
			// afterwards.
			picture.Refresh();
			imgThumbnail.Image = picture.Bitmap;
			imgThumbnail.Refresh();
		}
		#endregion
		#region Dispose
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
	#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.toolbar = new System.Windows.Forms.ToolBar();
			this.cmdPrevious = new System.Windows.Forms.ToolBarButton();
			this.cmdNext = new System.Windows.Forms.ToolBarButton();
			this.cmdShow = new System.Windows.Forms.ToolBarButton();
			this.imgThumbnail = new PictureBox();
			this.SuspendLayout();
			// 
			// toolbar
			// 
			this.toolbar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolbar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																					   this.cmdPrevious,
																					   this.cmdNext,
																					   this.cmdShow});
			this.toolbar.Divider = false;
			this.toolbar.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.toolbar.DropDownArrows = true;
			this.toolbar.Location = new System.Drawing.Point(0, 142);
			this.toolbar.Name = "toolbar";
			this.toolbar.ShowToolTips = true;
			this.toolbar.Size = new System.Drawing.Size(208, 26);
			this.toolbar.TabIndex = 0;
			this.toolbar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolbar_ButtonClick);
			// 
			// cmdPrevious
			// 
			this.cmdPrevious.ToolTipText = "Show previous picture in collection";
			// 
			// cmdNext
			// 
			this.cmdNext.ToolTipText = "Show Next Picture in Collection";
			// 
			// cmdShow
			// 
			this.cmdShow.ToolTipText = "Show picture in new window";
			// 
			// imgThumbnail
			// 
			this.imgThumbnail.Dock = System.Windows.Forms.DockStyle.Fill;
			this.imgThumbnail.Location = new System.Drawing.Point(0, 0);
			this.imgThumbnail.Name = "imgThumbnail";
			this.imgThumbnail.Size = new System.Drawing.Size(208, 142);
			this.imgThumbnail.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.imgThumbnail.TabIndex = 2;
			this.imgThumbnail.TabStop = false;
			// 
			// PictureCollectionViewer
			// 
			this.Controls.Add(this.imgThumbnail);
			this.Controls.Add(this.toolbar);
			this.Name = "PictureCollectionViewer";
			this.Size = new System.Drawing.Size(208, 168);
			this.ResumeLayout(false);
		}
		#endregion

		#region Events
		#region toolbar_ButtonClick(object, ToolBarButtonClickEventArgs)
		private void toolbar_ButtonClick(object sender, ToolBarButtonClickEventArgs e) {
			// Show only reports that the feature is unavailable; none of the later checks match
			// it.
			if(e.Button == cmdShow) Global.ShowNotAvailable();

			if(this.PictureCollection==null) return;
			if(e.Button == cmdNext) {
				// Clamped to the last index: with 3 pictures at index 2, Next stays at 2. With an
				// empty collection this gives -1, which SetIndex ignores, and the next Previous
				// brings the index back to 0.
				_currentindex = Math.Min(_currentindex+1,this.PictureCollection.Count-1);
				SetIndex(_currentindex);
			}
			if(e.Button == cmdPrevious) {
				_currentindex = Math.Max(_currentindex-1,0);
				SetIndex(_currentindex);
			}
		}
		#endregion
		#endregion
	}
}
