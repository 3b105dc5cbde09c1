/*
 * Base for typed lists of business objects that raise CollectionChanged after each change.
 * CollectionBase calls the On* hooks around every edit made through List. The hooks that run
 * before an edit reject any value whose runtime type is not exactly _type. The hooks that run
 * after it report the affected object with an Action. The sort methods reorder the inner list in
 * place with one of the nested comparers, then raise Action.Other with a null object.
 */
using System;
using System.Collections;
using System.Xml;
using Action = com.taldaza.Common.Action;
namespace com.taldaza.Wizard
{
	public class CustomCollectionBase : CollectionBase
	{
		/// <summary>
		/// The constructor subscribes the empty OnCollectionChanged, so this field is already
		/// non-null when the raise calls below invoke it without a null check.
		/// </summary>
		public CollectionChangedEventHandler CollectionChanged;
		/// <summary>
		/// The exact runtime type every stored item must have, checked with GetType(), so an
		/// instance of a subclass of this type is rejected too. Subclasses replace it in their
		/// constructor.
		/// </summary>
		protected Type _type = typeof(BusinessObject);

		public CustomCollectionBase():base()
		{
			CollectionChanged += new CollectionChangedEventHandler(OnCollectionChanged);
		}

		/// <summary>
		/// Empty here; subclasses override it to fill the list from an element.
		/// </summary>
		public virtual void LoadFromXml(XmlElement elem)
		{
		}

		/// <summary>
		/// Reads InnerList directly, so OnValidate is not called and an object of any type can be
		/// looked up.
		/// </summary>
		public bool Contains(object item)
		{
			return base.InnerList.Contains(item);
		}

		public int IndexOf(object item)
		{
			return base.InnerList.IndexOf(item);
		}

		/// <summary>
		/// Sorts the collection using the CompareTo method of its business objects
		/// </summary>
		public void Sort()
		{
			// The order comes from each item's CompareTo. The base BusinessObject version returns
			// 0 for every pair, so only types that override it get a meaningful order.
			base.InnerList.Sort( new BusinessObjectComparer() );
			// A sort moves many items at once, so a single Other event is raised with no object
			// instead of one event per item.
			this.CollectionChanged(this,new CollectionEventArgs(null,Action.Other));
		}

		public void SortByKey()
		{
			base.InnerList.Sort( new BusinessObjectKeyComparer() );
			this.CollectionChanged(this,new CollectionEventArgs(null,Action.Other));
		}

		public void SortByDateTimeCreated()
		{
			base.InnerList.Sort( new BusinessObjectDateTimeCreatedComparer() );
			this.CollectionChanged(this,new CollectionEventArgs(null,Action.Other));
		}

		public void SortByDateTimeLastAccessed()
		{
			base.InnerList.Sort( new BusinessObjectDateTimeLastAccessedComparer() );
			this.CollectionChanged(this,new CollectionEventArgs(null,Action.Other));
		}

		public void SortByDateTimeLastModified()
		{
			base.InnerList.Sort( new BusinessObjectDateTimeLastModifiedComparer() );
			this.CollectionChanged(this,new CollectionEventArgs(null,Action.Other));
		}

		public void Sort(IComparer comparer)
		{
			base.InnerList.Sort(comparer);
			this.CollectionChanged(this,new CollectionEventArgs(null,Action.Other));
		}

		/// <summary>
		/// Each comparer casts both arguments to BusinessObject, so an item that is not one throws
		/// InvalidCastException during the sort.
		/// </summary>
		internal class BusinessObjectComparer : IComparer
		{
			public int Compare(object x,object y)
			{
				BusinessObject a = (BusinessObject)x;
				BusinessObject b = (BusinessObject)y;
				return a.CompareTo(b);
				
			}
		}

		internal class BusinessObjectKeyComparer : IComparer
		{
			public int Compare(object x,object y)
			{
				BusinessObject a = (BusinessObject)x;
				BusinessObject b = (BusinessObject)y;
				return a.Key.CompareTo(b.Key);
			}
		}

		internal class BusinessObjectDateTimeCreatedComparer : IComparer
		{
			public int Compare(object x,object y)
			{
				BusinessObject a = (BusinessObject)x;
				BusinessObject b = (BusinessObject)y;
				return a.DateTimeCreated.CompareTo(b.DateTimeCreated);
			}
		}

		internal class BusinessObjectDateTimeLastAccessedComparer : IComparer
		{
			public int Compare(object x,object y)
			{
				BusinessObject a = (BusinessObject)x;
				BusinessObject b = (BusinessObject)y;
				return a.DateTimeLastAccessed.CompareTo(b.DateTimeLastAccessed);
			}
		}

		internal class BusinessObjectDateTimeLastModifiedComparer : IComparer
		{
			public int Compare(object x,object y)
			{
				BusinessObject a = (BusinessObject)x;
				BusinessObject b = (BusinessObject)y;
				return a.DateTimeLastModified.CompareTo(b.DateTimeLastModified);
			}
		}

		// Events
		protected override void OnClearComplete()
		{
			base.OnClearComplete();
			// Clear is reported as one event with a null object, not as a separate Remove for each
			// item.
			this.CollectionChanged(this,new CollectionEventArgs(null,Action.Clear));
		}

		protected override void OnInsert(int index,object value)
		{
			if(value.GetType() != this._type)
			{
				throw new ArgumentException("value must be " + this._type.FullName);
			}
		}

		protected override void OnInsertComplete(int index, object value)
		{
			base.OnInsertComplete(index,value);
			this.CollectionChanged(this,new CollectionEventArgs(value,Action.Add));
		}

		protected override void OnRemove(int index,object value)
		{
			if(value.GetType() != this._type)
			{
				throw new ArgumentException("value must be " + this._type.FullName);
			}
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			base.OnRemoveComplete(index,value);
			this.CollectionChanged(this,new CollectionEventArgs(value,Action.Remove));
		}

		protected override void OnSet(int index,object oldValue,object newValue)
		{
			if(newValue.GetType() != this._type)
			{
				throw new ArgumentException("value must be " + this._type.FullName);
			}
		}
		
		protected override void OnSetComplete(int index,object oldValue,object newValue)
		{
			base.OnSetComplete(index,oldValue,newValue);
			// Replacing through the indexer is reported as two events, a Remove of the old value
			// followed by an Add of the new one, so listeners only need to handle Add and Remove.
			this.CollectionChanged(this,new CollectionEventArgs(oldValue,Action.Remove));
			this.CollectionChanged(this,new CollectionEventArgs(newValue,Action.Add));
		}

		protected override void OnValidate(object value)
		{
			if(value.GetType() != this._type)
			{
				throw new ArgumentException("value must be " + this._type.FullName);
			}
		}

		protected void OnCollectionChanged(object sender,CollectionEventArgs e)
		{
		}
	}
}
