/*
 * Pairs a ColorButton with a description label, and clicking either one opens the colour dialog.
 * The colour is not stored here; Value reads and writes the inner button. A change flows from the
 * button's ColorChanged to ColorChangedEvent2, which re-raises this control's ColorChanged with
 * this as the sender. ColorChangedEvent then refreshes the label text and reports "Value" through
 * NotifyPropertyChanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.taldaza.Wizard.Controls
{
	public class ColorSelector : BaseControl
	{
		public event ColorChangedEventHandler ColorChanged;

		string _description;
		bool _showcolor = false;

		Label lblDescription;
		ColorButton cmdColor;
		public Color Value
		{
			get
			{
				return cmdColor.Value;
			}
			set
			{
				cmdColor.Value = value;
			}
		}
		public string Description
		{
			get
			{
				return _description;
			}
			set
			{
				_description = value;
				SetState();
			}
		}

		public bool ShowColor
		{
			get
			{
				return _showcolor;
			}
			set
			{
				// The label is not refreshed here; the new setting shows on the next Description
				// assignment or colour change.
				_showcolor = value;
			}
		}

		public ColorSelector()
		{
			InitializeComponent();

			// The designer already assigned cmdColor.Value before these subscriptions, so that
			// initial colour raises nothing on this control.
			ColorChanged += new ColorChangedEventHandler(ColorChangedEvent);
			cmdColor.ColorChanged  += new ColorChangedEventHandler(ColorChangedEvent2);
		}

		void SetState()
		{
			if (ShowColor)
			{
				// Example: Description "Fill" with Color.Red shows "Fill Color [Red]".
				lblDescription.Text = System.String.Format("{0} {1}", _description, Value);
			}
			else
			{
				lblDescription.Text = _description;
			}
		}

		void ColorChangedEvent(object sender, EventArgs e)
		{
			SetState();
			NotifyPropertyChanged(sender, new System.ComponentModel.PropertyChangedEventArgs("Value"));
		}

		void ColorChangedEvent2(object sender, EventArgs e)
		{
			ColorChanged(this, null);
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
			this.lblDescription = new Label();
			this.cmdColor = new com.taldaza.Wizard.Controls.ColorButton();
			this.SuspendLayout();
			// 
			// lblDescription
			// 
			this.lblDescription.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.lblDescription.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblDescription.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblDescription.Location = new System.Drawing.Point(14, 0);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(202, 14);
			this.lblDescription.TabIndex = 1;
			this.lblDescription.Text = "[None]";
			this.lblDescription.Click += new System.EventHandler(this.lblDescription_Click);
			// 
			// cmdColor
			// 
			this.cmdColor.Cursor = System.Windows.Forms.Cursors.Hand;
			this.cmdColor.HelpTopic = null;
			this.cmdColor.IsDirty = false;
			this.cmdColor.Location = new System.Drawing.Point(0, 0);
			this.cmdColor.Name = "cmdColor";
			this.cmdColor.ShowGradient = false;
			this.cmdColor.Size = new System.Drawing.Size(13, 13);
			this.cmdColor.TabIndex = 2;
			this.cmdColor.Value = System.Drawing.SystemColors.GrayText;
			// 
			// ColorSelector
			// 
			this.Controls.Add(this.cmdColor);
			this.Controls.Add(this.lblDescription);
			this.Name = "ColorSelector";
			this.Size = new System.Drawing.Size(216, 14);
			this.ResumeLayout(false);

		}
		#endregion

		private void lblDescription_Click(object sender, System.EventArgs e)
		{
			cmdColor.ChangeColor();
		}
	}
}
