using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Windows.Forms;
using com.taldaza.Common;
using com.taldaza.Drawing;
using com.taldaza.Wizard;
using AlphaSlider = com.taldaza.Wizard.Controls.AlphaSlider;
using EditClue = com.taldaza.Wizard.Controls.EditClue;
using FileSelectorKinematics = com.taldaza.Wizard.Controls.FileSelectorKinematics;
using ToolbarDortebex3d = com.taldaza.Wizard.Controls.ToolbarDortebex3d;
using com.taldaza.Wizard.Forms;
using Microsoft.DirectX.Direct3D;
using Xunit;
using static com.taldaza.Tests.MotionFiles;
using static com.taldaza.Tests.Reach;

namespace com.taldaza.Tests
{
	/// <summary>
	/// Jobs 7 (charts) and 8 (3-D renderer) as a user runs them.
	/// </summary>
	[Collection("Program")]
	public class ChartRendererTests : IDisposable
	{
		private readonly ProgramFixture _program;

		public ChartRendererTests(ProgramFixture program)
		{
			_program = program;
		}

		/// <summary>Closes the windows a test opened (a renderer left open keeps rendering).</summary>
		public void Dispose()
		{
			foreach (System.Windows.Forms.Form form in _program.FormMain.MdiChildren)
				if (form is FormRenderer || form is FormChart) form.Close();
		}

		/// <summary>Head, Hip, Toe at (10 + f, 0|1|2, 0) m over frames f = 0..2 (1.00, 1.05, 1.10 s), velocity (1, 2, 3), acceleration (4, 5, 6); segment Leg: Hip-Toe.</summary>
		static string WriteMotion()
		{
			string d3 = Write3d(true, 3, 3);
			File.Copy(WriteCf(3), Path.ChangeExtension(d3, ".cf"));
			return d3;
		}

		static void WaitFor(Func<bool> done)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!done() && watch.Elapsed.TotalSeconds < 20) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
			Assert.True(done());
		}

		/// <summary>Opens the file as a user does (File > Open, then the .3d question).</summary>
		T Open<T>(string d3, string option) where T : System.Windows.Forms.Form
		{
			return Opened<T>(() => _program.WithDialog<FormDialogOpen3dFile>(() => Global.WindowManager.OpenFile(d3), d => Field<RadioButton>(d, option).Checked = true, DialogResult.OK));
		}

		/// <summary>The window of type T that `open` opens.</summary>
		T Opened<T>(System.Action open) where T : System.Windows.Forms.Form
		{
			System.Windows.Forms.Form[] before = _program.FormMain.MdiChildren;
			open();
			T found = (T)Assert.Single(_program.FormMain.MdiChildren.Except(before).OfType<T>());
			Realize(found);
			return found;
		}

		/// <summary>Answers the next message box with `answer`.</summary>
		static Timer Answer(DialogResult answer)
		{
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				foreach (System.Windows.Forms.Form f in Application.OpenForms)
					if (f.GetType().Name == "MessageBoxForm") { timer.Stop(); f.DialogResult = answer; return; }
			};
			timer.Start();
			return timer;
		}

		/// <summary>Creates the window handles that showing the window creates, and loads its user controls (the main window stays hidden here).</summary>
		static void Realize(Control control)
		{
			control.Handle.ToString();
			if (control is UserControl) typeof(UserControl).GetMethod("OnLoad", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
			foreach (Control child in control.Controls) Realize(child);
		}

		/// <summary>A click as the user gives it (the window is not on screen here, so PerformClick would not click).</summary>
		static void Click(Control control)
		{
			Assert.True(control.Enabled);
			typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
		}

		static double[] Ys(ZedGraph.CurveItem curve)
		{
			double[] y = new double[curve.Points.Count];
			for (int i = 0; i < y.Length; i++) y[i] = Math.Round(curve.Points[i].Y, 3);
			return y;
		}

		/// <summary>A p:dortebex3d element of an analysis, for the given .3d file.</summary>
		static XmlElement Dortebex3d(string d3)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml("<p:protocol xmlns:p='http://www.taldaza.com/dortebex/wizard/protocol'><p:dortebex3d name='Jump' path='" + Path.GetDirectoryName(d3) + "' value='" + Path.GetFileName(d3) + "'/></p:protocol>");
			return (XmlElement)doc.DocumentElement.FirstChild;
		}

		/// <summary>A click on a toolbar button.</summary>
		static void Click(ToolBar toolbar, ToolBarButton button)
		{
			typeof(ToolBar).GetMethod("OnButtonClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(toolbar, new object[] { new ToolBarButtonClickEventArgs(button) });
		}

		[Fact]
		public void ChartComparesParametersAndAddsPlotsAsClues()
		{
			FormChart form = Open<FormChart>(WriteMotion(), "optChart");
			ChartAdvanced chart = Field<ChartAdvanced>(form, "chart");
			TreeView tree = Field<TreeView>(chart, "tree");
			Chart plot = Field<Chart>(chart, "plot");
			ListView list = Field<ListView>(chart, "listView1");
			Assert.Equal(new[] { "Head", "Hip", "Toe" }, new[] { tree.Nodes[0].Nodes[0].Text, tree.Nodes[0].Nodes[1].Text, tree.Nodes[0].Nodes[2].Text });

			// The X position of Head is previewed; Add Plot makes it a clue in the list, shown once ticked.
			Field<ComboBox>(chart, "ddlParameter").SelectedItem = "Position";
			tree.SelectedNode = tree.Nodes[0].Nodes[0];
			Assert.Equal(new[] { 10.0, 11, 12 }, Ys(Assert.Single(plot.GraphPane.CurveList)));
			Click(Field<Control>(chart, "cmdAddPlot"));
			ListViewItem item = Assert.Single(list.Items.Cast<ListViewItem>());
			Assert.Equal(new[] { "Head", "Position", "X", "10.00", "12.00", "m" }, new[] { 0, 2, 3, 4, 5, 6 }.Select(i => item.SubItems[i].Text));
			item.Checked = true;
			Assert.Equal(2, plot.GraphPane.CurveList.Count);
			Assert.Equal(Color.DarkOrange.ToArgb(), Color.FromArgb(255, plot.GraphPane.CurveList[0].Color).ToArgb());
			Assert.Equal(new[] { 1.0, 1.1, 10, 12 }, new[] { plot.XAxis1.WorldMin, plot.XAxis1.WorldMax, plot.YAxis1.WorldMin, plot.YAxis1.WorldMax }.Select(v => Math.Round(v, 3)));
			Assert.Equal("Position [m]", plot.YAxis1.Label);

			// Another unit goes on the right axis.
			Field<ComboBox>(chart, "ddlComponent").SelectedItem = "Y";
			Field<ComboBox>(chart, "ddlParameter").SelectedItem = "Velocity";
			ZedGraph.CurveItem velocity = plot.GraphPane.CurveList[1];
			Assert.True(velocity.IsY2Axis);
			Assert.Equal(new[] { 10.0, 11, 12 }, Ys(plot.GraphPane.CurveList[0]));
			Assert.Equal(new[] { 2.0, 2, 2 }, Ys(velocity));
			Assert.Equal("Velocity [m/s]", plot.YAxis2.Label);

			// Render... shows the figure of the selected point's file.
			FormRenderer renderer = Opened<FormRenderer>(() => Click(Field<Control>(chart, "cmdRender")));
			Assert.Equal(3, Field<RenderCanvas>(Field<RendererQuick>(renderer, "renderer"), "canvas").Engine.StickFigure.Kin.FrameCount);
		}

		[Fact]
		public void ChartAddsTheFilePickedInTheDatabase()
		{
			string d3 = WriteMotion(), db = Path.ChangeExtension(d3, ".xml");
			File.WriteAllText(db, "<p:protocol xmlns:p='http://www.taldaza.com/dortebex/wizard/protocol' id='database' name='Database'><p:protocol id='.3d' name='3-D data'><p:dortebex3d path='" + Path.GetDirectoryName(d3) + "' value='" + Path.GetFileName(d3) + "'/></p:protocol></p:protocol>");
			Global.Registry.SetValue("UriDatabaseOnline", db);
			try
			{
				FormChart form = Opened<FormChart>(_program.FormMain.ShowCharts);
				ChartAdvanced chart = Field<ChartAdvanced>(form, "chart");
				Field<ComboBox>(chart, "ddlAddSource").SelectedIndex = 1;
				// Closing the picker asks whether to save the database (its quick info edits the entry): No.
				using (Answer(DialogResult.No))
					_program.WithDialog<FormDatabase>(() => Click(Field<Control>(chart, "cmdAdd")), picker =>
					{
						TreeView dbtree = Field<TreeView>(picker, "treeview");
						dbtree.SelectedNode = dbtree.Nodes[0].Nodes[0].Nodes[0];
					});
				TreeView tree = Field<TreeView>(chart, "tree");
				Assert.Equal(3, Assert.Single(tree.Nodes.Cast<TreeNode>()).Nodes.Count);
				Assert.True(Field<Control>(chart, "cmdRender").Enabled);
			}
			finally
			{
				Global.Registry.RemoveValue("UriDatabaseOnline");
			}
		}

		[Fact]
		public void AnalysisClueIsChartedInTheKinematicsStepTheClueEditorAndTheRenderer()
		{
			XmlElement elem = Dortebex3d(WriteMotion());
			FileSelectorKinematics step = new FileSelectorKinematics(elem);
			Realize(step);
			ToolbarDortebex3d tools = Field<ToolbarDortebex3d>(step, "tbKinematicTools");

			// The step's Chart button: the Y position of Hip is added as a clue of the analysis.
			FormChart form = Opened<FormChart>(() => Click(Field<ToolBar>(tools, "toolbar"), Field<ToolBarButton>(tools, "cmdChart")));
			ChartAdvanced advanced = Field<ChartAdvanced>(form, "chart");
			Field<ComboBox>(advanced, "ddlParameter").SelectedItem = "Position";
			Field<ComboBox>(advanced, "ddlComponent").SelectedItem = "Y";
			Field<TreeView>(advanced, "tree").SelectedNode = Field<TreeView>(advanced, "tree").Nodes[0].Nodes[1];
			Click(Field<Control>(advanced, "cmdAddPlot"));
			form.Close();
			XmlElement clue = (XmlElement)Assert.Single(elem.ChildNodes.Cast<XmlNode>(), n => n.LocalName == "clue");
			Assert.Equal(new[] { "Hip", "Position", "Y" }, new[] { clue.GetAttribute("p1"), clue.GetAttribute("parameter"), clue.GetAttribute("component") });

			// Opened again, the chart lists the clue with its minimum and maximum; its Render... shows the analysis with the clue's point traced.
			advanced = Field<ChartAdvanced>(Opened<FormChart>(() => Click(Field<ToolBar>(tools, "toolbar"), Field<ToolBarButton>(tools, "cmdChart"))), "chart");
			ListViewItem listed = Assert.Single(Field<ListView>(advanced, "listView1").Items.Cast<ListViewItem>());
			Assert.Equal(new[] { "1.00", "1.00" }, new[] { listed.SubItems[4].Text, listed.SubItems[5].Text });
			Field<TreeView>(advanced, "tree").SelectedNode = Field<TreeView>(advanced, "tree").Nodes[0].Nodes[1];
			Assert.True(Field<TreeView>(Opened<FormRenderer>(() => Click(Field<Control>(advanced, "cmdRender"))), "treePoints").Nodes[0].Nodes[1].Checked);

			// Quick chart tab: the clue is selected first; a point shows its four position components with a legend.
			Field<TabControl>(step, "tabsMain").SelectedIndex = 2;
			ChartQuick quick = Field<ChartQuick>(step, "quickChart");
			TreeView tree = Field<TreeView>(quick, "tree");
			Chart plot = Field<Chart>(quick, "plot");
			Assert.Equal(new[] { "Clues", "Points" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
			Assert.Equal(new[] { 1.0, 1, 1 }, Ys(Assert.Single(plot.GraphPane.CurveList)));
			tree.SelectedNode = tree.Nodes[1].Nodes[0];
			Assert.Equal(new[] { "Position - X", "Position - Y", "Position - Z", "Position - Magnitude" }, plot.GraphPane.CurveList.Select(c => c.Label.Text));
			Assert.Equal(new[] { 10.0, 11, 12 }, Ys(plot.GraphPane.CurveList[0]));
			Assert.True(plot.GraphPane.Legend.IsVisible);
			// The step opened again shows its Quick Chart tab, with the clue charted.
			step.Dispose();
			step = new FileSelectorKinematics(elem);
			Realize(step);
			Assert.Equal(new[] { 1.0, 1, 1 }, Ys(Assert.Single(Field<Chart>(Field<ChartQuick>(step, "quickChart"), "plot").GraphPane.CurveList)));
			tools = Field<ToolbarDortebex3d>(step, "tbKinematicTools");

			// The clue's editor charts it.
			EditClue editor = new EditClue(clue);
			Assert.Equal(new[] { 1.0, 1, 1 }, Ys(Field<Chart>(Field<ChartSimple>(editor, "chart"), "plot").GraphPane.CurveList[0]));

			// The step's Render button: the point with a clue shows its trace, and the info overlay charts the clue.
			FormRenderer renderer = Opened<FormRenderer>(() => Click(Field<ToolBar>(tools, "toolbar"), Field<ToolBarButton>(tools, "cmdRender")));
			RenderEngine engine = Field<RenderCanvas>(Field<RendererQuick>(renderer, "renderer"), "canvas").Engine;
			Assert.True(Field<TreeView>(renderer, "treePoints").Nodes[0].Nodes[1].Checked);
			Assert.Equal(new[] { false, true, false }, Field<StickFigurePoint[]>(engine.StickFigure, "points").Select(p => p.ShowTrace));
			ClueRenderer overlay = (ClueRenderer)Assert.Single(Field<System.Collections.ArrayList>(engine.InfoRenderer, "clueRenderers").Cast<object>());
			float[] line = Vertices(Field<VertexBuffer>(overlay, "vbLinePlot"));
			Assert.Equal(new[] { 0.47f, 0.637f, 0.803f }, new[] { line[0], line[3], line[6] });
			step.Dispose();
		}

		[Fact]
		public void RendererPlaysTheFileFrameByFrame()
		{
			// A .3d without its .cf opens as an empty scene, without an error; the file opened after it plays.
			Open<FormRenderer>(Write3d(true, 3, 3), "optRender");
			FormRenderer form = Open<FormRenderer>(WriteMotion(), "optRender");
			RenderCanvas canvas = Field<RenderCanvas>(Field<RendererQuick>(form, "renderer"), "canvas");
			WaitFor(() => canvas.IsRendering);
			StickFigure figure = canvas.Engine.StickFigure;
			Assert.Equal(3, figure.Kin.FrameCount);

			// Bounds: x 10..12, y 0..2, z 0; the figure stands on the grid, centred.
			Assert.Equal(2f, figure.Size);
			Assert.Equal(new[] { -11f, 0, 0 }, Vertex(Field<Microsoft.DirectX.Matrix>(figure, "lcs")));
			// Each point's trace holds its path over all frames; the segment's history every frame's two ends.
			StickFigurePoint head = Field<StickFigurePoint[]>(figure, "points")[0];
			Assert.Equal(new[] { 10f, 0, 0, 11, 0, 0, 12, 0, 0 }, Vertices(Field<VertexBuffer>(head, "vb")));
			Assert.Equal(new[] { 10f, 1, 0, 10, 2, 0, 11, 1, 0 }, Vertices(Field<VertexBuffer>(Field<StickFigureSegment[]>(figure, "segments")[0], "vb")).Take(9));

			// It plays over its recorded 0.1 s; paused, the slider shows the frame the figure stands at, and Next frame draws the one after it.
			AlphaSlider slider = Field<AlphaSlider>(Field<RendererQuick>(form, "renderer"), "alphaSlider");
			ToolBar buttons = Field<ToolBar>(slider, "toolbar1");
			Assert.Equal(3, slider.FrameCount);
			Assert.True(Global.Alpha.IsPlaying);
			Assert.Equal(0.1, Global.Alpha.DurationInSeconds, 3);
			Click(buttons, Field<ToolBarButton>(slider, "cmdPlay"));
			int at = slider.Value;
			VertexBuffer current = Field<VertexBuffer>(Field<StickFigureFrame>(figure, "frame"), "vbSegments");
			WaitFor(() => Vertices(current).SequenceEqual(new[] { 10f + at, 1, 0, 10f + at, 2, 0 }));
			Click(buttons, Field<ToolBarButton>(slider, "cmdNextFrame"));
			WaitFor(() => Vertices(current).SequenceEqual(new[] { 11f + at, 1, 0, 11f + at, 2, 0 }));

			// Ticking a point shows its trace; Escape stops the rendering.
			TreeView points = Field<TreeView>(form, "treePoints");
			points.Nodes[0].Nodes[1].Checked = true;
			Assert.True(Field<StickFigurePoint[]>(figure, "points")[1].ShowTrace);
			Assert.False(head.ShowTrace);
			typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { new KeyEventArgs(Keys.Escape) });
			WaitFor(() => !canvas.IsRendering);
		}

		[Fact]
		public void RendererRemembersItsSettings()
		{
			string[] names = { "RendererPoints", "RendererSegments", "RendererShowGrid", "RendererShowReflection", "RendererRotateScene", "RendererRotationDuration", "ReflectionAttenuation" };
			string d3 = WriteMotion();
			try
			{
				RendererQuick quick = Field<RendererQuick>(Open<FormRenderer>(d3, "optRender"), "renderer");
				Field<ComboBox>(quick, "ddlPoints").SelectedIndex = 2;
				Field<ComboBox>(quick, "ddlSegments").SelectedIndex = 3;
				Field<CheckBox>(quick, "chkGrid").Checked = false;
				Field<CheckBox>(quick, "chkRotate").Checked = false;
				Field<NumericUpDown>(quick, "numRotationDuration").Value = 12;
				quick.FindForm().Close();
				Global.SetAppSetting("ReflectionAttenuation", "0.8");

				quick = Field<RendererQuick>(Open<FormRenderer>(d3, "optRender"), "renderer");
				Assert.Equal(new object[] { 2, 3, false, false, false, 12m }, new object[] { Field<ComboBox>(quick, "ddlPoints").SelectedIndex, Field<ComboBox>(quick, "ddlSegments").SelectedIndex,
					Field<CheckBox>(quick, "chkGrid").Checked, Field<CheckBox>(quick, "chkReflection").Checked, Field<CheckBox>(quick, "chkRotate").Checked, Field<NumericUpDown>(quick, "numRotationDuration").Value });
				RenderEngine engine = Field<RenderCanvas>(quick, "canvas").Engine;
				Assert.Equal(new object[] { ShowPoints.Color, ShowSegments.All, false, false, false, 12.0 }, new object[] { engine.StickFigure.ShowPoints, engine.StickFigure.ShowSegments,
					engine.StickFigure.DrawReflection, engine.ShowGrid, engine.IsRotating, engine.RotationDurationInSeconds });
				// The attenuation saved in the settings dims the reflection.
				Assert.Equal(0.8f, Field<float>(Field<StickFigureFrame>(engine.StickFigure, "frame"), "reflectionAttenuation"));
				// Without rotation the view turns by the X button, and Reset turns it back.
				Click(Field<Control>(quick, "cmdViewX"));
				Assert.Equal(-(float)Math.PI / 4, Field<float>(engine, "rotx"));
				Click(Field<Control>(quick, "cmdViewReset"));
				Assert.Equal(0f, Field<float>(engine, "rotx"));
			}
			finally
			{
				foreach (string name in names) Global.Registry.RemoveValue(name);
			}
		}

		[Fact]
		public void ManModelLoadsFromTheModelsFolder()
		{
			FormRenderer form = Open<FormRenderer>(WriteMotion(), "optRender");
			RenderEngine engine = Field<RenderCanvas>(Field<RendererQuick>(form, "renderer"), "canvas").Engine;
			string directory = Environment.CurrentDirectory;
			try
			{
				// As the points and segments editor adds it to its scene.
				XMesh man = new XMesh();
				engine.AddRenderObject(man);
				Assert.NotNull(Field<Mesh>(man, "mesh"));
				Assert.True(Field<Device>(man, "device").Lights[1].Enabled);
			}
			finally
			{
				Environment.CurrentDirectory = directory;
			}
		}

		static float[] Vertices(VertexBuffer vb)
		{
			return ((CustomVertex.PositionColored[])vb.Lock(0, 0)).SelectMany(v => new[] { v.X, v.Y, v.Z }).Select(f => (float)Math.Round(f, 3) + 0f).ToArray();
		}

		static float[] Vertex(Microsoft.DirectX.Matrix m)
		{
			return new[] { m.M41, m.M42, m.M43 };
		}
	}
}
