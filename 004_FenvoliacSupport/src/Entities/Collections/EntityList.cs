/*
 * Wraps a List of entities behind both IList<TEntity> and the non-generic IList, and tracks edits
 * through a load span whose state moves between NotLoaded, Loaded and Dirty. Each member that
 * adds, removes, replaces or clears items first calls HandleEdit. HandleEdit throws on a read-only
 * list outside loading, marks the span Loaded on the first edit while IsLoading is set, and marks
 * it Dirty otherwise. The member then calls SetReadOnly on incoming items when IsListItemsReadOnly
 * is set and raises Inserted, Removed or Cleared. Reads and the Sort overloads skip HandleEdit.
 * Equality compares contents in both directions, and the subclasses at the end fix the type
 * arguments per entity, some adding conversions to and from Api entity lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Caching;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
    #region  EntityList Class
    /// <remarks> Make sure to pass in the correct LoadSpan type to prevent frequenct database access</remarks>
    public class EntityList<TEntity, TLoadSpan> : IList<TEntity>, IList
        where TEntity : IEntity
        where TLoadSpan : ILoadSpanElement, new()
    {
        #region Events

        #region Cleared
        /// <summary>
        /// Occurs when [cleared].
        /// </summary>
        public event CollectionClearedDelegate Cleared;

        /// <summary>
        /// Raises the <see cref="E:Cleared"/> event.
        /// </summary>
        private void OnCleared()
        {
            // A C# event with no subscribers is null, so invoking it unchecked would throw
            // NullReferenceException; the same guard is used for Inserted and Removed.
            if (Cleared != null)
            {
                Cleared();
            }
        }
        #endregion

        #region Inserted
        /// <summary>
        /// Occurs when [inserted].
        /// </summary>
        public event CollectionChangedDelegate Inserted;

        /// <summary>
        /// Raises the <see cref="E:Inserted"/> event.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="value">The value.</param>
        private void OnInserted(int index, object value)
        {
            // Listeners receive the position the item now occupies and the item itself.
            if (Inserted != null)
            {
                Inserted(index, value);
            }
        }
        #endregion

        #region Removed
        /// <summary>
        /// Occurs when [removed].
        /// </summary>
        public event CollectionChangedDelegate Removed;

        /// <summary>
        /// Raises the <see cref="E:Removed"/> event.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="value">The value.</param>
        private void OnRemoved(int index, object value)
        {
            // The value may be null when raised from RemoveAt paths that could not read the item
            // first.
            if (Removed != null)
            {
                Removed(index, value);
            }
        }
        #endregion

        #endregion

        #region Properties
        /// <summary>
        /// Backing list, created on first use through Items, so members can read Items without a
        /// null check.
        /// </summary>
        private List<TEntity> _items;

        private List<TEntity> Items
        {
            // Lazy creation means a fresh EntityList holds no List until the first read or edit.
            get { return (_items == null ? (_items = new List<TEntity>()) : _items); }
            // Replacing the list this way bypasses HandleEdit and raises no event.
            set { _items = value; }
        }

        /// <summary>
        /// Read through LoadSpan, which creates a default instance when none has been assigned.
        /// </summary>
        private TLoadSpan _loadSpan;
        /// <summary>
        /// Gets or sets the load span.
        /// </summary>
        /// <value>The load span.</value>
        public TLoadSpan LoadSpan
        {
            // The new() constraint on TLoadSpan is what allows a default span to be built here;
            // the internal setter lets code in the same assembly replace it.
            get { return (_loadSpan == null ? (_loadSpan = new TLoadSpan()) : _loadSpan); }
            internal set { _loadSpan = value; }
        }

        /// <summary>
        /// While true, HandleEdit skips the read-only check and records edits as Loaded instead of
        /// Dirty.
        /// </summary>
        private bool _isLoading;
        /// <summary>
        /// Gets or sets a value indicating whether this instance is loading.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is loading; otherwise, <c>false</c>.
        /// </value>
        internal bool IsLoading
        {
            get { return _isLoading; }
            set { _isLoading = value; }
        }

        /// <summary>
        /// Enforced only by HandleEdit and only while IsLoading is false; it is separate from
        /// ICollection&lt;TEntity&gt;.IsReadOnly, which reports the inner List.
        /// </summary>
        private bool _isReadOnly;
        /// <summary>
        /// Gets or sets a value indicating whether this instance is read only.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is read only; otherwise, <c>false</c>.
        /// </value>
        internal bool IsReadOnly
        {
            get { return _isReadOnly; }
            set { _isReadOnly = value; }
        }

        /// <summary>
        /// When true, items entering through Add, Insert, Merge or an indexer setter get
        /// SetReadOnly before being stored; changing the flag does not touch items already in the
        /// list.
        /// </summary>
        private bool _isListItemsReadOnly;
        /// <summary>
        /// Gets or sets a value indicating whether [is list items read only].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [is list items read only]; otherwise, <c>false</c>.
        /// </value>
        internal bool IsListItemsReadOnly
        {
            get { return _isListItemsReadOnly; }
            set { _isListItemsReadOnly = value; }
        }
        #endregion

        /// <summary>
        /// Gate called before every change. Trace: not loading and read-only throws; loading with
        /// span NotLoaded sets Loaded and returns; loading with any other state changes nothing;
        /// not loading sets Dirty unless already Dirty.
        /// </summary>
        private void HandleEdit()
        {
            // Read-only is only checked outside loading, so a loader may fill a read-only list.
            if (!IsLoading && IsReadOnly)
            {
                throw new InvalidOperationException("A set operation cannot be performed on a read only domain object.");
            }

            if (IsLoading)
            {
                // Only the first edit during loading moves the state; later loading edits leave
                // Loaded as it is.
                if (LoadSpan.State == LoadSpanState.NotLoaded)
                {
                    LoadSpan.SetState(LoadSpanState.Loaded);
                    return;
                }
            }

            if (!IsLoading)
            {
                // Any edit outside loading, including one on an empty list, ends with the span
                // Dirty.
                if (LoadSpan.State != LoadSpanState.Dirty)
                {
                    LoadSpan.SetState(LoadSpanState.Dirty);
                }
            }
        }


        /// <summary>
        /// Merges the specified items.
        /// </summary>
        /// <param name="items">The items.</param>
        public void Merge(EntityList<TEntity, TLoadSpan> items)
        {
            // HandleEdit runs once even when every incoming item is already present and nothing is
            // added.
            HandleEdit();

            // Enumerating a null argument throws NullReferenceException.
            foreach (TEntity _entity in items)
            {
                // Contains uses the entity's equality, so an equal item already present is
                // skipped; an item repeated within the argument is added once, because it is
                // present after the first add.
                if (!Items.Contains(_entity))
                {
                    if (IsListItemsReadOnly)
                    {
                        _entity.SetReadOnly();
                    }
                    Items.Add(_entity);
                    // The item was absent before Add, so IndexOf finds it at the end: with 4 items
                    // before, the event carries index 4.
                    OnInserted(IndexOf(_entity), _entity);
                }
            }
        }

        /// <summary>
        /// Find, FindAll and FindIndex delegate to List&lt;T&gt;, run no HandleEdit and leave the
        /// span state unchanged; FindAll returns a new List, so editing it does not change this
        /// collection.
        /// </summary>
        public TEntity Find(Predicate<TEntity> match)
        {
            return Items.Find(match);
        }

        public List<TEntity> FindAll(Predicate<TEntity> match)
        {
            return Items.FindAll(match);
        }

        public int FindIndex(Predicate<TEntity> match)
        {
            return Items.FindIndex(match);
        }
        /// <summary>
        /// Gets and returns an array of integers representing all the identifiers of all the entities in this collection directly.
        /// </summary>
        /// <returns></returns>
        public int[] GetIdentifiers()
        {
            // Identifiers come out in list order; items with identifiers 7 then 3 give [7, 3], and
            // an empty list gives an empty array.
            int[] _identifiers = new int[Items.Count];
            for (int i = 0; i < Items.Count; i++)
            {
                _identifiers[i] = Items[i].Identifier;
            }
            return _identifiers;
        }

        /// <summary>
        /// Returns The index of the specified item  in the collection.
        /// </summary>
        /// <param name="item">Report item whose index is to be fetched.</param>
        /// <returns>The index of the specified item  in the collection.</returns>
        public int IndexOf(TEntity item)
        {
            return Items.IndexOf(item);
        }

        /// <summary>
        /// Inserts the specified item into the collection at the specified position.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="item">Report item to be inserted into the container.</param>
        public void Insert(int index, TEntity item)
        {
            // An index equal to Count appends; a larger or negative index makes List.Insert throw
            // ArgumentOutOfRangeException.
            HandleEdit();

            if (IsListItemsReadOnly)
            {
                item.SetReadOnly();
            }
            Items.Insert(index, item);
            OnInserted(index, item);
        }

        /// <summary>
        /// Removes the child at the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        public void RemoveAt(int index)
        {
            HandleEdit();

            object value = null;

            // The item is read before removal so the Removed event can carry it; for an
            // out-of-range index the value stays null, but Items.RemoveAt then throws
            // ArgumentOutOfRangeException, so no event is raised.
            if (index >= 0 && index < Items.Count)
            {
                value = (object)Items[index];
            }

            Items.RemoveAt(index);
            OnRemoved(index, value);
        }

        public void Sort()
        {
            // Uses the entities' default comparison, so List.Sort throws InvalidOperationException
            // when TEntity has none; reordering raises no event and leaves the span state
            // unchanged.
            Items.Sort();
        }

        /// <summary>
        /// Sorts this instance.
        /// </summary>
        public void Sort(string gridViewSortExpression)
        {
            // An empty expression leaves the order unchanged. Trace for "Name Priority DESC": the
            // " DESC" suffix sets Desc and is cut from its last occurrence, leaving "Name
            // Priority", which splits into the property names Name and Priority.
            if (gridViewSortExpression != string.Empty)
            {
                Fenvolia.Collections.GenericComparer<TEntity>.SortDirection sortDirection = Fenvolia.Collections.GenericComparer<TEntity>.SortDirection.Asc;
                // Without either suffix the direction stays Asc and the whole expression is split
                // into property names.
                if (gridViewSortExpression.Contains(" ASC") == true)
                    gridViewSortExpression = gridViewSortExpression.Remove(gridViewSortExpression.LastIndexOf(" ASC"));
                else if (gridViewSortExpression.Contains(" DESC") == true)
                {
                    sortDirection = Fenvolia.Collections.GenericComparer<TEntity>.SortDirection.Desc;
                    gridViewSortExpression = gridViewSortExpression.Remove(gridViewSortExpression.LastIndexOf(" DESC"));
                }
                string[] sortProperties = gridViewSortExpression.Split(new char[] { ' ' });
                Items.Sort(new Fenvolia.Collections.GenericComparer<TEntity>(sortDirection, sortProperties));
            }
        }

        /// <summary>
        /// Sorts this instance.
        /// </summary>
        /// <param name="comparer">The comparer.</param>
        public void Sort(Fenvolia.Collections.GenericComparer<TEntity> comparer)
        {
            // Sorts in place with the supplied comparer, again without HandleEdit or events.
            Items.Sort(comparer);
        }

        #region IList<TEntity> Members

        public TEntity this[int index]
        {
            get
            {
                return Items[index];
            }
            set
            {
                // The setter replaces the item in place; unlike Insert and Add it raises no
                // Inserted or Removed event.
                HandleEdit();

                if (IsListItemsReadOnly)
                {
                    value.SetReadOnly();
                }
                Items[index] = value;
            }
        }

        #endregion

        #region ICollection<TEntity> Members
        /// <summary>
        /// Gets the number of elements contained in the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
        /// </summary>
        /// <value></value>
        /// <returns>The number of elements contained in the <see cref="T:System.Collections.Generic.ICollection`1"></see>.</returns>
        public int Count
        {
            get { return Items.Count; }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="T:System.Collections.Generic.ICollection`1"></see> is read-only.
        /// </summary>
        /// <value></value>
        /// <returns>
        /// true if the <see cref="T:System.Collections.Generic.ICollection`1"></see> is read-only; otherwise, false.
        /// </returns>
        bool ICollection<TEntity>.IsReadOnly
        {
            // Reports the inner List<T>, which is false for ICollection<TEntity>, independent of
            // this class's IsReadOnly property.
            get { return (Items as ICollection<TEntity>).IsReadOnly; }
        }

        /// <summary>
        /// Adds an item to the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
        /// </summary>
        /// <param name="item">The item to add.</param>
        public void Add(TEntity item)
        {
            // HandleEdit runs before the item is stored, so a read-only list outside loading
            // throws before anything changes.
            HandleEdit();

            if (IsListItemsReadOnly)
            {
                item.SetReadOnly();
            }
            Items.Add(item);
            OnInserted(IndexOf(item), item);
        }

        public void Clear()
        {
            // HandleEdit runs even when the list is already empty, so clearing an empty list still
            // marks the span Dirty outside loading.
            HandleEdit();

            Items.Clear();

            // Cleared carries no arguments; listeners must treat every earlier index as gone.
            OnCleared();
        }

        public bool Contains(TEntity item)
        {
            return Items.Contains(item);
        }

        public void CopyTo(TEntity[] array, int arrayIndex)
        {
            Items.CopyTo(array, arrayIndex);
        }

        public bool Remove(TEntity item)
        {
            HandleEdit();

            // The index is taken before removal because IndexOf can no longer find the item
            // afterwards.
            int index = Items.IndexOf(item);

            bool result = Items.Remove(item);

            // A missing item returns false and raises no event, though HandleEdit has already run.
            if (result)
            {
                OnRemoved(index, item);
            }

            return result;
        }
        #endregion

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Collections.Generic.IEnumerator`1"></see> that can be used to iterate through the collection.
        /// </returns>
        public IEnumerator<TEntity> GetEnumerator()
        {
            return Items.GetEnumerator();
        }

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable)Items).GetEnumerator();
        }

        #endregion

        #region IList Members
        /// <summary>
        /// The non-generic ICollection members delegate to the inner List's own implementation.
        /// </summary>
        int ICollection.Count
        {
            get { return Items.Count; }
        }
        bool ICollection.IsSynchronized
        {
            get { return (Items as IList).IsSynchronized; }
        }
        object ICollection.SyncRoot
        {
            get { return (Items as IList).SyncRoot; }
        }
        void ICollection.CopyTo(Array array, int index)
        {
            (Items as IList).CopyTo(array, index);
        }

        /// <summary>
        /// Adds an item to the <see cref="T:System.Collections.IList"></see>.
        /// </summary>
        /// <param name="value">The object to add to the <see cref="T:System.Collections.IList"></see>.</param>
        /// <returns>
        /// The position into which the new element was inserted.
        /// </returns>
        int IList.Add(object value)
        {
            HandleEdit();

            // Only values that are IEntity receive SetReadOnly; any other value goes to the inner
            // List unchanged.
            if (IsListItemsReadOnly && value is IEntity)
            {
                (value as IEntity).SetReadOnly();
            }

            // List<T> throws ArgumentException here when value is not a TEntity; on success the
            // result is the new position, Count minus one.
            int result = (Items as IList).Add(value);

            OnInserted(result, value);

            return result;
        }

        bool IList.IsFixedSize
        {
            get { return (Items as IList).IsFixedSize; }
        }

        bool IList.IsReadOnly
        {
            get { return (Items as IList).IsReadOnly; }
        }

        /// <summary>
        /// Removes all items from the <see cref="T:System.Collections.IList"></see>.
        /// </summary>
        /// <exception cref="T:System.NotSupportedException">
        /// The <see cref="T:System.Collections.IList"></see> is read-only.
        /// </exception>
        void IList.Clear()
        {
            HandleEdit();

            (Items as IList).Clear();

            OnCleared();
        }

        /// <summary>
        /// Determines whether the <see cref="T:System.Collections.IList"></see> contains a specific value.
        /// </summary>
        /// <param name="value">The object to locate in the <see cref="T:System.Collections.IList"></see>.</param>
        /// <returns>
        /// true if the <see cref="T:System.Object"></see> is found in the <see cref="T:System.Collections.IList"></see>; otherwise, false.
        /// </returns>
        bool IList.Contains(object value)
        {
            return (Items as IList).Contains(value);
        }

        /// <summary>
        /// Determines the index of a specific item in the <see cref="T:System.Collections.IList"></see>.
        /// </summary>
        /// <param name="value">The object to locate in the <see cref="T:System.Collections.IList"></see>.</param>
        /// <returns>
        /// The index of value if found in the list; otherwise, -1.
        /// </returns>
        int IList.IndexOf(object value)
        {
            return (Items as IList).IndexOf(value);
        }

        /// <summary>
        /// Inserts an item to the <see cref="T:System.Collections.IList"></see> at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which value should be inserted.</param>
        /// <param name="value">The object to insert into the <see cref="T:System.Collections.IList"></see>.</param>
        void IList.Insert(int index, object value)
        {
            HandleEdit();

            // Same read-only handling as IList.Add; the event reports the requested index.
            if (IsListItemsReadOnly && value is IEntity)
            {
                (value as IEntity).SetReadOnly();
            }

            (Items as IList).Insert(index, value);

            OnInserted(index, value);
        }

        /// <summary>
        /// Removes the first occurrence of a specific object from the <see cref="T:System.Collections.IList"></see>.
        /// </summary>
        /// <param name="value">The object to remove from the <see cref="T:System.Collections.IList"></see>.</param>
        void IList.Remove(object value)
        {
            HandleEdit();

            // The index is taken first; a value not in the list gives -1, Remove does nothing and
            // no event is raised.
            int index = (Items as IList).IndexOf(value);

            (Items as IList).Remove(value);

            if (index >= 0)
            {
                OnRemoved(index, value);
            }
        }

        void IList.RemoveAt(int index)
        {
            HandleEdit();

            object value = null;

            // As in the generic RemoveAt, an out-of-range index leaves value null and the inner
            // RemoveAt throws before the event.
            if (index >= 0 && index < (Items as ICollection).Count)
            {
                value = (Items as IList)[index];
            }

            (Items as IList).RemoveAt(index);

            OnRemoved(index, value);
        }

        object IList.this[int index]
        {
            get { return (Items as IList)[index]; }
            set
            {
                // The non-generic setter, like the generic one, replaces the item without raising
                // an event.
                HandleEdit();

                if (IsListItemsReadOnly && value is IEntity)
                {
                    (value as IEntity).SetReadOnly();
                }

                (Items as IList)[index] = value;
            }
        }
        #endregion

        #region Object Overrides

        #region Equals and GetHashCode

        /// <summary>
        /// Both null gives true; a null left side with non-null right, or a right side of another
        /// runtime type, gives false. Types must match exactly, so an AlertCollection never equals
        /// a plain EntityList&lt;Alert, AlertLoadSpan&gt; holding the same items.
        /// </summary>
        public static bool operator ==(EntityList<TEntity, TLoadSpan> ListA, Object listB)
        {
            if ((object)ListA == null && listB == null)
            {
                return true;
            }
            else if ((object)ListA != null && listB is EntityList<TEntity, TLoadSpan>)
            {
                if (ListA.GetType() == listB.GetType())
                {
                    // Each side must contain every item of the other, then the counts must match.
                    foreach (TEntity _entity in ListA)
                    {
                        if (!(listB as EntityList<TEntity, TLoadSpan>).Contains(_entity))
                        {
                            return false;
                        }
                    }

                    foreach (TEntity _entity in (listB as EntityList<TEntity, TLoadSpan>))
                    {
                        if (!ListA.Contains(_entity))
                        {
                            return false;
                        }
                    }

                    if (ListA.Count != (listB as EntityList<TEntity, TLoadSpan>).Count)
                    {
                        return false;
                    }

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Mirrors the equality operator branch by branch with each result inverted.
        /// </summary>
        public static bool operator !=(EntityList<TEntity, TLoadSpan> listA, Object listB)
        {
            if ((object)listA == null && listB == null)
            {
                return false;
            }
            else if ((object)listA != null && listB is EntityList<TEntity, TLoadSpan>)
            {
                if (listA.GetType() == listB.GetType())
                {
                    foreach (TEntity _entity in listA)
                    {
                        if (!(listB as EntityList<TEntity, TLoadSpan>).Contains(_entity))
                        {
                            return true;
                        }
                    }

                    foreach (TEntity _entity in (listB as EntityList<TEntity, TLoadSpan>))
                    {
                        if (!listA.Contains(_entity))
                        {
                            return true;
                        }
                    }

                    if (listA.Count != (listB as EntityList<TEntity, TLoadSpan>).Count)
                    {
                        return true;
                    }

                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Applies the same content comparison as the equality operator, with this instance as the
        /// left side.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is EntityList<TEntity, TLoadSpan>)
            {
                if (this.GetType() == obj.GetType())
                {
                    foreach (TEntity _entity in this)
                    {
                        if (!(obj as EntityList<TEntity, TLoadSpan>).Contains(_entity))
                        {
                            return false;
                        }
                    }

                    foreach (TEntity _entity in (obj as EntityList<TEntity, TLoadSpan>))
                    {
                        if (!this.Contains(_entity))
                        {
                            return false;
                        }
                    }

                    if (this.Count != (obj as EntityList<TEntity, TLoadSpan>).Count)
                    {
                        return false;
                    }

                    return true;
                }
            }
            return false;
        }


        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #endregion

        #endregion

    }

    #endregion

    #region ActiveDirectoryDefinitionCollection Collection
	
	/// <summary>
	/// Each collection below only fixes the entity and load-span type arguments; its parameterless
	/// constructor chains to the base and sets nothing up until first use.
	/// </summary>
	public class ActiveDirectoryDefinitionCollection : Fenvolia.cSupport.Entities.Collections.EntityList<ActiveDirectoryDefinition, ActiveDirectoryDefinitionLoadSpan>
	{
		public ActiveDirectoryDefinitionCollection() : base(){}
	}

	#endregion

	#region AlertCollection Collection
	
	public class AlertCollection : Fenvolia.cSupport.Entities.Collections.EntityList<Alert, AlertLoadSpan>
	{
		public AlertCollection() : base(){}
	}

	#endregion

	#region AlertCustomNotificationAttachmentCollection Collection
	
	public class AlertCustomNotificationAttachmentCollection : Fenvolia.cSupport.Entities.Collections.EntityList<AlertCustomNotificationAttachment, AlertCustomNotificationAttachmentLoadSpan>
	{
		public AlertCustomNotificationAttachmentCollection() : base(){}
	}

	#endregion

	#region AlertCustomNotificationCollection Collection
	
	public class AlertCustomNotificationCollection : Fenvolia.cSupport.Entities.Collections.EntityList<AlertCustomNotification, AlertCustomNotificationLoadSpan>
	{
		public AlertCustomNotificationCollection() : base(){}
	}

	#endregion

	#region ArchivedIncidentCollection Collection
	
	public class ArchivedIncidentCollection : Fenvolia.cSupport.Entities.Collections.EntityList<ArchivedIncident, ArchivedIncidentLoadSpan>
	{
		public ArchivedIncidentCollection() : base(){}
	}

	#endregion

	#region AssetAttachmentCollection Collection
	
	public class AssetAttachmentCollection : Fenvolia.cSupport.Entities.Collections.EntityList<AssetAttachment, AssetAttachmentLoadSpan>
	{
		public AssetAttachmentCollection() : base(){}
	}

	#endregion

	#region AssetCustomNotificationAttachmentCollection Collection
	
	public class AssetCustomNotificationAttachmentCollection : Fenvolia.cSupport.Entities.Collections.EntityList<AssetCustomNotificationAttachment, AssetCustomNotificationAttachmentLoadSpan>
	{
		public AssetCustomNotificationAttachmentCollection() : base(){}
	}

	#endregion

	#region AssetCustomNotificationCollection Collection
	
	public class AssetCustomNotificationCollection : Fenvolia.cSupport.Entities.Collections.EntityList<AssetCustomNotification, AssetCustomNotificationLoadSpan>
	{
		public AssetCustomNotificationCollection() : base(){}
	}

	#endregion

	#region AssetProfileCollection Collection
	
	public class AssetProfileCollection : Fenvolia.cSupport.Entities.Collections.EntityList<AssetProfile, AssetProfileLoadSpan>
	{
		public AssetProfileCollection() : base(){}
	}

	#endregion

	#region AssetRDBIntegrationDefinitionCollection Collection
	
	public class AssetRDBIntegrationDefinitionCollection : Fenvolia.cSupport.Entities.Collections.EntityList<AssetRDBIntegrationDefinition, AssetRDBIntegrationDefinitionLoadSpan>
	{
		public AssetRDBIntegrationDefinitionCollection() : base(){}
	}

	#endregion

	#region AssetTypeCustomNotificationMapCollection Collection
	
	public class AssetTypeCustomNotificationMapCollection : Fenvolia.cSupport.Entities.Collections.EntityList<AssetTypeCustomNotificationMap, AssetTypeCustomNotificationMapLoadSpan>
	{
		public AssetTypeCustomNotificationMapCollection() : base(){}
	}

	#endregion

	#region AssigneeTimelineEventCollection Collection
	
	public class AssigneeTimelineEventCollection : Fenvolia.cSupport.Entities.Collections.EntityList<AssigneeTimelineEvent, AssigneeTimelineEventLoadSpan>
	{
		public AssigneeTimelineEventCollection() : base(){}
	}

	#endregion

	#region BuiltServiceCatalogEntryCollection Collection
	
	public class BuiltServiceCatalogEntryCollection : Fenvolia.cSupport.Entities.Collections.EntityList<BuiltServiceCatalogEntry, BuiltServiceCatalogEntryLoadSpan>
	{
		public BuiltServiceCatalogEntryCollection() : base(){}
	}

	#endregion

	#region CategoryTimelineEventCollection Collection
	
	public class CategoryTimelineEventCollection : Fenvolia.cSupport.Entities.Collections.EntityList<CategoryTimelineEvent, CategoryTimelineEventLoadSpan>
	{
		public CategoryTimelineEventCollection() : base(){}
	}

	#endregion

	#region ChangeApprovalHistoryCollection Collection
	
	public class ChangeApprovalHistoryCollection : Fenvolia.cSupport.Entities.Collections.EntityList<ChangeApprovalHistory, ChangeApprovalHistoryLoadSpan>
	{
		public ChangeApprovalHistoryCollection() : base(){}

        /// <summary>
        /// Each Api item goes through the entity's explicit conversion operator and then Add, so on
        /// this fresh, non-loading list the first Add marks the span Dirty. A null argument throws
        /// on enumeration, and an empty one returns an empty collection whose span is untouched.
        /// </summary>
        public static ChangeApprovalHistoryCollection ConvertFromApiList(
            List<Fenvolia.cSupport.Api.Entities.ChangeApprovalHistory> apiChangeApprovalHistoryList)
        {
            ChangeApprovalHistoryCollection result =
                new ChangeApprovalHistoryCollection();

            foreach (Fenvolia.cSupport.Api.Entities.ChangeApprovalHistory apiChangeApprovalHistory in
                apiChangeApprovalHistoryList)
            {
                result.Add((ChangeApprovalHistory)apiChangeApprovalHistory);
            }

            return result;
        }

        /// <summary>
        /// Converts in the other direction by casting each entity to the Api type; only enumeration
        /// is used, so the source collection's span state does not change.
        /// </summary>
        public static List<Fenvolia.cSupport.Api.Entities.ChangeApprovalHistory>
            ConvertToApiList(ChangeApprovalHistoryCollection ChangeApprovalHistoryCollection)
        {
            List<Fenvolia.cSupport.Api.Entities.ChangeApprovalHistory> result =
                new List<Fenvolia.cSupport.Api.Entities.ChangeApprovalHistory>();

            foreach (ChangeApprovalHistory
                    changeApprovalHistory in ChangeApprovalHistoryCollection)
            {
                result.Add((Fenvolia.cSupport.Api.Entities.ChangeApprovalHistory)changeApprovalHistory);
            }

            return result;
        }
	}

	#endregion

	#region ChangeAttachmentCollection Collection
	
	public class ChangeAttachmentCollection : Fenvolia.cSupport.Entities.Collections.EntityList<ChangeAttachment, ChangeAttachmentLoadSpan>
	{
		public ChangeAttachmentCollection() : base(){}
	}

	#endregion

	#region ChangeAuditHistoryCollection Collection
	
	public class ChangeAuditHistoryCollection : Fenvolia.cSupport.Entities.Collections.EntityList<ChangeAuditHistory, ChangeAuditHistoryLoadSpan>
	{
		public ChangeAuditHistoryCollection() : base(){}

        /// <summary>
        /// Same conversion pattern as ChangeApprovalHistoryCollection: cast each item, then Add,
        /// which marks the new collection's span Dirty.
        /// </summary>
        public static ChangeAuditHistoryCollection ConvertFromApiList(
            List<Fenvolia.cSupport.Api.Entities.ChangeAuditHistory> apiChangeAuditHistoryList)
        {
            ChangeAuditHistoryCollection result =
                new ChangeAuditHistoryCollection();

            foreach (Fenvolia.cSupport.Api.Entities.ChangeAuditHistory apiChangeAuditHistory in
                apiChangeAuditHistoryList)
            {
                result.Add((ChangeAuditHistory)apiChangeAuditHistory);
            }

            return result;
        }

        public static List<Fenvolia.cSupport.Api.Entities.ChangeAuditHistory>
            ConvertToApiList(ChangeAuditHistoryCollection ChangeAuditHistoryCollection)
        {
            List<Fenvolia.cSupport.Api.Entities.ChangeAuditHistory> result =
                new List<Fenvolia.cSupport.Api.Entities.ChangeAuditHistory>();

            foreach (ChangeAuditHistory
                    changeAuditHistory in ChangeAuditHistoryCollection)
            {
                result.Add((Fenvolia.cSupport.Api.Entities.ChangeAuditHistory)changeAuditHistory);
            }

            return result;
        }
	}

	#endregion

	#region ChangeCollection Collection
	
	public class ChangeCollection : Fenvolia.cSupport.Entities.Collections.EntityList<Change, ChangeLoadSpan>
	{
		public ChangeCollection() : base(){}

        /// <summary>
        /// Builds a ChangeCollection from Api changes one cast at a time; the first Add marks the
        /// new collection's span Dirty.
        /// </summary>
        public static ChangeCollection ConvertFromApiList(
            List<Fenvolia.cSupport.Api.Entities.Change> apiChangeList)
        {
            ChangeCollection result =
                new ChangeCollection();

            foreach (Fenvolia.cSupport.Api.Entities.Change apiChange in
                apiChangeList)
            {
                result.Add((Change)apiChange);
            }

            return result;
        }

        /// <summary>
        /// Reads the collection without HandleEdit and returns a new list of Api changes in the
        /// same order.
        /// </summary>
        public static List<Fenvolia.cSupport.Api.Entities.Change>
            ConvertToApiList(ChangeCollection ChangeCollection)
        {
            List<Fenvolia.cSupport.Api.Entities.Change> result =
                new List<Fenvolia.cSupport.Api.Entities.Change>();

            foreach (Change
                    change in ChangeCollection)
            {
                result.Add((Fenvolia.cSupport.Api.Entities.Change)change);
            }

            return result;
        }
	}

	#endregion

	#region ChangeConfigurationCollection Collection
	
	public class ChangeConfigurationCollection : Fenvolia.cSupport.Entities.Collections.EntityList<ChangeConfiguration, ChangeConfigurationLoadSpan>
	{
		public ChangeConfigurationCollection() : base(){}
	}

	#endregion

	#region ChangeCorrespondenceHistoryCollection Collection
	
	public class ChangeCorrespondenceHistoryCollection : Fenvolia.cSupport.Entities.Collections.EntityList<ChangeCorrespondenceHistory, ChangeCorrespondenceHistoryLoadSpan>
	{
		public ChangeCorrespondenceHistoryCollection() : base(){}
	}

	#endregion

}
