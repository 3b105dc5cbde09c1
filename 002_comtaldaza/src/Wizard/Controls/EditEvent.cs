/*
 * Edits a single event element. Assigning XmlElement loads it through Event.Get into the frame
 * spinner, the time and value labels, the name box and the type list. Only manual events can be
 * edited; for all others these inputs are disabled. A frame change is written straight into the
 * loaded event and marks the control dirty. SaveToXml then adds the name, saves the event and
 * sorts its kinematics' collection.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using com.taldaza.Common;
using com.taldaza.Wizard.Forms;

namespace com.taldaza.Wizard.Controls
{
	public class EditEvent : BaseControl, IControlXml
	{
		private GroupBox grpEvent;
		private EditDropDownList eType;
		private NumericUpDown numFrame;
		private Label label1;
		private Label lblValueValue;
		private Label lblTimeValue;
		private Label lblValueLabel;
		private Label lblTimeLabel;
		private Button cmdShowClue;
		private com.taldaza.Wizard.Controls.EditText eName;
		private XmlElement xmlEvent;
		/// <summary>
		/// Object read from xmlEvent and only set by LoadFromXml, so an element must be assigned
		/// before UpdateEvent or SaveToXml can run; edits go into this object, not into the XML
		/// directly.
		/// </summary>
		private Event ev;
		private System.ComponentModel.IContainer components = null;

		private string filter="";

		public EditEvent()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			InitializeControls();
		}
		public EditEvent(XmlElement value) 
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// The four type entries are added before XmlElement is set, so LoadFromXml can select
			// one of them.
			InitializeControls();
			XmlElement=value;
		}

		private void InitializeControls()
		{
			this.eType.ddlValue.Items.AddRange(new object[] {
																"automatic",
																"manual",
																"start",
																"finish"});
		}

		#region IControlXml Members
		public XmlElement XmlElement
		{
			get { return xmlEvent; }
			set 
			{ 
				xmlEvent=value;
				LoadFromXml(); 
			}
		}
		public void LoadFromXml()
		{
			if(xmlEvent==null) return;

			ev=Event.Get(xmlEvent);
			// Frames count from zero, so 100 frames give a range of 0 to 99; Maximum is set before
			// Value so the frame is bounded by this kinematics rather than the designer's 1000.
			numFrame.Maximum=ev.FrameCount-1;
			numFrame.Value=Convert.ToDecimal(ev.Frame);
			lblTimeValue.Text=ev.Time.ToString("F2")+" s";
			lblValueValue.Text=ev.Value.ToString("F2")+" "+ev.Units;
			eName.txtValue.Text=ev.Description;
			// The manual test comes first: a manual event of Start type shows "manual", and only
			// non-manual events map Start to "start" and End to "finish".
			eType.Value=ev.IsManual ? "manual" : ev.Type==EventType.Start ? "start" : ev.Type==EventType.End ? "finish" : "automatic";

			eType.Enabled=ev.IsManual;
			numFrame.Enabled=ev.IsManual;
			eName.Enabled=ev.IsManual;
		}
		public void SaveToXml()
		{
			// Pulls the spinner's current frame into ev and marks the control dirty before the
			// name is copied and the event saved.
			UpdateEvent();
			ev.Description=eName.txtValue.Text;
			ev.Save();		
			// The kinematics' events are put in frame order again, and the lists and timelines
			// that show them are told.
			ev.Kinematics.EventCollection.Sort();
		}
		#endregion
		#region IControlFilter Members
		public string Filter 
		{ 
			get { return filter; }
			set { filter=value; }
		}
		#endregion

		#region Private method(s)

		private void UpdateEvent()
		{
			IsDirty=true;
			ev.Frame=(int)numFrame.Value;
			// Time is read back from ev after its frame is set, so the label follows the new
			// frame.
			this.lblTimeValue.Text=ev.Time.ToString("F2")+" s";
		}
		#endregion
		#region Component Designer generated code

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null  )
				components.Dispose();

			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.grpEvent = new GroupBox();
			this.cmdShowClue = new Button();
			this.lblValueValue = new Label();
			this.lblTimeValue = new Label();
			this.lblValueLabel = new Label();
			this.lblTimeLabel = new Label();
			this.label1 = new Label();
			this.numFrame = new NumericUpDown();
			this.eType = new com.taldaza.Wizard.Controls.EditDropDownList();
			this.eName = new com.taldaza.Wizard.Controls.EditText();
			this.grpEvent.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numFrame)).BeginInit();
			this.SuspendLayout();
			// 
			// grpEvent
			// 
			this.grpEvent.Controls.Add(this.cmdShowClue);
			this.grpEvent.Controls.Add(this.lblValueValue);
			this.grpEvent.Controls.Add(this.lblTimeValue);
			this.grpEvent.Controls.Add(this.lblValueLabel);
			this.grpEvent.Controls.Add(this.lblTimeLabel);
			this.grpEvent.Controls.Add(this.label1);
			this.grpEvent.Controls.Add(this.numFrame);
			this.grpEvent.Controls.Add(this.eType);
			this.grpEvent.Controls.Add(this.eName);
			this.grpEvent.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grpEvent.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpEvent.Location = new System.Drawing.Point(0, 0);
			this.grpEvent.Name = "grpEvent";
			this.grpEvent.Size = new System.Drawing.Size(392, 104);
			this.grpEvent.TabIndex = 0;
			this.grpEvent.TabStop = false;
			this.grpEvent.Text = "Event";
			// 
			// cmdShowClue
			// 
			this.cmdShowClue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdShowClue.Enabled = false;
			this.cmdShowClue.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdShowClue.Location = new System.Drawing.Point(328, 28);
			this.cmdShowClue.Name = "cmdShowClue";
			this.cmdShowClue.Size = new System.Drawing.Size(56, 23);
			this.cmdShowClue.TabIndex = 9;
			this.cmdShowClue.Text = "&Show";
			this.cmdShowClue.ToolTip = "Show definition of clue";
			// 
			// lblValueValue
			// 
			this.lblValueValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblValueValue.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblValueValue.Location = new System.Drawing.Point(232, 34);
			this.lblValueValue.Name = "lblValueValue";
			this.lblValueValue.Size = new System.Drawing.Size(88, 14);
			this.lblValueValue.TabIndex = 8;
			this.lblValueValue.Text = "N/A";
			// 
			// lblTimeValue
			// 
			this.lblTimeValue.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblTimeValue.Location = new System.Drawing.Point(176, 34);
			this.lblTimeValue.Name = "lblTimeValue";
			this.lblTimeValue.Size = new System.Drawing.Size(48, 14);
			this.lblTimeValue.TabIndex = 7;
			this.lblTimeValue.Text = "...";
			// 
			// lblValueLabel
			// 
			this.lblValueLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblValueLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblValueLabel.Location = new System.Drawing.Point(232, 16);
			this.lblValueLabel.Name = "lblValueLabel";
			this.lblValueLabel.Size = new System.Drawing.Size(144, 14);
			this.lblValueLabel.TabIndex = 6;
			this.lblValueLabel.Text = "Value";
			// 
			// lblTimeLabel
			// 
			this.lblTimeLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblTimeLabel.Location = new System.Drawing.Point(176, 16);
			this.lblTimeLabel.Name = "lblTimeLabel";
			this.lblTimeLabel.Size = new System.Drawing.Size(48, 14);
			this.lblTimeLabel.TabIndex = 5;
			this.lblTimeLabel.Text = "Time";
			// 
			// label1
			// 
			this.label1.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.label1.Location = new System.Drawing.Point(120, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(48, 14);
			this.label1.TabIndex = 4;
			this.label1.Text = "Frame";
			// 
			// numFrame
			// 
			this.numFrame.BackColor = System.Drawing.Color.WhiteSmoke;
			this.numFrame.Location = new System.Drawing.Point(120, 32);
			this.numFrame.Maximum = new System.Decimal(new int[] {
																	 1000,
																	 0,
																	 0,
																	 0});
			this.numFrame.Name = "numFrame";
			this.numFrame.Size = new System.Drawing.Size(48, 20);
			this.numFrame.TabIndex = 3;
			this.numFrame.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numFrame.ValueDouble = 0;
			this.numFrame.ValueInt32 = 0;
			this.numFrame.ValueSingle = 0;
			this.numFrame.ValueChanged += new System.EventHandler(this.numFrame_ValueChanged);
			// 
			// eType
			// 
			this.eType.Description = "Type";
			this.eType.HelpTopic = null;
			this.eType.IsDirty = false;
			this.eType.Location = new System.Drawing.Point(8, 16);
			this.eType.Name = "eType";
			this.eType.ShowGradient = false;
			this.eType.Size = new System.Drawing.Size(112, 40);
			this.eType.TabIndex = 1;
			this.eType.Value = "";
			// 
			// eName
			// 
			this.eName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.eName.Description = "Name";
			this.eName.Filter = "";
			this.eName.HelpTopic = null;
			this.eName.IsDirty = false;
			this.eName.Location = new System.Drawing.Point(8, 56);
			this.eName.Name = "eName";
			this.eName.ShowGradient = false;
			this.eName.Size = new System.Drawing.Size(376, 40);
			this.eName.TabIndex = 0;
			this.eName.Value = "";
			this.eName.ValueAttribute = "name";
			this.eName.XmlElement = null;
			// 
			// EditEvent
			// 
			this.Controls.Add(this.grpEvent);
			this.Name = "EditEvent";
			this.Size = new System.Drawing.Size(392, 104);
			this.grpEvent.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numFrame)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void numFrame_ValueChanged(object sender, System.EventArgs e)
		{
			UpdateEvent();
		}
	}
}
