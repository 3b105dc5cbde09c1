/*
 * Keeps an XML index of data files found under configured search folders. Refresh reads each
 * searchfolder setting and collects every file below that folder whose lower-cased extension is in
 * the type table. It then hands each file to AddFile, which records it under the p:protocol whose
 * id is that extension. A file already listed under its directory and name is not added again;
 * only its timestamps are rewritten.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;

using com.taldaza.Common;
using System.Xml.XPath;

namespace com.taldaza.Wizard
{
	public class XmlDocDatabase : XmlDoc
	{
		private ArrayList list;
		/// <summary>
		/// Maps a lower-cased extension to the element name used for it; it serves both as the scan
		/// filter and as the element to create.
		/// </summary>
		Hashtable htTypes;

		#region Constructors
		public XmlDocDatabase(string filename) : base(filename)
		{
			htTypes= new Hashtable();
			htTypes.Add(".3d", "p:dortebex3d");
			htTypes.Add(".ana", "p:analog");
			htTypes.Add(".awe", "p:analysis");
			htTypes.Add(".html", "p:report");
		}
		#endregion

		#region AddFile
		public void AddFile(string fullpath)
		{
			FileInfo fileinfo= new FileInfo(fullpath);
			string extension= fileinfo.Extension.ToLower();

			if(!htTypes.ContainsKey(extension))
				throw new ApplicationException(string.Format("Files of type {0} cannot be added to the database", extension));

			// The protocol is found by its id being the extension itself, such as ".3d".
			string xpathProtocol= string.Format("//p:protocol[@id='{0}']", extension);
			XmlElement elemProtocol= XmlProcessor.SelectSingleElement(this, xpathProtocol);
			// Without a matching protocol the file is silently skipped, with no error.
			if(elemProtocol == null)
				return;

			string path= fileinfo.DirectoryName;
			string value= fileinfo.Name;
			// Both values are quoted with XPathLiteral, so folder or file names holding
			// apostrophes still form valid XPath.
			string xpathFile= string.Format("child::*[@path={0}][@value={1}]", XPathLiteral(path), XPathLiteral(value));
			XmlElement elemFile= XmlProcessor.SelectSingleElement(elemProtocol, xpathFile);
			if(elemFile == null)
			{
				//We don't want to add files more than once
				//Create the element
				string name= (string)htTypes[extension];
				elemFile= XmlProcessor.CreateElement(elemProtocol, name);
				elemProtocol.AppendChild(elemFile);
				Global.FileManager.SetFileName(elemFile, fullpath);
			}
			
			// Timestamps are written on every call for an existing file, including when the file
			// was already listed.
			if(File.Exists(fullpath))
			{
				elemFile.SetAttribute("creationtime", fileinfo.CreationTime.ToString());
				elemFile.SetAttribute("lastaccesstime", fileinfo.LastAccessTime.ToString());
			}
		}
		#endregion

		public void Refresh()
		{
			string xpath= "//p:setting[@type='searchfolder']";
			XPathNodeIterator it= XmlProcessor.GetXPathNodeIterator(this, xpath);
			while(it.MoveNext())
			{
				XmlElement elem= (XmlElement)((IHasXmlNode)it.Current).GetNode();
				string rootfolder= elem.GetAttribute("value");
				Refresh(rootfolder);
			}
		}

		public void Refresh(string rootfolder)
		{
			if(!Directory.Exists(rootfolder))
				return;

			// The list is replaced for each root folder, so each pass adds only that folder's
			// files.
			list= new ArrayList();
			AddSearchDirectory(rootfolder, true);

			IEnumerator enumerator= list.GetEnumerator();
			while(enumerator.MoveNext())
			{
				string filename= (string)enumerator.Current;
				//Add next file
				AddFile(filename);
			}
		}

		void AddSearchDirectory(string path, bool recursive)
		{
			DirectoryInfo directory= new DirectoryInfo(path);
			// Files in this folder are filtered by extension; subfolders are entered only when
			// recursive is true, here always.
			foreach(FileSystemInfo info in directory.GetFileSystemInfos())
			{
				if(info is FileInfo)
				{
					string extension= info.Extension.ToLower();
					if(htTypes.ContainsKey(extension))
					{
						list.Add(info.FullName);
					}
				}
				else if(recursive)
				{
					AddSearchDirectory(info.FullName, recursive);
				}
			}
		}
	}
}
