/*
 * Validates one XML file against two schemas whose paths come from app settings, and lists the
 * findings. ValidationCallBack adds a red row for each error or warning, counts it and raises the
 * error flag. The read loop in ValidateXml checks that flag after each Read, lists the node the
 * reader is on (and an element's attributes), then clears the flag. Schema loading uses the same
 * callback, so schema problems are listed and counted too. A summary row with the total count
 * closes the list, and the whole pass runs from the Load handler.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using System.Xml;
using System.Xml.Schema;

namespace com.taldaza.Wizard.Forms
{
	public class FormValidateXml : com.taldaza.Wizard.Forms.FormStandard
	{	
		/// <summary>
		/// Set by ValidationCallBack, and read and cleared once per node by the loop in
		/// ValidateXml.
		/// </summary>
		private bool error;
		/// <summary>
		/// Every callback adds one, warnings included, because severity is never checked.
		/// </summary>
		private int errorCount=0;
		private com.taldaza.Wizard.Controls.ListView listFindings;
		string filename;
		private XmlReader vr;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormValidateXml(string filename)
		{
			//
			// Required for Windows Form Designer support
			//
			this.filename	= filename;
			
			InitializeComponent();
			InitializeControls();

			this.Text		= this.Text + " -  " + new FileInfo(filename).Name;
		}

		private void InitializeControls()
		{
			listFindings.AllowColumnReorder	= true;
			listFindings.FullRowSelect		= true;

			listFindings.Columns.Add("Type",   120, HorizontalAlignment.Left);
			// A width of -2 makes this column size itself to its header text.
			listFindings.Columns.Add("Line",    -2, HorizontalAlignment.Left);
			listFindings.Columns.Add("Pos",		-2, HorizontalAlignment.Left);
			listFindings.Columns.Add("Message", -2, HorizontalAlignment.Left);
		}

		private void ValidateXml(string filename)
		{

			XmlSchema myschema = ReadAndCompileSchema(Global.FileManager.GetFullPathFromAppSetting("UriSchemaProtocol"));
			XmlSchema myschema2 = ReadAndCompileSchema(Global.FileManager.GetFullPathFromAppSetting("UriSchemaReport"));
			XmlTextReader tr = new XmlTextReader(filename);

			// Create the validating reader with both schemas.
			XmlReaderSettings settings = new XmlReaderSettings();
			// With no resolver, external references in the document are not fetched.
			settings.XmlResolver = null;
			settings.Schemas.Add(myschema);
			settings.Schemas.Add(myschema2);
			settings.ValidationType = ValidationType.Schema;
			// Warnings are reported as well and arrive at the same callback as errors.
			settings.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;
			settings.ValidationEventHandler += new ValidationEventHandler (ValidationCallBack);
			vr = XmlReader.Create(tr, settings);

			// Parse the file and list the nodes at which errors were reported.
			while (vr.Read())
			{
				// The flag reflects callbacks raised while the reader moved onto this node, so the
				// rows printed here follow the finding rows they belong to.
				if (error)
				{
					PrintTypeInfo(vr);

					if (vr.NodeType == XmlNodeType.Element)
					{

						// This walk leaves the reader on an attribute; the next Read then
						// continues from the element's following node.
						while(vr.MoveToNextAttribute())
						{
							PrintTypeInfo(vr);
						}
					}
				} 
				error = false;
			}
			vr.Close();
			tr.Close();

			ListViewItem item		= new ListViewItem("Summary");
			item.ImageIndex			= Global.IconFactory.GetGeneralImageIndex("summary");
			item.SubItems.Add("");
			item.SubItems.Add("");
			item.SubItems.Add("Total number of errors found: " + errorCount);
			listFindings.Items.Add(item);
		}

		public void PrintTypeInfo(XmlReader vr)
		{
			// Whitespace nodes are skipped; the row shows the node type and name, with line and
			// position left blank.
			if (vr.NodeType != XmlNodeType.Whitespace)
			{
				ListViewItem item		= new ListViewItem(vr.NodeType.ToString());
				item.ImageIndex			= Global.IconFactory.GetGeneralImageIndex(vr.NodeType.ToString());
				item.SubItems.Add("");
				item.SubItems.Add("");
				item.SubItems.Add(vr.Name);
				listFindings.Items.Add(item);
			}
		}

		private XmlSchema ReadAndCompileSchema(string fileName)
		{

			XmlTextReader tr = new XmlTextReader(fileName, new NameTable());

			// Read the schema.
			XmlSchema myXmlSchema = XmlSchema.Read(tr, new ValidationEventHandler(ValidationCallBack));

			tr.Close();

			// Compile the schema.
			myXmlSchema.Compile(new ValidationEventHandler(ValidationCallBack));
    
			return myXmlSchema;
		}

		private void ValidationCallBack(object sender, ValidationEventArgs args)
		{
			ListViewItem item		= new ListViewItem(args.Severity.ToString());
			item.ImageIndex			= Global.IconFactory.GetGeneralImageIndex(args.Severity.ToString());
			item.SubItems.Add(args.Exception.LineNumber.ToString());
			item.SubItems.Add(args.Exception.LinePosition.ToString());
			item.SubItems.Add(args.Message);
			listFindings.Items.Add(item);

			// Four cells are coloured: the item text at index 0 plus the three sub items added
			// above.
			for (int i=0; i<4; i++)
			{
				item.SubItems[i].ForeColor	= Color.Red;
			}

			errorCount	+= 1;
			error		= true;
		}

		#region Windows Form Designer generated code
		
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

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormValidateXml));
			this.listFindings = new com.taldaza.Wizard.Controls.ListView();
			this.SuspendLayout();
			// 
			// cmdClose
			// 
			this.cmdClose.Name = "cmdClose";
			// 
			// cmdHelp
			// 
			this.cmdHelp.Name = "cmdHelp";
			// 
			// lblProductTitle
			// 
			this.lblProductTitle.Name = "lblProductTitle";
			// 
			// listFindings
			// 
			this.listFindings.AllowColumnReorder = true;
			this.listFindings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.listFindings.FullRowSelect = true;
			this.listFindings.HideSelection = false;
			this.listFindings.Location = new System.Drawing.Point(0, 0);
			this.listFindings.MultiSelect = false;
			this.listFindings.Name = "listFindings";
			this.listFindings.Size = new System.Drawing.Size(792, 528);
			this.listFindings.TabIndex = 2;
			this.listFindings.View = System.Windows.Forms.View.Details;
			// 
			// FormValidateXml
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(792, 566);
			this.Controls.Add(this.listFindings);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Location = new System.Drawing.Point(20, 20);
			this.Name = "FormValidateXml";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Template Validation";
			this.Load += new EventHandler(this.FormValidateXml_Load);

			this.Controls.SetChildIndex(lblProductTitle, 0);
			this.Controls.SetChildIndex(listFindings, 0);
			this.Controls.SetChildIndex(cmdClose, 0);
			this.Controls.SetChildIndex(cmdHelp, 0);
			this.ResumeLayout(false);
		}
		#endregion

		#region Event Handlers

		private void FormValidateXml_Load(object sender, System.EventArgs e)
		{
			Cursor	= Cursors.WaitCursor;

			// Runs during Load, so the list exists and fills before the form is shown, with a wait
			// cursor in the meantime.
			ValidateXml(filename);

			Cursor	= Cursors.Default;
		}

		#endregion
	}
}
