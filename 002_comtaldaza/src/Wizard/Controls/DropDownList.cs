using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace com.taldaza.Wizard.Controls
{
	/// <summary>
	/// Drop-down list bound to an xml element.
	/// </summary>
	public class DropDownList : ComboBox, IControlXml
	{
		public event PropertyChangedEventHandler PropertyChanged = null; 
		private XmlElement xmlElement = null;
		private string filter = "";

		public DropDownList()
		{
			// This call is required by the Windows.Forms Designer
			InitializeComponent();

			// Add any initialization after the InitializeComponent call
			InitializeControl();
		}
		/// <summary>
		/// Loads the element before InitializeComponent wires the change handlers, so filling the
		/// list here neither writes back to the element nor raises PropertyChanged.
		/// </summary>
		public DropDownList(XmlElement elem)
		{
			XmlElement = elem;
			// This call is required by the Windows.Forms Designer
			InitializeComponent();

			// Add any initialization after the InitializeComponent call
			InitializeControl();
		}

		/// <summary>
		/// Initializes the control
		/// </summary>
		private void InitializeControl()
		{
			// Gives the event a handler before any change handler can run, so those handlers raise
			// it without a null check.
			PropertyChanged = new PropertyChangedEventHandler(OnPropertyChanged);
		}


		#region IControlXml Members

		/// <summary>
		/// Gets or sets the current xml element
		/// </summary>
		public XmlElement XmlElement
		{
			get
			{
				return xmlElement;
			}
			set
			{
				xmlElement = value;
				// When set after construction, the load can raise TextChanged, which writes the
				// value straight back to the element and raises PropertyChanged.
				LoadFromXml();
			}
		}

		/// <summary>
		/// Gets or sets the filter
		/// </summary>
		public string Filter
		{
			get { return filter; }
			set { filter = value; }
		}

		/// <summary>
		/// Loads the xml element
		/// </summary>
		public void LoadFromXml()
		{
			if (XmlElement == null)
				return;
			// Only element children are items; a text or comment child is passed over.
			foreach(XmlNode node in XmlElement.ChildNodes)
			{
				if (node is XmlElement) Items.Add(((XmlElement)node).GetAttribute("name"));
			}
			// Set after the items are added so the value can match a list entry.
			Text = XmlElement.GetAttribute("value");
		}

		/// <summary>
		/// Saves the xml element
		/// </summary>
		public void SaveToXml()
		{
		}

		#endregion
		#region Component Designer generated code
		/// <summary> 
		/// Clears the text selection
		/// </summary>
		public void ClearSelection()
		{
			if (Text.Length > 0)
				SelectionLength = 0;
		}
		private void InitializeComponent()
		{
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.Size = new System.Drawing.Size(300, 20);
			this.Validated += new System.EventHandler(this.DropDownList_Validated);
			this.TextChanged += new System.EventHandler(this.DropDownList_TextChanged);
			this.SelectedIndexChanged += new System.EventHandler(this.DropDownList_SelectedIndexChanged);

		}
		#endregion
		private void Save()
		{
			if (XmlElement != null)
				XmlElement.SetAttribute("value", Text);
		}

		#region Event handlers

		/// <summary>
		/// Called when a property has been changed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
		}
		#endregion

		private void DropDownList_TextChanged(object sender, EventArgs e)
		{
			// All three handlers save first, so PropertyChanged listeners see the element already
			// updated.
			Save();
			PropertyChanged(sender, new PropertyChangedEventArgs("Value"));
		}

		private void DropDownList_SelectedIndexChanged(object sender, EventArgs e)
		{
			Save();
			PropertyChanged(sender, new PropertyChangedEventArgs("Value"));
		}

		private void DropDownList_Validated(object sender, EventArgs e)
		{
			Save();
			PropertyChanged(sender, new PropertyChangedEventArgs("Value"));
		}
	}
}
