/*
 * Hosts the ActiveX web browser under a top strip that holds a read-only URL box and a toolbar.
 * Setting XmlElement, directly or through the constructor, navigates to the element's url
 * attribute, taken from the element or an ancestor. If that attribute is empty, it falls back to
 * the full file path that Global.FileManager gives for the element. Every call through
 * Navigate(string) records its target as the home URL that Home returns to. The BeforeNavigate2
 * handler copies each target into the URL box and enables Back and Home only when that target
 * differs from the home URL.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.Diagnostics;
using com.taldaza.Common;
using com.taldaza.Wizard;

namespace com.taldaza.Wizard.Controls
{
	/// <summary>
	/// The Web Browser object.
	/// </summary>
	public class WebBrowser : BaseControl, IControlXml
	{		
		#region Private Data
		
		private System.Xml.XmlElement xmlElement;
		/// <summary>
		/// Starting home URL, replaced by every Navigate call whose taghome is true.
		/// </summary>
		string homeurl = "http://www.vendor.example";
		
		private AxSHDocVw.AxWebBrowser axWebBrowser1;
		private System.Windows.Forms.Panel panelTop;
		private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.ToolBarButton cmdPrint;
		private System.Windows.Forms.ToolBarButton cmdPrintPreview;
		private System.Windows.Forms.ToolBarButton cmdBack;
		private System.Windows.Forms.ToolBarButton cmdIncreaseFontSize;			
		private System.Windows.Forms.Panel panelRight;
		private System.Windows.Forms.Panel panelLeft;
		private TextBox txtUrl;
		private System.Windows.Forms.ToolBarButton cmdHome;
		private System.Windows.Forms.ToolBarButton cmdNewWindow;
		private System.Windows.Forms.ToolBarButton cmdSeparator;
		/// <summary>
		/// Zoom level sent with OLECMDID_ZOOM. It starts at 2, and IncreaseFontSize and
		/// DecreaseFontSize keep it within 0..4.
		/// </summary>
		int size = 2;
		private System.ComponentModel.IContainer components = null;
		private string filter = "";
		#endregion
		#region Construction
		public WebBrowser()
		{
			InitializeComponent();
			InitializeControls();
		}
		/// <summary>
		/// The controls are built before XmlElement is set, because setting it navigates at once
		/// through the ActiveX control.
		/// </summary>
		public WebBrowser(XmlElement value)
		{
			this.InitializeComponent();
			this.InitializeControls();
			this.XmlElement = value; 
		}
		#endregion

		#region IControlXml Implementation
		/// <summary>
		/// Set or get the applicable XmlElement
		/// </summary>
		public XmlElement XmlElement
		{
			get
			{ 
				return xmlElement; 
			}
			set
			{
				// A null element is stored, and LoadFromXml then does nothing because
				// Navigate(XmlElement) returns on null.
				this.xmlElement = value;
				LoadFromXml();
			}
		}
		/// <summary>
		/// Load data from XmlElement.
		/// </summary>
		public void LoadFromXml()
		{
			Navigate(this.XmlElement);
		}
		/// <summary>
		/// Save data to XmlElement.
		/// </summary>
		public void SaveToXml()
		{
		}
		#endregion
		#region Public Interface
		/// <summary>
		/// Set or Get the filter. This has no effect on display.
		/// </summary>
		public string Filter
		{
			get { return this.filter; }
			set { this.filter = value; }
		}
		#endregion
		#region Construction
		/// <summary>
		/// Dispose of member data.
		/// </summary>
		~WebBrowser()
		{ 
			// With disposing false, only the base Dispose runs; the ActiveX control and components
			// are released only through Dispose(true).
			Dispose(false);
		}
		#endregion
		#region Implementation - initialization
		/// <summary>
		/// Create the controls
		/// </summary>
		private void InitializeControls()
		{
			// Fits the top strip to the URL box plus panelLeft's top and bottom padding; for
			// example, a 20-pixel box with 2 + 2 padding gives 24.
			this.panelTop.Height = this.txtUrl.Height + this.panelLeft.DockPadding.Top + this.panelLeft.DockPadding.Bottom;

			this.panelTop.AutoScroll = false;
			this.panelLeft.AutoScroll = false;
			this.panelRight.AutoScroll = false;

			// Button images come from one shared list, with each index looked up by name.
			this.toolBar1.ImageList = Global.IconFactory.GetGeneralImageList();
			this.cmdBack.ImageIndex = Global.IconFactory.GetGeneralImageIndex("navigate-back");
			this.cmdHome.ImageIndex = Global.IconFactory.GetGeneralImageIndex("navigate-home");
			this.cmdNewWindow.ImageIndex = Global.IconFactory.GetGeneralImageIndex("window-new");
			this.cmdIncreaseFontSize.ImageIndex = Global.IconFactory.GetGeneralImageIndex("navigate-font");
			this.cmdPrint.ImageIndex = Global.IconFactory.GetGeneralImageIndex("print");
			this.cmdPrintPreview.ImageIndex = Global.IconFactory.GetGeneralImageIndex("print-preview");
			
			//textbox handling
			this.axWebBrowser1.BeforeNavigate2 += new AxSHDocVw.DWebBrowserEvents2_BeforeNavigate2EventHandler(this.OnBeforeNavigate);
		}
		#endregion
		#region Implementation - navigation
		/// <summary>
		/// Navigate to the url of the given element
		/// </summary>
		public void Navigate(XmlElement elem)
		{
			if (elem == null)
				return;
			string url = XmlProcessor.GetAttributeAncestorOrSelf(elem, "url");
			// An empty url attribute falls back to the file path that the file manager resolves
			// for the element.
			if (url.Equals("")) //try to get the file directly
				url = Global.FileManager.GetFullPath(elem);
			Navigate(url);
		}
		/// <summary>
		/// Navigate to the specified URL
		/// </summary>
		public void Navigate(string url)
		{
			Navigate(url, true); 
		}
		/// <summary>
		/// Navigate to the specified URL
		/// taghome determines if to set this url as home
		/// </summary>
		public void Navigate(string url, bool taghome)
		{
			// The home URL is stored as passed in, before GetLocalUri rewrites it.
			if (taghome)
				this.homeurl = url;
			url = InternetManager.GetLocalUri(url);
			// Zero flags plus empty frame, post-data and header arguments; the COM Navigate
			// signature takes all of them as objects by ref.
			Object obj = 0;
			Object empty_obj = ""; 

			this.axWebBrowser1.SuspendLayout();
			this.axWebBrowser1.Navigate(url, ref obj, ref empty_obj, ref empty_obj, ref empty_obj);	
			this.axWebBrowser1.ResumeLayout();
		}
		/// <summary>
		/// Print current document
		/// </summary>
		public void Print()
		{
			object nullobj = null;
			// PROMPTUSER shows the print dialog before printing.
			this.axWebBrowser1.ExecWB(SHDocVw.OLECMDID.OLECMDID_PRINT, SHDocVw.OLECMDEXECOPT.OLECMDEXECOPT_PROMPTUSER, ref nullobj, ref nullobj);
		}
		/// <summary>
		/// Show the print preview of the current document
		/// </summary>
		public void PrintPreview()
		{
			object nullobj = null;
			this.axWebBrowser1.ExecWB(SHDocVw.OLECMDID.OLECMDID_PRINTPREVIEW, SHDocVw.OLECMDEXECOPT.OLECMDEXECOPT_PROMPTUSER, ref nullobj, ref nullobj);
		}
		/// <summary>
		/// Set font size
		/// </summary>
		public void SetFontSize(int newSize)
		{
			try
			{
				Object obj = null;
				Object newsize = newSize;
				// Zoom is applied without a prompt, and any COM failure is traced rather than
				// thrown.
				this.axWebBrowser1.ExecWB(SHDocVw.OLECMDID.OLECMDID_ZOOM, SHDocVw.OLECMDEXECOPT.OLECMDEXECOPT_DONTPROMPTUSER, ref newsize, ref obj);
			}catch(Exception e)
			{
				Global.Trace(e);
			}
		}
		/// <summary>
		/// Back to previous document
		/// </summary>
		public void Back()
		{
			try
			{
				// GoBack raises an exception when there is no earlier page; it is traced and
				// ignored.
				this.axWebBrowser1.GoBack();
			}catch(Exception e)
			{
				Global.Trace(e);
			}
		}
		/// <summary>
		/// Back to home document
		/// </summary>
		public void Home()
		{
			Navigate(homeurl, false);
		}
		/// <summary>
		/// Open a new window with the current document
		/// </summary>
		public void NewWindow()
		{
			// Hands the URL shown in the box to the shell, which opens it with its default
			// handler.
			System.Diagnostics.Process.Start(this.txtUrl.Text);
		}
		/// <summary>
		/// Decrease browser font size
		/// </summary>
		public void DecreaseFontSize()
		{
			size--;
			// Clamps at the smallest level: 0 stays 0.
			size = Math.Max(size, 0);
			this.SetFontSize(size);
		}
		/// <summary>
		/// Increase browser font size
		/// </summary>
		public void IncreaseFontSize()
		{
			size++;
			// Wraps instead of clamping. From the start value 2, successive clicks give 3, 4, 0,
			// 1, 2, so the single toolbar button cycles through every size.
			size = size % 5;
			this.SetFontSize(size);
		}
		#endregion
		#region Clean-up code
		
		protected override void Dispose( bool disposing )
		{		
			if( disposing )
			{
				if (axWebBrowser1 != null) axWebBrowser1.Dispose();
				// Cleared after disposal so later code can test it against null.
				this.axWebBrowser1 = null;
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager (typeof (WebBrowser) );
			this.panelTop = new System.Windows.Forms.Panel();
			this.panelLeft = new System.Windows.Forms.Panel();
			this.txtUrl = new TextBox();
			this.panelRight = new System.Windows.Forms.Panel();
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.cmdBack = new System.Windows.Forms.ToolBarButton();
			this.cmdHome = new System.Windows.Forms.ToolBarButton();
			this.cmdNewWindow = new System.Windows.Forms.ToolBarButton();
			this.cmdSeparator = new System.Windows.Forms.ToolBarButton();
			this.cmdPrintPreview = new System.Windows.Forms.ToolBarButton();
			this.cmdPrint = new System.Windows.Forms.ToolBarButton();
			this.cmdIncreaseFontSize = new System.Windows.Forms.ToolBarButton();
			this.axWebBrowser1 = new AxSHDocVw.AxWebBrowser();
			this.panelTop.SuspendLayout();
			this.panelLeft.SuspendLayout();
			this.panelRight.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.axWebBrowser1)).BeginInit();
			this.SuspendLayout();
			// 
			// panelTop
			// 
			this.panelTop.AutoScroll = true;
			this.panelTop.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panelTop.Controls.Add(this.panelLeft);
			this.panelTop.Controls.Add(this.panelRight);
			this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelTop.Location = new System.Drawing.Point(0, 0);
			this.panelTop.Name = "panelTop";
			this.panelTop.Size = new System.Drawing.Size(488, 32);
			this.panelTop.TabIndex = 0;
			// 
			// panelLeft
			// 
			this.panelLeft.AutoScroll = true;
			this.panelLeft.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panelLeft.Controls.Add(this.txtUrl);
			this.panelLeft.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelLeft.DockPadding.Bottom = 2;
			this.panelLeft.DockPadding.Right = 4;
			this.panelLeft.DockPadding.Top = 2;
			this.panelLeft.Location = new System.Drawing.Point(0, 0);
			this.panelLeft.Name = "panelLeft";
			this.panelLeft.Size = new System.Drawing.Size(336, 32);
			this.panelLeft.TabIndex = 1;
			// 
			// txtUrl
			// 
			this.txtUrl.BackColor = System.Drawing.Color.WhiteSmoke;
			this.txtUrl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtUrl.Filter = "";
			this.txtUrl.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.txtUrl.Location = new System.Drawing.Point(0, 2);
			this.txtUrl.MaxLength = 255;
			this.txtUrl.MonitorTextChange = false;
			this.txtUrl.Name = "txtUrl";
			this.txtUrl.ReadOnly = true;
			this.txtUrl.Size = new System.Drawing.Size(332, 20);
			this.txtUrl.TabIndex = 2;
			this.txtUrl.Text = "http://www.brand.example";
			this.txtUrl.ValueAttribute = "value";
			this.txtUrl.XmlElement = null;
			// 
			// panelRight
			// 
			this.panelRight.AutoScroll = true;
			this.panelRight.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panelRight.Controls.Add(this.toolBar1);
			this.panelRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelRight.Location = new System.Drawing.Point(336, 0);
			this.panelRight.Name = "panelRight";
			this.panelRight.Size = new System.Drawing.Size(152, 32);
			this.panelRight.TabIndex = 0;
			// 
			// toolBar1
			// 
			this.toolBar1.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
					this.cmdBack,
					this.cmdHome,
					this.cmdNewWindow,
					this.cmdSeparator,
					this.cmdPrintPreview,
					this.cmdPrint,
					this.cmdIncreaseFontSize});
			this.toolBar1.Divider = false;
			this.toolBar1.DropDownArrows = true;
			this.toolBar1.Location = new System.Drawing.Point(0, 0);
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.ShowToolTips = true;
			this.toolBar1.Size = new System.Drawing.Size(152, 26);
			this.toolBar1.TabIndex = 14;
			this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
			// 
			// cmdBack
			// 
			this.cmdBack.ToolTipText = "Back";
			// 
			// cmdHome
			// 
			this.cmdHome.ToolTipText = "Home";
			// 
			// cmdNewWindow
			// 
			this.cmdNewWindow.ToolTipText = "New window";
			// 
			// cmdSeparator
			// 
			this.cmdSeparator.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// cmdPrintPreview
			// 
			this.cmdPrintPreview.ToolTipText = "Print preview";
			// 
			// cmdPrint
			// 
			this.cmdPrint.ToolTipText = "Print";
			// 
			// cmdIncreaseFontSize
			// 
			this.cmdIncreaseFontSize.ToolTipText = "Increase font size";
			// 
			// axWebBrowser1
			// 
			this.axWebBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.axWebBrowser1.Enabled = true;
			this.axWebBrowser1.Location = new System.Drawing.Point(0, 32);
			this.axWebBrowser1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axWebBrowser1.OcxState")));
			this.axWebBrowser1.Size = new System.Drawing.Size(488, 368);
			this.axWebBrowser1.TabIndex = 1;
			// 
			// WebBrowser
			// 
			this.Controls.Add(this.axWebBrowser1);
			this.Controls.Add(this.panelTop);
			this.Name = "WebBrowser";
			this.Size = new System.Drawing.Size(488, 400);
			this.panelTop.ResumeLayout(false);
			this.panelLeft.ResumeLayout(false);
			this.panelRight.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.axWebBrowser1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		#region Event handling
		private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Each button is compared separately, and a click matches at most one of them.
			if (e.Button == cmdBack)
				this.Back();
			if (e.Button == cmdHome)
				this.Home();
			if (e.Button == cmdIncreaseFontSize)
				this.IncreaseFontSize();
			if (e.Button == cmdPrint)
				this.Print();
			if (e.Button == cmdPrintPreview)
				this.PrintPreview();
			if (e.Button == cmdNewWindow)
				this.NewWindow();
		}
		///<summary>
		///Event handler for BeforeNavigate
		///</summary>
		private void OnBeforeNavigate(object sender, AxSHDocVw.DWebBrowserEvents2_BeforeNavigate2Event e)
		{
			this.txtUrl.Text = e.uRL.ToString();
			// Both buttons are disabled exactly when the target string equals the stored home URL
			// string.
			this.cmdBack.Enabled = (this.homeurl != e.uRL.ToString());
			this.cmdHome.Enabled = (this.homeurl != e.uRL.ToString());
		}
		#endregion
	}
}
