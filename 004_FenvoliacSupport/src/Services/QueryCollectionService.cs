/*
 * Reads saved queries through QueryCollectionProvider: unfiltered, filtered by an EntityQuery,
 * scoped to a representative, a representative's favorites, and a paged list of distinct subfolder
 * names with its matching count. Each method opens its own provider in a using block, which
 * disposes it once the result is returned. The Get overloads validate their load span first.
 * GetFavoriteQueriesForRep passes its span to the provider without that check.
 */
using System;
using System.Web;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Collections.Generic;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	public class QueryCollectionService : ServiceBase
	{
		#region Constructor(s)

		private QueryCollectionService()
		{
		}

		#endregion

		/// <summary>
		/// Gets a QueryCollection for specified LoadSpan.
		/// </summary>
		/// <returns></returns>
		public static QueryCollection Get(QueryLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (QueryCollectionProvider provider = new QueryCollectionProvider())
			{
				return provider.Get(loadSpan);
			}
		}

		/// <summary>
		/// Gets a QueryCollection filtered by specified EntityQuery for specified LoadSpan.
		/// </summary>
		/// <returns></returns>
		public static QueryCollection Get(EntityQuery query, QueryLoadSpan loadSpan)
		{
			if (query == null)
			{
				throw (new ArgumentNullException("query"));
			}

			ValidateLoadSpan(loadSpan, "loadSpan");

			using (QueryCollectionProvider provider = new QueryCollectionProvider())
			{
				return provider.Get(query, loadSpan);
			}
		}

		/// <summary>
		/// Only the span is validated. The rep is passed to the provider unchecked.
		/// </summary>
		public static QueryCollection Get(QueryLoadSpan loadSpan, SupportRepresentative currentRep)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (QueryCollectionProvider provider = new QueryCollectionProvider())
			{
				return provider.Get(loadSpan, currentRep);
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
			using (QueryCollectionProvider provider = new QueryCollectionProvider())
			{
				return provider.GetCollectionCount(query);
			}
		}

		/// <summary>
		/// Skips ValidateLoadSpan, unlike the Get overloads, so the span reaches the provider as
		/// given, and so does rep.
		/// </summary>
		public static Fenvolia.cSupport.Entities.Collections.QueryCollection GetFavoriteQueriesForRep(
			SupportRepresentative rep,
			QueryLoadSpan loadSpan
			)
		{
			using (QueryCollectionProvider provider = new QueryCollectionProvider())
			{
				return provider.GetFavoriteQueriesForRep(rep, loadSpan);
			}
		}

		/// <summary>
		/// startRowIndex is a row offset handed to the provider for paging the subfolder names that
		/// match searchText.
		/// </summary>
		public static List<String> GetDistinctSubfolders(int startRowIndex, string searchText)
		{
			using (QueryCollectionProvider provider = new QueryCollectionProvider())
			{
				return provider.GetDistinctSubfolders(startRowIndex, searchText);
			}
		}

		/// <summary>
		/// Call this with the same searchText passed to GetDistinctSubfolders, so the total matches
		/// the pages being shown.
		/// </summary>
		public static int GetDistinctSubfoldersCount(string searchText)
		{
			using (QueryCollectionProvider provider = new QueryCollectionProvider())
			{
				return provider.GetDistinctSubfoldersCount(searchText);
			}
		}
	}
}
