/*
 * Chart window whose constructors chain to the parameterless one, which builds the ChartAdvanced
 * control, before they hand that control the kinematics.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using com.taldaza.Drawing;

namespace com.taldaza.Wizard.Forms
{
	/// <summary>
	/// Compares kinematic parameters of one or more files in a chart.
	/// </summary>
	public class FormChart : FormStandard
	{
		public FormChart()
		{
			InitializeComponent();
		}

		public FormChart(Kinematics kin) : this()
		{
			chart.AddKinematics(kin);
		}

		public FormChart(Kinematics kin, XmlElement xmlDortebex3d) : this()
		{
			chart.AddKinematics(kin, xmlDortebex3d);
		}

		/// <summary>
		/// Shows the kinematics of the p:dortebex3d element that holds the given element.
		/// </summary>
		public FormChart(XmlElement xmlDortebex3d) : this(Kinematics.GetKinematics(xmlDortebex3d), xmlDortebex3d)
		{
		}

		#region Windows Form Designer generated code
		private com.taldaza.Drawing.ChartAdvanced chart;

		/// <summary>
		/// Singleton is set to false here, so Global.ShowForm opens a new chart each time instead
		/// of activating one that is already open.
		/// </summary>
		private void InitializeComponent()
		{
			this.chart = new com.taldaza.Drawing.ChartAdvanced();
			this.SuspendLayout();
			this.chart.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.chart.Location = new System.Drawing.Point(0, 0);
			this.chart.Name = "chart";
			this.chart.Size = new System.Drawing.Size(792, 528);
			this.chart.TabIndex = 4;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(792, 566);
			this.Controls.Add(this.chart);
			this.Controls.SetChildIndex(this.chart, 0);
			this.HelpTopic = "gui/FormChart.html";
			this.Name = "FormChart";
			this.Singleton = false;
			this.StartPosition = FormStartPosition.Manual;
			this.Text = "Chart";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
