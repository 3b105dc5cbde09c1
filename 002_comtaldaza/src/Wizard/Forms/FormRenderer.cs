/*
 * Shows a kinematic model in a 3D renderer next to a checkbox tree of its points. A model arrives
 * either as an XML element through the XmlElement setter or as a Kinematics object through
 * AddToScene. Both paths add a tree branch, start rendering and then call ShowTraces. ShowTraces
 * makes the renderer show a point's trace whenever that point's node is checked or selected. Tree
 * check and select events run ShowTraces again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;

using com.taldaza.Common;
using com.taldaza.Wizard.Controls;
using com.taldaza.Drawing;

namespace com.taldaza.Wizard.Forms
{
	public class FormRenderer : FormStandard
	{
		private XmlElement	xmlElement;
		
		public XmlElement	XmlElement
		{
			get
			{
				return this.xmlElement;
			}
			set
			{
				// Stored before AddToTree, because AddToTree reads XmlElement to find clue
				// elements for each point. Assigning null clears only this field and leaves the
				// tree and renderer unchanged.
				xmlElement = value;
				if(value == null) return;
				//---------------------------------------------
				AddToTree( value );
				//---------------------------------------------
				toolbarDortebex3d1.XmlElement	= value;
				renderer.XmlElement			= value;
				// Rendering starts after the renderer has its element, and ShowTraces then relies
				// on the tree branch added above.
				renderer.StartRendering();
				//---------------------------------------------
				ShowTraces();
			}
		}

		public FormRenderer()
		{
			InitializeComponent();
			InitializeControls();
		}

		public void AddToScene( Kinematics kin )
		{
			// Only the XmlElement setter gives the toolbar data, and on this path the toolbar is
			// hidden.
			toolbarDortebex3d1.Visible = false;
			//---------------------------------------------------------------
			AddToTree( kin );
			renderer.AddToScene( kin );
			renderer.StartRendering();
			//---------------------------------------------
			ShowTraces();
		}

		private void InitializeControls()
		{
			// The tabs use the shared general image list, so tabPoints can pick its icon by the
			// name "point".
			tabsLeft.ImageList					= Global.IconFactory.GetGeneralImageList();
			tabPoints.ImageIndex				= Global.IconFactory.GetGeneralImageIndex("point");
			//---------------------------------------------
			treePoints.AfterCheck				+= new TreeViewEventHandler( treeView_AfterCheck );
			treePoints.AfterSelect				+= new TreeViewEventHandler( treeView_AfterSelect );
		}

		private void AddToTree( XmlElement elem )
		{
			// A null Kinematics from this lookup is ignored by the overload below.
			AddToTree( Kinematics.GetKinematics( elem ) );
		}		

		private void AddToTree( Kinematics kin )
		{
			if(kin == null) return;
			//------------------------------------------------------------------
			TreeNode root				= new TreeNode( kin.Name );
			root.ImageIndex				= Global.IconFactory.GetGeneralImageIndex( "dortebex3d" );
			root.SelectedImageIndex		= root.ImageIndex;
			//------------------------------------------------------------------
			for(int i=0; i < kin.PointCount ; i++)
			{
				TreeNodeClues treenodeclues		= new TreeNodeClues();
				//-----------------------------------
				Clue clue						= new Clue( kin );
				// Each point starts with one default clue: the joint's static position vectors,
				// drawn in red and labelled with the joint name.
				clue.SetProperties(kin.Joints[i].Name,ClueParameter.StaticPosition,ClueComponent.Vectors,kin.Joints[i].Name, Color.Red );
				treenodeclues.AddClue( clue );
				//-----------------------------------------------
				if(XmlElement!=null)
				{
					//--------------------------------------------------------------
					string query		= "child::p:clue[@p1='"+kin.Joints[i].Name+"']";
					// Selects the child p:clue elements whose p1 attribute equals the joint name.
					// For joint "A" the query is child::p:clue[@p1='A'].
					XPathNodeIterator iterator	= XmlProcessor.GetXPathNodeIterator( XmlElement, query );
					//--------------------------------------------------------------
					while( iterator.MoveNext() )
					{
						// Each match adds another clue to the same node. Any match also gives the
						// node the clue icon and checks it, so that point's trace shows from the
						// start.
						XmlElement node				= (XmlElement)( (IHasXmlNode)iterator.Current ).GetNode();
						//----------------------------------------
						Clue nodeclue				= new Clue( kin , node );
						//-----------------------------------
						treenodeclues.AddClue( nodeclue );
						//-----------------------------------
						treenodeclues.SetImage("clue");
						//-----------------------------------------
						treenodeclues.Checked	= true;
					}
				}
				//------------------------------------------------
				root.Nodes.Add( treenodeclues );
			}
			//------------------------------------------------------------------
			treePoints.Nodes.Add( root );
			root.ExpandAll();
		}

		private void ShowTraces()
		{
			// Needs at least one root node. Only the first root is read, so trace indices follow
			// the first model added.
			TreeNode root		= treePoints.Nodes[0];
			//------------------------------------------------
			for(int i=0; i < root.Nodes.Count ; i++)
			{
				// Trace i belongs to the i-th point node. For example, a node that is unchecked
				// but selected still shows its trace.
				renderer.ShowTrace( i,root.Nodes[i].Checked || root.Nodes[i].IsSelected );
			}
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			try
			{
				// Any renderer error is traced and caught, so base.OnKeyDown still runs. Because
				// the form previews keys, the renderer sees them before the child controls do.
				renderer.EvaluateKeyEvent( e );
			}
			catch(Exception ex)
			{
				Global.Trace( ex );
			}
			//---------------------------
			base.OnKeyDown (e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region Windows Form Designer generated code
		private System.ComponentModel.Container components = null;

		private com.taldaza.Wizard.Controls.Panel panelMain;
		private com.taldaza.Wizard.Controls.Panel panelLeft;
		private System.Windows.Forms.Splitter splitter1;
		private com.taldaza.Wizard.Controls.Panel panelRight;
		private System.Windows.Forms.Splitter splitter2;
		private com.taldaza.Drawing.RendererQuick renderer;
		private com.taldaza.Wizard.Controls.ToolbarDortebex3d toolbarDortebex3d1;
		private com.taldaza.Wizard.Controls.TabControl	tabsLeft;
		private com.taldaza.Wizard.Controls.TabPage	tabPoints;
		private com.taldaza.Wizard.Controls.TreeViewXml treePoints;

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormRenderer));
			this.panelMain = new com.taldaza.Wizard.Controls.Panel();
			this.panelRight = new com.taldaza.Wizard.Controls.Panel();
			this.renderer = new com.taldaza.Drawing.RendererQuick();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panelLeft = new com.taldaza.Wizard.Controls.Panel();
			this.tabsLeft = new com.taldaza.Wizard.Controls.TabControl();
			this.tabPoints = new com.taldaza.Wizard.Controls.TabPage();
			this.treePoints = new com.taldaza.Wizard.Controls.TreeViewXml();
			this.toolbarDortebex3d1 = new com.taldaza.Wizard.Controls.ToolbarDortebex3d();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.panelMain.SuspendLayout();
			this.panelRight.SuspendLayout();
			this.panelLeft.SuspendLayout();
			this.tabsLeft.SuspendLayout();
			this.tabPoints.SuspendLayout();
			this.SuspendLayout();
			// 
			// cmdClose
			// 
			this.cmdClose.Name = "cmdClose";
			// 
			// cmdHelp
			// 
			this.cmdHelp.Name = "cmdHelp";
			// 
			// lblProductTitle
			// 
			this.lblProductTitle.Name = "lblProductTitle";
			// 
			// urlHome
			// 
			this.urlHome.Name = "urlHome";
			// 
			// panelMain
			// 
			this.panelMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panelMain.AutoScroll = true;
			this.panelMain.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panelMain.Controls.Add(this.panelRight);
			this.panelMain.Controls.Add(this.splitter1);
			this.panelMain.Controls.Add(this.panelLeft);
			this.panelMain.DockPadding.All = 4;
			this.panelMain.Location = new System.Drawing.Point(0, 0);
			this.panelMain.Name = "panelMain";
			this.panelMain.Size = new System.Drawing.Size(792, 528);
			this.panelMain.TabIndex = 4;
			// 
			// panelRight
			// 
			this.panelRight.AutoScroll = true;
			this.panelRight.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panelRight.Controls.Add(this.renderer);
			this.panelRight.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelRight.Location = new System.Drawing.Point(179, 4);
			this.panelRight.Name = "panelRight";
			this.panelRight.Size = new System.Drawing.Size(609, 520);
			this.panelRight.TabIndex = 3;
			// 
			// renderer
			// 
			this.renderer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.renderer.DockPadding.All = 1;
			this.renderer.Filter = "";
			this.renderer.HelpTopic = null;
			this.renderer.IsDirty = false;
			this.renderer.Location = new System.Drawing.Point(0, 0);
			this.renderer.Name = "renderer";
			this.renderer.ShowGradient = false;
			this.renderer.Size = new System.Drawing.Size(609, 520);
			this.renderer.TabIndex = 0;
			this.renderer.XmlElement = null;
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(176, 4);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 520);
			this.splitter1.TabIndex = 1;
			this.splitter1.TabStop = false;
			// 
			// panelLeft
			// 
			this.panelLeft.AutoScroll = true;
			this.panelLeft.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panelLeft.Controls.Add(this.tabsLeft);
			this.panelLeft.Controls.Add(this.toolbarDortebex3d1);
			this.panelLeft.Controls.Add(this.splitter2);
			this.panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelLeft.Location = new System.Drawing.Point(4, 4);
			this.panelLeft.Name = "panelLeft";
			this.panelLeft.Size = new System.Drawing.Size(172, 520);
			this.panelLeft.TabIndex = 0;
			// 
			// tabsLeft
			// 
			this.tabsLeft.Controls.Add(this.tabPoints);
			this.tabsLeft.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabsLeft.Location = new System.Drawing.Point(0, 26);
			this.tabsLeft.Name = "tabsLeft";
			this.tabsLeft.SelectedIndex = 0;
			this.tabsLeft.Size = new System.Drawing.Size(172, 491);
			this.tabsLeft.TabIndex = 7;
			// 
			// tabPoints
			// 
			this.tabPoints.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.tabPoints.Controls.Add(this.treePoints);
			this.tabPoints.DockPadding.All = 4;
			this.tabPoints.ID = "";
			this.tabPoints.Location = new System.Drawing.Point(4, 23);
			this.tabPoints.Name = "tabPoints";
			this.tabPoints.Size = new System.Drawing.Size(164, 464);
			this.tabPoints.TabIndex = 0;
			this.tabPoints.Text = "Points";
			this.tabPoints.ToolTipText = "Show list of points";
			// 
			// treePoints
			// 
			this.treePoints.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.treePoints.CheckBoxes = true;
			this.treePoints.CurrentNode = null;
			this.treePoints.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treePoints.Filter = "*";
			this.treePoints.HideSelection = false;
			this.treePoints.HotTracking = true;
			this.treePoints.LabelEdit = true;
			this.treePoints.Location = new System.Drawing.Point(4, 4);
			this.treePoints.Name = "treePoints";
			this.treePoints.PathSeparator = "/";
			this.treePoints.ShowRootLines = false;
			this.treePoints.Size = new System.Drawing.Size(156, 456);
			this.treePoints.TabIndex = 0;
			// 
			// toolbarDortebex3d1
			// 
			this.toolbarDortebex3d1.Dock = System.Windows.Forms.DockStyle.Top;
			this.toolbarDortebex3d1.EnableChart = true;
			this.toolbarDortebex3d1.EnableEvents = false;
			this.toolbarDortebex3d1.EnableRender = false;
			this.toolbarDortebex3d1.EnableStrobe = true;
			this.toolbarDortebex3d1.EnableVideo = true;
			this.toolbarDortebex3d1.EnableView = true;
			this.toolbarDortebex3d1.Filter = "";
			this.toolbarDortebex3d1.HelpTopic = null;
			this.toolbarDortebex3d1.IsDirty = false;
			this.toolbarDortebex3d1.Location = new System.Drawing.Point(0, 0);
			this.toolbarDortebex3d1.Name = "toolbarDortebex3d1";
			this.toolbarDortebex3d1.ShowGradient = false;
			this.toolbarDortebex3d1.Size = new System.Drawing.Size(172, 26);
			this.toolbarDortebex3d1.TabIndex = 6;
			this.toolbarDortebex3d1.XmlElement = null;
			// 
			// splitter2
			// 
			this.splitter2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter2.Location = new System.Drawing.Point(0, 517);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(172, 3);
			this.splitter2.TabIndex = 4;
			this.splitter2.TabStop = false;
			// 
			// FormRenderer
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(792, 566);
			this.Controls.Add(this.panelMain);
			this.HelpTopic = "gui/FormRenderer.html";
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Location = new System.Drawing.Point(40, 20);
			this.Name = "FormRenderer";
			this.Singleton = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Renderer";
			this.Controls.SetChildIndex(this.urlHome, 0);
			this.Controls.SetChildIndex(this.panelMain, 0);
			this.Controls.SetChildIndex(this.cmdClose, 0);
			this.Controls.SetChildIndex(this.cmdHelp, 0);
			this.Controls.SetChildIndex(this.lblProductTitle, 0);
			this.panelMain.ResumeLayout(false);
			this.panelRight.ResumeLayout(false);
			this.panelLeft.ResumeLayout(false);
			this.tabsLeft.ResumeLayout(false);
			this.tabPoints.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		//---------------------------------------------------
		private void treeView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			ShowTraces();
		}

		private void treeView_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			ShowTraces();
		}
	}
}
