/*
 * Keeps the opacity only as the track bar's whole-percent value, 0..100, and converts it to and
 * from a float in Value. Every track change, whether from the user or from Value, refreshes the
 * label and then raises PropertyChanged.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace com.taldaza.Wizard.Controls
{
	/// <summary>
	/// Edits an opacity from 0 (transparent) to 1 (opaque) with a slider in whole percent.
	/// </summary>
	public class EditOpacity : BaseControl
	{
		private System.Windows.Forms.Label lblOpacity;
		private System.Windows.Forms.TrackBar trackOpacity;
		private System.ComponentModel.IContainer components = null;

		public EditOpacity()
		{
			InitializeComponent();
			// The designer sets the track to 100 before hooking ValueChanged, so the label is
			// filled here to read "Opacity 100%".
			SetState();
		}

		/// <summary>
		/// Gets or sets the opacity, 0..1. A set is rounded to whole percent; values outside 0..1
		/// throw. Each change raises PropertyChanged("Value").
		/// </summary>
		public float Value
		{
			get
			{
				return trackOpacity.Value / 100f;
			}
			set
			{
				// For example, 0.456 gives 45.6, which is stored as 46 and read back as 0.46.
				trackOpacity.Value = (int)Math.Round(value * 100f);
			}
		}

		private void SetState()
		{
			lblOpacity.Text = string.Format("Opacity {0}%", trackOpacity.Value);
		}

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

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.lblOpacity = new System.Windows.Forms.Label();
			this.trackOpacity = new System.Windows.Forms.TrackBar();
			((System.ComponentModel.ISupportInitialize)(this.trackOpacity)).BeginInit();
			this.SuspendLayout();
			// 
			// lblOpacity
			// 
			this.lblOpacity.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblOpacity.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblOpacity.Location = new System.Drawing.Point(0, 0);
			this.lblOpacity.Name = "lblOpacity";
			this.lblOpacity.Size = new System.Drawing.Size(200, 14);
			this.lblOpacity.TabIndex = 0;
			this.lblOpacity.Text = "Opacity";
			// 
			// trackOpacity
			// 
			this.trackOpacity.Dock = System.Windows.Forms.DockStyle.Fill;
			this.trackOpacity.LargeChange = 10;
			this.trackOpacity.Location = new System.Drawing.Point(0, 14);
			this.trackOpacity.Maximum = 100;
			this.trackOpacity.Name = "trackOpacity";
			this.trackOpacity.Size = new System.Drawing.Size(200, 31);
			this.trackOpacity.SmallChange = 1;
			this.trackOpacity.TabIndex = 1;
			this.trackOpacity.TickFrequency = 10;
			this.trackOpacity.Value = 100;
			this.trackOpacity.ValueChanged += new System.EventHandler(this.trackOpacity_ValueChanged);
			// 
			// EditOpacity
			// 
			this.Controls.Add(this.trackOpacity);
			this.Controls.Add(this.lblOpacity);
			this.Name = "EditOpacity";
			this.Size = new System.Drawing.Size(200, 45);
			((System.ComponentModel.ISupportInitialize)(this.trackOpacity)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void trackOpacity_ValueChanged(object sender, System.EventArgs e)
		{
			SetState();
			// The label already shows the new percent when listeners are told.
			NotifyPropertyChanged(this, new PropertyChangedEventArgs("Value"));
		}
	}
}
