using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;

using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

using DataAccessHelper = Fenvolia.Data.Access.DataAccessHelper;


namespace Fenvolia.cSupport.Providers.Generated
{
    /// <summary>
    /// Reads and writes EUD_HOME_PAGE_LAYOUT_PREFERENCES. Most statements retry once on SQL Server
    /// error 1205 (deadlock victim). The retry passes reTryOnSqlException as false, so there are
    /// never more than two attempts.
    /// </summary>
    internal abstract class EudHomePageLayoutPreferenceProviderBase : ProviderBase
    {
        #region public methods

        /// <summary>Retrieves the specified eudHomePageLayoutPreference from the underlying persistence mechanism.</summary>
        /// <param name="identifier">The unique identifier of the eudHomePageLayoutPreference to load.</param>
        /// <param name="loadSpan">The relationship load information associated with the eudHomePageLayoutPreference.</param>
        /// <returns>A business object containing the data that was retrieved from the underlying
        /// persistence mechanism.</returns>
        /// <exception cref="Fenvolia.Exceptions.FenvoliaArgumentOutOfRangeException">An exception occurred while trying to validate the identifier.</exception>
        /// <exception cref="Fenvolia.Exceptions.ArgumentNotSpecifiedException">An exception occurred while trying to validate the load span.</exception>
        internal virtual EudHomePageLayoutPreference Get(int identifier, EudHomePageLayoutPreferenceLoadSpan loadSpan)
        {
            // The identifier is checked before any object is built, so an out-of-range value never
            // reaches the database.
            this.ValidateIdentifier(identifier);
            this.ValidateLoadSpan(loadSpan, "loadSpan");

            EudHomePageLayoutPreference eudHomePageLayoutPreference = new EudHomePageLayoutPreference(identifier, loadSpan);
            // Throws EntryNotFoundException when no row has this identifier; it never returns
            // null.
            return this.Load(eudHomePageLayoutPreference);
        }

        /// <summary>Fills the specified eudHomePageLayoutPreference business object from the underlying persistence mechanism.</summary>
        /// <param name="eudHomePageLayoutPreference">The eudHomePageLayoutPreference to load.</param>
        /// <exception cref="Fenvolia.Exceptions.ArgumentNotSpecifiedException">An exception occurred while validating the eudHomePageLayoutPreference.</exception>
        internal virtual void Fill(EudHomePageLayoutPreferenceBase eudHomePageLayoutPreference)
        {
            // The object is filled in place and the return value is dropped. Load casts it to
            // EudHomePageLayoutPreference, so another EudHomePageLayoutPreferenceBase subtype
            // fails with InvalidCastException.
            this.Load(eudHomePageLayoutPreference);
        }

        /// <summary>Inserts the specified eudHomePageLayoutPreference business object into the underlying persistence mechanism.</summary>
        /// <param name="eudHomePageLayoutPreference">The eudHomePageLayoutPreference to insert.</param>
        /// <exception cref="Fenvolia.Exceptions.ArgumentNotSpecifiedException">An exception occurred while trying to validate the eudHomePageLayoutPreference or load span.</exception>
        internal virtual void Insert(EudHomePageLayoutPreference eudHomePageLayoutPreference)
        {
            this.Insert(eudHomePageLayoutPreference, true);
        }
        /// <summary>
        /// reTryOnSqlException is true only on the first attempt.
        /// </summary>
        private void Insert(EudHomePageLayoutPreference eudHomePageLayoutPreference, bool reTryOnSqlException)
        {
            this.ValidateEntity(eudHomePageLayoutPreference, "eudHomePageLayoutPreference", false);
            this.ValidateLoadSpan(eudHomePageLayoutPreference.LoadSpan, "eudHomePageLayoutPreference.LoadSpan");

            int newId = 0;
            try
            {
                StringBuilder sqlCommandText = new StringBuilder("INSERT INTO EUD_HOME_PAGE_LAYOUT_PREFERENCES");
                // Only columns whose load span state is Dirty are written; all other columns take
                // their database defaults.
                if (eudHomePageLayoutPreference.LoadSpan.IsDirty)
                {
                    // specify all the columns
                    sqlCommandText.Append(" (");
                    // specify all the values
                    StringBuilder sqlValues = new StringBuilder(" VALUES (");
                    if (eudHomePageLayoutPreference.LoadSpan.EudID.State == LoadSpanState.Dirty)
                    {
                        this.DataAccessService.AddParameter("@EudID", DataDefinitionsBase.EudIDColumn, eudHomePageLayoutPreference.EudID);
                        sqlCommandText.AppendFormat("[{0}],", DataDefinitionsBase.EudID);
                        sqlValues.Append("@EudID,");
                    }
                    if (eudHomePageLayoutPreference.LoadSpan.CustomerID.State == LoadSpanState.Dirty)
                    {
                        this.DataAccessService.AddParameter("@CustomerID", DataDefinitionsBase.CustomerIDColumn, eudHomePageLayoutPreference.CustomerID);
                        sqlCommandText.AppendFormat("[{0}],", DataDefinitionsBase.CustomerID);
                        sqlValues.Append("@CustomerID,");
                    }
                    if (eudHomePageLayoutPreference.LoadSpan.HomePageLayout.State == LoadSpanState.Dirty)
                    {
                        // A null layout becomes DBNull.Value, so the column gets SQL NULL instead
                        // of the parameter being left without a value.
                        if (eudHomePageLayoutPreference.HomePageLayout == null)
                        {
                            this.DataAccessService.AddParameter("@HomePageLayout", DataDefinitionsBase.HomePageLayoutColumn, DBNull.Value);
                        }
                        else
                        {
                            this.DataAccessService.AddParameter("@HomePageLayout", DataDefinitionsBase.HomePageLayoutColumn, eudHomePageLayoutPreference.HomePageLayout);
                        }
                        sqlCommandText.AppendFormat("[{0}],", DataDefinitionsBase.HomePageLayout);
                        sqlValues.Append("@HomePageLayout,");
                    }

                    // Each column and value above ends with a comma. The last one is removed here
                    // before the lists are closed: "[ID_CONFIG_EUD],[ID_CUSTOMER]," becomes
                    // "[ID_CONFIG_EUD],[ID_CUSTOMER]".
                    sqlCommandText.Remove(sqlCommandText.Length - 1, 1);
                    sqlValues.Remove(sqlValues.Length - 1, 1);
                    sqlValues.Append(")");
                    sqlCommandText.Append(")");
                    sqlCommandText.Append(sqlValues.ToString());
                }
                else
                {
                    sqlCommandText.Append(" DEFAULT VALUES");
                }

                // The output parameter is set inside the same batch as the INSERT. SCOPE_IDENTITY
                // then returns the identity made by this statement, not one made by a trigger.
                this.DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
                sqlCommandText.Append(" SET @identifier = SCOPE_IDENTITY()");
                this.DataAccessService.Execute(CommandType.Text, sqlCommandText.ToString());
                // newId is read only after Execute succeeds; it stays 0 when the INSERT throws.
                this.DataAccessService.GetParameterValue("@identifier", out newId);
            }
            catch (SqlException exception)
            {
                // Only a deadlock victim is retried. Any other SqlException, and a second
                // deadlock, is rethrown.
                if (reTryOnSqlException == true && exception.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exception)), LogEntryLevel.Error);
                    // The retry adds the same parameter names again, so they are cleared first.
                    // The finally below clears them once more after the retry returns.
                    this.DataAccessService.ClearParameters();
                    this.Insert(eudHomePageLayoutPreference, false);
                    // The retry has already set the identifier, so SetIdentifier below must not
                    // run a second time with this call's newId of 0.
                    return;
                }
                throw;
            }
            finally
            {
                this.DataAccessService.ClearParameters();
            }
            // Reached only on success, so a failed insert leaves the entity's identifier
            // unchanged.
            eudHomePageLayoutPreference.SetIdentifier(newId);
        }

        /// <summary>Updates the specified eudHomePageLayoutPreference business object in the underlying persistence mechanism.</summary>
        /// <param name="eudHomePageLayoutPreference">The eudHomePageLayoutPreference to update.</param>
        /// <exception cref="Fenvolia.Exceptions.ArgumentNotSpecifiedException">An exception occurred while trying to validate the eudHomePageLayoutPreference or load span.</exception>
        internal virtual void Update(EudHomePageLayoutPreference eudHomePageLayoutPreference)
        {
            this.Update(eudHomePageLayoutPreference, true);
        }
        private void Update(EudHomePageLayoutPreference eudHomePageLayoutPreference, bool reTryOnSqlException)
        {
            this.ValidateEntity(eudHomePageLayoutPreference, "eudHomePageLayoutPreference");
            this.ValidateLoadSpan(eudHomePageLayoutPreference.LoadSpan, "eudHomePageLayoutPreference.LoadSpan");

            // Nothing changed, so no statement is sent. This also avoids building "SET  WHERE".
            if (eudHomePageLayoutPreference.LoadSpan.IsBaseDirty == false)
                return;

            StringBuilder sqlCommandText = new StringBuilder("UPDATE EUD_HOME_PAGE_LAYOUT_PREFERENCES SET ");
            try
            {
                if (eudHomePageLayoutPreference.LoadSpan.EudID.State == LoadSpanState.Dirty)
                {
                    this.DataAccessService.AddParameter("@EudID", DataDefinitionsBase.EudIDColumn, eudHomePageLayoutPreference.EudID);
                    sqlCommandText.AppendFormat("[{0}]{1}", DataDefinitionsBase.EudID, " = @EudID,");
                }
                if (eudHomePageLayoutPreference.LoadSpan.CustomerID.State == LoadSpanState.Dirty)
                {
                    this.DataAccessService.AddParameter("@CustomerID", DataDefinitionsBase.CustomerIDColumn, eudHomePageLayoutPreference.CustomerID);
                    sqlCommandText.AppendFormat("[{0}]{1}", DataDefinitionsBase.CustomerID, " = @CustomerID,");
                }
                if (eudHomePageLayoutPreference.LoadSpan.HomePageLayout.State == LoadSpanState.Dirty)
                {
                    this.DataAccessService.AddParameter("@HomePageLayout", DataDefinitionsBase.HomePageLayoutColumn, eudHomePageLayoutPreference.HomePageLayout);
                    sqlCommandText.AppendFormat("[{0}]{1}", DataDefinitionsBase.HomePageLayout, " = @HomePageLayout,");
                }
                // Removes the comma after the last assignment: "SET [ID_CUSTOMER] = @CustomerID,"
                // becomes "SET [ID_CUSTOMER] = @CustomerID" before the WHERE.
                sqlCommandText.Remove(sqlCommandText.Length - 1, 1);
                sqlCommandText.Append(" WHERE ID = @identifier");
                // Parameters are matched by name, so adding @identifier last does not matter.
                this.DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, eudHomePageLayoutPreference.Identifier);
                this.DataAccessService.Execute(CommandType.Text, sqlCommandText.ToString());
            }
            catch (SqlException exception)
            {
                if (reTryOnSqlException == true && exception.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exception)), LogEntryLevel.Error);
                    // Cleared so the retry can add @EudID, @CustomerID and @HomePageLayout again
                    // under the same names.
                    this.DataAccessService.ClearParameters();
                    this.Update(eudHomePageLayoutPreference, false);
                    return;
                }
                throw;
            }
            finally
            {
                this.DataAccessService.ClearParameters();
            }
        }
        #endregion
        #region protected methods

        /// <summary>Loads the specified eudHomePageLayoutPreference business object from the underlying persistence mechanism.</summary>
        /// <param name="eudHomePageLayoutPreference">The eudHomePageLayoutPreference to load.</param>
        /// <returns>A business object containing the data that was retrieved from the underlying persistence mechanism.</returns>
        /// <exception cref="Fenvolia.Exceptions.FenvoliaArgumentOutOfRangeException">An exception occurred while trying to validate the identifier.</exception>
        /// <exception cref="Fenvolia.Exceptions.ArgumentNotSpecifiedException">An exception occurred while validating the eudHomePageLayoutPreference or load span.</exception>
        /// <exception cref="Fenvolia.Exceptions.EntryNotFoundException">The eudHomePageLayoutPreference could not be found.</exception>
        protected EudHomePageLayoutPreference Load(EudHomePageLayoutPreferenceBase eudHomePageLayoutPreference)
        {
            // Unlike the overloads that take a load span, this path throws EntryNotFoundException
            // when no row matches.
            this.ValidateEntity(eudHomePageLayoutPreference, "eudHomePageLayoutPreference");

            EntityQuery query = new EntityQuery();
            // Do not specify any paging parameters since the identifier is a unique column
            query.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
            try
            {
                // @identifier must be added before Load runs, because the where condition refers
                // to it. The inner Load retry does not clear parameters, so @identifier is still
                // bound on the second attempt. It is cleared only in the finally below, after the
                // reader is closed.
                this.DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, eudHomePageLayoutPreference.Identifier);
                return this.Load(eudHomePageLayoutPreference, query);
            }
            finally
            {
                this.DataAccessService.ClearParameters();
            }
        }

        /// <summary>Loads the specified eudHomePageLayoutPreference business object from the underlying persistence mechanism with the specified filter.</summary>
        /// <param name="eudHomePageLayoutPreference">The eudHomePageLayoutPreference to load.</param>
        /// <param name="entityQuery">The entity query object that will be used when executing the SqlCommand.</param>
        /// <exception cref="Fenvolia.Exceptions.ArgumentNotSpecifiedException">An exception occurred while trying to validate the eudHomePageLayoutPreference.</exception>
        protected EudHomePageLayoutPreference Load(EudHomePageLayoutPreferenceBase eudHomePageLayoutPreference, EntityQuery entityQuery)
        {
            return this.Load(eudHomePageLayoutPreference, entityQuery, true);
        }
        private EudHomePageLayoutPreference Load(EudHomePageLayoutPreferenceBase eudHomePageLayoutPreference, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            this.ValidateEntity(eudHomePageLayoutPreference, "eudHomePageLayoutPreference");

            IDataReader reader = null;
            try
            {
                reader = this.GetReader(eudHomePageLayoutPreference.LoadSpan, entityQuery);
                // A null reader and an empty result are both treated as not found.
                if (reader != null && reader.Read() == true)
                {
                    return this.LoadFromReader((EudHomePageLayoutPreference)eudHomePageLayoutPreference, reader);
                }
                // EntryNotFoundException is not a SqlException, so it is never retried.
                EntryNotFoundException notFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
                notFoundException.AdditionalInformation.Add("Identifier", eudHomePageLayoutPreference.Identifier.ToString());
                throw notFoundException;
            }
            catch (SqlException exception)
            {
                if (reTryOnSqlException == true && exception.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exception)), LogEntryLevel.Error);
                    // The first reader is closed before the retry opens a second one on the
                    // service.
                    if (reader != null)
                        reader.Close();
                    return this.Load(eudHomePageLayoutPreference, entityQuery, false);
                }
                throw;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }

        /// <summary>Loads the specified eudHomePageLayoutPreference business object from the underlying persistence mechanism with the specified load span.</summary>
        /// <param name="loadSpan">An object that controls how related entities are loaded.</param>
        /// <param name="entityQuery">The query information that will be used to execute the SqlCommand.</param>
        /// <returns>A business object containing the data that was retrieved from the underlying persistence mechanism.</returns>
        /// <exception cref="Fenvolia.Exceptions.ArgumentNotSpecifiedException">An exception occurred while trying to validate the load span.</exception>
        protected EudHomePageLayoutPreference Load(EudHomePageLayoutPreferenceLoadSpan loadSpan, EntityQuery entityQuery)
        {
            return this.Load(loadSpan, entityQuery, true);
        }
        /// <summary>
        /// Returns null when nothing matches. Callers must check for null; only Load(entity)
        /// throws.
        /// </summary>
        private EudHomePageLayoutPreference Load(EudHomePageLayoutPreferenceLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            this.ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;
            try
            {
                reader = this.GetReader(loadSpan, entityQuery);
                if (reader != null && reader.Read() == true)
                {
                    // The identifier comes from the first column, which GetColumnsToSelect always
                    // includes; any further rows are ignored.
                    return this.LoadFromReader(new EudHomePageLayoutPreference(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan), reader);
                }
                return null;
            }
            catch (SqlException exception)
            {
                if (reTryOnSqlException == true && exception.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exception)), LogEntryLevel.Error);
                    if (reader != null)
                        reader.Close();
                    return this.Load(loadSpan, entityQuery, false);
                }
                throw;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }

        /// <summary>Loads a collection of eudHomePageLayoutPreference business objects with the specified database filter and load span values.</summary>
        /// <param name="entityQuery">Determines the database filter to use when searching.</param>
        /// <param name="loadSpan">An object that controls how related entities are loaded.</param>
        /// <returns>A EudHomePageLayoutPreferenceCollection business object containing the data that was retrieved from the underlying persistence mechanism.</returns>
        protected virtual EudHomePageLayoutPreferenceCollection LoadCollection(EudHomePageLayoutPreferenceLoadSpan loadSpan, EntityQuery entityQuery)
        {
            // With no query, 30 is used as the timeout, the same value GetReader uses by default.
            if (entityQuery != null)
                return this.LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
            return this.LoadCollection(loadSpan, entityQuery, 30);
        }

        /// <summary>Loads a collection of eudHomePageLayoutPreference business objects with the specified database filter and load span values.</summary>
        /// <param name="entityQuery">Determines the database filter to use when searching.</param>
        /// <param name="loadSpan">An object that controls how related entities are loaded.</param>
        /// <param name="commandTimeout">Defines the time that the SqlCommand will wait while executing before it aborts the operation.</param>
        /// <returns>A EudHomePageLayoutPreferenceCollection business object containing the data that was retrieved from the underlying persistence mechanism.</returns>
        protected virtual EudHomePageLayoutPreferenceCollection LoadCollection(EudHomePageLayoutPreferenceLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            return this.LoadCollection(loadSpan, entityQuery, commandTimeout, true);
        }
        private EudHomePageLayoutPreferenceCollection LoadCollection(EudHomePageLayoutPreferenceLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
            this.ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;
            EudHomePageLayoutPreferenceCollection eudHomePageLayoutPreferenceCollection = new EudHomePageLayoutPreferenceCollection();

            try
            {
                reader = this.GetReader(loadSpan, entityQuery, commandTimeout);
                if (reader != null && reader.Read() == true)
                {
                    // IsLoading brackets the Add calls. If a read throws part way through, the
                    // flag stays true, but the collection is dropped.
                    eudHomePageLayoutPreferenceCollection.IsLoading = true;
                    EudHomePageLayoutPreference eudHomePageLayoutPreference = null;
                    do
                    {
                        // A new entity is built for every row. The load span is shared by all of
                        // them.
                        eudHomePageLayoutPreference = new EudHomePageLayoutPreference(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
                        eudHomePageLayoutPreferenceCollection.Add(this.LoadFromReader(eudHomePageLayoutPreference, reader));
                    }
                    while (reader.Read() == true);
                    eudHomePageLayoutPreferenceCollection.IsLoading = false;
                }
                // Returns an empty collection, never null, when no rows match.
                return eudHomePageLayoutPreferenceCollection;
            }
            catch (SqlException exception)
            {
                if (reTryOnSqlException == true && exception.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exception)), LogEntryLevel.Error);
                    if (reader != null)
                        reader.Close();
                    // The retry builds a new collection, so rows read before the deadlock are not
                    // added twice.
                    return this.LoadCollection(loadSpan, entityQuery, commandTimeout, false);
                }
                throw;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }

        /// <summary>Counts the number of eudHomePageLayoutPreference business objects that meet the specified database filter.</summary>
        /// <param name="entityQuery">Determines the database filter to use when searching.</param>
        /// <returns>A count of eudHomePageLayoutPreferences.</returns>
        internal int GetCollectionCount(EntityQuery entityQuery)
        {
            if (entityQuery != null)
                return this.GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
            return this.GetCollectionCount(entityQuery, 30);
        }

        /// <summary>Counts the number of eudHomePageLayoutPreference business objects that meet the specified database filter.</summary>
        /// <param name="entityQuery">Determines the database filter to use when searching.</param>
        /// <param name="commandTimeout">Defines the time that the SqlCommand will wait while executing before it aborts the operation.</param>
        /// <returns>A count of eudHomePageLayoutPreferences.</returns>
        internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
        {
            return this.GetCollectionCount(entityQuery, commandTimeout, true);
        }
        private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
            // Default the select statement to pull all rows with all columns
            StringBuilder sqlCommandText = new StringBuilder();
            // The join and where clause match GetSelectStatement, so the count equals the number
            // of rows an unpaged select would return. Paging and sorting are left out because they
            // cannot change a count.
            sqlCommandText.AppendFormat("SELECT COUNT({0}.{1}) FROM {0} ", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
            if (entityQuery != null)
            {
                sqlCommandText.Append(entityQuery.GetJoinStatement(null));
                sqlCommandText.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
            }

            try
            {
                // COUNT returns a SQL int, which matches the unboxing cast. More than
                // 2,147,483,647 rows would raise an overflow error in SQL Server.
                return (int)this.DataAccessService.ExecuteScalar(CommandType.Text, sqlCommandText.ToString(), commandTimeout);
            }
            catch (SqlException exception)
            {
                if (reTryOnSqlException == true && exception.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exception)), LogEntryLevel.Error);
                    return this.GetCollectionCount(entityQuery, commandTimeout, false);
                }
                throw;
            }
        }
        #endregion
        #region private methods

        /// <summary>Gets an IDataReader by using the specified LoadSpan and EntityQuery.</summary>
        /// <param name="loadSpan">An object that controls how related entities are loaded.</param>
        /// <param name="entityQuery">The query information that will be used to execute the SqlCommand.</param>
        /// <returns>An IDataReader loaded with entity data.</returns>
        /// <exception cref="System.IO.IOException">An IO exception occurred while executing the SqlCommand.</exception>
        /// <exception cref="System.Data.SqlClient.SqlException">A SQL exception occurred while executing the SqlCommand.</exception>
        protected IDataReader GetReader(EudHomePageLayoutPreferenceLoadSpan loadSpan, EntityQuery entityQuery)
        {
            // Always uses 30, even when entityQuery has a SqlTimeout. Only the LoadCollection and
            // GetCollectionCount paths pass the query's timeout.
            return this.GetReader(loadSpan, entityQuery, 30);
        }

        /// <summary>Gets an IDataReader by using the specified LoadSpan and EntityQuery.</summary>
        /// <param name="loadSpan">An object that controls how related entities are loaded.</param>
        /// <param name="entityQuery">The query information that will be used to execute the SqlCommand.</param>
        /// <param name="commandTimeout">Defines the time that the SqlCommand will wait while executing before it aborts the operation.</param>
        /// <returns>An IDataReader loaded with entity data.</returns>
        /// <exception cref="System.IO.IOException">An IO exception occurred while executing the SqlCommand.</exception>
        /// <exception cref="System.Data.SqlClient.SqlException">A SQL exception occurred while executing the SqlCommand.</exception>
        protected IDataReader GetReader(EudHomePageLayoutPreferenceLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            this.ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;
            string sqlCommandText = this.GetSelectStatement(loadSpan, entityQuery);
            // The reader is returned open. The caller owns it and must close it; every caller in
            // this class does so in a finally block.
            this.DataAccessService.Execute(CommandType.Text, sqlCommandText, out reader, commandTimeout);
            return reader;
        }

        /// <summary>Loads the specified eudHomePageLayoutPreference business object from a SqlReader.</summary>
        /// <param name="eudHomePageLayoutPreference">The eudHomePageLayoutPreference in which to load.</param>
        /// <param name="reader">The IDataReader in which to load the EudHomePageLayoutPreference.</param>
        /// <returns>The business object containing the data.</returns>
        /// <exception cref="Fenvolia.Exceptions.ArgumentNotSpecifiedException">An exception occurred while validating the eudHomePageLayoutPreference.</exception>
        protected EudHomePageLayoutPreference LoadFromReader(EudHomePageLayoutPreference eudHomePageLayoutPreference, IDataReader reader)
        {
            this.ValidateEntity(eudHomePageLayoutPreference, "eudHomePageLayoutPreference");

            // When LoadProperties is false, only the identifier given to the constructor is set.
            if (eudHomePageLayoutPreference.LoadSpan.LoadProperties == true)
            {
                eudHomePageLayoutPreference.SetLoadingStatus(true);
                // These conditions must match GetColumnsToSelect exactly. A column skipped there
                // is missing from the reader, so reading it here would fail. Dirty columns are
                // skipped in both places, so unsaved edits are not overwritten by database values.
                if (eudHomePageLayoutPreference.LoadSpan.EudID.Load == true && eudHomePageLayoutPreference.LoadSpan.EudID.State != LoadSpanState.Dirty)
                {
                    eudHomePageLayoutPreference.EudID = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.EudID, 0);
                }
                if (eudHomePageLayoutPreference.LoadSpan.CustomerID.Load == true && eudHomePageLayoutPreference.LoadSpan.CustomerID.State != LoadSpanState.Dirty)
                {
                    eudHomePageLayoutPreference.CustomerID = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CustomerID, 0);
                }
                if (eudHomePageLayoutPreference.LoadSpan.HomePageLayout.Load == true && eudHomePageLayoutPreference.LoadSpan.HomePageLayout.State != LoadSpanState.Dirty)
                {
                    eudHomePageLayoutPreference.HomePageLayout = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.HomePageLayout, string.Empty);
                }
                eudHomePageLayoutPreference.SetLoadingStatus(false);
            }

            return eudHomePageLayoutPreference;
        }

        /// <summary>Builds the SQL SELECT statement text to use when loading EudHomePageLayoutPreferences using the specified LoadSpan and EntityQuery.</summary>
        /// <param name="loadSpan">Determines what related data should be retrieved and how it should be loaded.</param>
        /// <param name="entityQuery">Determines the database filter to use when searching.</param>
        /// <returns>A string containing SQL SELECT statement that will be used to retrieve the EudHomePageLayoutPreference.</returns>
        protected string GetSelectStatement(EudHomePageLayoutPreferenceLoadSpan loadSpan, EntityQuery entityQuery)
        {
            this.ValidateLoadSpan(loadSpan, "loadSpan");

            // Default the select statement to pull all rows with all columns
            StringBuilder sqlCommandText = new StringBuilder("SELECT ");
            string columnsToSelect = this.GetColumnsToSelect(loadSpan);
            sqlCommandText.Append(columnsToSelect);
            // With paging on, every row gets a RowNum. The order comes from the query's sort
            // expression, or from the identifier when no sort is given, so page boundaries stay
            // stable.
            if (entityQuery != null && entityQuery.EnablePaging == true)
            {
                sqlCommandText.Append(", ROW_NUMBER() OVER(ORDER BY ");
                if (string.IsNullOrEmpty(entityQuery.SortExpression))
                {
                    sqlCommandText.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
                }
                else
                {
                    sqlCommandText.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
                }
                sqlCommandText.Append(") as RowNum");
            }
            // The trailing space lets the join and where text follow directly.
            sqlCommandText.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

            if (entityQuery != null)
            {
                sqlCommandText.Append(entityQuery.GetJoinStatement(null));
                sqlCommandText.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
            }

            // Ignore the sort expression if paging is being used
            if (entityQuery != null && (string.IsNullOrEmpty(entityQuery.SortExpression) == false && entityQuery.EnablePaging == false))
                sqlCommandText.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));

            if (entityQuery != null && entityQuery.EnablePaging == true)
            {
                // The derived table is aliased with the table's own name, so the "TABLE.column"
                // names in columnsToSelect still resolve in the outer SELECT, and RowNum stays out
                // of the result. StartRowIndex is zero-based: StartRowIndex 20 with MaximumRows 10
                // gives RowNum BETWEEN 21 AND 30.
                sqlCommandText.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
                sqlCommandText.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
            }

            return sqlCommandText.ToString();
        }

        /// <summary>Builds the SQL SELECT column names list using the specified LoadSpan.</summary>
        /// <param name="loadSpan">Determines what related data should be retrieved and how it should be loaded.</param>
        /// <returns>A string containing SQL SELECT column names string that will be used to retieve the eudHomePageLayoutPreference.</returns>
        protected string GetColumnsToSelect(EudHomePageLayoutPreferenceLoadSpan loadSpan)
        {
            // The identifier is always the first column. Entity construction and the duplicate
            // check read it from every row.
            StringBuilder columnsToSelect = new StringBuilder();

            // always load the identifier
            columnsToSelect.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
            if (loadSpan.EudID.Load == true && loadSpan.EudID.State != LoadSpanState.Dirty)
            {
                columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.EudID);
            }
            if (loadSpan.CustomerID.Load == true && loadSpan.CustomerID.State != LoadSpanState.Dirty)
            {
                columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CustomerID);
            }
            if (loadSpan.HomePageLayout.Load == true && loadSpan.HomePageLayout.State != LoadSpanState.Dirty)
            {
                columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.HomePageLayout);
            }

            return columnsToSelect.ToString();
        }

        /// <summary>Gets the first entity after exculding the specified entity that matches all of the same criteria but whose identifier is not the identifier of the supplied entity.</summary>
        /// <param name="eudHomePageLayoutPreference">The entity on which to perform the resolution on.</param>
        /// <param name="loadSpan">Determines what related data should be retrieved and how it should be loaded.</param>
        /// <returns>An EudHomePageLayoutPreference business object which would be a duplicate of the supplied entity.</returns>
        /// <exception cref="Fenvolia.Exceptions.ArgumentNotSpecifiedException">An exception occurred while validating the eudHomePageLayoutPreference.</exception>
        internal virtual EudHomePageLayoutPreference GetDuplicateEntity(EudHomePageLayoutPreference eudHomePageLayoutPreference, EudHomePageLayoutPreferenceLoadSpan loadSpan)
        {
            // A duplicate is another row with the same EudID and CustomerID; HomePageLayout is not
            // compared. Excluding the entity's own identifier keeps a saved row from matching
            // itself. Only the first matching row is returned, or null if none matches. There is
            // no deadlock retry here, so a SqlException reaches the caller.
            this.ValidateEntity(eudHomePageLayoutPreference, "eudHomePageLayoutPreference", false);
            this.ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;
            StringBuilder whereClause = new StringBuilder();
            whereClause.Append(DataDefinitionsBase.Identifier);
            whereClause.Append(" != @identifier ");
            try
            {
                // Every value is bound as a parameter; only column names are written into the SQL
                // text.
                this.DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, eudHomePageLayoutPreference.Identifier);
                this.DataAccessService.AddParameter("@EudID", DataDefinitionsBase.EudIDColumn, eudHomePageLayoutPreference.EudID);
                whereClause.Append(" AND ");
                whereClause.AppendFormat("[{0}]", DataDefinitionsBase.EudID);
                whereClause.Append(" = @EudID");
                this.DataAccessService.AddParameter("@CustomerID", DataDefinitionsBase.CustomerIDColumn, eudHomePageLayoutPreference.CustomerID);
                whereClause.Append(" AND ");
                whereClause.AppendFormat("[{0}]", DataDefinitionsBase.CustomerID);
                whereClause.Append(" = @CustomerID");
                EntityQuery eudHomePageLayoutPreferenceQuery = new EntityQuery();
                eudHomePageLayoutPreferenceQuery.CustomWhereCondition = whereClause.ToString();
                // The query has no paging or sort, so which duplicate comes first when several
                // match is left to the database.
                reader = this.GetReader(loadSpan, eudHomePageLayoutPreferenceQuery);
                if (reader != null && reader.Read() == true)
                {
                    EudHomePageLayoutPreference duplicateEudHomePageLayoutPreference = new EudHomePageLayoutPreference(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
                    return this.LoadFromReader(duplicateEudHomePageLayoutPreference, reader);
                }
                return null;
            }
            finally
            {
                // Parameters are cleared and the reader is closed whether or not a duplicate was
                // found.
                this.DataAccessService.ClearParameters();
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }
        #endregion
        #region constructors

        /// <summary>Initializes a new instance of the EudHomePageLayoutPreferenceProviderBase class.</summary>
        protected EudHomePageLayoutPreferenceProviderBase()
        {
        }
        #endregion
        #region internal class: DataDefinitionsBase

        /// <summary>
        /// Column names and parameter metadata for EUD_HOME_PAGE_LAYOUT_PREFERENCES, shared by
        /// every statement above.
        /// </summary>
        internal class DataDefinitionsBase
        {
            #region public fields

            public const string Table = "EUD_HOME_PAGE_LAYOUT_PREFERENCES";
            public const string Identifier = "ID";
            public const string EudID = "ID_CONFIG_EUD";
            public const string CustomerID = "ID_CUSTOMER";
            public const string HomePageLayout = "HOME_PAGE_LAYOUT";

            public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Int32);
            public static readonly ColumnInfo EudIDColumn = new ColumnInfo(EudID, ParameterType.Int32, 4);
            public static readonly ColumnInfo CustomerIDColumn = new ColumnInfo(CustomerID, ParameterType.Int32, 150);
            public static readonly ColumnInfo HomePageLayoutColumn = new ColumnInfo(HomePageLayout, ParameterType.Object);
            #endregion
            #region constructors

            public DataDefinitionsBase() {}
            #endregion
            #region public methods

            /// <summary>Resolves property names to column names.</summary>
            /// <param name="valueContainingPropertyName">A string value that contains a property (or may start with a property) that needs to be resolved to an actual column name.</param>
            /// <param name="tableAlias">The table alias to use to make the column unique.</param>
            /// <returns>A referene to the valueContainingPropertyName after it has been changed to use a resolved column name instead.</returns>
            public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
            {
                // Maps a property name at the start of a sort or where fragment to a column name
                // with a table prefix. For example, "CustomerID DESC" with no alias becomes
                // "EUD_HOME_PAGE_LAYOUT_PREFERENCES.ID_CUSTOMER DESC".
                if (string.IsNullOrEmpty(tableAlias) == true)
                    tableAlias = Table;
                string tablePrefix = tableAlias + ".";

                // A match needs the exact name, or the name followed by a space. So "CustomerIDs"
                // throws NotSupportedException instead of being resolved partly. Replace changes
                // every occurrence of the name in the fragment, not just the first. A null
                // fragment throws NullReferenceException.
                if (valueContainingPropertyName.Equals("Identifier") == true || valueContainingPropertyName.StartsWith("Identifier ") == true)
                    return valueContainingPropertyName.Replace("Identifier", tablePrefix + Identifier);

                if (valueContainingPropertyName.Equals("EudID") == true || valueContainingPropertyName.StartsWith("EudID ") == true)
                    return valueContainingPropertyName.Replace("EudID", tablePrefix + EudID);

                if (valueContainingPropertyName.Equals("CustomerID") == true || valueContainingPropertyName.StartsWith("CustomerID ") == true)
                    return valueContainingPropertyName.Replace("CustomerID", tablePrefix + CustomerID);

                if (valueContainingPropertyName.Equals("HomePageLayout") == true || valueContainingPropertyName.StartsWith("HomePageLayout ") == true)
                    return valueContainingPropertyName.Replace("HomePageLayout", tablePrefix + HomePageLayout);

                throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
            }
            #endregion
        }
        #endregion
    }
}
