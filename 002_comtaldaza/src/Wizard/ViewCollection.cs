/*
 * Typed list of View objects built on CustomCollectionBase; every member casts to View or forwards
 * to the inherited List, and the constructor records typeof(View) in _type.
 */
using System;

namespace com.taldaza.Wizard
{
	/// <summary>
	/// Summary description for ViewCollection.
	/// </summary>
	public class ViewCollection: CustomCollectionBase
	{
		public ViewCollection()
		{
			_type = typeof(View);
		}
		public View this[int index]
		{
			get { return (View)List[index];}
			set { List[index] = value;}
		}
		public int Add( View value )
		{
			return List.Add( value );
		}
		public int IndexOf( View value )
		{
			return List.IndexOf( value );
		}
		public void Insert( int index, View value )
		{
			List.Insert( index, value );
		}
		public void Remove( View value )
		{
			List.Remove( value );
		}
		public bool Contains( View value )
		{
			return List.Contains( value );
		}
	}
}
