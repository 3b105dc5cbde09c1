/*
 * Static hub that the whole Windows Forms client shares. It holds service objects created once at
 * type initialization, the main, splash and progress windows that startup code assigns, and
 * helpers for tracing, messages, settings and window placement. A setting is read from the
 * registry wrapper with the configuration file's appSettings entry as fallback, and is written
 * back only when it differs from that entry. The license check runs on a pool thread, and its
 * result is handed back to FormMain's thread, where a failure ends the program through Exit.
 */
using System;
using System.Globalization;
using System.Drawing;
using System.Windows.Forms;
using com.taldaza.Wizard;
using com.taldaza.Wizard.Forms;
using com.taldaza.Common;
using com.taldaza.Drawing;

namespace com.taldaza.Wizard
{
	public class Global
	{
		// Globally Shared Objects
		// -----------------------
		public static Borg					Borg				= new Borg();
		/// <summary>
		/// These are created in textual order when Global is first touched, and the file manager is
		/// rooted at the executable's folder.
		/// </summary>
		public static FileManager			FileManager			= new FileManager(Application.StartupPath);
		public static Habitat				Habitat				= new Habitat();
		public static HighResolutionTimer	Timer				= new HighResolutionTimer();
		public static IconFactory			IconFactory			= new IconFactory();
		public static ProcessManager		ProcessManager		= new ProcessManager();
		public static Registry				Registry			= new Registry();
		public static ResourceManager		ResourceManager		= new ResourceManager();
		public static ControlManager		ControlManager		= new ControlManager();
		public static WindowManager			WindowManager		= new WindowManager();

		/// <summary>
		/// These stay null until startup code assigns them. ShowForm, IsLicensedCallback and Exit
		/// dereference FormMain, while Trace skips the progress window while it is null.
		/// </summary>
		public static FormMain				FormMain;
		public static FormSplash			FormSplash;
		public static FormShowProgress		FormShowProgress;
		public static Alpha	Alpha;
		// -----------------------

		private static String crlf = Environment.NewLine;

		public Global()
		{
		}
		
		public static bool ForMeOnly()
		{
			// The result is true only when the lowercased machine name and the lowercased user
			// name both equal two fixed values; & does not short-circuit, so both comparisons run.
			bool ForMeOnly = false;
			if (	(Environment.MachineName.ToLower().Equals("devhost") &
					 Environment.UserName.ToLower().Equals("devuser")))
			{
				ForMeOnly = true;
			}
			return ForMeOnly;
		}
		
		// Global "constants" accessible throughout the application

		public static String Copyright
		{
			get
			{
				// The text is the company name, a dash, then ProductName's name and version.
				return "Copyright © 2004 " + Application.CompanyName + " - " + ProductName;
			}
		}

		public static String ProductName
		{
			get
			{
				return Application.ProductName + " " + Application.ProductVersion;
			}
		}

		public static void InitializeCulture()
		{
			// Compares the culture name stored at the last run with the current one, using en-US
			// when none is stored. On a change the user is told and all stored values are reset.
			// For example, stored en-US and current de-DE give the message, then the reset, then
			// de-DE is stored.
			String key = @"CurrentCulture";
			String currentCulture	= CultureInfo.CurrentCulture.ToString();
			String registryCulture	= Registry.GetValue(key, "en-US").ToString();
			if (!(currentCulture.Equals(registryCulture)))
			{
				CultureInfo currentCultureInfo	= new CultureInfo(currentCulture);
				CultureInfo registryCultureInfo	= new CultureInfo(registryCulture);
				String message = String.Format(	"It appears that your \"Windows Regional and Language Options\" have changed " +
												Environment.NewLine + "from \"{0}\" to \"{1}\"." + Environment.NewLine + Environment.NewLine + 
												"Your custom settings will be reset to their defaults.",
												registryCultureInfo.NativeName, currentCultureInfo.NativeName);
				Global.ShowMessage(message);
				Global.Registry.Reset();
			}
			// This is written after Reset, so the culture key survives the wipe and the next start
			// compares against it.
			Global.Registry.SetValue(key, currentCulture);
		}

		public static void Cleanup()
		{
			// A collection runs before the temp files are deleted and the kinematics cache is
			// cleared, and another runs afterwards.
			GC.Collect();
			FileManager.DeleteTempFiles();
			Kinematics.ClearCache();
			GC.Collect();
		}

		public static void ShowXml(System.Xml.XmlElement elem)
		{
			XmlDocAnalysis ana = new XmlDocAnalysis(elem);
			Global.ShowXml(ana);
		}

		public static void ShowXml(XmlDocAnalysis ana)
		{
			// The analysis is saved to a new temp .xml file, and the file is handed to the shell,
			// which opens it with the program associated with .xml.
			String filename = FileManager.GetTempFileName(".xml");			
			ana.Save(filename);
			ProcessManager.Start(filename);
		}

		public static void Trace(object caller, object value)
		{
			// Each entry is prefixed with the shared timer's elapsed milliseconds to three
			// decimals. The caller's text becomes the trace category, and the value is also shown
			// on the progress window when one is open.
			System.Diagnostics.Trace.Write(Timer.ElapsedMilliseconds.ToString("F3") + " ms - ");
			if (null != caller)
			{
				System.Diagnostics.Trace.WriteLine(value, caller.ToString());
			}
			else
			{
				System.Diagnostics.Trace.WriteLine(value);
			}
			if (null != FormShowProgress)
			{
				FormShowProgress.SetStatus(value);
			}
		}
		// Simple Trace Method - with no Class Identification
		public static void Trace(object value)
		{
			Trace(null, value);
		}
		// Trace to show errors
		public static void Trace(System.Exception error)
		{
			// Each exception produces two entries: the message with its source and failing method,
			// then the stack trace. Source also serves as the category, so a null Source falls
			// into the uncategorized branch.
			Trace(error.Source, error.Message + " at " + error.Source + "." + error.TargetSite);
			Trace(error.Source, error.StackTrace);
		}
		
		// Return the installation path of DORTEBEX
		public static String GetDORTEBEXInstallationPath()
		{
			return Global.Registry.GetDORTEBEXInstallationPath();
		}

		// Helper Methods
		// --------------
		public static void ShowForm(Forms.Form form)
		{
			Global.FormMain.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			int index = -1;
			// For a Singleton form, an MDI child with the same caption is reused: it is activated
			// and the new instance is disposed. When several children match, the last one found
			// wins. Otherwise the form becomes a child of FormMain, gets its remembered placement
			// and is shown.
			if (form.Singleton)
			{
				for (int i = 0; i < FormMain.MdiChildren.Length; i++)
				{
					if (form.Text.Equals(FormMain.MdiChildren[i].Text))
					{
						index = i;
					}
				}
			}
			if (index > -1)
			{
				FormMain.MdiChildren[index].Activate();
				form.Dispose();
				form = null;
			}
			else
			{
				form.MdiParent = FormMain;
				SetSizeAndLocation(form);
				form.Show();
			}
			Global.FormMain.Cursor = System.Windows.Forms.Cursors.Default;
		}

		public static void ShowSplashScreen()
		{
			FormSplash = new FormSplash();
			FormSplash.Show();
			// DoEvents lets the splash screen paint before startup work continues on this thread.
			Application.DoEvents();
		}

		public static void HideSplashScreen()
		{
			if (null != FormSplash)
			{
				FormSplash.Close();
				FormSplash.Dispose();
			}
		}

		public static void IsLicensed(bool log)
		{
			IsLicensedDelegate	delegateIsLicensed	= new IsLicensedDelegate(Borg.IsLicensed);
			AsyncCallback		callback			= new AsyncCallback(IsLicensedCallback);
			// The check runs on a pool thread. The delegate travels as AsyncState so the callback
			// can call EndInvoke on it. This method returns at once, before the result is known.
			IAsyncResult		ar					= delegateIsLicensed.BeginInvoke(log, callback, delegateIsLicensed);
			Trace(delegateIsLicensed, "Started license check");
		}

		/// <summary>
		/// Called on the thread-pool thread and handed on to the UI thread; a failed check shows an error and
		/// then exits the application.
		/// </summary>
		private static void IsLicensedCallback(IAsyncResult ar)
		{
			// The message and the exit are the main window's work: they are handed on to its thread.
			if (FormMain.InvokeRequired)
			{
				FormMain.Invoke(new AsyncCallback(IsLicensedCallback), ar);
				return;
			}
			IsLicensedDelegate delegateIsLicensed = (IsLicensedDelegate) ar.AsyncState;
			// EndInvoke rethrows, here on the UI thread, any exception raised inside the check.
			bool isLicensed = (bool) delegateIsLicensed.EndInvoke(ar);
			Trace(delegateIsLicensed, @"License = " + isLicensed);
			if (!isLicensed)
			{
				String errorTitle = "DORTEBEX Service Manager";
				String errorMessage = @"There appears to be a problem with the DORTEBEX/Wizard License on this machine. " + crlf + crlf +	@"This application will now exit.";
				MessageBoxIcon icon = MessageBoxIcon.Error;
				MessageBoxButtons buttons = MessageBoxButtons.OK;
				MessageBox.Show(Global.FormMain, errorMessage, errorTitle, buttons, icon);
				Global.Exit();
			}
		}

		public static void Exit()
		{
			// The exit is logged before any window closes.
			Borg.LogExit();
			// The main window's children close first, while the main window that owns their save questions is
			// there (Mono's Application.Exit disposes it first); a child that cancels is closed all the same.
			foreach (System.Windows.Forms.Form child in FormMain.MdiChildren)
			{
				child.Close();
				child.Dispose();
			}
			// Application.Exit fills this in, so afterwards it tells whether some form cancelled
			// its closing.
			System.ComponentModel.CancelEventArgs e = new System.ComponentModel.CancelEventArgs();
			Application.Exit(e);
			// Nor does any other window that cancels its closing keep the program running.
			if (e.Cancel) Application.ExitThread();
		}

		public static DialogResult ShowFormDialog(Forms.Form form)
		{
			SetSizeAndLocation(form);
			return form.ShowDialog();
		}

		private static void SetSizeAndLocation(Forms.Form form)
		{
			// Placement is restored only when the remember setting is on and the form uses the
			// Manual start position; other forms keep their own StartPosition.
			if (	(Parser.ToBoolean(GetAppSetting("FormRememberSizeAndLocation"))) & 
					(form.StartPosition == FormStartPosition.Manual))
			{
				// Stored values must be integer strings; int.Parse throws on anything else.
				// The stored size already holds the window's font scaling (AutoScaleBaseSize), which is applied
				// before Load, so the size is restored on Load and the window opens at the size it was left at.
				form.Load += delegate
				{
					int width	= int.Parse((String)Global.Registry.GetValue(form.Name + @".Size.Width"	, form.Size.Width.ToString()));
					int height	= int.Parse((String)Global.Registry.GetValue(form.Name + @".Size.Height"	, form.Size.Height.ToString()));
					form.Size = new Size(width, height);
				};
				// Keys are the form's Name plus a suffix, so a form named FormSettings reads
				// FormSettings.Location.X. A missing key defaults to the current value as a
				// string, so the form does not move.
				int x		= int.Parse((String)Global.Registry.GetValue(form.Name + @".Location.X"	, form.Location.X.ToString()));
				int y		= int.Parse((String)Global.Registry.GetValue(form.Name + @".Location.Y"	, form.Location.Y.ToString()));
				form.Location = new Point(x, y);
			}
		}

		public static DialogResult ShowMessage(string message)
		{
			return MessageBox.Show(	Global.FormMain, message, Application.ProductName, 
				MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		public static DialogResult ShowYesNoQuestion(string message)
		{
			// The default button is No, so pressing Enter declines.
			return MessageBox.Show(	Global.FormMain, message, Application.ProductName, 
				MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
		}

		public static DialogResult ShowYesNoCancelQuestion(string message)
		{
			// The default button is Cancel.
			return MessageBox.Show(	Global.FormMain, message, Application.ProductName, 
				MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button3);
		}

		public static void ShowNotAvailable()
		{
			string name		= Application.ProductName;
			string version	= Application.ProductVersion;
			string crlf		= Environment.NewLine;
			String message = "The feature you requested is not available in" + crlf + name + " version " + version + "." +
								crlf + crlf + "Do you want to check for a newer version?";
			// Answering Yes opens the settings form through ShowForm, so a singleton settings
			// window already open is reused.
			if (Global.ShowYesNoQuestion(message) == DialogResult.Yes)
			{
				Global.ShowForm(new FormSettings());
			}
		}

		// Application Settings
		public static string GetAppSetting(string setting)
		{
			// A value stored in the registry wins; otherwise the configuration file's appSettings
			// entry is returned as the default.
			return (string) Global.Registry.GetValue(setting,
				System.Configuration.ConfigurationSettings.AppSettings[setting]);
		}

		public static void SetAppSetting(string setting, object value)
		{
			// A null name or a null value leaves the stored settings unchanged.
			if (null == setting) return;
			if (null == value) return;
			string configuration_value =
				System.Configuration.ConfigurationSettings.AppSettings[setting];
			// The comparison ignores case, so setting true where the file holds True removes the
			// stored copy and the file's default applies again.
			bool value_is_default = (value.ToString().ToLower().Equals(configuration_value.ToLower())); 
			if (value_is_default)
			{
				Global.Registry.RemoveValue(setting);
			}
			else
			{
				Global.Registry.SetValue(setting, value);
			}
		}

		public static void ResetAppSettings()
		{
			Global.Registry.Reset();
		}

		public static String StripWhiteSpace(String label)
		{
			label = label.Replace(Environment.NewLine, " ");
			// Newlines become spaces first. Each pass turns every pair of spaces into one, so a
			// run of 4 spaces becomes 2 and then 1, and a run of 3 becomes 2 and then 1. Ten
			// passes therefore collapse any run of up to 1024 spaces to one. Tabs are left as they
			// are.
			for (int i = 0; i < 10; i++)
			{
				label = label.Replace("  ", " ");
			}
			label = label.Trim();
			return label;
		}
	}
}
