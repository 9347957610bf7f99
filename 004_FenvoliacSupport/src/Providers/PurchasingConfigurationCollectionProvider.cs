namespace Fenvolia.cSupport.Providers {
	using System;
	using System.Collections.ObjectModel;

	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Providers.Generated;

	// Object/Table Interaction Layer
	/// <summary>
	/// The PurchasingConfigurationCollection provider. 
	/// </summary>
	// Note: this class should remain as 'internal'.
	//		 Data provider Services are should not be exposed to clients.
	internal class PurchasingConfigurationCollectionProvider : PurchasingConfigurationProviderBase {

		#region Public Methods

		#region Get PurchasingConfiguration Collection...
		/// <summary>
		/// This method gets a PurchasingConfigurationCollection based on a Load Span.
		/// </summary>
		/// <param name="loadSpan">The PurchasingConfigurationLoadSpan.</param>
		internal PurchasingConfigurationCollection Get(PurchasingConfigurationLoadSpan loadSpan) {
			// Validate the required load span parameter.
			ValidateLoadSpan(loadSpan, "loadSpan");
			// Load the collection based on all records (no query).
			return LoadCollection(loadSpan, null);
		}

		/// <summary>
		/// This method gets a PurchasingConfigurationCollection based on a Query and Load Span.
		/// </summary>
		/// <param name="query">The Entity Query.</param>
		/// <param name="loadSpan">The PurchasingConfigurationLoadSpan.</param>
		internal PurchasingConfigurationCollection Get(EntityQuery query, PurchasingConfigurationLoadSpan loadSpan) {
			// Validate the required query parameter.
			if (query == null) {
				// Rejecting null matters because LoadCollection takes a null query to mean every
				// record, so a missing query would silently load the whole table instead of
				// failing. Callers that want all records use the load-span-only overload.
				throw new ArgumentNullException("query");
			}
			// Validate the required load span parameter.
			ValidateLoadSpan(loadSpan, "loadSpan");
			// Load the collection based on the query.
			return LoadCollection(loadSpan, query);
		}
		#endregion

		#endregion

		#region Data Definitions
		/// <summary>
		/// Deriving from the single-record provider's definitions means both providers describe the
		/// same columns, so column changes are made in one place.
		/// </summary>
		private class DataDefinitions : PurchasingConfigurationProvider.DataDefinitions {
		}
		#endregion
	}
}
