using System;
using System.Collections;

namespace Fenvolia.Collections
{
	/// <summary>
	/// The list counterpart of DictionaryWithEvents: a CollectionBase whose typed subclasses add,
	/// insert and remove through the inner List. CollectionBase calls these hooks around each
	/// change: the "-ing" events fire before the change and the "-ed" events after it.
	/// </summary>
	[Serializable()]
	public class CollectionWithEvents : CollectionBase
	{
		#region Events

		public event CollectionClear Clearing;
		public event CollectionClear Cleared;
		public event CollectionChange Inserting;
		public event CollectionChange Inserted;
		public event CollectionChange Removing;
		public event CollectionChange Removed;

		#endregion
		/// <summary>
		/// The index argument is the item's position in the list.
		/// </summary>
		public delegate void CollectionChange(int index, object value);

		public delegate void CollectionClear();

		#region Overridden Methods

		protected override void OnClear()
		{
			if (Clearing != null)
			{
				Clearing();
			}
		}

		protected override void OnClearComplete()
		{
			if (Cleared != null)
			{
				Cleared();
			}
		}

		/// <summary>
		/// If an Inserting handler throws, CollectionBase does not add the item.
		/// </summary>
		protected override void OnInsert(int index, object value)
		{
			if (Inserting != null)
			{
				Inserting(index, value);
			}
		}

		protected override void OnInsertComplete(int index, object value)
		{
			if (Inserted != null)
			{
				Inserted(index, value);
			}
		}

		protected override void OnRemove(int index, object value)
		{
			if (Removing != null)
			{
				Removing(index, value);
			}
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			if (Removed != null)
			{
				Removed(index, value);
			}
		}

		#endregion
	}
}
