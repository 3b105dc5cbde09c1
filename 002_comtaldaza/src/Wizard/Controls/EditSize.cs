/*
 * A width-by-height editor in which two numeric boxes are data-bound to the integer properties
 * ValueWidth and ValueHeight, which both read and write one private Size. The bindings convert
 * between the boxes' decimal Value and those integers in both directions, so typing into a box
 * updates the Size. Setting Value stores the new Size and then writes both boxes directly. The
 * bindings are added only after InitializeComponent has created the boxes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace com.taldaza.Wizard.Controls
{
	public class EditSize : BaseControl
	{		
		private Size _size;
		private com.taldaza.Wizard.Controls.NumericUpDown numWidth;
		private System.Windows.Forms.Label lblWidth;
		private System.Windows.Forms.Label lblHeight;
		private com.taldaza.Wizard.Controls.NumericUpDown numHeight;
		private System.Windows.Forms.Label lblX;
		private System.ComponentModel.IContainer components;

		public EditSize()
		{
			InitializeComponent();
			InitializeDataBindings();
		}

		public Size Value
		{
			get { return _size;}
			// The size is stored first, then each dimension is pushed into its box as a decimal,
			// because these properties raise no change events that would make the bindings refresh
			// the boxes.
			set { this.ValueWidth = value.Width;this.ValueHeight = value.Height;this.numHeight.Value = System.Convert.ToDecimal(this.ValueHeight);this.numWidth.Value = System.Convert.ToDecimal(this.ValueWidth);}
		}
		public int ValueWidth
		{
			get { return _size.Width;}
			set { _size.Width = value;}
		}
		public int ValueHeight
		{
			get { return _size.Height;}
			set { _size.Height = value;}
		}

		private void InitializeDataBindings()
		{
			
			Binding widthBinding = new Binding("Value", this, "ValueWidth");
			widthBinding.Format += new ConvertEventHandler(IntegerToDecimal);
			widthBinding.Parse += new ConvertEventHandler(DecimalToInteger);
			this.numWidth.DataBindings.Add(widthBinding);
			Binding heightBinding = new Binding("Value", this, "ValueHeight");
			heightBinding.Format += new ConvertEventHandler(IntegerToDecimal);
			heightBinding.Parse += new ConvertEventHandler(DecimalToInteger);
			this.numHeight.DataBindings.Add(heightBinding);
			
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
			this.numWidth = new com.taldaza.Wizard.Controls.NumericUpDown();
			this.lblWidth = new System.Windows.Forms.Label();
			this.lblHeight = new System.Windows.Forms.Label();
			this.numHeight = new com.taldaza.Wizard.Controls.NumericUpDown();
			this.lblX = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.numWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numHeight)).BeginInit();
			this.SuspendLayout();
			// 
			// numWidth
			// 
			this.numWidth.BackColor = System.Drawing.Color.WhiteSmoke;
			this.numWidth.Increment = new System.Decimal(new int[] {
																	   20,
																	   0,
																	   0,
																	   0});
			this.numWidth.Location = new System.Drawing.Point(0, 16);
			this.numWidth.Maximum = new System.Decimal(new int[] {
																	 2048,
																	 0,
																	 0,
																	 0});
			this.numWidth.Name = "numWidth";
			this.numWidth.Size = new System.Drawing.Size(48, 20);
			this.numWidth.TabIndex = 0;
			this.numWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numWidth.Value = new System.Decimal(new int[] {
																   720,
																   0,
																   0,
																   0});
			this.numWidth.ValueDouble = 720;
			this.numWidth.ValueInt32 = 720;
			this.numWidth.ValueSingle = 720F;
			// 
			// lblWidth
			// 
			this.lblWidth.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblWidth.Location = new System.Drawing.Point(0, 0);
			this.lblWidth.Name = "lblWidth";
			this.lblWidth.Size = new System.Drawing.Size(40, 14);
			this.lblWidth.TabIndex = 1;
			this.lblWidth.Text = "Width";
			// 
			// lblHeight
			// 
			this.lblHeight.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblHeight.Location = new System.Drawing.Point(60, 0);
			this.lblHeight.Name = "lblHeight";
			this.lblHeight.Size = new System.Drawing.Size(40, 14);
			this.lblHeight.TabIndex = 3;
			this.lblHeight.Text = "Height";
			// 
			// numHeight
			// 
			this.numHeight.BackColor = System.Drawing.Color.WhiteSmoke;
			this.numHeight.Increment = new System.Decimal(new int[] {
																		20,
																		0,
																		0,
																		0});
			this.numHeight.Location = new System.Drawing.Point(60, 16);
			this.numHeight.Maximum = new System.Decimal(new int[] {
																	  2048,
																	  0,
																	  0,
																	  0});
			this.numHeight.Name = "numHeight";
			this.numHeight.Size = new System.Drawing.Size(48, 20);
			this.numHeight.TabIndex = 2;
			this.numHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numHeight.Value = new System.Decimal(new int[] {
																	480,
																	0,
																	0,
																	0});
			this.numHeight.ValueDouble = 480;
			this.numHeight.ValueInt32 = 480;
			this.numHeight.ValueSingle = 480F;
			// 
			// lblX
			// 
			this.lblX.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblX.Location = new System.Drawing.Point(48, 18);
			this.lblX.Name = "lblX";
			this.lblX.Size = new System.Drawing.Size(8, 14);
			this.lblX.TabIndex = 5;
			this.lblX.Text = "x";
			// 
			// EditSize
			// 
			this.Controls.Add(this.numHeight);
			this.Controls.Add(this.numWidth);
			this.Controls.Add(this.lblX);
			this.Controls.Add(this.lblHeight);
			this.Controls.Add(this.lblWidth);
			this.Name = "EditSize";
			this.Size = new System.Drawing.Size(108, 36);
			((System.ComponentModel.ISupportInitialize)(this.numWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numHeight)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
		#region Conversion
		private void IntegerToDecimal(Object sender, ConvertEventArgs e)
		{
			if (e.DesiredType != typeof(System.Decimal)) return;
			e.Value = System.Convert.ToDecimal(e.Value);
		}	

		private void DecimalToInteger(Object sender, ConvertEventArgs e)
		{
			if (e.DesiredType != typeof(System.Int32)) return;
			// Convert.ToInt32 rounds a fractional decimal to the nearest integer, with halves
			// going to even, so 720.5 becomes 720.
			e.Value = System.Convert.ToInt32(e.Value);
		}
		#endregion
	}
}
