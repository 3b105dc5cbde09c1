/*
 * A small button whose background colour is the control's value. Clicking it opens a full colour
 * dialog seeded with the current colour, and the choice is kept only on OK. Every assignment to
 * Value updates the tooltip and raises ColorChanged, even when the colour is unchanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.taldaza.Wizard.Controls
{
	public class ColorButton : BaseControl
	{
		public event ColorChangedEventHandler ColorChanged;

		System.Windows.Forms.ColorDialog colorDialog1;
		Button cmdChangeColor;

		public ColorButton()
		{
			InitializeComponent();
			// The empty handler keeps ColorChanged non-null, so the Value setter can raise it
			// directly.
			ColorChanged += new ColorChangedEventHandler(ColorChangedEvent);
		}

		public System.Drawing.Color Value
		{
			get
			{
				return cmdChangeColor.BackColor;
			}
			set
			{
				cmdChangeColor.BackColor = value;
				cmdChangeColor.ToolTip = System.String.Format("Change {0}", value.ToString());
				ColorChanged(this, null);
			}
		}

		public void ChangeColor()
		{
			colorDialog1.Color = Value;

			// Cancelling the dialog leaves Value untouched and raises no event.
			if (colorDialog1.ShowDialog() == DialogResult.OK)
			{
				Value = colorDialog1.Color;
			}
		}

		private System.ComponentModel.IContainer components = null;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.colorDialog1 = new System.Windows.Forms.ColorDialog();
			this.cmdChangeColor = new Button();
			this.SuspendLayout();
			// 
			// colorDialog1
			// 
			this.colorDialog1.AnyColor = true;
			this.colorDialog1.FullOpen = true;
			// 
			// cmdChangeColor
			// 
			this.cmdChangeColor.BackColor = System.Drawing.SystemColors.GrayText;
			this.cmdChangeColor.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdChangeColor.Location = new System.Drawing.Point(0, 0);
			this.cmdChangeColor.Name = "cmdChangeColor";
			this.cmdChangeColor.Size = new System.Drawing.Size(14, 14);
			this.cmdChangeColor.TabIndex = 0;
			this.cmdChangeColor.Text = "Button";
			this.cmdChangeColor.ToolTip = "Change color";
			this.cmdChangeColor.Click += new System.EventHandler(this.cmdChangeColor_Click);
			// 
			// ColorButton
			// 
			this.Controls.Add(this.cmdChangeColor);
			this.Name = "ColorButton";
			this.Size = new System.Drawing.Size(13, 13);
			this.Load += new System.EventHandler(this.ColorSelector_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void cmdChangeColor_Click(object sender, System.EventArgs e)
		{
			ChangeColor();
		}

		private void ColorSelector_Load(object sender, System.EventArgs e)
		{
			// At load time, the button switches to Popup style and drops its placeholder text, so
			// only the colour shows.
			cmdChangeColor.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			cmdChangeColor.Text = "";
		}

		void ColorChangedEvent(object sender, EventArgs e)
		{
		}
	}
}
