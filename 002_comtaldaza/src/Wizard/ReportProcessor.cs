/*
 * Turns an analysis document into an HTML report. A caller sets Template, Layout and Style to
 * existing files and then calls Generate. Generate copies stylesheets and images, builds an
 * intermediate XML report from the template and the analysis, and can save that report. It then
 * transforms the report with the Layout stylesheet into OutputHtml, and finally points the page's
 * stylesheet link at Style's file name and sets its title. Each step sends text through
 * StatusChanged, and status from the intermediate report is forwarded with that report as sender.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.IO;
using System.Diagnostics;
using com.taldaza.Common;

namespace com.taldaza.Wizard
{
	public class ReportProcessor
	{
		/// <summary>
		/// This is a public delegate field rather than an event. The constructor adds an empty
		/// handler, so SetStatus can invoke it without a null check as long as nobody sets the
		/// field to null.
		/// </summary>
		public StatusChangedEventHandler StatusChanged;
		
		private string			template  = "";
		public string Template
		{
			get
			{
				return template;
			}
			set
			{
				template = value;
			}
		}
		
		private string			layout = "";
		public string Layout
		{
			get
			{
				return layout;
			}
			set
			{
				layout = value;
			}
		}

		private string			style = "";
		public string Style
		{
			get
			{
				return style;
			}
			set
			{
				style = value;
			}
		}
		
		/// <summary>
		/// This file manager is shared with the intermediate report in GenerateReport, and its
		/// folder receives the copied supporting files.
		/// </summary>
		private FileManager		fm = new FileManager();
		public FileManager FileManager
		{
			get
			{
				return fm;
			}
			set
			{
				fm = value;
			}
		}

		private string			outputXml = "";
		public string OutputXml
		{
			get
			{
				return outputXml;
			}
			set
			{
				outputXml = value;
			}
		}
		
		private string			outputHtml = "";
		public string OutputHtml
		{
			get
			{
				return outputHtml;
			}
			set
			{
				outputHtml = value;
			}
		}

		private XmlDocAnalysis	xmlAnalysis;
		public XmlDocAnalysis XmlAnalysis
		{
			get
			{
				return xmlAnalysis;
			}
			set
			{
				xmlAnalysis = value;
			}
		}
		
		private XmlDocReport	xmlReport;

		private bool			recreateimages = false;
		public bool RecreateImages
		{
			get
			{
				return recreateimages;
			}
			set
			{
				recreateimages = value;
			}
		}

		public ReportProcessor(XmlDocAnalysis xmlAnalysis)
		{
			InitializeReportProcessor();
			XmlAnalysis = xmlAnalysis;
		}

		private void InitializeReportProcessor()
		{
			// These are relative names, resolved against the process's current directory when the
			// output files are written.
			OutputHtml	= "_dortebex.wizard.report.html";
			OutputXml	= "_dortebex.wizard.intermediate.report.xml";
			StatusChanged += new StatusChangedEventHandler(StatusChangedEvent);
			SetStatus("Ready");
		}

		public void Generate()
		{
			// All three inputs are checked before anything is copied or written, so a missing file
			// fails without side effects.
			if (!File.Exists(Template)) throw new ApplicationException( String.Format("Report Template {0} does not exist", Template));
			if (!File.Exists(Layout))	throw new ApplicationException( String.Format("Report Layout {0} does not exist", Layout));
			if (!File.Exists(Style))	throw new ApplicationException( String.Format("Report Style {0} does not exist", Style));

			int start = Environment.TickCount;

			string requestedDirectory = fm.GetFullPath(UriBase.Xslt);
			CopySupportingFiles(requestedDirectory);
			// Both the XSLT folder and its images subfolder must exist, because only failures on
			// single files are caught.
			CopySupportingFiles(fm.Combine(requestedDirectory, "images"));

			GenerateReport();

			// The time is a TickCount difference in milliseconds: a start at 10000 and a finish at
			// 12500 report 2500.
			SetStatus(string.Format("Generated report in {0} milliseconds", Environment.TickCount - start));
		}

		/// <summary>
		/// Copies css, gif, jpg and png files from the folder into the file manager's folder (the
		/// analysis's), where the output HTML is written with relative links; a file that fails to
		/// copy is traced and skipped.
		/// </summary>
		private void CopySupportingFiles(string directory)
		{

			SetStatus("Copying supporting files");
			bool overwrite = true;
			DirectoryInfo dir = new DirectoryInfo(directory);
			foreach (FileSystemInfo fsi in dir.GetFileSystemInfos())
			{
				// only copy css gif jpg png
				string ext = fsi.Extension.ToLower();
				if ((ext.Equals(".css") | (ext.Equals(".gif")) | ext.Equals(".jpg") | ext.Equals(".png")))
				{
					try
					{
						FileInfo sourcefile = new FileInfo(fsi.FullName);
						string targetfile = fm.GetFullPath(fsi.Name);
						sourcefile.CopyTo(targetfile, overwrite);
						// Normal attributes clear any read-only flag on the copy, so the next run
						// can overwrite it.
						File.SetAttributes(targetfile, FileAttributes.Normal);
						File.SetCreationTime(targetfile, DateTime.Now);
					}
					catch (Exception e)
					{
						Global.Trace(e);
					}
				}
			}
		}

		private void GenerateReport()
		{
			SetStatus("Generating report");
			xmlReport = new XmlDocReport(Template);
			xmlReport.RecreateImages = RecreateImages;
			xmlReport.FileManager = this.FileManager;
			xmlReport.XmlAnalysis = xmlAnalysis;
			xmlReport.StatusChanged += new StatusChangedEventHandler(ReportStatusChangedEvent);
			xmlReport.Generate();
			SetStatus("Processing intermediate report");
			// The intermediate XML is saved only when the ReportSaveXML setting parses as true;
			// Transform works from the in-memory report either way.
			if (Parser.ToBoolean(Global.GetAppSetting("ReportSaveXML")))
			{
				xmlReport.SaveAs(OutputXml);
			}
			Transform();
			FinalizeHtml();
		}

		private void Transform()
		{
			SetStatus("Determining layout for final output");

			// Stream to output
			XmlTextWriter writerOut = new XmlTextWriter(OutputHtml, null);
			writerOut.Formatting = Formatting.Indented;

			// Get transform
			XslTransform xslLayout = new XslTransform();
			xslLayout.Load(Layout);

			// Perform transformation and write output to file
			SetStatus("Formatting report for final output");
			// The report is parsed again from its XML text into an XPathDocument for the
			// transform.
			XPathDocument document = new XPathDocument(new StringReader(xmlReport.InnerXml));				
			xslLayout.Transform(document, null, writerOut, null);
			writerOut.Close();
			writerOut = null;
			xslLayout = null;
			document = null;

		}

		private void FinalizeHtml()
		{
			SetStatus("Applying stylesheet");
			// The output is loaded back as XML, which works because an XmlTextWriter wrote it.
			XmlDoc xml = new XmlDoc(OutputHtml);

			// Modify stylesheet link
			XmlElement xeLink = xml.SelectSingleElement(@"//link[@rel='stylesheet']");
			if (!(null == xeLink))
			{
				// Only the file name is kept, so the browser looks for the stylesheet beside the
				// HTML file.
				xeLink.SetAttribute("href", new FileInfo(Style).Name);
			}

			// set page title
			XmlElement xeTitle = xml.SelectSingleElement(@"//title");
			if (!(null == xeTitle))
			{
				// The title carries the current year.
				xeTitle.InnerText = String.Format(@"DORTEBEX/Wizard Report - {0} (C) Evtalin Dynamics Inc.", System.DateTime.Now.Year);
			}
			xml.Save();
			xml = null;
		}

		private void SetStatus(string status)
		{
			StatusArgs args = new StatusArgs();
			args.Message = status;
			StatusChanged(this, args);
		}

		private void ReportStatusChangedEvent(object sender, StatusArgs e)
		{
			// The original sender is passed on, so listeners see the intermediate report as the
			// source of its own messages.
			StatusChanged(sender, e);
		}

		private void StatusChangedEvent(object sender, StatusArgs e)
		{
		}

	}
}
