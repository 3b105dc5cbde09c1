/*
 * Base class for the binary file readers. It holds only the protected file name, which each
 * subclass constructor that takes a file name sets before reading.
 */
namespace com.taldaza.Common
{
	/// <summary>
	/// Description of DORTEBEXFile.
	/// </summary>
	public class DORTEBEXFile
	{
		#region members
		protected string _filename = null;
		#endregion
		
		#region properties

		#endregion
		
		#region constructors
		public DORTEBEXFile()
		{
		}
		#endregion
		
		#region public methods
		
		#endregion
		
		#region private methods
		#endregion
		
	}
}
