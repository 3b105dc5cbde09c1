using System;
using System.IO;
using System.Windows.Forms;
using com.taldaza.Wizard;
using com.taldaza.Wizard.Forms;
using Xunit;

[assembly: TestFramework("com.taldaza.Tests.ProgramTestFramework", "tests")]

namespace com.taldaza.Tests
{
	/// <summary>
	/// Writes the DORTEBEX install folder into the registry before any test runs, as the DORTEBEX setup does
	/// before the program starts: the program's classes (Global.Borg first) read it when first touched.
	/// </summary>
	public class ProgramTestFramework : Xunit.Sdk.XunitTestFramework
	{
		public ProgramTestFramework(Xunit.Abstractions.IMessageSink messageSink) : base(messageSink)
		{
			Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\Digi4.Exe", "Path", ProgramFixture.Companions);
		}
	}

	/// <summary>
	/// The program as the tests meet it: behind the licence check. The DORTEBEX install folder points at
	/// the stand-in companion programs (ProgramTestFramework), and one main window is created but never shown (showing it starts
	/// the licence check, which refuses).
	/// </summary>
	public class ProgramFixture
	{
		public static readonly string Companions = Path.GetFullPath(Path.Combine(
			Path.GetDirectoryName(typeof(ProgramFixture).Assembly.Location), "../../../../stubs/dortebex")) + "/";

		public FormMain FormMain { get; private set; }

		public ProgramFixture()
		{
			// As DORTEBEXWizard.Main sets it up before the main window.
			Global.Alpha = new Alpha(1, com.taldaza.Common.Parser.ToDouble(Global.GetAppSetting("RendererRelativeSpeed")));
			FormMain = new FormMain();
			FormMain.CreateControl();
		}

		/// <summary>
		/// The newest MDI child of the main window whose type is T.
		/// </summary>
		public T Child<T>() where T : System.Windows.Forms.Form
		{
			Application.DoEvents();
			T found = null;
			foreach (System.Windows.Forms.Form form in FormMain.MdiChildren)
			{
				if (form is T) found = (T)form;
			}
			return found;
		}

		/// <summary>
		/// Runs an action that shows a modal dialog, and hands the dialog to `inside` once it is shown; the
		/// dialog is closed afterwards with `result`.
		/// </summary>
		public void WithDialog<T>(Action open, Action<T> inside, DialogResult result = DialogResult.Cancel) where T : System.Windows.Forms.Form
		{
			Timer timer = new Timer();
			timer.Interval = 200;
			timer.Tick += delegate
			{
				T dialog = System.Windows.Forms.Form.ActiveForm as T;
				foreach (System.Windows.Forms.Form f in Application.OpenForms) if (dialog == null && f is T && f.Modal) dialog = (T)f;
				if (dialog == null) return;
				timer.Stop();
				try { if (inside != null) inside(dialog); }
				finally { dialog.DialogResult = result; }
			};
			timer.Start();
			try { open(); } finally { timer.Stop(); timer.Dispose(); }
		}
	}

	[CollectionDefinition("Program")]
	public class ProgramCollection : ICollectionFixture<ProgramFixture>
	{
	}

	/// <summary>
	/// Reaches the controls and handlers of a window as the program's own clicks do.
	/// </summary>
	public static class Reach
	{
		public static T Field<T>(object o, string name)
		{
			for (Type t = o.GetType(); t != null; t = t.BaseType)
			{
				System.Reflection.FieldInfo f = t.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public);
				if (f != null) return (T)f.GetValue(o);
			}
			throw new MissingFieldException(o.GetType().Name, name);
		}

		public static object Field(object o, string name)
		{
			return Field<object>(o, name);
		}

		public static object Call(object o, string method, params object[] args)
		{
			for (Type t = o.GetType(); t != null; t = t.BaseType)
			{
				System.Reflection.MethodInfo m = t.GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly);
				if (m != null) return m.Invoke(o, args);
			}
			throw new MissingMethodException(o.GetType().Name, method);
		}

		public static System.Collections.Generic.IEnumerable<Control> All(Control parent)
		{
			foreach (Control c in parent.Controls)
			{
				yield return c;
				foreach (Control d in All(c)) yield return d;
			}
		}

		/// <summary>
		/// The main window is hidden here, so its children neither load nor get handles by themselves.
		/// </summary>
		public static void Load(System.Windows.Forms.Form form)
		{
			foreach (Control c in All(form)) c.Handle.ToString();
			typeof(System.Windows.Forms.Form).GetMethod("OnLoad", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(form, new object[] { EventArgs.Empty });
		}
	}
}
