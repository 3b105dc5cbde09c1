using System;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using com.taldaza.Common;

namespace com.taldaza.Wizard.Controls
{
	/// <summary>
	/// Lists the segments of a p:dortebex3d element in the columns Nr, Name, From and To. The
	/// name is always in the second column (SubItems[1]); with check boxes, a checked row means a
	/// visible segment.
	/// </summary>
	public class ListViewSegments : ListView
	{
		private XmlElement _xmlElement = null;

		public ListViewSegments()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Assigning an element fills the list at once; null keeps the current rows.
		/// </summary>
		public XmlElement XmlElement
		{
			get
			{
				return _xmlElement;
			}
			set
			{
				_xmlElement = value;
				LoadFromXml();
			}
		}

		/// <summary>
		/// Lists the element's p:segment children. Only when it has none are the segments of its
		/// kinematics listed instead, so explicit segments always win over derived ones.
		/// </summary>
		private void LoadFromXml()
		{
			if (_xmlElement == null)
				return;

			this.Items.Clear();

			XPathNodeIterator iter = XmlProcessor.GetXPathNodeIterator(_xmlElement, "child::p:segment");
			while (iter.MoveNext())
			{
				XmlElement it = (XmlElement)((IHasXmlNode)iter.Current).GetNode();

				// XPath positions are 1-based, so the Nr column starts at 1.
				ListViewItem item = new ListViewItem(iter.CurrentPosition.ToString());
				item.SubItems.Add(it.GetAttribute("name"));
				item.SubItems.Add(it.GetAttribute("from"));
				item.SubItems.Add(it.GetAttribute("to"));
				item.ImageIndex = Global.IconFactory.GetGeneralImageIndex("segment");
				item.XmlElement = it;
				this.Items.Add(item);
			}

			if (iter.Count == 0)
			{
				try
				{
					Kinematics kin = Kinematics.GetKinematics(_xmlElement);
					for (int i = 0; i < kin.SegmentCount; i++)
					{
						Segment segment = kin.Segments[i];
						ListViewItem item = new ListViewItem((i + 1).ToString());
						item.SubItems.Add(segment.Name);
						item.SubItems.Add(segment.Joint1 == null ? "" : segment.Joint1.Name);
						item.SubItems.Add(segment.Joint2 == null ? "" : segment.Joint2.Name);
						item.ImageIndex = Global.IconFactory.GetGeneralImageIndex("segment");
						// Set before the row is added, so no ItemCheck is raised for it.
						item.Checked = segment.Visible;
						this.Items.Add(item);
					}
				}
				catch (Exception ex)
				{
					// Without a readable kinematics file the list stays empty.
					Global.Trace(ex);
				}
			}
		}

		private void InitializeComponent()
		{
			this.Columns.Add("Nr", 40, HorizontalAlignment.Left);
			this.Columns.Add("Name", 80, HorizontalAlignment.Left);
			this.Columns.Add("From", 80, HorizontalAlignment.Left);
			this.Columns.Add("To", 80, HorizontalAlignment.Left);
			this.View = System.Windows.Forms.View.Details;
		}
	}
}
