using System;
using System.Xml;

namespace com.taldaza.Wizard
{
	/// <summary>
	/// Tests element names against a filter, a list of names each followed by "|" (as
	/// FilterParticles writes it). An empty filter, "*" or an "All" entry lets every name pass.
	/// </summary>
	public class FilterManager
	{
		public static bool Check(string name, string filter)
		{
			if (filter == null || filter == "" || filter == "*")
				return true;
			string entries = "|" + filter.TrimEnd('|') + "|";
			return entries.IndexOf("|All|") > -1 || entries.IndexOf("|" + name + "|") > -1;
		}

		public static bool Check(XmlElement elem, string filter)
		{
			return Check(elem.LocalName, filter);
		}
	}
}
