using System;
using System.Windows.Forms;

namespace com.taldaza.Wizard.Controls
{
	/// <summary>
	/// Summary description for PointSelector.
	/// </summary>
	public class PointSelector : com.taldaza.Wizard.Controls.EditDropDownList,IControlXml
	{   
		#region instance variables
		private System.Xml.XmlElement xmlElement = null;
		private System.ComponentModel.IContainer components = null;
		
		private string filter = "";
		#endregion

		#region constructors
		public PointSelector()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Setting XmlElement loads the list at once, so the element must already sit in its
		/// document.
		/// </summary>
		public PointSelector(System.Xml.XmlElement elem)
		{
			InitializeComponent();
			XmlElement = elem;
		}
		#endregion

		#region properties
		public System.Xml.XmlElement XmlElement
		{
			get 
			{
				return xmlElement;
			}
			set
			{
				xmlElement = value;
				LoadFromXml();
			}		
		}
		#endregion

		#region methods
		/// <summary>
		/// Refills the point list from the element's p:dortebex3d parent, or from the element itself
		/// when it is p:dortebex3d.
		/// </summary>
		public void LoadFromXml()
		{
			// Cleared before the null check so a null element leaves an empty list.
			ddlValue.Items.Clear();
			if (XmlElement == null)
				return;

			System.Xml.XmlElement xmlDortebex3d;
			if (xmlElement.Name.Equals("p:dortebex3d"))
			{
				xmlDortebex3d = xmlElement;
			}
			else //Assume segment
			{
				// Any other element is taken to be a direct child of p:dortebex3d; if the parent is
				// not an element this cast throws.
				xmlDortebex3d   = (System.Xml.XmlElement) xmlElement.ParentNode;
			}

			System.Xml.XPath.XPathNodeIterator it;
			it = com.taldaza.Common.XmlProcessor.GetXPathNodeIterator(xmlDortebex3d, "child::p:point");
			while (it.MoveNext())
			{ 
				System.Xml.XmlElement childElement = (System.Xml.XmlElement) ((System.Xml.IHasXmlNode)it.Current).GetNode();
				string name = childElement.GetAttribute("name");
				ddlValue.Items.Add(name);
			}

			// Kinematics is read only when no p:point children exist, so explicit points always
			// win over derived ones.
			if (it.Count == 0)
			{
				//Attempt to derive a point list from the kinematics list
				Kinematics kin = Kinematics.GetKinematics(xmlDortebex3d);
				for (int i=0; i<kin.PointCount; i++)
				{
					string name = kin.Joints[i].Name;
					ddlValue.Items.Add(name);
				}
			}

			// Selecting the first item raises SelectedIndexChanged, which ends the current edit
			// during load.
			if (ddlValue.Items.Count > 0)
				ddlValue.SelectedIndex = 0;

		}

		public void SaveToXml()
		{
		}

		public string Filter
		{
			get
			{
				return filter;
			}
			set
			{
				filter = value;
			}
		}

		/// <summary>
		/// Hides the base Value; code that holds this control as EditDropDownList gets the base
		/// version.
		/// </summary>
		public new string Value
		{
			get
			{	
				if (ddlValue.SelectedItem != null)
					return ddlValue.SelectedItem.ToString();
				return "";
			}
			set 
			{
				if (value == null)
					return;
				if (ddlValue.Items.Contains(value))
					ddlValue.SelectedItem = value;
			}
		}

		private void EndCurrentEdit()
		{
			Global.ControlManager.EndCurrentEdit(this);
		}

		#endregion

		#region event handlers

		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.ddlValue.Name = "ddlValue";
			this.ddlValue.SelectedIndexChanged += new System.EventHandler(this.ddlValue_SelectedIndexChanged);
			this.Name = "PointSelector";
		}
		#endregion

		/// <summary>
		/// Ends the pending edit before announcing "All", so listeners read the committed state.
		/// </summary>
		private void ddlValue_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.EndCurrentEdit();
			NotifyPropertyChanged(sender, new System.ComponentModel.PropertyChangedEventArgs("All"));
		}
	}
}
