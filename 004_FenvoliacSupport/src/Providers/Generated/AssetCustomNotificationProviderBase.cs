using System;

namespace Fenvolia.cSupport.Providers.Generated
{
    /// <summary>
    /// This type supports the framework infrastructure and is not intended to be used
    /// directly from your code. This provider manages persistence for Fenvolia.cSupport.Entities.AssetCustomNotification instances.
    /// Fenvolia.cSupport.Providers.AssetCustomNotificationProvider inherits from this type and contains methods intended to be used from your code.
    /// If you have created custom partial classes to add functionality to the entity; you can override methods and properties
    /// completely or call out to the base implementation as needed. If you have added custom methods and want to provide
    /// the implementation in this generated class; you may create a new partial class or simply define a
    /// stub partial method - e.g. partial void PreLoad(AssetCustomNotificationLoadSpan loadSpan);
    /// </summary>
    internal abstract class AssetCustomNotificationProviderBase
        : ProviderBase
    {

        /// <summary>
        /// This type supports the framework infrastructure and is not intended to be used
        /// directly from your code.
        /// </summary>
        internal class DataDefinitionsBase
        {

            /// <summary>
            /// Represents the database table this provider is persisting to.
            /// </summary>
            public const string Table = "ASSET_CUSTOM_NOTIFICATIONS";

            /// <summary>
            /// This type supports the framework infrastructure and is not intended to be used
            /// directly from your code.
            /// </summary>
            public const string Identifier = "ID";

            /// <summary>
            /// This type supports the framework infrastructure and is not intended to be used
            /// directly from your code.
            /// </summary>
            public const string Subject = "SUBJECT";

            /// <summary>
            /// This type supports the framework infrastructure and is not intended to be used
            /// directly from your code.
            /// </summary>
            public const string Message = "MESSAGE_TEXT";

            /// <summary>
            /// This type supports the framework infrastructure and is not intended to be used
            /// directly from your code.
            /// </summary>
            public const string IncludeAttachments = "INCLUDE_ATTACHMENTS_FROM_ASSET";

            /// <summary>
            /// This type supports the framework infrastructure and is not intended to be used
            /// directly from your code.
            /// </summary>
            public const string Guid = "GUID";

            /// <summary>
            /// This type supports the framework infrastructure and is not intended to be used
            /// directly from your code.
            /// </summary>
            public const string DeliveryPriority = "DELIV_PRIORITY";

            /// <summary>
            /// This type supports the framework infrastructure and is not intended to be used directly from your code.
            /// </summary>
            /// <exception cref="NotSupportedException">Indicates that the property name is not specified - or - The property name is not supported - or - The property name was not supported for the table alias.</exception>
            public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
            {
                // Null or empty alias means columns are qualified with the table name itself.
                if (string.IsNullOrEmpty(tableAlias))
                {
                    tableAlias = Table;
                }

                var prefix = tableAlias + ".";
                // Matches only the exact property name or the name followed by a space, so
                // "Subject DESC" becomes "ASSET_CUSTOM_NOTIFICATIONS.SUBJECT DESC", and with alias
                // "n" it becomes "n.SUBJECT DESC". Matching is case-sensitive, and a null argument
                // throws NullReferenceException.
                if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
                {
                    // Replace substitutes every occurrence of the property name in the string, not
                    // only the leading one.
                    return valueContainingPropertyName.Replace("Identifier", prefix + Identifier);
                }
                if (valueContainingPropertyName.Equals("Subject") || valueContainingPropertyName.StartsWith("Subject "))
                {
                    return valueContainingPropertyName.Replace("Subject", prefix + Subject);
                }
                if (valueContainingPropertyName.Equals("Message") || valueContainingPropertyName.StartsWith("Message "))
                {
                    return valueContainingPropertyName.Replace("Message", prefix + Message);
                }
                if (valueContainingPropertyName.Equals("IncludeAttachments") || valueContainingPropertyName.StartsWith("IncludeAttachments "))
                {
                    return valueContainingPropertyName.Replace("IncludeAttachments", prefix + IncludeAttachments);
                }
                if (valueContainingPropertyName.Equals("Guid") || valueContainingPropertyName.StartsWith("Guid "))
                {
                    return valueContainingPropertyName.Replace("Guid", prefix + Guid);
                }
                if (valueContainingPropertyName.Equals("DeliveryPriority") || valueContainingPropertyName.StartsWith("DeliveryPriority "))
                {
                    return valueContainingPropertyName.Replace("DeliveryPriority", prefix + DeliveryPriority);
                }
                // Any text that does not start with a known property name, including an empty
                // string, ends here.
                throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
            }

            /// <summary>
            /// This type supports the framework infrastructure and is not intended to be used
            /// directly from your code.
            /// </summary>
            public static readonly Fenvolia.Data.Access.ColumnInfo IdentifierColumn = new Fenvolia.Data.Access.ColumnInfo("ID", Fenvolia.Data.Access.ParameterType.Int32);

            /// <summary>
            /// This type supports the framework infrastructure and is not intended to be used
            /// directly from your code.
            /// </summary>
            public static readonly Fenvolia.Data.Access.ColumnInfo SubjectColumn = new Fenvolia.Data.Access.ColumnInfo("SUBJECT", Fenvolia.Data.Access.ParameterType.VarCharType, 255);

            /// <summary>
            /// This type supports the framework infrastructure and is not intended to be used
            /// directly from your code.
            /// </summary>
            public static readonly Fenvolia.Data.Access.ColumnInfo MessageColumn = new Fenvolia.Data.Access.ColumnInfo("MESSAGE_TEXT", Fenvolia.Data.Access.ParameterType.Text);

            /// <summary>
            /// This type supports the framework infrastructure and is not intended to be used
            /// directly from your code.
            /// </summary>
            public static readonly Fenvolia.Data.Access.ColumnInfo IncludeAttachmentsColumn = new Fenvolia.Data.Access.ColumnInfo("INCLUDE_ATTACHMENTS_FROM_ASSET", Fenvolia.Data.Access.ParameterType.Bit, 1);

            /// <summary>
            /// This type supports the framework infrastructure and is not intended to be used
            /// directly from your code.
            /// </summary>
            public static readonly Fenvolia.Data.Access.ColumnInfo GuidColumn = new Fenvolia.Data.Access.ColumnInfo("GUID", Fenvolia.Data.Access.ParameterType.DBGuid, 16);

            /// <summary>
            /// This type supports the framework infrastructure and is not intended to be used
            /// directly from your code.
            /// </summary>
            public static readonly Fenvolia.Data.Access.ColumnInfo DeliveryPriorityColumn = new Fenvolia.Data.Access.ColumnInfo("DELIV_PRIORITY", Fenvolia.Data.Access.ParameterType.Int32);

        }

        /// <summary>
        /// This type supports the framework infrastructure and is not intended to be used
        /// directly from your code. Retrieves the specified Fenvolia.cSupport.Entities.AssetCustomNotification from the data store.
        /// </summary>
        /// <param name="identifier">The identififer of the Fenvolia.cSupport.Entities.AssetCustomNotification instance to retrieve.</param>
        /// <param name="loadSpan">An object to indicate the data to load for this entity.</param>
        /// <returns>Returns a newly populated instance of Fenvolia.cSupport.Entities.AssetCustomNotification.</returns>
        /// <exception cref="ArgumentNullException">Indicates required parameters are null.</exception>
        /// <exception cref="EntryNotFoundException">Indicates the requested Fenvolia.cSupport.Entities.AssetCustomNotification instance was not found based on the specified identifier.</exception>
        internal virtual Fenvolia.cSupport.Entities.AssetCustomNotification Get(int identifier, Fenvolia.cSupport.Entities.LoadSpans.AssetCustomNotificationLoadSpan loadSpan)
        {
            // The identifier and the load span are validated before the entity is built. Load
            // throws EntryNotFoundException when no row matches.
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");
            var assetCustomNotification = new Fenvolia.cSupport.Entities.AssetCustomNotification(identifier, loadSpan);
            return Load(assetCustomNotification);
        }

        /// <summary>
        /// This type supports the framework infrastructure and is not intended to be used
        /// directly from your code. Loads the specified Fenvolia.cSupport.Entities.AssetCustomNotification with data fields from the data store; based on the identifier of the entity.
        /// </summary>
        /// <param name="assetCustomNotification">The Fenvolia.cSupport.Entities.AssetCustomNotification instance to fill.</param>
        /// <exception cref="ArgumentNullException">Indicates the required instance parameter was null.</exception>
        /// <exception cref="EntryNotFoundException">Indicates the requested Fenvolia.cSupport.Entities.AssetCustomNotification instance was not found based on the specified identifier.</exception>
        internal virtual void Fill(Fenvolia.cSupport.Entities.Generated.AssetCustomNotificationBase assetCustomNotification)
        {
            // The returned instance is the same one that was passed in, so the return value can be
            // ignored.
            Load(assetCustomNotification);
        }

        /// <summary>
        /// This type supports the framework infrastructure and is not intended to be used directly from your code.
        /// Inserts a new Fenvolia.cSupport.Entities.AssetCustomNotification instance into the database. Upon successful insertion of the row;
        /// the Fenvolia.cSupport.Entities.AssetCustomNotification instance is updated with the identity value. Any fields on the instance
        /// that have been changed will only be saved in the data store.
        /// </summary>
        /// <param name="assetCustomNotification">The Fenvolia.cSupport.Entities.AssetCustomNotification instance to insert.</param>
        /// <exception cref="ArgumentException">Indicates the Fenvolia.cSupport.Entities.AssetCustomNotification instance has a non default identifier indicating it has already been persisted.</exception>
        /// <exception cref="ArgumentNullException">Indicates the required instance parameter was null.</exception>
        /// <exception cref="Exception">Indicates a general exception occurred.</exception>
        internal virtual void Insert(Fenvolia.cSupport.Entities.AssetCustomNotification assetCustomNotification)
        {
            // Passing true allows one retry after a deadlock.
            this.Insert(assetCustomNotification, true);
        }

        /// <summary>
        /// This type supports the framework infrastructure and is not intended to be used directly from your code.
        /// Inserts a new Fenvolia.cSupport.Entities.AssetCustomNotification instance into the database. Upon successful insertion of the row;
        /// the Fenvolia.cSupport.Entities.AssetCustomNotification instance is updated with the identity value. Any fields on the instance
        /// that have been changed will only be saved in the data store.
        /// </summary>
        /// <param name="assetCustomNotification">The Fenvolia.cSupport.Entities.AssetCustomNotification instance to insert.</param>
        /// <param name="reTryOnSqlException">Indicates if this method should call itself one more time if a SqlException is captured. This avoid inserting duplicate rows when SQL timeout exceptions occur.</param>
        /// <exception cref="ArgumentException">Indicates the Fenvolia.cSupport.Entities.AssetCustomNotification instance has a non default identifier indicating it has already been persisted.</exception>
        /// <exception cref="ArgumentNullException">The assetCustomNotification parameter is null.</exception>
        /// <exception cref="Exception">Indicates a general exception occurred.</exception>
        private void Insert(Fenvolia.cSupport.Entities.AssetCustomNotification assetCustomNotification, bool reTryOnSqlException)
        {
            // Unlike Update, this call passes false. Per the exception list above, an instance
            // that already has an identifier is rejected here.
            ValidateEntity(assetCustomNotification, "assetCustomNotification", false);
            ValidateLoadSpan(assetCustomNotification.LoadSpan, "assetCustomNotification.LoadSpan");
            var identifier = 0;
            try
            {
                var insertSql = new System.Text.StringBuilder("INSERT INTO ASSET_CUSTOM_NOTIFICATIONS");
                // Only dirty fields become columns, so every column left out takes its database
                // default.
                if (assetCustomNotification.LoadSpan.IsDirty)
                {
                    insertSql.Append(" (");
                    var valuesSql = new System.Text.StringBuilder(" VALUES (");
                    if (assetCustomNotification.LoadSpan.Subject.State == Entities.LoadSpans.LoadSpanState.Dirty)
                    {
                        if (assetCustomNotification.Subject == null)
                        {
                            DataAccessService.AddParameter("@Subject", DataDefinitionsBase.SubjectColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@Subject", DataDefinitionsBase.SubjectColumn, assetCustomNotification.Subject);
                        }
                        insertSql.AppendFormat("[{0}],", "SUBJECT");
                        valuesSql.Append("@Subject,");
                    }
                    if (assetCustomNotification.LoadSpan.Message.State == Entities.LoadSpans.LoadSpanState.Dirty)
                    {
                        if (assetCustomNotification.Message == null)
                        {
                            DataAccessService.AddParameter("@Message", DataDefinitionsBase.MessageColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@Message", DataDefinitionsBase.MessageColumn, assetCustomNotification.Message);
                        }
                        insertSql.AppendFormat("[{0}],", "MESSAGE_TEXT");
                        valuesSql.Append("@Message,");
                    }
                    if (assetCustomNotification.LoadSpan.IncludeAttachments.State == Entities.LoadSpans.LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@IncludeAttachments", DataDefinitionsBase.IncludeAttachmentsColumn, assetCustomNotification.IncludeAttachments);
                        insertSql.AppendFormat("[{0}],", "INCLUDE_ATTACHMENTS_FROM_ASSET");
                        valuesSql.Append("@IncludeAttachments,");
                    }
                    if (assetCustomNotification.LoadSpan.Guid.State == Entities.LoadSpans.LoadSpanState.Dirty)
                    {
                        // Guid.Empty is stored as NULL rather than as an all-zero GUID.
                        if (assetCustomNotification.Guid == System.Guid.Empty)
                        {
                            DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, assetCustomNotification.Guid);
                        }
                        insertSql.AppendFormat("[{0}],", "GUID");
                        valuesSql.Append("@Guid,");
                    }
                    if (assetCustomNotification.LoadSpan.DeliveryPriority.State == Entities.LoadSpans.LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@DeliveryPriority", DataDefinitionsBase.DeliveryPriorityColumn, (int)assetCustomNotification.DeliveryPriority);
                        insertSql.AppendFormat("[{0}],", "DELIV_PRIORITY");
                        valuesSql.Append("@DeliveryPriority,");
                    }
                    // Strips the trailing comma left by the last appended column. Example, with
                    // only Subject and DeliveryPriority dirty: INSERT INTO
                    // ASSET_CUSTOM_NOTIFICATIONS ([SUBJECT],[DELIV_PRIORITY]) VALUES
                    // (@Subject,@DeliveryPriority) SET @identifier = SCOPE_IDENTITY().
                    insertSql.Remove(insertSql.Length - 1, 1);
                    valuesSql.Remove(valuesSql.Length - 1, 1);
                    valuesSql.Append(")");
                    insertSql.Append(")");
                    insertSql.Append(valuesSql.ToString());
                }
                else
                {
                    insertSql.Append(" DEFAULT VALUES");
                }
                DataAccessService.AddParameter("@identifier", System.Data.ParameterDirection.Output, Fenvolia.Data.Access.ParameterType.Int32, 4);
                // SCOPE_IDENTITY() returns the identity generated in this batch's scope, so
                // identities created by triggers on other tables do not leak into @identifier. The
                // output parameter is Int32 with size 4.
                insertSql.Append(" SET @identifier = SCOPE_IDENTITY()");
                DataAccessService.Execute(System.Data.CommandType.Text, insertSql.ToString());
                DataAccessService.GetParameterValue("@identifier", out identifier);
            }
            catch (System.Data.SqlClient.SqlException exception)
            {
                // 1205 is the SQL Server error number for a transaction chosen as deadlock victim;
                // any other SqlException is rethrown unchanged. Parameters are cleared before the
                // second attempt because it adds the same parameter names again.
                if (reTryOnSqlException && exception.Number == 1205)
                {
                    Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", System.Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(exception)), LoggingManagement.LogEntryLevel.Error);
                    DataAccessService.ClearParameters();
                    // The nested call sets the identifier itself, so this return skips the
                    // SetIdentifier call below. The finally block still runs and clears
                    // parameters.
                    Insert(assetCustomNotification, false);// This will avoid entering this block more than once.
                    return;
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
            // Reached only after a successful first attempt. identifier holds the value read from
            // the output parameter.
            assetCustomNotification.SetIdentifier(identifier);
        }

        /// <summary>
        /// This type supports the framework infrastructure and is not intended to be used directly from your code.
        /// Update all fields in the data store based on the specified instance of Fenvolia.cSupport.Entities.AssetCustomNotification.
        /// Any fields on the instance that have been changed will only be saved in the data store.
        /// </summary>
        /// <param name="assetCustomNotification">The Fenvolia.cSupport.Entities.AssetCustomNotification instance to update.</param>
        /// <exception cref="ArgumentException">Indicates the Fenvolia.cSupport.Entities.AssetCustomNotification instance has a default identifier indicating it hasn't been inserted; or - A record was not found in the data store for the identifier.</exception>
        /// <exception cref="ArgumentNullException">Indicates the required instance parameter was null.</exception>
        /// <exception cref="Exception">Indicates a general exception occurred.</exception>
        internal virtual void Update(Fenvolia.cSupport.Entities.AssetCustomNotification assetCustomNotification)
        {
            // Passing true allows one retry after a deadlock.
            Update(assetCustomNotification, true);
        }

        /// <summary>
        /// This type supports the framework infrastructure and is not intended to be used directly from your code.
        /// Update all fields in the data store based on the specified instance of Fenvolia.cSupport.Entities.AssetCustomNotification.
        /// Any fields on the instance that have been changed will only be saved in the data store.
        /// </summary>
        /// <param name="assetCustomNotification">The Fenvolia.cSupport.Entities.AssetCustomNotification instance to update.</param>
        /// <param name="reTryOnSqlException">Indicates if this method should call itself one more time if a SqlException is captured. This avoid updating duplicate rows when SQL timeout exceptions occur.</param>
        /// <exception cref="ArgumentException">Indicates the Fenvolia.cSupport.Entities.AssetCustomNotification instance has a default identifier indicating it hasn't been inserted; or - A record was not found in the data store for the identifier.</exception>
        /// <exception cref="ArgumentNullException">Indicates the required instance parameter was null.</exception>
        /// <exception cref="Exception">Indicates a general exception occurred.</exception>
        private void Update(Fenvolia.cSupport.Entities.AssetCustomNotification assetCustomNotification, bool reTryOnSqlException)
        {
            ValidateEntity(assetCustomNotification, "assetCustomNotification");
            ValidateLoadSpan(assetCustomNotification.LoadSpan, "assetCustomNotification.LoadSpan");
            // Nothing has changed, so no statement is sent and no database round trip happens.
            if (!assetCustomNotification.LoadSpan.IsBaseDirty)
            {
                return;
            }
            var updateSql = new System.Text.StringBuilder("UPDATE ASSET_CUSTOM_NOTIFICATIONS SET ");
            try
            {
                if (assetCustomNotification.LoadSpan.Subject.State == Entities.LoadSpans.LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@Subject", DataDefinitionsBase.SubjectColumn, assetCustomNotification.Subject);
                    updateSql.AppendFormat("[{0}]{1}", "SUBJECT", " = @Subject,");
                }
                if (assetCustomNotification.LoadSpan.Message.State == Entities.LoadSpans.LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@Message", DataDefinitionsBase.MessageColumn, assetCustomNotification.Message);
                    updateSql.AppendFormat("[{0}]{1}", "MESSAGE_TEXT", " = @Message,");
                }
                if (assetCustomNotification.LoadSpan.IncludeAttachments.State == Entities.LoadSpans.LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@IncludeAttachments", DataDefinitionsBase.IncludeAttachmentsColumn, assetCustomNotification.IncludeAttachments);
                    updateSql.AppendFormat("[{0}]{1}", "INCLUDE_ATTACHMENTS_FROM_ASSET", " = @IncludeAttachments,");
                }
                if (assetCustomNotification.LoadSpan.Guid.State == Entities.LoadSpans.LoadSpanState.Dirty)
                {
                    if (assetCustomNotification.Guid == System.Guid.Empty)
                    {
                        DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, assetCustomNotification.Guid);
                    }
                    updateSql.AppendFormat("[{0}]{1}", "GUID", " = @Guid,");
                }
                if (assetCustomNotification.LoadSpan.DeliveryPriority.State == Entities.LoadSpans.LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@DeliveryPriority", DataDefinitionsBase.DeliveryPriorityColumn, (int)assetCustomNotification.DeliveryPriority);
                    updateSql.AppendFormat("[{0}]{1}", "DELIV_PRIORITY", " = @DeliveryPriority,");
                }
                // Removes the trailing comma after the last "= @Param," pair. Example, with only
                // Message dirty: UPDATE ASSET_CUSTOM_NOTIFICATIONS SET [MESSAGE_TEXT] = @Message
                // WHERE ID = @identifier.
                updateSql.Remove(updateSql.Length - 1, 1);
                updateSql.Append(" WHERE ID = @identifier");
                // @identifier is bound last and matched against the primary key. The number of
                // affected rows is not read here.
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, assetCustomNotification.Identifier);
                DataAccessService.Execute(System.Data.CommandType.Text, updateSql.ToString());
            }
            catch (System.Data.SqlClient.SqlException exception)
            {
                // One retry at most, and only for a deadlock. After the retried call returns,
                // control falls through to finally, which clears the parameters again.
                if (reTryOnSqlException && exception.Number == 1205)
                {
                    Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", System.Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(exception)), LoggingManagement.LogEntryLevel.Error);
                    DataAccessService.ClearParameters();
                    Update(assetCustomNotification, false); // This will avoid entering this block more than once.
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// This type supports the framework infrastructure and is not intended to be used
        /// directly from your code.
        /// </summary>
        /// <exception cref="ArgumentNullException">The assetCustomNotification parameter is null.</exception>
        /// <param name="assetCustomNotification">The Fenvolia.cSupport.Entities.AssetCustomNotification instance to fill data into.</param>
        protected Fenvolia.cSupport.Entities.AssetCustomNotification Load(Fenvolia.cSupport.Entities.Generated.AssetCustomNotificationBase assetCustomNotification)
        {
            ValidateEntity(assetCustomNotification, "assetCustomNotification");
            var entityQuery = new EntityQuery();
            // The condition refers to @identifier, which must be bound on the shared
            // DataAccessService before the reader is opened. The finally block clears it so it
            // does not leak into the next command.
            entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", "ASSET_CUSTOM_NOTIFICATIONS", "ID");
            try
            {
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, assetCustomNotification.Identifier);
                return Load(assetCustomNotification, entityQuery);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// This type supports the framework infrastructure and is not intended to be used
        /// directly from your code. Loads the Fenvolia.cSupport.Entities.AssetCustomNotification based on the specified EntityQuery.
        /// </summary>
        /// <returns>Returns a populated Fenvolia.cSupport.Entities.AssetCustomNotification instance.</returns><param name="assetCustomNotification">The Fenvolia.cSupport.Entities.AssetCustomNotification instance to fill data into.</param>
        /// <param name="entityQuery">An EntityQuery that encapsulates a dynamic query to the persistence framework.</param>
        protected Fenvolia.cSupport.Entities.AssetCustomNotification Load(Fenvolia.cSupport.Entities.Generated.AssetCustomNotificationBase assetCustomNotification, EntityQuery entityQuery)
        {
            // Passing true allows one retry after a deadlock.
            return this.Load(assetCustomNotification, entityQuery, true);
        }

        /// <summary>
        /// This type supports the framework infrastructure and is not intended to be used
        /// directly from your code. Loads the Fenvolia.cSupport.Entities.AssetCustomNotification based on the specified EntityQuery.
        /// </summary>
        /// <returns>Returns a populated Fenvolia.cSupport.Entities.AssetCustomNotification instance.</returns>
        /// <param name="assetCustomNotification">The Fenvolia.cSupport.Entities.AssetCustomNotification instance to fill data into.</param>
        /// <param name="entityQuery">An EntityQuery that encapsulates a dynamic query to the persistence framework.</param>
        /// <param name="reTryOnSqlException">Indicates if this method should call itself one more time if a SqlException is captured. This avoid deadlock errors the application is being heavily accessed.</param>
        /// <exception cref="ArgumentNullException">The assetCustomNotification parameter is null.</exception>
        /// <exception cref="EntryNotFoundException">No entry was found for the supplied Identifier.</exception>
        private Fenvolia.cSupport.Entities.AssetCustomNotification Load(Fenvolia.cSupport.Entities.Generated.AssetCustomNotificationBase assetCustomNotification, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            // The retry runs inside this catch, so a second deadlock propagates as a SqlException.
            ValidateEntity(assetCustomNotification, "assetCustomNotification");
            System.Data.IDataReader reader = null;
            try
            {
                reader = GetReader(assetCustomNotification.LoadSpan, entityQuery);
                // Both a null reader and an empty result mean the row is missing. This overload
                // throws EntryNotFoundException carrying the identifier instead of returning null.
                if (reader != null && reader.Read())
                {
                    // The cast requires the passed base-typed instance to actually be an
                    // AssetCustomNotification, otherwise it throws InvalidCastException.
                    return LoadFromReader((Fenvolia.cSupport.Entities.AssetCustomNotification)assetCustomNotification, reader);
                }
                else
                {
                    var ex = new Fenvolia.Exceptions.EntryNotFoundException("No entry was found for the supplied Identifier.");
                    ex.AdditionalInformation.Add("Identifier", assetCustomNotification.Identifier.ToString());
                    throw ex;
                }
            }
            catch (System.Data.SqlClient.SqlException exception)
            {
                if (reTryOnSqlException && exception.Number == 1205)
                {
                    Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", System.Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(exception)), LoggingManagement.LogEntryLevel.Error);
                    // The first reader is closed before retrying so that the retry does not open a
                    // second reader while this one is still open.
                    if (reader != null)
                    {
                        reader.Close();
                    }
                    // The retry reuses the entity and the query. Because the @identifier parameter
                    // set by the caller was not cleared, it is still bound.
                    return Load(assetCustomNotification, entityQuery, false);// This will avoid entering this block more than once.
                }
                else
                {
                    throw;
                }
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
        /// This type supports the framework infrastructure and is not intended to be used
        /// directly from your code. Loads the first Fenvolia.cSupport.Entities.AssetCustomNotification found by the specified EntityQuery;
        /// applying the given load span.
        /// </summary>
        /// <returns>Returns a populated Fenvolia.cSupport.Entities.AssetCustomNotification instance; or null when no entry was found.</returns>
        /// <param name="loadSpan">An object to indicate the data to load for this entity.</param>
        /// <param name="entityQuery">An EntityQuery that encapsulates a dynamic query to the persistence framework.</param>
        protected Fenvolia.cSupport.Entities.AssetCustomNotification Load(Fenvolia.cSupport.Entities.LoadSpans.AssetCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery)
        {
            // Passing true allows one retry after a deadlock.
            return this.Load(loadSpan, entityQuery, true);
        }

        /// <summary>
        /// This type supports the framework infrastructure and is not intended to be used
        /// directly from your code. Loads the first Fenvolia.cSupport.Entities.AssetCustomNotification found by the specified EntityQuery;
        /// applying the given load span.
        /// </summary>
        /// <returns>Returns a populated Fenvolia.cSupport.Entities.AssetCustomNotification instance; or null when no entry was found.</returns>
        /// <param name="loadSpan">An object to indicate the data to load for this entity.</param>
        /// <param name="entityQuery">An EntityQuery that encapsulates a dynamic query to the persistence framework.</param>
        /// <param name="reTryOnSqlException">Indicates if this method should call itself one more time if a SqlException is captured. This avoid deadlock errors the application is being heavily accessed.</param>
        /// <exception cref="ArgumentNullException">The loadSpan parameter is null.</exception>
        private Fenvolia.cSupport.Entities.AssetCustomNotification Load(Fenvolia.cSupport.Entities.LoadSpans.AssetCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            System.Data.IDataReader reader = null;
            try
            {
                reader = GetReader(loadSpan, entityQuery);
                if (reader != null && reader.Read())
                {
                    // A missing ID falls back to 0. When no row matches, this overload returns
                    // null instead of throwing.
                    var assetCustomNotification = new Fenvolia.cSupport.Entities.AssetCustomNotification(Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
                    return LoadFromReader(assetCustomNotification, reader);
                }
                // Null here means "no row", unlike the entity-filling overload, which throws.
                return null;
            }
            catch (System.Data.SqlClient.SqlException exception)
            {
                if (reTryOnSqlException && exception.Number == 1205)
                {
                    Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", System.Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(exception)), LoggingManagement.LogEntryLevel.Error);
                    if (reader != null)
                    {
                        reader.Close();
                    }
                    return Load(loadSpan, entityQuery, false);// This will avoid entering this block more than once.
                }
                else
                {
                    throw;
                }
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
        /// This type supports the framework infrastructure and is not intended to be used
        /// directly from your code. Loads a collection of Fenvolia.cSupport.Entities.AssetCustomNotification objects from the data store using
        /// the specified query; applying the given load span.
        /// </summary>
        /// <param name="loadSpan">An object to indicate the data to load for this entity.</param>
        /// <param name="entityQuery">An EntityQuery that encapsulates a dynamic query to the persistence framework.</param>
        protected virtual Fenvolia.cSupport.Entities.Collections.AssetCustomNotificationCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.AssetCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery)
        {
            // A null query falls back to a 30-second command timeout. Otherwise the query's own
            // SqlTimeout is used.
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
        /// This type supports the framework infrastructure and is not intended to be used
        /// directly from your code. Loads a collection of Fenvolia.cSupport.Entities.AssetCustomNotification objects from the data store using
        /// the specified query; applying the given load span.
        /// </summary>
        /// <param name="loadSpan">An object to indicate the data to load for this entity.</param>
        /// <param name="entityQuery">An EntityQuery that encapsulates a dynamic query to the persistence framework.</param>
        /// <param name="commandTimeout">The command timeout value in seconds to use for this database query.</param>
        protected virtual Fenvolia.cSupport.Entities.Collections.AssetCustomNotificationCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.AssetCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            // Passing true allows one retry after a deadlock.
            return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
        }

        /// <summary>
        /// This type supports the framework infrastructure and is not intended to be used
        /// directly from your code. Loads a collection of Fenvolia.cSupport.Entities.AssetCustomNotification objects from the data store using
        /// the specified query; applying the given load span.
        /// </summary>
        /// <param name="loadSpan">An object to indicate the data to load for this entity.</param>
        /// <param name="entityQuery">An EntityQuery that encapsulates a dynamic query to the persistence framework.</param>
        /// <param name="commandTimeout">The command timeout value in seconds to use for this database query.</param>
        /// <param name="reTryOnSqlException">Indicates if this method should call itself one more time if a SqlException is captured. This avoid deadlock errors the application is being heavily accessed.</param>
        private Fenvolia.cSupport.Entities.Collections.AssetCustomNotificationCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.AssetCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            System.Data.IDataReader reader = null;
            var assetCustomNotificationCollection = new Entities.Collections.AssetCustomNotificationCollection();
            try
            {
                reader = GetReader(loadSpan, entityQuery, commandTimeout);
                if (reader != null && reader.Read())
                {
                    // IsLoading is set only around the Add calls. An empty result skips the block
                    // and returns an empty collection, never null.
                    assetCustomNotificationCollection.IsLoading = true;
                    Fenvolia.cSupport.Entities.AssetCustomNotification assetCustomNotification = null;
                    do
                    {
                        // A new instance is created per row, and every instance shares the same
                        // loadSpan object.
                        assetCustomNotification = new Fenvolia.cSupport.Entities.AssetCustomNotification(Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
                        assetCustomNotificationCollection.Add(LoadFromReader(assetCustomNotification, reader));
                    }
                    while (reader.Read());
                    assetCustomNotificationCollection.IsLoading = false;
                }
                return assetCustomNotificationCollection;
            }
            catch (System.Data.SqlClient.SqlException exception)
            {
                if (reTryOnSqlException && exception.Number == 1205)
                {
                    Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", System.Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(exception)), LoggingManagement.LogEntryLevel.Error);
                    if (reader != null)
                    {
                        reader.Close();
                    }

                    // The retry starts from the collection that was already created; rows added
                    // before the deadlock stay in it.
                    return LoadCollection(loadSpan, entityQuery, commandTimeout, false);// This will avoid entering this block more than once.
                }
                else
                {
                    throw;
                }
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
        /// This type supports the framework infrastructure and is not intended to be used
        /// directly from your code. Retrieves the count of rows in the data source
        /// based on the specified query expression parameter.
        /// </summary>
        /// <param name="entityQuery">An EntityQuery that encapsulates a dynamic query to the persistence framework. The query may be null.</param>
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
        /// This type supports the framework infrastructure and is not intended to be used
        /// directly from your code. Retrieves the count of rows in the data source
        /// based on the specified query expression parameter.
        /// </summary>
        /// <param name="entityQuery">An EntityQuery that encapsulates a dynamic query to the persistence framework. The query may be null.</param>
        /// <param name="commandTimeout">The command timeout value in seconds to use for this database query.</param>
        internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
        {
            // Passing true allows one retry after a deadlock.
            return GetCollectionCount(entityQuery, commandTimeout, true);
        }

        /// <summary>
        /// This type supports the framework infrastructure and is not intended to be used
        /// directly from your code. Retrieves the count of rows in the data source
        /// based on the specified query expression parameter.
        /// </summary>
        /// <param name="entityQuery">An EntityQuery that encapsulates a dynamic query to the persistence framework. The query may be null.</param>
        /// <param name="commandTimeout">The command timeout value in seconds to use for this database query.</param>
        /// <param name="reTryOnSqlException">Indicates if this method should call itself one more time if a SqlException is captured. This avoid deadlock errors the application is being heavily accessed.</param>
        private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
            var sql = new System.Text.StringBuilder();
            // COUNT over ID counts matching rows. With joins from the query, each joined row
            // counts, so the result can differ from the number of distinct notifications.
            sql.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", "ASSET_CUSTOM_NOTIFICATIONS", "ID");
            if (entityQuery != null)
            {
                // The join and where clause are the same ones GetSelectStatement uses, so the
                // count matches the unpaged result of the same query.
                sql.Append(entityQuery.GetJoinStatement(null));
                sql.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
            }
            try
            {
                // The cast assumes COUNT returns an int, which holds for SQL Server COUNT. No
                // parameters are added here, so nothing needs clearing.
                return (int)DataAccessService.ExecuteScalar(System.Data.CommandType.Text, sql.ToString(), commandTimeout);
            }
            catch (System.Data.SqlClient.SqlException exception)
            {
                if (reTryOnSqlException && exception.Number == 1205)
                {
                    Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", System.Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(exception)), LoggingManagement.LogEntryLevel.Error);
                    // A deadlock is retried once; the retry passes false so a second deadlock
                    // propagates.
                    return GetCollectionCount(entityQuery, commandTimeout, false); // This will avoid entering this block more than once.
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// This type supports the framework infrastructure and is not intended to be used
        /// directly from your code. Gets a configured IDataReader for Fenvolia.cSupport.Entities.AssetCustomNotification instances based
        /// on the specific load span and query.
        /// </summary>
        /// <exception cref="ArgumentNullException">The loadSpan parameter is null.</exception>
        /// <remarks>It is the callers responsibility to close the IDataReader when finished.</remarks>
        /// <returns>A configured IDataReader based on the specific load span and query.</returns>
        protected System.Data.IDataReader GetReader(Fenvolia.cSupport.Entities.LoadSpans.AssetCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery)
        {
            // This overload always uses 30 seconds, so single-entity loads ignore the query's
            // SqlTimeout.
            return GetReader(loadSpan, entityQuery, 30);
        }

        /// <summary>
        /// This type supports the framework infrastructure and is not intended to be used
        /// directly from your code. Gets a configured IDataReader for Fenvolia.cSupport.Entities.AssetCustomNotification instances based
        /// on the specific load span and query.
        /// </summary>
        /// <exception cref="ArgumentNullException">The loadSpan parameter is null.</exception>
        /// <remarks>It is the callers responsibility to close the IDataReader when finished.</remarks>
        /// <returns>A configured IDataReader based on the specific load span and query.</returns>
        protected System.Data.IDataReader GetReader(Fenvolia.cSupport.Entities.LoadSpans.AssetCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            System.Data.IDataReader reader = null;
            var selectSql = GetSelectStatement(loadSpan, entityQuery);
            // The reader is handed to the caller open; every caller here closes it in a finally
            // block.
            DataAccessService.Execute(System.Data.CommandType.Text, selectSql, out reader, commandTimeout);
            return reader;
        }

        /// <summary>
        /// This type supports the framework infrastructure and is not intended to be used
        /// directly from your code. Loads a provided Fenvolia.cSupport.Entities.AssetCustomNotification instance with values from the supplied
        /// IDataReader implementation. Values on the IDataReader are expected to be in the order
        /// defined in the query statement. If the reader is not positioned correctly; unpredictable
        /// behavior will occur. If the supplied instance is in a dirty state already; data in the reader will not overwrite the dirty data.
        /// </summary>
        /// <param name="reader">The IDataReader implementation that contains the load span data that needs to be loaded</param>
        /// <returns>Returns a fully populated Fenvolia.cSupport.Entities.AssetCustomNotification instance.</returns>
        protected Fenvolia.cSupport.Entities.AssetCustomNotification LoadFromReader(Fenvolia.cSupport.Entities.AssetCustomNotification assetCustomNotification, System.Data.IDataReader reader)
        {
            ValidateEntity(assetCustomNotification, "assetCustomNotification");
            // When the span asks for no properties, the instance comes back unchanged, with only
            // what its constructor set.
            if (assetCustomNotification.LoadSpan.LoadProperties)
            {
                assetCustomNotification.SetLoadingStatus(true);
                // Same Load-and-not-Dirty test as GetColumnsToSelect. Reading a column that the
                // SELECT did not include would not find it in the reader.
                if (assetCustomNotification.LoadSpan.Subject.Load && assetCustomNotification.LoadSpan.Subject.State != Entities.LoadSpans.LoadSpanState.Dirty)
                {
                    // The third argument is the fallback handed to GetValueFromReader. A NULL
                    // column therefore comes back as string.Empty, false, Guid.Empty, or -1 cast
                    // to EmailPriority.
                    assetCustomNotification.Subject = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "SUBJECT", string.Empty);
                }
                if (assetCustomNotification.LoadSpan.Message.Load && assetCustomNotification.LoadSpan.Message.State != Entities.LoadSpans.LoadSpanState.Dirty)
                {
                    assetCustomNotification.Message = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "MESSAGE_TEXT", string.Empty);
                }
                if (assetCustomNotification.LoadSpan.IncludeAttachments.Load && assetCustomNotification.LoadSpan.IncludeAttachments.State != Entities.LoadSpans.LoadSpanState.Dirty)
                {
                    assetCustomNotification.IncludeAttachments = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "INCLUDE_ATTACHMENTS_FROM_ASSET", false);
                }
                if (assetCustomNotification.LoadSpan.Guid.Load && assetCustomNotification.LoadSpan.Guid.State != Entities.LoadSpans.LoadSpanState.Dirty)
                {
                    // Guid.Empty here pairs with Insert and Update, which write Guid.Empty as
                    // NULL, so an empty Guid survives a save-and-load round trip.
                    assetCustomNotification.Guid = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "GUID", System.Guid.Empty);
                }
                if (assetCustomNotification.LoadSpan.DeliveryPriority.Load && assetCustomNotification.LoadSpan.DeliveryPriority.State != Entities.LoadSpans.LoadSpanState.Dirty)
                {
                    assetCustomNotification.DeliveryPriority = (Entities.EmailPriority)Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "DELIV_PRIORITY", -1);
                }
                assetCustomNotification.SetLoadingStatus(false);
            }
            return assetCustomNotification;
        }

        /// <summary>
        /// This type supports the framework infrastructure and is not intended to be used
        /// directly from your code. Builds the select statement based on the specified loadspan and query.
        /// </summary>
        /// <exception cref="ArgumentNullException">The loadSpan parameter is null.</exception>
        /// <returns>A configured string value based on the specific load span and query.</returns>
        protected string GetSelectStatement(Fenvolia.cSupport.Entities.LoadSpans.AssetCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            var sql = new System.Text.StringBuilder("SELECT ");

            var columnsToSelect = GetColumnsToSelect(loadSpan);

            sql.Append(columnsToSelect);

            // Add on a sequence column used for paging.
            if (entityQuery != null && entityQuery.EnablePaging)
            {
                sql.Append(", ROW_NUMBER() OVER(ORDER BY ");

                // If no sort was specified; use the primary key.
                if (string.IsNullOrEmpty(entityQuery.SortExpression))
                {
                    sql.Append(string.Format("{0}.{1}", "ASSET_CUSTOM_NOTIFICATIONS", "ID"));
                }
                else
                {
                    sql.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
                }

                sql.Append(") as RowNum");
            }
            sql.AppendFormat(" FROM {0} ", "ASSET_CUSTOM_NOTIFICATIONS");
            if (entityQuery != null)
            {
                // GetJoinStatement receives null here, in the same way as in GetCollectionCount.
                sql.Append(entityQuery.GetJoinStatement(null));
                sql.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
            }
            // When paging, the sort is applied through ROW_NUMBER() OVER(ORDER BY ...) instead. An
            // ORDER BY inside the derived table built below is not allowed by SQL Server without
            // TOP, so the plain ORDER BY is added only for unpaged queries.
            if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging) // Only use the user supplied sort when paging is not used. Paging wraps the results in a select.
            {
                sql.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
            }
            if (entityQuery != null && entityQuery.EnablePaging)
            {
                sql.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
                // Paging wraps the whole inner query as a derived table aliased
                // ASSET_CUSTOM_NOTIFICATIONS, so the table-qualified column list from
                // GetColumnsToSelect still resolves in the outer SELECT. RowNum is 1-based and the
                // range is inclusive: StartRowIndex 20 with MaximumRows 10 gives BETWEEN 21 AND
                // 30, and StartRowIndex 0 with MaximumRows 25 gives BETWEEN 1 AND 25. The Insert
                // at position 0 must run after the inner statement is complete.
                sql.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", "ASSET_CUSTOM_NOTIFICATIONS", (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
            }

            return sql.ToString();
        }

        /// <summary>
        /// This type supports the framework infrastructure and is not intended to be used
        /// directly from your code. Gets the columns to select based on the specified loadspan.
        /// </summary>
        /// <exception cref="ArgumentNullException">The loadSpan parameter is null.</exception>
        /// <returns>A configured list of columns based on the specific load span</returns>
        protected string GetColumnsToSelect(Fenvolia.cSupport.Entities.LoadSpans.AssetCustomNotificationLoadSpan loadSpan)
        {
            var sql = new System.Text.StringBuilder();
            // ID is always selected first, whatever the load span says, because the loading code
            // reads "ID" from every row to construct the entity.
            sql.AppendFormat("{0}.{1}", "ASSET_CUSTOM_NOTIFICATIONS", "ID");

            // A field that is dirty on the span is not selected, so pending in-memory edits are
            // never overwritten. These conditions must stay identical to the ones in
            // LoadFromReader, which reads exactly the columns chosen here.
            if (loadSpan.Subject.Load && loadSpan.Subject.State != Entities.LoadSpans.LoadSpanState.Dirty)
            {
                sql.AppendFormat(", {0}.[{1}]", "ASSET_CUSTOM_NOTIFICATIONS", "SUBJECT");
            }
            if (loadSpan.Message.Load && loadSpan.Message.State != Entities.LoadSpans.LoadSpanState.Dirty)
            {
                sql.AppendFormat(", {0}.[{1}]", "ASSET_CUSTOM_NOTIFICATIONS", "MESSAGE_TEXT");
            }
            if (loadSpan.IncludeAttachments.Load && loadSpan.IncludeAttachments.State != Entities.LoadSpans.LoadSpanState.Dirty)
            {
                sql.AppendFormat(", {0}.[{1}]", "ASSET_CUSTOM_NOTIFICATIONS", "INCLUDE_ATTACHMENTS_FROM_ASSET");
            }
            if (loadSpan.Guid.Load && loadSpan.Guid.State != Entities.LoadSpans.LoadSpanState.Dirty)
            {
                sql.AppendFormat(", {0}.[{1}]", "ASSET_CUSTOM_NOTIFICATIONS", "GUID");
            }
            if (loadSpan.DeliveryPriority.Load && loadSpan.DeliveryPriority.State != Entities.LoadSpans.LoadSpanState.Dirty)
            {
                sql.AppendFormat(", {0}.[{1}]", "ASSET_CUSTOM_NOTIFICATIONS", "DELIV_PRIORITY");
            }
            return sql.ToString();
        }
    }
}
