/*
 * Hosts a render canvas above a panel of viewing options and a timeline slider, and keeps both in
 * step with the stick figure that the canvas's engine draws. The constructor builds the layout,
 * then restores saved preferences from Global.Registry before it wires the change handlers, so
 * each later change is written back to the registry and pushed into the engine or figure.
 * Assigning XmlElement hands the element to the canvas and then calls LoadFromXml, which reapplies
 * the option settings through UpdateModel and feeds the slider its element, the shared Alpha and
 * the kinematics' frame count. Rendering start, stop, key input and scene additions are passed
 * straight to the canvas.
 */
#region using

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using com.taldaza.Common;
using com.taldaza.Drawing;
using com.taldaza.Wizard;
using com.taldaza.Wizard.Controls;

#endregion

namespace com.taldaza.Drawing
{  
    /// <summary>
    /// Implements IControlXml by forwarding its element to the canvas, so the canvas must exist
    /// before XmlElement is read or written, which InitializeComponent ensures in the constructor.
    /// </summary>
    public class RendererQuick : BaseControl, IControlXml
    {  		
        /// <summary>
        /// Owns the engine whose StickFigure every option handler writes to; it is created in
        /// InitializeComponent and docked to fill the space above panelControls.
        /// </summary>
        protected RenderCanvas canvas;

        protected com.taldaza.Wizard.Controls.Panel panelControls;
        private com.taldaza.Wizard.Controls.GroupBox grpTimeline;
        protected com.taldaza.Wizard.Controls.AlphaSlider alphaSlider;
        private com.taldaza.Wizard.Controls.Panel panelBottom;
        private com.taldaza.Wizard.Controls.GroupBox grpWorld;
        private com.taldaza.Wizard.Controls.CheckBox chkRotate;
        private com.taldaza.Wizard.Controls.Label dortebexLabel3;
        private com.taldaza.Wizard.Controls.CheckBox chkGrid;
        private com.taldaza.Wizard.Controls.CheckBox chkReflection;
        private com.taldaza.Wizard.Controls.GroupBox grpSegments;
        private com.taldaza.Wizard.Controls.DropDownList ddlSegments;
        private com.taldaza.Wizard.Controls.GroupBox grpPoints;
        private com.taldaza.Wizard.Controls.DropDownList ddlPoints;
        private com.taldaza.Wizard.Controls.GroupBox grpView;
        private com.taldaza.Wizard.Controls.NumericUpDown numRotationDuration;
        private com.taldaza.Wizard.Controls.Button cmdViewReset;
        private com.taldaza.Wizard.Controls.Button cmdViewY;
        private com.taldaza.Wizard.Controls.Button cmdViewX;

        #region XmlElement
        public System.Xml.XmlElement XmlElement
        {
            get
            {
                return canvas.XmlElement;
            }
            set
            {
                // The canvas takes the element first so that LoadFromXml, which reads XmlElement
                // back through the canvas, sees the new value.
                canvas.XmlElement = value;
                LoadFromXml();
            }
        }
        #endregion


        #region Constructor        
        
        public RendererQuick()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // Initialize myself
            InitializeControls();
        }
        #endregion

        #region LoadFromXml
        public void LoadFromXml()
        {            
            // A null element leaves the controls and slider as they are.
            if(XmlElement == null)
                return;
            // Pushes the current control settings onto whatever figure the engine holds now,
            // before the slider is refreshed.
            UpdateModel();

            // TimeLine            
            try
            {
                // Any failure in this block, such as a missing engine, figure or kinematics, is
                // traced and skipped, so the event fraction below is still applied.
                alphaSlider.XmlElement = XmlElement;
                alphaSlider.Alpha = Global.Alpha;
                alphaSlider.FrameCount = canvas.Engine.StickFigure.Kin.FrameCount;
            }
            catch(Exception ex)
			{
                Global.Trace(ex);  
            }
            // For an event element the slider is moved to that event's fraction; other element
            // names skip this step.
            if(XmlElement.Name.Equals("p:event"))
            {
                Event @event = Event.Get(XmlElement);
                alphaSlider.Fraction = @event.Fraction;
            }
		}
        
        #endregion
        #region SaveToXml
        public void SaveToXml()
		{                                        
        }
        #endregion
        #region Filter
        private string filter = "";
        public string Filter
        {
            get
            {
                return filter;
            }
            set
            {
                filter = value;
            }
        }
        #endregion

        #region InitializeEngine
        public void InitializeEngine()
        {
            canvas.InitializeEngine();
        }        
        #endregion        
        #region StartRendering
        public void StartRendering()
        {
            canvas.StartRendering();
        }
        #endregion
        #region StopRendering
        public void StopRendering()
        {
            canvas.StopRendering();
        }
        #endregion

        #region EvaluateKeyEvent
        public void EvaluateKeyEvent(KeyEventArgs e)
        {
            // call the Engine's EvaluateKeyEvent 
            canvas.EvaluateKeyEvent(e);
        }
        #endregion
        #region ShowPoints
        /// <summary>
        /// Each guard returns quietly when a link in the canvas, engine or figure chain is missing;
        /// the index is not range-checked here and goes straight to the figure's point array.
        /// </summary>
        public void ShowTrace(int index, bool enabled)
        {                        
            if (canvas == null)       return;
            if (canvas.Engine==null) return;
            if(canvas.Engine.StickFigure==null) return;
            canvas.Engine.StickFigure.ShowTrace(index, enabled);
        }
        #endregion
        #region AddToScene
        public void AddToScene(Kinematics kin)
        {
            canvas.AddToScene(kin);
            // The figure takes the remembered settings and the timeline the kinematics' events with
            // their frame count and duration, as the slider's LoadFromXml does.
            UpdateModel();
            // The slider's event markers are taken from the kinematics just added.
            alphaSlider.EventCollection = kin.EventCollection;
        }        
        #endregion

        #region InitializeControls
        void InitializeControls()
        {
            // Item order matters: UpdateModel casts SelectedIndex directly to ShowPoints and
            // ShowSegments, so each position must match the enum value it stands for.
            ddlPoints.Items.Add("No points");
            ddlPoints.Items.Add("Show points");
            ddlPoints.Items.Add("Color points");
            ddlSegments.Items.Add("No segments");
            ddlSegments.Items.Add("Current frame");
            ddlSegments.Items.Add("Frame history");
            ddlSegments.Items.Add("All frames");
            
            // Restore preferences
            ddlPoints.SelectedIndex   = (int)Global.Registry.GetValue("RendererPoints",1);
			ddlSegments.SelectedIndex = (int)Global.Registry.GetValue("RendererSegments",1);									
			chkGrid.Checked           = Parser.ToBoolean((string)Global.Registry.GetValue("RendererShowGrid","true"));
			chkReflection.Checked     = Parser.ToBoolean((string)Global.Registry.GetValue("RendererShowReflection","true"));
			chkRotate.Checked         = Parser.ToBoolean((string)Global.Registry.GetValue("RendererRotateScene","true"));
			// The default of 30 matches the designer value and lies inside the 1 to 300 range set
			// in InitializeComponent.
			numRotationDuration.Value = Parser.ToDecimal((string)Global.Registry.GetValue("RendererRotationDuration","30"));
            
            cmdViewReset.Click           += new System.EventHandler(cmdResetViewClick);
			ddlPoints.SelectedIndexChanged   += new System.EventHandler(PointsSelectedIndexChanged);
			ddlSegments.SelectedIndexChanged += new System.EventHandler(SegmentsSelectedIndexChanged);
			chkGrid.CheckedChanged           += new System.EventHandler(GridCheckedChanged);
			chkReflection.CheckedChanged     += new System.EventHandler(ReflectionCheckedChanged);
			chkRotate.CheckedChanged         += new System.EventHandler(RotationCheckedChanged);			
			numRotationDuration.ValueChanged += new System.EventHandler(RotationDurationValueChanged);						
			cmdViewX.Click += new EventHandler(cmdViewX_Click);
			cmdViewY.Click += new EventHandler(cmdViewY_Click);

			// Called by hand because the handler was not yet attached when chkRotate was restored;
			// it sets the enabled state of the duration box and the X and Y buttons, and the
			// engine's rotation flag, to match the checkbox.
			RotationCheckedChanged(this, null);
        }
        void cmdResetViewClick(object sender, System.EventArgs e)
        {  
            try
            {
                canvas.Engine.ResetView();              
            }
            catch (Exception ex)
            {
                Global.Trace(ex);
            }
        }
        void GridCheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                Global.Registry.SetValue("RendererShowGrid",chkGrid.Checked);
                // Reflection is tied to the grid: clearing the grid unchecks and disables
                // Reflection, and checking it re-enables and rechecks it. Changing
                // chkReflection.Checked here raises ReflectionCheckedChanged when the value
                // differs, which saves and applies the reflection setting in turn.
                chkReflection.Enabled = chkGrid.Checked;
                chkReflection.Checked = chkGrid.Checked;            
                canvas.Engine.ShowGrid = chkGrid.Checked;
            }
            catch (Exception ex)
            {
                Global.Trace(ex);
            }
        }

        void ReflectionCheckedChanged(object sender, System.EventArgs e)
        {
            
            try
            {
                Global.Registry.SetValue("RendererShowReflection",chkReflection.Checked);
                canvas.Engine.StickFigure.DrawReflection = chkReflection.Checked;                
            }
            catch (Exception ex)
            {
                Global.Trace(ex);
            }
        }
        void RotationCheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                Global.Registry.SetValue("RendererRotateScene",chkRotate.Checked);
                // While the scene rotates on its own, the duration is editable and the manual X
                // and Y buttons are disabled; turning rotation off reverses both.
                numRotationDuration.Enabled = chkRotate.Checked;
                cmdViewX.Enabled = !chkRotate.Checked;
                cmdViewY.Enabled = !chkRotate.Checked;
                canvas.Engine.IsRotating = chkRotate.Checked;
            }
            catch (Exception ex)
            {
                Global.Trace(ex);
            }
        }
        void RotationDurationValueChanged(object sender, System.EventArgs e)
        {            
            try
            {                
                Global.Registry.SetValue("RendererRotationDuration",numRotationDuration.Value);
                // The control holds a decimal between 1 and 300; the engine takes a double, so 30
                // becomes 30.0.
                canvas.Engine.RotationDurationInSeconds = System.Convert.ToDouble(numRotationDuration.Value);
            }
            catch (Exception ex)
            {
                Global.Trace(ex);
            }
        }
        void PointsSelectedIndexChanged(object sender, System.EventArgs e)
        {         
            // Only the index is stored here; the figure is updated by UpdateModel, which rewrites
            // all the options rather than just the points mode.
            Global.Registry.SetValue("RendererPoints",ddlPoints.SelectedIndex);
            
            // Set the Engine to the current settings
			UpdateModel();
        }
        void SegmentsSelectedIndexChanged(object sender, System.EventArgs e)
        {
            Global.Registry.SetValue("RendererSegments",ddlSegments.SelectedIndex);
            
            // Set the Engine to the current settings
            UpdateModel();
        }
        /// <summary>
        /// Copies the points, segments, reflection and rotation options from the controls onto the
        /// engine and its figure in one pass; any exception, such as a missing engine or figure
        /// before a scene is loaded, is traced and swallowed, so callers like LoadFromXml and
        /// AddToScene carry on.
        /// </summary>
        void UpdateModel()
        {   
            try
            {              
                canvas.Engine.StickFigure.ShowPoints   = (ShowPoints)ddlPoints.SelectedIndex;
                canvas.Engine.StickFigure.ShowSegments = (ShowSegments)ddlSegments.SelectedIndex;
                canvas.Engine.StickFigure.DrawReflection = chkReflection.Checked;
                // Setting the duration starts the rotation, so its on/off state is applied after it.
                canvas.Engine.RotationDurationInSeconds = System.Convert.ToDouble(numRotationDuration.Value);
                canvas.Engine.IsRotating = chkRotate.Checked;
            }	
            catch (Exception ex)
            {                
                Global.Trace(ex);                                
            }
        }
        #endregion
        #region Dispose
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Child components are released only when disposing is true; base.Dispose runs in both
            // cases.
            if( disposing )
            {
                if(components != null)                
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion        
        #region InitializeComponent

        private System.ComponentModel.IContainer components = null;
        
        /// <summary>
        /// WinForms docks controls from the last one added back to the first, so panelControls,
        /// added after the canvas, takes the bottom 120 pixels and the canvas fills the rest.
        /// Inside panelBottom the Left-docked groups lay out as Segments 0 to 105, Points 105 to
        /// 220 and World 220 to 472, and grpView, added first, fills the remaining 126 of the 598
        /// pixels.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelControls = new com.taldaza.Wizard.Controls.Panel();
            this.panelBottom = new com.taldaza.Wizard.Controls.Panel();
            this.grpView = new com.taldaza.Wizard.Controls.GroupBox();
            this.cmdViewX = new com.taldaza.Wizard.Controls.Button();
            this.cmdViewY = new com.taldaza.Wizard.Controls.Button();
            this.cmdViewReset = new com.taldaza.Wizard.Controls.Button();
            this.grpWorld = new com.taldaza.Wizard.Controls.GroupBox();
            this.numRotationDuration = new com.taldaza.Wizard.Controls.NumericUpDown();
            this.chkRotate = new com.taldaza.Wizard.Controls.CheckBox();
            this.dortebexLabel3 = new com.taldaza.Wizard.Controls.Label();
            this.chkGrid = new com.taldaza.Wizard.Controls.CheckBox();
            this.chkReflection = new com.taldaza.Wizard.Controls.CheckBox();
            this.grpPoints = new com.taldaza.Wizard.Controls.GroupBox();
            this.ddlPoints = new com.taldaza.Wizard.Controls.DropDownList();
            this.grpSegments = new com.taldaza.Wizard.Controls.GroupBox();
            this.ddlSegments = new com.taldaza.Wizard.Controls.DropDownList();
            this.grpTimeline = new com.taldaza.Wizard.Controls.GroupBox();
            this.alphaSlider = new com.taldaza.Wizard.Controls.AlphaSlider();
            this.canvas = new com.taldaza.Drawing.RenderCanvas();
            this.panelControls.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.grpView.SuspendLayout();
            this.grpWorld.SuspendLayout();
            this.numRotationDuration.BeginInit();
            this.grpPoints.SuspendLayout();
            this.grpSegments.SuspendLayout();
            this.grpTimeline.SuspendLayout();
            this.SuspendLayout();
             
            panelControls.Dock = System.Windows.Forms.DockStyle.Bottom;
            panelControls.Location = new System.Drawing.Point(1, 379);
            panelControls.Name = "panelControls";
            panelControls.Size = new System.Drawing.Size(598, 120);
            panelControls.TabIndex = 1;
            panelControls.AutoScroll = true;
            panelControls.BackColor = System.Drawing.SystemColors.ControlLightLight;
            panelControls.Controls.Add(panelBottom);
            panelControls.Controls.Add(grpTimeline);
             
            panelBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            panelBottom.Location = new System.Drawing.Point(0, 72);
            panelBottom.Name = "panelBottom";
            panelBottom.Size = new System.Drawing.Size(598, 48);
            panelBottom.TabIndex = 29;
            panelBottom.AutoScroll = true;
            panelBottom.BackColor = System.Drawing.SystemColors.ControlLightLight;
            panelBottom.Controls.Add(grpView);
            panelBottom.Controls.Add(grpWorld);
            panelBottom.Controls.Add(grpPoints);
            panelBottom.Controls.Add(grpSegments);

            grpView.Controls.Add(this.cmdViewX);
            grpView.Controls.Add(this.cmdViewY);
            grpView.Controls.Add(this.cmdViewReset);

            grpView.Dock = System.Windows.Forms.DockStyle.Fill;
            grpView.FlatStyle = System.Windows.Forms.FlatStyle.System;
            grpView.Location = new System.Drawing.Point(472, 0);
            grpView.Name = "grpView";
            grpView.Size = new System.Drawing.Size(126, 48);
            grpView.TabIndex = 32;
            grpView.TabStop = false;
            grpView.Text = "View matrix";
             
            cmdViewX.FlatStyle = System.Windows.Forms.FlatStyle.System;
            cmdViewX.Location = new System.Drawing.Point(8, 16);
            cmdViewX.Name = "cmdViewX";
            cmdViewX.Size = new System.Drawing.Size(24, 24);
            cmdViewX.TabIndex = 2;
            cmdViewX.Text = "X";
            this.cmdViewX.ToolTip = "Rotate around X";

            cmdViewY.FlatStyle = System.Windows.Forms.FlatStyle.System;
            cmdViewY.Location = new System.Drawing.Point(32, 16);
            cmdViewY.Name = "cmdViewY";
            cmdViewY.Size = new System.Drawing.Size(24, 24);
            cmdViewY.TabIndex = 1;
            cmdViewY.Text = "Y";
            this.cmdViewY.ToolTip = "Rotate around Y";

            cmdViewReset.FlatStyle = System.Windows.Forms.FlatStyle.System;
            cmdViewReset.Location = new System.Drawing.Point(56, 16);
            cmdViewReset.Name = "cmdViewReset";
            cmdViewReset.Size = new System.Drawing.Size(48, 24);
            cmdViewReset.TabIndex = 0;
            cmdViewReset.Text = "Reset";
            this.cmdViewReset.ToolTip = "Reset view";

            grpWorld.Controls.Add(this.numRotationDuration);
            grpWorld.Controls.Add(this.chkRotate);
            grpWorld.Controls.Add(this.dortebexLabel3);
            grpWorld.Controls.Add(this.chkGrid);
            grpWorld.Controls.Add(this.chkReflection);

            grpWorld.Dock = System.Windows.Forms.DockStyle.Left;
            grpWorld.FlatStyle = System.Windows.Forms.FlatStyle.System;
            grpWorld.Location = new System.Drawing.Point(220, 0);
            grpWorld.Name = "grpWorld";
            grpWorld.Size = new System.Drawing.Size(252, 48);
            grpWorld.TabIndex = 28;
            grpWorld.TabStop = false;
            grpWorld.Text = "World";

            numRotationDuration.BackColor = System.Drawing.Color.WhiteSmoke;
            numRotationDuration.Location = new System.Drawing.Point(176, 18);                        
            this.numRotationDuration.Maximum = new decimal(new int[]{300,0,0,0});
            this.numRotationDuration.Minimum = new decimal(new int[] {1, 0, 0, 0});

            numRotationDuration.Name = "numRotationDuration";
            numRotationDuration.Size = new System.Drawing.Size(44, 20);
            numRotationDuration.TabIndex = 3;
            numRotationDuration.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numRotationDuration.Value = new decimal(new int[]{30,0,0,0});
            
            chkRotate.Checked = true;
            chkRotate.CheckState = System.Windows.Forms.CheckState.Checked;
            chkRotate.FlatStyle = System.Windows.Forms.FlatStyle.System;
            chkRotate.Location = new System.Drawing.Point(124, 16);
            chkRotate.Name = "chkRotate";
            chkRotate.Size = new System.Drawing.Size(56, 24);
            chkRotate.TabIndex = 2;
            chkRotate.Text = "Rotate";
            
            dortebexLabel3.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            dortebexLabel3.Location = new System.Drawing.Point(220, 20);
            dortebexLabel3.Name = "dortebexLabel3";
            dortebexLabel3.Size = new System.Drawing.Size(24, 14);
            dortebexLabel3.TabIndex = 11;
            dortebexLabel3.Text = "sec";
            
            chkGrid.Checked = true;
            chkGrid.CheckState = System.Windows.Forms.CheckState.Checked;
            chkGrid.FlatStyle = System.Windows.Forms.FlatStyle.System;
            chkGrid.Location = new System.Drawing.Point(8, 16);
            chkGrid.Name = "chkGrid";
            chkGrid.Size = new System.Drawing.Size(40, 24);
            chkGrid.TabIndex = 0;
            chkGrid.Text = "Grid";
            
            chkReflection.Checked = true;
            chkReflection.CheckState = System.Windows.Forms.CheckState.Checked;
            chkReflection.FlatStyle = System.Windows.Forms.FlatStyle.System;
            chkReflection.Location = new System.Drawing.Point(52, 16);
            chkReflection.Name = "chkReflection";
            chkReflection.Size = new System.Drawing.Size(68, 24);
            chkReflection.TabIndex = 1;
            chkReflection.Text = "Reflection";
             
            grpPoints.Controls.Add(this.ddlPoints);

            grpPoints.Dock = System.Windows.Forms.DockStyle.Left;
            grpPoints.FlatStyle = System.Windows.Forms.FlatStyle.System;
            grpPoints.Location = new System.Drawing.Point(105, 0);
            grpPoints.Name = "grpPoints";
            grpPoints.Size = new System.Drawing.Size(115, 48);
            grpPoints.TabIndex = 31;
            grpPoints.TabStop = false;
            grpPoints.Text = "Points";

            ddlPoints.BackColor = System.Drawing.Color.WhiteSmoke;
            ddlPoints.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            ddlPoints.ItemHeight = 13;
            ddlPoints.Location = new System.Drawing.Point(8, 18);
            ddlPoints.Name = "ddlPoints";
            ddlPoints.Size = new System.Drawing.Size(96, 21);
            ddlPoints.TabIndex = 0;
             
            grpSegments.Controls.Add(this.ddlSegments);

            grpSegments.Dock = System.Windows.Forms.DockStyle.Left;
            grpSegments.FlatStyle = System.Windows.Forms.FlatStyle.System;
            grpSegments.Location = new System.Drawing.Point(0, 0);
            grpSegments.Name = "grpSegments";
            grpSegments.Size = new System.Drawing.Size(105, 48);
            grpSegments.TabIndex = 29;
            grpSegments.TabStop = false;
            grpSegments.Text = "Segments";
            
            ddlSegments.BackColor = System.Drawing.Color.WhiteSmoke;
            ddlSegments.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            ddlSegments.ItemHeight = 13;
            ddlSegments.Location = new System.Drawing.Point(8, 18);
            ddlSegments.Name = "ddlSegments";
            ddlSegments.Size = new System.Drawing.Size(88, 21);
            ddlSegments.TabIndex = 1;
             
            grpTimeline.Controls.Add(this.alphaSlider);

            grpTimeline.Dock = System.Windows.Forms.DockStyle.Top;
            grpTimeline.FlatStyle = System.Windows.Forms.FlatStyle.System;
            grpTimeline.Location = new System.Drawing.Point(0, 0);
            grpTimeline.Name = "grpTimeline";
            grpTimeline.Size = new System.Drawing.Size(598, 72);
            grpTimeline.TabIndex = 28;
            grpTimeline.TabStop = false;
            grpTimeline.Text = "Timeline";
             
            alphaSlider.Alpha = null;
            alphaSlider.ColorEvents = System.Drawing.Color.Yellow;
            alphaSlider.ColorTicks = System.Drawing.Color.Gray;
            alphaSlider.ColorValue = System.Drawing.Color.Red;            
            alphaSlider.Dock = System.Windows.Forms.DockStyle.Fill;
            alphaSlider.Fraction = 0;
            alphaSlider.FrameCount = 100;
            alphaSlider.IsDirty = false;
            alphaSlider.Location = new System.Drawing.Point(3, 16);
            alphaSlider.Name = "alphaSlider";
            alphaSlider.Size = new System.Drawing.Size(592, 53);
            alphaSlider.TabIndex = 1;
            alphaSlider.HelpTopic = null;
            alphaSlider.Value = 0;
            alphaSlider.XmlElement = null;
             
            canvas.AutoScroll = true;
            canvas.BackColor = System.Drawing.Color.Black;
            canvas.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            canvas.Dock = System.Windows.Forms.DockStyle.Fill;
            canvas.Location = new System.Drawing.Point(1, 1);
            canvas.Name = "canvas";
            canvas.Size = new System.Drawing.Size(598, 378);
            canvas.TabIndex = 2;
            canvas.XmlElement = null;

            this.Controls.Add(canvas);
            this.Controls.Add(panelControls);


            this.DockPadding.All = 1;
            this.Name = "RendererQuick";
            this.Size = new System.Drawing.Size(600, 500);
            panelControls.ResumeLayout(false);
            panelBottom.ResumeLayout(false);
            grpView.ResumeLayout(false);
            grpWorld.ResumeLayout(false);
            numRotationDuration.EndInit();
            grpPoints.ResumeLayout(false);
            grpSegments.ResumeLayout(false);
            grpTimeline.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
		#region Options

		#region cmdViewX_Click
		/// <summary>
		/// The button is enabled only while Rotate is unchecked, so this manual step acts on a view
		/// that is not turning by itself.
		/// </summary>
		private void cmdViewX_Click(object sender, EventArgs e)
		{
			canvas.Engine.IncreaseRotationX();
		}
		#endregion
		#region cmdViewY_Click
		/// <summary>
		/// Follows the same rule as cmdViewX_Click, stepping the rotation about Y instead.
		/// </summary>
		private void cmdViewY_Click(object sender, EventArgs e)
		{
			canvas.Engine.IncreaseRotationY();
		}
		#endregion
		#endregion
    }
}
