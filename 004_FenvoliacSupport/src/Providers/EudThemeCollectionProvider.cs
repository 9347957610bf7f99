using System;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	///		This Provider class is used to handle the database functions for the <see cref="Fenvolia.cSupport.Entities.Collections.EudThemeCollection"/> Entity object,
	///		located in the database within the EUD_THEMES table.
	/// </summary>
	internal class EudThemeCollectionProvider : Generated.EudThemeProviderBase
	{
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="EudThemeCollectionProvider"/> class.
		/// </summary>
		public EudThemeCollectionProvider() : base()
		{	
		}
		#endregion

		#region Methods
		#region Get
		/// <summary>
		///		Gets a EudThemeCollection entity using the specified load span.
		/// </summary>
		/// <param name="loadSpan">A load span that defines which entity properties will be loaded.</param>
		/// <remarks>
		///		The property list of the entities contained within the EudThemeCollection are defined within the load span.
		/// </remarks>
		/// <returns>A list of entities.</returns>
		internal EudThemeCollection Get(EudThemeLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			// No query is passed, so this overload adds no filter of its own.
			return LoadCollection(loadSpan, null);
		}

		/// <summary>
		///		Gets a EudThemeCollection entity using the specified load span.
		/// </summary>
		/// <param name="query">A search query object.</param>
		/// <param name="loadSpan">A load span that defines which entity properties will be loaded.</param>
		/// <remarks>
		///		The property list of the entities contained within the EudThemeCollection are defined within the load span.
		/// </remarks>
		/// <returns>A list of entities.</returns>
		internal EudThemeCollection Get(EntityQuery query, EudThemeLoadSpan loadSpan)
		{
			// This overload requires a query. The loadSpan-only overload serves callers that have
			// no criteria.
			if(query == null)
				throw new ArgumentNullException("query");

			ValidateLoadSpan(loadSpan, "loadSpan");

			return LoadCollection(loadSpan, query);
		}
		#endregion
		#endregion

		#region Classes
		private class DataDefinitions : EudThemeProvider.DataDefinitions
		{
		}
		#endregion
	}
}
