/*
 * Raises an event around each clear, add and remove of a DictionaryBase, which calls every On hook
 * just before changing its inner hashtable and every Complete hook just after. Replacing a value
 * through the indexer goes through OnSet, which is not overridden, so it raises none of these
 * events.
 */
using System;
using System.Collections;

namespace Fenvolia.Collections
{
	[Serializable()]
	public class DictionaryWithEvents : DictionaryBase
	{
		#region Events

		public event DictionaryClear Clearing;
		public event DictionaryClear Cleared;
		public event DictionaryChange Inserting;
		public event DictionaryChange Inserted;
		public event DictionaryChange Removing;
		public event DictionaryChange Removed;

		#endregion
		/// <summary>
		/// The index argument carries the entry's key.
		/// </summary>
		public delegate void DictionaryChange(object index, object value);

		public delegate void DictionaryClear();

		#region Overridden Methods

		/// <summary>
		/// Handlers still see every entry, because the inner hashtable has not yet been emptied.
		/// </summary>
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
		/// A handler that throws here stops the Add, because the pair is not stored yet.
		/// </summary>
		protected override void OnInsert(object index, object value)
		{
			if (Inserting != null)
			{
				Inserting(index, value);
			}
		}

		protected override void OnInsertComplete(object index, object value)
		{
			if (Inserted != null)
			{
				Inserted(index, value);
			}
		}

		protected override void OnRemove(object index, object value)
		{
			if (Removing != null)
			{
				Removing(index, value);
			}
		}

		protected override void OnRemoveComplete(object index, object value)
		{
			if (Removed != null)
			{
				Removed(index, value);
			}
		}

		#endregion
	}
}
