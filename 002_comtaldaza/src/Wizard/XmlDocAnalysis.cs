using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Xml.XPath;

using com.taldaza.Common;

namespace com.taldaza.Wizard
{
	public class XmlDocAnalysis : XmlDoc
	{
		public static string CreateNewAnalysis(string filename)
		{
			// The single '|' evaluates both operands; a null filename is still caught because the
			// first test is true.
			if((filename == null) | (filename == string.Empty))
				throw new ArgumentException("Need to supply a valid filename");

			string types3dfile= ".3d";
			FileInfo fileinfo= new FileInfo(filename);
			// The extension is checked as a substring of ".3d", the same way OpenFile checks it.
			if(types3dfile.IndexOf(fileinfo.Extension) < 0)
				throw new ArgumentException("Expected DORTEBEX 3d file");

			// Example: C:\run\jump.3d becomes C:\run\jump.awe.
			string filenameAnalysis= fileinfo.FullName.Replace(fileinfo.Extension, ".awe");
			bool analysisReplace= true;

			//Error check
			//if File exists then re-write
			if(File.Exists(filenameAnalysis))
			{
				string message= string.Format("Analysis \"{0}\" already exists. Do you want to replace it?", filenameAnalysis);
				DialogResult results= Global.ShowYesNoQuestion(message);
				if(results == DialogResult.No)
				{
					analysisReplace= false;
				}
			}

			// When the user keeps the existing file, its name is still returned and the caller
			// opens the old analysis.
			if(analysisReplace)
			{
				Kinematics kinematics= Kinematics.GetKinematics(filename);

				string filenameTemplate= Global.FileManager.GetFullPathFromAppSetting("UriTemplatesNewAnalysis");
				// Every analysis starts from the template named by the UriTemplatesNewAnalysis
				// setting; only its first p:protocol is filled in.
				XmlDoc template= new XmlDoc(filenameTemplate);
				XmlElement elemProtocol= XmlProcessor.SelectSingleElement(template.DocumentElement, "//p:protocol");
				XmlElement elemDortebex3d= XmlProcessor.CreateElement(elemProtocol, "p:dortebex3d");

				elemProtocol.AppendChild(elemDortebex3d);
				// The base path lets the analysis find the 3D file, which is stored by name only.
				elemProtocol.SetAttribute("base", fileinfo.DirectoryName);
				elemProtocol.SetAttribute("group", "Custom");

				elemDortebex3d.SetAttribute("name", kinematics.Title);
				elemDortebex3d.SetAttribute("unit", kinematics.Unit);
				elemDortebex3d.SetAttribute("value", fileinfo.Name);

				for(int i=0; i<kinematics.ControlPoints.Length; i++)
				{
					XmlElement elem= XmlProcessor.CreateElement(elemDortebex3d, "p:control");
					elem.SetAttribute("x", kinematics.ControlPoints[i].X.ToString());
					elem.SetAttribute("y", kinematics.ControlPoints[i].Y.ToString());
					elem.SetAttribute("z", kinematics.ControlPoints[i].Z.ToString());
					elemDortebex3d.AppendChild(elem);
				}
				
				// The last joint is left out, so a file with N joints yields N-1 point elements.
				for(int i=0; i<kinematics.Joints.Length-1; i++) //Note that the last joint is 'Dummy'
				{
					XmlElement elem= XmlProcessor.CreateElement(elemDortebex3d, "p:point");
					elem.SetAttribute("name", kinematics.Joints[i].Name);
					elemDortebex3d.AppendChild(elem);
				}

				for(int i=0; i<kinematics.Segments.Length; i++)
				{
					XmlElement elem= XmlProcessor.CreateElement(elemDortebex3d, "p:segment");
					elem.SetAttribute("name", kinematics.Segments[i].Name);
					elem.SetAttribute("from", kinematics.Segments[i].Joint1.Name);
					elem.SetAttribute("to", kinematics.Segments[i].Joint2.Name);
					elemDortebex3d.AppendChild(elem);
				}

				CreateNewAnalysis(elemProtocol, filenameAnalysis);
			}
			return filenameAnalysis;
		}

		public static void CreateNewAnalysis(XmlElement elem, string filename)
		{
			//Insert all ancestor reports
			string xpath;
			// Reports of enclosing elements are copied under the protocol so the generated file
			// carries them without its ancestors.
			xpath= "ancestor::*/p:report";
			XPathNodeIterator it= XmlProcessor.GetXPathNodeIterator(elem, xpath);
			XmlElement elemTo;
			while(it.MoveNext())
			{
				elemTo= (XmlElement)((IHasXmlNode)it.Current).GetNode();
				// Reports already directly under the protocol are skipped, so they are not
				// duplicated.
				if(elemTo.ParentNode != elem)
				{
					elem.AppendChild(elemTo.Clone());
				}
			}

			//Expand all referenced elements
			it= XmlProcessor.GetXPathNodeIterator(elem, "//p:dortebex3d[@ref!='']");
			string id;
			XmlNode xmlnode;
			while(it.MoveNext())
			{
				elemTo= XmlProcessor.GetCurrentElement(it);
				id= elemTo.GetAttribute("ref");
				xmlnode= XmlProcessor.SelectSingleNode(elem, string.Format("//p:dortebex3d[@id={0}]", XPathLiteral(id)));
				// The referenced content is placed before the element's own children; a missing id
				// makes xmlnode null and throws.
				elemTo.InnerXml= xmlnode.InnerXml + elemTo.InnerXml;
			}

			//Expand all referenced calibration elements
			it= XmlProcessor.GetXPathNodeIterator(elem, "//p:dortebex3d[@calibrationframe!='']");
			XmlElement elemDortebex3d;
			while(it.MoveNext())
			{
				elemDortebex3d= (XmlElement)((IHasXmlNode)it.Current).GetNode();
				id= elemDortebex3d.GetAttribute("calibrationframe");
				xmlnode= XmlProcessor.SelectSingleNode(elem, string.Format("//p:calibration[@id={0}]", XPathLiteral(id)));
				// Calibration content is prepended the same way, after references have been
				// expanded.
				elemDortebex3d.InnerXml= xmlnode.InnerXml + elemDortebex3d.InnerXml;
			}

			//Now save the new document to file
			XmlTextWriter writer= new XmlTextWriter(filename, null);
			writer.Formatting= Formatting.Indented;
			writer.WriteStartDocument();
			writer.WriteComment("Generated by DORTEBEX/Wizard on " + DateTime.Today.ToLongDateString() + " at " + DateTime.Now.ToLongTimeString() );
			writer.WriteComment("For more information, check our website at http://www.vendor.example" );
			writer.WriteComment("Copyright 1974 - " + DateTime.Now.Year + " (C) Sample Vendor Inc." );
			// The raw write means only the formatted protocol subtree is saved, not the whole
			// template.
			writer.WriteRaw(XmlProcessor.FormatXml(elem.OuterXml));
			writer.Flush();
			writer.Close();
		}


		#region Constructors
		public XmlDocAnalysis(string filename) : base(filename)
		{
			//The base constructor sets the filename
			FileInfo fileinfo= new FileInfo(filename);
			DocumentElement.SetAttribute("path", fileinfo.DirectoryName);
			DocumentElement.SetAttribute("value", fileinfo.Name);

			//Let's go setting the references to documents which are referenced by dortebex3d elements
			RefreshDocument();
		}

		/// <summary>
		/// Create a new analysis document from a protocol xml element. The newly created analysis element will be the child of this analysis document.
		/// 
		/// Note that we always want to get the path from the analysis, i.e. the *file which imported this file.
		/// </summary>
		/// <param name="elem"></param>
		public XmlDocAnalysis(XmlElement elem) : base(elem)
		{
			//Append the root node
			XmlElement elemProtocol= (XmlElement)ImportNode(elem, true);
			// The imported protocol becomes the document root, so this constructor must run only
			// on an empty document.
			AppendChild(elemProtocol);

			//Append all ansestor reports
			XPathNodeIterator it= XmlProcessor.GetXPathNodeIterator(elem, "ancestor::*/p:report");
			while(it.MoveNext())
			{
				XmlElement elemReport= (XmlElement)((IHasXmlNode)it.Current).GetNode();
				elemProtocol.AppendChild(ImportNode(elemReport, true));
			}

			//Set the path of importing document to this analysis document
			elemProtocol.SetAttribute("path", XmlProcessor.GetAttributeAncestorOrSelf(elem, "path"));
		}
		#endregion
	}
}
