/*
 * Shows the draw objects of a GraphicsList as a checklist and edits them in place. The rows are
 * rebuilt whenever the list raises CollectionChanged, and each row's Tag holds its DrawObject so
 * the handlers can map rows back to objects. Ticking a row sets the object's Visible flag and
 * selecting rows sets Selected. The toolbar buttons call delete, to-front and to-back on the list,
 * and each of these actions then raises NotifyPropertyChanged with "All".
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace com.taldaza.Drawing
{
	public class EditGraphicsList : com.taldaza.Wizard.Controls.BaseControl
	{
		private com.taldaza.Wizard.GraphicsList _graphicslist;
		private com.taldaza.Wizard.Controls.ListView listview;
		private System.Windows.Forms.ToolBar toolbar;
		private System.Windows.Forms.ToolBarButton cmdDelete;
		private System.Windows.Forms.ToolBarButton cmdToFront;
		private System.Windows.Forms.ToolBarButton cmdToBack;
		public com.taldaza.Wizard.GraphicsList GraphicsList
		{
			get
			{
				return _graphicslist;
			}

			set
			{
				if ( value == null )
					return;

				// Rows appear only when the list next raises CollectionChanged, because assigning
				// the list does not fill the view.
				_graphicslist = value;
				_graphicslist.CollectionChanged += new com.taldaza.Wizard.CollectionChangedEventHandler( OnCollectionChanged );
			}
		}

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public EditGraphicsList()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Load controls
			InitializeControls();
		}

		/// <summary>
		/// Must run after InitializeComponent, which creates the list view, toolbar and buttons
		/// that this method configures.
		/// </summary>
		private void InitializeControls()
		{
			// Set up listview column headers

			listview.Columns.Add( "Graphics Object", 180, HorizontalAlignment.Left );

			// Add buttons

			toolbar.ImageList = com.taldaza.Wizard.Global.IconFactory.GetGeneralImageList();
			// Button icons are indexes, looked up by name, into the shared image list just
			// assigned to the toolbar.
			cmdDelete.ImageIndex = com.taldaza.Wizard.Global.IconFactory.GetGeneralImageIndex( "delete" );
			cmdToBack.ImageIndex = com.taldaza.Wizard.Global.IconFactory.GetGeneralImageIndex( "toback" );
			cmdToFront.ImageIndex = com.taldaza.Wizard.Global.IconFactory.GetGeneralImageIndex( "tofront" );
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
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
			this.toolbar = new System.Windows.Forms.ToolBar();
			this.cmdDelete = new System.Windows.Forms.ToolBarButton();
			this.cmdToFront = new System.Windows.Forms.ToolBarButton();
			this.cmdToBack = new System.Windows.Forms.ToolBarButton();
			this.SuspendLayout();
			// 
			// listview
			// 
			this.listview.AllowColumnReorder = true;
			this.listview.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.listview.CheckBoxes = true;
			this.listview.FullRowSelect = true;
			this.listview.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listview.HideSelection = false;
			this.listview.Location = new System.Drawing.Point( 0, 0 );
			this.listview.Name = "listview";
			this.listview.Size = new System.Drawing.Size( 160, 268 );
			this.listview.SortHeader = false;
			this.listview.TabIndex = 0;
			this.listview.View = System.Windows.Forms.View.Details;
			this.listview.SelectedIndexChanged += new System.EventHandler( this.listview_SelectedIndexChanged );
			this.listview.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler( this.listview_ItemCheck );
			// 
			// toolbar
			// 
			this.toolbar.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.toolbar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolbar.AutoSize = false;
			this.toolbar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																					   this.cmdDelete,
																					   this.cmdToFront,
																					   this.cmdToBack});
			this.toolbar.ButtonSize = new System.Drawing.Size(22, 22);
			this.toolbar.Divider = false;
			this.toolbar.Dock = System.Windows.Forms.DockStyle.None;
			this.toolbar.DropDownArrows = true;
			this.toolbar.Location = new System.Drawing.Point( 0, 268 );
			this.toolbar.Name = "toolbar";
			this.toolbar.ShowToolTips = true;
			this.toolbar.Size = new System.Drawing.Size(70, 26);
			this.toolbar.TabIndex = 1;
			this.toolbar.Wrappable = false;
			this.toolbar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler( this.toolbar_ButtonClick );
			// 
			// cmdDelete
			// 
			this.cmdDelete.ToolTipText = "Delete";
			// 
			// cmdToFront
			// 
			this.cmdToFront.ToolTipText = "Bring to front";
			// 
			// cmdToBack
			// 
			this.cmdToBack.ToolTipText = "Send to back";
			// 
			// EditGraphicsList
			// 
			this.Controls.Add( this.toolbar );
			this.Controls.Add( this.listview );
			this.Name = "EditGraphicsList";
			this.Size = new System.Drawing.Size( 160, 296 );
			this.ResumeLayout( false );

		}
		#endregion

		protected void OnCollectionChanged( object sender, com.taldaza.Wizard.CollectionEventArgs e )
		{
			this.SuspendLayout();
			// The whole view is rebuilt rather than patched, so rows follow the list's order and
			// any earlier row selection is dropped.
			listview.Items.Clear();

			for ( int i = 0; i < this.GraphicsList.Count; i++ )
			{
				ListViewItem item = new ListViewItem();
				com.taldaza.Wizard.DrawObject obj = this.GraphicsList[i];

				item.Tag = obj;
				item.Checked = obj.Visible;
				item.Text = obj.Description;

				// For example, Description "Text" with a properties description "Title" shows
				// "Text - Title", while a null Properties or an empty description leaves just
				// "Text".
				if ( obj.Properties != null && obj.Properties.Description != string.Empty )
					item.Text = item.Text + " - " + obj.Properties.Description;

				listview.Items.Add( item );
			}

			this.ResumeLayout();
		}


		private void listview_SelectedIndexChanged( object sender, System.EventArgs e )
		{
			// Copies each row's selection state to its object, which also clears Selected on rows
			// that are no longer picked.
			for ( int i = 0; i < listview.Items.Count; i++ )
			{
				( ( com.taldaza.Wizard.DrawObject )listview.Items[i].Tag ).Selected = listview.Items[i].Selected;
			}

			this.NotifyPropertyChanged( this, new PropertyChangedEventArgs( "All" ) );
		}

		/// <summary>
		/// ItemCheck fires before the box changes, so the new state is read from e.NewValue rather
		/// than from item.Checked.
		/// </summary>
		private void listview_ItemCheck( object sender, System.Windows.Forms.ItemCheckEventArgs e )
		{
			if ( e.Index > -1 )
				( ( com.taldaza.Wizard.DrawObject ) listview.Items[ e.Index ].Tag ).Visible = ( e.NewValue == CheckState.Checked );

			this.NotifyPropertyChanged( this, new PropertyChangedEventArgs( "All" ) );
		}

		private void toolbar_ButtonClick( object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e )
		{
			// Buttons are matched by reference, and the notification below is raised whichever
			// button was clicked.
			if ( e.Button == this.cmdDelete )
			{
				this.GraphicsList.DeleteSelection();
			}

			if ( e.Button == this.cmdToFront )
			{
				this.GraphicsList.MoveSelectionToFront();
			}

			if ( e.Button == this.cmdToBack )
			{
				this.GraphicsList.MoveSelectionToBack();
			}

			this.NotifyPropertyChanged( this, new PropertyChangedEventArgs( "All" ) );
		}
	}
}
