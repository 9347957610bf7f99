using System;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Services {
	/// <summary>
	/// Static service for cost center lists. Each call opens its own provider and disposes it
	/// before returning.
	/// </summary>
	public class CostCenterCollectionService : ServiceBase {
		#region Constructors and Disposer
		private CostCenterCollectionService() { }
		#endregion

		#region Methods
		/// <summary>
		/// Gets the entire CostCenterCollection filtered by the load span.
		/// </summary>
		/// <param name="loadSpan"></param>
		/// <returns></returns>
		public static CostCenterCollection Get( CostCenterLoadSpan loadSpan ) {
			// By default, cost centers pending deletion are left out.
			return Get( loadSpan, false );
		}
		/// <summary>
		/// Gets the entire CostCenterCollection filtered by the load span.
		/// </summary>
		/// <param name="loadSpan"></param>
		/// <param name="includePendingDeletion"></param>
		/// <returns></returns>
		public static CostCenterCollection Get( CostCenterLoadSpan loadSpan, bool includePendingDeletion ) {
			ValidateLoadSpan( loadSpan, "loadSpan" );
			using ( CostCenterCollectionProvider provider = new CostCenterCollectionProvider() ) {
				return provider.Get( loadSpan, includePendingDeletion );
			}
		}

		/// <summary>
		/// Gets the CostCenterCollection filtered by the specified criteria, and load span.
		/// </summary>
		/// <param name="query"></param>
		/// <param name="loadSpan"></param>
		/// <returns></returns>
		public static CostCenterCollection Get( EntityQuery query, CostCenterLoadSpan loadSpan ) {
			// By default, cost centers pending deletion are left out. A null query still throws in
			// the overload.
			return Get( query, loadSpan, false );
		}

		/// <summary>
		/// Gets the CostCenterCollection filtered by the specified criteria, and load span.
		/// </summary>
		/// <param name="query"></param>
		/// <param name="loadSpan"></param>
		/// <param name="includePendingDeletion"></param>
		/// <returns></returns>
		public static CostCenterCollection Get( EntityQuery query, CostCenterLoadSpan loadSpan, bool includePendingDeletion ) {
            // A null query throws before the load span is checked.
            if (query == null) {
                throw new ArgumentNullException("query");
            }
			ValidateLoadSpan( loadSpan, "loadSpan" );
			using ( CostCenterCollectionProvider provider = new CostCenterCollectionProvider() ) {
				return provider.Get( query, loadSpan, includePendingDeletion );
			}
		}

		/// <summary>
		/// Gets the number of items in the collection. Used for ListManage.
		/// </summary>
		/// <returns></returns>
		public static int GetCount() {
			// The count takes no query and no pending-deletion flag; it is whatever
			// provider.GetCount returns.
			using ( CostCenterCollectionProvider provider = new CostCenterCollectionProvider() ) {
				return provider.GetCount();
			}
		}

		#endregion
	}

}
