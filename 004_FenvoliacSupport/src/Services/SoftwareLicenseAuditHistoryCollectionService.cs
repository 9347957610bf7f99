/*
 * Reads SoftwareLicenseAuditHistory collections through a provider opened per call. One overload
 * returns the whole set, one is filtered by an EntityQuery, and one is filtered by an asset ID.
 * Each checks its load span first.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	public class SoftwareLicenseAuditHistoryCollectionService : ServiceBase
	{
		#region Constructor

		private SoftwareLicenseAuditHistoryCollectionService() { }
		#endregion

		#region Static Methods

		#region Get Methods
		public static SoftwareLicenseAuditHistoryCollection Get(SoftwareLicenseAuditHistoryLoadSpan loadSpan) {
			// Checks only the load span; the provider decides what this unfiltered call returns.
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (SoftwareLicenseAuditHistoryCollectionProvider provider = new SoftwareLicenseAuditHistoryCollectionProvider()) {
				return provider.Get(loadSpan);
			}
		}
		public static SoftwareLicenseAuditHistoryCollection Get(EntityQuery query, SoftwareLicenseAuditHistoryLoadSpan loadSpan) {
			// Rejects a null query before the load span is checked.
			if (query == null) {
				throw new ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (SoftwareLicenseAuditHistoryCollectionProvider provider = new SoftwareLicenseAuditHistoryCollectionProvider()) {
				return provider.Get(query, loadSpan);
			}
		}
		public static SoftwareLicenseAuditHistoryCollection Get(SoftwareLicenseAuditHistoryLoadSpan loadSpan, int assetID)
		{
			// assetID is passed through without the identifier check that the single-entity Get
			// methods apply.
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (SoftwareLicenseAuditHistoryCollectionProvider provider = new SoftwareLicenseAuditHistoryCollectionProvider())
			{
				return provider.Get(loadSpan, assetID);
			}
		}
        #endregion
        #endregion
	}
}
