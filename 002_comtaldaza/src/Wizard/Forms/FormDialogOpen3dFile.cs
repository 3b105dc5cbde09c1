/*
 * A dialog asks what to do with a 3D file and exposes the answer through the read-only Open3dFile
 * property. The three radio buttons share one CheckedChanged handler, which resets the stored
 * choice from whichever button is checked. Callers read Open3dFile after the dialog closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using com.taldaza.Common;
using com.taldaza.Wizard;
using com.taldaza.Wizard.Controls;

namespace com.taldaza.Wizard.Forms
{
	public class FormDialogOpen3dFile : FormDialog
	{
		private com.taldaza.Wizard.Controls.GroupBox groupBox1;
		private com.taldaza.Wizard.Controls.Label label1;
		private com.taldaza.Wizard.Controls.RadioButton optChart;
		private com.taldaza.Wizard.Controls.RadioButton optRender;
		private com.taldaza.Wizard.Controls.RadioButton optNewAnalysis;
		public Open3dFile Open3dFile 
		{
			get{return _of;}
		}
		/// <summary>
		/// This default must match optNewAnalysis being checked in InitializeComponent, because the
		/// handler runs only when a check state changes.
		/// </summary>
		private Open3dFile _of = Open3dFile.Analysis;

		private System.ComponentModel.IContainer components = null;

		public FormDialogOpen3dFile()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
      this.groupBox1 = new com.taldaza.Wizard.Controls.GroupBox();
      this.optChart = new com.taldaza.Wizard.Controls.RadioButton();
      this.optRender = new com.taldaza.Wizard.Controls.RadioButton();
      this.optNewAnalysis = new com.taldaza.Wizard.Controls.RadioButton();
      this.label1 = new com.taldaza.Wizard.Controls.Label();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.optChart);
      this.groupBox1.Controls.Add(this.optRender);
      this.groupBox1.Controls.Add(this.optNewAnalysis);
      this.groupBox1.Controls.Add(this.label1);
      this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.groupBox1.Location = new System.Drawing.Point(8, 8);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(288, 136);
      this.groupBox1.TabIndex = 2;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "DORTEBEX 3D File";
      // 
      // optChart
      // 
      this.optChart.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.optChart.Location = new System.Drawing.Point(24, 104);
      this.optChart.Name = "optChart";
      this.optChart.Size = new System.Drawing.Size(216, 16);
      this.optChart.TabIndex = 3;
      this.optChart.Text = "Chart";
      this.optChart.CheckedChanged += new System.EventHandler(this.CheckedChanged);
      // 
      // optRender
      // 
      this.optRender.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.optRender.Location = new System.Drawing.Point(24, 80);
      this.optRender.Name = "optRender";
      this.optRender.Size = new System.Drawing.Size(216, 16);
      this.optRender.TabIndex = 2;
      this.optRender.Text = "Render";
      this.optRender.CheckedChanged += new System.EventHandler(this.CheckedChanged);
      // 
      // optNewAnalysis
      // 
      this.optNewAnalysis.Checked = true;
      this.optNewAnalysis.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.optNewAnalysis.Location = new System.Drawing.Point(24, 56);
      this.optNewAnalysis.Name = "optNewAnalysis";
      this.optNewAnalysis.Size = new System.Drawing.Size(216, 16);
      this.optNewAnalysis.TabIndex = 1;
      this.optNewAnalysis.TabStop = true;
      this.optNewAnalysis.Text = "Create a new analysis";
      this.optNewAnalysis.CheckedChanged += new System.EventHandler(this.CheckedChanged);
      // 
      // label1
      // 
      this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
      this.label1.Location = new System.Drawing.Point(16, 24);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(248, 14);
      this.label1.TabIndex = 0;
      this.label1.Text = "What do you want to do with this file?";
      // 
      // FormDialogOpen3dFile
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(306, 192);
      this.Controls.Add(this.groupBox1);
      this.Name = "FormDialogOpen3dFile";
      this.Controls.SetChildIndex(this.groupBox1, 0);
      this.groupBox1.ResumeLayout(false);
      this.ResumeLayout(false);

    }
		#endregion
		/// <summary>
		/// Each test overwrites _of. If more than one button were ever checked, Render would win
		/// because it is tested last.
		/// </summary>
		private void CheckedChanged(object sender, System.EventArgs e)
		{
			if (optNewAnalysis.Checked)
				_of = Open3dFile.Analysis;
			if (optChart.Checked)
				_of = Open3dFile.Chart;
			if (optRender.Checked)
				_of = Open3dFile.Render;
		}


	}
}
