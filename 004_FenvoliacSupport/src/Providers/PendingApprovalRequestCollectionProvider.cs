using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;


namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Loads collections of pending approval requests.
	/// </summary>
	internal class PendingApprovalRequestCollectionProvider : PendingApprovalRequestProviderBase
	{
		#region Protected Properties
		#endregion

		#region Constructors
		#endregion


		#region Public Methods
		/// <summary>
		/// Gets pending approval requests from the database.
		/// </summary>
		/// <param name="loadSpan">The <see cref="PendingApprovalRequestLoadSpan" /> object.</param>
		/// <returns>An <see cref="PendingApprovalRequestCollection" /> object.</returns>
		internal PendingApprovalRequestCollection Get(PendingApprovalRequestLoadSpan loadSpan)
			{
			// Validation runs before any load, so a bad load span fails without touching the
			// database.
			ValidateLoadSpan(loadSpan, "loadSpan");
			// Null stands in for the query here; the other overload refuses null, so only this
			// path passes it.
			return LoadCollection(loadSpan, null);
		}

		/// <summary>
		/// Gets pending approval requests from the database.
		/// </summary>
		/// <param name="query">The <see cref="EntityQuery" /> object.</param>
		/// <param name="loadSpan">The <see cref="PendingApprovalRequestLoadSpan" /> object.</param>
		/// <returns>An <see cref="PendingApprovalRequestCollection" /> object.</returns>
		internal PendingApprovalRequestCollection Get(EntityQuery query, PendingApprovalRequestLoadSpan loadSpan)
			{
			// The query is checked first, so when both arguments are null the exception names
			// query.
			if (query == null)
				throw new ArgumentNullException("query");

			ValidateLoadSpan(loadSpan, "loadSpan");
			return LoadCollection(loadSpan, query);
		}
		#endregion

		#region Protected Methods
		#endregion

		#region Private Methods
		#endregion
		#region Nested Types
		private class DataDefinitions: PendingApprovalRequestProvider.DataDefinitions
			{
			}
		#endregion
	}
}
