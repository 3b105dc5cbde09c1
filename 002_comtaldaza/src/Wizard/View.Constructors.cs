using System.Xml;

namespace com.taldaza.Wizard
{
	public partial class View
	{
		public View()
		{
			InitializeView();
		}

		/// <summary>
		/// The view of a p:view element, loaded from it.
		/// </summary>
		public View(XmlElement elem)
		{
			InitializeView();
			XmlElement = elem;
		}
	}
}
