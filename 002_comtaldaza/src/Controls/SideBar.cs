/*
 * Implements a dockable side panel with a themed header holding a title, a pin button and a close
 * button. When unpinned, it collapses to a thin strip showing only its title, reopens when the
 * mouse hovers over it, and collapses again one second after the mouse leaves. m_Pinned and
 * m_Showing hold the state, and timer1 drives the delayed collapse. The size restored on reopening
 * comes from m_FullSize, which EndInit records. The content is drawn through the theme parts of
 * the base panel when a theme is active; otherwise the panel draws plain outlines.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Layout;
using System.Windows.Forms.Themes;

namespace com.taldaza.Controls
{
	public class SideBar : ThemeablePanel, ISupportInitialize
	{
		public event EventHandler ShowingChanged;
		public event EventHandler PinnedChanged;
		public event EventHandler Close;

		private System.Windows.Forms.Label TitleLabel;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.Button PinButton;
		/// <summary>
		/// Both flags start true, so a new bar is pinned and fully open.
		/// </summary>
		private bool m_Pinned = true;
		private bool m_Showing = true;
		private bool m_MouseIsOverPin = false;
		private System.Windows.Forms.Button CloseButton;
		private bool m_MouseIsOverClose = false;
		/// <summary>
		/// One flag shared by both buttons; each button's paint combines it with its own hover flag
		/// to pick the pressed state.
		/// </summary>
		private bool m_MouseIsDown = false;
		private System.Windows.Forms.ToolTip toolTip1;
		/// <summary>
		/// Auto-hide countdown: Interval is 1000 ms, and a tick collapses the bar once.
		/// </summary>
		private System.Windows.Forms.Timer timer1;
		/// <summary>
		/// Set between BeginInit and EndInit so that VisibleChanged does not collapse the bar or
		/// hook handlers while the designer is still loading properties.
		/// </summary>
		private bool m_Initializing = false;
		/// <summary>
		/// Width when docked left or right, height otherwise; it is set only in EndInit and is
		/// restored whenever the bar reopens.
		/// </summary>
		private int m_FullSize;
		private System.ComponentModel.IContainer components;

		[Browsable(true)]
		[Category("Appearance")]
		[Description("The text contained in the control")]
		public override string Text
		{
			// Forwards to the title label, so the same text appears in the header and in the
			// collapsed strip painted by OnPaint.
			get{ return TitleLabel.Text; }
			set{ TitleLabel.Text = value; }
		}
		
		[Description("Determines whether the panel is kept open when the mouse is not over it")]
		[Category("Behavior")]
		[DefaultValue(true)]
		public bool Pinned
		{
			get
			{
				return m_Pinned;
			}
			set
			{
				// Raises PinnedChanged and updates the pin image on every set, even when the value
				// is unchanged.
				m_Pinned = value;
				OnPinnedChanged();
			}
		}

		[Browsable(false)]
		public bool Showing
		{
			get
			{
				// DesignMode forces true, so the designer always shows the full content.
				return m_Showing || DesignMode;
			}
			set
			{
				// Only a bar docked to an edge can collapse; with Dock None or Fill the value is
				// forced to true and no ShowingChanged is raised.
				if(IsDocked)
				{
					m_Showing = value;
					OnShowingChanged();
				}
				else
				{
					m_Showing = true;
				}
			}
		}

		protected void OnShowingChanged()
		{
			// Child controls are hidden while collapsed so that only the strip painted in OnPaint
			// remains.
			foreach(Control c in Controls)
			{
				c.Visible = Showing;
			}
			if(Showing)
			{
				if(IsVertical){ Width = m_FullSize; }
				else{ Height = m_FullSize; }
				BackColor = SystemColors.ControlLightLight;
			}
			else if(!DesignMode)
			{
				// Collapses to the close button's thickness; with a 23 px title,
				// SideBar_SizeChanged makes that button 23x23, so a right-docked bar shrinks to 23
				// px wide.
				if(IsVertical){ Width = CloseButton.Width; }
				else{ Height = CloseButton.Height; }
				BackColor = Color.Ivory;
			}
			if(ShowingChanged != null){ ShowingChanged(this, EventArgs.Empty); }
		}

		protected void OnPinnedChanged()
		{
			ChangePinnedDisplay();
			if(PinnedChanged != null){ PinnedChanged(this, EventArgs.Empty); }
		}

		protected void OnClose()
		{
			if(Close != null){ Close(this, EventArgs.Empty); }
		}

		private void ChangePinnedDisplay()
		{
			// Image 0 is the pin glyph; unpinning shows it turned 90 degrees and starts the
			// auto-hide countdown.
			Image img = imageList1.Images[0];
			if(!Pinned)
			{
				img.RotateFlip(RotateFlipType.Rotate90FlipNone);
				timer1.Enabled = true;
			}
			PinButton.Image = img;
		}

		private bool IsVertical
		{
			get
			{
				return ((Dock == DockStyle.Right) || (Dock == DockStyle.Left));
			}
		}

		private bool IsDocked
		{
			get
			{
				return ((Dock != DockStyle.None) && (Dock != DockStyle.Fill));
			}
		}

		private Rectangle CollapsedTitleBounds
		{
			get
			{
				// A 100 px band at the start of the strip, inset 2 to 3 px from the edges; docked
				// right with width 23 it is (2, 2, 21, 100).
				if(Dock == DockStyle.Right)
					return new Rectangle(2, 2, Width - 2, 100);
				else if(Dock == DockStyle.Left)
					return new Rectangle(0, 2, Width - 3, 100);
				else if(Dock == DockStyle.Top)
					return new Rectangle(2, 0, 100, Height - 3);
				else if(Dock == DockStyle.Bottom)
					return new Rectangle(2, 2, 100, Height - 2);
				else
					return new Rectangle(2, 2, 100, 100);
			}
		}

		public SideBar() : base("EXPLORERBAR")
		{
			InitializeComponent();
			// The title label goes to the back so both buttons draw over it in the header.
			TitleLabel.SendToBack();
			CloseButton.BringToFront();
			// Setting Dock here makes the bar vertical by default, which IsVertical and IsDocked
			// depend on.
			this.Dock = DockStyle.Right;
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SideBar));
			this.TitleLabel = new System.Windows.Forms.Label();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.PinButton = new System.Windows.Forms.Button();
			this.CloseButton = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// TitleLabel
			// 
			this.TitleLabel.BackColor = System.Drawing.SystemColors.Control;
			this.TitleLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.TitleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.TitleLabel.Location = new System.Drawing.Point(0, 0);
			this.TitleLabel.Name = "TitleLabel";
			this.TitleLabel.Size = new System.Drawing.Size(490, 23);
			this.TitleLabel.TabIndex = 0;
			this.TitleLabel.Text = "SideBar";
			this.TitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.TitleLabel.Paint += new System.Windows.Forms.PaintEventHandler(this.TitleLabel_Paint);
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(9, 10);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.White;
			// 
			// PinButton
			// 
			this.PinButton.BackColor = System.Drawing.SystemColors.Control;
			this.PinButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.PinButton.ImageIndex = 0;
			this.PinButton.ImageList = this.imageList1;
			this.PinButton.Location = new System.Drawing.Point(415, 17);
			this.PinButton.Name = "PinButton";
			this.PinButton.TabIndex = 0;
			this.PinButton.TabStop = false;
			this.toolTip1.SetToolTip(this.PinButton, "Auto Hide");
			this.PinButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PinButton_MouseUp);
			this.PinButton.Paint += new System.Windows.Forms.PaintEventHandler(this.PinButton_Paint);
			this.PinButton.Click += new System.EventHandler(this.PinButton_Click);
			this.PinButton.MouseEnter += new System.EventHandler(this.PinButton_MouseEnter);
			this.PinButton.MouseLeave += new System.EventHandler(this.PinButton_MouseLeave);
			this.PinButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PinButton_MouseDown);
			// 
			// CloseButton
			// 
			this.CloseButton.BackColor = System.Drawing.SystemColors.Control;
			this.CloseButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.CloseButton.ImageIndex = 1;
			this.CloseButton.ImageList = this.imageList1;
			this.CloseButton.Location = new System.Drawing.Point(304, 17);
			this.CloseButton.Name = "CloseButton";
			this.CloseButton.TabIndex = 0;
			this.CloseButton.TabStop = false;
			this.toolTip1.SetToolTip(this.CloseButton, "Close");
			this.CloseButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CloseButton_MouseUp);
			this.CloseButton.Paint += new System.Windows.Forms.PaintEventHandler(this.CloseButton_Paint);
			this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
			this.CloseButton.MouseEnter += new System.EventHandler(this.CloseButton_MouseEnter);
			this.CloseButton.MouseLeave += new System.EventHandler(this.CloseButton_MouseLeave);
			this.CloseButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CloseButton_MouseDown);
			// 
			// timer1
			// 
			this.timer1.Interval = 1000;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// SideBar
			// 
			this.AutoScroll = true;
			this.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.Controls.Add(this.TitleLabel);
			this.Controls.Add(this.PinButton);
			this.Controls.Add(this.CloseButton);
			this.VisibleChanged += new System.EventHandler(this.SideBar_VisibleChanged);
			this.SizeChanged += new System.EventHandler(this.SideBar_SizeChanged);
			this.MouseEnter += new System.EventHandler(this.SideBar_MouseEnter);
			this.MouseHover += new System.EventHandler(this.SideBar_MouseHover);
			this.MouseLeave += new System.EventHandler(this.SideBar_MouseLeave);
			this.ResumeLayout(false);

		}

		private void SideBar_SizeChanged(object sender, System.EventArgs e)
		{
			if(Showing)
			{
				// The buttons are squares as tall as the title and sit at the right end of the
				// header. With width 490 and title height 23, close is at x=467 and pin at
				// 467-23+1=445, one pixel of overlap. Skipped while collapsed.
				CloseButton.Size = new Size(TitleLabel.Height, TitleLabel.Height);
				CloseButton.Location = new Point(Width - TitleLabel.Height, 0);
				PinButton.Size = new Size(TitleLabel.Height, TitleLabel.Height);
				PinButton.Location = new Point(CloseButton.Left - TitleLabel.Height + 1, 0);
			}
		}

		private void SideBar_VisibleChanged(object sender, System.EventArgs e)
		{
			if(!m_Initializing)
			{
				// On becoming visible, an unpinned bar collapses at once. Hooking each child means
				// that moving onto a button counts as being over the bar, which stops or restarts
				// the timer.
				Showing = Pinned;
				foreach(Control c in Controls)
				{
					c.MouseEnter += new EventHandler(SideBar_MouseEnter);
					c.MouseLeave += new EventHandler(SideBar_MouseLeave);
				}
			}
		}

		private void SideBar_MouseEnter(object sender, System.EventArgs e)
		{
			// Entering the bar or any hooked child cancels a pending collapse.
			timer1.Enabled = false;
		}

		private void SideBar_MouseHover(object sender, System.EventArgs e)
		{
			// Hovering reopens a collapsed bar only while it is unpinned.
			if(!Pinned && !Showing)
			{
				Showing = true;
			}
		}

		private void SideBar_MouseLeave(object sender, System.EventArgs e)
		{
			// Leaving an open, unpinned bar restarts the one-second countdown.
			if(!Pinned && Showing)
			{
				timer1.Enabled = true;
			}
		}

		#region ISupportInitialize Members

		public void BeginInit()
		{
			m_Initializing = true;
		}

		public void EndInit()
		{
			m_Initializing = false;
			// Records the full size along the axis that collapses, using the Dock set by the
			// designer.
			if(IsVertical)
			{
				m_FullSize = Width;
			}
			else
			{
				m_FullSize = Height;
			}
		}
 
		#endregion


		protected override void OnPaint(PaintEventArgs e)
		{
			if(Showing)
			{
				base.OnPaint(e);
			}
			else
			{
				// Collapsed drawing: a filled, outlined title band with the text at 9 pt in the
				// title font's face, turned vertical when docked left or right.
				Rectangle area = CollapsedTitleBounds;
				Brush b = new SolidBrush(SystemColors.ControlLight);
				e.Graphics.FillRectangle(b, area);
				Pen p = new Pen(SystemColors.ControlDark);
				e.Graphics.DrawRectangle(p, area);
				Font f = new Font(TitleLabel.Font.Name, 9);
				SolidBrush brush = new SolidBrush(SystemColors.GrayText);
				StringFormat stringFormat = new StringFormat(StringFormatFlags.NoWrap);
				if(IsVertical)
				{
					stringFormat.FormatFlags |= StringFormatFlags.DirectionVertical;
				}
				e.Graphics.DrawString( 
					Text,
					f, 
					brush,
					area,
					stringFormat);
			}
		}

		protected override void OnPaintUnthemedBackground(PaintEventArgs pevent)
		{
		    Pen pn = new Pen(SystemColors.ControlDark);
		    // Width-1 and Height-1 keep the right and bottom edges of the border inside the client
		    // area.
		    Rectangle r = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
			pevent.Graphics.DrawRectangle(pn, r);
		}

		private void TitleLabel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			WindowTheme theme = GetCurrentWindowTheme();
			if(theme != null)
			{
				// The header part is drawn two pixels wider than the label; the text is inset by
				// (10, 5) and ends with an ellipsis if it is too long.
				Rectangle area = new Rectangle(0, 0,
					TitleLabel.Bounds.Width + 2, TitleLabel.Bounds.Height);

				ThemePart part = base.DrawPart(e.Graphics, area, "SPECIALGROUPHEAD");
				area.Offset(10, 5);
				part.DrawTextA(e.Graphics, Text,
					DrawTextFlags.EndEllipsis, false, area);
			}
			else
			{
			    Pen pn = new Pen(SystemColors.ControlDark);
			    Rectangle r = new Rectangle(0, 0, 
									TitleLabel.Width - 1,
									TitleLabel.Height - 1);
				e.Graphics.DrawRectangle(pn, r);
			}
		}

		#region Drawing
		private void PinButton_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			WindowTheme theme = GetCurrentWindowTheme();
			if(theme != null)
			{
				base.DrawPart(e.Graphics, this.PinButton, "SPECIALGROUPHEAD");

				string pinName;
				// The SELECTED states mark the pinned position; pressed needs the mouse both over
				// the button and down.
				if(Pinned)
				{
					if(m_MouseIsOverPin && m_MouseIsDown)
					{ pinName = "SELECTEDPRESSED"; }
					else if(m_MouseIsOverPin)
					{ pinName = "SELECTEDHOT"; }
					else
					{ pinName = "SELECTEDNORMAL"; }
				}
				else
				{
					if(m_MouseIsOverPin && m_MouseIsDown)
					{ pinName = "PRESSED"; }
					else if(m_MouseIsOverPin)
					{ pinName = "HOT"; }
					else
					{ pinName = "NORMAL"; }
				}
				base.DrawPart(e.Graphics, this.PinButton, "HEADERPIN", pinName);
			}
		}

		private void CloseButton_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			WindowTheme theme = GetCurrentWindowTheme();
			if(theme != null)
			{
				base.DrawPart(e.Graphics, this.CloseButton, "SPECIALGROUPHEAD");

				string closeName;
				// The same hover and press logic as the pin button, without the pinned variants.
				if(m_MouseIsOverClose && m_MouseIsDown)
				{ closeName = "PRESSED"; }
				else if(m_MouseIsOverClose)
				{ closeName = "HOT"; }
				else
				{ closeName = "NORMAL"; }
				base.DrawPart(e.Graphics, this.CloseButton, "HEADERCLOSE", closeName);
			}
		}

		private void PinButton_MouseEnter(object sender, System.EventArgs e)
		{
			m_MouseIsOverPin = true;
		}

		private void PinButton_MouseLeave(object sender, System.EventArgs e)
		{
			m_MouseIsOverPin = false;
		}

		private void CloseButton_MouseLeave(object sender, System.EventArgs e)
		{
			m_MouseIsOverClose = false;
		}

		private void CloseButton_MouseEnter(object sender, System.EventArgs e)
		{
			m_MouseIsOverClose = true;
		}

		private void PinButton_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			m_MouseIsDown = true;
		}

		private void CloseButton_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			m_MouseIsDown = true;
		}

		private void CloseButton_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			m_MouseIsDown = false;
		}

		private void PinButton_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			m_MouseIsDown = false;
		}
		#endregion

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			// Collapsing goes through the Showing setter, so a bar that is not docked to an edge
			// stays open; the timer is stopped either way.
			Showing = false;
			timer1.Enabled = false;
		}

		private void CloseButton_Click(object sender, System.EventArgs e)
		{
			// Stopping the timer first keeps a hidden bar from being collapsed later; Close is
			// raised after the bar is hidden.
			timer1.Enabled = false;
			Visible = false;
			OnClose();
		}

		private void PinButton_Click(object sender, System.EventArgs e)
		{
			timer1.Enabled = false;
			// Unpinning starts the countdown through ChangePinnedDisplay; afterwards, focus moves
			// off the pin button to the title label.
			Pinned = !Pinned;
			TitleLabel.Focus();
		}
	}
}
