/*
 * Shows a checkbox list that holds an "All" entry followed by the particle names from
 * SchemaManager, and turns the checked entries into one pipe-joined filter string and back. The
 * constructor builds the list view before filling it, because InitializeControls adds the column
 * and items to the lv that InitializeComponent creates.
 */
namespace com.taldaza.Wizard.Controls
{
	using System;
	using System.Collections;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using com.taldaza.Wizard;

	public class FilterParticles : BaseControl
	{
		private ListView lv;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public FilterParticles()
		{
			InitializeComponent();
			InitializeControls();
		}

		/// <summary>
		/// Reading joins the text of each checked item with a trailing pipe, so with "All" and "B"
		/// checked the result is "All|B|", and with none checked it is empty.
		/// </summary>
		public string Filter
		{
			get
			{
				string filterValue = "";
				IEnumerator e = this.lv.Items.GetEnumerator();
				while (e.MoveNext())
				{
					ListViewItem li = (ListViewItem)e.Current;
					if (li.Checked)
					{
						filterValue += li.Text + "|";
					}
				}
				return filterValue;
			}
			set
			{
				IEnumerator e = this.lv.Items.GetEnumerator();
				while (e.MoveNext())
				{
					ListViewItem li = (ListViewItem)e.Current;
					// An item is checked when its text occurs anywhere in the value, so "All|B|"
					// checks "All" and "B" and unchecks the rest; the value must not be null.
					li.Checked = value.IndexOf(li.Text) > -1;
				}
			}
		}

		void InitializeControls()
		{
			this.lv.Columns.Add("Name", this.lv.Width, HorizontalAlignment.Left);

			try
			{
				this.lv.Items.Add(new ListViewItem("All"));
				this.lv.AddItems(SchemaManager.GetArrayListParticles());
			}
			catch (Exception ex)
			{
				Global.Trace(ex);
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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
		private void InitializeComponent()
		{
			this.lv = new ListView();
			this.SuspendLayout();
			// 
			// lv
			// 
			this.lv.AllowColumnReorder = true;
			this.lv.CheckBoxes = true;
			this.lv.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lv.FullRowSelect = true;
			this.lv.HideSelection = false;
			this.lv.Location = new System.Drawing.Point(0, 0);
			this.lv.MultiSelect = false;
			this.lv.Name = "lv";
			this.lv.Size = new System.Drawing.Size(300, 240);
			this.lv.TabIndex = 0;
			this.lv.View = System.Windows.Forms.View.Details;
			// 
			// FilterParticles
			// 
			this.Controls.Add(this.lv);
			this.Name = "FilterParticles";
			this.Size = new System.Drawing.Size(300, 240);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
