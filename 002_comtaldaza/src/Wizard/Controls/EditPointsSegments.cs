/*
 * A WinForms control that shows the point, segment and control-point child elements of one XML
 * element as rows in three tabbed list views, next to a 3D render canvas. The constructors build
 * the designer layout first, then InitializeControls wires events, icons and columns, and
 * LoadElement stores the element and rebuilds every list from XPath queries. Selecting a point
 * copies its name and description into the edit fields and enables the remove and go-to buttons.
 * The rendering methods delegate to the canvas.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;

using com.taldaza.Common;

namespace com.taldaza.Wizard.Controls
{
	/// <summary>
	/// Summary description for EditPointsSegments.
	/// </summary>
	public class EditPointsSegments : com.taldaza.Wizard.Controls.BaseControl, com.taldaza.Wizard.Controls.IControlXml, com.taldaza.Wizard.Controls.IControlRenderer
	{
		/// <summary>
		/// Element whose child elements fill the three lists. It is set only by LoadElement.
		/// </summary>
		private XmlElement xmlDortebex3d;
		private Panel panelRight;
		private TabControl tabs;
		private TabPage tabPoints;
		private TabPage tabSegments;
		private System.Windows.Forms.Splitter splitter1;
		private com.taldaza.Wizard.Controls.Label dortebexLabel1;
		private com.taldaza.Wizard.Controls.Label dortebexLabel2;
		private System.Windows.Forms.ToolBarButton toolBarButton3;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private ListView listSegments;
		private com.taldaza.Wizard.Controls.TextBoxMemo txtPointDescription;
		private com.taldaza.Wizard.Controls.DropDownList ddlPointName;
		private ListView listPoints;
		private System.Windows.Forms.ToolBar toolBarPoints;
		private System.Windows.Forms.ToolBarButton cmdAddPoint;
		private System.Windows.Forms.ToolBarButton cmdRemovePoint;
		private System.Windows.Forms.ToolBarButton cmdGotoPoint;
		private TabPage tabCalibration;
		private GroupBox grpPoints;
		private GroupBox grpPoint;
		private GroupBox grpPointOptional;
		private GroupBox grpSegments;
		private GroupBox grpSegment;
		private GroupBox grpControlPoints;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private GroupBox grpControlPoint;
		private System.Windows.Forms.ToolBar toolBarSegments;
		private System.Windows.Forms.ToolBar toolbarControlPoints;
		private ListView listControl;
		private System.Windows.Forms.ToolBar toolBar1;
		private com.taldaza.Drawing.RenderCanvas canvas;
		private System.Windows.Forms.ToolBarButton cmdFill;
		private System.Windows.Forms.ToolBarButton cmdLine;
		private System.Windows.Forms.ToolBarButton cmdPoint;
		private com.taldaza.Wizard.Controls.EditPoint3f editPoint3d1;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Backing value for Filter. It starts as an empty string.
		/// </summary>
		private string filter = "";

		#region Constructor

		public EditPointsSegments()
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			InitializeComponent();

			//
			// Any constructing code goes here
			//
			InitializeControls();

		}

		/// <summary>
		/// InitializeControls must run before LoadElement. The columns have to exist before rows
		/// with sub-items are added, and the points handler must be hooked so that selecting the
		/// first loaded point fills the edit fields.
		/// </summary>
		public EditPointsSegments(XmlElement xmlDortebex3d) 
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			InitializeComponent();

			//
			// Any constructing code goes here
			//
			InitializeControls();
			LoadElement(xmlDortebex3d);
		}

		#endregion

		#region Rendering

		public void InitializeEngine() 
		{
			this.canvas.InitializeEngine();
		}

		/// <summary>
		/// The engine is initialized before Engine is used. The rotation duration is then set to 7
		/// seconds and an XMesh is added before drawing starts.
		/// </summary>
		public void StartRendering()
		{
			this.canvas.InitializeEngine();
			this.canvas.Engine.RotationDurationInSeconds = 7f;
			this.canvas.Engine.AddRenderObject( new com.taldaza.Drawing.XMesh());
			this.canvas.StartRendering();
		}

		public void StopRendering()
		{
			this.canvas.StopRendering();
		}

		#endregion

		#region Initialize

		/// <summary>
		/// The column order here matches the order in which each Initialize method adds sub-items.
		/// Changing one without the other shifts the values into the wrong columns.
		/// </summary>
		private void InitializeControls() 
		{
			listPoints.SelectedIndexChanged += new System.EventHandler(this.PointsSelectedIndexChanged);
			tabs.SelectedIndexChanged += new System.EventHandler(this.tabs_SelectedIndexChanged);

			toolBarPoints.ImageList = Global.IconFactory.GetGeneralImageList();
			cmdAddPoint.ImageIndex = Global.IconFactory.GetGeneralImageIndex("list-add");
			cmdRemovePoint.ImageIndex = Global.IconFactory.GetGeneralImageIndex("list-remove");
			cmdGotoPoint.ImageIndex = Global.IconFactory.GetGeneralImageIndex("navigate-forward");
			
			listPoints.Columns.Add("Nr", 40, HorizontalAlignment.Left);
			listPoints.Columns.Add("Name", 100, HorizontalAlignment.Left);
			listPoints.Columns.Add("Description", 160, HorizontalAlignment.Left);

			listSegments.Columns.Add("Nr", 40, HorizontalAlignment.Left);
			listSegments.Columns.Add("Name", 80, HorizontalAlignment.Left);
			listSegments.Columns.Add("From", 80, HorizontalAlignment.Left);
			listSegments.Columns.Add("To", 80, HorizontalAlignment.Left);

			listControl.Columns.Add("Nr", 40, HorizontalAlignment.Left);
			listControl.Columns.Add("Name", 160, HorizontalAlignment.Left);
			listControl.Columns.Add("X", 40, HorizontalAlignment.Right);
			listControl.Columns.Add("Y", 40, HorizontalAlignment.Right);
			listControl.Columns.Add("Z", 40, HorizontalAlignment.Right);

			// The tabs were added as Calibration, Points and Segments, so index 1 opens the Points
			// tab.
			this.tabs.SelectedIndex = 1;
		}

		/// <summary>
		/// Each list is cleared before it is refilled, so calling this again swaps to another
		/// element without leaving old rows behind.
		/// </summary>
		public void LoadElement(XmlElement xmlDortebex3d)
		{
			this.xmlDortebex3d = xmlDortebex3d;

			//
			// Initialize objects
			//
			InitializePoints();
			InitializeSegments();
			InitializeControlPoints();
		}

		private void InitializePoints() 
		{
			listPoints.Items.Clear();

			// The child axis matches only direct children of the stored element, not deeper
			// descendants.
			XPathNodeIterator iter = XmlProcessor.GetXPathNodeIterator(xmlDortebex3d, "child::p:point");
			while (iter.MoveNext())
			{
				// The cast assumes the iterator navigates the DOM. It throws InvalidCastException
				// if the node does not expose IHasXmlNode or is not an element.
				XmlElement it = (XmlElement)((IHasXmlNode)iter.Current).GetNode();
				
				// CurrentPosition is 1-based after MoveNext, so the first row is numbered "1".
				ListViewItem item = new ListViewItem(iter.CurrentPosition.ToString());
				item.SubItems.Add(it.GetAttribute("name"));
				item.SubItems.Add(it.GetAttribute("description"));
				item.ImageIndex = Global.IconFactory.GetGeneralImageIndex("point");
				// The row keeps its source element so the selection handler can read the element's
				// attributes later.
				item.XmlElement = it;
				listPoints.Items.Add(item);
			}
			// Selecting the first row raises SelectedIndexChanged, which fills the name and
			// description fields.
			if (listPoints.Items.Count > 0) 
			{
				listPoints.Items[0].Selected = true;
			}
		}

		private void InitializeSegments() 
		{
			listSegments.Items.Clear();

			XPathNodeIterator iter = XmlProcessor.GetXPathNodeIterator(xmlDortebex3d, "child::p:segment");
			while (iter.MoveNext())
			{
				XmlElement it = (XmlElement)((IHasXmlNode)iter.Current).GetNode();
				
				ListViewItem item = new ListViewItem(iter.CurrentPosition.ToString());
				item.SubItems.Add(it.GetAttribute("name"));
				item.SubItems.Add(it.GetAttribute("from"));
				item.SubItems.Add(it.GetAttribute("to"));
				item.ImageIndex = Global.IconFactory.GetGeneralImageIndex("segment");
				item.XmlElement = it;
				listSegments.Items.Add(item);
			}
			if (listSegments.Items.Count > 0) 
			{
				listSegments.Items[0].Selected = true;
			}
		}

		private void InitializeControlPoints() 
		{
			listControl.Items.Clear();

			XPathNodeIterator iter = XmlProcessor.GetXPathNodeIterator(xmlDortebex3d, "child::p:control");
			while (iter.MoveNext())
			{
				XmlElement it = (XmlElement)((IHasXmlNode)iter.Current).GetNode();
				
				ListViewItem item = new ListViewItem(iter.CurrentPosition.ToString());
				item.SubItems.Add(it.GetAttribute("name"));
				// GetAttribute returns an empty string for a missing attribute, so double.Parse
				// throws FormatException and stops the rest of the load. Parsing uses the current
				// culture.
				double x = double.Parse(it.GetAttribute("x"));
				double y = double.Parse(it.GetAttribute("y"));
				double z = double.Parse(it.GetAttribute("z"));
				// Values are shown with two decimals: for example, 3.14159 is displayed as "3.14".
				item.SubItems.Add(x.ToString("F2"));
				item.SubItems.Add(y.ToString("F2"));
				item.SubItems.Add(z.ToString("F2"));
				item.ImageIndex = Global.IconFactory.GetGeneralImageIndex("control");
				item.XmlElement = it;
				listControl.Items.Add(item);
			}
			if (listControl.Items.Count > 0) 
			{
				listControl.Items[0].Selected = true;
			}
		}
		#endregion

		#region safe disposing

		/// <summary>
		/// Child components are released only on an explicit dispose, not during finalization.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panelRight = new Panel();
			this.canvas = new com.taldaza.Drawing.RenderCanvas();
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.cmdFill = new System.Windows.Forms.ToolBarButton();
			this.cmdLine = new System.Windows.Forms.ToolBarButton();
			this.cmdPoint = new System.Windows.Forms.ToolBarButton();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.tabs = new TabControl();
			this.tabCalibration = new TabPage();
			this.grpControlPoints = new GroupBox();
			this.listControl = new ListView();
			this.toolbarControlPoints = new System.Windows.Forms.ToolBar();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.grpControlPoint = new GroupBox();
			this.tabPoints = new TabPage();
			this.grpPoints = new GroupBox();
			this.listPoints = new ListView();
			this.toolBarPoints = new System.Windows.Forms.ToolBar();
			this.cmdAddPoint = new System.Windows.Forms.ToolBarButton();
			this.cmdRemovePoint = new System.Windows.Forms.ToolBarButton();
			this.cmdGotoPoint = new System.Windows.Forms.ToolBarButton();
			this.grpPoint = new GroupBox();
			this.dortebexLabel2 = new com.taldaza.Wizard.Controls.Label();
			this.dortebexLabel1 = new com.taldaza.Wizard.Controls.Label();
			this.txtPointDescription = new com.taldaza.Wizard.Controls.TextBoxMemo();
			this.ddlPointName = new com.taldaza.Wizard.Controls.DropDownList();
			this.grpPointOptional = new GroupBox();
			this.tabSegments = new TabPage();
			this.grpSegments = new GroupBox();
			this.listSegments = new ListView();
			this.toolBarSegments = new System.Windows.Forms.ToolBar();
			this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.grpSegment = new GroupBox();
			this.editPoint3d1 = new com.taldaza.Wizard.Controls.EditPoint3f();
			this.panelRight.SuspendLayout();
			this.tabs.SuspendLayout();
			this.tabCalibration.SuspendLayout();
			this.grpControlPoints.SuspendLayout();
			this.tabPoints.SuspendLayout();
			this.grpPoints.SuspendLayout();
			this.grpPoint.SuspendLayout();
			this.grpPointOptional.SuspendLayout();
			this.tabSegments.SuspendLayout();
			this.grpSegments.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelRight
			// 
			this.panelRight.AutoScroll = true;
			this.panelRight.Controls.Add(this.canvas);
			this.panelRight.Controls.Add(this.toolBar1);
			this.panelRight.Controls.Add(this.splitter1);
			this.panelRight.Controls.Add(this.tabs);
			this.panelRight.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelRight.DockPadding.All = 4;
			this.panelRight.Location = new System.Drawing.Point(0, 0);
			this.panelRight.Name = "panelRight";
			this.panelRight.Size = new System.Drawing.Size(640, 480);
			this.panelRight.TabIndex = 2;
			// 
			// canvas
			// 
			this.canvas.AutoScroll = true;
			this.canvas.BackColor = System.Drawing.Color.Black;
			this.canvas.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.canvas.Dock = System.Windows.Forms.DockStyle.Fill;
			this.canvas.Location = new System.Drawing.Point(267, 30);
			this.canvas.Name = "canvas";
			this.canvas.Size = new System.Drawing.Size(369, 446);
			this.canvas.TabIndex = 7;
			// 
			// toolBar1
			// 
			this.toolBar1.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						this.cmdFill,
																						this.cmdLine,
																						this.cmdPoint});
			this.toolBar1.ButtonSize = new System.Drawing.Size(51, 40);
			this.toolBar1.Divider = false;
			this.toolBar1.DropDownArrows = true;
			this.toolBar1.Location = new System.Drawing.Point(267, 4);
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.ShowToolTips = true;
			this.toolBar1.Size = new System.Drawing.Size(369, 26);
			this.toolBar1.TabIndex = 6;
			this.toolBar1.TextAlign = System.Windows.Forms.ToolBarTextAlign.Right;
			// 
			// cmdFill
			// 
			this.cmdFill.Text = "Fill";
			// 
			// cmdLine
			// 
			this.cmdLine.Text = "Line";
			// 
			// cmdPoint
			// 
			this.cmdPoint.Text = "Point";
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(264, 4);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 472);
			this.splitter1.TabIndex = 5;
			this.splitter1.TabStop = false;
			// 
			// tabs
			// 
			this.tabs.Controls.Add(this.tabCalibration);
			this.tabs.Controls.Add(this.tabPoints);
			this.tabs.Controls.Add(this.tabSegments);
			this.tabs.Dock = System.Windows.Forms.DockStyle.Left;
			this.tabs.Location = new System.Drawing.Point(4, 4);
			this.tabs.Name = "tabs";
			this.tabs.SelectedIndex = 0;
			this.tabs.Size = new System.Drawing.Size(260, 472);
			this.tabs.TabIndex = 4;
			// 
			// tabCalibration
			// 
			this.tabCalibration.Controls.Add(this.grpControlPoints);
			this.tabCalibration.Controls.Add(this.grpControlPoint);
			this.tabCalibration.DockPadding.All = 4;
			this.tabCalibration.Location = new System.Drawing.Point(4, 22);
			this.tabCalibration.Name = "tabCalibration";
			this.tabCalibration.Size = new System.Drawing.Size(252, 446);
			this.tabCalibration.TabIndex = 2;
			this.tabCalibration.Text = "Calibration";
			// 
			// grpControlPoints
			// 
			this.grpControlPoints.Controls.Add(this.listControl);
			this.grpControlPoints.Controls.Add(this.toolbarControlPoints);
			this.grpControlPoints.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grpControlPoints.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpControlPoints.Location = new System.Drawing.Point(4, 4);
			this.grpControlPoints.Name = "grpControlPoints";
			this.grpControlPoints.Size = new System.Drawing.Size(244, 338);
			this.grpControlPoints.TabIndex = 3;
			this.grpControlPoints.TabStop = false;
			this.grpControlPoints.Text = "List of control points";
			// 
			// listControl
			// 
			this.listControl.AllowColumnReorder = true;
			this.listControl.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.listControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listControl.FullRowSelect = true;
			this.listControl.HideSelection = false;
			this.listControl.Location = new System.Drawing.Point(3, 42);
			this.listControl.MultiSelect = false;
			this.listControl.Name = "listControl";
			this.listControl.Size = new System.Drawing.Size(238, 293);
			this.listControl.TabIndex = 3;
			this.listControl.View = System.Windows.Forms.View.Details;
			// 
			// toolbarControlPoints
			// 
			this.toolbarControlPoints.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolbarControlPoints.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																									this.toolBarButton1,
																									this.toolBarButton2});
			this.toolbarControlPoints.Divider = false;
			this.toolbarControlPoints.DropDownArrows = true;
			this.toolbarControlPoints.Location = new System.Drawing.Point(3, 16);
			this.toolbarControlPoints.Name = "toolbarControlPoints";
			this.toolbarControlPoints.ShowToolTips = true;
			this.toolbarControlPoints.Size = new System.Drawing.Size(238, 26);
			this.toolbarControlPoints.TabIndex = 1;
			// 
			// grpControlPoint
			// 
			this.grpControlPoint.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.grpControlPoint.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpControlPoint.Location = new System.Drawing.Point(4, 342);
			this.grpControlPoint.Name = "grpControlPoint";
			this.grpControlPoint.Size = new System.Drawing.Size(244, 100);
			this.grpControlPoint.TabIndex = 2;
			this.grpControlPoint.TabStop = false;
			this.grpControlPoint.Text = "Selected control point";
			// 
			// tabPoints
			// 
			this.tabPoints.Controls.Add(this.grpPoints);
			this.tabPoints.Controls.Add(this.grpPoint);
			this.tabPoints.Controls.Add(this.grpPointOptional);
			this.tabPoints.DockPadding.All = 4;
			this.tabPoints.Location = new System.Drawing.Point(4, 22);
			this.tabPoints.Name = "tabPoints";
			this.tabPoints.Size = new System.Drawing.Size(252, 446);
			this.tabPoints.TabIndex = 0;
			this.tabPoints.Text = "Points";
			// 
			// grpPoints
			// 
			this.grpPoints.Controls.Add(this.listPoints);
			this.grpPoints.Controls.Add(this.toolBarPoints);
			this.grpPoints.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grpPoints.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpPoints.Location = new System.Drawing.Point(4, 4);
			this.grpPoints.Name = "grpPoints";
			this.grpPoints.Size = new System.Drawing.Size(244, 230);
			this.grpPoints.TabIndex = 3;
			this.grpPoints.TabStop = false;
			this.grpPoints.Text = "List of points";
			// 
			// listPoints
			// 
			this.listPoints.AllowColumnReorder = true;
			this.listPoints.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.listPoints.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listPoints.FullRowSelect = true;
			this.listPoints.HideSelection = false;
			this.listPoints.Location = new System.Drawing.Point(3, 42);
			this.listPoints.MultiSelect = false;
			this.listPoints.Name = "listPoints";
			this.listPoints.Size = new System.Drawing.Size(238, 185);
			this.listPoints.TabIndex = 2;
			this.listPoints.View = System.Windows.Forms.View.Details;
			// 
			// toolBarPoints
			// 
			this.toolBarPoints.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBarPoints.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																							 this.cmdAddPoint,
																							 this.cmdRemovePoint,
																							 this.cmdGotoPoint});
			this.toolBarPoints.Divider = false;
			this.toolBarPoints.DropDownArrows = true;
			this.toolBarPoints.Location = new System.Drawing.Point(3, 16);
			this.toolBarPoints.Name = "toolBarPoints";
			this.toolBarPoints.ShowToolTips = true;
			this.toolBarPoints.Size = new System.Drawing.Size(238, 26);
			this.toolBarPoints.TabIndex = 0;
			// 
			// cmdAddPoint
			// 
			this.cmdAddPoint.ToolTipText = "Add point";
			// 
			// cmdRemovePoint
			// 
			this.cmdRemovePoint.ToolTipText = "Remove point";
			// 
			// cmdGotoPoint
			// 
			this.cmdGotoPoint.ToolTipText = "Go to point";
			// 
			// grpPoint
			// 
			this.grpPoint.Controls.Add(this.dortebexLabel2);
			this.grpPoint.Controls.Add(this.dortebexLabel1);
			this.grpPoint.Controls.Add(this.txtPointDescription);
			this.grpPoint.Controls.Add(this.ddlPointName);
			this.grpPoint.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.grpPoint.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpPoint.Location = new System.Drawing.Point(4, 234);
			this.grpPoint.Name = "grpPoint";
			this.grpPoint.Size = new System.Drawing.Size(244, 160);
			this.grpPoint.TabIndex = 1;
			this.grpPoint.TabStop = false;
			this.grpPoint.Text = "Selected point - important attributes";
			// 
			// dortebexLabel2
			// 
			this.dortebexLabel2.Location = new System.Drawing.Point(8, 56);
			this.dortebexLabel2.Name = "dortebexLabel2";
			this.dortebexLabel2.Size = new System.Drawing.Size(80, 14);
			this.dortebexLabel2.TabIndex = 6;
			this.dortebexLabel2.Text = "Description";
			// 
			// dortebexLabel1
			// 
			this.dortebexLabel1.Location = new System.Drawing.Point(8, 16);
			this.dortebexLabel1.Name = "dortebexLabel1";
			this.dortebexLabel1.Size = new System.Drawing.Size(40, 14);
			this.dortebexLabel1.TabIndex = 5;
			this.dortebexLabel1.Text = "Name";
			// 
			// txtPointDescription
			// 
			this.txtPointDescription.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.txtPointDescription.BackColor = System.Drawing.Color.WhiteSmoke;
			this.txtPointDescription.Location = new System.Drawing.Point(8, 72);
			this.txtPointDescription.MaxLength = 32765;
			this.txtPointDescription.Multiline = true;
			this.txtPointDescription.Name = "txtPointDescription";
			this.txtPointDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtPointDescription.Size = new System.Drawing.Size(232, 80);
			this.txtPointDescription.TabIndex = 1;
			this.txtPointDescription.Text = "";
			// 
			// ddlPointName
			// 
			this.ddlPointName.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.ddlPointName.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ddlPointName.Location = new System.Drawing.Point(8, 32);
			this.ddlPointName.Name = "ddlPointName";
			this.ddlPointName.Size = new System.Drawing.Size(232, 21);
			this.ddlPointName.TabIndex = 0;
			this.ddlPointName.Text = "[New]";
			// 
			// grpPointOptional
			// 
			this.grpPointOptional.Controls.Add(this.editPoint3d1);
			this.grpPointOptional.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.grpPointOptional.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpPointOptional.Location = new System.Drawing.Point(4, 394);
			this.grpPointOptional.Name = "grpPointOptional";
			this.grpPointOptional.Size = new System.Drawing.Size(244, 48);
			this.grpPointOptional.TabIndex = 2;
			this.grpPointOptional.TabStop = false;
			this.grpPointOptional.Text = "Selected point - optional attributes";
			// 
			// tabSegments
			// 
			this.tabSegments.Controls.Add(this.grpSegments);
			this.tabSegments.Controls.Add(this.grpSegment);
			this.tabSegments.DockPadding.All = 4;
			this.tabSegments.Location = new System.Drawing.Point(4, 22);
			this.tabSegments.Name = "tabSegments";
			this.tabSegments.Size = new System.Drawing.Size(252, 446);
			this.tabSegments.TabIndex = 1;
			this.tabSegments.Text = "Segments";
			this.tabSegments.Visible = false;
			// 
			// grpSegments
			// 
			this.grpSegments.Controls.Add(this.listSegments);
			this.grpSegments.Controls.Add(this.toolBarSegments);
			this.grpSegments.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grpSegments.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpSegments.Location = new System.Drawing.Point(4, 4);
			this.grpSegments.Name = "grpSegments";
			this.grpSegments.Size = new System.Drawing.Size(244, 338);
			this.grpSegments.TabIndex = 1;
			this.grpSegments.TabStop = false;
			this.grpSegments.Text = "List of segments";
			// 
			// listSegments
			// 
			this.listSegments.AllowColumnReorder = true;
			this.listSegments.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.listSegments.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listSegments.FullRowSelect = true;
			this.listSegments.HideSelection = false;
			this.listSegments.Location = new System.Drawing.Point(3, 42);
			this.listSegments.MultiSelect = false;
			this.listSegments.Name = "listSegments";
			this.listSegments.Size = new System.Drawing.Size(238, 293);
			this.listSegments.TabIndex = 3;
			this.listSegments.View = System.Windows.Forms.View.Details;
			// 
			// toolBarSegments
			// 
			this.toolBarSegments.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBarSegments.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																							   this.toolBarButton3,
																							   this.toolBarButton4});
			this.toolBarSegments.Divider = false;
			this.toolBarSegments.DropDownArrows = true;
			this.toolBarSegments.Location = new System.Drawing.Point(3, 16);
			this.toolBarSegments.Name = "toolBarSegments";
			this.toolBarSegments.ShowToolTips = true;
			this.toolBarSegments.Size = new System.Drawing.Size(238, 40);
			this.toolBarSegments.TabIndex = 1;
			// 
			// grpSegment
			// 
			this.grpSegment.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.grpSegment.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpSegment.Location = new System.Drawing.Point(4, 342);
			this.grpSegment.Name = "grpSegment";
			this.grpSegment.Size = new System.Drawing.Size(244, 100);
			this.grpSegment.TabIndex = 0;
			this.grpSegment.TabStop = false;
			this.grpSegment.Text = "Selected segment";
			// 
			// editPoint3d1
			// 
			this.editPoint3d1.HelpTopic = null;
			this.editPoint3d1.Location = new System.Drawing.Point(8, 16);
			this.editPoint3d1.Name = "editPoint3d1";
			this.editPoint3d1.Size = new System.Drawing.Size(232, 24);
			this.editPoint3d1.TabIndex = 0;
			// 
			// EditPointsSegments
			// 
			this.Controls.Add(this.panelRight);
			this.Name = "EditPointsSegments";
			this.Size = new System.Drawing.Size(640, 480);
			this.panelRight.ResumeLayout(false);
			this.tabs.ResumeLayout(false);
			this.tabCalibration.ResumeLayout(false);
			this.grpControlPoints.ResumeLayout(false);
			this.tabPoints.ResumeLayout(false);
			this.grpPoints.ResumeLayout(false);
			this.grpPoint.ResumeLayout(false);
			this.grpPointOptional.ResumeLayout(false);
			this.tabSegments.ResumeLayout(false);
			this.grpSegments.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Events

		/// <summary>
		/// Because MultiSelect is false, at most one row is selected. When the selection is
		/// cleared, the edit fields keep their last values, but both buttons are disabled.
		/// </summary>
		private void PointsSelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (listPoints.SelectedItems.Count > 0) 
			{
				XmlElement xmlElement = ((ListViewItem)listPoints.SelectedItems[0]).XmlElement;
				ddlPointName.Text = xmlElement.GetAttribute("name");
				txtPointDescription.Text = xmlElement.GetAttribute("description");
			}
			cmdGotoPoint.Enabled = listPoints.SelectedItems.Count > 0;
			cmdRemovePoint.Enabled = listPoints.SelectedItems.Count > 0;

		}


		private void tabs_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		#endregion

		#region IXmlClass Members

		public System.Xml.XmlElement XmlElement
		{
			get 
			{
				return null;
			}
			set 
			{
			}
		}

		public void LoadFromXml()
		{
		}

		public void SaveToXml()
		{
		}

		#endregion


		/// <summary>
		/// The value is stored and returned exactly as given, including null.
		/// </summary>
		public string Filter
		{
			get { return this.filter; }
			set { this.filter = value; }
		}

	}
}
