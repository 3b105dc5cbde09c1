using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.taldaza.Wizard.Controls
{
	/// <summary>
	/// An AlphaSlider with the event source editor above it, both working on one shared event
	/// collection: events added in the editor show on the slider's timeline at once.
	/// </summary>
	public class AlphaSliderEvents : BaseControl
	{
		private com.taldaza.Wizard.Controls.EditEventSource editEventSource;
		private com.taldaza.Wizard.Controls.AlphaSlider alphaSlider;
		private System.ComponentModel.IContainer components = null;

		public AlphaSliderEvents()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Gets or sets the event collection of both parts. A null value is ignored, so the
		/// previous collection stays.
		/// </summary>
		public EventCollection EventCollection
		{
			get
			{
				return alphaSlider.EventCollection;
			}
			set
			{
				if (value == null)
					return;
				editEventSource.EventCollection = value;
				alphaSlider.EventCollection = value;
			}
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
			this.editEventSource = new com.taldaza.Wizard.Controls.EditEventSource();
			this.alphaSlider = new com.taldaza.Wizard.Controls.AlphaSlider();
			this.SuspendLayout();
			// 
			// editEventSource
			// 
			this.editEventSource.Dock = System.Windows.Forms.DockStyle.Top;
			this.editEventSource.Location = new System.Drawing.Point(0, 0);
			this.editEventSource.Name = "editEventSource";
			this.editEventSource.Size = new System.Drawing.Size(500, 40);
			this.editEventSource.TabIndex = 0;
			// 
			// alphaSlider
			// 
			this.alphaSlider.Dock = System.Windows.Forms.DockStyle.Fill;
			this.alphaSlider.Location = new System.Drawing.Point(0, 40);
			this.alphaSlider.Name = "alphaSlider";
			this.alphaSlider.Size = new System.Drawing.Size(500, 52);
			this.alphaSlider.TabIndex = 1;
			// 
			// AlphaSliderEvents
			// 
			this.Controls.Add(this.alphaSlider);
			this.Controls.Add(this.editEventSource);
			this.Name = "AlphaSliderEvents";
			this.Size = new System.Drawing.Size(500, 96);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
