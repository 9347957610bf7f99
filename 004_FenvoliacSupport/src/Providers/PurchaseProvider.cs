/*
 * Purchase-specific data access built on a generated base provider. It deletes a purchase, finds
 * purchases by number or by approval-workflow guid, and totals logged work minutes. It also
 * fetches custom fields through a stored procedure, adds and removes rows in the link tables that
 * tie a purchase to problems, incidents, changes, assets and other purchases, and checks whether
 * changes or problems name a purchase as their source. Every method shares the base's
 * DataAccessService parameter list. It adds named parameters, runs one or more commands that read
 * them, then clears the list in a finally block so nothing carries into the next call, even when a
 * command throws. SQL text is built with string.Format from the DataDefinitions names, and values
 * always travel as parameters.
 */
using System;
using System.Data;

using Fenvolia.Data;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
    /// <summary>
    /// Every method here assumes the DataAccessService parameter list is empty on entry, and leaves
    /// it empty on exit through its finally block.
    /// </summary>
    internal class PurchaseProvider : PurchaseProviderBase
    {

        #region DataDefinitions

        /// <summary>
        /// Extends the inherited definitions with link-table and work-history names. Table,
        /// Identifier, Number, CurrentApprovalWorkflowGuid and their ColumnInfo objects come from
        /// DataDefinitionsBase and are used as-is below.
        /// </summary>
        internal class DataDefinitions : DataDefinitionsBase
        {
            /// <summary>
            /// GetCustomFieldsForPurchase names its DataSet table with the literal
            /// "PURCHASE_CUSTOM_FIELDS", so renaming this constant does not change that result
            /// table's name.
            /// </summary>
            public const string CustomFieldsTable = "PURCHASE_CUSTOM_FIELDS";
            public const string CustomFieldsFieldId = "ID_FIELD";
            public const string CustomFieldsPurchaseNumber = "PURCHASE_NUMBER";
            public const string CustomFieldsData = "DATA";
            public const string CustomFieldsPurchaseId = "ID_PURCHASE";

            /// <summary>
            /// Each link table has two kinds of definition. The string constants go into the SQL
            /// text, and the ColumnInfo pair types the matching parameters as integers. The column
            /// name is written in both, so a rename must touch both lines.
            /// </summary>
            public const string PurchaseAssociatedProblemsTable = "PURCHASE_ASSOCIATED_PROBLEMS";
            public const string PurchaseAssociatedProblemsProblemIdentifier = "ID_PROBLEM";
            public const string PurchaseAssociatedProblemsPurchaseIdentifier = "ID_PURCHASE";
            public static readonly ColumnInfo PurchaseAssociatedProblemsProblemIdentifierColumn = new ColumnInfo("ID_PROBLEM", ParameterType.Integer);
            public static readonly ColumnInfo PurchaseAssociatedProblemsPurchaseIdentifierColumn = new ColumnInfo("ID_PURCHASE", ParameterType.Integer);

            public const string PurchaseAssociatedAssetsTable = "PURCHASE_ASSOCIATED_ASSETS";
            public const string PurchaseAssociatedAssetsAssetIdentifier = "ID_ASSET";
            public const string PurchaseAssociatedAssetsPurchaseIdentifier = "ID_PURCHASE";
            public static readonly ColumnInfo PurchaseAssociatedAssetsAssetIdentifierColumn = new ColumnInfo("ID_ASSET", ParameterType.Integer);
            public static readonly ColumnInfo PurchaseAssociatedAssetsPurchaseIdentifierColumn = new ColumnInfo("ID_PURCHASE", ParameterType.Integer);

            public const string PurchaseAssociatedChangesTable = "PURCHASE_ASSOCIATED_CHANGES";
            public const string PurchaseAssociatedChangesChangeIdentifier = "ID_CHANGE";
            public const string PurchaseAssociatedChangesPurchaseIdentifier = "ID_PURCHASE";
            public static readonly ColumnInfo PurchaseAssociatedChangesChangeIdentifierColumn = new ColumnInfo("ID_CHANGE", ParameterType.Integer);
            public static readonly ColumnInfo PurchaseAssociatedChangesPurchaseIdentifierColumn = new ColumnInfo("ID_PURCHASE", ParameterType.Integer);

            /// <summary>
            /// The purchase-to-purchase link is directional: one row stores a first and a second
            /// purchase, and Delete clears only the second column.
            /// </summary>
            public const string PurchaseAssociatedPurchasesTable = "PURCHASE_ASSOCIATED_PURCHASES";
            public const string PurchaseAssociatedPurchasesFirstPurchaseIdentifier = "ID_FIRST_PURCHASE";
            public const string PurchaseAssociatedPurchasesSecondPurchaseIdentifier = "ID_SECOND_PURCHASE";
            public static readonly ColumnInfo PurchaseAssociatedPurchasesFirstPurchaseIdentifierColumn = new ColumnInfo("ID_FIRST_PURCHASE", ParameterType.Integer);
            public static readonly ColumnInfo PurchaseAssociatedPurchasesSecondPurchaseIdentifierColumn = new ColumnInfo("ID_SECOND_PURCHASE", ParameterType.Integer);

            public const string PurchaseAssociatedIncidentsTable = "PURCHASE_ASSOCIATED_INCIDENTS";
            public const string PurchaseAssociatedIncidentsIncidentIdentifier = "ID_INCIDENT";
            public const string PurchaseAssociatedIncidentsPurchaseIdentifier = "ID_PURCHASE";
            public static readonly ColumnInfo PurchaseAssociatedIncidentsIncidentIdentifierColumn = new ColumnInfo("ID_INCIDENT", ParameterType.Integer);
            public static readonly ColumnInfo PurchaseAssociatedIncidentsPurchaseIdentifierColumn = new ColumnInfo("ID_PURCHASE", ParameterType.Integer);

            /// <summary>
            /// PURCHASE_WORK_HISTORY keys its rows by the purchase's number (PURCHASE_NUMBER), not
            /// by its identifier; TIME_WORKED is an int of minutes per row.
            /// </summary>
            public const string PurchaseWorkHistoryTable = "PURCHASE_WORK_HISTORY";
            public const string PurchaseWorkHistoryPurchaseNumberColumnName = "PURCHASE_NUMBER";
            public const string PurchaseWorkHistoryTimeWorkedColumnName = "TIME_WORKED";

            /// <summary>
            /// The PURCHASES table under the spelling of the customer collection provider's
            /// end-user desktop queries.
            /// </summary>
            public const string PURCHASES_TABLE = Table;
        }

        /// <summary>
        /// PURCHASE_ASSOCIATED_PROBLEMS as the problem collection provider reads it: the table
        /// name and the column definitions of its two keys.
        /// </summary>
        internal static class PurchaseAssociatedProblems
        {
            internal const string TableName = DataDefinitions.PurchaseAssociatedProblemsTable;
            internal static readonly ColumnInfo ProblemIdentifierDefinition = DataDefinitions.PurchaseAssociatedProblemsProblemIdentifierColumn;
            internal static readonly ColumnInfo PurchaseIdentifierDefinition = DataDefinitions.PurchaseAssociatedProblemsPurchaseIdentifierColumn;
        }

        #endregion

        internal void Delete(Purchase purchase)
        {
            ValidateEntity(purchase, "purchase");
            var deleteAssociatedPurchasesQuery = string.Format
                ("UPDATE {0} SET {1} = NULL WHERE {1} = @identifier", DataDefinitions.PurchaseAssociatedPurchasesTable, DataDefinitions.PurchaseAssociatedPurchasesSecondPurchaseIdentifier);
            var deletePurchaseQuery = string.Format("DELETE FROM {0} WHERE {1} = @identifier", DataDefinitions.Table, DataDefinitions.Identifier);
            try
            {
                DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, purchase.Identifier);
                DataAccessService.Execute(CommandType.Text, deleteAssociatedPurchasesQuery.ToString());
                DataAccessService.Execute(CommandType.Text, deletePurchaseQuery.ToString());
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Only the load span is validated; the number goes to the parameter unchanged. The first
        /// matching purchase is returned, and when none match the result is a new Purchase with
        /// identifier 0 rather than null. For example, a number with no row gives Purchase(0,
        /// loadSpan), so callers must test the result rather than compare it with null.
        /// </summary>
        internal Purchase GetPurchaseByNumber(string number, PurchaseLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            var query = new EntityQuery();
            query.CustomWhereCondition = string.Format("{0} = @number", DataDefinitions.Number);
            try
            {
                // The parameter must be added before LoadCollection runs, because the custom where
                // condition refers to @number.
                DataAccessService.AddParameter("@number", DataDefinitions.NumberColumn, number);
                var purchaseCollection = LoadCollection(loadSpan, query);
                return purchaseCollection.Count > 0 ? purchaseCollection[0] : new Purchase(0, loadSpan);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Returns the total minutes from PURCHASE_WORK_HISTORY rows whose PURCHASE_NUMBER equals
        /// the purchase's number. For example, rows of 30 and 45 give 75. The parameter is typed
        /// with the PURCHASES Number column definition, since the work-history table has no
        /// ColumnInfo of its own here.
        /// </summary>
        internal int GetTimeWorkedForPurchase(Purchase purchase)
        {
            var query = string.Format("SELECT SUM({0}) FROM {1} WHERE {2} = @number", DataDefinitions.PurchaseWorkHistoryTimeWorkedColumnName, DataDefinitions.PurchaseWorkHistoryTable, DataDefinitions.PurchaseWorkHistoryPurchaseNumberColumnName);
            try
            {
                DataAccessService.AddParameter("@number", DataDefinitions.NumberColumn, purchase.Number);
                var dateValue = DataAccessService.ExecuteScalar(CommandType.Text, query);
                // SUM over no matching rows yields NULL, which arrives as DBNull and is turned
                // into 0. Any other value is unboxed with a direct int cast, so the scalar must
                // come back as a boxed int.
                return (dateValue != null && !(dateValue is DBNull)) ? (int)dateValue : 0;
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Returns null for a purchase that is still new, before any parameter is added or any
        /// database call is made. Otherwise the GET_PURCHASE_CUSTOM_FIELDS stored procedure fills a
        /// DataSet whose table is named PURCHASE_CUSTOM_FIELDS, and that DataSet is returned to the
        /// caller.
        /// </summary>
        internal DataSet GetCustomFieldsForPurchase(Purchase purchase, int eudId)
        {
            if (purchase.IsNew)
                return null;
            try
            {
                // Both inputs are declared explicitly as 4-byte integer input parameters. The
                // names @purchaseID and @eudID must match the stored procedure's own parameter
                // names.
                DataAccessService.AddParameter("@purchaseID", ParameterDirection.Input, ParameterType.Integer, 4, purchase.Identifier);
                DataAccessService.AddParameter("@eudID", ParameterDirection.Input, ParameterType.Integer, 4, eudId);
                DataSet results;
                DataAccessService.Execute(CommandType.StoredProcedure, "GET_PURCHASE_CUSTOM_FIELDS", "PURCHASE_CUSTOM_FIELDS", out results);
                return results;
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// An empty guid throws ArgumentException before the try block, so no parameter is added
        /// and nothing needs clearing. The column in the where condition is qualified with the
        /// purchases table name.
        /// </summary>
        internal Purchase GetApprovalWorkflowPurchase(Guid workflowInstanceIdentifier, PurchaseLoadSpan loadSpan)
        {
            if (workflowInstanceIdentifier == Guid.Empty)
                throw new ArgumentException("The workflow instance identifier cannot be empty.", "workflowInstanceIdentifier");
            var query = new EntityQuery();
            query.CustomWhereCondition = string.Format("{0}.{1} = @workflowIdentifier", DataDefinitions.Table, DataDefinitions.CurrentApprovalWorkflowGuid);
            try
            {
                DataAccessService.AddParameter("@workflowIdentifier", DataDefinitions.CurrentApprovalWorkflowGuidColumn, workflowInstanceIdentifier);
                // Load reads the @workflowIdentifier parameter added on the line before, and its
                // single-entity result is returned unchanged.
                return Load(loadSpan, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        //Purchase Associated Problems
        internal void SaveAssociatedProblem(Purchase purchase, Problem problem)
        {
            // Issues the INSERT without first checking whether the pair already exists. Whether a
            // duplicate pair is rejected is left to the table.
            var query = string.Format("INSERT INTO {0} ({1}, {2}) VALUES (@id_purchase, @id_problem)", DataDefinitions.PurchaseAssociatedProblemsTable, DataDefinitions.PurchaseAssociatedProblemsPurchaseIdentifier, DataDefinitions.PurchaseAssociatedProblemsProblemIdentifier);
            try
            {
                DataAccessService.AddParameter("@id_purchase", DataDefinitions.PurchaseAssociatedProblemsPurchaseIdentifierColumn, purchase.Identifier);
                DataAccessService.AddParameter("@id_problem", DataDefinitions.PurchaseAssociatedProblemsProblemIdentifierColumn, problem.Identifier);
                DataAccessService.Execute(CommandType.Text, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        //Purchase Associated Incidents
        internal void SaveAssociatedIncident(Purchase purchase, Incident incident)
        {
            // The same insert pattern as for problems, writing into PURCHASE_ASSOCIATED_INCIDENTS
            // with the incident's identifier as the second value.
            var query = string.Format("INSERT INTO {0} ({1}, {2}) VALUES (@id_purchase, @id_incident)", DataDefinitions.PurchaseAssociatedIncidentsTable, DataDefinitions.PurchaseAssociatedIncidentsPurchaseIdentifier, DataDefinitions.PurchaseAssociatedIncidentsIncidentIdentifier);
            try
            {
                DataAccessService.AddParameter("@id_purchase", DataDefinitions.PurchaseAssociatedIncidentsPurchaseIdentifierColumn, purchase.Identifier);
                DataAccessService.AddParameter("@id_incident", DataDefinitions.PurchaseAssociatedIncidentsIncidentIdentifierColumn, incident.Identifier);
                DataAccessService.Execute(CommandType.Text, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        //Purchase Associated Changes
        internal void SaveAssociatedChange(Purchase purchase, Change change)
        {
            // The same insert pattern, writing into PURCHASE_ASSOCIATED_CHANGES. The purchase
            // identifier goes into ID_PURCHASE and the change identifier into ID_CHANGE.
            var query = string.Format("INSERT INTO {0} ({1}, {2}) VALUES (@id_purchase, @id_change)", DataDefinitions.PurchaseAssociatedChangesTable, DataDefinitions.PurchaseAssociatedChangesPurchaseIdentifier, DataDefinitions.PurchaseAssociatedChangesChangeIdentifier);
            try
            {
                DataAccessService.AddParameter("@id_purchase", DataDefinitions.PurchaseAssociatedChangesPurchaseIdentifierColumn, purchase.Identifier);
                DataAccessService.AddParameter("@id_change", DataDefinitions.PurchaseAssociatedChangesChangeIdentifierColumn, change.Identifier);
                DataAccessService.Execute(CommandType.Text, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        //Purchase Associated Assets
        internal void SaveAssociatedAsset(Purchase purchase, Asset asset)
        {
            // The same insert pattern, writing into PURCHASE_ASSOCIATED_ASSETS with the asset's
            // identifier in ID_ASSET.
            var query = string.Format("INSERT INTO {0} ({1}, {2}) VALUES (@id_purchase, @id_asset)", DataDefinitions.PurchaseAssociatedAssetsTable, DataDefinitions.PurchaseAssociatedAssetsPurchaseIdentifier, DataDefinitions.PurchaseAssociatedAssetsAssetIdentifier);
            try
            {
                DataAccessService.AddParameter("@id_purchase", DataDefinitions.PurchaseAssociatedAssetsPurchaseIdentifierColumn, purchase.Identifier);
                DataAccessService.AddParameter("@id_asset", DataDefinitions.PurchaseAssociatedAssetsAssetIdentifierColumn, asset.Identifier);
                DataAccessService.Execute(CommandType.Text, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        //Purchase Associated Purchases
        internal void SaveAssociatedPurchase(Purchase firstPurchase, Purchase secondPurchase)
        {
            // Argument order decides the stored direction: firstPurchase goes into
            // ID_FIRST_PURCHASE and secondPurchase into ID_SECOND_PURCHASE. Calling with (A, B)
            // and then (B, A) therefore writes two distinct rows.
            var query = string.Format("INSERT INTO {0} ({1}, {2}) VALUES (@id_first_purchase, @id_second_purchase)", DataDefinitions.PurchaseAssociatedPurchasesTable, DataDefinitions.PurchaseAssociatedPurchasesFirstPurchaseIdentifier, DataDefinitions.PurchaseAssociatedPurchasesSecondPurchaseIdentifier);
            try
            {
                DataAccessService.AddParameter("@id_first_purchase", DataDefinitions.PurchaseAssociatedPurchasesFirstPurchaseIdentifierColumn, firstPurchase.Identifier);
                DataAccessService.AddParameter("@id_second_purchase", DataDefinitions.PurchaseAssociatedPurchasesSecondPurchaseIdentifierColumn, secondPurchase.Identifier);
                DataAccessService.Execute(CommandType.Text, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        //Purchase Associated Problems
        internal void RemoveAssociatedProblem(Purchase purchase, Problem problem)
        {
            // Deletes only rows where both identifiers match, so other links of the same purchase
            // stay in place. If the pair is stored more than once, every copy is removed. A pair
            // that is not stored matches zero rows.
            var query = string.Format("DELETE FROM {0} WHERE {1}=@id_purchase AND {2}=@id_problem", DataDefinitions.PurchaseAssociatedProblemsTable, DataDefinitions.PurchaseAssociatedProblemsPurchaseIdentifier, DataDefinitions.PurchaseAssociatedProblemsProblemIdentifier);
            try
            {
                DataAccessService.AddParameter("@id_purchase", DataDefinitions.PurchaseAssociatedProblemsPurchaseIdentifierColumn, purchase.Identifier);
                DataAccessService.AddParameter("@id_problem", DataDefinitions.PurchaseAssociatedProblemsProblemIdentifierColumn, problem.Identifier);
                DataAccessService.Execute(CommandType.Text, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        //Purchase Associated Incidents
        internal void RemoveAssociatedIncident(Purchase purchase, Incident incident)
        {
            // Same two-key delete against the incidents link table, matched on ID_PURCHASE and
            // ID_INCIDENT together.
            var query = string.Format("DELETE FROM {0} WHERE {1}=@id_purchase AND {2}=@id_incident", DataDefinitions.PurchaseAssociatedIncidentsTable, DataDefinitions.PurchaseAssociatedIncidentsPurchaseIdentifier, DataDefinitions.PurchaseAssociatedIncidentsIncidentIdentifier);
            try
            {
                DataAccessService.AddParameter("@id_purchase", DataDefinitions.PurchaseAssociatedIncidentsPurchaseIdentifierColumn, purchase.Identifier);
                DataAccessService.AddParameter("@id_incident", DataDefinitions.PurchaseAssociatedIncidentsIncidentIdentifierColumn, incident.Identifier);
                DataAccessService.Execute(CommandType.Text, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        //Purchase Associated Changes
        internal void RemoveAssociatedChange(Purchase purchase, Change change)
        {
            // Same two-key delete against the changes link table, matched on ID_PURCHASE and
            // ID_CHANGE together.
            var query = string.Format("DELETE FROM {0} WHERE {1}=@id_purchase AND {2}=@id_change", DataDefinitions.PurchaseAssociatedChangesTable, DataDefinitions.PurchaseAssociatedChangesPurchaseIdentifier, DataDefinitions.PurchaseAssociatedChangesChangeIdentifier);
            try
            {
                DataAccessService.AddParameter("@id_purchase", DataDefinitions.PurchaseAssociatedChangesPurchaseIdentifierColumn, purchase.Identifier);
                DataAccessService.AddParameter("@id_change", DataDefinitions.PurchaseAssociatedChangesChangeIdentifierColumn, change.Identifier);
                DataAccessService.Execute(CommandType.Text, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        //Purchase Associated Assets
        internal void RemoveAssociatedAsset(Purchase purchase, Asset asset)
        {
            // Same two-key delete against the assets link table, matched on ID_PURCHASE and
            // ID_ASSET together.
            var query = string.Format("DELETE FROM {0} WHERE {1}=@id_purchase AND {2}=@id_asset", DataDefinitions.PurchaseAssociatedAssetsTable, DataDefinitions.PurchaseAssociatedAssetsPurchaseIdentifier, DataDefinitions.PurchaseAssociatedAssetsAssetIdentifier);
            try
            {
                DataAccessService.AddParameter("@id_purchase", DataDefinitions.PurchaseAssociatedAssetsPurchaseIdentifierColumn, purchase.Identifier);
                DataAccessService.AddParameter("@id_asset", DataDefinitions.PurchaseAssociatedAssetsAssetIdentifierColumn, asset.Identifier);
                DataAccessService.Execute(CommandType.Text, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        //Purchase Associated Purchases
        internal void RemoveAssociatedPurchase(Purchase firstPurchase, Purchase secondPurchase)
        {
            // Matches the pair in the given direction only. A link stored as (B, A) is not removed
            // by a call with (A, B), so callers must pass the order used when saving.
            var query = string.Format("DELETE FROM {0} WHERE {1}=@id_first_purchase AND {2}=@id_second_purchase", DataDefinitions.PurchaseAssociatedPurchasesTable, DataDefinitions.PurchaseAssociatedPurchasesFirstPurchaseIdentifier, DataDefinitions.PurchaseAssociatedPurchasesSecondPurchaseIdentifier);
            try
            {
                DataAccessService.AddParameter("@id_first_purchase", DataDefinitions.PurchaseAssociatedPurchasesFirstPurchaseIdentifierColumn, firstPurchase.Identifier);
                DataAccessService.AddParameter("@id_second_purchase", DataDefinitions.PurchaseAssociatedPurchasesSecondPurchaseIdentifierColumn, secondPurchase.Identifier);
                DataAccessService.Execute(CommandType.Text, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        internal bool IsSourcePurchase(Purchase purchase)
        {
            try
            {
                var result = false;
                // The inner join yields one row per change that names this purchase as its source,
                // so the count is that number of changes, or 0 when none do.
                var query = string.Format(@"SELECT COUNT({0}.{1}) FROM {0} INNER JOIN {2} ON {0}.{1} = {2}.{3} 
                    WHERE {0}.{1} = @idPurchase", DataDefinitions.Table, DataDefinitions.Identifier, ChangeProvider.DataDefinitions.Table, ChangeProvider.DataDefinitions.SourcePurchaseIdentifier);
                DataAccessService.AddParameter("@idPurchase", DataDefinitions.IdentifierColumn, purchase.Identifier);
                // The direct int cast requires COUNT to come back as a boxed int.
                result = (int)DataAccessService.ExecuteScalar(CommandType.Text, query) > 0;
                query = string.Format(@"SELECT COUNT({0}.{1}) FROM {0} INNER JOIN {2} ON {0}.{1} = {2}.{3} 
                    WHERE {0}.{1} = @idPurchase", DataDefinitions.Table, DataDefinitions.Identifier, ProblemProvider.DataDefinitions.Table, ProblemProvider.DataDefinitions.SourcePurchaseIdentifier);
                return result || (int)DataAccessService.ExecuteScalar(CommandType.Text, query) > 0;
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }
    }
}
