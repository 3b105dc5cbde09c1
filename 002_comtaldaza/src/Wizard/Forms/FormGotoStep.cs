/*
 * Dialog whose ValueChanged handler looks each chosen number up in the caller's step table to
 * label it. Its OK click handler calls the wizard's GoToStep with that number.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace com.taldaza.Wizard.Forms
{
	/// <summary>
	/// Asks for a step number, shows that step's caption, and goes there on OK.
	/// </summary>
	public class FormGotoStep : FormDialog
	{
		private FormWizard _wizard;
		private Hashtable _steps;

		public FormGotoStep(FormWizard wizard, Hashtable steps)
		{
			InitializeComponent();
			_wizard = wizard;
			_steps = steps;
		}

		/// <summary>
		/// Set this before Value: a Value above Maximum, or below the minimum of 1, makes
		/// NumericUpDown throw.
		/// </summary>
		public int Maximum
		{
			set { numStep.Maximum = value; }
		}

		public int Value
		{
			set { numStep.Value = value; }
		}

		private void numStep_ValueChanged(object sender, EventArgs e)
		{
			// A number missing from the table gives null, which leaves the label empty.
			lblStep.Text = (string)_steps[(int)numStep.Value];
		}

		private void cmdOK_Click(object sender, EventArgs e)
		{
			_wizard.GoToStep((int)numStep.Value);
		}

		#region Windows Form Designer generated code
		private System.Windows.Forms.NumericUpDown numStep;
		private com.taldaza.Wizard.Controls.Label lblStep;

		private void InitializeComponent()
		{
			this.numStep = new System.Windows.Forms.NumericUpDown();
			this.lblStep = new com.taldaza.Wizard.Controls.Label();
			this.SuspendLayout();
			this.numStep.Location = new System.Drawing.Point(8, 8);
			this.numStep.Minimum = 1;
			this.numStep.Name = "numStep";
			this.numStep.Size = new System.Drawing.Size(64, 20);
			this.numStep.TabIndex = 0;
			this.numStep.ValueChanged += new EventHandler(this.numStep_ValueChanged);
			this.lblStep.Location = new System.Drawing.Point(80, 8);
			this.lblStep.Name = "lblStep";
			this.lblStep.Size = new System.Drawing.Size(216, 40);
			this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(306, 96);
			this.Controls.Add(this.numStep);
			this.Controls.Add(this.lblStep);
			this.Name = "FormGotoStep";
			this.Text = "Go to Step";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
