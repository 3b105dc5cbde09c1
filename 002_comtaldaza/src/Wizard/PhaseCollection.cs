/*
 * Typed list of Phase objects; each member forwards to the base class's List, casting on read, and
 * Add returns the new item's index.
 */
using System;
using System.Windows.Forms;

namespace com.taldaza.Wizard
{
	public class PhaseCollection : CustomCollectionBase
	{
		public PhaseCollection()
		{
			// Stores Phase as the element type in the base _type field.
			_type = typeof(Phase);
		}

		public Phase this[int index]
		{
			get { return (Phase)List[index]; }
			set { List[index] = value; }
		}

		public int Add(Phase value)
		{
			return (List.Add(value));
		}

		public int IndexOf(Phase value)
		{
			return (List.IndexOf(value));
		}

		public void Insert(int index, Phase value)
		{
			List.Insert(index, value);
		}

		public void Remove(Phase value)
		{
			List.Remove(value);
		}

		public bool Contains(Phase value)
		{
			return (List.Contains(value));
		}
	}
}
