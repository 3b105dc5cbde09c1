using System;
using System.ComponentModel;
using System.Reflection;
using System.Xml;
using System.Xml.XPath;
using System.Data;
using System.Diagnostics;
using com.taldaza.Common;

namespace com.taldaza.Wizard
{
	/// <summary>
	/// This class is the base class for all business objects.
	/// </summary>
	public class BusinessObject : System.ComponentModel.Component, System.IDisposable, IComparable
	{
		#region Events

		public PropertyChangedEventHandler PropertyChanged;

		#endregion

		#region Members

		protected 
		XmlElement _xmlElement;

		#endregion

		#region Properties

		[Category("Business Object"),Description("Unique key")]
		public String Key
		{
			get{return _key;}
			set
			{
				if(_key == value) return;
				_key = value;
				SetPropertyChanged(this,MethodBase.GetCurrentMethod());
			}
		}

		[Category("Business Object"),Description("Parent Business Object")]
		public BusinessObject Parent
		{
			get{return _parent;}
			set
			{
				if(_parent == value) return;
				_parent = value;
				// Only the first parent assignment creates an element; an object that already has
				// one keeps it and is not moved under the new parent.
				if(_xmlElement == null && _parent != null && _parent.XmlElement != null)
				{
					// The element is created through the parent's element so that it belongs to
					// the same document and can be appended.
					_xmlElement = XmlProcessor.CreateElement(_parent.XmlElement,_xmlElementName);
					_parent.XmlElement.AppendChild(_xmlElement);
					return;
				}
			}
		}

		[Category("Business Object"),Description("XmlElement")]
		public XmlElement XmlElement
		{
			get {return _xmlElement;}
			set 
			{
				// The element is stored before loading because LoadFromXml reads attributes
				// through this property.
				_xmlElement = value;
				if(value == null) return;
				// Loading assigns the fields directly, so only the single change event below is
				// raised for the whole load.
				LoadFromXml(); 
				SetPropertyChanged(this,MethodBase.GetCurrentMethod());
			}
		}

		[Category("Business Object"),Description("Identification")]
		public string Id
		{
			get{return _id;}
			set
			{
				if( _id == value) return;
				_id = value;
				SetPropertyChanged(this,MethodBase.GetCurrentMethod());
			}
		}

		[Category("Business Object"),Description("Description")]
		public string Description
		{
			get{return _name;}
			set
			{
				if(_name == value) return;
				_name = value;
				SetPropertyChanged(this,MethodBase.GetCurrentMethod());
			}
		}

		[Category("Business Object"),Description("XmlElementName")]
		public string XmlElementName
		{
			get{return _xmlElementName;}
		}

		[Category("Business Object"),Description("Dirty")]
		public bool IsDirty
		{
			get {return _dirty;}
			set {_dirty = value;}
		}

		public DateTime DateTimeCreated
		{
			get{return _datetimeCreated;}
		}

		public DateTime DateTimeLastModified
		{
			get{return _datetimeLastModified;}
		}

		public DateTime DateTimeLastAccessed
		{
			get{return _datetimeLastAccessed;}
			set 
			{
				if(_datetimeLastAccessed == value) return;
				_datetimeLastAccessed = value;
			}
		}

		public bool ListenToPropertyChanges
		{
			get {return _listenToPropertyChanges;}
			set {_listenToPropertyChanges = value;}
		}
		#endregion

		#region Design generated code

		private System.ComponentModel.Container components = null;

		protected string _key = String.Empty;
		protected BusinessObject _parent = null;
		protected string _id	 = "";
		protected string _name = "[Business Object]";
		protected string _xmlElementName = "";
		protected bool _dirty = false;
		private DateTime _datetimeCreated      = DateTime.Now;
		private DateTime _datetimeLastModified = DateTime.Now;
		private DateTime _datetimeLastAccessed = DateTime.Now;

		private bool _listenToPropertyChanges = true;

		#endregion

		#region Constructors

		public BusinessObject():base() 
		{
			InitializeComponent();
			InitializeBusinessObject();
		}

		public BusinessObject(IContainer container):base() 
		{
			InitializeComponent();
			InitializeBusinessObject();
			container.Add(this);
		}

		public BusinessObject(BusinessObject parent):base()
		{
			InitializeComponent();
			InitializeBusinessObject();
			// Keeps the parent argument. No element is created here, since a subclass names its
			// element only after this constructor has run.
			_parent = parent;
		}

		public BusinessObject(XmlElement elem):base()
		{
			InitializeComponent();
			InitializeBusinessObject();
			XmlElement = elem;
		}

		private void InitializeBusinessObject()
		{
			PropertyChanged += new PropertyChangedEventHandler(OnPropertyChanged);
		}

		#endregion

		#region Public methods

		public virtual void Refresh(){}

		public void Save(XmlElement elem)
		{
			// Replaces the mapping without loading, so the current field values overwrite the new
			// element's attributes.
			_xmlElement = elem;
			Save();
		}

		public void Save()
		{
			if(XmlElement == null) throw new ApplicationException("Business Object is not mapped to XmlElement");
			SaveToXml();
			// Cleared after writing; a failed write throws first and the object stays dirty.
			_dirty = false;
		}

		public System.Xml.XmlElement Remove() 
		{
			if(this.XmlElement == null) throw new ApplicationException("Business object is not mapped to XmlElement");
			if(this.XmlElement.ParentNode == null) throw new ApplicationException("XmlElement does not have ParentNode");
			// Detaches the element from its document tree but keeps the mapping, so a later Save
			// writes to the detached element.
			return (XmlElement)XmlElement.ParentNode.RemoveChild(this.XmlElement);
		}

		public void SuspendPropertyChanges()
		{
			_listenToPropertyChanges = false;
	  }

		public void ResumePropertyChanges()
		{
			_listenToPropertyChanges = true;
		}

		#endregion

		#region Protected Methods

		protected string GetAttribute(string name)
		{
			return XmlElement.GetAttribute(name);
		}

		protected bool GetAttributeBoolean(string name)
		{
			return Parser.ToBoolean(GetAttribute(name));
		}

		protected DateTime GetAttributeDateTime(string name)
		{
			return Parser.ToDateTime(GetAttribute(name));
		}

		protected double GetAttributeDouble(string name)
		{
			return Parser.ToDouble(GetAttribute(name));
		}

		protected float GetAttributeFloat(string name)
		{
			return Parser.ToFloat(GetAttribute(name));
		}

		protected int GetAttributeInt32(string name)
		{
			return Parser.ToInt32(GetAttribute(name));
		}

		protected object GetAttribute(string name,Type type)
		{
			if(type == typeof(Boolean))		return GetAttributeBoolean(name);
			if(type == typeof(DateTime))	return GetAttributeDateTime(name);
			if(type == typeof(Double))		return GetAttributeDouble(name);
			if(type == typeof(Single))		return GetAttributeFloat(name);
			if(type == typeof(Int32))			return GetAttributeInt32(name);

			// return a concrete enum type object.
			return com.taldaza.Common.EnumConverter.GetValue(type,GetAttribute(name));
		}

		protected void SetAttribute(string name,object value)
		{
			XmlProcessor.SetAttribute(XmlElement,name,value);
		}

		protected void RemoveAttribute(string name)
		{
			XmlElement.RemoveAttribute(name);
		}

		/// <summary>
		/// Gets a hint for a named object in the xml hints section
		/// </summary>
		/// <param name="name">the name within the hints section</param>
		/// <param name="defaultvalue">retuned of hint not specified</param>
		/// <returns></returns>
		protected string GetHint(string name,object defaultvalue)
		{
			// The default is turned into a string up front, so a null default throws even when the
			// hint exists.
			return GetHint(name,defaultvalue.ToString());
		}

		/// <summary>
		/// Gets a hint for a named object in the xml hints section
		/// </summary>
		/// <param name="name">the name within the hints section</param>
		/// <param name="defaultvalue">returned if hint is null or empty string</param>
		/// <returns></returns>
		protected string GetHint(string name,string defaultvalue)
		{
			string hint = GetHint(name);
			// An empty hint value is treated the same as an absent hint, so an empty string can
			// never be stored as a real override.
			if(hint == "") hint = defaultvalue;
			return hint;
		}

		/// <summary>
		/// Gets a hint for a named object in the xml hints section
		/// </summary>
		/// <param name="name">the name within the hints section</param>
		/// <returns></returns>
		protected string GetHint(string name)
		{
			string hint = "";
			// Searches this element and all its ancestors, and the last match in document order is
			// the closest one, so a nearer hint overrides one set higher up.
			string xpath = string.Format("(ancestor-or-self::*/p:hint[@name='{0}'])[position()=last()]",name);

			XmlElement elem = SelectSingleElement(xpath);
			if(elem != null)
				hint = elem.GetAttribute("value");
			
			return hint;
		}

		/// <summary>
		/// Sets a hint for a named object in the xml hints section
		/// </summary>
		/// <param name="name">the name within the hints section</param>
		/// <param name="value">the hint value to be saved</param>
		protected void SetHint(string name,object value)
		{
			SetHint(name,value.ToString());
		}
		
		/// <summary>
		/// Sets a hint for a named object in the xml hints section
		/// </summary>
		/// <param name="name">the name within the hints section</param>
		/// <param name="value">the hint value to be saved</param>
		protected void SetHint(string name,string value)
		{
			// Unlike GetHint, only direct children are searched, so setting a hint never changes
			// an inherited one on an ancestor.
			string xpath = string.Format("child::p:hint[@name='{0}']",name);
			XmlElement elem = SelectSingleElement(xpath);
			if(elem == null)
			{
				elem = XmlProcessor.CreateElement(this.XmlElement,"p:hint");
				XmlElement.AppendChild(elem);
				elem.SetAttribute("name",name);
			}
			elem.SetAttribute("value",value);
		}

		protected XmlElement SelectSingleElement(String xpath)
		{
			return XmlProcessor.SelectSingleElement(XmlElement, xpath);
		}

		protected XmlElement SelectOrCreateChildElement(string elementname)
		{
			return XmlProcessor.SelectOrCreateChildElement(XmlElement,elementname);
		}

		/// <summary>
		/// Reads the fields directly instead of through the setters, so loading raises no per-field
		/// change events.
		/// </summary>
		virtual protected void LoadFromXml()
		{
			_id = GetAttribute("id");
			_name = GetAttribute("name");
		}

		virtual protected void SaveToXml()
		{
			SetAttribute("id",Id);
			SetAttribute("name",Description);
		}

		override protected void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		protected void SetPropertyChanged(object sender,MethodBase methodbase)
		{	  
			// Dirty is set even while notifications are suspended, so suspended edits are still
			// saved.
			_dirty = true;

			if(!this._listenToPropertyChanges) return;
			if(methodbase == null) return;
			if(methodbase.Name == null) return;
			if(PropertyChanged == null) return;

			// The setter's method name, such as "set_Key", is reduced to the property name "Key".
			PropertyChanged(sender,new PropertyChangedEventArgs(methodbase.Name.Replace("set_","")));
		}

		virtual protected void OnPropertyChanged(object sender,PropertyChangedEventArgs e)
		{
			this._dirty = true;
			this._datetimeLastModified = DateTime.Now;
			this._datetimeLastAccessed = DateTime.Now;

			// Get calling type
			string type = sender.GetType().Name;
			string value = "";

			// Get calling type property value
			PropertyInfo pi = sender.GetType().GetProperty(e.PropertyName);
			
			if(pi != null) 
			{
				object previousValue = pi.GetValue(sender,null);
				if( previousValue != null) 
				{
					if(previousValue is XmlNode)
					{
						value =((XmlNode)previousValue).OuterXml;
					}
					else
					{
						value = previousValue.ToString();
					}
				}
			}

			// "All" is treated as a whole-object notification and is not traced.
			if(e.PropertyName != "All") 
			{
				Trace.WriteLine( string.Format("{0}.{1} = {2}",type,e.PropertyName,value)); 
			}
		}

		#endregion

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}

		/// <summary>
		/// The explicit interface implementation hides Component.Dispose when called through
		/// IDisposable, so components are not released that way.
		/// </summary>
		void System.IDisposable.Dispose() { }

		#region IComparable Members

		/// <summary>
		/// Implementation of IComparable interface.
		/// This method is virtual, meaning that deriving classes can implement their 
		/// own business object comparison methods (for collections sorting).
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public virtual int CompareTo(object obj)
		{
			// Every object compares equal by default, so Sort leaves the order up to the list's
			// own sort unless a subclass overrides this.
			return 0;
		}
		#endregion
	}
}
