/*
 * Static entry points for reading incident audit history, as collections or as a count. Each call
 * opens and disposes its own IncidentAuditHistoryCollectionProvider. The Get overloads validate
 * their load span, while the count methods pass the query through unchecked.
 */
using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Services {
	public class IncidentAuditHistoryCollectionService : ServiceBase {
		private IncidentAuditHistoryCollectionService() { }

		/// <summary>
		/// Loads audit history using only the load span, with no query filter.
		/// </summary>
		public static IncidentAuditHistoryCollection Get(IncidentAuditHistoryLoadSpan loadSpan) {
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			using (IncidentAuditHistoryCollectionProvider provider = new IncidentAuditHistoryCollectionProvider()) {
				return provider.Get(loadSpan);
			}
		}

		/// <summary>
		/// A null query throws before the load span is checked.
		/// </summary>
		public static IncidentAuditHistoryCollection Get(EntityQuery query, IncidentAuditHistoryLoadSpan loadSpan) {
			if (query == null) { 
				throw new ArgumentNullException("query"); 
			}
			
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			using (IncidentAuditHistoryCollectionProvider provider = new IncidentAuditHistoryCollectionProvider()) {
				return provider.Get(query, loadSpan);
			}
		}
		
		/// <summary>
		/// incidentNumber goes to the provider unchecked, so null or empty values are handled, or
		/// not, there.
		/// </summary>
		public static IncidentAuditHistoryCollection Get(IncidentAuditHistoryLoadSpan loadSpan, string incidentNumber) {
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			using (IncidentAuditHistoryCollectionProvider provider = new IncidentAuditHistoryCollectionProvider()) {
				return provider.Get(loadSpan, incidentNumber);
			}
		}

		/// <summary>
		/// Passes a null query on to GetCount(EntityQuery), unlike Get, which rejects a null query.
		/// </summary>
		public static int GetCount() {
			return GetCount(null);
		}

		public static int GetCount(EntityQuery query) {
			using (IncidentAuditHistoryCollectionProvider provider = new IncidentAuditHistoryCollectionProvider()) {
				return provider.GetCollectionCount(query);
			}
		}
	}
}
