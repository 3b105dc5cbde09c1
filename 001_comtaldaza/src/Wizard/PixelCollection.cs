/*
 * Typed list of Pixel objects. The constructor sets _type so that the base checks accept only
 * items whose runtime type is exactly Pixel, and each Add, Insert, Remove or indexer set raises
 * CollectionChanged.
 */
using System;
using com.taldaza.Common;

namespace com.taldaza.Wizard
{
	/// <summary>
	/// Summary description for PixelCollection.
	/// </summary>
	public class PixelCollection : CustomCollectionBase
	{
		public PixelCollection() : base()
		{
			_type = typeof(Pixel);
		}

		public Pixel this[int index]
		{
			get{return (Pixel)base.List[index];}
			set{base.List[index] = value;}
		}

		public int Add(Pixel value)
		{
			return base.List.Add(value);
		}

		public int IndexOf(Pixel value)
		{
			return base.List.IndexOf(value);
		}

		public void Insert(int index,Pixel value)
		{
			base.List.Insert(index,value);
		}

		public void Remove(Pixel value)
		{
			base.List.Remove(value);
		}

		public bool Contains(Pixel value)
		{
			return base.List.Contains(value);
		}
	}
}
