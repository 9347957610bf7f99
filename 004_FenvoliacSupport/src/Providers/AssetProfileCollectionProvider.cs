using System;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Provider for managing the read-only collection of entities of type AssetProfileCollection.
	/// </summary>
	internal class AssetProfileCollectionProvider : Generated.AssetProfileProviderBase
	{
		#region Internal Methods

		/// <summary>
		/// Gets the collection of entities from the underlying data source.
		/// </summary>
		/// <param name="loadSpan">
		/// Flags that specify how much data should be loaded for each <see cref="Entities.AssetProfile"/>
		/// instance.</param>
		/// <returns>The loaded collection.</returns>
		internal Fenvolia.cSupport.Entities.Collections.AssetProfileCollection Get(Fenvolia.cSupport.Entities.LoadSpans.AssetProfileLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			// The cast gives the null the EntityQuery type; passing no query is what separates
			// this overload from the filtered and ordered one.
			return base.LoadCollection(loadSpan, (EntityQuery)null);
		}

		/// <summary>
		/// Gets the collection of entities from the underlying data source applying the supplied
		/// ordering and filtering.
		/// </summary>
		/// <param name="loadSpan">
		/// Flags that specify how much data should be loaded for each <see cref="Entities.AssetProfile"/>
		/// instance.</param>
		/// <param name="query">The query to apply when retrieving the collection from the database.</param>
		/// <returns>The loaded collection.</returns>
		internal Fenvolia.cSupport.Entities.Collections.AssetProfileCollection Get(EntityQuery query, Fenvolia.cSupport.Entities.LoadSpans.AssetProfileLoadSpan loadSpan)
		{
			// A query is required here; callers with none use the other Get overload.
			if (query == null)
				throw new ArgumentNullException("query");
			// Query is checked first, so a call with both arguments invalid reports the query.
			ValidateLoadSpan(loadSpan, "loadSpan");
			return base.LoadCollection(loadSpan, query);
		}

		#endregion

		#region Nested Types

		/// <summary>
		/// Reuses AssetProfileProvider's definitions unchanged, visible only inside this provider.
		/// </summary>
		private class DataDefinitions : AssetProfileProvider.DataDefinitions
		{
		}

		#endregion
	}
}
