/*
 * Reads purchasing configuration collections through PurchasingConfigurationCollectionProvider,
 * either unfiltered or filtered by an EntityQuery. Both methods validate the load span first and
 * dispose their provider through a using block when the result is returned.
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
	public class PurchasingConfigurationCollectionService : ServiceBase
	{
		#region Constructor(s)

		/// <summary>
		/// The private constructor keeps this static-only class from being instantiated.
		/// </summary>
		private PurchasingConfigurationCollectionService()
		{
		}

		#endregion

		/// <summary>
		/// Gets a PurchasingConfigurationCollection for specified LoadSpan.
		/// </summary>
		/// <returns></returns>
		public static PurchasingConfigurationCollection Get(PurchasingConfigurationLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (PurchasingConfigurationCollectionProvider provider = new PurchasingConfigurationCollectionProvider())
			{
				return provider.Get(loadSpan);
			}
		}

		/// <summary>
		/// Gets a PurchasingConfigurationCollection filtered by specified EntityQuery for specified LoadSpan.
		/// </summary>
		/// <returns></returns>
		public static PurchasingConfigurationCollection Get(EntityQuery query, PurchasingConfigurationLoadSpan loadSpan)
		{
			// The null check runs before span validation, so a null query is reported even when
			// the span is also bad.
			if (query == null)
			{
				throw (new ArgumentNullException("query"));
			}

			ValidateLoadSpan(loadSpan, "loadSpan");

			using (PurchasingConfigurationCollectionProvider provider = new PurchasingConfigurationCollectionProvider())
			{
				return provider.Get(query, loadSpan);
			}
		}
	}
}
