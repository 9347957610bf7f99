/*
 * Builds and runs queries that return lists of dashboards, or counts of them, for a support
 * representative. Each method assembles an EntityQuery with joins and a custom WHERE text, and
 * binds @id_rep through the shared DataAccessService parameter list. It then turns the query into
 * SQL with the base class's GetSelectStatement, patches that text, and reads each row into a
 * NewDashboardCollection with LoadFromReader. Every method that binds a parameter clears the list
 * in a finally block, so the next call starts empty even after an exception. Most list methods go
 * through GetDistinct, which adds DISTINCT because the outer joins can return one dashboard once
 * per matching link row.
 */
using System;
using System.Data;
using EntityQuery = Fenvolia.cSupport.EntityQuery;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.Data.Access;

namespace Fenvolia.cSupport.Providers {
    /// <summary>
    /// Read-only collection queries over the same base provider that NewDashboardProvider uses for
    /// single-dashboard writes and lookups.
    /// </summary>
    internal class NewDashboardCollectionProvider : Generated.NewDashboardProviderBase {
        /// <summary>
        /// Passes a null query to LoadCollection, so no filter, join or sort is applied and every
        /// dashboard row is loaded with the given span.
        /// </summary>
        internal NewDashboardCollection Get(NewDashboardLoadSpan loadSpan) {
            ValidateLoadSpan(loadSpan, "loadSpan");
            return LoadCollection(loadSpan, null);
        }

        /// <summary>
        /// The query is checked before the load span, so a null query throws ArgumentNullException
        /// even when the span is also invalid.
        /// </summary>
        internal NewDashboardCollection Get(EntityQuery query,
                                            NewDashboardLoadSpan loadSpan) {
            if (query == null) {
                throw new ArgumentNullException("query");
            }

            ValidateLoadSpan(loadSpan, "loadSpan");
            return LoadCollection(loadSpan, query);
        }


        /// <summary>
        /// Returns only dashboards that have a REP_DASHBOARDS row for this rep, ordered by that
        /// row's POSITION; rep must not be null because its Identifier is bound.
        /// </summary>
        internal NewDashboardCollection GetDashboardsForRep(SupportRepresentative rep, NewDashboardLoadSpan loadSpan) {
            ValidateLoadSpan(loadSpan, "loadSpan");

            EntityQuery query = new EntityQuery();

            // An inner join is used here, unlike the outer joins elsewhere, because a dashboard
            // without a link row for the rep must be excluded.
            query.Joins.Add(string.Format(" INNER JOIN {0} ON {1}.{2} = {0}.{3}",
                                          NewDashboardProvider.DataDefinitions.RepDashboardsTable,
                                          NewDashboardProvider.DataDefinitions.Table, NewDashboardProvider.DataDefinitions.Identifier,
                                          NewDashboardProvider.DataDefinitions.RepDashboardsDashboardIdentifier)
                );

            // The condition names @id_rep, so the parameter bound inside the try below must exist
            // before Execute runs.
            query.CustomWhereCondition = string.Format("{0}.{1} = @id_rep", NewDashboardProvider.DataDefinitions.RepDashboardsTable, NewDashboardProvider.DataDefinitions.RepDashboardsRepIdentifier);

            NewDashboardCollection collection = new NewDashboardCollection();

            try {
                // Binding happens inside the try, so the finally clears the parameter even if
                // building or running the SQL throws.
                DataAccessService.AddParameter("@id_rep", NewDashboardProvider.DataDefinitions.RepDashboardsRepIdentifierColumn, (object)rep.Identifier);

                // The generated SELECT is then patched twice: for "SELECT a, b FROM t", inserting
                // at LastIndexOf("FROM") - 1 lands on the space before FROM and gives "SELECT a,
                // b, REP_DASHBOARDS.POSITION FROM t", and the ORDER BY is appended at the end.
                string cmd = GetSelectStatement(loadSpan, query);

                // insert the position field from the rep dashboards table into the select statement
                cmd = cmd.Insert(cmd.LastIndexOf("FROM") - 1,
                                 string.Format(", {0}.{1}",
                                               NewDashboardProvider.DataDefinitions.RepDashboardsTable,
                                               NewDashboardProvider.DataDefinitions.RepDashboardsPosition));

                // Sorting by the link table's POSITION makes the collection order match the rep's
                // grid order, e.g. positions 3, 1, 2 come back as 1, 2, 3.
                cmd += string.Format(" ORDER BY {0}.{1}", NewDashboardProvider.DataDefinitions.RepDashboardsTable, NewDashboardProvider.DataDefinitions.RepDashboardsPosition);

                IDataReader reader = null;
                // The reader comes back through the out argument and may be null, which the next
                // block checks before reading.
                DataAccessService.Execute(CommandType.Text, cmd, out reader);

                try {
                    // The first Read happens before IsLoading is set, so an empty result leaves
                    // the collection empty and never touches IsLoading; the do-while then consumes
                    // that already-read row first.
                    if (reader != null && reader.Read()) {
                        collection.IsLoading = true;
                        NewDashboard nd = null;

                        do {
                            // The identifier is read first because the entity is constructed with
                            // it; LoadFromReader then fills the remaining fields from the same
                            // row.
                            int id = DataAccessHelper.GetValueFromReader(reader, NewDashboardProvider.DataDefinitions.Identifier, 0);
                            nd = LoadFromReader(new NewDashboard(id, loadSpan), reader);
                            // Position is not filled by LoadFromReader; it comes from the extra
                            // column inserted into the SELECT above.
                            nd.Position = DataAccessHelper.GetValueFromReader(reader, NewDashboardProvider.DataDefinitions.RepDashboardsPosition, 0);
                            collection.Add(nd);
                        } while (reader.Read());

                        collection.IsLoading = false;
                    }
                } finally {
                    // The reader is closed here, before the outer finally clears the parameters.
                    if (reader != null) reader.Close();
                }
            } finally {
                DataAccessService.ClearParameters();
            }

            return collection;
        }

        /// <summary>
        /// Returns dashboards the rep may add but has not added yet: those authored by the rep,
        /// team dashboards, those granted through REP_ACCESS_DASHBOARDS, or those linked to one of
        /// the rep's groups, minus those already in rep.Dashboards.
        /// </summary>
        internal NewDashboardCollection GetAvailableDashboardsForRep(SupportRepresentative rep, NewDashboardLoadSpan loadSpan) {
            ValidateLoadSpan(loadSpan, "loadSpan");

            EntityQuery query = new EntityQuery();

            // Outer joins keep dashboards with no access row or no group row; a dashboard with
            // several such rows is returned once per row until GetDistinct collapses them.
            query.Joins.Add(string.Format(" LEFT OUTER JOIN {0} ON {1}.{2} = {0}.{3}",
                NewDashboardProvider.DataDefinitions.RepAccessDashboardsTable,
                NewDashboardProvider.DataDefinitions.Table,
                NewDashboardProvider.DataDefinitions.Identifier,
                NewDashboardProvider.DataDefinitions.RepAccessDashboardsDashboardIdentifier)
            );

            query.Joins.Add(string.Format(" LEFT OUTER JOIN {0} ON {1}.{2} = {0}.{3}",
                NewDashboardProvider.DataDefinitions.GroupDashboardsTable,
                NewDashboardProvider.DataDefinitions.Table,
                NewDashboardProvider.DataDefinitions.Identifier,
                NewDashboardProvider.DataDefinitions.GroupDashboardsDashboardIdentifier)
            );

            // Group identifiers are written into the condition as a list, e.g. groups 3 and 7 give
            // "3,7" once the trailing comma is trimmed. With no groups the list becomes IN (NULL),
            // which matches no row, so only the other three tests apply.
            string grpIdents = string.Empty;
            foreach (var grp in rep.Groups)
                grpIdents += string.Format("{0},", grp.Identifier);

            // The same @id_rep parameter is compared against both the author column and the access
            // table's rep column.
            query.CustomWhereCondition = string.Format("({0}.{1} = @id_rep OR {0}.{2} = 1 OR {3}.{4} = @id_rep OR {5}.{6} IN ({7}))", NewDashboardProvider.DataDefinitions.Table,
                                                        NewDashboardProvider.DataDefinitions.AuthorIdentifier, NewDashboardProvider.DataDefinitions.TeamDashboard,
                                                        NewDashboardProvider.DataDefinitions.RepAccessDashboardsTable,
                                                        NewDashboardProvider.DataDefinitions.RepAccessDashboardsRepAccessIdentifier, NewDashboardProvider.DataDefinitions.GroupDashboardsTable,
                                                        NewDashboardProvider.DataDefinitions.GroupDashboardsGroupIdentifier, string.IsNullOrEmpty(grpIdents) ? "NULL" : grpIdents.TrimEnd(','));

            string dashboards = string.Empty;

            // For dashboards 4 and 9 the list becomes "4,9" and the condition gains "AND
            // <table>.<identifier> NOT IN (4,9)"; with no dashboards the clause is left out.
            foreach (var dashboard in rep.Dashboards)
                dashboards += string.Format("{0},", dashboard.Identifier);

            if (dashboards != string.Empty)
                query.CustomWhereCondition = string.Format("{0} AND {1}.{2} NOT IN ({3})", query.CustomWhereCondition, NewDashboardProvider.DataDefinitions.Table,
                                                           NewDashboardProvider.DataDefinitions.Identifier, dashboards.TrimEnd(','));

            var coll = new NewDashboardCollection();

            try {
                // One binding serves both uses of @id_rep in the condition.
                DataAccessService.AddParameter("@id_rep", NewDashboardProvider.DataDefinitions.RepAccessDashboardsRepAccessIdentifierColumn, (object)rep.Identifier);

                // GetDistinct fills coll in place, so an empty result returns an empty collection
                // rather than null.
                GetDistinct(loadSpan, query, coll);
            } finally {
                DataAccessService.ClearParameters();
            }

            return coll;
        }


        /// <summary>
        /// Uses the same access rule as GetAvailableDashboardsForRep but keeps dashboards already
        /// on the rep's grid. It writes into the caller's entityQuery, which must not be null: two
        /// joins are appended and CustomWhereCondition is replaced, while its sort expression still
        /// reaches GetDistinct.
        /// </summary>
        internal NewDashboardCollection GetAllAvailableDashboardsForRep(SupportRepresentative rep, NewDashboardLoadSpan loadSpan, EntityQuery entityQuery) {
            ValidateLoadSpan(loadSpan, "loadSpan");
            entityQuery.Joins.Add(string.Format(" LEFT OUTER JOIN {0} ON {1}.{2} = {0}.{3}",
                NewDashboardProvider.DataDefinitions.RepAccessDashboardsTable, NewDashboardProvider.DataDefinitions.Table, NewDashboardProvider.DataDefinitions.Identifier,
                NewDashboardProvider.DataDefinitions.RepAccessDashboardsDashboardIdentifier)
            );

            entityQuery.Joins.Add(string.Format(" LEFT OUTER JOIN {0} ON {1}.{2} = {0}.{3}",
                NewDashboardProvider.DataDefinitions.GroupDashboardsTable, NewDashboardProvider.DataDefinitions.Table, NewDashboardProvider.DataDefinitions.Identifier,
                NewDashboardProvider.DataDefinitions.GroupDashboardsDashboardIdentifier)
            );

            string grpIdents = string.Empty;
            foreach (var grp in rep.Groups)
                grpIdents += string.Format("{0},", grp.Identifier);

            // This assignment overwrites any CustomWhereCondition the caller had set on
            // entityQuery.
            entityQuery.CustomWhereCondition = string.Format("({0}.{1} = @id_rep OR {0}.{2} = 1 OR {3}.{4} = @id_rep OR {5}.{6} IN ({7}))", NewDashboardProvider.DataDefinitions.Table,
                                                        NewDashboardProvider.DataDefinitions.AuthorIdentifier, NewDashboardProvider.DataDefinitions.TeamDashboard,
                                                        NewDashboardProvider.DataDefinitions.RepAccessDashboardsTable,
                                                        NewDashboardProvider.DataDefinitions.RepAccessDashboardsRepAccessIdentifier, NewDashboardProvider.DataDefinitions.GroupDashboardsTable,
                                                        NewDashboardProvider.DataDefinitions.GroupDashboardsGroupIdentifier, string.IsNullOrEmpty(grpIdents) ? "NULL" : grpIdents.TrimEnd(','));
            
            var coll = new NewDashboardCollection();

            try {
                DataAccessService.AddParameter("@id_rep", NewDashboardProvider.DataDefinitions.RepAccessDashboardsRepAccessIdentifierColumn, (object)rep.Identifier);

                GetDistinct(loadSpan, entityQuery, coll);
            } finally {
                DataAccessService.ClearParameters();
            }

            return coll;
        }

        /// <summary>
        /// Counts dashboards by loading every one matching the access rule and returning the
        /// collection size; no load span is passed in and no sort is applied.
        /// </summary>
        internal int GetAllAvailableDashboardsForRepCount(SupportRepresentative rep) {
            
            EntityQuery query = new EntityQuery();

            query.Joins.Add(string.Format(" LEFT OUTER JOIN {0} ON {1}.{2} = {0}.{3}",
                NewDashboardProvider.DataDefinitions.RepAccessDashboardsTable,
                NewDashboardProvider.DataDefinitions.Table,
                NewDashboardProvider.DataDefinitions.Identifier,
                NewDashboardProvider.DataDefinitions.RepAccessDashboardsDashboardIdentifier)
            );

            query.Joins.Add(string.Format(" LEFT OUTER JOIN {0} ON {1}.{2} = {0}.{3}",
                NewDashboardProvider.DataDefinitions.GroupDashboardsTable,
                NewDashboardProvider.DataDefinitions.Table,
                NewDashboardProvider.DataDefinitions.Identifier,
                NewDashboardProvider.DataDefinitions.GroupDashboardsDashboardIdentifier)
            );

            string grpIdents = string.Empty;
            foreach (var grp in rep.Groups)
                grpIdents += string.Format("{0},", grp.Identifier);

            query.CustomWhereCondition = string.Format("({0}.{1} = @id_rep OR {0}.{2} = 1 OR {3}.{4} = @id_rep OR {5}.{6} IN ({7}))", NewDashboardProvider.DataDefinitions.Table,
                                                        NewDashboardProvider.DataDefinitions.AuthorIdentifier, NewDashboardProvider.DataDefinitions.TeamDashboard,
                                                        NewDashboardProvider.DataDefinitions.RepAccessDashboardsTable,
                                                        NewDashboardProvider.DataDefinitions.RepAccessDashboardsRepAccessIdentifier, NewDashboardProvider.DataDefinitions.GroupDashboardsTable,
                                                        NewDashboardProvider.DataDefinitions.GroupDashboardsGroupIdentifier, string.IsNullOrEmpty(grpIdents) ? "NULL" : grpIdents.TrimEnd(','));

            NewDashboardCollection coll = new NewDashboardCollection();

            try {
                DataAccessService.AddParameter("@id_rep", NewDashboardProvider.DataDefinitions.RepAccessDashboardsRepAccessIdentifierColumn, (object)rep.Identifier);

                // A default-constructed load span is used since only the number of rows matters.
                GetDistinct(new NewDashboardLoadSpan(), query, coll);
            } finally {
                DataAccessService.ClearParameters();
            }

            // The count is taken after DISTINCT, so a dashboard reachable through several groups
            // counts once.
            return coll.Count;
        }


        /// <summary>
        /// The admin rule replaces the group and access joins with a subquery: a dashboard
        /// qualifies if the rep authored it, it is a team dashboard, or it is linked to any group
        /// at all. As in the rep version, the caller's entityQuery is modified.
        /// </summary>
        internal NewDashboardCollection GetAllAvailableDashboardsForAdmin(SupportRepresentative rep, NewDashboardLoadSpan loadSpan, EntityQuery entityQuery) {
            ValidateLoadSpan(loadSpan, "loadSpan");
            
            entityQuery.CustomWhereCondition = string.Format("({0}.{1} = @id_rep OR {0}.{2} = 1 OR {3} IN (SELECT {4} FROM {5}))", NewDashboardProvider.DataDefinitions.Table,
                                                        NewDashboardProvider.DataDefinitions.AuthorIdentifier, NewDashboardProvider.DataDefinitions.TeamDashboard,
                                                        NewDashboardProvider.DataDefinitions.Identifier, NewDashboardProvider.DataDefinitions.GroupDashboardsDashboardIdentifier,
                                                        NewDashboardProvider.DataDefinitions.GroupDashboardsTable);

            var coll = new NewDashboardCollection();

            try {
                // Bound with the author column's info, since @id_rep here is compared only against
                // the author identifier.
                DataAccessService.AddParameter("@id_rep", NewDashboardProvider.DataDefinitions.AuthorIdentifierColumn, (object)rep.Identifier);

                GetDistinct(loadSpan, entityQuery, coll);
            } finally {
                DataAccessService.ClearParameters();
            }

            return coll;
        }

        /// <summary>
        /// Counts the dashboards matching the admin rule by loading them with a default load span
        /// and returning the collection size.
        /// </summary>
        internal int GetAllAvailableDashboardsForAdminCount(SupportRepresentative rep) {

            EntityQuery query = new EntityQuery();
            
            query.CustomWhereCondition = string.Format("({0}.{1} = @id_rep OR {0}.{2} = 1 OR {3} IN (SELECT {4} FROM {5}))", NewDashboardProvider.DataDefinitions.Table,
                                                        NewDashboardProvider.DataDefinitions.AuthorIdentifier, NewDashboardProvider.DataDefinitions.TeamDashboard,
                                                        NewDashboardProvider.DataDefinitions.Identifier, NewDashboardProvider.DataDefinitions.GroupDashboardsDashboardIdentifier,
                                                        NewDashboardProvider.DataDefinitions.GroupDashboardsTable);

            var coll = new NewDashboardCollection();

            try {
                DataAccessService.AddParameter("@id_rep", NewDashboardProvider.DataDefinitions.AuthorIdentifierColumn, (object)rep.Identifier);

                GetDistinct(new NewDashboardLoadSpan(), query, coll);
            } finally {
                DataAccessService.ClearParameters();
            }

            return coll.Count;
        }


        void GetDistinct(NewDashboardLoadSpan loadSpan, EntityQuery entityQuery, NewDashboardCollection collection) {
            // For generated text "SELECT a FROM t", inserting at IndexOf("SELECT") + 6 gives
            // "SELECT DISTINCT  a FROM t", so duplicate rows from the outer joins collapse.
            string cmd = GetSelectStatement(loadSpan, entityQuery);

            //Insert the distinct word into the select statement.
            cmd = cmd.Insert(cmd.IndexOf("SELECT", 0) + 6, " DISTINCT ");
            // ORDER BY is added only when a non-empty SortExpression is set; property names in it
            // are mapped to columns by ResolvePropertyName.
            if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression)) {
                cmd += string.Format(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(Generated.NewDashboardProviderBase.DataDefinitionsBase.ResolvePropertyName));
            }

            IDataReader reader = null;
            DataAccessService.Execute(CommandType.Text, cmd, out reader);

            try {
                // An empty result leaves the collection untouched; otherwise the do-while loads
                // the row already read and then every further row.
                if (reader != null && reader.Read()) {
                    collection.IsLoading = true;
                    NewDashboard nd = null;
                    do {
                        int id = DataAccessHelper.GetValueFromReader(reader, NewDashboardProvider.DataDefinitions.Identifier, 0);
                        // Each dashboard is built from its identifier column and then filled from
                        // the current row before being added.
                        nd = new NewDashboard(id, loadSpan);
                        collection.Add(LoadFromReader(nd, reader));
                    } while (reader.Read());
                    collection.IsLoading = false;
                }
            } finally {
                if (reader != null) reader.Close();
            }
        }

        #region DataDefinitions class

        /// <summary>
        /// Empty subclass; the methods above name NewDashboardProvider.DataDefinitions directly for
        /// the link-table constants.
        /// </summary>
        private class DataDefinitions : NewDashboardProvider.DataDefinitions {

        }
        #endregion
    }
}
