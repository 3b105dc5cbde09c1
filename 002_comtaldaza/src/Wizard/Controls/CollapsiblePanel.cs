/*
 * A panel whose top-docked caption label toggles it between an expanded and a collapsed height
 * when clicked. No flag stores the state. Expanded is derived by comparing Height with the
 * remembered expanded height, and OnSizeChanged updates that height whenever the panel is resized
 * to anything other than the collapsed height. Collapse and Expand both set the height, recolour
 * the caption as active or inactive, raise CollapsedStateChanged, and then force a layout pass.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace com.taldaza.Wizard.Controls
{
	public class CollapsiblePanel : Panel
	{
		private Label lblDescription;

		public event CollapsedStateChangedEventHandler CollapsedStateChanged;

		string _description = string.Empty;
		public string Description
		{
			get
			{
				return _description;
			}
			set
			{
				_description = value;
				// The leading space pads the caption text away from the label's left edge.
				lblDescription.Text = " " + _description;
			}
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool Collapsed
		{
			get { return !Expanded; }
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool Expanded
		{
			// Only an exact match counts as expanded, so any other height, including one in
			// between, reports Collapsed.
			get { return Height == _preferredHeightExpanded; }
		}

		int _preferredHeightExpanded = 100;
		int _preferredHeightCollapsed = 20;

		public int PreferredHeightExpanded
		{
			get { return _preferredHeightExpanded; }
		}

		public int PreferredHeightCollapsed
		{
			get { return _preferredHeightCollapsed; }
		}

		#region Constructor, Destructor, Initialization

		private System.ComponentModel.IContainer components = null;

		public CollapsiblePanel()
		{
			InitializeComponent();

			// This must follow InitializeComponent, which creates the label. With the designer's
			// 14-pixel label, the collapsed height becomes 16, leaving just the caption visible.
			_preferredHeightCollapsed = lblDescription.Height + 2;
			// Attaching an empty handler keeps the event non-null, so Collapse and Expand can
			// raise it without a null check.
			CollapsedStateChanged += new CollapsedStateChangedEventHandler(OnCollapseStateChanged);
		}
		#endregion

		#region API

		public void Toggle()
		{
			if (Expanded)
			{
				Collapse();
			}
			else
			{
				Expand();
			}
		}

		public void Collapse()
		{
			SuspendLayout();

			// OnSizeChanged sees the collapsed height here and so keeps the remembered expanded
			// height.
			Height = _preferredHeightCollapsed;
			SetStateInactive();

			// The event is raised with null event args.
			CollapsedStateChanged(this, null);

			OnLayout(new LayoutEventArgs(this, "Height"));
			ResumeLayout(true);
		}

		public void Expand()
		{
			SuspendLayout();

			Height = _preferredHeightExpanded;
			SetStateActive();

			CollapsedStateChanged(this, null);

			OnLayout(new LayoutEventArgs(this, "Height"));
			ResumeLayout(true);
		}

		void SetStateActive()
		{
			lblDescription.BackColor = System.Drawing.SystemColors.ActiveCaption;
			lblDescription.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
		}

		void SetStateInactive()
		{
			lblDescription.BackColor = System.Drawing.SystemColors.InactiveCaption;
			lblDescription.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
		}

		#endregion

		#region Internal

		protected override void OnSizeChanged(System.EventArgs e)
		{
			// Example: resizing to 150 stores 150, so Expanded becomes true and a later Expand
			// restores 150. The designer's initial size of 100 sets the starting value the same
			// way.
			if (Height != _preferredHeightCollapsed)
			{
        _preferredHeightExpanded = Height;
			}

			base.OnSizeChanged (e);
		}
		#endregion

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
		private void InitializeComponent()
		{
      this.lblDescription = new Label();
      this.SuspendLayout();
      // 
      // lblDescription
      // 
      this.lblDescription.BackColor = System.Drawing.SystemColors.ActiveCaption;
      this.lblDescription.Dock = System.Windows.Forms.DockStyle.Top;
      this.lblDescription.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.lblDescription.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
      this.lblDescription.Location = new System.Drawing.Point(0, 0);
      this.lblDescription.Name = "lblDescription";
      this.lblDescription.Size = new System.Drawing.Size(160, 14);
      this.lblDescription.TabIndex = 0;
      this.lblDescription.Text = "Description";
      this.lblDescription.Click += new System.EventHandler(this.lblDescription_Click);
      this.lblDescription.MouseEnter += new System.EventHandler(this.lblDescription_MouseEnter);
      this.lblDescription.MouseLeave += new System.EventHandler(this.lblDescription_MouseLeave);
      // 
      // CollapsiblePanel
      // 
      this.AutoScroll = false;
      this.BackColor = System.Drawing.Color.Transparent;
      this.Controls.Add(this.lblDescription);
      this.Size = new System.Drawing.Size(160, 100);
      this.ResumeLayout(false);
		}
		#endregion

		private void lblDescription_Click(object sender, System.EventArgs e)
		{
			Toggle();
		}

		private void lblDescription_MouseEnter(object sender, System.EventArgs e)
		{
			// The hand cursor is set on the panel while the pointer is over the caption and is
			// reset on leave.
			this.Cursor = Cursors.Hand;
		}

		private void lblDescription_MouseLeave(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.Default;
		}

		private void OnCollapseStateChanged(object sender, EventArgs e)
		{
		}
	}

}
