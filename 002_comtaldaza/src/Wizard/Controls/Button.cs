namespace com.taldaza.Wizard.Controls
{
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// A push button with a ToolTip string, shown by its own ToolTip component as LinkLabel does.
	/// </summary>
	public class Button : System.Windows.Forms.Button
	{

		public string ToolTip
		{
			get
			{
				return this.toolTip;
			}
			set
			{
				// The tooltip is registered only when the value changes.
				if (this.toolTip != value)
				{
					this.toolTip = value;
					// toolTipper is created in InitializeComponent, so this setter must not run
					// before that method.
					this.toolTipper.SetToolTip(this, this.toolTip);
				}
			}
		}
		private string toolTip = null;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolTip toolTipper;

		public Button()
		{
			InitializeComponent();
		}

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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.toolTipper = new System.Windows.Forms.ToolTip(this.components);
			this.toolTipper.AutoPopDelay = 5000;
			this.toolTipper.InitialDelay = 500;
			this.toolTipper.ReshowDelay = 500;
			this.toolTipper.ShowAlways = true;
			this.FlatStyle = System.Windows.Forms.FlatStyle.System;
		}
		#endregion

	}
}
