using System;
using System.Windows.Forms;
using System.Xml;
using com.taldaza.Wizard.Controls;

namespace com.taldaza.Wizard.Forms
{
	/// <summary>
	/// Shows one camera view: its video with the clues and the chart.
	/// </summary>
	public class FormView : FormStandard
	{
		public FormView()
		{
			InitializeComponent();
		}

		public FormView(XmlElement view) : this()
		{
			XmlElement = view;
		}

		public XmlElement XmlElement
		{
			set { editView.XmlElement = value; }
		}

		/// <summary>
		/// The view and its kinematics are written back into the analysis as the window closes, as
		/// FormEdit writes its editors (the events are written as they change).
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			editView.SaveToXml();
			base.OnClosing(e);
		}

		#region Windows Form Designer generated code
		private com.taldaza.Wizard.Controls.EditView editView;

		private void InitializeComponent()
		{
			this.editView = new com.taldaza.Wizard.Controls.EditView();
			this.SuspendLayout();
			this.editView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.editView.Location = new System.Drawing.Point(0, 0);
			this.editView.Name = "editView";
			this.editView.Size = new System.Drawing.Size(792, 528);
			this.editView.TabIndex = 4;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(792, 566);
			this.Controls.Add(this.editView);
			this.Controls.SetChildIndex(this.editView, 0);
			this.HelpTopic = "gui/FormView.html";
			this.Name = "FormView";
			this.Singleton = false;
			this.StartPosition = FormStartPosition.Manual;
			this.Text = "View";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
