/*
 * Loads collections of company audit history rows for a load span. The collection can be
 * unfiltered, filtered by an EntityQuery the caller supplies, or limited to one company with the
 * newest rows first. Each overload validates the load span before it passes the span and an
 * optional query to the inherited LoadCollection.
 */
using System;
using System.Data.SqlClient;

using Fenvolia;
using Fenvolia.Data;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Providers {
    internal class CompanyAuditHistoryCollectionProvider : Generated.CompanyAuditHistoryProviderBase {
        internal CompanyAuditHistoryCollection Get(CompanyAuditHistoryLoadSpan loadSpan) {
            ValidateLoadSpan(loadSpan, "loadSpan");

            return this.LoadCollection(loadSpan, null);
        }

        internal CompanyAuditHistoryCollection Get(EntityQuery query, CompanyAuditHistoryLoadSpan loadSpan) {
            if (query == null)
                throw new ArgumentNullException("query");

            ValidateLoadSpan(loadSpan, "loadSpan");

            return this.LoadCollection(loadSpan, query);
        }

         internal CompanyAuditHistoryCollection Get(CompanyAuditHistoryLoadSpan loadSpan, int companyID)  {
            ValidateLoadSpan(loadSpan, "loadSpan");

            EntityQuery query = new EntityQuery();
            // Produces "ID_COMPANY = @companyID ORDER BY DT_CREATED DESC", so the ordering is
            // carried inside the custom WHERE text.
            query.CustomWhereCondition = string.Format("{0} = @companyID ORDER BY {1} DESC", "ID_COMPANY", "DT_CREATED");
            try {
                DataAccessService.AddParameter("@companyID", DataDefinitions.CompanyIdentifierColumn, companyID);
                return this.LoadCollection(loadSpan, query);
            } finally {
                // Runs whether loading succeeds or throws, so the @companyID parameter does not
                // stay on DataAccessService for the next command.
                DataAccessService.ClearParameters();
            }
         }

         #region DataDefinitions Nested Class
        private class DataDefinitions : CompanyAuditHistoryProvider.DataDefinitions {
        }
        #endregion DataDefinitions Nested Class
    }
}
