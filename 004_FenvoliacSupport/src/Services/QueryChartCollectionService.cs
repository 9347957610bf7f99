/*
 * Reads query charts through QueryChartCollectionProvider: unfiltered, filtered by an EntityQuery,
 * scoped to a support representative, or scoped to a representative and one Query. Each method
 * opens its own provider inside a using block, so no provider is shared, and each is disposed when
 * its result is returned. The methods that take a span validate it first. The count methods take
 * no span and skip that check.
 */
using System;
using System.Web;
using System.Net.Mail;
using System.Security.Cryptography;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	public class QueryChartCollectionService : ServiceBase
	{
		#region Constructor(s)
		
		private QueryChartCollectionService()
		{
		}

		#endregion
		/// <summary>
		/// Gets a QueryChartCollection for specified LoadSpan.
		/// </summary>
		/// <returns></returns>
		public static QueryChartCollection Get(QueryChartLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (QueryChartCollectionProvider provider = new QueryChartCollectionProvider())
			{
				return provider.Get(loadSpan);
			}
		}

		/// <summary>
		/// Gets a QueryChartCollection filtered by specified EntityQuery for specified LoadSpan.
		/// </summary>
		/// <returns></returns>
		public static QueryChartCollection Get(EntityQuery query, QueryChartLoadSpan loadSpan)
		{
			if (query == null)
			{
				throw (new ArgumentNullException("query"));
			}

			ValidateLoadSpan(loadSpan, "loadSpan");

			using (QueryChartCollectionProvider provider = new QueryChartCollectionProvider())
			{
				return provider.Get(query, loadSpan);
			}
		}

		/// <summary>
		/// Supplies a new, empty EntityQuery, so the rep-scoped provider call always receives a
		/// query object rather than null.
		/// </summary>
		public static QueryChartCollection Get(QueryChartLoadSpan loadSpan, SupportRepresentative currentRep)
		{
			return Get(loadSpan, currentRep, new EntityQuery());
		}

		/// <summary>
		/// Unlike the two-argument query overload, this method does not null-check entityQuery or
		/// currentRep. Both go to the provider as given.
		/// </summary>
		public static QueryChartCollection Get(
			QueryChartLoadSpan loadSpan, 
			SupportRepresentative currentRep, 
			EntityQuery entityQuery
			)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
            
            using (QueryChartCollectionProvider provider = new QueryChartCollectionProvider())
			{
				return provider.Get(loadSpan, currentRep, entityQuery);
			}
		}
        
        /// <summary>
        /// Takes a Query entity, not an EntityQuery filter, and leaves it to the provider to narrow
        /// the rep's charts to that query.
        /// </summary>
        public static QueryChartCollection GetForQuery(QueryChartLoadSpan loadSpan, SupportRepresentative currentRep, Query query)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            
            using (QueryChartCollectionProvider provider = new QueryChartCollectionProvider())
            {
                return provider.GetForQuery(loadSpan, currentRep, query);
            }
        }
        
		/// <summary>
		/// Gets the total count from the datasource without a filter.
		/// </summary>
		/// <returns></returns>
		public static int GetCount()
		{
			return GetCount(null);
		}

		/// <summary>
		/// Gets the total count from the datasource for the provided query.
		/// </summary>
		/// <param name="query"></param>
		/// <returns></returns>
		public static int GetCount(EntityQuery query)
		{
			// The query may be null, as GetCount() passes it. No check is made here.
			using (QueryChartCollectionProvider provider = new QueryChartCollectionProvider())
			{
				return provider.GetCollectionCount(query);
			}
		}
	}
}
