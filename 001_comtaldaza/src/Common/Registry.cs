using System;
using System.IO;
using Microsoft.Win32;

namespace com.taldaza.Common
{
	/// <summary>
	/// Summary description for Registry.
	/// </summary>
	public class Registry
	{
		private RegistryKey keyWizard;

		/// <summary>
		/// CreateSubKey creates any missing key in the chain, so constructing this writes to HKCU
		/// on first use.
		/// </summary>
		public Registry()
		{
			RegistryKey keyCU = Microsoft.Win32.Registry.CurrentUser;
			RegistryKey keySoftware = keyCU.CreateSubKey("Software");
			RegistryKey keyEvtalinDyn = keySoftware.CreateSubKey("Evtalin Dynamics");
			// The forward slash is an ordinary character in a registry key name, so this is a
			// single key, not two nested ones.
			keyWizard = keyEvtalinDyn.CreateSubKey("DORTEBEX/Wizard");
		}

		public void SetValue(object name, object value)
		{
			// Each value is stored twice under the same name: as given under Settings and passed
			// through Borg.Scramble under Control. RemoveValue and Reset act on both subkeys to
			// keep them in step.
			RegistryKey subKey = keyWizard.CreateSubKey("Settings");
			subKey.SetValue(name.ToString(), value);
			subKey = keyWizard.CreateSubKey("Control");
			subKey.SetValue(name.ToString(), Borg.Scramble(value));
		}

		public object GetValue(object name, object defaultValue)
		{
			// Only Settings is read. Because CreateSubKey is used, a read also creates Settings if
			// it is absent.
			RegistryKey subKey = keyWizard.CreateSubKey("Settings");
			
			return subKey.GetValue(name.ToString(), defaultValue);
		}
		
		public void RemoveValue(string name)
		{
			RegistryKey subKey = keyWizard.CreateSubKey("Settings");
			// Passing false makes a missing value a no-op instead of an exception.
			subKey.DeleteValue(name, false);
			subKey = keyWizard.CreateSubKey("Control");
			subKey.DeleteValue(name, false);
		}

		public void Reset()
		{
			keyWizard.DeleteSubKey("Settings", false);
			keyWizard.DeleteSubKey("Control", false);
		}

		public string GetDORTEBEXInstallationPath()
		{
			// get DORTEBEX installation path
			string subKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\Digi4.Exe";
			// The App Paths key and its Path value must both exist, or this throws. The result
			// always ends in a directory separator so a file name can be appended.
			RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(subKey);
			string path = (string)key.GetValue("Path");
			if (!path.EndsWith(Path.DirectorySeparatorChar.ToString())) path += Path.DirectorySeparatorChar;
			return path;
		}
	}
}
