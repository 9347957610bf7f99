/*
 * Loads collections of change statuses, optionally excluding rows whose pending-deletion column
 * equals 1. The third overload can also restrict rows to a set of type flags and sort them by
 * position. Each overload validates the load span, then builds or extends an EntityQuery's custom
 * where text and passes it to LoadCollection. The type filter is built by nested
 * AppendTypeWhereClause calls, which pass along a flag saying whether an OR separator is needed
 * before the next clause.
 */
namespace Fenvolia.cSupport.Providers {
    using System;
    using System.Text;

    using Fenvolia;
    using Fenvolia.Data.Access;
    using Fenvolia.Exceptions;

    using Fenvolia.cSupport;
    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Entities.LoadSpans;
    using Fenvolia.cSupport.Entities.Collections;

    internal class ChangeStatusCollectionProvider : Generated.ChangeStatusProviderBase {
        private class DataDefinitions : ChangeStatusProvider.DataDefinitions { }

        internal ChangeStatusCollection Get(ChangeStatusLoadSpan loadSpan, bool includePendingDeletion) {

            this.ValidateLoadSpan(loadSpan, "loadSpan");

            // Stays null when pending-deletion rows are wanted, so LoadCollection gets no query at
            // all.
            EntityQuery query = null;

            if (!includePendingDeletion) {
                query = new EntityQuery();
                query.CustomWhereCondition =
                    string.Format(" {0}.{1} != 1 ",
                    ChangeStatusProvider.DataDefinitions.Table,
                    ChangeStatusProvider.DataDefinitions.PendingDeletionColumn);
            }

            return this.LoadCollection(loadSpan, query);
        }

        internal ChangeStatusCollection Get(EntityQuery query, ChangeStatusLoadSpan loadSpan, bool includePendingDeletion) {

            if (query == null) {
                throw new ArgumentNullException("query");
            }

            this.ValidateLoadSpan(loadSpan, "loadSpan");

            if (!includePendingDeletion) {
                string condition = string.Format(" {0}.{1} != 1 ",
                    ChangeStatusProvider.DataDefinitions.Table,
                    ChangeStatusProvider.DataDefinitions.PendingDeletionColumn);
                // The caller's query is changed in place, so passing the same object again appends
                // the condition a second time. Wrapping the existing text in parentheses keeps any
                // OR inside it from binding looser than the added AND.
                if (query.CustomWhereCondition.Length > 0) {
                    query.CustomWhereCondition = string.Format ("({0}) AND {1}", query.CustomWhereCondition, condition);
                } else {
                    query.CustomWhereCondition = condition;
                }
            }

            return this.LoadCollection(loadSpan, query);
        }

        internal ChangeStatusCollection Get(ChangeStatusLoadSpan loadSpan, ChangeStatusTypes types, bool includePendingDeletion, bool orderByPosition) {

            this.ValidateLoadSpan(loadSpan, "loadSpan");

            StringBuilder customWhere = new StringBuilder ("(");

            // The innermost call runs first, so clauses are written in the order Error, Warning,
            // Success, Default. For example, with types = Success | Error the text becomes
            // "(TypeColumn = <Error> OR TypeColumn = <Success>".
            this.AppendTypeWhereClause(
                customWhere,
                types, ChangeStatusTypes.Default,
                this.AppendTypeWhereClause(
                    customWhere,
                    types, ChangeStatusTypes.Success,
                    this.AppendTypeWhereClause(
                        customWhere,
                        types, ChangeStatusTypes.Warning,
                        this.AppendTypeWhereClause(
                            customWhere,
                            types, ChangeStatusTypes.Error,
                            false)))); // Never append or-statement in the first clause since always starting the where-statement with a "("

            customWhere.Append (")");

            // This sits outside the closing parenthesis, so it applies to every type alternative
            // at once.
            if (!includePendingDeletion) {
                customWhere.AppendFormat (" AND {0}.{1} != 1 ",
                    ChangeStatusProvider.DataDefinitions.Table,
                    ChangeStatusProvider.DataDefinitions.PendingDeletionColumn);
            }

            EntityQuery query = new EntityQuery ();
            query.CustomWhereCondition = customWhere.ToString ();

            if (orderByPosition) {
                query.SortExpression = "Position ASC";
            }

            return this.LoadCollection (loadSpan, query);
        }

        private bool AppendTypeWhereClause (StringBuilder whereClause, ChangeStatusTypes types, ChangeStatusTypes type, bool appendOrStatement) {
            // Returns true once this or any earlier clause has been written, so each later match
            // gets an OR prefix. Otherwise it passes the incoming flag through unchanged.
            if ((types & type) > 0) {
                if (appendOrStatement) {
                    whereClause.Append (" OR ");
                }
                whereClause.Append (DataDefinitions.TypeColumn);
                whereClause.Append (" = ");
                whereClause.Append ((int) type);
                return true;
            }
            return appendOrStatement;
        }
    }
}
