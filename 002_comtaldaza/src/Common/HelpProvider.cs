using System;
using com.taldaza.Wizard;

namespace com.taldaza.Common
{
	/// <summary>
	/// Where the program's help file is: the file the UriManualLocal setting names, in the
	/// application folder.
	/// </summary>
	public class HelpProvider
	{
		public static string HelpNamespace
		{
			get { return Global.FileManager.GetFullPathFromAppSetting("UriManualLocal"); }
		}
	}
}
