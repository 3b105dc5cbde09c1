/*
 * A Windows Forms control that compares kinematic parameters over time. The left tree has a root
 * per loaded kinematics and a child per point, each child keeping a first clue that PlotData fills
 * from the two drop-downs and draws as a translucent preview. Add Plot or a double-click turns
 * that preview into a stored clue, which goes to the list and is saved under xmlDortebex3d.
 * PlotData redraws every checked list item plus the preview. Clues whose units match the first one
 * drawn go on the left axis and others on the right.
 */
using com.taldaza.Wizard;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace com.taldaza.Drawing
{
	using Controls = com.taldaza.Wizard.Controls;
	/// <summary>
	/// Chart comparing parameters of the loaded kinematics.
	/// </summary>
	public class ChartAdvanced : com.taldaza.Wizard.Controls.BaseControl
	{
		private com.taldaza.Wizard.Controls.Panel panelLeft;
		private com.taldaza.Wizard.Controls.Panel panelTop;
		private System.Windows.Forms.Splitter splitter1;
		private com.taldaza.Wizard.Controls.TreeViewXml tree;
		private System.Windows.Forms.Splitter splitter2;
		private com.taldaza.Wizard.Controls.GroupBox dortebexGroupBox1;
		private com.taldaza.Wizard.Controls.DropDownList ddlComponent;
		private com.taldaza.Wizard.Controls.RadioButton optSegments;
		private com.taldaza.Wizard.Controls.RadioButton optPoints;
		private Chart plot;
		private com.taldaza.Wizard.Controls.Panel panelBottom;
		private com.taldaza.Wizard.Controls.ListView listView1;
		private com.taldaza.Wizard.Controls.Button cmdAddPlot;
		private com.taldaza.Wizard.Controls.DropDownList ddlParameter;
		private System.Windows.Forms.ColorDialog colorDialog1;
		private System.Windows.Forms.HelpProvider helpProvider1;
		private com.taldaza.Wizard.Controls.GroupBox grpParamaterComponent;
		private com.taldaza.Wizard.Controls.GroupBox grpMoreData;
		private com.taldaza.Wizard.Controls.Button cmdRender;
		private com.taldaza.Wizard.Controls.Button cmdAdd;
        private com.taldaza.Wizard.Controls.DropDownList ddlAddSource;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.ContextMenu contextMenuClues;
		private System.Windows.Forms.MenuItem mnuClueEdit;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem mnuClueRemove;
		private System.Windows.Forms.MenuItem mnuClueShow;
		/// <summary>
		/// Parent element for saved p:clue children, set only by the two-argument AddKinematics;
		/// while it is null, the save step in CreateNewClue throws and is traced, but the list
		/// entry stays.
		/// </summary>
		private System.Xml.XmlElement xmlDortebex3d=null;

        /// <summary>
        /// Thirteen colours handed out in order by GuessColor, one per new clue.
        /// </summary>
        private Color[] colors = new Color[]{ 
                                                Color.DarkOrange, 
                                                Color.DarkOrchid,
                                                Color.DarkTurquoise, 
                                                Color.Maroon, 
                                                Color.DodgerBlue,
                                                Color.DimGray,
                                                Color.Gold,
                                                Color.DarkOliveGreen,
                                                Color.DarkSalmon,
                                                Color.SteelBlue,
                                                Color.Brown,
                                                Color.DarkKhaki,
                                                Color.DarkTurquoise
                                            };
        /// <summary>
        /// Index of the next colour; GuessColor keeps it between 0 and colors.Length - 1.
        /// </summary>
        private int colorcounter = 0;
		///<remarks>
		/// Required designer variable.
		///</remarks>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// CONTROL SPECIFIC. Constructor for the control
		/// </summary>
		public ChartAdvanced()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
            // Runs after InitializeComponent because it fills controls created there; its
            // FullRowSelect = false also overrides the designer's true.
            InitializeControls();
		}

        /// <summary>
        /// Fills the drop-downs from the enum names, so the selected text can be turned back into a
        /// value by Clue.StringToParameter and Clue.StringToComponent.
        /// </summary>
        private void InitializeControls()
        {
            Type t = typeof(com.taldaza.Common.ClueParameter);
            foreach (string s in Enum.GetNames(t))
            {
                ddlParameter.Items.Add(s);
            }
            ddlParameter.SelectedIndex = 0;

            t = typeof(com.taldaza.Common.ClueComponent);
            foreach (string s in Enum.GetNames(t))
            {
                ddlComponent.Items.Add(s);
            }
            ddlComponent.SelectedIndex = 0;
            // The order fixes the indexes AddData switches on: 0 is a local file, 1 the database.
            ddlAddSource.Items.Add("Local 3D file");
            ddlAddSource.Items.Add("Online database");
            ddlAddSource.SelectedIndex = 0;


            listView1.CheckBoxes = true;
            listView1.FullRowSelect = false;
            listView1.Columns.Add("Description", 150, HorizontalAlignment.Left);
            listView1.Columns.Add("", 20, HorizontalAlignment.Left);
            listView1.Columns.Add("Parameter", 100, HorizontalAlignment.Left);
            // A width of -2 auto-sizes the column to its header text.
            listView1.Columns.Add("Comp", -2, HorizontalAlignment.Left);
            listView1.Columns.Add("Minimum", -2, HorizontalAlignment.Right);
            listView1.Columns.Add("Maximum", -2, HorizontalAlignment.Right);
            listView1.Columns.Add("Units", -2, HorizontalAlignment.Left);
            listView1.Columns.Add("Filename", -2, HorizontalAlignment.Left);
        }

		/// <summary>
		/// The drop-down handlers are attached only here, so setting SelectedIndex in
		/// InitializeControls does not call PlotData before the control is loaded.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
            ddlParameter.SelectedIndexChanged += new EventHandler(ddlVariable_SelectedIndexChanged);
            ddlComponent.SelectedIndexChanged += new EventHandler(ddlComponent_SelectedIndexChanged);
			base.OnLoad (e);
		}

		/// <summary>
		/// Loads the kinematics and then rebuilds the list from the clues already stored under
		/// xmlDortebex3d. With a null element, only the tree is filled.
		/// </summary>
		public void AddKinematics(Kinematics kin, XmlElement xmlDortebex3d)
		{
            this.xmlDortebex3d = xmlDortebex3d;
			AddKinematics(kin);
             
            if (xmlDortebex3d != null)
            {
                // Add the clues that are already stored in the 3d file
                string xpath = "child::p:clue";
                System.Xml.XPath.XPathNodeIterator it = 
                    com.taldaza.Common.XmlProcessor.GetXPathNodeIterator(xmlDortebex3d, xpath);

                // Each stored clue is rebuilt against kin and its own element, and the list item
                // is made by the clue, so its text, check state and Tag come from the clue.
                while (it.MoveNext())
                {
                    // The XPath iterator yields navigators; IHasXmlNode gives back the underlying
                    // XmlElement the Clue is built from.
                    XmlElement x = (XmlElement)((IHasXmlNode)it.Current).GetNode();
                    Clue c = new Clue(kin, x);
                    Controls.ListViewItem item = c.GetListViewItem();
                    listView1.Items.Add(item);
                }

                // and select the first one
                if (it.Count > 0)
                    tree.SelectedNode = tree.Nodes[0];
            }
		}

		/// <summary>
		/// Adds one root node for kin with a TreeNodeClues child per point, named after the joint
		/// at the same index. PlotData and CreateNewClue read those children's first clue.
		/// </summary>
		public void AddKinematics(Kinematics kin)
		{
			// BeginUpdate holds off repainting while nodes are added; EndUpdate sits after the
			// catch so it runs even when loading fails.
			tree.BeginUpdate();
			try
			{
				TreeNode kinNode = new TreeNode(kin.ToString(),4,4);
				kinNode.ImageIndex=Wizard.Global.IconFactory.GetGeneralImageIndex("dortebex3d");
				kinNode.SelectedImageIndex=kinNode.ImageIndex;

				for(int i=0;i<kin.PointCount;i++)
				{
					Controls.TreeNodeClues node = new Controls.TreeNodeClues(kin);
					node.Text = kin.Joints[i].Name;
				    node.ImageIndex=Wizard.Global.IconFactory.GetGeneralImageIndex("point");
					node.SelectedImageIndex=node.ImageIndex;
					kinNode.Nodes.Add(node);
				}

				tree.Nodes.Add(kinNode);
				kinNode.ExpandAll();
				// With zero points Nodes[0] throws after the root was already added; the exception
				// is traced and nothing is selected.
				kinNode.Nodes[0].EnsureVisible();
				tree.SelectedNode = kinNode.Nodes[0];
					
				// Setting the width to 1 and back forces the tree to resize once.
				int c = tree.Width;
				tree.Width = 1;
				tree.Width = c;
			}
			catch(Exception x)
			{
				Wizard.Global.Trace(x);
			}				
			tree.EndUpdate();

			// enable buttons after data was added
			cmdAddPlot.Enabled=true;
			cmdRender.Enabled=true;
		}

        private void AddData()
        {
            // Any index other than 0 or 1 adds nothing.
            switch (ddlAddSource.SelectedIndex)
            {
                case 0:
                    AddFromFile();
                    break;
                case 1:
                    AddFromDatabase();
                    break;
            }
        }

        private void AddFromFile()
        {
            // A cancelled dialog adds nothing.
            if (openFileDialog.ShowDialog() == DialogResult.OK)
                AddKinematics(Kinematics.GetKinematics(openFileDialog.FileName));
        }

        private void AddFromDatabase()
        {
            Wizard.Forms.FormDatabase form = new Wizard.Forms.FormDatabase();
            Wizard.Global.ShowFormDialog(form);
            // The kinematics of the entry picked in the database are added; an entry that is no
            // 3D file gives none, which AddKinematics only traces.
            AddKinematics(Kinematics.GetKinematics(form.XmlElement));
            // Disposed only after its XmlElement has been read.
            form.Dispose();
            
        }

        /// <summary>
        /// Turns the selected point, parameter and component into a stored clue. The clue goes to
        /// the list and is also saved as a p:clue child of xmlDortebex3d. The list item is added before
        /// the XML save, so if the save throws, the list keeps the entry. PlotData runs even after
        /// a failure.
        /// </summary>
        private void CreateNewClue()
        {
            try
            {
                // get the currently selectd kinematic node
                Controls.TreeNodeClues node = (Controls.TreeNodeClues)tree.SelectedNode;

                // Fill the first clue of the node
                Clue first = (Clue)node.Clues[0];
                // The node takes a new first clue for PlotData's preview, which changes with every
                // selection; the filled one stays with the list.
                node.Clues[0] = new Clue(first.Kinematics);
                first.Description = node.Text;
                first.Parameter = Clue.StringToParameter(ddlParameter.SelectedItem.ToString());
                first.Component = Clue.StringToComponent(ddlComponent.SelectedItem.ToString());
                // Each new clue advances the palette, even if the save below fails.
                first.Color = GuessColor();
                first.P1 = node.Text;

                // add clue to the list
                Controls.ListViewItem item = first.GetListViewItem();
                listView1.Items.Add(item);

                // Create Xml folder for this clue and save the info
                XmlElement eh = com.taldaza.Common.XmlProcessor.CreateElement(xmlDortebex3d, "p:clue");
                first.Save(eh);
                xmlDortebex3d.AppendChild(eh);
                
            }
            catch (Exception x)
            {
                Wizard.Global.Trace(x);
            }

            PlotData();

        }

        /// <summary>
        /// Returns the current colour, then advances with wrap-around. Example: at colorcounter 12
        /// it returns colors[12], the count becomes 13, equals Length, and resets to 0, so the 14th
        /// clue gets DarkOrange again.
        /// </summary>
        private Color GuessColor()
        {
            Color c = colors[colorcounter++];
            if (colorcounter == colors.Length) colorcounter = 0;
            return c;
        }

		private void PlotData()
		{
			PlotData(null);
		}

        /// <summary>
        /// Rebuilds the whole chart on each call. With e set, from ItemCheck, the item being
        /// toggled is read from e.NewValue, because ItemCheck is raised before its Checked state
        /// changes.
        /// </summary>
        private void PlotData(System.Windows.Forms.ItemCheckEventArgs e)
        {
            plot.Clear();
            scpl.LinePlot pl;
            // Units of the left axis; empty until the first line is added.
            string s = "";

            try
            {
                for (int i = 0; i < listView1.Items.Count; i++)
                {
                    Controls.ListViewItem item = (Controls.ListViewItem)listView1.Items[i];
                    bool check = false;
                    if (e == null) check = item.Checked;
                    else
                    {
                        if (item.Index != e.Index) check = item.Checked;
                        else check = (e.NewValue == CheckState.Checked);
                    }

                    if (check)
                    {
                        Clue c = (Clue)item.Tag;
                        pl = c.GetLinePlotSI();
                        // The first line sets the left-axis units; later lines with the same units
                        // join it and others go to the right axis. Each overwrites its axis label,
                        // so the last one wins. Example: A in m, B in m/s, C in m gives A and C
                        // left with C's label, B right.
                        if ((s.Equals("")) | (s.Equals(c.Units)))
                        {
                            plot.Add(pl, scpl.XAxisPosition.BottomAxis, scpl.YAxisPosition.LeftAxis);
                            s = c.Units;
                            plot.YAxis1.Label = c.Label;
                        }
                        else
                        {
                            plot.Add(pl, scpl.XAxisPosition.BottomAxis, scpl.YAxisPosition.RightAxis);
                            plot.YAxis2.Label = c.Label;
                        }
                    }
                }

                // Preview of the selected point with the current parameter and component, drawn
                // with a 6-pixel navy pen at alpha 60. It follows the same axis rule after the
                // stored lines. When no point node is selected, the empty catch leaves the preview
                // out.
                try
                {
                    Controls.TreeNodeClues node = (Controls.TreeNodeClues)tree.SelectedNode;
                    Clue c = (Clue)node.Clues[0];
                    // Writes into the node's first clue, so CreateNewClue later finds it already
                    // set for the current selection.
                    c.P1 = node.Text;
                    c.Description = node.Text;
                    c.Parameter = Clue.StringToParameter(ddlParameter.SelectedItem.ToString());
                    c.Component = Clue.StringToComponent(ddlComponent.SelectedItem.ToString());

                    pl = c.GetLinePlotSI();
                    pl.Pen = new Pen(Color.FromArgb(60, Color.Navy), 6);

                    if ((s.Equals("")) | (s.Equals(c.Units)))
                    {
                        plot.Add(pl, scpl.XAxisPosition.BottomAxis, scpl.YAxisPosition.LeftAxis);
                        s = c.Units;
                        plot.YAxis1.Label = c.Label;
                    }
                    else
                    {
                        plot.Add(pl, scpl.XAxisPosition.BottomAxis, scpl.YAxisPosition.RightAxis);
                        plot.YAxis2.Label = c.Label;
                    }
                }
                catch (Exception)
                {
                    
                }

                plot.Title = "Comparison of parameters";
                plot.PlotBackColor = Color.Beige;
                plot.XAxis1.GridDetail = scpl.Axis.GridType.Major;
                plot.XAxis1.Label = "Time [s]";
                plot.YAxis1.GridDetail = scpl.Axis.GridType.Major;
                plot.YAxis2.GridDetail = scpl.Axis.GridType.Major;
            }
            catch (Exception x)
            {
                Wizard.Global.Trace(x);
            }

            // Runs even after a traced exception, so the cleared chart is still repainted.
            plot.Refresh();
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer's components are disposed only on an explicit Dispose, not from a
			// finalizer.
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
			this.panelLeft = new com.taldaza.Wizard.Controls.Panel();
			this.grpMoreData = new com.taldaza.Wizard.Controls.GroupBox();
			this.cmdAdd = new com.taldaza.Wizard.Controls.Button();
			this.cmdRender = new com.taldaza.Wizard.Controls.Button();
			this.ddlAddSource = new com.taldaza.Wizard.Controls.DropDownList();
			this.grpParamaterComponent = new com.taldaza.Wizard.Controls.GroupBox();
			this.ddlParameter = new com.taldaza.Wizard.Controls.DropDownList();
			this.cmdAddPlot = new com.taldaza.Wizard.Controls.Button();
			this.ddlComponent = new com.taldaza.Wizard.Controls.DropDownList();
			this.dortebexGroupBox1 = new com.taldaza.Wizard.Controls.GroupBox();
			this.optSegments = new com.taldaza.Wizard.Controls.RadioButton();
			this.optPoints = new com.taldaza.Wizard.Controls.RadioButton();
			this.tree = new com.taldaza.Wizard.Controls.TreeViewXml();
			this.panelTop = new com.taldaza.Wizard.Controls.Panel();
			this.plot = new com.taldaza.Drawing.Chart();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.panelBottom = new com.taldaza.Wizard.Controls.Panel();
			this.listView1 = new com.taldaza.Wizard.Controls.ListView();
			this.contextMenuClues = new System.Windows.Forms.ContextMenu();
			this.mnuClueShow = new System.Windows.Forms.MenuItem();
			this.mnuClueEdit = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.mnuClueRemove = new System.Windows.Forms.MenuItem();
			this.splitter1 = new System.Windows.Forms.Splitter();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
             this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.panelLeft.SuspendLayout();
            this.grpMoreData.SuspendLayout();
            this.grpParamaterComponent.SuspendLayout();
            this.dortebexGroupBox1.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelLeft
            // 
            this.panelLeft.AutoScroll = true;
            this.panelLeft.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panelLeft.Controls.Add(this.grpMoreData);
            this.panelLeft.Controls.Add(this.grpParamaterComponent);
            this.panelLeft.Controls.Add(this.dortebexGroupBox1);
            this.panelLeft.Controls.Add(this.tree);
            this.panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelLeft.Location = new System.Drawing.Point(0, 0);
            this.panelLeft.Name = "panelLeft";
            this.panelLeft.Size = new System.Drawing.Size(152, 400);
            this.panelLeft.TabIndex = 0;
            // 
            // grpMoreData
            // 
            this.grpMoreData.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpMoreData.Controls.Add(this.cmdAdd);
            this.grpMoreData.Controls.Add(this.cmdRender);
            this.grpMoreData.Controls.Add(this.ddlAddSource);
            this.grpMoreData.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpMoreData.Location = new System.Drawing.Point(4, 328);
            this.grpMoreData.Name = "grpMoreData";
            this.grpMoreData.Size = new System.Drawing.Size(144, 68);
            this.grpMoreData.TabIndex = 15;
            this.grpMoreData.TabStop = false;
            this.grpMoreData.Text = "Other options";
            // 
            // cmdAdd
            // 
            this.cmdAdd.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdAdd.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdAdd.Location = new System.Drawing.Point(76, 40);
            this.cmdAdd.Name = "cmdAdd";
            this.cmdAdd.Size = new System.Drawing.Size(60, 23);
            this.cmdAdd.TabIndex = 18;
            this.cmdAdd.Text = "Add...";
            this.cmdAdd.ToolTip = "Add more data to tree";
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            // 
            // cmdRender
            // 
            this.cmdRender.Enabled = false;
            this.cmdRender.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdRender.Location = new System.Drawing.Point(8, 40);
            this.cmdRender.Name = "cmdRender";
            this.cmdRender.Size = new System.Drawing.Size(64, 23);
            this.cmdRender.TabIndex = 17;
            this.cmdRender.Text = "Render...";
            this.cmdRender.ToolTip = "Render currently selected data";
            this.cmdRender.Click += new System.EventHandler(this.cmdRender_Click);
            // 
            // ddlAddSource
            // 
            this.ddlAddSource.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ddlAddSource.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ddlAddSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlAddSource.Filter = "";
            this.helpProvider1.SetHelpKeyword(this.ddlAddSource, "Variable");
            this.helpProvider1.SetHelpNavigator(this.ddlAddSource, System.Windows.Forms.HelpNavigator.Topic);
            this.ddlAddSource.Location = new System.Drawing.Point(8, 16);
            this.ddlAddSource.Name = "ddlAddSource";
            this.helpProvider1.SetShowHelp(this.ddlAddSource, true);
            this.ddlAddSource.Size = new System.Drawing.Size(128, 21);
            this.ddlAddSource.TabIndex = 16;
            this.ddlAddSource.XmlElement = null;
            // 
            // grpParamaterComponent
            // 
            this.grpParamaterComponent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpParamaterComponent.Controls.Add(this.ddlParameter);
            this.grpParamaterComponent.Controls.Add(this.cmdAddPlot);
            this.grpParamaterComponent.Controls.Add(this.ddlComponent);
            this.grpParamaterComponent.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpParamaterComponent.Location = new System.Drawing.Point(4, 256);
            this.grpParamaterComponent.Name = "grpParamaterComponent";
            this.grpParamaterComponent.Size = new System.Drawing.Size(144, 68);
            this.grpParamaterComponent.TabIndex = 14;
            this.grpParamaterComponent.TabStop = false;
            this.grpParamaterComponent.Text = "Parameter/Component";
            // 
            // ddlParameter
            // 
            this.ddlParameter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ddlParameter.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ddlParameter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlParameter.Filter = "";
            this.helpProvider1.SetHelpKeyword(this.ddlParameter, "Variable");
            this.helpProvider1.SetHelpNavigator(this.ddlParameter, System.Windows.Forms.HelpNavigator.Topic);
            this.ddlParameter.Location = new System.Drawing.Point(8, 16);
            this.ddlParameter.Name = "ddlParameter";
            this.helpProvider1.SetShowHelp(this.ddlParameter, true);
            this.ddlParameter.Size = new System.Drawing.Size(128, 21);
            this.ddlParameter.TabIndex = 15;
            this.ddlParameter.XmlElement = null;
            // 
            // cmdAddPlot
            // 
            this.cmdAddPlot.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdAddPlot.Enabled = false;
            this.cmdAddPlot.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.helpProvider1.SetHelpKeyword(this.cmdAddPlot, "AddPlot");
            this.helpProvider1.SetHelpNavigator(this.cmdAddPlot, System.Windows.Forms.HelpNavigator.Topic);
            this.cmdAddPlot.Location = new System.Drawing.Point(76, 39);
            this.cmdAddPlot.Name = "cmdAddPlot";
            this.helpProvider1.SetShowHelp(this.cmdAddPlot, true);
            this.cmdAddPlot.Size = new System.Drawing.Size(60, 23);
            this.cmdAddPlot.TabIndex = 14;
            this.cmdAddPlot.Text = "&Add Plot";
            this.cmdAddPlot.ToolTip = "Add currently selected plot to list";
            this.cmdAddPlot.Click += new System.EventHandler(this.cmdAddPlot_Click);
            // 
            // ddlComponent
            // 
            this.ddlComponent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ddlComponent.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ddlComponent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlComponent.Filter = "";
            this.helpProvider1.SetHelpKeyword(this.ddlComponent, "Component");
            this.helpProvider1.SetHelpNavigator(this.ddlComponent, System.Windows.Forms.HelpNavigator.Topic);
            this.ddlComponent.Location = new System.Drawing.Point(8, 40);
            this.ddlComponent.Name = "ddlComponent";
            this.helpProvider1.SetShowHelp(this.ddlComponent, true);
            this.ddlComponent.Size = new System.Drawing.Size(64, 21);
            this.ddlComponent.TabIndex = 13;
            this.ddlComponent.XmlElement = null;
            // 
            // dortebexGroupBox1
            // 
            this.dortebexGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dortebexGroupBox1.Controls.Add(this.optSegments);
            this.dortebexGroupBox1.Controls.Add(this.optPoints);
            this.dortebexGroupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.dortebexGroupBox1.Location = new System.Drawing.Point(4, 0);
            this.dortebexGroupBox1.Name = "dortebexGroupBox1";
            this.dortebexGroupBox1.Size = new System.Drawing.Size(144, 40);
            this.dortebexGroupBox1.TabIndex = 13;
            this.dortebexGroupBox1.TabStop = false;
            this.dortebexGroupBox1.Text = "Point of interest";
            // 
            // optSegments
            // 
            this.optSegments.Enabled = false;
            this.optSegments.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.helpProvider1.SetHelpKeyword(this.optSegments, "Segments");
            this.helpProvider1.SetHelpNavigator(this.optSegments, System.Windows.Forms.HelpNavigator.Topic);
            this.optSegments.Location = new System.Drawing.Point(60, 12);
            this.optSegments.Name = "optSegments";
            this.helpProvider1.SetShowHelp(this.optSegments, true);
            this.optSegments.Size = new System.Drawing.Size(72, 24);
            this.optSegments.TabIndex = 1;
            this.optSegments.Text = "Segments";
            // 
            // optPoints
            // 
            this.optPoints.Checked = true;
            this.optPoints.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.helpProvider1.SetHelpKeyword(this.optPoints, "Points");
            this.helpProvider1.SetHelpNavigator(this.optPoints, System.Windows.Forms.HelpNavigator.Topic);
            this.optPoints.Location = new System.Drawing.Point(8, 12);
            this.optPoints.Name = "optPoints";
            this.helpProvider1.SetShowHelp(this.optPoints, true);
            this.optPoints.Size = new System.Drawing.Size(56, 24);
            this.optPoints.TabIndex = 0;
            this.optPoints.TabStop = true;
            this.optPoints.Text = "Points";
            // 
            // tree
            // 
            this.tree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tree.CurrentNode = null;
            this.tree.Filter = "*";
            this.helpProvider1.SetHelpKeyword(this.tree, "Navigator");
            this.helpProvider1.SetHelpNavigator(this.tree, System.Windows.Forms.HelpNavigator.Topic);
            this.tree.HideSelection = false;
            this.tree.HotTracking = true;
            this.tree.LabelEdit = true;
            this.tree.Location = new System.Drawing.Point(4, 44);
            this.tree.Name = "tree";
            this.tree.PathSeparator = "/";
            this.helpProvider1.SetShowHelp(this.tree, true);
            this.tree.ShowRootLines = false;
            this.tree.Size = new System.Drawing.Size(144, 208);
            this.tree.TabIndex = 8;
            this.tree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tree_AfterSelect);
            this.tree.DoubleClick += new System.EventHandler(this.tree_DoubleClick);
            // 
            // panelTop
            // 
            this.panelTop.AutoScroll = true;
            this.panelTop.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panelTop.Controls.Add(this.plot);
            this.panelTop.Controls.Add(this.splitter2);
            this.panelTop.Controls.Add(this.panelBottom);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTop.Location = new System.Drawing.Point(155, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(413, 400);
            this.panelTop.TabIndex = 8;
            // 
            // plot
            // 
            this.plot.AllowSelection = true;
            this.plot.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.plot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpProvider1.SetHelpKeyword(this.plot, "Chart");
            this.helpProvider1.SetHelpNavigator(this.plot, System.Windows.Forms.HelpNavigator.Topic);
            this.plot.HorizontalEdgeLegendPlacement = scpl.Legend.Placement.Inside;
            this.plot.LegendBorderStyle = scpl.Legend.BorderType.Shadow;
            this.plot.LegendXOffset = 10F;
            this.plot.LegendYOffset = 1F;
            this.plot.Location = new System.Drawing.Point(0, 0);
            this.plot.Name = "plot";
            this.plot.Padding = 10;
            this.plot.PlotBackColor = System.Drawing.Color.White;
            this.helpProvider1.SetShowHelp(this.plot, true);
            this.plot.ShowLegend = false;
            this.plot.Size = new System.Drawing.Size(413, 301);
            this.plot.TabIndex = 2;
            this.plot.Title = "";
            this.plot.TitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.plot.VerticalEdgeLegendPlacement = scpl.Legend.Placement.Outside;
            this.plot.XAxis1 = null;
            this.plot.XAxis2 = null;
            this.plot.YAxis1 = null;
            this.plot.YAxis2 = null;
            // 
            // splitter2
            // 
            this.splitter2.BackColor = System.Drawing.SystemColors.ControlLight;
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter2.Location = new System.Drawing.Point(0, 301);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(413, 3);
            this.splitter2.TabIndex = 1;
            this.splitter2.TabStop = false;
            // 
            // panelBottom
            // 
            this.panelBottom.AutoScroll = true;
            this.panelBottom.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panelBottom.Controls.Add(this.listView1);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 304);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(413, 96);
            this.panelBottom.TabIndex = 0;
            // 
            // listView1
            // 
            this.listView1.AllowColumnReorder = true;
            this.listView1.ContextMenu = this.contextMenuClues;
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.helpProvider1.SetHelpKeyword(this.listView1, "Table");
            this.helpProvider1.SetHelpNavigator(this.listView1, System.Windows.Forms.HelpNavigator.Topic);
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(0, 0);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.helpProvider1.SetShowHelp(this.listView1, true);
            this.listView1.Size = new System.Drawing.Size(413, 96);
            this.listView1.SortHeader = true;
            this.listView1.TabIndex = 0;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView1_KeyDown);
            this.listView1.ItemActivate += new System.EventHandler(this.listView1_ItemActivate);
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            this.listView1.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listView1_ItemCheck);
            // 
            // contextMenuClues
            // 
            this.contextMenuClues.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuClueShow,
            this.mnuClueEdit,
            this.menuItem2,
            this.mnuClueRemove});
            // 
            // mnuClueShow
            // 
            this.mnuClueShow.Checked = true;
            this.mnuClueShow.DefaultItem = true;
            this.mnuClueShow.Index = 0;
            this.mnuClueShow.Text = "Show";
            this.mnuClueShow.Click += new System.EventHandler(this.mnuClueShow_Click);
            // 
            // mnuClueEdit
            // 
            this.mnuClueEdit.Index = 1;
            this.mnuClueEdit.Text = "&Edit...";
            this.mnuClueEdit.Click += new System.EventHandler(this.mnuClueEdit_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 2;
            this.menuItem2.Text = "-";
            // 
            // mnuClueRemove
            // 
            this.mnuClueRemove.Index = 3;
            this.mnuClueRemove.Text = "&Remove";
            this.mnuClueRemove.Click += new System.EventHandler(this.mnuClueRemove_Click);
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(152, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 400);
            this.splitter1.TabIndex = 5;
            this.splitter1.TabStop = false;
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "DORTEBEX 3D Files|*.3d";
            this.openFileDialog.Title = "Select DORTEBEX 3D File";
            // 
            // ChartAdvanced
            // 
            this.Controls.Add(this.panelTop);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panelLeft);
            this.helpProvider1.SetHelpKeyword(this, "Chart");
            this.HelpTopic = "chart.html";
            this.Name = "ChartAdvanced";
            this.helpProvider1.SetShowHelp(this, true);
            this.Size = new System.Drawing.Size(568, 400);
            this.panelLeft.ResumeLayout(false);
            this.grpMoreData.ResumeLayout(false);
            this.grpParamaterComponent.ResumeLayout(false);
            this.dortebexGroupBox1.ResumeLayout(false);
            this.panelTop.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion

		/// <summary>
		/// Selection and drop-down changes redraw the chart so the preview follows the current
		/// choice.
		/// </summary>
		private void tree_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			PlotData();
		}

		private void ddlVariable_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			PlotData();
		}

		private void ddlComponent_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			PlotData();
		}

		private void cmdAddPlot_Click(object sender, System.EventArgs e)
		{
			CreateNewClue();
		}

		/// <summary>
		/// The two steps have their own try blocks, so the XML removal still runs when reselecting
		/// the focused item throws after the item was removed. With no selection, SelectedItems[0]
		/// throws, item stays null, and the second step throws too; both are traced.
		/// </summary>
		private void RemoveClue()
		{
            Controls.ListViewItem item=null;
			try
			{
				item = (Controls.ListViewItem)listView1.SelectedItems[0];
				listView1.Items.Remove(item);
				listView1.FocusedItem.Selected=true;
			}
			catch(Exception x)
			{
				Wizard.Global.Trace(x);
			}

            try
            {
                // update clues xml
                ((Clue)item.Tag).Remove();
            }
            catch (Exception x)
            {
                Wizard.Global.Trace(x);
            }

			// Redraws without the removed clue.
			PlotData();
		}

		private void listView1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode==System.Windows.Forms.Keys.Delete)
				RemoveClue();
		}

		/// <summary>
		/// Same as Add Plot: the selected point's preview becomes a stored clue.
		/// </summary>
		private void tree_DoubleClick(object sender, System.EventArgs e)
		{
			CreateNewClue();
		}

		private void listView1_ItemActivate(object sender, System.EventArgs e)
		{
			PlotData();
		}

		/// <summary>
		/// Passes e through because the new check state is not applied yet.
		/// </summary>
		private void listView1_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			PlotData(e);
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
            AddData();
		}

		private void cmdRender_Click(object sender, System.EventArgs e)
		{
			try
			{
                // get the node of the currently selected kinematic
                Controls.TreeNodeClues node = (Controls.TreeNodeClues)tree.SelectedNode;
                // The node's first clue is the way to reach the kinematics the node belongs to.
                // With the root selected the cast throws, so no renderer opens.
                Clue firstgenerated = (Clue)node.Clues[0];
                
				Wizard.Forms.FormRenderer form = new Wizard.Forms.FormRenderer();
				Wizard.Global.ShowForm(form);
                // The element is assigned after ShowForm, so the renderer receives it only once
                // the form has been shown. A node of the analysis's own kinematics renders its
                // element; any other, e.g. of a file opened in the chart, renders its kinematics.
                if(firstgenerated.Kinematics == Kinematics.GetKinematics(this.xmlDortebex3d))
                    form.XmlElement=this.xmlDortebex3d;
                else
                    form.AddToScene(firstgenerated.Kinematics);
			}
			catch(Exception x)
			{
				Wizard.Global.Trace(x);
			}
			
		}		

		private void mnuClueEdit_Click(object sender, System.EventArgs e)
		{
			try
			{
				Controls.ListViewItem item = (Controls.ListViewItem)listView1.SelectedItems[0];
				// Opens the clue's own XML element for editing; PlotData runs afterwards, whether
				// or not the edit call threw.
				Wizard.ControlManager.EditElement(((Clue)item.Tag).XmlElement);
			}
			catch(Exception x)
			{
				Wizard.Global.Trace(x);
			}
			PlotData();
		}

		private void mnuClueShow_Click(object sender, System.EventArgs e)
		{
			// The menu check mark is one flag for the whole list, flipped on each click and copied
			// to the selected item. Setting Checked raises ItemCheck, so the chart is also redrawn
			// there.
			mnuClueShow.Checked=!mnuClueShow.Checked;
			try
			{
				listView1.SelectedItems[0].Checked=mnuClueShow.Checked;
			}
			catch(Exception x)
			{
				Wizard.Global.Trace(x);
			}
			PlotData();
		}

		/// <summary>
		/// Unchecks the selected item and redraws; with no selection the index throws and is
		/// traced, and the chart is still redrawn.
		/// </summary>
		private void mnuClueHide_Click(object sender, System.EventArgs e)
		{
			try
			{
				listView1.SelectedItems[0].Checked=false;
			}
			catch(Exception x)
			{
				Wizard.Global.Trace(x);
			}
			PlotData();
		}

		/// <summary>
		/// Same path as pressing Delete in the list.
		/// </summary>
		private void mnuClueRemove_Click(object sender, System.EventArgs e)
		{
			RemoveClue();
		}

		private void listView1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}


	}
}
