using System;
using Fenvolia.Data;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;

using Fenvolia.cSupport;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Providers.Generated;

using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// This type implements the ServiceCatalogCollection provider.
	/// </summary>
	internal class ServiceCatalogCollectionProvider : ServiceCatalogProviderBase
	{	
		#region Public methods
		#region Get
		/// <summary>
		/// Loads an entity collection of type <see cref="ServiceCatalogCollection"/> according to the provided load span.
		/// </summary>
		/// <param name="loadSpan">The <see cref="ServiceCatalogLoadSpan"/> to use to load the <see cref="ServiceCatalogCollection"/>.</param>
		/// <returns>An entity collection of type <see cref="ServiceCatalogCollection"/> according to the provided load span.</returns>
		internal ServiceCatalogCollection Get(ServiceCatalogLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			// A null query selects every entry with no filter or sort, using the default timeout
			// of 30.
			return LoadCollection(loadSpan, null);
		}
		
		/// <summary>
		/// Loads an entity collection of type <see cref="ServiceCatalogCollection"/> according to the provided query and load span.
		/// </summary>
		/// <param name="query">An <see cref="EntityQuery"/> to use to load the <see cref="ServiceCatalogCollection"/>.</param>
		/// <param name="loadSpan">The <see cref="ServiceCatalogLoadSpan"/> to use to load the <see cref="ServiceCatalogCollection"/>.</param>
		/// <returns>An entity collection of type <see cref="ServiceCatalogCollection"/> according to the provided load span.</returns>
		internal ServiceCatalogCollection Get(EntityQuery query, ServiceCatalogLoadSpan loadSpan)
		{
			// This overload requires a query; Get(loadSpan) loads all entries.
			if (query == null)
			{
		  		throw new ArgumentNullException("query");
			}

			ValidateLoadSpan(loadSpan, "loadSpan");

			return LoadCollection(loadSpan, query);
		}
		#endregion
		#endregion
		
		#region DataDefinitions class
		/// <summary>
		/// This class adds no members. The statements inherited from ServiceCatalogProviderBase use
		/// DataDefinitionsBase directly.
		/// </summary>
		private class DataDefinitions : ServiceCatalogProvider.DataDefinitions
		{
		}
		#endregion	
	}
}
