using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Web.Mail;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;

namespace Fenvolia.cSupport.Providers.Generated
{
    /// <summary>
    /// The base class of a data access provider for <see cref="IncidentCustomNotification"/> entity objects.
    /// </summary>
    internal abstract class IncidentCustomNotificationProviderBase : ProviderBase
    {
        /// <summary>
        /// Gets an instance of <see cref="IncidentCustomNotification"/> populated by its identifier.
        /// </summary>
        /// <param name="identifier">The value of the identifier of the IncidentCustomNotification to get.</param>
        /// <param name="loadSpan">The load span defining what should be loaded</param>
        /// <exception cref="EntryNotFoundException">Thrown if an entry with the given identifier does not exist.</exception>
        internal virtual IncidentCustomNotification Get(int identifier, IncidentCustomNotificationLoadSpan loadSpan)
        {
            // The entity is created with only its identifier and span, and Load fills it or throws
            // EntryNotFoundException if no row matches.
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            IncidentCustomNotification incidentCustomNotification = new IncidentCustomNotification(identifier, loadSpan);
            return Load(incidentCustomNotification);
        }
        
        /// <summary>
        /// Fills the properties of the given <see cref="IncidentCustomNotificationBase"/> <paramref name="incidentCustomNotification"/>
        /// for which its <see cref="EntityLoadSpan.Load"/> property is set by populating with data from its underlying table row.
        /// The <paramref name="incidentCustomNotification"/> object must have a valid identifier.
        /// </summary>
        /// <param name="incidentCustomNotification">The instance of IncidentCustomNotificationBase to fill.</param>
        internal virtual void Fill(IncidentCustomNotificationBase incidentCustomNotification)
        {
            Load(incidentCustomNotification);
        }

        /// <summary>
        /// Persists the data of the given <see cref="IncidentCustomNotification"/> object.
        /// </summary>
        /// <param name="incidentCustomNotification">The not identifiable instance of IncidentCustomNotification to insert.</param>
        internal virtual void Insert(IncidentCustomNotification incidentCustomNotification)
        {
            Insert(incidentCustomNotification, true);
        }
        
        private void Insert(IncidentCustomNotification incidentCustomNotification, bool reTryOnSqlException)
        {
            ValidateEntity(incidentCustomNotification, "incidentCustomNotification", false);
            ValidateLoadSpan(incidentCustomNotification.LoadSpan, "incidentCustomNotification.LoadSpan");

            // The identifier stays 0 unless the output parameter is read after a successful
            // execute.
            int identifier = 0;
            
            try
            {
                StringBuilder builder = new StringBuilder("INSERT INTO CUSTOM_NOTIFICATIONS");

                // Each dirty property below appends a bracketed column to the column list and a
                // matching parameter to the values list, each ending with a comma. This assumes at
                // least one of these seven properties is dirty whenever IsDirty is set. Otherwise
                // the trailing-comma removal below would strip the opening parenthesis instead.
                if (incidentCustomNotification.LoadSpan.IsDirty)
                {
                    builder.Append(" (");
                    StringBuilder valuesBuilder = new StringBuilder(" VALUES (");

                    if (incidentCustomNotification.LoadSpan.Subject.State == LoadSpanState.Dirty)
                    {
                        // A null Subject is stored as NULL, but LoadFromReader returns
                        // string.Empty for a NULL column, so null does not survive a save and
                        // reload.
                        if (incidentCustomNotification.Subject == null)
                        {
                            DataAccessService.AddParameter("@Subject", DataDefinitionsBase.SubjectColumn, (System.DBNull.Value));
                        }
                        else
                        {
                            DataAccessService.AddParameter("@Subject", DataDefinitionsBase.SubjectColumn, (incidentCustomNotification.Subject));
                        }

                        builder.AppendFormat("[{0}],", IncidentCustomNotificationProviderBase.DataDefinitionsBase.Subject);
                        valuesBuilder.Append("@Subject,");
                    }

                    if (incidentCustomNotification.LoadSpan.Message.State == LoadSpanState.Dirty)
                    {
                        if (incidentCustomNotification.Message == null)
                        {
                            DataAccessService.AddParameter("@Message", DataDefinitionsBase.MessageColumn, (System.DBNull.Value));
                        }
                        else
                        {
                            DataAccessService.AddParameter("@Message", DataDefinitionsBase.MessageColumn, (incidentCustomNotification.Message));
                        }

                        builder.AppendFormat("[{0}],", IncidentCustomNotificationProviderBase.DataDefinitionsBase.Message);
                        valuesBuilder.Append("@Message,");
                    }

                    if (incidentCustomNotification.LoadSpan.IncludeAttachments.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@IncludeAttachments", DataDefinitionsBase.IncludeAttachmentsColumn, (incidentCustomNotification.IncludeAttachments));

                        builder.AppendFormat("[{0}],", IncidentCustomNotificationProviderBase.DataDefinitionsBase.IncludeAttachments);
                        valuesBuilder.Append("@IncludeAttachments,");
                    }

                    if (incidentCustomNotification.LoadSpan.Guid.State == LoadSpanState.Dirty)
                    {
                        // Guid.Empty is written as NULL, and LoadFromReader maps a NULL column
                        // back to Guid.Empty, so an empty Guid round-trips.
                        if (incidentCustomNotification.Guid == Guid.Empty)
                        {
                            DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, (System.DBNull.Value));
                        }
                        else
                        {
                            DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, (incidentCustomNotification.Guid));
                        }

                        builder.AppendFormat("[{0}],", IncidentCustomNotificationProviderBase.DataDefinitionsBase.Guid);
                        valuesBuilder.Append("@Guid,");
                    }

                    if (incidentCustomNotification.LoadSpan.NotificationEvent.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@NotificationEvent", DataDefinitionsBase.NotificationEventColumn, ((long)incidentCustomNotification.NotificationEvent));

                        builder.AppendFormat("[{0}],", IncidentCustomNotificationProviderBase.DataDefinitionsBase.NotificationEvent);
                        valuesBuilder.Append("@NotificationEvent,");
                    }

                    if (incidentCustomNotification.LoadSpan.Recipients.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@Recipients", DataDefinitionsBase.RecipientsColumn, ((int)incidentCustomNotification.Recipients));

                        builder.AppendFormat("[{0}],", IncidentCustomNotificationProviderBase.DataDefinitionsBase.Recipients);
                        valuesBuilder.Append("@Recipients,");
                    }

                    if (incidentCustomNotification.LoadSpan.DeliveryPriority.State == LoadSpanState.Dirty)
                    {
                        // The enum is first converted to int and then narrowed to short to match
                        // the Int16 column definition.
                        DataAccessService.AddParameter("@DeliveryPriority", DataDefinitionsBase.DeliveryPriorityColumn, ((short)(int)incidentCustomNotification.DeliveryPriority));

                        builder.AppendFormat("[{0}],", IncidentCustomNotificationProviderBase.DataDefinitionsBase.DeliveryPriority);
                        valuesBuilder.Append("@DeliveryPriority,");
                    }

                    // Removing Last ","s
                    builder.Remove(builder.Length - 1, 1);
                    valuesBuilder.Remove(valuesBuilder.Length - 1, 1);
                    valuesBuilder.Append(")");
                    builder.Append(")");
                    builder.Append(valuesBuilder.ToString());
                }
                else
                {
                    // With no dirty property, the row is created entirely from the column defaults
                    // and only the new identity is returned.
                    builder.Append(" DEFAULT VALUES");
                }
                
                DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
                // SCOPE_IDENTITY returns the identity generated in this batch's scope, so identity
                // values produced by triggers on the table are not picked up. The value comes back
                // through the @identifier output parameter added above.
                builder.Append(" SET @identifier = SCOPE_IDENTITY()");
                
                DataAccessService.Execute(CommandType.Text, builder.ToString());
                DataAccessService.GetParameterValue("@identifier", out identifier);
            }
            catch (SqlException e)
            {
                // Error 1205 is the SQL Server deadlock-victim error. Only that error is retried,
                // and only once, because the recursive call passes false. Every other SqlException
                // is rethrown unchanged.
                if (reTryOnSqlException && e.Number == 1205)
                {
                    LoggingManager.Publish(
                        string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(e)
                        ), LogEntryLevel.Warning);

                    // Again with one retry
                    DataAccessService.ClearParameters();
                    Insert(incidentCustomNotification, false);
                    return;
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                // This runs after the retry as well, so the shared parameter list is always left
                // empty once the insert returns or throws.
                DataAccessService.ClearParameters();
            }

            incidentCustomNotification.SetIdentifier(identifier);
        }

        /// <summary>
        /// Update the data of the given <see cref="IncidentCustomNotification"/> object to the underlying data source.
        /// </summary>
        /// <param name="incidentCustomNotification">The identifiable instance of IncidentCustomNotification to update.</param>
        internal virtual void Update(IncidentCustomNotification incidentCustomNotification)
        {
            Update(incidentCustomNotification, true);
        }

        private void Update(IncidentCustomNotification incidentCustomNotification, bool reTryOnSqlException)
        {
            ValidateEntity(incidentCustomNotification, "incidentCustomNotification");
            ValidateLoadSpan(incidentCustomNotification.LoadSpan, "incidentCustomNotification.LoadSpan");

            // Nothing is sent when no base property is dirty. The SET list below relies on at
            // least one of the seven properties being dirty once IsBaseDirty is true, since the
            // last comma is stripped unconditionally.
            if (!incidentCustomNotification.LoadSpan.IsBaseDirty)
            {
                return;
            }

            StringBuilder builder = new StringBuilder("UPDATE CUSTOM_NOTIFICATIONS SET ");

            try
            {
                if (incidentCustomNotification.LoadSpan.Subject.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@Subject", DataDefinitionsBase.SubjectColumn, (incidentCustomNotification.Subject));

                    builder.AppendFormat("[{0}]{1}", IncidentCustomNotificationProviderBase.DataDefinitionsBase.Subject, " = @Subject,");
                }

                if (incidentCustomNotification.LoadSpan.Message.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@Message", DataDefinitionsBase.MessageColumn, (incidentCustomNotification.Message));

                    builder.AppendFormat("[{0}]{1}", IncidentCustomNotificationProviderBase.DataDefinitionsBase.Message, " = @Message,");
                }

                if (incidentCustomNotification.LoadSpan.IncludeAttachments.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@IncludeAttachments", DataDefinitionsBase.IncludeAttachmentsColumn, (incidentCustomNotification.IncludeAttachments));

                    builder.AppendFormat("[{0}]{1}", IncidentCustomNotificationProviderBase.DataDefinitionsBase.IncludeAttachments, " = @IncludeAttachments,");
                }

                if (incidentCustomNotification.LoadSpan.Guid.State == LoadSpanState.Dirty)
                {
                    if (incidentCustomNotification.Guid == Guid.Empty)
                    {
                        DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, (System.DBNull.Value));
                    }
                    else
                    {
                        DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, (incidentCustomNotification.Guid));
                    }

                    builder.AppendFormat("[{0}]{1}", IncidentCustomNotificationProviderBase.DataDefinitionsBase.Guid, " = @Guid,");
                }

                if (incidentCustomNotification.LoadSpan.NotificationEvent.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@NotificationEvent", DataDefinitionsBase.NotificationEventColumn, ((long)incidentCustomNotification.NotificationEvent));

                    builder.AppendFormat("[{0}]{1}", IncidentCustomNotificationProviderBase.DataDefinitionsBase.NotificationEvent, " = @NotificationEvent,");
                }

                if (incidentCustomNotification.LoadSpan.Recipients.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@Recipients", DataDefinitionsBase.RecipientsColumn, ((int)incidentCustomNotification.Recipients));

                    builder.AppendFormat("[{0}]{1}", IncidentCustomNotificationProviderBase.DataDefinitionsBase.Recipients, " = @Recipients,");
                }

                if (incidentCustomNotification.LoadSpan.DeliveryPriority.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@DeliveryPriority", DataDefinitionsBase.DeliveryPriorityColumn, ((short)(int)incidentCustomNotification.DeliveryPriority));

                    builder.AppendFormat("[{0}]{1}", IncidentCustomNotificationProviderBase.DataDefinitionsBase.DeliveryPriority, " = @DeliveryPriority,");
                }

                // Removing Last ","
                // Using substraction by 1 to remove ","
                builder.Remove(builder.Length - 1, 1);

                // The WHERE parameter is added after the SET parameters. Parameters are matched by
                // name, so this order does not matter to the statement.
                builder.Append(" WHERE ID = @identifier");

                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, incidentCustomNotification.Identifier);

                DataAccessService.Execute(CommandType.Text, builder.ToString());
            }
            catch (SqlException e)
            {
                if (reTryOnSqlException && e.Number == 1205)
                {
                    LoggingManager.Publish(
                        string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(e)
                        ), LogEntryLevel.Warning);

                    // Parameters are cleared before the retry because the recursive call adds
                    // every SET parameter and @identifier again.
                    DataAccessService.ClearParameters();
                    Update(incidentCustomNotification, false);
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

        #region Load

        /// <summary>
        /// Loads data into the given instance of the <see cref="IncidentCustomNotification"/> class from its data source.
        /// </summary>
        /// <param name="incidentCustomNotification">The instance of IncidentCustomNotification for which its data should be loaded.</param>
        /// <returns>A reference to the fully loaded IncidentCustomNotification object.</returns>
        protected IncidentCustomNotification Load(IncidentCustomNotificationBase incidentCustomNotification)
        {
            ValidateEntity(incidentCustomNotification, "incidentCustomNotification");

            EntityQuery entityQuery = new EntityQuery();
            // The condition refers to @identifier, which is added to the shared parameter list
            // before the reader is opened. The overloads it calls do not clear parameters on their
            // own retry, so the value is still present when the select is re-run.
            entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", IncidentCustomNotificationProviderBase.DataDefinitionsBase.Table, IncidentCustomNotificationProviderBase.DataDefinitionsBase.Identifier);

            try
            {
                // The parameter must be in place before Load runs the select, and the finally
                // block removes it whether the row is found or not.
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, incidentCustomNotification.Identifier);

                return Load(incidentCustomNotification, entityQuery);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Loads the given <see cref="IncidentCustomNotification"/> object from the underlying data source.
        /// <para>Note: This function uses Entity Span to define fields selected.</para>
        /// </summary>
        /// <param name="incidentCustomNotification">The requesting instance of IncidentCustomNotification</param>
        /// <param name="entityQuery">The custom WHERE Clause to affect the query, using Entity Query.</param>
        /// <returns>the requesting instance of IncidentCustomNotification.</returns>
        protected IncidentCustomNotification Load(IncidentCustomNotificationBase incidentCustomNotification, EntityQuery entityQuery)
        {
            return Load(incidentCustomNotification, entityQuery, true);
        }

        private IncidentCustomNotification Load(IncidentCustomNotificationBase incidentCustomNotification, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            ValidateEntity(incidentCustomNotification, "incidentCustomNotification");

            IDataReader reader = null;

            try
            {
                reader = GetReader(incidentCustomNotification.LoadSpan, entityQuery);

                if (reader != null && reader.Read())
                {
                    // The cast requires the instance to be an IncidentCustomNotification, even
                    // though this overload accepts the base type. Fill passes its argument
                    // straight through, so the same requirement applies there.
                    return LoadFromReader((IncidentCustomNotification)incidentCustomNotification, reader);
                }
                else
                {
                    // A missing row is reported as EntryNotFoundException carrying the identifier,
                    // not as a null return. Get depends on this to honour its documented
                    // exception.
                    EntryNotFoundException notFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");

                    notFoundException.AdditionalInformation.Add("Identifier", incidentCustomNotification.Identifier.ToString());

                    throw notFoundException;
                }
            }
            catch (SqlException e)
            {
                if (reTryOnSqlException && e.Number == 1205)
                {
                    LoggingManager.Publish(
                        string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(e)
                        ), LogEntryLevel.Warning);

                    // Again one more retry.
                    if (reader != null)
                    {
                        reader.Close();
                    }

                    return Load(incidentCustomNotification, entityQuery, false);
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
        /// Loads the first <see cref="IncidentCustomNotification"/> object from the underlying data source
        /// that matches the <paramref name="entityQuery"/>.
        /// <para>Note: This function uses Entity Span to define fields selected.</para>
        /// </summary>
        /// <param name="loadSpan">The span of properties to load.</param>
        /// <param name="entityQuery">The custom WHERE Clause to affect the query, using Entity Query.</param>
        /// <returns>A reference to the loaded IncidentCustomNotification, or null if none was found.</returns>
        protected IncidentCustomNotification Load(IncidentCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery)
        {
            return Load(loadSpan, entityQuery, true);
        }

        private IncidentCustomNotification Load(IncidentCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;

            try
            {
                reader = GetReader(loadSpan, entityQuery);

                if (reader != null && reader.Read())
                {
                    // The identifier is read by the literal column name "ID". GetColumnsToSelect
                    // always selects that column whatever the load span says.
                    IncidentCustomNotification incidentCustomNotification = new IncidentCustomNotification(DataAccessHelper.GetValueFromReader(reader, "ID", default(int)), loadSpan);

                    return LoadFromReader(incidentCustomNotification, reader);
                }
                {
                    // Unlike the entity overload, an empty result here yields null rather than an
                    // exception.
                    return null;
                }
            }
            catch (SqlException e)
            {
                if (reTryOnSqlException && e.Number == 1205)
                {
                    LoggingManager.Publish(
                        string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(e)
                        ), LogEntryLevel.Warning);

                    // Again one more retry.
                    if (reader != null)
                    {
                        reader.Close();
                    }

                    return Load(loadSpan, entityQuery, false);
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

        #endregion // Load.

        #region LoadCollection

        /// <summary>
        /// Loads a collection of <see cref="IncidentCustomNotification"/> objects from the underlying data source.
        /// and defined by the <paramref name="entityQuery"/>.
        /// <para>Note: This function uses Entity Span to define fields selected.</para>
        /// </summary>
        /// <param name="loadSpan">The span of properties to load.</param>
        /// <param name="entityQuery">The custom WHERE Clause to affect the query, using Entity Query.</param>
        /// <returns>A reference to the loaded IncidentCustomNotification Key Collection.</returns>
        protected virtual IncidentCustomNotificationCollection LoadCollection(IncidentCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery)
        {
            if (entityQuery != null)
            {
                return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
            }

            // Else send default Timeout.
            return LoadCollection(loadSpan, entityQuery, 30);
        }

        /// <summary>
        /// Loads a collection of <see cref="IncidentCustomNotification"/> objects from the underlying data source.
        /// and defined by the <paramref name="entityQuery"/>.
        /// <para>Note: This function uses Entity Span to define fields selected.</para>
        /// </summary>
        /// <param name="loadSpan">The span of properties to load.</param>
        /// <param name="entityQuery">The custom WHERE Clause to affect the query, using Entity Query.</param>
        /// <param name="commandTimeout">The SQL Timeout in seconds to wait for the query to execute.</param>
        /// <returns>A reference to the loaded IncidentCustomNotification Key Collection.</returns>
        protected virtual IncidentCustomNotificationCollection LoadCollection(IncidentCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
        }

        private IncidentCustomNotificationCollection LoadCollection(IncidentCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;

            try
            {
                IncidentCustomNotificationCollection incidentCustomNotificationCollection = new IncidentCustomNotificationCollection();

                reader = GetReader(loadSpan, entityQuery, commandTimeout);

                if (reader != null && reader.Read())
                {
                    // IsLoading stays true only while rows are being added, and it is reset once
                    // the reader is exhausted. An empty result returns an empty collection without
                    // touching the flag.
                    incidentCustomNotificationCollection.IsLoading = true;
                    IncidentCustomNotification incidentCustomNotification;

                    do
                    {
                        incidentCustomNotification = new IncidentCustomNotification(DataAccessHelper.GetValueFromReader(reader, "ID", default(int)), loadSpan);
                        incidentCustomNotificationCollection.Add(LoadFromReader(incidentCustomNotification, reader));

                    } while (reader.Read());

                    incidentCustomNotificationCollection.IsLoading = false;
                }

                return incidentCustomNotificationCollection;
            }
            catch (SqlException e)
            {
                if (reTryOnSqlException && e.Number == 1205)
                {
                    LoggingManager.Publish(
                        string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(e)
                        ), LogEntryLevel.Warning);

                    // Again one more retry.
                    if (reader != null)
                    {
                        reader.Close();
                    }

                    // In this case We have to throw out the collection which was allocated, and also this collection
                    // will be the one returned from this function.
                    return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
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

        #endregion // LoadCollection.

        #region GetCollectionCount

        /// <summary>
        /// Gets an <see cref="Int32"/> value of the number of IncidentCustomNotification objects that exist
        /// in the underlying data source.
        /// </summary>
        /// <returns>An int value of the resulting count.</returns>
        internal int GetCollectionCount(EntityQuery entityQuery)
        {
            if (entityQuery != null)
            {
                return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
            }

            // Else send default Timeout.
            return GetCollectionCount(entityQuery, 30);
        }

        /// <summary>
        /// Gets an <see cref="Int32"/> value of the number of IncidentCustomNotification objects that exist
        /// in the underlying data source.
        /// </summary>
        /// <returns>An int value of the resulting count.</returns>
        internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
        {
            return GetCollectionCount(entityQuery, commandTimeout, true);
        }

        private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
            StringBuilder builder = new StringBuilder();
            // Only the join and WHERE parts of the query are applied; sort and paging settings do
            // not change a count. COUNT returns an SQL int, which is why the scalar is unboxed
            // directly to int.
            builder.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", IncidentCustomNotificationProviderBase.DataDefinitionsBase.Table, IncidentCustomNotificationProviderBase.DataDefinitionsBase.Identifier);

            if (entityQuery != null)
            {
                builder.Append(entityQuery.GetJoinStatement(null));
                builder.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
            }

            try
            {
                return (int)DataAccessService.ExecuteScalar(CommandType.Text, builder.ToString(), commandTimeout);
            }
            catch (SqlException e)
            {
                if (reTryOnSqlException && e.Number == 1205)
                {
                    LoggingManager.Publish(
                        string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(e)
                        ), LogEntryLevel.Warning);

                    // A count adds no parameters, so the retry re-runs the same text with nothing
                    // to clear.
                    return GetCollectionCount(entityQuery, commandTimeout, false);
                }
                else
                {
                    throw;
                }
            }
        }

        #endregion // GetCollectionCount

        #region Helpers

        /// <summary>
        /// Gets an <see cref="IDataReader"/> with its command behavior set to CloseConnection for the result
        /// of the select statement execution.
        /// </summary>
        /// <param name="loadSpan">The span of properties of the IncidentCustomNotification to load.</param>
        /// <param name="entityQuery">The custom WHERE Clause to affect the query, using Entity Query.</param>
        /// <returns>A reference to the Reader result from the select statement execution.</returns>
        protected IDataReader GetReader(IncidentCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery)
        {
            return GetReader(loadSpan, entityQuery, 30);
        }

        /// <summary>
        /// Gets an <see cref="IDataReader"/> with its command behavior set to CloseConnection for the result
        /// of the select statement execution.
        /// </summary>
        /// <param name="loadSpan">The span of properties of the IncidentCustomNotification to load.</param>
        /// <param name="entityQuery">The custom WHERE Clause to affect the query, using Entity Query.</param>
        /// <param name="commandTimeout">The SQL Timeout in seconds to wait for the query to execute.</param>
        /// <returns>A reference to the Reader result from the select statement execution.</returns>
        protected IDataReader GetReader(IncidentCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;
            string stmt = GetSelectStatement(loadSpan, entityQuery);

            // The reader is returned open. Callers in this class close it in their finally blocks,
            // including on the retry path.
            DataAccessService.Execute(CommandType.Text, stmt, out reader, commandTimeout);

            return reader;
        }

        /// <summary>
        /// Fills the given instance of the <see cref="IncidentCustomNotification"/> that has been loaded from data
        /// that is read from the supplied <see cref="IDataReader"/> <paramref name="reader"/> with its command behavior
        /// set to CloseConnection.
        /// </summary>
        /// <param name="incidentCustomNotification">The new instance of the type IncidentCustomNotification to be
        /// loaded from the DB.</param>
        /// <param name="reader">A reference to the IDataReader containing the information to populate entity from.</param>
        protected IncidentCustomNotification LoadFromReader(IncidentCustomNotification incidentCustomNotification, IDataReader reader)
        {
            ValidateEntity(incidentCustomNotification, "incidentCustomNotification");

            if (incidentCustomNotification.LoadSpan.LoadProperties)
            {
                // The loading status brackets the property assignments below. It is set to false
                // again only when every assignment completes.
                incidentCustomNotification.SetLoadingStatus(true);
                // Properties already marked dirty are skipped, so unsaved changes on the entity
                // are not overwritten by database values. GetColumnsToSelect skips the same
                // properties, so a column is read here only if it was selected.
                if (incidentCustomNotification.LoadSpan.Subject.Load && incidentCustomNotification.LoadSpan.Subject.State != LoadSpanState.Dirty)
                {
                    incidentCustomNotification.Subject = (DataAccessHelper.GetValueFromReader(reader, IncidentCustomNotificationProviderBase.DataDefinitionsBase.Subject, string.Empty));
                }

                if (incidentCustomNotification.LoadSpan.Message.Load && incidentCustomNotification.LoadSpan.Message.State != LoadSpanState.Dirty)
                {
                    incidentCustomNotification.Message = (DataAccessHelper.GetValueFromReader(reader, IncidentCustomNotificationProviderBase.DataDefinitionsBase.Message, string.Empty));
                }

                if (incidentCustomNotification.LoadSpan.IncludeAttachments.Load && incidentCustomNotification.LoadSpan.IncludeAttachments.State != LoadSpanState.Dirty)
                {
                    incidentCustomNotification.IncludeAttachments = (DataAccessHelper.GetValueFromReader(reader, IncidentCustomNotificationProviderBase.DataDefinitionsBase.IncludeAttachments, default(bool)));
                }

                if (incidentCustomNotification.LoadSpan.Guid.Load && incidentCustomNotification.LoadSpan.Guid.State != LoadSpanState.Dirty)
                {
                    incidentCustomNotification.Guid = (DataAccessHelper.GetValueFromReader(reader, IncidentCustomNotificationProviderBase.DataDefinitionsBase.Guid, Guid.Empty));
                }

                if (incidentCustomNotification.LoadSpan.NotificationEvent.Load && incidentCustomNotification.LoadSpan.NotificationEvent.State != LoadSpanState.Dirty)
                {
                    // The column is Int64, so the boxed value is unboxed to long before the enum
                    // conversion. Unboxing straight to the enum type would fail.
                    incidentCustomNotification.NotificationEvent = ((IncidentNotifcationEvent)DataAccessHelper.GetValueFromReader(reader, IncidentCustomNotificationProviderBase.DataDefinitionsBase.NotificationEvent, default(long)));
                }

                if (incidentCustomNotification.LoadSpan.Recipients.Load && incidentCustomNotification.LoadSpan.Recipients.State != LoadSpanState.Dirty)
                {
                    incidentCustomNotification.Recipients = ((IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, IncidentCustomNotificationProviderBase.DataDefinitionsBase.Recipients, default(int)));
                }

                if (incidentCustomNotification.LoadSpan.DeliveryPriority.Load && incidentCustomNotification.LoadSpan.DeliveryPriority.State != LoadSpanState.Dirty)
                {
                    // A NULL column yields -1, which is then converted to EmailPriority. The value
                    // is unboxed to short because the column is Int16.
                    incidentCustomNotification.DeliveryPriority = ((EmailPriority)DataAccessHelper.GetValueFromReader(reader, IncidentCustomNotificationProviderBase.DataDefinitionsBase.DeliveryPriority, (short)(-1)));
                }
                incidentCustomNotification.SetLoadingStatus(false);
            }

            return incidentCustomNotification;
        }

        /// <summary>
        /// Gets a <see cref="System.String"/> contains the generated select statement.
        /// </summary>
        /// <param name="loadSpan">The load span.</param>
        /// <param name="entityQuery">The custom WHERE Clause to affect the query, using Entity Query.</param>
        /// <returns>A string contains the generated select statement.</returns>
        protected string GetSelectStatement(IncidentCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            StringBuilder builder = new StringBuilder("SELECT ");
            string columnsToSelect = GetColumnsToSelect(loadSpan);

            builder.Append(columnsToSelect);

            // With paging, a ROW_NUMBER column named RowNum is added so the outer query can cut
            // out one page. Without a sort expression, rows are numbered by ID so the numbering is
            // deterministic.
            if (entityQuery != null && entityQuery.EnablePaging)
            {
                //Add ROW_NUMBER to select clause
                builder.Append(", ROW_NUMBER() OVER(ORDER BY ");

                if (string.IsNullOrEmpty(entityQuery.SortExpression))
                {
                    builder.Append(string.Format("{0}.{1}", IncidentCustomNotificationProviderBase.DataDefinitionsBase.Table, IncidentCustomNotificationProviderBase.DataDefinitionsBase.Identifier));
                }
                else
                {
                    builder.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
                }

                builder.Append(") as RowNum");
            }

            builder.AppendFormat(" FROM {0} ", IncidentCustomNotificationProviderBase.DataDefinitionsBase.Table);

            if (entityQuery != null)
            {
                builder.Append(entityQuery.GetJoinStatement(null));
                builder.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
            }

            // ORDER BY is appended only without paging. In SQL Server an ORDER BY inside the
            // derived table used for paging is not allowed without TOP, and the order is already
            // carried by ROW_NUMBER.
            if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
            {
                builder.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
            }

            if (entityQuery != null && entityQuery.EnablePaging)
            {
                //wrap the sql to form paging and use between
                builder.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
                // StartRowIndex is zero-based and BETWEEN is inclusive. For example, StartRowIndex
                // 20 and MaximumRows 10 give RowNum BETWEEN 21 AND 30, which is ten rows.
                builder.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", IncidentCustomNotificationProviderBase.DataDefinitionsBase.Table, entityQuery.StartRowIndex + 1, entityQuery.StartRowIndex + entityQuery.MaximumRows);
            }

            return builder.ToString();
        }

        /// <summary>
        /// Gets a <see cref="System.String"/> that contains the columns that should be selected based on
        /// the <paramref name="loadSpan"/> specified.
        /// </summary>
        /// <param name="loadSpan">The load span.</param>
        /// <returns>A string that contains the columns to select.</returns>
        protected string GetColumnsToSelect(IncidentCustomNotificationLoadSpan loadSpan)
        {
            StringBuilder builder = new StringBuilder();

            // ID is always selected, since the collection loaders build each entity from it and
            // the paging ORDER BY falls back to it.
            builder.AppendFormat("{0}.{1}", IncidentCustomNotificationProviderBase.DataDefinitionsBase.Table, IncidentCustomNotificationProviderBase.DataDefinitionsBase.Identifier);

            if (loadSpan.Subject.Load && loadSpan.Subject.State != LoadSpanState.Dirty)
            {
                builder.AppendFormat(", {0}.[{1}]", IncidentCustomNotificationProviderBase.DataDefinitionsBase.Table, IncidentCustomNotificationProviderBase.DataDefinitionsBase.Subject);
            }

            if (loadSpan.Message.Load && loadSpan.Message.State != LoadSpanState.Dirty)
            {
                builder.AppendFormat(", {0}.[{1}]", IncidentCustomNotificationProviderBase.DataDefinitionsBase.Table, IncidentCustomNotificationProviderBase.DataDefinitionsBase.Message);
            }

            if (loadSpan.IncludeAttachments.Load && loadSpan.IncludeAttachments.State != LoadSpanState.Dirty)
            {
                builder.AppendFormat(", {0}.[{1}]", IncidentCustomNotificationProviderBase.DataDefinitionsBase.Table, IncidentCustomNotificationProviderBase.DataDefinitionsBase.IncludeAttachments);
            }

            if (loadSpan.Guid.Load && loadSpan.Guid.State != LoadSpanState.Dirty)
            {
                builder.AppendFormat(", {0}.[{1}]", IncidentCustomNotificationProviderBase.DataDefinitionsBase.Table, IncidentCustomNotificationProviderBase.DataDefinitionsBase.Guid);
            }

            if (loadSpan.NotificationEvent.Load && loadSpan.NotificationEvent.State != LoadSpanState.Dirty)
            {
                builder.AppendFormat(", {0}.[{1}]", IncidentCustomNotificationProviderBase.DataDefinitionsBase.Table, IncidentCustomNotificationProviderBase.DataDefinitionsBase.NotificationEvent);
            }

            if (loadSpan.Recipients.Load && loadSpan.Recipients.State != LoadSpanState.Dirty)
            {
                builder.AppendFormat(", {0}.[{1}]", IncidentCustomNotificationProviderBase.DataDefinitionsBase.Table, IncidentCustomNotificationProviderBase.DataDefinitionsBase.Recipients);
            }

            if (loadSpan.DeliveryPriority.Load && loadSpan.DeliveryPriority.State != LoadSpanState.Dirty)
            {
                builder.AppendFormat(", {0}.[{1}]", IncidentCustomNotificationProviderBase.DataDefinitionsBase.Table, IncidentCustomNotificationProviderBase.DataDefinitionsBase.DeliveryPriority);
            }

            return builder.ToString();
        }

        #endregion // Helpers.

        #region Database Definitions

        /// <summary>
        /// Table, Column, and SP Parameter names as defined in the database.
        /// </summary>
        internal class DataDefinitionsBase
        {
            #region Definitions

            public const string Table = "CUSTOM_NOTIFICATIONS";
            public const string Identifier = "ID";
            public const string Subject = "SUBJECT";
            public const string Message = "MESSAGE_TEXT";
            public const string IncludeAttachments = "INCLUDE_ATTACHMENTS_FROM_INCIDENT";
            public const string Guid = "GUID";
            /// <summary>
            /// The property names differ from the column names, for example NotificationEvent maps
            /// to SLA_EVENT_TYPE. ResolvePropertyName is the single place that translates between
            /// them.
            /// </summary>
            public const string NotificationEvent = "SLA_EVENT_TYPE";
            public const string Recipients = "RECIPIENTS";
            public const string DeliveryPriority = "DELIV_PRIORITY";

            #endregion // Definitions.

            #region Column Infos

            public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Int32);
            /// <summary>
            /// The Subject parameter is declared with size 255, and Message is bound as an Xml
            /// parameter.
            /// </summary>
            public static readonly ColumnInfo SubjectColumn = new ColumnInfo(Subject, ParameterType.String, 255);
            public static readonly ColumnInfo MessageColumn = new ColumnInfo(Message, ParameterType.Xml);
            public static readonly ColumnInfo IncludeAttachmentsColumn = new ColumnInfo(IncludeAttachments, ParameterType.Boolean, 1);
            public static readonly ColumnInfo GuidColumn = new ColumnInfo(Guid, ParameterType.Guid, 16);
            public static readonly ColumnInfo NotificationEventColumn = new ColumnInfo(NotificationEvent, ParameterType.Int64);
            public static readonly ColumnInfo RecipientsColumn = new ColumnInfo(Recipients, ParameterType.Int32);
            public static readonly ColumnInfo DeliveryPriorityColumn = new ColumnInfo(DeliveryPriority, ParameterType.Int16);

            #endregion // Column Infos.

            #region Resolver

            /// <summary>
            /// Turns a property name at the start of a filter or sort fragment into a
            /// table-qualified column. For example, "Subject DESC" with no alias becomes
            /// "CUSTOM_NOTIFICATIONS.SUBJECT DESC".
            /// </summary>
            public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
            {
                // A null or empty alias falls back to the table name, so unaliased queries still
                // produce qualified columns.
                if (string.IsNullOrEmpty(tableAlias))
                {
                    tableAlias = Table;
                }

                // To handle property names ended with spaces. Such in case of Filter Blocks, etc.
                string prefixTable = (tableAlias + ".");

                // The text must be exactly the property name, or the name followed by a space.
                // Replace then substitutes every occurrence of the name in the text, not only the
                // leading one.
                if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
                {
                    return valueContainingPropertyName.Replace("Identifier", prefixTable + Identifier);
                }
                else if (valueContainingPropertyName.Equals("Subject") || valueContainingPropertyName.StartsWith("Subject "))
                {
                    return valueContainingPropertyName.Replace("Subject", prefixTable + Subject);
                }
                else if (valueContainingPropertyName.Equals("Message") || valueContainingPropertyName.StartsWith("Message "))
                {
                    return valueContainingPropertyName.Replace("Message", prefixTable + Message);
                }
                else if (valueContainingPropertyName.Equals("IncludeAttachments") || valueContainingPropertyName.StartsWith("IncludeAttachments "))
                {
                    return valueContainingPropertyName.Replace("IncludeAttachments", prefixTable + IncludeAttachments);
                }
                else if (valueContainingPropertyName.Equals("Guid") || valueContainingPropertyName.StartsWith("Guid "))
                {
                    return valueContainingPropertyName.Replace("Guid", prefixTable + Guid);
                }
                else if (valueContainingPropertyName.Equals("NotificationEvent") || valueContainingPropertyName.StartsWith("NotificationEvent "))
                {
                    return valueContainingPropertyName.Replace("NotificationEvent", prefixTable + NotificationEvent);
                }
                else if (valueContainingPropertyName.Equals("Recipients") || valueContainingPropertyName.StartsWith("Recipients "))
                {
                    return valueContainingPropertyName.Replace("Recipients", prefixTable + Recipients);
                }
                else if (valueContainingPropertyName.Equals("DeliveryPriority") || valueContainingPropertyName.StartsWith("DeliveryPriority "))
                {
                    return valueContainingPropertyName.Replace("DeliveryPriority", prefixTable + DeliveryPriority);
                }
                else
                {
                    // Any name other than these eight properties is rejected, so sort and filter
                    // expressions passed through EntityQuery may only use these property names.
                    throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
                }
            }

            #endregion // Resolver.
        }

        #endregion // Database Definitions.
    }
}
