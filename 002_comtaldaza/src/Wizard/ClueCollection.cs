/*
 * A typed list of Clue objects built on CustomCollectionBase, whose members cast results or pass
 * values straight through to the inner List.
 */
using System;

namespace com.taldaza.Wizard
{
	/// <summary>
	/// Summary description for ClueCollection.
	/// </summary>
	public class ClueCollection : CustomCollectionBase
	{
		public ClueCollection()
		{
			// Tells the base collection that its elements are Clue objects.
			_type = typeof(Clue);
		}

		public Clue this[int index]
		{
			get
			{
				return (Clue)(List[index]);
			}
			set
			{
				List[index] = value;
			}
		}

		public int Add(Clue value)
		{
			return List.Add(value);
		}

		public int IndexOf(Clue value)
		{
			return List.IndexOf(value);
		}

		public void Insert(int index, Clue value)
		{
			List.Insert(index,value);
		}

		public void Remove(Clue value)
		{
			List.Remove(value);
		}

		public bool Contains(Clue value)
		{
			return List.Contains(value);
		}
	}
}
