using System;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// PurchaseCustomNumberConfigCollectionProvider provides access to the 
	/// persistence of loading entities of 
	/// type 
	/// <see cref="Fenvolia.cSupport.Entities.PurchaseCustomNumberConfig"/>.
	/// </summary>
	/// <remarks>
	/// When customization implements extension methods, you will need to
	/// use the more specialized collections implementation in order to
	/// access those methods.
	/// </remarks>
	internal class PurchaseCustomNumberConfigCollectionProvider : PurchaseCustomNumberConfigProviderBase
	{			
		#region Get Methods

		/// <summary>
		/// Gets a collection of 
		/// <see cref="Fenvolia.cSupport.Entities.PurchaseCustomNumberConfig"/> 
		/// from the underlying data store.
		/// </summary>
		/// <param name="loadSpan">When not null, specifies what additional data to lazy load.</param>
		/// <exception cref="ArgumentNullException">The argument loadSpan is null.</exception>
		internal PurchaseCustomNumberConfigCollection Get(PurchaseCustomNumberConfigLoadSpan loadSpan)
		{
			// Validated before any load, so a null load span fails here with ArgumentNullException
			// and never reaches the data store.
			ValidateLoadSpan(loadSpan, "loadSpan");
			// No query is passed, so this overload asks for no filtering, ordering or paging.
			return LoadCollection(loadSpan, null);
		}

		/// <summary>
		/// Gets a collection of 
		/// <see cref="Fenvolia.cSupport.Entities.PurchaseCustomNumberConfig"/> 
		/// from the underlying data store.
		/// </summary>
		/// <param name="query">
		/// A <see cref="Fenvolia.Data.Access.EntityQuery"/> that specifies filtering, ordering, and paging for the load operation.
		/// </param>
		/// <param name="loadSpan">When not null, specifies what additional data to lazy load.</param>
		/// <exception cref="ArgumentNullException">The argument query is null.</exception>
		/// <exception cref="ArgumentNullException">The argument loadSpan is null.</exception>
		internal PurchaseCustomNumberConfigCollection Get(EntityQuery query, PurchaseCustomNumberConfigLoadSpan loadSpan)
		{
			// The query is checked before the load span, so when both are null the error names
			// query.
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}

			ValidateLoadSpan(loadSpan, "loadSpan");

			return LoadCollection(loadSpan, query);
		}

		#endregion

		#region Load Definitions
		/// <summary>
		/// Derives from the single-entity provider's definitions so both providers share the same
		/// column definitions.
		/// </summary>
		private class DataDefinitions : PurchaseCustomNumberConfigProvider.DataDefinitions
		{
		}
		#endregion
	}
}
