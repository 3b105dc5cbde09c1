/*
 * Shows a tree of available data series on the left and charts the selected entry on the right.
 * Assigning a non-null XmlElement passes it to the kinematic toolbar, loads kinematics from it and
 * calls RefreshTree. RefreshTree rebuilds the tree and then plots. The tree holds an optional
 * Clues folder of clue elements found under the element, and a Points folder with one node per
 * joint, each holding position, velocity, acceleration and COR groups. PlotData is the one drawing
 * path: tree selection, legend choice, the events checkbox and tree content changes all call it.
 * The legend position persists in the registry between instances.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using com.taldaza.Common;
using com.taldaza.Wizard.Controls;
using com.taldaza.Wizard;

namespace com.taldaza.Drawing
{
	/// <summary>
	/// Compound control for charting data, lets users select from available data.
	/// </summary>
	public class ChartQuick : BaseControl, IControlXml
	{
		XmlElement _xmlElement = null;
		System.Windows.Forms.Splitter splitter1;
		TreeViewXml tree;
		com.taldaza.Wizard.Controls.Panel panelRight;
		Chart plot;
		DropDownList ddlLegend;
		com.taldaza.Wizard.Controls.CheckBox chkEvents;
		com.taldaza.Wizard.Controls.Label lblMoreOptions;
		System.Windows.Forms.HelpProvider helpProvider1;
		ToolbarDortebex3d tbKinematicTools;

		public XmlElement XmlElement
		{
			get { return _xmlElement; }
			set 
			{ 
				_xmlElement = value;
				// A null value is still stored in the field, but the toolbar, kinematics and tree
				// keep their previous state.
				if(value == null)return; 
				tbKinematicTools.XmlElement = value;
				// The kinematics must be loaded before RefreshTree, because FillTree reads
				// PointCount and Joints from it and every Clue built there is bound to it.
				_kin = Kinematics.GetKinematics(value);
				RefreshTree();
			}
		}

		/// <summary>
		/// Stays null until a non-null element is assigned.
		/// </summary>
		Kinematics _kin = null;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Creates a ChartQuick control.
		/// </summary>
		public ChartQuick()
		{
			InitializeComponent();
			// Must follow InitializeComponent, because it uses the dropdown and tree created
			// there.
			InitializeControls();
		}

		/// <summary>
		/// Creates a ChartQuick control and reads data from an XmlElement.
		/// </summary>
		/// <param name="elem">Node on the xml document to read data from.</param>
		public ChartQuick(XmlElement elem)
		{
			InitializeComponent();
			InitializeControls();
			// Assigning through the property rather than the field triggers the first tree build
			// and plot.
			this.XmlElement = elem;
		}

		public void LoadFromXml(){}
		public void SaveToXml(){}

		string filter = "";
		/// <summary>
		/// Filters available clues in content.
		/// </summary>
		public string Filter
		{
			get{return filter;}
			set{filter = value;}
		}

		/// <summary>
		/// Initializes controls.
		/// </summary>
		private void InitializeControls()
		{
			// The item order is relied on by PlotData: index 0 hides the legend and 1 to 4 pick a
			// corner. The index is saved under ChartShowLegend and defaults to 1, top-left.
			ddlLegend.Items.Add("Hide legend");
			ddlLegend.Items.Add("Legend Top Left");
			ddlLegend.Items.Add("Legend Top Right");
			ddlLegend.Items.Add("Legend Bottom Left");
			ddlLegend.Items.Add("Legend Bottom Right");
			ddlLegend.SelectedIndex = (int)Global.Registry.GetValue("ChartShowLegend", 1);

			tree.ContentsChanged += new TreeViewChangedEventHandler(this.OnContentsChanged);
		}

		/// <summary>
		/// Refreshes tree view on the left and the chart on the right.
		/// </summary>
		public void RefreshTree()
		{
			// Layout is suspended while the tree is rebuilt. PlotData runs after FillTree so that
			// it sees the selection FillTree sets.
			SuspendLayout();
			FillTree();
			PlotData();
			ResumeLayout();
		}

		/// <summary>
		/// Fills tree view with available content data.
		/// </summary>
		private void FillTree()
		{
			tree.BeginUpdate();
			tree.Nodes.Clear();

			// Clues
			string xpath = "child::p:clue";
			// Only direct clue children of the element are listed, not deeper descendants.
			XPathNodeIterator it = XmlProcessor.GetXPathNodeIterator(_xmlElement, xpath);
			// The Clues folder is added only when at least one clue exists, so tree.Nodes[0] is
			// either Clues or Points.
			if(it.Count> 0)
			{
				TreeNode parent = new TreeNode("Clues");
				parent.ImageIndex = Global.IconFactory.GetGeneralImageIndex("folder-closed");
				parent.SelectedImageIndex = parent.ImageIndex;
				while(it.MoveNext())
				{
					XmlElement xeClue = (XmlElement)((IHasXmlNode)it.Current).GetNode();
					parent.Nodes.Add(new TreeNodeXmlElement(xeClue));
				}
				tree.Nodes.Add(parent);
				parent.Expand();
			}

			// Points
			TreeNode parentpoints = new TreeNode("Points");
			parentpoints.ImageIndex = Global.IconFactory.GetGeneralImageIndex("folder-closed");
			parentpoints.SelectedImageIndex = parentpoints.ImageIndex;
			for(int i=0;i<_kin.PointCount;i++)
			{
				// The joint node is itself a position group added without children, so selecting a
				// joint plots its position X, Y, Z and magnitude together. Its text is then
				// replaced by the joint name.
				TreeNodeClues point = AddPointParameterClues(parentpoints,_kin.Joints[i].Name,ClueParameter.Position,false);
				point.Text = _kin.Joints[i].Name;
				point.ImageIndex = Global.IconFactory.GetGeneralImageIndex("point");
				point.SelectedImageIndex = point.ImageIndex;
				// Each joint gets four groups of four single-series children. With 2 points,
				// Points holds 2 joints, 8 groups and 32 leaf nodes.
				AddPointParameterClues(point,_kin.Joints[i].Name,ClueParameter.Position,true);
				AddPointParameterClues(point,_kin.Joints[i].Name,ClueParameter.Velocity,true);
				AddPointParameterClues(point,_kin.Joints[i].Name,ClueParameter.Acceleration,true);
				AddPointParameterClues(point,_kin.Joints[i].Name,ClueParameter.COR,true);
			}
			tree.Nodes.Add(parentpoints);
			parentpoints.Expand();

			// Select first node
			tree.Nodes[0].EnsureVisible();
			// Selects the first clue if the Clues folder exists, otherwise the first joint.
			tree.SelectedNode = tree.Nodes[0].FirstNode;

			// Force column resize
			int ColWidth = tree.Width;
			// Shrinking the width to 1 and restoring it makes the tree recompute its column
			// layout.
			tree.Width = 1;
			tree.Width = ColWidth;
			tree.EndUpdate();
		}

		/// <summary>
		/// Adds a node with point parameter clues to the tree.
		/// </summary>
		/// <param name="parent">Parent tree node.</param>
		/// <param name="jointname">Joint name.</param>
		/// <param name="parameter">Parameter.</param>
		/// <param name="addchildren">Flag to add nodes for each component if any.</param>
		private TreeNodeClues AddPointParameterClues(TreeNode parent,string jointname,ClueParameter parameter,bool addchildren)
		{
			// Create 3D clue to hold 3 components
			TreeNodeClues node = new TreeNodeClues();
			
			// Add X component
			Clue x = new Clue(_kin);
			// Components get fixed colours, X red, Y green, Z blue and magnitude black.
			// AddClueNode uses the same colours for node text, so tree labels match the plotted
			// lines.
			x.SetProperties(parameter.ToString(),parameter,ClueComponent.X,jointname,Color.Red);
			node.AddClue(x);

			// Add Y component
			Clue y = new Clue(_kin);
			y.SetProperties(parameter.ToString(),parameter,ClueComponent.Y,jointname,Color.Green);
			node.AddClue(y);

			// Add Z component
			Clue z = new Clue(_kin);
			z.SetProperties(parameter.ToString(),parameter,ClueComponent.Z,jointname,Color.Blue);
			node.AddClue(z);

			// Add Magnitude component
			Clue m = new Clue(_kin);
			m.SetProperties(parameter.ToString(),parameter,ClueComponent.Magnitude,jointname,Color.Black);
			node.AddClue(m);
			
			// The icon key is built from the parameter name, so Velocity becomes "point-velocity".
			node.ImageIndex = Global.IconFactory.GetGeneralImageIndex("point-"+parameter.ToString().ToLower());
			node.SelectedImageIndex = node.ImageIndex;
			if(addchildren)
			{
				AddClueNode(node,x);
				AddClueNode(node,y);
				AddClueNode(node,z);
				AddClueNode(node,m);
			}
			parent.Nodes.Add(node);
			return node;
		}

		/// <summary>
		/// Adds a node of a clue to the tree.
		/// </summary>
		/// <param name="parent">Parent tree node.</param>
		/// <param name="clue">Clue.</param>
		private void AddClueNode(TreeNodeClues parent, Clue clue)
		{
			TreeNodeClues node = new TreeNodeClues(clue);
			// Node text such as "Velocity - X", matching the legend label set in PlotClue.
			node.Text = clue.Parameter + " - " + clue.Component;
			node.ImageIndex = Global.IconFactory.GetGeneralImageIndex("point-"+clue.Component.ToString().ToLower());
			node.SelectedImageIndex = node.ImageIndex;
			switch(clue.Component)
			{
				case ClueComponent.X:
					node.ForeColor = Color.Red;
					break;
				case ClueComponent.Y:
					node.ForeColor = Color.Green;
					break;
				case ClueComponent.Z:
					node.ForeColor = Color.Blue;
					break;
				default:
					node.ForeColor = Color.Black;
					break;
			}
			parent.Nodes.Add(node);
		}

		/// <summary>
		/// Plots selected content data from the tree.
		/// </summary>
		private void PlotData()
		{
			// Shows a busy cursor until the chart is redrawn at the end of this method.
			Cursor = Cursors.AppStarting;
			this.plot.Clear();

			try
			{
				// Nodes from the Clues folder carry an XmlElement, while joint and group nodes
				// carry Clue objects.
				if(tree.SelectedNode is TreeNodeXmlElement)
				{
					XmlElement elem = ((TreeNodeXmlElement)tree.SelectedNode).XmlElement;
					Clue clue = null;
					if(elem.Name.Equals("p:clue"))
					{
						clue = new Clue(elem);
						PlotClue(clue);
					}

					if(elem.Name.Equals("p:event"))
					{
						// For an event, the whole parent clue is drawn. PlotEvents still receives
						// the event element itself, so only that event is marked.
						clue = new Clue((XmlElement)elem.ParentNode);
						PlotClue(clue);
					}
					PlotEvents(elem);
					plot.Title = clue.Title;
					plot.YAxis1.Label = clue.Label;
				}
				if(tree.SelectedNode is TreeNodeClues)
				{
					TreeNodeClues node = (TreeNodeClues)tree.SelectedNode;
					// Every clue in the node is added to the chart, and each pass overwrites title
					// and axis label, so the last clue's values remain.
					for(int i=0;i<node.Clues.Count;i++)
					{
						Clue clue = (Clue)node.Clues[i];
						PlotClue(clue);
						plot.Title = clue.Title;
						plot.YAxis1.Label = clue.Label;
					}
					// The legend chooser is shown only when more than one series is drawn.
					this.ddlLegend.Visible = node.Clues.Count > 1;
					// Index 0, "Hide legend", leaves ShowLegend off.
					if((node.Clues.Count > 1) & (this.ddlLegend.SelectedIndex > 0))
					{
						plot.ShowLegend = true;
						switch(this.ddlLegend.SelectedIndex)
						{
							case 1: // top-left
								plot.LegendAttachTo(scpl.XAxisPosition.Top,scpl.YAxisPosition.Left);
								// Offsets of 5 push the legend inward: positive from the left or
								// top edge, negative from the right or bottom.
								plot.LegendXOffset = 5;
								plot.LegendYOffset = 5;
								break;
							case 2: // top-right
								plot.LegendAttachTo(scpl.XAxisPosition.Top,scpl.YAxisPosition.Right);
								plot.LegendXOffset = -5;
								plot.LegendYOffset = 5;
								break;
							case 3: // bottom-left
								plot.LegendAttachTo(scpl.XAxisPosition.Bottom,scpl.YAxisPosition.Left);
								plot.LegendXOffset = 5;
								plot.LegendYOffset = -5;
								break;
							case 4: // bottom-right
								plot.LegendAttachTo(scpl.XAxisPosition.Bottom,scpl.YAxisPosition.Right);
								plot.LegendXOffset = -5;
								plot.LegendYOffset = -5;
								break;
						}
						this.plot.VerticalEdgeLegendPlacement = scpl.Legend.Placement.Inside;
						this.plot.HorizontalEdgeLegendPlacement = scpl.Legend.Placement.Inside;
					}
				}
				// Axis label, background and grids are applied after the plots are added. They are
				// skipped if an earlier step throws.
				this.plot.XAxis1.Label = "Time [seconds]";
				this.plot.PlotBackColor = Color.Beige;
				this.plot.XAxis1.GridDetail = scpl.Axis.GridType.Both;
				this.plot.YAxis1.GridDetail = scpl.Axis.GridType.Both;
			}
			catch(System.Exception e)
			{
				// Errors are traced, not rethrown, so the chart is still refreshed and the cursor
				// restored.
				Global.Trace(e);
			}
			this.plot.Refresh();
			Cursor = Cursors.Default;
		}

		/// <summary>
		/// Plots a clue.
		/// </summary>
		/// <param name="clue">Clue to plot.</param>
		private void PlotClue(Clue clue)
		{
			// Series values come from GetLinePlotSI. The label matches the tree node text so
			// legend entries read like the tree.
			scpl.LinePlot lp = clue.GetLinePlotSI();
			lp.Label = clue.Parameter + " - " + clue.Component;
			plot.Add(lp);
		}

		/// <summary>
		/// Plots events from an xmlElement, the element may be
		/// a clue or an equipment node.
		/// </summary>
		/// <param name="xmlElement">Clue xml node or equipment xml node.</param>
		private void PlotEvents(XmlElement xmlElement)
		{
			if(xmlElement == null)return;
			
			// descendant-or-self means an event element matches only itself, while a clue matches
			// all its events.
			string xpath = "descendant-or-self::p:event";
			XPathNodeIterator it = XmlProcessor.GetXPathNodeIterator(xmlElement,xpath);

			// The checkbox is hidden when there are no events. Unchecking it suppresses the
			// markers but keeps it visible.
			this.chkEvents.Visible = it.Count > 0;
			if((it.Count>0) & this.chkEvents.Checked)
			{
				float[] t = new float[it.Count];
				float[] v = new float[it.Count];
				while(it.MoveNext())
				{
					XmlElement xe = (XmlElement)((IHasXmlNode)it.Current).GetNode();
					Event ev = new Event(xe);
					// CurrentPosition is 1-based, so three events fill array slots 0, 1 and 2 in
					// document order.
					t[it.CurrentPosition-1] = (float)ev.Time;
					v[it.CurrentPosition-1] = ev.Value;
				}

				scpl.MarkerType markerType = scpl.MarkerType.Cross1;
				// A missing or unrecognised setting keeps the Cross1 default.
				switch(Global.GetAppSetting("ChartEventMarkerType"))
				{
					case "Cross 1":
						markerType = scpl.MarkerType.Cross1;
						break;
					case "Cross 2":
						markerType = scpl.MarkerType.Cross2;
						break;
					case "Circle":
						markerType = scpl.MarkerType.Circle;
						break;
					case "Filled Circle":
						markerType = scpl.MarkerType.FilledCircle;
						break;
					case "Square":
						markerType = scpl.MarkerType.Square;
						break;
					case "Filled Square":
						markerType = scpl.MarkerType.FilledSquare;
						break;
					case "Triangle":
						markerType = scpl.MarkerType.Triangle;
						break;
					case "Filled Triangle":
						markerType = scpl.MarkerType.FilledTriangle;
						break;
				}
				// Marker size and pen width are read from application settings on every plot, so
				// changes apply on the next redraw.
				int marksize = Parser.ToInt32(Global.GetAppSetting("ChartEventMarkerSize"));
				float markwidth = Parser.ToFloat(Global.GetAppSetting("ChartEventMarkerWidth"));
				scpl.Marker marker = new scpl.Marker(markerType,marksize,new Pen(Color.Black,markwidth));
				scpl.PointPlot pp = new scpl.PointPlot(new scpl.ArrayAdapter(t,v),marker);
				plot.Add(pp);
			}

		}

		#region Designer Generated Code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Contained components are released only on an explicit dispose, not from a finalizer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		
		/// <summary>
		/// Lays out the tree docked left at 144 pixels, a 4-pixel splitter, and a filling panel
		/// with the chart above the bottom-anchored toolbar, events checkbox and legend chooser.
		/// </summary>
		private void InitializeComponent()
		{
			this.tree = new TreeViewXml();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panelRight = new com.taldaza.Wizard.Controls.Panel();
			this.tbKinematicTools = new ToolbarDortebex3d();
			this.lblMoreOptions = new com.taldaza.Wizard.Controls.Label();
			this.chkEvents = new com.taldaza.Wizard.Controls.CheckBox();
			this.ddlLegend = new DropDownList();
			this.plot = new Chart();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.panelRight.SuspendLayout();
			this.SuspendLayout();
			// 
			// tree
			// 
			this.tree.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tree.CurrentNode = null;
			this.tree.Dock = System.Windows.Forms.DockStyle.Left;
			this.tree.Filter = "*";
			this.tree.HideSelection = false;
			this.tree.HotTracking = true;
			this.tree.LabelEdit = true;
			this.tree.Location = new System.Drawing.Point(0, 0);
			this.tree.Name = "tree";
			this.tree.PathSeparator = "/";
			this.tree.ShowRootLines = false;
			this.tree.Size = new System.Drawing.Size(144, 400);
			this.tree.TabIndex = 0;
			this.tree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tree1_AfterSelect);
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(144, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(4, 400);
			this.splitter1.TabIndex = 1;
			this.splitter1.TabStop = false;
			// 
			// panelRight
			// 
			this.panelRight.AutoScroll = true;
			this.panelRight.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panelRight.Controls.Add(this.tbKinematicTools);
			this.panelRight.Controls.Add(this.lblMoreOptions);
			this.panelRight.Controls.Add(this.chkEvents);
			this.panelRight.Controls.Add(this.ddlLegend);
			this.panelRight.Controls.Add(this.plot);
			this.panelRight.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelRight.Location = new System.Drawing.Point(148, 0);
			this.panelRight.Name = "panelRight";
			this.panelRight.Size = new System.Drawing.Size(500, 400);
			this.panelRight.TabIndex = 2;
			// 
			// tbKinematicTools
			// 
			this.tbKinematicTools.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.tbKinematicTools.Filter = "";
			this.tbKinematicTools.HelpTopic = null;
			this.tbKinematicTools.IsDirty = false;
			this.tbKinematicTools.Location = new System.Drawing.Point(8, 368);
			this.tbKinematicTools.Name = "tbKinematicTools";
			this.tbKinematicTools.ShowGradient = false;
			this.tbKinematicTools.Size = new System.Drawing.Size(268, 26);
			this.tbKinematicTools.TabIndex = 56;
			this.tbKinematicTools.XmlElement = null;
			// 
			// lblMoreOptions
			// 
			this.lblMoreOptions.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.lblMoreOptions.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblMoreOptions.Location = new System.Drawing.Point(8, 352);
			this.lblMoreOptions.Name = "lblMoreOptions";
			this.lblMoreOptions.Size = new System.Drawing.Size(192, 14);
			this.lblMoreOptions.TabIndex = 57;
			this.lblMoreOptions.Text = "Kinematic tools (open a new window)";
			// 
			// chkEvents
			// 
			this.chkEvents.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.chkEvents.Checked = true;
			this.chkEvents.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkEvents.Filter = "";
			this.chkEvents.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkEvents.Location = new System.Drawing.Point(288, 372);
			this.chkEvents.Name = "chkEvents";
			this.chkEvents.Size = new System.Drawing.Size(76, 24);
			this.chkEvents.TabIndex = 6;
			this.chkEvents.Text = "Plot events";
			this.chkEvents.XmlElement = null;
			this.chkEvents.CheckedChanged += new System.EventHandler(this.chkEvents_CheckedChanged);
			// 
			// ddlLegend
			// 
			this.ddlLegend.Anchor = (System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom);
			this.ddlLegend.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ddlLegend.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlLegend.Filter = "";
			this.ddlLegend.Location = new System.Drawing.Point(368, 372);
			this.ddlLegend.Name = "ddlLegend";
			this.ddlLegend.Size = new System.Drawing.Size(128, 21);
			this.ddlLegend.TabIndex = 4;
			this.ddlLegend.XmlElement = null;
			this.ddlLegend.SelectedIndexChanged += new System.EventHandler(this.ddlLegend_SelectedIndexChanged);
			// 
			// plot
			// 
			this.plot.AllowSelection = true;
			this.plot.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.plot.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.plot.HorizontalEdgeLegendPlacement = scpl.Legend.Placement.Inside;
			this.plot.LegendBorderStyle = scpl.Legend.BorderType.Shadow;
			this.plot.LegendXOffset = 10F;
			this.plot.LegendYOffset = 1F;
			this.plot.Location = new System.Drawing.Point(0, 0);
			this.plot.Name = "plot";
			this.plot.Padding = 10;
			this.plot.PlotBackColor = System.Drawing.Color.White;
			this.plot.ShowLegend = false;
			this.plot.Size = new System.Drawing.Size(500, 368);
			this.plot.TabIndex = 3;
			this.plot.Title = "";
			this.plot.TitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
			this.plot.VerticalEdgeLegendPlacement = scpl.Legend.Placement.Outside;
			this.plot.XAxis1 = null;
			this.plot.XAxis2 = null;
			this.plot.YAxis1 = null;
			this.plot.YAxis2 = null;
			// 
			// ChartQuick
			// 
			this.BackColor = System.Drawing.SystemColors.ControlLight;
			this.Controls.Add(this.panelRight);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.tree);
			this.HelpTopic = "chart.html";
			this.Name = "ChartQuick";
			this.Size = new System.Drawing.Size(648, 400);
			this.panelRight.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void tree1_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			PlotData();
		}

		private void ddlLegend_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The index is stored before replotting, so the choice is also the default for
			// controls created later.
			Global.Registry.SetValue("ChartShowLegend",this.ddlLegend.SelectedIndex);
			this.PlotData();
		}

		private void chkEvents_CheckedChanged(object sender, System.EventArgs e)
		{
			PlotData();
		}
		/// <summary>
		/// Raised by the tree when its contents change, so the chart is redrawn to match.
		/// </summary>
		private void OnContentsChanged(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			PlotData();
		}
	}
}
