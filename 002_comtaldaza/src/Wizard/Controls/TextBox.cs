/*
 * A text box bound to one attribute of an XmlElement. Text is loaded from the attribute whenever
 * the element or the attribute name is set, and written back when the box validates. Validation
 * always raises PropertyChanged for "Text"; ordinary edits raise it only while MonitorTextChange
 * is true.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows;
using System.Windows.Forms;
using System.Xml;

namespace com.taldaza.Wizard.Controls
{
	/// <summary>
	/// Summary description for TextBox.
	/// </summary>
	public class TextBox : System.Windows.Forms.TextBox,IControlXml
	{        
		private System.Xml.XmlElement _xmlElement = null;
		private string _filter = string.Empty;
		/// <summary>
		/// Name of the attribute that holds the text; it is "value" unless ValueAttribute is set.
		/// </summary>
		private string _attribute = "value";
		private bool _monitorTextChange = false;

		#region constructors
		public TextBox()
		{
			InitializeComponent();
			InitializeControl();
		}

		public TextBox(string name)
		{
			InitializeComponent();
			InitializeControl();
			this.Text = name;
		}
		public TextBox(System.Xml.XmlElement value)
		{
			InitializeComponent();
			InitializeControl();
			XmlElement = value;
		}

		private void InitializeControl()
		{
			// Assigning a handler, rather than adding one, gives PropertyChanged a non-null
			// delegate before any caller subscribes, so the handlers below can invoke it directly.
			PropertyChanged = new System.ComponentModel.PropertyChangedEventHandler(OnPropertyChanged );
		}
		#endregion

		#region properties
		public System.Xml.XmlElement XmlElement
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

		public string ValueAttribute
		{
			get
			{
				return _attribute;
			}
			set
			{
				_attribute = value;
				// Reloads at once, so switching from value to name replaces Text with the name
				// attribute, or with an empty string if it is absent, and discards unsaved edits.
				LoadFromXml();
			}
		}

		public bool MonitorTextChange
		{
			get
			{
				return _monitorTextChange;
			}
			set
			{
				_monitorTextChange = value;
			}
		}
		#endregion

		#region methods
		public void LoadFromXml()
		{
			if (_xmlElement == null)
				return;
			this.Text = _xmlElement.GetAttribute(_attribute);
		}

		public void SaveToXml()
		{
			if (_xmlElement == null)
				return;
			// Writes even when Text is unchanged, and creates the attribute if it does not exist.
			_xmlElement.SetAttribute(_attribute,this.Text);
		}
		#endregion

		#region events
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		#endregion

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.MaxLength = 255;
			this.Size = new System.Drawing.Size(300,20);
			this.Validating += new System.ComponentModel.CancelEventHandler(this.TextBox_Validating);
			this.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
		}
		#endregion

		#region event handlers
		private void TextBox_TextChanged(object sender, System.EventArgs e)
		{
			if(_monitorTextChange == false) return;
			PropertyChanged(this,new System.ComponentModel.PropertyChangedEventArgs("Text"));
		}

		protected virtual void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			return;
		}

		private void TextBox_Validating(object sender,System.ComponentModel.CancelEventArgs e)
		{
			this.SaveToXml();
			PropertyChanged(this,new System.ComponentModel.PropertyChangedEventArgs("Text"));
		}
		#endregion
	}
}
