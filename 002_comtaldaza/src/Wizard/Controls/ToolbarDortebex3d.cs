/*
 * Shows a fixed toolbar of viewer and launcher buttons bound to a dortebex3d element and its view.
 * Assigning XmlElement runs LoadFromXml, which accepts either a p:view or a p:dortebex3d element
 * and resolves the other one through XPath. The resulting pair is stored in _xmlKinematics and
 * _xmlView. LoadFromXml then enables the strobe and video buttons only when a view exists and its
 * media file is on disk. Each click opens a form or starts an external module, passing whichever
 * of the two elements that button works on.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using com.taldaza.Common;
using com.taldaza.Wizard.Forms;

namespace com.taldaza.Wizard.Controls
{

	/// <summary>
	/// Summary description for ToolbarDortebex3d.
	/// </summary>
	public class ToolbarDortebex3d : BaseControl,IControlXml
	{
		/// <summary>
		/// Must run after InitializeComponent, which creates the toolbar and the buttons this
		/// method assigns images to.
		/// </summary>
		void InitializeControls()
		{
			toolbar.ImageList = Global.IconFactory.GetGeneralImageList();

			cmdChart.ImageIndex = Global.IconFactory.GetGeneralImageIndex("chart");
			cmdRender.ImageIndex = Global.IconFactory.GetGeneralImageIndex("dortebex3d");
			cmdStrobe.ImageIndex = Global.IconFactory.GetGeneralImageIndex("strobe");
			cmdVideo.ImageIndex = Global.IconFactory.GetGeneralImageIndex("video");
			cmdView.ImageIndex = Global.IconFactory.GetGeneralImageIndex("view");
			cmdEvents.ImageIndex = Global.IconFactory.GetGeneralImageIndex("event");

			cmdModuleDisplay.ImageIndex = Global.IconFactory.GetGeneralImageIndex("dortebex-display");
			cmdModuleView.ImageIndex = Global.IconFactory.GetGeneralImageIndex("dortebex-view");

		}

		//*************************************************************
		#region ActiveButton

		public bool EnableChart
		{
			get { return cmdChart.Enabled; }
			set { cmdChart.Enabled = value; }
		}

		public bool EnableEvents
		{
			get { return cmdEvents.Enabled; }
			set { cmdEvents.Enabled = value; }
		}

		public bool EnableRender
		{
			get { return cmdRender.Enabled; }
			set { cmdRender.Enabled = value; }
		}

		/// <summary>
		/// LoadFromXml overwrites this and EnableVideo on every load, so a value set here lasts
		/// only until the next XmlElement assignment.
		/// </summary>
		public bool EnableStrobe
		{
			get { return cmdStrobe.Enabled; }
			set { cmdStrobe.Enabled = value; }
		}

		public bool EnableVideo
		{
			get { return cmdVideo.Enabled; }
			set { cmdVideo.Enabled = value; }
		}

		public bool EnableView
		{
			get { return cmdView.Enabled; }
			set { cmdView.Enabled = value; }
		}

		#endregion

		//*************************************************************
		#region IControlXml

		XmlElement _xmlElement=null;
		/// <summary>
		/// Resolved pair filled in by LoadFromXml; both keep their previous values when the
		/// assigned element is null.
		/// </summary>
		XmlElement _xmlKinematics=null;
		XmlElement _xmlView=null;
		public System.Xml.XmlElement	XmlElement
		{
			get{return _xmlElement;}
			set
			{
				_xmlElement=value;
				// The element is stored before loading, so it stays assigned even if LoadFromXml
				// throws for a wrong element name.
				LoadFromXml();
			}
		}

		public void LoadFromXml()
		{
			// A null element leaves the toolbar state and the stored pair unchanged.
			if(_xmlElement==null)
				return;

			// Compares the prefixed Name, so the element must use the "p" prefix exactly.
			if(!_xmlElement.Name.Equals("p:view") & !_xmlElement.Name.Equals("p:dortebex3d"))
				throw new ApplicationException("Expecting either <p:dortebex3d> or <p:view> element");
			
			// A view resolves its enclosing dortebex3d by walking up, and an dortebex3d resolves its first
			// view child, so either element can drive every button.
			switch(_xmlElement.Name)
			{
				case "p:view":
					_xmlView = _xmlElement;
					// Can return null if the view has no dortebex3d ancestor, leaving chart, render
					// and module buttons working on a null element.
					_xmlKinematics=XmlProcessor.SelectSingleElement(_xmlView,"ancestor-or-self::p:dortebex3d");
					break;

				case "p:dortebex3d":
					_xmlKinematics = _xmlElement;
					// Null when the dortebex3d has no view child, which disables strobe and video
					// below.
					_xmlView=XmlProcessor.SelectSingleElement(_xmlKinematics,"child::p:view");
					break;
			}

			// _xmlElement is non-null at this point, so this line enables the toolbar.
			toolbar.Enabled = (!(_xmlElement==null));

			bool ok = true;
			if(_xmlView==null)
				ok=false;
			else
			{
				// FileManager supplies the file path for the view; if that file is missing, both
				// media buttons are disabled.
				string videofile = Global.FileManager.GetFileInfo(_xmlView).FullName;
				if(!File.Exists(videofile))
					ok=false;
			}
			cmdStrobe.Enabled = ok;
			cmdVideo.Enabled = ok;

		}
		public void SaveToXml()
		{
		}


		#endregion

		//*************************************************************

		public ToolbarDortebex3d()
		{
			InitializeComponent();

			InitializeControls();
		}

		private string filter="";
		public string Filter
		{
			get{return filter;}
			set{filter=value;}
		}

		#region Component Designer generated code

		private System.Windows.Forms.ToolBar toolbar;
		private System.Windows.Forms.ToolBarButton cmdChart;
		private System.Windows.Forms.ToolBarButton cmdEvents;
		private System.Windows.Forms.ToolBarButton cmdRender;
		private System.Windows.Forms.ToolBarButton cmdStrobe;
		private System.Windows.Forms.ToolBarButton cmdVideo;
		private System.Windows.Forms.ToolBarButton cmdView;
		private System.Windows.Forms.ToolBarButton _separator_;
		private System.Windows.Forms.ToolBarButton cmdModuleView;
		private System.Windows.Forms.ToolBarButton cmdModuleDisplay;
		private System.Windows.Forms.ToolBarButton cmdModuleRenderer;
		private System.Windows.Forms.ToolBarButton cmdModuleGait;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.toolbar = new System.Windows.Forms.ToolBar();
			this.cmdChart = new System.Windows.Forms.ToolBarButton();
			this.cmdRender = new System.Windows.Forms.ToolBarButton();
			this.cmdStrobe = new System.Windows.Forms.ToolBarButton();
			this.cmdVideo = new System.Windows.Forms.ToolBarButton();
			this.cmdView = new System.Windows.Forms.ToolBarButton();
			this.cmdEvents = new System.Windows.Forms.ToolBarButton();
			this._separator_ = new System.Windows.Forms.ToolBarButton();
			this.cmdModuleView = new System.Windows.Forms.ToolBarButton();
			this.cmdModuleDisplay = new System.Windows.Forms.ToolBarButton();
			this.cmdModuleRenderer = new System.Windows.Forms.ToolBarButton();
			this.cmdModuleGait = new System.Windows.Forms.ToolBarButton();
			this.SuspendLayout();
			// 
			// toolbar
			// 
			this.toolbar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolbar.AutoSize = false;
			this.toolbar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						this.cmdChart,
																						this.cmdRender,
																						this.cmdStrobe,
																						this.cmdVideo,
																						this.cmdView,
																						this.cmdEvents,
																						this._separator_,
																						this.cmdModuleView,
																						this.cmdModuleDisplay,
																						this.cmdModuleRenderer,
																						this.cmdModuleGait});
			this.toolbar.ButtonSize = new System.Drawing.Size(36, 36);
			this.toolbar.Divider = false;
			this.toolbar.DropDownArrows = true;
			this.toolbar.Location = new System.Drawing.Point(0, 0);
			this.toolbar.Name = "toolbar";
			this.toolbar.ShowToolTips = true;
			this.toolbar.Size = new System.Drawing.Size(256, 26);
			this.toolbar.TabIndex = 9;
			this.toolbar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolbar_ButtonClick);
			// 
			// cmdChart
			// 
			this.cmdChart.ToolTipText = "Show chart in new window";
			// 
			// cmdRender
			// 
			this.cmdRender.ToolTipText = "Show renderer in new window";
			// 
			// cmdStrobe
			// 
			this.cmdStrobe.ToolTipText = "Show strobe in new window";
			// 
			// cmdVideo
			// 
			this.cmdVideo.ToolTipText = "Show video in new window";
			// 
			// cmdEvents
			// 
			this.cmdEvents.Enabled = false;
			this.cmdEvents.ToolTipText = "Show events in new window";
			// 
			// _separator_
			// 
			this._separator_.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// cmdModuleView
			// 
			this.cmdModuleView.ToolTipText = "Launch DORTEBEX/View module";
			// 
			// cmdModuleDisplay
			// 
			this.cmdModuleDisplay.ToolTipText = "Launch DORTEBEX/Display module";
			// 
			// cmdModuleRenderer
			// 
			this.cmdModuleRenderer.Enabled = false;
			this.cmdModuleRenderer.ToolTipText = "Launch DORTEBEX/Renderer";
			// 
			// cmdModuleGait
			// 
			this.cmdModuleGait.Enabled = false;
			this.cmdModuleGait.ToolTipText = "Launch DORTEBEX/Gait";
			// 
			// ToolbarDortebex3d
			// 
			this.Controls.Add(this.toolbar);
			this.Name = "ToolbarDortebex3d";
			this.Size = new System.Drawing.Size(256, 26);
			this.ResumeLayout(false);

		}
		#endregion

		private void toolbar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Each branch tests one button. Chart, events, render and the module buttons use the
			// dortebex3d element, while strobe, video and view use the view element.
			if(e.Button==cmdChart)
			{
				Global.ShowForm(new FormChart(_xmlKinematics));
			}
			if(e.Button==cmdEvents)
			{
				FormEvents f = new FormEvents(_xmlKinematics);
				Global.ShowForm(f);
			}
			if(e.Button==cmdRender)
			{
				FormRenderer f = new FormRenderer();
				// The form is shown first and then given its element, unlike the chart and events
				// forms, which take it in their constructor.
				Global.ShowForm(f);
				f.XmlElement = _xmlKinematics;
			}
			if(e.Button==cmdStrobe)
			{
				FormStrobeImage f = new FormStrobeImage();
				Global.ShowForm(f);
				f.XmlElement = _xmlView;
			}
			if(e.Button==cmdVideo)
			{
				FormAudioVideoPlayer f = new FormAudioVideoPlayer();
				Global.ShowForm(f);
				f.XmlElement = _xmlView;
			}
			if(e.Button==cmdView)
			{
				FormView f = new FormView();
				Global.ShowForm(f);
				f.XmlElement = _xmlView;
			}

			if(e.Button==cmdModuleView)
			{
				Global.ProcessManager.StartView(_xmlKinematics);
			}
			if(e.Button==cmdModuleDisplay)
			{
				Global.ProcessManager.StartDisplay(_xmlKinematics);
			}
		}
		


	}
}
