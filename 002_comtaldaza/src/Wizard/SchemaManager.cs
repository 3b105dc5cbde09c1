/*
 * Loads and compiles XML schemas, and reports schema problems to the trace instead of throwing.
 * The protocol schema is loaded into DefaultSchema when the class is first used, and the
 * parameterless and name-only particle lookups work against it. The element overload chooses a
 * schema path by the element's namespace URI, from among the gui, protocol and report namespaces.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Collections;

namespace com.taldaza.Wizard
{
	public partial class SchemaManager
	{

		/// <summary>
		/// A read failure here surfaces as a TypeInitializationException the first time
		/// SchemaManager is used.
		/// </summary>
		public static XmlSchema DefaultSchema	= ReadAndCompileSchema(Global.FileManager.GetFullPathFromAppSetting("UriSchemaProtocol"));
		
		public SchemaManager()
		{
		}

		public static XmlSchema ReadAndCompileSchema(XmlElement elem)
		{
			String filename = "";
			if (elem.NamespaceURI == @"http://www.taldaza.com/dortebex/wizard/gui")
			{
				filename = Global.FileManager.GetFullPathFromAppSetting("UriSchemaGUI");
			}
			if (elem.NamespaceURI == @"http://www.taldaza.com/dortebex/wizard/protocol")
			{
				filename = Global.FileManager.GetFullPathFromAppSetting("UriSchemaProtocol");
			}
			if (elem.NamespaceURI == @"http://www.taldaza.com/dortebex/wizard/report")
			{
				filename = Global.FileManager.GetFullPathFromAppSetting("UriSchemaReport");
			}
			return ReadAndCompileSchema(filename);
		}

		public static XmlSchema ReadAndCompileSchema(string filename)
		{
			// Read XmlSchema	
			Global.Trace("SchemaManager", "Reading and compling schema " + filename);
			XmlTextReader reader = new XmlTextReader(filename, new NameTable());
			XmlSchema schema = XmlSchema.Read(reader, new ValidationEventHandler(ValidationCallBack));
			// The reader is closed before compiling, since Compile works only on the schema
			// object.
			reader.Close();
			
			// Compile schema to collect information about elements, defaults etc.
			schema.Compile(new ValidationEventHandler(ValidationCallBack));
			return schema;
		}
		
		private static void ValidationCallBack(object sender, ValidationEventArgs args)
		{
			Global.Trace(args.Severity);
			Global.Trace(args.Message);
		}

		public static ArrayList GetArrayListParticles()
		{
			return GetArrayListParticles(DefaultSchema);
		}
		
		public static ArrayList GetArrayListParticles(string name)
		{
			return GetArrayListParticles(DefaultSchema, name);
		}
	}
}
