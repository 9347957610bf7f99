/*
 * Reads purchase work history through PurchaseWorkHistoryCollectionProvider, either unfiltered,
 * filtered by an EntityQuery, or for one purchase number. Each read validates the load span and
 * then uses a provider that the using block disposes on return.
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
	public class PurchaseWorkHistoryCollectionService : ServiceBase
	{
		#region Constructor(s)

		private PurchaseWorkHistoryCollectionService()
		{
		}

		#endregion

		/// <summary>
		/// Gets a PurchaseWorkHistoryCollection for specified LoadSpan.
		/// </summary>
		/// <returns></returns>
		public static PurchaseWorkHistoryCollection Get(PurchaseWorkHistoryLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (PurchaseWorkHistoryCollectionProvider provider = new PurchaseWorkHistoryCollectionProvider())
			{
				return provider.Get(loadSpan);
			}
		}

		/// <summary>
		/// Gets a PurchaseWorkHistoryCollection filtered by specified EntityQuery for specified LoadSpan.
		/// </summary>
		/// <returns></returns>
		public static PurchaseWorkHistoryCollection Get(EntityQuery query, PurchaseWorkHistoryLoadSpan loadSpan)
		{
			if (query == null)
			{
				throw (new ArgumentNullException("query"));
			}

			ValidateLoadSpan(loadSpan, "loadSpan");

			using (PurchaseWorkHistoryCollectionProvider provider = new PurchaseWorkHistoryCollectionProvider())
			{
				return provider.Get(query, loadSpan);
			}
		}

		/// <summary>
		/// Reduces the purchase to its Number and forwards to the string overload. A null purchase
		/// raises NullReferenceException here, before the load span is validated.
		/// </summary>
		public static PurchaseWorkHistoryCollection Get(Purchase purchase, PurchaseWorkHistoryLoadSpan loadSpan)
		{
			return Get(loadSpan, purchase.Number);
		}

		/// <summary>
		/// The purchase number goes to the provider unchecked, so the provider alone decides what
		/// happens with a null or empty number.
		/// </summary>
		public static PurchaseWorkHistoryCollection Get(PurchaseWorkHistoryLoadSpan loadSpan, string purchaseNumber)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (PurchaseWorkHistoryCollectionProvider provider = new PurchaseWorkHistoryCollectionProvider())
			{
				return provider.Get(loadSpan, purchaseNumber);
			}
		}
	}
}
