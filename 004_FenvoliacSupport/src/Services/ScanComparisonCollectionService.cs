/*
 * Reads scan comparison collections through ScanComparisonCollectionProvider, either unfiltered or
 * filtered by an EntityQuery. Both methods validate the load span before creating the provider.
 * The using block disposes the provider once the result is returned, so no provider outlives a
 * call.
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
	public class ScanComparisonCollectionService : ServiceBase
	{
		#region Constructor(s)
		
		private ScanComparisonCollectionService()
		{
		}

		#endregion

		/// <summary>
		/// Gets a ScanComparisonCollection for specified LoadSpan.
		/// </summary>
		/// <returns></returns>
		public static ScanComparisonCollection Get(ScanComparisonLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (ScanComparisonCollectionProvider provider = new ScanComparisonCollectionProvider())
			{
				return provider.Get(loadSpan);
			}
		}

		/// <summary>
		/// Gets a ScanComparisonCollection filtered by specified EntityQuery for specified LoadSpan.
		/// </summary>
		/// <returns></returns>
		public static ScanComparisonCollection Get(EntityQuery query, ScanComparisonLoadSpan loadSpan)
		{
			// The query check runs first, so a null query is reported even if the span is also
			// invalid.
			if (query == null)
			{
				throw (new ArgumentNullException("query"));
			}

			ValidateLoadSpan(loadSpan, "loadSpan");

			using (ScanComparisonCollectionProvider provider = new ScanComparisonCollectionProvider())
			{
				return provider.Get(query, loadSpan);
			}
		}
	}
}
