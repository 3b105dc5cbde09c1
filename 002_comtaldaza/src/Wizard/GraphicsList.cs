using System;
using System.Collections;
using System.Windows.Forms;
using Action = com.taldaza.Common.Action;

namespace com.taldaza.Wizard
{
	/// <summary>
	/// The drawing objects of one layer in z-order: index 0 is the newest and topmost, the last
	/// index the oldest and bottom one. It takes any DrawObject subclass (CustomCollectionBase
	/// would accept one exact type only).
	/// </summary>
	public class GraphicsList : CollectionBase
	{
		/// <summary>
		/// Raised after an object is added or removed (Add, Remove) and after a reorder (Other).
		/// </summary>
		public CollectionChangedEventHandler CollectionChanged;

		/// <summary>
		/// Null for an index outside the list, so callers can test list[0] on an empty list.
		/// </summary>
		public DrawObject this[int index]
		{
			get
			{
				if (index < 0 || index >= Count)
					return null;
				return (DrawObject)InnerList[index];
			}
		}

		public int SelectionCount
		{
			get
			{
				int n = 0;
				foreach (DrawObject o in InnerList)
				{
					if (o.Selected)
						n++;
				}
				return n;
			}
		}

		/// <summary>
		/// Puts the object on top, at index 0.
		/// </summary>
		public void Add(DrawObject o)
		{
			List.Insert(0, o);
		}

		public void UnselectAll()
		{
			foreach (DrawObject o in InnerList)
				o.Selected = false;
		}

		/// <summary>
		/// The properties of the topmost selected object, edited in place; null when nothing is
		/// selected.
		/// </summary>
		public GraphicsProperties GetSelectedProperties()
		{
			foreach (DrawObject o in InnerList)
			{
				if (o.Selected)
					return o.Properties;
			}
			return null;
		}

		/// <summary>
		/// Removes the selected objects except locked ones (the layer's reference grid).
		/// </summary>
		public void DeleteSelection()
		{
			for (int i = Count - 1; i >= 0; i--)
			{
				if (this[i].Selected && !this[i].Locked)
					List.RemoveAt(i);
			}
		}

		/// <summary>
		/// Brings the selected objects to the top, keeping their order among themselves.
		/// </summary>
		public void MoveSelectionToFront()
		{
			ArrayList selected = new ArrayList();
			ArrayList others = new ArrayList();
			foreach (DrawObject o in InnerList)
				(o.Selected ? selected : others).Add(o);
			InnerList.Clear();
			InnerList.AddRange(selected);
			InnerList.AddRange(others);
			OnCollectionChanged(new CollectionEventArgs(null, Action.Other));
		}

		/// <summary>
		/// Sends the selected objects to the bottom, keeping their order among themselves.
		/// </summary>
		public void MoveSelectionToBack()
		{
			ArrayList selected = new ArrayList();
			ArrayList others = new ArrayList();
			foreach (DrawObject o in InnerList)
				(o.Selected ? selected : others).Add(o);
			InnerList.Clear();
			InnerList.AddRange(others);
			InnerList.AddRange(selected);
			OnCollectionChanged(new CollectionEventArgs(null, Action.Other));
		}

		/// <summary>
		/// Paints the visible objects from the bottom (last index) up, each with its handles when
		/// selected.
		/// </summary>
		public void Paint(PaintEventArgs e)
		{
			for (int i = Count - 1; i >= 0; i--)
			{
				DrawObject o = this[i];
				if (o.Visible)
				{
					o.Paint(e);
					o.PaintTrackers(e);
				}
			}
		}

		protected override void OnInsertComplete(int index, object value)
		{
			base.OnInsertComplete(index, value);
			OnCollectionChanged(new CollectionEventArgs(value, Action.Add));
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			base.OnRemoveComplete(index, value);
			OnCollectionChanged(new CollectionEventArgs(value, Action.Remove));
		}

		private void OnCollectionChanged(CollectionEventArgs e)
		{
			if (CollectionChanged != null)
				CollectionChanged(this, e);
		}
	}
}
