/*
 * Lets the user pick an EventSource and act on an assigned EventCollection from a toolbar. The
 * dropdown starts at Spread. On Load and on every selection change, SetState shows or hides the
 * panel that holds the count and the toolbar. Toolbar clicks are routed by button identity either
 * to AddEvents, which reads the count and calls the collection method matching the selected
 * source, or to the start, reference and finish setters. EventCollection has to be assigned before
 * any toolbar action is used.
 */
namespace com.taldaza.Wizard.Controls { using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;


using com.taldaza;
using com.taldaza.Common;

public class EditEventSource : BaseControl
{
    /// <summary>
    /// Collection that every toolbar action works on; it stays null until a non-null value is
    /// assigned through EventCollection.
    /// </summary>
    private EventCollection _eventCollection;

    #region Controls

    private DropDownListEnum    ddlEventSource;
    private Label               lblEventSource;

    private ToolBar             toolbar;
    private ToolBarButton		cmdAddEvents;
    private ToolBarButton		separator;
    private ToolBarButton		cmdSetStart;
    private ToolBarButton		cmdSetReference;
    private ToolBarButton		cmdSetFinish;

    private Label               lblCount;
    private NumericUpDown       numCount;

    private Label               lblCreateEvents;
    private Panel               panelCreate;

    #endregion

    #region Properties
    
    public EventCollection EventCollection
    {
        get
        {
            return _eventCollection;
        }
        set
        {
            // A null assignment is ignored, so the previous collection and its CollectionChanged
            // subscription stay in place.
            if (value == null)
                return;

            _eventCollection = value;
            value.CollectionChanged += new CollectionChangedEventHandler(OnCollectionChanged);
        }
    }

    #endregion
    

    #region Members

    private System.ComponentModel.IContainer components = null;

    #endregion

    #region Constructors

    /// <summary>
    /// Default Constructor
    /// </summary>
	public EditEventSource()
	{
		InitializeComponent();
        InitializeControls();
    }

    private void InitializeControls()
    {
        // The designer leaves Type null, so it is set here, before SetValue picks the starting
        // source, Spread.
        ddlEventSource.Type = typeof(EventSource);
        ddlEventSource.SetValue(EventSource.Spread);
        ddlEventSource.SelectedIndexChanged += new EventHandler(ddlEventSource_SelectedIndexChanged);

        // The image list is attached before the indices are set, because each ImageIndex is a
        // position in that list, looked up here by key name.
        toolbar.ImageList = Global.IconFactory.GetGeneralImageList();
        cmdAddEvents.ImageIndex = Global.IconFactory.GetGeneralImageIndex("event");
        cmdSetStart.ImageIndex = Global.IconFactory.GetGeneralImageIndex("event-start");
        cmdSetReference.ImageIndex = Global.IconFactory.GetGeneralImageIndex("event-reference");
        cmdSetFinish.ImageIndex = Global.IconFactory.GetGeneralImageIndex("event-finish");
    }

    #endregion

    #region State

    /// <summary>
    /// Hides the creation panel, which holds the count and the toolbar, for Manual and Clue
    /// sources. If the cast throws, for example when nothing is selected, the panel stays visible.
    /// </summary>
    private void SetState()
    {
        bool visible = true;

        try 
        {
            if ((EventSource)ddlEventSource.SelectedValue == EventSource.Manual)
                visible = false;

            if ((EventSource)ddlEventSource.SelectedValue == EventSource.Clue)
                visible = false;
        } 
        catch
        {}

        panelCreate.Visible = visible;
    }
 
    #endregion

    #region Event Management

    /// <summary>
    /// Throws if no collection has been assigned. The count comes from numCount, whose minimum is 1
    /// and default is 5. At most one branch matches. Clue ignores the count, and Manual adds
    /// nothing.
    /// </summary>
    private void AddEvents()
    {
        if (EventCollection == null)
            throw new ArgumentNullException("EventCollection not available");

        int count = numCount.ValueInt32;

        if ((EventSource)ddlEventSource.SelectedValue == EventSource.Random)
            EventCollection.AddEventsRandom(count);

        if ((EventSource)ddlEventSource.SelectedValue == EventSource.Repeat)
            EventCollection.AddEventsRepeat(count);

        if ((EventSource)ddlEventSource.SelectedValue == EventSource.Spread)
            EventCollection.AddEventsSpread(count);

        if ((EventSource)ddlEventSource.SelectedValue == EventSource.Clue)
            EventCollection.AddEventsClue(null);
    }

    /// <summary>
    /// Unlike AddEvents there is no null check, so this relies on EventCollection having been
    /// assigned; the same holds for the finish and reference setters below.
    /// </summary>
    private void SetEventStart()
    {
        EventCollection.SetEventStart();
    }

    private void SetEventFinish()
    {
        EventCollection.SetEventFinish();
    }

    private void SetEventReference()
    {
        EventCollection.SetEventReference();
    }
    
    #endregion


    #region Dispose

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        
        base.Dispose(disposing);
    }

    #endregion

    #region Windows Generated Code
	
    /// <summary>
    /// panelCreate holds the count, both of its labels and the toolbar, so SetState can hide or
    /// show them as one unit by toggling that panel alone.
    /// </summary>
    private void InitializeComponent()
    {
        this.lblEventSource = new Label();
        this.ddlEventSource = new DropDownListEnum();
        this.toolbar = new System.Windows.Forms.ToolBar();
        this.cmdAddEvents = new System.Windows.Forms.ToolBarButton();
        this.separator = new System.Windows.Forms.ToolBarButton();
        this.cmdSetStart = new System.Windows.Forms.ToolBarButton();
        this.cmdSetReference = new System.Windows.Forms.ToolBarButton();
        this.cmdSetFinish = new System.Windows.Forms.ToolBarButton();
        this.lblCount = new Label();
        this.numCount = new NumericUpDown();
        this.lblCreateEvents = new Label();
        this.panelCreate = new Panel();
        ((System.ComponentModel.ISupportInitialize)(this.numCount)).BeginInit();
        this.panelCreate.SuspendLayout();
        this.SuspendLayout();
        // 
        // lblEventSource
        // 
        this.lblEventSource.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.lblEventSource.ForeColor = System.Drawing.SystemColors.ControlText;
        this.lblEventSource.Location = new System.Drawing.Point(0, 0);
        this.lblEventSource.Name = "lblEventSource";
        this.lblEventSource.Size = new System.Drawing.Size(192, 14);
        this.lblEventSource.TabIndex = 0;
        this.lblEventSource.Text = "How should new events be created?";
        // 
        // ddlEventSource
        // 
        this.ddlEventSource.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.ddlEventSource.BackColor = System.Drawing.Color.WhiteSmoke;
        this.ddlEventSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.ddlEventSource.Location = new System.Drawing.Point(0, 16);
        this.ddlEventSource.Name = "ddlEventSource";
        this.ddlEventSource.Size = new System.Drawing.Size(196, 21);
        this.ddlEventSource.TabIndex = 4;
        this.ddlEventSource.Type = null;
        this.ddlEventSource.SelectedIndexChanged += new System.EventHandler(this.ddlEventSource_SelectedIndexChanged);
        // 
        // toolbar
        // 
        this.toolbar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
        this.toolbar.AutoSize = false;
        this.toolbar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.cmdAddEvents,
            this.separator,
            this.cmdSetStart,
            this.cmdSetReference,
            this.cmdSetFinish});
        this.toolbar.ButtonSize = new System.Drawing.Size(36, 36);
        this.toolbar.Divider = false;
        this.toolbar.Dock = System.Windows.Forms.DockStyle.None;
        this.toolbar.DropDownArrows = true;
        this.toolbar.Location = new System.Drawing.Point(52, 16);
        this.toolbar.Name = "toolbar";
        this.toolbar.ShowToolTips = true;
        this.toolbar.Size = new System.Drawing.Size(100, 26);
        this.toolbar.TabIndex = 18;
        this.toolbar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolbar_ButtonClick);
        // 
        // cmdAddEvents
        // 
        this.cmdAddEvents.ToolTipText = "Add events";
        // 
        // separator
        // 
        this.separator.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
        // 
        // cmdSetStart
        // 
        this.cmdSetStart.ToolTipText = "Set start event";
        // 
        // cmdSetReference
        // 
        this.cmdSetReference.ToolTipText = "Set reference event";
        // 
        // cmdSetFinish
        // 
        this.cmdSetFinish.ToolTipText = "Set finish event";
        // 
        // lblCount
        // 
        this.lblCount.ForeColor = System.Drawing.SystemColors.ControlText;
        this.lblCount.Location = new System.Drawing.Point(0, 0);
        this.lblCount.Name = "lblCount";
        this.lblCount.Size = new System.Drawing.Size(36, 14);
        this.lblCount.TabIndex = 16;
        this.lblCount.Text = "Count";
        // 
        // numCount
        // 
        this.numCount.BackColor = System.Drawing.Color.WhiteSmoke;
        this.numCount.Location = new System.Drawing.Point(4, 16);
        this.numCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
        this.numCount.Name = "numCount";
        this.numCount.Size = new System.Drawing.Size(44, 20);
        this.numCount.TabIndex = 17;
        this.numCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.numCount.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
        this.numCount.ValueDouble = ((double)(5));
        this.numCount.ValueInt32 = 5;
        this.numCount.ValueSingle = ((float)(5));
        // 
        // lblCreateEvents
        // 
        this.lblCreateEvents.ForeColor = System.Drawing.SystemColors.ControlText;
        this.lblCreateEvents.Location = new System.Drawing.Point(48, 0);
        this.lblCreateEvents.Name = "lblCreateEvents";
        this.lblCreateEvents.Size = new System.Drawing.Size(80, 14);
        this.lblCreateEvents.TabIndex = 19;
        this.lblCreateEvents.Text = "Create events";
        // 
        // panelCreate
        // 
        this.panelCreate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.panelCreate.BackColor = System.Drawing.SystemColors.ControlLightLight;
        this.panelCreate.Controls.Add(this.toolbar);
        this.panelCreate.Controls.Add(this.lblCreateEvents);
        this.panelCreate.Controls.Add(this.numCount);
        this.panelCreate.Controls.Add(this.lblCount);
        this.panelCreate.Location = new System.Drawing.Point(200, 0);
        this.panelCreate.Name = "panelCreate";
        this.panelCreate.Size = new System.Drawing.Size(156, 44);
        this.panelCreate.TabIndex = 20;
        // 
        // EditEventSource
        // 
        this.Controls.Add(this.panelCreate);
        this.Controls.Add(this.lblEventSource);
        this.Controls.Add(this.ddlEventSource);
        this.Name = "EditEventSource";
        this.Size = new System.Drawing.Size(356, 40);
        this.Load += new System.EventHandler(this.EditEventSource_Load);
        ((System.ComponentModel.ISupportInitialize)(this.numCount)).EndInit();
        this.panelCreate.ResumeLayout(false);
        this.ResumeLayout(false);

    }
    #endregion

    #region Events

    private void EditEventSource_Load(object sender, System.EventArgs e)
    {
        // Runs after construction so the panel matches the starting selection, Spread, which
        // leaves it visible.
        SetState();
    }

    private void ddlEventSource_SelectedIndexChanged(object sender, EventArgs e)
    {
        SetState();
    }

    #endregion

    #region EventHandlers

    private void OnCollectionChanged(object sender, CollectionEventArgs e)
    {}

    private void toolbar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
    {
        // Buttons are matched by reference, so at most one branch runs per click; a click on the
        // separator matches none and does nothing.
        if (e.Button == cmdAddEvents)				
            AddEvents();

        if (e.Button == cmdSetStart)				
            SetEventStart();

        if (e.Button == cmdSetFinish)				
            SetEventFinish();

        if (e.Button == cmdSetReference)				
            SetEventReference();
    }

    #endregion
}
} // namespace
