/*
 * Drives the program's tool windows from xUnit tests. The tests reach controls, fields and
 * handlers by their member names instead of going through the screen. Because the class is in the
 * "Program" collection with a ProgramFixture, its tests run one after another against the same
 * program state. Modal dialogs are answered by Windows Forms timers, which tick on the UI thread
 * while the modal call blocks: FileDialog types a file name, Answer hands out results in order,
 * and _program.WithDialog handles one dialog type. Outside programs are observed through log files
 * (Help and Companions), and settings or directories a test changes are put back in finally
 * blocks.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using com.taldaza.Common;
using com.taldaza.Wizard;
using com.taldaza.Wizard.Controls;
using com.taldaza.Wizard.Forms;
using Xunit;
using Action = System.Action;
using static com.taldaza.Tests.Reach;

namespace com.taldaza.Tests
{
	/// <summary>
	/// Pictures (viewer and drawing layer), templates, settings, about, help, Navigator and data collection.
	/// </summary>
	[Collection("Program")]
	public class ToolsTests
	{
		/// <summary>
		/// Used for the main window, for finding a shown child window with Child&lt;T&gt;, and for
		/// running a named dialog with WithDialog.
		/// </summary>
		private readonly ProgramFixture _program;

		public ToolsTests(ProgramFixture program)
		{
			_program = program;
		}

		/// <summary>
		/// Writes an all-white PNG of the given size; the tests later treat any non-white pixel as
		/// painted.
		/// </summary>
		static string WritePicture(int width, int height)
		{
			// Bin.Save with no bytes first creates an empty file under a unique name in the shared
			// temp folder, and the bitmap then overwrites it.
			string path = new Bin().Save("picture.png");
			using (Bitmap b = new Bitmap(width, height))
			{
				using (Graphics g = Graphics.FromImage(b)) g.Clear(Color.White);
				b.Save(path, System.Drawing.Imaging.ImageFormat.Png);
			}
			return path;
		}

		/// <summary>
		/// Runs an action that shows Mono's file dialog and answers it with `file`, as a user typing the name.
		/// </summary>
		static void FileDialog(Action open, string file)
		{
			// A Windows Forms timer ticks on the UI thread, so it keeps running while open() sits
			// inside the dialog's modal loop.
			Timer timer = new Timer();
			timer.Interval = 200;
			timer.Tick += delegate
			{
				// Mono's dialog may first say that a folder it remembers is missing.
				foreach (System.Windows.Forms.Form d in Application.OpenForms)
					if (d.Modal && d.Visible && d.GetType().Name == "MessageBoxForm") { d.DialogResult = DialogResult.OK; return; }
				foreach (System.Windows.Forms.Form d in Application.OpenForms)
				{
					// Only the modal, visible form is the file dialog; the main window and other
					// open forms are skipped.
					if (!d.Modal || !d.Visible) continue;
					// The exact-type check with the DropDown style picks the file name box and not
					// other combo boxes on the dialog.
					foreach (Control c in d.Controls) if (c.GetType() == typeof(ComboBox) && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown) c.Text = file;
					// The click is posted with BeginInvoke so it runs after this tick returns
					// rather than inside it; one click per tick, then return.
					foreach (Control c in d.Controls) if (c is System.Windows.Forms.Button && (c.Text == "Save" || c.Text == "Open")) { d.BeginInvoke(new MethodInvoker(((System.Windows.Forms.Button)c).PerformClick)); return; }
				}
			};
			timer.Start();
			// The timer is stopped and disposed even when open() throws, so it cannot answer
			// dialogs of later tests.
			try { open(); } finally { timer.Stop(); timer.Dispose(); }
		}

		/// <summary>
		/// Types into a box and moves on to the next control, which validates the box.
		/// </summary>
		static void Type(Control box, string text, Control next)
		{
			// Setting Text alone does not validate; validation runs when focus leaves the box,
			// which needs the box to have had focus first.
			box.Focus();
			box.Text = text;
			next.Focus();
		}

		static void Mouse(DrawingCanvas canvas, string what, int x, int y)
		{
			// Calls the canvas's own mouse handler by name with a left-button single click and no
			// wheel delta; x and y are canvas coordinates, not picture ones.
			Call(canvas, what, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
		}

		static void Drag(DrawingCanvas canvas, int x0, int y0, int x1, int y1)
		{
			// A single move between down and up, so the active tool sees only the start and end
			// points.
			Mouse(canvas, "OnMouseDown", x0, y0);
			Mouse(canvas, "OnMouseMove", x1, y1);
			Mouse(canvas, "OnMouseUp", x1, y1);
		}

		[Fact]
		public void PictureViewerZoomsDrawsAndSaves()
		{
			// The picture is 600 by 400, larger than the canvas shows at 200%, so the scroll bars
			// can be moved.
			Global.WindowManager.OpenFile(WritePicture(600, 400));
			FormPictureViewer form = _program.Child<FormPictureViewer>();
			PictureViewer viewer = Field<PictureViewer>(form, "pictureviewer");
			DrawingCanvas canvas = Field<DrawingCanvas>(viewer, "drawingCanvas");
			try
			{
				DropDownList zoom = Field<DropDownList>(viewer, "ddlZoom");
				zoom.SelectedItem = "200%";
				Assert.Equal(2f, viewer.ZoomLevel);
				// With zoom 2 and scroll (100,50), canvas (40,30) maps to ((40+100)/2, (30+50)/2)
				// = (70,40) and canvas (80,70) maps to (90,60).
				Field<HScrollBar>(canvas, "hScrollBar").Value = 100;
				Field<VScrollBar>(canvas, "vScrollBar").Value = 50;

				// A rectangle drawn from canvas (40,30) to (80,70) lies at (70,40)-(90,60) on the picture.
				ToolBar toolbar = Field<ToolBar>(viewer, "toolbar");
				// The rectangle tool is chosen through the viewer's own toolbar handler, as a
				// button click would do it.
				Call(viewer, "toolbar_ButtonClick", toolbar, new ToolBarButtonClickEventArgs(Field<ToolBarButton>(viewer, "cmdToolRectangle")));
				Drag(canvas, 40, 30, 80, 70);
				DrawObject rect = canvas.ActiveGraphicsList[0];
				Assert.IsType<DrawRectangle>(rect);
				// After one shape is drawn, the tool falls back to the pointer.
				Assert.Equal(Layer.DrawingToolType.Pointer, canvas.ActiveToolType);
				// HitTest returns 0 for a point inside the rectangle and -1 for (95,50), which
				// lies right of its edge at x=90.
				Assert.Equal(0, rect.HitTest(new Point(80, 50)));
				Assert.Equal(-1, rect.HitTest(new Point(95, 50)));

				// Saved with the rectangle painted on the picture, without its handles.
				string saved = Path.ChangeExtension(new Bin().Save("saved"), ".png");
				// Points the dialog at the target folder so the typed name is found there.
				Field<SaveFileDialog>(viewer, "saveFileDialog").InitialDirectory = Path.GetDirectoryName(saved);	// the folder the user was in
				FileDialog(viewer.SaveImage, saved);
				using (Bitmap b = new Bitmap(saved))
				{
					Assert.Equal(new Size(600, 400), b.Size);
					// (70,50) lies on the rectangle's left edge and must be painted; (100,50) lies
					// outside it; (67,37) is where a corner handle would be drawn, so white there
					// means the handles were left out.
					Assert.NotEqual(Color.White.ToArgb(), b.GetPixel(70, 50).ToArgb());
					Assert.Equal(Color.White.ToArgb(), b.GetPixel(100, 50).ToArgb());
					Assert.Equal(Color.White.ToArgb(), b.GetPixel(67, 37).ToArgb());
				}
				// Saved in the format its extension names, in either case and in the long forms too.
				foreach (string extension in new[] { ".jpeg", ".JPG", ".tiff" })
				{
					// Each name is saved through the same dialog; the loaded file's RawFormat
					// shows which encoder was picked from the extension.
					FileDialog(viewer.SaveImage, Path.ChangeExtension(saved, extension));
					using (Image image = Image.FromFile(Path.ChangeExtension(saved, extension)))
						Assert.Equal(extension == ".tiff" ? System.Drawing.Imaging.ImageFormat.Tiff : System.Drawing.Imaging.ImageFormat.Jpeg, image.RawFormat);
				}
			}
			finally
			{
				// Closing in finally means a failed assertion does not leave the viewer open for
				// the next test.
				form.Close();
			}
			// Closed, the viewer no longer runs on the program's idle time (Mono keeps Application.Idle in its driver).
			Assert.True(viewer.IsDisposed);
			// Mono keeps Application.Idle in the static driver field of its internal XplatUI
			// class, so its Idle delegate is read from there.
			Delegate idle = Field<Delegate>(typeof(System.Windows.Forms.Form).Assembly.GetType("System.Windows.Forms.XplatUI").GetField("driver", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null), "Idle");
			// A null delegate or no handler whose target is the viewer both mean the viewer
			// unhooked itself.
			Assert.True(idle == null || idle.GetInvocationList().All(d => d.Target != viewer));
		}

		/// <summary>
		/// Down and up at the same point with no move: a pick, not a drag.
		/// </summary>
		static void Click(DrawingCanvas canvas, int x, int y)
		{
			Mouse(canvas, "OnMouseDown", x, y);
			Mouse(canvas, "OnMouseUp", x, y);
		}

		[Fact]
		public void PointerPicksMovesAndDeletesAsTheLayerRules()
		{
			// Zoom 2, scrolled by (100,50): canvas (x,y) is picture ((x+100)/2, (y+50)/2).
			DrawingCanvas canvas = new DrawingCanvas();
			// A canvas built directly, with no window, so the layer's pointer rules are tested
			// without the viewer.
			canvas.Size = new Size(400, 300);
			canvas.Image = new Bitmap(600, 400);
			canvas.ZoomLevel = 2;
			Field<HScrollBar>(canvas, "hScrollBar").Value = 100;
			Field<VScrollBar>(canvas, "vScrollBar").Value = 50;
			Layer layer = canvas.ActiveLayer;
			GraphicsList list = layer.GraphicsList;
			// Layer.Grid is static and shared by every canvas, so its visibility is saved here and
			// put back in finally.
			bool gridVisible = Layer.Grid.Visible;
			Layer.Grid.Visible = false;
			try
			{
				// The tool is set again before the second rectangle because drawing falls back to
				// the pointer.
				canvas.ActiveToolType = Layer.DrawingToolType.Rectangle;
				Drag(canvas, 40, 30, 80, 70);
				// New objects go in at the front of the list, so after the second drag b is
				// list[0].
				DrawObject a = list[0];							// picture (70,40)-(90,60)
				canvas.ActiveToolType = Layer.DrawingToolType.Rectangle;
				Drag(canvas, 60, 50, 100, 90);
				DrawObject b = list[0];							// picture (80,50)-(100,70), on top

				// Canvas (70,60) maps to (85,55), which lies inside both rectangles.
				Click(canvas, 70, 60);							// (85,55) lies in both: the topmost is picked
				Assert.Equal(new[] { false, true }, new[] { a.Selected, b.Selected });
				// Canvas (34,24) maps to (67,37).
				Click(canvas, 34, 24);							// (67,37): a's corner handle, but a is not selected
				Assert.Equal(0, list.SelectionCount);

				// Canvas (50,40) maps to (75,45), which is left of b's x=80, so only a is hit.
				Click(canvas, 50, 40);							// (75,45): a alone
				// (34,24) to (20,10) is picture (67,37) to (60,30), so a grows to (60,30)-(90,60)
				// and (65,35) falls inside it.
				Drag(canvas, 34, 24, 20, 10);					// its corner handle dragged to (60,30)
				Assert.Equal(new[] { true, false }, new[] { a.Selected, b.Selected });
				Assert.Equal(0, a.HitTest(new Point(65, 35)));
				// Canvas (300,250) maps to (200,150), outside both rectangles.
				Click(canvas, 300, 250);						// a miss unselects all
				Assert.Equal(0, list.SelectionCount);

				// Dragging moves the selected objects by (+10,+5) on the picture; the locked grid stays.
				Point corner = Layer.Grid.GetHandle(1);
				layer.SelectAll();
				// Canvas (90,80) to (110,90) is picture (95,65) to (105,70), a shift of (+10,+5).
				// b becomes (90,55)-(110,75) and contains (105,60); a becomes (70,35)-(100,65),
				// which contains (95,40) but no longer (65,35).
				Drag(canvas, 90, 80, 110, 90);
				Assert.Equal(new[] { 0, 0, -1 }, new[] { b.HitTest(new Point(105, 60)), a.HitTest(new Point(95, 40)), a.HitTest(new Point(65, 35)) });
				Assert.Equal(corner, Layer.Grid.GetHandle(1));

				layer.Delete();
				// list[1] may be null, so the check holds whether only the grid is left or the
				// grid plus nothing else.
				Assert.Equal(new DrawObject[] { Layer.Grid }, new[] { list[0], list[1] }.Where(o => o != null));
				canvas.ActiveToolType = Layer.DrawingToolType.Ellipse;
				Drag(canvas, 40, 30, 80, 70);
				// DeleteAll keeps the grid, so the count is 1 and list[0] is the shared grid
				// object.
				layer.DeleteAll();
				Assert.Equal(1, list.Count);
				Assert.Same(Layer.Grid, list[0]);
			}
			finally
			{
				Layer.Grid.Visible = gridVisible;
				// The grid is deselected as well, so the next test does not start with a selected
				// shared grid.
				Layer.Grid.Selected = false;
			}
		}

		static string CopyTemplate()
		{
			string path = new Bin().Save("template.xml");
			// Overwrite is needed because Bin.Save has already created the file at that path.
			File.Copy(Path.Combine(Path.GetDirectoryName(typeof(Global).Assembly.Location), "templates/default.xml"), path, true);
			return path;
		}

		[Fact]
		public void TemplateEditorValidatesEditsRunsTheWizardAndSaves()
		{
			string path = CopyTemplate();
			Global.ShowForm(new FormTemplate(path));
			FormTemplate form = _program.Child<FormTemplate>();
			try
			{
				Load(form);
				TreeViewXml tree = Field<TreeViewXml>(form, "treeView");
				// Selecting a protocol node turns on the wizard button and fills the
				// current-element group.
				tree.SelectedNode = tree.Nodes[0].Nodes[1];		// the "Vertical jump" protocol
				Assert.True(Field<Control>(form, "cmdWizard").Enabled);
				Assert.NotEqual(0, Field<Control>(form, "grpCurrentElement").Controls.Count);

				// Advanced: the protocol's name attribute edited in FormEditAttribute, a child element in FormEdit.
				Field<System.Windows.Forms.TabControl>(form, "tabControlRight").SelectedIndex = 1;
				EditTemplate edit = Field<EditTemplate>(form, "editTemplate");
				System.Windows.Forms.ListView attributes = Field<System.Windows.Forms.ListView>(edit, "listViewAttributes");
				// Only the "name" row is left selected, so the edit handler opens that attribute.
				foreach (System.Windows.Forms.ListViewItem item in attributes.Items) item.Selected = item.Text == "name";
				_program.WithDialog<FormEditAttribute>(() => Call(edit, "menuItemAttributeEdit_Click", null, EventArgs.Empty),
					d => Type(Field<Control>(Field<EditAttribute>(d, "editAttribute"), "txtValue"), "High jump", Field<Control>(d, "cmdClose")));
				System.Windows.Forms.ListView elements = Field<System.Windows.Forms.ListView>(edit, "listViewElements");
				// The first element is deselected so only the third one is opened.
				elements.Items[0].Selected = false;
				elements.Items[2].Selected = true;					// p:input-group "Subject"
				_program.WithDialog<FormEdit>(() => Call(edit, "menuItemElementEdit_Click", null, EventArgs.Empty),
					d => Assert.NotEqual(0, Field<Control>(d, "panelMain").Controls.Count), DialogResult.OK);
				// Tab 2 is the preview; a non-empty panel shows that the edited protocol still
				// renders.
				Field<System.Windows.Forms.TabControl>(form, "tabControlRight").SelectedIndex = 2;
				Assert.NotEqual(0, Field<Control>(form, "panelPreview").Controls.Count);

				Call(form, "mnuFileSave_Click", null, EventArgs.Empty);
				Assert.Contains("name=\"High jump\"", File.ReadAllText(path));

				// Validation of the saved file against the protocol and report schemas: no findings.
				Call(form, "cmdValidateXml_Click", null, EventArgs.Empty);
				FormValidateXml validate = _program.Child<FormValidateXml>();
				Load(validate);
				System.Windows.Forms.ListView findings = Field<System.Windows.Forms.ListView>(validate, "listFindings");
				// The last row's fourth column holds the error total.
				Assert.Equal("Total number of errors found: 0", findings.Items[findings.Items.Count - 1].SubItems[3].Text);
				validate.Close();
				// Validation leaves the file free: saved again, it is whole.
				Call(form, "mnuFileSave_Click", null, EventArgs.Empty);
				Assert.Contains("name=\"High jump\"", File.ReadAllText(path));

				// The wizard's analysis carries the templates file's report; the template is left as it was.
				string protocol = ((TreeNodeXmlElement)tree.Nodes[0].Nodes[1]).XmlElement.OuterXml;
				Call(form, "RunWizard", null, EventArgs.Empty);
				FormWizard wizard = _program.Child<FormWizard>();
				// The wizard writes its analysis to the file named in its filename field.
				Assert.Contains("template=\"report.xml\"", File.ReadAllText(Field<string>(wizard, "filename")));
				Assert.Equal(protocol, ((TreeNodeXmlElement)tree.Nodes[0].Nodes[1]).XmlElement.OuterXml);
				Assert.False(form.IsDirty);
				Assert.EndsWith("/DORTEBEXWizard.chm::/gui/FormWizard.html", Help(() => Call(wizard, "cmdHelp_Click", null, EventArgs.Empty)));
				// Closed through its window, as when shown (Mono then disposes it twice): no error.
				Exception error = null;
				// Mono reports errors raised during a double dispose through
				// Application.ThreadException, so the handler catches them into error.
				System.Threading.ThreadExceptionEventHandler caught = (s, e) => error = e.Exception;
				Application.ThreadException += caught;
				// Reading Handle creates the window handle, so closing takes the same path as for
				// a shown window.
				try { wizard.Handle.ToString(); Call(wizard, "cmdClose_Click", null, EventArgs.Empty); }
				finally { Application.ThreadException -= caught; }
				Assert.Null(error);
				Assert.True(wizard.IsDisposed);

				// A numeric input added to the subject group from the tree's toolbar opens in the element editor.
				tree.SelectedNode = tree.Nodes[0].Nodes[1].Nodes.OfType<TreeNodeXmlElement>().First(n => n.XmlElement.LocalName == "input-group");
				ToolBar buttons = Field<ToolBar>(Field<ToolBarTree>(form, "toolBarTree1"), "toolBar1");
				Numeric numeric = null;
				// The button is found by its Tag and clicked through OnButtonClick; the FormEdit
				// that opens is searched for a Numeric control.
				_program.WithDialog<FormEdit>(() => Call(buttons, "OnButtonClick", new ToolBarButtonClickEventArgs(buttons.Buttons.Cast<ToolBarButton>().First(b => (string)b.Tag == "input-numeric"))),
					d => numeric = All(d).OfType<Numeric>().FirstOrDefault());
				Assert.NotNull(numeric);

				// Save As names the new file in the title.
				string copy = Path.ChangeExtension(new Bin().Save("copy"), ".xml");
				FileDialog(() => Call(form, "mnuFileSaveAs_Click", null, EventArgs.Empty), copy);
				Assert.Equal("Template Editor - " + Path.GetFileName(copy), form.Text);

				// View > Tree shows the current templates file; View > Properties the active window's properties.
				Call(_program.FormMain, "mnuViewTree_Click", null, EventArgs.Empty);
				FormTree formTree = _program.Child<FormTree>();
				Load(formTree);
				// The default templates file has three protocol nodes under its root.
				Assert.Equal(3, Field<TreeViewXml>(formTree, "tree").Nodes[0].Nodes.Count);
				formTree.Close();
				Call(_program.FormMain, "mnuViewProperties_Click", null, EventArgs.Empty);
				_program.Child<FormProperties>().Close();
			}
			finally
			{
				// Disposing rather than closing also releases the editor when an assertion fails
				// partway.
				form.Dispose();
			}
		}

		/// <summary>
		/// Runs an action that shows modal dialogs one after another (message boxes too) and closes each with
		/// the next answer.
		/// </summary>
		static void Answer(Action open, params DialogResult[] answers)
		{
			// n is the index of the next answer; seen holds forms already answered, so a form
			// still closing on a later tick is not answered twice.
			int n = 0;
			System.Collections.Generic.List<System.Windows.Forms.Form> seen = new System.Collections.Generic.List<System.Windows.Forms.Form>();
			Timer timer = new Timer();
			timer.Interval = 200;
			timer.Tick += delegate
			{
				foreach (System.Windows.Forms.Form f in Application.OpenForms)
				{
					if (f.Modal && f.Visible && !seen.Contains(f) && n < answers.Length)
					{
						seen.Add(f);
						// One answer per tick, so dialogs shown one after another each get the
						// next value in order.
						f.DialogResult = answers[n++];
						return;
					}
				}
			};
			timer.Start();
			try { open(); } finally { timer.Stop(); timer.Dispose(); }
			// Every answer must have been used. For example, Reset with (Yes, OK) means a
			// confirmation and then a message box both appeared.
			Assert.Equal(answers.Length, n);
		}

		[Fact]
		public void SettingsAreSavedResetAndTheAccountCheckedOffline()
		{
			_program.FormMain.ShowSettings();
			FormSettings form = _program.Child<FormSettings>();
			try
			{
				Load(form);
				Field<System.Windows.Forms.CheckBox>(form, "chkFogEnable").Checked = true;
				Field<System.Windows.Forms.NumericUpDown>(form, "numFogDensity").Value = 0.5m;
				Field<DropDownListEnum>(form, "ddlDocumentation").SetValue("Local");
				Field<Control>(form, "txtUriTemplates").Text = "my-templates";
				Field<ComboBox>(form, "ddlChartEventMarkerType").SelectedItem = "Square";
				Field<ColorSelector>(form, "colGrid").Value = Color.Red;
				Call(form, "cmdOkay_Click", null, EventArgs.Empty);
				// The values are read back from the saved settings rather than from the form, so
				// they show what cmdOkay_Click stored.
				Assert.Equal(new[] { "True", "0.5", "Local", "my-templates", "Square" }, new[] { "FogEnable", "FogDensity", "Documentation", "UriTemplates", "ChartEventMarkerType" }.Select(Global.GetAppSetting));
				Assert.Equal(Color.Red.ToArgb(), ColorManager.FromString(Global.GetAppSetting("RendererGridColor")).ToArgb());

				// Opened again it shows what was saved; Reset (answered Yes) brings back the defaults.
				_program.FormMain.ShowSettings();
				form = _program.Child<FormSettings>();
				Load(form);
				Assert.Equal(0.5m, Field<System.Windows.Forms.NumericUpDown>(form, "numFogDensity").Value);
				Assert.Equal(Documentation.Local, Field<DropDownListEnum>(form, "ddlDocumentation").SelectedValue);
				// Yes confirms the reset and OK closes the box that follows it.
				Answer(() => Call(form, "cmdReset_Click", null, EventArgs.Empty), DialogResult.Yes, DialogResult.OK);
				Assert.Equal(new[] { "False", "Automatic", "templates" }, new[] { "FogEnable", "Documentation", "UriTemplates" }.Select(Global.GetAppSetting));
				Assert.Equal("templates", Field<Control>(form, "txtUriTemplates").Text);
				// After the reset, these drop-downs still list their full choices: 2, 2, 2 and 8
				// items.
				Assert.Equal(new[] { 2, 2, 2, 8 }, new[] { "ddlPresentationInterval", "ddlReportPreviewWith", "ddlReportViewWith", "ddlChartEventMarkerType" }.Select(n => Field<ComboBox>(form, n).Items.Count));

				// The account check without the web service: the credentials are kept, the user is not verified.
				Field<Control>(form, "txtEmail").Text = "someone@example.org";
				Field<Control>(form, "txtPassword1").Text = Field<Control>(form, "txtPassword2").Text = "secret";
				// With no web service reachable, the credentials are stored but not verified.
				Call(form, "cmdVerify_Click", null, EventArgs.Empty);
				Assert.Equal("someone@example.org", Global.Borg.User.Email);
				Assert.False(Global.Borg.CheckLocalCredentials());
				Assert.StartsWith("Unable to check status.", Field<Control>(form, "txtMessage").Text);
				Field<Control>(form, "txtPassword2").Text = "other";
				// Differing password boxes give a different message.
				Call(form, "cmdVerify_Click", null, EventArgs.Empty);
				Assert.StartsWith("Passwords do not match.", Field<Control>(form, "txtMessage").Text);
			}
			finally
			{
				form.Close();
			}
		}

		/// <summary>
		/// A program in a temp folder that appends its arguments to a log; the log's path.
		/// </summary>
		static string FakeProgram(string folder, string name)
		{
			// The script appends all its arguments ($*) as one line to the log.
			Directory.CreateDirectory(folder);
			string log = Path.Combine(folder, name + ".log");
			File.WriteAllText(Path.Combine(folder, name), "#!/bin/sh\necho \"$*\" >> '" + log + "'\n");
			// The script must be executable before anyone starts it, so the chmod is awaited.
			System.Diagnostics.Process.Start("chmod", "+x '" + Path.Combine(folder, name) + "'").WaitForExit();
			return log;
		}

		/// <summary>
		/// Mono hands help to the program MONO_HELP_VIEWER names: here one that logs the address.
		/// </summary>
		static readonly Lazy<string> HelpLog = new Lazy<string>(() =>
		{
			// Save creates a unique file ending in ".programs"; changing the extension gives a new
			// path in the same temp folder, which FakeProgram creates as a folder.
			string folder = Path.ChangeExtension(new Bin().Save("programs"), ".d");
			string log = FakeProgram(folder, "help-viewer");
			// Lazy makes this happen once, on the first Help call, for the rest of the test
			// process.
			Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", Path.Combine(folder, "help-viewer"));
			return log;
		});

		/// <summary>
		/// The address that the action hands to the help viewer.
		/// </summary>
		static string Help(Action action)
		{
			// Lines already in the log are counted first so only the line written for this action
			// is returned.
			int before = File.Exists(HelpLog.Value) ? File.ReadAllLines(HelpLog.Value).Length : 0;
			action();
			// The help viewer runs as its own process, so the log is polled up to 50 times at 100
			// ms, five seconds in all.
			for (int i = 0; i < 50 && (!File.Exists(HelpLog.Value) || File.ReadAllLines(HelpLog.Value).Length == before); i++) System.Threading.Thread.Sleep(100);
			string[] lines = File.Exists(HelpLog.Value) ? File.ReadAllLines(HelpLog.Value) : new string[0];
			// An empty string means no help address was handed out within the wait.
			return lines.Length > before ? lines[lines.Length - 1] : "";
		}

		[Fact]
		public void NavigatorAboutAndHelp()
		{
			_program.FormMain.ShowNavigator();
			FormNavigator form = _program.Child<FormNavigator>();
			Navigator navigator = Field<Navigator>(form, "navigator1");
			// The navigator's buttons open their windows; the database window is only checked to
			// open and is closed.
			Call(navigator, "cmdDatabase_Click", null, EventArgs.Empty);
			_program.Child<FormDatabase>().Close();
			Call(navigator, "cmdSettings_Click", null, EventArgs.Empty);
			FormSettings settings = _program.Child<FormSettings>();

			// Help of a window: offline, the online manual's page becomes the page in the local help file.
			string help = Help(() => Call(settings, "cmdHelp_Click", null, EventArgs.Empty));
			// With Documentation at its default and no connection, the address points into the
			// local compiled help file.
			Assert.StartsWith("ms-its:", help);
			Assert.EndsWith("/DORTEBEXWizard.chm::gui/FormSettings.html", help);
			Global.SetAppSetting("Documentation", "Online");
			try
			{
				Assert.Equal("http://www.taldaza.com/dortebex/wizard/gui/FormSettings.html", Help(() => Call(settings, "cmdHelp_Click", null, EventArgs.Empty)));
			}
			finally
			{
				// The setting is removed, not set back, so the default is read again.
				Global.Registry.RemoveValue("Documentation");
				settings.Close();
			}

			_program.WithDialog<FormAbout>(() => Call(_program.FormMain, "mnuHelpAbout_Click", null, EventArgs.Empty),
				d => Assert.Matches(@"^Version \d+\.\d", Field<Control>(Field<Control>(d, "dortebexSplashScreen1"), "lblVersion").Text));
		}

		[Fact]
		public void DeveloperWindowProjectsAnImagePointOntoTheWorld()
		{
			// Its homography takes image (10,10)-(20,20) onto world (0,0)-(2,1).
			using (com.taldaza.Temp.FormTest form = new com.taldaza.Temp.FormTest())
			{
				Load(form);
				// Image (15,15) is the centre of (10,10)-(20,20), so it lands on (1,0.5), the
				// centre of world (0,0)-(2,1).
				Field<Control>(form, "txtU").Text = Field<Control>(form, "txtV").Text = "15";
				Call(form, "cmdHomography_Click", null, EventArgs.Empty);
				Assert.Equal("{X=1, Y=0.5}", Field<Control>(form, "txtOutput").Text);
			}
		}

		/// <summary>
		/// How the stand-in companion program was called while the action ran (its log in the temp folder is
		/// shared, so other programs' lines are left out).
		/// </summary>
		static string[] Companions(Action action, string program, int wait = 5000)
		{
			// The log lies in TMPDIR if set, else in /tmp.
			string log = Path.Combine(Environment.GetEnvironmentVariable("TMPDIR") ?? "/tmp", "dortebex-companions.log");
			int before = File.Exists(log) ? File.ReadAllLines(log).Length : 0;
			// Only lines after before are read; the first 20 characters of each are dropped, and
			// lines are kept when their first word is the program.
			Func<string[]> lines = () => File.Exists(log) ? File.ReadAllLines(log).Skip(before).Select(l => l.Substring(20).TrimEnd()).Where(l => l.Split(' ')[0] == program).ToArray() : new string[0];
			action();
			// Polls wait/100 times at 100 ms: 50 tries for the default 5000, 10 tries for the 1000
			// used to show that nothing started.
			for (int i = 0; i < wait / 100 && lines().Length == 0; i++) System.Threading.Thread.Sleep(100);
			return lines();
		}

		[Fact]
		public void DataCollectionWritesInstructionsAndStartsTheCompanions()
		{
			string analysis = new Bin().Save("analysis.awe");
			File.WriteAllText(analysis, "<p:protocol xmlns:p='http://www.taldaza.com/dortebex/wizard/protocol' id='a' name='Analysis'>"
				+ "<p:input-numeric name='Height' type='subject-height' units='cm' value='180' />"
				+ "<p:dortebex3d id='Jump.3d' name='Jump' cameras='2' duration='5' value=''><p:point name='Hip' /></p:dortebex3d></p:protocol>");
			// The current directory is saved and restored in finally because data collection can
			// change it.
			string directory = Environment.CurrentDirectory;
			// Makes the open dialog start in the analysis's folder.
			Global.Registry.SetValue("Initial Directory", Path.GetDirectoryName(analysis));
			FileDialog(_program.FormMain.ShowDataCollection, analysis);
			FormDataCollection form = _program.Child<FormDataCollection>();
			try
			{
				Load(form);
				string instructions = Path.Combine(Path.GetTempPath(), "dortebex3d-instructions.xml");
				Assert.Equal(new[] { "capdv.exe xml=" + instructions }, Companions(() => Call(form, "cmdCaptureCalibration_Click", null, EventArgs.Empty), "capdv.exe"));
				System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
				xml.Load(instructions);
				System.Xml.XmlNamespaceManager ns = new System.Xml.XmlNamespaceManager(xml.NameTable);
				ns.AddNamespace("p", "http://www.taldaza.com/dortebex/wizard/protocol");
				Func<string, string> value = x => xml.SelectSingleNode(x, ns).Value;
				string folder = Path.GetDirectoryName(analysis) + "/";
				// calbase is lowercase "jump.cal" though the element's id is "Jump.3d"; duration
				// is written with two decimals; the subject height and point name come from the
				// analysis.
				Assert.Equal(new[] { "calibration", "2", "5.00", "jump.cal", folder, folder + "jump.cal.cam2.avi", "180", "Hip" },
					new[] { "/p:protocol/p:dortebex3d/@mode", "//p:capture/@cameras", "//p:capture/@duration", "//p:capture/@calbase", "//p:capture/@avipath",
						"//p:view[2]/@calvideo", "/p:protocol/p:input-numeric/@value", "//p:point/@name" }.Select(value));

				// Without the videos the digitizer starts only when the user says so.
				string[] started = null;
				// The digitizer asks first when videos are missing; Yes lets it start and switches
				// the mode to automatic.
				Answer(() => started = Companions(() => Call(form, "cmdDigitize_Click", null, EventArgs.Empty), "digi4_32.exe"), DialogResult.Yes);
				Assert.Equal(new[] { "digi4_32.exe xml=" + instructions }, started);
				xml.Load(instructions);
				Assert.Equal("automatic", value("/p:protocol/p:dortebex3d/@mode"));
				// Answered No, nothing starts within one second.
				Assert.Empty(Companions(() => Answer(() => Call(form, "cmdDigitize_Click", null, EventArgs.Empty), DialogResult.No), "digi4_32.exe", 1000));

				// Digitized again once the digitizer's result is there (written here): the window reads it.
				File.Move(MotionFiles.Write3d(false, 3, 3), folder + "Jump.3d");
				File.Move(MotionFiles.WriteCf(3), folder + "Jump.cf");
				Answer(() => Call(form, "cmdDigitize_Click", null, EventArgs.Empty), DialogResult.Yes);
				Kinematics kinematics = Field<Kinematics>(form, "kin");
				// Both counts are 3, matching the file written at 728.
				Assert.Equal(new[] { 3, 3 }, new int[] { kinematics.PointCount, kinematics.FrameCount });
				form.Close();

				// The analysis holds the result, and the wizard's capture step records the calibration on its views.
				xml.Load(analysis);
				// Closing writes the result's id, the mode and a camera number on each view back
				// into the analysis.
				Assert.Equal(new[] { "Jump.3d", "automatic", "1", "2" }, new[] { "/p:protocol/p:dortebex3d/@value", "/p:protocol/p:dortebex3d/@mode", "//p:view[1]/@camera", "//p:view[2]/@camera" }.Select(value));
				Global.WindowManager.OpenFile(analysis);
				FormWizard wizard = _program.Child<FormWizard>();
				try
				{
					Load(wizard);
					// Step 3 is the analysis's 3D element, which holds the capture control.
					wizard.GoToStep(3);								// the 3D element
					CaptureCalibration capture = All(wizard).OfType<CaptureCalibration>().Single();
					// A calibration of 0.4 s keeps its tenths.
					Field<System.Windows.Forms.NumericUpDown>(capture, "numDuration").Value = 0.4m;
					Assert.Equal(new[] { "capdv.exe xml=" + instructions }, Companions(() => Call(capture, "cmdCaptureCalibration_Click", null, EventArgs.Empty), "capdv.exe"));
					xml.Load(instructions);
					// 0.4 s is kept as 0.4 and not rounded to whole seconds.
					Assert.Equal(0.4f, Field<Kinematics>(capture, "kin").DurationCalibration);
					Assert.Equal(new[] { "1", "2" }, xml.SelectNodes("//p:view/@camera", ns).Cast<System.Xml.XmlNode>().Select(n => n.Value));
					Assert.EndsWith("jump.cal.cam2.avi", Global.GetAppSetting("LastCalibrationVideo2"));
				}
				finally
				{
					wizard.Dispose();
				}
			}
			finally
			{
				form.Close();
				Environment.CurrentDirectory = directory;
				// The remembered calibration videos are removed so later tests start without them.
				Global.Registry.RemoveValue("LastCalibrationVideo1");
				Global.Registry.RemoveValue("LastCalibrationVideo2");
			}
		}

		[Fact]
		public void ProcessManagerAndAnalogStartTheCompanions()
		{
			// The space in the name shows up unchanged in each logged line.
			string file = new Bin().Save("my trial.3d");
			// The analog and trimmer tools from the menu start with no arguments.
			Assert.Equal(new[] { "cana.exe" }, Companions(() => Call(_program.FormMain, "mnuToolsAnalog_Click", null, EventArgs.Empty), "cana.exe"));
			Assert.Equal(new[] { "trim.exe" }, Companions(() => Call(_program.FormMain, "mnuToolsTrimmer_Click", null, EventArgs.Empty), "trim.exe"));
			Assert.Equal(new[] { "Renderer.jar -f " + file }, Companions(() => Global.ProcessManager.StartRenderer(file), "Renderer.jar"));
			Assert.Equal(new[] { "displayw.exe /cf=" + file }, Companions(() => Global.ProcessManager.StartDisplay(file), "displayw.exe"));
			Assert.Equal(new[] { "apasview.exe /cf=" + file }, Companions(() => Global.ProcessManager.StartView(file), "apasview.exe"));

			// The analog program gets the element's settings in its instruction file.
			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			doc.LoadXml("<p:protocol xmlns:p='http://www.taldaza.com/dortebex/wizard/protocol'><p:analog name='Force' firstchannel='1' lastchannel='8' rate='1000' duration='2' mode='Full' value='' /></p:protocol>");
			Analog analog = Analog.Get((System.Xml.XmlElement)doc.DocumentElement.FirstChild);
			// The element says 1000; the setting made here must win in the instruction file.
			analog.SamplingRate = 500;
			string instructions = Path.Combine(Path.GetTempPath(), "dortebex-analog-instructions.xml");
			Assert.Equal(new[] { "cana.exe xml=" + instructions }, Companions(analog.LaunchAnalog, "cana.exe"));
			string text = File.ReadAllText(instructions);
			Assert.Contains("rate=\"500\"", text);
			// Channels 1 through 8 are written as a count of 8.
			Assert.Contains("channels=\"8\"", text);
		}

		[Fact]
		public void AnalogStepShowsAndCollectsWithTheAnalysisSettings()
		{
			// The wizard's analog step, as its preview panel builds it; collecting without touching anything.
			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			doc.LoadXml("<p:protocol xmlns:p='http://www.taldaza.com/dortebex/wizard/protocol'><p:analog name='Force' firstchannel='1' lastchannel='8' rate='500' duration='2' mode='Full' value='' /></p:protocol>");
			// The step is built straight from the element, as the preview panel builds it, and
			// reads its settings from it.
			using (FileSelectorAnalog step = new FileSelectorAnalog((System.Xml.XmlElement)doc.DocumentElement.FirstChild))
			{
				// Channel 1 is at index 1 and channel 8 at index 8 in the two drop-downs.
				Assert.Equal(new[] { 1, 8 }, new[] { "ddlFirstChannel", "ddlLastChannel" }.Select(n => Field<ComboBox>(step, n).SelectedIndex));
				Assert.Equal(500, Field<com.taldaza.Wizard.Controls.NumericUpDown>(step, "numSamplingRate").ValueInt32);
				// Only the instruction file written by the link is checked here.
				Companions(() => Call(step, "linkLabel1_LinkClicked", null, null), "cana.exe");
				string text = File.ReadAllText(Path.Combine(Path.GetTempPath(), "dortebex-analog-instructions.xml"));
				foreach (string setting in new[] { "firstchannel=\"1\"", "lastchannel=\"8\"", "rate=\"500\"", "duration=\"2\"" }) Assert.Contains(setting, text);
			}
		}

		[Fact]
		public void ValidationListsTheFindingsOfAnInvalidFile()
		{
			string path = new Bin().Save("invalid.xml");
			// An element the protocol schema does not know.
			File.WriteAllText(path, "<p:protocol xmlns:p='http://www.taldaza.com/dortebex/wizard/protocol' id='x' name='X'><p:no-such-step name='Y' /></p:protocol>");
			Global.ShowForm(new FormValidateXml(path));
			FormValidateXml form = _program.Child<FormValidateXml>();
			try
			{
				Load(form);
				System.Windows.Forms.ListView findings = Field<System.Windows.Forms.ListView>(form, "listFindings");
				// The first finding is an error row, and one Element row names the unknown
				// element.
				Assert.Equal("Error", findings.Items[0].Text);
				Assert.Contains(findings.Items.Cast<System.Windows.Forms.ListViewItem>(), i => i.Text == "Element" && i.SubItems[3].Text == "p:no-such-step");
				Assert.NotEqual("Total number of errors found: 0", findings.Items[findings.Items.Count - 1].SubItems[3].Text);
			}
			finally
			{
				form.Close();
			}
		}
	}
}
