/*
 * Binds a numeric spinner and a units label to one XML element. Setting XmlElement reads the
 * units, range, step, decimal places and value from the element's attributes. After that, every
 * change of the spinner writes the new value back into the element's value attribute. The
 * NumericUpDown subclass used for the spinner adds typed value accessors and raises
 * PropertyChanged on each value change and on validation.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using com.taldaza.Common;

namespace com.taldaza.Wizard.Controls
{
	/// <summary>
	/// Summary description for Numeric.
	/// </summary>
	public class Numeric : System.Windows.Forms.UserControl, IControlXml
	{
		#region Private Member Fields
		private XmlElement	xmlElement;
		#endregion
		#region Private Windows Forms Controls
		private NumericUpDown numValue;
		private Label lblUnits;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion
		#region Private Properties
		private string filter = "";
		#endregion
		#region Ctor
		public Numeric()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public Numeric(XmlElement elem) {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Assigning through the property rather than the field also loads the element into the
			// controls.
			XmlElement = elem;
		}

		#endregion
		#region Public IControlXml members
		public XmlElement XmlElement
		{
			get {
				return xmlElement;
			}
			set {
				xmlElement = value;
				LoadFromXml();
			}
		}

		public string Filter
		{
			get { 
				return filter; 
			}
			set { 
				filter = value;
			}
		}

		public void LoadFromXml() 
		{
			// With no element, the designer defaults stay in place.
			if(XmlElement == null) {
				return;
			}
			lblUnits.Text = XmlElement.GetAttribute("units");
			decimal dMinimum = Parser.ToDecimal(XmlElement.GetAttribute("minimum"));
			decimal dMaximum = Parser.ToDecimal(XmlElement.GetAttribute("maximum"));
			decimal dValue = Parser.ToDecimal(XmlElement.GetAttribute("value"));
			decimal dIncrement = Parser.ToDecimal(XmlElement.GetAttribute("increment"));
			int iDecimals = Parser.ToInt32(XmlElement.GetAttribute("decimalplaces"));
			// Range is set before Value because a value outside Minimum..Maximum is rejected. With
			// minimum 0, maximum 10 and value 12, the Value assignment throws, the exception is
			// only traced, and the write-back handler is never attached.
			try {
				numValue.Minimum = dMinimum;
				numValue.Maximum = dMaximum;
				numValue.DecimalPlaces = iDecimals;
				numValue.Increment = dIncrement;
				numValue.Value = dValue;
				// Attached after Value is set, so loading the element does not immediately write
				// the value back.
				numValue.ValueChanged +=new EventHandler(numValueChanged);
			} catch (Exception exception) {
				Global.Trace(exception);
			}
		}

		public void SaveToXml()
		{
		}
		#endregion
		#region Clean up any resources being used.
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.numValue = new NumericUpDown();
			this.lblUnits = new Label();
			((System.ComponentModel.ISupportInitialize)(this.numValue)).BeginInit();
			this.SuspendLayout();
			// 
			// numValue
			// 
			this.numValue.DecimalPlaces = 1;
			this.numValue.Location = new System.Drawing.Point(0, 0);
			this.numValue.Name = "numValue";
			this.numValue.Size = new System.Drawing.Size(88, 20);
			this.numValue.TabIndex = 0;
			this.numValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// lblUnits
			// 
			this.lblUnits.Location = new System.Drawing.Point(92, 2);
			this.lblUnits.Name = "lblUnits";
			this.lblUnits.Size = new System.Drawing.Size(68, 14);
			this.lblUnits.TabIndex = 1;
			this.lblUnits.Text = "Units";
			// 
			// Numeric
			// 
			this.Controls.Add(this.lblUnits);
			this.Controls.Add(this.numValue);
			this.Name = "Numeric";
			this.Size = new System.Drawing.Size(168, 24);
			((System.ComponentModel.ISupportInitialize)(this.numValue)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		#region Private Events
		private void numValueChanged(object sender, EventArgs e)
		{
			// Runs on each change after loading; it dereferences XmlElement, so an element must be
			// set.
			XmlElement.SetAttribute("value", numValue.Value.ToString());
		}
		#endregion
	}

	/// <summary>
	/// Summary description for NumericUpDown.
	/// </summary>
	public class NumericUpDown : System.Windows.Forms.NumericUpDown
	{
		public event PropertyChangedEventHandler PropertyChanged;

		public int ValueInt32
		{
			get {
				// Convert.ToInt32 rounds to the nearest even number: 2.5 gives 2 and 3.5 gives 4.
				// The setters assign Value, so values outside the range throw there.
				return Convert.ToInt32(this.Value);
			}
			set {
				this.Value = Convert.ToDecimal(value);
			}
		}

		public float ValueSingle
		{
			get {
				return Convert.ToSingle(this.Value);
			}
			set {
				this.Value = Convert.ToDecimal(value);
			}
		}

		public double ValueDouble
		{
			get {
				return Convert.ToDouble(this.Value);
			}
			set {
				this.Value = Convert.ToDecimal(value);
			}
		}

		#region Ctor
		public NumericUpDown()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Subscribing its own handler keeps PropertyChanged non-null, so OnValueChanged and
			// OnValidating can raise it without a null check.
			this.PropertyChanged += new PropertyChangedEventHandler(OnPropertyChanged);
		}
		#endregion

	#region InitializeComponent
		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
		}
	#endregion

		protected override void OnValueChanged(EventArgs e)
		{
			// Listeners see the change before base.OnValueChanged raises ValueChanged.
			this.PropertyChanged(this, new PropertyChangedEventArgs("Value"));
			base.OnValueChanged (e);
		}

		protected override void OnValidating(CancelEventArgs e)
		{
			this.PropertyChanged(this, new PropertyChangedEventArgs("Value"));
			base.OnValidating (e);
		}

		protected virtual void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
		}
	}
}
