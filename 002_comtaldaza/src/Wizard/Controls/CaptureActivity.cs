/*
 * Binds a small capture panel to a Kinematics object read from an XmlElement. Setting XmlElement
 * loads the camera count and activity duration into two spinners and sets the temp-video folder to
 * the system temp path. Only after that does it hook the change handlers, so on the first load
 * those assignments do not write back. Spinner edits and the capture button write into the
 * Kinematics object. Camera-count changes and captures also raise VideoChanged. SaveToXml writes
 * nothing, so the state is held in the Kinematics object.
 */
using System;
using System.Drawing;
using System.Xml;
using System.Windows.Forms;
using com.taldaza.Common;

namespace com.taldaza.Wizard.Controls
{
	public class CaptureActivity : BaseControl, IControlXml
	{
		/// <summary>
		/// Stays null until XmlElement is first assigned a non-null element, and every event
		/// handler dereferences it.
		/// </summary>
		private Kinematics kin = null;

		#region Private Data
		private System.Windows.Forms.GroupBox grp2;
		private System.Windows.Forms.Label lblDuration;
		private System.Windows.Forms.Label lblCameras;
		private com.taldaza.Wizard.Controls.DirectorySelector dirTemp;
		private System.Windows.Forms.Label lblTempVideos;
		private Button cmdCaptureActivity;
		private System.Windows.Forms.NumericUpDown numDuration;
		private System.Windows.Forms.NumericUpDown numCameras;				
		System.Xml.XmlElement _xmlElement;
		
		#endregion

		#region VideoChanged event
		/// <summary>
		/// Backing delegate for VideoChanged, invoked directly by the handlers below with null
		/// EventArgs.
		/// </summary>
		private event VideoChangedEventHandler videoChanged;
		public event VideoChangedEventHandler VideoChanged
		{
			add{videoChanged += value;}
			remove{videoChanged -= value;}
		}
		#endregion

		private System.ComponentModel.IContainer components = null;
		private string filter = "";
		public CaptureActivity()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		#region IControlXml Implementation
		/// <summary>
		/// Set or get the applicable XmlElement.
		/// </summary>
		public System.Xml.XmlElement XmlElement
		{
			get{ return _xmlElement; }
			// A null assignment is ignored, keeping the previous element and Kinematics object.
			set{ if (value == null) return;
				_xmlElement = value; 
				LoadFromXml(); 
			}
		}
		/// <summary>
		/// Set or Get the filter. This has no effect on display.
		/// </summary>
		public string Filter
		{
			get { return this.filter; }
			set { this.filter = value; }
		}
		/// <summary>
		/// Load data from XmlElement.
		/// </summary>
		public void LoadFromXml()
		{
			kin = Kinematics.GetKinematics(XmlElement);
			// This app setting alone decides whether both spinners can be edited; when false they
			// only display the stored values.
			bool data_collection_mode = Parser.ToBoolean(Global.GetAppSetting("DataCollectionAllowChangeCameraSettings"));

			// NumericUpDown rejects values outside Minimum..Maximum (1–6 cameras, 1–600 seconds)
			// with ArgumentOutOfRangeException, so the stored values must fall in these ranges.
			this.numCameras.Value = Convert.ToDecimal(kin.CamerasSpecified);
			this.numCameras.ValueChanged += new System.EventHandler(this.numCameras_ValueChanged);
			this.numCameras.Enabled = data_collection_mode;

			this.numDuration.Value = Convert.ToDecimal(kin.DurationActivity);
			this.numDuration.ValueChanged += new System.EventHandler(this.numDuration_ValueChanged);
			this.numDuration.Enabled = data_collection_mode;

			// The folder always starts as the system temp directory and is not read from the XML.
			this.dirTemp.SelectedPath = System.IO.Path.GetTempPath();

			this.dirTemp.DirectoryChanged += new DirectoryChangedEventHandler(dirTemp_DirectoryChanged);
			this.VideoChanged += new VideoChangedEventHandler(this.OnVideoChanged);
		}
		/// <summary>
		/// Save data to XmlElement.
		/// </summary>
		public void SaveToXml()
		{
		}
		#endregion

		#region Clean-up code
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
		#endregion

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.grp2 = new System.Windows.Forms.GroupBox();
			this.lblDuration = new System.Windows.Forms.Label();
			this.lblCameras = new System.Windows.Forms.Label();
			this.numDuration = new System.Windows.Forms.NumericUpDown();
			this.numCameras = new System.Windows.Forms.NumericUpDown();
			this.dirTemp = new com.taldaza.Wizard.Controls.DirectorySelector();
			this.lblTempVideos = new System.Windows.Forms.Label();
			this.cmdCaptureActivity = new Button();
			this.grp2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numDuration)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numCameras)).BeginInit();
			this.SuspendLayout();
			// 
			// grp2
			// 
			this.grp2.Controls.Add(this.lblDuration);
			this.grp2.Controls.Add(this.lblCameras);
			this.grp2.Controls.Add(this.numDuration);
			this.grp2.Controls.Add(this.numCameras);
			this.grp2.Controls.Add(this.dirTemp);
			this.grp2.Controls.Add(this.lblTempVideos);
			this.grp2.Controls.Add(this.cmdCaptureActivity);
			this.grp2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grp2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grp2.Location = new System.Drawing.Point(0, 0);
			this.grp2.Name = "grp2";
			this.grp2.Size = new System.Drawing.Size(224, 120);
			this.grp2.TabIndex = 14;
			this.grp2.TabStop = false;
			this.grp2.Text = "Capture activity video(s)";
			// 
			// lblDuration
			// 
			this.lblDuration.Location = new System.Drawing.Point(152, 16);
			this.lblDuration.Name = "lblDuration";
			this.lblDuration.Size = new System.Drawing.Size(64, 14);
			this.lblDuration.TabIndex = 18;
			this.lblDuration.Text = "Duration (s)";
			// 
			// lblCameras
			// 
			this.lblCameras.Location = new System.Drawing.Point(96, 16);
			this.lblCameras.Name = "lblCameras";
			this.lblCameras.Size = new System.Drawing.Size(56, 14);
			this.lblCameras.TabIndex = 17;
			this.lblCameras.Text = "Cameras";
			// 
			// numDuration
			// 
			this.numDuration.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.numDuration.DecimalPlaces = 1;
			this.numDuration.Location = new System.Drawing.Point(152, 32);
			this.numDuration.Maximum = new System.Decimal(new int[] {
																		600,
																		0,
																		0,
																		0});
			this.numDuration.Minimum = new System.Decimal(new int[] {
																		1,
																		0,
																		0,
																		0});
			this.numDuration.Name = "numDuration";
			this.numDuration.Size = new System.Drawing.Size(64, 20);
			this.numDuration.TabIndex = 16;
			this.numDuration.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numDuration.Value = new System.Decimal(new int[] {
																	  1,
																	  0,
																	  0,
																	  0});
			// 
			// numCameras
			// 
			this.numCameras.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.numCameras.Location = new System.Drawing.Point(96, 32);
			this.numCameras.Maximum = new System.Decimal(new int[] {
																	   6,
																	   0,
																	   0,
																	   0});
			this.numCameras.Minimum = new System.Decimal(new int[] {
																	   1,
																	   0,
																	   0,
																	   0});
			this.numCameras.Name = "numCameras";
			this.numCameras.Size = new System.Drawing.Size(48, 20);
			this.numCameras.TabIndex = 15;
			this.numCameras.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numCameras.Value = new System.Decimal(new int[] {
																	 1,
																	 0,
																	 0,
																	 0});
			// 
			// dirTemp
			// 
			this.dirTemp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.dirTemp.Location = new System.Drawing.Point(8, 88);
			this.dirTemp.Name = "dirTemp";
			this.dirTemp.SelectedPath = null;
			this.dirTemp.Size = new System.Drawing.Size(208, 24);
			this.dirTemp.TabIndex = 11;
			this.dirTemp.HelpTopic = null;
			// 
			// lblTempVideos
			// 
			this.lblTempVideos.Location = new System.Drawing.Point(8, 72);
			this.lblTempVideos.Name = "lblTempVideos";
			this.lblTempVideos.Size = new System.Drawing.Size(104, 14);
			this.lblTempVideos.TabIndex = 10;
			this.lblTempVideos.Text = "Temporary videos";
			// 
			// cmdCaptureActivity
			// 
			this.cmdCaptureActivity.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdCaptureActivity.Location = new System.Drawing.Point(8, 16);
			this.cmdCaptureActivity.Name = "cmdCaptureActivity";
			this.cmdCaptureActivity.Size = new System.Drawing.Size(80, 48);
			this.cmdCaptureActivity.TabIndex = 0;
			this.cmdCaptureActivity.Text = "Capture &Activity...";
			this.cmdCaptureActivity.ToolTip = "Capture or recapture activity video(s) using DORTEBEX/CAPDV";
			this.cmdCaptureActivity.Click += new System.EventHandler(this.cmdCaptureActivity_Click);
			// 
			// DORTEBEXCaptureActivity
			// 
			this.Controls.Add(this.grp2);
			this.Name = "DORTEBEXCaptureActivity";
			this.Size = new System.Drawing.Size(224, 120);
			this.grp2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numDuration)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numCameras)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Event handlers
		private void cmdCaptureActivity_Click(object sender, System.EventArgs e)
		{
			// VideoChanged is raised only after CaptureActivity returns.
			kin.CaptureActivity();
			videoChanged(this, null);
		}
		private void numCameras_ValueChanged(object sender, System.EventArgs e)
		{
			kin.CamerasSpecified = Convert.ToInt32(numCameras.Value);
			// A camera-count change notifies subscribers; a duration change does not.
			videoChanged(this, null);
		}
		private void numDuration_ValueChanged(object sender, System.EventArgs e)
		{
			// The spinner shows one decimal, but Convert.ToInt32 rounds to whole seconds with
			// halves going to even: 2.5 gives 2 and 3.5 gives 4.
			kin.DurationActivity = Convert.ToInt32(numDuration.Value);
		}
		private void dirTemp_DirectoryChanged(object sender, System.EventArgs e)
		{
		}
		#endregion
		#region Event handling
		private void OnVideoChanged(object sender, System.EventArgs e)
		{
		}
		#endregion
	}
}
