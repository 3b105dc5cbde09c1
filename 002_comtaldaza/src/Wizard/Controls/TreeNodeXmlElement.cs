/*
 * Mirrors an XmlElement as a tree node, along with its child elements that pass the filter,
 * recursively. Setting XmlElement runs Refresh, which clears the child nodes and sets the text,
 * mandatory colour and icon from the element. Refresh then builds a child node for each accepted
 * child element, and each child refreshes itself in turn. RemoveNode deletes the element from its
 * XML parent and the node from the tree, after a mandatory check and an optional confirmation.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

using com.taldaza.Common;

namespace com.taldaza.Wizard.Controls
{
	/// <summary>
	/// Summary description for TreeNodeXmlElement.
	/// </summary>
	public class TreeNodeXmlElement : TreeNode
	{
		#region Variables
		int					step;
		bool				mandatory=false;
		XmlElement			xmlElement;
		string				filter="*";
		#endregion

		#region constructors

		public TreeNodeXmlElement()
		{}

		public TreeNodeXmlElement(string name):base(name)
		{}

		public TreeNodeXmlElement(XmlElement elem)
		{
			this.XmlElement = elem;
		}

		public TreeNodeXmlElement(XmlElement elem,string filter)
		{
			// Set before XmlElement because assigning XmlElement triggers Refresh, and its
			// AddChildren step reads the filter.
			this.filter = filter;
			XmlElement = elem;
		}
		#endregion

		#region Properties
		public bool Mandatory
		{
			get { return mandatory; }
			set { mandatory = value; }
		}

		public int Step
		{
			get{return step;}
			set{step=value;}
		}

		public XmlElement XmlElement
		{
			get	{ return xmlElement ; }
			set
			{ 
				xmlElement = value;
				// A null value clears the stored element but leaves the existing text and children
				// in place.
				if(value==null)
					return;

				Refresh();
			}
		}
		#endregion

		#region Methods
		public void Refresh()
		{
			RemoveChildren();
			InitializeNode();
			AddChildren();
		}

		public void RemoveChildren()
		{
			if(this.Nodes.Count==0)
				return;
			for(int i=this.Nodes.Count-1;i>=0;i--) 
				this.Nodes.RemoveAt(i);
		}

		public void AddChildren()
		{
			if(xmlElement==null)
				return;

			foreach(XmlNode n in XmlElement.ChildNodes)
			{
				if(n is XmlElement)
					if(FilterManager.Check((XmlElement)n,filter))
					{
						// The child's constructor refreshes it, so the whole accepted subtree is
						// built from here.
						TreeNodeXmlElement child = new TreeNodeXmlElement((XmlElement)n,filter);
						this.Nodes.Add(child);
					}
			}
		}

		public void InitializeNode()
		{
			// The label falls back from name to value to id to the element's local name; an
			// element with only id="v1" shows "v1".
			string name = xmlElement.GetAttribute("name");
			
			if(name.Equals(""))
				name = xmlElement.GetAttribute("value");
			
			if(name.Equals(""))
				name = xmlElement.GetAttribute("id");
			
			if(name.Equals(""))
				name = xmlElement.LocalName;
			
			Text = name;

			string m = xmlElement.GetAttribute("mandatory");
			// The attribute overrides only when present; without it the current Mandatory value is
			// kept.
			if(!m.Equals(""))
				mandatory=Parser.ToBoolean(m);

			if(Mandatory)
				ForeColor = Color.Red;
			
			ImageIndex = Global.IconFactory.GetGeneralImageIndex(XmlElement.LocalName);
			SelectedImageIndex = ImageIndex;
		}

		public bool RemoveNode()
		{
			bool ok=false;
			if(xmlElement==null) 
			{
				Global.ShowMessage(String.Format("The \"{0}\" cannot be removed!" ,this.Text));
				ok=false;
				return ok;
			}
			if(Mandatory)
			{
				Global.ShowMessage(String.Format("The {0} \"{1}\" is mandatory"+ Environment.NewLine + "so it can not be removed from this analysis",XmlElement.LocalName,this.Text));
			}
			else
			{
				DialogResult dlg = DialogResult.Yes;
				// Confirmation is asked only when the FormConfirmRemoveNodeFromTree setting parses
				// as true; otherwise removal goes ahead without asking.
				if(Parser.ToBoolean(Global.GetAppSetting("FormConfirmRemoveNodeFromTree")))
				{
					string msg = String.Format("Are you sure you want to remove the {0} \"{1}\"?",XmlElement.LocalName,this.Text);
					dlg = Global.ShowYesNoQuestion(msg);
				}
				if(dlg==DialogResult.Yes)
				{
					// The XML element is removed first; a failure while removing the tree node is
					// ignored, and the call still reports success.
					XmlElement.ParentNode.RemoveChild(XmlElement);
					
					try
					{
						this.Remove();
					}
					catch{}

					ok=true;
				}
			}
			return ok;
		}
		#endregion
	}
}
