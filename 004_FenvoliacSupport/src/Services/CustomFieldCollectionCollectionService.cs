using System;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Services {


	/// <summary>
	/// Static service for custom field collections. Each call opens its own provider and disposes
	/// it before returning. Overloads without includePendingDeletion pass false.
	/// </summary>
	public class CustomFieldCollectionCollectionService : ServiceBase {
		#region Constructors and Disposer
		private CustomFieldCollectionCollectionService() { }
		#endregion

		#region Methods		
		/// <summary>
		/// Gets the entire CustomFieldCollectionCollection filtered by the load span.
		/// </summary>
		/// <param name="loadSpan"></param>
		/// <returns></returns>
		public static CustomFieldCollectionCollection Get( CustomFieldCollectionLoadSpan loadSpan ) {
			// By default, items pending deletion are left out.
			return Get( loadSpan, false );
		}
		/// <summary>
		/// Gets the entire CustomFieldCollectionCollection filtered by the load span.
		/// </summary>
		/// <param name="loadSpan"></param>
		/// <param name="includePendingDeletion"></param>
		/// <returns></returns>
		public static CustomFieldCollectionCollection Get( CustomFieldCollectionLoadSpan loadSpan, bool includePendingDeletion ) {
			ValidateLoadSpan( loadSpan, "loadSpan" );
			using ( CustomFieldCollectionCollectionProvider provider = new CustomFieldCollectionCollectionProvider() ) {
				return provider.Get( loadSpan, includePendingDeletion ); 
			}
		}

		/// <summary>
		/// Gets the CustomFieldCollectionCollection filtered by the specified criteria, and load span.
		/// </summary>
		/// <param name="query"></param>
		/// <param name="loadSpan"></param>
		/// <returns></returns>
		public static CustomFieldCollectionCollection Get( EntityQuery query, CustomFieldCollectionLoadSpan loadSpan ) {
			// By default, items pending deletion are left out. A null query still throws in the
			// overload.
			return Get( query, loadSpan, false );
		}

		/// <summary>
		/// Gets the CustomFieldCollectionCollection filtered by the specified criteria, and load span.
		/// </summary>
		/// <param name="query"></param>
		/// <param name="loadSpan"></param>
		/// <param name="includePendingDeletion"></param>
		/// <returns></returns>
		public static CustomFieldCollectionCollection Get( EntityQuery query, CustomFieldCollectionLoadSpan loadSpan, bool includePendingDeletion ) {
            // A null query throws before the load span is checked.
            if (query == null) {
                throw new ArgumentNullException("query");
            }
			ValidateLoadSpan( loadSpan, "loadSpan" );
			using ( CustomFieldCollectionCollectionProvider provider = new CustomFieldCollectionCollectionProvider() ) {
				return provider.Get( query, loadSpan, includePendingDeletion ); 
			} 
		}	

		/// <summary>
		/// Gets the number of items in the collection. Used for ListManage.
		/// </summary>
		/// <returns></returns>
		public static int GetCount() {
			// A null query with false asks for the unfiltered count without items pending
			// deletion.
			return GetCount( null, false );
		}

		/// <summary>
		/// Gets the number of items in the collection. Used for ListManage.
		/// </summary>
		/// <param name="includePendingDeletion"></param>
		/// <returns></returns>
		public static int GetCount( bool includePendingDeletion ) {
			// A null query keeps the count unfiltered; only the pending-deletion choice varies.
			return GetCount( null, includePendingDeletion );
		}

		/// <summary>
		/// Gets the number of items in the filtered collection. Used for ListManage.
		/// </summary>
		/// <param name="query"></param>
		/// <returns></returns>
		public static int GetCount( EntityQuery query ) {
			return GetCount( query, false );
		}

		/// <summary>
		/// Gets the number of items in the filtered collection. Used for ListManage.
		/// </summary>
		/// <param name="query"></param>
		/// <param name="includePendingDeletion"></param>
		/// <returns></returns>
		public static int GetCount( EntityQuery query, bool includePendingDeletion ) {
			// Every GetCount overload ends here. Unlike Get, the query may be null and is passed
			// through unchecked.
			using ( CustomFieldCollectionCollectionProvider provider = new CustomFieldCollectionCollectionProvider() ) {
				return provider.GetCollectionCount( query, includePendingDeletion ); 
			}
		}
		#endregion
	}

}
