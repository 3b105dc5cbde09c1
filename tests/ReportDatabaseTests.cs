using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using com.taldaza.Drawing;
using com.taldaza.Wizard;
using com.taldaza.Wizard.Controls;
using com.taldaza.Wizard.Forms;
using Xunit;
using static com.taldaza.Tests.MotionFiles;
using static com.taldaza.Tests.Reach;

namespace com.taldaza.Tests
{
	/// <summary>
	/// Reports (FormReportGenerator/EditReport, ReportProcessor, XmlDocReport, FormReportViewer) and the file
	/// database (FormDatabase, FormSearchFolders, XmlDocDatabase).
	/// </summary>
	[Collection("Program")]
	public class ReportDatabaseTests
	{
		private const string P = "http://www.taldaza.com/dortebex/wizard/protocol";
		private readonly ProgramFixture _program;

		public ReportDatabaseTests(ProgramFixture program)
		{
			_program = program;
		}

		/// <summary>The program's folder, where its templates and database ship.</summary>
		static readonly string Program = Path.GetDirectoryName(typeof(Global).Assembly.Location);

		/// <summary>The settings these tests change (kept in the registry) go back to their defaults.</summary>
		static void ResetSettings()
		{
			foreach (string key in new[] { "UriTemplatesReports", "ReportViewWith", "ReportDefaultTemplate", "UriDatabaseLocal" })
				Global.SetAppSetting(key, System.Configuration.ConfigurationSettings.AppSettings[key]);
		}

		static string Dir()
		{
			string dir = Path.GetDirectoryName(Write3d(false, 3, 3));
			dir = Path.Combine(dir, Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		/// <summary>A .3d with its body model in `dir`, named `name`.3d.</summary>
		static string Motion(string dir, string name)
		{
			string d3 = Path.Combine(dir, name + ".3d");
			File.Copy(Write3d(false, 3, 3), d3);
			File.Copy(WriteCf(3), Path.ChangeExtension(d3, ".cf"));
			return d3;
		}

		/// <summary>Runs an action that shows modal windows and answers each with `result`; returns their types' names.</summary>
		static string[] Answer(Action open, DialogResult result)
		{
			System.Collections.Generic.List<string> met = new System.Collections.Generic.List<string>();
			Timer timer = new Timer();
			timer.Interval = 200;
			timer.Tick += delegate
			{
				foreach (System.Windows.Forms.Form d in Application.OpenForms.Cast<System.Windows.Forms.Form>().ToArray())
					if (d.Modal && d.Visible && d.DialogResult == DialogResult.None) { met.Add(d.GetType().Name); d.DialogResult = result; }
			};
			timer.Start();
			try { open(); } finally { timer.Stop(); timer.Dispose(); }
			return met.ToArray();
		}

		static void Video(string path)
		{
			Process p = Process.Start(new ProcessStartInfo("ffmpeg", "-loglevel error -y -f lavfi -i testsrc=duration=2:size=160x120:rate=25 \"" + path + "\"") { UseShellExecute = false });
			p.WaitForExit();
		}

		/// <summary>Runs the report of the open EditReport with the template `template`, cancelling at once when asked.</summary>
		static void Create(EditReport er, string template, bool cancel)
		{
			System.Windows.Forms.ListView lv = (System.Windows.Forms.ListView)Field(er, "lvTemplates");
			foreach (System.Windows.Forms.ListViewItem item in lv.Items) item.Selected = item.Text == template;
			System.Windows.Forms.Button create = (System.Windows.Forms.Button)Field(er, "cmdCreate");
			create.PerformClick();
			Assert.Equal("Cancel", create.Text);
			if (cancel)
			{
				create.PerformClick();
				Assert.False(create.Enabled);
			}
			Stopwatch w = Stopwatch.StartNew();
			while (create.Text != "Create" && w.Elapsed.TotalSeconds < 60) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
			Assert.True(create.Enabled);
		}

		/// <summary>An analysis of `name`.3d (its id run.3d) in a folder of its own, with a view (video and 3 events)
		/// and a report of the template full.xml; returns the .awe file.</summary>
		static string Analysis(string name)
		{
			string dir = Dir();
			string awe = XmlDocAnalysis.CreateNewAnalysis(Motion(dir, name));
			XmlDocument doc = new XmlDocument();
			doc.Load(awe);
			XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
			ns.AddNamespace("p", P);
			XmlElement d3 = (XmlElement)doc.SelectSingleNode("//p:dortebex3d", ns);
			d3.SetAttribute("id", "run.3d");
			Video(Path.Combine(dir, "run.cam1.avi"));
			File.Copy(Path.Combine(dir, "run.cam1.avi"), Path.Combine(dir, "view.avi"));
			XmlElement view = (XmlElement)d3.AppendChild(doc.CreateElement("p", "view", P));
			view.SetAttribute("video", "view.avi");
			for (int i = 1; i <= 3; i++)
			{
				XmlElement ev = (XmlElement)d3.AppendChild(doc.CreateElement("p", "event", P));
				ev.SetAttribute("frame", (i * 10).ToString());
				ev.SetAttribute("time", (i * 0.4).ToString(System.Globalization.CultureInfo.InvariantCulture));
			}
			XmlElement report = (XmlElement)doc.DocumentElement.AppendChild(doc.CreateElement("p", "report", P));
			report.SetAttribute("template", "full.xml");
			doc.Save(awe);
			return awe;
		}

		/// <summary>An analysis (Analysis), a report folder with a template using every report element, and the
		/// settings pointing at it; `run` gets the .awe file.</summary>
		void WithAnalysis(Action<string> run)
		{
			string awe = Analysis("run");
			string dir = Path.GetDirectoryName(awe);
			string reports = Path.Combine(dir, "reports");
			Directory.CreateDirectory(Path.Combine(reports, "images"));
			string shipped = Path.Combine(Program, "templates/reports");
			File.Copy(Path.Combine(shipped, "layout.xslt"), Path.Combine(reports, "layout.xslt"));
			File.Copy(Path.Combine(shipped, "style.css"), Path.Combine(reports, "style.css"));
			File.WriteAllText(Path.Combine(reports, "full.xml"), "<r:report xmlns:r='http://www.taldaza.com/dortebex/wizard/report' name='Full'>"
				+ "<r:option key='StatisticsAlphaDefault' name='Alpha' value='x' /><r:param id='c1.max.norm' value='95' />"
				+ "<r:protocol ref='analysis' /><r:protocol ref='nothing' /><r:toc />"
				+ "<r:chart ref='c1' width='200' height='150'><r:lineplot id='lp' ref='run.3d' parameter='Angle' p1='Head' p2='Hip' norm='1,0,0' lookat='0,0,1' color='Red' /></r:chart>"
				+ "<r:frame dortebex3d='run.3d' lineplot='lp' stat='Max' width='80' height='60' /><r:strobe ref='run.3d' width='80' height='60' />"
				+ "<r:kinematics width='80' height='60' /></r:report>");
			string cwd = Environment.CurrentDirectory;
			try
			{
				ResetSettings();
				Global.SetAppSetting("UriTemplatesReports", reports);
				Global.SetAppSetting("ReportViewWith", "Report Viewer");
				run(awe);
			}
			finally
			{
				ResetSettings();
				Environment.CurrentDirectory = cwd;
			}
		}

		[Fact]
		public void ReportMakesChartsFramesStrobesAndIsShown()
		{
			WithAnalysis(first =>
			{
				// Two analyses opened as WindowManager.OpenFileAnalysis opens them, the second from a folder of its
				// own, which becomes the current one; then the report of each, as FormWizard.GenerateReport makes it
				// (its button and menu are hidden: "not implemented").
				string[] analyses = { first, Analysis("lift") };
				// The second's first 3-D data hold no events: the strobes and frames of the 3-D data after it are still made.
				XmlDocument doc = new XmlDocument();
				doc.Load(analyses[1]);
				XmlNode run = doc.SelectSingleNode("//*[local-name()='dortebex3d']");
				XmlElement still = (XmlElement)run.ParentNode.InsertBefore(doc.CreateElement("p", "dortebex3d", P), run);
				still.SetAttribute("value", Path.GetFileName(Motion(Path.GetDirectoryName(analyses[1]), "still")));
				doc.Save(analyses[1]);
				FormWizard[] wizards = new FormWizard[2];
				for (int i = 0; i < 2; i++)
				{
					Global.WindowManager.OpenFileAnalysis(analyses[i]);
					Application.DoEvents();
					Load(wizards[i] = _program.FormMain.MdiChildren.OfType<FormWizard>().Single(w => !wizards.Contains(w)));
				}
				for (int i = 0; i < 2; i++)
				{
					string dir = Path.GetDirectoryName(analyses[i]);
					// Each report is made in its analysis's folder: none of the first lands in the second's.
					Assert.False(Directory.Exists(Path.Combine(dir, "images")));
					Assert.False(File.Exists(Path.Combine(dir, "style.css")));
					FormReportGenerator generator = new FormReportGenerator(Field<XmlDocAnalysis>(wizards[i], "xmlAnalysis"));
					_program.WithDialog<FormReportGenerator>(() => generator.ShowDialog(), f =>
					{
						Create((EditReport)Field(f, "editReport"), "full.xml", false);
						// The progress of the background run is written into the form.
						Assert.Contains("Processing strobe run.3d", ((Control)Field(Field(f, "editReport"), "txtStatus")).Text);
					});

					FormReportViewer viewer = _program.Child<FormReportViewer>();
					Assert.NotNull(viewer);
					string html = Path.Combine(dir, "_dortebex.wizard.report.html");
					Assert.Equal(html, ((Control)Field(Field(viewer, "browser"), "axWebBrowser1")).Controls[0].Text);
					viewer.Close();
					Assert.Null(_program.Child<FormReportViewer>());
					wizards[i].Dispose();
					string text = File.ReadAllText(html).Replace('\\', '/');
					// The option takes the setting's value; the chart (with its norm band) and the maximum's frame are
					// images; the strobes of the 3-D data and of its view, and the view's frames at the events, are made
					// from the video, and the report shows the strobes.
					Assert.Contains("Alpha: " + Global.GetAppSetting("StatisticsAlphaDefault"), text);
					Assert.Contains("nothing (No matching protocol in analysis)", text);
					Assert.True(File.Exists(Path.Combine(dir, "style.css")));
					foreach (string image in new[] { "images/chart.c1.png", "images/frame.lp.max.jpg", "run.strobe.jpg", "view.strobe.jpg", "view.frame20.jpg" })
						Assert.True(File.Exists(Path.Combine(dir, image)), image);
					foreach (string image in new[] { "images/chart.c1.png", "images/frame.lp.max.jpg", "run.strobe.jpg", "view.strobe.jpg" })
						Assert.Contains("src=\"" + image + "\"", text);
					using (System.Drawing.Image chart = System.Drawing.Image.FromFile(Path.Combine(dir, "images/chart.c1.png")))
						Assert.Equal(new System.Drawing.Size(200, 150), chart.Size);
				}
			});
		}

		[Fact]
		public void CancelledReportIsNeitherFilledNorShown()
		{
			WithAnalysis(awe =>
			{
				string dir = Path.GetDirectoryName(awe);
				Environment.CurrentDirectory = dir;
				FormReportGenerator generator = new FormReportGenerator(new XmlDocAnalysis(awe));
				_program.WithDialog<FormReportGenerator>(() => generator.ShowDialog(), f => Create((EditReport)Field(f, "editReport"), "full.xml", true));
				Assert.Null(_program.Child<FormReportViewer>());
				Assert.False(File.Exists(Path.Combine(dir, "images/chart.c1.png")));
				// Cancelled in the strobe pass: the later passes (options, charts) are skipped.
				Assert.Contains("Alpha: x", File.ReadAllText(Path.Combine(dir, "_dortebex.wizard.report.html")));
			});
		}

		[Fact]
		public void ReportGeneratorListsOnlyTemplatesThatExist()
		{
			WithAnalysis(awe =>
			{
				XmlDocAnalysis doc = new XmlDocAnalysis(awe);
				XmlElement missing = doc.CreateElement("p", "report", P);
				missing.SetAttribute("template", "missing.xml");
				doc.DocumentElement.AppendChild(missing);
				doc.DocumentElement.AppendChild(doc.DocumentElement.SelectSingleNode("*[@template='full.xml']").CloneNode(true));
				EditReport er = new EditReport();
				er.XmlAnalysis = doc;
				System.Windows.Forms.ListView lv = (System.Windows.Forms.ListView)Field(er, "lvTemplates");
				Assert.Equal("full.xml", Assert.Single(lv.Items.Cast<System.Windows.Forms.ListViewItem>()).Text);
				Assert.Equal(new object[] { "layout.xslt", "style.css" }, new[] { ((ComboBox)Field(er, "ddlLayout")).SelectedItem, ((ComboBox)Field(er, "ddlStyle")).SelectedItem });
			});
		}

		static TreeNode Find(TreeNodeCollection nodes, string localName)
		{
			foreach (TreeNode node in nodes)
			{
				if (node is TreeNodeXmlElement && ((TreeNodeXmlElement)node).XmlElement.LocalName == localName) return node;
				TreeNode found = Find(node.Nodes, localName);
				if (found != null) return found;
			}
			return null;
		}

		[Fact]
		public void DatabaseRescansSearchFoldersAndShowsAnEntry()
		{
			string dir = Dir();
			string found = Path.Combine(dir, "found");
			Directory.CreateDirectory(Path.Combine(found, "sub"));
			string d3 = Motion(Path.Combine(found, "sub"), "walk");
			File.WriteAllText(Path.Combine(found, "report.HTML"), "<html/>");
			File.WriteAllText(Path.Combine(found, "notes.txt"), "");
			string database = Path.Combine(dir, "database.xml");
			XmlDocument xml = new XmlDocument();
			xml.Load(Path.Combine(Program, "database.xml"));
			XmlElement folder = (XmlElement)xml.DocumentElement.AppendChild(xml.CreateElement("p", "setting", P));
			folder.SetAttribute("type", "searchfolder");
			folder.SetAttribute("value", found);
			xml.Save(database);
			try
			{
				ResetSettings();
				Global.SetAppSetting("UriDatabaseLocal", database);
				// Shown on its own (as ChartAdvanced's picker shows it): the main window of the tests is never shown,
				// so its MDI children never load. It opens on the online database (setting UriDatabaseOnline).
				FormDatabase form = new FormDatabase();
				form.Show();
				Application.DoEvents();
				Assert.Equal("Database - Database", form.Text);
				ToolBar toolbar = (ToolBar)Field(form, "toolbar");
				Call(form, "toolbar_ButtonClick", toolbar, new ToolBarButtonClickEventArgs((ToolBarButton)Field(form, "cmdLocal")));
				_program.WithDialog<FormSearchFolders>(() => Call(form, "toolbar_ButtonClick", toolbar, new ToolBarButtonClickEventArgs((ToolBarButton)Field(form, "cmdRefresh"))),
					f =>
					{
						SearchFolders folders = (SearchFolders)Field(f, "searchFolders");
						Assert.Equal(found, ((System.Windows.Forms.ListView)Field(folders, "listview")).Items[0].Text);
						((System.Windows.Forms.Button)Field(folders, "cmdRefresh")).PerformClick();
						((System.Windows.Forms.Button)Field(folders, "cmdRefresh")).PerformClick();
					}, DialogResult.OK);

				// Both files are listed once under the protocol of their type; the text file is not.
				XmlDocDatabase db = (XmlDocDatabase)Field(form, "xmldatabase");
				XmlNamespaceManager ns = new XmlNamespaceManager(db.NameTable);
				ns.AddNamespace("p", P);
				Assert.Equal(2, db.DocumentElement.SelectNodes("p:protocol/*", ns).Count);
				XmlElement entry = (XmlElement)db.SelectSingleNode("//p:protocol[@id='.3d']/p:dortebex3d", ns);
				Assert.Equal(new[] { Path.GetDirectoryName(d3), "walk.3d" }, new[] { entry.GetAttribute("path"), entry.GetAttribute("value") });
				Assert.NotNull(db.SelectSingleNode("//p:protocol[@id='.html']/p:report[@value='report.HTML']", ns));

				// The entry's quick info, renderer and edit tabs follow the selection. Quick info shows the entry's
				// data in a quick chart (its points) and changes nothing in the entry.
				string before = entry.OuterXml;
				TreeViewXml tree = (TreeViewXml)Field(form, "treeview");
				tree.SelectedNode = Find(tree.Nodes, "dortebex3d");
				Assert.Equal("Database - " + tree.SelectedNode.Text, form.Text);
				ChartQuick chart = (ChartQuick)((Control)Field(form, "grpInfo")).Controls[0];
				Assert.Same(entry, chart.XmlElement);
				Assert.Equal(new[] { "Head", "Hip", "Toe" }, Field<TreeView>(chart, "tree").Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
				Assert.Equal(before, entry.OuterXml);
				System.Windows.Forms.TabControl tabs = (System.Windows.Forms.TabControl)Field(form, "tabControlRight");
				tabs.SelectedIndex = 1;
				tabs.SelectedIndex = 2;
				Assert.Same(entry, ((EditTemplate)Field(form, "editTemplate")).XmlElement);
				tabs.SelectedIndex = 0;

				// Report of the entry (its button is hidden as an expert function): a report named at the database's
				// root is offered for it.
				XmlElement report = (XmlElement)db.DocumentElement.AppendChild(db.CreateElement("p", "report", P));
				report.SetAttribute("template", "report.xml");
				_program.WithDialog<FormReportGenerator>(() => Call(form, "cmdReport_Click", form, EventArgs.Empty),
					f => Assert.Equal(1, ((System.Windows.Forms.ListView)Field(Field(f, "editReport"), "lvTemplates")).Items.Count));
				db.IsDirty = false;

				// Cancelling the custom database's file dialog goes back to the online database, its button and its file.
				ToolBarButton[] buttons = new[] { "cmdOnline", "cmdLocal", "cmdCustom" }.Select(b => (ToolBarButton)Field(form, b)).ToArray();
				Answer(() => Call(form, "toolbar_ButtonClick", toolbar, new ToolBarButtonClickEventArgs(buttons[2])), DialogResult.Cancel);
				XmlDocDatabase online = (XmlDocDatabase)Field(form, "xmldatabase");
				Assert.Equal(Global.FileManager.GetFullPathFromAppSetting("UriDatabaseOnline"), online.FileName);
				Assert.Equal(new[] { true, false, false }, buttons.Select(b => b.Pushed));
				// A missing local database is not switched to: the user is told, and the online one stays.
				Global.SetAppSetting("UriDatabaseLocal", Path.Combine(dir, "missing.xml"));
				Assert.Equal(new[] { "MessageBoxForm" }, Answer(() => Call(form, "toolbar_ButtonClick", toolbar, new ToolBarButtonClickEventArgs(buttons[1])), DialogResult.OK));
				Assert.Same(online, Field(form, "xmldatabase"));
				Assert.Equal(new[] { true, false, false }, buttons.Select(b => b.Pushed));
				// Closed unsaved (its quick editor writes its box back into the entry it shows as it closes).
				Answer(form.Close, DialogResult.No);
			}
			finally
			{
				ResetSettings();
			}
		}
	}
}
