/*
 * Reads purchase templates through PurchaseTemplateCollectionProvider: the whole set, a
 * query-filtered set, and the rep and customer subsets that the provider selects. Every method
 * runs ValidateLoadSpan first and then opens a provider in a using block, which disposes it when
 * the result is returned.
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
	public class PurchaseTemplateCollectionService : ServiceBase
	{
		#region Constructor(s)

		/// <summary>
		/// Private, so the static methods are the only way to use this class.
		/// </summary>
		private PurchaseTemplateCollectionService()
		{
		}

		#endregion

		/// <summary>
		/// Gets a PurchaseTemplateCollection for specified LoadSpan.
		/// </summary>
		/// <returns></returns>
		public static PurchaseTemplateCollection Get(PurchaseTemplateLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (PurchaseTemplateCollectionProvider provider = new PurchaseTemplateCollectionProvider())
			{
				return provider.Get(loadSpan);
			}
		}

		/// <summary>
		/// Gets a PurchaseTemplateCollection filtered by specified EntityQuery for specified LoadSpan.
		/// </summary>
		/// <returns></returns>
		public static PurchaseTemplateCollection Get(EntityQuery query, PurchaseTemplateLoadSpan loadSpan)
		{
			// A null query throws ArgumentNullException before the load span is checked, so the
			// query error is reported when both arguments are bad.
			if (query == null)
			{
				throw (new ArgumentNullException("query"));
			}

			ValidateLoadSpan(loadSpan, "loadSpan");

			using (PurchaseTemplateCollectionProvider provider = new PurchaseTemplateCollectionProvider())
			{
				return provider.Get(query, loadSpan);
			}
		}

		/// <summary>
		/// The provider decides which templates are returned here; this method only validates the
		/// span and passes it on.
		/// </summary>
		public static PurchaseTemplateCollection GetRepTemplates(PurchaseTemplateLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (PurchaseTemplateCollectionProvider provider = new PurchaseTemplateCollectionProvider())
			{
				return provider.GetRepTemplates(loadSpan);
			}
		}
		public static PurchaseTemplateCollection GetCustomerTemplates(PurchaseTemplateLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (PurchaseTemplateCollectionProvider provider = new PurchaseTemplateCollectionProvider())
			{
				return provider.GetCustomerTemplates(loadSpan);
			}
		}
	}
}
