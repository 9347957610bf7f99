#region

using System;
using System.Text;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

#endregion

namespace Fenvolia.cSupport.Providers {
    /// <summary>
    ///   Provides ways to access ServiceContractStatuses and ServiceContractStatus information from the database.
    ///   This is a generated class that can not be changed, all modifications should be in ServiceContractStatusCollectionProvider.
    /// </summary>
    internal class ServiceContractStatusCollectionProvider : ServiceContractStatusProviderBase {
        #region Public Methods

        /// <summary>
        ///   Retrieves information from the database.
        /// </summary>
        /// <param name="loadSpan">
        ///   Defines which information should be returned from the database.
        /// </param>
        /// <param name="includePendingDeletion"> Whether include pending deletion ServiceContractStatuses or not.</param>
        internal ServiceContractStatusCollection Get(ServiceContractStatusLoadSpan loadSpan,
            bool includePendingDeletion) {
            // An exception is raised here before any query is built when the load span fails
            // validation.
            ValidateLoadSpan(loadSpan, "loadSpan");

            // The query stays null when pending deletions are included, so no filter is passed on.
            var query = (EntityQuery) null;

            if (!includePendingDeletion) {
                query = new EntityQuery();
                query.CustomWhereCondition =
                    string.Format(" {0}.{1} != 1 ", "SERVICE_CONTRACT_STATUSES",
                        "PENDING_DELETION");
            }

            return LoadCollection(loadSpan, query);
        }

        /// <summary>
        ///   Retrieves information from the database.
        /// </summary>
        /// <param name="query">
        ///   Contains search specifications on which to return information for.
        /// </param>
        /// <param name="loadSpan">
        ///   Defines which information should be returned from the database.
        /// </param>
        /// <param name="includePendingDeletion"> Whether include pending deletion ServiceContractStatuses or not.</param>
        internal ServiceContractStatusCollection Get(EntityQuery query, ServiceContractStatusLoadSpan loadSpan,
            bool includePendingDeletion) {
            if (query == null) {
                throw new ArgumentNullException("query");
            }

            ValidateLoadSpan(loadSpan, "loadSpan");

            if (!includePendingDeletion) {
                var customWhereCondition =
                    string.Format(" {0}.{1} != 1 ", "SERVICE_CONTRACT_STATUSES",
                        "PENDING_DELETION");

                // The condition is written into the caller's query object, so the caller's query
                // still carries it after the call. An existing condition is kept and the pending
                // deletion test is joined to it with AND.
                if (query.CustomWhereCondition.Length > 0) {
                    query.CustomWhereCondition = string.Format("({0}) AND {1}", query.CustomWhereCondition,
                        customWhereCondition);
                } else {
                    query.CustomWhereCondition = customWhereCondition;
                }
            }

            return LoadCollection(loadSpan, query);
        }

        /// <summary>
        ///   Returns a collection of types
        /// </summary>
        /// <param name="loadSpan">
        ///   Defines which information should be returned from the database.
        /// </param>
        /// <param name="types">
        ///   The types to return.
        /// </param>
        /// <param name="includePendingDeletion">
        ///   Whether include pending deletion ServiceContractStatuses or not.
        /// </param>
        /// <param name="orderByPosition">
        ///   Specifies whether the returned collection should be ordered by the Position column.
        /// </param>
        internal ServiceContractStatusCollection Get(ServiceContractStatusLoadSpan loadSpan,
            ServiceContractStatusTypes types, bool includePendingDeletion, bool orderByPosition) {
            ValidateLoadSpan(loadSpan, "loadSpan");

            var typeString = new StringBuilder("(");

            // The calls nest, so the innermost runs first. Types are written in the order
            // Billable, Processing, PendingApproval, NonBillable. Each call returns whether a
            // condition was already written, which tells the next one to put OR first. For
            // Billable and NonBillable the result is "(TYPE = Billable OR TYPE = NonBillable)"
            // with the enum numbers. If types holds none of the four flags, the parentheses stay
            // empty.
            AppendTypeWhereClause(typeString, types, ServiceContractStatusTypes.NonBillable,
                AppendTypeWhereClause(typeString, types, ServiceContractStatusTypes.PendingApproval,
                    AppendTypeWhereClause(typeString, types, ServiceContractStatusTypes.Processing,
                        AppendTypeWhereClause(typeString, types, ServiceContractStatusTypes.Billable, false))));

            typeString.Append(")");

            if (!includePendingDeletion) {
                // This sits outside the parentheses so the AND applies to the whole OR group, not
                // just to the last type.
                typeString.AppendFormat(" AND {0}.{1} != 1 ", "SERVICE_CONTRACT_STATUSES",
                    "PENDING_DELETION");
            }

            var query = new EntityQuery {CustomWhereCondition = typeString.ToString()};

            if (orderByPosition) {
                // Without this the sort order is whatever LoadCollection gives.
                query.SortExpression = "Position ASC";
            }

            query.CustomWhereCondition = typeString.ToString();
            return LoadCollection(loadSpan, query);
        }

        #endregion

        #region Private Methods

        /// <summary>
        ///   Private helper method to check to see if a where clause contains a where clause condition for the specified type.
        /// </summary>
        /// <param name="whereClause">
        ///   The string containing the where clause to process
        /// </param>
        /// <param name="types">
        ///   All the requested types
        /// </param>
        /// <param name="type">
        ///   The specific type to check
        /// </param>
        /// <param name="appendOrStatement">
        ///   A record of whether or not whereClause already has any other conditions appended
        /// </param>
        private bool AppendTypeWhereClause(StringBuilder whereClause, ServiceContractStatusTypes types,
            ServiceContractStatusTypes type, bool appendOrStatement) {
            // This is a flags test, so type should be a single flag of types. Any overlapping bit
            // counts as a match.
            if ((types & type) > 0) {
                if (appendOrStatement) {
                    whereClause.Append(" OR ");
                }

                whereClause.Append("TYPE");
                whereClause.Append(" = ");
                whereClause.Append((int) type);
                return true;
            }

            // Nothing is appended, and the earlier state is passed through so a later type still
            // knows whether an OR is needed.
            return appendOrStatement;
        }

        #endregion

        #region Data Definitions

        /// <summary>
        ///   This is a generated class that can not be changed, all modifications should be in ServiceContractStatusProvider.
        /// </summary>
        private class DataDefinitions : ServiceContractStatusProvider.DataDefinitions {}

        #endregion
    }
}
