/*
 * Extends XmlDocument with a file name and a dirty flag. Node insert, change and remove events set
 * the flag, and saving clears it. Element lookups and XPath queries are passed on to XmlProcessor,
 * and ids are put into XPath through a quoting helper so any string stays a literal.
 * RefreshDocument walks every p:dortebex3d and p:event element and refreshes the object built from
 * each, logging and skipping any element that fails.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using System.Runtime.Remoting.Messaging;

using com.taldaza.Common; 

namespace com.taldaza.Wizard
{
	public delegate void RefreshDocumentDelegate();

	public class XmlDoc : XmlDocument
	{
		private string filename;
		/// <summary>
		/// Becomes true on any tracked change after loading; the handlers are attached only after
		/// Load, so loading itself leaves it false.
		/// </summary>
		private bool dirty= false;

		#region Constructors
		public XmlDoc(string filename) : base()
		{
			this.filename= filename;
			Load(filename);
			InitializeDocument(); 
		}

		public XmlDoc(XmlElement elem) : base()
		{
			// This constructor leaves filename null, so Save throws until SaveAs supplies a path.
			InitializeDocument(); 
		}

		private void InitializeDocument()
		{
			NodeInserted+= new XmlNodeChangedEventHandler(DocumentChanged);
			NodeChanged+= new XmlNodeChangedEventHandler(DocumentChanged);
			NodeRemoved+= new XmlNodeChangedEventHandler(DocumentChanged);
		}
		#endregion

		#region Public properties
		public bool IsDirty
		{
			get{return dirty;}
			set{dirty= value;}
		}

		public string FileName
		{
			get{return filename;}
		}
		#endregion

		#region Public methods
		public void Save()
		{
			// Save(filename) resolves to the XmlDocument overload that takes a path, not to this
			// method.
			if(filename == null) throw new ApplicationException("Invalid filename - cannot save document!");
			Save(filename);
			IsDirty= false;
		}

		public void SaveAs(string newfilename)
		{
			// The new name is kept even if the save that follows throws.
			filename= newfilename;
			Save();
		}

		#region CreateElement
		public XmlElement CreateElement(string name)
		{
			return XmlProcessor.CreateElement(this, name);
		}
		#endregion

		#region SelectSingleElement
		public XmlElement SelectSingleElement(string xpath)
		{
			return XmlProcessor.SelectSingleElement(this, xpath);
		}
		#endregion

		#region Xpath
		public XPathNodeIterator GetXPathNodeIterator(string xpath)
		{
			return XmlProcessor.GetXPathNodeIterator(this, xpath);
		}

		public XmlElement GetCurrentElement(XPathNodeIterator it)
		{
			return XmlProcessor.GetCurrentElement(it);
		}

		/// <summary>
		/// Builds an XPath string literal that is safe for any value.
		/// </summary>
		protected static string XPathLiteral(string value)
		{
			if(value == null) value= string.Empty;
			// Picks a quote character the value lacks, so "it's" becomes a double-quoted literal.
			if(value.IndexOf('\'') < 0) return "'" + value + "'";
			if(value.IndexOf('"') < 0) return "\"" + value + "\"";
			// With both quote kinds, each apostrophe is emitted separately: a'b"c becomes
			// concat('a',"'",'b"c').
			return "concat('" + value.Replace("'", "',\"'\",'") + "')";
		}
		#endregion

		#region GetElementById
		public override XmlElement GetElementById(string id)
		{
			string xpath= string.Format("//*[@id={0}]", XPathLiteral(id));
			return SelectSingleElement(xpath);
		}
		#endregion

		#region RefreshDocument
		public void RefreshDocument()
		{
			RefreshDocumentDelegate del= new RefreshDocumentDelegate(RefreshDocumentSlow);
			// Runs on the caller's thread, so the document is refreshed before the caller reads or
			// edits it, and never by two threads at once.
			del();
			// Called directly with null only to write the trace line once the refresh has
			// finished.
			RefreshDocumentCallback(null);
		}

		private void RefreshDocumentSlow()
		{
			// Kinematics are refreshed before events.
			RefreshKinematics();
			RefreshEvents();
		}

		private void RefreshDocumentCallback(IAsyncResult ar)
		{
			Global.Trace(this, "Finished refreshing document");
		}


		private void RefreshKinematics()
		{
			string xpath= "//p:dortebex3d";
			XPathNodeIterator it= GetXPathNodeIterator(xpath);
			while(it.MoveNext())
			{
				XmlElement elem= GetCurrentElement(it);
				try
				{
					// A null result is skipped, and an exception is traced so that the remaining
					// elements are still refreshed.
					Kinematics kinematics= Kinematics.GetKinematics(elem);
					if(kinematics != null)
						kinematics.Refresh();
				}
				catch(Exception e)
				{
					Global.Trace(e);
				}
			}
		}

		private void RefreshEvents()
		{
			XPathNodeIterator it= GetXPathNodeIterator("//p:event");
			while(it.MoveNext())
			{
				try
				{
					XmlElement elem= GetCurrentElement(it);
					// Building and refreshing are both inside the try, so one bad event element
					// does not stop the loop.
					Event _event= new Event(elem);
					_event.Refresh();
				}
				catch(Exception e)
				{
					Global.Trace(e);
				}
			}
		}
		#endregion
		#endregion

		#region Private methods
		/// <summary>
		/// Document changed event.
		/// </summary>
		private void DocumentChanged(object sender, XmlNodeChangedEventArgs e)
		{
			//We're not going to mark the document as changed for inserted XmlText nodes
			if((e.Action == XmlNodeChangedAction.Insert) &&
				(e.Node is XmlText))
				return;

			// Any other insert, change or removal marks the document as needing a save.
			IsDirty= true;
		}
		#endregion
	}
}
