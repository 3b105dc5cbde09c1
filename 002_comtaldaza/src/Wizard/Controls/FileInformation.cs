/*
 * Shows a file's name, creation time and last write time in labels next to fixed captions.
 * Assigning FileName is the only way these labels get filled in.
 */
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace com.taldaza.Wizard.Controls
{
	/// <summary>
	/// Displays the name and dates of a file.
	/// </summary>
	public class FileInformation : BaseControl
	{
		private Label lblModified;
		private Label lblCreated;
		private Label lblFileName;
		private Label label5;
		private Label label4;
		private Label label3;
		private Label label2;
		private Label label1;
		private Label label6;
		private Label label7;
		private System.ComponentModel.IContainer components = null;

		private string filename = "";
		/// <summary>
		/// Initializes a new <see cref="FileInformation"/>
		/// </summary>
		public FileInformation()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Gets or sets the filename
		/// </summary>
		public string FileName
		{
			get { return filename; }
			set
			{
				// The name is kept even if no such file exists. In that case the labels are left
				// as they were, so they can still show an earlier file or the "..." placeholders.
				filename = value;
				if (File.Exists(value))
				{
					lblFileName.Text = value;
					FileInfo info = new FileInfo(value);
					// Both times are local times, formatted with the current culture's default
					// DateTime format.
					lblCreated.Text = info.CreationTime.ToString();
					lblModified.Text = info.LastWriteTime.ToString();
				}
			}
		}

		/// <summary>
		/// Called when the control is being disposed
		/// </summary>
		/// <param name="disposing"></param>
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
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblModified = new Label();
			this.lblCreated = new Label();
			this.lblFileName = new Label();
			this.label5 = new Label();
			this.label4 = new Label();
			this.label3 = new Label();
			this.label2 = new Label();
			this.label1 = new Label();
			this.label6 = new Label();
			this.label7 = new Label();
			this.SuspendLayout();
			// 
			// lblModified
			// 
			this.lblModified.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblModified.Location = new System.Drawing.Point(80, 72);
			this.lblModified.Name = "lblModified";
			this.lblModified.Size = new System.Drawing.Size(168, 14);
			this.lblModified.TabIndex = 15;
			this.lblModified.Text = "...";
			// 
			// lblCreated
			// 
			this.lblCreated.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblCreated.Location = new System.Drawing.Point(80, 48);
			this.lblCreated.Name = "lblCreated";
			this.lblCreated.Size = new System.Drawing.Size(168, 14);
			this.lblCreated.TabIndex = 14;
			this.lblCreated.Text = "...";
			// 
			// lblFileName
			// 
			this.lblFileName.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right) 
				| System.Windows.Forms.AnchorStyles.Bottom);
			this.lblFileName.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblFileName.Location = new System.Drawing.Point(80, 0);
			this.lblFileName.Name = "lblFileName";
			this.lblFileName.Size = new System.Drawing.Size(256, 40);
			this.lblFileName.TabIndex = 13;
			this.lblFileName.Text = "...";
			// 
			// label5
			// 
			this.label5.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.label5.Location = new System.Drawing.Point(256, 72);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(24, 14);
			this.label5.TabIndex = 12;
			this.label5.Text = "By";
			// 
			// label4
			// 
			this.label4.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.label4.Location = new System.Drawing.Point(256, 48);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(24, 14);
			this.label4.TabIndex = 11;
			this.label4.Text = "By";
			// 
			// label3
			// 
			this.label3.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.label3.Location = new System.Drawing.Point(0, 72);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(72, 14);
			this.label3.TabIndex = 10;
			this.label3.Text = "Last modified";
			// 
			// label2
			// 
			this.label2.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.label2.Location = new System.Drawing.Point(0, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 14);
			this.label2.TabIndex = 9;
			this.label2.Text = "Created";
			// 
			// label1
			// 
			this.label1.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 14);
			this.label1.TabIndex = 8;
			this.label1.Text = "Filename";
			// 
			// label6
			// 
			this.label6.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.label6.Location = new System.Drawing.Point(288, 48);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(24, 14);
			this.label6.TabIndex = 16;
			this.label6.Text = "N/A";
			// 
			// label7
			// 
			this.label7.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.label7.Location = new System.Drawing.Point(288, 72);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(24, 14);
			this.label7.TabIndex = 17;
			this.label7.Text = "N/A";
			// 
			// FileInformation
			// 
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.lblModified);
			this.Controls.Add(this.lblCreated);
			this.Controls.Add(this.lblFileName);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Name = "FileInformation";
			this.Size = new System.Drawing.Size(344, 88);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
