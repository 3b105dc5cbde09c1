/*
 * Hosts a frame slider, an event timeline strip, a speed box and two toolbars that together drive
 * an Alpha animation object and edit an EventCollection of frame events. The slider position is
 * the frame index. The Value setter writes it to the TrackBar, to the EditEventsTimeline marker
 * and, as a 0–1 Fraction, to Alpha. Alpha's PlayStateChanged and AlphaChanged events come back
 * through RefreshPlayState to update labels and button states. Setting XmlElement runs
 * LoadFromXml, which finds the enclosing p:dortebex3d element and takes the frame count and events
 * from its Kinematics. Toolbar buttons, context menu items and timeline mouse actions funnel into
 * shared Play/Pause/Stop, frame-step and event methods, and an optional TimeLine is played, paused
 * and stopped after Alpha.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using com.taldaza.Common;
using com.taldaza.Wizard;
using com.taldaza.Wizard.Forms;

namespace com.taldaza.Wizard.Controls {
    /// <summary>
    /// Slider control that drives the animation and edits its events.
    /// </summary>
    public class AlphaSlider : BaseControl, com.taldaza.Wizard.Controls.IControlXml {
        #region Variables ...
        /// <summary>
        /// Starts as Global.Alpha; the Alpha setter replaces it and moves the event handlers over,
        /// and Dispose detaches them.
        /// </summary>
        private Alpha alpha = Global.Alpha;
        /// <summary>
        /// Starts empty so the event methods have a collection before LoadFromXml or the
        /// EventCollection setter installs the one from Kinematics.
        /// </summary>
        private EventCollection _eventCollection = new EventCollection();
        private XmlElement xmlElement;
        /// <summary>
        /// The nearest p:dortebex3d element found by LoadFromXml; event lookup, event editing and
        /// the events form work against it, and it stays null until an XmlElement has been assigned
        /// and loaded.
        /// </summary>
        private XmlElement xmlDortebex3d;
        private string filter = "";
        /// <summary>
        /// Optional second view: when set, Play, Pause and Stop are forwarded to it after Alpha;
        /// when null, only Alpha is driven.
        /// </summary>
        private TimeLine timeline;
        private System.Windows.Forms.TrackBar slider;
        private NumericUpDown numSpeed;
        private Label lblSpeed;
        private EditEventsTimeline editEventsTimeline;
        private Label lblFrame;
        private System.Windows.Forms.ContextMenu menu;
        private System.Windows.Forms.MenuItem mnuEventAdd;
        private System.Windows.Forms.MenuItem mnuEventRemove;
        private System.Windows.Forms.MenuItem mnuEventNext;
        private System.Windows.Forms.MenuItem mnuEventPrevious;
        private System.Windows.Forms.MenuItem menuItem5;
        private System.Windows.Forms.MenuItem mnuEventEdit;
        private System.Windows.Forms.ToolBarButton cmdPlay;
        private System.Windows.Forms.ToolBarButton cmdNext;
        private System.Windows.Forms.ToolBarButton cmdPrevious;
        private System.Windows.Forms.MenuItem mnuEventsClear;
        private System.Windows.Forms.ToolBar toolbar1;
        private System.Windows.Forms.ToolBarButton sep1;
        private System.Windows.Forms.ToolBar toolbar2;
        private System.Windows.Forms.ToolBarButton cmdAddEvent;
        private System.Windows.Forms.ToolBarButton cmdRemoveEvent;
        private System.Windows.Forms.ToolBarButton cmdClearEvents;
        private System.Windows.Forms.ToolBarButton cmdEditEvents;
        private System.Windows.Forms.ToolBarButton cmdStop;
        private System.Windows.Forms.ToolBarButton cmdPreviousFrame;
        private System.Windows.Forms.ToolBarButton cmdNextFrame;
        private System.Windows.Forms.ToolBarButton sep2;
        private System.Windows.Forms.ToolBarButton sep3;
        private Label lblTime;
        private System.Windows.Forms.MenuItem mnuEventSetStart;
        private System.Windows.Forms.MenuItem mnuEventSetFinish;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.MenuItem menuItem4;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem mnuEventSetReference;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Construction ...
        /// <summary>
        /// InitializeComponent must come first, because it creates the toolbars, buttons and speed
        /// box that InitializeControls and the Alpha setter write to.
        /// </summary>
        public AlphaSlider() {
            InitializeComponent();
            InitializeControls();
        }

        /// <summary>
        /// Initializes Controls.
        /// </summary>
        private void InitializeControls() {
            // Both toolbars use the same general image list, so an index from GetGeneralImageIndex
            // is valid for buttons on either toolbar.
            toolbar1.ImageList = Global.IconFactory.GetGeneralImageList();
            toolbar2.ImageList = Global.IconFactory.GetGeneralImageList();
            cmdPlay.ImageIndex = Global.IconFactory.GetGeneralImageIndex("play");
            cmdStop.ImageIndex = Global.IconFactory.GetGeneralImageIndex("stop");
            cmdPrevious.ImageIndex = Global.IconFactory.GetGeneralImageIndex("previous");
            cmdNext.ImageIndex = Global.IconFactory.GetGeneralImageIndex("next");
            cmdPreviousFrame.ImageIndex = Global.IconFactory.GetGeneralImageIndex("previous-frame");
            cmdNextFrame.ImageIndex = Global.IconFactory.GetGeneralImageIndex("next-frame");
            cmdAddEvent.ImageIndex = Global.IconFactory.GetGeneralImageIndex("list-add");
            cmdRemoveEvent.ImageIndex = Global.IconFactory.GetGeneralImageIndex("list-remove");
            cmdClearEvents.ImageIndex = Global.IconFactory.GetGeneralImageIndex("delete");
            cmdEditEvents.ImageIndex = Global.IconFactory.GetGeneralImageIndex("window-new");
            #region Alpha
            // The field already holds Global.Alpha here, so the setter detaches from it, attaches
            // once, and loads the speed box from its RelativeSpeed.
            this.Alpha = Global.Alpha;
            #endregion
        }
        #endregion
        #region Properties ...
        /// <summary>
        /// Gets or sets Alpha.
        /// </summary>
        public Alpha Alpha {
            get { return this.alpha; }
            set {
                // A null Alpha is ignored, so the control keeps its current Alpha and its
                // handlers.
                if (value == null) return;
                if (this.alpha != null) {
                    this.alpha.PlayStateChanged -= new com.taldaza.Wizard.PlayStateChangedEventHandler(this.OnPlayStateChanged);
                    this.alpha.AlphaChanged -= new com.taldaza.Wizard.AlphaChangedEventHandler(this.OnAlphaChanged);
                }
                this.alpha = value;
                // Handlers are removed from the previous Alpha before they are added to the new one.
                this.alpha.PlayStateChanged += new com.taldaza.Wizard.PlayStateChangedEventHandler(this.OnPlayStateChanged);
                this.alpha.AlphaChanged += new com.taldaza.Wizard.AlphaChangedEventHandler(this.OnAlphaChanged);
                // The speed box shows the new Alpha's RelativeSpeed; edits made in the box go back
                // to Alpha through numSpeed_ValueChanged.
                numSpeed.Value = System.Convert.ToDecimal(this.alpha.RelativeSpeed);
            }
        }
        /// <summary>
        /// Gets or sets PlayState.
        /// </summary>
        public com.taldaza.Common.PlayState PlayState {
            // With no Alpha, this reports Stopped.
            get { return this.Alpha == null ? com.taldaza.Common.PlayState.Stopped : this.Alpha.PlayState; }
            set {
                // Setting a play state while there is no Alpha has no effect.
                if (this.Alpha == null) return;
                this.Alpha.PlayState = value;
            }
        }
        /// <summary>
        /// Gets or set EventCollection.
        /// </summary>
        public EventCollection EventCollection {
            get { return this._eventCollection; }
            set {
                // Null is ignored and the previous collection stays in place.
                if (value == null) return;
                this._eventCollection = value;
                // Changes to the collection only repaint the timeline strip, through
                // OnCollectionChanged.
                this._eventCollection.CollectionChanged += new com.taldaza.Wizard.CollectionChangedEventHandler(this.OnCollectionChanged);
                // Slider positions are zero-based frame indices, so 100 frames give Maximum 99 and
                // positions 0 to 99.
                this.slider.Maximum = value.FrameCount - 1;
                this.editEventsTimeline.EventCollection = value;
                // Alpha receives the same frame count as the slider and timeline, and its duration
                // in seconds comes from the collection.
                this.alpha.FrameCount = value.FrameCount;
                this.alpha.DurationInSeconds = value.Duration;
            }
        }
        /// <summary>
        /// Gets or set FrameCount.
        /// </summary>
        public int FrameCount {
            // Reports 0 when there is no collection.
            get { return this.EventCollection == null ? 0 : this.EventCollection.FrameCount; }
            set {
                if (this.EventCollection == null) return;
                // The new count goes to the collection, the slider range, the timeline strip and
                // Alpha, in that order. The slider's Maximum is again the count minus one.
                this.EventCollection.FrameCount = value;
                this.slider.Maximum = value - 1;
                this.editEventsTimeline.FrameCount = value;
                if (this.alpha != null) this.alpha.FrameCount = value;
            }
        }
        /// <summary>
        /// Gets or set Duration.
        /// </summary>
        public double Duration {
            get { return this.EventCollection == null ? 0 : this.EventCollection.Duration; }
            set {
                // Duration is kept in the collection and in Alpha's DurationInSeconds; the slider
                // itself works only in frames.
                if (this.EventCollection != null) this.EventCollection.Duration = value;
                if (this.alpha != null) this.alpha.DurationInSeconds = value;
            }
        }
        /// <summary>
        /// Gets or set Fraction.
        /// </summary>
        public double Fraction {
            get {
                // This is the slider position as a share of its range. Minimum is not set in this
                // control and stays at the TrackBar default of 0. With Maximum 99, position 33
                // gives 33 / 99 = 0.333.
                return (double)this.Value / (this.slider.Maximum - this.slider.Minimum);
            }
            set {
                // Values outside 0.0 to 1.0 raise an ArithmeticException instead of being clamped.
                if ((value < 0) | (value > 1)) {
                    throw new System.ArithmeticException(string.Format("Slider value of {0} is not between 0.0 and 1.0", value));
                }
                // The cast truncates toward zero. For example, 0.5 over a range of 99 gives 49.5
                // and so position 49, and the Value setter then sends 49 / 99 back to Alpha.
                this.Value = (int)(value * (this.slider.Maximum - this.slider.Minimum));
            }
        }
        /// <summary>
        /// Gets or sets the value of slider.
        /// </summary>
        public int Value {
            get { return this.slider.Value; }
            set {
                // TrackBar.Value throws ArgumentOutOfRangeException outside Minimum to Maximum,
                // which is why the frame-step methods check the bounds before changing Value.
                this.slider.Value = value;
                // This setter moves the slider, the timeline marker and Alpha together.
                // slider_Scroll repeats the last two steps by hand because there the TrackBar has
                // already moved.
                this.editEventsTimeline.Value = value;
                // Alpha receives the 0–1 Fraction, not the frame number.
                if (this.Alpha != null) this.Alpha.Value = this.Fraction;
            }
        }
        /// <summary>
        /// Gets or sets XmlElement.
        /// </summary>
        public System.Xml.XmlElement XmlElement {
            get { return this.xmlElement; }
            set {
                if (value == null) return;
                // Assigning an element reloads the frame count and events from the XML, then
                // repaints this control and its children.
                this.xmlElement = value;
                LoadFromXml();
                Invalidate(true);
            }
        }
        public string Filter {
            get { return this.filter; }
            set { this.filter = value; }
        }
        /// <summary>
        /// Gets or sets TimeLine control.
        /// </summary>
        public TimeLine TimeLine {
            get { return this.timeline; }
            set { this.timeline = value; }
        }
        /// <summary>
        /// Gets or set ColorEvents.
        /// </summary>
        public System.Drawing.Color ColorEvents {
            get { return this.editEventsTimeline.ColorEvents; }
            set { this.editEventsTimeline.ColorEvents = value; }
        }
        /// <summary>
        /// Gets or set ColorTicks.
        /// </summary>
        public System.Drawing.Color ColorTicks {
            get { return this.editEventsTimeline.ColorTicks; }
            set { this.editEventsTimeline.ColorTicks = value; }
        }
        /// <summary>
        /// Gets or set ColorValue.
        /// </summary>
        public System.Drawing.Color ColorValue {
            get { return this.editEventsTimeline.ColorValue; }
            set { this.editEventsTimeline.ColorValue = value; }
        }
        /// <summary>
        /// Gets or set value indicating whether to show velocity.
        /// </summary>
        public bool ShowVelocity {
            get { return this.numSpeed.Visible; }
            set {
                this.numSpeed.Visible = value;
                this.lblSpeed.Visible = value;
            }
        }
        /// <summary>
        /// Gets if the alpha is playing.
        /// </summary>
        public bool IsPlaying {
            get { return Alpha.IsPlaying; }
        }
        /// <summary>
        /// Gets if the alpha is paused.
        /// </summary>
        public bool IsPaused {
            get { return Alpha.IsPaused; }
        }
        /// <summary>
        /// Gets if the alpha is stopped.
        /// </summary>
        public bool IsStopped {
            get { return Alpha.IsStopped; }
        }
        #endregion
        #region Controller ...
        /// <summary>
        /// Loads controls with current data.
        /// </summary>
        public void LoadFromXml() {
            // With no element, nothing is loaded and the previous state stays.
            if (this.XmlElement == null) return;
            // Finds the nearest p:dortebex3d element at or above the given element. Event lookups and
            // the events form work against that element.
            string xpath = "ancestor-or-self::p:dortebex3d";
            this.xmlDortebex3d = com.taldaza.Common.XmlProcessor.SelectSingleElement(this.XmlElement, xpath);
            // If the dortebex3d element yields no Kinematics, the method stops here. xmlDortebex3d
            // is already updated, while the old frame count and events are left in place.
            Kinematics kinematics = Kinematics.GetKinematics(this.XmlDortebex3d);
            if (kinematics == null) return;
            // FrameCount is assigned while the old collection is still installed, so it is written
            // into that collection. The EventCollection assignment that follows then sets the
            // slider range and Alpha from the new collection's own FrameCount and Duration.
            this.FrameCount = kinematics.FrameCount;
            this.EventCollection = kinematics.EventCollection;
        }
        /// <summary>
        /// Saves controls to Xml.
        /// </summary>
        public void SaveToXml() { }
        public System.Xml.XmlElement XmlDortebex3d {
            get { return this.xmlDortebex3d; }
        }
        /// <summary>
        /// Plays or pauses the animation.
        /// </summary>
        private void PlayPause() {
            // Toggles on IsPlaying: a paused or stopped animation starts playing, and a playing
            // one pauses.
            if (this.IsPlaying) {
                this.Pause();
            }
            else {
                this.Play();
            }
        }
        /// <summary>
        /// Plays the animation starting at the current frame.
        /// </summary>
        public void Play() {
            // Calling Play while already playing does nothing, so neither Alpha nor TimeLine is
            // told to play again.
            if (this.IsPlaying) return;
            this.alpha.Play();
            if (this.timeline != null) this.timeline.Play();
        }
        /// <summary>
        /// Pauses the animation.
        /// </summary>
        public void Pause() {
            // Returns early only when paused; from the stopped state it still calls alpha.Pause
            // and resyncs the slider.
            if (this.IsPaused) return;
            // For example, alpha.Value 0.5 over positions 0 to 99 puts the slider on 49, and the
            // Fraction setter then moves Alpha to 49 / 99, about 0.495.
            this.alpha.Pause();
            // The slider takes the frame that was played to through Fraction, so it shows where
            // the animation stands and the frame steps go on from there.
            this.Fraction = this.alpha.Value;
            if (this.timeline != null) this.timeline.Pause();
        }
        /// <summary>
        /// Resets the animation to the start and stops.
        /// </summary>
        public void Stop() {
            // Stop in an already stopped state does nothing, so it does not move the slider back
            // to 0.
            if (this.IsStopped) return;
            // Resetting Value first moves the slider, the timeline marker and Alpha to 0 before
            // Alpha and the TimeLine are stopped.
            this.Value = 0;
            this.alpha.Stop();
            if (this.timeline != null) this.timeline.Stop();
        }
        /// <summary>
        /// Moves the slider to the previous frame.
        /// </summary>
        public void PreviousFrame() {
            // Pausing first ends playback and moves the slider to Alpha's current position, so the
            // step is taken from where the animation stands.
            this.Pause();
            // The bound check keeps Value inside the TrackBar range; at frame 0 the slider stays
            // put.
            if (this.Value > 0) Value--;
        }
        /// <summary>
        /// Moves the slider to the next frame.
        /// </summary>
        public void NextFrame() {
            this.Pause();
            // With 100 frames the last position is 99, so the step is skipped there.
            if (this.Value < FrameCount - 1) Value++;
        }
        /// <summary>
        /// Moves the slider to the previous event.
        /// </summary>
        public void PreviousEvent() {
            this.PreviousEvent(this.Value);
        }
        public void PreviousEvent(int frame) {
            // EventCollection.Previous decides which event is earlier; a null result sends the
            // slider to frame 0.
            Event evt = this.EventCollection.Previous(frame);
            if (evt != null) {
                this.Value = evt.Frame;
            }
            else {
                this.Value = 0;
            }
        }
        /// <summary>
        /// Moves the slider to the next event.
        /// </summary>
        public void NextEvent() {
            this.NextEvent(this.Value);
        }
        public void NextEvent(int frame) {
            // A null result from Next sends the slider to the last frame, for example 99 for 100
            // frames.
            Event evt = this.EventCollection.Next(frame);
            if (evt != null) {
                this.Value = evt.Frame;
            }
            else {
                this.Value = this.FrameCount - 1;
            }
        }
        /// <summary>
        /// Adds or edits an event at the current frame.
        /// </summary>
        public void AddEditEvent() {
            this.AddEditEvent(this.Value);
        }
        public void AddEditEvent(int frame) {
            // Whether an event exists is tested in the XML under XmlDortebex3d, while adding goes
            // through EventCollection.
            if (Event.Exists(this.XmlDortebex3d, frame)) {
                this.EditEvent();
            }
            else {
                this.AddEvent();
            }
        }
        /// <summary>
        /// Edits an event at the current frame.
        /// </summary>
        public void EditEvent() {
            this.EditEvent(this.Value);
        }

        public void EditEvent(int frame) {
            // Event.Find looks the frame up in the XML; for a frame with no event element, the
            // call has no effect.
            XmlElement eventElement = Event.Find(this.XmlDortebex3d, frame);
            if (eventElement == null) return;
            ControlManager.EditElement(eventElement);
        }
        public void EditEvents() {
            // Each call builds a new FormEvents over the same dortebex3d element.
            Global.ShowForm(new FormEvents(this.XmlDortebex3d));
        }
        public void AddEvent() {
            this.AddEvent(this.Value);
        }
        public void AddEvent(int frame) {
            // Add and Remove go straight to EventCollection; any CollectionChanged it raises
            // repaints the timeline strip.
            this.EventCollection.Add(frame);
        }
        public void RemoveEvent() {
            this.RemoveEvent(this.Value);
        }
        public void RemoveEvent(int frame) {
            this.EventCollection.Remove(frame);
        }
        private void ClearEvents() {
            this.EventCollection.Clear();
        }
        private void SetStart() {
            // Start, Finish and Reference each take the current slider position as their frame.
            this.EventCollection.FirstFrame = this.Value;
        }
        private void SetFinish() {
            this.EventCollection.LastFrame = this.Value;
        }
        private void SetReference() {
            this.EventCollection.SetEventReference(this.Value);
        }
        #endregion
        #region View ...
        /// <summary>
        /// Refreshes the controls for play state.
        /// </summary>
        private void RefreshPlayState() {
            // Value is zero-based and FrameCount is a count, so the last of 100 frames shows as
            // Frame 99/100.
            this.lblFrame.Text = string.Format("Frame {0}/{1}", this.Value, this.FrameCount);
            if (this.Alpha != null) {
                this.lblTime.Text = string.Format("Time {0}", this.Alpha.Time);
            }
            #region Play Pause toggle
            // Paused and stopped both show the Play icon and any other state shows Pause, so one
            // button serves both actions through PlayPause.
            if (this.IsPaused | this.IsStopped) {
                this.cmdPlay.ImageIndex = Global.IconFactory.GetGeneralImageIndex("play");
                this.cmdPlay.ToolTipText = "Play animation";
            }
            else {
                this.cmdPlay.ImageIndex = Global.IconFactory.GetGeneralImageIndex("pause");
                this.cmdPlay.ToolTipText = "Pause animation";
            }
            #endregion
            this.cmdStop.Enabled = !this.IsStopped;
            // While playing, the whole event toolbar is disabled, so events cannot be added,
            // removed or cleared from it during playback.
            this.toolbar2.Enabled = !this.IsPlaying;
            // Navigation buttons are also disabled at the ends of the range. For example, at
            // position 99 of 100 frames, Next and Next frame are off.
            this.cmdNext.Enabled = !this.IsPlaying & this.Value < this.FrameCount - 1;
            this.cmdNextFrame.Enabled = !this.IsPlaying & this.Value < this.FrameCount - 1;
            this.cmdPrevious.Enabled = !this.IsPlaying & this.Value > 0;
            this.cmdPreviousFrame.Enabled = !this.IsPlaying & this.Value > 0;
            // The tooltips name the frame that the add/edit and remove buttons will act on.
            this.cmdAddEvent.ToolTipText = string.Format("Add/edit event at frame {0}", this.Value);
            this.cmdRemoveEvent.ToolTipText = string.Format("Remove event at frame {0}", this.Value);
        }
        #endregion
        #region Windows Form Designer generated code
        /// <summary>
        /// Besides disposing the designer components, this detaches from Alpha. Alpha starts as
        /// Global.Alpha, and its handlers would otherwise keep a reference to this control and keep
        /// calling RefreshPlayState on it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && (this.alpha != null))
            {
                this.alpha.PlayStateChanged -= new com.taldaza.Wizard.PlayStateChangedEventHandler(this.OnPlayStateChanged);
                this.alpha.AlphaChanged -= new com.taldaza.Wizard.AlphaChangedEventHandler(this.OnAlphaChanged);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the child controls and wires them up. The TrackBar's Scroll goes to
        /// slider_Scroll, and both toolbars share toolbar_ButtonClick. The timeline's MouseDown and
        /// DoubleClick go to their handlers. The context menu is attached to the slider and is also
        /// shown from the timeline. The speed box allows two decimal places up to a maximum of 5.
        /// </summary>
        private void InitializeComponent()
        {
            this.slider = new System.Windows.Forms.TrackBar();
            this.menu = new System.Windows.Forms.ContextMenu();
            this.mnuEventNext = new System.Windows.Forms.MenuItem();
            this.mnuEventPrevious = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.mnuEventSetStart = new System.Windows.Forms.MenuItem();
            this.mnuEventSetFinish = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.mnuEventSetReference = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.mnuEventAdd = new System.Windows.Forms.MenuItem();
            this.mnuEventEdit = new System.Windows.Forms.MenuItem();
            this.mnuEventRemove = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.mnuEventsClear = new System.Windows.Forms.MenuItem();
            this.numSpeed = new NumericUpDown();
            this.lblSpeed = new Label();
            this.editEventsTimeline = new EditEventsTimeline();
            this.lblFrame = new Label();
            this.toolbar1 = new System.Windows.Forms.ToolBar();
            this.cmdPlay = new System.Windows.Forms.ToolBarButton();
            this.cmdStop = new System.Windows.Forms.ToolBarButton();
            this.sep1 = new System.Windows.Forms.ToolBarButton();
            this.cmdPrevious = new System.Windows.Forms.ToolBarButton();
            this.cmdNext = new System.Windows.Forms.ToolBarButton();
            this.sep2 = new System.Windows.Forms.ToolBarButton();
            this.cmdPreviousFrame = new System.Windows.Forms.ToolBarButton();
            this.cmdNextFrame = new System.Windows.Forms.ToolBarButton();
            this.toolbar2 = new System.Windows.Forms.ToolBar();
            this.cmdAddEvent = new System.Windows.Forms.ToolBarButton();
            this.cmdRemoveEvent = new System.Windows.Forms.ToolBarButton();
            this.sep3 = new System.Windows.Forms.ToolBarButton();
            this.cmdClearEvents = new System.Windows.Forms.ToolBarButton();
            this.cmdEditEvents = new System.Windows.Forms.ToolBarButton();
            this.lblTime = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.slider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSpeed)).BeginInit();
            this.SuspendLayout();
            // 
            // slider
            // 
            this.slider.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Top) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.slider.ContextMenu = this.menu;
            this.slider.LargeChange = 10;
            this.slider.Location = new System.Drawing.Point(0, 0);
            this.slider.Name = "slider";
            this.slider.Size = new System.Drawing.Size(332, 45);
            this.slider.TabIndex = 0;
            this.slider.TickStyle = System.Windows.Forms.TickStyle.None;
            this.slider.Scroll += new System.EventHandler(this.slider_Scroll);
            // 
            // menu
            // 
            this.menu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                 this.mnuEventNext,
                                                                                 this.mnuEventPrevious,
                                                                                 this.menuItem5,
                                                                                 this.menuItem4,
                                                                                 this.menuItem2,
                                                                                 this.menuItem3,
                                                                                 this.mnuEventsClear});
            // 
            // mnuEventNext
            // 
            this.mnuEventNext.Index = 0;
            this.mnuEventNext.Text = "Next";
            this.mnuEventNext.Click += new System.EventHandler(this.mnuEventNext_Click);
            // 
            // mnuEventPrevious
            // 
            this.mnuEventPrevious.Index = 1;
            this.mnuEventPrevious.Text = "Previous";
            this.mnuEventPrevious.Click += new System.EventHandler(this.mnuEventPrevious_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 2;
            this.menuItem5.Text = "-";
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 3;
            this.menuItem4.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                      this.mnuEventSetStart,
                                                                                      this.mnuEventSetFinish,
                                                                                      this.menuItem1,
                                                                                      this.mnuEventSetReference});
            this.menuItem4.Text = "Set";
            // 
            // mnuEventSetStart
            // 
            this.mnuEventSetStart.Index = 0;
            this.mnuEventSetStart.Text = "Start";
            this.mnuEventSetStart.Click += new System.EventHandler(this.mnuEventSetStart_Click);
            // 
            // mnuEventSetFinish
            // 
            this.mnuEventSetFinish.Index = 1;
            this.mnuEventSetFinish.Text = "Finish";
            this.mnuEventSetFinish.Click += new System.EventHandler(this.mnuEventSetFinish_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 2;
            this.menuItem1.Text = "-";
            // 
            // mnuEventSetReference
            // 
            this.mnuEventSetReference.Index = 3;
            this.mnuEventSetReference.Text = "Reference";
            this.mnuEventSetReference.Click += new System.EventHandler(this.mnuEventSetReference_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 4;
            this.menuItem2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                      this.mnuEventAdd,
                                                                                      this.mnuEventEdit,
                                                                                      this.mnuEventRemove});
            this.menuItem2.Text = "Events";
            // 
            // mnuEventAdd
            // 
            this.mnuEventAdd.DefaultItem = true;
            this.mnuEventAdd.Index = 0;
            this.mnuEventAdd.Text = "Add";
            this.mnuEventAdd.Click += new System.EventHandler(this.mnuEventAdd_Click);
            // 
            // mnuEventEdit
            // 
            this.mnuEventEdit.Index = 1;
            this.mnuEventEdit.Text = "Edit...";
            this.mnuEventEdit.Click += new System.EventHandler(this.mnuEventEdit_Click);
            // 
            // mnuEventRemove
            // 
            this.mnuEventRemove.Index = 2;
            this.mnuEventRemove.Text = "Remove";
            this.mnuEventRemove.Click += new System.EventHandler(this.mnuEventRemove_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 5;
            this.menuItem3.Text = "-";
            // 
            // mnuEventsClear
            // 
            this.mnuEventsClear.Index = 6;
            this.mnuEventsClear.Text = "Reset";
            this.mnuEventsClear.Click += new System.EventHandler(this.mnuEventsClear_Click);
            // 
            // numSpeed
            // 
            this.numSpeed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.numSpeed.BackColor = System.Drawing.Color.WhiteSmoke;
            this.numSpeed.DecimalPlaces = 2;
            this.numSpeed.Increment = new System.Decimal(new int[] {
                                                                       1,
                                                                       0,
                                                                       0,
                                                                       131072});
            this.numSpeed.Location = new System.Drawing.Point(456, 28);
            this.numSpeed.Maximum = new System.Decimal(new int[] {
                                                                     5,
                                                                     0,
                                                                     0,
                                                                     0});
            this.numSpeed.Name = "numSpeed";
            this.numSpeed.Size = new System.Drawing.Size(44, 20);
            this.numSpeed.TabIndex = 3;
            this.numSpeed.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numSpeed.Value = new System.Decimal(new int[] {
                                                                   2,
                                                                   0,
                                                                   0,
                                                                   65536});
            this.numSpeed.ValueDouble = 0.2;
            this.numSpeed.ValueInt32 = 0;
            this.numSpeed.ValueSingle = 0.2F;
            this.numSpeed.ValueChanged += new System.EventHandler(this.numSpeed_ValueChanged);
            // 
            // lblSpeed
            // 
            this.lblSpeed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSpeed.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblSpeed.Location = new System.Drawing.Point(436, 30);
            this.lblSpeed.Name = "lblSpeed";
            this.lblSpeed.Size = new System.Drawing.Size(24, 14);
            this.lblSpeed.TabIndex = 2;
            this.lblSpeed.Text = "Vel";
            // 
            // editEventsTimeline
            // 
            this.editEventsTimeline.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Top) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.editEventsTimeline.ColorEvents = System.Drawing.Color.Gray;
            this.editEventsTimeline.ColorRange = System.Drawing.Color.Red;
            this.editEventsTimeline.ColorTicks = System.Drawing.Color.Gray;
            this.editEventsTimeline.ColorValue = System.Drawing.Color.Red;
            this.editEventsTimeline.EventCollection = null;
            this.editEventsTimeline.FrameCount = 100;
            this.editEventsTimeline.HelpTopic = null;
            this.editEventsTimeline.IsDirty = false;
            this.editEventsTimeline.Location = new System.Drawing.Point(9, 23);
            this.editEventsTimeline.Margin = 4;
            this.editEventsTimeline.Name = "editEventsTimeline";
            this.editEventsTimeline.ShowGradient = false;
            this.editEventsTimeline.Size = new System.Drawing.Size(314, 16);
            this.editEventsTimeline.TabIndex = 1;
            this.editEventsTimeline.Value = 0;
            this.editEventsTimeline.DoubleClick += new System.EventHandler(this.editEventsTimeline_DoubleClick);
            this.editEventsTimeline.MouseDown += new System.Windows.Forms.MouseEventHandler(this.editEventsTimeline_MouseDown);
            // 
            // lblFrame
            // 
            this.lblFrame.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblFrame.BackColor = System.Drawing.Color.Transparent;
            this.lblFrame.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblFrame.Location = new System.Drawing.Point(6, 38);
            this.lblFrame.Name = "lblFrame";
            this.lblFrame.Size = new System.Drawing.Size(146, 12);
            this.lblFrame.TabIndex = 5;
            this.lblFrame.Text = "Frame";
            // 
            // toolbar1
            // 
            this.toolbar1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.toolbar1.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.toolbar1.AutoSize = false;
            this.toolbar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
                                                                                        this.cmdPlay,
                                                                                        this.cmdStop,
                                                                                        this.sep1,
                                                                                        this.cmdPrevious,
                                                                                        this.cmdNext,
                                                                                        this.sep2,
                                                                                        this.cmdPreviousFrame,
                                                                                        this.cmdNextFrame});
            this.toolbar1.ButtonSize = new System.Drawing.Size(36, 36);
            this.toolbar1.Divider = false;
            this.toolbar1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolbar1.DropDownArrows = true;
            this.toolbar1.Location = new System.Drawing.Point(328, 0);
            this.toolbar1.Name = "toolbar1";
            this.toolbar1.ShowToolTips = true;
            this.toolbar1.Size = new System.Drawing.Size(164, 26);
            this.toolbar1.TabIndex = 8;
            this.toolbar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolbar_ButtonClick);
            // 
            // sep1
            // 
            this.sep1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // cmdPrevious
            // 
            this.cmdPrevious.ToolTipText = "Go to previous event";
            // 
            // cmdNext
            // 
            this.cmdNext.ToolTipText = "Go to next event";
            // 
            // sep2
            // 
            this.sep2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // cmdPreviousFrame
            // 
            this.cmdPreviousFrame.ToolTipText = "Go to previous frame";
            // 
            // cmdNextFrame
            // 
            this.cmdNextFrame.ToolTipText = "Go to next frame";
            // 
            // toolbar2
            // 
            this.toolbar2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.toolbar2.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.toolbar2.AutoSize = false;
            this.toolbar2.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
                                                                                        this.cmdAddEvent,
                                                                                        this.cmdRemoveEvent,
                                                                                        this.sep3,
                                                                                        this.cmdClearEvents,
                                                                                        this.cmdEditEvents});
            this.toolbar2.ButtonSize = new System.Drawing.Size(36, 36);
            this.toolbar2.Divider = false;
            this.toolbar2.Dock = System.Windows.Forms.DockStyle.None;
            this.toolbar2.DropDownArrows = true;
            this.toolbar2.Location = new System.Drawing.Point(328, 26);
            this.toolbar2.Name = "toolbar2";
            this.toolbar2.ShowToolTips = true;
            this.toolbar2.Size = new System.Drawing.Size(100, 26);
            this.toolbar2.TabIndex = 9;
            this.toolbar2.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolbar_ButtonClick);
            // 
            // sep3
            // 
            this.sep3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // cmdClearEvents
            // 
            this.cmdClearEvents.ToolTipText = "Clear all events";
            // 
            // cmdEditEvents
            // 
            this.cmdEditEvents.Enabled = false;
            this.cmdEditEvents.ToolTipText = "Open events in new window";
            // 
            // lblTime
            // 
            this.lblTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTime.BackColor = System.Drawing.Color.Transparent;
            this.lblTime.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblTime.Location = new System.Drawing.Point(200, 38);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(120, 12);
            this.lblTime.TabIndex = 10;
            this.lblTime.Text = "Time";
            this.lblTime.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // AlphaSlider
            // 
            this.Controls.Add(this.lblTime);
            this.Controls.Add(this.editEventsTimeline);
            this.Controls.Add(this.toolbar2);
            this.Controls.Add(this.numSpeed);
            this.Controls.Add(this.toolbar1);
            this.Controls.Add(this.lblFrame);
            this.Controls.Add(this.lblSpeed);
            this.Controls.Add(this.slider);
            this.Name = "AlphaSlider";
            this.Size = new System.Drawing.Size(500, 52);
            ((System.ComponentModel.ISupportInitialize)(this.slider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSpeed)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// Raised when the slider is scrolled.
        /// </summary>
        private void slider_Scroll(object sender, System.EventArgs e) {
            // The TrackBar has already moved on scroll, so the timeline marker and Alpha follow
            // its new position.
            this.editEventsTimeline.Value = this.slider.Value;
            // Alpha receives the new position as a 0–1 share; for example, position 25 of 0 to 99
            // gives about 0.253.
            alpha.Value = this.Fraction;
        }
        /// <summary>
        /// Raised when the numSpeed value is changed.
        /// </summary>
        private void numSpeed_ValueChanged(object sender, System.EventArgs e) {
            if (this.alpha == null) return;
            // The decimal from the box becomes Alpha's RelativeSpeed; with no Alpha, the change is
            // dropped.
            this.alpha.RelativeSpeed = System.Convert.ToDouble(this.numSpeed.Value);
        }
        /// <summary>
        /// Raised when the Alpha state is changed.
        /// </summary>
        private void OnAlphaChanged(object sender, AlphaEventArgs e) {
            // Any change reported by Alpha refreshes the frame and time labels and the button
            // states.
            this.RefreshPlayState();
        }
        /// <summary>
        /// Raised when the Alpha play state is changed.
        /// </summary>
        private void OnPlayStateChanged(object sender, com.taldaza.Common.PlayStateEventArgs e) {
            // Play-state changes drive the Play/Pause icon and which toolbars and buttons are
            // enabled.
            this.RefreshPlayState();
        }
        /// <summary>
        /// Raised when the EventCollection changes.
        /// </summary>
        protected void OnCollectionChanged(object sender, CollectionEventArgs e) {
            // Only the timeline strip is redrawn; collection changes do not touch the slider
            // range.
            this.editEventsTimeline.Invalidate();
        }
        /// <summary>
        /// Raised when a mouse button is pressed in the timeline.
        /// </summary>
        private void editEventsTimeline_MouseDown(object sender, MouseEventArgs e) {
            // Every mouse button first moves Value to the clicked frame. A right click therefore
            // also moves the slider, the marker and Alpha before the menu opens.
            this.Value = this.editEventsTimeline.XToFrame(new Point(e.X, e.Y));
            if (e.Button == System.Windows.Forms.MouseButtons.Right) {
                // Menu items are enabled for the frame just clicked: Add only where no event
                // exists there, Edit and Remove only where one does.
                bool eventExists = Event.Exists(this.XmlDortebex3d, this.Value);
                this.mnuEventPrevious.Enabled = this.Value > 0;
                this.mnuEventNext.Enabled = this.Value < this.FrameCount - 1;
                this.mnuEventAdd.Enabled = !eventExists;
                this.mnuEventEdit.Enabled = eventExists;
                this.mnuEventRemove.Enabled = eventExists;
                // The menu opens at the click point in timeline coordinates; it is the same menu
                // that is set as the slider's ContextMenu.
                this.menu.Show(this.editEventsTimeline, new Point(e.X, e.Y));
            }
        }
        private void editEventsTimeline_DoubleClick(object sender, System.EventArgs e) {
            // The MouseDown of the same click has already moved Value to the clicked frame, so the
            // add or edit happens at that frame.
            this.AddEditEvent();
        }
        /// <summary>
        /// Raised when the toolbar button is clicked.
        /// </summary>
        private void toolbar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e) {
            // Both toolbars raise this handler; each check compares against one button object, so
            // only the pressed button's action runs.
            if (e.Button == this.cmdPlay) this.PlayPause();
            if (e.Button == this.cmdStop) this.Stop();
            if (e.Button == this.cmdPrevious) this.PreviousEvent();
            if (e.Button == this.cmdNext) this.NextEvent();
            if (e.Button == this.cmdPreviousFrame) this.PreviousFrame();
            if (e.Button == this.cmdNextFrame) this.NextFrame();
            if (e.Button == this.cmdAddEvent) this.AddEditEvent();
            if (e.Button == this.cmdRemoveEvent) this.RemoveEvent();
            if (e.Button == this.cmdClearEvents) this.ClearEvents();
            if (e.Button == this.cmdEditEvents) this.EditEvents();
        }
        #region Menu ...
        /// <summary>
        /// Raised when the mnuEventNext button is clicked.
        /// </summary>
        private void mnuEventNext_Click(object sender, System.EventArgs e) {
            // Menu actions use the current Value, which a right click on the timeline has already
            // set to the clicked frame.
            this.NextEvent();
        }
        /// <summary>
        /// Raised when the mnuEventPrevious button is clicked.
        /// </summary>
        private void mnuEventPrevious_Click(object sender, System.EventArgs e) {
            this.PreviousEvent();
        }
        /// <summary>
        /// Raised when the mnuEventAdd button is clicked.
        /// </summary>
        private void mnuEventAdd_Click(object sender, System.EventArgs e) {
            // Add is the menu's default item and is enabled only when the clicked frame has no
            // event.
            this.AddEvent();
        }
        /// <summary>
        /// Raised when the mnuEventEdit button is clicked.
        /// </summary>
        private void mnuEventEdit_Click(object sender, System.EventArgs e) {
            this.EditEvent();
        }
        /// <summary>
        /// Raised when the mnuEventRemove button is clicked.
        /// </summary>
        private void mnuEventRemove_Click(object sender, System.EventArgs e) {
            this.RemoveEvent();
        }
        /// <summary>
        /// Raised when the mnuEventsClear button is clicked.
        /// </summary>
        private void mnuEventsClear_Click(object sender, System.EventArgs e) {
            // The Reset item clears every event through ClearEvents.
            this.ClearEvents();
        }
        /// <summary>
        /// Raised when the mnuEventSetStart button is clicked.
        /// </summary>
        private void mnuEventSetStart_Click(object sender, System.EventArgs e) {
            // Set > Start makes the current slider position the collection's FirstFrame.
            this.SetStart();
        }
        /// <summary>
        /// Raised when the mnuEventSetFinish button is clicked.
        /// </summary>
        private void mnuEventSetFinish_Click(object sender, System.EventArgs e) {
            // Set > Finish makes the current slider position the collection's LastFrame.
            this.SetFinish();
        }
        /// <summary>
        /// Raised when the mnuEventSetReference button is clicked.
        /// </summary>
        private void mnuEventSetReference_Click(object sender, System.EventArgs e) {
            // Set > Reference passes the current slider position to SetEventReference.
            this.SetReference();
        }
        #endregion
    }
}
