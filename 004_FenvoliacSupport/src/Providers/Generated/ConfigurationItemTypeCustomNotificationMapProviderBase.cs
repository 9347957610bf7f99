/*
 * Reads and writes rows of the CONFIGURATION_ITEM_TYPE_CUSTOM_NOTIFICATION_MAP table by building
 * SQL text by hand. Each row links a configuration item type to a custom notification and carries
 * three integer-backed enum values. The nested DataDefinitionsBase holds the column names and
 * turns property paths into table-qualified columns and JOIN clauses, which EntityQuery calls back
 * into. Reads flow from Get, Fill and Load through GetReader, GetSelectStatement and
 * GetColumnsToSelect into LoadFromReader. Insert and Update write only the properties whose load
 * span state is Dirty. Every command adds its parameters to DataAccessService before it runs and
 * clears them in a finally block, and a SqlException with number 1205 is retried once.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;

namespace Fenvolia.cSupport.Providers.Generated
{
    /// <summary>
    /// Provides data access methods for the ConfigurationItemTypeCustomNotificationMap entity. 
    /// </summary>
    internal abstract class ConfigurationItemTypeCustomNotificationMapProviderBase : ProviderBase
    {
        /// <summary>
        /// Holds the column names and typed column descriptors for the table. Its two static
        /// methods are passed as callbacks to EntityQuery, which uses them to resolve property
        /// names in sort, where and join text.
        /// </summary>
        internal class DataDefinitionsBase
        {
            /// <summary>
            /// Used as the FROM target, as the default alias when no alias is given, and as the
            /// alias of the derived table in paged selects.
            /// </summary>
            public const string Table = "CONFIGURATION_ITEM_TYPE_CUSTOM_NOTIFICATION_MAP";
            public const string Identifier = "ID";
            public const string NotificationEvent = "EVENT_TYPE";
            public const string Recipients = "RECIPIENTS";
            public const string MaintenanceWarrantyRecipients = "MAINTENANCE_WARRANTY_RECIPIENTS";
            public const string ConfigurationItemTypeIdentifier = "ID_CONFIGURATION_ITEM_TYPE";
            public const string ConfigurationItemCustomNotificationIdentifier = "ID_CONFIGURATION_ITEM_CUSTOM_NOTIFICATION";


            /// <summary>
            /// Every descriptor is declared Int32, including the three enum-backed columns, whose
            /// values are cast to int before they are bound.
            /// </summary>
            public static readonly Fenvolia.Data.Access.ColumnInfo IdentifierColumn = new Fenvolia.Data.Access.ColumnInfo(Identifier, Fenvolia.Data.Access.ParameterType.Int32);
            public static readonly Fenvolia.Data.Access.ColumnInfo NotificationEventColumn = new Fenvolia.Data.Access.ColumnInfo(NotificationEvent, Fenvolia.Data.Access.ParameterType.Int32);
            public static readonly Fenvolia.Data.Access.ColumnInfo RecipientsColumn = new Fenvolia.Data.Access.ColumnInfo(Recipients, Fenvolia.Data.Access.ParameterType.Int32);
            public static readonly Fenvolia.Data.Access.ColumnInfo MaintenanceWarrantyRecipientsColumn = new Fenvolia.Data.Access.ColumnInfo(MaintenanceWarrantyRecipients, Fenvolia.Data.Access.ParameterType.Int32);

            public static readonly Fenvolia.Data.Access.ColumnInfo ConfigurationItemTypeIdentifierColumn = new Fenvolia.Data.Access.ColumnInfo(ConfigurationItemTypeIdentifier, Fenvolia.Data.Access.ParameterType.Int32);
            public static readonly Fenvolia.Data.Access.ColumnInfo ConfigurationItemCustomNotificationIdentifierColumn = new Fenvolia.Data.Access.ColumnInfo(ConfigurationItemCustomNotificationIdentifier, Fenvolia.Data.Access.ParameterType.Int32);






            /// <summary>
            /// This method resolves a provided value into the corrent column name based
            /// on the provided alias for the current table, or that supplied in the 
            /// <see cref="EntityQuery.SortExpression"/>. The value provided can also 
            /// trigger the extra tables that may be involved in a query. If the value supplied
            /// does not contain a supported property name, a <see cref="NotSupportedException"/> 
            /// is thrown.
            /// </summary>
            /// <remarks>
            /// The provided valueContainingPropertyName is usually the string portion of a <see cref="QueryField"/>, 
            /// or a <see cref="EntityQuery.SortExpression"/> supplied to a query. By specifying a custom
            /// tableAlias, one can return a resolved property that contains the custom table alias. This can be used
            /// for when complex statements are being constructed. This method can be used with
            /// the <see cref="EntityQuery.GetResolvedSortExpression"/> and <see cref="EntityQuery.GetResolvedWhereClause"/> methods
            /// to construct proper data queries.
            /// </remarks>
            /// <param name="valueContainingPropertyName">The string containing the potential property name to be resolved.</param>
            /// <param name="tableAlias">A table alias that is used when building more complex statements</param>
            /// <returns>A resolved string</returns>
            public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
            {
                // A null or empty alias falls back to the table name, so "Identifier" resolves to
                // "CONFIGURATION_ITEM_TYPE_CUSTOM_NOTIFICATION_MAP.ID".
                if (String.IsNullOrEmpty(tableAlias))
                {
                    tableAlias = Table;
                }

                // Prepended to a bare column name so the column stays unambiguous when joined
                // tables are in the statement.
                string prefix = tableAlias + ".";

                // determine whether or not this contains a property name. Resolve as needed.
                if (valueContainingPropertyName.StartsWith("ConfigurationItemType."))
                {
                    // Removes every occurrence of the prefix, not just the leading one, then hands
                    // the rest to the related provider. The alias passed is "<related
                    // Table>__ID_CONFIGURATION_ITEM_TYPE", the same alias AddJoinsForPropertyName
                    // gives the join, so the resolved column points at the joined table.
                    valueContainingPropertyName = valueContainingPropertyName.Replace("ConfigurationItemType.", String.Empty);
                    return ConfigurationItemTypeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", ConfigurationItemTypeProviderBase.DataDefinitionsBase.Table, ConfigurationItemTypeIdentifier));
                }
                else if (valueContainingPropertyName.StartsWith("ConfigurationItemCustomNotification."))
                {
                    // Same delegation as above for the custom notification path, using the alias
                    // "<related Table>__ID_CONFIGURATION_ITEM_CUSTOM_NOTIFICATION", which matches
                    // the join built for that path.
                    valueContainingPropertyName = valueContainingPropertyName.Replace("ConfigurationItemCustomNotification.", String.Empty);
                    return ConfigurationItemCustomNotificationProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", ConfigurationItemCustomNotificationProviderBase.DataDefinitionsBase.Table, ConfigurationItemCustomNotificationIdentifier));
                }
                else if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
                {
                    // The check accepts either the bare name or the name followed by a space, so a
                    // sort term keeps its suffix. For example, "Identifier DESC" with no alias
                    // becomes "CONFIGURATION_ITEM_TYPE_CUSTOM_NOTIFICATION_MAP.ID DESC". The two
                    // foreign key columns are not resolvable as plain names here, and any name not
                    // matched throws NotSupportedException.
                    return valueContainingPropertyName.Replace("Identifier", prefix + Identifier);
                }
                else if (valueContainingPropertyName.Equals("NotificationEvent") || valueContainingPropertyName.StartsWith("NotificationEvent "))
                {
                    // Only this property name is rewritten. Any text after the space is passed
                    // through unchanged.
                    return valueContainingPropertyName.Replace("NotificationEvent", prefix + NotificationEvent);
                }
                else if (valueContainingPropertyName.Equals("Recipients") || valueContainingPropertyName.StartsWith("Recipients "))
                {
                    // "MaintenanceWarrantyRecipients" neither equals "Recipients" nor starts with
                    // "Recipients ", so it does not land here and falls through to its own branch.
                    return valueContainingPropertyName.Replace("Recipients", prefix + Recipients);
                }
                else if (valueContainingPropertyName.Equals("MaintenanceWarrantyRecipients") || valueContainingPropertyName.StartsWith("MaintenanceWarrantyRecipients "))
                {
                    // For example, "MaintenanceWarrantyRecipients ASC" with alias "X" becomes
                    // "X.MAINTENANCE_WARRANTY_RECIPIENTS ASC".
                    return valueContainingPropertyName.Replace("MaintenanceWarrantyRecipients", prefix + MaintenanceWarrantyRecipients);
                }
                else
                    throw new NotSupportedException(String.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
            }


            /// <summary>
            /// This method allows for one to dynamically add the proper joins to the current query meeded for the
            /// the entity fields that are used. If the value supplied does not contain a
            /// property name, the joins will not be added and no additional query
            /// joins will be needed for the query.
            /// </summary>
            /// <param name="valueContainingPropertyName">The string containing the potential property name to be resolved.</param>
            /// <param name="joins">The current list of joins this should be added on to.</param>
            /// <param name="innerJoin">If true, inner join, outer left join otherwise.</param>
            /// <param name="tableAlias">A table alias that is used when building more complex statements</param>
            public static void AddJoinsForPropertyName(string valueContainingPropertyName, System.Collections.Generic.List<string> joins, bool innerJoin, string tableAlias)
            {
                // The same alias fallback as in ResolvePropertyName, so the ON clause references
                // this table by its own name.
                if (String.IsNullOrEmpty(tableAlias))
                {
                    tableAlias = Table;
                }


                // Values that start with neither related prefix add no join and leave the list
                // unchanged.
                if (valueContainingPropertyName.StartsWith("ConfigurationItemType."))
                {
                    string joinTableAlias = String.Format("{0}__{1}", ConfigurationItemTypeProviderBase.DataDefinitionsBase.Table, ConfigurationItemTypeIdentifier);
                    // A join is added only if no existing entry contains this alias, so repeated
                    // fields in one query produce a single join. On an empty list TrueForAll
                    // returns true, so the first field always adds its join. For example, with
                    // innerJoin false and no alias, the entry reads " LEFT OUTER JOIN <T> AS
                    // <T>__ID_CONFIGURATION_ITEM_TYPE ON
                    // CONFIGURATION_ITEM_TYPE_CUSTOM_NOTIFICATION_MAP.ID_CONFIGURATION_ITEM_TYPE =
                    // <T>__ID_CONFIGURATION_ITEM_TYPE.ID", where the right-hand column comes from
                    // this class's Identifier constant.
                    if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
                        joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", new object[] { innerJoin ? "INNER" : "LEFT OUTER", ConfigurationItemTypeProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, ConfigurationItemTypeIdentifier, Identifier }));

                    // The stripped path is passed on with the join alias, so deeper segments get
                    // their joins built off the joined table rather than off this one.
                    valueContainingPropertyName = valueContainingPropertyName.Replace("ConfigurationItemType.", String.Empty);
                    // resolve any dependencies recursively 
                    ConfigurationItemTypeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName,
                        joins,
                        innerJoin,
                        joinTableAlias);
                }
                // This is a separate if rather than an else if, so it is tested against the value
                // as it stands after the block above. Unlike that block, it makes no nested call
                // for deeper segments.
                if (valueContainingPropertyName.StartsWith("ConfigurationItemCustomNotification."))
                {
                    // The alias is built the same way as in ResolvePropertyName's notification
                    // branch, so the columns resolved there match this join.
                    string joinTableAlias = String.Format("{0}__{1}", ConfigurationItemCustomNotificationProviderBase.DataDefinitionsBase.Table, ConfigurationItemCustomNotificationIdentifier);
                    if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
                        joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", new object[] { innerJoin ? "INNER" : "LEFT OUTER", ConfigurationItemCustomNotificationProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, ConfigurationItemCustomNotificationIdentifier, Identifier }));

                }
            }

        }

        #region GetConfigurationItemTypeCustomNotificationMap methods.
        #region Overloads.
        /// <summary>
        /// Creates an entity that holds only the identifier and load span, then fills it from the
        /// database. The Load chain throws EntryNotFoundException when no row has this identifier.
        /// </summary>
        internal virtual ConfigurationItemTypeCustomNotificationMap Get(int identifier, ConfigurationItemTypeCustomNotificationMapLoadSpan loadSpan)
        {
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            // The shell carries the identifier that Load binds as @identifier, and the load span
            // that decides which columns are selected.
            ConfigurationItemTypeCustomNotificationMap emptyConfigurationItemTypeCustomNotificationMap = new ConfigurationItemTypeCustomNotificationMap(identifier, loadSpan);
            return Load(emptyConfigurationItemTypeCustomNotificationMap);
        }

        /// <summary>
        /// Reloads an existing entity in place using its own identifier and load span. The returned
        /// reference is discarded because it is the same object that was passed in.
        /// </summary>
        internal virtual void Fill(ConfigurationItemTypeCustomNotificationMapBase configurationItemTypeCustomNotificationMap)
        {
            Load(configurationItemTypeCustomNotificationMap);
        }
        #endregion

        #endregion

        #region InsertConfigurationItemTypeCustomNotificationMap methods.
        #region Overloads.
        /// <summary>
        /// Entry point that allows one retry on SqlException 1205.
        /// </summary>
        internal virtual void Insert(ConfigurationItemTypeCustomNotificationMap configurationItemTypeCustomNotificationMap)
        {
            Insert(configurationItemTypeCustomNotificationMap, true);
        }
        #endregion

        /// <summary>
        /// Builds one batch that inserts the dirty properties and reads back the new identity
        /// through an output parameter, then stores that identity on the entity.
        /// </summary>
        private void Insert(ConfigurationItemTypeCustomNotificationMap configurationItemTypeCustomNotificationMap, bool reTryOnSqlException)
        {
            ValidateEntity(configurationItemTypeCustomNotificationMap, "configurationItemTypeCustomNotificationMap", false);
            ValidateLoadSpan(configurationItemTypeCustomNotificationMap.LoadSpan, "configurationItemTypeCustomNotificationMap.LoadSpan");

            // Stays 0 unless the output parameter is read after a successful execute.
            int identifier = 0;

            try
            {
                // When the load span is not dirty, the statement becomes "INSERT INTO ... DEFAULT
                // VALUES".
                string insertStatement = "INSERT INTO CONFIGURATION_ITEM_TYPE_CUSTOM_NOTIFICATION_MAP";

                // if we don't use defaults for any properties that are dirty, we will
                // need to provide some context for the insert and override them accordingly.
                if (configurationItemTypeCustomNotificationMap.LoadSpan.IsDirty)
                {
                    // The column list and the VALUES list are built in parallel, so the nth column
                    // always pairs with the nth parameter. For example, with only Recipients dirty
                    // the result is "INSERT INTO CONFIGURATION_ITEM_TYPE_CUSTOM_NOTIFICATION_MAP
                    // ([RECIPIENTS]) VALUES (@Recipients)".
                    insertStatement += " (";
                    System.Text.StringBuilder values = new System.Text.StringBuilder(" VALUES (");

                // Properties that are not Dirty are left out, so the database default applies to
                // their columns.
                if (configurationItemTypeCustomNotificationMap.LoadSpan.NotificationEvent.State == LoadSpanState.Dirty)
                {
                    // The enum is cast to int to match the Int32 column descriptor.
                    DataAccessService.AddParameter("@NotificationEvent", DataDefinitionsBase.NotificationEventColumn, (int) configurationItemTypeCustomNotificationMap.NotificationEvent);
                    insertStatement += String.Format("[{0}],", "EVENT_TYPE");
                    values.Append("@NotificationEvent,");
                }
                if (configurationItemTypeCustomNotificationMap.LoadSpan.Recipients.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@Recipients", DataDefinitionsBase.RecipientsColumn, (int) configurationItemTypeCustomNotificationMap.Recipients);
                    insertStatement += String.Format("[{0}],", "RECIPIENTS");
                    values.Append("@Recipients,");
                }
                if (configurationItemTypeCustomNotificationMap.LoadSpan.MaintenanceWarrantyRecipients.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@MaintenanceWarrantyRecipients", DataDefinitionsBase.MaintenanceWarrantyRecipientsColumn, (int) configurationItemTypeCustomNotificationMap.MaintenanceWarrantyRecipients);
                    insertStatement += String.Format("[{0}],", "MAINTENANCE_WARRANTY_RECIPIENTS");
                    values.Append("@MaintenanceWarrantyRecipients,");
                }
                // The identifier is bound only when the related object exists and is not new.
                if (configurationItemTypeCustomNotificationMap.LoadSpan.ConfigurationItemType.State == LoadSpanState.Dirty)
                {
                    // A null related object, or one marked new, is written as DBNull, because
                    // neither gives a stored row to reference.
                    if (configurationItemTypeCustomNotificationMap.ConfigurationItemType == null || configurationItemTypeCustomNotificationMap.ConfigurationItemType.IsNew)
                    {
                        DataAccessService.AddParameter("@ConfigurationItemTypeIdentifier",DataDefinitionsBase.ConfigurationItemTypeIdentifierColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@ConfigurationItemTypeIdentifier", DataDefinitionsBase.ConfigurationItemTypeIdentifierColumn, configurationItemTypeCustomNotificationMap.ConfigurationItemType.Identifier);

                    }
                    // The column is added whenever the property is Dirty, even when the bound
                    // value is DBNull, so a dirty but cleared link writes NULL.
                    insertStatement += String.Format("[{0}],", "ID_CONFIGURATION_ITEM_TYPE");
                    values.Append("@ConfigurationItemTypeIdentifier,");
                }
                if (configurationItemTypeCustomNotificationMap.LoadSpan.ConfigurationItemCustomNotification.State == LoadSpanState.Dirty)
                {
                    // Same null-or-new rule as for the configuration item type above.
                    if (configurationItemTypeCustomNotificationMap.ConfigurationItemCustomNotification == null || configurationItemTypeCustomNotificationMap.ConfigurationItemCustomNotification.IsNew)
                    {
                        DataAccessService.AddParameter("@ConfigurationItemCustomNotificationIdentifier",DataDefinitionsBase.ConfigurationItemCustomNotificationIdentifierColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@ConfigurationItemCustomNotificationIdentifier", DataDefinitionsBase.ConfigurationItemCustomNotificationIdentifierColumn, configurationItemTypeCustomNotificationMap.ConfigurationItemCustomNotification.Identifier);

                    }
                    insertStatement += String.Format("[{0}],", "ID_CONFIGURATION_ITEM_CUSTOM_NOTIFICATION");
                    values.Append("@ConfigurationItemCustomNotificationIdentifier,");
                }


                    // remove the trailing comma from the SQL and values portion
                    insertStatement = insertStatement.Remove(insertStatement.Length - 1, 1);
                    // Drops the trailing comma that the last appended value left behind.
                    values = values.Remove(values.Length - 1, 1);
                    values.Append(")");

                    // add the SQL and values portions together
                    insertStatement += ")";
                    insertStatement += values.ToString();
                }
                else
                    insertStatement += " DEFAULT VALUES";

                // The output parameter is sized at 4 bytes, the width of Int32, and receives the
                // new identity.
                DataAccessService.AddParameter("@identifier", System.Data.ParameterDirection.Output, Fenvolia.Data.Access.ParameterType.Int32, 4);
                // Running SCOPE_IDENTITY in the same command batch returns the identity generated
                // by this INSERT, not one created in another scope.
                insertStatement += " SET @identifier = SCOPE_IDENTITY()";

                DataAccessService.Execute(System.Data.CommandType.Text, insertStatement);
                // Reads back the identity that the SET statement assigned to @identifier.
                DataAccessService.GetParameterValue("@identifier", out identifier);
            }
            catch (System.Data.SqlClient.SqlException sqlException)
            {
                // Only number 1205 with the retry flag still true is retried. Every other
                // SqlException, and a second failure, is rethrown.
                if (reTryOnSqlException && sqlException.Number == 1205)
                {
                    Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. "
                        + "The insert statment will be executed one more time.{0}{1}", Environment.NewLine, 
                        Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)), Fenvolia.LoggingManagement.LogEntryLevel.Warning);

                    // Clears the parameters already added, because the retry adds them again under
                    // the same names.
                    DataAccessService.ClearParameters();
                    // Passes false so this nested attempt cannot retry a second time.
                    Insert(configurationItemTypeCustomNotificationMap, false);
                    // Returns at once because the nested call has already set the identifier.
                    // Falling through would overwrite it with 0.
                    return;
                }
                else
                    throw;
            }
            finally
            {
                // Runs on success, on error and after a retry, so the next command starts with no
                // leftover parameters.
                DataAccessService.ClearParameters();
            }
            // Only reached when the first attempt succeeds, because the retry path returns early.
            configurationItemTypeCustomNotificationMap.SetIdentifier(identifier);
        }
        #endregion

        #region UpdateConfigurationItemTypeCustomNotificationMap methods.
        #region Overloads.
        /// <summary>
        /// Entry point that allows one retry on SqlException 1205.
        /// </summary>
        internal virtual void Update(ConfigurationItemTypeCustomNotificationMap configurationItemTypeCustomNotificationMap)
        {
            Update(configurationItemTypeCustomNotificationMap, true);
        }
        #endregion

        /// <summary>
        /// Builds an UPDATE that sets only the properties whose state is Dirty, keyed on the
        /// entity's identifier.
        /// </summary>
        private void Update(ConfigurationItemTypeCustomNotificationMap configurationItemTypeCustomNotificationMap, bool reTryOnSqlException)
        {
            ValidateEntity(configurationItemTypeCustomNotificationMap, "configurationItemTypeCustomNotificationMap");
            ValidateLoadSpan(configurationItemTypeCustomNotificationMap.LoadSpan, "configurationItemTypeCustomNotificationMap.LoadSpan");

            // don't attempt to update if the configurationItemTypeCustomNotificationMap isn't dirty.
            if (!((ConfigurationItemTypeCustomNotificationMapLoadSpanBase)configurationItemTypeCustomNotificationMap.LoadSpan).IsBaseDirty)
                return;

            // Each dirty property appends "[COLUMN] = @Param,". For example, only Recipients dirty
            // gives "UPDATE ... SET [RECIPIENTS] = @Recipients WHERE ID = @identifier".
            string updateStatement = "UPDATE CONFIGURATION_ITEM_TYPE_CUSTOM_NOTIFICATION_MAP SET ";
            try
            {
                // The conditions and the null-or-new foreign key rule are the same as in Insert,
                // so both statements treat the same properties as changed.
                if (configurationItemTypeCustomNotificationMap.LoadSpan.NotificationEvent.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@NotificationEvent", DataDefinitionsBase.NotificationEventColumn, (int) configurationItemTypeCustomNotificationMap.NotificationEvent);
                    updateStatement += String.Format("[{0}]{1}", "EVENT_TYPE", " = @NotificationEvent,");
                }
                if (configurationItemTypeCustomNotificationMap.LoadSpan.Recipients.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@Recipients", DataDefinitionsBase.RecipientsColumn, (int) configurationItemTypeCustomNotificationMap.Recipients);
                    updateStatement += String.Format("[{0}]{1}", "RECIPIENTS", " = @Recipients,");
                }
                if (configurationItemTypeCustomNotificationMap.LoadSpan.MaintenanceWarrantyRecipients.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@MaintenanceWarrantyRecipients", DataDefinitionsBase.MaintenanceWarrantyRecipientsColumn, (int) configurationItemTypeCustomNotificationMap.MaintenanceWarrantyRecipients);
                    updateStatement += String.Format("[{0}]{1}", "MAINTENANCE_WARRANTY_RECIPIENTS", " = @MaintenanceWarrantyRecipients,");
                }
                if (configurationItemTypeCustomNotificationMap.LoadSpan.ConfigurationItemType.State == LoadSpanState.Dirty)
                {
                    // A missing or unsaved related object clears the column to NULL.
                    if (configurationItemTypeCustomNotificationMap.ConfigurationItemType == null || configurationItemTypeCustomNotificationMap.ConfigurationItemType.IsNew)
                    {
                        DataAccessService.AddParameter("@ConfigurationItemTypeIdentifier", DataDefinitionsBase.ConfigurationItemTypeIdentifierColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@ConfigurationItemTypeIdentifier", DataDefinitionsBase.ConfigurationItemTypeIdentifierColumn, configurationItemTypeCustomNotificationMap.ConfigurationItemType.Identifier);

                    }
                    updateStatement += String.Format("[{0}]{1}", "ID_CONFIGURATION_ITEM_TYPE", " = @ConfigurationItemTypeIdentifier,");
                }
                if (configurationItemTypeCustomNotificationMap.LoadSpan.ConfigurationItemCustomNotification.State == LoadSpanState.Dirty)
                {
                    if (configurationItemTypeCustomNotificationMap.ConfigurationItemCustomNotification == null || configurationItemTypeCustomNotificationMap.ConfigurationItemCustomNotification.IsNew)
                    {
                        DataAccessService.AddParameter("@ConfigurationItemCustomNotificationIdentifier",DataDefinitionsBase.ConfigurationItemCustomNotificationIdentifierColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@ConfigurationItemCustomNotificationIdentifier", DataDefinitionsBase.ConfigurationItemCustomNotificationIdentifierColumn, configurationItemTypeCustomNotificationMap.ConfigurationItemCustomNotification.Identifier);

                    }
                    updateStatement += String.Format("[{0}]{1}", "ID_CONFIGURATION_ITEM_CUSTOM_NOTIFICATION", " = @ConfigurationItemCustomNotificationIdentifier,");
                }


                // remove the trailing comma from the SQL portion
                updateStatement = updateStatement.Remove(updateStatement.Length - 1, 1);

                // The WHERE clause limits the update to the single row with this entity's
                // identifier.
                updateStatement += " WHERE ID = @identifier";

                // Bound here as a normal input parameter, unlike Insert, which uses @identifier as
                // an output.
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, configurationItemTypeCustomNotificationMap.Identifier);

                DataAccessService.Execute(System.Data.CommandType.Text, updateStatement);
            }
            catch (System.Data.SqlClient.SqlException sqlException)
            {
                // Same single retry as Insert. No early return is needed because the method is
                // void, and the finally block still clears the parameters.
                if (reTryOnSqlException && sqlException.Number == 1205)
                {
                    Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. "
                        + "The update statment will be executed one more time.{0}{1}", Environment.NewLine, 
                        Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)), Fenvolia.LoggingManagement.LogEntryLevel.Warning);

                    // Clears the parameters from the failed attempt before the nested call adds
                    // them again.
                    DataAccessService.ClearParameters();
                    Update(configurationItemTypeCustomNotificationMap, false);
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

        #region LoadConfigurationItemTypeCustomNotificationMap methods.
        #region Overloads.
        protected ConfigurationItemTypeCustomNotificationMap Load(ConfigurationItemTypeCustomNotificationMapBase configurationItemTypeCustomNotificationMap)
        {
            ValidateEntity(configurationItemTypeCustomNotificationMap, "configurationItemTypeCustomNotificationMap");

            EntityQuery entityQuery = new EntityQuery();
            // The condition is qualified with the table name, e.g.
            // "CONFIGURATION_ITEM_TYPE_CUSTOM_NOTIFICATION_MAP.ID = @identifier", so it stays
            // unambiguous if joins are added.
            entityQuery.CustomWhereCondition = String.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            try
            {
                // The parameter must be added before the select executes inside the nested Load.
                // It is removed only in this method's finally, after the reader is finished.
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, configurationItemTypeCustomNotificationMap.Identifier);

                return Load(configurationItemTypeCustomNotificationMap, entityQuery);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        protected ConfigurationItemTypeCustomNotificationMap Load(ConfigurationItemTypeCustomNotificationMapBase configurationItemTypeCustomNotificationMap, EntityQuery entityQuery)
        {
            return Load(configurationItemTypeCustomNotificationMap, entityQuery, true);
        }

        /// <summary>
        /// Fills an existing entity from the first row only. An empty result throws
        /// EntryNotFoundException, which is not a SqlException and so is never retried.
        /// </summary>
        private ConfigurationItemTypeCustomNotificationMap Load(ConfigurationItemTypeCustomNotificationMapBase configurationItemTypeCustomNotificationMap, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            ValidateEntity(configurationItemTypeCustomNotificationMap, "configurationItemTypeCustomNotificationMap");

            System.Data.IDataReader reader = null;

            try
            {
                // The two-argument GetReader uses a fixed 30-second timeout, not the query's
                // SqlTimeout.
                reader = GetReader(configurationItemTypeCustomNotificationMap.LoadSpan, entityQuery);
                // call the single read method to read the data needed
                // for the entity object
                if (reader != null && reader.Read())
                    return LoadFromReader((ConfigurationItemTypeCustomNotificationMap)configurationItemTypeCustomNotificationMap, reader);
                else
                {
                    // The identifier is attached to the exception so callers can report which row
                    // was missing.
                    Fenvolia.Exceptions.EntryNotFoundException exception = new Fenvolia.Exceptions.EntryNotFoundException("No entry was found for the supplied Identifier.");
                    exception.AdditionalInformation.Add("Identifier", configurationItemTypeCustomNotificationMap.Identifier.ToString());

                    throw exception;
                }
            }
            catch (System.Data.SqlClient.SqlException sqlException)
            {
                if (reTryOnSqlException && sqlException.Number == 1205)
                {
                    Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. "
                        + "The select statment will be executed one more time.{0}{1}", Environment.NewLine, 
                        Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)), Fenvolia.LoggingManagement.LogEntryLevel.Warning);

                    // Closes the failed reader before running the select again.
                    if (reader != null)
                    {
                        reader.Close();
                    }

                    // No ClearParameters happens before the retry, because the @identifier added
                    // by the caller is still needed for the repeated select.
                    return Load(configurationItemTypeCustomNotificationMap, entityQuery, false);
                }
                else
                    throw;
            }
            finally
            {
                // Closes the reader on every exit, including after the entity has been filled and
                // returned.
                if (reader != null)
                {
                    reader.Close();
                }
            }

        }

        /// <summary>
        /// Returns the first matching row as a new entity, or null when nothing matches. This
        /// differs from the entity-based Load, which throws.
        /// </summary>
        protected ConfigurationItemTypeCustomNotificationMap Load(ConfigurationItemTypeCustomNotificationMapLoadSpan loadSpan, EntityQuery entityQuery)
        {
            return Load(loadSpan, entityQuery, true);
        }

        /// <summary>
        /// Uses the same select path and single retry as the other Load, but creates the entity
        /// itself from the row's ID.
        /// </summary>
        private ConfigurationItemTypeCustomNotificationMap Load(ConfigurationItemTypeCustomNotificationMapLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            System.Data.IDataReader reader = null;
            try
            {
                reader = GetReader(loadSpan, entityQuery);

                if (reader != null && reader.Read())
                {
                    // The identifier comes from the ID column, which GetColumnsToSelect always
                    // includes.
                    int identifier = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0);
                    ConfigurationItemTypeCustomNotificationMap configurationItemTypeCustomNotificationMap = new ConfigurationItemTypeCustomNotificationMap(identifier, loadSpan);

                    return LoadFromReader(configurationItemTypeCustomNotificationMap, reader);
                }
                else
                    return null;
            }
            catch (System.Data.SqlClient.SqlException sqlException)
            {
                if (reTryOnSqlException && sqlException.Number == 1205)
                {
                    Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. "
                        + "The select statment will be executed one more time.{0}{1}", Environment.NewLine, 
                        Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)), Fenvolia.LoggingManagement.LogEntryLevel.Warning);

                    if (reader != null)
                    {
                        reader.Close();
                    }

                    // Retries once with the same span and query, and the flag set to false.
                    return Load(loadSpan, entityQuery, false);
                }
                else
                    throw;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Uses the query's SqlTimeout, or 30 seconds when the query is null.
        /// </summary>
        protected virtual ConfigurationItemTypeCustomNotificationMapCollection LoadCollection(ConfigurationItemTypeCustomNotificationMapLoadSpan loadSpan, EntityQuery entityQuery)
        {
            if(entityQuery != null)
            {
                return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
            }
            else
            {
                return LoadCollection(loadSpan, entityQuery, 30);
            }
        }

        protected virtual ConfigurationItemTypeCustomNotificationMapCollection LoadCollection(ConfigurationItemTypeCustomNotificationMapLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
        }

        /// <summary>
        /// Returns an empty collection, never null, when no rows match.
        /// </summary>
        private ConfigurationItemTypeCustomNotificationMapCollection LoadCollection(ConfigurationItemTypeCustomNotificationMapLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            System.Data.IDataReader reader = null;
            // Created before the try so the same instance is returned whether it gets rows or
            // stays empty.
            ConfigurationItemTypeCustomNotificationMapCollection configurationItemTypeCustomNotificationMapCollection = new ConfigurationItemTypeCustomNotificationMapCollection();
            try
            {
                reader = GetReader(loadSpan, entityQuery, commandTimeout);
                // call the single read method to read the data needed
                // for the entity object
                if (reader != null && reader.Read())
                {
                    // set IsLoading to true, so we don't mark the object as dirty during load.
                    configurationItemTypeCustomNotificationMapCollection.IsLoading = true;

                    // Each row gets its own new entity that shares the one load span passed in.
                    ConfigurationItemTypeCustomNotificationMap configurationItemTypeCustomNotificationMap = null;
                    do
                    {
                        int identifier = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0);
                        configurationItemTypeCustomNotificationMap = new ConfigurationItemTypeCustomNotificationMap(identifier, loadSpan);
                        // The first row was consumed by the Read in the if above, so a do-while is
                        // used to load it before reading the next row.
                        configurationItemTypeCustomNotificationMapCollection.Add(LoadFromReader(configurationItemTypeCustomNotificationMap, reader));
                    }
                    while (reader.Read());

                    // Reset only after every row has been added.
                    configurationItemTypeCustomNotificationMapCollection.IsLoading = false;
                }
                return configurationItemTypeCustomNotificationMapCollection;
            }
            catch (System.Data.SqlClient.SqlException sqlException)
            {
                if (reTryOnSqlException && sqlException.Number == 1205)
                {
                    Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. "
                        + "The select statment will be executed one more time.{0}{1}", Environment.NewLine, 
                        Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)), Fenvolia.LoggingManagement.LogEntryLevel.Warning);

                    if (reader != null)
                    {
                        reader.Close();
                    }

                    // Retries with a fresh, empty collection from the new call. The one built here
                    // is dropped.
                    return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
                }
                else
                    throw;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }


        /// <summary>
        /// Counts the rows matching the query's joins and where clause, without paging or sorting.
        /// The timeout is the query's SqlTimeout, or 30 seconds when the query is null.
        /// </summary>
        internal int GetCollectionCount(EntityQuery entityQuery)
        {
            if(entityQuery != null)
            {
                return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
            }
            else
            {
                return GetCollectionCount(entityQuery, 30);
            }
        }

        internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
        {
            return GetCollectionCount(entityQuery, commandTimeout, true);
        }


        /// <summary>
        /// Needs no load span because only the key column is counted, e.g. "SELECT COUNT(T.ID) FROM
        /// T" followed by any joins and the where clause.
        /// </summary>
        private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
            System.Text.StringBuilder selectStatement = new System.Text.StringBuilder();

            selectStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            if (entityQuery != null)
            {
                // Joins are appended before the where clause because resolved related fields refer
                // to the join aliases.
                selectStatement.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
                selectStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
            }

            try
            {
                // The scalar result is cast straight to int.
                return (int)DataAccessService.ExecuteScalar(System.Data.CommandType.Text, selectStatement.ToString(), commandTimeout);
            }
            catch (System.Data.SqlClient.SqlException sqlException)
            {
                if (reTryOnSqlException && sqlException.Number == 1205)
                {
                    Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. "
                        + "The select statment will be executed one more time.{0}{1}", Environment.NewLine, 
                        Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)), Fenvolia.LoggingManagement.LogEntryLevel.Warning);

                    // Nothing is cleared before the retry because this method adds no parameters
                    // of its own.
                    return GetCollectionCount(entityQuery, commandTimeout, false);
                }
                else
                    throw;
            }
        }

        /// <summary>
        /// Runs the select with a fixed 30-second timeout.
        /// </summary>
        protected System.Data.IDataReader GetReader(ConfigurationItemTypeCustomNotificationMapLoadSpan loadSpan, EntityQuery entityQuery)
        {
            return GetReader(loadSpan, entityQuery, 30);
        }

        /// <summary>
        /// Returns an open reader, or whatever Execute leaves in it. The callers in this file close
        /// it in their finally blocks.
        /// </summary>
        protected System.Data.IDataReader GetReader(ConfigurationItemTypeCustomNotificationMapLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            System.Data.IDataReader reader = null;
            string selectStatement = GetSelectStatement(loadSpan, entityQuery);
            // Parameters already added to DataAccessService, such as @identifier from Load, must
            // be in place before this call.
            DataAccessService.Execute(System.Data.CommandType.Text, selectStatement, out reader, commandTimeout);

            return reader;
        }

        /// <summary>
        /// Copies column values into the entity only when its load span allows loading properties.
        /// Otherwise the entity is returned unchanged.
        /// </summary>
        protected ConfigurationItemTypeCustomNotificationMap LoadFromReader(ConfigurationItemTypeCustomNotificationMap configurationItemTypeCustomNotificationMap, System.Data.IDataReader reader)
        {
            ValidateEntity(configurationItemTypeCustomNotificationMap, "configurationItemTypeCustomNotificationMap");

            if (configurationItemTypeCustomNotificationMap.LoadSpan.LoadProperties)
            {
                // Loading status is set to true before the assignments and back to false after
                // them.
                configurationItemTypeCustomNotificationMap.SetLoadingStatus(true);

                // A property is read only when it is requested and not Dirty. This is the same
                // rule GetColumnsToSelect uses, so every column read here was selected, and
                // unsaved changes are not overwritten.
                if (configurationItemTypeCustomNotificationMap.LoadSpan.NotificationEvent.Load && configurationItemTypeCustomNotificationMap.LoadSpan.NotificationEvent.State != LoadSpanState.Dirty)
                    configurationItemTypeCustomNotificationMap.NotificationEvent = (ConfigurationItemNotificationEvent)Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.NotificationEvent, 0);
                if (configurationItemTypeCustomNotificationMap.LoadSpan.Recipients.Load && configurationItemTypeCustomNotificationMap.LoadSpan.Recipients.State != LoadSpanState.Dirty)
                    configurationItemTypeCustomNotificationMap.Recipients = (ConfigurationItemRecipient)Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Recipients, 0);
                if (configurationItemTypeCustomNotificationMap.LoadSpan.MaintenanceWarrantyRecipients.Load && configurationItemTypeCustomNotificationMap.LoadSpan.MaintenanceWarrantyRecipients.State != LoadSpanState.Dirty)
                    configurationItemTypeCustomNotificationMap.MaintenanceWarrantyRecipients = (ConfigurationItemMaintenanceWarrantyRecipient)Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.MaintenanceWarrantyRecipients, 0);

                // establish state for associated objects.
                int objectIdentifier = 0;


                // The foreign key column is turned into a related object holding just the
                // identifier, not a fully loaded one.
                if (configurationItemTypeCustomNotificationMap.LoadSpan.ConfigurationItemType.Load && configurationItemTypeCustomNotificationMap.LoadSpan.ConfigurationItemType.State != LoadSpanState.Dirty)
                {
                    objectIdentifier = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ConfigurationItemTypeIdentifier, 0);
                    // A positive id replaces the related object only when it differs from the
                    // current one, so an object already loaded with the same id is kept. An id of
                    // zero or less sets a new empty object.
                    if (objectIdentifier > 0)
                    {
                        if (objectIdentifier != configurationItemTypeCustomNotificationMap.ConfigurationItemType.Identifier)
                        {
                            configurationItemTypeCustomNotificationMap.ConfigurationItemType = new ConfigurationItemType(objectIdentifier);
                        }
                    }
                    else
                    {
                        configurationItemTypeCustomNotificationMap.ConfigurationItemType = new ConfigurationItemType();
                    }
                }
                if (configurationItemTypeCustomNotificationMap.LoadSpan.ConfigurationItemCustomNotification.Load && configurationItemTypeCustomNotificationMap.LoadSpan.ConfigurationItemCustomNotification.State != LoadSpanState.Dirty)
                {
                    // Same handling as the configuration item type: positive ids create or keep a
                    // related object, and anything else sets an empty one.
                    objectIdentifier = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ConfigurationItemCustomNotificationIdentifier, 0);
                    if (objectIdentifier > 0)
                    {
                        if (objectIdentifier != configurationItemTypeCustomNotificationMap.ConfigurationItemCustomNotification.Identifier)
                        {
                            configurationItemTypeCustomNotificationMap.ConfigurationItemCustomNotification = new ConfigurationItemCustomNotification(objectIdentifier);
                        }
                    }
                    else
                    {
                        configurationItemTypeCustomNotificationMap.ConfigurationItemCustomNotification = new ConfigurationItemCustomNotification();
                    }
                }


                // Ends the loading state set at the start of this block.
                configurationItemTypeCustomNotificationMap.SetLoadingStatus(false);
            }

            return configurationItemTypeCustomNotificationMap;
        }

        /// <summary>
        /// Builds the SELECT for the given load span and query. With paging, the inner select adds
        /// a RowNum column and is wrapped in an outer select that filters to one page.
        /// </summary>
        protected string GetSelectStatement(ConfigurationItemTypeCustomNotificationMapLoadSpan loadSpan, EntityQuery entityQuery)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            System.Text.StringBuilder selectStatement = new System.Text.StringBuilder("SELECT ");
            // The column list is kept in a variable so the paged outer select can repeat it.
            string columns =  GetColumnsToSelect(loadSpan);
            selectStatement.Append(columns);
            if (entityQuery != null && entityQuery.EnablePaging)
            {
                // ROW_NUMBER numbers the rows in sort order, which is what makes the page filter
                // below possible.
                selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");

                // With no sort expression, rows are numbered by ID so the pages still have a fixed
                // order.
                if (String.IsNullOrEmpty(entityQuery.SortExpression))
                {
                    selectStatement.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
                }
                else
                {
                    selectStatement.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
                }

                selectStatement.Append(") as RowNum");
            }
            // The trailing space keeps joins and the where clause from running into the table
            // name.
            selectStatement.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

            if (entityQuery != null)
            {
                // Joins must come before WHERE, and both are resolved through the
                // DataDefinitionsBase callbacks.
                selectStatement.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
                selectStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
            }
            // With paging, the inner query gets no ORDER BY, because ordering comes from
            // ROW_NUMBER and the outer ORDER BY RowNum.
            if (entityQuery != null && !String.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
            {
                selectStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
            }

            if (entityQuery != null && entityQuery.EnablePaging)
            {
                // The outer select reuses the table-qualified columns. This works because the
                // derived table is aliased with the same table name.
                selectStatement.Insert(0, string.Format("SELECT {0} FROM (", columns));
                // StartRowIndex is zero-based and RowNum starts at 1. For example, StartRowIndex
                // 20 with MaximumRows 10 gives "RowNum BETWEEN 21 AND 30".
                selectStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
            }

            return selectStatement.ToString();
        }

        /// <summary>
        /// Always starts with the ID column, then adds each other column that is requested and not
        /// Dirty. For example, only NotificationEvent requested gives "T.ID, T.[EVENT_TYPE]".
        /// </summary>
        protected string GetColumnsToSelect(ConfigurationItemTypeCustomNotificationMapLoadSpan loadSpan)
        {
            System.Text.StringBuilder columnList = new System.Text.StringBuilder();
            // ID is always selected because the loaders read it to build each entity.
            columnList.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            if (loadSpan.NotificationEvent.Load && loadSpan.NotificationEvent.State != LoadSpanState.Dirty)
                columnList.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.NotificationEvent);
            if (loadSpan.Recipients.Load && loadSpan.Recipients.State != LoadSpanState.Dirty)
                columnList.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Recipients);
            if (loadSpan.MaintenanceWarrantyRecipients.Load && loadSpan.MaintenanceWarrantyRecipients.State != LoadSpanState.Dirty)
                columnList.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.MaintenanceWarrantyRecipients);
            // The foreign key columns are selected under the same rule as the value columns, which
            // lets LoadFromReader build the related objects.
            if (loadSpan.ConfigurationItemType.Load && loadSpan.ConfigurationItemType.State != LoadSpanState.Dirty)
                columnList.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ConfigurationItemTypeIdentifier);
            if (loadSpan.ConfigurationItemCustomNotification.Load && loadSpan.ConfigurationItemCustomNotification.State != LoadSpanState.Dirty)
                columnList.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ConfigurationItemCustomNotificationIdentifier);

            return columnList.ToString();
        }
        #endregion
        #endregion



    }
}
