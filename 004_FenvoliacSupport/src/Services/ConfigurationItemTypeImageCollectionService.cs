using System;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Services {
	/// <summary>
	/// Static-only service over ConfigurationItemTypeImageCollectionProvider. Each call opens its
	/// own provider and disposes it before returning, so no provider lives past one call.
	/// </summary>
	public class ConfigurationItemTypeImageCollectionService : ServiceBase {
		#region Constructors and Disposer
		/// <summary>
		/// Private so the class is never instantiated; every member is static.
		/// </summary>
		private ConfigurationItemTypeImageCollectionService() { }
		#endregion

		#region Methods
		/// <summary>
		/// Gets the entire ConfigurationItemTypeImageCollection filtered by the load span.
		/// </summary>
		/// <param name="loadSpan"></param>
		/// <returns></returns>
		public static ConfigurationItemTypeImageCollection Get( ConfigurationItemTypeImageLoadSpan loadSpan ) {
			ValidateLoadSpan( loadSpan, "loadSpan" );
			using ( ConfigurationItemTypeImageCollectionProvider provider = new ConfigurationItemTypeImageCollectionProvider() ) {
				return provider.Get( loadSpan );
			}
		}

		/// <summary>
		/// Gets the ConfigurationItemTypeImageCollection filtered by the specified criteria, and load span.
		/// </summary>
		/// <param name="query"></param>
		/// <param name="loadSpan"></param>
		/// <returns></returns>
		public static ConfigurationItemTypeImageCollection Get( EntityQuery query, ConfigurationItemTypeImageLoadSpan loadSpan ) {
            // The filtered Get requires a query. GetCount below accepts null instead.
            if (query == null) {
                throw new ArgumentNullException("query");
            }
			ValidateLoadSpan( loadSpan, "loadSpan" );
			using ( ConfigurationItemTypeImageCollectionProvider provider = new ConfigurationItemTypeImageCollectionProvider() ) {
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
			using ( ConfigurationItemTypeImageCollectionProvider provider = new ConfigurationItemTypeImageCollectionProvider() ) {
				return provider.GetCollectionCount( query );
			}
		}

		#endregion
	}

}
