using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Open3dFile = com.taldaza.Common.Open3dFile;
using XmlProcessor = com.taldaza.Common.XmlProcessor;
using com.taldaza.Wizard;
using com.taldaza.Wizard.Controls;
using com.taldaza.Wizard.Forms;
using Xunit;
using Form = System.Windows.Forms.Form;
using static com.taldaza.Tests.Reach;

namespace com.taldaza.Tests
{
	[Collection("Program")]
	public class FormMainTests
	{
		private readonly ProgramFixture _program;

		public FormMainTests(ProgramFixture program)
		{
			_program = program;
		}

		[Fact]
		public void NavigatorCommandsOpenTheirWindows()
		{
			_program.FormMain.ShowNavigator();
			Assert.NotNull(_program.Child<FormNavigator>());
			_program.FormMain.ShowDatabase();
			Assert.NotNull(_program.Child<FormDatabase>());
			_program.FormMain.ShowCharts();
			Assert.NotNull(_program.Child<FormChart>());
			_program.FormMain.ShowStrobe();
			Assert.NotNull(_program.Child<FormStrobeImage>());
			_program.FormMain.ShowCapture();
			Assert.NotNull(_program.Child<FormCaptureVideo>());
			_program.FormMain.ShowSettings();
			Assert.NotNull(_program.Child<FormSettings>());
		}

		/// <summary>Calls an event handler of `o` (a click as the user gives it).</summary>
		static void Handler(object o, string name)
		{
			o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, new object[] { null, EventArgs.Empty });
		}

		static void ToolButton(object owner, string button)
		{
			ToolBarButton b = (ToolBarButton)Field(owner, button);
			typeof(ToolBar).GetMethod("OnButtonClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(b.Parent, new object[] { new ToolBarButtonClickEventArgs(b) });
		}

		static T Find<T>(Control parent) where T : Control
		{
			foreach (Control c in parent.Controls) if (c is T || Find<T>(c) != null) return c as T ?? Find<T>(c);
			return null;
		}

		/// <summary>The main window's toolbar button `index` (new, open, database, chart, renderer, capture, strobe, settings), clicked.</summary>
		void Tool(int index)
		{
			ToolBar toolBar = (ToolBar)Field(_program.FormMain, "toolBar");
			typeof(ToolBar).GetMethod("OnButtonClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(toolBar, new object[] { new ToolBarButtonClickEventArgs(toolBar.Buttons[index]) });
		}

		/// <summary>The main window's menu item at `path` ("View/Database"), clicked.</summary>
		void MenuClick(string path)
		{
			Menu menu = _program.FormMain.Menu;
			foreach (string text in path.Split('/'))
				foreach (MenuItem item in menu.MenuItems) if (item.Text.Replace("&", "").TrimEnd('.') == text) { menu = item; break; }
			((MenuItem)menu).PerformClick();
		}

		readonly HashSet<string> _seen = new HashSet<string>();
		readonly List<string> _messages = new List<string>();
		readonly Dictionary<string, Action<Form>> _inside = new Dictionary<string, Action<Form>>();
		string _file;
		Open3dFile _open3d;

		/// <summary>
		/// Notes every window that is open, and answers each modal one as a user would: the file dialog with
		/// `_file`, the 3D file question with `_open3d`, a message with Yes/OK, a registered window with its
		/// `_inside` action (run from the window's own message loop), any other with Cancel.
		/// </summary>
		void Watch(Form form)
		{
			_seen.Add(form.GetType().Name);
			if (!form.Modal || !form.Visible || form.DialogResult != DialogResult.None || form.Tag == (object)"answered") return;
			form.Tag = "answered";
			FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
			if (text != null) { _messages.Add((string)text.GetValue(form)); form.DialogResult = DialogResult.Yes; }
			else if (form is FormDialogOpen3dFile)
			{
				((System.Windows.Forms.RadioButton)Field(form, _open3d == Open3dFile.Render ? "optRender" : "optNewAnalysis")).Checked = true;
				form.DialogResult = DialogResult.OK;
			}
			else if (form.GetType().Namespace == "System.Windows.Forms")
			{
				foreach (Control c in form.Controls) if (c.GetType() == typeof(ComboBox) && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown) c.Text = _file;
				foreach (Control c in All(form)) if (c is System.Windows.Forms.Button && c.Text.Replace("&", "") == "Open") ((System.Windows.Forms.Button)c).PerformClick();
				form.DialogResult = DialogResult.OK;
			}
			else if (_inside.ContainsKey(form.GetType().Name))
				// Clicks that may open further windows are given from the window's own message loop.
				form.BeginInvoke(new MethodInvoker(delegate
				{
					try { _inside[form.GetType().Name](form); }
					catch (Exception e) { _messages.Add(form.GetType().Name + ": " + e); }
					form.DialogResult = DialogResult.Cancel;
				}));
			else form.DialogResult = DialogResult.Cancel;
		}

		static void WaitFor(Func<bool> done)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!done() && watch.Elapsed.TotalSeconds < 60) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
		}

		/// <summary>Runs one part of the walk; what fails is noted and the walk goes on.</summary>
		void Step(Action step)
		{
			try { step(); }
			catch (Exception e) { _messages.Add(e.ToString()); }
		}

		T Open<T>(Action open) where T : Form
		{
			open();
			Application.DoEvents();
			foreach (Form f in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms))) Watch(f);
			T form = _program.Child<T>();
			foreach (Form f in _program.FormMain.MdiChildren) _seen.Add(f.GetType().Name);
			Assert.True(form != null, typeof(T).Name + " " + string.Join("\n", _messages));
			return form;
		}

		[Fact]
		public void EveryWindowOpensFromTheMainWindowsCommands()
		{
			string motion = MotionFiles.Write3d(false, 3, 3);
			File.Copy(MotionFiles.WriteCf(3), Path.ChangeExtension(motion, ".cf"));
			File.Copy(MotionFiles.WriteView(0), Path.ChangeExtension(motion, ".1t"));
			string video = Path.ChangeExtension(motion, ".avi");
			Process.Start(new ProcessStartInfo("ffmpeg", "-loglevel error -f lavfi -i testsrc=duration=1:size=160x120:rate=25 -y " + video) { UseShellExecute = false }).WaitForExit();
			string picture = Path.ChangeExtension(motion, ".png");
			using (Bitmap b = new Bitmap(40, 30)) b.Save(picture, System.Drawing.Imaging.ImageFormat.Png);
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				foreach (Form f in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms))) Watch(f);
				foreach (Form f in _program.FormMain.MdiChildren) _seen.Add(f.GetType().Name);
			};
			timer.Start();
			string reportViewWith = Global.GetAppSetting("ReportViewWith");
			foreach (Form f in _program.FormMain.MdiChildren) f.Dispose();
			// The file dialogs start in the folder of the files.
			Global.Registry.SetValue("Initial Directory", Path.GetDirectoryName(motion));
			string awe = Path.ChangeExtension(motion, ".awe");
			FormRenderer renderer = null;
			FormWizard wizard = null;
			FormEvents events = null;
			XmlElement k = null, view = null;
			try
			{
				// The main window's menus, its toolbar and the Navigator page.
				Step(() =>
				{
					Open<FormNavigator>(() => MenuClick("View/Navigator"));
					Open<FormDatabase>(() => Handler(Field(_program.Child<FormNavigator>(), "navigator1"), "cmdDatabase_Click"));
					Open<FormChart>(() => Tool(3));
					Open<FormCaptureVideo>(() => Tool(5));
					Open<FormStrobeImage>(() => MenuClick("View/Strobe Image"));
					Open<FormSettings>(() => Tool(7));
					Tool(0);
					Open<FormTree>(() => MenuClick("View/Template Tree"));
					Open<FormProperties>(() => MenuClick("View/Properties"));
					MenuClick("Help/About");
				});
				// Opened files (as File/Open hands them on; Mono's file dialog is left out: clicked at once it can lock up):
				// a picture, a video, a .3d file in the renderer and as a new analysis.
				Step(() =>
				{
					_file = picture;
					Open<FormPictureViewer>(() => Global.WindowManager.OpenFile(picture));
					Open<FormStrobeImage>(() => Global.WindowManager.OpenFile(video));
					_file = motion;
					_open3d = Open3dFile.Render;
					renderer = Open<FormRenderer>(() => Global.WindowManager.OpenFile(motion));
					_open3d = Open3dFile.Analysis;
					wizard = Open<FormWizard>(() => Global.WindowManager.OpenFile(motion));
					Load(wizard);
				});
				// The analysis, its 3D element given a view of the video.
				Step(() =>
				{
					XmlDocAnalysis doc = new XmlDocAnalysis(awe);
					k = XmlProcessor.SelectSingleElement(doc, "//p:dortebex3d");
					view = XmlProcessor.CreateElement(k, "p:view");
					view.SetAttribute("video", video);
					k.AppendChild(view);
					doc.Save(awe);
				});
				// The windows of the 3D toolbar (the renderer's, as the wizard's kinematics step has it).
				Step(() =>
				{
					foreach (Form f in _program.FormMain.MdiChildren) if (f != renderer && f != wizard) Step(f.Dispose);
					renderer.XmlElement = k;
					ToolbarDortebex3d toolbar = Find<ToolbarDortebex3d>(renderer);
					foreach (string button in new[] { "cmdChart", "cmdStrobe", "cmdVideo", "cmdView", "cmdEvents" }) Step(() => ToolButton(toolbar, button));
					events = Open<FormEvents>(() => { });
					Open<FormView>(() => { });
					Open<FormAudioVideoPlayer>(() => { });
				});
				// The events window: an event added, the timeline previewed. (FormEdit, FormEditAttribute and
				// FormSearchFolders open in the tests of their jobs: VideoEventsTests, ToolsTests, ReportDatabaseTests.)
				Step(() =>
				{
					// The view window is closed first: its overlay needs the video's frames, which this walk does not wait for.
					foreach (Form f in _program.FormMain.MdiChildren) if (f is FormView) f.Dispose();
					EditEvents edit = (EditEvents)Field(events, "editEvents");
					((MenuItem)Field(edit, "mnuEventAdd")).PerformClick();
					((DropDownList)Field(edit, "ddlTimeline")).SelectedItem = "Timeline-VideoOnly.xslt";
					Open<FormTimeline>(() => Handler(edit, "cmdPreviewtimeline_Click"));
				});
				// The wizard's commands; its report generator makes the report, shown in the report viewer.
				Step(() =>
				{
					Global.SetAppSetting("ReportViewWith", "Report Viewer");
					_inside["FormReportGenerator"] = delegate(Form f)
					{
						System.Windows.Forms.Button create = (System.Windows.Forms.Button)Field(Field(f, "editReport"), "cmdCreate");
						create.PerformClick();
						WaitFor(() => create.Text == "Create");
					};
					foreach (string command in new[] { "mnuViewGoto_Click", "mnuFileSaveAsTemplate_Click", "mnuViewFilter_Click", "mnuViewReports_Click" }) Handler(wizard, command);
					Open<FormReportViewer>(() => { });
				});
				// The template editor on the protocols: validation.
				Step(() =>
				{
					_file = Global.FileManager.GetFullPathFromAppSetting("UriTemplatesCurrent");
					FormTemplate template = Open<FormTemplate>(() => Global.ShowForm(new FormTemplate(_file)));
					Open<FormValidateXml>(() => Handler(template, "cmdValidateXml_Click"));
					// The element editor, as the kinematics step's video lists open it for a video.
					Global.ShowFormDialog(new FormEditElement(view));
				});
				// Data collection of the analysis.
				Step(() =>
				{
					_file = awe;
					Open<FormDataCollection>(() => Global.ShowForm(new FormDataCollection(XmlProcessor.SelectSingleElement(new XmlDocAnalysis(awe), "//p:dortebex3d"))));
				});
				// The developer window's players (Temp/FormTest), and an unhandled error of a window.
				Step(() =>
				{
					FormVideoTimelinePlayer timeline = new FormVideoTimelinePlayer();
					Global.ShowForm(timeline);
					timeline.Play(view);
					FormAudioVideoRenderer avRenderer = new FormAudioVideoRenderer();
					Global.ShowForm(avRenderer);
					avRenderer.Play(video);
					Type handler = typeof(DORTEBEXWizard).GetNestedType("CustomExceptionHandler", BindingFlags.NonPublic);
					handler.GetMethod("OnThreadException").Invoke(Activator.CreateInstance(handler, true), new object[] { null, new System.Threading.ThreadExceptionEventArgs(new Exception("test")) });
					Application.DoEvents();
				});

				string[] windows = { "FormNavigator", "FormDialogOpen3dFile", "FormWizard", "FormDatabase", "FormChart", "FormRenderer", "FormCaptureVideo",
					"FormStrobeImage", "FormPictureViewer", "FormSettings", "FormAbout", "FormTemplate", "FormDataCollection", "FormEvents", "FormView",
					"FormTimeline", "FormEditElement", "FormValidateXml", "FormReportGenerator", "FormReportViewer", "FormSaveAsTemplate", "FormGotoStep", "FormFilterParticles", "FormAudioVideoPlayer", "FormVideoTimelinePlayer",
					"FormAudioVideoRenderer", "FormTree", "FormProperties", "FormError" };
				string[] missing = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Where(windows, w => !_seen.Contains(w)));
				Assert.True(missing.Length == 0 && _messages.Count == 0, "not opened: " + string.Join(", ", missing) + "\n" + string.Join("\n", _messages));
			}
			finally
			{
				timer.Stop();
				Global.SetAppSetting("ReportViewWith", reportViewWith);
				foreach (Form f in _program.FormMain.MdiChildren) f.Dispose();
			}
		}
	}
}
