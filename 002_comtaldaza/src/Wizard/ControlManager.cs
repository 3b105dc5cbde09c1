using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using com.taldaza.Wizard.Controls;
using com.taldaza.Wizard.Forms;

namespace com.taldaza.Wizard
{
	/// <summary>
	/// Makes the editor control of an XML element. Which editor an element gets depends on its
	/// local name and the category it is shown in: "wizard-data" (the wizard's pages, the
	/// editors PanelPreview shows), "database-info" (FormDatabase) and "template-easy" (editing
	/// an element, FormEdit and FormTemplate). An element without an editor of its own gets an
	/// EditText on its value.
	/// </summary>
	public class ControlManager
	{
		private const string _namespace = "com.taldaza.Wizard.Controls.";
		private const string _default = "EditText";

		private static Hashtable _wizardData = CreateTable(new string[] {
			"analog",			"FileSelectorAnalog",
			"dortebex3d",		"FileSelectorKinematics",
			"clue",				"EditClue",
			"info",				"WebBrowser",
			"input-group",		"GroupBox",
			"input-checkbox",	"CheckBox",
			"input-date",		"DateTimePicker",
			"input-select",		"DropDownList",
			"input-memo",		"TextBoxMemo",
			"input-numeric",	"Numeric",
			"input-text",		"TextBox",
			"interpretation",	"EditInterpretation",
			"picture",			"FileSelectorPicture",
			"spreadsheet",		"EditSpreadSheet",
			"video",			"FileSelectorVideo"});

		private static Hashtable _databaseInfo = CreateTable(new string[] {
			"dortebex3d",		"com.taldaza.Drawing.ChartQuick",
			"analog",			"FileSelectorAnalog",
			"report",			"WebBrowser",
			"clue",				"EditClue"});

		private static Hashtable _templateEasy = CreateTable(new string[] {
			"event",			"EditEvent",
			"point",			"EditPoint",
			"segment",			"SegmentSelector",
			"filter",			"EditFilter",
			"description",		"EditXmlInnerText",
			"instruction",		"EditXmlInnerText"});

		public ControlManager()
		{
		}

		/// <summary>
		/// Full name of the editor type for the element in the category (a name without a
		/// namespace is in the Controls namespace). Editing an element ("template-easy") falls
		/// back on the wizard's editors.
		/// </summary>
		public string GetTypeName(XmlElement elem, string category)
		{
			string name = null;
			if (category == "database-info")
				name = (string)_databaseInfo[elem.LocalName];
			if (category == "template-easy")
				name = (string)_templateEasy[elem.LocalName];
			if (name == null && category != "database-info")
				name = (string)_wizardData[elem.LocalName];
			if (name == null)
				name = _default;
			return name.IndexOf('.') < 0 ? _namespace + name : name;
		}

		/// <summary>
		/// The editor of the element, given the element through its constructor or, failing
		/// one, through IControlXml. Its container places it (a group box stacks it with its
		/// other inputs).
		/// </summary>
		public Control CreateControl(XmlElement elem, string category)
		{
			Type type = GetControlType(GetTypeName(elem, category));
			Control control = null;
			foreach (ConstructorInfo constructor in type.GetConstructors())
			{
				ParameterInfo[] parameters = constructor.GetParameters();
				if (parameters.Length == 1 && parameters[0].ParameterType.IsAssignableFrom(typeof(XmlElement)))
					control = (Control)constructor.Invoke(new object[] {elem});
			}
			if (control == null)
			{
				control = (Control)Activator.CreateInstance(type);
				if (control is IControlXml)
					((IControlXml)control).XmlElement = elem;
			}
			return control;
		}

		/// <summary>
		/// Adds a new control of the type (a full name, or a name in the Controls namespace).
		/// </summary>
		public Control AddControl(Control parent, string typename)
		{
			return Add(parent, (Control)Activator.CreateInstance(GetControlType(typename)));
		}

		/// <summary>
		/// Adds the editor of the element; a user control fills its container.
		/// </summary>
		public Control AddControl(Control parent, XmlElement elem, string category)
		{
			Control control = CreateControl(elem, category);
			if (control is UserControl)
				control.Dock = DockStyle.Fill;
			return Add(parent, control);
		}

		/// <summary>
		/// Disposes the container's controls, which takes them out of it.
		/// </summary>
		public void ClearControls(Control parent)
		{
			while (parent.Controls.Count > 0)
				parent.Controls[0].Dispose();
		}

		/// <summary>
		/// Writes the pending values of the control's data bindings, and those of its children,
		/// to their sources.
		/// </summary>
		public void EndCurrentEdit(Control control)
		{
			foreach (Binding binding in control.DataBindings)
				if (binding.BindingManagerBase != null)
					binding.BindingManagerBase.EndCurrentEdit();
			foreach (Control child in control.Controls)
				EndCurrentEdit(child);
		}

		/// <summary>
		/// Whether the object implements the interface of that full name.
		/// </summary>
		public bool HasInterface(object obj, string interfaceName)
		{
			return obj.GetType().GetInterface(interfaceName) != null;
		}

		/// <summary>
		/// Edits the element in FormEdit and returns how the dialog was closed.
		/// </summary>
		public static DialogResult EditElement(XmlElement elem)
		{
			FormEdit form = new FormEdit(elem);
			DialogResult result = Global.ShowFormDialog(form);
			form.Dispose();
			return result;
		}

		/// <summary>
		/// The program's panels and group boxes stack what they are given; other containers
		/// just take the control.
		/// </summary>
		private Control Add(Control parent, Control control)
		{
			if (parent is Controls.Panel)
				((Controls.Panel)parent).AddControl(control);
			else if (parent is Controls.GroupBox)
				((Controls.GroupBox)parent).AddControl(control);
			else
				parent.Controls.Add(control);
			return control;
		}

		private static Type GetControlType(string typename)
		{
			Assembly assembly = typeof(ControlManager).Assembly;
			Type type = assembly.GetType(typename);
			if (type == null)
				type = assembly.GetType(_namespace + typename, true);
			return type;
		}

		private static Hashtable CreateTable(string[] pairs)
		{
			Hashtable table = new Hashtable();
			for (int i = 0; i < pairs.Length; i += 2)
				table.Add(pairs[i], pairs[i + 1]);
			return table;
		}
	}
}
