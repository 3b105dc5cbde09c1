using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using com.taldaza.Common;
using com.taldaza.Wizard.Forms;

namespace com.taldaza.Wizard
{
	/// <summary>
	/// Summary description for DORTEBEXWizard.
	/// </summary>
	public class DORTEBEXWizard
	{
		[STAThread]
		static void Main(string[] args) 
		{
			// Add the event handler for handling UI thread exceptions to the event.
			CustomExceptionHandler eh = new CustomExceptionHandler();
			Application.ThreadException += new ThreadExceptionEventHandler(eh.OnThreadException);
			Application.EnableVisualStyles();

			// Logging starts before the settings-based setup so that failures in it are traced.
			StartLog();
			Global.Trace(string.Format("Started {0} at {1}",Global.ProductName,DateTime.Now));

			FileManager.CacheDirectory = Global.GetAppSetting("UriCache");
			Global.InitializeCulture();
			Global.Alpha = new Alpha(1, Parser.ToDouble( Global.GetAppSetting("RendererRelativeSpeed") ) );
			FormMain form = null;
			if (args.Length > 0) 
			{
				// A file given on the command line also becomes the initial directory for later
				// file dialogs.
				Global.Registry.SetValue("Initial Directory",new FileInfo(args[0]).DirectoryName);
				form = new FormMain(args[0]);
			}
			else 
			{
				form = new FormMain();
			}
			Application.Run(form);

			Global.Cleanup();			
			StopLog();
		}

		private static void StartLog() 
		{
			// bool.Parse throws if LogFileEnabled is missing or not "true"/"false", before any
			// form is shown.
			if (bool.Parse(Global.GetAppSetting("LogFileEnabled")) ) 
			{
				string filename = Global.GetAppSetting("LogFileName");
				// File.Create overwrites the previous log on each start.
				Stream err = File.Create(filename);
				TextWriterTraceListener log = new TextWriterTraceListener(err);
				Trace.Listeners.Add(log);
			}
		}
		private static void StopLog() 
		{
			Trace.Flush();
		}
		
		internal class CustomExceptionHandler
		{
			// Handle the UI exceptions by showing a dialog box, and asking the user whether
			//   or not they wish to abort execution.
			public void OnThreadException(object sender, ThreadExceptionEventArgs t)
			{
				// Starts as Cancel so that if the dialog itself fails, only the fallback path
				// decides whether to exit.
				DialogResult result = DialogResult.Cancel;
				try
				{
					result = this.ShowThreadExceptionDialog(t.Exception);
				}
				catch
				{
					try
					{
						// Last-resort message if the error dialog cannot be shown; the application
						// exits whatever is chosen.
						MessageBox.Show("Fatal Error", "Fatal Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Stop);
					}
					finally
					{
						Application.Exit();
					}
				}

				// Exits the program when the user clicks Abort.
				if (result == DialogResult.Abort)
					Application.Exit();
			}

			// Create the dialog box and show it.
			private DialogResult ShowThreadExceptionDialog(Exception e)
			{
				FormError form = new FormError(e);
				return form.ShowDialog();
			}
		}
	}
}
