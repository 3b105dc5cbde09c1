using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using com.taldaza.Common;

namespace com.taldaza.Wizard.Controls
{
	/// <summary>
	/// A check box that can be bound to an XmlElement: Text comes from its name attribute and
	/// Checked from its value attribute, which is written back whenever the box changes.
	/// </summary>
	public class CheckBox : System.Windows.Forms.CheckBox, IControlXml
	{
		private XmlElement _xmlElement = null;
		private string _filter = string.Empty;

		#region constructors
		public CheckBox()
		{
			InitializeComponent();
		}

		public CheckBox(XmlElement value)
		{
			InitializeComponent();
			XmlElement = value;
		}
		#endregion

		#region properties
		/// <summary>
		/// Assigning an element loads it immediately; null keeps the current Text and Checked.
		/// </summary>
		public XmlElement XmlElement
		{
			get
			{
				return _xmlElement;
			}
			set
			{
				_xmlElement = value;
				LoadFromXml();
			}
		}

		public string Filter
		{
			get
			{
				return _filter;
			}
			set
			{
				_filter = value;
			}
		}
		#endregion

		#region methods
		/// <summary>
		/// A missing or unparsable value reads as unchecked.
		/// </summary>
		public void LoadFromXml()
		{
			if (_xmlElement == null)
				return;
			this.Text = _xmlElement.GetAttribute("name");
			this.Checked = Parser.ToBoolean(_xmlElement.GetAttribute("value"));
		}

		public void SaveToXml()
		{
			if (_xmlElement == null)
				return;
			_xmlElement.SetAttribute("value", this.Checked.ToString());
		}
		#endregion

		#region events
		public event PropertyChangedEventHandler PropertyChanged;
		#endregion

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Size = new System.Drawing.Size(300, 24);
			this.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
		}
		#endregion

		#region event handlers
		/// <summary>
		/// The state is saved before the change is announced, so listeners read the saved value.
		/// </summary>
		private void CheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			SaveToXml();
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs("Checked"));
			}
		}
		#endregion
	}
}
