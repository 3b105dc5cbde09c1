/*
 * Collects strobe settings (blend mode and options, blend level, background mode, deinterlace,
 * reference color and video, save images) and copies them into a VideoProcessor. The constructor
 * builds the layout, assigns each enum dropdown its enum type with the first entry selected, and
 * attaches a new VideoProcessor. GetValuesFromBo only checks for null, so nothing flows from the
 * processor back into the controls. SaveValuesToBo must be called before the processor runs, since
 * only that call writes the control values into it.
 */
using com.taldaza.Common;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.IO;

namespace com.taldaza.Wizard.Controls
{
	public class EditStrobeControls : BaseControl
	{
		public VideoProcessor VideoProcessor
		{
			get
			{
				return _vp;
			}
			set
			{
				_vp = value;
				// Assigning null throws ApplicationException from GetValuesFromBo, after _vp has
				// already been set.
				GetValuesFromBo();
			}
		}
		private VideoProcessor _vp = null;

		private CheckBox chkSaveImages;
		private Label label1;
		private DropDownListEnum	ddlBlendOptions;
		private NumericUpDown		numBlendLevel;
		private Label				lblBlendingLevel;
		private Label				lblReferenceVideo;
		private Label				lblReferenceColor;
		private FileSelector		fsReferenceVideo;
		private ColorSelector		csReferenceColor;
		private Label				label3;
		private DropDownListEnum	ddlBlendMode;
		private Label				label2;
		private DropDownListEnum	ddlBackgroundMode;
		private Label				lblDeinterlace;
		private DropDownListEnum	ddlDeinterlace;
		private System.ComponentModel.IContainer components = null;

		public EditStrobeControls()
		{
			InitializeComponent();
			InitializeControls();
		}

		private void InitializeControls()
		{
			ddlBackgroundMode.Type			= typeof(StrobeBackgroundMode);
			ddlBackgroundMode.SelectedIndex	= 0;
			ddlBackgroundMode.PropertyChanged	+= new PropertyChangedEventHandler(OnBackgroundModeChanged);
			// Called once directly so the color and video selectors start enabled or disabled to
			// match the initial selection; the handler ignores its arguments, so null is accepted.
			OnBackgroundModeChanged(this, null);

			ddlBlendMode.Type				= typeof(StrobeBlendMode);
			ddlBlendMode.SelectedIndex		= 0;

			ddlBlendOptions.Type			= typeof(StrobeBlendOptions);
			ddlBlendOptions.SelectedIndex	= 0;

		    ddlDeinterlace.Type  = typeof(VideoDeinterlace);
		    ddlDeinterlace.SelectedIndex = 0;

			csReferenceColor.Value			= Color.Black;

			// EditStrobeSimple subscribes to StatusChanged on this instance, so assigning another
			// processor later leaves that subscription on the old one.
			VideoProcessor = new VideoProcessor();
		}

		public void GetValuesFromBo()
		{
			if(_vp==null)
			{
				throw new ApplicationException("VideoProcessor cannot be null");
			}
		}
		
		public void SaveValuesToBo()
		{
			if(_vp==null)
			{
				throw new ApplicationException("VideoProcessor cannot be null");
			}
            // Output size always follows input size; nothing here lets it differ.
            _vp.OutputSize = _vp.InputSize;
            // SelectedIndex is cast directly to the enum, so dropdown order must match enum
            // values: index 2 becomes the value 2.
            _vp.StrobeBlendMode = (StrobeBlendMode)ddlBlendMode.SelectedIndex;
            _vp.StrobeBlendOptions = (StrobeBlendOptions)ddlBlendOptions.SelectedIndex;
            _vp.StrobeBackgroundMode = (StrobeBackgroundMode)ddlBackgroundMode.SelectedIndex;
            _vp.BlendLevel = numBlendLevel.ValueInt32;
		    _vp.Deinterlace = (VideoDeinterlace) ddlDeinterlace.SelectedIndex;
            _vp.ReferenceColor = csReferenceColor.Value;
			// A path that does not exist is skipped and the processor keeps its previous
			// ReferenceVideo.
			if(File.Exists(fsReferenceVideo.FileName))
			{
				_vp.ReferenceVideo = fsReferenceVideo.FileName;
			}
			_vp.SaveImages = chkSaveImages.Checked;
		}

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
			this.chkSaveImages = new CheckBox();
			this.label1 = new Label();
			this.ddlBlendOptions = new DropDownListEnum();
			this.numBlendLevel = new NumericUpDown();
			this.lblBlendingLevel = new Label();
			this.lblReferenceVideo = new Label();
			this.lblReferenceColor = new Label();
			this.fsReferenceVideo = new FileSelector();
			this.csReferenceColor = new ColorSelector();
			this.label3 = new Label();
			this.ddlBlendMode = new DropDownListEnum();
			this.label2 = new Label();
			this.ddlBackgroundMode = new DropDownListEnum();
			this.lblDeinterlace = new Label();
			this.ddlDeinterlace = new com.taldaza.Wizard.Controls.DropDownListEnum();
			((System.ComponentModel.ISupportInitialize)(this.numBlendLevel)).BeginInit();
			this.SuspendLayout();
			// 
			// chkSaveImages
			// 
			this.chkSaveImages.Filter = "";
			this.chkSaveImages.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkSaveImages.Location = new System.Drawing.Point(412, 20);
			this.chkSaveImages.Name = "chkSaveImages";
			this.chkSaveImages.Size = new System.Drawing.Size(84, 16);
			this.chkSaveImages.TabIndex = 35;
			this.chkSaveImages.Text = "Save images";
			this.chkSaveImages.XmlElement = null;
			// 
			// label1
			// 
			this.label1.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.label1.Location = new System.Drawing.Point(0, 48);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(88, 14);
			this.label1.TabIndex = 25;
			this.label1.Text = "Blending options";
			// 
			// ddlBlendOptions
			// 
			this.ddlBlendOptions.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ddlBlendOptions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlBlendOptions.Filter = "";
			this.ddlBlendOptions.Location = new System.Drawing.Point(0, 64);
			this.ddlBlendOptions.Name = "ddlBlendOptions";
			this.ddlBlendOptions.Size = new System.Drawing.Size(108, 21);
			this.ddlBlendOptions.TabIndex = 26;
			this.ddlBlendOptions.Type = null;
			this.ddlBlendOptions.XmlElement = null;
			// 
			// numBlendLevel
			// 
			this.numBlendLevel.BackColor = System.Drawing.Color.WhiteSmoke;
			this.numBlendLevel.Location = new System.Drawing.Point(112, 64);
			this.numBlendLevel.Maximum = new decimal(new int[] {
                                                                    10,
                                                                    0,
                                                                    0,
                                                                    0});
			this.numBlendLevel.Minimum = new decimal(new int[] {
                                                                    1,
                                                                    0,
                                                                    0,
                                                                    0});
			this.numBlendLevel.Name = "numBlendLevel";
			this.numBlendLevel.Size = new System.Drawing.Size(40, 20);
			this.numBlendLevel.TabIndex = 28;
			this.numBlendLevel.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numBlendLevel.Value = new decimal(new int[] {
                                                                 3,
                                                                 0,
                                                                 0,
                                                                 0});
			this.numBlendLevel.ValueDouble = 3;
			this.numBlendLevel.ValueInt32 = 3;
			this.numBlendLevel.ValueSingle = 3;
			// 
			// lblBlendingLevel
			// 
			this.lblBlendingLevel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblBlendingLevel.Location = new System.Drawing.Point(112, 48);
			this.lblBlendingLevel.Name = "lblBlendingLevel";
			this.lblBlendingLevel.Size = new System.Drawing.Size(40, 14);
			this.lblBlendingLevel.TabIndex = 27;
			this.lblBlendingLevel.Text = "Level";
			// 
			// lblReferenceVideo
			// 
			this.lblReferenceVideo.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblReferenceVideo.Location = new System.Drawing.Point(172, 48);
			this.lblReferenceVideo.Name = "lblReferenceVideo";
			this.lblReferenceVideo.Size = new System.Drawing.Size(108, 14);
			this.lblReferenceVideo.TabIndex = 29;
			this.lblReferenceVideo.Text = "Reference video";
			// 
			// lblReferenceColor
			// 
			this.lblReferenceColor.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblReferenceColor.Location = new System.Drawing.Point(328, 48);
			this.lblReferenceColor.Name = "lblReferenceColor";
			this.lblReferenceColor.Size = new System.Drawing.Size(36, 14);
			this.lblReferenceColor.TabIndex = 33;
			this.lblReferenceColor.Text = "Color";
			// 
			// fsReferenceVideo
			// 
			this.fsReferenceVideo.AllowDrop = true;
			this.fsReferenceVideo.Filter = "Video files (*.avi)|*.avi";
			this.fsReferenceVideo.HelpTopic = "wizard.html";
			this.fsReferenceVideo.InitialDirectory = "";
			this.fsReferenceVideo.IsDirty = false;
			this.fsReferenceVideo.Location = new System.Drawing.Point(172, 64);
			this.fsReferenceVideo.Name = "fsReferenceVideo";
			this.fsReferenceVideo.ShowGradient = false;
			this.fsReferenceVideo.Size = new System.Drawing.Size(148, 21);
			this.fsReferenceVideo.TabIndex = 30;
			this.fsReferenceVideo.Title = "Select reference video file";
			this.fsReferenceVideo.ToolTip = "Select a new file...";
			// 
			// csReferenceColor
			// 
			this.csReferenceColor.Description = "Reference";
			this.csReferenceColor.HelpTopic = null;
			this.csReferenceColor.IsDirty = false;
			this.csReferenceColor.Location = new System.Drawing.Point(328, 68);
			this.csReferenceColor.Name = "csReferenceColor";
			this.csReferenceColor.ShowColor = false;
			this.csReferenceColor.ShowGradient = false;
			this.csReferenceColor.Size = new System.Drawing.Size(72, 14);
			this.csReferenceColor.TabIndex = 34;
			this.csReferenceColor.Value = System.Drawing.Color.Black;
			// 
			// label3
			// 
			this.label3.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.label3.Location = new System.Drawing.Point(0, 0);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(140, 14);
			this.label3.TabIndex = 18;
			this.label3.Text = "Blending mode";
			// 
			// ddlBlendMode
			// 
			this.ddlBlendMode.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ddlBlendMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlBlendMode.Enabled = false;
			this.ddlBlendMode.Filter = "";
			this.ddlBlendMode.Location = new System.Drawing.Point(0, 16);
			this.ddlBlendMode.Name = "ddlBlendMode";
			this.ddlBlendMode.Size = new System.Drawing.Size(152, 21);
			this.ddlBlendMode.TabIndex = 19;
			this.ddlBlendMode.Type = null;
			this.ddlBlendMode.XmlElement = null;
			// 
			// label2
			// 
			this.label2.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.label2.Location = new System.Drawing.Point(172, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(144, 14);
			this.label2.TabIndex = 20;
			this.label2.Text = "Background";
			// 
			// ddlBackgroundMode
			// 
			this.ddlBackgroundMode.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ddlBackgroundMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlBackgroundMode.Filter = "";
			this.ddlBackgroundMode.Location = new System.Drawing.Point(172, 16);
			this.ddlBackgroundMode.Name = "ddlBackgroundMode";
			this.ddlBackgroundMode.Size = new System.Drawing.Size(148, 21);
			this.ddlBackgroundMode.TabIndex = 21;
			this.ddlBackgroundMode.Type = null;
			this.ddlBackgroundMode.XmlElement = null;
			// 
			// lblDeinterlace
			// 
			this.lblDeinterlace.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblDeinterlace.Location = new System.Drawing.Point(324, 0);
			this.lblDeinterlace.Name = "lblDeinterlace";
			this.lblDeinterlace.Size = new System.Drawing.Size(68, 14);
			this.lblDeinterlace.TabIndex = 23;
			this.lblDeinterlace.Text = "Deinterlace";
			// 
			// ddlDeinterlace
			// 
			this.ddlDeinterlace.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ddlDeinterlace.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlDeinterlace.Filter = "";
			this.ddlDeinterlace.Location = new System.Drawing.Point(324, 16);
			this.ddlDeinterlace.Name = "ddlDeinterlace";
			this.ddlDeinterlace.Size = new System.Drawing.Size(84, 21);
			this.ddlDeinterlace.TabIndex = 24;
			this.ddlDeinterlace.Type = null;
			this.ddlDeinterlace.XmlElement = null;
			// 
			// EditStrobeControls
			// 
			this.Controls.Add(this.chkSaveImages);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.ddlBlendOptions);
			this.Controls.Add(this.numBlendLevel);
			this.Controls.Add(this.lblBlendingLevel);
			this.Controls.Add(this.lblReferenceVideo);
			this.Controls.Add(this.lblReferenceColor);
			this.Controls.Add(this.fsReferenceVideo);
			this.Controls.Add(this.csReferenceColor);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.ddlBlendMode);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.ddlBackgroundMode);
			this.Controls.Add(this.lblDeinterlace);
			this.Controls.Add(this.ddlDeinterlace);
			this.Name = "EditStrobeControls";
			this.Size = new System.Drawing.Size(508, 88);
			((System.ComponentModel.ISupportInitialize)(this.numBlendLevel)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		private void OnBackgroundModeChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Index 1 enables only the color selector, index 3 only the video selector, and any
			// other index disables both.
			csReferenceColor.Enabled	= (ddlBackgroundMode.SelectedIndex == 1);
			fsReferenceVideo.Enabled	= (ddlBackgroundMode.SelectedIndex == 3);
		}
	}
}
