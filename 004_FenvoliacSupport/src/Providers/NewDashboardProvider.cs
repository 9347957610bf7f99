/*
 * Writes and looks up dashboard rows and the link tables that tie dashboards to reps, groups and
 * portal components. Each method builds SQL text from the DataDefinitions constants, binds values
 * through the shared DataAccessService parameter list, executes it, and clears the list in a
 * finally block. Reordering a rep's grid goes through UpdateDashboardPosition, which opens a
 * transaction. It then either sets the moved dashboard's position and shifts its neighbours via
 * UpdatePosition, or closes the gap left by a removed dashboard via DeletePosition, committing or
 * rolling back as one unit. The two duplicate lookups return the first other dashboard with the
 * same case-insensitive name in a shared or same-author scope, or null.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.Data.Access;
using EntityQuery = Fenvolia.cSupport.EntityQuery;

namespace Fenvolia.cSupport.Providers {
    /// <summary>
    /// Single-dashboard writes and lookups, plus the link-table constants that
    /// NewDashboardCollectionProvider also uses.
    /// </summary>
    internal class NewDashboardProvider : Generated.NewDashboardProviderBase {
        #region Delete

        /// <summary>
        /// Deletes the dashboard.
        /// </summary>
        /// <param name="newDashboard">The dashboard object.</param>
        internal void Delete(NewDashboard newDashboard) {
            // Validation runs before any parameter is bound, so a rejected entity leaves the
            // shared parameter list unchanged.
            ValidateEntity(newDashboard, "newDashboard");
            // Removes only the DASHBOARDS row by identifier; this method issues no statement
            // against the REP_DASHBOARDS or GROUP_DASHBOARDS link rows.
            var cmd = "DELETE FROM DASHBOARDS WHERE ID = @identifier";

            try {
                DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, newDashboard.Identifier);
                DataAccessService.Execute(CommandType.Text, cmd);
            } finally {
                DataAccessService.ClearParameters();
            }
        }

        #endregion



        /// <summary>
        /// Deletes the link row between the dashboard and the component, then deletes the component
        /// itself, so no link row is left pointing at a deleted component.
        /// </summary>
        internal void RemoveAssociatedPortalComponent(NewDashboard dashboard, PortalComponent portalComponent) {
            var cmd = string.Format("DELETE FROM {0} WHERE {1}=@id_dashboard AND {2}=@id_portal_component", PortalComponentProvider.DataDefinitions.DashboardComponentsTable,
                PortalComponentProvider.DataDefinitions.DashboardComponentsDashboardIdentifier,
                PortalComponentProvider.DataDefinitions.DashboardComponentsComponentIdentifier);

            try {
                DataAccessService.AddParameter("@id_dashboard", PortalComponentProvider.DataDefinitions.DashboardComponentsDashboardIdentifierColumn, dashboard.Identifier);
                DataAccessService.AddParameter("@id_portal_component", PortalComponentProvider.DataDefinitions.DashboardComponentsComponentIdentifierColumn, portalComponent.Identifier);
                DataAccessService.Execute(CommandType.Text, cmd);

                // The component provider is created and disposed per call; its Delete runs while
                // this provider's parameters are still bound and only clears them in the finally
                // below.
                using (PortalComponentProvider provider = new PortalComponentProvider()) {
                    provider.Delete(portalComponent);
                }
            } finally {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Only inserts the link row; both the dashboard and the component must already have
        /// identifiers, and the component itself is not saved here.
        /// </summary>
        internal void SaveAssociatedPortalComponent(NewDashboard dashboard, PortalComponent portalComponent) {
            var cmd = string.Format("INSERT INTO {0} ({1}, {2}) VALUES (@id_dashboard, @id_portal_component)", PortalComponentProvider.DataDefinitions.DashboardComponentsTable,
                PortalComponentProvider.DataDefinitions.DashboardComponentsDashboardIdentifier,
                PortalComponentProvider.DataDefinitions.DashboardComponentsComponentIdentifier);

            try {
                DataAccessService.AddParameter("@id_dashboard", PortalComponentProvider.DataDefinitions.DashboardComponentsDashboardIdentifierColumn, dashboard.Identifier);
                DataAccessService.AddParameter("@id_portal_component", PortalComponentProvider.DataDefinitions.DashboardComponentsComponentIdentifierColumn, portalComponent.Identifier);

                DataAccessService.Execute(CommandType.Text, cmd);
            } finally {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Makes the given dashboard the only default by clearing the flag on every flagged row and
        /// then setting it on this one.
        /// </summary>
        internal void UpdateDefaultDashboard(NewDashboard dashboard) {

            // Two UPDATE statements run in one batch; for example, if dashboard 2 is the default
            // and dashboard 5 is passed, the first statement resets 2 to 0 and the second sets 5
            // to 1.
            var cmd = string.Format("UPDATE {0} SET {1} = 0 WHERE {1} = 1 UPDATE {0} SET {1} = 1 WHERE {2} = @id_dashboard",
                Generated.NewDashboardProviderBase.DataDefinitionsBase.Table,
                Generated.NewDashboardProviderBase.DataDefinitionsBase.IsDefault,
                Generated.NewDashboardProviderBase.DataDefinitionsBase.Identifier);

            try {
                DataAccessService.AddParameter("@id_dashboard", Generated.NewDashboardProviderBase.DataDefinitionsBase.IdentifierColumn, dashboard.Identifier);
                DataAccessService.Execute(CommandType.Text, cmd);
            } finally {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Looks up the dashboard whose IsDefault property is 1 and returns the first one found.
        /// </summary>
        internal NewDashboard GetDefaultDashboard() {
            var loadSpan = new NewDashboardLoadSpan(true);
            EntityQuery query = new EntityQuery();

            // The filter names the property "IsDefault", not the column, and compares it with Is
            // against 1.
            query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("IsDefault", EntityQuery.SearchFilterCondition.Is, 1));

            try {
                var col = this.LoadCollection(loadSpan, query);
                // When no dashboard is flagged, a new dashboard with identifier 0 is returned
                // instead of null, so callers always get an object.
                return (col.Count > 0) ? col[0] : new NewDashboard(0,loadSpan);
            } finally {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Finds another dashboard with the same name, compared in lower case, that is shared: a
        /// team dashboard, one placed on some rep's grid, or one linked to some group. Returns the
        /// first match or null.
        /// </summary>
        internal NewDashboard GetDuplicateSharedDashboard(NewDashboard newDashboard, NewDashboardLoadSpan loadSpan) {
            ValidateEntity(newDashboard, "newDashboard", false);
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;
            StringBuilder sb = new StringBuilder();

            // The condition starts by excluding the dashboard's own row, so saving an existing
            // dashboard under its own name is not reported as a duplicate.
            sb.Append(Generated.NewDashboardProviderBase.DataDefinitionsBase.Identifier);
            sb.Append(" != @identifier ");

            try {
                DataAccessService.AddParameter("@identifier", Generated.NewDashboardProviderBase.DataDefinitionsBase.IdentifierColumn, newDashboard.Identifier);
                // Both parameters are bound before the condition text that uses them is finished,
                // and both stay bound until GetReader runs.
                DataAccessService.AddParameter("@Name", Generated.NewDashboardProviderBase.DataDefinitionsBase.NameColumn, newDashboard.Name);

                // LOWER on both sides makes "Sales" and "SALES" count as the same name.
                sb.Append(" AND LOWER(");
                sb.AppendFormat("[{0}]", Generated.NewDashboardProviderBase.DataDefinitionsBase.Name);
                sb.Append(") = LOWER(@Name)");

                // A dashboard counts as shared if the team flag is 1 or either outer-joined link
                // table produced a row for it, which IS NOT NULL detects.
                sb.AppendFormat(" AND ( {0}.{1} = 1 OR ", DataDefinitions.Table, DataDefinitions.TeamDashboard);
                sb.AppendFormat(" {0}.{1} IS NOT NULL OR ", DataDefinitions.RepDashboardsTable, DataDefinitions.RepDashboardsRepIdentifier);
                sb.AppendFormat(" {0}.{1} IS NOT NULL )", DataDefinitions.GroupDashboardsTable, DataDefinitions.GroupDashboardsGroupIdentifier);

                EntityQuery entityQuery = new EntityQuery();
                entityQuery.CustomWhereCondition = sb.ToString();

                // Outer joins keep dashboards with no link rows so the team-flag test can still
                // match them.
                entityQuery.Joins.Add(string.Format(" LEFT OUTER JOIN {0} ON {1}.{2} = {0}.{3}",
                                                    DataDefinitions.RepDashboardsTable,
                                                    DataDefinitions.Table,
                                                    DataDefinitions.Identifier,
                                                    DataDefinitions.RepDashboardsDashboardIdentifier)
                                     );

                entityQuery.Joins.Add(string.Format(" LEFT OUTER JOIN {0} ON {1}.{2} = {0}.{3}",
                                                   DataDefinitions.GroupDashboardsTable,
                                                   DataDefinitions.Table,
                                                   DataDefinitions.Identifier,
                                                   DataDefinitions.GroupDashboardsDashboardIdentifier)
                                    );

                // Only the first row is read, so several matching rows, including duplicates from
                // the joins, still yield one result.
                reader = GetReader(loadSpan, entityQuery);

                if (reader != null && reader.Read()) {
                    int id = DataAccessHelper.GetValueFromReader(reader, DataDefinitions.Identifier, 0);
                    NewDashboard dashboard = new NewDashboard(id, loadSpan);
                    return LoadFromReader(dashboard, reader);
                } else {
                    return null;
                }
            } finally {
                // Parameters are cleared and the reader closed in the finally block on both the
                // found and not-found returns.
                DataAccessService.ClearParameters();

                if (reader != null)
                    reader.Close();
            }
        }

        /// <summary>
        /// Finds another dashboard by the same author with the same name, compared in lower case,
        /// or returns null. newDashboard.Author must not be null because its identifier is bound.
        /// </summary>
        internal NewDashboard GetDuplicatePrivateDashboard(NewDashboard newDashboard, NewDashboardLoadSpan loadSpan) {
            ValidateEntity(newDashboard, "newDashboard", false);
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;
            StringBuilder sb = new StringBuilder();

            sb.Append(Generated.NewDashboardProviderBase.DataDefinitionsBase.Identifier);
            sb.Append(" != @identifier ");

            try {
                DataAccessService.AddParameter("@identifier", Generated.NewDashboardProviderBase.DataDefinitionsBase.IdentifierColumn, newDashboard.Identifier);
                DataAccessService.AddParameter("@Name", Generated.NewDashboardProviderBase.DataDefinitionsBase.NameColumn, newDashboard.Name);

                sb.Append(" AND LOWER(");
                sb.AppendFormat("[{0}]", Generated.NewDashboardProviderBase.DataDefinitionsBase.Name);
                sb.Append(") = LOWER(@Name)");

                // Restricting to the author makes two reps' private dashboards with the same name
                // not count as duplicates of each other.
                sb.AppendFormat(" AND {0} = @id_author ", Generated.NewDashboardProviderBase.DataDefinitionsBase.AuthorIdentifier);

                DataAccessService.AddParameter("@id_author", Generated.NewDashboardProviderBase.DataDefinitionsBase.AuthorIdentifierColumn, newDashboard.Author.Identifier);

                EntityQuery entityQuery = new EntityQuery();
                entityQuery.CustomWhereCondition = sb.ToString();

                // No joins are needed here because the check uses only columns of the dashboard
                // table itself.
                reader = GetReader(loadSpan, entityQuery);

                if (reader != null && reader.Read()) {
                    int id = DataAccessHelper.GetValueFromReader(reader, DataDefinitions.Identifier, 0);
                    NewDashboard dashboard = new NewDashboard(id, loadSpan);
                    return LoadFromReader(dashboard, reader);
                } else {
                    return null;
                }
            } finally {
                DataAccessService.ClearParameters();

                if (reader != null)
                    reader.Close();
            }
        }

        // Modifies all dashboards to reflect their new position after
        // they have been reordered in the grid
        internal void UpdateDashboardPosition(NewDashboard dashboard, int previousPosition, int newPosition, SupportRepresentative rep, bool dashboardIsBeingRemoved) {

            try {
                // Both branches and the commit run inside one transaction, so a failure in either
                // statement leaves no partial reorder.
                TransactionManager.BeginTransaction();

                // When the dashboard is not being removed, its own row gets the new position
                // first, and UpdatePosition then shifts the others while excluding this dashboard
                // by identifier.
                if (!dashboardIsBeingRemoved) {

                    StringBuilder sbNewPosition = new StringBuilder("UPDATE ");

                    sbNewPosition.Append(DataDefinitions.RepDashboardsTable);
                    sbNewPosition.Append(" SET ");
                    sbNewPosition.Append(DataDefinitions.RepDashboardsPosition);
                    sbNewPosition.Append(" = @newPosition WHERE ");
                    sbNewPosition.Append(DataDefinitions.RepDashboardsDashboardIdentifier);
                    sbNewPosition.Append(" = @identifier");
                    sbNewPosition.Append(" AND ");
                    sbNewPosition.Append(DataDefinitions.RepDashboardsRepIdentifier);
                    sbNewPosition.Append(" = @repIdentifier");

                    try {
                        // This update touches only the link row for this dashboard and this rep.
                        DataAccessService.AddParameter("@identifier", DataDefinitions.RepDashboardsDashboardIdentifierColumn, dashboard.Identifier);
                        DataAccessService.AddParameter("@repIdentifier", DataDefinitions.RepDashboardsRepIdentifierColumn, rep.Identifier);
                        DataAccessService.AddParameter("@newPosition", DataDefinitions.RepDashboardsPositionColumn, newPosition);

                        DataAccessService.Execute(CommandType.Text, sbNewPosition.ToString());
                    } finally {
                        // Clearing here matters because UpdatePosition binds @identifier,
                        // @repIdentifier and @newPosition again under the same names.
                        DataAccessService.ClearParameters();
                    }

                    UpdatePosition(dashboard, previousPosition, newPosition, rep);
                } else {
                    // For a removal, only the positions after the dashboard are shifted down; its
                    // own link row is not deleted here.
                    DeletePosition(dashboard, rep);
                }

                TransactionManager.ActiveTransaction.Commit();
            } catch (System.Exception ex) {
                // Any exception rolls back if a transaction is still open and is then rethrown
                // unchanged to the caller.
                if (TransactionManager.InTransaction)
                    TransactionManager.ActiveTransaction.Rollback(ex);

                throw;
            } finally {
                DataAccessService.ClearParameters();
            }
        }

        // -1 off any grid position greater than the deleted dashboard's grid position
        private void DeletePosition(NewDashboard dashboard, SupportRepresentative rep) {
            // Closes the gap left by a removed dashboard: if the rep has positions 1 to 5 and the
            // dashboard at 3 is removed, rows 4 and 5 become 3 and 4.
            var sb = new StringBuilder();

            // For a new rep, @repIdentifier is not bound; the subquery is instead tied to each
            // row's own rep through R.ID_REP, so rows are shifted wherever that rep's row for this
            // dashboard has a lower position.
            if (rep.IsNew) {
                sb.AppendFormat("UPDATE {0} set {1} = {1} - 1 " +
                                "WHERE {1} > (SELECT {1} FROM {0} AS R WHERE {2} = @dashboardIdentifier and R.{3} = {0}.{3}) " +
                                "AND {3} = {3}", "REP_DASHBOARDS", "POSITION", DataDefinitions.RepDashboardsDashboardIdentifier,
                                DataDefinitions.RepDashboardsRepIdentifier);
            } else {
                // For a saved rep, both the subquery and the outer filter use @repIdentifier, so
                // only that rep's rows shift.
                sb.AppendFormat("UPDATE {0} set {1} = {1} - 1 " +
                                "WHERE {1} > (SELECT {1} FROM {0} AS R WHERE {2} = @dashboardIdentifier and R.{3} = @repIdentifier) " +
                                "AND {3} = @repIdentifier", "REP_DASHBOARDS", "POSITION", DataDefinitions.RepDashboardsDashboardIdentifier,
                                DataDefinitions.RepDashboardsRepIdentifier);
            }

            try {
                // @repIdentifier is bound only in the branch whose SQL refers to it.
                if (!rep.IsNew) DataAccessService.AddParameter("@repIdentifier", DataDefinitions.RepDashboardsRepIdentifierColumn, rep.Identifier);
                DataAccessService.AddParameter("@dashboardIdentifier", DataDefinitions.RepDashboardsDashboardIdentifierColumn, dashboard.Identifier);
                DataAccessService.Execute(CommandType.Text, sb.ToString());
            } finally {
                DataAccessService.ClearParameters();
            }
        }

        // Modifies all dashboards to reflect their new position after
        // they have been reordered in the grid
        private void UpdatePosition(NewDashboard dashboard, int previousPosition, int newPosition, SupportRepresentative rep) {

            // The same UPDATE prefix is shared; the branch below chooses the direction of the
            // shift and the range of positions it covers.
            StringBuilder sbOldPosition = new StringBuilder("UPDATE ");

            sbOldPosition.Append(DataDefinitions.RepDashboardsTable);
            sbOldPosition.Append(" SET ");
            sbOldPosition.Append(DataDefinitions.RepDashboardsPosition);
            sbOldPosition.Append(" = ");
            sbOldPosition.Append(DataDefinitions.RepDashboardsPosition);

            // Move this control up the ladder of controls
            // (position 5 to position 2 - decrease the position of the three controls surrounding the one removed from the grid
            // and move this control to the correct grid position)
            if (newPosition < previousPosition) {
                // Moving from 5 to 2 shifts rows at positions 2, 3 and 4 up by one to 3, 4 and 5,
                // filling the place the moved dashboard left at 5.
                sbOldPosition.Append(" + 1 WHERE ");
                sbOldPosition.Append(DataDefinitions.RepDashboardsPosition);
                sbOldPosition.Append(" >= @newPosition AND ");
                sbOldPosition.Append(DataDefinitions.RepDashboardsPosition);
                sbOldPosition.Append(" < @oldPosition");

                // Move this control down the ladder of controls
                // (position 2 to position 5 - increase the position of the three controls surrounding the one removed from the grid
                // and move this control to the correct grid position)
            } else {
                // Moving from 2 to 5 shifts rows at positions 3, 4 and 5 down by one to 2, 3 and
                // 4; when both positions are equal the range is empty and no row changes.
                sbOldPosition.Append(" - 1 WHERE ");
                sbOldPosition.Append(DataDefinitions.RepDashboardsPosition);
                sbOldPosition.Append(" <= @newPosition AND ");
                sbOldPosition.Append(DataDefinitions.RepDashboardsPosition);
                sbOldPosition.Append(" > @oldPosition");
            }

            // Excluding the moved dashboard keeps the position already written for it by the
            // caller, and the rep filter limits the shift to this rep's grid.
            sbOldPosition.Append(" AND ");
            sbOldPosition.Append(DataDefinitions.RepDashboardsDashboardIdentifier);
            sbOldPosition.Append(" != @identifier");
            sbOldPosition.Append(" AND ");
            sbOldPosition.Append(DataDefinitions.RepDashboardsRepIdentifier);
            sbOldPosition.Append(" = @repIdentifier");

            try {
                DataAccessService.AddParameter("@identifier", DataDefinitions.RepDashboardsDashboardIdentifierColumn, dashboard.Identifier);
                DataAccessService.AddParameter("@repIdentifier", DataDefinitions.RepDashboardsRepIdentifierColumn, rep.Identifier);
                DataAccessService.AddParameter("@newPosition", DataDefinitions.RepDashboardsPositionColumn, newPosition);
                // Both @newPosition and @oldPosition use the POSITION column info, since both are
                // compared against that column.
                DataAccessService.AddParameter("@oldPosition", DataDefinitions.RepDashboardsPositionColumn, previousPosition);

                DataAccessService.Execute(CommandType.Text, sbOldPosition.ToString());
            } finally {
                DataAccessService.ClearParameters();
            }
        }


        #region DataDefinitions class
        /// <summary>
        /// Hides the base DataDefinitions with link-table names. Several constants share a column
        /// name, such as ID_REP and ID_DASHBOARD, so queries qualify them with the table name.
        /// </summary>
        internal new class DataDefinitions : Generated.NewDashboardProviderBase.DataDefinitionsBase {
            /// <summary>
            /// Rep-to-dashboard links, each with a grid POSITION that the reorder methods keep in
            /// sequence.
            /// </summary>
            public const string RepDashboardsTable = "REP_DASHBOARDS";
            public const string RepDashboardsRepIdentifier = "ID_REP";
            public static readonly ColumnInfo RepDashboardsRepIdentifierColumn = new ColumnInfo("ID_REP", ParameterType.Integer);
            public const string RepDashboardsDashboardIdentifier = "ID_DASHBOARD";
            public static readonly ColumnInfo RepDashboardsDashboardIdentifierColumn = new ColumnInfo("ID_DASHBOARD", ParameterType.Integer);
            public const string RepDashboardsQueryIdentifier = "ID_QUERY";
            public static readonly ColumnInfo RepDashboardsQueryIdentifierColumn = new ColumnInfo("ID_QUERY", ParameterType.Integer);
            public const string RepDashboardsPosition = "POSITION";
            public static readonly ColumnInfo RepDashboardsPositionColumn = new ColumnInfo("POSITION", ParameterType.Integer);

            /// <summary>
            /// Group-to-dashboard links used for shared and group access.
            /// </summary>
            public const string GroupDashboardsTable = "GROUP_DASHBOARDS";
            public const string GroupDashboardsGroupIdentifier = "ID_GROUP";
            public static readonly ColumnInfo GroupDashboardsGroupIdentifierColumn = new ColumnInfo("ID_GROUP", ParameterType.Integer);
            public const string GroupDashboardsDashboardIdentifier = "ID_DASHBOARD";
            public static readonly ColumnInfo GroupDashboardsDashboardIdentifierColumn = new ColumnInfo("ID_DASHBOARD", ParameterType.Integer);

            /// <summary>
            /// Per-rep access grants; its rep and dashboard column names match those of
            /// REP_DASHBOARDS, so only the table name tells them apart.
            /// </summary>
            public const string RepAccessDashboardsTable = "REP_ACCESS_DASHBOARDS";
            public const string RepAccessDashboardsRepAccessIdentifier = "ID_REP";
            public static readonly ColumnInfo RepAccessDashboardsRepAccessIdentifierColumn = new ColumnInfo("ID_REP", ParameterType.Integer);
            public const string RepAccessDashboardsDashboardIdentifier = "ID_DASHBOARD";
            public static readonly ColumnInfo RepAccessDashboardsDashboardIdentifierColumn = new ColumnInfo("ID_DASHBOARD", ParameterType.Integer);
        }
        #endregion
    }
}
