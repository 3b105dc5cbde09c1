using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using com.taldaza.Common;
using com.taldaza.Wizard;
using com.taldaza.Wizard.Controls;
using com.taldaza.Wizard.Forms;
using Xunit;
using static com.taldaza.Tests.Reach;

namespace com.taldaza.Tests
{
	/// <summary>
	/// Jobs 9 (video: capture, strobe, view, players) and 11 (events, timeline) as a user runs them.
	/// </summary>
	[Collection("Program")]
	public class VideoEventsTests
	{
		private readonly ProgramFixture _program;

		public VideoEventsTests(ProgramFixture program)
		{
			_program = program;
			// What DORTEBEXWizard.Main sets up before its main window (the fixture starts behind it).
		}

		/// <summary>A 1 s, 25 frame 160x120 clip: a white 20x20 block moving right (x = 10 + 100 t) at y 50 over blue.</summary>
		static string WriteVideo()
		{
			string dir = Path.Combine(Path.GetTempPath(), "dortebex-video-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			AppDomain.CurrentDomain.ProcessExit += delegate { if (Directory.Exists(dir)) Directory.Delete(dir, true); };
			string file = Path.Combine(dir, "block.avi");
			ProcessStartInfo info = new ProcessStartInfo("ffmpeg", "-v error -y -f lavfi -i \"color=0x2050a0:s=160x120:r=25:d=1[bg];color=white:s=20x20:r=25[fg];[bg][fg]overlay=x=10+t*100:y=50:shortest=1\" -q:v 2 \"" + file + "\"");
			info.UseShellExecute = false;
			Process.Start(info).WaitForExit();
			return file;
		}

		static T Find<T>(Control parent) where T : Control
		{
			foreach (Control c in parent.Controls)
			{
				if (c is T) return (T)c;
				T found = Find<T>(c);
				if (found != null) return found;
			}
			return null;
		}

		/// <summary>Creates the window handles that showing the window creates (the main window stays hidden here).</summary>
		static void Realize(Control control)
		{
			IntPtr handle = control.Handle;
			foreach (Control child in control.Controls) Realize(child);
		}

		/// <summary>A click as the user gives it (the window is not on screen here, so PerformClick would not click).</summary>
		static void Click(Control control)
		{
			Assert.True(control.Enabled);
			typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
		}

		static void ClickButton(Control owner, string button)
		{
			ToolBarButton b = Field<ToolBarButton>(owner, button);
			typeof(ToolBar).GetMethod("OnButtonClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(b.Parent, new object[] { new ToolBarButtonClickEventArgs(b) });
		}

		/// <summary>Answers the modal message box that `open` shows; returns its text.</summary>
		static string Answer(System.Action open, DialogResult result)
		{
			string text = null;
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				foreach (System.Windows.Forms.Form f in Application.OpenForms)
					if (f.Modal) { timer.Stop(); text = (string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f); f.DialogResult = result; return; }
			};
			timer.Start();
			try { open(); } finally { timer.Stop(); timer.Dispose(); }
			return text;
		}

		static void WaitFor(Func<bool> done)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!done() && watch.Elapsed.TotalSeconds < 60) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
			Assert.True(done());
		}

		[Fact]
		public void StrobeImageOfAnOpenedVideoShowsTheBlockAtEachEvent()
		{
			string video = WriteVideo();
			Global.WindowManager.OpenFile(video);
			FormStrobeImage form = _program.Child<FormStrobeImage>();
			EditStrobe edit = Field<EditStrobe>(form, "editStrobe");
			Realize(form);
			form.FileName = video;
			// The events tab plays the video; its event editor spreads 3 events over the clip (frames 0, 12, 24).
			MediaPlayer player = Find<MediaPlayer>(edit);
			Assert.Equal(video, Field<AxWMPLib.AxWindowsMediaPlayer>(player, "axWMP").URL);
			EditEventSource source = Find<EditEventSource>(player);
			Field<com.taldaza.Wizard.Controls.NumericUpDown>(source, "numCount").Value = 3;
			ClickButton(source, "cmdAddEvents");
			Assert.Equal(new[] { 0, 12, 24 }, new[] { edit.EventCollection[0].Frame, edit.EventCollection[1].Frame, edit.EventCollection[2].Frame });
			Click(Field<Control>(edit, "cmdStrobe"));
			EditStrobeSimple simple = Find<EditStrobeSimple>(edit);
			WaitFor(() => simple.Bitmap != null);
			Bitmap strobe = simple.Bitmap;
			// A run that fails shows its error; the next run that succeeds shows its image, and the error goes.
			Control error = Field<Control>(simple, "_errorviewer");
			simple.FileName = video + ".moved";
			Click(Field<Control>(simple, "cmdProcess"));
			WaitFor(() => Field<ProcessingState>(simple, "_state") == ProcessingState.Idle);
			Assert.True(Field<bool>(error, "is_visible"));
			simple.FileName = video;
			Click(Field<Control>(simple, "cmdProcess"));
			WaitFor(() => Field<ProcessingState>(simple, "_state") == ProcessingState.Idle);
			Assert.False(Field<bool>(error, "is_visible"));
			form.Close();
			// The block shows white where it was at frames 12 and 24 (x 58-78, 106-126); elsewhere, up to the
			// image's edges, the blue background stays.
			foreach (Point white in new[] { new Point(68, 60), new Point(116, 60) }) Assert.True(strobe.GetPixel(white.X, white.Y).GetBrightness() > 0.9, white.ToString());
			foreach (Point blue in new[] { new Point(90, 60), new Point(140, 100), new Point(0, 119), new Point(159, 60) })
			{
				Color c = strobe.GetPixel(blue.X, blue.Y);
				Assert.True(Math.Abs(c.R - 0x20) < 12 && Math.Abs(c.G - 0x50) < 12 && Math.Abs(c.B - 0xa0) < 12, blue + " " + c);
			}
		}

		[Fact]
		public void CapturedClipIsRecordedAndOffersItsStrobe()
		{
			_program.FormMain.ShowCapture();
			FormCaptureVideo form = _program.Child<FormCaptureVideo>();
			CaptureVideo capture = Field<CaptureVideo>(form, "captureVideo1");
			Realize(form);
			// Its Refresh link reads the devices again and makes a new capture of the chosen one.
			object device = Field<object>(capture, "capture");
			typeof(System.Windows.Forms.LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Field<System.Windows.Forms.LinkLabel>(capture, "urlRefresh"), new object[] { new LinkLabelLinkClickedEventArgs(null) });
			Assert.NotSame(device, Field<object>(capture, "capture"));
			Assert.NotNull(Field<object>(capture, "capture"));
			string clip = Path.Combine(Path.GetDirectoryName(WriteVideo()), "new", "clip.avi");
			Field<FileNameGenerator>(capture, "fileNameGenerator").FileName = clip;
			// The folder is missing: the capture asks to create it.
			Answer(() => Click(Field<Control>(capture, "cmdStart")), DialogResult.Yes);
			System.Threading.Thread.Sleep(300);
			// Stopping records the clip and asks whether to make its strobe image.
			Answer(() => Click(Field<Control>(capture, "cmdStop")), DialogResult.Yes);
			Assert.Equal(clip, capture.FileLastCaptured);
			Assert.True(new VideoInfo(clip).FrameCount > 0);
			FormStrobeImage strobe = _program.Child<FormStrobeImage>();
			Assert.Equal(clip, Field<EditStrobe>(strobe, "editStrobe").FileName);
			strobe.Close();
			form.Close();
		}

		/// <summary>A new analysis of a .3d file (with its body model; 3 frames over 0.04 s), optionally holding an event at
		/// `eventFrame` and a view of `video`; returns its p:dortebex3d element.</summary>
		static System.Xml.XmlElement WriteAnalysis(string video = null, string eventFrame = null)
		{
			string d3 = MotionFiles.Write3d(false, 3, 3);
			File.Copy(MotionFiles.WriteCf(3), Path.ChangeExtension(d3, ".cf"));
			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			doc.Load(XmlDocAnalysis.CreateNewAnalysis(d3));
			System.Xml.XmlElement k = (System.Xml.XmlElement)doc.DocumentElement.SelectSingleNode("//*[local-name()='dortebex3d']");
			if (eventFrame != null) k.AppendChild(doc.CreateElement("p", "event", k.NamespaceURI)).Attributes.Append(doc.CreateAttribute("frame")).Value = eventFrame;
			if (video != null) k.AppendChild(doc.CreateElement("p", "view", k.NamespaceURI)).Attributes.Append(doc.CreateAttribute("video")).Value = video;
			return k;
		}

		[Fact]
		public void EventsAreAddedEditedAndRemovedInTheEventsWindow()
		{
			// The analysis holds an event at frame 1 of its 3-D data: 0.013 s.
			System.Xml.XmlElement k = WriteAnalysis(null, "1");
			FormEvents form = new FormEvents(k);
			Global.ShowForm(form);
			Realize(form);
			EditEvents edit = Field<EditEvents>(form, "editEvents");
			System.Windows.Forms.ListView list = Field<ListViewIcons>(edit, "lviEvents").ListView;
			Field<MenuItem>(edit, "mnuEventAdd").PerformClick();
			Assert.Equal(2, list.Items.Count);
			// Editing the added event moves it to frame 2, the last of the 3: 0.027 s, and names it.
			list.Items[1].Selected = true;
			decimal last = 0;
			string type = null;
			_program.WithDialog<FormEdit>(() => Field<MenuItem>(edit, "mnuEventEdit").PerformClick(), dialog =>
			{
				com.taldaza.Wizard.Controls.NumericUpDown frame = Field<com.taldaza.Wizard.Controls.NumericUpDown>(Find<EditEvent>(dialog), "numFrame");
				last = frame.Maximum;
				type = Field<EditDropDownList>(Find<EditEvent>(dialog), "eType").Value;
				frame.Value = 2;
				Field<EditText>(Find<EditEvent>(dialog), "eName").txtValue.Text = "Landing";
			}, DialogResult.OK);
			Assert.Equal(2, last);
			Assert.Equal("manual", type);
			System.Xml.XmlElement saved = (System.Xml.XmlElement)k.SelectNodes("*[local-name()='event']")[1];
			Assert.Equal(new[] { 2, 0.0267 }, new[] { Parser.ToDouble(saved.GetAttribute("frame")), Math.Round(Parser.ToDouble(saved.GetAttribute("time")), 4) });
			Assert.Equal("Landing", saved.GetAttribute("name"));
			Assert.Equal(new[] { 0.01.ToString("F2"), "1", 0.03.ToString("F2"), "2" }, new[] { list.Items[0].SubItems[5].Text, list.Items[0].SubItems[6].Text, list.Items[1].SubItems[5].Text, list.Items[1].SubItems[6].Text });
			list.Items[1].Selected = true;
			Field<MenuItem>(edit, "mnuEventRemove").PerformClick();
			Assert.Single(list.Items);
			Assert.Single(k.SelectNodes("*[local-name()='event']"));
			form.Close();
		}

		[Fact]
		public void TimelineOfTheViewsIsPreviewedAndPlayed()
		{
			System.Xml.XmlElement k = WriteAnalysis(WriteVideo());
			FormEvents form = new FormEvents(k);
			Global.ShowForm(form);
			EditEvents edit = Field<EditEvents>(form, "editEvents");
			// The timeline list and its preview button (hidden in the window's design) take the XSLT timelines.
			DropDownList timelines = Field<DropDownList>(edit, "ddlTimeline");
			timelines.SelectedItem = "Timeline-VideoOnly.xslt";
			Click(Field<Control>(edit, "cmdPreviewtimeline"));
			FormTimeline preview = _program.Child<FormTimeline>();
			Assert.Equal(100, Field<TrackBar>(preview, "trackBar1").Maximum);
			preview.Close();
			form.Close();
			FormVideoTimelinePlayer player = new FormVideoTimelinePlayer();
			Global.ShowForm(player);
			player.Play((System.Xml.XmlElement)k.LastChild);
			AlphaSlider slider = Field<AlphaSlider>(Field<VideoTimelinePlayer>(player, "videoplayer"), "alphaslider");
			Assert.True(slider.TimeLine.IsPlaying);
			Assert.Equal(1.0, slider.TimeLine.Duration);
			Assert.Equal(3, slider.FrameCount);
			// Moving the slider pauses the timeline at the slider's place.
			slider.Value = 1;
			Assert.True(slider.TimeLine.IsPaused);
			Assert.Equal(0.5, slider.TimeLine.CurrentPosition, 3);
			player.Close();
		}

		/// <summary>The frames and times of the events the analysis holds (a 0 is written as no attribute), in frame order.</summary>
		static double[][] SavedEvents(System.Xml.XmlElement k)
		{
			return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.OrderBy(System.Linq.Enumerable.Select(System.Linq.Enumerable.Cast<System.Xml.XmlElement>(k.SelectNodes("*[local-name()='event']")),
				e => new[] { Parser.ToDouble(e.GetAttribute("frame")), Math.Round(Parser.ToDouble(e.GetAttribute("time")), 4) }), e => e[0]));
		}

		[Fact]
		public void ViewAndPlayersShowTheViewsVideo()
		{
			string video = WriteVideo();
			// The analysis holds an event at frame 1 of its 3-D data.
			System.Xml.XmlElement k = WriteAnalysis(video, "1");
			// The 3-D step's Capture videos tab: its Strobe and Video buttons are on, View... and Play... open the view's video.
			FileSelectorKinematics step = new FileSelectorKinematics(k);
			Realize(step);
			ToolbarDortebex3d tools = Field<ToolbarDortebex3d>(step, "tbKinematicTools");
			Assert.True(tools.EnableStrobe && tools.EnableVideo);
			CaptureVideos videos = Field<CaptureVideos>(step, "ctrlCaptureVideos");
			Field<System.Windows.Forms.ListView>(videos, "listVideosActivity").Items[0].Selected = true;
			Field<MenuItem>(videos, "mnuActivityView").PerformClick();
			FormView form = _program.Child<FormView>();
			Realize(form);
			EditView edit = Field<EditView>(form, "editView");
			Assert.Equal(video, edit.FileName);
			// The view's Load, as showing the window raises it (the main window is hidden here).
			typeof(UserControl).GetMethod("OnLoad", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(edit, new object[] { EventArgs.Empty });
			// With the one event, Process shows the strobe's own message and the window stays usable.
			Control process = Field<Control>(edit, "cmdProcess");
			Assert.Equal("DORTEBEX/Wizard Strobe needs a minimum of 2 events to generate strobe image",
				Answer(() => { Click(process); WaitFor(() => Field<ProcessingState>(edit, "_state") == ProcessingState.Idle); }, DialogResult.OK));
			Assert.Equal("Process", process.Text);
			// Events added at the other frames on the view's slider.
			AlphaSlider slider = Field<AlphaSlider>(edit, "alphaslider");
			// No camera calibration here: the stick figure overlays stay off.
			foreach (string check in new[] { "chkShowStick", "chkShowStickShadows", "chkShowStickEvents" }) Field<System.Windows.Forms.CheckBox>(edit, check).Checked = false;
			foreach (int f in new[] { 0, 2 })
			{
				slider.Value = f;
				ClickButton(slider, "cmdAddEvent");
			}
			// A cancelled build keeps Clear locked until it has ended; then Process builds the view's image from them.
			Click(process);
			Click(process);
			Assert.False(Field<Control>(edit, "cmdClear").Enabled);
			WaitFor(() => Field<ProcessingState>(edit, "_state") == ProcessingState.Idle);
			Assert.True(Field<Control>(edit, "cmdClear").Enabled);
			Click(process);
			PictureViewer viewer = Field<PictureViewer>(edit, "pictureviewer");
			WaitFor(() => Field<ProcessingState>(edit, "_state") == ProcessingState.Idle);
			Color background = ((Bitmap)viewer.Image).GetPixel(100, 100);
			Assert.True(Math.Abs(background.B - 0xa0) < 12 && Math.Abs(background.R - 0x20) < 12, background.ToString());
			Field<MenuItem>(videos, "mnuActivityPlay").PerformClick();
			FormAudioVideoPlayer player = _program.Child<FormAudioVideoPlayer>();
			MediaPlayer media = Field<MediaPlayer>(player, "audioVideoPlayer");
			Assert.Equal(video, media.URL);
			Assert.Equal(3, media.EventCollection.FrameCount);
			// The player's Spread replaces the events, and one more is added on the view's slider: as the view window
			// closes, they reach the analysis as its load reads them back.
			EditEventSource source = Find<EditEventSource>(media);
			Field<com.taldaza.Wizard.Controls.NumericUpDown>(source, "numCount").Value = 2;
			ClickButton(source, "cmdAddEvents");
			Assert.Equal(new[] { 0, 2 }, Frames(media.EventCollection));
			slider.Value = 1;
			ClickButton(slider, "cmdAddEvent");
			player.Close();
			form.Close();
			Assert.Equal(new[] { new[] { 0, 0.0 }, new[] { 1, 0.0133 }, new[] { 2, 0.0267 } }, SavedEvents(k));
			// A view without video: the strobe's own message.
			FormView empty = new FormView((System.Xml.XmlElement)WriteAnalysis("").LastChild);
			Global.ShowForm(empty);
			Realize(empty);
			EditView none = Field<EditView>(empty, "editView");
			Assert.StartsWith("Requested video file", Answer(() => { Click(Field<Control>(none, "cmdProcess")); WaitFor(() => Field<ProcessingState>(none, "_state") == ProcessingState.Idle); }, DialogResult.OK));
			empty.Close();
			step.Dispose();
			// The renderer's picture follows the playing video (the block leaves its place at the start, x 10-30), and
			// the frame at the slider's place.
			FormAudioVideoRenderer renderer = new FormAudioVideoRenderer();
			Global.ShowForm(renderer);
			renderer.Play(video);
			System.Windows.Forms.PictureBox picture = Field<System.Windows.Forms.PictureBox>(Field<AudioVideoRenderer>(renderer, "audiovideorenderer"), "picture");
			WaitFor(() => ((Bitmap)picture.Image).GetPixel(20, 60).GetBrightness() < 0.5);
			Global.Alpha.Value = 0.5;
			Assert.True(((Bitmap)picture.Image).GetPixel(68, 60).GetBrightness() > 0.9);
			renderer.Close();
		}

		/// <summary>The frames of the events, in frame order.</summary>
		static int[] Sorted(System.Collections.IEnumerable frames)
		{
			return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.OrderBy(System.Linq.Enumerable.Cast<int>(frames), f => f));
		}

		[Fact]
		public void TheListTheTimelinesAndThePlayerEditOneSetOfEventsThatTheWizardSaves()
		{
			// A 25 frame .3d with its body model, its camera's view and video, opened as a new analysis in the wizard.
			string video = WriteVideo();
			string d3 = Path.Combine(Path.GetDirectoryName(video), "hop.3d");
			File.Move(MotionFiles.Write3d(false, 25, 3, 25), d3);
			File.Move(MotionFiles.WriteCf(3), Path.ChangeExtension(d3, ".cf"));
			File.Move(MotionFiles.WriteView(900), Path.ChangeExtension(d3, ".1t"));
			File.Move(video, Path.Combine(Path.GetDirectoryName(d3), "trial.cam1.avi"));
			FormWizard wizard = null;
			FileSelectorKinematics step = null;
			System.Windows.Forms.TabControl tabs = null;
			EditEvents edit = null;
			System.Windows.Forms.ListView list = null;
			AlphaSlider timeline = null;
			System.Xml.XmlElement k = null;
			// Its 3-D step's Quick Events tab: the list and the slider's timeline.
			System.Action open = () =>
			{
				wizard = _program.Child<FormWizard>();
				Load(wizard);
				step = null;
				for (int i = 1; step == null && i < 10; i++)
				{
					wizard.GoToStep(i);
					step = Find<FileSelectorKinematics>(Field<Control>(wizard, "panelPreview"));
				}
				Realize(step);
				tabs = Field<System.Windows.Forms.TabControl>(step, "tabsMain");
				edit = Field<EditEvents>(step, "ctrlEvents");
				list = Field<ListViewIcons>(edit, "lviEvents").ListView;
				timeline = Field<AlphaSlider>(edit, "alphaslider");
				k = (System.Xml.XmlElement)Field<XmlDocAnalysis>(wizard, "xmlAnalysis").DocumentElement.SelectSingleNode("*[local-name()='dortebex3d']");
			};
			Global.WindowManager.NewAnalysis(d3);
			open();
			tabs.SelectedIndex = 3;
			Action<int[]> held = frames =>
			{
				Assert.Equal(frames, Sorted(System.Linq.Enumerable.Select(System.Linq.Enumerable.Cast<System.Windows.Forms.ListViewItem>(list.Items), i => int.Parse(i.SubItems[6].Text))));
				Assert.Equal(frames, Sorted(Frames(timeline.EventCollection)));
				Assert.Equal(frames, Sorted(System.Linq.Enumerable.Select(SavedEvents(k), e => (int)e[0])));
			};
			// The list's Add, twice, each edited to its frame; the editor opens again at the size it was left at.
			System.Collections.Generic.List<Size> sizes = new System.Collections.Generic.List<Size>();
			foreach (int frame in new[] { 6, 18 })
			{
				Field<MenuItem>(edit, "mnuEventAdd").PerformClick();
				foreach (System.Windows.Forms.ListViewItem item in list.Items) item.Selected = item.SubItems[6].Text == "0";
				_program.WithDialog<FormEdit>(() => Field<MenuItem>(edit, "mnuEventEdit").PerformClick(),
					dialog => { sizes.Add(dialog.Size); Field<com.taldaza.Wizard.Controls.NumericUpDown>(Find<EditEvent>(dialog), "numFrame").Value = frame; }, DialogResult.OK);
			}
			Assert.Equal(sizes[0], sizes[1]);
			held(new[] { 6, 18 });
			// The slider's Add at frame 10.
			timeline.Value = 10;
			ClickButton(timeline, "cmdAddEvent");
			held(new[] { 6, 10, 18 });
			// Its event dragged on the timeline to frame 12.
			EditEventsTimeline marks = Field<EditEventsTimeline>(timeline, "editEventsTimeline");
			foreach (string mouse in new[] { "OnMouseDown", "OnMouseMove", "OnMouseUp" })
				Call(marks, mouse, new MouseEventArgs(MouseButtons.Left, 1, (int)Call(marks, "FrameToX", mouse == "OnMouseDown" ? 10 : 12), 5, 0));
			held(new[] { 6, 12, 18 });
			// The slider dragged to frame 20 moves the timeline's marker with it.
			Field<TrackBar>(timeline, "slider").Value = 20;
			Call(timeline, "slider_Scroll", timeline, EventArgs.Empty);
			Assert.Equal(20, marks.Value);
			// The 3-D tools' View, opened and closed, keeps them all.
			ClickButton(Field<ToolbarDortebex3d>(step, "tbKinematicTools"), "cmdView");
			_program.Child<FormView>().Close();
			held(new[] { 6, 12, 18 });
			// Capture videos > Play...: Repeat every 8, then Spread 3.
			tabs.SelectedIndex = 0;
			CaptureVideos videos = Field<CaptureVideos>(step, "ctrlCaptureVideos");
			Field<System.Windows.Forms.ListView>(videos, "listVideosActivity").Items[0].Selected = true;
			Field<MenuItem>(videos, "mnuActivityPlay").PerformClick();
			FormAudioVideoPlayer player = _program.Child<FormAudioVideoPlayer>();
			EditEventSource source = Find<EditEventSource>(player);
			Field<DropDownListEnum>(source, "ddlEventSource").SetValue(EventSource.Repeat);
			Field<com.taldaza.Wizard.Controls.NumericUpDown>(source, "numCount").Value = 8;
			ClickButton(source, "cmdAddEvents");
			held(new[] { 0, 8, 16, 24 });
			Field<DropDownListEnum>(source, "ddlEventSource").SetValue(EventSource.Spread);
			Field<com.taldaza.Wizard.Controls.NumericUpDown>(source, "numCount").Value = 3;
			ClickButton(source, "cmdAddEvents");
			player.Close();
			tabs.SelectedIndex = 3;
			held(new[] { 0, 12, 24 });
			// The list's Remove, and the wizard's Save writes exactly the events held.
			foreach (System.Windows.Forms.ListViewItem item in list.Items) item.Selected = item.SubItems[6].Text == "12";
			Field<MenuItem>(edit, "mnuEventRemove").PerformClick();
			held(new[] { 0, 24 });
			Call(wizard, "mnuFileSave_Click", wizard, EventArgs.Empty);
			Assert.Equal(new[] { new[] { 0, 0.0 }, new[] { 24, 0.4608 } }, SavedEvents((System.Xml.XmlElement)new XmlDoc(Path.ChangeExtension(d3, ".awe")).DocumentElement.SelectSingleNode("*[local-name()='dortebex3d']")));
			// One more on the slider, and the analysis closed unsaved: opened again, its Quick Events tab shows the events it saved.
			timeline.Value = 5;
			ClickButton(timeline, "cmdAddEvent");
			wizard.Dispose();
			Global.WindowManager.OpenFileAnalysis(Path.ChangeExtension(d3, ".awe"));
			open();
			Assert.Equal(3, tabs.SelectedIndex);
			held(new[] { 0, 24 });
			// They were spread by the event source, and are so still.
			Assert.All(System.Linq.Enumerable.Cast<Event>(timeline.EventCollection), e => Assert.Equal(EventSource.Spread, e.Source));
			wizard.Dispose();
		}

		[Fact]
		public void EventRangeAndGeneratedEventsKeepTheirRules()
		{
			// 100 frames over 2 s; start and finish are set on the slider's timeline menu.
			AlphaSlider slider = new AlphaSlider();
			EventCollection events = new EventCollection();
			slider.EventCollection = events;
			slider.Value = 60;
			Field<MenuItem>(slider, "mnuEventSetStart").PerformClick();
			Assert.Throws<ApplicationException>(() => { slider.Value = 40; Field<MenuItem>(slider, "mnuEventSetFinish").PerformClick(); });
			Assert.Equal(new[] { 60, 99 }, new[] { events.FirstFrame, events.LastFrame });
			events.FirstFrame = 0;
			Assert.Throws<ArgumentOutOfRangeException>(() => events.Duration = -1);
			Assert.Throws<ArgumentOutOfRangeException>(() => events.FrameCount = 0);
			Assert.Equal(new object[] { 2.0, 100 }, new object[] { events.Duration, events.FrameCount });
			events.AddEventsRepeat(25);
			Assert.Equal(new[] { 0, 25, 50, 75 }, Frames(events));
			events.AddEventsSpread(4);
			Assert.Equal(new[] { 0, 33, 66, 99 }, Frames(events));
			events.AddEventsRandom(50);
			int[] random = Frames(events);
			Assert.Equal(50, new System.Collections.Generic.HashSet<int>(random).Count);
			Assert.All(random, f => Assert.InRange(f, 0, 98));
			Assert.Throws<ArgumentException>(() => events.AddEventsRandom(51));
		}

		static int[] Frames(EventCollection events)
		{
			int[] frames = new int[events.Count];
			for (int i = 0; i < frames.Length; i++) frames[i] = events[i].Frame;
			return frames;
		}

		[Fact]
		public void BackgroundBlendsAndAlphaOfFramesOnDisk()
		{
			// The median background of a video needs no status handler: the moving block leaves the blue.
			string video = WriteVideo();
			VideoProcessor processor = new VideoProcessor();
			processor.FileName = video;
			Color c = processor.CreateTemporalMedian(video, 3).GetPixel(20, 60);
			Assert.True(Math.Abs(c.R - 0x20) < 12 && Math.Abs(c.B - 0xa0) < 12, c.ToString());
			// Frames wider than the median's size: each row is read from its own row (red above green).
			string dir = Path.GetDirectoryName(video);
			System.Collections.ArrayList frames = new System.Collections.ArrayList();
			for (int i = 0; i < 3; i++)
			{
				Bitmap frame = new Bitmap(3, 2, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
				for (int x = 0; x < 3; x++) { frame.SetPixel(x, 0, Color.Red); frame.SetPixel(x, 1, Color.Lime); }
				frames.Add(Path.Combine(dir, "frame" + i + ".bmp"));
				frame.Save((string)frames[i], System.Drawing.Imaging.ImageFormat.Bmp);
			}
			BitmapProcessor.Size = new Size(2, 2);
			Assert.Equal(0x00ff00, BitmapProcessor.CreateTemporalMedian(frames).GetPixel(0, 1).ToArgb() & 0xffffff);
			// JPEG pictures (24 bpp) blend: the brighter of the two.
			System.Collections.ArrayList pictures = new System.Collections.ArrayList();
			foreach (int grey in new[] { 50, 200 })
			{
				Bitmap picture = new Bitmap(8, 8, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
				using (Graphics g = Graphics.FromImage(picture)) g.Clear(Color.FromArgb(grey, grey, grey));
				pictures.Add(Path.Combine(dir, "grey" + grey + ".jpg"));
				picture.Save((string)pictures[pictures.Count - 1], System.Drawing.Imaging.ImageFormat.Jpeg);
			}
			Assert.InRange(BitmapProcessor.Blend(pictures, BlendMode.Maximum).GetPixel(4, 4).G, 195, 205);
			// The alpha of a difference ramps between its thresholds.
			Assert.Equal(127, BitmapProcessor.FractionToAlpha(0.4f));
		}

		[Fact]
		public void StrobeProgressAdvancesFrameByFrame()
		{
			// The background (median) pass reports 0.2 to 0.5 over its frames: one step per event, whatever the frame numbers.
			VideoProcessor processor = new VideoProcessor();
			System.Collections.Generic.List<string> steps = new System.Collections.Generic.List<string>();
			processor.StatusChanged = (sender, e) => steps.Add(e.Message + " " + Math.Round(e.Progress, 3));
			processor.FileName = WriteVideo();
			processor.EventCollection = new EventCollection();
			processor.EventCollection.FrameCount = 25;
			processor.EventCollection.Duration = 1;
			processor.EventCollection.AddEventsSpread(3);
			processor.Deinterlace = VideoDeinterlace.None;
			Assert.NotNull(processor.CreateStrobeV2());
			Assert.Equal(new[] { "Extracting frame 0 0.2", "Extracting frame 12 0.3", "Extracting frame 24 0.4", "Determining background... 0.5" }, steps.GetRange(1, 4));
			// A stop while the background is worked out from the frames ends the strobe with nothing.
			processor.StrobeBackgroundMode = StrobeBackgroundMode.Automatic;
			processor.StatusChanged = (sender, e) => { if (e.Message.StartsWith("Determining reference image")) e.State = ProcessingState.Canceled; };
			Assert.Null(processor.CreateStrobeV2());
		}
	}
}
