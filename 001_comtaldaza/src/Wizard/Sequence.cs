using System;
using com.taldaza.Common;
using System.Reflection;
using System.IO;
using System.Windows.Forms;

namespace com.taldaza.Wizard
{
	/// <summary>
	/// The Sequence object refers to an XmlFile that is used for specifying control.
	/// </summary>
	/// 
	/// The primary attribute of this object is a path to an XmlFile, the _xml member.
	/// The file is *not* loaded by the default behavior. Certain specialized sub-types
	/// are allowed to load and save their sequence XmlFiles on their own.
	/// 
	/// <sequence cf="../Data/VAS_Specimen_pixels_01.xml"/>
	public class Sequence : BusinessObject
	{
		public static Sequence Get(BusinessObject parent)
		{
			return new Sequence(parent);
		}

		public string Path
		{
			get{return _path;}
			set
			{
				if( _path == value ) return;
				_path = value;
				SetPropertyChanged(this,MethodBase.GetCurrentMethod());
			}
		}
		private string _path = String.Empty;

		public Sequence():base() 
		{
			InitializeSequence();
		}

		public Sequence(BusinessObject parent):base(parent)
		{
			InitializeSequence();
		}

		private void InitializeSequence()
		{
			_xmlElementName = "p:sequence";
			_name = "Sequence";
		}

		protected override void LoadFromXml()
		{
			base.LoadFromXml();
			// The path is kept as written in the attribute; it is not resolved and the referenced
			// file is not read.
			_path = GetAttribute("cf");
		}

		protected override void SaveToXml()
		{
			base.SaveToXml();
			SetAttribute("cf",Path);
		}
	}
}
