using System;
using System.Windows.Forms;

namespace com.taldaza.Wizard
{
	/// <summary>
	/// Typed wrapper over CustomCollectionBase; the indexer casts each stored item to Picture on
	/// read.
	/// </summary>
	public class PictureCollection : CustomCollectionBase
	{
		public PictureCollection()
		{
			// Records the element type the base collection is meant to hold.
			_type = typeof(Picture);
		}

		public Picture this[int index]
		{
			get { return (Picture)List[index]; }
			set { List[index] = value; }
		}

		public int Add(Picture value)
		{
			return (List.Add(value));
		}

		public int IndexOf(Picture value)
		{
			return (List.IndexOf(value));
		}

		public void Insert(int index, Picture value)
		{
			List.Insert(index, value);
		}

		public void Remove(Picture value)
		{
			List.Remove(value);
		}

		public bool Contains(Picture value)
		{
			return (List.Contains(value));
		}
	}
}
