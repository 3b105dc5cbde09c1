/*
 * Gives typed access to a list of SpreadSheetCell objects. Each member forwards to the inherited
 * List, and the constructor records the item type with the base class.
 */
using System;

namespace com.taldaza.Wizard
{
	public class SpreadSheetCellCollection : CustomCollectionBase
	{
		public SpreadSheetCell this[int index]
		{
			get
			{
				// An item that is not a SpreadSheetCell makes this cast throw
				// InvalidCastException.
				return (SpreadSheetCell)List[index];
			}
			set
			{
				List[index] = value;
			}
		}

		public SpreadSheetCellCollection()
		{
			_type = typeof(SpreadSheetCell);
		}

		public int Add(SpreadSheetCell value)
		{
			return List.Add(value);
		}
		
		public int IndexOf(SpreadSheetCell value)
		{
			return List.IndexOf(value);
		}
		
		public void Insert(int index, SpreadSheetCell value)
		{
			List.Insert(index, value);
		}
		
		public void Remove(SpreadSheetCell value) 
		{
			List.Remove(value);
		}
		
		public bool Contains(SpreadSheetCell value)
		{
			return List.Contains(value);
		}
	}
}
