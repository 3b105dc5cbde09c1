using System;
using System.Xml;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using com.taldaza.Wizard.Controls;
using com.taldaza.Wizard;

namespace com.taldaza.Drawing
{
	/// <summary>
	/// Simple generic control use to chart data.
	/// </summary>
	public class ChartSimple : BaseControl, IControlXml
	{
		XmlElement xmlClue;
		com.taldaza.Wizard.Clue clue;
		Chart plot;

		bool showinfo = true;
		bool showevents = false;

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Creates a ChartSimple control.
		/// </summary>
		public ChartSimple()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Creates a ChartSimple control and reads data from an XmlElement.
		/// </summary>
		/// <param name="xmlClue">Xml node on the xml document to read data from.</param>
		public ChartSimple(XmlElement xmlClue)
		{
			InitializeComponent();
			this.XmlElement = xmlClue;
		}

		/// <summary>
		/// Creates a chart control using a clue element.
		/// </summary>
		/// <param name="clue">Clue object containing series data.</param>
		public ChartSimple(com.taldaza.Wizard.Clue clue)
		{
			InitializeComponent();
			// This constructor does not call Refresh, so the caller must refresh before anything
			// is drawn.
			this.clue = clue;
		}

		/// <summary>
		/// Gets/Sets the clue with data to plot.
		/// </summary>
		public com.taldaza.Wizard.Clue Clue
		{
			get{return clue;}
			// Setting the clue does not redraw the chart. Callers must call Refresh.
			set{ clue = value;}
		}

		public XmlElement XmlElement
		{
			get {return this.xmlClue;}
			set
			{ 
				this.xmlClue = value;
				// Setting null keeps the previous clue and chart.
				if(value == null)return;
				// The clue is rebuilt from the element, replacing any clue given directly.
				clue = new Clue(value);
				this.Refresh();
			}
		}

		public void LoadFromXml(){}
		public void SaveToXml(){}

		string filter = "";
		/// <summary>
		/// Filters available clues in content.
		/// </summary>
		public string Filter
		{
			get{return filter;}
			set{filter = value;}
		}

		/// <summary>
		/// Gets/sets whether to show information of the chart, e.g. title and
		/// labels.
		/// </summary>
		public bool ShowInfo
		{
			get{return showinfo;}
			set{showinfo = value;}
		}

		/// <summary>
		/// Gets/sets whether to show events.
		/// </summary>
		public bool ShowEvents
		{
			get{return showevents;}
			set{showevents = value;}
		}

		/// <summary>
		/// Refreshes the chart.
		/// </summary>
		public override void Refresh()
		{
			this.plot.Clear();
			try
			{
				// If no clue is set this throws, and the catch only traces it, leaving an empty
				// chart.
				scpl.LinePlot lp = clue.GetLinePlotSI();
				plot.Add(lp);

				if(this.ShowEvents)
				{
					scpl.PointPlot pp = clue.GetPointPlotSI();
					plot.Add(pp);
				}
				// When ShowInfo is false the title and time label are left as they were, but the Y
				// label is still set.
				if(ShowInfo)
				{
					plot.Title = clue.Title;
					plot.XAxis1.Label = "Time [seconds]";
				}
				plot.YAxis1.Label = clue.Label;
				plot.PlotBackColor = Color.Beige;
				plot.XAxis1.GridDetail = scpl.Axis.GridType.Both;
				plot.YAxis1.GridDetail = scpl.Axis.GridType.Both;
			}
			catch(System.Exception ex)
			{
				Global.Trace(ex);
			}
			this.plot.Refresh();
			// The chart is repainted before the base control refresh, so a failed plot still
			// clears the old drawing.
			base.Refresh();
		}
		#region Designer Generated Code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		private void InitializeComponent()
		{
			this.plot = new Chart();
			this.SuspendLayout();
			// 
			// plot
			// 
			this.plot.AllowSelection = true;
			this.plot.Dock = System.Windows.Forms.DockStyle.Fill;
			this.plot.HorizontalEdgeLegendPlacement = scpl.Legend.Placement.Inside;
			this.plot.LegendBorderStyle = scpl.Legend.BorderType.Shadow;
			this.plot.LegendXOffset = 10F;
			this.plot.LegendYOffset = 1F;
			this.plot.Location = new System.Drawing.Point(1, 1);
			this.plot.Name = "plot";
			this.plot.Padding = 10;
			this.plot.PlotBackColor = System.Drawing.Color.White;
			this.plot.ShowLegend = false;
			this.plot.Size = new System.Drawing.Size(158, 118);
			this.plot.TabIndex = 0;
			this.plot.Title = "";
			this.plot.TitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
			this.plot.VerticalEdgeLegendPlacement = scpl.Legend.Placement.Outside;
			this.plot.XAxis1 = null;
			this.plot.XAxis2 = null;
			this.plot.YAxis1 = null;
			this.plot.YAxis2 = null;
			// 
			// ChartSimple
			// 
			this.Controls.Add(this.plot);
			this.DockPadding.All = 1;
			this.Name = "ChartSimple";
			this.Size = new System.Drawing.Size(160, 120);
			this.ResumeLayout(false);

		}
	}
}
