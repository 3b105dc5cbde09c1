/*
 * Edits a three-component float point with three numeric fields, one each for X, Y and Z. The
 * fields share one set of decimal places, step, minimum and maximum. Writing Value pushes the
 * components into the fields, clamped to their range. Any change a field reports copies all three
 * fields back into the stored point and passes the notification on. The shared settings are read
 * from the X field, which works because each of their setters writes all three fields alike.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace com.taldaza.Wizard.Controls { 
	public class EditPoint3f : BaseControl {
		
		private com.taldaza.Wizard.Controls.NumericUpDown numX;
		private com.taldaza.Wizard.Controls.NumericUpDown numY;
		private com.taldaza.Wizard.Controls.NumericUpDown numZ;
		private com.taldaza.Wizard.Controls.Label lblX;
		private com.taldaza.Wizard.Controls.Label lblY;
		private com.taldaza.Wizard.Controls.Label lblZ;
		private System.ComponentModel.IContainer components = null;

		private com.taldaza.Common.Point3f _value = new com.taldaza.Common.Point3f();

		public com.taldaza.Common.Point3f Value {
			get { 
				return _value;
			} 
			// Updates the numeric fields first, so the next edit in any field starts from the
			// assigned point.
			set { 
				numX.Value = ToField(numX, value.X);
				numY.Value = ToField(numY, value.Y);
				numZ.Value = ToField(numZ, value.Z);
				_value = value;
			}
		}

		/// <summary>
		/// Clamps the value into the field's range before the field sees it. With Minimum -5 and
		/// Maximum 5, v = 7.2 gives Max(-5, 7.2) = 7.2 and then Min(5, 7.2) = 5. A NaN or infinite
		/// v fails in the decimal cast with an OverflowException.
		/// </summary>
		private static decimal ToField(NumericUpDown num, float v) {
			return Math.Min(num.Maximum, Math.Max(num.Minimum, (decimal)v));
		}

		public int DecimalPlaces { 
			get { 
				return numX.DecimalPlaces;
			} 
			set { 
				numX.DecimalPlaces = value;
				numY.DecimalPlaces = value;
				numZ.DecimalPlaces = value;
			}
		}
		
		public decimal Increment { 
			get { 
				return numX.Increment;
			}
			set { 
				numX.Increment = value;
				numY.Increment = value;
				numZ.Increment = value;
			}
		}
		
		public decimal Minimum { 
			get { 
				return numX.Minimum;
			}
			set { 
				numX.Minimum = value;
				numY.Minimum = value;
				numZ.Minimum = value;
			}
		}

		public decimal Maximum { 
			get { 
				return numX.Maximum;
			}
			set { 
				numX.Maximum = value;
				numY.Maximum = value;
				numZ.Maximum = value;
			}
		}
		
		#region Constructors
			public EditPoint3f() {
				InitializeComponent();
				InitializeControl();
			}
		#endregion
		
		#region Methods
			private void InitializeControl() {
				// All three fields share one handler. It rereads every field, so it needs no check
				// of which field changed.
				numX.PropertyChanged += new PropertyChangedEventHandler(OnNumPropertyChanged);
				numY.PropertyChanged += new PropertyChangedEventHandler(OnNumPropertyChanged);
				numZ.PropertyChanged += new PropertyChangedEventHandler(OnNumPropertyChanged);
			}
		#endregion

		#region Dispose & InitializeComponent
			/// <summary> 
			/// Clean up any resources being used.
			/// </summary>
			protected override void Dispose( bool disposing ) {
				if (disposing) {
					if (components != null) {
						components.Dispose();
					}
				}
				base.Dispose( disposing );
			}

			#region Windows Form Designer generated code
			/// <summary> 
			/// Required method for Designer support - do not modify 
			/// the contents of this method with the code editor.
			/// </summary>
			private void InitializeComponent() {
				this.lblZ = new com.taldaza.Wizard.Controls.Label();
				this.lblY = new com.taldaza.Wizard.Controls.Label();
				this.lblX = new com.taldaza.Wizard.Controls.Label();
				this.numZ = new com.taldaza.Wizard.Controls.NumericUpDown();
				this.numY = new com.taldaza.Wizard.Controls.NumericUpDown();
				this.numX = new com.taldaza.Wizard.Controls.NumericUpDown();
				((System.ComponentModel.ISupportInitialize)(this.numZ)).BeginInit();
				((System.ComponentModel.ISupportInitialize)(this.numY)).BeginInit();
				((System.ComponentModel.ISupportInitialize)(this.numX)).BeginInit();
				this.SuspendLayout();
				// 
				// lblZ
				// 
				this.lblZ.ForeColor = System.Drawing.Color.Blue;
				this.lblZ.Location = new System.Drawing.Point(0, 50);
				this.lblZ.Name = "lblZ";
				this.lblZ.Size = new System.Drawing.Size(16, 14);
				this.lblZ.TabIndex = 4;
				this.lblZ.Text = "Z";
				// 
				// lblY
				// 
				this.lblY.ForeColor = System.Drawing.Color.Green;
				this.lblY.Location = new System.Drawing.Point(0, 26);
				this.lblY.Name = "lblY";
				this.lblY.Size = new System.Drawing.Size(16, 14);
				this.lblY.TabIndex = 2;
				this.lblY.Text = "Y";
				// 
				// lblX
				// 
				this.lblX.ForeColor = System.Drawing.Color.Red;
				this.lblX.Location = new System.Drawing.Point(0, 4);
				this.lblX.Name = "lblX";
				this.lblX.Size = new System.Drawing.Size(16, 14);
				this.lblX.TabIndex = 0;
				this.lblX.Text = "X";
				// 
				// numZ
				// 
				this.numZ.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
					| System.Windows.Forms.AnchorStyles.Right)));
				this.numZ.BackColor = System.Drawing.Color.WhiteSmoke;
				this.numZ.DecimalPlaces = 3;
				this.numZ.Increment = new System.Decimal(new int[] {
					1,
					0,
					0,
					65536});
				this.numZ.Location = new System.Drawing.Point(12, 48);
				this.numZ.Maximum = new System.Decimal(new int[] {
					9999,
					0,
					0,
					196608});
				this.numZ.Minimum = new System.Decimal(new int[] {
					9999,
					0,
					0,
					-2147287040});
				this.numZ.Name = "numZ";
				this.numZ.Size = new System.Drawing.Size(60, 20);
				this.numZ.TabIndex = 5;
				this.numZ.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
				// 
				// numY
				// 
				this.numY.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
					| System.Windows.Forms.AnchorStyles.Right)));
				this.numY.BackColor = System.Drawing.Color.WhiteSmoke;
				this.numY.DecimalPlaces = 3;
				this.numY.Increment = new System.Decimal(new int[] {
					1,
					0,
					0,
					65536});
				this.numY.Location = new System.Drawing.Point(12, 24);
				this.numY.Maximum = new System.Decimal(new int[] {
					9999,
					0,
					0,
					196608});
				this.numY.Minimum = new System.Decimal(new int[] {
					9999,
					0,
					0,
					-2147287040});
				this.numY.Name = "numY";
				this.numY.Size = new System.Drawing.Size(60, 20);
				this.numY.TabIndex = 3;
				this.numY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
				// 
				// numX
				// 
				this.numX.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
					| System.Windows.Forms.AnchorStyles.Right)));
				this.numX.BackColor = System.Drawing.Color.WhiteSmoke;
				this.numX.DecimalPlaces = 3;
				this.numX.Increment = new System.Decimal(new int[] {
					1,
					0,
					0,
					65536});
				this.numX.Location = new System.Drawing.Point(12, 2);
				this.numX.Maximum = new System.Decimal(new int[] {
					9999,
					0,
					0,
					196608});
				this.numX.Minimum = new System.Decimal(new int[] {
					9999,
					0,
					0,
					-2147287040});
				this.numX.Name = "numX";
				this.numX.Size = new System.Drawing.Size(60, 20);
				this.numX.TabIndex = 1;
				this.numX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
				// 
				// EditPoint3f
				// 
				this.Controls.Add(this.numZ);
				this.Controls.Add(this.numY);
				this.Controls.Add(this.numX);
				this.Controls.Add(this.lblZ);
				this.Controls.Add(this.lblY);
				this.Controls.Add(this.lblX);
				this.Name = "EditPoint3f";
				this.Size = new System.Drawing.Size(72, 72);
				((System.ComponentModel.ISupportInitialize)(this.numZ)).EndInit();
				((System.ComponentModel.ISupportInitialize)(this.numY)).EndInit();
				((System.ComponentModel.ISupportInitialize)(this.numX)).EndInit();
				this.ResumeLayout(false);
			}
			#endregion

		#endregion

		#region Event Handlers
			/// <summary>
			/// pool-event of the number up downs: get value; set property; fire property changed
			/// </summary>
			void OnNumPropertyChanged(object sender, PropertyChangedEventArgs e) { 
				_value.X = numX.ValueSingle;
				_value.Y = numY.ValueSingle;
				_value.Z = numZ.ValueSingle;
				
				// Forwards the inner field as the sender, together with its original event
				// arguments.
				NotifyPropertyChanged(sender, e);
			}
		#endregion
	}
}
