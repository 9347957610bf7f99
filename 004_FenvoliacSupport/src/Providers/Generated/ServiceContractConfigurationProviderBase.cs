/*
 * Reads and writes service contract configuration rows in the CONFIG_SERVICE_CONTRACT table,
 * building all SQL as text with named parameters. Reads go from Get or Fill through Load to
 * GetReader, then GetSelectStatement and GetColumnsToSelect, and end in LoadFromReader; the load
 * span decides which columns are selected and which entity properties are filled. Insert and
 * Update write only the properties whose load span state is Dirty. Parameters pile up on the
 * shared DataAccessService between AddParameter and Execute, so each command path clears them in a
 * finally block. Every command retries itself once when SQL Server reports error 1205, the error
 * it raises for a deadlock victim.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;
using System.Collections.Generic;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Generated;


namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// Abstract provider for ServiceContractConfiguration entities. Get, Fill, Insert, Update and
	/// two LoadCollection overloads are virtual, so a subclass can wrap them. The protected and
	/// private helpers underneath hold the SQL building, the reader handling and the single-retry
	/// logic.
	/// </summary>
	internal abstract class ServiceContractConfigurationProviderBase : ProviderBase
	{
		#region Data Definitions
        /// <summary>
        /// Holds the column-name constants, the matching ColumnInfo descriptors used when adding
        /// parameters, and the two callbacks that EntityQuery receives for turning property paths
        /// into qualified column names and JOIN clauses.
        /// </summary>
        internal class DataDefinitionsBase
        {
            #region Identifier
            /// <summary>
            /// Table is also the default alias in ResolvePropertyName and AddJoinsForPropertyName,
            /// and it names the derived table in the paged query. Because of that, qualified names
            /// such as CONFIG_SERVICE_CONTRACT.ID work both inside and outside the paging wrapper.
            /// </summary>
            public const string Table = "CONFIG_SERVICE_CONTRACT";
            public const string Identifier = "ID";

            public const string UseCustomFields = "USE_CUSTOM_FIELDS";

            public const string CustomFieldsTabName = "CUSTOM_FIELD_TAB_NAME";

            public const string AllowCourtesyTickets = "ALLOW_COURTESY_TICKETS";

            public const string UseWithIncidents = "USE_WITH_INCIDENTS";

            public const string UseWithChanges = "USE_WITH_CHANGES";

            public const string WhoToNotifyOnInitialSave = "NOTIFY_ON_INITIAL_SAVE";

            public const string WhoToNotifyOnDurationChange = "NOTIFY_ON_DURATION_CHANGE";

            public const string WhoToNotifyOnContractDecremented = "NOTIFY_ON_CONTRACT_DECREMENTED";

            public const string WhoToNotifyOnStatusChange = "NOTIFY_ON_STATUS_CHANGE";

            public const string WhoToNotifyOnAutomatedReminder = "NOTIFY_ON_AUTOMATED_REMINDER";

            public const string DefaultCreateStatusIdentifier = "ID_DEFAULT_CREATE_STATUS";

            public const string DefaultEndStatusIdentifier = "ID_DEFAULT_END_STATUS";

            /// <summary>
            /// Each ColumnInfo repeats its column name as a literal instead of using the constant
            /// above, so a renamed column has to be changed in both places.
            /// </summary>
            public static readonly ColumnInfo IdentifierColumn = new ColumnInfo ("ID", ParameterType.Int32);

            public static readonly ColumnInfo UseCustomFieldsColumn = new ColumnInfo("USE_CUSTOM_FIELDS", ParameterType.Boolean, 1);

            public static readonly ColumnInfo CustomFieldsTabNameColumn = new ColumnInfo("CUSTOM_FIELD_TAB_NAME", ParameterType.AnsiString, 50);

            public static readonly ColumnInfo AllowCourtesyTicketsColumn = new ColumnInfo("ALLOW_COURTESY_TICKETS", ParameterType.Boolean, 1);

            public static readonly ColumnInfo UseWithIncidentsColumn = new ColumnInfo("USE_WITH_INCIDENTS", ParameterType.Boolean, 1);

            public static readonly ColumnInfo UseWithChangesColumn = new ColumnInfo("USE_WITH_CHANGES", ParameterType.Boolean, 1);

            /// <summary>
            /// The five notify columns are stored as Int32. The entity exposes them as
            /// IncidentNotificationRecipient, so Insert and Update cast to int and LoadFromReader
            /// casts back.
            /// </summary>
            public static readonly ColumnInfo WhoToNotifyOnInitialSaveColumn = new ColumnInfo("NOTIFY_ON_INITIAL_SAVE", ParameterType.Int32);

            public static readonly ColumnInfo WhoToNotifyOnDurationChangeColumn = new ColumnInfo("NOTIFY_ON_DURATION_CHANGE", ParameterType.Int32);

            public static readonly ColumnInfo WhoToNotifyOnContractDecrementedColumn = new ColumnInfo("NOTIFY_ON_CONTRACT_DECREMENTED", ParameterType.Int32);

            public static readonly ColumnInfo WhoToNotifyOnStatusChangeColumn = new ColumnInfo("NOTIFY_ON_STATUS_CHANGE", ParameterType.Int32);

            public static readonly ColumnInfo WhoToNotifyOnAutomatedReminderColumn = new ColumnInfo("NOTIFY_ON_AUTOMATED_REMINDER", ParameterType.Int32);

            /// <summary>
            /// These two columns store only the Identifier of a ServiceContractStatus. Insert and
            /// Update write NULL for a status that is null or still new, and LoadFromReader
            /// rebuilds a status object from the stored number.
            /// </summary>
            public static readonly ColumnInfo DefaultCreateStatusIdentifierColumn = new ColumnInfo("ID_DEFAULT_CREATE_STATUS", ParameterType.Int32);

            public static readonly ColumnInfo DefaultEndStatusIdentifierColumn = new ColumnInfo("ID_DEFAULT_END_STATUS", ParameterType.Int32);
            #endregion

            #region ResolvePropertyName
            /// <summary>
            /// Turns a property path from a sort or where expression into a qualified column
            /// reference. For example, "UseWithIncidents DESC" with no alias becomes
            /// "CONFIG_SERVICE_CONTRACT.USE_WITH_INCIDENTS DESC". The two status properties are
            /// handed to the status provider under the same alias that AddJoinsForPropertyName
            /// gives their JOIN, so the two methods must keep their alias formats identical.
            /// </summary>
            public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
            {
                string resolvedPropertyName;

                // A null or empty alias falls back to the table name, which is the alias used in
                // the FROM clause of GetSelectStatement and GetCollectionCount.
                if (String.IsNullOrEmpty(tableAlias))
                {
                    tableAlias = Table;
                }

                resolvedPropertyName = tableAlias + ".";

                // For "DefaultCreateStatus.X", the prefix is stripped and X is resolved by the
                // status provider against the alias
                // SERVICE_CONTRACT_STATUSES__ID_DEFAULT_CREATE_STATUS. String.Replace removes
                // every occurrence of the prefix, not only the leading one.
                if (valueContainingPropertyName.StartsWith("DefaultCreateStatus."))
                {
                    valueContainingPropertyName = valueContainingPropertyName.Replace("DefaultCreateStatus.", String.Empty);

                    return ServiceContractStatusProviderBase.DataDefinitionsBase
                            .ResolvePropertyName(valueContainingPropertyName, $"{"SERVICE_CONTRACT_STATUSES"}__{DefaultCreateStatusIdentifier}");
                }
                
                else if (valueContainingPropertyName.StartsWith("DefaultEndStatus."))
                {
                    // Works like the create-status branch, but uses the alias
                    // SERVICE_CONTRACT_STATUSES__ID_DEFAULT_END_STATUS, which matches the second
                    // JOIN built in AddJoinsForPropertyName.
                    valueContainingPropertyName = valueContainingPropertyName.Replace("DefaultEndStatus.", String.Empty);

                    return ServiceContractStatusProviderBase.DataDefinitionsBase
                            .ResolvePropertyName(valueContainingPropertyName, $"{"SERVICE_CONTRACT_STATUSES"}__{DefaultEndStatusIdentifier}");
                }
                
                else if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
                {
                    // The test accepts the exact name or the name followed by a space, so a
                    // trailing sort direction or operator passes through. For example, "Identifier
                    // ASC" becomes "CONFIG_SERVICE_CONTRACT.ID ASC". Replace swaps every
                    // occurrence of the name in the string.
                    return valueContainingPropertyName.Replace("Identifier", resolvedPropertyName + Identifier);
                }

                else if (valueContainingPropertyName.Equals("UseCustomFields") || valueContainingPropertyName.StartsWith("UseCustomFields "))
                {
                    // Names are checked in a fixed order with exact-or-space matching. Because of
                    // this, a name that starts another name, such as "UseWith" against
                    // "UseWithChanges", cannot capture the wrong branch.
                    return valueContainingPropertyName.Replace("UseCustomFields", resolvedPropertyName + UseCustomFields);
                }

                else if (valueContainingPropertyName.Equals("CustomFieldsTabName") || valueContainingPropertyName.StartsWith("CustomFieldsTabName "))
                {
                    return valueContainingPropertyName.Replace("CustomFieldsTabName", resolvedPropertyName + CustomFieldsTabName);
                }

                else if (valueContainingPropertyName.Equals("AllowCourtesyTickets") || valueContainingPropertyName.StartsWith("AllowCourtesyTickets "))
                {
                    return valueContainingPropertyName.Replace("AllowCourtesyTickets", resolvedPropertyName + AllowCourtesyTickets);
                }

                else if (valueContainingPropertyName.Equals("UseWithIncidents") || valueContainingPropertyName.StartsWith("UseWithIncidents "))
                {
                    return valueContainingPropertyName.Replace("UseWithIncidents", resolvedPropertyName + UseWithIncidents);
                }

                else if (valueContainingPropertyName.Equals("UseWithChanges") || valueContainingPropertyName.StartsWith("UseWithChanges "))
                {
                    return valueContainingPropertyName.Replace("UseWithChanges", resolvedPropertyName + UseWithChanges);
                }

                else if (valueContainingPropertyName.Equals("WhoToNotifyOnInitialSave") || valueContainingPropertyName.StartsWith("WhoToNotifyOnInitialSave "))
                {
                    return valueContainingPropertyName.Replace("WhoToNotifyOnInitialSave", resolvedPropertyName + WhoToNotifyOnInitialSave);
                }

                else if (valueContainingPropertyName.Equals("WhoToNotifyOnDurationChange") || valueContainingPropertyName.StartsWith("WhoToNotifyOnDurationChange "))
                {
                    return valueContainingPropertyName.Replace("WhoToNotifyOnDurationChange", resolvedPropertyName + WhoToNotifyOnDurationChange);
                }

                else if (valueContainingPropertyName.Equals("WhoToNotifyOnContractDecremented") || valueContainingPropertyName.StartsWith("WhoToNotifyOnContractDecremented "))
                {
                    return valueContainingPropertyName.Replace("WhoToNotifyOnContractDecremented", resolvedPropertyName + WhoToNotifyOnContractDecremented);
                }

                else if (valueContainingPropertyName.Equals("WhoToNotifyOnStatusChange") || valueContainingPropertyName.StartsWith("WhoToNotifyOnStatusChange "))
                {
                    return valueContainingPropertyName.Replace("WhoToNotifyOnStatusChange", resolvedPropertyName + WhoToNotifyOnStatusChange);
                }

                else if (valueContainingPropertyName.Equals("WhoToNotifyOnAutomatedReminder") || valueContainingPropertyName.StartsWith("WhoToNotifyOnAutomatedReminder "))
                {
                    return valueContainingPropertyName.Replace("WhoToNotifyOnAutomatedReminder", resolvedPropertyName + WhoToNotifyOnAutomatedReminder);
                }

                else
                {
                    // Any other input ends here, including a bare "DefaultCreateStatus" with no
                    // dot and raw column names such as "ID". The exception message quotes the
                    // input as it was received.
                    throw new NotSupportedException(String.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
                }
            }

            /// <summary>
            /// Adds the JOIN each nested status path needs, at most once per alias. Top-level
            /// property names add nothing. For "DefaultEndStatus.X" with innerJoin false and no
            /// alias, the list gains " LEFT OUTER JOIN SERVICE_CONTRACT_STATUSES AS
            /// SERVICE_CONTRACT_STATUSES__ID_DEFAULT_END_STATUS ON
            /// CONFIG_SERVICE_CONTRACT.ID_DEFAULT_END_STATUS =
            /// SERVICE_CONTRACT_STATUSES__ID_DEFAULT_END_STATUS.ID".
            /// </summary>
            public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<String> joins, bool innerJoin, string tableAlias)
            {
                string joinTableAlias;

                if (String.IsNullOrEmpty(tableAlias))
                {
                    tableAlias = Table;
                }

                if (valueContainingPropertyName.StartsWith("DefaultCreateStatus."))
                {
                     // The alias joins the status table name to the foreign-key column name with a
                     // double underscore. This keeps it distinct from the end-status alias when
                     // both joins hit the same table.
                     joinTableAlias = $"{"SERVICE_CONTRACT_STATUSES"}__{DefaultCreateStatusIdentifier}";

                    // Duplicate check by substring. If any join already in the list mentions this
                    // alias, nothing is added, so repeated use of the same path in a query gives
                    // one JOIN.
                    if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
                    {
                        joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
                            innerJoin ? "INNER" : "LEFT OUTER",
                            "SERVICE_CONTRACT_STATUSES",
                            joinTableAlias,
                            tableAlias,
                            DefaultCreateStatusIdentifier,
                            Identifier));
                    }
                }
                // This check is a separate if rather than an else-if. It still cannot
                // double-match, because one string cannot start with both prefixes.
                if (valueContainingPropertyName.StartsWith("DefaultEndStatus."))
                {
                     joinTableAlias = $"{"SERVICE_CONTRACT_STATUSES"}__{DefaultEndStatusIdentifier}";

                    if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
                    {
                        joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
                            innerJoin ? "INNER" : "LEFT OUTER",
                            "SERVICE_CONTRACT_STATUSES",
                            joinTableAlias,
                            tableAlias,
                            DefaultEndStatusIdentifier,
                            Identifier));
                    }
                }
            }
            #endregion
        }
        #endregion

        #region Get Methods
        /// <summary>
        /// Validates the identifier and load span, builds an entity shell that carries only the
        /// identifier and span, and lets Load fill it from the database. If no row matches, Load
        /// throws EntryNotFoundException.
        /// </summary>
        internal virtual ServiceContractConfiguration Get(int identifier, ServiceContractConfigurationLoadSpan loadSpan)
        {
            #region Preconditions
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");
            #endregion

            // The shell's load span controls which columns the SELECT fetches and which properties
            // LoadFromReader assigns.
            ServiceContractConfiguration serviceContractConfiguration = new ServiceContractConfiguration(identifier, loadSpan);
            return Load(serviceContractConfiguration);
        }

        /// <summary>
        /// Loads into an entity the caller already holds and fills it in place, so the return value
        /// of Load is not needed. Load casts the argument to ServiceContractConfiguration, so a
        /// different subclass of the base type throws InvalidCastException.
        /// </summary>
        internal virtual void Fill(ServiceContractConfigurationBase serviceContractConfiguration)
        {
            Load(serviceContractConfiguration);
        }
        #endregion

        #region Insert Methods
        /// <summary>
        /// Public entry point; retrying on a deadlock is enabled for the first attempt.
        /// </summary>
        internal virtual void Insert(ServiceContractConfiguration serviceContractConfiguration)
		{
			Insert(serviceContractConfiguration, true);
        }

        /// <summary>
        /// Builds one INSERT batch from the dirty properties, adds a statement that captures the
        /// new identity, executes it and stores the generated identifier on the entity. When
        /// reTryOnSqlException is true, one failure with error 1205 leads to a second attempt with
        /// retry turned off. A second failure is rethrown.
        /// </summary>
        private void Insert(ServiceContractConfiguration serviceContractConfiguration, bool reTryOnSqlException)
        {
            #region Preconditions
            ValidateEntity(serviceContractConfiguration, "serviceContractConfiguration", false);
            ValidateLoadSpan(serviceContractConfiguration.LoadSpan, "serviceContractConfiguration.LoadSpan");
            #endregion

            // Stays 0 unless the output parameter is read back after a successful Execute.
            int identifier = 0;

            try
            {
                StringBuilder insertedColumns = new StringBuilder("INSERT INTO " + DataDefinitionsBase.Table);

                // With no dirty properties the statement becomes "INSERT INTO
                // CONFIG_SERVICE_CONTRACT DEFAULT VALUES", so the row gets whatever defaults the
                // table defines.
                if (serviceContractConfiguration.LoadSpan.IsDirty)
                {
                    insertedColumns.Append(" (");

                    StringBuilder insertedValues = new StringBuilder(" VALUES (");

                    // Each dirty property adds three matching pieces in the same order: a
                    // parameter, a bracketed column name and a placeholder. Each piece ends with a
                    // comma, which is trimmed after the last block.
                    if (serviceContractConfiguration.LoadSpan.UseCustomFields.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@UseCustomFields", DataDefinitionsBase.UseCustomFieldsColumn, serviceContractConfiguration.UseCustomFields);

                        insertedColumns.AppendFormat("[{0}],", DataDefinitionsBase.UseCustomFields);

                        insertedValues.Append("@UseCustomFields,");
                    }

                    if (serviceContractConfiguration.LoadSpan.CustomFieldsTabName.State == LoadSpanState.Dirty)
                    {
                        // A null tab name is sent as DBNull.Value, so the column is written as SQL
                        // NULL.
                        if (serviceContractConfiguration.CustomFieldsTabName == null)
                        {
                            DataAccessService.AddParameter("@CustomFieldsTabName", DataDefinitionsBase.CustomFieldsTabNameColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@CustomFieldsTabName", DataDefinitionsBase.CustomFieldsTabNameColumn, serviceContractConfiguration.CustomFieldsTabName);
                        }

                        insertedColumns.AppendFormat("[{0}],", DataDefinitionsBase.CustomFieldsTabName);

                        insertedValues.Append("@CustomFieldsTabName,");
                    }

                    if (serviceContractConfiguration.LoadSpan.AllowCourtesyTickets.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@AllowCourtesyTickets", DataDefinitionsBase.AllowCourtesyTicketsColumn, serviceContractConfiguration.AllowCourtesyTickets);

                        insertedColumns.AppendFormat("[{0}],", DataDefinitionsBase.AllowCourtesyTickets);

                        insertedValues.Append("@AllowCourtesyTickets,");
                    }

                    if (serviceContractConfiguration.LoadSpan.UseWithIncidents.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@UseWithIncidents", DataDefinitionsBase.UseWithIncidentsColumn, serviceContractConfiguration.UseWithIncidents);

                        insertedColumns.AppendFormat("[{0}],", DataDefinitionsBase.UseWithIncidents);

                        insertedValues.Append("@UseWithIncidents,");
                    }

                    if (serviceContractConfiguration.LoadSpan.UseWithChanges.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@UseWithChanges", DataDefinitionsBase.UseWithChangesColumn, serviceContractConfiguration.UseWithChanges);

                        insertedColumns.AppendFormat("[{0}],", DataDefinitionsBase.UseWithChanges);

                        insertedValues.Append("@UseWithChanges,");
                    }

                    if (serviceContractConfiguration.LoadSpan.WhoToNotifyOnInitialSave.State == LoadSpanState.Dirty)
                    {
                        // The enum is sent as its underlying int, matching the Int32 type in
                        // WhoToNotifyOnInitialSaveColumn.
                        DataAccessService.AddParameter("@WhoToNotifyOnInitialSave", DataDefinitionsBase.WhoToNotifyOnInitialSaveColumn, (int)serviceContractConfiguration.WhoToNotifyOnInitialSave);

                        insertedColumns.AppendFormat("[{0}],", DataDefinitionsBase.WhoToNotifyOnInitialSave);

                        insertedValues.Append("@WhoToNotifyOnInitialSave,");
                    }

                    if (serviceContractConfiguration.LoadSpan.WhoToNotifyOnDurationChange.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@WhoToNotifyOnDurationChange", DataDefinitionsBase.WhoToNotifyOnDurationChangeColumn, (int)serviceContractConfiguration.WhoToNotifyOnDurationChange);

                        insertedColumns.AppendFormat("[{0}],", DataDefinitionsBase.WhoToNotifyOnDurationChange);

                        insertedValues.Append("@WhoToNotifyOnDurationChange,");
                    }

                    if (serviceContractConfiguration.LoadSpan.WhoToNotifyOnContractDecremented.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@WhoToNotifyOnContractDecremented", DataDefinitionsBase.WhoToNotifyOnContractDecrementedColumn, (int)serviceContractConfiguration.WhoToNotifyOnContractDecremented);

                        insertedColumns.AppendFormat("[{0}],", DataDefinitionsBase.WhoToNotifyOnContractDecremented);

                        insertedValues.Append("@WhoToNotifyOnContractDecremented,");
                    }

                    if (serviceContractConfiguration.LoadSpan.WhoToNotifyOnStatusChange.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@WhoToNotifyOnStatusChange", DataDefinitionsBase.WhoToNotifyOnStatusChangeColumn, (int)serviceContractConfiguration.WhoToNotifyOnStatusChange);

                        insertedColumns.AppendFormat("[{0}],", DataDefinitionsBase.WhoToNotifyOnStatusChange);

                        insertedValues.Append("@WhoToNotifyOnStatusChange,");
                    }

                    if (serviceContractConfiguration.LoadSpan.WhoToNotifyOnAutomatedReminder.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@WhoToNotifyOnAutomatedReminder", DataDefinitionsBase.WhoToNotifyOnAutomatedReminderColumn, (int)serviceContractConfiguration.WhoToNotifyOnAutomatedReminder);

                        insertedColumns.AppendFormat("[{0}],", DataDefinitionsBase.WhoToNotifyOnAutomatedReminder);

                        insertedValues.Append("@WhoToNotifyOnAutomatedReminder,");
                    }

                    if (serviceContractConfiguration.LoadSpan.DefaultCreateStatus.State == LoadSpanState.Dirty)
                    {
                        // A status that is null, or whose IsNew flag is set, is written as NULL
                        // rather than its Identifier. For example, a status that has been created
                        // but not yet saved leaves ID_DEFAULT_CREATE_STATUS empty.
                        if (serviceContractConfiguration.DefaultCreateStatus == null || serviceContractConfiguration.DefaultCreateStatus.IsNew)
                        {
                            DataAccessService.AddParameter("@DefaultCreateStatusIdentifier", DataDefinitionsBase.DefaultCreateStatusIdentifierColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@DefaultCreateStatusIdentifier", DataDefinitionsBase.DefaultCreateStatusIdentifierColumn, serviceContractConfiguration.DefaultCreateStatus.Identifier);
                        }

                        insertedColumns.AppendFormat("[{0}],", DataDefinitionsBase.DefaultCreateStatusIdentifier);

                        insertedValues.Append("@DefaultCreateStatusIdentifier,");
                    }

                    if (serviceContractConfiguration.LoadSpan.DefaultEndStatus.State == LoadSpanState.Dirty)
                    {
                        // Same rule for the end status: only a status that is neither null nor new
                        // contributes its Identifier.
                        if (serviceContractConfiguration.DefaultEndStatus == null || serviceContractConfiguration.DefaultEndStatus.IsNew)
                        {
                            DataAccessService.AddParameter("@DefaultEndStatusIdentifier", DataDefinitionsBase.DefaultEndStatusIdentifierColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@DefaultEndStatusIdentifier", DataDefinitionsBase.DefaultEndStatusIdentifierColumn, serviceContractConfiguration.DefaultEndStatus.Identifier);
                        }

                        insertedColumns.AppendFormat("[{0}],", DataDefinitionsBase.DefaultEndStatusIdentifier);

                        insertedValues.Append("@DefaultEndStatusIdentifier,");
                    }

        

                    //Remove the extra ",".
                    insertedColumns.Remove(insertedColumns.Length - 1, 1);
                    // Both builders drop their trailing comma before being closed, so the column
                    // list and the value list stay the same length.
                    insertedValues.Remove(insertedValues.Length - 1, 1);
                    insertedValues.Append(")");
                    insertedColumns.Append(")");
                    // With UseCustomFields and AllowCourtesyTickets dirty, the text is now "INSERT
                    // INTO CONFIG_SERVICE_CONTRACT ([USE_CUSTOM_FIELDS],[ALLOW_COURTESY_TICKETS])
                    // VALUES (@UseCustomFields,@AllowCourtesyTickets)".
                    insertedColumns.Append(insertedValues.ToString());
                }
                else
                {
                    insertedColumns.Append(" DEFAULT VALUES");
                }

                // The output parameter is registered with its own overload (direction Output,
                // Int32, size 4) so the identity value can be read back after Execute.
                DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
                // SCOPE_IDENTITY returns the last identity value generated in the current scope.
                // Running it in the same batch as the INSERT ties the value to this row.
                insertedColumns.Append(" SET @identifier = SCOPE_IDENTITY()");

				DataAccessService.Execute(CommandType.Text, insertedColumns.ToString());

                // The value is read before the finally block clears the parameters; once they are
                // cleared it could not be read.
                DataAccessService.GetParameterValue("@identifier", out identifier);
            }
            catch (SqlException sqlException)
            {
                // Only error number 1205 with retry still allowed takes the retry path; any other
                // SqlException, or a second 1205, is rethrown unchanged.
                if (reTryOnSqlException && sqlException.Number == 1205)
                {
                    LoggingManager.Publish(
                        string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}",
                            Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Debug);

                    // Parameters from the failed attempt are cleared first, because the recursive
                    // call adds the same parameter names again.
                    DataAccessService.ClearParameters();
                    Insert(serviceContractConfiguration, false);
                    // Returning here skips the SetIdentifier below, which would otherwise
                    // overwrite the identifier set by the successful inner call with 0.
                    return;
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                // Runs on success, failure and retry alike, so the shared DataAccessService never
                // carries this command's parameters into the next one.
                DataAccessService.ClearParameters();
            }

            // Reached only after a successful first attempt; the retry path returns earlier.
            serviceContractConfiguration.SetIdentifier(identifier);
        }
        #endregion

		#region Update Methods
		/// <summary>
		/// Public entry point; retrying on a deadlock is enabled for the first attempt.
		/// </summary>
		internal virtual void Update(ServiceContractConfiguration serviceContractConfiguration)
		{
			Update(serviceContractConfiguration, true);
        }

        /// <summary>
        /// Writes only the dirty properties of an existing row, matched by Identifier. It uses the
        /// same retry-once rule on error 1205 as Insert.
        /// </summary>
        private void Update(ServiceContractConfiguration serviceContractConfiguration, bool reTryOnSqlException)
        {
            #region Preconditions
            ValidateEntity(serviceContractConfiguration, "serviceContractConfiguration");
            ValidateLoadSpan(serviceContractConfiguration.LoadSpan, "serviceContractConfiguration.LoadSpan");
            #endregion
        
            // If the base load span is not dirty then just return since there is nothing to update.
            if (!serviceContractConfiguration.LoadSpan.IsBaseDirty) return;

            // Each dirty block below appends "[COLUMN] = @Name," to the SET clause and adds the
            // matching parameter.
            StringBuilder updateStatement = new StringBuilder("UPDATE " + DataDefinitionsBase.Table + " SET ");

            try
            {
                if (serviceContractConfiguration.LoadSpan.UseCustomFields.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@UseCustomFields", DataDefinitionsBase.UseCustomFieldsColumn, serviceContractConfiguration.UseCustomFields);

                    updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.UseCustomFields, " = @UseCustomFields,");
                }

                if (serviceContractConfiguration.LoadSpan.CustomFieldsTabName.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@CustomFieldsTabName", DataDefinitionsBase.CustomFieldsTabNameColumn, serviceContractConfiguration.CustomFieldsTabName);

                    updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.CustomFieldsTabName, " = @CustomFieldsTabName,");
                }

                if (serviceContractConfiguration.LoadSpan.AllowCourtesyTickets.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@AllowCourtesyTickets", DataDefinitionsBase.AllowCourtesyTicketsColumn, serviceContractConfiguration.AllowCourtesyTickets);

                    updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.AllowCourtesyTickets, " = @AllowCourtesyTickets,");
                }

                if (serviceContractConfiguration.LoadSpan.UseWithIncidents.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@UseWithIncidents", DataDefinitionsBase.UseWithIncidentsColumn, serviceContractConfiguration.UseWithIncidents);

                    updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.UseWithIncidents, " = @UseWithIncidents,");
                }

                if (serviceContractConfiguration.LoadSpan.UseWithChanges.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@UseWithChanges", DataDefinitionsBase.UseWithChangesColumn, serviceContractConfiguration.UseWithChanges);

                    updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.UseWithChanges, " = @UseWithChanges,");
                }

                if (serviceContractConfiguration.LoadSpan.WhoToNotifyOnInitialSave.State == LoadSpanState.Dirty)
                {
                    // The enum is sent as its underlying int, as in Insert.
                    DataAccessService.AddParameter("@WhoToNotifyOnInitialSave", DataDefinitionsBase.WhoToNotifyOnInitialSaveColumn, (int)serviceContractConfiguration.WhoToNotifyOnInitialSave);

                    updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.WhoToNotifyOnInitialSave, " = @WhoToNotifyOnInitialSave,");
                }

                if (serviceContractConfiguration.LoadSpan.WhoToNotifyOnDurationChange.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@WhoToNotifyOnDurationChange", DataDefinitionsBase.WhoToNotifyOnDurationChangeColumn, (int)serviceContractConfiguration.WhoToNotifyOnDurationChange);

                    updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.WhoToNotifyOnDurationChange, " = @WhoToNotifyOnDurationChange,");
                }

                if (serviceContractConfiguration.LoadSpan.WhoToNotifyOnContractDecremented.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@WhoToNotifyOnContractDecremented", DataDefinitionsBase.WhoToNotifyOnContractDecrementedColumn, (int)serviceContractConfiguration.WhoToNotifyOnContractDecremented);

                    updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.WhoToNotifyOnContractDecremented, " = @WhoToNotifyOnContractDecremented,");
                }

                if (serviceContractConfiguration.LoadSpan.WhoToNotifyOnStatusChange.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@WhoToNotifyOnStatusChange", DataDefinitionsBase.WhoToNotifyOnStatusChangeColumn, (int)serviceContractConfiguration.WhoToNotifyOnStatusChange);

                    updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.WhoToNotifyOnStatusChange, " = @WhoToNotifyOnStatusChange,");
                }

                if (serviceContractConfiguration.LoadSpan.WhoToNotifyOnAutomatedReminder.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@WhoToNotifyOnAutomatedReminder", DataDefinitionsBase.WhoToNotifyOnAutomatedReminderColumn, (int)serviceContractConfiguration.WhoToNotifyOnAutomatedReminder);

                    updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.WhoToNotifyOnAutomatedReminder, " = @WhoToNotifyOnAutomatedReminder,");
                }

                if (serviceContractConfiguration.LoadSpan.DefaultCreateStatus.State == LoadSpanState.Dirty)
                {
                    // A null or new status becomes a NULL foreign key, the same rule as in Insert.
                    // This lets an update clear the link by setting the property to null.
                    if (serviceContractConfiguration.DefaultCreateStatus == null || serviceContractConfiguration.DefaultCreateStatus.IsNew)
                    {
                        DataAccessService.AddParameter("@DefaultCreateStatusIdentifier", DataDefinitionsBase.DefaultCreateStatusIdentifierColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@DefaultCreateStatusIdentifier", DataDefinitionsBase.DefaultCreateStatusIdentifierColumn, serviceContractConfiguration.DefaultCreateStatus.Identifier);
                    }

                    updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.DefaultCreateStatusIdentifier, " = @DefaultCreateStatusIdentifier,");
                }

                if (serviceContractConfiguration.LoadSpan.DefaultEndStatus.State == LoadSpanState.Dirty)
                {
                    if (serviceContractConfiguration.DefaultEndStatus == null || serviceContractConfiguration.DefaultEndStatus.IsNew)
                    {
                        DataAccessService.AddParameter("@DefaultEndStatusIdentifier", DataDefinitionsBase.DefaultEndStatusIdentifierColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@DefaultEndStatusIdentifier", DataDefinitionsBase.DefaultEndStatusIdentifierColumn, serviceContractConfiguration.DefaultEndStatus.Identifier);
                    }

                    updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.DefaultEndStatusIdentifier, " = @DefaultEndStatusIdentifier,");
                }

    

                // Remove trailing commas.
                updateStatement.Remove(updateStatement.Length - 1, 1);

                // Append where clause
                updateStatement.Append(" WHERE ID = @identifier");

                // The identifier parameter is added last. With only UseWithChanges dirty, the
                // command is "UPDATE CONFIG_SERVICE_CONTRACT SET [USE_WITH_CHANGES] =
                // @UseWithChanges WHERE ID = @identifier".
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, serviceContractConfiguration.Identifier);

                DataAccessService.Execute(CommandType.Text, updateStatement.ToString());
            }
            catch (SqlException sqlException)
            {
                if (reTryOnSqlException && sqlException.Number == 1205)
                {
                    LoggingManager.Publish(
                        string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}",
                            Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Debug);

                    // Cleared before the retry so the recursive call can add the same parameter
                    // names again.
                    DataAccessService.ClearParameters();
                    // No return is needed after the retry, because nothing follows the try block
                    // except the finally that clears parameters again.
                    Update(serviceContractConfiguration, false);
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                // Clears parameters on every path, including after a rethrow.
                DataAccessService.ClearParameters();
            }
		}
        #endregion

		#region Load
		protected ServiceContractConfiguration Load(ServiceContractConfigurationBase serviceContractConfiguration)
		{
			#region Preconditions
			ValidateEntity(serviceContractConfiguration, "serviceContractConfiguration");
            #endregion
            
			EntityQuery entityQuery = new EntityQuery();
			// Produces "CONFIG_SERVICE_CONTRACT.ID = @identifier". It is qualified with the table
			// name so it stays unambiguous if status joins are added.
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			
			try
			{
				// The parameter is added before the reader is opened and stays set during any
				// retry inside the inner Load. That inner Load does not clear parameters, so
				// @identifier is still present on the second attempt.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, serviceContractConfiguration.Identifier);
                return Load(serviceContractConfiguration, entityQuery);
			}
			finally
			{
				// Clearing here, after the inner Load returns or throws, is what keeps @identifier
				// out of later commands.
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Entry point with retrying enabled; callers supply any parameters their query needs.
		/// </summary>
		protected ServiceContractConfiguration Load(ServiceContractConfigurationBase serviceContractConfiguration, EntityQuery entityQuery)
		{
			return Load(serviceContractConfiguration, entityQuery, true);
		}

		/// <summary>
		/// Runs the select for the entity's load span and fills the entity from the first row. If
		/// there are no rows, it throws EntryNotFoundException carrying the Identifier.
		/// </summary>
		private ServiceContractConfiguration Load(ServiceContractConfigurationBase serviceContractConfiguration, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			#region Preconditions
			ValidateEntity(serviceContractConfiguration, "serviceContractConfiguration");
            #endregion

			IDataReader reader = null;
			
			try
			{
				// This overload of GetReader always uses a timeout of 30 and ignores
				// entityQuery.SqlTimeout.
				reader = GetReader(serviceContractConfiguration.LoadSpan, entityQuery);
				
				// Only the first row is used; any further rows are left unread and discarded when
				// the reader is closed.
				if (reader != null && reader.Read())
				{
					// The cast requires the argument to be a ServiceContractConfiguration at
					// runtime.
					return LoadFromReader((ServiceContractConfiguration)serviceContractConfiguration, reader);
				}
				else
				{
					// The not-found exception is not a SqlException, so it bypasses the retry
					// logic and goes straight to the caller.
					EntryNotFoundException exception = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					exception.AdditionalInformation.Add("Identifier", serviceContractConfiguration.Identifier.ToString());
					throw exception;
				}
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(
						string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
							Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Debug);

					// The first reader is closed before the retry opens a new one. The finally
					// block of this frame then closes the same reader again, since the variable
					// still points to it.
					if (reader != null) reader.Close();
					return Load(serviceContractConfiguration, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Closes the reader whether the row was loaded, missing or an exception is thrown.
				if (reader != null) reader.Close();
			}
		}

		/// <summary>
		/// Entry point for loading by query alone, with retrying enabled.
		/// </summary>
		protected ServiceContractConfiguration Load(ServiceContractConfigurationLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Like the entity overload, but it creates the entity from the first row's ID and returns
		/// null instead of throwing when nothing matches.
		/// </summary>
		private ServiceContractConfiguration Load(ServiceContractConfigurationLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			#region Preconditions
			ValidateLoadSpan(loadSpan, "loadSpan");
            #endregion

			IDataReader reader = null;

			try
			{
				reader = GetReader(loadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					// The ID is read with 0 as the default argument, and the caller's loadSpan
					// instance is attached to the new entity.
					ServiceContractConfiguration serviceContractConfiguration = new ServiceContractConfiguration(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);

					return LoadFromReader(serviceContractConfiguration, reader);
				}
				else
				{
					return null;
				}
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(
						string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
							Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Debug);

					if (reader != null) reader.Close();
					return Load(loadSpan, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (reader != null) reader.Close();
			}
		}
		#endregion

		#region LoadCollection
		/// <summary>
		/// Uses the query's SqlTimeout when a query is given and 30 otherwise. A null query selects
		/// every row without joins, filter or sort.
		/// </summary>
		protected virtual ServiceContractConfigurationCollection LoadCollection(ServiceContractConfigurationLoadSpan loadSpan, EntityQuery entityQuery)
		{
			if (entityQuery != null)
            {
                return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
            }
            else
            {
                return LoadCollection(loadSpan, entityQuery, 30);
            }
		}

		/// <summary>
		/// Entry point with an explicit timeout; retrying is enabled.
		/// </summary>
		protected virtual ServiceContractConfigurationCollection LoadCollection(ServiceContractConfigurationLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Reads every row into a new collection and retries once on error 1205. An empty result
		/// returns an empty collection, never null.
		/// </summary>
		private ServiceContractConfigurationCollection LoadCollection(ServiceContractConfigurationLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			#region Preconditions
			ValidateLoadSpan(loadSpan, "loadSpan");
            #endregion

			IDataReader reader = null;
			ServiceContractConfigurationCollection serviceContractConfigurationCollection = new ServiceContractConfigurationCollection();

			try
			{
                reader = GetReader(loadSpan, entityQuery, commandTimeout);

				if (reader != null && reader.Read())
				{
					// IsLoading is true only while the rows are being added and is reset after the
					// last row.
					serviceContractConfigurationCollection.IsLoading = true;

					ServiceContractConfiguration serviceContractConfiguration = null;

					do
					{
                        // Every entity in the collection gets the same loadSpan object, not a
                        // copy. A change to that span through one entity is therefore seen by all
                        // of them.
                        serviceContractConfiguration = new ServiceContractConfiguration(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);

						// LoadFromReader fills the entity from the current row before it is added,
						// so the collection only ever holds populated entities.
						serviceContractConfigurationCollection.Add(LoadFromReader(serviceContractConfiguration, reader));
					}
					while (reader.Read());

					serviceContractConfigurationCollection.IsLoading = false;
				}

				return serviceContractConfigurationCollection;
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(
						string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
							Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Debug);

						// The partly filled collection from the failed attempt is dropped. The
						// retry builds a new one from scratch.
						if (reader != null) reader.Close();
						return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
                if (reader != null) reader.Close();
			}
		}

		/// <summary>
		/// Counts matching rows with the query's SqlTimeout when a query is given, otherwise with
		/// 30.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			if (entityQuery != null)
            {
                return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
            }
            else
            {
                return GetCollectionCount(entityQuery, 30);
            }
		}

		/// <summary>
		/// Entry point with an explicit timeout; retrying is enabled.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}

		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder selectStatement = new StringBuilder();
			// Starts "SELECT COUNT(CONFIG_SERVICE_CONTRACT.ID) FROM CONFIG_SERVICE_CONTRACT". It
			// uses the same joins and WHERE clause as GetSelectStatement, so the count matches an
			// unpaged load of the same query.
			selectStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			
			if (entityQuery != null)
			{
				#region Joins
				// The join callback is passed so that where-clause paths into the status tables
				// get their JOINs before the WHERE clause refers to their aliases.
				selectStatement.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				#endregion

				#region Where
				selectStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
				#endregion
			}

			try
			{
				// The scalar result is cast straight to int; COUNT returns an int value in SQL
				// Server.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, selectStatement.ToString(), commandTimeout);
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(
						string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
							Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Debug);

					// The retry reuses the same statement text, and any parameters the caller
					// added stay in place because none are cleared here.
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}
		#endregion

		#region GetReader
		/// <summary>
		/// Uses a fixed command timeout of 30.
		/// </summary>
		protected IDataReader GetReader(ServiceContractConfigurationLoadSpan loadSpan, EntityQuery entityQuery)
        {
            return GetReader(loadSpan, entityQuery, 30);
        }

		/// <summary>
		/// Builds the select for the load span and query and opens a reader. The caller owns the
		/// returned reader and must close it; every Load and LoadCollection path does this in a
		/// finally block.
		/// </summary>
		protected IDataReader GetReader(ServiceContractConfigurationLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			#region Preconditions
			ValidateLoadSpan(loadSpan, "loadSpan");
            #endregion
            
			IDataReader reader = null;
			string selectStatement = GetSelectStatement(loadSpan, entityQuery);

			DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);
			return reader;
		}
		#endregion

		#region LoadFromReader
		/// <summary>
		/// Copies the current reader row into the entity for each property whose load span entry
		/// has Load set and is not Dirty. Dirty properties keep their unsaved values. These
		/// conditions match GetColumnsToSelect exactly, so only columns present in the SELECT are
		/// read; changing one side without the other would read a column that was never selected.
		/// </summary>
		protected ServiceContractConfiguration LoadFromReader(ServiceContractConfiguration serviceContractConfiguration, IDataReader reader)
		{
			#region Preconditions
			ValidateEntity(serviceContractConfiguration, "serviceContractConfiguration");
            #endregion

            // When LoadProperties is false, the entity is returned with its properties untouched.
            if (serviceContractConfiguration.LoadSpan.LoadProperties)
            {
                // SetLoadingStatus(true) here and SetLoadingStatus(false) at the end bracket every
                // property assignment in this block.
                serviceContractConfiguration.SetLoadingStatus(true);

                if (serviceContractConfiguration.LoadSpan.UseCustomFields.Load && serviceContractConfiguration.LoadSpan.UseCustomFields.State != LoadSpanState.Dirty)
                {
                    serviceContractConfiguration.UseCustomFields = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.UseCustomFields, false);
                }

                if (serviceContractConfiguration.LoadSpan.CustomFieldsTabName.Load && serviceContractConfiguration.LoadSpan.CustomFieldsTabName.State != LoadSpanState.Dirty)
                {
                    // The empty string passed as the default argument goes to GetValueFromReader
                    // along with the column name.
                    serviceContractConfiguration.CustomFieldsTabName = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CustomFieldsTabName, string.Empty);
                }

                if (serviceContractConfiguration.LoadSpan.AllowCourtesyTickets.Load && serviceContractConfiguration.LoadSpan.AllowCourtesyTickets.State != LoadSpanState.Dirty)
                {
                    serviceContractConfiguration.AllowCourtesyTickets = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AllowCourtesyTickets, false);
                }

                if (serviceContractConfiguration.LoadSpan.UseWithIncidents.Load && serviceContractConfiguration.LoadSpan.UseWithIncidents.State != LoadSpanState.Dirty)
                {
                    serviceContractConfiguration.UseWithIncidents = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.UseWithIncidents, false);
                }

                if (serviceContractConfiguration.LoadSpan.UseWithChanges.Load && serviceContractConfiguration.LoadSpan.UseWithChanges.State != LoadSpanState.Dirty)
                {
                    serviceContractConfiguration.UseWithChanges = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.UseWithChanges, false);
                }

                if (serviceContractConfiguration.LoadSpan.WhoToNotifyOnInitialSave.Load && serviceContractConfiguration.LoadSpan.WhoToNotifyOnInitialSave.State != LoadSpanState.Dirty)
                {
                    // The stored int is cast back to IncidentNotificationRecipient, with 0 as the
                    // default argument.
                    serviceContractConfiguration.WhoToNotifyOnInitialSave = (IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.WhoToNotifyOnInitialSave, 0);
                }

                if (serviceContractConfiguration.LoadSpan.WhoToNotifyOnDurationChange.Load && serviceContractConfiguration.LoadSpan.WhoToNotifyOnDurationChange.State != LoadSpanState.Dirty)
                {
                    serviceContractConfiguration.WhoToNotifyOnDurationChange = (IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.WhoToNotifyOnDurationChange, 0);
                }

                if (serviceContractConfiguration.LoadSpan.WhoToNotifyOnContractDecremented.Load && serviceContractConfiguration.LoadSpan.WhoToNotifyOnContractDecremented.State != LoadSpanState.Dirty)
                {
                    serviceContractConfiguration.WhoToNotifyOnContractDecremented = (IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.WhoToNotifyOnContractDecremented, 0);
                }

                if (serviceContractConfiguration.LoadSpan.WhoToNotifyOnStatusChange.Load && serviceContractConfiguration.LoadSpan.WhoToNotifyOnStatusChange.State != LoadSpanState.Dirty)
                {
                    serviceContractConfiguration.WhoToNotifyOnStatusChange = (IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.WhoToNotifyOnStatusChange, 0);
                }

                if (serviceContractConfiguration.LoadSpan.WhoToNotifyOnAutomatedReminder.Load && serviceContractConfiguration.LoadSpan.WhoToNotifyOnAutomatedReminder.State != LoadSpanState.Dirty)
                {
                    serviceContractConfiguration.WhoToNotifyOnAutomatedReminder = (IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.WhoToNotifyOnAutomatedReminder, 0);
                }

                // Shared by both status blocks. Each block overwrites it before reading it.
                int tryParseEntityIdentifier = 0;
                if (serviceContractConfiguration.LoadSpan.DefaultCreateStatus.Load && serviceContractConfiguration.LoadSpan.DefaultCreateStatus.State != LoadSpanState.Dirty)
                {
                    tryParseEntityIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.DefaultCreateStatusIdentifier, 0);

                    // A stored id above 0 that differs from the current status's Identifier
                    // replaces the status with a new ServiceContractStatus for that id. The same
                    // id keeps the existing object and whatever it already holds. For example, a
                    // current id of 4 and a stored 7 gives a new status 7; 4 and 4 changes
                    // nothing.
                    if (tryParseEntityIdentifier > 0)
                    {
                        // Reads Identifier from the current DefaultCreateStatus, so the entity is
                        // expected to hold a non-null status at this point.
                        if (tryParseEntityIdentifier != serviceContractConfiguration.DefaultCreateStatus.Identifier)
                        {
                            serviceContractConfiguration.DefaultCreateStatus = new ServiceContractStatus(tryParseEntityIdentifier);
                        }
                    }
                    else
                    {
                        // A stored value of 0 or less, which also covers the default argument 0,
                        // replaces the status with a parameterless ServiceContractStatus.
                        serviceContractConfiguration.DefaultCreateStatus = new ServiceContractStatus();
                    }
                }
    
                if (serviceContractConfiguration.LoadSpan.DefaultEndStatus.Load && serviceContractConfiguration.LoadSpan.DefaultEndStatus.State != LoadSpanState.Dirty)
                {
                    tryParseEntityIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.DefaultEndStatusIdentifier, 0);

                    // Same rule as the create status: ids above 0 replace the object only when the
                    // id changes, and anything else gives a parameterless status.
                    if (tryParseEntityIdentifier > 0)
                    {
                        if (tryParseEntityIdentifier != serviceContractConfiguration.DefaultEndStatus.Identifier)
                        {
                            serviceContractConfiguration.DefaultEndStatus = new ServiceContractStatus(tryParseEntityIdentifier);
                        }
                    }
                    else
                    {
                        serviceContractConfiguration.DefaultEndStatus = new ServiceContractStatus();
                    }
                }
    
                serviceContractConfiguration.SetLoadingStatus(false); 
            }

			return serviceContractConfiguration;
		}
		#endregion

		#region GetSelectStatement
		/// <summary>
		/// Builds the full SELECT: columns from the load span, FROM, joins and WHERE from the
		/// query, then either ORDER BY or, when paging, a ROW_NUMBER wrapper that keeps one page. A
		/// null query gives just the columns and FROM.
		/// </summary>
		protected string GetSelectStatement(ServiceContractConfigurationLoadSpan loadSpan, EntityQuery entityQuery)
		{
			#region Preconditions
			ValidateLoadSpan(loadSpan, "loadSpan");
			#endregion
			
			StringBuilder selectStatement = new StringBuilder("SELECT ");
      
			// The column list is kept in a variable because paging repeats it in the outer SELECT.
			string columnsToSelect = GetColumnsToSelect(loadSpan);
			selectStatement.Append(columnsToSelect);

            if (entityQuery != null && entityQuery.EnablePaging)
            {
                // When paging, the sort order goes into OVER(ORDER BY ...) so that row numbers
                // follow the requested order.
                selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");

                if (String.IsNullOrEmpty(entityQuery.SortExpression))
                {
                    // With no sort expression, paging numbers rows by ID so that page boundaries
                    // are stable.
                    selectStatement.Append(String.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
                }
                else
                {
                    selectStatement.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
                }

                selectStatement.Append(") as RowNum");
            }

			// The FROM clause uses the bare table name, which is also the default alias in
			// ResolvePropertyName and AddJoinsForPropertyName.
			selectStatement.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			if (entityQuery != null)
			{
				#region Joins
				// Joins are added before the WHERE clause so that filters on status paths can
				// refer to the joined aliases.
				selectStatement.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				#endregion
			
				#region Where
				selectStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
				#endregion
			}

            // ORDER BY is added only when not paging. When paging, the order is already applied
            // through RowNum.
            if (entityQuery != null && !String.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
            {
                selectStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
            }

            if (entityQuery != null && entityQuery.EnablePaging)
            {
                // Wraps the inner query as "SELECT <columns> FROM (<inner>) as
                // CONFIG_SERVICE_CONTRACT". Reusing the table name as the derived-table alias
                // keeps the qualified column names in <columns> valid in the outer SELECT.
                selectStatement.Insert(0, String.Format("SELECT {0} FROM (", columnsToSelect));
                // StartRowIndex is zero-based and the BETWEEN range is inclusive. For example,
                // StartRowIndex 20 with MaximumRows 10 gives "WHERE RowNum BETWEEN 21 AND 30 ORDER
                // BY RowNum".
                selectStatement.AppendFormat( ") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
            }

			return selectStatement.ToString();
		}
		#endregion
		
		#region GetColumnsToSelect
		/// <summary>
		/// Lists the qualified columns to fetch. ID always comes first, so every further column can
		/// start with ", " and the result is never empty.
		/// </summary>
		protected string GetColumnsToSelect(ServiceContractConfigurationLoadSpan loadSpan)
		{
			StringBuilder columnsToSelect = new StringBuilder();
			// ID is selected whatever the load span says, because Load and LoadCollection read it
			// to create each entity.
			columnsToSelect.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			// A column is selected only when its load span entry has Load set and is not Dirty,
			// the same test LoadFromReader uses before reading it.
			if (loadSpan.UseCustomFields.Load && loadSpan.UseCustomFields.State != LoadSpanState.Dirty)
			{
					columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.UseCustomFields);
			}

			if (loadSpan.CustomFieldsTabName.Load && loadSpan.CustomFieldsTabName.State != LoadSpanState.Dirty)
			{
					columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CustomFieldsTabName);
			}

			if (loadSpan.AllowCourtesyTickets.Load && loadSpan.AllowCourtesyTickets.State != LoadSpanState.Dirty)
			{
					columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AllowCourtesyTickets);
			}

			if (loadSpan.UseWithIncidents.Load && loadSpan.UseWithIncidents.State != LoadSpanState.Dirty)
			{
					columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.UseWithIncidents);
			}

			if (loadSpan.UseWithChanges.Load && loadSpan.UseWithChanges.State != LoadSpanState.Dirty)
			{
					columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.UseWithChanges);
			}

			if (loadSpan.WhoToNotifyOnInitialSave.Load && loadSpan.WhoToNotifyOnInitialSave.State != LoadSpanState.Dirty)
			{
					columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WhoToNotifyOnInitialSave);
			}

			if (loadSpan.WhoToNotifyOnDurationChange.Load && loadSpan.WhoToNotifyOnDurationChange.State != LoadSpanState.Dirty)
			{
					columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WhoToNotifyOnDurationChange);
			}

			if (loadSpan.WhoToNotifyOnContractDecremented.Load && loadSpan.WhoToNotifyOnContractDecremented.State != LoadSpanState.Dirty)
			{
					columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WhoToNotifyOnContractDecremented);
			}

			if (loadSpan.WhoToNotifyOnStatusChange.Load && loadSpan.WhoToNotifyOnStatusChange.State != LoadSpanState.Dirty)
			{
					columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WhoToNotifyOnStatusChange);
			}

			if (loadSpan.WhoToNotifyOnAutomatedReminder.Load && loadSpan.WhoToNotifyOnAutomatedReminder.State != LoadSpanState.Dirty)
			{
					columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WhoToNotifyOnAutomatedReminder);
			}

			// Only the foreign-key id is selected, not the status row. LoadFromReader creates a
			// ServiceContractStatus from this number without loading its other fields.
			if (loadSpan.DefaultCreateStatus.Load && loadSpan.DefaultCreateStatus.State != LoadSpanState.Dirty)
			{
					columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DefaultCreateStatusIdentifier);
			}

			if (loadSpan.DefaultEndStatus.Load && loadSpan.DefaultEndStatus.State != LoadSpanState.Dirty)
			{
					columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DefaultEndStatusIdentifier);
			}

			return columnsToSelect.ToString();
		}
		#endregion
	}
}
