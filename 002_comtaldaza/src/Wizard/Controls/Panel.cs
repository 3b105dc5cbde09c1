/*
 * A scrolling panel that stacks controls vertically. The height field holds the Y position for the
 * next control: it starts at the 4-pixel margin and advances by each control's height plus the
 * spacing. The type-name and XML overloads delegate to Global.ControlManager, passing this panel.
 * ClearControls resets the running height so stacking restarts at the top.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace com.taldaza.Wizard.Controls
{
	public class Panel : System.Windows.Forms.Panel
	{
		int height = 0;
		public int ContentHeight
		{
			get
			{
				return height;
			}
		}

		int margin = 4;
		int spacing = 6;

		public Panel()
		{
			InitializeComponent();

			height = margin;
		}

        protected void EnableDoubleBuffering()
        {
            // Set the value of the double-buffering style bits to true.
            this.SetStyle(ControlStyles.DoubleBuffer | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);

            this.UpdateStyles();
        }

		void InitializeComponent()
		{
			this.AutoScroll = true;
			this.BackColor = System.Drawing.SystemColors.ControlLightLight;
		}

		public void ClearControls()
		{
			Global.ControlManager.ClearControls(this);
			height = margin;
		}

		public void AddControl(string typename)
		{
			Global.ControlManager.AddControl(this, typename);
		}

		public void AddControl(System.Xml.XmlElement elem, string category)
		{
			Global.ControlManager.AddControl(this, elem, category);
		}

		public void AddControl(System.Windows.Forms.Control control)
		{
			// Uses the default spacing of 6 pixels between controls.
			AddControl(control, spacing);

			// After placement, a DropDownList gets SelectionLength set to 0.
			if (control is DropDownList)
			{
				((DropDownList) control).SelectionLength = 0;
			}
		}

		public void AddControl(System.Windows.Forms.Control control, int spacing)
		{
			control.Left = margin;
			control.Top = height;

			// Keeps 32 pixels plus the margin free on the right; a 300-pixel-wide panel gives 264.
			int allowedWidth = Width - 32 - margin;

			// This compares only the simple type name, so any class named DateTimePicker keeps its
			// own width and anchor.
			if (!(control.GetType().Name.Equals("DateTimePicker")))
			{
				control.Width = allowedWidth;

				if (control.Dock != DockStyle.Fill)
				{
					control.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
				}
			}

			if (control is Label)
			{
				control.Text = Global.StripWhiteSpace(control.Text);
				// Labels are resized to their wrapped text: the text is measured at the allowed
				// width, and its height plus 2 becomes the label height.
				Size size = control.CreateGraphics().MeasureString(control.Text, control.Font, allowedWidth).ToSize();

				control.Size = new System.Drawing.Size(allowedWidth, size.Height + 2);
			}

			Controls.Add(control);
			// Example: a 20-pixel control placed at 4 with spacing 6 moves the next top to 30,
			// which ContentHeight then reports.
			height += control.Height + spacing;
		}	
	}
}
