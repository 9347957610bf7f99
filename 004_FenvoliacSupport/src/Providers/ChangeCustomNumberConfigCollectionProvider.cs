namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Provider class for the <see cref="Fenvolia.cSupport.Entities.Collections.ChangeCustomNumberConfigCollection"/>
	/// </summary>
	internal class ChangeCustomNumberConfigCollectionProvider : Generated.ChangeCustomNumberConfigProviderBase
	{
		/// <summary>
		/// Inherits the single-entity provider's data definitions so both providers share one set.
		/// </summary>
		private class DataDefinitions : ChangeCustomNumberConfigProvider.DataDefinitions { };

		#region Get Methods

		/// <summary>
		/// Retrieves the collection for the specified load span.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <returns></returns>
		internal Fenvolia.cSupport.Entities.Collections.ChangeCustomNumberConfigCollection
			Get(
			Fenvolia.cSupport.Entities.LoadSpans.ChangeCustomNumberConfigLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			// The cast picks the EntityQuery overload; a null query loads the collection without a
			// filter.
			return base.LoadCollection(loadSpan, (Fenvolia.cSupport.EntityQuery)null);
		}

		/// <summary>
		/// Retrieves the collection matching the specified query.
		/// </summary>
		/// <param name="query">The query.</param>
		/// <param name="loadSpan">The load span.</param>
		/// <returns></returns>
		internal Fenvolia.cSupport.Entities.Collections.ChangeCustomNumberConfigCollection
			Get(
			Fenvolia.cSupport.EntityQuery query, Fenvolia.cSupport.Entities.LoadSpans.ChangeCustomNumberConfigLoadSpan loadSpan)
		{
			// Here a null query is rejected instead of meaning no filter; callers wanting every
			// record use the other overload.
			if (query == null)
			{
				throw new System.ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");
			return base.LoadCollection(loadSpan, query);
		}

		#endregion

	}	//End of class
}		//End of namespace
