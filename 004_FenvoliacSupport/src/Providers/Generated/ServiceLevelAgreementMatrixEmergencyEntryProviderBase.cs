/*
 * Maps ServiceLevelAgreementMatrixEmergencyEntry entities to rows of the SLA_MATRIX_EMERG_ENTRY
 * table. It builds parameterised SQL text at run time for inserts, updates, single-row loads,
 * collection loads and row counts. Each entity's load span controls the columns involved: only
 * properties marked Dirty are written, and only those marked Load and not Dirty are read. For that
 * reason GetColumnsToSelect and LoadFromReader must apply the same test, so the reader's columns
 * match the properties being assigned. Parameters go onto the shared DataAccessService before
 * execution and are cleared in finally blocks, so the next statement starts with an empty
 * parameter set. Each database call retries once on SQL Server error 1205, and the retry passes
 * false so a second failure propagates.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// The public entry points (Get, Fill, Insert, Update, GetCollectionCount) hand off to private
	/// overloads that carry a retry flag. Load, LoadCollection, GetReader and the SQL-building
	/// helpers are protected, so derived providers can run their own EntityQuery filters through
	/// the same column mapping.
	/// </summary>
	internal abstract class ServiceLevelAgreementMatrixEmergencyEntryProviderBase : ProviderBase
	{
        #region Get By

        /// <summary>
		/// Gets an instance of the <see cref="Entities.ServiceLevelAgreementMatrixEmergencyEntry"/> class.
		/// </summary>
        internal virtual ServiceLevelAgreementMatrixEmergencyEntry Get(int identifier, ServiceLevelAgreementMatrixEmergencyEntryLoadSpan loadSpan)
        {
			// Both checks run before the entity is built, so an invalid identifier or span fails
			// before any database work.
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

            // The new entity holds only the identifier and the span; its other properties are
            // filled from the matching row by Load.
            ServiceLevelAgreementMatrixEmergencyEntry serviceLevelAgreementMatrixEmergencyEntry = new ServiceLevelAgreementMatrixEmergencyEntry(identifier, loadSpan);
            // Load throws EntryNotFoundException when no row has this identifier, so a missing
            // entry reaches the caller as an exception rather than as null.
            return Load(serviceLevelAgreementMatrixEmergencyEntry);
        }

        /// <summary>
        /// Fills an instance of the <see cref="Entities.ServiceLevelAgreementMatrixEmergencyEntry"/> class.
        /// </summary>
        internal virtual void Fill(ServiceLevelAgreementMatrixEmergencyEntryBase serviceLevelAgreementMatrixEmergencyEntry)
        {
            // Populates the caller's existing instance in place and discards Load's return value.
            // Load casts the argument to ServiceLevelAgreementMatrixEmergencyEntry, so the object
            // must be that type at run time even though the parameter is typed as the base.
            Load(serviceLevelAgreementMatrixEmergencyEntry);
        }
		#endregion

		#region Insert
		/// <summary>
		/// Inserts an instance of the <see cref="Entities.ServiceLevelAgreementMatrixEmergencyEntry"/> class into the data store.
        /// </summary>
        internal virtual void Insert(ServiceLevelAgreementMatrixEmergencyEntry serviceLevelAgreementMatrixEmergencyEntry)
        {
            // Starts with retry enabled; the private overload passes false when it calls itself
            // after a deadlock.
            Insert(serviceLevelAgreementMatrixEmergencyEntry, true);
        }

        /// <summary>
		/// Inserts an instance of the <see cref="Entities.ServiceLevelAgreementMatrixEmergencyEntry"/> class into the data store.
		/// </summary>
        private void Insert(ServiceLevelAgreementMatrixEmergencyEntry serviceLevelAgreementMatrixEmergencyEntry, bool reTryOnSqlException)
        {
			// validate parameters
            ValidateEntity(serviceLevelAgreementMatrixEmergencyEntry, "serviceLevelAgreementMatrixEmergencyEntry", false);
			// The span is read repeatedly below to choose columns, so it is validated before any
			// SQL is built.
			ValidateLoadSpan(serviceLevelAgreementMatrixEmergencyEntry.LoadSpan, "serviceLevelAgreementMatrixEmergencyEntry.LoadSpan");

			// declare local variables
            int identifier = 0;

            // Statement building sits inside the try so that the finally block clears every
            // parameter added, even if building or execution fails partway.
            try
            {
                // Build the SQL Statement.
                StringBuilder sb = new StringBuilder("INSERT INTO " + DataDefinitionsBase.Table);

                // When no property is dirty the statement becomes INSERT INTO
                // SLA_MATRIX_EMERG_ENTRY DEFAULT VALUES, and the row gets the table's column
                // defaults.
                if (serviceLevelAgreementMatrixEmergencyEntry.LoadSpan.IsDirty)
                {
                    // The column list and the VALUES list are built side by side, with entries
                    // appended in the same order, so each column lines up with its parameter.
                    sb.Append(" (");
                    StringBuilder sbValues = new StringBuilder(" VALUES (");
    
                    // Each dirty property adds three things: a parameter, a bracketed column name
                    // and a placeholder. Clean properties are left out, so the database supplies
                    // their defaults.
                    if (serviceLevelAgreementMatrixEmergencyEntry.LoadSpan.EmergencyWarningExpected.State == LoadSpanState.Dirty)
                    {
                        // DateTime.MinValue stands for "no value" and is written as NULL.
                        // LoadFromReader passes DateTime.MinValue as its reader default, so the
                        // same sentinel comes back when a row is read.
                        if (serviceLevelAgreementMatrixEmergencyEntry.EmergencyWarningExpected.Equals(DateTime.MinValue))
                        {
                            DataAccessService.AddParameter("@EmergencyWarningExpected", DataDefinitionsBase.EmergencyWarningExpectedColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@EmergencyWarningExpected", DataDefinitionsBase.EmergencyWarningExpectedColumn, serviceLevelAgreementMatrixEmergencyEntry.EmergencyWarningExpected);
                        }
    
                        // Every column is followed by a comma; the last one is removed after all
                        // properties have been considered.
                        sb.AppendFormat("[{0}],", DataDefinitionsBase.EmergencyWarningExpected);
                        sbValues.Append("@EmergencyWarningExpected,");
                    }
    
                    if (serviceLevelAgreementMatrixEmergencyEntry.LoadSpan.EmergencyWarningActual.State == LoadSpanState.Dirty)
                    {
                        if (serviceLevelAgreementMatrixEmergencyEntry.EmergencyWarningActual.Equals(DateTime.MinValue))
                        {
                            DataAccessService.AddParameter("@EmergencyWarningActual", DataDefinitionsBase.EmergencyWarningActualColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@EmergencyWarningActual", DataDefinitionsBase.EmergencyWarningActualColumn, serviceLevelAgreementMatrixEmergencyEntry.EmergencyWarningActual);
                        }
    
                        sb.AppendFormat("[{0}],", DataDefinitionsBase.EmergencyWarningActual);
                        sbValues.Append("@EmergencyWarningActual,");
                    }
    
                    if (serviceLevelAgreementMatrixEmergencyEntry.LoadSpan.EmergencyExpected.State == LoadSpanState.Dirty)
                    {
                        if (serviceLevelAgreementMatrixEmergencyEntry.EmergencyExpected.Equals(DateTime.MinValue))
                        {
                            DataAccessService.AddParameter("@EmergencyExpected", DataDefinitionsBase.EmergencyExpectedColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@EmergencyExpected", DataDefinitionsBase.EmergencyExpectedColumn, serviceLevelAgreementMatrixEmergencyEntry.EmergencyExpected);
                        }
    
                        sb.AppendFormat("[{0}],", DataDefinitionsBase.EmergencyExpected);
                        sbValues.Append("@EmergencyExpected,");
                    }
    
                    if (serviceLevelAgreementMatrixEmergencyEntry.LoadSpan.EmergencyActual.State == LoadSpanState.Dirty)
                    {
                        if (serviceLevelAgreementMatrixEmergencyEntry.EmergencyActual.Equals(DateTime.MinValue))
                        {
                            DataAccessService.AddParameter("@EmergencyActual", DataDefinitionsBase.EmergencyActualColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@EmergencyActual", DataDefinitionsBase.EmergencyActualColumn, serviceLevelAgreementMatrixEmergencyEntry.EmergencyActual);
                        }
    
                        sb.AppendFormat("[{0}],", DataDefinitionsBase.EmergencyActual);
                        sbValues.Append("@EmergencyActual,");
                    }
    
                    // SlaMatrixId and PendingDeletion get no NULL mapping, so 0 or false are
                    // stored as those literal values.
                    if (serviceLevelAgreementMatrixEmergencyEntry.LoadSpan.SlaMatrixId.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@SlaMatrixId", DataDefinitionsBase.SlaMatrixIdColumn, serviceLevelAgreementMatrixEmergencyEntry.SlaMatrixId);
    
                        sb.AppendFormat("[{0}],", DataDefinitionsBase.SlaMatrixId);
                        sbValues.Append("@SlaMatrixId,");
                    }
    
                    if (serviceLevelAgreementMatrixEmergencyEntry.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, serviceLevelAgreementMatrixEmergencyEntry.PendingDeletion);
    
                        sb.AppendFormat("[{0}],", DataDefinitionsBase.PendingDeletion);
                        sbValues.Append("@PendingDeletion,");
                    }
    
                    // Removes the trailing comma from both lists. With only SlaMatrixId and
                    // PendingDeletion dirty, the result is INSERT INTO SLA_MATRIX_EMERG_ENTRY
                    // ([SLA_MATRIX_ID],[PENDING_DELETION]) VALUES (@SlaMatrixId,@PendingDeletion).
                    sb.Remove(sb.Length - 1, 1);
                    sbValues.Remove(sbValues.Length - 1, 1);
                    sbValues.Append(")");
    
                    sb.Append(")");
                    // The VALUES clause follows the closing parenthesis of the column list.
                    sb.Append(sbValues.ToString());
                }
                else
                {
                    // The @identifier output parameter and the SCOPE_IDENTITY assignment below
                    // apply to both branches.
                    sb.Append(" DEFAULT VALUES");
                }
    
                // Output param
                DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Integer, 4);

                // SCOPE_IDENTITY runs in the same batch as the INSERT, so it returns the identity
                // generated by this statement. The output parameter carries that value back.
                sb.Append(" SET @identifier = SCOPE_IDENTITY()");

                // execute statement
                DataAccessService.Execute(CommandType.Text, sb.ToString());

                // The output value must be read before the finally block clears the parameters.
                DataAccessService.GetParameterValue("@identifier", out identifier);
            }
            catch (SqlException ex)
            {
                // Only error 1205, SQL Server's deadlock-victim error, is retried, and only on the
                // first attempt. Every other SqlException is rethrown unchanged.
                if (reTryOnSqlException && ex.Number == 1205)
                {
                    // The warning is logged before the retry, so a deadlock that later succeeds
                    // still leaves a trace.
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);

                    // The retry adds the same parameter names again, so the set is emptied first
                    // to avoid duplicates from the failed attempt.
                    DataAccessService.ClearParameters();

                    // Passing false means a second deadlock is rethrown instead of recursing
                    // again.
                    Insert(serviceLevelAgreementMatrixEmergencyEntry, false);

                    // The recursive call has already set the identifier. Falling through would
                    // call SetIdentifier again with the local identifier still 0.
                    return;
                }
                else
                {
                    // A bare throw keeps the original stack trace.
                    throw;
                }
            }
            finally
            {
                // Runs after both normal completion and the retry path, leaving DataAccessService
                // with no parameters.
                DataAccessService.ClearParameters();
            }

            // set identifier
            serviceLevelAgreementMatrixEmergencyEntry.SetIdentifier(identifier);
        }
		#endregion

        #region Update
		/// <summary>
        /// Updates an instance of the <see cref="Entities.ServiceLevelAgreementMatrixEmergencyEntry"/> class.
		/// </summary>
        internal virtual void Update(ServiceLevelAgreementMatrixEmergencyEntry serviceLevelAgreementMatrixEmergencyEntry)
        {
            // Starts with retry enabled, mirroring Insert.
            Update(serviceLevelAgreementMatrixEmergencyEntry, true);
        }

		/// <summary>
		/// Updates an instance of the <see cref="Entities.ServiceLevelAgreementMatrixEmergencyEntry"/> class.
		/// </summary>
        private void Update(ServiceLevelAgreementMatrixEmergencyEntry serviceLevelAgreementMatrixEmergencyEntry, bool reTryOnSqlException)
        {
			// validate parameters
            ValidateEntity(serviceLevelAgreementMatrixEmergencyEntry, "serviceLevelAgreementMatrixEmergencyEntry");
			// The span decides both whether an update is needed and which columns go into the SET
			// list.
			ValidateLoadSpan(serviceLevelAgreementMatrixEmergencyEntry.LoadSpan, "serviceLevelAgreementMatrixEmergencyEntry.LoadSpan");

            // If Not Dirty (a save is not necessary)
            if (!serviceLevelAgreementMatrixEmergencyEntry.LoadSpan.IsBaseDirty)
            {
                // When no base property is dirty, the method returns without building SQL or
                // touching the database.
                return;
            }

            // Build the SQL Statement.
            StringBuilder sb = new StringBuilder("UPDATE " + DataDefinitionsBase.Table + " SET ");

            // As in Insert, building happens inside the try so the finally block clears any
            // parameters added before a failure.
            try
            {
                // Each dirty property adds one "[column] = @param," assignment. Clean columns are
                // left untouched in the row.
                if (serviceLevelAgreementMatrixEmergencyEntry.LoadSpan.EmergencyWarningExpected.State == LoadSpanState.Dirty)
                {
                    // MinValue is written as NULL, matching the sentinel LoadFromReader uses when
                    // reading.
                    if (serviceLevelAgreementMatrixEmergencyEntry.EmergencyWarningExpected.Equals(DateTime.MinValue))
                    {
                        DataAccessService.AddParameter("@EmergencyWarningExpected", DataDefinitionsBase.EmergencyWarningExpectedColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@EmergencyWarningExpected", DataDefinitionsBase.EmergencyWarningExpectedColumn, serviceLevelAgreementMatrixEmergencyEntry.EmergencyWarningExpected);
                    }
    
                    // For this property the assignment appended is [EMERG_WARNING_EXP] =
                    // @EmergencyWarningExpected,.
                    sb.AppendFormat("[{0}]{1}", DataDefinitionsBase.EmergencyWarningExpected, " = @EmergencyWarningExpected,");
                }
    
                if (serviceLevelAgreementMatrixEmergencyEntry.LoadSpan.EmergencyWarningActual.State == LoadSpanState.Dirty)
                {
                    if (serviceLevelAgreementMatrixEmergencyEntry.EmergencyWarningActual.Equals(DateTime.MinValue))
                    {
                        DataAccessService.AddParameter("@EmergencyWarningActual", DataDefinitionsBase.EmergencyWarningActualColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@EmergencyWarningActual", DataDefinitionsBase.EmergencyWarningActualColumn, serviceLevelAgreementMatrixEmergencyEntry.EmergencyWarningActual);
                    }
    
                    sb.AppendFormat("[{0}]{1}", DataDefinitionsBase.EmergencyWarningActual, " = @EmergencyWarningActual,");
                }
    
                if (serviceLevelAgreementMatrixEmergencyEntry.LoadSpan.EmergencyExpected.State == LoadSpanState.Dirty)
                {
                    if (serviceLevelAgreementMatrixEmergencyEntry.EmergencyExpected.Equals(DateTime.MinValue))
                    {
                        DataAccessService.AddParameter("@EmergencyExpected", DataDefinitionsBase.EmergencyExpectedColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@EmergencyExpected", DataDefinitionsBase.EmergencyExpectedColumn, serviceLevelAgreementMatrixEmergencyEntry.EmergencyExpected);
                    }
    
                    sb.AppendFormat("[{0}]{1}", DataDefinitionsBase.EmergencyExpected, " = @EmergencyExpected,");
                }
    
                if (serviceLevelAgreementMatrixEmergencyEntry.LoadSpan.EmergencyActual.State == LoadSpanState.Dirty)
                {
                    if (serviceLevelAgreementMatrixEmergencyEntry.EmergencyActual.Equals(DateTime.MinValue))
                    {
                        DataAccessService.AddParameter("@EmergencyActual", DataDefinitionsBase.EmergencyActualColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@EmergencyActual", DataDefinitionsBase.EmergencyActualColumn, serviceLevelAgreementMatrixEmergencyEntry.EmergencyActual);
                    }
    
                    sb.AppendFormat("[{0}]{1}", DataDefinitionsBase.EmergencyActual, " = @EmergencyActual,");
                }
    
                // Integer and boolean columns are written as-is, with no NULL mapping.
                if (serviceLevelAgreementMatrixEmergencyEntry.LoadSpan.SlaMatrixId.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@SlaMatrixId", DataDefinitionsBase.SlaMatrixIdColumn, serviceLevelAgreementMatrixEmergencyEntry.SlaMatrixId);
    
                    sb.AppendFormat("[{0}]{1}", DataDefinitionsBase.SlaMatrixId, " = @SlaMatrixId,");
                }
    
                if (serviceLevelAgreementMatrixEmergencyEntry.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, serviceLevelAgreementMatrixEmergencyEntry.PendingDeletion);
    
                    sb.AppendFormat("[{0}]{1}", DataDefinitionsBase.PendingDeletion, " = @PendingDeletion,");
                }
    
                // Drops the trailing comma. With only EmergencyActual dirty, the final text is
                // UPDATE SLA_MATRIX_EMERG_ENTRY SET [EMERG_ACT] = @EmergencyActual WHERE ID =
                // @identifier.
                sb.Remove(sb.Length - 1, 1);
                sb.Append(" WHERE " + DataDefinitionsBase.Identifier + " = @identifier");

                // The key parameter is added after the SET parameters; the WHERE clause above
                // refers to it by the name @identifier.
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, serviceLevelAgreementMatrixEmergencyEntry.Identifier);

                // execute statement
                DataAccessService.Execute(CommandType.Text, sb.ToString());
            }
            catch (SqlException ex)
            {
                // Same single-retry rule as Insert: error 1205 on the first attempt only.
                if (reTryOnSqlException && ex.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);

                    // Clearing is required because the recursive Update adds every parameter
                    // again.
                    DataAccessService.ClearParameters();

                    // Nothing follows the try statement, so no return is needed after the retry.
                    Update(serviceLevelAgreementMatrixEmergencyEntry, false);
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                // Runs after both success and retry, leaving no parameters behind.
                DataAccessService.ClearParameters();
            }
        }
		#endregion

        #region Load By

        /// <summary>
        /// Loads an instance of the <see cref="Entities.ServiceLevelAgreementMatrixEmergencyEntry"/> class.
        /// </summary>
        protected ServiceLevelAgreementMatrixEmergencyEntry Load(ServiceLevelAgreementMatrixEmergencyEntryBase serviceLevelAgreementMatrixEmergencyEntry)
        {
            // Fill and Get both reach this overload; it matches on the entity's existing
            // Identifier.
            ValidateEntity(serviceLevelAgreementMatrixEmergencyEntry, "serviceLevelAgreementMatrixEmergencyEntry");

            // A fresh EntityQuery is used, so the caller's query objects are not modified.
            EntityQuery query = new EntityQuery();
            // Produces SLA_MATRIX_EMERG_ENTRY.ID = @identifier. The table-qualified name avoids
            // ambiguity if the query adds joins.
            query.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            try
            {
                // The parameter must exist before GetReader executes. It also survives a deadlock
                // retry inside Load, because clearing happens only in this method's finally.
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, serviceLevelAgreementMatrixEmergencyEntry.Identifier);

                // The chain goes through the three-argument overload with retry enabled.
                return Load(serviceLevelAgreementMatrixEmergencyEntry, query);
            }
            finally
            {
                // Clears the identifier parameter once the load returns or throws.
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Loads an instance of the <see cref="Entities.ServiceLevelAgreementMatrixEmergencyEntry"/> class to match the provided entityQuery.
        /// </summary>
        protected ServiceLevelAgreementMatrixEmergencyEntry Load(ServiceLevelAgreementMatrixEmergencyEntryBase serviceLevelAgreementMatrixEmergencyEntry, EntityQuery entityQuery)
        {
            // Enables the one-time deadlock retry.
            return Load(serviceLevelAgreementMatrixEmergencyEntry, entityQuery, true);
        }

        /// <summary>
        /// Loads an instance of the <see cref="Entities.ServiceLevelAgreementMatrixEmergencyEntry"/> class to match the provided entityQuery.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "long", Justification = "Ignoring the issue for now. Addition to exception list should be considered.")]
        private ServiceLevelAgreementMatrixEmergencyEntry Load(ServiceLevelAgreementMatrixEmergencyEntryBase serviceLevelAgreementMatrixEmergencyEntry, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            // The entity's own span selects the columns, so a caller controls what is read through
            // that span.
            ValidateEntity(serviceLevelAgreementMatrixEmergencyEntry, "serviceLevelAgreementMatrixEmergencyEntry");

            // declare local variables
            IDataReader reader = null;

            // The reader stays open across LoadFromReader and is closed in the finally block.
            try
            {
                // get reader
                reader = GetReader(serviceLevelAgreementMatrixEmergencyEntry.LoadSpan, entityQuery);

                // If a record was found
                if (reader != null && reader.Read())
                {
                    // Only the first row is used. The cast requires the runtime type to be
                    // ServiceLevelAgreementMatrixEmergencyEntry, and an InvalidCastException
                    // results otherwise.
                    return LoadFromReader((ServiceLevelAgreementMatrixEmergencyEntry)serviceLevelAgreementMatrixEmergencyEntry, reader);
                }
                else
                {
                    // A null reader and an empty result are treated alike: not found.
                    EntryNotFoundException exception = new EntryNotFoundException("No entry was found for the supplied Identifier.");
                    // The missing identifier is attached so logs show which entry was requested.
                    exception.AdditionalInformation.Add("Identifier", serviceLevelAgreementMatrixEmergencyEntry.Identifier.ToString());

                    throw (exception);
                }
            }
            catch (SqlException ex)
            {
                // The EntryNotFoundException thrown above is not a SqlException, so it passes
                // straight through this handler.
                if (reTryOnSqlException && ex.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);

                    // The reader is closed before the retry opens a new one.
                    if (reader != null)
                    {
                        reader.Close();
                    }

                    // The retry reuses the same query and the parameters still held by the caller,
                    // and passes false so a second deadlock propagates.
                    return Load(serviceLevelAgreementMatrixEmergencyEntry, entityQuery, false);
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                // Closes the reader on every path, including after a successful return, once
                // LoadFromReader has copied the values.
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Loads an instance of the <see cref="Entities.ServiceLevelAgreementMatrixEmergencyEntry"/> class to match the provided entityQuery.
        /// </summary>
        protected ServiceLevelAgreementMatrixEmergencyEntry Load(ServiceLevelAgreementMatrixEmergencyEntryLoadSpan loadSpan, EntityQuery entityQuery)
        {
            // Enables the one-time deadlock retry.
            return Load(loadSpan, entityQuery, true);
        }

        /// <summary>
        /// Loads an instance of the <see cref="Entities.ServiceLevelAgreementMatrixEmergencyEntry"/> class to match the provided entityQuery.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "long", Justification = "Ignoring the issue for now. Addition to exception list should be considered.")]
        private ServiceLevelAgreementMatrixEmergencyEntry Load(ServiceLevelAgreementMatrixEmergencyEntryLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            // Unlike the entity-based overload, this one has no identifier up front. It reads ID
            // from the first row (0 when the column value is missing), builds a new entity with
            // this span and fills it.
            ValidateLoadSpan(loadSpan, "loadSpan");

            // declare local variables
            IDataReader reader = null;

            // Only the first row of the result is used, even if the query matches more.
            try
            {
                // get reader
                reader = GetReader(loadSpan, entityQuery);

                // If a value was found
                if (reader != null && reader.Read())
                {
                    // get identifier
                    int identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0);

                    // create instance
                    ServiceLevelAgreementMatrixEmergencyEntry serviceLevelAgreementMatrixEmergencyEntry = new ServiceLevelAgreementMatrixEmergencyEntry(identifier, loadSpan);

                    // return populated instance
                    return LoadFromReader(serviceLevelAgreementMatrixEmergencyEntry, reader);
                }
            }
            catch (SqlException ex)
            {
                // Retries once on error 1205 with the same span and query.
                if (reTryOnSqlException && ex.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);

                    if (reader != null)
                    {
                        reader.Close();
                    }

                    // The failed reader is closed in the catch before the recursive call opens its
                    // own.
                    return Load(loadSpan, entityQuery, false);
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                // close reader
                if (reader != null)
                {
                    reader.Close();
                }
            }

            // An empty result returns null here, whereas the entity-based Load throws
            // EntryNotFoundException.
            return null;
        }

        /// <summary>
        /// Loads a collection of <see cref="Entities.ServiceLevelAgreementMatrixEmergencyEntry"/> objects from their storage medium.
        /// </summary>
        protected virtual ServiceLevelAgreementMatrixEmergencyEntryCollection LoadCollection(ServiceLevelAgreementMatrixEmergencyEntryLoadSpan loadSpan, EntityQuery entityQuery)
        {
            // Uses the query's SqlTimeout when a query is given; otherwise the command timeout
            // falls back to 30.
            if (entityQuery != null)
            {
                return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
            }
            else
            {
                // A null query means no filter, joins or paging, so every row in the table is
                // loaded.
                return LoadCollection(loadSpan, entityQuery, 30);
            }
        }

        /// <summary>
        /// Loads a collection of <see cref="Entities.ServiceLevelAgreementMatrixEmergencyEntry"/> objects from their storage medium.
        /// </summary>
        protected virtual ServiceLevelAgreementMatrixEmergencyEntryCollection LoadCollection(ServiceLevelAgreementMatrixEmergencyEntryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            // Enables the one-time deadlock retry.
            return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
        }

        /// <summary>
        /// Loads a collection of <see cref="Entities.ServiceLevelAgreementMatrixEmergencyEntry"/> objects from their storage medium.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "long", Justification = "Ignoring the issue for now. Addition to exception list should be considered.")]
        private ServiceLevelAgreementMatrixEmergencyEntryCollection LoadCollection(ServiceLevelAgreementMatrixEmergencyEntryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
            // The same span is handed to every entity created from the rows.
            ValidateLoadSpan(loadSpan, "loadSpan");

            // declare local variables
            IDataReader reader = null;

            // The collection is created before querying, so no matching rows gives an empty
            // collection rather than null.
            ServiceLevelAgreementMatrixEmergencyEntryCollection collection = new ServiceLevelAgreementMatrixEmergencyEntryCollection();

            // On a deadlock retry the partly filled collection is dropped and the recursive call
            // builds a new one.
            try
            {
                // get reader
                reader = GetReader(loadSpan, entityQuery, commandTimeout);

                // if values were found
                if (reader != null && reader.Read())
                {
                    // collection is loading
                    collection.IsLoading = true;

                    // loop through available values
                    ServiceLevelAgreementMatrixEmergencyEntry serviceLevelAgreementMatrixEmergencyEntry = null;

                    // A do-while loop is used because the first Read has already happened in the
                    // if test. Each row's ID becomes the identifier of a new entity, and the
                    // entity is added while the collection's IsLoading flag is set.
                    do
                    {
                        // get identifier
                        int identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0);

                        // create instance
                        serviceLevelAgreementMatrixEmergencyEntry = new ServiceLevelAgreementMatrixEmergencyEntry(identifier, loadSpan);

                        // add to collection
                        collection.Add(LoadFromReader(serviceLevelAgreementMatrixEmergencyEntry, reader));
                    }
                    while (reader.Read());

                    // collection done
                    collection.IsLoading = false;
                }

                // Reached for both empty and filled results.
                return collection;
            }
            catch (SqlException ex)
            {
                // Retries once on error 1205 with the same timeout.
                if (reTryOnSqlException && ex.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);

                    if (reader != null)
                    {
                        reader.Close();
                    }

                    // The retry reruns the whole query; the collection from the failed attempt is
                    // not returned.
                    return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                // close reader
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }
        #endregion

        #region Start Batch Get Methods

        /// <summary>
        /// Same timeout rule as LoadCollection: the query's SqlTimeout, or 30 when the query is
        /// null.
        /// </summary>
        internal int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion)
        {
            if (entityQuery != null)
            {
                return GetCollectionCount(entityQuery, includePendingDeletion, entityQuery.SqlTimeout);
            }
            else
            {
                return GetCollectionCount(entityQuery, includePendingDeletion, 30);
            }
        }

        /// <summary>
        /// Enables the one-time deadlock retry.
        /// </summary>
        internal int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, int commandTimeout)
        {
            return GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, true);
        }

        /// <summary>
        /// Returns a row count using the same filters as the select path, without reading entity
        /// columns.
        /// </summary>
        private int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, int commandTimeout, bool reTryOnSqlException)
        {
            StringBuilder sb = new StringBuilder();
            // Produces SELECT COUNT(SLA_MATRIX_EMERG_ENTRY.ID) FROM SLA_MATRIX_EMERG_ENTRY; the
            // joins and where clause come after.
            sb.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            // When pending deletions are excluded, rows with PENDING_DELETION equal to 1 are
            // filtered out.
            if (!includePendingDeletion)
            {
                if (entityQuery != null)
                {
                    // The filter is appended to the caller's CustomWhereCondition, so the change
                    // stays on the passed EntityQuery after the call returns. With an existing "X
                    // = 1" it becomes "X = 1 AND SLA_MATRIX_EMERG_ENTRY.PENDING_DELETION != 1 ".
                    entityQuery.CustomWhereCondition += string.Format("{0}{1}.{2} != 1 ", string.IsNullOrEmpty(entityQuery.CustomWhereCondition) ? " " : " AND ", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
                }
                else
                {
                    // With no query object, the WHERE clause is written straight into the
                    // statement.
                    sb.AppendFormat(" WHERE {0}.{1} != 1 ", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
                }
            }

            // The query's where clause includes the pending-deletion condition appended above.
            if (entityQuery != null)
            {
                sb.Append(entityQuery.GetJoinStatement(null));
                // ResolvePropertyName turns entity property names in the condition into
                // table-qualified column names.
                sb.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
            }

            try
            {
                // ExecuteScalar's result is unboxed straight to int. No parameters are involved,
                // so nothing needs clearing.
                return (int)DataAccessService.ExecuteScalar(CommandType.Text, sb.ToString(), commandTimeout);
            }
            catch (SqlException ex)
            {
                // Retries once on error 1205.
                if (reTryOnSqlException && ex.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);

                    // The retry receives the same EntityQuery object that was modified above.
                    return GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, false);
                }
                else
                {
                    throw;
                }
            }
        }
        #endregion

        #region Start Reader Methods

        /// <summary>
        /// Uses a command timeout of 30 when none is given.
        /// </summary>
        protected IDataReader GetReader(ServiceLevelAgreementMatrixEmergencyEntryLoadSpan loadSpan, EntityQuery entityQuery)
        {
            return GetReader(loadSpan, entityQuery, 30);
        }

        /// <summary>
        /// The only place select SQL is executed; all Load and LoadCollection overloads read
        /// through here.
        /// </summary>
        protected IDataReader GetReader(ServiceLevelAgreementMatrixEmergencyEntryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            // The span decides which columns the SELECT returns.
            ValidateLoadSpan(loadSpan, "loadSpan");

            // declare variables
            IDataReader reader = null;

            // The SQL text comes from GetSelectStatement, which adds filtering, sorting and paging
            // from the query.
            string selectStatement = GetSelectStatement(loadSpan, entityQuery);

            // execute select statement
            DataAccessService.Execute(System.Data.CommandType.Text, selectStatement, out reader, commandTimeout);

            // The reader is returned open, and the Load methods close it in their finally blocks.
            return reader;
        }

        /// <summary>
        /// Copies column values into the entity for every property the span marks Load and not
        /// Dirty. The loading flag is on while the setters run.
        /// </summary>
        protected ServiceLevelAgreementMatrixEmergencyEntry LoadFromReader(ServiceLevelAgreementMatrixEmergencyEntry serviceLevelAgreementMatrixEmergencyEntry, IDataReader reader)
        {
            // Validation happens before the span is read.
            ValidateEntity(serviceLevelAgreementMatrixEmergencyEntry, "serviceLevelAgreementMatrixEmergencyEntry");

            // at this point we know we need to load some properties
            if (serviceLevelAgreementMatrixEmergencyEntry.LoadSpan.LoadProperties)
            {
                // turn on internal loading flag
                serviceLevelAgreementMatrixEmergencyEntry.SetLoadingStatus(true);

                // Dirty properties are skipped so unsaved edits on the entity are not overwritten
                // by stored values. GetColumnsToSelect also leaves these columns out, so reading
                // them here would find no such column.
                if (serviceLevelAgreementMatrixEmergencyEntry.LoadSpan.EmergencyWarningExpected.Load && serviceLevelAgreementMatrixEmergencyEntry.LoadSpan.EmergencyWarningExpected.State != LoadSpanState.Dirty)
                {
                    // DateTime.MinValue is the default passed to the reader helper, matching the
                    // value Insert and Update turn into NULL.
                    serviceLevelAgreementMatrixEmergencyEntry.EmergencyWarningExpected = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.EmergencyWarningExpected, DateTime.MinValue);
                }

                if (serviceLevelAgreementMatrixEmergencyEntry.LoadSpan.EmergencyWarningActual.Load && serviceLevelAgreementMatrixEmergencyEntry.LoadSpan.EmergencyWarningActual.State != LoadSpanState.Dirty)
                {
                    serviceLevelAgreementMatrixEmergencyEntry.EmergencyWarningActual = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.EmergencyWarningActual, DateTime.MinValue);
                }

                if (serviceLevelAgreementMatrixEmergencyEntry.LoadSpan.EmergencyExpected.Load && serviceLevelAgreementMatrixEmergencyEntry.LoadSpan.EmergencyExpected.State != LoadSpanState.Dirty)
                {
                    serviceLevelAgreementMatrixEmergencyEntry.EmergencyExpected = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.EmergencyExpected, DateTime.MinValue);
                }

                if (serviceLevelAgreementMatrixEmergencyEntry.LoadSpan.EmergencyActual.Load && serviceLevelAgreementMatrixEmergencyEntry.LoadSpan.EmergencyActual.State != LoadSpanState.Dirty)
                {
                    serviceLevelAgreementMatrixEmergencyEntry.EmergencyActual = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.EmergencyActual, DateTime.MinValue);
                }

                if (serviceLevelAgreementMatrixEmergencyEntry.LoadSpan.SlaMatrixId.Load && serviceLevelAgreementMatrixEmergencyEntry.LoadSpan.SlaMatrixId.State != LoadSpanState.Dirty)
                {
                    // 0 is passed as the default for SlaMatrixId.
                    serviceLevelAgreementMatrixEmergencyEntry.SlaMatrixId = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.SlaMatrixId, 0);
                }

                if (serviceLevelAgreementMatrixEmergencyEntry.LoadSpan.PendingDeletion.Load && serviceLevelAgreementMatrixEmergencyEntry.LoadSpan.PendingDeletion.State != LoadSpanState.Dirty)
                {
                    // false is passed as the default for PendingDeletion.
                    serviceLevelAgreementMatrixEmergencyEntry.PendingDeletion = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.PendingDeletion, false);
                }

                // turn off internal loading flag
                serviceLevelAgreementMatrixEmergencyEntry.SetLoadingStatus(false);
            }

            // The same instance is returned. When the span's LoadProperties is false, no column is
            // read and only the identifier is set.
            return serviceLevelAgreementMatrixEmergencyEntry;
        }

        /// <summary>
        /// With paging off the shape is SELECT columns FROM table joins where [ORDER BY]. With
        /// paging on, that query gains a RowNum column and is wrapped in an outer SELECT that keeps
        /// only the requested page.
        /// </summary>
        protected string GetSelectStatement(ServiceLevelAgreementMatrixEmergencyEntryLoadSpan loadSpan, EntityQuery entityQuery)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            // The column list starts right after SELECT.
            StringBuilder sb = new StringBuilder("SELECT ");

            // Computed once because it is used again in the outer query when paging.
            string columnsToSelect = GetColumnsToSelect(loadSpan);

            sb.Append(columnsToSelect);
                
            // Paging numbers the rows with ROW_NUMBER so the outer query can keep only a range of
            // them.
            if (entityQuery != null && entityQuery.EnablePaging)
            {
                sb.Append(", ROW_NUMBER() OVER(ORDER BY ");

                // Without a sort expression, rows are numbered in SLA_MATRIX_EMERG_ENTRY.ID order.
                if (string.IsNullOrEmpty(entityQuery.SortExpression))
                {
                    sb.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
                }
                else
                {
                    // Sort property names are mapped to qualified columns through
                    // ResolvePropertyName.
                    sb.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
                }

                // The alias RowNum is referenced by name in the outer WHERE and ORDER BY.
                sb.Append(") as RowNum");
            }

            // The table is named without an alias, matching the table-qualified column references.
            sb.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

            if (entityQuery != null)
            {
                // The join text is added before the where clause, as SQL syntax requires.
                sb.Append(entityQuery.GetJoinStatement(null));
                sb.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
            }

            // ORDER BY is added only without paging. With paging, the order lives in ROW_NUMBER
            // and the outer ORDER BY RowNum, and SQL Server rejects ORDER BY inside a derived
            // table without TOP.
            if (entityQuery != null && !(string.IsNullOrEmpty(entityQuery.SortExpression)) && !(entityQuery.EnablePaging))
            {
                sb.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
            }

            if (entityQuery != null && entityQuery.EnablePaging)
            {
                // Prepends the outer SELECT, so the query built so far becomes a derived table.
                sb.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
                    
                // The derived table is aliased with the table name, so outer references such as
                // SLA_MATRIX_EMERG_ENTRY.ID still resolve, and RowNum is left out of the outer
                // columns. For StartRowIndex 20 and MaximumRows 10, rows 21 to 30 are returned.
                sb.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
            }

            return sb.ToString();
        }

        /// <summary>
        /// Builds a comma-separated, table-qualified column list. GetSelectStatement uses it for
        /// both the inner and outer SELECT.
        /// </summary>
        protected string GetColumnsToSelect(ServiceLevelAgreementMatrixEmergencyEntryLoadSpan loadSpan)
        {
            // build list of columns to select
            StringBuilder sb = new StringBuilder();

            // ID is always selected because the Load overloads read it to build each entity.
            sb.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            // This condition must stay identical to LoadFromReader's, or that method would read a
            // column the SELECT did not return.
            if (loadSpan.EmergencyWarningExpected.Load && loadSpan.EmergencyWarningExpected.State != LoadSpanState.Dirty)
            {
                sb.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.EmergencyWarningExpected);
            }

            if (loadSpan.EmergencyWarningActual.Load && loadSpan.EmergencyWarningActual.State != LoadSpanState.Dirty)
            {
                sb.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.EmergencyWarningActual);
            }

            if (loadSpan.EmergencyExpected.Load && loadSpan.EmergencyExpected.State != LoadSpanState.Dirty)
            {
                sb.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.EmergencyExpected);
            }

            if (loadSpan.EmergencyActual.Load && loadSpan.EmergencyActual.State != LoadSpanState.Dirty)
            {
                sb.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.EmergencyActual);
            }

            if (loadSpan.SlaMatrixId.Load && loadSpan.SlaMatrixId.State != LoadSpanState.Dirty)
            {
                sb.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SlaMatrixId);
            }

            if (loadSpan.PendingDeletion.Load && loadSpan.PendingDeletion.State != LoadSpanState.Dirty)
            {
                sb.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
            }

            // The list starts with ID and has no trailing comma, since every later column is
            // prefixed with ", ".
            return sb.ToString();
        }
        #endregion

        #region Data Definitions
        /// <summary>
        /// Holds the table and column names and ColumnInfo descriptors used in parameters, and
        /// translates property names in query text.
        /// </summary>
        internal class DataDefinitionsBase
        {
            /// <summary>
            /// The table name inserted into every SELECT, INSERT, UPDATE and COUNT statement.
            /// </summary>
            public const string Table = "SLA_MATRIX_EMERG_ENTRY";

            /// <summary>
            /// The key column, used in WHERE clauses and read for each row.
            /// </summary>
            public const string Identifier = "ID";
            /// <summary>
            /// ColumnInfo pairs a column name with its parameter type; this is the only descriptor
            /// created without a size argument.
            /// </summary>
            public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Integer);

            /// <summary>
            /// The four DateTime columns are written as NULL when the entity holds
            /// DateTime.MinValue.
            /// </summary>
            public const string EmergencyWarningExpected = "EMERG_WARNING_EXP";
            public static readonly ColumnInfo EmergencyWarningExpectedColumn = new ColumnInfo(EmergencyWarningExpected, ParameterType.DateTime, 8);

            public const string EmergencyWarningActual = "EMERG_WARNING_ACT";
            public static readonly ColumnInfo EmergencyWarningActualColumn = new ColumnInfo(EmergencyWarningActual, ParameterType.DateTime, 8);

            public const string EmergencyExpected = "EMERG_EXP";
            public static readonly ColumnInfo EmergencyExpectedColumn = new ColumnInfo(EmergencyExpected, ParameterType.DateTime, 8);

            public const string EmergencyActual = "EMERG_ACT";
            public static readonly ColumnInfo EmergencyActualColumn = new ColumnInfo(EmergencyActual, ParameterType.DateTime, 8);

            /// <summary>
            /// Written and read as an integer, defaulting to 0 when read.
            /// </summary>
            public const string SlaMatrixId = "SLA_MATRIX_ID";
            public static readonly ColumnInfo SlaMatrixIdColumn = new ColumnInfo(SlaMatrixId, ParameterType.Integer, 4);

            /// <summary>
            /// Besides the entity property, GetCollectionCount uses this column to exclude rows
            /// flagged with 1.
            /// </summary>
            public const string PendingDeletion = "PENDING_DELETION";
            public static readonly ColumnInfo PendingDeletionColumn = new ColumnInfo(PendingDeletion, ParameterType.Boolean, 1);

            /// <summary>
            /// Maps an expression that begins with an entity property name to the qualified column,
            /// keeping any suffix. For example, "EmergencyActual DESC" with no alias becomes
            /// "SLA_MATRIX_EMERG_ENTRY.EMERG_ACT DESC".
            /// </summary>
            public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
            {
                // A null or empty alias falls back to the table name, which matches how the
                // statements name the table.
                if (string.IsNullOrEmpty(tableAlias))
                {
                    tableAlias = DataDefinitionsBase.Table;
                }

                // The dot separates the alias from the column name in the returned text.
                string resolvedTableAlias = tableAlias + ".";

                // The value must equal the name or start with the name followed by a space. This
                // keeps "EmergencyWarningExpected" from matching the EmergencyExpected test.
                if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
                {
                    // Replace affects every occurrence of the name in the value, not only the
                    // leading one.
                    return valueContainingPropertyName.Replace("Identifier", resolvedTableAlias + DataDefinitionsBase.Identifier);
                }

                // Checked before the shorter EmergencyExpected name, though the trailing-space
                // rule keeps them apart either way.
                if (valueContainingPropertyName.Equals("EmergencyWarningExpected") || valueContainingPropertyName.StartsWith("EmergencyWarningExpected "))
                {
                    return valueContainingPropertyName.Replace("EmergencyWarningExpected", resolvedTableAlias + DataDefinitionsBase.EmergencyWarningExpected);
                }

                if (valueContainingPropertyName.Equals("EmergencyWarningActual") || valueContainingPropertyName.StartsWith("EmergencyWarningActual "))
                {
                    return valueContainingPropertyName.Replace("EmergencyWarningActual", resolvedTableAlias + DataDefinitionsBase.EmergencyWarningActual);
                }

                if (valueContainingPropertyName.Equals("EmergencyExpected") || valueContainingPropertyName.StartsWith("EmergencyExpected "))
                {
                    return valueContainingPropertyName.Replace("EmergencyExpected", resolvedTableAlias + DataDefinitionsBase.EmergencyExpected);
                }

                // "EmergencyActual ASC" becomes "SLA_MATRIX_EMERG_ENTRY.EMERG_ACT ASC" when no
                // alias is supplied.
                if (valueContainingPropertyName.Equals("EmergencyActual") || valueContainingPropertyName.StartsWith("EmergencyActual "))
                {
                    return valueContainingPropertyName.Replace("EmergencyActual", resolvedTableAlias + DataDefinitionsBase.EmergencyActual);
                }

                // Maps to SLA_MATRIX_ID with the alias or table prefix.
                if (valueContainingPropertyName.Equals("SlaMatrixId") || valueContainingPropertyName.StartsWith("SlaMatrixId "))
                {
                    return valueContainingPropertyName.Replace("SlaMatrixId", resolvedTableAlias + DataDefinitionsBase.SlaMatrixId);
                }

                // The last supported name; the else branch below is reached only when no earlier
                // test matched.
                if (valueContainingPropertyName.Equals("PendingDeletion") || valueContainingPropertyName.StartsWith("PendingDeletion "))
                {
                    return valueContainingPropertyName.Replace("PendingDeletion", resolvedTableAlias + DataDefinitionsBase.PendingDeletion);
                }

                else
                {
                    // Any other text fails, including a known name preceded by whitespace or
                    // followed by something other than a space.
                    throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
                }
            }
        }
        #endregion
	}
}
