/*
 * List view whose column headers sort the items on click, and a repeated click on the same column
 * flips the direction. Items take icons from the shared general image list, looked up by their
 * text. Sorting goes through ListViewItemComparer, which compares numerically when both cells
 * parse as numbers and as text otherwise.
 */
namespace com.taldaza.Wizard.Controls
{
	using System;
	using System.Collections;
	using System.Windows.Forms;

	public class ListView : System.Windows.Forms.ListView
	{
		public bool SortHeader
		{
			get
			{
				return _sortheader;
			}
			set
			{
				_sortheader = value;
			}
		}

		private bool _sortheader = true;
		private bool ascending = true;
		private int lastcolumn = -1;

		public ListView()
		{
			InitializeComponent();
			this.SmallImageList = com.taldaza.Wizard.Global.IconFactory.GetGeneralImageList();
			this.LargeImageList = com.taldaza.Wizard.Global.IconFactory.GetGeneralImageList();
		}

		/// <summary>
		/// Each entry must be a string, or the cast throws; its text also serves as the key for the
		/// icon lookup.
		/// </summary>
		public void AddItems(ArrayList al)
		{
			IEnumerator ie = al.GetEnumerator();
			while (ie.MoveNext())
			{
				string s = (string)ie.Current;
				ListViewItem item = new ListViewItem(s);
				item.ImageIndex = Global.IconFactory.GetGeneralImageIndex(s);
				this.Items.Add(item);
			}
		}

		public void Sort(int column) 
		{
			if (column > (this.Columns.Count - 1))
			{
				throw new ArgumentException();
			}

			// Clicking column 1 sorts ascending, clicking it again sorts descending, and then
			// clicking column 0 sorts ascending again.
			if (column == lastcolumn) 
			{
				ascending = !ascending;
			} 
			else 
			{
				ascending = true;
			}

			lastcolumn = column;

			// Assigning a new sorter makes the list view re-sort at once.
			this.ListViewItemSorter = new ListViewItemComparer(column, ascending);
    
		}

		private void InitializeComponent()
		{
			this.AllowColumnReorder = true;
			this.FullRowSelect = true;
			this.HideSelection = false;
			this.MultiSelect = false;
			this.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.ListView_ColumnClick);
		}



		private void ListView_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			if (!_sortheader) return;
			Sort(e.Column);
		}


	}

	internal class ListViewItemComparer : IComparer 
	{
		private int column;
		private bool ascending;

		/// <summary>
		/// Leaves ascending false, so this comparer sorts descending on column 0.
		/// </summary>
		public ListViewItemComparer() 
		{
			column = 0;
		}

		public ListViewItemComparer(int column, bool ascending) 
		{
			this.ascending = ascending;
			this.column = column; 
		}

		public int Compare(object x, object y) 
		{
			string textX = ((ListViewItem) x).SubItems[column].Text;
			string textY = ((ListViewItem) y).SubItems[column].Text;
        
			double dblX, dblY;
			bool blnX = double.TryParse(textX, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture, out dblX);
			bool blnY = double.TryParse(textY, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture, out dblY);

			int returnVal = 0;

			// Both cells parsed under the current culture, so "9" sorts before "10" here, while
			// plain text comparison would put "10" first.
			if (blnX && blnY)
			{
				if (dblX > dblY)
				{
					returnVal = 1;
				}
		
				if (dblX < dblY)
				{
					returnVal = -1;
				}
				
				if (!ascending)
				{
					returnVal = -returnVal;
				}
			}
			else
			{
				if (ascending) 
				{
					returnVal = String.Compare(textX, textY);
				} 
				else 
				{
					returnVal = String.Compare(textY, textX);
				}
			}

			return returnVal;
		}
	}
}
