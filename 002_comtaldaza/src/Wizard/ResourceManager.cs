/*
 * Loads cursors embedded in the executing assembly; each resource is found by a fixed prefix
 * followed by the caller's name.
 */
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using com.taldaza.Wizard;

namespace com.taldaza.Wizard
{
	public class ResourceManager
	{
		private string _prefix = @"com.taldaza.Wizard.resources.";
		public ResourceManager()
		{
		}

		public Cursor GetCursor(string name)
		{
			Assembly assembly = Assembly.GetExecutingAssembly();
			Stream stream = assembly.GetManifestResourceStream(_prefix + name);
			return new Cursor(stream);
		}
	}
}
