using System;
using System.Collections;
using System.Xml.Schema;

namespace com.taldaza.Wizard
{
	/// <summary>
	/// The particles of a compiled schema: the names of the elements it declares, and the
	/// names of the elements each element may contain.
	/// </summary>
	public partial class SchemaManager
	{
		/// <summary>
		/// Every element name the schema declares, globally or inside other elements, once each
		/// in the order first met.
		/// </summary>
		public static ArrayList GetArrayListParticles(XmlSchema schema)
		{
			ArrayList names = new ArrayList();
			foreach (XmlSchemaElement elem in GetDeclarations(schema))
				names.Add(elem.QualifiedName.Name);
			return names;
		}

		/// <summary>
		/// The names of the elements that an element of that (local) name may contain, once
		/// each; empty when the schema does not declare the name.
		/// </summary>
		public static ArrayList GetArrayListParticles(XmlSchema schema, string name)
		{
			ArrayList names = new ArrayList();
			foreach (XmlSchemaElement elem in GetDeclarations(schema))
			{
				if (elem.QualifiedName.Name != name)
					continue;
				foreach (XmlSchemaElement child in GetChildren(schema, elem))
					if (!names.Contains(child.QualifiedName.Name))
						names.Add(child.QualifiedName.Name);
			}
			return names;
		}

		/// <summary>
		/// The first declaration of each element name reachable from the global elements.
		/// </summary>
		private static ArrayList GetDeclarations(XmlSchema schema)
		{
			ArrayList declarations = new ArrayList();
			Hashtable seen = new Hashtable();
			foreach (XmlSchemaElement elem in schema.Elements.Values)
				AddDeclaration(schema, elem, declarations, seen);
			return declarations;
		}

		private static void AddDeclaration(XmlSchema schema, XmlSchemaElement elem, ArrayList declarations, Hashtable seen)
		{
			if (seen.ContainsKey(elem.QualifiedName.Name))
				return;
			seen.Add(elem.QualifiedName.Name, elem);
			declarations.Add(elem);
			foreach (XmlSchemaElement child in GetChildren(schema, elem))
				AddDeclaration(schema, child, declarations, seen);
		}

		/// <summary>
		/// The element declarations in the element's content model; references are resolved to
		/// the global elements they name.
		/// </summary>
		private static ArrayList GetChildren(XmlSchema schema, XmlSchemaElement elem)
		{
			ArrayList particles = new ArrayList();
			XmlSchemaComplexType type = elem.ElementSchemaType as XmlSchemaComplexType;
			if (type != null)
				AddParticles(type.ContentTypeParticle, particles);
			ArrayList children = new ArrayList();
			foreach (XmlSchemaElement particle in particles)
			{
				XmlSchemaElement child = particle;
				if (!child.RefName.IsEmpty && schema.Elements.Contains(child.RefName))
					child = (XmlSchemaElement)schema.Elements[child.RefName];
				children.Add(child);
			}
			return children;
		}

		private static void AddParticles(XmlSchemaParticle particle, ArrayList particles)
		{
			if (particle is XmlSchemaElement)
				particles.Add(particle);
			else if (particle is XmlSchemaGroupBase)
				foreach (XmlSchemaParticle item in ((XmlSchemaGroupBase)particle).Items)
					AddParticles(item, particles);
			else if (particle is XmlSchemaGroupRef)
				AddParticles(((XmlSchemaGroupRef)particle).Particle, particles);
		}
	}
}
