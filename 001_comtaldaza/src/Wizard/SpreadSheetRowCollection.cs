/*
 * Gives typed access to a list of SpreadSheetRow objects. Each member forwards to the inherited
 * List, and reads cast the item back to SpreadSheetRow.
 */
using System;
namespace com.taldaza.Wizard
{
	public class SpreadSheetRowCollection : CustomCollectionBase
	{
		public SpreadSheetRow this[int index]
		{
			get
			{
				return (SpreadSheetRow)List[index];
			}
			set
			{
				List[index] = value;
			}
		}

		public SpreadSheetRowCollection()
		{
			_type = typeof(SpreadSheetRow);
		}

		public int Add(SpreadSheetRow value)
		{
			// Returns the index at which the row was stored.
			return List.Add(value);
		}
		
		public int IndexOf(SpreadSheetRow value)
		{
			return List.IndexOf(value);
		}
		
		public void Insert(int index, SpreadSheetRow value)
		{
			List.Insert(index, value);
		}
		
		public void Remove(SpreadSheetRow value) 
		{
			List.Remove(value);
		}
		
		public bool Contains(SpreadSheetRow value)
		{
			return List.Contains(value);
		}
	}
}
