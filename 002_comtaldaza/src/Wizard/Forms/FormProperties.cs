/*
 * Wraps a property grid that fills a tool window. SelectedObject passes straight through to the
 * grid's own selection, so callers choose what the grid inspects.
 */
using System.Windows.Forms;

namespace com.taldaza.Wizard.Forms
{
	public class FormProperties : FormToolBox
	{
		public object SelectedObject
		{
			get
			{
				return propertygrid.SelectedObject;
			}
			set
			{
				propertygrid.SelectedObject = value;
			}
		}

		public FormProperties()
		{
			InitializeComponent();
		}

		public FormProperties(object value)
		{
			InitializeComponent();
			// Set after InitializeComponent, because the property grid is created there and is
			// null before that call.
			SelectedObject = value;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.PropertyGrid propertygrid;
		
		private void InitializeComponent()
		{
			this.propertygrid = new System.Windows.Forms.PropertyGrid();
			this.SuspendLayout();
			// 
			// propertygrid
			// 
			this.propertygrid.CommandsVisibleIfAvailable = true;
			this.propertygrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.propertygrid.LargeButtons = false;
			this.propertygrid.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.propertygrid.Location = new System.Drawing.Point(0, 0);
			this.propertygrid.Name = "propertygrid";
			this.propertygrid.Size = new System.Drawing.Size(234, 294);
			this.propertygrid.TabIndex = 0;
			this.propertygrid.Text = "Properties";
			this.propertygrid.ViewBackColor = System.Drawing.SystemColors.Window;
			this.propertygrid.ViewForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// FormProperties
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(234, 294);
			this.Controls.Add(this.propertygrid);
			this.Name = "FormProperties";
			this.Text = "Properties";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
