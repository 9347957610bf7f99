using System;
using System.Web.Services;
using System.Web.Services.Protocols;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Service which provides methods for retrieving <see cref="CustomerAuditHistoryCollection"/> objects.
	/// </summary>
	public class CustomerAuditHistoryCollectionService : ServiceBase
	{
		#region Constructors

		/// <summary>
		/// For internal use only.
		/// </summary>
		private CustomerAuditHistoryCollectionService()
		{
		}

		#endregion

		#region Methods

		/// <summary>
		/// Gets a collection of <see cref="CustomerAuditHistory"/> objects.
		/// </summary>
		/// <param name="loadSpan">A <see cref="Fenvolia.cSupport.Entities.LoadSpans.CustomerAuditHistoryLoadSpan"/>
		/// which specifies which properties should be loaded when the <see cref="CustomerAuditHistory"/> objects
		/// are created.</param>
		/// <returns>A <see cref="Fenvolia.cSupport.Entities.Collections.CustomerAuditHistoryCollection"/>.</returns>
		public static CustomerAuditHistoryCollection Get(CustomerAuditHistoryLoadSpan loadSpan)
		{
			// The load span is validated before a provider is created.
			ValidateLoadSpan(loadSpan, "loadSpan");

			// The using block disposes the provider once the collection is returned.
			using (CustomerAuditHistoryCollectionProvider provider = new CustomerAuditHistoryCollectionProvider())
				return provider.Get(loadSpan);
		}

		/// <summary>
		/// Gets a collection of <see cref="CustomerAuditHistory"/> objects.
		/// </summary>
		/// <param name="query">A <see cref="EntityQuery"/> which specifies which
		/// <see cref="CustomerAuditHistory"/> objects should be part of the collection.</param>
		/// <param name="loadSpan">A <see cref="Fenvolia.cSupport.Entities.LoadSpans.CustomerAuditHistoryLoadSpan"/>
		/// which specifies which properties should be loaded when the <see cref="CustomerAuditHistory"/> objects
		/// are created.</param>
		/// <returns>A <see cref="Fenvolia.cSupport.Entities.Collections.CustomerAuditHistoryCollection"/>.</returns>
		public static CustomerAuditHistoryCollection Get(EntityQuery query, CustomerAuditHistoryLoadSpan loadSpan)
		{
			// The query is checked before the load span, so when both are missing, the reported
			// parameter is "query".
			if (query == null)
			   throw new ArgumentNullException("query");

			ValidateLoadSpan(loadSpan, "loadSpan");

			using (CustomerAuditHistoryCollectionProvider provider = new CustomerAuditHistoryCollectionProvider())
				return provider.Get(query, loadSpan);
		}

		/// <summary>
		/// Gets a collection of <see cref="CustomerAuditHistory"/> objects updates for a customer.
		/// </summary>
		/// <param name="loadSpan">A <see cref="Fenvolia.cSupport.Entities.LoadSpans.CustomerAuditHistoryLoadSpan"/>
		/// which specifies which properties should be loaded when the <see cref="CustomerAuditHistory"/> objects
		/// are created.</param>
		/// <param name="customerID">An <see cref="Int32"/> indicating the id of the customer the updates should belong to.</param>
		/// <returns>A <see cref="Fenvolia.cSupport.Entities.Collections.CustomerAuditHistoryCollection"/>.</returns>
		public static CustomerAuditHistoryCollection Get(CustomerAuditHistoryLoadSpan loadSpan, Int32 customerID)
		{
			// Only the load span is validated. The customerID is passed on without any range
			// check, so zero or negative values reach the provider.
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (CustomerAuditHistoryCollectionProvider provider = new CustomerAuditHistoryCollectionProvider())
				return provider.Get(loadSpan, customerID);
		}

		#endregion
	}
}
