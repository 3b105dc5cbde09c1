using System;
using System.Windows.Forms;
using com.taldaza.Common;

namespace com.taldaza.Wizard.Forms
{
	/// <summary>
	/// Base of the program's windows. Global.ShowForm activates an open window with the same
	/// caption instead of a second one when Singleton is set; the size and location that
	/// Global.SetSizeAndLocation restores are saved when the window closes.
	/// </summary>
	public class Form : System.Windows.Forms.Form
	{
		private bool _singleton = true;
		private string _helpTopic;
		private FileManager _fileManager = Global.FileManager;

		public Form()
		{
		}

		public bool Singleton
		{
			get { return _singleton; }
			set { _singleton = value; }
		}

		/// <summary>
		/// Page of the manual, relative to the online manual's address (UriManualOnline).
		/// </summary>
		public string HelpTopic
		{
			get { return _helpTopic; }
			set { _helpTopic = value; }
		}

		public FileManager FileManager
		{
			get { return _fileManager; }
			set { _fileManager = value; }
		}

		/// <summary>
		/// Shows the manual page of this window, local or online as the Documentation setting
		/// and the connection decide.
		/// </summary>
		public virtual void ShowHelp()
		{
			string uri = InternetManager.GetLocalUri(Global.GetAppSetting("UriManualOnline") + HelpTopic);
			Help.ShowHelp(this, uri);
		}

		protected override void OnClosed(EventArgs e)
		{
			if (WindowState == FormWindowState.Normal)
			{
				Global.Registry.SetValue(Name + @".Size.Width", Size.Width.ToString());
				Global.Registry.SetValue(Name + @".Size.Height", Size.Height.ToString());
				Global.Registry.SetValue(Name + @".Location.X", Location.X.ToString());
				Global.Registry.SetValue(Name + @".Location.Y", Location.Y.ToString());
			}
			base.OnClosed(e);
		}
	}
}
