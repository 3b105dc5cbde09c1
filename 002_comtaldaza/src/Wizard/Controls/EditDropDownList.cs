/*
 * Adds a drop-down list under the inherited description label and exposes its selection as a
 * string Value. Every change of selected index is reported through the inherited
 * NotifyPropertyChanged as a "Value" change.
 */
using System.Windows.Forms;
namespace com.taldaza.Wizard.Controls
{
	/// <summary>
	/// Summary description for EditDropDownList.
	/// </summary>
	public class EditDropDownList : EditControl
	{
		public DropDownList ddlValue;
		private System.ComponentModel.IContainer components = null;

		public EditDropDownList()
		{
			InitializeComponent();
		}

		public string Value
		{
			get
			{	
				object o = ddlValue.SelectedItem;
				if (o != null)
					return ddlValue.SelectedItem.ToString();
				return "";
			}
			// A value that is not in the list is ignored, and the current selection stays.
			set 
			{
				if (ddlValue.Items.Contains(value))
					ddlValue.SelectedItem = value;
			}
		}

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

		private void InitializeComponent()
		{
			this.ddlValue = new DropDownList();
			this.SuspendLayout();
			// 
			// ddlValue
			// 
			this.ddlValue.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.ddlValue.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ddlValue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlValue.Filter = "";
			this.ddlValue.Location = new System.Drawing.Point(0, 16);
			this.ddlValue.Name = "ddlValue";
			this.ddlValue.Size = new System.Drawing.Size(296, 21);
			this.ddlValue.TabIndex = 1;
			this.ddlValue.XmlElement = null;
			this.ddlValue.SelectedIndexChanged += new System.EventHandler(this.ddlValue_SelectedIndexChanged);
			// 
			// EditDropDownList
			// 
			this.Controls.Add(this.ddlValue);
			this.Name = "EditDropDownList";
			this.Size = new System.Drawing.Size(300, 40);
			this.Controls.SetChildIndex(this.ddlValue, 0);
			this.ResumeLayout(false);

		}
		#endregion

		private void ddlValue_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			NotifyPropertyChanged(sender, new System.ComponentModel.PropertyChangedEventArgs("Value"));
		}

	}
}
