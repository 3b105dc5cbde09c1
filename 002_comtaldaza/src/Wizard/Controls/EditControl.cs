/*
 * A labelled editor base: a description label is anchored across the top, and Description reads
 * and writes its text. Derived editors such as EditDropDownList place their input below it.
 */
namespace com.taldaza.Wizard.Controls
{
	/// <summary>
	/// Summary description for EditControl.
	/// </summary>
	public class EditControl : BaseControl
	{
		private Label lblDescription;
		private System.ComponentModel.IContainer components = null;

		public EditControl()
		{
			InitializeComponent();
		}

		public string Description
		{
			get {return lblDescription.Text;}
			set {lblDescription.Text = value;}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.lblDescription = new Label();
			this.SuspendLayout();
			// 
			// lblDescription
			// 
			this.lblDescription.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.lblDescription.Location = new System.Drawing.Point(0, 0);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(296, 14);
			this.lblDescription.TabIndex = 0;
			this.lblDescription.Text = "[Description]";
			// 
			// EditControl
			// 
			this.Controls.Add(this.lblDescription);
			this.Name = "EditControl";
			this.Size = new System.Drawing.Size(300, 48);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
