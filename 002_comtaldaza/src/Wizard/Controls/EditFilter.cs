/*
 * Edits a filter element, showing its algorithm attribute in a dropdown and its x, y and z
 * attributes in a point editor. Setting XmlElement loads those attributes into the controls. Any
 * later change to either control writes all four attributes straight back through SaveToXml.
 * Elements not named filter are neither read nor written.
 */
namespace com.taldaza.Wizard.Controls { using System;
using System.Xml;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using com.taldaza;
using com.taldaza.Common;

public class EditFilter : BaseControl, IControlXml
{   
    private XmlElement xmlElement;


    #region Properties

    public XmlElement XmlElement
    {
        get
        {
            return xmlElement;
        }
        set
        {
            xmlElement = value;
            // Loading on assignment makes the controls show the new element at once; a null
            // element leaves them unchanged.
            LoadFromXml();
        }
    }

    #endregion

    #region Data Binding
    
    public void LoadFromXml()
    {
        if (XmlElement == null)
            return;

        if (XmlElement.LocalName != "filter")
            return;

        // read variables: the point first, as selecting the algorithm writes the shown point back
        float x = Parser.ToFloat(XmlElement.GetAttribute("x"));
        float y = Parser.ToFloat(XmlElement.GetAttribute("y"));
        float z = Parser.ToFloat(XmlElement.GetAttribute("z"));

        // SelectedItem is matched against the three names added in InitializeControls.
        ddlAlgorithm.SelectedItem = XmlElement.GetAttribute("algorithm");

        editpoint.Value = new Point3f(x, y, z);
    }

    public void SaveToXml()
    {
        if (XmlElement == null)
            return;

        if (XmlElement.LocalName != "filter")
            return;

        // store variables
        XmlElement.SetAttribute("algorithm", ddlAlgorithm.Text);

        // Coordinates are written with ToString and read back through Parser.ToFloat.
        XmlElement.SetAttribute("x", editpoint.Value.X.ToString());
        XmlElement.SetAttribute("y", editpoint.Value.Y.ToString());
        XmlElement.SetAttribute("z", editpoint.Value.Z.ToString());
    }

    #endregion



    #region Constructors

    /// <summary>
    /// Default Constructor
    /// </summary>
    public EditFilter()
    {
        InitializeComponent();
        InitializeControls();
    }

    public EditFilter(XmlElement xmlElement)
    {
        InitializeComponent();
        InitializeControls();

        // Assigned after InitializeControls, so the algorithm names exist and the point handler is
        // attached before LoadFromXml runs.
        XmlElement = xmlElement;
    }

    #endregion

    #region Public Properties
    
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

    #region InitControl

    private void InitializeControls()
    {
        // These three strings are the only choices the dropdown offers and the only values
        // SaveToXml can store as the algorithm.
        ddlAlgorithm.Items.Add("Digital Filter");
        ddlAlgorithm.Items.Add("Cubic Spline");
        ddlAlgorithm.Items.Add("Quintic Spline");
        editpoint.PropertyChanged += new PropertyChangedEventHandler(editpoint_PointChanged);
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

    #region Component Designer generated code
    private System.ComponentModel.IContainer components = null;

    private EditPoint3f editpoint;
    private DropDownList ddlAlgorithm;
    private Label lblAlgorithm;

    /// <summary>
    /// Initializes all controls
    /// </summary>
    private void InitializeComponent()
    {
		this.editpoint = new EditPoint3f();
		this.ddlAlgorithm = new DropDownList();
		this.lblAlgorithm = new Label();
		this.SuspendLayout();
		// 
		// editpoint
		// 
		this.editpoint.DecimalPlaces = 1;
		this.editpoint.Increment = new System.Decimal(new int[] {
																	 1,
																	 0,
																	 0,
																	 65536});
		this.editpoint.IsDirty = false;
		this.editpoint.Location = new System.Drawing.Point(0, 56);
		this.editpoint.Maximum = new System.Decimal(new int[] {
																  1000,
																  0,
																  0,
																  0});
		this.editpoint.Minimum = new System.Decimal(new int[] {
																  0,
																  0,
																  0,
																  0});
		this.editpoint.Name = "editpoint";
		this.editpoint.Size = new System.Drawing.Size(72, 72);
		this.editpoint.TabIndex = 0;
		this.editpoint.HelpTopic = null;
		// 
		// ddlAlgorithm
		// 
		this.ddlAlgorithm.BackColor = System.Drawing.Color.WhiteSmoke;
		this.ddlAlgorithm.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.ddlAlgorithm.Filter = "";
		this.ddlAlgorithm.Location = new System.Drawing.Point(0, 24);
		this.ddlAlgorithm.Name = "ddlAlgorithm";
		this.ddlAlgorithm.Size = new System.Drawing.Size(136, 21);
		this.ddlAlgorithm.TabIndex = 1;
		this.ddlAlgorithm.XmlElement = null;
		this.ddlAlgorithm.SelectedIndexChanged += new System.EventHandler(this.ddlAlgorithm_SelectedIndexChanged);
		// 
		// lblAlgorithm
		// 
		this.lblAlgorithm.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
		this.lblAlgorithm.Location = new System.Drawing.Point(0, 4);
		this.lblAlgorithm.Name = "lblAlgorithm";
		this.lblAlgorithm.Size = new System.Drawing.Size(88, 14);
		this.lblAlgorithm.TabIndex = 2;
		this.lblAlgorithm.Text = "Filter Algorithm";
		// 
		// EditFilter
		// 
		this.Controls.Add(this.lblAlgorithm);
		this.Controls.Add(this.ddlAlgorithm);
		this.Controls.Add(this.editpoint);
		this.Name = "EditFilter";
		this.Size = new System.Drawing.Size(136, 128);
		this.ResumeLayout(false);

    }
    #endregion

    #region Event Handlers 

    private void ddlAlgorithm_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Each selection change is saved at once; there is no separate commit step.
        SaveToXml();
    }

    private void editpoint_PointChanged(object sender, System.EventArgs e)
    {
        SaveToXml();
    }

    #endregion
}
}
