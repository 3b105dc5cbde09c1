/*
 * A date picker with a check box that mirrors its state into an XmlElement. It writes a "checked"
 * attribute, and a "value" attribute only while checked. Assigning XmlElement loads the picker
 * from the element, and every ValueChanged writes it back through SaveToXml.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using com.taldaza.Common;

namespace com.taldaza.Wizard.Controls
{
	public class DateTimePicker : System.Windows.Forms.DateTimePicker, IControlXml
	{
		XmlElement xmlElement = null;

		public DateTimePicker()
		{
			InitializeComponent();
		}

		public DateTimePicker(XmlElement elem)
		{
			InitializeComponent();

			XmlElement = elem;
		}

		string filter = "";

		#region Accessors

		public XmlElement XmlElement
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

		public void LoadFromXml()
		{
			if (XmlElement == null)
			{
				return;
			}

			// Read before Value is set: setting it raises ValueChanged, whose SaveToXml writes the
			// picker's own "checked" state into the element.
			string isChecked = XmlElement.GetAttribute("checked");

			try
			{
				// A missing or unparseable value, or a date outside MinDate to MaxDate, throws and
				// falls back to the current time.
				Value = DateTime.Parse(XmlElement.GetAttribute("value"));
			}
			catch
			{
				Value = DateTime.Now;
			}

			try
			{
				// If this fails, the error is traced and the checked state stays as it was.
				Checked = Parser.ToBoolean(isChecked);
			}
			catch (Exception e)
			{
				Global.Trace(e);
			}

			// Writing back normalises the element; for example, an unchecked picker loses its
			// "value" attribute.
			SaveToXml();
		}

		public void SaveToXml()
		{
			if (XmlElement != null)
			{
				XmlElement.SetAttribute("checked", Checked.ToString());

				if (Checked.Equals(true))
				{
					XmlElement.SetAttribute("value", Value.ToString());
				}
				else
				{
					// Unchecked means no date, so the attribute is removed rather than left stale.
					XmlElement.RemoveAttribute("value");
				}
			}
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

		#endregion

		private void InitializeComponent()
		{
			this.CalendarMonthBackground = System.Drawing.Color.WhiteSmoke;
			this.MaxDate = new System.DateTime(2099, 12, 31, 0, 0, 0, 0);
			this.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.ShowCheckBox = true;
			this.ValueChanged += new System.EventHandler(this.DORTEBEXDateTimePicker_ValueChanged);
		}

		private void DORTEBEXDateTimePicker_ValueChanged(object sender, System.EventArgs e)
		{
			SaveToXml();
		}
	}
}
