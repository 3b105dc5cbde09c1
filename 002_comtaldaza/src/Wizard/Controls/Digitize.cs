/*
 * A wizard page that shows a protocol XML element's control points, points, segments and filter,
 * next to a button that starts digitizing. Assigning XmlElement runs LoadFromXml, which gets a
 * Kinematics object from the element and fills the control-point list itself. It hands the same
 * element to the point and segment list views, and gives the filter editor a filter child element.
 * The click handler uses that Kinematics object, so an element must be assigned before the button
 * is used. SaveToXml writes nothing back.
 */
namespace com.taldaza.Wizard.Controls
{
	using System;
	using System.Drawing;
	using System.Xml;
	using System.Xml.XPath;
	using System.Windows.Forms;
	using System.ComponentModel;
	using com.taldaza.Common;

	/// <summary>
	/// Wizard page for digitizing a kinematics protocol.
	/// </summary>
	public class Digitize : BaseControl, com.taldaza.Wizard.Controls.IControlXml
	{
		/// <summary>
		/// Set only by LoadFromXml and read by the Digitize button handler.
		/// </summary>
		private Kinematics kin;
		private Panel panelLeft;
		private GroupBox grpControlPoints;
		private GroupBox grpSegments;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Splitter splitter2;
		private GroupBox grpPoints;
		private System.Windows.Forms.Splitter splitter3;
		private GroupBox grpDigi;
		private Label lblInstructions;
		private Button cmdDigitize;
		private System.Xml.XmlElement xmlElement;
		private com.taldaza.Wizard.Controls.ListViewPoints lvPoints;
		private com.taldaza.Wizard.Controls.ListViewSegments lvSegments;
		private ListView listControl;
		private com.taldaza.Wizard.Controls.EditFilter editfilter;
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Kept only for the Filter property; the filter editor gets its data from LoadFromXml
		/// instead.
		/// </summary>
		private string filter = "";

		public Digitize()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			InitializeControl();
		}

		#region IControlXml Members

		public XmlElement XmlElement
		{
			get { return xmlElement; }
			set
			{
				xmlElement = value;
				// Every assignment reloads all lists, even if the same element is assigned again.
				this.LoadFromXml();
			}
		}

		public string Filter
		{
			get { return filter; }
			set { filter = value; }
		}


		public void LoadFromXml()
		{
			// With no element, the lists and group titles keep whatever they showed before.
			if (this.XmlElement == null) return;

			// get the Kinematics element and Experiment objects, pass them to the various ListViews
			this.kin = Kinematics.GetKinematics(this.XmlElement);

			// load each list view
			this.LoadControlPoints();
			this.LoadPoints();
			this.LoadSegments();
			// This step can add a new p:filter child to the element, so loading may change the
			// document.
			this.LoadFilter();

			// groupbox titles
			string strName = this.XmlElement.GetAttribute("name");
			this.grpControlPoints.Text = "Control points - " + strName;
			this.grpPoints.Text = "Points - " + strName;
			this.grpSegments.Text = "Segments - " + strName;
		}

		public void SaveToXml()
		{
			// nothing for now
		}


		#endregion

		private void InitializeControl()
		{
			// The column order must match the subitems LoadControlPoints adds: number, X, Y, Z,
			// then name.
			this.listControl.Columns.Add("Nr", 40, HorizontalAlignment.Left);
			this.listControl.Columns.Add("X", 50, HorizontalAlignment.Right);
			this.listControl.Columns.Add("Y", 50, HorizontalAlignment.Right);
			this.listControl.Columns.Add("Z", 50, HorizontalAlignment.Right);
			this.listControl.Columns.Add("Name", 120, HorizontalAlignment.Left);
		}


		// load custom controls
		private void LoadPoints()
		{
			this.lvPoints.XmlElement = this.XmlElement;
		}

		private void LoadSegments()
		{
			this.lvSegments.XmlElement = this.XmlElement;
		}

		private void LoadControlPoints()
		{
			// Clearing first lets a reload replace the old rows instead of adding to them.
			this.listControl.Items.Clear();
			XPathNodeIterator xpni = XmlProcessor.GetXPathNodeIterator(this.XmlElement, "child::p:control");
			while (xpni.MoveNext())
			{
				XmlElement xel = (XmlElement)((IHasXmlNode)xpni.Current).GetNode();
				// CurrentPosition starts at 1 after the first MoveNext, so the rows are numbered
				// 1, 2, 3 in document order.
				ListViewItem lvi = new ListViewItem(xpni.CurrentPosition.ToString());

				// double.Parse uses the current culture and throws if an attribute is not a
				// number, which leaves only the rows added so far.
				double dX = double.Parse(xel.GetAttribute("x"));
				double dY = double.Parse(xel.GetAttribute("y"));
				double dZ = double.Parse(xel.GetAttribute("z"));

				// F2 gives two decimals, so 1.5 is shown as "1.50".
				lvi.SubItems.Add(dX.ToString("F2"));
				lvi.SubItems.Add(dY.ToString("F2"));
				lvi.SubItems.Add(dZ.ToString("F2"));
				lvi.SubItems.Add(xel.GetAttribute("name"));
				lvi.ImageIndex = Global.IconFactory.GetGeneralImageIndex("control");
				lvi.XmlElement = xel;
				this.listControl.Items.Add(lvi);
			}
		}

		private void LoadFilter()
		{
			XmlElement xel = XmlProcessor.SelectSingleElement(this.XmlElement, "child::p:filter");
			// Creating a missing filter element means the editor never gets null.
			if (xel == null)
			{
				xel = XmlProcessor.CreateElement(this.XmlElement, "p:filter");
				this.XmlElement.AppendChild(xel);
			}

			this.editfilter.XmlElement = xel;
		}


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panelLeft = new Panel();
			this.grpPoints = new GroupBox();
			this.lvPoints = new com.taldaza.Wizard.Controls.ListViewPoints();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.grpSegments = new GroupBox();
			this.lvSegments = new com.taldaza.Wizard.Controls.ListViewSegments();
			this.grpControlPoints = new GroupBox();
			this.listControl = new ListView();
			this.splitter3 = new System.Windows.Forms.Splitter();
			this.grpDigi = new GroupBox();
			this.editfilter = new com.taldaza.Wizard.Controls.EditFilter();
			this.lblInstructions = new Label();
			this.cmdDigitize = new Button();
			this.panelLeft.SuspendLayout();
			this.grpPoints.SuspendLayout();
			this.grpSegments.SuspendLayout();
			this.grpControlPoints.SuspendLayout();
			this.grpDigi.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelLeft
			// 
			this.panelLeft.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panelLeft.Controls.Add(this.grpPoints);
			this.panelLeft.Controls.Add(this.splitter2);
			this.panelLeft.Controls.Add(this.splitter1);
			this.panelLeft.Controls.Add(this.grpSegments);
			this.panelLeft.Controls.Add(this.grpControlPoints);
			this.panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelLeft.Location = new System.Drawing.Point(0, 0);
			this.panelLeft.Name = "panelLeft";
			this.panelLeft.Size = new System.Drawing.Size(344, 360);
			this.panelLeft.TabIndex = 0;
			this.panelLeft.AutoScroll = true;
			// 
			// grpPoints
			// 
			this.grpPoints.Controls.Add(this.lvPoints);
			this.grpPoints.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grpPoints.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpPoints.Location = new System.Drawing.Point(0, 115);
			this.grpPoints.Name = "grpPoints";
			this.grpPoints.Size = new System.Drawing.Size(344, 137);
			this.grpPoints.TabIndex = 4;
			this.grpPoints.TabStop = false;
			this.grpPoints.Text = "Points";
			// 
			// lvPoints
			// 
			this.lvPoints.AllowColumnReorder = true;
			this.lvPoints.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lvPoints.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvPoints.FullRowSelect = true;
			this.lvPoints.HideSelection = false;
			this.lvPoints.Location = new System.Drawing.Point(3, 16);
			this.lvPoints.MultiSelect = false;
			this.lvPoints.Name = "lvPoints";
			this.lvPoints.Size = new System.Drawing.Size(338, 118);
			this.lvPoints.TabIndex = 0;
			this.lvPoints.View = System.Windows.Forms.View.Details;
			this.lvPoints.XmlElement = null;
			// 
			// splitter2
			// 
			this.splitter2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter2.Location = new System.Drawing.Point(0, 252);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(344, 4);
			this.splitter2.TabIndex = 3;
			this.splitter2.TabStop = false;
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Location = new System.Drawing.Point(0, 112);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(344, 3);
			this.splitter1.TabIndex = 2;
			this.splitter1.TabStop = false;
			// 
			// grpSegments
			// 
			this.grpSegments.Controls.Add(this.lvSegments);
			this.grpSegments.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.grpSegments.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpSegments.Location = new System.Drawing.Point(0, 256);
			this.grpSegments.Name = "grpSegments";
			this.grpSegments.Size = new System.Drawing.Size(344, 104);
			this.grpSegments.TabIndex = 1;
			this.grpSegments.TabStop = false;
			this.grpSegments.Text = "Segments";
			// 
			// lvSegments
			// 
			this.lvSegments.AllowColumnReorder = true;
			this.lvSegments.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lvSegments.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvSegments.FullRowSelect = true;
			this.lvSegments.HideSelection = false;
			this.lvSegments.Location = new System.Drawing.Point(3, 16);
			this.lvSegments.MultiSelect = false;
			this.lvSegments.Name = "lvSegments";
			this.lvSegments.Size = new System.Drawing.Size(338, 85);
			this.lvSegments.TabIndex = 0;
			this.lvSegments.View = System.Windows.Forms.View.Details;
			this.lvSegments.XmlElement = null;
			// 
			// grpControlPoints
			// 
			this.grpControlPoints.Controls.Add(this.listControl);
			this.grpControlPoints.Dock = System.Windows.Forms.DockStyle.Top;
			this.grpControlPoints.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpControlPoints.Location = new System.Drawing.Point(0, 0);
			this.grpControlPoints.Name = "grpControlPoints";
			this.grpControlPoints.Size = new System.Drawing.Size(344, 112);
			this.grpControlPoints.TabIndex = 0;
			this.grpControlPoints.TabStop = false;
			this.grpControlPoints.Text = "Control Points";
			// 
			// listControl
			// 
			this.listControl.AllowColumnReorder = true;
			this.listControl.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.listControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listControl.FullRowSelect = true;
			this.listControl.HideSelection = false;
			this.listControl.Location = new System.Drawing.Point(3, 16);
			this.listControl.MultiSelect = false;
			this.listControl.Name = "listControl";
			this.listControl.Size = new System.Drawing.Size(338, 93);
			this.listControl.TabIndex = 0;
			this.listControl.View = System.Windows.Forms.View.Details;
			// 
			// splitter3
			// 
			this.splitter3.Location = new System.Drawing.Point(344, 0);
			this.splitter3.Name = "splitter3";
			this.splitter3.Size = new System.Drawing.Size(3, 360);
			this.splitter3.TabIndex = 1;
			this.splitter3.TabStop = false;
			// 
			// grpDigi
			// 
			this.grpDigi.Controls.Add(this.editfilter);
			this.grpDigi.Controls.Add(this.lblInstructions);
			this.grpDigi.Controls.Add(this.cmdDigitize);
			this.grpDigi.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grpDigi.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpDigi.Location = new System.Drawing.Point(347, 0);
			this.grpDigi.Name = "grpDigi";
			this.grpDigi.Size = new System.Drawing.Size(197, 360);
			this.grpDigi.TabIndex = 2;
			this.grpDigi.TabStop = false;
			this.grpDigi.Text = "DORTEBEX/DIGI4";
			// 
			// editfilter
			// 
			this.editfilter.Filter = "";
			this.editfilter.IsDirty = false;
			this.editfilter.Location = new System.Drawing.Point(8, 80);
			this.editfilter.Name = "editfilter";
			this.editfilter.Size = new System.Drawing.Size(144, 136);
			this.editfilter.TabIndex = 6;
			this.editfilter.HelpTopic = null;
			this.editfilter.XmlElement = null;
			// 
			// lblInstructions
			// 
			this.lblInstructions.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblInstructions.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblInstructions.Location = new System.Drawing.Point(8, 224);
			this.lblInstructions.Name = "lblInstructions";
			this.lblInstructions.Size = new System.Drawing.Size(184, 128);
			this.lblInstructions.TabIndex = 5;
			this.lblInstructions.Text = "Instructions:";
			// 
			// cmdDigitize
			// 
			this.cmdDigitize.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdDigitize.Location = new System.Drawing.Point(8, 16);
			this.cmdDigitize.Name = "cmdDigitize";
			this.cmdDigitize.Size = new System.Drawing.Size(136, 64);
			this.cmdDigitize.TabIndex = 4;
			this.cmdDigitize.Text = "&Digitize...";
			this.cmdDigitize.ToolTip = "Launch DORTEBEX/DIGI4";
			this.cmdDigitize.Click += new System.EventHandler(this.cmdDigitize_Click);
			// 
			// Digitize
			// 
			this.Controls.Add(this.grpDigi);
			this.Controls.Add(this.splitter3);
			this.Controls.Add(this.panelLeft);
			this.Name = "Digitize";
			this.Size = new System.Drawing.Size(544, 360);
			this.panelLeft.ResumeLayout(false);
			this.grpPoints.ResumeLayout(false);
			this.grpSegments.ResumeLayout(false);
			this.grpControlPoints.ResumeLayout(false);
			this.grpDigi.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void cmdDigitize_Click(object sender, System.EventArgs e)
		{
			// If the video files are missing, the user is asked; Yes digitizes anyway and No does
			// nothing.
			if (this.kin.CheckVideoFiles())
				this.kin.Digitize();
			else
			{
				string strMessage = "The video file(s) required for this protocol are not present in" +
					Environment.NewLine + Environment.CurrentDirectory +
					Environment.NewLine + Environment.NewLine +
					"We recommend that you capture videos first. Proceed anyway?";
				if (Global.ShowYesNoQuestion(strMessage) == DialogResult.Yes)
					this.kin.Digitize();
			}
		}
	}
}
