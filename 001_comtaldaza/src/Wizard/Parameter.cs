/*
 * Maps the value and ref attributes of a p:parameter element to a double and a string, loaded when
 * the element is passed to the constructor. GetParameter follows one level of indirection. A
 * parameter whose value is 0 and whose ref is not empty is replaced by the parameter whose id
 * equals that ref.
 */
using System.Xml;
using com.taldaza.Common;
using System.Reflection;

namespace com.taldaza.Wizard
{
	/// <summary>
	/// Summary description for Parameter.
	/// </summary>
	public class Parameter : BusinessObject
	{
		private double	_value;
		public  double Value
		{
			get {return _value;}
			set
			{
				if(_value == value) return;
				_value = value;
				SetPropertyChanged(this,MethodBase.GetCurrentMethod());
			}
		}

		private string _ref = "";
		public string Reference
		{
			get {return _ref;}
			set
			{
				if(_ref == value) return;
				_ref = value;
				SetPropertyChanged(this,MethodBase.GetCurrentMethod());
			}
		}

		public static Parameter GetParameter(XmlElement elem)
		{
			Parameter param = new Parameter(elem);
			// Example: value="0" ref="g1" leads to a search for //p:parameter[@id='g1']. If no
			// element matches, the original parameter is returned unchanged.
			if(param.Value == 0 & param.Reference != "")
			{
				// Searches the whole document for an element named p:parameter, the name this
				// class saves under.
				string xpath = string.Format("//p:parameter[@id='{0}']",param.Reference);
				XmlElement paramelem = XmlProcessor.SelectSingleElement(elem,xpath);
				if(paramelem != null)
				{
					// The replacement is loaded from the referenced element, and its own ref is
					// not followed any further.
					param = new Parameter(paramelem);
				} // if
			} // if
			return param;
		} // GetParameter

		public Parameter(XmlElement elem):base(elem)
		{
			InitializeParameter();
		}

		private void InitializeParameter()
		{
			_xmlElementName = "p:parameter";
			_name = "Parameter";
		}

		// Method Overriding
		protected override void LoadFromXml()
		{
			base.LoadFromXml();
			_value    = Parser.ToDouble(GetAttribute("value"));
			_ref = GetAttribute("ref");
		}

		protected override void SaveToXml()
		{
			base.SaveToXml();
			SetAttribute("value",Value);
			SetAttribute("ref",Reference);
		}
	}
}
