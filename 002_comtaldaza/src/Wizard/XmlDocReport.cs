/*
 * Fills a report XML document with data drawn from a separate analysis document (XmlAnalysis) in
 * eleven passes. Generate walks the whole tree once per pass, and Process runs each r: element's
 * handler only in that element's pass, so data flows forward. Pass 5 collects r:param values into
 * hashParameters. Pass 6 draws charts, reads norms from those values and stores each lineplot
 * series in hashDataProcessors. Pass 7 grabs video frames at those series' extremes. Generated
 * images are saved through the FileManager while their relative paths go into the XML, and
 * SetStatus reports progress and reads back a state that can cancel the walk.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using com.taldaza.Common;

namespace com.taldaza.Wizard
{
	/// <summary>
	/// Summary description for XmlDocReport.
	/// </summary>
	public class XmlDocReport: XmlDoc
	{
		/// <summary>
		/// Scratch XPath string shared by several handlers; each one overwrites it before use, so
		/// it carries nothing between calls.
		/// </summary>
		private string xpath = "";
		/// <summary>
		/// Running or Canceled; SetStatus copies it from each StatusArgs, and every Process call
		/// checks it first.
		/// </summary>
		private ProcessingState state;
		private XmlDocAnalysis xmlAnalysis;
		/// <summary>
		/// Maps r:lineplot ids to their DataProcessor; ProcessChartElement fills it in pass 6 and
		/// ProcessFrame reads it in pass 7.
		/// </summary>
		private Hashtable hashDataProcessors = new Hashtable();
		/// <summary>
		/// Maps r:param ids to float values; pass 5 fills it, and r:param refs and chart norm
		/// lookups in pass 6 read it.
		/// </summary>
		private Hashtable hashParameters = new Hashtable();

		/// <summary>
		/// Turns relative report paths into full paths; images are saved at the full path while the
		/// relative path is written into the XML.
		/// </summary>
		private FileManager fm;
		/// <summary>
		/// When false, strobe and frame JPEGs that already exist from the kinematics pass are
		/// reused instead of being regenerated.
		/// </summary>
		private bool recreateimages = false;


		/// <summary>
		/// Status changed event handler for this class
		/// </summary>
		public StatusChangedEventHandler StatusChanged;


		#region Constructors
		public XmlDocReport(string filename): base(filename)
		{
			fm = new FileManager(FileManager.TemporaryDirectory);
			// Subscribing a no-op handler keeps StatusChanged non-null after construction, so
			// SetStatus and the forwarding handler can invoke it without a null check.
			StatusChanged += new StatusChangedEventHandler(StatusChangedEvent); 
		}
		#endregion

		#region Properties
		public XmlDocAnalysis XmlAnalysis
		{ 
			get{return xmlAnalysis;}
			set{xmlAnalysis = value;}
		}
		public FileManager FileManager
		{
			get {return fm;}
			set {fm = value;}			
		}
		public bool RecreateImages
		{
			get {return recreateimages;}
			set {recreateimages = value;}			
		}

		#endregion

		#region Methods
		/// <summary>
		/// There are 11 iterations in this processing
		/// </summary>
		private int iterations = 11;
		/// <summary>
		/// Current pass, 0 to 10; Process dispatches on it and SetStatus derives progress from it.
		/// </summary>
		private int iteration = 0;

		/// <summary>
		/// Implement the ability to cancel.
		/// </summary>
		public void Generate()
		{
			// Resetting to Running clears a cancel left over from an earlier run.
			state = ProcessingState.Running;
			iteration = 0;
			// Each pass walks the whole tree from the root; after a cancel the remaining passes
			// still start, but Process returns at once.
			while (iteration < this.iterations)
			{
				Process(this.DocumentElement, this.iteration);
				iteration++;
			}
		}

		/// <summary>
		/// Might need to process the xml in a few passes.
		/// </summary>
		/// <param name="node"></param>
		private void Process(XmlNode node, int iteration)
		{
			// Checked per node, so a cancel raised by SetStatus inside one handler stops the walk
			// at the next node visited.
			if (state == ProcessingState.Canceled)
			{
				return;
			}
			try
			{
				// Each element type runs in exactly one pass, so earlier passes produce what later
				// ones read: parameters (5) before charts (6), charts before frames (7), and
				// protocols (4) before the table of contents (10). Kinematics and protocols share
				// pass 4.
				switch(node.Name)
				{
					case "r:image":
						if (iteration == 0) 
						{
							ProcessImage((XmlElement)node);
						}
						break;
					case "r:strobe":
						if (iteration == 1) 
						{
							ProcessStrobe((XmlElement)node);
						}
						break;
					case "r:video":
						if (iteration.Equals(2)) 
						{
							ProcessVideo((XmlElement)node);
						}
						break;
					case "r:option":
						if (iteration.Equals(3)) 
						{
							ProcessOption((XmlElement)node);
						}
						break;
					case "r:kinematics":
						if (iteration.Equals(4)) 
						{
							this.ProcessKinematics((XmlElement)node);
						}
						break;
					case "r:protocol":
						if (iteration == 4) 
						{
							ProcessProtocol((XmlElement)node);
						}
						break;
					case "r:param":
						if (iteration == 5) 
						{
							ProcessParameter((XmlElement)node);
						}
						break;
					case "r:chart":
						if (iteration == 6) 
						{
							ProcessChart((XmlElement)node);
						}
						break;
					case "r:frame":
						if (iteration == 7) 
						{
							ProcessFrame((XmlElement)node);
						}
						break;
					case "r:stats":
						if (iteration == 8) 
						{
							ProcessStats((XmlElement)node);
						}
						break;
					case "r:stats-summary":
						if (iteration == 9) 
						{
							ProcessStatsSummary((XmlElement)node);
						}
						break;
					case "r:toc":
						if (iteration == 10) 
						{
							ProcessTableOfContents((XmlElement)node);
						}
						break;
				}

				// Children are visited after the node's own handler, so content a handler appends
				// or imports is walked in the same pass.
				if (node.HasChildNodes) 
				{
					node = node.FirstChild;
					while (node != null)
					{
						Process(node, iteration);	
						node = node.NextSibling;
					}
				}				
			}
			catch(Exception ex)
			{
				// An exception also skips this node's children for the current pass; the parent's
				// loop goes on with the next sibling.
				Global.Trace(ex);
			}
		}
		
		private void ProcessOption(XmlElement xmlOption)
		{
			// Overwrites value only when the app setting named by key is non-empty; otherwise the
			// document's own value stays.
			string key = xmlOption.GetAttribute("key");
			if(Global.GetAppSetting(key) != "") 
			{
				xmlOption.SetAttribute("value", Global.GetAppSetting(key));
			}
		}
		
		/// <summary>
		///  2005.06.22 - This tag is now an include
		/// </summary>
		/// <param name="xmlProtocol"></param>
		private void ProcessProtocol(XmlElement xmlProtocol)
		{
			try
			{
				string strID = xmlProtocol.GetAttribute("ref");
				xpath = string.Format("//p:protocol[@id='{0}']",strID);
				XmlElement xmlChild = XmlAnalysis.SelectSingleElement(xpath);
				// Without a match, RemoveAll drops the children and the attributes, then ref is
				// restored and missing and reason are set; the table of contents copies missing in
				// pass 10.
				if(xmlChild == null)
				{
					xmlProtocol.RemoveAll();
					xmlProtocol.SetAttribute("ref",strID);
					xmlProtocol.SetAttribute("missing","true");
					xmlProtocol.SetAttribute("reason","No matching protocol in analysis");					
				}
				else
				{
					xmlProtocol.SetAttribute("url", xmlChild.GetAttribute("url"));
					
					XmlElement inputElement = CreateElement("p:input"); 
					XmlElement otherElement = CreateElement("p:other"); 
					// Selects the direct children of the matching analysis protocol.
					xpath = "//p:protocol[@id='" + strID + "']/*";
					XPathNodeIterator xni = XmlProcessor.GetXPathNodeIterator(this.XmlAnalysis, xpath);
					while(xni.MoveNext())
					{
						XmlNode xmlChildProtocolNode = ((System.Xml.IHasXmlNode)xni.Current).GetNode();
						// Local names starting with input- go into p:input, and every other child
						// except a nested p:protocol goes into p:other. ImportNode copies each one
						// into this document, because nodes owned by the analysis document cannot
						// be appended here.
						if (xmlChildProtocolNode.LocalName.StartsWith("input-")) 
						{
							XmlNode importedChildNode = ImportNode(xmlChildProtocolNode,true);
							inputElement.AppendChild(importedChildNode);
						}
						else if (xmlChildProtocolNode.Name != "p:protocol") 
						{
							XmlNode importedChildNode = ImportNode(xmlChildProtocolNode,true);
							otherElement.AppendChild(importedChildNode);						
						}
					}
					// Prepending input first and then other leaves p:other as the first child,
					// followed by p:input, then the original children.
					xmlProtocol.PrependChild(inputElement);
					xmlProtocol.PrependChild(otherElement);					
				}
			}
			catch (Exception ex)
			{
				Global.Trace(ex);
			}
		}
		
		/// <summary>
		/// Create the chart tiff that will be included in the report.
		/// </summary>
		/// <param name="xmlChart">The root element of the chart document fragment.</param>
		private void ProcessChart(XmlElement xmlChart)
		{
			double xMin = 0;
			double xMax = 0;
			const string xmlImagesPath = "images";
			// Relative path in the report, resolved by the file manager (the analysis's folder).
			if (!Directory.Exists(fm.GetFullPath(xmlImagesPath))) 
			{
				Directory.CreateDirectory(fm.GetFullPath(xmlImagesPath));
			}
			// For example, ref knee gives images/chart.knee.png; the relative path goes into src
			// and the full path is used for saving.
			string imgpath = Path.Combine(xmlImagesPath, "chart." + xmlChart.GetAttribute("ref") + ".png");
			SetStatus("Creating " + imgpath);
			int initialWidth = int.Parse(xmlChart.GetAttribute("width"));
			int initialHeight = int.Parse(xmlChart.GetAttribute("height"));
			XmlElement img = CreateElement("r:image");
			img.SetAttribute("src", imgpath);
			img.SetAttribute("height", initialHeight.ToString());
			img.SetAttribute("width", initialWidth.ToString());
			// Appended before the loop below, so the loop also visits this r:image;
			// ProcessChartElement returns 1 for it, which makes xMax at least 1.
			xmlChart.AppendChild(img);

			scpl.Bitmap.PlotSurface2D plot = new scpl.Bitmap.PlotSurface2D( initialWidth , initialHeight );
			plot.Clear();  
			if (xmlChart.HasChildNodes)
			{
				for (XmlElement xmlChartElement = (XmlElement)xmlChart.FirstChild; xmlChartElement != null; xmlChartElement = (XmlElement)xmlChartElement.NextSibling)
				{
					double xDataValue = this.ProcessChartElement(plot, xmlChartElement);
					// A lineplot whose last sample is at 2.5 s returns 2.8, so the x axis ends at
					// 2.8 unless another element ends later.
					xMax = Math.Max(xMax, xDataValue);
				}
			}

			double[] xValues = {xMin, xMax} ;
			// Norm lines span exactly this x range, so they cross the whole chart.
			ProcessChartNorms(plot, xmlChart, xValues);
			
			// Final Formatting	
			plot.XAxis1.GridDetail = scpl.Axis.GridType.Fine;
			plot.XAxis1.Label = "Time [s]";
			plot.XAxis1.WorldMin = xMin;
			plot.XAxis1.WorldMax = xMax;
			
			plot.YAxis1.GridDetail = scpl.Axis.GridType.Fine;
			// Widens the y range by 5 units at each end.
			plot.YAxis1.WorldMin -= 5;
			plot.YAxis1.WorldMax += 5;
			plot.Padding = 1;
			
			plot.Refresh();
			plot.Bitmap.Save(fm.GetFullPath(imgpath), System.Drawing.Imaging.ImageFormat.Png);
		}

		/// <summary>
		/// Takes the data from one chart element (of potentially many) and puts it onto the plot.
		/// </summary>
		/// <param name="xmlChartElement">Whatever kind of plot needs to be put onto the chart.</param>
		private double ProcessChartElement(scpl.Bitmap.PlotSurface2D plot, XmlElement xmlChartElement)
		{			
			string id = xmlChartElement.GetAttribute("id");
			Global.Trace("Analyzing chart element " + id);
			// Elements other than r:lineplot contribute this default of 1 to the x range.
			double maxTime = 1;
			if (xmlChartElement.Name.Equals("r:lineplot"))
			{
				string refProtocol = xmlChartElement.GetAttribute("ref");
				string parameter = xmlChartElement.GetAttribute("parameter");
				string p1 = xmlChartElement.GetAttribute("p1");
				string p2 = xmlChartElement.GetAttribute("p2");
				string p3 = xmlChartElement.GetAttribute("p3");
				string p4 = xmlChartElement.GetAttribute("p4");
				string lookat = xmlChartElement.GetAttribute("lookat");
				string pred = xmlChartElement.GetAttribute("norm");
				Global.Trace("Surmised attributes");

				xpath = string.Format("//p:dortebex3d[@id='{0}']",refProtocol);
				XmlElement dortebex3d = XmlAnalysis.SelectSingleElement(xpath);
				Kinematics kinematics = Kinematics.GetKinematics(dortebex3d);
				Global.Trace("Created kinematics object");

				float[] data = null;
				// parameter Angle or Angular Velocity chooses the series. An empty norm attribute
				// selects the four-point form with a lookat point, and a non-empty one selects the
				// form that takes the norm. Any other parameter leaves data null.
				if (parameter.Equals("Angle") & pred.Equals(""))
				{
					data = kinematics.GetSegmentAngles(p1, p2, p3, p4, new Point3f(lookat));
				}
				if (parameter.Equals("Angle") & !pred.Equals(""))
				{
					data = kinematics.GetSegmentAngles(p1, p2, pred, lookat);
				}
				if (parameter.Equals("Angular Velocity") & pred.Equals(""))
				{
					data = kinematics.GetSegmentAngularVelocities(p1, p2, p3, p4, new Point3f(lookat));
				}
				if (parameter.Equals("Angular Velocity") & !pred.Equals(""))
				{
					data = kinematics.GetSegmentAngularVelocities(p1, p2, pred, lookat);
				}
				Global.Trace("Calculated specified data");

				// Last time sample plus 0.3, so 2.5 s gives 2.8; ProcessChart takes the largest of
				// these as the x maximum.
				maxTime = kinematics.Time[kinematics.Time.Length - 1] + 0.3;
				scpl.LinePlot linePlot = new scpl.LinePlot( new scpl.ArrayAdapter(kinematics.Time, data) );
				linePlot.Color = System.Drawing.Color.FromName(xmlChartElement.GetAttribute("color"));
				plot.Add( linePlot );
				Global.Trace("Added lineplots");

				DataProcessor dataProcessor = new DataProcessor(data, kinematics.Time);
				dataProcessor.Name = id;
				// Registered under the lineplot id for ProcessFrame; Hashtable.Add throws if the
				// id is already present, and Process then traces the exception.
				hashDataProcessors.Add(id, dataProcessor);

				// The mean local maxima and minima are drawn as horizontal lines in the series
				// colour, from time 0 to the last sample.
				float[] timeRange = {0, kinematics.Time[kinematics.Time.Length - 1]};
				float meanMaxima = Statistics.MeanLocalMaxima(dataProcessor.Data);
				float meanMinima = Statistics.MeanLocalMinima(dataProcessor.Data);
				float[] maximaValues = {meanMaxima, meanMaxima};
				float[] minimaValues = {meanMinima, meanMinima};

				scpl.LinePlot maximaPlot = new scpl.LinePlot( new scpl.ArrayAdapter(timeRange, maximaValues) );
				maximaPlot.Color = linePlot.Color;
				plot.Add( maximaPlot );
				scpl.LinePlot minimaPlot = new scpl.LinePlot( new scpl.ArrayAdapter(timeRange, minimaValues) );
				minimaPlot.Color = linePlot.Color;
				plot.Add( minimaPlot );
			}
			Global.Trace("Finished processing chart element " + id);
			return maxTime;
		}

		/// <summary>
		/// If a p:chart parameter element has norms assigned (and found) then this will create those
		///  horizontal lines on the charts.
		/// </summary>
		/// <param name="plot"></param>
		/// <param name="xmlNorm"></param>
		private void ProcessChartNorms(scpl.Bitmap.PlotSurface2D plot, XmlElement xmlNorm, double[] xValues)
		{
			string[] extrema = {"min","max"};

			for(int a=0;a<extrema.Length;a++)
			{
				// Keys come from r:param ids; for example, ref knee looks up knee.min.norm and
				// knee.max.norm, and a missing key just skips that line.
				string strMinMaxNorm = xmlNorm.GetAttribute("ref") + "." + extrema[a] + ".norm";
				Global.Trace("Processing chart norm " + strMinMaxNorm);
				if (!hashParameters.ContainsKey(strMinMaxNorm))
				{
					continue;
				}
				// The unboxing cast matches because ProcessParameter stores float values.
				float fltMinMaxNorm =  (float)hashParameters[strMinMaxNorm];
				double[] yValues = {fltMinMaxNorm, fltMinMaxNorm};
				scpl.LinePlot minMaxNorm = new scpl.LinePlot( new scpl.ArrayAdapter(xValues, yValues) );

				int a1 = 60;
				int width = 5;
				// Alpha 60 of 255 makes the 5-pixel green band mostly transparent over the data
				// lines.
				minMaxNorm.Pen = new System.Drawing.Pen(System.Drawing.Color.FromArgb(a1 , System.Drawing.Color.Green), width);
				plot.Add( minMaxNorm );
				Global.Trace("Finished processing chart norm " + strMinMaxNorm);
			}
		}

		private void ProcessStats(XmlElement xmlStatistics)
		{
		}

		private void ProcessStatsSummary(XmlElement xmlStatsSummary)
		{
		}

		private void ProcessImage(XmlElement xmlImage)
		{
			// look for the actual image
			string refImage = xmlImage.GetAttribute("ref");
			this.SetStatus(string.Format("Processing image {0}",refImage));
			string picturePath = string.Format("//p:picture[@id='{0}']",refImage);
			// Copies the value of the analysis p:picture whose id equals ref into src; without a
			// match, src is left as it is.
			XmlElement picture = XmlAnalysis.SelectSingleElement(picturePath);
			if (picture != null) 
			{
				string src = picture.GetAttribute("value");
				xmlImage.SetAttribute("src",src);
			}
			Global.Trace(string.Format("Processed image {0}",refImage));
		}

		private void ProcessStrobe(XmlElement xmlStrobe)
		{
			string refStrobe = xmlStrobe.GetAttribute("ref");
			this.SetStatus(string.Format("Processing strobe {0}",refStrobe));
			string dortebex3dPath = string.Format("//p:dortebex3d[@id='{0}']",refStrobe);
			XmlElement dortebex3d = XmlAnalysis.SelectSingleElement(dortebex3dPath);
			VideoProcessor vp = new VideoProcessor();
			// The video comes from the first p:view child of the referenced p:dortebex3d, resolved
			// to a full path by the file manager.
			vp.FileName = fm.GetFileInfo(XmlProcessor.SelectSingleElement(dortebex3d, "child::p:view")).FullName;
			int width = Parser.ToInt32(xmlStrobe.GetAttribute("width"));
			int height = Parser.ToInt32(xmlStrobe.GetAttribute("height"));
			vp.OutputSize = new System.Drawing.Size(width,height);
			// Progress from the video processor is re-raised on this report's StatusChanged; these
			// events bypass SetStatus, so a state set on them is not read back.
			vp.StatusChanged += new StatusChangedEventHandler(VideoProcessorStatusChangedEvent);

			System.Drawing.Bitmap theImage = vp.CreateStrobeV1(dortebex3d);
			// For example, Run1.3d becomes Run1.strobe.jpg; that relative name is stored in value,
			// and the file is saved at its full path.
			string strJpgFilename = refStrobe.Replace(".3d",".strobe.jpg");
			BitmapProcessor.SaveAs(theImage , fm.GetFullPath(strJpgFilename) , vp.OutputSize ,75);
			xmlStrobe.SetAttribute("value",strJpgFilename );
			Global.Trace(string.Format("Processed image {0}",refStrobe ));
		}

		private void VideoProcessorStatusChangedEvent(object sender, StatusArgs e) 
		{
			StatusChanged(sender, e);
		}

		private void ProcessVideo(XmlElement xmlVideo)
		{
			string refVideo = xmlVideo.GetAttribute("ref");
			this.SetStatus(string.Format("Processing video {0}",refVideo));
			string videoPath = string.Format("//p:video[@id='{0}']",refVideo);
			XmlElement xe = XmlAnalysis.SelectSingleElement(videoPath);
			// With no matching p:video, xe is null and Process traces the resulting exception.
			string filename = xe.GetAttribute("value");
			xmlVideo.SetAttribute("src",filename);

			Global.Trace(string.Format("Finished processing video {0}",refVideo));
		}

		/// <summary>
		/// Uses the XML source information to determine the frame number to display.
		/// In addition, it sets the time attribute, so that if the time is needed
		/// by the user of this tag that they can use that.
		/// </summary>
		/// <param name="xmlFrame"></param>
		private void ProcessFrame(XmlElement xmlFrame)
		{
			string dortebex3dID = xmlFrame.GetAttribute("dortebex3d");
			string lineplot = xmlFrame.GetAttribute("lineplot");
			string stat = xmlFrame.GetAttribute("stat");
			this.SetStatus(string.Format("Determining {0} frame of video {1}",stat,lineplot));
			int width = int.Parse(xmlFrame.GetAttribute("width"));
			int height = int.Parse(xmlFrame.GetAttribute("height"));

			// Video path is derived from the dortebex3d id, for example "Run1.3d" gives
			// "run1.cam1.avi", relative to the file manager's folder (the analysis's).
			string viewNameXml = fm.GetFullPath(dortebex3dID.ToLower().Replace(".3d",".cam1.avi"));
			const string imagesPath = "images";
			if (!Directory.Exists(fm.GetFullPath(imagesPath))) 
			{
				Directory.CreateDirectory(fm.GetFullPath(imagesPath));
			}

			string viewNameJpg = Path.Combine(imagesPath, "frame." + lineplot + "." +stat.ToLower() +".jpg");
			
			// Needs both the video file and a DataProcessor registered under lineplot in pass 6;
			// otherwise no attributes or image are added.
			if (File.Exists(viewNameXml) & this.hashDataProcessors.ContainsKey(lineplot))
			{
				// Find the frame.
				DataProcessor data = (DataProcessor)hashDataProcessors[lineplot];
				float time;
				// Only the exact string Min selects the minimum; any other stat, including an
				// empty one, uses the maximum.
				if(stat.Equals("Min")) 
				{
					time = data.GlobalMinimumTime();
					xmlFrame.SetAttribute("minimum", data.GlobalMinimum().ToString("F2"));
				}
				else
				{
					time = data.GlobalMaximumTime();
					xmlFrame.SetAttribute("maximum", data.GlobalMaximum().ToString("F2"));
				}
				// Seconds to three decimals; the same time picks the video frame below.
				xmlFrame.SetAttribute("time", time.ToString("F3"));


				VideoProcessor vp = new VideoProcessor();
				System.Drawing.Bitmap viewFrame = vp.GetDeinterlacedFrame(viewNameXml, time, new System.Drawing.Size(width, height)); 
				viewFrame.Save(fm.GetFullPath(viewNameJpg) , System.Drawing.Imaging.ImageFormat.Jpeg);

				XmlElement xeImage = CreateElement("r:image");
				xeImage.SetAttribute("src",viewNameJpg );
				xeImage.SetAttribute("width",width.ToString() );
				xeImage.SetAttribute("height",height.ToString() );
				// The image is appended to the frame's parent; since pass 0 is over, ProcessImage
				// never touches it.
				xmlFrame.ParentNode.AppendChild(xeImage);
			}

			Global.Trace(string.Format("Finished processing frame {0}",dortebex3dID));
		}

		/// <summary>
		/// Create the dictionary of parameters.
		/// You really don't want to do this in the stream XSLT format
		/// because the xasl:key's aren't dynamic.
		/// </summary>
		/// <param name="xmlParameter"></param>
		private void ProcessParameter(XmlElement xmlParameter)
		{
			string strParameterName = xmlParameter.GetAttribute("id");
			string strParameterRef = xmlParameter.GetAttribute("ref");
			SetStatus("Processing parameter " + strParameterName + strParameterRef);
			string strParameterValue = xmlParameter.GetAttribute("value");
			
			// A param with both id and value defines a float; float.Parse throws on a non-numeric
			// value, and Process traces it.
			if (!strParameterName.Equals("") & !strParameterValue.Equals("")) 
			{
				// Add this one: this is when you specify a value for your own paramname.
				float fltParameterValue = float.Parse(strParameterValue);
				AddHashParameter(strParameterName,fltParameterValue);
			}
			
			// A ref resolves only to a parameter defined earlier in document order, since every
			// r:param is handled in this same pass; the value is written with ToString.
			if (!strParameterRef.Equals("") && hashParameters.Contains(strParameterRef))
			{
				object obj = hashParameters[strParameterRef];
				SetValue(xmlParameter, obj);
			}
		}
		
		/// <summary>
		/// Add or replace the value in the hash.  If the key is null then 
		/// an exception is thrown.
		/// </summary>
		/// <param name="key"></param>
		/// <param name="param"></param>
		private void AddHashParameter(object key, object param)
		{
			// A later definition of the same id replaces the earlier one instead of throwing as
			// Hashtable.Add would.
			if (hashParameters.ContainsKey(key)) 
			{
				hashParameters.Remove(key);
			}
			hashParameters.Add(key,param);
		}
		private void ProcessTableOfContents(XmlElement xml)
		{
			SetStatus("Processing table of contents");
			// Lists every r:protocol in the report in document order; missing is empty for
			// protocols that were found, because GetAttribute returns an empty string for an
			// absent attribute.
			XPathNodeIterator xpni = XmlProcessor.GetXPathNodeIterator(this, "//r:protocol");
			while(xpni.MoveNext())
			{
				XmlElement xmlProtocol = (XmlElement)((System.Xml.IHasXmlNode)xpni.Current).GetNode();
				XmlElement xmlTocEntry = CreateElement("r:toc-entry");
				xmlTocEntry.SetAttribute("ref",xmlProtocol.GetAttribute("ref"));
				xmlTocEntry.SetAttribute("name",xmlProtocol.GetAttribute("name"));
				xmlTocEntry.SetAttribute("missing",xmlProtocol.GetAttribute("missing"));
				xml.AppendChild(xmlTocEntry);
			}
			Global.Trace("Finished processing table of contents");
		}

		private void ProcessKinematics(XmlElement elem)
		{
			SetStatus("Processing kinematics");
			int width = Parser.ToInt32(elem.GetAttribute("width"));
			int height = Parser.ToInt32(elem.GetAttribute("height"));
			
			XmlElement embeddedAnalysis = XmlAnalysis.DocumentElement;
			// Imports the whole analysis document under this element, so the p:dortebex3d searches
			// below only see the copy.
			elem.AppendChild(this.ImportNode(embeddedAnalysis, true));

			XPathNodeIterator xpni3d = XmlProcessor.GetXPathNodeIterator(elem,"descendant::p:dortebex3d");
			while(xpni3d.MoveNext())
			{
				XmlElement xe3d = XmlProcessor.GetCurrentElement(xpni3d);
				FileInfo file3d = fm.GetFileInfo(xe3d);
				// Events are keyed by frame number, so they are iterated in ascending frame order
				// and a repeated frame keeps its first event.
				SortedList slEvents = new SortedList();
				// Find out how many events there are.
				XPathNodeIterator xpniEvents = XmlProcessor.GetXPathNodeIterator(xe3d,"descendant::p:event");
				while(xpniEvents.MoveNext())
				{
					XmlElement xeEvent = XmlProcessor.GetCurrentElement(xpniEvents);
					Event e = new Event(xeEvent);
					// Eliminate duplicate events.
					if (!slEvents.ContainsKey(e.Frame)) 
					{
						slEvents.Add(e.Frame, e);
					}
				}
				if (slEvents.Count == 0) 
				{
					// Skips only this p:dortebex3d element; later ones are still processed.
					continue;
				}

				XPathNodeIterator xpni = XmlProcessor.GetXPathNodeIterator(xe3d,"descendant::p:view");
				while(xpni.MoveNext())
				{
					XmlElement xmlView = XmlProcessor.GetCurrentElement(xpni);
					// Each view gets its strobe image first, then one JPEG per event frame.
					ProcessKinematicsStrobe(xmlView, width, height);
					FileInfo fi = fm.GetFileInfo(xmlView);
					IDictionaryEnumerator ide = slEvents.GetEnumerator();
					while (ide.MoveNext())
					{
						Event e = (Event)ide.Value;
						e.Refresh();
						int frame = e.Frame;
						double time = e.Time;
						// ChangeExtension replaces the video extension, so run1.cam1.avi with
						// frame 120 gives run1.cam1.frame120.jpg next to the video.
						string strFileJpg = Path.ChangeExtension(fi.FullName, string.Format(".frame{0}.jpg",frame));
						
						// Only create the frame if it doesn't already exist.
						if(!File.Exists(strFileJpg) || RecreateImages) 
						{
							VideoProcessor vp = new VideoProcessor();
							System.Drawing.Bitmap img = vp.GetDeinterlacedFrame(fi.FullName, time, new System.Drawing.Size(width, height));
							BitmapProcessor.SaveAs(img, strFileJpg);
						}
						// A clone of the event is appended to the view and given the JPEG path, so
						// each frame image is listed under its view.
						XmlElement frameElement = (XmlElement)e.XmlElement.Clone();
						xmlView.AppendChild(frameElement);
						fm.SetFileName(frameElement,"jpeg",strFileJpg);
					}
				}
				XPathNodeIterator xpniv = XmlProcessor.GetXPathNodeIterator(xe3d,"descendant::p:clue");
				while(xpniv.MoveNext())
				{
					XmlElement clueElement = XmlProcessor.GetCurrentElement(xpniv);
					Clue clue = new Clue(clueElement);
					IDictionaryEnumerator ide = slEvents.GetEnumerator();
					while (ide.MoveNext())
					{
						Event e = (Event)ide.Value;
						e.Refresh();
						string eventPath = string.Format("descendant::p:event[@frame='{0}']", e.Frame);
						// Reuses an event for this frame already under the clue, or appends a
						// clone, then overwrites its value with the clue's value for that event.
						XmlElement eventElement = XmlProcessor.SelectSingleElement(clueElement, eventPath);
						if(eventElement==null) 
						{
							eventElement = (XmlElement)e.XmlElement.Clone();
							clueElement.AppendChild(eventElement);
						}
						eventElement.SetAttribute("value",clue.GetValueSI(e).ToString());
					}
				}				
			}
			Global.Trace("Finished processing kinematics");
		}
		
		private void ProcessKinematicsStrobe(XmlElement xmlView, int width, int height)
		{
			SetStatus("Processing view...");
			FileInfo fi = fm.GetFileInfo(xmlView);
			// For example, run1.cam1.avi gives run1.cam1.strobe.jpg.
			string strFileJpg = Path.ChangeExtension(fi.FullName, ".strobe.jpg");
			if(!File.Exists(strFileJpg) || RecreateImages) 
			{

				VideoProcessor vp = new VideoProcessor();
				vp.FileName = fi.FullName;
				vp.OutputSize = new System.Drawing.Size(width,height);
				vp.StatusChanged += new StatusChangedEventHandler(this.VideoProcessorStatusChangedEvent);
				System.Drawing.Bitmap img = vp.CreateStrobeV1(xmlView);
				BitmapProcessor.SaveAs(img, strFileJpg, new System.Drawing.Size(width, height));
			}
			fm.SetFileName(xmlView,"jpeg",strFileJpg);
			Global.Trace("Processed view...");
		}
		#endregion
		
		#region Events
		private void SetStatus(string status)
		{
			StatusArgs e = new StatusArgs();
			e.Message = status;
			// Progress is the current pass over the last pass index: pass 0 gives 0, pass 5 gives
			// 0.5 and pass 10 gives 1.
			e.Progress = ((float)iteration) / ((float)(iterations - 1));
			StatusChanged(this, e);
			// A handler can set Canceled on the args to stop the remaining processing.
			state = e.State;
		}
		#endregion
		/// <summary>
		/// Every overload ends by writing the value attribute; this one uses the object's ToString.
		/// </summary>
		private void SetValue(XmlElement element, object param) 	
		{
			SetValue(element, param.ToString());
		}
		/// <summary>
		/// A zero value writes nothing and leaves any existing value in place.
		/// </summary>
		private void SetValue(XmlElement element, float param, string format) 	
		{
			if (param != 0) 
			{
				SetValue(element, param.ToString(format));
			}
		}
		private void SetValue(XmlElement element, string value) 	
		{
			element.SetAttribute("value", value);
		}
		private void StatusChangedEvent(object sender, StatusArgs e) 	
		{
		}
	}
}
