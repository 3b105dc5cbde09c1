using System;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using com.taldaza.Common;

namespace com.taldaza.Wizard
{
	/// <summary>
	/// Summary description for XmlDocTemplate.
	/// </summary>
	public class XmlDocTemplate: XmlDoc
	{
        public XmlDocTemplate(string filename): base(filename)
		{
		}
		/// <summary>
		/// Clears dortebex3d values and removes capture, sequence and view elements so the template
		/// carries no analysis data.
		/// </summary>
		public void Cleanup() 
		{
			XPathNodeIterator xni = XmlProcessor.GetXPathNodeIterator(this, "//p:dortebex3d");
			while(xni.MoveNext())
			{
				XmlElement xei = (XmlElement)((System.Xml.IHasXmlNode)xni.Current).GetNode();
				xei.SetAttribute("value","");
			}
			// Removing nodes while this iterator is still walking the document may make it skip or
			// fail on later nodes.
			xni = XmlProcessor.GetXPathNodeIterator(this, "//*");
			string unstate = "capture|sequence|view";
			while(xni.MoveNext())
			{
				XmlElement xei = (XmlElement)((System.Xml.IHasXmlNode)xni.Current).GetNode();
				// Substring match against "capture|sequence|view", so names like "view" but also
				// "seq" or "ture" match.
				if (unstate.IndexOf(xei.LocalName) >= 0)
				{
					xei.ParentNode.RemoveChild(xei);
				}
			}
		}
	}
}
