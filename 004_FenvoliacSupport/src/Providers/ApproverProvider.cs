using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Providers
{
    /// <summary>
    /// Data provider for creating, updating and deleting Approver records based
    /// on an Approval Cycle.
    /// </summary>
    internal class ApproverProvider : ProviderBase
    {
        /// <summary>
        /// Represents data definitions relevant to the data components in
        /// this provider.
        /// </summary>
        internal class DataDefinitions
        {
            public const string ApprovalCycleRepsTable = "APPROVAL_CYCLE_REPS";
            public const string ApprovalCycleCustomersTable = "APPROVAL_CYCLE_CUSTOMERS";
            
            /// <summary>
            /// Both approval cycle tables use this same column for the cycle, so one name serves
            /// reps and customers.
            /// </summary>
            public const string ApprovalCycleForeignKey = "ID_APPROVAL_CYCLE";

            public const string ApprovalCycleRepsForeignKey = "ID_REP";
            public const string ApprovalCycleCustomersForeignKey = "ID_CUSTOMER";

            public const string ApproverSequence = "SEQUENCE";
            public const string ApproverType = "APPROVER_TYPE";
            public const string ApproverEntityIdentifier = "ID_ENTITY_APPROVER";

            /// <summary>
            /// Current approver tables are split both by kind of item and by approver type, giving
            /// six tables. Each holds one item column and one approver column.
            /// </summary>
            public const string CurrentApproverRepsTable = "INCIDENT_CURRENT_REP_APPROVERS";
            public const string CurrentApproverCustomersTable = "INCIDENT_CURRENT_CUSTOMER_APPROVERS";
            
            public const string ChangeCurrentApproverRepsTable = "CHANGE_CURRENT_REP_APPROVERS";
            public const string ChangeCurrentApproverCustomersTable = "CHANGE_CURRENT_CUSTOMER_APPROVERS";

            public const string PurchaseCurrentApproverRepsTable = "PURCHASE_CURRENT_REP_APPROVERS";
            public const string PurchaseCurrentApproverCustomersTable = "PURCHASE_CURRENT_CUSTOMER_APPROVERS";
            
            /// <summary>
            /// These have the same values as the cycle table approver columns but are resolved
            /// through their own method, so either set can be changed without touching the other.
            /// </summary>
            public const string CurrentApproverRepsForeignKey = "ID_REP";
            public const string CurrentApproverCustomersForeignKey = "ID_CUSTOMER";
            
            /// <summary>
            /// Each kind of item has its own column in its current approver tables, and a kind's
            /// rep table and customer table share it.
            /// </summary>
            public const string CurrentApproverIncidentForeignKey = "ID_INCIDENT";
            
            public const string CurrentApproverChangeForeignKey = "ID_CHANGE";
            public const string CurrentApproverPurchaseForeignKey = "ID_PURCHASE";

            /// <summary>
            /// Resolves the table name that stores the various approvers based
            /// on the approval cycle, based on the type that represents the approver.
            /// </summary>
            /// <param name="approverEntityType">Type of the entity that represents
            /// the approver</param>
            /// <returns>Name of the table that stores approvers</returns>
            internal static string ResolveApproversTableName(Type approverEntityType)
            {
                // The match is on the exact runtime type, so a class derived from
                // SupportRepresentative or Customer, or any other approver type, falls through to
                // NotSupportedException instead of being mapped to the base type's table.
                if (approverEntityType == typeof(SupportRepresentative))
                    return ApprovalCycleRepsTable;
                else if (approverEntityType == typeof(Customer))
                    return ApprovalCycleCustomersTable;
                else
                    throw new NotSupportedException("Suppot has not been added for the type of " +
                        "the approver parameter.");
            }

            /// <summary>
            /// Resolves the name of the column that holds the approver identifier in
            /// the table that stores the approvers for an approval cycle, based on
            /// the type that represents the approver.
            /// </summary>
            /// <param name="approverEntityType">Type of the entity that represents
            /// the approver</param>
            /// <returns>Name of the column that holds the approver identifier</returns>
            internal static string ResolveApproverEntityFkColumnName(Type approverEntityType)
            {
                // The table and the column resolve from the same type, so they always agree with
                // each other for a supported approver.
                if (approverEntityType == typeof(SupportRepresentative))
                    return ApprovalCycleRepsForeignKey;
                else if (approverEntityType == typeof(Customer))
                    return ApprovalCycleCustomersForeignKey;
                else
                    throw new NotSupportedException("Suppot has not been added for the type of " +
                        "the approver parameter.");
            }

            /// <summary>
            /// Resolves the table name that stores the current approvers for an
            /// incident, based on the type that represents the approver.
            /// </summary>
            /// <param name="approverType">Type of the entity that represents
            /// the approver</param>
            /// <returns>Name of the table that stores current approvers</returns>
            internal static string ResolveCurrentApproversTableName(Type approverType)
            {
                // This resolver is for incidents only. Changes and purchases have their own
                // resolvers below.
                if (approverType == typeof(SupportRepresentative))
                    return CurrentApproverRepsTable;
                else if (approverType == typeof(Customer))
                    return CurrentApproverCustomersTable;
                else
                    throw new NotSupportedException("Suppot has not been added for the type of " +
                        "the approver parameter.");
            }

            /// <summary>
            /// Resolves the table name that stores the current approvers for a
            /// change, based on the type that represents the approver.
            /// </summary>
            /// <param name="approverType">Type of the entity that represents
            /// the approver</param>
            /// <returns>Name of the table that stores current approvers</returns>
            internal static string ResolveCurrentChangeApproversTableName(Type approverType)
            {
                if (approverType == typeof(SupportRepresentative))
                    return ChangeCurrentApproverRepsTable;
                else if (approverType == typeof(Customer))
                    return ChangeCurrentApproverCustomersTable;
                else
                    throw new NotSupportedException("Suppot has not been added for the type of " +
                        "the approver parameter.");
            }

            /// <summary>
            /// Resolves the table name that stores the current approvers for a
            /// purchase request, based on the type that represents the approver.
            /// </summary>
            /// <param name="approverType">Type of the entity that represents
            /// the approver</param>
            /// <returns>Name of the table that stores current approvers</returns>
            internal static string ResolveCurrentPurchaseApproversTableName(Type approverType)
            {
                if (approverType == typeof(SupportRepresentative))
                    return PurchaseCurrentApproverRepsTable;
                else if (approverType == typeof(Customer))
                    return PurchaseCurrentApproverCustomersTable;
                else
                    throw new NotSupportedException("Suppot has not been added for the type of " +
                        "the approver parameter.");
            }

            /// <summary>
            /// Resolves the name of the column that holds the approver identifier in
            /// the tables that store the current approvers, based on the type that
            /// represents the approver.
            /// </summary>
            /// <param name="approverType">Type of the entity that represents
            /// the approver</param>
            /// <returns>Name of the column that holds the approver identifier</returns>
            internal static string ResolveCurrentApproverEntityFkColumnName(Type approverType)
            {
                // This one column resolver serves the incident, change and purchase tables alike.
                if (approverType == typeof(SupportRepresentative))
                    return CurrentApproverRepsForeignKey;
                else if (approverType == typeof(Customer))
                    return CurrentApproverCustomersForeignKey;
                else
                    throw new NotSupportedException("Suppot has not been added for the type of " +
                        "the approver parameter.");
            }
        }

        /// <summary>
        /// Assigns an approver in a particular sequence to the specified approval cycle.
        /// </summary>
        /// <param name="approver">Approver to assign to approval cycle</param>
        /// <param name="approvalCycle">Approval cycle to assign approver to</param>
        internal void Insert(Approver approver, ApprovalCycle approvalCycle)
        {
            // Create the necessary query to the database
            string query = string.Format(
                @"
                IF NOT EXISTS 
                (
                    SELECT 1 FROM {0}
                    WHERE 
		                {1} = @approvalCycleId 
	                AND 
		                {2} = @approverEntityId
                )
                BEGIN
	                INSERT INTO {0} 
		                ({1}, {2}, {3}) 
	                VALUES 
		                (@approvalCycleId, @approverEntityId, @sequence)
                END"
                , DataDefinitions.ResolveApproversTableName(approver.Entity.GetType())
                , DataDefinitions.ApprovalCycleForeignKey
                , DataDefinitions.ResolveApproverEntityFkColumnName(approver.Entity.GetType())
                , DataDefinitions.ApproverSequence);

            // Table and column names are resolved before the try, so an unsupported approver type
            // throws before any parameter is added and there is nothing to clear. Parameters are
            // added to the shared DataAccessService, so the finally clears them even when Execute
            // fails, and none are left over for the next command.
            try
            {
                // Create the necessary command parameters
                DataAccessService.AddParameter("@approvalCycleId"
                    , ParameterDirection.Input
                    , ParameterType.Numeric
                    , 4
                    , approvalCycle.Identifier);
                DataAccessService.AddParameter("@approverEntityId"
                    , ParameterDirection.Input
                    , ParameterType.Numeric
                    , 4
                    , approver.Entity.Identifier);
                // The sequence is written only when the row is new. The IF NOT EXISTS guard turns
                // a repeated Insert of the same approver into the same cycle into a silent no-op
                // that keeps the old sequence, so a changed sequence has to go through Update.
                DataAccessService.AddParameter("@sequence"
                    , ParameterDirection.Input
                    , ParameterType.Numeric
                    , 0
                    , approver.Sequence);

                // Execute the query
                DataAccessService.Execute(CommandType.Text, query.ToString());
            }
            finally
            {
                // Clear the parameters
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Updates the sequence of the approver in the specified approval cycle.
        /// </summary>
        /// <param name="approver">Approver to update within the approval cycle.</param>
        /// <param name="approvalCycle">Approval cycle the approver belongs to</param>
        internal void Update(Approver approver, ApprovalCycle approvalCycle)
        {
            // Create the necessary query to the database
            string query = string.Format(
                @"
                    UPDATE {0}
                    SET {1} = @sequence 
                    WHERE 
	                    {2} = @approvalCycleId
                    AND 
	                    {3} = @approverEntityId"
                , DataDefinitions.ResolveApproversTableName(approver.Entity.GetType())
                , DataDefinitions.ApproverSequence
                , DataDefinitions.ApprovalCycleForeignKey
                , DataDefinitions.ResolveApproverEntityFkColumnName(approver.Entity.GetType()));

            // If the approver is not in the cycle, no row matches and the call completes without
            // error and without inserting one.
            try
            {
                // Create the necessary command parameters
                DataAccessService.AddParameter("@approvalCycleId"
                    , ParameterDirection.Input
                    , ParameterType.Numeric
                    , 4
                    , approvalCycle.Identifier);
                DataAccessService.AddParameter("@approverEntityId"
                    , ParameterDirection.Input
                    , ParameterType.Numeric
                    , 4
                    , approver.Entity.Identifier);
                DataAccessService.AddParameter("@sequence"
                    , ParameterDirection.Input
                    , ParameterType.Numeric
                    , 0
                    , approver.Sequence);

                // Execute the query
                DataAccessService.Execute(CommandType.Text, query.ToString());
            }
            finally
            {
                // Clear the parameters
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Deletes the approver from the specified approval cycle.
        /// </summary>
        /// <param name="approver">Approver to delete from the approval cycle.</param>
        /// <param name="approvalCycle">Approval cycle the approver belongs to</param>
        internal void Delete(Approver approver, ApprovalCycle approvalCycle)
        {
            // Create the necessary query to the database
            string query = string.Format(
                @"
                    DELETE FROM {0}
                    WHERE 
	                    {1} = @approvalCycleId
                    AND 
	                    {2} = @approverEntityId"
                , DataDefinitions.ResolveApproversTableName(approver.Entity.GetType())
                , DataDefinitions.ApprovalCycleForeignKey
                , DataDefinitions.ResolveApproverEntityFkColumnName(approver.Entity.GetType()));

            // Only the matching row is removed. The sequences of the remaining approvers are left
            // as they are, so deleting sequence 2 from 1, 2 and 3 leaves 1 and 3.
            try
            {
                // Create the necessary command parameters
                DataAccessService.AddParameter("@approvalCycleId"
                    , ParameterDirection.Input
                    , ParameterType.Numeric
                    , 4
                    , approvalCycle.Identifier);
                DataAccessService.AddParameter("@approverEntityId"
                    , ParameterDirection.Input
                    , ParameterType.Numeric
                    , 4
                    , approver.Entity.Identifier);

                // Execute the query
                DataAccessService.Execute(CommandType.Text, query.ToString());
            }
            finally
            {
                // Clear the parameters
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Records the approvers that are associated with the incident's current status.
        /// </summary>
        /// <param name="incident">Incident associated to approvers</param>
        /// <param name="approvers">List of approvers to save to the incident.</param>
        internal void SetCurrentApprovers(Incident incident, List<IApprover> approvers)
        {
            // Both current approver tables are emptied for the incident before any insert is
            // appended, so the list replaces the whole set of reps and customers rather than
            // adding to it. An empty list leaves only the deletes and clears the incident. The
            // deletes and inserts reach the database as one batch through a single Execute.
            StringBuilder query = new StringBuilder(
                string.Format(
                @"
                DELETE FROM {0} WHERE {2} = @incidentId
                DELETE FROM {1} WHERE {2} = @incidentId
                ", DataDefinitions.CurrentApproverCustomersTable
                , DataDefinitions.CurrentApproverRepsTable
                , DataDefinitions.CurrentApproverIncidentForeignKey
                ));

            // The finally also clears any numbered parameters added before a failure inside the
            // loop.
            try
            {
                // @incidentId is added once and shared by both deletes and by every insert
                // appended below.
                DataAccessService.AddParameter("@incidentId"
                    , ParameterDirection.Input
                    , ParameterType.Numeric
                    , 4
                    , incident.Identifier);

                // Insert each rep or customer as a current approver
                int index = 0;
                // Each approver gets its own numbered parameter, because parameter names must be
                // unique within one command. For a rep with identifier 12 followed by a customer
                // with identifier 7, the batch gains "INSERT INTO INCIDENT_CURRENT_REP_APPROVERS
                // (ID_INCIDENT, ID_REP) VALUES (@incidentId, @approverId0)", then the matching
                // insert into INCIDENT_CURRENT_CUSTOMER_APPROVERS using ID_CUSTOMER and
                // @approverId1.
                foreach (IApprover approver in approvers)
                {
                    // The table is chosen from the IApprover's own runtime type, not from an
                    // Entity property as in the approval cycle methods, so every item in the list
                    // must itself be a SupportRepresentative or a Customer. An unsupported type
                    // throws here, before Execute is reached, so the two deletes at the top of the
                    // batch never run either and the incident's current approvers stay as they
                    // were. Environment.NewLine keeps each appended statement on its own line in
                    // the batch.
                    query.AppendFormat(
                        "INSERT INTO {0} ({1}, {2}) VALUES (@incidentId, @approverId{3}){4}"
                        , DataDefinitions.ResolveCurrentApproversTableName(approver.GetType())
                        , DataDefinitions.CurrentApproverIncidentForeignKey
                        , DataDefinitions.ResolveCurrentApproverEntityFkColumnName(approver.GetType())
                        , index
                        , Environment.NewLine);
                    // Nothing checks the list for duplicates, so the same approver listed twice is
                    // inserted twice.
                    DataAccessService.AddParameter("@approverId" + index
                        , ParameterDirection.Input
                        , ParameterType.Numeric
                        , 4
                        , approver.Identifier);
                    // The index must advance once for every appended statement, or two inserts
                    // would refer to the same parameter name.
                    index++;
                }

                // Execute the query
                DataAccessService.Execute(CommandType.Text, query.ToString());
            }
            finally
            {
                // Clear the parameters
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Records the approvers that are associated with the change's current status.
        /// </summary>
        /// <param name="change">Change associated to approvers</param>
        /// <param name="approvers">List of approvers to save to the change.</param>
        internal void SetCurrentApprovers(Change change, List<IApprover> approvers)
        {
            // This overload follows the same replace-the-whole-set scheme as the incident
            // overload, against the change tables and @changeId.
            StringBuilder query = new StringBuilder(
                string.Format(
                @"
                DELETE FROM {0} WHERE {2} = @changeId
                DELETE FROM {1} WHERE {2} = @changeId
                ", DataDefinitions.ChangeCurrentApproverCustomersTable
                , DataDefinitions.ChangeCurrentApproverRepsTable
                , DataDefinitions.CurrentApproverChangeForeignKey
                ));

            try
            {
                DataAccessService.AddParameter("@changeId"
                    , ParameterDirection.Input
                    , ParameterType.Numeric
                    , 4
                    , change.Identifier);

                // Insert each rep or customer as a current approver
                int index = 0;
                foreach (IApprover approver in approvers)
                {
                    // An unsupported approver type throws here, before Execute, so the change's
                    // current approvers are left untouched.
                    query.AppendFormat(
                        "INSERT INTO {0} ({1}, {2}) VALUES (@changeId, @approverId{3}){4}"
                        , DataDefinitions.ResolveCurrentChangeApproversTableName(approver.GetType())
                        , DataDefinitions.CurrentApproverChangeForeignKey
                        , DataDefinitions.ResolveCurrentApproverEntityFkColumnName(approver.GetType())
                        , index
                        , Environment.NewLine);
                    // Numbered parameters must stay in step with the index, as in the incident
                    // overload.
                    DataAccessService.AddParameter("@approverId" + index
                        , ParameterDirection.Input
                        , ParameterType.Numeric
                        , 4
                        , approver.Identifier);
                    index++;
                }

                // Execute the query
                DataAccessService.Execute(CommandType.Text, query.ToString());
            }
            finally
            {
                // Clear the parameters
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Records the approvers that are associated with the purchase's current status.
        /// </summary>
        /// <param name="purchase">Purchase associated to approvers</param>
        /// <param name="approvers">List of approvers to save to the purchase.</param>
        internal void SetCurrentApprovers(Purchase purchase, List<IApprover> approvers)
        {
            // This overload follows the same replace-the-whole-set scheme as the incident
            // overload, against the purchase tables and @purchaseId.
            StringBuilder query = new StringBuilder(
                string.Format(
                @"
                DELETE FROM {0} WHERE {2} = @purchaseId
                DELETE FROM {1} WHERE {2} = @purchaseId
                ", DataDefinitions.PurchaseCurrentApproverCustomersTable
                , DataDefinitions.PurchaseCurrentApproverRepsTable
                , DataDefinitions.CurrentApproverPurchaseForeignKey
                ));

            try
            {
                DataAccessService.AddParameter("@purchaseId"
                    , ParameterDirection.Input
                    , ParameterType.Numeric
                    , 4
                    , purchase.Identifier);

                // Insert each rep or customer as a current approver
                int index = 0;
                foreach (IApprover approver in approvers)
                {
                    // An unsupported approver type throws here, before Execute, so the purchase's
                    // current approvers are left untouched.
                    query.AppendFormat(
                        "INSERT INTO {0} ({1}, {2}) VALUES (@purchaseId, @approverId{3}){4}"
                        , DataDefinitions.ResolveCurrentPurchaseApproversTableName(approver.GetType())
                        , DataDefinitions.CurrentApproverPurchaseForeignKey
                        , DataDefinitions.ResolveCurrentApproverEntityFkColumnName(approver.GetType())
                        , index
                        , Environment.NewLine);
                    // Numbered parameters must stay in step with the index, as in the incident
                    // overload.
                    DataAccessService.AddParameter("@approverId" + index
                        , ParameterDirection.Input
                        , ParameterType.Numeric
                        , 4
                        , approver.Identifier);
                    index++;
                }

                // Execute the query
                DataAccessService.Execute(CommandType.Text, query.ToString());
            }
            finally
            {
                // Clear the parameters
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Removes all current approvers from the specified incident.
        /// </summary>
        /// <param name="incident">Incident to clear approvers on.</param>
        internal void ClearCurrentApprovers(Incident incident)
        {
            // These are the same two deletes that open SetCurrentApprovers. The customer table and
            // the rep table share the item column name, so one placeholder serves both. An
            // incident with no current approvers is left unchanged without error.
            string query = string.Format(
                @"
                DELETE FROM {0} WHERE {2} = @incidentId
                DELETE FROM {1} WHERE {2} = @incidentId"
                , DataDefinitions.CurrentApproverCustomersTable
                , DataDefinitions.CurrentApproverRepsTable
                , DataDefinitions.CurrentApproverIncidentForeignKey);

            try
            {
                DataAccessService.AddParameter("@incidentId"
                    , ParameterDirection.Input
                    , ParameterType.Numeric
                    , 4
                    , incident.Identifier);

                DataAccessService.Execute(CommandType.Text, query.ToString());
            }
            finally
            {
                // Clear the parameters
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Removes all current approvers from the specified change.
        /// </summary>
        /// <param name="change">Change to clear approvers on.</param>
        internal void ClearCurrentApprovers(Change change)
        {
            // Both change tables share the ID_CHANGE column, so one placeholder serves both
            // deletes.
            string query = string.Format(
                @"
                DELETE FROM {0} WHERE {2} = @changeId
                DELETE FROM {1} WHERE {2} = @changeId"
                , DataDefinitions.ChangeCurrentApproverCustomersTable
                , DataDefinitions.ChangeCurrentApproverRepsTable
                , DataDefinitions.CurrentApproverChangeForeignKey);

            try
            {
                DataAccessService.AddParameter("@changeId"
                    , ParameterDirection.Input
                    , ParameterType.Numeric
                    , 4
                    , change.Identifier);

                DataAccessService.Execute(CommandType.Text, query.ToString());
            }
            finally
            {
                // Clear the parameters
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Removes all current approvers from the specified purchase.
        /// </summary>
        /// <param name="purchase">purchase to clear approvers on.</param>
        internal void ClearCurrentApprovers(Purchase purchase)
        {
            // Both purchase tables share the ID_PURCHASE column, so one placeholder serves both
            // deletes.
            string query = string.Format(
                @"
                DELETE FROM {0} WHERE {2} = @purchaseId
                DELETE FROM {1} WHERE {2} = @purchaseId"
                , DataDefinitions.PurchaseCurrentApproverCustomersTable
                , DataDefinitions.PurchaseCurrentApproverRepsTable
                , DataDefinitions.CurrentApproverPurchaseForeignKey);

            try
            {
                DataAccessService.AddParameter("@purchaseId"
                    , ParameterDirection.Input
                    , ParameterType.Numeric
                    , 4
                    , purchase.Identifier);

                DataAccessService.Execute(CommandType.Text, query.ToString());
            }
            finally
            {
                // Clear the parameters
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Evaluates whether the specified approver has already been assigned
        /// to the incident.
        /// </summary>
        /// <param name="incident">Incident to evaluate specified approver against.</param>
        /// <param name="approver">Approver to evaluate.</param>
        /// <returns>True if approver is already assigned to incident current
        /// approvership, False otherwise</returns>
        internal bool IsCurrentApprover(Incident incident, IApprover approver)
        {
            // Create the necessary query to the database
            string query = string.Format(
                "SELECT COUNT({1}) " +
                "FROM {0} " +
                "WHERE {1} = @incidentId " +
                "AND {2} = @repId"
                , DataDefinitions.ResolveCurrentApproversTableName(approver.GetType())
                , DataDefinitions.CurrentApproverIncidentForeignKey
                , DataDefinitions.ResolveCurrentApproverEntityFkColumnName(approver.GetType()));

            // Only the table for the approver's type is counted. Any count above zero, including
            // one from a duplicated row, means the approver is current.
            try
            {
                // Create the necessary command parameters
                DataAccessService.AddParameter("@incidentId", 
                    ParameterDirection.Input, 
                    ParameterType.Numeric, 
                    0, 
                    incident.Identifier);

                // @repId carries the approver's identifier whatever its type, customer identifiers
                // included. Reps and customers are counted in separate tables, so a rep and a
                // customer with the same numeric identifier never match each other. The scalar is
                // cast straight to int, which relies on COUNT returning an int.
                DataAccessService.AddParameter("@repId",
                    ParameterDirection.Input,
                    ParameterType.Numeric,
                    0,
                    approver.Identifier);

                // Execute the query
                int count = (int)DataAccessService.ExecuteScalar(CommandType.Text, query);

                // If the rep doesn't exist, then they're not already an approver
                return (count > 0);
            }
            finally
            {
                // Clear the parameters
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Evaluates whether the specified approver has already been assigned
        /// to the change.
        /// </summary>
        /// <param name="change">Change to evaluate specified approver against.</param>
        /// <param name="approver">Approver to evaluate.</param>
        /// <returns>True if approver is already assigned to change current
        /// approvership, False otherwise</returns>
        internal bool IsCurrentApprover(Change change, IApprover approver)
        {
            // Create the necessary query to the database
            string query = string.Format(
                "SELECT COUNT({1}) " +
                "FROM {0} " +
                "WHERE {1} = @changeId " +
                "AND {2} = @repId"
                , DataDefinitions.ResolveCurrentChangeApproversTableName(approver.GetType())
                , DataDefinitions.CurrentApproverChangeForeignKey
                , DataDefinitions.ResolveCurrentApproverEntityFkColumnName(approver.GetType()));

            try
            {
                // Create the necessary command parameters
                DataAccessService.AddParameter("@changeId",
                    ParameterDirection.Input,
                    ParameterType.Numeric,
                    0,
                    change.Identifier);

                // @repId also carries customer identifiers. Only the change table for the
                // approver's type is counted.
                DataAccessService.AddParameter("@repId",
                    ParameterDirection.Input,
                    ParameterType.Numeric,
                    0,
                    approver.Identifier);

                // Execute the query
                int count = (int)DataAccessService.ExecuteScalar(CommandType.Text, query);

                // If the rep doesn't exist, then they're not already an approver
                return (count > 0);
            }
            finally
            {
                // Clear the parameters
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Evaluates whether the specified approver has already been assigned
        /// to the purchase.
        /// </summary>
        /// <param name="purchase">purchase to evaluate specified approver against.</param>
        /// <param name="approver">Approver to evaluate.</param>
        /// <returns>True if approver is already assigned to purchase current
        /// approvership, False otherwise</returns>
        internal bool IsCurrentApprover(Purchase purchase, IApprover approver)
        {
            // Create the necessary query to the database
            string query = string.Format(
                "SELECT COUNT({1}) " +
                "FROM {0} " +
                "WHERE {1} = @purchaseId " +
                "AND {2} = @repId"
                , DataDefinitions.ResolveCurrentPurchaseApproversTableName(approver.GetType())
                , DataDefinitions.CurrentApproverPurchaseForeignKey
                , DataDefinitions.ResolveCurrentApproverEntityFkColumnName(approver.GetType()));

            try
            {
                // Create the necessary command parameters
                DataAccessService.AddParameter("@purchaseId",
                    ParameterDirection.Input,
                    ParameterType.Numeric,
                    0,
                    purchase.Identifier);

                // @repId also carries customer identifiers. Only the purchase table for the
                // approver's type is counted.
                DataAccessService.AddParameter("@repId",
                    ParameterDirection.Input,
                    ParameterType.Numeric,
                    0,
                    approver.Identifier);

                // Execute the query
                int count = (int)DataAccessService.ExecuteScalar(CommandType.Text, query);

                // If the rep doesn't exist, then they're not already an approver
                return (count > 0);
            }
            finally
            {
                // Clear the parameters
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Removes the specified approver from the incident's approvers.
        /// </summary>
        /// <param name="incident">Incident to remove the approver from.</param>
        /// <param name="approver">Approver to remove.</param>
        internal void RemoveCurrentApprover(Incident incident, IApprover approver)
        {
            // Create the necessary query to the database
            string query = string.Format(
                @"
                DELETE FROM {0} WHERE {1} = @approverId AND {2} = @incidentId"
                , DataDefinitions.ResolveCurrentApproversTableName(approver.GetType())
                , DataDefinitions.ResolveCurrentApproverEntityFkColumnName(approver.GetType())
                , DataDefinitions.CurrentApproverIncidentForeignKey);

            // The delete targets only the table for the approver's type. It removes every row for
            // that pair, duplicates included, and it is a no-op if the approver is not current.
            try
            {
                // Create the necessary command parameters
                DataAccessService.AddParameter("@incidentId"
                    , ParameterDirection.Input
                    , ParameterType.Numeric
                    , 4
                    , incident.Identifier);
                DataAccessService.AddParameter("@approverId"
                    , ParameterDirection.Input
                    , ParameterType.Numeric
                    , 4
                    , approver.Identifier);

                // Execute the query
                DataAccessService.Execute(CommandType.Text, query.ToString());
            }
            finally
            {
                // Clear the parameters
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Removes the specified approver from the change's approvers.
        /// </summary>
        /// <param name="change">Change to remove the approver from.</param>
        /// <param name="approver">Approver to remove.</param>
        internal void RemoveCurrentApprover(Change change, IApprover approver)
        {
            // Create the necessary query to the database
            string query = string.Format(
                @"
                DELETE FROM {0} WHERE {1} = @approverId AND {2} = @changeId"
                , DataDefinitions.ResolveCurrentChangeApproversTableName(approver.GetType())
                , DataDefinitions.ResolveCurrentApproverEntityFkColumnName(approver.GetType())
                , DataDefinitions.CurrentApproverChangeForeignKey);

            // Only the change table for the approver's type is touched. An absent approver is a
            // no-op.
            try
            {
                // Create the necessary command parameters
                DataAccessService.AddParameter("@changeId"
                    , ParameterDirection.Input
                    , ParameterType.Numeric
                    , 4
                    , change.Identifier);
                DataAccessService.AddParameter("@approverId"
                    , ParameterDirection.Input
                    , ParameterType.Numeric
                    , 4
                    , approver.Identifier);

                // Execute the query
                DataAccessService.Execute(CommandType.Text, query.ToString());
            }
            finally
            {
                // Clear the parameters
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Removes the specified approver from the purchase's approvers.
        /// </summary>
        /// <param name="purchase">purchase to remove the approver from.</param>
        /// <param name="approver">Approver to remove.</param>
        internal void RemoveCurrentApprover(Purchase purchase, IApprover approver)
        {
            // Create the necessary query to the database
            string query = string.Format(
                @"
                DELETE FROM {0} WHERE {1} = @approverId AND {2} = @purchaseId"
                , DataDefinitions.ResolveCurrentPurchaseApproversTableName(approver.GetType())
                , DataDefinitions.ResolveCurrentApproverEntityFkColumnName(approver.GetType())
                , DataDefinitions.CurrentApproverPurchaseForeignKey);

            // Only the purchase table for the approver's type is touched. An absent approver is a
            // no-op.
            try
            {
                // Create the necessary command parameters
                DataAccessService.AddParameter("@purchaseId"
                    , ParameterDirection.Input
                    , ParameterType.Numeric
                    , 4
                    , purchase.Identifier);
                DataAccessService.AddParameter("@approverId"
                    , ParameterDirection.Input
                    , ParameterType.Numeric
                    , 4
                    , approver.Identifier);

                // Execute the query
                DataAccessService.Execute(CommandType.Text, query.ToString());
            }
            finally
            {
                // Clear the parameters
                DataAccessService.ClearParameters();
            }
        }
    }
}
