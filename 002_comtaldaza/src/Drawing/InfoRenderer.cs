/*
 * Draws the 3D view's text overlay and owns the overlay charts: one timeline, plus one
 * ClueRenderer for each clue under the current element. Setting XmlElement rebuilds both. Render
 * always draws the F2 hint and the frame rate, but draws the alpha text, timeline and clue charts
 * only while visible.
 */
using System;
using System.Drawing;
using System.Xml;
using System.Xml.XPath;
using System.Collections;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace com.taldaza.Drawing
{
	public class InfoRenderer : IRenderObject, IDisposable
	{
		private const string fontName = "Arial";
		private const int fontSize = 10;
		private Device device = null;
		private Microsoft.DirectX.Direct3D.Font outputFont = null;
		DrawTextFormat textFormat = (DrawTextFormat)0;
		Color textColor = Color.FromArgb(255, 200, 128, 64);		// Orange
		int x, y, width, height;
		bool visible = true;
		XmlElement xmlElement = null;
		TimelineRenderer tr = null;
		ArrayList clueRenderers = new ArrayList();

		/// <summary>
		/// Constructor for the InfoRenderer class with a device to use.
		/// </summary>
		public InfoRenderer(Device device) {
			Device = device;
			textColor = com.taldaza.Common.ColorManager.FromString(com.taldaza.Wizard.Global.GetAppSetting("RendererTextColor"));
		}

		public bool Visible
		{
			set
			{
				visible = value;
			}
			get
			{
				return visible;
			}
		}

		public Device Device
		{
			set
			{
				device = value;
				outputFont = new Microsoft.DirectX.Direct3D.Font(device, new System.Drawing.Font(fontName, fontSize, FontStyle.Regular));
			}
			get
			{
				return device;
			}
		}


		public XmlElement XmlElement
		{
			set
			{
				xmlElement = value;
				Refresh();
			}
			get
			{
				return xmlElement;
			}
		}

		/// <summary>
		/// Initializes renderers to use.
		/// </summary>
		private void Refresh()
		{
			RefreshAlphaRenderer();
			RefreshClueRenderers();
		}

		private void RefreshAlphaRenderer()
		{
			// A new timeline renderer is created on every element change.
			tr = new TimelineRenderer(device);
			tr.XmlElement = XmlElement;
		}

		private void RefreshClueRenderers()
		{
			// For an event element, the clue renderers from the previous element are kept.
			if (xmlElement.LocalName == "event") {
				return;
			}
			clueRenderers = new ArrayList();
			string XPath = "descendant-or-self::p:clue";
			XPathNodeIterator xpni;
			xpni = com.taldaza.Common.XmlProcessor.GetXPathNodeIterator(this.XmlElement, XPath);
			// Charts are stacked downward from 0.98 in clip space; with the default height of 0.36
			// and a separation of 0.01, their bottom edges land at 0.61, 0.24, -0.13 and so on.
			float Y = 0.98f;
			float separation = 0.01f;
			while(xpni.MoveNext()) {
				XmlElement xeClue = (XmlElement)((IHasXmlNode)xpni.Current).GetNode();
				ClueRenderer cr = new ClueRenderer(device);
				Y -= cr.Height+separation;
				// Y is set before XmlElement so that the plot is built at its stacked position
				// when the buffers are created.
				cr.Y = Y;
				cr.XmlElement = xeClue;
				clueRenderers.Add(cr);
			}
		}
		/// <summary>
		/// Renders the text of the 3D Tool
		/// </summary>
		public void Render()
		{
			string s = visible ? @"F2 - Hide Info.." : @"F2 - Show Info...";
			RenderText(s, GetRectangle(0));
			RenderFramesPerSecond();
			if (visible) {
				RenderAlpha();
				RenderClues();
			}
		}

		private void RenderFramesPerSecond() {
			string s = String.Format(
				"Refreshrate {0} fps", 
				com.taldaza.Wizard.Global.Timer.FramesPerSecond.ToString("F1"));
			RenderText(s, GetRectangle(1));
		}

		private void RenderAlpha() {
			RenderText(com.taldaza.Wizard.Global.Alpha.ToString(), GetRectangle(2));
			if (tr == null) {
				return;
			}
			tr.Render();
		}

		private void RenderClues() {
			if (clueRenderers == null) {
				return;
			}
			for (int i=0; i<clueRenderers.Count; i++) {
				ClueRenderer cr = (ClueRenderer)clueRenderers[i];
				cr.Render();
			}
		}

		private void RenderText(string s, Rectangle rect) {
			outputFont.DrawText(null, s, rect, textFormat, textColor);
		}

		private Rectangle GetRectangle(int line) {
			// Text rows are 16 pixels tall and start 5 pixels from the top left: row 0 holds the
			// F2 hint, row 1 the frame rate and row 2 the alpha value at y=37.
			x = 5;
			y = 5+line*16;
			width = 300;
			height = 16;
			return new Rectangle(new Point(x, y), new Size(width, height));
		}

		public void Dispose() {
			// Only the font is released here.
			outputFont.Dispose();
		}
	}
}
