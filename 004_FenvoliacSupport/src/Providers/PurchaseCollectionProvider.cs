using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Providers.Generated;
using Fenvolia.Data.Access;
using mivaTix.Framework.Web;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Data.Proxy;

namespace Fenvolia.cSupport.Providers
{
    internal class PurchaseCollectionProvider : PurchaseProviderBase
    {
        #region Static Functions

        /// <summary>
        /// Resolve the workitem info based on the entity...
        /// </summary>
        public static AssociatedWorkItemInfo ResolveAssociatedWorkItemInfo(EntityBase entity)
        {
            //create
            AssociatedWorkItemInfo info = new AssociatedWorkItemInfo();

            // Maps the entity type to its purchase link table, the column holding the work item
            // id, and the bound parameter name. For any other type, every field stays null.
            if (entity is Incident)
            {
                info.WorkItemColumn = "ID_INCIDENT";
                info.WorkItemColumnInfo = DataDefinitions.PurchaseAssociatedIncidentsIncidentIdentifierColumn;
                info.PurchaseColumn = "ID_PURCHASE";
                info.Parameter = "@incidentId";
                info.Table = "PURCHASE_ASSOCIATED_INCIDENTS";
            }
            else if (entity is Problem)
            {
                info.WorkItemColumn = "ID_PROBLEM";
                info.WorkItemColumnInfo = DataDefinitions.PurchaseAssociatedProblemsProblemIdentifierColumn;
                info.PurchaseColumn = "ID_PURCHASE";
                info.Parameter = "@problemId";
                info.Table = "PURCHASE_ASSOCIATED_PROBLEMS";
            }
            else if (entity is Change)
            {
                info.WorkItemColumn = "ID_CHANGE";
                info.WorkItemColumnInfo = DataDefinitions.PurchaseAssociatedChangesChangeIdentifierColumn;
                info.PurchaseColumn = "ID_PURCHASE";
                info.Parameter = "@changeId";
                info.Table = "PURCHASE_ASSOCIATED_CHANGES";
            }
            else if (entity is Asset)
            {
                info.WorkItemColumn = "ID_ASSET";
                info.WorkItemColumnInfo = DataDefinitions.PurchaseAssociatedAssetsAssetIdentifierColumn;
                info.PurchaseColumn = "ID_PURCHASE";
                info.Parameter = "@assetId";
                info.Table = "PURCHASE_ASSOCIATED_ASSETS";
            }
            

            //return
            return info;
        }

        #endregion

        #region Collection Members




        /// <summary>
        /// An internal overload that returns the complete collection of Purchases.
        /// </summary>
        /// <param name="loadSpan">The options to use when loading the Purchase.</param>
        /// <returns>A collection of Purchases.</returns>
        internal PurchaseCollection Get(
            Entities.LoadSpans.PurchaseLoadSpan loadSpan)
        {
            //validate the load span
            ValidateLoadSpan(loadSpan, "loadSpan");

            //use the base method
            return LoadCollection(loadSpan, null);
        }

        /// <summary>
        /// An internal overload that returns a collection of Purchases based
        /// using the specified query object.
        /// </summary>
        /// <param name="query">The query to use; must not be null.</param>
        /// <param name="loadSpan">The options to use when loading the Purchase.</param>
        /// <returns>A collection of Purchases.</returns>
        internal PurchaseCollection Get(
            EntityQuery query,
            Entities.LoadSpans.PurchaseLoadSpan loadSpan)
        {
            //verify the pass in entity query has a value
            if (query == null)
                throw new ArgumentNullException("query");

            //validate the load span
            ValidateLoadSpan(loadSpan, "loadSpan");

            //use the base method
            return LoadCollection(loadSpan, query);
        }

        /// <summary>
        /// An internal overload that returns a collection of Purchases based
        /// using the specified query object.
        /// </summary>
        /// <param name="query">The query to use; must not be null.</param>
        /// <param name="loadSpan">The options to use when loading the Purchase.</param>
        /// <param name="commandTimeout">The execution timeout to use.</param>
        /// <returns>A collection of Purchases.</returns>
        internal PurchaseCollection Get(
            EntityQuery query,
            Entities.LoadSpans.PurchaseLoadSpan loadSpan,
            int commandTimeout)
        {
            //verify the pass in entity query has a value
            if (query == null)
                throw new ArgumentNullException("query");

            //validate the load span
            ValidateLoadSpan(loadSpan, "loadSpan");

            //use the base method
            return LoadCollection(loadSpan, query, commandTimeout);
        }

        /// <summary>
        /// An internal overload that returns a collection of Purchases based
        /// on a set of identifiers.
        /// </summary>
        /// <param name="identifiers">A set of Purchases identifiers.</param>
        /// <param name="loadSpan">The Purchases load span.</param>
        /// <returns>A collection of Purchases.</returns>
        internal PurchaseCollection Get(
            int[] identifiers,
            Entities.LoadSpans.PurchaseLoadSpan loadSpan)
        {
            //validate the load span
            ValidateLoadSpan(loadSpan, "loadSpan");

            //build the where clause
            StringBuilder whereClause = new StringBuilder();

            //append column name and comparison operator
            whereClause.Append("ID");
            whereClause.Append(" IN (");

            //append each id in the id array
            foreach (int id in identifiers)
            {
                // Identifiers are ints, so the text inlined into the SQL holds only digits and a
                // possible minus sign. For example, {3, 7} gives "ID IN (3,7)" after the trailing
                // comma is removed.
                whereClause.Append(id.ToString());
                whereClause.Append(",");
            }

            //remove last comma and close parenthesis
            if (identifiers.Length > 0)
                whereClause.Remove(whereClause.Length - 1, 1);
            else
                whereClause.Append("NULL");
            whereClause.Append(")");

            //create the entity query
            EntityQuery query = new EntityQuery();
            query.CustomWhereCondition = whereClause.ToString();

            //use the base method
            return LoadCollection(loadSpan, query);
        }

        /// <summary>
        /// The caller's query is changed in place: a join is added and any existing
        /// CustomWhereCondition is replaced. A purchase qualifies only while its approval workflow
        /// is running and the customer is one of its current approvers.
        /// </summary>
        internal PurchaseCollection GetPurchasesRequiringCustomerApproval(Entities.LoadSpans.PurchaseLoadSpan loadSpan, EntityQuery query, int customerId)
        {
            //validate the load span
            ValidateLoadSpan(loadSpan, "loadSpan");

            //add join
            query.Joins.Add(String.Format("INNER JOIN {0} ON {0}.{1} = {2}.{3}", "PURCHASE_CURRENT_CUSTOMER_APPROVERS"
                ,"ID_PURCHASE"
                ,"PURCHASES"
                ,"ID"));

            //add where condition   
            query.CustomWhereCondition = String.Format("{0}.{1} IS NOT NULL AND {2}.{3} = @customer",
                "PURCHASES"
                ,"APPROVAL_WORKFLOW_GUID"
                ,"PURCHASE_CURRENT_CUSTOMER_APPROVERS"
                ,"ID_CUSTOMER");
            // The "customer" parameter is registered on the shared data access service and cleared
            // in finally, even if LoadCollection throws, so later commands don't inherit it.
            try
            {
                //add parameter
                DataAccessService.AddParameter("customer", ParameterDirection.Input, ParameterType.Integer, 4, customerId);

                return LoadCollection(loadSpan, query);
            }
            finally
            {
                DataAccessService.ClearParameters();

            }

        }

        internal PurchaseCollection GetPurchasesPendingApproval(Entities.LoadSpans.PurchaseLoadSpan purchaseLoadSpan)
        {
            //validate the load span
            ValidateLoadSpan(purchaseLoadSpan, "loadSpan");

            //create query
            EntityQuery query = new EntityQuery();
            // A purchase counts as pending approval while it has an approval workflow GUID. Those
            // with a NULL GUID are left out.
            query.CustomWhereCondition = String.Format("{0}.{1} IS NOT NULL",
                "PURCHASES", "APPROVAL_WORKFLOW_GUID");

            return LoadCollection(purchaseLoadSpan, query);
        }

        /// <summary>
        /// Replaces the caller's CustomWhereCondition with a filter that keeps only purchases whose
        /// status is listed for this display configuration. The integer identifier is inlined into
        /// the SQL text rather than bound.
        /// </summary>
        internal PurchaseCollection GetPurchasesForEud(int eudIdentifier, EntityQuery query, PurchaseLoadSpan loadSpan)
        {
            //check eud identifier
            if (eudIdentifier == 0)
            {
                throw new ArgumentException("eudIdentifier must be greater than zero.");
            }

            //check entity query
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            //validate load span
            ValidateLoadSpan(loadSpan, "loadSpan");

            //add sql for the eud filter
            query.CustomWhereCondition =
                String.Format(
                    "{0}.{1} IN (SELECT {2} FROM {3} WHERE {4} = {5})",
                    "PURCHASES",
                    "ID_STATUS",
                    DataDefinitions.EudStatusesIdStatus,
                    DataDefinitions.EudStatusesTable,
                    DataDefinitions.EudStatusIdConfigEud,
                    eudIdentifier);

            //return
            return LoadCollection(loadSpan, query);
        }

        /// <summary>
        /// Builds its own COUNT statement instead of loading entities, but reuses the query's joins
        /// and resolved where clause. Any other conditions on the query therefore apply to the
        /// count as well.
        /// </summary>
        internal int GetPurchasesForEudCount(int eudIdentifier, EntityQuery query)
        {
            //check eud identifier
            if (eudIdentifier == 0)
            {
                throw new ArgumentException("eudIdentifier must be greater than zero.");
            }

            //check entity query
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            //add sql for the eud filter
            query.CustomWhereCondition =
                String.Format(
                    "{0}.{1} IN (SELECT {2} FROM {3} WHERE {4} = {5})",
                    "PURCHASES",
                    "ID_STATUS",
                    DataDefinitions.EudStatusesIdStatus,
                    DataDefinitions.EudStatusesTable,
                    DataDefinitions.EudStatusIdConfigEud,
                    eudIdentifier);

            // build the query
            System.Text.StringBuilder sqlStatement = new StringBuilder();
            sqlStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}",
                "PURCHASES",
                "ID");

            // append joins
            sqlStatement.Append(query.GetJoinStatement(PurchaseProviderBase.DataDefinitionsBase.AddJoinsForPropertyName));

            // append where clause
            sqlStatement.Append(query.GetResolvedWhereClause(PurchaseProviderBase.DataDefinitionsBase.ResolvePropertyName));

            try
            {
                // perform the count
                return (int)DataAccessService.ExecuteScalar(CommandType.Text, sqlStatement.ToString());
            }
            finally
            {
                // No parameter is added here. Clearing still makes sure none registered before the
                // call remain afterwards.
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Gets a collection of Purchases associated with the specified entity.
        /// </summary>
        internal PurchaseCollection GetEntityAssociatedPurchases(EntityBase entity,
            Entities.LoadSpans.PurchaseLoadSpan loadSpan,
            EntityQuery query,
            bool usePermissions, bool excludePendingApproval)
        {
            //validate the load span
            ValidateLoadSpan(loadSpan, "loadSpan");

            //build the where clause
            StringBuilder whereClause = new StringBuilder();

            //resolve table info
            AssociatedWorkItemInfo info = ResolveAssociatedWorkItemInfo(entity);

            //add join
            query.Joins.Add(String.Format(" INNER JOIN {0} ON {1}.{2} = {0}.{3}", info.Table, "PURCHASES", "ID", info.PurchaseColumn));

            //add where
            whereClause.AppendFormat("{0}.{1} = {2}", info.Table, info.WorkItemColumn, info.Parameter);

            //see if we want to exclude pending approval
            if (excludePendingApproval)
            {
                whereClause.AppendFormat(" AND {0}.{1} IS NULL", "PURCHASES", "APPROVAL_WORKFLOW_GUID");
            }
            //if we are using permissions
            if (usePermissions)
            {
                // The permission filter always prefixes " AND", so it must run after the where
                // clause already holds the work item condition. Appending the pending-approval
                // test first only changes the order of the AND terms, not the rows. When the rep
                // holds neither visibility role, no query is run and an empty collection comes
                // back.
                bool filter = FilterResults(whereClause);

                //if the filter is false there is nothing to return
                if (!filter)
                    return new PurchaseCollection();
            }

            //create the entity query
            query.CustomWhereCondition = whereClause.ToString();

            // Parameters live on the shared data access service, so they are cleared in finally.
            // This keeps them from leaking into the next command even when loading throws.
            try
            {
                // add parameter
                DataAccessService.AddParameter(info.Parameter, info.WorkItemColumnInfo, entity.Identifier);

                //use the base method
                return LoadCollection(loadSpan, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Gets the number of Purchases associated with the specified entity.
        /// </summary>
        internal int GetEntityAssociatedPurchasesCount(EntityBase entity,
            
            bool usePermissions, bool excludePendingApproval)
        {
            try
            {

                //resolve table info
                AssociatedWorkItemInfo info = ResolveAssociatedWorkItemInfo(entity);
                //return 0 if new
                if (entity.IsNew)
                {
                    return 0;
                }

                //build the where clause
                StringBuilder whereClause = new StringBuilder();

                //add where
                whereClause.AppendFormat("{0}.{1} = {2}", info.Table, info.WorkItemColumn, info.Parameter);

                //if we are using permissions
                if (usePermissions)
                {
                    bool filter = false;
                    filter = FilterResults(whereClause);

                    //if the filter is false there is nothing to return
                    if (!filter)
                        return 0;
                }
                //see if we want to exclude pending approval
                if (excludePendingApproval)
                {
                    // Added after the permission filter, unlike the collection overload. Because
                    // every term is joined with AND, the counted rows are the same.
                    whereClause.AppendFormat(" AND {0}.{1} IS NULL", "PURCHASES", "APPROVAL_WORKFLOW_GUID");
                }

                //create join
                string join = String.Format(" INNER JOIN {0} ON {1}.{2} = {0}.{3}", info.Table, "PURCHASES", "ID", info.PurchaseColumn);

                //build sql
                string sql = String.Format("SELECT COUNT({0}.{1}) FROM {0} {2} WHERE {3}", "PURCHASES", "ID", join, whereClause.ToString());

                // add parameter
                DataAccessService.AddParameter(info.Parameter,
                  info.WorkItemColumnInfo,
                  entity.Identifier);


                //perform the count
                return (int)DataAccessService.ExecuteScalar(CommandType.Text, sql);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Gets a collection of Purchases associated with a Purchase.
        /// </summary>
        internal PurchaseCollection GetPurchaseAssociatedPurchases(Purchase purchase,
            Entities.LoadSpans.PurchaseLoadSpan loadSpan)
        {
            //validate the load span
            ValidateLoadSpan(loadSpan, "loadSpan");

            //create query
            EntityQuery query = new EntityQuery();
            //add join
            query.Joins.Add(String.Format(" INNER JOIN {0} ON {1}.{2} = {0}.{3}", "PURCHASE_ASSOCIATED_PURCHASES", "PURCHASES", "ID", "ID_SECOND_PURCHASE"));

            //get associated
            query.CustomWhereCondition = String.Format("{0}.{1} = @id_purchase AND {0}.{2} IS NOT NULL", "PURCHASE_ASSOCIATED_PURCHASES", "ID_FIRST_PURCHASE", "ID_SECOND_PURCHASE");

            try
            {
                // add parameter
                DataAccessService.AddParameter("@id_purchase",
                    DataDefinitions.PurchaseAssociatedPurchasesFirstPurchaseIdentifierColumn,
                    purchase.Identifier);

                //use the base method
                return LoadCollection(loadSpan, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Gets purchases constrained using an arbitrary list of IDs. Only fetches purchases with a status corresponding to one of the types indicated.
        /// </summary>
        /// <param name="loadSpan">Load span for load on purchases collection.</param>
        /// <param name="purchaseStatusTypes">Statuses of the purchases to fetch.</param>
        /// <param name="idList">A comma separated list of purchase IDs.</param>
        internal PurchaseCollection GetByIds(PurchaseLoadSpan loadSpan, PurchaseStatusTypes purchaseStatusTypes, string idList)
        {
            //validate the load span
            ValidateLoadSpan(loadSpan, "loadSpan");
            //check the status types
            if(purchaseStatusTypes == PurchaseStatusTypes.None)
            {
                throw new ArgumentException("An PurchaseStatusTypes other than None must be specified.", "purchaseStatusTypes");
            }
            //build the where clause
            StringBuilder whereClause = new StringBuilder();
            whereClause.Append("ID_STATUS");
            whereClause.Append(" IN (SELECT ");
            whereClause.Append("ID");
            whereClause.Append(" FROM ");
            whereClause.Append("PURCHASE_STATUSES");
            whereClause.Append(" WHERE ");
            bool appendORStatement = false;
            // Each status flag set in purchaseStatusTypes adds one PURCHASE_STATUSES.TYPE test
            // inside the status subquery. With both flags set, the subquery reads "... WHERE
            // PURCHASE_STATUSES.TYPE = <Open> OR PURCHASE_STATUSES.TYPE = <Closed>)".
            appendORStatement = AppendTypeWhereClause(whereClause, purchaseStatusTypes, PurchaseStatusTypes.Open, appendORStatement);
            appendORStatement = AppendTypeWhereClause(whereClause, purchaseStatusTypes, PurchaseStatusTypes.Closed, appendORStatement);

            whereClause.Append(")");
            // The caller's text is rebuilt from parsed integers before it is placed in the SQL, so
            // only numeric entries reach the IN list.
            whereClause.AppendFormat(" AND {0} IN ({1})", "ID", SanitizeIdList(idList));
            // create the query
            EntityQuery query = new EntityQuery();
            query.CustomWhereCondition = whereClause.ToString();

            return this.LoadCollection(loadSpan, query);
        }

        /// <summary>
        /// Gets a collection of Purchases not associated with the entity.
        /// </summary>
        internal PurchaseCollection GetUnassociatedPurchases(
            EntityBase entity,
            PurchaseLoadSpan purchaseLoadSpan,
            AuthorizationRoles purchaseRoles)
        {
            //validate the load span
            ValidateLoadSpan(purchaseLoadSpan, "loadSpan");

            //build the where clause
            StringBuilder whereClause = new StringBuilder();

            // The entity's integer Identifier is inlined into the NOT IN subquery. The result is
            // every purchase without a link row for that work item, for example "ID NOT IN (SELECT
            // ID_PURCHASE FROM PURCHASE_ASSOCIATED_PROBLEMS WHERE ID_PROBLEM = 5) ".
            if (entity is Problem)
            {
                whereClause.Append("ID");
                whereClause.Append(" NOT IN (SELECT  ");
                whereClause.Append("ID_PURCHASE");
                whereClause.Append(" FROM ");
                whereClause.Append("PURCHASE_ASSOCIATED_PROBLEMS");
                whereClause.Append(" WHERE ");
                whereClause.Append("ID_PROBLEM");
                whereClause.Append(" = ");
                whereClause.Append(entity.Identifier.ToString());

            }
            else if (entity is Incident)
            {

                whereClause.Append("ID");
                whereClause.Append(" NOT IN (SELECT  ");
                whereClause.Append("ID_PURCHASE");
                whereClause.Append(" FROM ");
                whereClause.Append("PURCHASE_ASSOCIATED_INCIDENTS");
                whereClause.Append(" WHERE ");
                whereClause.Append("ID_INCIDENT");
                whereClause.Append(" = ");
                whereClause.Append(entity.Identifier.ToString());


            }
            else if (entity is Change)
            {

                whereClause.Append("ID");
                whereClause.Append(" NOT IN (SELECT  ");
                whereClause.Append("ID_PURCHASE");
                whereClause.Append(" FROM ");
                whereClause.Append("PURCHASE_ASSOCIATED_CHANGES");
                whereClause.Append(" WHERE ");
                whereClause.Append("ID_CHANGE");
                whereClause.Append(" = ");
                whereClause.Append(entity.Identifier.ToString());


            }
            else if (entity is Asset)
            {

                whereClause.Append("ID");
                whereClause.Append(" NOT IN (SELECT  ");
                whereClause.Append("ID_PURCHASE");
                whereClause.Append(" FROM ");
                whereClause.Append("PURCHASE_ASSOCIATED_ASSETS");
                whereClause.Append(" WHERE ");
                whereClause.Append("ID_ASSET");
                whereClause.Append(" = ");
                whereClause.Append(entity.Identifier.ToString());


            }
            // Closes the NOT IN subquery opened in the matching branch above.
            whereClause.Append(") ");

            //do permission checks
            bool filter = FilterResults(purchaseRoles, whereClause);
            //if the filter is false there is nothing to return
            if (!filter)
                return new PurchaseCollection();

            //create the entity query
            EntityQuery query = new EntityQuery();
            query.CustomWhereCondition = whereClause.ToString();

            //use the base method
            return LoadCollection(purchaseLoadSpan, query);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Role-based visibility filter. Unapproved-only adds "workflow GUID IS NULL AND
        /// APPROVAL_STATE != 1". Under SQL comparison rules, a NULL APPROVAL_STATE also fails that
        /// test, so such rows are excluded. Approved-only adds "workflow GUID IS NOT NULL OR
        /// APPROVAL_STATE = 1". Holding both roles adds nothing, and holding neither returns false.
        /// </summary>
        internal bool FilterResults(AuthorizationRoles roles, StringBuilder whereClause)
        {
            bool filter = false;
            if (roles.Contains(PermissionRoleTypes.Purchasing_View_Requests) && !roles.Contains(PermissionRoleTypes.Purchasing_View_Orders))
            {
                //show only non approved items
                whereClause.AppendFormat(" {3} {0}.{1} IS NULL AND {0}.{2} != 1", "PURCHASES", "APPROVAL_WORKFLOW_GUID", "APPROVAL_STATE", (String.IsNullOrEmpty(whereClause.ToString())) ? String.Empty : " AND");
                filter = true;
            }
            else if (!roles.Contains(PermissionRoleTypes.Purchasing_View_Requests) && roles.Contains(PermissionRoleTypes.Purchasing_View_Orders))
            {
                //show only approved
                whereClause.AppendFormat(" {3} ({0}.{1} IS NOT NULL OR {0}.{2} = 1)", "PURCHASES", "APPROVAL_WORKFLOW_GUID", "APPROVAL_STATE", (String.IsNullOrEmpty(whereClause.ToString())) ? String.Empty : " AND");
                filter = true;
            }
            else if (roles.Contains(PermissionRoleTypes.Purchasing_View_Requests) && roles.Contains(PermissionRoleTypes.Purchasing_View_Orders))
            {
                //show all
                filter = true;
            }
            return filter;
        }

        /// <summary>
        /// Reads the current rep's roles rather than a passed set, and always prefixes " AND", so
        /// the caller's where clause must be non-empty. It returns false when the rep holds neither
        /// role; callers then return nothing without touching the database.
        /// </summary>
        private bool FilterResults(StringBuilder whereClause)
        {
            bool filter = false;
            if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_View_Requests) && !CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_View_Orders))
            {
                //show only non approved items
                whereClause.AppendFormat(" AND {0}.{1} IS NULL AND {0}.{2} != 1", "PURCHASES", "APPROVAL_WORKFLOW_GUID", "APPROVAL_STATE");
                filter = true;
            }
            else if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_View_Requests) && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_View_Orders))
            {
                //show only approved
                whereClause.AppendFormat(" AND ({0}.{1} IS NOT NULL OR {0}.{2} = 1)", "PURCHASES", "APPROVAL_WORKFLOW_GUID", "APPROVAL_STATE");
                filter = true;
            }
            else if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_View_Requests) && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_View_Orders))
            {
                //show all
                filter = true;
            }
            return filter;
        }

        /// <summary>
        /// Appends the where statement if the types match.
        /// </summary>
        private bool AppendTypeWhereClause(StringBuilder whereClause, PurchaseStatusTypes types, PurchaseStatusTypes type,
                bool appendOrStatement)
        {
            // Bitwise flag test, so a combined value such as Open | Closed matches each flag it
            // contains.
            if ((types & type) > 0)
            {
                // " OR " goes in only after an earlier term was written. The returned flag carries
                // that state into the next call, so the terms join as "TYPE = a OR TYPE = b".
                if (appendOrStatement)
                {
                    whereClause.Append(" OR ");
                }
                whereClause.AppendFormat("{0}.{1} = {2}", "PURCHASE_STATUSES", "TYPE", (int)type);
                return true;
            }
            return appendOrStatement;
        }

        /// <summary>
        /// Rebuilds a comma separated id list from its numeric entries only.
        /// </summary>
        private static string SanitizeIdList(string idList)
        {
            // Any entry that doesn't parse as an Int32 is dropped. For example, " 4, x,12" becomes
            // "4,12", "07" becomes "7", and a null or empty input gives NULL, which matches no row.
            List<string> ids = new List<string>();
            if (!String.IsNullOrEmpty(idList))
            {
                foreach (string part in idList.Split(','))
                {
                    int id;
                    if (Int32.TryParse(part.Trim(), out id))
                        ids.Add(id.ToString());
                }
            }
            if (ids.Count == 0)
                ids.Add("NULL");
            return String.Join(",", ids.ToArray());
        }
        #endregion

        /// <summary>
        /// Column and table names for the per-configuration status display list used by the Eud
        /// queries.
        /// </summary>
        private class DataDefinitions : PurchaseProvider.DataDefinitions
        {
            public const string EudStatusesTable = "EUD_PURCHASE_STATUSES_TO_DISPLAY";
            public const string EudStatusesId = "ID";
            public const string EudStatusesIdStatus = "ID_STATUS";
            public const string EudStatusIdConfigEud = "ID_CONFIG_EUD";

            public static readonly ColumnInfo EudStatusesIdColumn = new ColumnInfo(DataDefinitions.EudStatusesId, ParameterType.Integer);
            public static readonly ColumnInfo EudStatusesIdStatusColumn = new ColumnInfo(DataDefinitions.EudStatusesIdStatus, ParameterType.Integer);
            public static readonly ColumnInfo EudStatusIdConfigEudColumn = new ColumnInfo(DataDefinitions.EudStatusIdConfigEud, ParameterType.Integer);
        }

        /// <summary>
        /// Represents the workitem information...
        /// </summary>
        internal struct AssociatedWorkItemInfo
        {
            /// <summary>
            /// Column in the link table that holds the work item's identifier.
            /// </summary>
            public string WorkItemColumn;
            /// <summary>
            /// Typed column definition used to bind Parameter with the matching SQL type.
            /// </summary>
            public ColumnInfo WorkItemColumnInfo;
            public string PurchaseColumn;
            /// <summary>
            /// Parameter name including the "@" prefix. It is used both in the where text and when
            /// binding the value.
            /// </summary>
            public string Parameter;
            public string Table;
        }

    }

}
