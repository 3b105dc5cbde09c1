/*
 * Stacks child controls vertically inside a group box, and keeps the next free top position in the
 * height field. Built from an XML element, it takes its title from the name attribute. For each
 * child element it adds a caption label with no gap below it, then an input that ControlManager
 * creates under the "wizard-data" category.
 */
namespace com.taldaza.Wizard.Controls
{
	using System;
	using System.Xml;
	using System.Drawing;
	using System.Windows.Forms.Themes;
	using com.taldaza.Wizard;

	public class GroupBox : System.Windows.Forms.GroupBox
	{
		private int margin = 8;
		private int spacing = 6;
		/// <summary>
		/// Running top for the next child, starting below the caption; it becomes the box's Height
		/// only when GetValueFromXml copies it over.
		/// </summary>
		private int height =16;
		private XmlElement xmlElement = null;

		public GroupBox()
		{
			InitializeComponent();
		}

		public GroupBox(XmlNode node)
		{
			InitializeComponent();
			xmlElement = (XmlElement)node;
			GetValueFromXml();
		}

		public void AddControl(string typename)
		{
			Global.ControlManager.AddControl(this, typename);
		}
		
		public void AddControl(XmlElement elem, string category)
		{
			System.Windows.Forms.Control ctl = Global.ControlManager.CreateControl(elem, category);
			AddControl(ctl);
		}
		
		public void ClearControls()
		{
			Global.ControlManager.ClearControls(this);
		}

		private void GetValueFromXml()
		{
			this.Text = xmlElement.GetAttribute("name");
			// A failure while building the children is traced, and the box keeps whatever controls
			// were added before it.
			try
			{
				foreach (System.Xml.XmlNode node in xmlElement.ChildNodes)
				{
					if (node is System.Xml.XmlElement)
					{
						Label lbl = new Label(((System.Xml.XmlElement)node).GetAttribute("name"));
						this.AddControl(lbl, 0);
						this.AddControl((System.Xml.XmlElement)node, "wizard-data");
					}
				}
			}
			catch (Exception ex)
			{
				Global.Trace(ex);
			}
			// The group is as high as the inputs stacked in it, so none is cut off.
			this.Height = this.height;
		}

		/// <summary>
		/// Adds a control to the list
		/// </summary>
		public void AddControl(System.Windows.Forms.Control control)
		{
			AddControl(control, spacing);
			if (control is DropDownList)
			{
				((DropDownList)control).SelectionLength = 0;

			}
		}

		/// <summary>
		/// Adds a control with spacing below it
		/// </summary>
		public void AddControl(System.Windows.Forms.Control control, int spacing)
		{
			control.Left = margin;
			control.Top = this.height;
			// Children take the box width less 32 and the margin, so a 300-wide box gives 260.
			// Controls whose type name is DateTimePicker keep their own width and anchors.
			int width = this.Width - 32 - margin;
			if (control.GetType().Name != "DateTimePicker")
			{
				control.Width = width;
				if (control.Dock != System.Windows.Forms.DockStyle.Fill)
				{
					control.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top;
				}
			}

			if (control is Label)
			{
				control.Text = Global.StripWhiteSpace(control.Text);
				// Labels grow to fit their wrapped text at that width, plus two pixels.
				Size bounds = control.CreateGraphics().MeasureString(control.Text, control.Font, width).ToSize();
				control.Size = new System.Drawing.Size(width, bounds.Height + 2);
			}
			this.Controls.Add(control);
			// Example: starting at 16, a 16-high label added with spacing 0 moves the next top to
			// 32, then a 21-high input with spacing 6 moves it to 59.
			this.height = this.height + control.Height + spacing;
		}
		
		/// <summary>
		/// This forces all the children to resize themselves to match up with the 
		/// size of the group box
		/// </summary>
		public void RefreshChildren()
		{
			for (int j = 0; j < this.Controls.Count; j++)
			{
				if (this.Controls[j].GetType().Name != "DateTimePicker")
				{
					// Here the width is the box width less twice the margin, 284 for a 300-wide
					// box.
					this.Controls[j].Width = this.Width - margin * 2;
					if (this.Controls[j].Dock != System.Windows.Forms.DockStyle.Fill )
					{
						this.Controls[j].Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top;
					}
				}
			}
		}


		private void InitializeComponent()
		{
			this.FlatStyle = System.Windows.Forms.FlatStyle.System;
		}
	}
}
