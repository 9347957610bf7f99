using System;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Services {
	/// <summary>
	/// Static-only service over ConfigurationItemWorkHistoryCollectionProvider. Each call opens its
	/// own provider and disposes it before returning, so no provider lives past one call.
	/// </summary>
	public class ConfigurationItemWorkHistoryCollectionService : ServiceBase {
		#region Constructors and Disposer
		/// <summary>
		/// Private so the class is never instantiated; every member is static.
		/// </summary>
		private ConfigurationItemWorkHistoryCollectionService() { }
		#endregion

		#region Methods
		/// <summary>
		/// Gets the entire ConfigurationItemWorkHistoryCollection filtered by the load span.
		/// </summary>
		/// <param name="loadSpan"></param>
		/// <returns></returns>
		public static ConfigurationItemWorkHistoryCollection Get( ConfigurationItemWorkHistoryLoadSpan loadSpan ) {
			ValidateLoadSpan( loadSpan, "loadSpan" );
			using ( ConfigurationItemWorkHistoryCollectionProvider provider = new ConfigurationItemWorkHistoryCollectionProvider() ) {
				return provider.Get( loadSpan );
			}
		}

		/// <summary>
		/// Gets the ConfigurationItemWorkHistoryCollection filtered by the specified criteria, and load span.
		/// </summary>
		/// <param name="query"></param>
		/// <param name="loadSpan"></param>
		/// <returns></returns>
		public static ConfigurationItemWorkHistoryCollection Get( EntityQuery query, ConfigurationItemWorkHistoryLoadSpan loadSpan ) {
            // The filtered Get requires a query. GetCount below accepts null instead.
            if (query == null) {
                throw new ArgumentNullException("query");
            }
			ValidateLoadSpan( loadSpan, "loadSpan" );
			using ( ConfigurationItemWorkHistoryCollectionProvider provider = new ConfigurationItemWorkHistoryCollectionProvider() ) {
				return provider.Get( query, loadSpan );
			}
		}

		/// <summary>
		/// Gets the number of items in the collection. Used for ListManage.
		/// </summary>
		/// <returns></returns>
		public static int GetCount() {
			// A null query asks the provider for the unfiltered count.
			return GetCount( null );
		}

		/// <summary>
		/// Gets the number of items in the filtered collection. Used for ListManage.
		/// </summary>
		/// <param name="query"></param>
		/// <returns></returns>
		public static int GetCount( EntityQuery query ) {
			// The query is passed through unchecked, so null is allowed here.
			using ( ConfigurationItemWorkHistoryCollectionProvider provider = new ConfigurationItemWorkHistoryCollectionProvider() ) {
				return provider.GetCollectionCount( query );
			}
		}

		#endregion
	}

}
