/*
 * Builds a preview of one XML element: it creates the editor or input control matching the
 * element's local name and adds it to this panel. A protocol element adds a title and then
 * recurses into its child elements. Analog and clue editors save themselves back to the XML when
 * they raise Validated. If the panel is still empty at the end, a "No preview available" label is
 * added.
 */
using System;
using System.Windows.Forms;
using com.taldaza.Common;

namespace com.taldaza.Wizard.Controls
{
	/// <summary>
	/// Summary description for PanelPreview.
	/// </summary>
	public class PanelPreview : Panel
	{
		public PanelPreview()
		{
		}
		public void PopulateControls(System.Xml.XmlElement xmlElement)
		{
			// Names in this setting are skipped among a protocol's children. The test is a
			// substring search, so a setting such as "description,info" hides children named
			// description or info, and also any name that appears inside that text.
			string filter = Global.GetAppSetting("FilterTreeViewWizard");
			if(xmlElement != null) {
				string nodeName = xmlElement.LocalName;
				// Unknown element names add nothing.
				switch(nodeName) {
				case "analog":
					FileSelectorAnalog analog = new FileSelectorAnalog(xmlElement);
					analog.Dock = DockStyle.Fill;
					AddControl(analog);
					// Like the clue, the file and settings are written back when it raises Validated.
					analog.Validated +=new EventHandler(OnValidated);
					break;
				case "dortebex3d":
					FileSelectorKinematics kin = new FileSelectorKinematics(xmlElement);
					kin.Dock = DockStyle.Fill;
					AddControl(kin);
					kin.ManageRenderState();
					break;
				case "clue":
					EditClue editClue = new EditClue(xmlElement);
					editClue.Dock = DockStyle.Fill;
					AddControl(editClue);
					editClue.Validated +=new EventHandler(OnValidated);
					break;
				case "description":
					Label description = new Label(xmlElement.InnerText);
					AddControl(description, 0);
					break;
				case "info":
					WebBrowser info = new WebBrowser(xmlElement);
					info.Dock = DockStyle.Fill;
					AddControl(info);
					break;
				case "input-group":
					GroupBox group = new GroupBox(xmlElement);
					AddControl(group);
					group.RefreshChildren();
					break;
				case "input-checkbox":
					AddControl(new CheckBox(xmlElement));
					break;
				case "input-date":
					AddLabel(xmlElement);
					AddControl(new DateTimePicker(xmlElement));
					break;
				case "input-select":
					AddLabel(xmlElement);
					AddControl(new DropDownList(xmlElement));
					break;
				case "input-memo":
					AddLabel(xmlElement);
					AddControl(new TextBoxMemo(xmlElement));
					break;
				case "input-numeric":
					AddLabel(xmlElement);
					AddControl(new Numeric(xmlElement));
					break;
				case "input-text":
					AddLabel(xmlElement);
					AddControl(new TextBox(xmlElement));
					break;
				case "instruction":
					AddTitle(xmlElement);
					AddControl(new Label(xmlElement.InnerText), 8);
					break;
				case "interpretation":
					EditInterpretation interpretation = new EditInterpretation(xmlElement);
					interpretation.Dock = DockStyle.Fill;
					AddControl(interpretation);
					break;
				case "picture":
					FileSelectorPicture picture = new FileSelectorPicture(xmlElement);
					picture.Dock = DockStyle.Fill;
					AddControl(picture);
					break;
				case "protocol":
					AddTitle(xmlElement);
					foreach(System.Xml.XmlNode child in xmlElement.ChildNodes) {
						// Non-element children such as text and comments are skipped. Each child
						// element re-enters this method and adds its controls to the same panel.
						if(filter.IndexOf(child.LocalName) < 0 && child is System.Xml.XmlElement) {
							PopulateControls((System.Xml.XmlElement)child);
						}
					}
					break;
				case "spreadsheet":
					EditSpreadSheet spreadsheet = new EditSpreadSheet(xmlElement);
					spreadsheet.Dock = DockStyle.Fill;
					AddControl(spreadsheet);
					break;
				case "video":
					FileSelectorVideo video = new FileSelectorVideo(xmlElement);
					video.Dock = DockStyle.Fill;
					AddControl(video);
					break;
				default:
					break;
				}		
			}
			// Counts every control already on the panel, including ones from earlier calls, so the
			// label only appears on an otherwise empty panel. A protocol always adds its title
			// first, so it never gets the label.
			if(this.Controls.Count == 0) AddControl(new Label("No preview available"));
		}

		private void AddLabel(System.Xml.XmlElement xmlElement) {
			string name = xmlElement.GetAttribute("name");
			Label label = new Label(name);
			AddControl(label, 0);
		}

		private void AddTitle(System.Xml.XmlElement xmlElement) {
			string name = xmlElement.GetAttribute("name");
			Label title = new Label(name);
			title.AutoSize = true;
			// Each title gets its own 12-point bold Arial font.
			System.Drawing.Font fontTitle = new System.Drawing.Font("Arial", 12, System.Drawing.FontStyle.Bold);
			title.Font = fontTitle;
			AddControl(title);
		}

		private void OnValidated(object sender, EventArgs e) {
			SaveCurrentElement(sender);
		}

		/// <summary>
		/// Only clue editors and analog selectors are subscribed to Validated, so these two sender
		/// types are the ones handled; any other sender is ignored.
		/// </summary>
		private void SaveCurrentElement(object sender) {
			EditClue clue = sender as EditClue;
			if(clue != null) {
				clue.SaveToXml();
			}
			FileSelectorAnalog analog = sender as FileSelectorAnalog;
			if(analog != null) {
				analog.SaveToXml();
			}
		}}
}
