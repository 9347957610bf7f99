/*
 * Loads HeadlineEntryAuditHistory collections through the base class's LoadCollection in one of
 * three ways: with no filter, with a caller-supplied EntityQuery, or filtered to one headline ID.
 * The headline overload adds its SQL parameter to the shared DataAccessService before loading and
 * clears it afterwards, so the parameter does not carry over into the next command.
 */
using System;

using Fenvolia;
using Fenvolia.cSupport.Entities;
using EntityBase = Fenvolia.cSupport.Entities.EntityBase;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers {
    /// <summary>
	/// This class is the provider for the HeadlineEntryAuditHistory collection.
	/// </summary>
	/// <remarks>
	/// Create a custom HeadlineEntryAuditHistoryCollectionProvider class to add additional collection-level provider methods.
	/// </remarks>
	internal class HeadlineEntryAuditHistoryCollectionProvider : HeadlineEntryAuditHistoryProviderBase {
		internal HeadlineEntryAuditHistoryCollection Get(HeadlineEntryAuditHistoryLoadSpan loadSpan) {
			// Validate arguments
			ValidateLoadSpan(loadSpan, "loadSpan");
			// Passing a null query here is what sets this overload apart from the query overload
			// below.
			return LoadCollection(loadSpan, null);
		}
		
		internal HeadlineEntryAuditHistoryCollection Get(EntityQuery query, HeadlineEntryAuditHistoryLoadSpan loadSpan) {
			// Validate arguments
			if (query == null) {
				// A null query is rejected up front, because only the first overload is meant to
				// pass null.
				throw new ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");
			return LoadCollection(loadSpan, query);
		}
		
        internal HeadlineEntryAuditHistoryCollection Get(HeadlineEntryAuditHistoryLoadSpan headlineSpan, int entryID) {
			// Validate arguments
			ValidateLoadSpan(headlineSpan, "loadSpan");
            // Generate the entity query
            EntityQuery query = new EntityQuery();
            // The ORDER BY goes inside the where text, which expands to "ID_HEADLINE = @headlineID
            // ORDER BY DT_CREATED DESC" so that the newest records come first.
            query.CustomWhereCondition = string.Format("{0} = @headlineID ORDER BY {1} DESC", "ID_HEADLINE", "DT_CREATED");
            try {
                // Parameterize the search
                DataAccessService.AddParameter("@headlineID", DataDefinitions.HeadlineEntryIdentifierColumn, entryID);
                // Load the collection
                return LoadCollection(headlineSpan, query);                                
            }
            finally {
                // This runs even when loading throws, which leaves the shared parameter list empty
                // for the next command.
                DataAccessService.ClearParameters();
            }

		}

                                                                                    //[Generated:DO_NOT_MODIFY:BEGIN]
        private class DataDefinitions : HeadlineEntryAuditHistoryProvider.DataDefinitions {
                                                                                            //[Generated:DO_NOT_MODIFY:END]
        }                                                                                   //[Generated:DO_NOT_MODIFY]
        
	}
}
