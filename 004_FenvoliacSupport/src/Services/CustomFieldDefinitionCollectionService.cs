using System;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Services {


	/// <summary>
	/// Service class for the CustomFieldDefinitionCollection.
	/// </summary>
	public class CustomFieldDefinitionCollectionService : ServiceBase {
		#region Constructors and Disposer
		/// <summary>
		/// Private so the class is never instantiated; every member is static.
		/// </summary>
		private CustomFieldDefinitionCollectionService() { }
		#endregion

		#region Methods
		/// <summary>
		/// Gets the CustomFieldDefinitionCollection for the collectionIdentifier provided as arguments, filtered by the load span.
		/// </summary>
		/// <param name="collectionIdentifier"></param>
		/// <param name="loadSpan"></param>
		/// <returns></returns>
		public static CustomFieldDefinitionCollection Get( int collectionIdentifier, CustomFieldDefinitionLoadSpan loadSpan ) {
			// A new, empty EntityQuery is passed so the four-argument overload's null check
			// passes. The load span is validated there, and pending deletion defaults to false.
			return Get( collectionIdentifier, new EntityQuery(), loadSpan, false );
		}
		/// <summary>
		/// Gets the CustomFieldDefinitionCollection for the collectionIdentifier provided as arguments, filtered by the load span.
		/// </summary>
		/// <param name="collectionIdentifier"></param>
		/// <param name="loadSpan"></param>
		/// <param name="includePendingDeletion"></param>
		/// <returns></returns>
		public static CustomFieldDefinitionCollection Get( int collectionIdentifier, CustomFieldDefinitionLoadSpan loadSpan, bool includePendingDeletion ) {
			// The load span is validated here and again in the four-argument overload, so a bad
			// span fails before any query is built.
			ValidateLoadSpan( loadSpan, "loadSpan" );
			return Get( collectionIdentifier, new EntityQuery(), loadSpan, includePendingDeletion );
		}

		/// <summary>
		/// Gets the CustomFieldDefinitionCollection for the collectionIdentifier provided as arguments, filtered by the load span and value provided.
		/// </summary>
		/// <param name="collectionIdentifier"></param>
		/// <param name="query"></param>
		/// <param name="loadSpan"></param>
		/// <returns></returns>
		public static CustomFieldDefinitionCollection Get( int collectionIdentifier, EntityQuery query, CustomFieldDefinitionLoadSpan loadSpan ) {
			// Pending deletion defaults to false. A null query throws ArgumentNullException in the
			// overload.
			return Get( collectionIdentifier, query, loadSpan, false );
		}
		/// <summary>
		/// Gets the CustomFieldDefinitionCollection for the collectionIdentifier provided as arguments, filtered by the load span and value provided.
		/// </summary>
		/// <param name="collectionIdentifier"></param>
		/// <param name="query"></param>
		/// <param name="loadSpan"></param>
		/// <param name="includePendingDeletion"></param>
		/// <returns></returns>
		public static CustomFieldDefinitionCollection Get( int collectionIdentifier, EntityQuery query, CustomFieldDefinitionLoadSpan loadSpan, bool includePendingDeletion ) {
            // A null query throws before the load span is checked.
            if (query == null) {
                throw new ArgumentNullException("query");
            }
			ValidateLoadSpan( loadSpan, "loadSpan" );
			// Definitions are selected by the numeric collection identifier. The collectionType
			// overloads below reach the provider the same way, keyed by
			// CustomFieldCollectionTypes.
			using ( CustomFieldDefinitionCollectionProvider provider = new CustomFieldDefinitionCollectionProvider() ) {
				return provider.Get( collectionIdentifier, query, loadSpan, includePendingDeletion ); 
			}
		}

		/// <summary>
		/// Gets the CustomFieldDefinitionCollection for the collectionType provided as arguments, filtered by the load span.
		/// </summary>
		/// <param name="collectionType"></param>
		/// <param name="loadSpan"></param>
		/// <returns></returns>
		public static CustomFieldDefinitionCollection Get( CustomFieldCollectionTypes collectionType, CustomFieldDefinitionLoadSpan loadSpan ) {
			// A new, empty EntityQuery satisfies the null check below. Pending deletion defaults
			// to false.
			return Get( collectionType, new EntityQuery(), loadSpan, false );
		}
		/// <summary>
		/// Gets the CustomFieldDefinitionCollection for the collectionType provided as arguments, filtered by the load span.
		/// </summary>
		/// <param name="collectionType"></param>
		/// <param name="loadSpan"></param>
		/// <param name="includePendingDeletion"></param>
		/// <returns></returns>
		public static CustomFieldDefinitionCollection Get( CustomFieldCollectionTypes collectionType, CustomFieldDefinitionLoadSpan loadSpan, bool includePendingDeletion ) {
			// The load span is validated here and again in the four-argument overload.
			ValidateLoadSpan( loadSpan, "loadSpan" );
			return Get( collectionType, new EntityQuery(), loadSpan, includePendingDeletion );
		}

		/// <summary>
		/// Gets the CustomFieldDefinitionCollection for the collectionType provided as arguments, filtered by the load span and value provided.
		/// </summary>
		/// <param name="collectionType"></param>
		/// <param name="query"></param>
		/// <param name="loadSpan"></param>
		/// <returns></returns>
		public static CustomFieldDefinitionCollection Get( CustomFieldCollectionTypes collectionType, EntityQuery query, CustomFieldDefinitionLoadSpan loadSpan ) {
			// Pending deletion defaults to false. A null query throws in the overload.
			return Get( collectionType, query, loadSpan, false );
		}
		/// <summary>
		/// Gets the CustomFieldDefinitionCollection for the collectionType provided as arguments, filtered by the load span and value provided.
		/// </summary>
		/// <param name="collectionType"></param>
		/// <param name="query"></param>
		/// <param name="loadSpan"></param>
		/// <param name="includePendingDeletion"></param>
		/// <returns></returns>
		public static CustomFieldDefinitionCollection Get( CustomFieldCollectionTypes collectionType, EntityQuery query, CustomFieldDefinitionLoadSpan loadSpan, bool includePendingDeletion ) {
            // A null query throws before the load span is checked.
            if (query == null) {
                throw new ArgumentNullException("query");
            }
			ValidateLoadSpan( loadSpan, "loadSpan" );
			using ( CustomFieldDefinitionCollectionProvider provider = new CustomFieldDefinitionCollectionProvider() ) {
				return provider.Get( collectionType, query, loadSpan, includePendingDeletion ); 
			}
		}	
		#endregion
	}

}
