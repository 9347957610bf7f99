using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Provides all data access operations for entity collections.
	/// </summary>
	internal class EudHomePageLayoutPreferenceCollectionProvider: EudHomePageLayoutPreferenceProviderBase
	{
		#region Data Definitions

		/// <summary>
		/// Provides data definitions for the EUD_HOME_PAGE_LAYOUT_PREFERENCES table.
		/// </summary>
		private class DataDefinitions: EudHomePageLayoutPreferenceProvider.DataDefinitions
		{
		}

		#endregion Data Definitions

		#region Public Methods

		/// <summary>
		/// Gets a collection of EudHomePageLayoutPreference entities using the specified load span.
		/// </summary>
		/// <param name="loadSpan">The load span used to retrieve EudHomePageLayoutPreference entities.</param>
		/// <returns>EudHomePageLayoutPreferenceCollection</returns>
		internal EudHomePageLayoutPreferenceCollection Get(EudHomePageLayoutPreferenceLoadSpan loadSpan)
		{
			// The load span is checked before any data access, so an invalid span fails without
			// touching the database.
			this.ValidateLoadSpan(loadSpan, "loadSpan");
			// Only this overload passes a null query to LoadCollection; the filtered overload
			// below rejects null.
			return base.LoadCollection(loadSpan, null);
		}

		/// <summary>
		/// Gets a collection of EudHomePageLayoutPreference entities using the specified query definition and load span.
		/// </summary>
		/// <param name="query">The query used to retrieve EudHomePageLayoutPreference entities.</param>
		/// <param name="loadSpan">The load span used to retrieve EudHomePageLayoutPreference entities.</param>
		/// <returns>EudHomePageLayoutPreferenceCollection</returns>
		internal EudHomePageLayoutPreferenceCollection Get(EntityQuery query, EudHomePageLayoutPreferenceLoadSpan loadSpan)
		{
			// The query is checked before the load span, so when both are null the caller gets the
			// "query" argument error.
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}
			this.ValidateLoadSpan(loadSpan, "loadSpan");
			return base.LoadCollection(loadSpan, query);
		}

		#endregion Public Methods
	}
}
