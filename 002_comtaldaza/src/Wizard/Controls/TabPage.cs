/*
 * A light-coloured tab page with 4-pixel padding and a string ID that is empty by default. It
 * hands the adding and clearing of its controls to Global.ControlManager, passing itself as the
 * target page.
 */
using System.Drawing;
using System.Windows.Forms;

namespace com.taldaza.Wizard.Controls
{
	/// <summary>
	/// Summary description for TabPage.
	/// </summary>
	public class TabPage : System.Windows.Forms.TabPage
	{
		private string id = "";
		
		public TabPage()
		{
			InitializeComponent();
			InitializeControls();
		}

		#region methods
		public void AddControl(string typename)
		{
			Global.ControlManager.AddControl(this,typename);
		}

		/// <summary>
		/// Both AddControl overloads pass this page first, so the manager places the controls on
		/// it.
		/// </summary>
		public void AddControl(System.Xml.XmlElement elem,string category)
		{
			Global.ControlManager.AddControl(this,elem,category);
		}
		
		public void ClearControls()
		{
			Global.ControlManager.ClearControls(this);
		}
		#endregion

		private void InitializeControls()
		{
            
		}
		
		public string ID
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.DockPadding.All = 4;
		}
		#endregion
	}
}
