/*
 * A user control for capturing calibration video, setting its duration, and copying or pasting all
 * calibration videos, each action passing to the Kinematics object built from the XmlElement.
 * Assigning a non-null XmlElement runs LoadFromXml, which fetches that object, shows its duration
 * in the spinner and attaches the handlers. The buttons and spinner need that object, so they only
 * work after this load.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using com.taldaza.Common;
using System.Xml;

namespace com.taldaza.Wizard.Controls
{
	public class CaptureCalibration : BaseControl, IControlXml
	{
		/// <summary>
		/// Assigned only in LoadFromXml, and every click and value handler calls into it.
		/// </summary>
		private Kinematics kin;
		private Button cmdCaptureCalibration;
		private Label lblDuration;
		private System.Windows.Forms.NumericUpDown numDuration;
		private System.Windows.Forms.Label lblComments;
		private GroupBox grpCaptureVideos;
		private Button cmdResetAll;
		private Button cmdCopy;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private string filter = "";
		
		public event VideoChangedEventHandler VideoChanged;

		public CaptureCalibration()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		System.Xml.XmlElement _xmlElement;

		public XmlElement XmlElement
		{
			get
			{
				return _xmlElement;
			}
			set
			{
				// A null value is ignored, keeping the previous element and its loaded state.
				if (value == null)
					return;

				_xmlElement = value;
				LoadFromXml();				
			}
		}

		public string Filter
		{
			get
			{
				return filter;
			}
			set
			{
				filter = value;
			}
		}

		public void LoadFromXml()
		{
			this.kin = Kinematics.GetKinematics(this.XmlElement);
			// The spinner is enabled only when this app setting parses as true.
			bool DataCollectionAllowChangeCameraSettings = com.taldaza.Common.Parser.ToBoolean(Global.GetAppSetting("DataCollectionAllowChangeCameraSettings"));

			// The stored duration is clamped into the spinner range before display, since Value
			// throws outside Minimum..Maximum: for example 2.5 shows as 1.0, and 0.05 shows as
			// 0.1.
			this.numDuration.Value = Math.Max(this.numDuration.Minimum, Math.Min(this.numDuration.Maximum, System.Convert.ToDecimal(this.kin.DurationCalibration)));
			// Subscribed after Value is set, so the first load does not write the clamped value
			// back into kin.
			this.numDuration.ValueChanged += new System.EventHandler(this.numDuration_ValueChanged);
			this.numDuration.Enabled = DataCollectionAllowChangeCameraSettings;

			this.VideoChanged +=new VideoChangedEventHandler(OnVideoChanged);
		}

		public void SaveToXml()
		{
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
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
			this.grpCaptureVideos = new GroupBox();
			this.cmdCopy = new Button();
			this.cmdResetAll = new Button();
			this.lblComments = new System.Windows.Forms.Label();
			this.lblDuration = new Label();
			this.numDuration = new System.Windows.Forms.NumericUpDown();
			this.cmdCaptureCalibration = new Button();
			this.grpCaptureVideos.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numDuration)).BeginInit();
			this.SuspendLayout();
			// 
			// grpCaptureVideos
			// 
			this.grpCaptureVideos.Controls.Add(this.cmdCopy);
			this.grpCaptureVideos.Controls.Add(this.cmdResetAll);
			this.grpCaptureVideos.Controls.Add(this.lblComments);
			this.grpCaptureVideos.Controls.Add(this.lblDuration);
			this.grpCaptureVideos.Controls.Add(this.numDuration);
			this.grpCaptureVideos.Controls.Add(this.cmdCaptureCalibration);
			this.grpCaptureVideos.Dock = System.Windows.Forms.DockStyle.Top;
			this.grpCaptureVideos.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpCaptureVideos.Location = new System.Drawing.Point(0, 0);
			this.grpCaptureVideos.Name = "grpCaptureVideos";
			this.grpCaptureVideos.Size = new System.Drawing.Size(256, 120);
			this.grpCaptureVideos.TabIndex = 12;
			this.grpCaptureVideos.TabStop = false;
			this.grpCaptureVideos.Text = "Capture calibration video(s)";
			// 
			// cmdCopy
			// 
			this.cmdCopy.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.cmdCopy.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdCopy.Location = new System.Drawing.Point(176, 16);
			this.cmdCopy.Name = "cmdCopy";
			this.cmdCopy.Size = new System.Drawing.Size(72, 23);
			this.cmdCopy.TabIndex = 17;
			this.cmdCopy.Text = "Copy";
			this.cmdCopy.ToolTip = "Copy all calibration video(s) so they can be reused later";
			this.cmdCopy.Click += new System.EventHandler(this.cmdSaveAll_Click);
			// 
			// cmdResetAll
			// 
			this.cmdResetAll.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.cmdResetAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdResetAll.Location = new System.Drawing.Point(176, 40);
			this.cmdResetAll.Name = "cmdResetAll";
			this.cmdResetAll.Size = new System.Drawing.Size(72, 23);
			this.cmdResetAll.TabIndex = 16;
			this.cmdResetAll.Text = "Paste";
			this.cmdResetAll.ToolTip = "Paste all calibration video(s)";
			this.cmdResetAll.Click += new System.EventHandler(this.cmdResetAll_Click);
			// 
			// lblComments
			// 
			this.lblComments.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblComments.Location = new System.Drawing.Point(8, 72);
			this.lblComments.Name = "lblComments";
			this.lblComments.Size = new System.Drawing.Size(240, 40);
			this.lblComments.TabIndex = 15;
			this.lblComments.Text = "You only need to recapture calibration videos after changing camera settings";
			// 
			// lblDuration
			// 
			this.lblDuration.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblDuration.Location = new System.Drawing.Point(96, 16);
			this.lblDuration.Name = "lblDuration";
			this.lblDuration.Size = new System.Drawing.Size(64, 14);
			this.lblDuration.TabIndex = 14;
			this.lblDuration.Text = "Duration";
			// 
			// numDuration
			// 
			this.numDuration.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.numDuration.DecimalPlaces = 1;
			this.numDuration.Increment = new decimal(new int[] {
																   1,
																   0,
																   0,
																   65536});
			this.numDuration.Location = new System.Drawing.Point(96, 32);
			this.numDuration.Maximum = new decimal(new int[] {
																 10,
																 0,
																 0,
																 65536});
			this.numDuration.Minimum = new decimal(new int[] {
																 1,
																 0,
																 0,
																 65536});
			this.numDuration.Name = "numDuration";
			this.numDuration.Size = new System.Drawing.Size(64, 20);
			this.numDuration.TabIndex = 12;
			this.numDuration.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numDuration.Value = new decimal(new int[] {
															   1,
															   0,
															   0,
															   65536});
			// 
			// cmdCaptureCalibration
			// 
			this.cmdCaptureCalibration.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdCaptureCalibration.Location = new System.Drawing.Point(8, 16);
			this.cmdCaptureCalibration.Name = "cmdCaptureCalibration";
			this.cmdCaptureCalibration.Size = new System.Drawing.Size(80, 48);
			this.cmdCaptureCalibration.TabIndex = 10;
			this.cmdCaptureCalibration.Text = "Capture &Calibration...";
			this.cmdCaptureCalibration.ToolTip = "Capture or recapture calibration video(s) using DORTEBEX/CAPDV";
			this.cmdCaptureCalibration.Click += new System.EventHandler(this.cmdCaptureCalibration_Click);
			// 
			// CaptureCalibration
			// 
			this.Controls.Add(this.grpCaptureVideos);
			this.Name = "CaptureCalibration";
			this.Size = new System.Drawing.Size(256, 120);
			this.grpCaptureVideos.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numDuration)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Event Handler
		private void cmdCaptureCalibration_Click(object sender, System.EventArgs e)
		{			
			kin.CaptureCalibration();
			// Raised with null event args after a capture; once loaded, OnVideoChanged is one of
			// its subscribers.
			VideoChanged(this, null);
		}
		private void numDuration_ValueChanged(object sender, System.EventArgs e)
		{
			// The duration keeps its tenths, as the control allows from 0.1 to 1.0.
			kin.DurationCalibration = System.Convert.ToSingle(this.numDuration.Value);
		}

		#endregion
		/// <summary>
		/// Wired to the button captioned Paste.
		/// </summary>
		private void cmdResetAll_Click(object sender, System.EventArgs e)
		{
			kin.ResetAllCalibrationVideos();
		}

		/// <summary>
		/// Wired to the button captioned Copy.
		/// </summary>
		private void cmdSaveAll_Click(object sender, System.EventArgs e)
		{
			kin.SaveAllCalibrationVideos();
		}

		private void OnVideoChanged(object sender, EventArgs e) 
		{}
	}
}
