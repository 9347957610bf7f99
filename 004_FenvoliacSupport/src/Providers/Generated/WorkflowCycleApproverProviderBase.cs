/*
 * Maps WorkflowCycleApprover entities to the WORKFLOW_CYCLE_APPROVERS table by building SQL text
 * and running it through the inherited DataAccessService. DataDefinitionsBase supplies the column
 * names and turns query property paths into qualified columns and JOIN clauses, which EntityQuery
 * calls back into while assembling WHERE, ORDER BY and JOIN text. Reads go from GetSelectStatement
 * through GetReader to LoadFromReader, and the load span decides which columns are selected and
 * assigned; writes include only the columns whose span part is dirty. Parameters sit on the shared
 * DataAccessService from when they are added until they are cleared in finally blocks, and Insert,
 * Update, the Load overloads, LoadCollection and GetCollectionCount each retry once on SQL error
 * 1205.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;

using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

#endregion

namespace Fenvolia.cSupport.Providers.Generated
{
    /// <summary>
    /// Base class that provides the means to connect <see cref="WorkflowCycleApprover"/> to the database.
    /// </summary>
    internal abstract class WorkflowCycleApproverProviderBase : ProviderBase
    {
        #region Data definitions

        /// <summary>
        /// Holds the table and column names for the approvers table, plus the property-path helpers
        /// that EntityQuery calls through delegates. Paths into related tables are passed on to the
        /// DataDefinitionsBase of the cycle, customer and support representative providers in the
        /// same way.
        /// </summary>
        internal class DataDefinitionsBase
        {
             #region Columns

            /// <summary>
            /// Unqualified table name. It is also the default alias in ResolvePropertyName and
            /// AddJoinsForPropertyName, and the derived-table alias in paged selects, so outer
            /// references written as "WORKFLOW_CYCLE_APPROVERS.ID" still resolve.
            /// </summary>
            public const string Table = "WORKFLOW_CYCLE_APPROVERS";

            public const string Identifier = "ID";

            /// <summary>
            /// Each ColumnInfo pairs a column name with its parameter type, and Insert, Update and
            /// Load pass these when adding parameters. Every column here is sent as Int32,
            /// including STATUS, which is cast from its enum first.
            /// </summary>
            public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(
                Identifier, ParameterType.Int32);

            public const string Status = "STATUS";
            
            public static readonly ColumnInfo StatusColumn = new ColumnInfo(
                Status, ParameterType.Int32);

            /// <summary>
            /// Foreign key to the approval cycle. Its name is also the suffix of the join alias, so
            /// a join to the cycle table gets the alias "{cycle table}__ID_WORKFLOW_CYCLE".
            /// </summary>
            public const string WorkflowApprovalCycleIdentifier = "ID_WORKFLOW_CYCLE";

            public static readonly ColumnInfo WorkflowApprovalCycleIdentifierColumn = new ColumnInfo(
                WorkflowApprovalCycleIdentifier, ParameterType.Int32);

            /// <summary>
            /// Foreign key to the customer row. It forms the alias "{customer table}__ID_CUSTOMER"
            /// in the same way.
            /// </summary>
            public const string CustomerIdentifier = "ID_CUSTOMER";

            public static readonly ColumnInfo CustomerIdentifierColumn = new ColumnInfo(
                CustomerIdentifier, ParameterType.Int32);

            /// <summary>
            /// Foreign key to the support representative row. It forms the alias "{representative
            /// table}__ID_REP".
            /// </summary>
            public const string RepIdentifier = "ID_REP";

            public static readonly ColumnInfo RepIdentifierColumn = new ColumnInfo(
                RepIdentifier, ParameterType.Int32);
          #endregion

          #region QueryModel

            /// <summary>
            /// Resolves the name of the property.
            /// </summary>
            /// <param name="valueContainingPropertyName">Name of the value containing property.</param>
            /// <param name="tableAlias">The table alias.</param>
            /// <returns></returns>
            public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
            {            
                // A null or empty alias falls back to the table name. With no alias, "Status DESC"
                // therefore resolves to "WORKFLOW_CYCLE_APPROVERS.STATUS DESC".
                if (string.IsNullOrEmpty(tableAlias))
                    tableAlias = Table;

                string resolvedPropertyName = tableAlias + ".";

                // A prefixed path is stripped of its prefix and handed to the related provider.
                // The alias is set to the same "{table}__{foreign key column}" form that
                // AddJoinsForPropertyName gives the join, so the returned column points at the
                // joined copy of the table. For example, "Customer.X" becomes "X" resolved under
                // "{customer table}__ID_CUSTOMER". Replace removes every occurrence of the prefix
                // text, not only the leading one.
                if (valueContainingPropertyName.StartsWith("WorkflowApprovalCycle."))
                {
                    valueContainingPropertyName = valueContainingPropertyName.Replace(
                        "WorkflowApprovalCycle.", string.Empty);

                    return WorkflowApprovalCycleProviderBase.DataDefinitionsBase.ResolvePropertyName(
                        valueContainingPropertyName, 
                        string.Format("{0}__{1}", WorkflowApprovalCycleProviderBase.DataDefinitionsBase.Table,
                        WorkflowApprovalCycleIdentifier));
                }
                else if (valueContainingPropertyName.StartsWith("Customer."))
                {
                    valueContainingPropertyName = valueContainingPropertyName.Replace(
                        "Customer.", string.Empty);

                    return CustomerProviderBase.DataDefinitionsBase.ResolvePropertyName(
                        valueContainingPropertyName, 
                        string.Format("{0}__{1}", CustomerProviderBase.DataDefinitionsBase.Table, CustomerIdentifier));
                }
                else if (valueContainingPropertyName.StartsWith("Rep."))
                {
                    valueContainingPropertyName = valueContainingPropertyName.Replace(
                        "Rep.", string.Empty);

                    return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(
                        valueContainingPropertyName, 
                        string.Format("{0}__{1}", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, RepIdentifier));
                }
                else if (valueContainingPropertyName.Equals("Identifier") ||
                        valueContainingPropertyName.StartsWith("Identifier "))
                {
                    // Accepts the bare name, or the name followed by a space so that a sort
                    // direction or comparison can trail it. "IdentifierX" matches neither form and
                    // falls through to the exception. Replace swaps every occurrence of
                    // "Identifier" in the string for the qualified column, e.g. "Identifier ASC"
                    // becomes "WORKFLOW_CYCLE_APPROVERS.ID ASC".
                    return (valueContainingPropertyName.Replace("Identifier", resolvedPropertyName + Identifier));
                }
                else if (valueContainingPropertyName.Equals("Status") ||
                        valueContainingPropertyName.StartsWith("Status "))
                {
                    // Status is the only other column resolved directly here. Any other bare name,
                    // including the foreign key column names, reaches the NotSupportedException
                    // below.
                    return (valueContainingPropertyName.Replace("Status", resolvedPropertyName + Status));
                }
                else
                    throw new NotSupportedException(string.Format(
                        "A supported property name was not found in \"{0}\".",
                        valueContainingPropertyName));
            }

            /// <summary>
            /// Adds the joins to the provided list for the provided custom property name.
            /// </summary>
            /// <param name="valueContainingPropertyName">Name of the value containing property.</param>
            /// <param name="joins">The joins.</param>
            /// <param name="innerJoin">if set to <c>true</c> an inner join instead of a left outer join will be added if it needs to be added.</param>
            /// <param name="tableAlias">The table alias.</param>
            public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
            {
                // Appends to joins whatever JOIN clauses a property path needs before
                // ResolvePropertyName can refer to it. A null or empty alias again means the table
                // name. A name with none of the three prefixes adds nothing and raises no error.
                if (string.IsNullOrEmpty(tableAlias))
                    tableAlias = Table;

                // The three checks are separate if statements rather than an else-if chain. Each
                // one tests the name as left by the blocks above it, after their prefix has been
                // stripped.
                if (valueContainingPropertyName.StartsWith("WorkflowApprovalCycle."))
                {
                    // This alias must equal the one ResolvePropertyName builds for the same
                    // prefix. Otherwise the resolved column would name an alias that no join
                    // defines.
                    string joinTableAlias =
                        string.Format("{0}__{1}", WorkflowApprovalCycleProviderBase.DataDefinitionsBase.Table,
                        WorkflowApprovalCycleIdentifier);

                    // TrueForAll is true for an empty list, or when no existing clause contains
                    // this alias. Two paths into the same table, such as "WorkflowApprovalCycle.A"
                    // and "WorkflowApprovalCycle.B", therefore add only one join. The match is by
                    // substring.
                    if (joins.TrueForAll(
                        delegate(string value)
                        {
                            if (value.Contains(joinTableAlias))
                                return false;
                            else
                                return true;
                        }))
                    {
                        // With innerJoin false and the default alias this yields " LEFT OUTER JOIN
                        // {cycle table} AS {cycle table}__ID_WORKFLOW_CYCLE ON
                        // WORKFLOW_CYCLE_APPROVERS.ID_WORKFLOW_CYCLE = {cycle
                        // table}__ID_WORKFLOW_CYCLE.{cycle identifier column}". The leading space
                        // lets the clauses be concatenated directly.
                        joins.Add(
                        string.Format(
                            " {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
                            innerJoin ? "INNER" : "LEFT OUTER",
                            WorkflowApprovalCycleProviderBase.DataDefinitionsBase.Table, 
                            joinTableAlias,
                            tableAlias, WorkflowApprovalCycleIdentifier, 
                            WorkflowApprovalCycleProviderBase.DataDefinitionsBase.Identifier));
                    }

                    valueContainingPropertyName = valueContainingPropertyName.Replace(
                        "WorkflowApprovalCycle.", string.Empty);

                    // The remainder of the path is passed on with the join alias and the same
                    // innerJoin choice. A deeper path then gets its joins chained off this joined
                    // table rather than off the approvers table.
                    WorkflowApprovalCycleProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(
                        valueContainingPropertyName, joins, 
                        innerJoin,
                        joinTableAlias);
                }

                if (valueContainingPropertyName.StartsWith("Customer."))
                {
                    // Same steps as the cycle block, keyed on ID_CUSTOMER and aliased to match
                    // ResolvePropertyName's customer alias.
                    string joinTableAlias =
                        string.Format("{0}__{1}", CustomerProviderBase.DataDefinitionsBase.Table, CustomerIdentifier);

                    // Skips the clause when any existing join already mentions the customer alias.
                    if (joins.TrueForAll(
                        delegate(string value)
                        {
                            if (value.Contains(joinTableAlias))
                                return false;
                            else
                                return true;
                        }))
                    {
                        joins.Add(
                        string.Format(
                            " {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
                            innerJoin ? "INNER" : "LEFT OUTER",
                            CustomerProviderBase.DataDefinitionsBase.Table, 
                            joinTableAlias,
                            tableAlias, CustomerIdentifier, 
                            CustomerProviderBase.DataDefinitionsBase.Identifier));
                    }

                    valueContainingPropertyName = valueContainingPropertyName.Replace(
                        "Customer.", string.Empty);

                    // Lets the customer provider add joins for the rest of the path, starting from
                    // the customer alias.
                    CustomerProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(
                        valueContainingPropertyName, joins, 
                        innerJoin,
                        joinTableAlias);
                }

                if (valueContainingPropertyName.StartsWith("Rep."))
                {
                    // Same steps again for the support representative, keyed on ID_REP.
                    string joinTableAlias =
                        string.Format("{0}__{1}", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, RepIdentifier);

                    // Skips the clause when any existing join already mentions the representative
                    // alias.
                    if (joins.TrueForAll(
                        delegate(string value)
                        {
                            if (value.Contains(joinTableAlias))
                                return false;
                            else
                                return true;
                        }))
                    {
                        joins.Add(
                        string.Format(
                            " {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
                            innerJoin ? "INNER" : "LEFT OUTER",
                            SupportRepresentativeProviderBase.DataDefinitionsBase.Table, 
                            joinTableAlias,
                            tableAlias, RepIdentifier, 
                            SupportRepresentativeProviderBase.DataDefinitionsBase.Identifier));
                    }

                    valueContainingPropertyName = valueContainingPropertyName.Replace(
                        "Rep.", string.Empty);

                    // Lets the representative provider add joins for the rest of the path,
                    // starting from the representative alias.
                    SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(
                        valueContainingPropertyName, joins, 
                        innerJoin,
                        joinTableAlias);
                }

            }
#endregion
        }
        #endregion

      
        #region Get
        
        /// <summary>
        /// Gets a <see cref="WorkflowCycleApprover"/> object by using the
        /// values in the specified key object to lookup the object
        /// in the database.
        /// </summary>
        /// <param name="identifier">The Identifier.</param>
        /// <param name="loadSpan">What level of depth to load...</param>
        /// <seealso cref="Fenvolia.cSupport.Entities.LoadSpans.LoadSpan"/>
        /// <returns></returns>
        internal virtual WorkflowCycleApprover Get(int identifier, WorkflowCycleApproverLoadSpan loadSpan)
        {
            // Both checks run before any entity is built. The new entity carries only the
            // identifier and the load span. Load then fills it from the matching row, or throws
            // EntryNotFoundException when no row has that ID.
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            WorkflowCycleApprover workflowCycleApprover = new WorkflowCycleApprover(identifier, loadSpan);

            return Load(workflowCycleApprover);
        }
        #endregion
        #region Fill

        /// <summary>
        /// Reloads an existing entity in place, using its current Identifier and LoadSpan. Load
        /// returns the object it was given, so discarding the result loses nothing.
        /// </summary>
        internal virtual void Fill(WorkflowCycleApproverBase workflowCycleApprover)
        {
            Load(workflowCycleApprover);
        }
        #endregion
       
        #region Insert

        internal virtual void Insert(WorkflowCycleApprover workflowCycleApprover)
        {
            // The public entry point allows exactly one retry after error 1205; the nested call
            // passes false.
            Insert(workflowCycleApprover, true);
        }

        /// <summary>
        /// Inserts the provided object into the database.
        /// </summary>
        /// <param name="workflowCycleApprover">The workflow cycle approver entity to be saved.</param>
        private void Insert(WorkflowCycleApprover workflowCycleApprover, bool reTryOnSqlException)
        {
            ValidateEntity(workflowCycleApprover, "workflowCycleApprover", false);
            ValidateLoadSpan(workflowCycleApprover.LoadSpan, "workflowCycleApprover.LoadSpan");

            // Stays 0 unless the output parameter is read after a successful execute.
            int identifier = 0;

            try
            {
                // The column list and the VALUES list grow in parallel. Each dirty part appends
                // "[COLUMN]," to one and "@Param," to the other, so the nth column always pairs
                // with the nth value.
                StringBuilder sqlStatement = new StringBuilder("INSERT INTO WORKFLOW_CYCLE_APPROVERS");

                // When nothing in the span is dirty, the statement becomes "INSERT INTO
                // WORKFLOW_CYCLE_APPROVERS DEFAULT VALUES" and the database supplies every column.
                if (workflowCycleApprover.LoadSpan.IsDirty)
                {
                    sqlStatement.Append(" (");
                    
                    StringBuilder valuesPart = new StringBuilder(" VALUES (");
                    
                    if (workflowCycleApprover.LoadSpan.Status.State == LoadSpanState.Dirty)
                    {
                        // Status is stored as its integer enum value.
                        DataAccessService.AddParameter("@Status", DataDefinitionsBase.StatusColumn, (int)workflowCycleApprover.Status);
                        sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.Status);
                        valuesPart.Append("@Status,");
                    }

                    if (workflowCycleApprover.LoadSpan.WorkflowApprovalCycle.State == LoadSpanState.Dirty)
                    {
                        // Handles the scenario where we are passed a new
                        // but non-null or a null non-new object reference.
                        if (workflowCycleApprover.WorkflowApprovalCycle == null || 
                            workflowCycleApprover.WorkflowApprovalCycle.IsNew)
                        {
                            // A missing or unsaved related object has no usable key, so the
                            // foreign key column is written as NULL instead of an identifier that
                            // has no row yet.
                            DataAccessService.AddParameter("@WorkflowApprovalCycleIdentifier", DataDefinitionsBase.WorkflowApprovalCycleIdentifierColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@WorkflowApprovalCycleIdentifier", DataDefinitionsBase.WorkflowApprovalCycleIdentifierColumn, workflowCycleApprover.WorkflowApprovalCycle.Identifier);
                        }

                        sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.WorkflowApprovalCycleIdentifier);
                        valuesPart.Append("@WorkflowApprovalCycleIdentifier,");
                    }

                    if (workflowCycleApprover.LoadSpan.Customer.State == LoadSpanState.Dirty)
                    {
                        // Handles the scenario where we are passed a new
                        // but non-null or a null non-new object reference.
                        if (workflowCycleApprover.Customer == null || 
                            workflowCycleApprover.Customer.IsNew)
                        {
                            // Same rule for the customer: NULL unless the object is present and
                            // already saved.
                            DataAccessService.AddParameter("@CustomerIdentifier", DataDefinitionsBase.CustomerIdentifierColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@CustomerIdentifier", DataDefinitionsBase.CustomerIdentifierColumn, workflowCycleApprover.Customer.Identifier);
                        }

                        sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.CustomerIdentifier);
                        valuesPart.Append("@CustomerIdentifier,");
                    }

                    if (workflowCycleApprover.LoadSpan.Rep.State == LoadSpanState.Dirty)
                    {
                        // Handles the scenario where we are passed a new
                        // but non-null or a null non-new object reference.
                        if (workflowCycleApprover.Rep == null || 
                            workflowCycleApprover.Rep.IsNew)
                        {
                            // Same rule for the representative reference.
                            DataAccessService.AddParameter("@RepIdentifier", DataDefinitionsBase.RepIdentifierColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@RepIdentifier", DataDefinitionsBase.RepIdentifierColumn, workflowCycleApprover.Rep.Identifier);
                        }

                        sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.RepIdentifier);
                        valuesPart.Append("@RepIdentifier,");
                    }

                    // Remove the last char
                    sqlStatement.Remove(sqlStatement.Length - 1, 1);
                    // Each list ends with a comma left by its last dirty part. Removing one
                    // character from each before closing the parentheses gives, for example, "
                    // ([STATUS],[ID_REP]) VALUES (@Status,@RepIdentifier)".
                    valuesPart.Remove(valuesPart.Length - 1, 1);
                                
                    valuesPart.Append(")");
                    sqlStatement.Append(")");

                    sqlStatement.Append(valuesPart.ToString());
                }
                else
                {
                    sqlStatement.Append(" DEFAULT VALUES");
                }

                // A 4-byte Int32 output parameter receives the new key. SCOPE_IDENTITY() runs in
                // the same batch as the INSERT, so it returns the identity produced in this scope,
                // not one from a trigger or another session.
                DataAccessService.AddParameter(
                    "@identifier", ParameterDirection.Output, ParameterType.Int32, 4);

                sqlStatement.Append(" SET @identifier = SCOPE_IDENTITY()");

                DataAccessService.Execute(CommandType.Text, sqlStatement.ToString());

                // Copies the output value into identifier; the entity is only updated further
                // down.
                DataAccessService.GetParameterValue("@identifier", out identifier);
            }
            catch (SqlException ex)
            {
                // SQL Server raises 1205 when a session is chosen as a deadlock victim. Only that
                // number, and only on the first attempt, is retried. Any other SqlException, or a
                // second 1205, is rethrown to the caller.
                if (reTryOnSqlException && ex.Number == 1205)
                {
                    LoggingManager.Publish(
                        string.Format(
                        "A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}",
                        Environment.NewLine, ExceptionManager.BuildMessage(ex)),
                        LogEntryLevel.Warning);

                    // Clears the failed attempt's parameters, because the nested call adds the
                    // same parameter names again.
                    DataAccessService.ClearParameters();

                    // The nested call sets the identifier itself, so the return skips
                    // SetIdentifier below. The finally block still runs afterwards and clears the
                    // shared parameters once more.
                    Insert(workflowCycleApprover, false);

                    return;
                }
                else
                    throw;
            }
            finally
            {
                // Runs on every path, so the next operation on the shared DataAccessService starts
                // without these parameters.
                DataAccessService.ClearParameters();
            }

            // Reached only after this attempt executed successfully.
            workflowCycleApprover.SetIdentifier(identifier);
        }

        #endregion

        #region Update
        
        internal virtual void Update(WorkflowCycleApprover workflowCycleApprover)
        {
            // Same single-retry arrangement as Insert.
            Update(workflowCycleApprover, true);
        }

        /// <summary>
        /// Updates the supplied object into the database.
        /// </summary>        
        /// <param name="workflowCycleApprover">The workflow cycle approver object to be saved.</param>
        private void Update(WorkflowCycleApprover workflowCycleApprover, bool reTryOnSqlException)
        {
            ValidateEntity(workflowCycleApprover, "workflowCycleApprover");
            ValidateLoadSpan(workflowCycleApprover.LoadSpan, "workflowCycleApprover.LoadSpan");

            // If IsBaseDirty is false, no statement is built and the database is not contacted.
            if (!workflowCycleApprover.LoadSpan.IsBaseDirty)
                return;

            // Each dirty part appends "[COLUMN] = @Param,". With only Status dirty, the result is
            // "UPDATE WORKFLOW_CYCLE_APPROVERS SET [STATUS] = @Status WHERE ID = @identifier".
            StringBuilder sqlStatement = new StringBuilder("UPDATE WORKFLOW_CYCLE_APPROVERS SET ");

            try
            {
                if (workflowCycleApprover.LoadSpan.Status.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@Status", DataDefinitionsBase.StatusColumn, (int)workflowCycleApprover.Status);
                    // Status is written as its integer enum value, matching Insert.
                    sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Status, " = @Status,");
                }

                if (workflowCycleApprover.LoadSpan.WorkflowApprovalCycle.State == LoadSpanState.Dirty)
                {
                    // Handles the scenario where we are passed a new
                    // but non-null or a null non-new object reference.
                    if (workflowCycleApprover.WorkflowApprovalCycle == null ||
                        workflowCycleApprover.WorkflowApprovalCycle.IsNew)
                    {
                        // Unset or unsaved references clear the foreign key to NULL rather than
                        // keeping the old value.
                        DataAccessService.AddParameter("@WorkflowApprovalCycleIdentifier", DataDefinitionsBase.WorkflowApprovalCycleIdentifierColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@WorkflowApprovalCycleIdentifier", DataDefinitionsBase.WorkflowApprovalCycleIdentifierColumn, workflowCycleApprover.WorkflowApprovalCycle.Identifier);
                    }
                    
                    sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.WorkflowApprovalCycleIdentifier, " = @WorkflowApprovalCycleIdentifier,");
                }

                if (workflowCycleApprover.LoadSpan.Customer.State == LoadSpanState.Dirty)
                {
                    // Handles the scenario where we are passed a new
                    // but non-null or a null non-new object reference.
                    if (workflowCycleApprover.Customer == null ||
                        workflowCycleApprover.Customer.IsNew)
                    {
                        // Same NULL rule for the customer reference.
                        DataAccessService.AddParameter("@CustomerIdentifier", DataDefinitionsBase.CustomerIdentifierColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@CustomerIdentifier", DataDefinitionsBase.CustomerIdentifierColumn, workflowCycleApprover.Customer.Identifier);
                    }
                    
                    sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.CustomerIdentifier, " = @CustomerIdentifier,");
                }

                if (workflowCycleApprover.LoadSpan.Rep.State == LoadSpanState.Dirty)
                {
                    // Handles the scenario where we are passed a new
                    // but non-null or a null non-new object reference.
                    if (workflowCycleApprover.Rep == null ||
                        workflowCycleApprover.Rep.IsNew)
                    {
                        // Same NULL rule for the representative reference.
                        DataAccessService.AddParameter("@RepIdentifier", DataDefinitionsBase.RepIdentifierColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@RepIdentifier", DataDefinitionsBase.RepIdentifierColumn, workflowCycleApprover.Rep.Identifier);
                    }
                    
                    sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.RepIdentifier, " = @RepIdentifier,");
                }
                
                // Remove the last char
                sqlStatement.Remove(sqlStatement.Length -1,1);

                // Appended only after the trailing comma from the last SET pair has been removed.
                sqlStatement.Append(" WHERE ID = @identifier");

                // The row is found by the entity's current Identifier. Parameters are matched by
                // name, so adding this one last does not affect the SET values.
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, workflowCycleApprover.Identifier);
                
                DataAccessService.Execute(CommandType.Text, sqlStatement.ToString());
            }
            catch (SqlException ex)
            {
                if (reTryOnSqlException && ex.Number == 1205)
                {
                    LoggingManager.Publish(
                        string.Format(
                        "A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}",
                        Environment.NewLine, ExceptionManager.BuildMessage(ex)),
                        LogEntryLevel.Warning);

                    // Clears the failed attempt's parameters, because the nested Update re-adds
                    // all of them.
                    DataAccessService.ClearParameters();

                    // There is no return after this call, but nothing follows the catch except the
                    // finally block, which clears parameters again.
                    Update(workflowCycleApprover, false);
                }
                else
                    throw;
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }
        #endregion
        #region Load       
        
        /// <summary>
        /// Loads a <see cref="WorkflowCycleApprover"/> object from the database using the Identifier provided.
        /// </summary>
        /// <param name="workflowCycleApprover">The workflow cycle approver.</param>
        /// <returns></returns>
        protected WorkflowCycleApprover Load(WorkflowCycleApproverBase workflowCycleApprover)
        {
            // Loads by the entity's own Identifier. The @identifier parameter is added here,
            // outside the retrying overload, so it stays on DataAccessService through that
            // overload's retry. It is cleared only after the whole load, retry included, has
            // finished.
            ValidateEntity(workflowCycleApprover, "workflowCycleApprover");

            EntityQuery query = new EntityQuery();
            // Produces "WORKFLOW_CYCLE_APPROVERS.ID = @identifier" as the query's WHERE condition.
            query.CustomWhereCondition = 
                string.Format(
                "{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            try
            {
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, workflowCycleApprover.Identifier);

                return Load(workflowCycleApprover, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        protected WorkflowCycleApprover Load(WorkflowCycleApproverBase workflowCycleApprover, EntityQuery entityQuery)
        {
            // Starts the retrying load with its single retry still allowed.
            return Load(workflowCycleApprover, entityQuery, true);
        }

        /// <summary>
        /// Loads a <see cref="WorkflowCycleApprover" /> entity from the database using the provided EntityQuery.
        /// </summary>
        /// <param name="workflowCycleApprover">The workflow cycle approver.</param>
        /// <param name="entityQuery">The entity query.</param>
        /// <returns></returns>
        private WorkflowCycleApprover Load(WorkflowCycleApproverBase workflowCycleApprover, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            // The entity must already carry the load span that decides which columns are selected.
            ValidateEntity(workflowCycleApprover, "workflowCycleApprover");

            IDataReader reader = null;

            try
            {                
                // The two-argument GetReader always uses a 30 second timeout, whatever SqlTimeout
                // the query carries.
                reader = GetReader(workflowCycleApprover.LoadSpan, entityQuery);
                
                // Only the first row is read, and the passed-in entity is filled from it. With no
                // row, the method throws EntryNotFoundException and adds the identifier to
                // AdditionalInformation.
                if (reader != null && reader.Read())
                {
                    // The cast requires the object to be a WorkflowCycleApprover at run time; any
                    // other WorkflowCycleApproverBase raises InvalidCastException.
                    return LoadFromReader((WorkflowCycleApprover)workflowCycleApprover, reader);
                }
                else
                {
                    EntryNotFoundException entryNotFoundException =
                        new EntryNotFoundException("No entry was found for the supplied Identifier.");

                    entryNotFoundException.AdditionalInformation.Add(
                        "Identifier", workflowCycleApprover.Identifier.ToString());

                    throw entryNotFoundException;
                }
            }
            catch (SqlException ex)
            {
                if (reTryOnSqlException && ex.Number == 1205)
                {
                    LoggingManager.Publish(
                        string.Format(
                        "A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
                        Environment.NewLine, ExceptionManager.BuildMessage(ex)),
                        LogEntryLevel.Warning);

                    // Closes the failed attempt's reader before retrying; the retry opens its own
                    // reader.
                    if (reader != null)
                        reader.Close();

                    return Load(workflowCycleApprover, entityQuery, false);
                }
                else
                    throw;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }

        protected WorkflowCycleApprover Load(WorkflowCycleApproverLoadSpan loadSpan, EntityQuery entityQuery)
        {
            // Starts the retrying load with its single retry still allowed.
            return Load(loadSpan, entityQuery, true);
        }

        /// <summary>
        /// Loads a <see cref="WorkflowCycleApprover" /> entity from the database using the provided EntityQuery.
        /// </summary>
        /// <param name="loadSpan">What level of depth to load...</param>
        /// <param name="entityQuery">The entity query.</param>
        /// <see cref="Fenvolia.cSupport.Entities.LoadSpans.LoadSpan" />
        /// <returns></returns>
        private WorkflowCycleApprover Load(WorkflowCycleApproverLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            // Unlike the entity overload, this one builds the entity from the row itself. It
            // returns null, rather than throwing, when nothing matches.
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;

            try
            {
                reader = GetReader(loadSpan, entityQuery);

                if (reader != null && reader.Read())
                {
                    // The ID is read from the row, defaulting to 0 when it has no value. Only the
                    // first row is used even if the query matches several.
                    WorkflowCycleApprover workflowCycleApprover = new WorkflowCycleApprover(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);

                    return LoadFromReader(workflowCycleApprover, reader);
                }
                else
                {
                    return null;
                }
            }
            catch (SqlException ex)
            {
                if (reTryOnSqlException && ex.Number == 1205)
                {
                    LoggingManager.Publish(
                        string.Format(
                        "A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
                        Environment.NewLine, ExceptionManager.BuildMessage(ex)),
                        LogEntryLevel.Warning);

                    if (reader != null)
                        reader.Close();

                    // The retry rebuilds the SQL from the same span and query, and any parameters
                    // added by the caller are still in place.
                    return Load(loadSpan, entityQuery, false);
                }
                else
                    throw;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }
        #endregion
        #region Collection

        /// <summary>
        /// Provides the means to execute custom queries that return WorkflowCycleApprover objects.
        /// </summary>
        /// <param name="loadSpan">What level of depth to load...</param>
        /// <param name="entityQuery">The entity query.</param>
        protected virtual WorkflowCycleApproverCollection LoadCollection(WorkflowCycleApproverLoadSpan loadSpan, EntityQuery entityQuery)
        {
            // Uses the query's SqlTimeout, or 30 seconds when no query is given.
            if (entityQuery != null)
                return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
            else
                return LoadCollection(loadSpan, entityQuery, 30);
        }

        /// <summary>
        /// Provides the means to execute custom queries that return WorkflowCycleApprover objects.
        /// </summary>
        /// <param name="loadSpan">What level of depth to load...</param>
        /// <param name="entityQuery">The entity query.</param>
        /// <param name="commandTimeout">The command timeout.</param>
        protected virtual WorkflowCycleApproverCollection LoadCollection(
            WorkflowCycleApproverLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            // Starts the collection load with its single retry still allowed.
            return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
        }

        /// <summary>
        /// Provides the means to execute custom queries that return WorkflowCycleApprover objects.
        /// </summary>
        /// <param name="loadSpan">What level of depth to load...</param>
        /// <param name="entityQuery">The entity query.</param>        
        /// <param name="commandTimeout">The command timeout.</param>
        private WorkflowCycleApproverCollection LoadCollection(
            WorkflowCycleApproverLoadSpan loadSpan, EntityQuery entityQuery, 
            int commandTimeout, bool reTryOnSqlException)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;

            // The collection is created up front, so a result with no rows returns an empty
            // collection, never null.
            WorkflowCycleApproverCollection workflowCycleApprovers =
                new WorkflowCycleApproverCollection();
            
            try
            {
                reader = GetReader(loadSpan, entityQuery, commandTimeout);
                
                if (reader != null && reader.Read())
                {
                    // IsLoading is set only when at least one row exists. It stays true for the
                    // whole loop and is reset afterwards.
                    workflowCycleApprovers.IsLoading = true;
                
                    WorkflowCycleApprover workflowCycleApprover = null;
                
                    do
                    {
                        // Each row becomes a new entity constructed with the loadSpan argument and
                        // that row's ID (0 when missing), then filled by LoadFromReader.
                        workflowCycleApprover = new WorkflowCycleApprover(
                            DataAccessHelper.GetValueFromReader(reader, "ID", 0),
                            loadSpan);

                        workflowCycleApprovers.Add(LoadFromReader(workflowCycleApprover, reader));
                    }
                    while (reader.Read());

                    workflowCycleApprovers.IsLoading = false;
                }

                return workflowCycleApprovers;
            }
            catch (SqlException ex)
            {
                if (reTryOnSqlException && ex.Number == 1205)
                {
                    LoggingManager.Publish(
                        string.Format(
                        "A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
                        Environment.NewLine, ExceptionManager.BuildMessage(ex)),
                        LogEntryLevel.Warning);

                    if (reader != null)
                        reader.Close();

                    // The retry starts from a fresh collection, so rows added before the failure
                    // are not carried into the result.
                    return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
                }
                else
                    throw;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }

        /// <summary>
        /// Gets a count of results for the supplied entityQuery.
        /// </summary>
        /// <param name="entityQuery">The entity query.</param>
        internal int GetCollectionCount(EntityQuery entityQuery)
        {
            // Uses the query's SqlTimeout, or 30 seconds when no query is given.
            if (entityQuery != null)
                return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
            else
                return GetCollectionCount(entityQuery, 30);
        }

        /// <summary>
        /// Gets a count of results for the supplied entityQuery.
        /// </summary>
        /// <param name="entityQuery">The entity query.</param>
        /// <param name="commandTimeout">The command timeout.</param>
        internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
        {
            // Starts the count with its single retry still allowed.
            return GetCollectionCount(entityQuery, commandTimeout, true);
        }

        /// <summary>
        /// Gets a count of results for the supplied entityQuery.
        /// </summary>
        /// <param name="entityQuery">The entity query.</param>
        /// <param name="commandTimeout">The command timeout.</param>
        private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
            StringBuilder sqlStatement = new StringBuilder();
            
            // Produces "SELECT COUNT(WORKFLOW_CYCLE_APPROVERS.ID) FROM WORKFLOW_CYCLE_APPROVERS",
            // followed by any join and where text. Sorting and paging settings on the query have
            // no effect on the count.
            sqlStatement.AppendFormat(
                "SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            if (entityQuery != null)
            {
                // Joins are appended before the WHERE text, as SQL requires. EntityQuery calls
                // back into DataDefinitionsBase through the delegates to build and resolve them.
                sqlStatement.Append(entityQuery.GetJoinStatement(
                    new EntityQuery.AddJoinsForPropertyNameDelegate(
                        DataDefinitionsBase.AddJoinsForPropertyName)));

                sqlStatement.Append(
                    entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(
                        DataDefinitionsBase.ResolvePropertyName)));
            }

            try
            {
                // ExecuteScalar's result is cast to int. No reader is opened here, so the retry
                // path has nothing to close.
                return (int)DataAccessService.ExecuteScalar(CommandType.Text, sqlStatement.ToString(), commandTimeout);
            }
            catch (SqlException ex)
            {
                if (reTryOnSqlException && ex.Number == 1205)
                {
                    LoggingManager.Publish(
                        string.Format(
                        "A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
                        Environment.NewLine, ExceptionManager.BuildMessage(ex)),
                        LogEntryLevel.Warning);

                    return GetCollectionCount(entityQuery, commandTimeout, false);
                }
                else
                    throw;
            }
        }
        #endregion
        #region Reader
        protected IDataReader GetReader(WorkflowCycleApproverLoadSpan loadSpan, EntityQuery entityQuery)
        {
            // Fixed 30 second timeout; the query's SqlTimeout is not consulted on this path.
            return GetReader(loadSpan, entityQuery, 30);
        }

        /// <summary>
        /// Gets a IDataReader with values from the database for the object.
        /// </summary>
        /// <param name="loadSpan">What level of depth to load...</param>
        /// <param name="entityQuery">The entity query.</param>
        /// <param name="commandTimeout">The command timeout.</param>
        /// <see cref="Fenvolia.cSupport.Entities.LoadSpans.LoadSpan"/>
        protected IDataReader GetReader(WorkflowCycleApproverLoadSpan loadSpan, EntityQuery entityQuery,
            int commandTimeout)
        {
            // Builds the SQL from the span and query, then executes it with the given timeout.
            ValidateLoadSpan(loadSpan, "loadSpan");
            
            IDataReader reader = null;
            string sqlStatement = GetSelectStatement(loadSpan, entityQuery);

            // The reader comes back open. The caller must close it, which the Load and
            // LoadCollection methods do in their finally blocks.
            DataAccessService.Execute(CommandType.Text, sqlStatement, out reader, commandTimeout);
         
            return reader;
        }

        #endregion
        #region LoadFromReader

        /// <summary>
        /// Loads the provided <see cref="WorkflowCycleApprover"/> object with the values provided by the IDataReader.
        /// </summary>
        /// <param name="workflowCycleApprover">The workflow cycle approver.</param>
        /// <param name="reader">A populated IDataReader with the correct values for the entity.</param>
        protected WorkflowCycleApprover LoadFromReader(WorkflowCycleApprover workflowCycleApprover, IDataReader reader)
        {
            ValidateEntity(workflowCycleApprover, "workflowCycleApprover");

            // When LoadProperties is false, the entity is returned unchanged, with only the ID and
            // span it was constructed with.
            if (workflowCycleApprover.LoadSpan.LoadProperties)
            {
                // The loading status is set here and reset after every column has been assigned.
                workflowCycleApprover.SetLoadingStatus(true);

                // A part is assigned only when its span says to load it and it is not dirty, so
                // unsaved local values are not overwritten. GetColumnsToSelect uses the same
                // conditions to decide whether the column is selected, so the two must stay in
                // step.
                if (workflowCycleApprover.LoadSpan.Status.Load && 
                    workflowCycleApprover.LoadSpan.Status.State != LoadSpanState.Dirty)
                {
                    // A missing value reads as -1 before it is cast to ApprovalStatus.
                    workflowCycleApprover.Status = (ApprovalStatus)DataAccessHelper.GetValueFromReader(reader, "STATUS", -1);
                }

                // Shared by the three foreign key blocks; each block reassigns it before using it.
                int foreignKey = 0;

                if (workflowCycleApprover.LoadSpan.WorkflowApprovalCycle.Load 
                    && workflowCycleApprover.LoadSpan.WorkflowApprovalCycle.State != LoadSpanState.Dirty)
                {
                    foreignKey = DataAccessHelper.GetValueFromReader(reader, "ID_WORKFLOW_CYCLE", 0);

                    // A positive key that differs from the current reference replaces it with a
                    // new object carrying only that key. An equal key keeps the existing object
                    // and anything already loaded into it. Zero or less, including a NULL column
                    // read with default 0, installs a new empty object. For example, with the
                    // current cycle at 7, a row value of 9 creates WorkflowApprovalCycle(9), while
                    // 7 leaves it as is.
                    if (foreignKey > 0)
                    {
                        if (foreignKey != workflowCycleApprover.WorkflowApprovalCycle.Identifier)
                        {
                            workflowCycleApprover.WorkflowApprovalCycle = new WorkflowApprovalCycle(foreignKey);
                        }
                    }
                    else
                    {
                        workflowCycleApprover.WorkflowApprovalCycle = new WorkflowApprovalCycle();
                    }
                }

                if (workflowCycleApprover.LoadSpan.Customer.Load 
                    && workflowCycleApprover.LoadSpan.Customer.State != LoadSpanState.Dirty)
                {
                    // Same rules for the customer: a new Customer(key) on change, the existing one
                    // on match, an empty one for 0.
                    foreignKey = DataAccessHelper.GetValueFromReader(reader, "ID_CUSTOMER", 0);

                    if (foreignKey > 0)
                    {
                        if (foreignKey != workflowCycleApprover.Customer.Identifier)
                        {
                            workflowCycleApprover.Customer = new Customer(foreignKey);
                        }
                    }
                    else
                    {
                        workflowCycleApprover.Customer = new Customer();
                    }
                }

                if (workflowCycleApprover.LoadSpan.Rep.Load 
                    && workflowCycleApprover.LoadSpan.Rep.State != LoadSpanState.Dirty)
                {
                    // Same rules for the representative.
                    foreignKey = DataAccessHelper.GetValueFromReader(reader, "ID_REP", 0);

                    if (foreignKey > 0)
                    {
                        if (foreignKey != workflowCycleApprover.Rep.Identifier)
                        {
                            workflowCycleApprover.Rep = new SupportRepresentative(foreignKey);
                        }
                    }
                    else
                    {
                        workflowCycleApprover.Rep = new SupportRepresentative();
                    }
                }

                // Reset only after all four parts have been handled.
                workflowCycleApprover.SetLoadingStatus(false);
            }

            return workflowCycleApprover;
        }

        #endregion
        #region GetSelectStatement

        /// <summary>
        /// Without paging, the result is "SELECT {columns} FROM WORKFLOW_CYCLE_APPROVERS " followed
        /// by any joins, the where text and an optional ORDER BY.
        /// </summary>
        protected string GetSelectStatement(WorkflowCycleApproverLoadSpan loadSpan, EntityQuery entityQuery)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            StringBuilder sqlStatement = new StringBuilder(
                "SELECT ");

            string columnsToSelect = GetColumnsToSelect(loadSpan);
            sqlStatement.Append(columnsToSelect);

            // When paging, a ROW_NUMBER column is added, ordered by the resolved sort expression
            // or, if there is none, by the ID column.
            if (entityQuery != null && entityQuery.EnablePaging)
            {
                sqlStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");
                
                if (string.IsNullOrEmpty(entityQuery.SortExpression))
                    sqlStatement.Append(string.Format("{0}.{1}", 
                        DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
                else
                    sqlStatement.Append(entityQuery.GetResolvedSortExpression(
                        new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
                    
                sqlStatement.Append(") as RowNum");
            }

            sqlStatement.AppendFormat(
                " FROM {0} ", DataDefinitionsBase.Table);

            // Join text comes before the where text; both are resolved through DataDefinitionsBase
            // delegates.
            if (entityQuery != null)
            {
                sqlStatement.Append(entityQuery.GetJoinStatement(
                    new EntityQuery.AddJoinsForPropertyNameDelegate(
                        DataDefinitionsBase.AddJoinsForPropertyName)));

                sqlStatement.Append(
                    entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(
                        DataDefinitionsBase.ResolvePropertyName)));
            }

            // ORDER BY is added only without paging. When paging, the order already sits inside
            // ROW_NUMBER and the outer query orders by RowNum.
            if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
                sqlStatement.AppendFormat(
                    " ORDER BY {0}",entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(
                        DataDefinitionsBase.ResolvePropertyName)));

            if (entityQuery != null && entityQuery.EnablePaging)
            {
                // Wraps the whole statement as a derived table aliased with the table name, so the
                // T-qualified column list still resolves in the outer SELECT.
                sqlStatement.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
                // StartRowIndex is zero-based while RowNum starts at 1. With StartRowIndex 20 and
                // MaximumRows 10, the filter becomes "RowNum BETWEEN 21 AND 30".
                sqlStatement.AppendFormat(
                    ") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table,
                    (entityQuery.StartRowIndex + 1).ToString(),
                    (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
            }            

            return sqlStatement.ToString();
        }        
        #endregion
        #region GetColumnsToSelect

        protected string GetColumnsToSelect(WorkflowCycleApproverLoadSpan loadSpan)
        {    
            StringBuilder columnsToSelect = new StringBuilder();

            // ID is always selected and always first, because the Load and LoadCollection methods
            // read "ID" to construct entities.
            columnsToSelect.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            // Each condition mirrors the one in LoadFromReader. A dirty or unloaded part gets no
            // column, and the reader is not asked for one.
            if (loadSpan.Status.Load && loadSpan.Status.State != LoadSpanState.Dirty)
            {
                columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Status);
            }

            if (loadSpan.WorkflowApprovalCycle.Load && loadSpan.WorkflowApprovalCycle.State != LoadSpanState.Dirty)
            {
                columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WorkflowApprovalCycleIdentifier);
            }

            if (loadSpan.Customer.Load && loadSpan.Customer.State != LoadSpanState.Dirty)
            {
                columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CustomerIdentifier);
            }

            if (loadSpan.Rep.Load && loadSpan.Rep.State != LoadSpanState.Dirty)
            {
                columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.RepIdentifier);
            }

            // Example: with only Status loaded and clean, the result is
            // "WORKFLOW_CYCLE_APPROVERS.ID, WORKFLOW_CYCLE_APPROVERS.[STATUS]".
            return columnsToSelect.ToString();
        }
        #endregion
    }
}
