using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;
using com.taldaza.Wizard;
using com.taldaza.Common;

namespace  com.taldaza.Wizard
{
	/// <summary>
	/// Checks connectivity through WinINet and chooses between online and local help addresses.
	/// </summary>
	public class InternetManager
	{
		// Windows API Calls to detect/ establish internet connection 
		//
		[DllImport("WININET", CharSet=CharSet.Auto)]
		private static extern bool InternetGetConnectedState(ref InternetConnectionState flags, int dwReserved);
	
		[Flags]
		enum InternetConnectionState : int
		{
			INTERNET_CONNECTION_MODEM       = 0x1,
			INTERNET_CONNECTION_LAN         = 0x2,
			INTERNET_CONNECTION_PROXY       = 0x4,
			INTERNET_RAS_INSTALLED          = 0x10,
			INTERNET_CONNECTION_OFFLINE     = 0x20,
			INTERNET_CONNECTION_CONFIGURED  = 0x40,
		}

		public InternetManager()
		{
		}

		// Returns TRUE if the system thinks it has a network connection.  FALSE otherwise.
		public static bool InternetGetConnectedState()
		{
			// The returned flags are not used; only the boolean result counts.
			InternetConnectionState flag = 0;
			return InternetGetConnectedState(ref flag, 0);
		}

		/// <summary>
		/// Swaps the online help prefix for a compiled help (ms-its) path when local help is
		/// preferred, or when both are allowed and the machine is offline.
		/// </summary>
		public static string GetLocalUri(string uri)
		{
			// WININET ignores IE's "offline" setting
			InternetConnectionState flag = 0;
			bool internetIsAvailable = InternetGetConnectedState(ref flag, 0);

			// Point the generic placeholder in local uri strings to the correct
			// location 
			string onlinePattern = Global.GetAppSetting("UriManualOnline");
			string localPattern = Global.GetAppSetting("UriManualLocal");
			String localUri = Path.Combine(Application.StartupPath, localPattern);
			// Falls back to a fixed install folder when the help file is not next to the
			// executable.
			if (!(System.IO.File.Exists(localUri)))
			{
				localUri = Path.Combine(@"C:\Program Files\Evtalin Dynamics\DORTEBEX Wizard", localPattern);
			}
			// E.g. "C:\\app\\help.chm" becomes "ms-its:C:\\app\\help.chm::", so the remainder of
			// the address names a page inside the help file.
			localUri = String.Format(@"ms-its:{0}::", localUri);

			// Convert based on preferences and internet availability 
			Documentation documentation = (Documentation) EnumConverter.GetValueFromName(
				typeof(Documentation), Global.GetAppSetting("Documentation"));

			// Prefer Local Help
			if (documentation == Documentation.Local)
			{
				uri = uri.Replace(onlinePattern, localUri);
			}

			// Default is online help but if offline...
			if ((documentation == Documentation.Automatic) && (!internetIsAvailable))
			{
				uri = uri.Replace(onlinePattern, localUri);
			}

			// Modify paths for local testing with apache
			if (Global.ForMeOnly())
			{
				uri = uri.Replace(@"www.taldaza.com", @"localhost");
			}

			return uri;
		}
	}
}
