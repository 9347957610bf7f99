/*
 * Static entry points for loading event log entries, either as typed collections or as DataSets
 * and counts. Each method creates its own EventLogEntryCollectionProvider and disposes it before
 * returning, so no connection or state is kept between calls. Only the typed Get overloads check
 * their arguments.
 */
using System;
using System.Data;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Services {
	public class EventLogEntryCollectionService : ServiceBase {
		/// <summary>
		/// The private constructor, with only static members, means the class is never
		/// instantiated.
		/// </summary>
		private EventLogEntryCollectionService() { }

		public static EventLogEntryCollection Get(EventLogEntryLoadSpan loadSpan) {
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			// The using block disposes the provider even when Get throws.
			using (EventLogEntryCollectionProvider provider = new EventLogEntryCollectionProvider()) {
				return provider.Get(loadSpan);
			}
		}

		/// <summary>
		/// A null query is rejected before the load span is validated, so when both are invalid the
		/// query error is the one raised.
		/// </summary>
		public static EventLogEntryCollection Get(EntityQuery query, EventLogEntryLoadSpan loadSpan) {
			if (query == null) { 
				throw new ArgumentNullException("query"); 
			}
			
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			using (EventLogEntryCollectionProvider provider = new EventLogEntryCollectionProvider()) {
				return provider.Get(query, loadSpan);
			}
		}

		public static DataSet GetAsDataSet()
		{
			using (EventLogEntryCollectionProvider provider = new EventLogEntryCollectionProvider())
			{
				return provider.GetAsDataSet();
			}
		}
		
		/// <summary>
		/// startRowIndex, maximumRows and sortExpression go to the provider unchecked, so any range
		/// or sort rules are enforced there.
		/// </summary>
		public static DataSet GetAsPagedDataSet(int startRowIndex, int maximumRows, string sortExpression)
		{
			using (EventLogEntryCollectionProvider provider = new EventLogEntryCollectionProvider())
			{
				return provider.GetAsPagedDataSet(startRowIndex, maximumRows, sortExpression);
			}
		}

		public static int GetCount()
		{
			using (EventLogEntryCollectionProvider provider = new EventLogEntryCollectionProvider())
			{
				return provider.GetCount();
			}
		}
	}
}
