using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// ChangeApprovalHistoryCollectionProvider
	/// </summary>
	internal class ChangeApprovalHistoryCollectionProvider : ChangeApprovalHistoryProviderBase
	{
		#region Get Methods

		/// <summary>
		/// Gets a collection of ChangeApprovalHistory entities using <paramref name="loadSpan"/>. 
		/// If <paramref name="loadSpan"/> is null, all ChangeApprovalHistory entities will be returned.
		/// </summary>
		/// <param name="loadSpan">Span of properties and referenced entities to load
		/// into each entity's ELO as it is populated</param>
		/// <returns>collection of properly populated ChangeApprovalHistory entities</returns>
		/// <exception cref="ArgumentNullException">When <paramref name="loadSpan"/> is null.</exception>
		internal Fenvolia.cSupport.Entities.Collections.ChangeApprovalHistoryCollection Get(Fenvolia.cSupport.Entities.LoadSpans.ChangeApprovalHistoryLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			// A null query means no WHERE or ORDER BY, so every record is loaded.
			return base.LoadCollection(loadSpan, null);
		}

		/// <summary>
		/// Retrieves collection of ChangeApprovalHistory records using <paramref name="loadSpan"/> and <paramref name="query"/>.
		/// If <paramref name="loadSpan"/> is null, all ChangeApprovalHistory records meeting criteria will be returned.
		/// </summary>
		/// <param name="query">EntityQuery to drive WHERE and ORDER BY</param>
		/// <param name="loadSpan">Span of properties and referenced entities to load
		/// into each entity's ELO as it is populated</param>
		/// <returns>collection of properly populated ChangeApprovalHistory entities</returns>
		/// <exception cref="ArgumentNullException">When <paramref name="query"/> is null.</exception>
		/// <exception cref="ArgumentNullException">When <paramref name="loadSpan"/> is null.</exception>
		internal Fenvolia.cSupport.Entities.Collections.ChangeApprovalHistoryCollection Get(EntityQuery query, Fenvolia.cSupport.Entities.LoadSpans.ChangeApprovalHistoryLoadSpan loadSpan)
		{
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}

			ValidateLoadSpan(loadSpan, "loadSpan");

			return base.LoadCollection(loadSpan, query);
		}

		/// <summary>
		/// Gets a collection of ChangeApprovalHistory entities for a given Change Ticket.
		/// </summary>
		/// <param name="loadSpan">Span of properties and referenced entities to load
		/// into each entity's ELO as it is populated</param>
		/// <param name="changeNumber">CHANGE_NUMBER of parent Change Ticket</param>
		/// <returns>collection of properly populated ChangeApprovalHistory entities</returns>
		/// <exception cref="ArgumentNullException">When <paramref name="loadSpan"/> is null.</exception>
		internal Fenvolia.cSupport.Entities.Collections.ChangeApprovalHistoryCollection Get(Fenvolia.cSupport.Entities.LoadSpans.ChangeApprovalHistoryLoadSpan loadSpan, string changeNumber)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			// The ORDER BY is appended to the WHERE text, so the condition must end the generated
			// statement. DT_CREATED DESC returns the newest approval first.
			EntityQuery query = new EntityQuery();

			// add condition for changeNumber
			query.CustomWhereCondition = string.Format(
				"{0} = @number ORDER BY {1} DESC",
				"CHANGE_NUMBER",
				"DT_CREATED");


			// Parameters are held on the shared DataAccessService, so they must be cleared after
			// every call.
			try
			{
				// The change number is bound as @number rather than written into the SQL text. Its
				// type comes from the shared column definition.
				DataAccessService.AddParameter("@number",
					DataDefinitions.ChangeNumberColumn, changeNumber);

				return base.LoadCollection(loadSpan, query);
			}
			finally
			{
				// Runs even when loading throws, so a stale @number is never sent with the next
				// command.
				DataAccessService.ClearParameters();
			}
		}


		#endregion
		#region DataDefinitions Class

		/// <summary>
		/// Inherits the delete provider's column definitions so both providers bind parameters with
		/// the same types.
		/// </summary>
		private class DataDefinitions : ChangeApprovalHistoryProvider.DataDefinitions
		{
		}
		#endregion
	}
}
