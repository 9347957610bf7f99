/*
 * Reads SoftwareTitle collections through a provider opened per call: unfiltered, filtered by an
 * EntityQuery, or for one SoftwareLicense. The load span is checked in each case.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	public class SoftwareTitleCollectionService : ServiceBase
	{
		#region Constructor

		private SoftwareTitleCollectionService() { }
		#endregion

		#region Static Methods

		#region Get Methods
		public static SoftwareTitleCollection Get(SoftwareTitleLoadSpan loadSpan) {
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (SoftwareTitleCollectionProvider provider = new SoftwareTitleCollectionProvider()) {
				return provider.Get(loadSpan);
			}
		}
		public static SoftwareTitleCollection Get(EntityQuery query, SoftwareTitleLoadSpan loadSpan) {
			// A null query is rejected before the load span check.
			if (query == null) {
				throw new ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (SoftwareTitleCollectionProvider provider = new SoftwareTitleCollectionProvider()) {
				return provider.Get(query, loadSpan);
			}
		}
		#endregion
		
		#region GetByLicense Methods
        public static SoftwareTitleCollection Get(SoftwareLicense softwareLicense, SoftwareTitleLoadSpan loadSpan) {
			// Only the load span is checked here; softwareLicense gets no null check, unlike query
			// above.
			ValidateLoadSpan(loadSpan, "loadSpan");

            using (SoftwareTitleCollectionProvider provider = new SoftwareTitleCollectionProvider())
            {
				return provider.Get(softwareLicense, loadSpan);
			}
		}
		#endregion
		#endregion
	}
}
