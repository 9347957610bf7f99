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
	/// <summary>
	/// Static entry point for purchase workflow group lists and counts.
	/// </summary>
	public class PurchaseWorkflowGroupCollectionService : ServiceBase
	{
		#region Constructor(s)

		private PurchaseWorkflowGroupCollectionService()
		{
		}

		#endregion

		/// <summary>
		/// Gets a PurchaseWorkflowGroupCollection for specified LoadSpan.
		/// </summary>
		/// <returns></returns>
		public static PurchaseWorkflowGroupCollection Get(PurchaseWorkflowGroupLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (PurchaseWorkflowGroupCollectionProvider provider = new PurchaseWorkflowGroupCollectionProvider())
			{
				return provider.Get(loadSpan);
			}
		}

		/// <summary>
		/// Gets a PurchaseWorkflowGroupCollection filtered by specified EntityQuery for specified LoadSpan.
		/// </summary>
		/// <returns></returns>
		public static PurchaseWorkflowGroupCollection Get(EntityQuery query, PurchaseWorkflowGroupLoadSpan loadSpan)
		{
			// The query overload requires a query. Use the load-span-only overload to load
			// everything.
			if (query == null)
			{
				throw (new ArgumentNullException("query"));
			}

			ValidateLoadSpan(loadSpan, "loadSpan");

			using (PurchaseWorkflowGroupCollectionProvider provider = new PurchaseWorkflowGroupCollectionProvider())
			{
				return provider.Get(query, loadSpan);
			}
		}

		/// <summary>
		/// Gets the total count from the datasource without a filter.
		/// </summary>
		/// <returns></returns>
		public static int GetCount()
		{
			// Passes a null query, which the count overload forwards as "no filter".
			return GetCount(null);
		}

		/// <summary>
		/// Gets the total count from the datasource for the provided query.
		/// </summary>
		/// <param name="query"></param>
		/// <returns></returns>
		public static int GetCount(EntityQuery query)
		{
			// The provider is disposed once the count has been read.
			using (PurchaseWorkflowGroupCollectionProvider provider = new PurchaseWorkflowGroupCollectionProvider())
			{
				return provider.GetCollectionCount(query);
			}
		}
	}
}
