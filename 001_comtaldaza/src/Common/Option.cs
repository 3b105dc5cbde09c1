/*
 * Reads a float value and a display text from an XML element's value and text attributes; an
 * unparsable value becomes 0.
 */
using System.Xml;

namespace com.taldaza.Common
{
	/// <summary>
	/// Summary description for Option.
	/// </summary>
	public class Option
	{
		float val;
		string text;
		
		public Option(XmlElement xmlOption)
		{
			val = Parser.ToFloat(xmlOption.GetAttribute("value"));
			text = xmlOption.GetAttribute("text");
		}

		public float Value
		{
			get
			{
				return val;
			}
		}

		public string Text
		{
			get
			{
				return text;
			}
		}
	}
}
