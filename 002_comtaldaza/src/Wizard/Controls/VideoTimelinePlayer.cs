/*
 * Plays an XML element as video in a black panel, with an AlphaSlider docked below to track and
 * set the position. Setting XmlElement hands the element to the slider and starts playback with a
 * default stylesheet. Each Play call disposes the slider's previous TimeLine, then creates and
 * starts a new one that the slider keeps. Graph notification messages, slider changes and resizes
 * all end in RefreshControls. Disposing unhooks the global alpha handler and disposes the
 * timeline.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using com.taldaza.Common;

namespace com.taldaza.Wizard.Controls
{
	public class VideoTimelinePlayer : com.taldaza.Wizard.Controls.BaseControl, com.taldaza.Wizard.Controls.IControlXml
	{
		/// <summary>
		/// WndProc routes messages with this number to the timeline instead of the base handler.
		/// </summary>
		private const int WM_GRAPHNOTIFY = 0x8001;			// graph notification message

		private System.Xml.XmlElement xmlElement;			// the current xml element

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panelvideo;
		private com.taldaza.Wizard.Controls.AlphaSlider alphaslider;
		private System.ComponentModel.IContainer components = null;
		private string filter = "";
	
		public VideoTimelinePlayer()
		{
			InitializeComponent();
			Global.Alpha.AlphaChanged += new AlphaChangedEventHandler(OnAlphaChanged);
		}

		#region IControlXml Members

		public XmlElement XmlElement
		{
			get{ return xmlElement; }
			// Assigning loads at once, so a null value reaches the slider while Play returns
			// early.
			set { xmlElement = value; LoadFromXml();	}
		}

		public void LoadFromXml()
		{
			alphaslider.XmlElement = XmlElement;
			Play(XmlElement);
		}

		public void SaveToXml()
		{ }
		#endregion

		public string Filter
		{
			get {return filter;}
			set {filter = value;}
		}

		public bool ShowVelocity
		{
			set{alphaslider.ShowVelocity = value;}
			get{return alphaslider.ShowVelocity;}
		}

		public void Play(XmlElement elem)
		{
			if(elem==null)return;
			// The video-only stylesheet from the timelines location is the default, passed on to
			// the two-argument overload.
			string xslt = Global.FileManager.GetFullPath(UriBase.Timelines,"Timeline-VideoOnly.xslt");
			Play(elem,xslt);
		}

		public void Play(XmlElement elem,string xslt)
		{
			if(elem==null)return;

			//update cursor
			this.Cursor = Cursors.WaitCursor;

			UpdateMeta(elem);
			// The slider's frame count changes only when this value parses above zero; otherwise
			// it keeps its previous count (100 from the designer).
			int actualframes = Parser.ToInt32(elem.GetAttribute("actualframes"));
			if(actualframes>0)
				alphaslider.FrameCount = actualframes;

			//play the video
			if(alphaslider.TimeLine!=null) alphaslider.TimeLine.Dispose();
			alphaslider.TimeLine = new com.taldaza.Common.TimeLine();
			alphaslider.TimeLine.Play(panelvideo,elem,xslt);

			RefreshControls();
			//update cursor
			this.Cursor = Cursors.Default;
		}

		public void Play(string xtl)
		{
			//update cursor
			this.Cursor = Cursors.WaitCursor;

			// Like the element overload, the old timeline is disposed before it is replaced, so
			// the slider is left holding only the newly started one.
			if(alphaslider.TimeLine!=null) alphaslider.TimeLine.Dispose();
			alphaslider.TimeLine = new com.taldaza.Common.TimeLine();
			alphaslider.TimeLine.Play(panelvideo,xtl);

			RefreshControls();
			//update cursor
			this.Cursor = Cursors.Default;
		}

		// update meta data for TimeLine..  e.g. Video Data.
		private void UpdateMeta(XmlElement elem)
		{
			if(elem==null)return;
			// The axis includes elem itself, so a p:view root is refreshed as well as any p:view
			// below it, before the timeline reads the element.
			XPathNodeIterator iter = XmlProcessor.GetXPathNodeIterator(elem,"descendant-or-self::p:view");
			while(iter.MoveNext())
			{
				XmlElement xe = (XmlElement)((IHasXmlNode)iter.Current).GetNode();
				View view = new View(xe);
				view.Refresh();
			}
		}

		//called when time is changing or when size changes..  
		//all it does is resizes the graph.
		private void RefreshControls()
		{
			//update slider
			alphaslider.Refresh();
			//update the time-line

			if(alphaslider.TimeLine==null)return;

			// The video is resized to the panel only while playing.
			if(alphaslider.TimeLine.IsPlaying)
			{
				alphaslider.TimeLine.Resize(this.panelvideo.Width,this.panelvideo.Height);
			}
		}

		//EC Events.  All we are interested in is when the video gets done playing..
		protected override void WndProc(ref Message m)
		{
			if( m.Msg == WM_GRAPHNOTIFY )
			{
				if(alphaslider.TimeLine!=null)
				{
					alphaslider.TimeLine.OnGraphNotify();
					RefreshControls();

				}

				// Returning keeps graph messages from base.WndProc even when no timeline exists.
				return;
			}
			base.WndProc(ref m);
		}
        
		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				// A new delegate for the same method and target compares equal, so this removes
				// the handler added in the constructor.
				Global.Alpha.AlphaChanged -= new AlphaChangedEventHandler(OnAlphaChanged);
				if(alphaslider.TimeLine!=null) alphaslider.TimeLine.Dispose();

				if( components != null )
					components.Dispose();
			}

			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.alphaslider = new com.taldaza.Wizard.Controls.AlphaSlider();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panelvideo = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// alphaslider
			// 
			this.alphaslider.Alpha = null;
			this.alphaslider.ColorEvents = System.Drawing.Color.Yellow;
			this.alphaslider.ColorTicks = System.Drawing.Color.Gray;
			this.alphaslider.ColorValue = System.Drawing.Color.Red;
			this.alphaslider.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.alphaslider.Fraction = 0;
			this.alphaslider.FrameCount = 100;
			this.alphaslider.IsDirty = false;
			this.alphaslider.Location = new System.Drawing.Point(4, 4);
			this.alphaslider.Name = "alphaslider";
			this.alphaslider.Size = new System.Drawing.Size(496, 56);
			this.alphaslider.TabIndex = 0;
			this.alphaslider.TimeLine = null;
			this.alphaslider.HelpTopic = null;
			this.alphaslider.Value = 0;
			this.alphaslider.ShowVelocity = false;
			this.alphaslider.XmlElement = null;
			// 
			// panel1
			// 
			this.panel1.AutoScroll = true;
			this.panel1.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panel1.Controls.Add(this.alphaslider);
			this.panel1.DockPadding.All = 4;
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 336);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(504, 64);
			this.panel1.TabIndex = 2;
			// 
			// panelvideo
			// 
			this.panelvideo.AutoScroll = true;
			this.panelvideo.BackColor = System.Drawing.Color.Black;
			this.panelvideo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelvideo.Location = new System.Drawing.Point(0, 0);
			this.panelvideo.Name = "panelvideo";
			this.panelvideo.Size = new System.Drawing.Size(504, 336);
			this.panelvideo.TabIndex = 3;
			// 
			// VideoPlayer
			// 
			this.Controls.Add(this.panelvideo);
			this.Controls.Add(this.panel1);
			this.Name = "VideoPlayer";
			this.Size = new System.Drawing.Size(504, 400);
			this.Resize += new System.EventHandler(this.VideoPlayer_Resize);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Dragging the slider pauses playback and seeks to the slider's Fraction.
		/// </summary>
		private void OnAlphaChanged(object sender,AlphaEventArgs e)
		{
			if(alphaslider.TimeLine==null)return;
			// Pausing before the seek leaves the video stopped at the slider's fraction.
			alphaslider.TimeLine.Pause();
			alphaslider.TimeLine.CurrentRelativePosition= alphaslider.Fraction;
			
			RefreshControls();
		}

		private void VideoPlayer_Resize(object sender, System.EventArgs e)
		{
			RefreshControls();
		}
	}
}
