/*
 * Reads SoftwareLicense collections through a provider opened per call, either unfiltered or
 * filtered by an EntityQuery, after the load span is checked.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	public class SoftwareLicenseCollectionService : ServiceBase
	{
		#region Constructor

		private SoftwareLicenseCollectionService() { }
		#endregion

		#region Static Methods

		#region Get Methods
		public static SoftwareLicenseCollection Get(SoftwareLicenseLoadSpan loadSpan) {
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (SoftwareLicenseCollectionProvider provider = new SoftwareLicenseCollectionProvider()) {
				return provider.Get(loadSpan);
			}
		}
		public static SoftwareLicenseCollection Get(EntityQuery query, SoftwareLicenseLoadSpan loadSpan) {
			// A null query fails here with ArgumentNullException before the load span is checked
			// or a provider is opened.
			if (query == null) {
				throw new ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (SoftwareLicenseCollectionProvider provider = new SoftwareLicenseCollectionProvider()) {
				return provider.Get(query, loadSpan);
			}
		}
		#endregion
		#endregion
	}
}
