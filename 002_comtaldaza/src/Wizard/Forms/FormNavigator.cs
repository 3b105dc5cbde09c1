/*
 * Hosts a navigator control that fills a fixed tool window, and forwards files dropped on the form
 * to the global window manager to open. The drag-and-drop helper is created after
 * InitializeComponent, once the form's child controls exist.
 */
using System;
using System.Windows.Forms;

using com.taldaza.Wizard.Controls;

namespace com.taldaza.Wizard.Forms
{
	public class FormNavigator : FormToolBox , IDropFileTarget
	{
		private DragDropManager _dragdropmanager;
		
		public FormNavigator()
		{
			InitializeComponent();
			//---------------------------------------------
			_dragdropmanager = new DragDropManager(this);
		}

		/// <summary>
		/// The array is passed on exactly as received. Nothing here checks for an empty or null
		/// list.
		/// </summary>
		public void DropFiles(Array filenames)
		{
			Global.WindowManager.OpenFiles(filenames);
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

		private com.taldaza.Wizard.Controls.Navigator navigator1;
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.navigator1 = new com.taldaza.Wizard.Controls.Navigator();
			this.SuspendLayout();
			// 
			// navigator1
			// 
			this.navigator1.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.navigator1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.navigator1.IsDirty = false;
			this.navigator1.HelpTopic = null;
			this.navigator1.Location = new System.Drawing.Point(0, 0);
			this.navigator1.Name = "navigator1";
			this.navigator1.ShowGradient = false;
			this.navigator1.Size = new System.Drawing.Size(522, 408);
			this.navigator1.TabIndex = 0;
			// 
			// FormNavigator
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(522, 408);
			this.ControlBox = false;
			this.Controls.Add(this.navigator1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "FormNavigator";
			this.Text = "Navigator";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
