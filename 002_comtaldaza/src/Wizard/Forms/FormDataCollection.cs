/*
 * Runs one protocol element through capture, digitizing and quality checks, editing that element
 * in place as it goes. On Load the form fills its controls from the element's attributes, opens
 * the nearest page URL, lists the element's points and looks for an existing result file. The
 * capture and digitize buttons first set a "mode" attribute. They then rebuild the element's
 * generated capture, sequence and view children from the current control values. A wrapped copy is
 * written to a temporary instructions file, and an external program is started with that path
 * while the form blocks until it exits. After digitizing, the result file is looked for again, and
 * the check buttons are enabled based on whether it exists and its kinematics loaded.
 */
using System;
using System.Drawing;
using System.Xml;
using System.Xml.XPath;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;

using com.taldaza.Common;
using com.taldaza.Wizard.Controls;

namespace com.taldaza.Wizard.Forms
{
	public class FormDataCollection : FormStandard
	{
		#region Members

		/// <summary>
		/// The protocol element given to the constructor; "mode", "value" and the generated
		/// children are written straight into it, so the chart and renderer forms see those
		/// changes.
		/// </summary>
		private XmlElement xmlDortebex3d;
		private string fileName;
		/// <summary>
		/// Null when loading failed; Display and View are only enabled while this is non-null.
		/// </summary>
		private Kinematics kin;

		[DllImport("User32.dll")] 
		private static extern bool SetForegroundWindow(IntPtr hWnd); 

		[DllImport("User32.dll")] 
		private static extern bool SetActiveWindow(IntPtr hWnd); 

		#endregion

		#region Properties

		public string FileName 
		{ 
			get { return fileName; } 
		}		
		/// <summary>
		/// Namespace URI given to every element that AddDORTEBEXInstructions creates.
		/// </summary>
		private string nameSpace = "http://www.taldaza.com/dortebex/wizard/protocol";

		#endregion

		#region Form Designer

		private com.taldaza.Wizard.Controls.Panel panelBackground;
		private com.taldaza.Wizard.Controls.Panel panelRight;
		private com.taldaza.Wizard.Controls.GroupBox grp1;
		private com.taldaza.Wizard.Controls.GroupBox grp4;
		private com.taldaza.Wizard.Controls.Label dortebexLabel1;
		private com.taldaza.Wizard.Controls.Label dortebexLabel5;
		private System.Windows.Forms.NumericUpDown numDuration1;
		private System.Windows.Forms.NumericUpDown numCameras1;
		private com.taldaza.Wizard.Controls.Button cmdCaptureCalibration;
		private com.taldaza.Wizard.Controls.FileSelector dortebex3dfile;
		protected com.taldaza.Wizard.Controls.Button cmdView;
		protected com.taldaza.Wizard.Controls.Button cmdDisplay;
		protected com.taldaza.Wizard.Controls.Button cmdRender;
		protected com.taldaza.Wizard.Controls.Button cmdChart;
		private com.taldaza.Wizard.Controls.GroupBox grp2;
		private com.taldaza.Wizard.Controls.DirectorySelector dirTemp;
		private com.taldaza.Wizard.Controls.Label lblTempVideos;
		private com.taldaza.Wizard.Controls.Button cmdCaptureActivity;
		private com.taldaza.Wizard.Controls.GroupBox grp3;
		private System.Windows.Forms.ListBox listPoints;
		private com.taldaza.Wizard.Controls.Button cmdDigitize;
		private com.taldaza.Wizard.Controls.WebBrowser browser;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The node must be an XmlElement or the cast throws. InitializeComponent sets Text to
		/// "Data Collection" before the name is appended, so a name of "Jump" gives "Data
		/// Collection - Jump".
		/// </summary>
		public FormDataCollection(XmlNode node)
		{
			xmlDortebex3d = (XmlElement)node;
			InitializeComponent();
			Text += " - " + xmlDortebex3d.GetAttribute("name");
		}
        /// <summary>
        /// Activity-capture controls; numCameras2 is disabled in the designer and only follows
        /// numCameras1 through numCameras1_ValueChanged.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numDuration2;
        private System.Windows.Forms.NumericUpDown numCameras2;
        private com.taldaza.Wizard.Controls.Label dortebexLabel2;
        private com.taldaza.Wizard.Controls.Label dortebexLabel3;
		

		#endregion

		#region Form Handling

		private void LoadForm()
		{
			// Only the calibration camera count and both durations follow this setting;
			// numCameras2 stays disabled either way.
			bool allowChangeCameraSetting = Parser.ToBoolean(Global.GetAppSetting("DataCollectionAllowChangeCameraSettings"));
			numCameras1.Enabled = allowChangeCameraSetting;
			numDuration1.Enabled = allowChangeCameraSetting;
			numDuration2.Enabled = allowChangeCameraSetting;

			int cameras = 1;
			// A missing attribute reads as an empty string, so int.Parse throws; the exception is
			// traced and the count stays 1.
			try { cameras = int.Parse(xmlDortebex3d.GetAttribute("cameras"));} catch(Exception ex) { Global.Trace(ex); }
			numCameras1.Value = Convert.ToDecimal(cameras);

			float durationActivity = 10;
			// Same fallback pattern: an absent or unparsable duration leaves 10 seconds;
			// numDuration2 accepts 1 to 600.
			try { durationActivity = float.Parse(xmlDortebex3d.GetAttribute("duration"));} catch(Exception ex) { Global.Trace(ex); }
			// Calibration duration is always reset to 0.5 s whatever the XML holds; the designer
			// limits numDuration1 to 0.1 to 1.0 in steps of 0.1 (the 65536 flag is decimal scale
			// 1).
			numDuration1.Value = Convert.ToDecimal(.5);
			numDuration2.Value = Convert.ToDecimal(durationActivity);

			// InitializeDirectories assigns the stored path before attaching DirectoryChanged.
			InitializeDirectories();
			InitializeBrowser(xmlDortebex3d);
			DisplayPoints(xmlDortebex3d);
			UpdateButtons(xmlDortebex3d);
		}

		private void InitializeDirectories()
		{
			// Falls back to the system temp path when no value has been stored yet.
			dirTemp.SelectedPath      = (string)Global.Registry.GetValue("PathTemporaryVideos", System.IO.Path.GetTempPath());
			dirTemp.DirectoryChanged += new DirectoryChangedEventHandler(dirTemp_DirectoryChanged);
		}

		/// <summary>
		/// Appends without clearing the list, so calling it a second time would duplicate the
		/// names.
		/// </summary>
		private void DisplayPoints(XmlNode xmlDortebex3d)
		{
			XPathNodeIterator iterator = XmlProcessor.GetXPathNodeIterator(xmlDortebex3d, "child::p:point");
			while(iterator.MoveNext())
			{
				XmlElement xmlPoint   = (XmlElement)((IHasXmlNode)iterator.Current).GetNode();
				string     pointName  = xmlPoint.GetAttribute("name");
				listPoints.Items.Add(pointName);
			}
		}

		/// <summary>
		/// The predicate skips nodes with no url attribute or an empty one. Only the node at the
		/// last iterator position navigates, so at most one Navigate call is made.
		/// </summary>
		private void InitializeBrowser(XmlNode xmlCurrentTreeNode)
		{
			string xpath = "ancestor-or-self::*[@url!='']";
			XPathNodeIterator iterator = XmlProcessor.GetXPathNodeIterator(xmlCurrentTreeNode, xpath);
			while(iterator.MoveNext())
			{
				if(iterator.CurrentPosition == iterator.Count)
				{
					XmlNode xmlCurrent    = ((IHasXmlNode)iterator.Current).GetNode();
					string  url           = ((XmlElement)xmlCurrent).GetAttribute("url");
					browser.Navigate(Global.FileManager.GetFullPath(UriBase.AbsolutePath, url));
				}
			}
		}

		/// <summary>
		/// The installation path is joined by plain concatenation, so it must end with a separator.
		/// WaitForExit blocks the UI thread until capdv.exe exits, and the two Win32 calls then
		/// bring this form back to the front.
		/// </summary>
		private void StartCapDV()
		{
			string pathDORTEBEX      = Global.GetDORTEBEXInstallationPath();
			string programCapdv  = pathDORTEBEX + "capdv.exe";
			ProcessStartInfo startInfo = new ProcessStartInfo(programCapdv);
			startInfo.Arguments        = CreateInstructions();
			startInfo.WorkingDirectory = pathDORTEBEX;
            // Repaints the main form before the blocking wait.
            Global.FormMain.Refresh();
			Process process = Process.Start(startInfo);
			process.WaitForExit();
			SetForegroundWindow(this.Handle);
			SetActiveWindow(this.Handle);
		}

		/// <summary>
		/// The existence check covers whichever views the element holds right now: generated ones,
		/// or the originals if nothing has been generated yet. With no views at all, filesPresent
		/// stays true and no prompt appears.
		/// </summary>
		private void StartDigi()
		{
			// Test to see if files are present
			bool filesPresent = true;
			string     xpath          = "child::p:view";
			XPathNodeIterator iterator = XmlProcessor.GetXPathNodeIterator(xmlDortebex3d, xpath);
			while(iterator.MoveNext())
			{
				XmlElement xmlView    = (XmlElement)((IHasXmlNode)iterator.Current).GetNode();
				if(!File.Exists(xmlView.GetAttribute("video"))) { filesPresent = false; }
				if(!File.Exists(xmlView.GetAttribute("calvideo"))) { filesPresent = false; }
			}
			if(!filesPresent)
			{
				// The default button is No, so pressing Enter cancels; the mode attribute has
				// already been set to "automatic" at this point.
				DialogResult result = System.Windows.Forms.MessageBox.Show("The video file(s) required for this protocol are not present in" + Environment.NewLine + Environment.CurrentDirectory + Environment.NewLine + Environment.NewLine + "We recommend that you capture videos first. Proceed anyway?", "DORTEBEX/Wizard", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
				if(result == DialogResult.No) { return; }
			}

			
			// Tries to start the DORTEBEX digitizer
			string pathDORTEBEX      = Global.GetDORTEBEXInstallationPath();
			string programDigi   = pathDORTEBEX + "digi4_32.exe";
			ProcessStartInfo startInfo = new ProcessStartInfo(programDigi);
			startInfo.Arguments        = CreateInstructions();
			startInfo.WorkingDirectory = pathDORTEBEX;
            Global.FormMain.Refresh();
			Process process      = Process.Start(startInfo);
			process.WaitForExit();
			SetForegroundWindow(this.Handle);
			SetActiveWindow(this.Handle);

			// The digitizer's result is looked for in the current directory under the protocol id.
			// A copy of it cached before the digitizer wrote it would be empty, so the cache is
			// emptied first.
			Kinematics.ClearCache();
			// For example, an id of "Jump.3d" with current directory C:\Data gives
			// C:\Data\Jump.3d, which then re-enables or disables the check buttons.
			UpdateFileName(Path.Combine(Environment.CurrentDirectory, xmlDortebex3d.GetAttribute("id")));
		}

		/// <summary>
		/// Callers set this before launching so the value goes out in the clone that
		/// CreateInstructions writes.
		/// </summary>
		private void SetMode(string mode)
		{
			xmlDortebex3d.SetAttribute("mode", mode);
		}

		/// <summary>
		/// Every call regenerates the children and overwrites the same temp file. The file holds a
		/// p:protocol wrapper with copies of the subject height and weight inputs, if any, followed
		/// by a full clone of the protocol element.
		/// </summary>
		private string CreateInstructions()
		{
			RemoveDORTEBEXInstructions(xmlDortebex3d);
			AddDORTEBEXInstructions(xmlDortebex3d);

			string temp                  = System.IO.Path.GetTempPath() + "dortebex3d-instructions.xml";
			// A null encoding makes XmlTextWriter write UTF-8.
			XmlTextWriter xmlTextWriter  = new XmlTextWriter(temp, null);
			xmlTextWriter.Formatting     = Formatting.Indented;
			xmlTextWriter.WriteStartDocument();
			xmlTextWriter.WriteComment("Generated by DORTEBEX/Wizard " + Application.ProductVersion + " on " + DateTime.Today.ToLongDateString() + " at " + DateTime.Now.ToLongTimeString());
			// The wrapper is never added to the document; it only exists to produce OuterXml.
			XmlElement  elem       = XmlProcessor.CreateElement(xmlDortebex3d, "p:protocol");
			XmlElement clone       = (XmlElement)xmlDortebex3d.Clone();
			// The leading "//" searches the whole owner document, and the first match is taken.
			string xpath1          = "//p:input-numeric[@type='subject-height']";
			XmlNode subject1       = XmlProcessor.SelectSingleNode(xmlDortebex3d, xpath1);
			if(subject1!=null) { elem.AppendChild(subject1.Clone());}
			string xpath2          = "//p:input-numeric[@type='subject-weight']";
			XmlNode subject2       = XmlProcessor.SelectSingleNode(xmlDortebex3d, xpath2);
			if(subject2!=null) {elem.AppendChild(subject2.Clone());}

			elem.AppendChild(clone);

			// WriteRaw copies the formatted markup without escaping it.
			xmlTextWriter.WriteRaw(XmlProcessor.FormatXml(elem.OuterXml));
			xmlTextWriter.Flush();
			xmlTextWriter.Close();

			// When enabled, shows the written file in a modal dialog before the program is
			// launched.
			if(Parser.ToBoolean(Global.GetAppSetting("DataCollectionShowCommunicationSettings")))
			{
				FormTemplate formTemplate = new FormTemplate(temp);
				Global.ShowFormDialog(formTemplate);
			}

			// The quotes keep a path with spaces as one argument, e.g.
			// xml="C:\Temp\dortebex3d-instructions.xml".
			return "xml=\"" + temp + "\"";
		}
		
		/// <summary>
		/// Walks backwards because each removal shifts the indexes of later children. Matching is
		/// on local name only, so any namespace counts, and running this before each Add keeps the
		/// children from piling up.
		/// </summary>
		private void RemoveDORTEBEXInstructions(XmlNode xmlDortebex3d)
		{
			for(int i=xmlDortebex3d.ChildNodes.Count-1;i>=0;i--)
			{
				string localName = xmlDortebex3d.ChildNodes[i].LocalName;
				if(localName.Equals("capture") | localName.Equals("sequence") | localName.Equals("view"))
				{
					xmlDortebex3d.RemoveChild(xmlDortebex3d.ChildNodes[i]);
				}
			}
		}

		/// <summary>
		/// The base name is the id lowercased with every ".3d" removed, e.g. "Jump.3D" becomes
		/// "jump". With two cameras this yields jump.cam1.avi, jump.cam2.avi, jump.cal.cam1.avi and
		/// jump.cal.cam2.avi in the current directory.
		/// </summary>
		private void AddDORTEBEXInstructions(XmlElement xmlDortebex3d)
		{
			string xmlCurrentName   = xmlDortebex3d.GetAttribute("name");
			string dortebex3DFile       = xmlDortebex3d.GetAttribute("id").ToLower().Replace(".3d","");
			string videoPath        = Environment.CurrentDirectory + Path.DirectorySeparatorChar;

			// Capture base
			XmlElement xmlCapture = xmlDortebex3d.OwnerDocument.CreateElement("p:capture", nameSpace);
			xmlCapture.SetAttribute("base", dortebex3DFile);
			// Capture cameras and duration
			xmlCapture.SetAttribute("cameras", numCameras1.Value.ToString());
			// "F2" formats with the current culture, e.g. 12.5 becomes "12.50".
			xmlCapture.SetAttribute("duration", numDuration2.Value.ToString("F2"));
			// Capture calibration base
			xmlCapture.SetAttribute("calbase",  dortebex3DFile + ".cal");
			xmlCapture.SetAttribute("calduration", numDuration1.Value.ToString("F2"));
			// Capture path
			xmlCapture.SetAttribute("avipath", videoPath);
			// Capture temp path
			xmlCapture.SetAttribute("temppath", dirTemp.SelectedPath);
			xmlDortebex3d.AppendChild(xmlCapture);

			// Sequence info
			XmlElement xmlSequence = xmlDortebex3d.OwnerDocument.CreateElement("p:sequence", nameSpace);
			xmlSequence.SetAttribute("name", xmlCurrentName);
			xmlSequence.SetAttribute("cf", videoPath + dortebex3DFile + ".cf");
			xmlDortebex3d.AppendChild(xmlSequence);

			// Views
			for(int i=0;i<Convert.ToInt32(numCameras1.Value);i++)
			{
				// Camera numbers and file suffixes are 1-based.
				int ii                 = i+1;
				XmlElement xmlView     = xmlDortebex3d.OwnerDocument.CreateElement("p:view", nameSpace);
				xmlView.SetAttribute("name", "View " + ii);
				xmlView.SetAttribute("camera", ii.ToString());
				xmlView.SetAttribute("video",     videoPath + dortebex3DFile + ".cam" + ii + ".avi");
				xmlView.SetAttribute("calvideo",  videoPath + dortebex3DFile + ".cal.cam" + ii + ".avi");
				xmlDortebex3d.AppendChild(xmlView);
			}
		}

		/// <summary>
		/// The "value" attribute holds the result file name; a bare name resolves against the
		/// current directory.
		/// </summary>
		private void UpdateButtons(XmlElement xmlDortebex3d)
		{
            string value      = xmlDortebex3d.GetAttribute("value");
            UpdateFileName(value);
		}

		private void UpdateFileName(string value)
		{
			fileName          = value;
			dortebex3dfile.FileName = value;
			try
			{
				kin           = Kinematics.GetKinematics(value);
				// Only after a successful load is the attribute cut down to the bare name, e.g.
				// C:\Data\Jump.3d becomes "Jump.3d".
				xmlDortebex3d.SetAttribute("value", new FileInfo(value).Name);
			}
			catch(Exception ex) { kin = null; Global.Trace(ex); }
			// The check buttons depend on the file existing. Display and View also need the
			// kinematics to have loaded.
			bool enabled  = File.Exists(value);
			// Chart and Render only need the file, so they can be enabled while kin is null.
			cmdChart.Enabled    = enabled;
			cmdDisplay.Enabled  = enabled && kin != null;
			cmdRender.Enabled   = enabled;
			cmdView.Enabled     = enabled && kin != null;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormDataCollection));
            this.grp1 = new com.taldaza.Wizard.Controls.GroupBox();
            this.dortebexLabel1 = new com.taldaza.Wizard.Controls.Label();
            this.dortebexLabel5 = new com.taldaza.Wizard.Controls.Label();
            this.numDuration1 = new System.Windows.Forms.NumericUpDown();
            this.numCameras1 = new System.Windows.Forms.NumericUpDown();
            this.cmdCaptureCalibration = new com.taldaza.Wizard.Controls.Button();
            this.grp4 = new com.taldaza.Wizard.Controls.GroupBox();
            this.dortebex3dfile = new com.taldaza.Wizard.Controls.FileSelector();
            this.cmdView = new com.taldaza.Wizard.Controls.Button();
            this.cmdDisplay = new com.taldaza.Wizard.Controls.Button();
            this.cmdRender = new com.taldaza.Wizard.Controls.Button();
            this.cmdChart = new com.taldaza.Wizard.Controls.Button();
            this.panelBackground = new com.taldaza.Wizard.Controls.Panel();
            this.browser = new com.taldaza.Wizard.Controls.WebBrowser();
            this.panelRight = new com.taldaza.Wizard.Controls.Panel();
            this.grp3 = new com.taldaza.Wizard.Controls.GroupBox();
            this.listPoints = new System.Windows.Forms.ListBox();
            this.cmdDigitize = new com.taldaza.Wizard.Controls.Button();
            this.grp2 = new com.taldaza.Wizard.Controls.GroupBox();
            this.dortebexLabel2 = new com.taldaza.Wizard.Controls.Label();
            this.dortebexLabel3 = new com.taldaza.Wizard.Controls.Label();
            this.numDuration2 = new System.Windows.Forms.NumericUpDown();
            this.numCameras2 = new System.Windows.Forms.NumericUpDown();
            this.dirTemp = new com.taldaza.Wizard.Controls.DirectorySelector();
            this.lblTempVideos = new com.taldaza.Wizard.Controls.Label();
            this.cmdCaptureActivity = new com.taldaza.Wizard.Controls.Button();
            this.grp1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDuration1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCameras1)).BeginInit();
            this.grp4.SuspendLayout();
            this.panelBackground.SuspendLayout();
            this.panelRight.SuspendLayout();
            this.grp3.SuspendLayout();
            this.grp2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDuration2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCameras2)).BeginInit();
            this.SuspendLayout();
            // 
            // cmdClose
            // 
            this.cmdClose.Location = new System.Drawing.Point(704, 544);
            this.cmdClose.Name = "cmdClose";
            // 
            // cmdHelp
            // 
            this.cmdHelp.Location = new System.Drawing.Point(624, 544);
            this.cmdHelp.Name = "cmdHelp";
            // 
            // lblProductTitle
            // 
            this.lblProductTitle.Location = new System.Drawing.Point(0, 536);
            this.lblProductTitle.Name = "lblProductTitle";
            // 
            // urlHome
            // 
            this.urlHome.Name = "urlHome";
            // 
            // grp1
            // 
            this.grp1.Controls.Add(this.dortebexLabel1);
            this.grp1.Controls.Add(this.dortebexLabel5);
            this.grp1.Controls.Add(this.numDuration1);
            this.grp1.Controls.Add(this.numCameras1);
            this.grp1.Controls.Add(this.cmdCaptureCalibration);
            this.grp1.Dock = System.Windows.Forms.DockStyle.Top;
            this.grp1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grp1.Location = new System.Drawing.Point(4, 4);
            this.grp1.Name = "grp1";
            this.grp1.Size = new System.Drawing.Size(224, 64);
            this.grp1.TabIndex = 8;
            this.grp1.TabStop = false;
            this.grp1.Text = "1 - Capture calibration video(s)";
            // 
            // dortebexLabel1
            // 
            this.dortebexLabel1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dortebexLabel1.Location = new System.Drawing.Point(152, 16);
            this.dortebexLabel1.Name = "dortebexLabel1";
            this.dortebexLabel1.Size = new System.Drawing.Size(64, 14);
            this.dortebexLabel1.TabIndex = 14;
            this.dortebexLabel1.Text = "Duration (s)";
            // 
            // dortebexLabel5
            // 
            this.dortebexLabel5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dortebexLabel5.Location = new System.Drawing.Point(96, 16);
            this.dortebexLabel5.Name = "dortebexLabel5";
            this.dortebexLabel5.Size = new System.Drawing.Size(56, 14);
            this.dortebexLabel5.TabIndex = 13;
            this.dortebexLabel5.Text = "Cameras";
            // 
            // numDuration1
            // 
            this.numDuration1.DecimalPlaces = 1;
            this.numDuration1.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numDuration1.Location = new System.Drawing.Point(152, 32);
            this.numDuration1.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            this.numDuration1.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numDuration1.Name = "numDuration1";
            this.numDuration1.Size = new System.Drawing.Size(64, 20);
            this.numDuration1.TabIndex = 12;
            this.numDuration1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numDuration1.Value = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            // 
            // numCameras1
            // 
            this.numCameras1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.numCameras1.Location = new System.Drawing.Point(96, 32);
            this.numCameras1.Maximum = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.numCameras1.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numCameras1.Name = "numCameras1";
            this.numCameras1.Size = new System.Drawing.Size(48, 20);
            this.numCameras1.TabIndex = 11;
            this.numCameras1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numCameras1.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numCameras1.ValueChanged += new System.EventHandler(this.numCameras1_ValueChanged);
            // 
            // cmdCaptureCalibration
            // 
            this.cmdCaptureCalibration.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdCaptureCalibration.Location = new System.Drawing.Point(8, 16);
            this.cmdCaptureCalibration.Name = "cmdCaptureCalibration";
            this.cmdCaptureCalibration.Size = new System.Drawing.Size(80, 40);
            this.cmdCaptureCalibration.TabIndex = 10;
            this.cmdCaptureCalibration.Text = "Capture &Calibration...";
            this.cmdCaptureCalibration.ToolTip = "Capture calibration video(s) using DORTEBEX/CAPDV";
            this.cmdCaptureCalibration.Click += new System.EventHandler(this.cmdCaptureCalibration_Click);
            // 
            // grp4
            // 
            this.grp4.Controls.Add(this.dortebex3dfile);
            this.grp4.Controls.Add(this.cmdView);
            this.grp4.Controls.Add(this.cmdDisplay);
            this.grp4.Controls.Add(this.cmdRender);
            this.grp4.Controls.Add(this.cmdChart);
            this.grp4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.grp4.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grp4.Location = new System.Drawing.Point(4, 410);
            this.grp4.Name = "grp4";
            this.grp4.Size = new System.Drawing.Size(224, 120);
            this.grp4.TabIndex = 7;
            this.grp4.TabStop = false;
            this.grp4.Text = "4 - Check Quality";
            // 
            // dortebex3dfile
            // 
            this.dortebex3dfile.AllowDrop = true;
            this.dortebex3dfile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dortebex3dfile.Enabled = false;
            this.dortebex3dfile.Filter = "";
            this.dortebex3dfile.HelpTopic = null;
            this.dortebex3dfile.InitialDirectory = "";
            this.dortebex3dfile.IsDirty = false;
            this.dortebex3dfile.Location = new System.Drawing.Point(8, 16);
            this.dortebex3dfile.Name = "dortebex3dfile";
            this.dortebex3dfile.ShowGradient = false;
            this.dortebex3dfile.Size = new System.Drawing.Size(208, 24);
            this.dortebex3dfile.TabIndex = 14;
            this.dortebex3dfile.Title = "";
            this.dortebex3dfile.ToolTip = "Select a new file...";
            // 
            // cmdView
            // 
            this.cmdView.Enabled = false;
            this.cmdView.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdView.Location = new System.Drawing.Point(120, 80);
            this.cmdView.Name = "cmdView";
            this.cmdView.Size = new System.Drawing.Size(96, 32);
            this.cmdView.TabIndex = 13;
            this.cmdView.Text = "DORTEBEX/View...";
            this.cmdView.ToolTip = "Launch DORTEBEX/Display module";
            this.cmdView.Click += new System.EventHandler(this.cmdView_Click);
            // 
            // cmdDisplay
            // 
            this.cmdDisplay.Enabled = false;
            this.cmdDisplay.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdDisplay.Location = new System.Drawing.Point(120, 44);
            this.cmdDisplay.Name = "cmdDisplay";
            this.cmdDisplay.Size = new System.Drawing.Size(96, 32);
            this.cmdDisplay.TabIndex = 11;
            this.cmdDisplay.Text = "DORTEBEX/Display...";
            this.cmdDisplay.ToolTip = "Launch DORTEBEX/Display module";
            this.cmdDisplay.Click += new System.EventHandler(this.cmdDisplay_Click);
            // 
            // cmdRender
            // 
            this.cmdRender.Enabled = false;
            this.cmdRender.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdRender.Location = new System.Drawing.Point(8, 80);
            this.cmdRender.Name = "cmdRender";
            this.cmdRender.Size = new System.Drawing.Size(104, 32);
            this.cmdRender.TabIndex = 10;
            this.cmdRender.Text = "Render in 3D...";
            this.cmdRender.ToolTip = "Review and compare data in renderer";
            this.cmdRender.Click += new System.EventHandler(this.cmdRender_Click);
            // 
            // cmdChart
            // 
            this.cmdChart.Enabled = false;
            this.cmdChart.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdChart.Location = new System.Drawing.Point(8, 44);
            this.cmdChart.Name = "cmdChart";
            this.cmdChart.Size = new System.Drawing.Size(104, 32);
            this.cmdChart.TabIndex = 12;
            this.cmdChart.Text = "Chart...";
            this.cmdChart.ToolTip = "Review and compare data in Chart";
            this.cmdChart.Click += new System.EventHandler(this.cmdChart_Click);
            // 
            // panelBackground
            // 
            this.panelBackground.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelBackground.AutoScroll = true;
            this.panelBackground.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panelBackground.Controls.Add(this.browser);
            this.panelBackground.Controls.Add(this.panelRight);
            this.panelBackground.Location = new System.Drawing.Point(0, 0);
            this.panelBackground.Name = "panelBackground";
            this.panelBackground.Size = new System.Drawing.Size(792, 534);
            this.panelBackground.TabIndex = 2;
            // 
            // browser
            // 
            this.browser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.browser.Filter = "";
            this.browser.HelpTopic = null;
            this.browser.IsDirty = false;
            this.browser.Location = new System.Drawing.Point(0, 0);
            this.browser.Name = "browser";
            this.browser.ShowGradient = false;
            this.browser.Size = new System.Drawing.Size(560, 534);
            this.browser.TabIndex = 7;
            this.browser.XmlElement = null;
            // 
            // panelRight
            // 
            this.panelRight.AutoScroll = true;
            this.panelRight.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panelRight.Controls.Add(this.grp3);
            this.panelRight.Controls.Add(this.grp2);
            this.panelRight.Controls.Add(this.grp1);
            this.panelRight.Controls.Add(this.grp4);
            this.panelRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelRight.DockPadding.All = 4;
            this.panelRight.Location = new System.Drawing.Point(560, 0);
            this.panelRight.Name = "panelRight";
            this.panelRight.Size = new System.Drawing.Size(232, 534);
            this.panelRight.TabIndex = 6;
            // 
            // grp3
            // 
            this.grp3.Controls.Add(this.listPoints);
            this.grp3.Controls.Add(this.cmdDigitize);
            this.grp3.Dock = System.Windows.Forms.DockStyle.Top;
            this.grp3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grp3.Location = new System.Drawing.Point(4, 180);
            this.grp3.Name = "grp3";
            this.grp3.Size = new System.Drawing.Size(224, 144);
            this.grp3.TabIndex = 10;
            this.grp3.TabStop = false;
            this.grp3.Text = "3 - Digitize video(s)";
            // 
            // listPoints
            // 
            this.listPoints.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listPoints.Location = new System.Drawing.Point(96, 16);
            this.listPoints.Name = "listPoints";
            this.listPoints.Size = new System.Drawing.Size(120, 121);
            this.listPoints.TabIndex = 2;
            // 
            // cmdDigitize
            // 
            this.cmdDigitize.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdDigitize.Location = new System.Drawing.Point(8, 16);
            this.cmdDigitize.Name = "cmdDigitize";
            this.cmdDigitize.Size = new System.Drawing.Size(80, 40);
            this.cmdDigitize.TabIndex = 1;
            this.cmdDigitize.Text = "&Digitize...";
            this.cmdDigitize.ToolTip = "Digitize video(s) using DORTEBEX/DIGI";
            this.cmdDigitize.Click += new System.EventHandler(this.cmdDigitize_Click);
            // 
            // grp2
            // 
            this.grp2.Controls.Add(this.dortebexLabel2);
            this.grp2.Controls.Add(this.dortebexLabel3);
            this.grp2.Controls.Add(this.numDuration2);
            this.grp2.Controls.Add(this.numCameras2);
            this.grp2.Controls.Add(this.dirTemp);
            this.grp2.Controls.Add(this.lblTempVideos);
            this.grp2.Controls.Add(this.cmdCaptureActivity);
            this.grp2.Dock = System.Windows.Forms.DockStyle.Top;
            this.grp2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grp2.Location = new System.Drawing.Point(4, 68);
            this.grp2.Name = "grp2";
            this.grp2.Size = new System.Drawing.Size(224, 112);
            this.grp2.TabIndex = 9;
            this.grp2.TabStop = false;
            this.grp2.Text = "2 - Capture video(s)";
            // 
            // dortebexLabel2
            // 
            this.dortebexLabel2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dortebexLabel2.Location = new System.Drawing.Point(152, 16);
            this.dortebexLabel2.Name = "dortebexLabel2";
            this.dortebexLabel2.Size = new System.Drawing.Size(64, 14);
            this.dortebexLabel2.TabIndex = 18;
            this.dortebexLabel2.Text = "Duration (s)";
            // 
            // dortebexLabel3
            // 
            this.dortebexLabel3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dortebexLabel3.Location = new System.Drawing.Point(96, 16);
            this.dortebexLabel3.Name = "dortebexLabel3";
            this.dortebexLabel3.Size = new System.Drawing.Size(56, 14);
            this.dortebexLabel3.TabIndex = 17;
            this.dortebexLabel3.Text = "Cameras";
            // 
            // numDuration2
            // 
            this.numDuration2.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.numDuration2.DecimalPlaces = 1;
            this.numDuration2.Location = new System.Drawing.Point(152, 32);
            this.numDuration2.Maximum = new decimal(new int[] {
            600,
            0,
            0,
            0});
            this.numDuration2.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numDuration2.Name = "numDuration2";
            this.numDuration2.Size = new System.Drawing.Size(64, 20);
            this.numDuration2.TabIndex = 16;
            this.numDuration2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numDuration2.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // numCameras2
            // 
            this.numCameras2.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.numCameras2.Enabled = false;
            this.numCameras2.Location = new System.Drawing.Point(96, 32);
            this.numCameras2.Maximum = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.numCameras2.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numCameras2.Name = "numCameras2";
            this.numCameras2.Size = new System.Drawing.Size(48, 20);
            this.numCameras2.TabIndex = 15;
            this.numCameras2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numCameras2.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // dirTemp
            // 
            this.dirTemp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dirTemp.HelpTopic = null;
            this.dirTemp.IsDirty = false;
            this.dirTemp.Location = new System.Drawing.Point(8, 80);
            this.dirTemp.Name = "dirTemp";
            this.dirTemp.SelectedPath = null;
            this.dirTemp.ShowGradient = false;
            this.dirTemp.Size = new System.Drawing.Size(208, 24);
            this.dirTemp.TabIndex = 11;
            // 
            // lblTempVideos
            // 
            this.lblTempVideos.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblTempVideos.Location = new System.Drawing.Point(8, 64);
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
            this.cmdCaptureActivity.Size = new System.Drawing.Size(80, 40);
            this.cmdCaptureActivity.TabIndex = 0;
            this.cmdCaptureActivity.Text = "Capture &Activity...";
            this.cmdCaptureActivity.ToolTip = "Capture activity video(s) using DORTEBEX/CAPDV";
            this.cmdCaptureActivity.Click += new System.EventHandler(this.cmdCaptureActivity_Click);
            // 
            // FormDataCollection
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(792, 574);
            this.Controls.Add(this.panelBackground);
            this.HelpTopic = "gui/FormDataCollection.html";
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(40, 40);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(640, 504);
            this.Name = "FormDataCollection";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Data Collection";
            this.Load += new System.EventHandler(this.FormDataCollection_Load);
            this.Controls.SetChildIndex(this.urlHome, 0);
            this.Controls.SetChildIndex(this.lblProductTitle, 0);
            this.Controls.SetChildIndex(this.cmdHelp, 0);
            this.Controls.SetChildIndex(this.panelBackground, 0);
            this.Controls.SetChildIndex(this.cmdClose, 0);
            this.grp1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numDuration1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCameras1)).EndInit();
            this.grp4.ResumeLayout(false);
            this.panelBackground.ResumeLayout(false);
            this.panelRight.ResumeLayout(false);
            this.grp3.ResumeLayout(false);
            this.grp2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numDuration2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCameras2)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		#endregion

		#region Events

		private void FormDataCollection_Load(object sender, EventArgs e)
		{
			LoadForm();
		}

		/// <summary>
		/// Stores the new path and regenerates the children, so the capture element's temppath
		/// reflects the change at once.
		/// </summary>
		private void dirTemp_DirectoryChanged(object sender, EventArgs e)
		{
			Global.Registry.SetValue("PathTemporaryVideos", dirTemp.SelectedPath);
			RemoveDORTEBEXInstructions(xmlDortebex3d);
			AddDORTEBEXInstructions(xmlDortebex3d);
		}

		/// <summary>
		/// Each capture or digitize button writes its own mode string before launching.
		/// </summary>
		private void cmdCaptureCalibration_Click(object sender, EventArgs e)
		{
			SetMode("calibration");
			StartCapDV();
		}

		private void cmdCaptureActivity_Click(object sender, EventArgs e)
		{
			SetMode("data");
			StartCapDV();
		}

		private void cmdDigitize_Click(object sender, EventArgs e)
		{
			SetMode("automatic");
			StartDigi();
		}

		private void cmdChart_Click(object sender, EventArgs e)
		{
			// kin can be null here, because Chart is enabled on file existence alone.
			FormChart formChart = new FormChart(kin,xmlDortebex3d);
			Global.ShowFormDialog(formChart);
		}

		private void cmdRender_Click(object sender, EventArgs e)
		{
			FormRenderer formRenderer  = new FormRenderer();
			formRenderer.Show();
			// The element is assigned after the renderer is already showing.
			formRenderer.XmlElement = xmlDortebex3d;
		}

		private void cmdDisplay_Click(object sender, EventArgs e)
		{
			// Display is only enabled while kin is non-null, so kin can be dereferenced here.
			FileInfo fileInfo          = new FileInfo(kin.PathLocalCf);
			Global.ProcessManager.StartDisplay(fileInfo.FullName);
		}

		private void cmdView_Click(object sender, EventArgs e)
		{
			FileInfo fileInfo          = new FileInfo(kin.PathLocalCf);
			Global.ProcessManager.StartView(fileInfo.FullName);
		}

		/// <summary>
		/// Keeps the disabled activity camera count equal to the calibration count; both controls
		/// accept 1 to 6.
		/// </summary>
		private void numCameras1_ValueChanged(object sender, EventArgs e)
		{
			numCameras2.Value = numCameras1.Value;
		}
        #endregion
	}
}
