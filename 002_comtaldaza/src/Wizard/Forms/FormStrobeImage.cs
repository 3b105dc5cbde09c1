/*
 * Hosts an EditStrobe control that is fed either a bare file name or a view element. From the
 * element it takes the video path and, when found, the kinematics events.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using com.taldaza.Wizard.Controls;

namespace com.taldaza.Wizard.Forms
{
	/// <summary>
	/// Makes a strobe image from a video and its events.
	/// </summary>
	public class FormStrobeImage : FormStandard
	{
		public FormStrobeImage()
		{
			InitializeComponent();
		}

		public FormStrobeImage(XmlElement view) : this()
		{
			XmlElement = view;
		}

		public string FileName
		{
			set { editStrobe.FileName = value; }
		}

		/// <summary>
		/// Takes the video of a view element and the events of its kinematics.
		/// </summary>
		public XmlElement XmlElement
		{
			set
			{
				// A view without kinematics leaves the events unset, but the video file is still
				// assigned.
				Kinematics kinematics = Kinematics.GetKinematics(value);
				if (kinematics != null)
				{
					editStrobe.EventCollection = kinematics.EventCollection;
				}
				FileName = Global.FileManager.GetFileInfo(value).FullName;
			}
		}

		#region Windows Form Designer generated code
		private com.taldaza.Wizard.Controls.EditStrobe editStrobe;

		private void InitializeComponent()
		{
			this.editStrobe = new com.taldaza.Wizard.Controls.EditStrobe();
			this.SuspendLayout();
			this.editStrobe.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.editStrobe.Location = new System.Drawing.Point(0, 0);
			this.editStrobe.Name = "editStrobe";
			this.editStrobe.Size = new System.Drawing.Size(792, 528);
			this.editStrobe.TabIndex = 4;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(792, 566);
			this.Controls.Add(this.editStrobe);
			this.Controls.SetChildIndex(this.editStrobe, 0);
			this.HelpTopic = "gui/FormStrobeImage.html";
			this.Name = "FormStrobeImage";
			this.Singleton = false;
			this.StartPosition = FormStartPosition.Manual;
			this.Text = "Strobe Image";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
