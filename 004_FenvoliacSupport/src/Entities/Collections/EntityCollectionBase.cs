using System;
using Fenvolia.cSupport.DomainObjects;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// Base for entity collections. It holds the loading and read-only flags, and it defines
	/// equality by the items held, not by their order or by reference.
	/// </summary>
	public abstract class EntityCollectionBase : Fenvolia.Collections.CollectionWithEvents
	{
		#region Constructors

		protected EntityCollectionBase() { }

		#endregion Constructors

		#region Methods
		#region Private

		private bool _readOnly = false;
		private bool _list_Items_ReadOnly = false;
		private bool _isLoading = false;

		#endregion Private

		#region Internal

		/// <summary>
		/// Clear this after loading. While it is set, VerifyIsEditable lets changes through even
		/// after SetReadOnly has been called.
		/// </summary>
		internal void SetLoadingStatus(bool loading)
		{
			_isLoading = loading;
		}

		internal void SetReadOnly()
		{
			_readOnly = true;
		}

		/// <summary>
		/// Items that are not EntityBase are skipped. The flag is set even when the list is empty.
		/// </summary>
		internal void SetItemsReadOnly()
		{
			foreach (object item in base.List)
				if (item is EntityBase)
					((EntityBase)item).SetReadOnly();

			// call base.List to avoid sub colelctions from being set to readonly.
			_list_Items_ReadOnly = true;
		}

		#endregion Internal

		#region Protected

		protected bool IsLoading
		{
			get { return _isLoading; }
		}

		protected bool SetListItemsReadOnly
		{
			get { return _list_Items_ReadOnly; }
		}

		#endregion Protected

		/// <summary>
		/// Throws only when the read-only flag is set and no load is in progress.
		/// </summary>
		internal void VerifyIsEditable()
		{
			if (!_isLoading)
			{
				if (_readOnly)
					throw new InvalidOperationException("A set operation cannot be performed on a read only domain object.");
			}
		}

		#region Collection Instance Methods

		public bool Contains(EntityBase value)
		{
			return base.List.Contains(value);
		}

		#endregion Collection Instance Methods

		#region Overloaded Operators

		/// <summary>
		/// Two nulls are equal. Otherwise both must be the same runtime type, each must hold every
		/// item of the other, and the counts must match. Order is ignored and duplicates are not
		/// paired one to one, so {x, x, y} and {x, y, y} compare equal. A null left side with a
		/// non-null right side is not equal.
		/// </summary>
		public static bool operator ==(EntityCollectionBase collectionA, object collectionB)
		{
			// If both are null, return true
			if ((object)collectionA == null && collectionB == null)
			{
				return true;
			}

			// If collectionA is not null and collectionB is a sub-class of EntityCollectionBase and they are the same type
			// then compare items.
			if ((object)collectionA != null && collectionB is EntityCollectionBase && collectionA.GetType() == collectionB.GetType())
			{
				EntityCollectionBase typedCollectionB = (EntityCollectionBase)collectionB;

				// Compare all members of A against B
				foreach (EntityBase object_A in collectionA)
				{
					if (!typedCollectionB.Contains(object_A))
					{
						return false;
					}
				}

				// Compare all members of B against A
				foreach (EntityBase object_B in typedCollectionB)
				{
					if (!collectionA.Contains(object_B))
					{
						return false;
					}
				}

				// If counts do not equal, then collections do not match.
				if (collectionA.Count != typedCollectionB.Count)
					return false;

				// else, all running match to here.
				return true;
			}

			// else, not same types or either one is not a sub-class of EntityCollectiobBase.
			return false;
		}

		/// <summary>
		/// Exact negation of operator ==, so change both together.
		/// </summary>
		public static bool operator !=(EntityCollectionBase collectionA, object collectionB)
		{
			// if both are nulls, they are equal.
			if ((object)collectionA == null && collectionB == null)
			{
				return false;
			}

			// If collectionA is not null and collectionB is a sub-class of EntityCollectionBase and they are the same type
			// then compare items.
			if ((object)collectionA != null && collectionB is EntityCollectionBase && collectionA.GetType() == collectionB.GetType())
			{
				EntityCollectionBase typedCollectionB = (EntityCollectionBase)collectionB;

				// Compare all members of A against B
				foreach (EntityBase object_A in collectionA)
				{
					if (!typedCollectionB.Contains(object_A))
					{
						return true;
					}
				}

				// Compare all members of B against A
				foreach (EntityBase object_B in typedCollectionB)
				{
					if (!collectionA.Contains(object_B))
					{
						return true;
					}
				}

				// If counts do not equal, then collections do not match.
				if (collectionA.Count != typedCollectionB.Count)
					return true;

				// else, all running match to here.
				return false;
			}

			// else, not same types or either one is not a sub-class of EntityCollectiobBase.
			return true;
		}

		/// <summary>
		/// Same rule as operator ==. A null argument returns false.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj is EntityCollectionBase && this.GetType() == obj.GetType())
			{
				EntityCollectionBase typedObj = (EntityCollectionBase)obj;

                // Compare all members of A against B
				foreach (EntityBase object_A in this)
				{
					if (!typedObj.Contains(object_A))
					{
						return false;
					}
				}

                // Compare all members of B against A
                foreach (EntityBase object_B in typedObj)
                {
                    if (!Contains(object_B))
					{
						return false;
					}
				}

				// If counts do not equal, then collections do not match.
				if (this.Count != typedObj.Count)
					return false;

                // else, all running match to here.
                return true;
			}

			// else, not same types or either one is not a sub-class of EntityCollectiobBase.
			return false;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		#endregion Overloaded Operators

		#endregion Methods
	}
}
