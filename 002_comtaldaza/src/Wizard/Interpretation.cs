/*
 * A business object stored as a p:interpretation element that owns a collection of Test objects.
 * On load the collection is cleared and rebuilt with one Test per direct p:test child, in document
 * order; with no element, the existing tests are left as they are.
 */
using System.Xml;
using System.Xml.XPath;
using com.taldaza.Common;

namespace com.taldaza.Wizard
{
	/// <summary>
	/// Summary description for Interpretation.
	/// </summary>
	public class Interpretation : BusinessObject
	{

		TestCollection _testcollection = new TestCollection();			// tests associated with interpretation
		public TestCollection TestCollection
		{
			get{return _testcollection;}
		}

		public Interpretation()
		{
			InitializeInterpretation();
		}

		private void InitializeInterpretation()
		{
			_xmlElementName = "p:interpretation";
			_name = "Interpretation";
		}

		protected override void LoadFromXml()
		{
			base.LoadFromXml();
			LoadTestsFromXml();
		}
		
		private void LoadTestsFromXml()
		{
			if(XmlElement == null)
				return;
			
			// Clearing first stops a reload from duplicating tests.
			_testcollection.Clear();
			XPathNodeIterator iterator = XmlProcessor.GetXPathNodeIterator(XmlElement,"child::p:test");
			while(iterator.MoveNext())
				{
					XmlElement elem = XmlProcessor.GetCurrentElement(iterator);
					Test test = new Test(elem);
					_testcollection.Add(test);
				}
		}
	}
}
