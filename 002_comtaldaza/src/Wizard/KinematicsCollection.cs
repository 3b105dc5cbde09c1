/*
 * Typed list of Kinematics objects whose members forward to the base class's List, casting on
 * read; Add returns the index the list assigns.
 */
using System;
using System.Windows.Forms;

namespace com.taldaza.Wizard
{
	public class KinematicsCollection : CustomCollectionBase
	{
		public KinematicsCollection()
		{
			// Stores Kinematics as the element type in the base _type field.
			_type = typeof(Kinematics);
		}

		public Kinematics this[int index]
		{
			get { return (Kinematics)List[index]; }
			set { List[index] = value; }
		}

		public int Add(Kinematics value)
		{
			return (List.Add(value));
		}

		public int IndexOf(Kinematics value)
		{
			return (List.IndexOf(value));
		}

		public void Insert(int index, Kinematics value)
		{
			List.Insert(index, value);
		}

		public void Remove(Kinematics value)
		{
			List.Remove(value);
		}

		public bool Contains(Kinematics value)
		{
			return (List.Contains(value));
		}
	}
}
