/*
 * Events window that builds an EditEvents control filling the client area and hands it the
 * element; the listing and editing happen inside that control.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using com.taldaza.Wizard.Controls;

namespace com.taldaza.Wizard.Forms
{
	/// <summary>
	/// Lists, adds, edits and removes the events of a p:dortebex3d element.
	/// </summary>
	public class FormEvents : FormStandard
	{
		public FormEvents(XmlElement xmlDortebex3d)
		{
			InitializeComponent();
			editEvents.XmlElement = xmlDortebex3d;
		}

		#region Windows Form Designer generated code
		private com.taldaza.Wizard.Controls.EditEvents editEvents;

		private void InitializeComponent()
		{
			this.editEvents = new com.taldaza.Wizard.Controls.EditEvents();
			this.SuspendLayout();
			this.editEvents.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.editEvents.Location = new System.Drawing.Point(0, 0);
			this.editEvents.Name = "editEvents";
			this.editEvents.Size = new System.Drawing.Size(792, 528);
			this.editEvents.TabIndex = 4;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(792, 566);
			this.Controls.Add(this.editEvents);
			this.Controls.SetChildIndex(this.editEvents, 0);
			this.HelpTopic = "gui/FormEvents.html";
			this.Name = "FormEvents";
			this.StartPosition = FormStartPosition.Manual;
			this.Text = "Events";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
