/*
 * Thin wrapper over Process.Start, plus launchers for external tools. Each launcher appends an
 * executable name straight onto the installation path that the registry wrapper returns, so that
 * path must end in a separator, and it runs the tool with that folder as the working directory.
 * The element overloads of StartDisplay and StartView look up the element's kinematics, take the
 * full path of its local configuration file, and pass it to the string overloads, which quote it
 * after a /cf= switch.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Xml;
using com.taldaza.Wizard;
using com.taldaza.Common;
using com.taldaza.Wizard.Forms;

namespace com.taldaza.Wizard
{
	public class ProcessManager
	{
		public ProcessManager()
		{
		}

		public Process Start(String command)
		{
			return Start(new ProcessStartInfo(command));
		}

		public Process Start(ProcessStartInfo psi)
		{
			// With only a command given, ProcessStartInfo's defaults apply, so documents and URLs
			// open through their shell association. Process.Start can return null when no new
			// process is started.
			return Process.Start(psi);
		}

		public Process StartAndWait(ProcessStartInfo psi)
		{
			Process process = Process.Start(psi);
			process.WaitForExit();
			return process;
		}

		public Process StartAndWait(ProcessStartInfo psi, int milliseonds)
		{
			Process process = Process.Start(psi);
			// The result of WaitForExit is discarded: after the timeout the process is returned
			// whether or not it has exited, so callers check HasExited.
			process.WaitForExit(milliseonds);
			return process;
		}

		public void StartAnalog()
		{
			string directory = Global.GetDORTEBEXInstallationPath();
			string command = directory + @"cana.exe";
			ProcessStartInfo psi = new ProcessStartInfo(command);
			psi.WorkingDirectory = directory;
			Process.Start(psi);
		}

		public void StartDisplay(XmlElement elem)
		{
			Kinematics kinematics = Kinematics.GetKinematics(elem);
			FileInfo fileInfo = new FileInfo(kinematics.PathLocalCf);
			Global.ProcessManager.StartDisplay(fileInfo.FullName);
		}
		public void StartDisplay(string filename)
		{
			string directory = Global.GetDORTEBEXInstallationPath();
			string command = directory + @"displayw.exe";
			ProcessStartInfo psi = new ProcessStartInfo(command);
			psi.Arguments = @"/cf=" + "\"" + filename + "\"";
			psi.WorkingDirectory = directory;
			Process.Start(psi);
		}
		public void StartRenderer(string filename)
		{
			string directory = Global.GetDORTEBEXInstallationPath();
			string command = directory + @"Renderer.jar";
			ProcessStartInfo psi = new ProcessStartInfo(command);
			// The .jar is started like a document, through its file association, with the quoted
			// file passed after -f.
			psi.Arguments = @"-f " + "\"" + filename + "\"";
			psi.WorkingDirectory = directory;
			Process.Start(psi);
		}

		public void StartTrimmer()
		{
			string directory = Global.GetDORTEBEXInstallationPath();
			string command = directory + @"trim.exe";
			ProcessStartInfo psi = new ProcessStartInfo(command);
			psi.WorkingDirectory = directory;
			Process.Start(psi);
		}

		public void StartView(XmlElement elem)
		{
			Kinematics kinematics = Kinematics.GetKinematics(elem);
			FileInfo fileInfo = new FileInfo(kinematics.PathLocalCf);
			Global.ProcessManager.StartView(fileInfo.FullName);
		}
		public void StartView(string filename)
		{
			string directory = Global.GetDORTEBEXInstallationPath();
			string command = directory + @"apasview.exe";
			ProcessStartInfo psi = new ProcessStartInfo(command);
			// The path is quoted so that a path containing spaces remains one argument.
			psi.Arguments = @"/cf=" + "\"" + filename + "\"";
			psi.WorkingDirectory = directory;
			Process.Start(psi);
		}

		public void StartBrowser(string url)
		{
			ProcessStartInfo psi = new ProcessStartInfo(url);
			Process.Start(psi); 
		}
	}
}
