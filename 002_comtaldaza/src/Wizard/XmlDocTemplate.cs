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
			// The elements are listed first: removing a node while the iterator walks the document
			// ends the walk there.
			xni = XmlProcessor.GetXPathNodeIterator(this, "//*");
			System.Collections.ArrayList elements = new System.Collections.ArrayList();
			while(xni.MoveNext())
				elements.Add(((System.Xml.IHasXmlNode)xni.Current).GetNode());
			string unstate = "capture|sequence|view";
			foreach(XmlElement xei in elements)
			{
				// Only the names themselves match, not a part of one such as "i" or "que".
				if (Array.IndexOf(unstate.Split('|'), xei.LocalName) >= 0)
				{
					xei.ParentNode.RemoveChild(xei);
				}
			}
		}
	}
}
