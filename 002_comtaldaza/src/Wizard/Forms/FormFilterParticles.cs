/*
 * Dialog around a FilterParticles control whose Filter property reads and writes that control's
 * filter string. A caller sets it before showing the dialog and reads it back after OK.
 */
using System;
using System.Windows.Forms;
using com.taldaza.Wizard.Controls;

namespace com.taldaza.Wizard.Forms
{
	/// <summary>
	/// Picks which element names a tree shows.
	/// </summary>
	public class FormFilterParticles : FormDialog
	{
		public FormFilterParticles()
		{
			InitializeComponent();
		}

		public string Filter
		{
			get { return filterParticles.Filter; }
			set { filterParticles.Filter = value; }
		}

		#region Windows Form Designer generated code
		private com.taldaza.Wizard.Controls.FilterParticles filterParticles;

		private void InitializeComponent()
		{
			this.filterParticles = new com.taldaza.Wizard.Controls.FilterParticles();
			this.SuspendLayout();
			this.filterParticles.Location = new System.Drawing.Point(8, 8);
			this.filterParticles.Name = "filterParticles";
			this.filterParticles.Size = new System.Drawing.Size(300, 240);
			this.filterParticles.TabIndex = 0;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(316, 288);
			this.Controls.Add(this.filterParticles);
			this.Name = "FormFilterParticles";
			this.Text = "Filter";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
