using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using com.taldaza.Common;
using com.taldaza.Wizard;

namespace com.taldaza.Drawing
{
	public class RenderCanvas : com.taldaza.Wizard.Controls.Panel
	{
		private RenderEngine engine;
		private XmlElement xmlElement;
		private volatile bool running = false;
		private IAsyncResult loop;

		public RenderCanvas()
		{
			try {
				BackColor = ColorManager.FromString(Global.GetAppSetting("RendererBackgroundColor"));
			} catch {
			}
		}
		~RenderCanvas() {
			StopRendering();
		}

		public void AddToScene(Kinematics kin) {
			try {
				InitializeEngine();
				engine.UpdateStickFigure(kin);
			} catch (Exception e) {
				Global.Trace(e);
			}
		}

		public bool IsRendering {
			get {
				return running;
			}
		}
		public RenderEngine Engine {
			get {
				return engine;
			}
		}
		public XmlElement XmlElement
		{
			get
			{
				return xmlElement;
			}
			set
			{
				xmlElement = value;
				if (value == null) {
					return;
				}
				InitializeEngine();
				// Scenes are built only from elements inside an dortebex3d root; others leave the
				// engine unchanged.
				XmlElement xeRoot = XmlProcessor.SelectSingleElement(value, "ancestor-or-self::p:dortebex3d");
				if (xeRoot == null) {
					return;
				}
				try {
					engine.UpdateStickFigure(Kinematics.GetKinematics(xeRoot));
					engine.InfoRenderer.XmlElement = value;
					switch (value.Name) {
						case @"p:clue":
							// A clue shows the trace of the point named in its p1 attribute.
							engine.StickFigure.ShowTrace(value.GetAttribute(@"p1"), true);
							break;
						case @"p:dortebex3d":
							engine.StickFigure.ShowTraces(false);
							break;
					}
				} catch (Exception e) {
					Global.Trace(e);
				}
			}
		}

		public void StartRendering()
		{
			Global.Trace(this, "Starting renderer");
			RunRenderLoopDelegate d =  new RunRenderLoopDelegate(RunRenderLoop);
			// The loop runs on a thread pool thread through BeginInvoke, so it never blocks the
			// caller.
			loop = d.BeginInvoke(null, d);
		}

		private void RunRenderLoop() {
			InitializeEngine();
			running = true;
			// The loop ends when running is cleared by Escape, resize, disposal or finalization.
			// The loop runs off the window's thread, so it leaves the window's messages to that
			// thread (Mono's X11 windowing hangs when two threads pump them).
			while(running) {
				engine.RenderFrame();
			}
			StopRendering();
		}
		public void StopRendering() {
			if (running) {
				Global.Trace(this, "Stopping renderer");
				running = false;
			}
		}
		public void InitializeEngine() {
			if (engine == null) {
				engine = new RenderEngine(this);
			}
		}

		public override string ToString()
		{
			return "3D Rendering Canvas";
		}
		public void EvaluateKeyEvent(KeyEventArgs e) {
			try {
				switch(e.KeyCode) {
					case Keys.Escape:	
						StopRendering();
						break;
					case Keys.F2:				// Display Info
						Engine.ShowInfo = !Engine.ShowInfo;
						break;
				}
			} catch (Exception ex) {
				Global.Trace(ex);
			}
		}

		private void InitializeComponent()
		{
			this.BackColor = System.Drawing.Color.Black;
			this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
		}

		protected override void OnResize(System.EventArgs e)
		{
			// Rendering is stopped around the base resize and then started again, so the loop
			// restarts after the size changes; the old loop ends first, so only one renders.
			if (IsRendering) {
				StopRendering();
				loop.AsyncWaitHandle.WaitOne();
				base.OnResize(e);
				StartRendering();
			} else {
				base.OnResize(e);
			}
		}

		protected override void Dispose(bool disposing)
		{
			StopRendering();
			base.Dispose(disposing);
		}
	}
}
