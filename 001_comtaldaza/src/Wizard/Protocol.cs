using com.taldaza.Common;

namespace com.taldaza.Wizard
{
	/// <summary>
	/// A collection of protocol related business objects.
	/// </summary>
	public class Protocol : BusinessObject
	{
		public Protocol():base() 
		{
			InitializeProtocol();
		}

		private void InitializeProtocol()
		{
			_xmlElementName = "p:protocol";
			_name = "Protocol";
		}

		/// <summary>
		/// Both overrides are empty, so a protocol keeps no id or name in its XML.
		/// </summary>
		override protected void LoadFromXml()
		{
		}

		override protected void SaveToXml()
		{
		}

	}
}
