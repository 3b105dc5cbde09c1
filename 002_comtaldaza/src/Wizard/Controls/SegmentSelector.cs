/*
 * Lets the user pick a segment by name and see its From and To points in two PointSelector lists,
 * all bound to an element under a p:dortebex3d node. Segment names come from that node's p:segment
 * children or, when there are none, from the Kinematics derived for the node. Choosing a segment
 * looks up its from and to points in the same source and selects them, and the Flip link swaps
 * them. Segment and point changes both leave through NotifyPropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace com.taldaza.Wizard.Controls
{
	/// <summary>
	/// Summary description for SegmentSelector.
	/// </summary>
	public class SegmentSelector : com.taldaza.Wizard.Controls.BaseControl,IControlXml
	{   
		#region instance variables
		private System.Xml.XmlElement xmlElement = null;
		private System.Xml.XmlElement xmlDortebex3d = null;
		/// <summary>
		/// Set only when the segment names were taken from kinematics; SegmentSelectedIndexChanged
		/// reads it when no p:segment of the chosen name exists.
		/// </summary>
		private Kinematics kin = null;

		private LinkLabel urlFlip;
		private com.taldaza.Wizard.Controls.EditDropDownList eSegment;
		private com.taldaza.Wizard.Controls.PointSelector ePoint1;
		private com.taldaza.Wizard.Controls.PointSelector ePoint2;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        
		private string filter="";
		#endregion

		#region constructors
		/// <summary>
		/// Both constructors wire the segment and point change handlers.
		/// </summary>
		public SegmentSelector()
		{
			InitializeComponent();
			InitializeSegmentSelector();
		}

		private void InitializeSegmentSelector()
		{
			eSegment.ddlValue.SelectedIndexChanged += new System.EventHandler(this.SegmentSelectedIndexChanged);
			ePoint1.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnPointChanged);
			ePoint2.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnPointChanged);
		}

		public SegmentSelector(XmlElement elem)
		{
			InitializeComponent();
			XmlElement = elem;
			// Wired after loading, so the selection made while loading does not run
			// SegmentSelectedIndexChanged, and From and To keep the element's own attributes.
			InitializeSegmentSelector();
		}
		#endregion

		#region properties
		public System.Xml.XmlElement XmlElement
		{
			get 
			{
				return xmlElement;
			}
			set
			{
				xmlElement = value;
				LoadFromXml();
			}		
		}
		#endregion

		#region methods
		public void LoadFromXml()
		{
			eSegment.ddlValue.Items.Clear();
			if (XmlElement == null)
				return;

			// Both point lists are refilled from the same element before the From and To values
			// below are chosen from them.
			ePoint1.XmlElement = XmlElement;
			ePoint2.XmlElement = XmlElement;

			// Expects the element to sit directly under p:dortebex3d.
			xmlDortebex3d   = (System.Xml.XmlElement) xmlElement.ParentNode;
			System.Xml.XPath.XPathNodeIterator it;
			it = com.taldaza.Common.XmlProcessor.GetXPathNodeIterator(xmlDortebex3d, "child::p:segment");
			while (it.MoveNext())
			{ 
				System.Xml.XmlElement childElement = (System.Xml.XmlElement) ((System.Xml.IHasXmlNode)it.Current).GetNode();
				string name = childElement.GetAttribute("name");
				eSegment.ddlValue.Items.Add(name);
			}

			if (it.Count == 0)
			{
				//Attempt to derive a segment list from the kinematics list
				kin = Kinematics.GetKinematics(xmlDortebex3d);
				for (int i=0; i<kin.SegmentCount; i++)
				{
					string name = kin.Segments[i].Name; 
					eSegment.ddlValue.Items.Add(name);
				}
			}

			// Only a p:segment element preselects itself: for example name="S1" from="A" to="B"
			// selects S1, then A and B, each only if it is present in its list.
			if (xmlElement.Name.Equals("p:segment"))
			{
				//Set the segment to the element attribute
				if (eSegment.ddlValue.Items.Contains(xmlElement.GetAttribute("name")))
					eSegment.ddlValue.SelectedItem = xmlElement.GetAttribute("name");
				this.From = xmlElement.GetAttribute("from");
				this.To = xmlElement.GetAttribute("to");
			}
		}

		public void SaveToXml()
		{
		}

		public string Filter
		{
			get
			{
				return filter;
			}
			set
			{
				filter = value;
			}
		}

		#endregion

		#region event handlers
		public string Description
		{
			get {return eSegment.Description;}
			set {eSegment.Description = value;}
		}

		public string From
		{
			get {return ePoint1.Value;}
			set {ePoint1.Value = value;}
		}

		public string To
		{
			get {return ePoint2.Value;}
			set {ePoint2.Value = value;}
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing ){
				if(components != null){
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.urlFlip = new LinkLabel();
			this.eSegment = new com.taldaza.Wizard.Controls.EditDropDownList();
			this.ePoint1 = new com.taldaza.Wizard.Controls.PointSelector();
			this.ePoint2 = new com.taldaza.Wizard.Controls.PointSelector();
			this.SuspendLayout();
			// 
			// urlFlip
			// 
			this.urlFlip.Anchor = (System.Windows.Forms.AnchorStyles) (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.urlFlip.Location = new System.Drawing.Point(176, 80);
			this.urlFlip.Name = "urlFlip";
			this.urlFlip.Size = new System.Drawing.Size(24, 16);
			this.urlFlip.TabIndex = 3;
			this.urlFlip.TabStop = true;
			this.urlFlip.Text = "Flip";
			this.urlFlip.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.urlFlip.ToolTip = "Click to flip the direction of the vector (switch \"From\" and \"To\" points)";
			this.urlFlip.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.urlFlip_LinkClicked);
			// 
			// eSegment
			// 
			this.eSegment.Anchor = (System.Windows.Forms.AnchorStyles) (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.eSegment.Description = "Name";
			this.eSegment.IsDirty = false;
			this.eSegment.Location = new System.Drawing.Point(0, 0);
			this.eSegment.Name = "eSegment";
			this.eSegment.Size = new System.Drawing.Size(208, 40);
			this.eSegment.TabIndex = 0;
			this.eSegment.HelpTopic = null;
			this.eSegment.Value = "";
			// 
			// ePoint1
			// 
			this.ePoint1.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.ePoint1.Description = "From";
			this.ePoint1.Filter = "";
			this.ePoint1.IsDirty = false;
			this.ePoint1.Location = new System.Drawing.Point(0, 40);
			this.ePoint1.Name = "ePoint1";
			this.ePoint1.Value = "";
			this.ePoint1.Size = new System.Drawing.Size(208, 40);
			this.ePoint1.TabIndex = 1;
			this.ePoint1.HelpTopic = null;
			this.ePoint1.Value = "";
			this.ePoint1.XmlElement = null;
			// 
			// ePoint2
			// 
			this.ePoint2.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.ePoint2.Description = "To";
			this.ePoint2.Filter = "";
			this.ePoint2.IsDirty = false;
			this.ePoint2.Location = new System.Drawing.Point(0, 80);
			this.ePoint2.Name = "ePoint2";
			this.ePoint2.Value = "";
			this.ePoint2.Size = new System.Drawing.Size(208, 40);
			this.ePoint2.TabIndex = 2;
			this.ePoint2.HelpTopic = null;
			this.ePoint2.Value = "";
			this.ePoint2.XmlElement = null;
			// 
			// SegmentSelector
			// 
			this.Controls.Add(this.urlFlip);
			this.Controls.Add(this.ePoint1);
			this.Controls.Add(this.eSegment);
			this.Controls.Add(this.ePoint2);
			this.Name = "SegmentSelector";
			this.Size = new System.Drawing.Size(208, 120);
			this.ResumeLayout(false);

		}
		#endregion

		private void urlFlip_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Swaps through a temporary: From A and To B become From B and To A. Each resulting
			// selection change fires the point selector's event, which OnPointChanged relays.
			string old = this.From;
			this.From = this.To;
			this.To = old;
		}

		private void SegmentSelectedIndexChanged(object sender, System.EventArgs e)
		{  
			//Get Description
			string desc = eSegment.ddlValue.SelectedItem.ToString();
			string xpath;
			xpath = string.Format("child::p:segment[@name='{0}']",desc);
			System.Xml.XmlElement elem;
			elem = com.taldaza.Common.XmlProcessor.SelectSingleElement(xmlDortebex3d,xpath);
			if (elem != null)
			{
				this.From = elem.GetAttribute("from");
				this.To = elem.GetAttribute("to");
			}
			else
			{
				// Fallback for names taken from kinematics: the segment's two joints supply From
				// and To.
				this.From = kin.Segments[kin.GetSegmentIndex(desc)].Joint1.Name;
				this.To = kin.Segments[kin.GetSegmentIndex(desc)].Joint2.Name;
			}
			// Reported as "All" because the segment, From and To may all have changed.
			NotifyPropertyChanged(sender, new System.ComponentModel.PropertyChangedEventArgs("All"));
			return;
		}

		private void OnPointChanged(object sender,System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Relays the event with the point selector as sender and with its original event
			// arguments.
			NotifyPropertyChanged(sender,e);
		}
	}
}
