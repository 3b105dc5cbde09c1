/*
 * EditView is a WinForms control for editing one view of a kinematics document. An XML element
 * loads a View business object, which fills the clue, point and segment lists and a picture
 * viewer. The Process button builds the background layer on a thread-pool thread. A three-state
 * machine, changed only through SetState, handles cancelling and the button captions, and
 * completion is passed back to the UI thread. Every edit in the tabs, whether a checkbox, colour,
 * opacity, list check or clue hint, ends in DrawDataOverlay. That method copies the control values
 * into the business objects, rebuilds the layers and repaints. The alpha slider picks the frame
 * whose layer 3 is shown.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Windows.Forms;
using System.Xml;


using com.taldaza.Common;
using com.taldaza.Drawing;
using com.taldaza.Wizard.Controls.edit;

namespace com.taldaza.Wizard.Controls
{
	/// <summary>
	/// EditView contains all editing facilities for a single view.
	/// It provides a preview pane as well as a collection of controls to alter the view's display parameters.
	/// </summary>
    public class EditView : com.taldaza.Wizard.Controls.BaseControl, IControlXml
    {
        #region Members
        /// <summary>
        /// The one View object that every handler reads and writes. Its VideoProcessor is also
        /// handed to editStrobeControls, so both work on a single processor instance.
        /// </summary>
        View		        currentView		= new View();			// current view
        /// <summary>
        /// Starts at 1 and is replaced by currentView.Camera each time LoadFromXml runs.
        /// </summary>
        int             	camera			= 1;					// camera index 1, 2, 3.. ..		
        string	            filter          = "";					// multimedia filter
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Read by CreateBackground, CreateBackgroundFinished and OnStatusChanged, and written only
        /// through SetState.
        /// </summary>
        private ProcessingState _state = ProcessingState.Idle;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        /// <summary>
        /// The element as supplied, either a view or a kinematics element. xmlView and
        /// xmlKinematics are derived from it in LoadFromXml.
        /// </summary>
        private System.Xml.XmlElement xmlElement;
        private com.taldaza.Wizard.Controls.TabControl tabs;
        private com.taldaza.Wizard.Controls.EditStrobeControls editStrobeControls;
        private System.Windows.Forms.TabPage tabStickFigure;
        private Label label1;
        private NumericUpDown numStickSegmentWidth;
        private com.taldaza.Wizard.Controls.ColorSelector colorStickEvents;
        private com.taldaza.Wizard.Controls.CheckBox chkShowStickShadows;
        private com.taldaza.Wizard.Controls.ColorSelector colorStickShadows;
        private com.taldaza.Wizard.Controls.ColorSelector colorStickFigure;
        private com.taldaza.Wizard.Controls.CheckBox chkShowStick;
        private com.taldaza.Wizard.Controls.CheckBox chkShowStickEvents;
        private com.taldaza.Wizard.Controls.AlphaSlider alphaslider;
        private System.Windows.Forms.TabPage tabClues;
        private System.Windows.Forms.TabPage tabPointsSegments;
        private com.taldaza.Wizard.Controls.ListViewPoints lvPoints;
        private System.Windows.Forms.Splitter splitterPointsSegments;
        private com.taldaza.Wizard.Controls.ListViewSegments lvSegments;
        private XmlElement xmlKinematics;
        private XmlElement xmlView;
        private com.taldaza.Wizard.Controls.PictureViewer pictureviewer;
        private Panel panelBottom;
        private Label lblStatus;
        private Button cmdMore;
        private Button cmdClear;
        private Button cmdProcess;
        private System.Windows.Forms.ProgressBar progressbar;
        private System.Windows.Forms.TabPage tabStrobe;
        private com.taldaza.Wizard.Controls.EditOpacity editOpacityStickFigure;
        private com.taldaza.Wizard.Controls.ToolbarDortebex3d toolbarDortebex3d;
        private Label lblMoreOptions;
        private com.taldaza.Drawing.ChartSimple plotClue;
        private edit.EditClueHints editClueHints;
        private com.taldaza.Wizard.Controls.ListViewClues lvClues;
        private System.Windows.Forms.Splitter splitter;

        #endregion

        #region Properties
        public string FileName
        {
            get { return currentView.VideoProcessor.FileName; }
            // OutputSize is read back only after FileName is assigned, so the view's output size
            // follows the file just set on the processor.
            set { currentView.VideoProcessor.FileName = value; currentView.OutputSize = currentView.VideoProcessor.OutputSize; }
        }

		/// <summary>
		/// Gets or sets the xml element
		/// </summary>
		/// <value>The xml element</value>
		/// <remarks>
		/// can either be a p:dortebex3d element (Kinematics) or a p:view element
		/// in the later case, kinematics are read from the parent file (we need them 
		/// for the clues and points that carry parameters for the video display)
		/// </remarks>
        public System.Xml.XmlElement XmlElement
        {
            get { return xmlElement; }
            set
            {
                // A null value is ignored, so the previous element stays and nothing is reloaded.
                if (value == null)  return;
                xmlElement = value;
                LoadFromXml();
            }
        }
		public System.Xml.XmlElement XmlView
		{
			get { return xmlView;}
		}
		public System.Xml.XmlElement XmlKinematics
		{
			get { return xmlKinematics;}
		}
		/// <summary>
		/// Replaced by LoadFromXml. The stick-figure, point, segment and event handlers all read
		/// it.
		/// </summary>
		public Kinematics Kin
		{
			get {return currentView.Kinematics; }
			set {currentView.Kinematics = value;}
		}
		
		public string Filter
		{
			get { return filter; }
			set	{ filter = value; }
		}

        #endregion

        #region Constructor
		/// <summary>
		/// EditView default constructor
		/// </summary>
        public EditView()
        {
            InitializeComponent();
            InitializeControls();
        }

		/// <summary>
		/// EditView constructor
		/// </summary>
		/// <param name="elem">Kinematics element or View element </param>
        public EditView(XmlElement elem)
        {
            // InitializeComponent must run first, because InitializeControls and the XmlElement
            // setter both use the designer-created child controls.
            InitializeComponent();
            InitializeControls();
            XmlElement = elem;
        }

        private void InitializeControls()
        {
			// Sharing the view's processor means strobe settings and the background build use the
			// same object.
			editStrobeControls.VideoProcessor = currentView.VideoProcessor;
		}
		#endregion
        
        #region Loading and Initialisation
        protected override void OnLoad(EventArgs e)
        {
            // In design mode it returns before the global icon factory is used or any handler is
            // attached.
            if (DesignMode) return;

            tabs.ImageList = Global.IconFactory.GetGeneralImageList();
            tabStrobe.ImageIndex = Global.IconFactory.GetGeneralImageIndex("strobe");
            tabClues.ImageIndex = Global.IconFactory.GetGeneralImageIndex("clue");
            tabStickFigure.ImageIndex = Global.IconFactory.GetGeneralImageIndex("dortebex3d");
            tabPointsSegments.ImageIndex = Global.IconFactory.GetGeneralImageIndex("segment");

            // These override the designer values, where FullRowSelect is true and MultiSelect is
            // false.
            lvClues.FullRowSelect = false;
            lvClues.MultiSelect = true;

            lvPoints.MultiSelect = true;
            lvSegments.MultiSelect = true;

            // Status from both the processor and the view goes to one handler, which updates the
            // progress bar and label.
            currentView.VideoProcessor.StatusChanged += new StatusChangedEventHandler(OnStatusChanged);
            currentView.StatusChanged += new StatusChangedEventHandler(OnStatusChanged);

            // A frame change on the slider renders layer 3 for that frame. Dispose removes this
            // handler again.
            alphaslider.Alpha.AlphaChanged += new AlphaChangedEventHandler(OnAlphaChanged);

            // All stick-figure controls share one handler, which redraws using every current
            // value, not only the one that changed.
            chkShowStick.PropertyChanged += new PropertyChangedEventHandler(OnStickFigurePropertyChanged);
            chkShowStickShadows.PropertyChanged += new PropertyChangedEventHandler(OnStickFigurePropertyChanged);
            chkShowStickEvents.PropertyChanged += new PropertyChangedEventHandler(OnStickFigurePropertyChanged);

            colorStickFigure.PropertyChanged += new PropertyChangedEventHandler(OnStickFigurePropertyChanged);
            colorStickShadows.PropertyChanged += new PropertyChangedEventHandler(OnStickFigurePropertyChanged);
            colorStickEvents.PropertyChanged += new PropertyChangedEventHandler(OnStickFigurePropertyChanged);

            numStickSegmentWidth.PropertyChanged += new PropertyChangedEventHandler(OnStickFigurePropertyChanged);

            editOpacityStickFigure.PropertyChanged += new PropertyChangedEventHandler(OnStickFigurePropertyChanged);
            lvClues.ItemCheck += new ItemCheckEventHandler(lvClues_ItemCheck);
            lvClues.SelectedIndexChanged += new EventHandler(lvClues_SelectedIndexChanged);
            // Hint edits redraw only if a clue is selected and accepts property changes; see
            // OnCluePropertyChanged.
            editClueHints.PropertyChanged +=new PropertyChangedEventHandler(OnCluePropertyChanged);
            base.OnLoad(e);
        }

		/// <summary>
		/// Load from XML. called by the XmlElement setter
		/// </summary>
		public void LoadFromXml()
		{
			if (xmlElement == null) return;
			
			// Name is the qualified name, so the check depends on the prefix being exactly p.
			if(!xmlElement.Name.Equals("p:view") & !xmlElement.Name.Equals("p:dortebex3d"))
				throw new ApplicationException("Expecting either <p:dortebex3d> or <p:view> element");
			

			switch(xmlElement.Name)
			{
				case "p:view":
					xmlView = xmlElement;
					// For a view element the kinematics come from the nearest p:dortebex3d ancestor,
					// or the element itself. For p:dortebex3d the first p:view child is used, so the
					// view may be null if there is none.
					xmlKinematics = XmlProcessor.SelectSingleElement(xmlView, "ancestor-or-self::p:dortebex3d");
					break;
				case "p:dortebex3d":
					xmlKinematics = xmlElement;
					xmlView = XmlProcessor.SelectSingleElement(xmlKinematics, "child::p:view");
					break;
				default:
					break;
			}

			// The kinematics are built before the view's element is set. LoadEvents and LoadClues
			// below read Kin, so they must come after this line.
			currentView.Kinematics = Kinematics.GetKinematics(xmlKinematics);
			currentView.XmlElement = xmlView;
			
			camera = currentView.Camera;

			// The lists and the toolbar get their data from the business objects and elements
			// resolved above.
			LoadEvents();
			LoadClues();
			LoadPoints(xmlKinematics);
			LoadSegments(xmlKinematics);
			InitializeToolbar(xmlView);

			// file name (with full path)
			FileInfo fileInfo = Global.FileManager.GetFileInfo(xmlView);
			// Going through the FileName setter also updates OutputSize from the processor.
			FileName = fileInfo.FullName;

			GetValuesFromBO();
		}

		private void LoadClues()
		{
			lvClues.ClueCollection = Kin.ClueCollection;
		}

		private void LoadEvents()
		{
			// The slider, the processor and the kinematics share one event collection. Any change
			// to it redraws the overlay through OnEventCollectionChanged.
			alphaslider.EventCollection = Kin.EventCollection;
			currentView.VideoProcessor.EventCollection = Kin.EventCollection;
		
			Kin.EventCollection.CollectionChanged += new CollectionChangedEventHandler(OnEventCollectionChanged);
		}

		private void LoadPoints(XmlElement elem)
		{
			lvPoints.XmlElement = elem;
		}

		private void LoadSegments(XmlElement elem)
		{
			lvSegments.XmlElement = elem;
		}

		private void InitializeToolbar(XmlElement elem)
		{
			toolbarDortebex3d.XmlElement = elem;
		}

		/// <summary>
		/// Save to XML.
		/// </summary>
		public void SaveToXml()
		{
			SaveValuesToBO();
			currentView.Save();
			Kin.Save();
		}
        #endregion

        #region Business Logic

        private void GetValuesFromBO()
		{

		}

		private void SaveValuesToBO()
		{
			SaveValuesToBO(this, null);
		}

		private void SaveValuesToBO(object sender, System.EventArgs e)
		{
			// Each copy step has its own try block, so one that throws does not stop the others.
			// Its exception is discarded.
			try{SaveValuesToStrobe();}catch(System.Exception){}
			try{SaveValuesToKinematics();}catch(System.Exception){}
			try{SaveValuesToClues();}catch(System.Exception){}
		}

        private void SaveValuesToStrobe()
        {
            editStrobeControls.SaveValuesToBo();
		}

		private void SaveValuesToKinematics()
		{
			// Copies the stick-figure tab into Kin. The segment width has one decimal place and a
			// maximum of 20, with 3 as the designer default.
			Kin.Visible = chkShowStick.Checked;
			Kin.ShadowVisible = chkShowStickShadows.Checked;
			Kin.EventsVisible = chkShowStickEvents.Checked;
		
			Kin.Color = colorStickFigure.Value;
			Kin.ShadowColor = colorStickShadows.Value;
			Kin.EventsColor = colorStickEvents.Value;

			Kin.SegmentWidth = numStickSegmentWidth.ValueSingle;
			Kin.Opacity = editOpacityStickFigure.Value;
		}

		private void SaveValuesToClues()
		{
			IEnumerator items = lvClues.Items.GetEnumerator();
			while(items.MoveNext())
			{
				ListViewItem item = (ListViewItem)items.Current;
				Clue clue = (Clue)item.Tag;
				bool visible = item.Selected;
			}
		}
        #endregion

        #region Tools
        /// <summary>
        /// Three-state toggle: the same Process button starts a background build when idle,
        /// requests cancellation while working, and does nothing while a cancellation is already
        /// pending. The state is set to Running before BeginInvoke so a second click cannot start a
        /// second build.
        /// </summary>
        private void CreateBackground()
        {
            switch (_state)
            {
                case ProcessingState.Idle:  SetState(ProcessingState.Running);
                    // The old bitmap is disposed and cleared before the build starts, so the
                    // viewer never paints a disposed image while the worker runs.
                    if (pictureviewer.Image != null) pictureviewer.Image.Dispose(); 
                    pictureviewer.Image = null;
                    DelegateGeneral del = new DelegateGeneral(CreateBackgroundSlow);
                    // The delegate itself is the async state, so the callback can cast it back and
                    // call EndInvoke.
                    del.BeginInvoke(new AsyncCallback(CreateBackgroundFinishedCallback), del);
                    break;

                case ProcessingState.Running: SetState(ProcessingState.Canceled);
                    break;

                case ProcessingState.Canceled: break;
            }
        }

        /// <summary>
        /// Handed on to the UI thread, where EndInvoke rethrows what the build threw: its message
        /// is shown instead of an image, and the view returns to Idle.
        /// </summary>
        private void CreateBackgroundFinishedCallback(IAsyncResult ar)
        {
            // The callback arrives on a pool thread, and Invoke re-runs it synchronously on the UI
            // thread before any control is touched.
            if (InvokeRequired) { Invoke(new AsyncCallback(CreateBackgroundFinishedCallback), ar); return; }
            try { ((DelegateGeneral)ar.AsyncState).EndInvoke(ar); }
            catch (Exception ex) { SetState(ProcessingState.Idle); Global.ShowMessage(ex.Message); return; }
            CreateBackgroundFinished();
        }

        private void CreateBackgroundFinished()
        {
            // The same marshalling guard lets this run from any thread.
            if (InvokeRequired) { DelegateGeneral del = new DelegateGeneral(CreateBackgroundFinished); Invoke(del); return; }

            // Only a run that ended in Running shows its result; a run that was cancelled (state
            // Canceled) skips the image and overlay but still returns to Idle below.
            if (_state == ProcessingState.Running)
            {
                // Layer1 is shown at once, but DrawDataOverlay then replaces the image with
                // currentView.Bitmap after RefreshLayers.
                pictureviewer.Image = currentView.Layer1;
                pictureviewer.Refresh();
                DrawDataOverlay();
            }
            SetState(ProcessingState.Idle);
        }

        /// <summary>
        /// Runs on a thread-pool thread through BeginInvoke. The old image was disposed and cleared
        /// on the UI thread before the slow layer build, so the viewer never keeps a disposed bitmap.
        /// </summary>
        private void CreateBackgroundSlow()
        {
            currentView.GetLayer1();
        }

        /// <summary>
        /// Sole place that changes _state; it also keeps the cursor, button caption and enabled
        /// flags in step. Process is disabled only while cancelling, so one cancel request is
        /// accepted per run; the strobe tab is locked while working, and Clear until the build has
        /// ended, a cancelled one too.
        /// </summary>
        private void SetState(ProcessingState state)
        {
            _state = state;
            
            // Trace of the three states. Idle shows Process with every control enabled. Running
            // shows Cancel and the AppStarting cursor, with the strobe tab and Clear locked.
            // Canceled keeps the Cancel caption, disables Process and Clear, and unlocks the
            // strobe tab.
            Cursor = (_state == ProcessingState.Running) ? Cursors.AppStarting : Cursors.Default;
            cmdProcess.Text = (_state == ProcessingState.Idle) ? "Process" : "Cancel";

            cmdProcess.Enabled = (_state != ProcessingState.Canceled);
            cmdClear.Enabled = (_state == ProcessingState.Idle);
            tabStrobe.Enabled = (_state != ProcessingState.Running);
        }

        private void OnStatusChanged(object sender, StatusArgs e)
        {
            if (InvokeRequired) { StatusChangedEventHandler del = new StatusChangedEventHandler(OnStatusChanged); Invoke(del, new object[] { sender, e}); return;}

            // Progress is taken as a fraction of the bar. For example, Maximum 100 and Progress
            // 0.42 give a value of 42, so values outside 0 to 1 fall outside the bar's range.
            progressbar.Value = (int)(progressbar.Maximum * e.Progress);
            lblStatus.Text = e.Message;
            // The current state is written back into the event args, which makes it visible to
            // whoever raised the status event.
            e.State = _state;
        }
        #endregion
        
        #region Event Handlers

        private void DrawDataOverlay()
        {
            DrawDataOverlay(this, null);
        }

		/// <summary>
		/// Values are pushed into the business objects before RefreshLayers, so the rebuilt layers
		/// show the current tab settings. The slider colours are synced afterwards.
		/// </summary>
		private void DrawDataOverlay(object sender, EventArgs e)
		{
            SaveValuesToBO();
			currentView.RefreshLayers();
			pictureviewer.Image = currentView.Bitmap;
			pictureviewer.Refresh();
			this.Refresh();
			alphaslider.ColorEvents = colorStickEvents.Value;
			alphaslider.ColorValue = colorStickFigure.Value;
			alphaslider.Refresh();
        }

        private void RefreshGUI()
        {
        }

        public override void Refresh()
        {
            // The events colour is copied to the slider before it repaints, so a plain Refresh
            // also shows the current colour.
            alphaslider.ColorEvents = colorStickEvents.Value;
            alphaslider.Refresh();
            base.Refresh();
            pictureviewer.Refresh() ;
        }
        #endregion

        #region Protected Members
        protected override void Dispose(bool disposing)
        {
            // The Alpha and the kinematics' events are shared: a closed view stops following them.
            if (disposing) {alphaslider.Alpha.AlphaChanged -= new AlphaChangedEventHandler(OnAlphaChanged); if (Kin != null) Kin.EventCollection.CollectionChanged -= new CollectionChangedEventHandler(OnEventCollectionChanged); if (components != null) components.Dispose();}
            base.Dispose(disposing);
        }
        #endregion

        #region DesignerGenerated Code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.tabs = new com.taldaza.Wizard.Controls.TabControl();
			this.tabStrobe = new System.Windows.Forms.TabPage();
			this.toolbarDortebex3d = new com.taldaza.Wizard.Controls.ToolbarDortebex3d();
			this.editStrobeControls = new com.taldaza.Wizard.Controls.EditStrobeControls();
			this.lblMoreOptions = new Label();
			this.tabStickFigure = new System.Windows.Forms.TabPage();
			this.editOpacityStickFigure = new com.taldaza.Wizard.Controls.EditOpacity();
			this.label1 = new Label();
			this.numStickSegmentWidth = new NumericUpDown();
			this.colorStickEvents = new com.taldaza.Wizard.Controls.ColorSelector();
			this.chkShowStickShadows = new com.taldaza.Wizard.Controls.CheckBox();
			this.colorStickShadows = new com.taldaza.Wizard.Controls.ColorSelector();
			this.colorStickFigure = new com.taldaza.Wizard.Controls.ColorSelector();
			this.chkShowStick = new com.taldaza.Wizard.Controls.CheckBox();
			this.chkShowStickEvents = new com.taldaza.Wizard.Controls.CheckBox();
			this.alphaslider = new com.taldaza.Wizard.Controls.AlphaSlider();
			this.tabClues = new System.Windows.Forms.TabPage();
			this.lvClues = new com.taldaza.Wizard.Controls.ListViewClues();
			this.splitter = new System.Windows.Forms.Splitter();
			this.plotClue = new com.taldaza.Drawing.ChartSimple();
			this.editClueHints = new com.taldaza.Wizard.Controls.edit.EditClueHints();
			this.tabPointsSegments = new System.Windows.Forms.TabPage();
			this.splitterPointsSegments = new System.Windows.Forms.Splitter();
			this.lvSegments = new com.taldaza.Wizard.Controls.ListViewSegments();
			this.lvPoints = new com.taldaza.Wizard.Controls.ListViewPoints();
			this.pictureviewer = new com.taldaza.Wizard.Controls.PictureViewer();
			this.panelBottom = new Panel();
			this.lblStatus = new Label();
			this.cmdMore = new Button();
			this.cmdClear = new Button();
			this.cmdProcess = new Button();
			this.progressbar = new System.Windows.Forms.ProgressBar();
			this.tabs.SuspendLayout();
			this.tabStrobe.SuspendLayout();
			this.tabStickFigure.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numStickSegmentWidth)).BeginInit();
			this.tabClues.SuspendLayout();
			this.tabPointsSegments.SuspendLayout();
			this.panelBottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// saveFileDialog
			// 
			this.saveFileDialog.DefaultExt = "jpg";
			this.saveFileDialog.Filter = "JPEG images (*.jpg)|*.jpg";
			this.saveFileDialog.Title = "Save strobe picture";
			// 
			// tabs
			// 
			this.tabs.Controls.Add(this.tabStrobe);
			this.tabs.Controls.Add(this.tabStickFigure);
			this.tabs.Controls.Add(this.tabClues);
			this.tabs.Controls.Add(this.tabPointsSegments);
			this.tabs.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.tabs.ItemSize = new System.Drawing.Size(42, 18);
			this.tabs.Location = new System.Drawing.Point(0, 403);
			this.tabs.Name = "tabs";
			this.tabs.SelectedIndex = 0;
			this.tabs.Size = new System.Drawing.Size(700, 173);
			this.tabs.TabIndex = 23;
			this.tabs.Visible = false;
			// 
			// tabStrobe
			// 
			this.tabStrobe.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.tabStrobe.Controls.Add(this.toolbarDortebex3d);
			this.tabStrobe.Controls.Add(this.editStrobeControls);
			this.tabStrobe.Controls.Add(this.lblMoreOptions);
			this.tabStrobe.DockPadding.All = 4;
			this.tabStrobe.Location = new System.Drawing.Point(4, 22);
			this.tabStrobe.Name = "tabStrobe";
			this.tabStrobe.Size = new System.Drawing.Size(692, 147);
			this.tabStrobe.TabIndex = 0;
			this.tabStrobe.Text = "Strobe Image";
			this.tabStrobe.ToolTipText = "Create strobe image";
			// 
			// toolbarDortebex3d
			// 
			this.toolbarDortebex3d.EnableChart = true;
			this.toolbarDortebex3d.EnableEvents = false;
			this.toolbarDortebex3d.EnableRender = true;
			this.toolbarDortebex3d.EnableStrobe = true;
			this.toolbarDortebex3d.EnableVideo = true;
			this.toolbarDortebex3d.EnableView = false;
			this.toolbarDortebex3d.Filter = "";
			this.toolbarDortebex3d.HelpTopic = null;
			this.toolbarDortebex3d.IsDirty = false;
			this.toolbarDortebex3d.Location = new System.Drawing.Point(4, 116);
			this.toolbarDortebex3d.Name = "toolbarDortebex3d";
			this.toolbarDortebex3d.ShowGradient = false;
			this.toolbarDortebex3d.Size = new System.Drawing.Size(256, 26);
			this.toolbarDortebex3d.TabIndex = 54;
			this.toolbarDortebex3d.XmlElement = null;
			// 
			// editStrobeControls
			// 
			this.editStrobeControls.Dock = System.Windows.Forms.DockStyle.Top;
			this.editStrobeControls.HelpTopic = null;
			this.editStrobeControls.IsDirty = false;
			this.editStrobeControls.Location = new System.Drawing.Point(4, 4);
			this.editStrobeControls.Name = "editStrobeControls";
			this.editStrobeControls.ShowGradient = false;
			this.editStrobeControls.Size = new System.Drawing.Size(684, 88);
			this.editStrobeControls.TabIndex = 0;
			// 
			// lblMoreOptions
			// 
			this.lblMoreOptions.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblMoreOptions.Location = new System.Drawing.Point(4, 100);
			this.lblMoreOptions.Name = "lblMoreOptions";
			this.lblMoreOptions.Size = new System.Drawing.Size(196, 14);
			this.lblMoreOptions.TabIndex = 55;
			this.lblMoreOptions.Text = "Kinematic tools (open a new window)";
			// 
			// tabStickFigure
			// 
			this.tabStickFigure.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.tabStickFigure.Controls.Add(this.editOpacityStickFigure);
			this.tabStickFigure.Controls.Add(this.label1);
			this.tabStickFigure.Controls.Add(this.numStickSegmentWidth);
			this.tabStickFigure.Controls.Add(this.colorStickEvents);
			this.tabStickFigure.Controls.Add(this.chkShowStickShadows);
			this.tabStickFigure.Controls.Add(this.colorStickShadows);
			this.tabStickFigure.Controls.Add(this.colorStickFigure);
			this.tabStickFigure.Controls.Add(this.chkShowStick);
			this.tabStickFigure.Controls.Add(this.chkShowStickEvents);
			this.tabStickFigure.Controls.Add(this.alphaslider);
			this.tabStickFigure.Location = new System.Drawing.Point(4, 22);
			this.tabStickFigure.Name = "tabStickFigure";
			this.tabStickFigure.Size = new System.Drawing.Size(692, 147);
			this.tabStickFigure.TabIndex = 7;
			this.tabStickFigure.Text = "Stick Figure";
			this.tabStickFigure.ToolTipText = "Stick Figure";
			this.tabStickFigure.Visible = false;
			// 
			// editOpacityStickFigure
			// 
			this.editOpacityStickFigure.HelpTopic = null;
			this.editOpacityStickFigure.IsDirty = false;
			this.editOpacityStickFigure.Location = new System.Drawing.Point(284, 32);
			this.editOpacityStickFigure.Name = "editOpacityStickFigure";
			this.editOpacityStickFigure.ShowGradient = false;
			this.editOpacityStickFigure.Size = new System.Drawing.Size(188, 45);
			this.editOpacityStickFigure.TabIndex = 9;
			this.editOpacityStickFigure.Value = 0.68F;
			// 
			// label1
			// 
			this.label1.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.label1.Location = new System.Drawing.Point(288, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 14);
			this.label1.TabIndex = 7;
			this.label1.Text = "Segment width";
			// 
			// numStickSegmentWidth
			// 
			this.numStickSegmentWidth.BackColor = System.Drawing.Color.WhiteSmoke;
			this.numStickSegmentWidth.DecimalPlaces = 1;
			this.numStickSegmentWidth.Location = new System.Drawing.Point(368, 8);
			this.numStickSegmentWidth.Maximum = new System.Decimal(new int[] {
																				 20,
																				 0,
																				 0,
																				 0});
			this.numStickSegmentWidth.Name = "numStickSegmentWidth";
			this.numStickSegmentWidth.Size = new System.Drawing.Size(48, 20);
			this.numStickSegmentWidth.TabIndex = 8;
			this.numStickSegmentWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numStickSegmentWidth.Value = new System.Decimal(new int[] {
																			   3,
																			   0,
																			   0,
																			   0});
			this.numStickSegmentWidth.ValueDouble = 3;
			this.numStickSegmentWidth.ValueInt32 = 3;
			this.numStickSegmentWidth.ValueSingle = 3F;
			// 
			// colorStickEvents
			// 
			this.colorStickEvents.Description = "Color events";
			this.colorStickEvents.HelpTopic = null;
			this.colorStickEvents.IsDirty = false;
			this.colorStickEvents.Location = new System.Drawing.Point(168, 60);
			this.colorStickEvents.Name = "colorStickEvents";
			this.colorStickEvents.ShowColor = false;
			this.colorStickEvents.ShowGradient = false;
			this.colorStickEvents.Size = new System.Drawing.Size(112, 14);
			this.colorStickEvents.TabIndex = 6;
			this.colorStickEvents.Value = System.Drawing.Color.Gold;
			// 
			// chkShowStickShadows
			// 
			this.chkShowStickShadows.Checked = true;
			this.chkShowStickShadows.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkShowStickShadows.Filter = "";
			this.chkShowStickShadows.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkShowStickShadows.Location = new System.Drawing.Point(8, 32);
			this.chkShowStickShadows.Name = "chkShowStickShadows";
			this.chkShowStickShadows.Size = new System.Drawing.Size(152, 24);
			this.chkShowStickShadows.TabIndex = 5;
			this.chkShowStickShadows.Text = "Show stick figure shadows";
			this.chkShowStickShadows.XmlElement = null;
			// 
			// colorStickShadows
			// 
			this.colorStickShadows.Description = "Color shadows";
			this.colorStickShadows.HelpTopic = null;
			this.colorStickShadows.IsDirty = false;
			this.colorStickShadows.Location = new System.Drawing.Point(168, 36);
			this.colorStickShadows.Name = "colorStickShadows";
			this.colorStickShadows.ShowColor = false;
			this.colorStickShadows.ShowGradient = false;
			this.colorStickShadows.Size = new System.Drawing.Size(112, 14);
			this.colorStickShadows.TabIndex = 4;
			this.colorStickShadows.Value = System.Drawing.Color.Black;
			// 
			// colorStickFigure
			// 
			this.colorStickFigure.Description = "Color stick figure";
			this.colorStickFigure.HelpTopic = null;
			this.colorStickFigure.IsDirty = false;
			this.colorStickFigure.Location = new System.Drawing.Point(168, 12);
			this.colorStickFigure.Name = "colorStickFigure";
			this.colorStickFigure.ShowColor = false;
			this.colorStickFigure.ShowGradient = false;
			this.colorStickFigure.Size = new System.Drawing.Size(112, 14);
			this.colorStickFigure.TabIndex = 3;
			this.colorStickFigure.Value = System.Drawing.Color.Red;
			// 
			// chkShowStick
			// 
			this.chkShowStick.Checked = true;
			this.chkShowStick.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkShowStick.Filter = "";
			this.chkShowStick.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkShowStick.Location = new System.Drawing.Point(8, 8);
			this.chkShowStick.Name = "chkShowStick";
			this.chkShowStick.Size = new System.Drawing.Size(152, 24);
			this.chkShowStick.TabIndex = 2;
			this.chkShowStick.Text = "Show stick figure";
			this.chkShowStick.XmlElement = null;
			// 
			// chkShowStickEvents
			// 
			this.chkShowStickEvents.Filter = "";
			this.chkShowStickEvents.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkShowStickEvents.Location = new System.Drawing.Point(8, 56);
			this.chkShowStickEvents.Name = "chkShowStickEvents";
			this.chkShowStickEvents.Size = new System.Drawing.Size(152, 24);
			this.chkShowStickEvents.TabIndex = 1;
			this.chkShowStickEvents.Text = "Show stick figure events";
			this.chkShowStickEvents.XmlElement = null;
			// 
			// alphaslider
			// 
			this.alphaslider.Alpha = null;
			this.alphaslider.ColorEvents = System.Drawing.Color.Gray;
			this.alphaslider.ColorTicks = System.Drawing.Color.LightGray;
			this.alphaslider.ColorValue = System.Drawing.Color.Red;
			this.alphaslider.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.alphaslider.Duration = 2;
			this.alphaslider.Filter = "";
			this.alphaslider.Fraction = 0.10101010101010101;
			this.alphaslider.FrameCount = 100;
			this.alphaslider.HelpTopic = null;
			this.alphaslider.IsDirty = false;
			this.alphaslider.Location = new System.Drawing.Point(0, 91);
			this.alphaslider.Name = "alphaslider";
			this.alphaslider.PlayState = com.taldaza.Common.PlayState.Stopped;
			this.alphaslider.ShowGradient = false;
			this.alphaslider.ShowVelocity = false;
			this.alphaslider.Size = new System.Drawing.Size(692, 56);
			this.alphaslider.TabIndex = 0;
			this.alphaslider.TimeLine = null;
			this.alphaslider.Value = 10;
			this.alphaslider.XmlElement = null;
			// 
			// tabClues
			// 
			this.tabClues.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.tabClues.Controls.Add(this.lvClues);
			this.tabClues.Controls.Add(this.splitter);
			this.tabClues.Controls.Add(this.plotClue);
			this.tabClues.Controls.Add(this.editClueHints);
			this.tabClues.Location = new System.Drawing.Point(4, 22);
			this.tabClues.Name = "tabClues";
			this.tabClues.Size = new System.Drawing.Size(692, 147);
			this.tabClues.TabIndex = 5;
			this.tabClues.Text = "Clues";
			this.tabClues.ToolTipText = "Clues";
			this.tabClues.Visible = false;
			// 
			// lvClues
			// 
			this.lvClues.AllowColumnReorder = true;
			this.lvClues.CheckBoxes = true;
			this.lvClues.ClueCollection = null;
			this.lvClues.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvClues.FullRowSelect = true;
			this.lvClues.HideSelection = false;
			this.lvClues.Location = new System.Drawing.Point(0, 0);
			this.lvClues.MultiSelect = false;
			this.lvClues.Name = "lvClues";
			this.lvClues.Size = new System.Drawing.Size(241, 147);
			this.lvClues.SortHeader = true;
			this.lvClues.TabIndex = 10;
			this.lvClues.View = System.Windows.Forms.View.Details;
			this.lvClues.XmlElement = null;
			// 
			// splitter
			// 
			this.splitter.Dock = System.Windows.Forms.DockStyle.Right;
			this.splitter.Location = new System.Drawing.Point(241, 0);
			this.splitter.Name = "splitter";
			this.splitter.Size = new System.Drawing.Size(3, 147);
			this.splitter.TabIndex = 8;
			this.splitter.TabStop = false;
			// 
			// plotClue
			// 
			this.plotClue.Clue = null;
			this.plotClue.Dock = System.Windows.Forms.DockStyle.Right;
			this.plotClue.DockPadding.All = 1;
			this.plotClue.Filter = "";
			this.plotClue.HelpTopic = null;
			this.plotClue.IsDirty = false;
			this.plotClue.Location = new System.Drawing.Point(244, 0);
			this.plotClue.Name = "plotClue";
			this.plotClue.ShowEvents = false;
			this.plotClue.ShowGradient = false;
			this.plotClue.ShowInfo = false;
			this.plotClue.Size = new System.Drawing.Size(240, 147);
			this.plotClue.TabIndex = 7;
			this.plotClue.XmlElement = null;
			// 
			// editClueHints
			// 
			this.editClueHints.Clue = null;
			this.editClueHints.Dock = System.Windows.Forms.DockStyle.Right;
			this.editClueHints.Enabled = false;
			this.editClueHints.HelpTopic = null;
			this.editClueHints.IsDirty = false;
			this.editClueHints.Location = new System.Drawing.Point(484, 0);
			this.editClueHints.Name = "editClueHints";
			this.editClueHints.ShowGradient = false;
			this.editClueHints.Size = new System.Drawing.Size(208, 147);
			this.editClueHints.TabIndex = 9;
			// 
			// tabPointsSegments
			// 
			this.tabPointsSegments.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.tabPointsSegments.Controls.Add(this.splitterPointsSegments);
			this.tabPointsSegments.Controls.Add(this.lvSegments);
			this.tabPointsSegments.Controls.Add(this.lvPoints);
			this.tabPointsSegments.Location = new System.Drawing.Point(4, 22);
			this.tabPointsSegments.Name = "tabPointsSegments";
			this.tabPointsSegments.Size = new System.Drawing.Size(692, 147);
			this.tabPointsSegments.TabIndex = 6;
			this.tabPointsSegments.Text = "Points & Segments";
			this.tabPointsSegments.ToolTipText = "Points and Segments";
			this.tabPointsSegments.Visible = false;
			// 
			// splitterPointsSegments
			// 
			this.splitterPointsSegments.Location = new System.Drawing.Point(352, 0);
			this.splitterPointsSegments.Name = "splitterPointsSegments";
			this.splitterPointsSegments.Size = new System.Drawing.Size(3, 147);
			this.splitterPointsSegments.TabIndex = 1;
			this.splitterPointsSegments.TabStop = false;
			// 
			// lvSegments
			// 
			this.lvSegments.AllowColumnReorder = true;
			this.lvSegments.CheckBoxes = true;
			this.lvSegments.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvSegments.FullRowSelect = true;
			this.lvSegments.HideSelection = false;
			this.lvSegments.Location = new System.Drawing.Point(352, 0);
			this.lvSegments.MultiSelect = false;
			this.lvSegments.Name = "lvSegments";
			this.lvSegments.Size = new System.Drawing.Size(340, 147);
			this.lvSegments.SortHeader = true;
			this.lvSegments.TabIndex = 0;
			this.lvSegments.View = System.Windows.Forms.View.Details;
			this.lvSegments.XmlElement = null;
			this.lvSegments.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lvSegments_ItemCheck);
			// 
			// lvPoints
			// 
			this.lvPoints.AllowColumnReorder = true;
			this.lvPoints.CheckBoxes = true;
			this.lvPoints.Dock = System.Windows.Forms.DockStyle.Left;
			this.lvPoints.FullRowSelect = true;
			this.lvPoints.HideSelection = false;
			this.lvPoints.Location = new System.Drawing.Point(0, 0);
			this.lvPoints.MultiSelect = false;
			this.lvPoints.Name = "lvPoints";
			this.lvPoints.Size = new System.Drawing.Size(352, 147);
			this.lvPoints.SortHeader = true;
			this.lvPoints.TabIndex = 2;
			this.lvPoints.View = System.Windows.Forms.View.Details;
			this.lvPoints.XmlElement = null;
			this.lvPoints.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lvPoints_ItemCheck);
			// 
			// pictureviewer
			// 
			this.pictureviewer.AllowDrop = true;
			this.pictureviewer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureviewer.HelpTopic = null;
			this.pictureviewer.Image = null;
			this.pictureviewer.IsDirty = false;
			this.pictureviewer.Location = new System.Drawing.Point(0, 0);
			this.pictureviewer.Name = "pictureviewer";
			this.pictureviewer.ShowGradient = false;
			this.pictureviewer.Size = new System.Drawing.Size(700, 403);
			this.pictureviewer.TabIndex = 24;
			this.pictureviewer.ZoomLevel = 1F;
			// 
			// panelBottom
			// 
			this.panelBottom.AutoScroll = true;
			this.panelBottom.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panelBottom.Controls.Add(this.lblStatus);
			this.panelBottom.Controls.Add(this.cmdMore);
			this.panelBottom.Controls.Add(this.cmdClear);
			this.panelBottom.Controls.Add(this.cmdProcess);
			this.panelBottom.Controls.Add(this.progressbar);
			this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelBottom.Location = new System.Drawing.Point(0, 576);
			this.panelBottom.Name = "panelBottom";
			this.panelBottom.Size = new System.Drawing.Size(700, 24);
			this.panelBottom.TabIndex = 25;
			// 
			// lblStatus
			// 
			this.lblStatus.Dock = System.Windows.Forms.DockStyle.Right;
			this.lblStatus.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblStatus.Location = new System.Drawing.Point(356, 0);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(264, 24);
			this.lblStatus.TabIndex = 54;
			this.lblStatus.Text = "Ready...";
			this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cmdMore
			// 
			this.cmdMore.Dock = System.Windows.Forms.DockStyle.Right;
			this.cmdMore.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdMore.Location = new System.Drawing.Point(620, 0);
			this.cmdMore.Name = "cmdMore";
			this.cmdMore.Size = new System.Drawing.Size(80, 24);
			this.cmdMore.TabIndex = 53;
			this.cmdMore.Text = "More >>";
			this.cmdMore.ToolTip = "Show advanced options";
			this.cmdMore.Click += new System.EventHandler(this.cmdMore_Click);
			// 
			// cmdClear
			// 
			this.cmdClear.Dock = System.Windows.Forms.DockStyle.Left;
			this.cmdClear.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdClear.Location = new System.Drawing.Point(75, 0);
			this.cmdClear.Name = "cmdClear";
			this.cmdClear.Size = new System.Drawing.Size(80, 24);
			this.cmdClear.TabIndex = 52;
			this.cmdClear.Text = "&Clear all";
			this.cmdClear.ToolTip = "Clear all artwork";
			this.cmdClear.Click += new System.EventHandler(this.cmdClear_Click);
			// 
			// cmdProcess
			// 
			this.cmdProcess.Dock = System.Windows.Forms.DockStyle.Left;
			this.cmdProcess.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdProcess.Location = new System.Drawing.Point(0, 0);
			this.cmdProcess.Name = "cmdProcess";
			this.cmdProcess.Size = new System.Drawing.Size(75, 24);
			this.cmdProcess.TabIndex = 51;
			this.cmdProcess.Text = "&Process";
			this.cmdProcess.ToolTip = "(Re)process background";
			this.cmdProcess.Click += new System.EventHandler(this.cmdProcess_Click);
			// 
			// progressbar
			// 
			this.progressbar.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.progressbar.Location = new System.Drawing.Point(160, 4);
			this.progressbar.Name = "progressbar";
			this.progressbar.Size = new System.Drawing.Size(188, 16);
			this.progressbar.TabIndex = 5;
			// 
			// EditView
			// 
			this.Controls.Add(this.pictureviewer);
			this.Controls.Add(this.tabs);
			this.Controls.Add(this.panelBottom);
			this.Name = "EditView";
			this.Size = new System.Drawing.Size(700, 600);
			this.tabs.ResumeLayout(false);
			this.tabStrobe.ResumeLayout(false);
			this.tabStickFigure.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numStickSegmentWidth)).EndInit();
			this.tabClues.ResumeLayout(false);
			this.tabPointsSegments.ResumeLayout(false);
			this.panelBottom.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// One button both starts a build and cancels it, depending on _state.
		/// </summary>
		private void cmdProcess_Click(object sender, System.EventArgs e)
		{
			CreateBackground();
		}

		private void OnAlphaChanged(object sender, AlphaEventArgs e)
		{
			// The frame is set before GetLayer3 so that the layer is rendered for the newly chosen
			// frame.
			currentView.Frame = (int)alphaslider.Alpha.Frame;
			pictureviewer.Image = currentView.GetLayer3();
			pictureviewer.Refresh();
		}


		private void cmdSave_Click(object sender, System.EventArgs e)
		{
            pictureviewer.SaveImage();
		}

		/// <summary>
		/// Clearing Checked on an item that was checked raises ItemCheck. That runs the item
		/// handlers below, which hide the clue, joint or segment and redraw each time. The final
		/// call redraws once more for the case where nothing was checked.
		/// </summary>
		private void cmdClear_Click(object sender, System.EventArgs e)
		{
			// Deselect all everything, then redraw.
			for(int i = 0; i<lvPoints.Items.Count; i++)
			{
				lvPoints.Items[i].Selected = false;
				lvPoints.Items[i].Checked = false;
			}
			for(int i = 0; i<lvSegments.Items.Count; i++)
			{
				lvSegments.Items[i].Selected = false;
				lvSegments.Items[i].Checked = false;
			}

			for(int i = 0; i<lvClues.Items.Count; i++)
			{
				lvClues.Items[i].Selected = false;
				lvClues.Items[i].Checked = false;
			}
			DrawDataOverlay(sender, e);
		}

		private void OnStickFigurePropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			
			DrawDataOverlay(sender, e);
		}

		private void OnEventCollectionChanged(object sender, CollectionEventArgs e)
		{
			DrawDataOverlay(sender, null);
		}

		private void lvClues_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			// The Tag holds the Clue. ItemCheck fires before the check state changes, so NewValue
			// is used rather than item.Checked.
			Clue clue = (Clue)lvClues.Items[e.Index].Tag;
			clue.Visible = (e.NewValue == CheckState.Checked);
			DrawDataOverlay(sender, null);
			
		}

		/// <summary>
		/// Only the first selected clue is shown in the hints and the plot. With no selection both
		/// get null, and the hints editor is disabled.
		/// </summary>
		private void lvClues_SelectedIndexChanged(object sender, EventArgs e)
		{
			Clue clue = null;
			if(lvClues.SelectedItems.Count>0)
			{
				clue =  (Clue)lvClues.SelectedItems[0].Tag;
			}
		
			editClueHints.Clue = clue;
			editClueHints.BoToGui();
			
			plotClue.Clue = clue;
			plotClue.Refresh();

			editClueHints.Enabled = lvClues.SelectedItems.Count>0;
			
		}

		/// <summary>
		/// Uses the same first-selected rule. A clue whose ListenToPropertyChanges is false gets
		/// neither GuiToBo nor a redraw.
		/// </summary>
		private void OnCluePropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			Clue clue = null;
			if(lvClues.SelectedItems.Count>0)
			{
				clue =  (Clue)lvClues.SelectedItems[0].Tag;
			}
			if(clue == null) return;
			if(!clue.ListenToPropertyChanges) return;

			editClueHints.GuiToBo();
			DrawDataOverlay(sender, null);
		}

		private void lvPoints_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			// The joint is found by the name in the second column. The index from GetPointIndex is
			// used directly to pick the joint in Kin.Joints.
			string name = lvPoints.Items[e.Index].SubItems[1].Text;
			int index = Kin.GetPointIndex(name);
			Kin.Joints[index].Visible = (e.NewValue == CheckState.Checked);
			DrawDataOverlay(sender, null);
		}

		private void lvSegments_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			// Uses the same name lookup as the points, this time through GetSegmentIndex into
			// Kin.Segments.
			string name = lvSegments.Items[e.Index].SubItems[1].Text;
			int index = Kin.GetSegmentIndex(name);
			Kin.Segments[index].Visible = (e.NewValue == CheckState.Checked);
			DrawDataOverlay(sender, null);
		}

		/// <summary>
		/// The tabs start hidden in the designer. Each click toggles them and swaps the caption and
		/// tooltip. Layout is suspended so the docked picture viewer is resized only once.
		/// </summary>
		private void cmdMore_Click(object sender, System.EventArgs e)
		{
			this.SuspendLayout();
			tabs.Visible = !tabs.Visible;
			
			if(tabs.Visible)
			{
				cmdMore.Text = "Less <<";
				cmdMore.ToolTip = "Hide advanced options";
			}
			else
			{
				cmdMore.Text = "More >>";
				cmdMore.ToolTip = "Show advanced options";
			}
			
			this.ResumeLayout();

		}
	}
}
