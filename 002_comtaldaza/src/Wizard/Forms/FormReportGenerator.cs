/*
 * Wraps an EditReport control in a standard form and hands it the analysis document as soon as the
 * form is built.
 */
using System;
using System.Windows.Forms;
using com.taldaza.Wizard.Controls;

namespace com.taldaza.Wizard.Forms
{
	/// <summary>
	/// Picks the template, layout and style of an analysis' report and generates it.
	/// </summary>
	public class FormReportGenerator : FormStandard
	{
		public FormReportGenerator(XmlDocAnalysis xmlAnalysis)
		{
			InitializeComponent();
			// InitializeComponent must run first, because editReport is null until it creates the
			// control.
			editReport.XmlAnalysis = xmlAnalysis;
		}

		#region Windows Form Designer generated code
		private com.taldaza.Wizard.Controls.EditReport editReport;

		private void InitializeComponent()
		{
			this.editReport = new com.taldaza.Wizard.Controls.EditReport();
			this.SuspendLayout();
			this.editReport.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.editReport.Location = new System.Drawing.Point(0, 0);
			this.editReport.Name = "editReport";
			this.editReport.Size = new System.Drawing.Size(408, 392);
			this.editReport.TabIndex = 4;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(408, 430);
			this.Controls.Add(this.editReport);
			this.Controls.SetChildIndex(this.editReport, 0);
			this.HelpTopic = "gui/FormReportGenerator.html";
			this.Name = "FormReportGenerator";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Report Generator";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
