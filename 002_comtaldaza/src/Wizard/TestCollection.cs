/*
 * Typed list of Test objects; each member forwards to the base class's List, casting on read, and
 * Add returns the new index.
 */
using System;
using System.Windows.Forms;

namespace com.taldaza.Wizard
{
	public class TestCollection : CustomCollectionBase
	{
		public TestCollection()
		{
			// Stores Test as the element type in the base _type field.
			_type = typeof(Test);
		}

		public Test this[int index]
		{
			get { return (Test)List[index]; }
			set { List[index] = value; }
		}

		public int Add(Test value)
		{
			return (List.Add(value));
		}

		public int IndexOf(Test value)
		{
			return (List.IndexOf(value));
		}

		public void Insert(int index, Test value)
		{
			List.Insert(index, value);
		}

		public void Remove(Test value)
		{
			List.Remove(value);
		}

		public bool Contains(Test value)
		{
			return (List.Contains(value));
		}
	}
}
