using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.Data.Access;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Provides methods for interacting with Email Message Rules.
	/// </summary>
	internal class EmailMessageRuleCollectionProvider
		: Generated.EmailMessageRuleProviderBase
	{
		#region Internals

		/// <summary>
		/// Gets an EmailMessageRuleCollection based on the supplied
		/// LoadSpan.
		/// </summary>
		/// <param name="loadSpan">
		/// EmailMessageRuleLoadSpan instance used to determine what data to load.
		/// </param>
		/// <returns></returns>
		internal EmailMessageRuleCollection
			Get(EmailMessageRuleLoadSpan loadSpan)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");
			
			EntityQuery query = new EntityQuery();

			// 1=1 is an always-true condition that lets the ORDER BY ride in the where text, so
			// all rules load sorted by ORDERING.
			query.CustomWhereCondition = "1=1 ORDER BY ORDERING";

			return this.LoadCollection(loadSpan, query);
		}

		/// <summary>
		/// Gets an EmailMessageRuleCollection based on the supplied
		/// LoadSpan and the supplied EntityQuery.
		/// </summary>
		/// <param name="query">
		/// EntityQuery instance used to determine which entities to load.
		/// </param>
		/// <param name="loadSpan">
		/// EmailMessageRuleLoadSpan instance used
		/// to determine what data to load.
		/// </param>
		/// <returns></returns>
		internal EmailMessageRuleCollection Get(
			EntityQuery query, EmailMessageRuleLoadSpan loadSpan)
		{
			// The query is required. Unlike the load-span-only overload, no ORDERING sort is
			// added.
			if (query == null)
				throw new ArgumentNullException("query");

			this.ValidateLoadSpan(loadSpan, "loadSpan");

			return this.LoadCollection(loadSpan, query);
		}

		#endregion Internals

		/// <summary>
		/// Nested class containing the data definitions
		/// specific to the EmailMessageRuleCollectionProvider.
		/// </summary>
		private new class DataDefinitions : EmailMessageRuleProvider.DataDefinitions
		{

		}
	}
}
