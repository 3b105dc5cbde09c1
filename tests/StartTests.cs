using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using com.taldaza.Wizard;
using com.taldaza.Wizard.Forms;
using Xunit;
using Form = System.Windows.Forms.Form;

namespace com.taldaza.Tests
{
	/// <summary>
	/// The program's own start (DORTEBEXWizard.Main) in a process of its own, as `./start trial.awe` runs it,
	/// up to the refused licence and the exit. Its message boxes are answered from inside that process.
	/// </summary>
	[Collection("Program")]
	public class StartTests
	{
		public StartTests(ProgramFixture program)
		{
		}

		static readonly string Bin = Path.GetDirectoryName(typeof(FormMain).Assembly.Location) + "/";

		[Fact]
		public void StartOpensTheFileThenTheRefusedLicenceEndsTheProgram()
		{
			string dir = Path.Combine(Path.GetTempPath(), "dortebex-start-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(dir, "tmp"));
			try
			{
				// An analysis (the shipped new-analysis template, as it is).
				string analysis = Path.Combine(dir, "trial.awe");
				File.Copy(Bin + "templates/new-analysis.xml", analysis);
				// The start command's install folder; the log file on; a culture other than the one stored.
				File.WriteAllText(Path.Combine(dir, "start.csx"),
					"var machine = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@\"SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\App Paths\\Digi4.Exe\");\n" +
					"machine.SetValue(\"Path\", \"" + ProgramFixture.Companions + "\"); machine.Flush();\n" +
					"var user = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@\"Software\\Evtalin Dynamics\\DORTEBEX/Wizard\\Settings\");\n" +
					"user.SetValue(\"LogFileEnabled\", \"True\"); user.SetValue(\"CurrentCulture\", System.Globalization.CultureInfo.CurrentCulture.Name == \"de-DE\" ? \"sv-SE\" : \"de-DE\"); user.Flush();\n" +
					"var setup = new AppDomainSetup(); setup.ApplicationBase = \"" + Bin + "\"; setup.ConfigurationFile = \"" + Bin + "DORTEBEXWizard.exe.config\";\n" +
					"var domain = AppDomain.CreateDomain(\"DORTEBEX/Wizard\", null, setup);\n" +
					"domain.DoCallBack(com.taldaza.Tests.StartTests.Answer);\n" +
					"int rc = domain.ExecuteAssembly(\"" + Bin + "DORTEBEXWizard.exe\", new string[] { \"" + analysis + "\" });\n" +
					"Console.WriteLine(\"returned\");\n");
				ProcessStartInfo psi = new ProcessStartInfo("csharp", "-r:" + Bin + "tests.dll start.csx");
				psi.UseShellExecute = false;
				psi.WorkingDirectory = dir;
				psi.RedirectStandardOutput = psi.RedirectStandardError = true;
				// A registry and a temp folder of its own.
				psi.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(dir, "registry");
				psi.EnvironmentVariables["TMPDIR"] = Path.Combine(dir, "tmp");
				psi.EnvironmentVariables["MONO_IOMAP"] = "all";
				Process p = Process.Start(psi);
				var output = p.StandardOutput.ReadToEndAsync();
				var error = p.StandardError.ReadToEndAsync();
				bool exited = p.WaitForExit(90000);
				if (!exited) p.Kill();
				p.WaitForExit();
				string lines = output.Result.Replace("\r", "");
				Assert.True(exited && p.ExitCode == 0, "exit " + (exited ? p.ExitCode.ToString() : "none") + "\n" + lines + error.Result);

				// The culture check's message, the licence message over the main window with the analysis opened; the
				// program then ends: the FormConfirmExit question is not asked, and cancelling the changed analysis's
				// save question does not keep it running; Main returns.
				Assert.Equal("box DORTEBEX/Wizard: It appears that your \"Windows Regional and Language Options\" have changed\n" +
					"box DORTEBEX Service Manager: There appears to be a problem with the DORTEBEX/Wizard License on this machine.\n" +
					"main menus=5 toolbar=8 status=Ready children=FormNavigator,FormWizard\n" +
					"box DORTEBEX/Wizard: Do you want to save your changes?\n" +
					"returned\n", lines);
				Assert.Contains("ck.exe results=", File.ReadAllText(Path.Combine(dir, "tmp", "dortebex-companions.log")));
				Assert.Contains("License = False", File.ReadAllText(Path.Combine(dir, "DORTEBEXWizard.log")));
			}
			finally
			{
				Directory.Delete(dir, true);
			}
		}

		/// <summary>
		/// Runs in the program's application domain before its Main: each modal window the program shows is written
		/// out and answered.
		/// </summary>
		public static void Answer()
		{
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
				{
					if (!form.Modal || !form.Visible || form.DialogResult != DialogResult.None) continue;
					object text = form.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(form);
					Console.WriteLine("box " + form.Text + ": " + text.ToString().Split('\n')[0].Trim());
					if (form.Text == "DORTEBEX Service Manager")
					{
						FormMain main = Global.FormMain;
						string children = "";
						foreach (Form child in main.MdiChildren) children += "," + child.GetType().Name;
						ToolBar toolBar = (ToolBar)main.Controls.Find("toolBar", false)[0];
						// The analysis changes while the message shows.
						foreach (Form child in main.MdiChildren)
							if (child is FormWizard) typeof(FormWizard).GetMethod("SetDirty", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(child, new object[] { true });
						Console.WriteLine("main menus=" + main.Menu.MenuItems.Count + " toolbar=" + toolBar.Buttons.Count + " status=" + main.Controls.Find("statusBar", false)[0].Text + " children=" + children.Substring(1));
					}
					form.DialogResult = text.ToString().StartsWith("Do you want") ? DialogResult.Cancel : DialogResult.OK;
					return;
				}
			};
			timer.Start();
		}
	}
}
