using System;
using System.Collections;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;

namespace com.taldaza.Wizard.Controls
{
	/// <summary>
	/// Edits the attributes of an element, one labelled text box each, stacked from the top. The
	/// attributes are those the schema declares for the element, followed by any others the
	/// element already has. Each box writes its attribute back when it is validated.
	/// </summary>
	public class EditAttributes : Panel
	{
		public EditAttributes()
		{
		}

		/// <summary>
		/// Replaces the boxes with those for the element. ContentHeight then gives the height they
		/// take.
		/// </summary>
		public void ShowAttributes(XmlSchema schema, XmlElement xmlElement)
		{
			ClearControls();

			ArrayList names = new ArrayList();
			XmlSchemaElement declaration = FindElement(schema, xmlElement);
			if (declaration != null && declaration.ElementSchemaType is XmlSchemaComplexType)
			{
				foreach (XmlSchemaAttribute attribute in ((XmlSchemaComplexType)declaration.ElementSchemaType).AttributeUses.Values)
				{
					// Attributes of other namespaces (xml:lang and the like) are left out.
					if (attribute.QualifiedName.Namespace == "" && !names.Contains(attribute.QualifiedName.Name))
					{
						names.Add(attribute.QualifiedName.Name);
					}
				}
			}
			foreach (XmlAttribute attribute in xmlElement.Attributes)
			{
				// Prefixed attributes and namespace declarations are not edited here.
				if (attribute.Prefix == "" && attribute.Name != "xmlns" && !names.Contains(attribute.Name))
				{
					names.Add(attribute.Name);
				}
			}

			foreach (string name in names)
			{
				AddControl(new Label(name), 0);
				TextBox box = new TextBox();
				// The attribute is chosen before the element is assigned, so the box loads that
				// attribute's value.
				box.ValueAttribute = name;
				box.XmlElement = xmlElement;
				AddControl(box);
			}
		}

		/// <summary>
		/// Finds the element's declaration: a global one first, else one declared inside the
		/// content of a global element.
		/// </summary>
		private static XmlSchemaElement FindElement(XmlSchema schema, XmlElement xmlElement)
		{
			XmlQualifiedName name = new XmlQualifiedName(xmlElement.LocalName, xmlElement.NamespaceURI);
			XmlSchemaElement declaration = schema.Elements[name] as XmlSchemaElement;
			if (declaration != null)
				return declaration;

			// Types already searched are skipped, so recursive content models end.
			ArrayList searched = new ArrayList();
			foreach (XmlSchemaElement global in schema.Elements.Values)
			{
				declaration = FindElement(global, name, searched);
				if (declaration != null)
					return declaration;
			}
			return null;
		}

		private static XmlSchemaElement FindElement(XmlSchemaElement parent, XmlQualifiedName name, ArrayList searched)
		{
			XmlSchemaComplexType type = parent.ElementSchemaType as XmlSchemaComplexType;
			if (type == null || searched.Contains(type))
				return null;
			searched.Add(type);
			return FindElement(type.ContentTypeParticle, name, searched);
		}

		private static XmlSchemaElement FindElement(XmlSchemaParticle particle, XmlQualifiedName name, ArrayList searched)
		{
			if (particle is XmlSchemaElement)
			{
				XmlSchemaElement element = (XmlSchemaElement)particle;
				if (element.QualifiedName == name)
					return element;
				return FindElement(element, name, searched);
			}
			if (particle is XmlSchemaGroupBase)
			{
				foreach (XmlSchemaObject item in ((XmlSchemaGroupBase)particle).Items)
				{
					XmlSchemaElement declaration = FindElement(item as XmlSchemaParticle, name, searched);
					if (declaration != null)
						return declaration;
				}
			}
			return null;
		}
	}
}
