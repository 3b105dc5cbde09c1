using System;
using System.Xml;
using System.Xml.XPath;
using System.IO;

namespace com.taldaza.Common
{
	/// <summary>
	/// Define xml namespaces and utility methods for processing xml nodes.
	/// </summary>
	public class XmlProcessor
	{

		#region Namespaces

		static string namespaceg = "http://www.taldaza.com/dortebex/wizard/gui";
		static string namespacep = "http://www.taldaza.com/dortebex/wizard/protocol";
		static string namespacer = "http://www.taldaza.com/dortebex/wizard/report";

    #endregion

		public	XmlProcessor()
		{
    }

    /// <summary>
		/// Utility method to create an element with the given name
		/// </summary>
		/// <param name="node">node whose document to use to create an element</param>
		/// <param name="name">element name</param>
		/// <returns>new</returns>
		public static XmlElement CreateElement(XmlNode node, string name) 
		{
			if (node == null)
				return null;

			// emulate namespace of the current xml element tag
			string xmlns = namespacep;
			// The prefix checks are plain string tests on the qualified name. A name with no known
			// prefix gets the protocol namespace.
			if (name.StartsWith("g:"))	// emulate namespace
				xmlns = namespaceg;
			if (name.StartsWith("p:"))
				xmlns = namespacep;
			if (name.StartsWith("r:"))
				xmlns = namespacer;


			// A document has no OwnerDocument, so it has to create the element itself.
			if (node is XmlDocument)
				return ((XmlDocument)node).CreateElement(name, xmlns);
			return node.OwnerDocument.CreateElement(name, xmlns);
		}

		/// <summary>
		/// Utility method to get an attribute within xmlElement node or
		///	from the ancestry of the node.
		/// </summary>
		/// <param name="xmlElement"></param>
		/// <param name="attribute"></param>
		/// <returns>value of attribute</returns>
		public static string GetAttributeAncestorOrSelf(XmlElement xmlElement,
			string attribute) 
		{
			// The attribute name is inserted into the XPath without escaping. position()=1 in
			// the reverse ancestor axis picks the nearest element, so the value comes from self
			// first, then the closest ancestor that has a non-empty value.
			string path = string.Format("ancestor-or-self::*[@{0}!='']" + 
				"[position()=1]", attribute);
			XmlElement dataNode = SelectSingleElement(xmlElement, path);
			if (dataNode != null)
				return dataNode.GetAttribute(attribute);
			
			return "";
		}

    /// <summary>
		/// Utility method to set default values for the attributes of 
		/// the specified node from the value of the ancestor node's value
		/// or the current node value if none is found
		/// </summary>
		/// <param name="xmlElement"></param>
		/// <param name="attribute"></param>
		public static void CopyAttributeFromAncestor(XmlElement xmlElement,
			string attribute) 
		{
			// find the value of url from within the current node
			// or in its ancestry
			string val = GetAttributeAncestorOrSelf(xmlElement, attribute);

			// set default url for new element to ancestor url
			string curVal = xmlElement.GetAttribute(attribute);
			// When no ancestor or self has a value, val is "", so the attribute is set to empty
			// rather than removed.
			if (val != curVal)
			{	
				xmlElement.SetAttribute(attribute, val);
			}
		}


		/// <summary>
		/// Utility method to set default values for the attributes of 
		/// the specified node from the value of the ancestor node's value
		/// or the current node value if none is found.  If no value 
		/// is found within the node or its ancestry the attribute is
		/// set to empty.
		/// </summary>
		/// <param name="xmlElement"></param>
		public static void CopyAttributesFromAncestor(XmlElement xmlElement) 
		{
			// inherit and reset any url attributes
			CopyAttributeFromAncestor(xmlElement, "path");
			CopyAttributeFromAncestor(xmlElement, "url");
		}

		/// <summary>
		/// Utility method to set the attribute to value if value 
		/// is not empty string or "0"; otherwise the attribute is removed
		/// </summary>
		///	<param name="xmlElement">xml element to set attribute</param>
		/// <param name="name">attribute name</param>
		/// <param name="value">attribute value or empty</param>
		public static void SetAttribute(XmlElement xmlElement, string name,
			string value)
		{
			// The non-short-circuit | evaluates both sides, which is harmless here. A null value
			// throws.
			if (value.Equals("") | value.Equals("0"))
				xmlElement.RemoveAttribute(name);
			else
				xmlElement.SetAttribute(name, value);
		}

		/// <summary>
		/// Utility method simply to set the attribute to a value to string
		/// </summary>
		///	<param name="xmlElement">xml element to set attribute</param>
		/// <param name="name">attribute name</param>
		/// <param name="value">attribute value or empty</param>
		public static void SetAttribute(XmlElement xmlElement, string name,
			object value)
		{
			// A null value throws here.
			SetAttribute(xmlElement, name, value.ToString());
		}

		/// <summary>
		/// Format xml to indent etc.
		/// </summary>
		/// <param name="text">xml</param>
		/// <returns>formatted xml</returns>
		public static string FormatXml(string text) 
		{
			XmlDocument doc = new XmlDocument();
			// Clearing the resolver stops LoadXml from fetching external DTDs or entities.
			doc.XmlResolver = null;
			doc.LoadXml(text);
			
			StringWriter sw = new StringWriter();
			XmlTextWriter xtw = new XmlTextWriter(sw);
			xtw.Formatting = Formatting.Indented;
			doc.WriteTo(xtw);
			xtw.Flush();
			return sw.ToString();
		}

		/// <summary>
		/// Helper function removes all attributes from element, marks
		/// it as removed and finally removes the element from its parent
		/// </summary>
		/// <param name="elem">element to remove</param>
		public static void RemoveElement(XmlElement elem) 
		{
			if (elem == null) { return; }
			// remove all attributes and mark as deleted
			elem.RemoveAll();
			// Setting the marker after RemoveAll means the detached element carries only
			// removed="true". Any caller still holding a reference can test for it.
			elem.SetAttribute("removed", "true");

			// Throws if the element has no parent.
			XmlNode parent = elem.ParentNode;
			// remove the element from its parent
			parent.RemoveChild(elem);
		}

		/// <summary>
		/// Returns a pointer to the current node from within an XPath document.
		/// </summary>
		/// <param name="doc">XPathDocument; the document whose nodes are being navigated.</param>
		/// <param name="xpath">Xml pathway string; the pathway being navigated to retrieve a node list.</param>
		/// <returns>A pointer to the current node only if a node is found; otherwise, a null value.</returns>
		public static XPathNodeIterator GetXPathNodeIterator(XPathDocument doc, string xpath) 
		{
			if (doc == null) { return null; }

			XPathNavigator nav = doc.CreateNavigator();
			XPathExpression expr = nav.Compile(xpath);
			return nav.Select(expr);

		}

		/// <summary>
		/// Returns the current XmlElement to which the node iterator is pointing.
		/// </summary>
		/// <param name="it">Navigator that has an iterator list of node pointers.</param>
		/// <returns>A pointer to an XmlElement node.</returns>
		public static XmlElement GetCurrentElement(XPathNodeIterator it) 
		{
			// Valid only for navigators over an XmlDocument. A navigator from an XPathDocument
			// does not implement IHasXmlNode, so the cast fails.
			return  
				(XmlElement)((IHasXmlNode)it.Current).GetNode();
		}

		/// <summary>
		/// Returns a pointer to the current element in the xml document node list.
		/// </summary>
		/// <param name="node">Node that contains list of elements.</param>
		/// <param name="xpath">Pathway string to travel to get the elements in Xml.</param>
		/// <returns>A pointer to the current node only if a node is found; otherwise, a null value.</returns>
		public static XPathNodeIterator GetXPathNodeIterator(XmlNode node, string xpath) 
		{
			if (node == null) { return null; }

			XPathNavigator nav = node.CreateNavigator();
			XPathExpression expr = nav.Compile(xpath);
			return GetXPathNodeIterator(node, expr);
		}

		/// <summary>
		/// Returns a pointer to the current element of the expression compiled in the given Xml
		/// node.
		/// </summary>
		/// <param name="node">Node that contains list of elements.</param>
		/// <param name="expr">Compiled expression used to return a set of nodes.</param>
		/// <returns></returns>
		public static XPathNodeIterator GetXPathNodeIterator(XmlNode node, XPathExpression expr) 
		{
			
			XPathNavigator nav = node.CreateNavigator();
			// Binding the namespace manager lets g:, p: and r: prefixes resolve in the expression.
			expr.SetContext(GetXmlNameSpaceManager(node));
			return nav.Select(expr);
		}

    /// <summary>
		/// Get or create the specified element
		/// </summary>
		/// <param name="xmlParent">parent</param>
		/// <param name="name">element of parent to search and return or create</param>
		/// <returns>element</returns>
		public static XmlElement SelectOrCreateChildElement(XmlElement xmlParent,
			string name) 
		{
			// try get the single child
			XmlElement el = SelectSingleElement(xmlParent, "child::" + name);
			// create a default one if none found
			if (el == null) 
			{
				el = CreateElement(xmlParent, name);
				// The new element is appended last among the children and returned.
				xmlParent.AppendChild(el);
			}
			return el;
		}

    /// <summary>
		/// Utility method to search for the single element within
		/// the node using the xpath 
		/// </summary>
		/// <param name="node">node to search</param>
		/// <param name="xpath">xml xpath</param>
		/// <returns>xml element as an XmlElement instance
		/// </returns>
		public static XmlElement SelectSingleElement(XmlNode node, string xpath) 
		{
			if (node == null)
				return null;
			
			// Use XPath to find the child node
			return  (XmlElement) SelectSingleNode(node, xpath);
		}

		/// <summary>
		/// Utility method to search for the single node within
		/// the node using the xpath 
		/// </summary>
		/// <param name="node">node to search</param>
		/// <param name="xpath">xml xpath</param>
		/// <returns>xml node as an XmlNode instance
		/// </returns>
		public static XmlNode SelectSingleNode(XmlNode node, string xpath) 
		{
			if (node == null)
				return null;
			
			// Use XPath to find the child node
			return node.SelectSingleNode(xpath, GetXmlNameSpaceManager(node));
		}

		/// <summary>
		/// Create an instance of namespace manager to use in Xpath calls
		/// on the specified node
		/// </summary>
		/// <param name="node"></param>
		/// <returns></returns>
		public static XmlNamespaceManager GetXmlNameSpaceManager(XmlNode node) 
		{
			if (node == null)
				return null;

			XmlNamespaceManager nameSpaceManager;
			// A document has no OwnerDocument, so its own NameTable is used. Any other node
			// without an owner makes the cast throw.
			if (node.OwnerDocument != null)
				nameSpaceManager  = new XmlNamespaceManager(node.OwnerDocument.NameTable);
			else //node may be document itself
				nameSpaceManager  = new XmlNamespaceManager(((XmlDocument)node).NameTable);
			// These prefixes must match the ones CreateElement recognises, or elements it creates
			// cannot be found by XPath.
			nameSpaceManager.AddNamespace("g", namespaceg);
			nameSpaceManager.AddNamespace("p", namespacep);
			nameSpaceManager.AddNamespace("r", namespacer);

			return nameSpaceManager;
		}

	}
}
