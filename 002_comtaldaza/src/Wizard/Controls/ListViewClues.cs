using System;
using System.Windows.Forms;
using System.Xml;

namespace com.taldaza.Wizard.Controls
{
	/// <summary>
	/// Lists the clues of a ClueCollection, one row per clue as Clue.GetListViewItem builds it:
	/// Description, Color, Parameter, Component, Min, Max, Units and Kinematics. Each row's Tag
	/// holds its Clue; with check boxes, a checked row means a visible clue.
	/// </summary>
	public class ListViewClues : ListView
	{
		private XmlElement _xmlElement = null;
		private ClueCollection _clueCollection = null;

		public ListViewClues()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Assigning a collection fills the list at once; null clears it.
		/// </summary>
		public ClueCollection ClueCollection
		{
			get
			{
				return _clueCollection;
			}
			set
			{
				_clueCollection = value;
				LoadClues();
			}
		}

		/// <summary>
		/// Assigning a p:dortebex3d element lists the clues of its kinematics; null keeps the
		/// current rows.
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
				if (value == null)
					return;
				ClueCollection = Kinematics.GetKinematics(value).ClueCollection;
			}
		}

		private void LoadClues()
		{
			this.Items.Clear();
			if (_clueCollection == null)
				return;

			for (int i = 0; i < _clueCollection.Count; i++)
			{
				// The item comes out checked when the clue is visible; it is checked before it is
				// added, so no ItemCheck is raised for it.
				this.Items.Add(_clueCollection[i].GetListViewItem());
			}
		}

		private void InitializeComponent()
		{
			this.Columns.Add("Description", 120, HorizontalAlignment.Left);
			this.Columns.Add("Color", 60, HorizontalAlignment.Left);
			this.Columns.Add("Parameter", 80, HorizontalAlignment.Left);
			this.Columns.Add("Component", 70, HorizontalAlignment.Left);
			this.Columns.Add("Min", 50, HorizontalAlignment.Right);
			this.Columns.Add("Max", 50, HorizontalAlignment.Right);
			this.Columns.Add("Units", 50, HorizontalAlignment.Left);
			this.Columns.Add("Kinematics", 100, HorizontalAlignment.Left);
			this.View = System.Windows.Forms.View.Details;
		}
	}
}
