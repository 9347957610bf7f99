using System;

using Fenvolia;
using Fenvolia.Data;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;


namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Lists change customer work history entries: all of them, those matching a query, or those of
	/// one change number.
	/// </summary>
	internal class ChangeCustomerWorkHistoryCollectionProvider
		: ChangeCustomerWorkHistoryProviderBase
	{
		#region Private Class DataDefinitions

		/// <summary>
		/// Summary description for DataDefinitions.
		/// </summary>
		private class DataDefinitions : ChangeCustomerWorkHistoryProvider.DataDefinitions
		{
			public DataDefinitions()
			{
			}
		}

		#endregion

		/// <summary>
		/// Retrieve all Work History Entries
		/// </summary>
		/// <param name="loadSpan">Defines which members of ChangeCustomerWorkHistory to eagerload</param>
		/// <returns>The populated collection</returns>
		internal ChangeCustomerWorkHistoryCollection Get(
			ChangeCustomerWorkHistoryLoadSpan loadSpan)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			// Passing null for the query is what sets this overload apart from the query overload
			// below, which rejects null.
			return base.LoadCollection(loadSpan, null);
		}

		/// <summary>
		/// Retrieve all Change Customer Work History Entries from the given query
		/// </summary>
		/// <param name="query">Represents the query to execute</param>
		/// <param name="loadSpan">Defines which members of ChangeCustomerWorkHistory to eagerload</param>
		/// <returns>The populated collection</returns>
		internal ChangeCustomerWorkHistoryCollection Get(EntityQuery query, ChangeCustomerWorkHistoryLoadSpan loadSpan)
		{
			if (query == null) { throw new ArgumentNullException("query"); }
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			return base.LoadCollection(loadSpan, query);
		}

		/// <summary>
		/// Gets all the entries of the change history, newest first.
		/// </summary>
		/// <param name="loadSpan">Defines which members of ChangeCustomerWorkHistory to eagerload</param>
		/// <param name="changeNumber">The number of the change</param>
		/// <returns>The populated collection</returns>
		internal ChangeCustomerWorkHistoryCollection Get(ChangeCustomerWorkHistoryLoadSpan loadSpan, string changeNumber)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			EntityQuery q = new EntityQuery();
			// The ORDER BY rides inside the custom condition, so rows come newest first by
			// DT_CREATED; the number is bound as @number rather than formatted into the text.
			q.CustomWhereCondition = String.Format("{0} = @number ORDER BY {1} DESC",
				"CHANGE_NUMBER", "DT_CREATED");

			try
			{
				DataAccessService.AddParameter("@number", DataDefinitions.ChangeNumberColumn, changeNumber);

				return base.LoadCollection(loadSpan, q);
			}
			finally
			{
				// Parameters sit on the shared DataAccessService, so they are cleared even when
				// loading throws.
				DataAccessService.ClearParameters();
			}
		}
	}
}
