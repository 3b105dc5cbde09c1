/*
 * Drives the program through its own windows to test opening files, making new analyses (from a
 * .3d file and from a protocol template) and editing them in the analysis wizard. Each test writes
 * its files into a fresh folder, calls the program's opening or menu code, and lets Answer reply
 * to the modal dialogs that follow on a UI-thread timer, in the order the test lists them. Private
 * controls and handlers are reached by name through reflection (Field, All and Call), so renaming
 * a designer field breaks these tests. The tests share one ProgramFixture, and the helpers below
 * (Write3dWithCf, WriteRichAnalysis, Step, WalkSteps) build the files and walk the wizard's steps
 * for them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using com.taldaza.Common;
using com.taldaza.Wizard;
using com.taldaza.Wizard.Controls;
using com.taldaza.Wizard.Forms;
using Xunit;
using static com.taldaza.Tests.MotionFiles;
using Action = System.Action;
using Button = System.Windows.Forms.Button;
using Form = System.Windows.Forms.Form;
using GroupBox = System.Windows.Forms.GroupBox;
using ListView = System.Windows.Forms.ListView;
using ListViewItem = System.Windows.Forms.ListViewItem;
using NumericUpDown = System.Windows.Forms.NumericUpDown;
using RadioButton = System.Windows.Forms.RadioButton;
using TabControl = System.Windows.Forms.TabControl;
using TextBox = System.Windows.Forms.TextBox;
using Timer = System.Windows.Forms.Timer;
using Chart = com.taldaza.Drawing.Chart;
using ChartSimple = com.taldaza.Drawing.ChartSimple;
using ComboBox = System.Windows.Forms.ComboBox;
using static com.taldaza.Tests.Reach;

namespace com.taldaza.Tests
{
	/// <summary>
	/// Opening files, new analyses (from a .3d file and from a protocol template) and the analysis wizard.
	/// </summary>
	[Collection("Program")]
	public class AnalysisTests
	{
		/// <summary>
		/// Namespace declaration for the p prefix, spliced into every hand-written protocol
		/// fragment so its p: elements parse; the queries match by local-name() so they don't
		/// depend on the prefix.
		/// </summary>
		const string P = "xmlns:p='http://www.taldaza.com/dortebex/wizard/protocol'";
		private readonly ProgramFixture _program;

		/// <summary>
		/// xUnit passes the fixture shared by the "Program" collection, so these tests run one at a
		/// time against the same program.
		/// </summary>
		public AnalysisTests(ProgramFixture program)
		{
			_program = program;
		}

		/// <summary>A .3d file (3 points) with its body model (.cf) beside it, in a folder of its own.</summary>
		static string Write3dWithCf()
		{
			// The first WriteCf call is used only for its folder; a GUID-named subfolder keeps the
			// .awe, .png and other files each test writes beside the .3d apart from other tests'
			// files.
			string dir = Path.Combine(Path.GetDirectoryName(WriteCf(3)), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			string d3 = Path.Combine(dir, "jump.3d");
			File.Move(Write3d(false, 3, 3), d3);
			// The body model takes the .3d's base name so it is found beside it; the Head and Hip
			// points checked later come from it.
			File.Move(WriteCf(3), Path.ChangeExtension(d3, ".cf"));
			return d3;
		}

		static void Call(object o, string method)
		{
			// Calls a private instance event handler by name with the object as sender, as a click
			// would; a misspelt name gives a null method and fails with NullReferenceException.
			o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, new object[] { o, EventArgs.Empty });
		}

		/// <summary>
		/// Runs an action that shows modal dialogs and answers them in turn, each named by its type, with its
		/// handler (null: none); a dialog left open is closed with `result`. An unexpected dialog is cancelled after a
		/// few seconds. Returns the names of the dialogs met.
		/// </summary>
		static List<string> Answer(Action open, DialogResult result, params object[] typeThenHandler)
		{
			List<string> met = new List<string>();
			// DateTime.MaxValue means no unexpected dialog is being timed.
			DateTime since = DateTime.MaxValue;
			Timer timer = new Timer();
			// A Windows Forms timer ticks on the UI thread, which keeps pumping messages while the
			// modal dialog runs, so the handler can touch the forms directly.
			timer.Interval = 150;
			timer.Tick += delegate
			{
				// A snapshot, because answering a dialog closes it and changes OpenForms during
				// the loop.
				foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
				{
					// Skips forms that are not modal, not shown, or already answered, so a dialog
					// still closing is not answered twice on a later tick.
					if (!f.Modal || !f.Visible || f.DialogResult != DialogResult.None) continue;
					// The list holds pairs, name at even index and handler at odd; after two
					// dialogs are met, next is 4, the third expected name.
					int next = met.Count * 2;
					if (next < typeThenHandler.Length && f.GetType().Name == (string)typeThenHandler[next])
					{
						met.Add(f.GetType().Name);
						Action<Form> inside = (Action<Form>)typeThenHandler[next + 1];
						if (inside != null) inside(f);
						// A handler that closed the dialog or set its result itself (as the No
						// answer does) is left alone; otherwise the dialog closes with the
						// caller's result.
						if (f.Visible && f.DialogResult == DialogResult.None) f.DialogResult = result;
					}
					else if (since == DateTime.MaxValue) since = DateTime.Now;
					else if ((DateTime.Now - since).TotalSeconds > 5) { met.Add("unexpected " + f.GetType().Name + ": " + All(f).Select(c => c.Text).Aggregate("", (a, b) => a + " " + b)); f.DialogResult = DialogResult.Cancel; since = DateTime.MaxValue; }
				}
			};
			timer.Start();
			// The timer is stopped and disposed even if the action throws; callers compare the
			// returned names to the expected list, so a missing or unexpected dialog shows as a
			// mismatch.
			try { open(); } finally { timer.Stop(); timer.Dispose(); }
			return met;
		}

		/// <summary>Answers Mono's file dialog as a user typing the name.</summary>
		static Action<Form> TypeFile(string file)
		{
			return d =>
			{
				// Mono lists the folder on a worker thread, which fails if the dialog closes first.
				for (int i = 0; i < 10; i++) { System.Threading.Thread.Sleep(100); Application.DoEvents(); }
				// The file name box is found as a plain ComboBox of DropDown style (exact type
				// match, so subclasses are skipped) among the dialog's direct controls.
				foreach (Control c in d.Controls) if (c.GetType() == typeof(ComboBox) && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown) c.Text = file;
				// Ampersands of access keys are stripped before the text is compared; the click is
				// posted with BeginInvoke so it runs after this handler has returned.
				foreach (Control c in All(d)) if (c is Button && (c.Text.Replace("&", "") == "Save" || c.Text.Replace("&", "") == "Open")) d.BeginInvoke((MethodInvoker)((Button)c).PerformClick);
			};
		}

		static Action<Form> Choose(string option)
		{
			// Ticks the named radio button; Answer then closes the dialog with the caller's
			// result.
			return d => Field<RadioButton>(d, option).Checked = true;
		}

		/// <summary>The wizard's load runs when it is shown, which the hidden main window never does: run it here.</summary>
		static FormWizard Loaded(FormWizard wizard)
		{
			// OnLoad is protected on Form, so it is invoked by reflection; it raises the wizard's
			// Load handlers.
			typeof(Form).GetMethod("OnLoad", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(wizard, new object[] { EventArgs.Empty });
			return wizard;
		}

		/// <summary>Every step's editor is built without error; returns the editor types shown, step by step.</summary>
		static List<string> WalkSteps(FormWizard wizard)
		{
			List<string> editors = new List<string>();
			// Steps run from 1 to the progress bar's maximum, and each GoToStep must leave the
			// bar's value equal to the step.
			for (int step = 1; step <= Field<ProgressBar>(wizard, "progressBar").Maximum; step++)
			{
				wizard.GoToStep(step);
				Assert.Equal(step, Field<ProgressBar>(wizard, "progressBar").Value);
				editors.AddRange(Field<Control>(wizard, "panelPreview").Controls.Cast<Control>().Select(c => c.GetType().Name));
				// Editors inside group boxes count as well, at any depth under the preview; names
				// repeat across steps and callers only test membership.
				editors.AddRange(All(Field<Control>(wizard, "panelPreview")).OfType<GroupBox>().SelectMany(g => g.Controls.Cast<Control>()).Select(c => c.GetType().Name));
			}
			return editors;
		}

		[Fact]
		public void OpeningA3dFileMakesANewAnalysisInTheWizard()
		{
			string d3 = Write3dWithCf();
			// No handler: the dialog closes with OK on its default choice, which makes a new
			// analysis.
			List<string> met = Answer(() => Global.WindowManager.OpenFiles(new[] { d3 }), DialogResult.OK, "FormDialogOpen3dFile", null);

			Assert.Equal(new[] { "FormDialogOpen3dFile" }, met);
			string awe = Path.ChangeExtension(d3, ".awe");
			XmlElement protocol = new XmlDoc(awe).DocumentElement;
			// The analysis is written beside the .3d with the same base name and with its folder
			// as the base attribute.
			Assert.Equal(new[] { "analysis", Path.GetDirectoryName(d3) }, new[] { protocol.GetAttribute("id"), protocol.GetAttribute("base") });
			XmlElement k = (XmlElement)protocol.SelectSingleNode("*[local-name()='dortebex3d']");
			Assert.Equal(new[] { "Jump test", "m", "jump.3d" }, new[] { k.GetAttribute("name"), k.GetAttribute("unit"), k.GetAttribute("value") });
			Assert.Equal(10, k.SelectNodes("*[local-name()='control']").Count);
			Assert.Equal("2", ((XmlElement)k.SelectNodes("*[local-name()='control']")[4]).GetAttribute("y"));
			// The body model's last joint is its dummy: Head and Hip are the points.
			Assert.Equal(new[] { "Head", "Hip" }, k.SelectNodes("*[local-name()='point']").Cast<XmlElement>().Select(e => e.GetAttribute("name")));
			XmlElement segment = (XmlElement)k.SelectSingleNode("*[local-name()='segment']");
			Assert.Equal(new[] { "Leg", "Hip", "Toe" }, new[] { segment.GetAttribute("name"), segment.GetAttribute("from"), segment.GetAttribute("to") });
			FormWizard wizard = _program.Child<FormWizard>();
			Assert.EndsWith("jump.awe", wizard.Text);
			// Opening the file also makes its folder the process's current directory.
			Assert.Equal(Path.GetDirectoryName(d3), Environment.CurrentDirectory);
			wizard.Dispose();

			// Opened again: the user keeps the existing analysis (No), which opens unchanged.
			File.AppendAllText(awe, "<!-- kept -->");
			// The second dialog's handler answers No itself, so Answer does not overwrite it with
			// OK.
			met = Answer(() => Global.WindowManager.OpenFile(d3), DialogResult.OK, "FormDialogOpen3dFile", null, "MessageBoxForm", (Action<Form>)(d => d.DialogResult = DialogResult.No));
			Assert.Equal(new[] { "FormDialogOpen3dFile", "MessageBoxForm" }, met);
			Assert.EndsWith("<!-- kept -->", File.ReadAllText(awe));
			_program.Child<FormWizard>().Dispose();
		}

		[Fact]
		public void A3dFileOpensInAChartAndOtherFilesDroppedOnTheNavigatorOpenTheirWindows()
		{
			string d3 = Write3dWithCf();
			// Choosing the chart option opens the .3d in a chart and writes no analysis, as the
			// next assert checks.
			Assert.Equal(1, Answer(() => Global.WindowManager.OpenFile(d3), DialogResult.OK, "FormDialogOpen3dFile", Choose("optChart")).Count);
			Assert.NotNull(_program.Child<FormChart>());
			Assert.False(File.Exists(Path.ChangeExtension(d3, ".awe")));
			// Cancel still counts as one dialog met, and nothing new opens.
			Assert.Equal(1, Answer(() => Global.WindowManager.OpenFile(d3), DialogResult.Cancel, "FormDialogOpen3dFile", null).Count);

			string dir = Path.GetDirectoryName(d3);
			string picture = Path.Combine(dir, "p.png");
			using (System.Drawing.Bitmap b = new System.Drawing.Bitmap(20, 10)) b.Save(picture, System.Drawing.Imaging.ImageFormat.Png);
			string video = Path.Combine(dir, "v.avi");
			// Needs ffmpeg on the PATH; WaitForExit makes sure the one-second test-pattern video
			// exists before it is dropped.
			System.Diagnostics.Process.Start("ffmpeg", "-loglevel error -f lavfi -i testsrc=duration=1:size=160x120:rate=25 " + video).WaitForExit();
			string awe = Path.Combine(dir, "a.awe");
			File.WriteAllText(awe, "<p:protocol " + P + " name='Dropped'><p:input-text name='Note' value='x' /></p:protocol>");
			FormNavigator navigator = new FormNavigator();
			// The last path has no extension and is never written; no assert covers it, only the
			// three other files' windows are checked.
			DataObject files = new DataObject(DataFormats.FileDrop, new[] { picture, video, awe, Path.Combine(dir, "readme") });
			// OnDragDrop is protected on Control, so the drop is raised by reflection with the
			// file list as its data.
			typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(navigator, new object[] { new DragEventArgs(files, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) });
			Assert.EndsWith("p.png", _program.Child<FormPictureViewer>().Text);
			Assert.Equal(video, Field<EditStrobe>(_program.Child<FormStrobeImage>(), "editStrobe").FileName);
			Assert.EndsWith("a.awe", _program.Child<FormWizard>().Text);
			// Every window the test opened is disposed so the shared program starts the next test
			// without them.
			foreach (Form f in new Form[] { _program.Child<FormChart>(), _program.Child<FormPictureViewer>(), _program.Child<FormStrobeImage>(), _program.Child<FormWizard>(), navigator }) f.Dispose();
		}

		[Fact]
		public void NewAnalysisFromAProtocolTemplateOpensItsSteps()
		{
			// Write3dWithCf is called only for a fresh folder; the new analysis is saved there.
			string awe = Path.Combine(Path.GetDirectoryName(Write3dWithCf()), "new.awe");
			Global.Registry.SetValue("Initial Directory", Path.GetDirectoryName(awe));
			List<string> templates = null;
			List<string> met = Answer(_program.FormMain.FileNewAnalysis, DialogResult.OK,
				"FormDialog", (Action<Form>)(d =>
				{
					ListView list = All(d).OfType<ListView>().Single();
					templates = list.Items.Cast<ListViewItem>().Select(i => i.Text).ToList();
					// Index 1 is "Vertical jump", the second template in the order asserted below,
					// whose protocol id is "jump".
					list.Items[1].Selected = true;
				}),
				"DialogForm", TypeFile(awe));

			Assert.Equal(new[] { "FormDialog", "DialogForm" }, met);
			Assert.Equal(new[] { "General", "Vertical jump" }, templates);
			XmlElement protocol = new XmlDoc(awe).DocumentElement;
			Assert.Equal("jump", protocol.GetAttribute("id"));
			// The templates file's report comes with the protocol.
			Assert.Equal("report.xml", ((XmlElement)protocol.SelectSingleNode("*[local-name()='report']")).GetAttribute("template"));
			// The main window is hidden, so the wizard's Load handlers are run by Loaded.
			FormWizard wizard = Loaded(_program.Child<FormWizard>());
			Assert.EndsWith("new.awe", wizard.Text);
			List<string> editors = WalkSteps(wizard);
			foreach (string editor in new[] { "TextBox", "DateTimePicker", "Numeric", "DropDownList", "CheckBox", "FileSelectorPicture", "FileSelectorKinematics", "TextBoxMemo" })
				Assert.Contains(editor, editors);
			wizard.Dispose();
		}

		/// <summary>An analysis of a .3d file with an element of every kind the wizard edits.</summary>
		static string WriteRichAnalysis()
		{
			// The new analysis file of the .3d is loaded as a plain XmlDocument so extra elements
			// can be added before the wizard opens it.
			string awe = XmlDocAnalysis.CreateNewAnalysis(Write3dWithCf());
			XmlDocument doc = new XmlDocument();
			doc.Load(awe);
			XmlDocumentFragment f = doc.CreateDocumentFragment();
			// Comments sit between the group's inputs and between the options so the editors meet
			// nodes that are not elements; the second cell's expression is three times the first
			// cell.
			f.InnerXml = "<p:input-group " + P + " name='Subject'><p:input-numeric name='Weight' units='kg' minimum='0' maximum='300' increment='1' decimalplaces='0' value='70' /><!-- after the jump --><p:input-checkbox name='Done' value='False' /><p:input-select name='Side' value='Left'><p:option name='Left' /><!-- or --><p:option name='Right' /></p:input-select></p:input-group>"
				+ "<p:analog " + P + " name='Forces' value='' /><p:picture " + P + " name='Picture' value='' /><p:video " + P + " name='Video' value='' />"
				+ "<p:spreadsheet " + P + " name='Sheet'><p:row><p:cell value='2' /><p:cell expression='R0C0*3' /></p:row></p:spreadsheet>"
				+ "<p:interpretation " + P + " name='Interpretation'><p:test id='t1' type='StudentT' alpha='0.05' subset='LocalMaxima'><p:clue ref='c1' /><p:param value='1' /></p:test></p:interpretation>";
			doc.DocumentElement.AppendChild(f);
			f = doc.CreateDocumentFragment();
			f.InnerXml = "<p:clue " + P + " id='c1' name='Hip X' parameter='Position' component='X' p1='Hip' mode='Point' /><p:filter " + P + " algorithm='Cubic Spline' x='5' y='6' z='7' />";
			// The clue and the filter belong inside the 3-D element, not under the root.
			doc.DocumentElement.SelectSingleNode("*[local-name()='dortebex3d']").AppendChild(f);
			doc.Save(awe);
			return awe;
		}

		[Fact]
		public void WizardEditsEveryStepMovesSavesAndAsksOnceBeforeClosing()
		{
			string awe = WriteRichAnalysis();
			FormWizard wizard = new FormWizard(awe);
			wizard.Show();
			// DoEvents lets the shown wizard finish loading before its state is checked.
			Application.DoEvents();
			// Opening writes nothing back: the unticked date stays unticked and the analysis unmodified.
			XmlElement date = (XmlElement)Field<XmlDocAnalysis>(wizard, "xmlAnalysis").DocumentElement.SelectSingleNode("*[local-name()='input-date']");
			Assert.Equal(new[] { "False", "" }, new[] { date.GetAttribute("checked"), date.GetAttribute("value") });
			Assert.False(Field<Button>(wizard, "cmdSave").Enabled);
			List<string> editors = WalkSteps(wizard);
			foreach (string editor in new[] { "FileSelectorKinematics", "EditClue", "Numeric", "CheckBox", "FileSelectorAnalog", "FileSelectorPicture", "FileSelectorVideo", "EditSpreadSheet", "EditInterpretation" })
				Assert.Contains(editor, editors);
			// The group stacks its number box under its label like its other inputs, and holds them all.
			wizard.GoToStep(1);
			GroupBox group = Field<Control>(wizard, "panelPreview").Controls.OfType<GroupBox>().Single();
			Control[] inputs = group.Controls.Cast<Control>().ToArray();
			Assert.Contains(inputs, c => c is com.taldaza.Wizard.Controls.CheckBox);
			Assert.Equal(new[] { "Left", "Right" }, inputs.OfType<DropDownList>().Single().Items.Cast<string>());
			// Inputs must follow one another downward in control order: each top at or below the
			// previous bottom.
			for (int i = 1; i < inputs.Length; i++) Assert.True(inputs[i].Top >= inputs[i - 1].Bottom, inputs[i - 1] + " overlaps " + inputs[i]);
			Assert.True(inputs.Last().Bottom <= group.DisplayRectangle.Bottom, inputs.Last() + " is cut off");
			TabControl tabs = Field<TabControl>(wizard, "tabControlRight");
			tabs.SelectedIndex = 1;
			wizard.GoToStep(2);
			// With the second tab selected, changing step makes the template editor show the
			// element of the tree's selected node.
			Assert.Same(((TreeNodeXmlElement)Field<TreeViewXml>(wizard, "tree").SelectedNode).XmlElement, Field<EditTemplate>(wizard, "editTemplate").XmlElement);
			tabs.SelectedIndex = 0;

			ProgressBar progress = Field<ProgressBar>(wizard, "progressBar");
			wizard.GoToStep(1);
			Field<Button>(wizard, "cmdNext").PerformClick();
			Field<Button>(wizard, "cmdNext").PerformClick();
			Field<Button>(wizard, "cmdPrevious").PerformClick();
			// Starting at step 1, Next, Next and Previous leave the wizard on step 2.
			Assert.Equal(2, progress.Value);
			Assert.Equal(new[] { "FormGotoStep" }, Answer(() => Call(wizard, "mnuViewGoto_Click"), DialogResult.OK, "FormGotoStep", (Action<Form>)(d =>
			{
				Field<NumericUpDown>(d, "numStep").Value = 4;
				Field<Button>(d, "cmdOK").PerformClick();
			})));
			Assert.Equal(4, progress.Value);

			Call(wizard, "mnuFileSave_Click");
			// Saving records the current step, 4, in the root's step attribute.
			Assert.Equal("4", new XmlDoc(awe).DocumentElement.GetAttribute("step"));
			string copy = Path.Combine(Path.GetDirectoryName(awe), "copy.awe");
			// Save As switches the wizard to the copy, so later saves and the title follow the
			// copy.
			Answer(() => Call(wizard, "mnuFileSaveAs_Click"), DialogResult.OK, "DialogForm", TypeFile(copy));
			Assert.True(File.Exists(copy));
			Assert.EndsWith("copy.awe", wizard.Text);
			// An element inserted into the saved analysis marks it changed.
			XmlElement root = Field<XmlDocAnalysis>(wizard, "xmlAnalysis").DocumentElement;
			Assert.False(Field<Button>(wizard, "cmdSave").Enabled);
			root.AppendChild(root.OwnerDocument.CreateElement("p", "input-memo", root.NamespaceURI));
			// Saving cleared the changed state; inserting an element straight into the document
			// turns it back on, which enables Save.
			Assert.True(Field<Button>(wizard, "cmdSave").Enabled);

			// A changed analysis asks before closing; Cancel keeps the wizard open after one question.
			XmlElement subject = (XmlElement)Field<XmlDocAnalysis>(wizard, "xmlAnalysis").DocumentElement.SelectSingleNode("*[local-name()='input-text']");
			subject.SetAttribute("value", "Ann");
			// Two message boxes are allowed but only one must come: Cancel stops the close after
			// the first question.
			List<string> met = Answer(() => Field<Button>(wizard, "cmdClose").PerformClick(), DialogResult.Cancel, "MessageBoxForm", null, "MessageBoxForm", null);
			Assert.Equal(new[] { "MessageBoxForm" }, met);
			Assert.False(wizard.IsDisposed);
			// Yes saves before closing, so the typed value lands in the copy, the file Save As
			// switched to.
			met = Answer(() => Field<Button>(wizard, "cmdClose").PerformClick(), DialogResult.Yes, "MessageBoxForm", null);
			Assert.Equal(new[] { "MessageBoxForm" }, met);
			Assert.True(wizard.IsDisposed);
			Assert.Contains("value=\"Ann\"", File.ReadAllText(copy));

			// An analysis without steps has no node selected: its tabs still switch, and it still saves.
			File.WriteAllText(copy, "<p:protocol " + P + " id='analysis' name='Empty' />");
			wizard = new FormWizard(copy);
			wizard.Show();
			Application.DoEvents();
			Assert.Null(Field<TreeViewXml>(wizard, "tree").CurrentNode);
			Field<TabControl>(wizard, "tabControlRight").SelectedIndex = 1;
			Call(wizard, "mnuFileSave_Click");
			wizard.Dispose();
		}

		/// <summary>Goes to the first step after the overview whose editor is a T.</summary>
		static T Step<T>(FormWizard wizard) where T : Control
		{
			// Starts at 2 because step 1 is the overview, which shows every step's editor at once.
			for (int step = 2; step <= Field<ProgressBar>(wizard, "progressBar").Maximum; step++)
			{
				wizard.GoToStep(step);
				T editor = Field<Control>(wizard, "panelPreview").Controls.OfType<T>().FirstOrDefault();
				if (editor != null) return editor;
			}
			throw new InvalidOperationException("no step edits with " + typeof(T).Name);
		}

		[Fact]
		public void AKinematicsFileFromAnotherFolderIsFoundAgainAndTheInterpretationWaitsForIt()
		{
			string d3 = Write3dWithCf();
			// A sibling of the .3d's folder, so the analysis and the kinematics file sit in
			// different folders.
			string dir = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(d3)), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			string awe = Path.Combine(dir, "jump.awe");
			// The 3-D element names no file yet, while the interpretation's test already refers to
			// its clue.
			File.WriteAllText(awe, "<p:protocol " + P + " id='jump' name='Jump'><p:dortebex3d name='Jump' value=''>"
				+ "<p:clue id='c1' name='Hip X' parameter='Position' component='X' p1='Hip' mode='Point' /></p:dortebex3d>"
				+ "<p:interpretation name='Interpretation'><p:test id='t1' type='StudentT' alpha='0.05' subset='LocalMaxima'><p:clue ref='c1' /><p:param value='1' /></p:test></p:interpretation>"
				+ "<p:input-text name='Note' value='' /></p:protocol>");
			FormWizard wizard = new FormWizard(awe);
			wizard.Show();
			Application.DoEvents();

			// Before the 3-D file is chosen, the overview shows every step and the interpretation step opens.
			wizard.GoToStep(1);
			Assert.Equal(new[] { "FileSelectorKinematics", "EditInterpretation", "TextBox" }, Field<Control>(wizard, "panelPreview").Controls.Cast<Control>().Select(c => c.GetType().Name).Where(n => n != "Label"));
			Step<EditInterpretation>(wizard);

			// The file is chosen from another folder; the interpretation charts the test's clue from it.
			Field<FileSelector>(Step<FileSelectorKinematics>(wizard), "dortebexFileSelector").FileName = d3;
			EditInterpretation interpretation = Step<EditInterpretation>(wizard);
			Field<ListView>(interpretation, "lvTests").Items[0].Selected = true;
			// The test's clue is charted as one curve with a point for each of the file's three
			// frames.
			Assert.Equal(3, Assert.Single(Field<Chart>(Field<ChartSimple>(interpretation, "chartSimple1"), "plot").GraphPane.CurveList).Points.Count);
			Call(wizard, "mnuFileSave_Click");
			wizard.Dispose();

			// Reopening must find the file from the other folder again: three frames are read.
			wizard = new FormWizard(awe);
			wizard.Show();
			Assert.Equal(3, Field<Kinematics>(Step<FileSelectorKinematics>(wizard), "_kin").FrameCount);
			wizard.Dispose();
		}

		[Fact]
		public void TheForcePlateFileAndWhatIsTypedIntoTheStepsAreSaved()
		{
			string awe = WriteRichAnalysis();
			string ana = AnalogFileTests.WriteAnalog(2, 6);
			FormWizard wizard = new FormWizard(awe);
			wizard.Show();
			Application.DoEvents();
			Button next = Field<Button>(wizard, "cmdNext");

			// Each step's edits are kept when the user moves on to the wizard's buttons. The kinematics' filter
			// opens on its stored point; a typed coordinate is written at once.
			EditFilter filter = All(Step<FileSelectorKinematics>(wizard)).OfType<EditFilter>().Single();
			Assert.Equal(new[] { "Cubic Spline", "5", "6", "7" }, new[] { "algorithm", "x", "y", "z" }.Select(filter.XmlElement.GetAttribute));
			Field<com.taldaza.Wizard.Controls.NumericUpDown>(Field<EditPoint3f>(filter, "editpoint"), "numX").Value = 8;
			FileSelectorAnalog analog = Step<FileSelectorAnalog>(wizard);
			Field<FileSelector>(analog, "dortebexFileSelector").FileName = ana;
			NumericUpDown rate = Field<NumericUpDown>(analog, "numSamplingRate");
			rate.Focus();
			rate.Value = 2000;
			// Moving focus to the wizard's button is what commits the rate typed into the box.
			next.Focus();
			DataGridView sheet = All(Step<EditSpreadSheet>(wizard)).OfType<DataGridView>().Single();
			sheet.CurrentCell = sheet[0, 0];
			sheet.BeginEdit(true);
			sheet.EditingControl.Text = "5";
			// EndEdit commits the cell, so the second cell's expression gives 5 × 3 = 15 on
			// reload.
			sheet.EndEdit();
			TextBox text = Field<TextBox>(Step<EditInterpretation>(wizard), "txtInterpretation");
			text.Focus();
			text.Text = "Jumps higher than the norm";
			// Focus leaves the interpretation text the same way, which keeps it.
			next.Focus();
			// The group's number, picked as a step, shows its box under its label.
			Field<NumericUpDown>(Step<Numeric>(wizard), "numValue").Value = 72;
			// The number picked as its own step shows its label, Weight, then the box, which has
			// no text of its own.
			Assert.Equal(new[] { "Weight", "" }, Field<Control>(wizard, "panelPreview").Controls.Cast<Control>().Select(c => c is Numeric ? "" : c.Text));
			Call(wizard, "mnuFileSave_Click");
			wizard.Dispose();

			XmlElement forces = (XmlElement)new XmlDoc(awe).DocumentElement.SelectSingleNode("*[local-name()='analog']");
			Assert.Equal(new[] { ana, "2000" }, new[] { forces.GetAttribute("value"), forces.GetAttribute("rate") });
			XmlElement saved = (XmlElement)new XmlDoc(awe).DocumentElement.SelectSingleNode("//*[local-name()='filter']");
			Assert.Equal(new[] { "Cubic Spline", "8", "6", "7" }, new[] { "algorithm", "x", "y", "z" }.Select(saved.GetAttribute));
			wizard = new FormWizard(awe);
			wizard.Show();
			// The analog file written above holds one trial, listed once after reopening.
			Assert.Equal(1, Field<ComboBox>(Step<FileSelectorAnalog>(wizard), "ddlTrials").Items.Count);
			sheet = All(Step<EditSpreadSheet>(wizard)).OfType<DataGridView>().Single();
			Assert.Equal(new object[] { "5", "15" }, new[] { sheet[0, 0].Value, sheet[1, 0].Value });
			Assert.Equal("Jumps higher than the norm", Field<TextBox>(Step<EditInterpretation>(wizard), "txtInterpretation").Text);
			Assert.Equal(72, Field<NumericUpDown>(Step<Numeric>(wizard), "numValue").Value);
			wizard.Dispose();
		}

		[Fact]
		public void SaveAsTemplateAddsTheProtocolWithoutItsData()
		{
			string awe = WriteRichAnalysis();
			string templates = Path.Combine(Path.GetDirectoryName(awe), "templates.xml");
			// A copy of the program's templates file, so the test adds its template without
			// changing the real one.
			File.Copy(Global.FileManager.GetFullPathFromAppSetting("UriTemplatesCurrent"), templates);
			FormWizard wizard = Loaded(new FormWizard(awe));
			// Any step will do; the template is taken from the whole analysis.
			wizard.GoToStep(6);
			// A description with a word in italics: only capture, sequence and view elements leave the template.
			XmlElement analysis = Field<XmlDocAnalysis>(wizard, "xmlAnalysis").DocumentElement;
			XmlDocumentFragment f = analysis.OwnerDocument.CreateDocumentFragment();
			f.InnerXml = "<p:description " + P + ">Jump <i>twice</i></p:description>";
			analysis.AppendChild(f);
			List<string> met = Answer(() => Call(wizard, "mnuFileSaveAsTemplate_Click"), DialogResult.OK, "FormSaveAsTemplate", (Action<Form>)(d =>
			{
				Field<FileSelector>(d, "fileSelector").FileName = templates;
				Field<TextBox>(d, "txtName").Text = "Jump check";
				Field<Button>(d, "cmdOK").PerformClick();
			}));
			wizard.Dispose();

			Assert.Equal(new[] { "FormSaveAsTemplate" }, met);
			XmlElement added = (XmlElement)new XmlDoc(templates).DocumentElement.SelectSingleNode("*[local-name()='protocol'][@name='Jump check']");
			// A template saved by the user goes in the Custom group and is marked selectable.
			Assert.Equal(new[] { "Custom", "true" }, new[] { added.GetAttribute("group"), added.GetAttribute("select") });
			XmlElement k = (XmlElement)added.SelectSingleNode("*[local-name()='dortebex3d']");
			Assert.Equal("", k.GetAttribute("value"));
			// The 3-D element keeps only its structure (clues, controls, filter, points, segments)
			// and loses its file name.
			Assert.Equal(new[] { "clue", "control", "filter", "point", "segment" }, k.ChildNodes.Cast<XmlNode>().Select(n => n.LocalName).Distinct().OrderBy(n => n));
			// The added description is the last one; its text drops the italics markup, giving
			// "Jump twice".
			Assert.Equal("Jump twice", added.SelectSingleNode("*[local-name()='description'][last()]").InnerText);
		}

		[Fact]
		public void KinematicsKeepTheCamerasAskedFor()
		{
			string awe = WriteRichAnalysis();
			// The analysis folder becomes the current directory, as opening a file does in the
			// first test.
			Environment.CurrentDirectory = Path.GetDirectoryName(awe);
			XmlDocAnalysis doc = new XmlDocAnalysis(awe);
			XmlElement elem = (XmlElement)doc.DocumentElement.SelectSingleNode("*[local-name()='dortebex3d']");
			Kinematics kinematics = Kinematics.GetKinematics(elem);
			kinematics.CamerasSpecified = 3;
			kinematics.Save();
			// Save writes the camera count back into the element in memory; the file on disk is
			// not read here.
			Assert.Equal("3", elem.GetAttribute("cameras"));
		}
	}
}
