namespace Fenvolia.cSupport.Providers.Generated
{
    using System;
    using System.Data;
    using System.Text;
    using System.Data.SqlClient;

    using Fenvolia.Exceptions;
    using Fenvolia.LoggingManagement;
    using Fenvolia.Data;
    using Fenvolia.Data.Access;
    using Fenvolia.cSupport.Entities;


    internal abstract partial class ServiceLevelAgreementProviderBase : ProviderBase
    {
        #region LoadMethods
        
        #region Load

        /// <summary>
		/// Loads an entity&lt;ServiceLevelAgreement&gt;. This EntityLoader method loads all of the non-collection properties.
		/// </summary>
		protected Fenvolia.cSupport.Entities.ServiceLevelAgreement Load(Fenvolia.cSupport.Entities.Generated.ServiceLevelAgreementBase serviceLevelAgreement)
        {
            ValidateEntity(serviceLevelAgreement, "serviceLevelAgreement");
            
            EntityQuery query = new EntityQuery();
            // The query matches on the SLA.ID column against the @identifier parameter that is
            // added below.
            query.CustomWhereCondition = string.Format("{0}.{1} = @identifier", "SLA", "ID");

            try
            {                
                // The parameter stays registered until the finally block, so the single deadlock
                // retry inside Load still sees @identifier. Clearing it afterwards keeps it out of
                // later commands on the shared DataAccessService.
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, serviceLevelAgreement.Identifier);

                return Load(serviceLevelAgreement, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

		/// <summary>
		/// Loads an entity&lt;ServiceLevelAgreement&gt; with the given query. This EntityLoader method loads all of the non-collection properties.
		/// </summary>
		protected Fenvolia.cSupport.Entities.ServiceLevelAgreement Load(Fenvolia.cSupport.Entities.Generated.ServiceLevelAgreementBase serviceLevelAgreement, EntityQuery entityQuery)
		{
			return Load(serviceLevelAgreement, entityQuery, true);
		}

        /// <summary>
		/// Loads an entity&lt;ServiceLevelAgreement&gt; with the given query. This EntityLoader method loads all of the non-collection properties.
		/// </summary>
        private Fenvolia.cSupport.Entities.ServiceLevelAgreement Load(Fenvolia.cSupport.Entities.Generated.ServiceLevelAgreementBase serviceLevelAgreement, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            ValidateEntity(serviceLevelAgreement, "serviceLevelAgreement");

            IDataReader reader = null;

            try
            {
                reader = GetReader(serviceLevelAgreement.LoadSpan, entityQuery);

                if ((reader != null) && (reader.Read()))
                {
                    // The cast requires the passed entity to be a ServiceLevelAgreement at
                    // runtime, or an InvalidCastException is thrown.
                    return LoadFromReader((Fenvolia.cSupport.Entities.ServiceLevelAgreement)serviceLevelAgreement, reader);
                }
                else
                {
                    // No row is an error here, unlike the dynamic-query load, which returns null.
                    // This exception is not a SqlException, so it is never retried.
                    var exception = new EntryNotFoundException("No entry was found for the supplied Identifier.");
                    exception.AdditionalInformation.Add("Identifier", serviceLevelAgreement.Identifier.ToString());

                    throw exception;
                }
            }
            catch (SqlException exception)
            {
                // Error 1205 is the SQL Server deadlock-victim error. Each path retries only once
                // because the second call passes false, so a second deadlock is rethrown. Any
                // other SqlException is rethrown at once.
                if (reTryOnSqlException && (exception.Number == 1205))
                {
                    LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exception)), LogEntryLevel.Error);

                    if (reader != null)
                    {
                        reader.Close();
                    }

			        // The reader from the failed attempt is closed before the retry, so it is not
			        // held open while the query runs again.
			        return Load(serviceLevelAgreement, entityQuery, false);
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                // This runs on every exit path, including after a retry has already closed the
                // reader and returned.
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }
        #endregion
        
        #region Load By Dynamic Query
        
		/// <summary>
		/// Loads an entity&lt;ServiceLevelAgreement&gt;. Executes the Dynamic Query and returns the first ServiceLevelAgreement.
		/// </summary>
		protected Fenvolia.cSupport.Entities.ServiceLevelAgreement Load(Fenvolia.cSupport.Entities.LoadSpans.ServiceLevelAgreementLoadSpan loadSpan, EntityQuery entityQuery)
        {
			return Load(loadSpan, entityQuery, true);
        }
        
        /// <summary>
		/// Loads an entity&lt;ServiceLevelAgreement&gt;. Executes the Dynamic Query and returns the first ServiceLevelAgreement.
		/// </summary>
		private Fenvolia.cSupport.Entities.ServiceLevelAgreement Load(Fenvolia.cSupport.Entities.LoadSpans.ServiceLevelAgreementLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
            ValidateLoadSpan(loadSpan, "loadSpan");
            
            IDataReader reader = null;
            
            try
            {			
                reader = GetReader(loadSpan, entityQuery);

                // Only the first row is used, and any further rows are ignored. An empty result
                // falls through to the null return.
                if ((reader != null) && (reader.Read()))
                {
                    return LoadFromReader(new Fenvolia.cSupport.Entities.ServiceLevelAgreement((System.Int32) DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan), reader);
                }
            }
            catch (SqlException exception)
            {
                if (reTryOnSqlException && (exception.Number == 1205))
                {
                    LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exception)), LogEntryLevel.Error);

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

            // Reached only when the query matched no rows.
            return null;
        }
        
        #endregion 
        
        #region Reader and Collection
        
		/// <summary>
		/// Loads an entity&lt;ServiceLevelAgreement&gt;. Executes the given Dynamic Query, iterates through the DataReader and returns a ServiceLevelAgreementCollection.
		/// </summary>
		protected virtual Fenvolia.cSupport.Entities.Collections.ServiceLevelAgreementCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.ServiceLevelAgreementLoadSpan loadSpan, EntityQuery entityQuery)
		{
            if (entityQuery != null)
            {
                // A null query has no SqlTimeout to read, so the overload below falls back to 30
                // seconds.
                return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
            }
            else
            {
                return LoadCollection(loadSpan, entityQuery, 30);
            }
		}
		
		/// <summary>
		/// Loads an entity&lt;ServiceLevelAgreement&gt;. Executes the given Dynamic Query, iterates through the DataReader and returns a ServiceLevelAgreementCollection.
		/// </summary>
		protected virtual Fenvolia.cSupport.Entities.Collections.ServiceLevelAgreementCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.ServiceLevelAgreementLoadSpan loadSpan, EntityQuery entityQuery, Int32 commandTimeout)
        {
            return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
        }

        /// <summary>
        /// Loads an entity&lt;ServiceLevelAgreement&gt;. Executes the given Dynamic Query, iterates through the DataReader and returns a ServiceLevelAgreementCollection.
		/// </summary>
        private Fenvolia.cSupport.Entities.Collections.ServiceLevelAgreementCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.ServiceLevelAgreementLoadSpan loadSpan, EntityQuery entityQuery, Int32 commandTimeout, bool reTryOnSqlException)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            
            IDataReader reader = null;
            Fenvolia.cSupport.Entities.Collections.ServiceLevelAgreementCollection collection = new Fenvolia.cSupport.Entities.Collections.ServiceLevelAgreementCollection();
            
			try
			{
			    reader = GetReader(loadSpan, entityQuery, commandTimeout);
			    
			    // An empty result returns an empty collection, never null.
			    if ((reader != null) && reader.Read())
			    {			
			        // IsLoading is true only while rows read from the reader are added, and is
			        // reset once the last row is read.
			        collection.IsLoading = true;
                    Fenvolia.cSupport.Entities.ServiceLevelAgreement holder = null;
					do {
                        // A new entity is created for each row from its ID column and shares the
                        // same load span.
                        holder = new Fenvolia.cSupport.Entities.ServiceLevelAgreement((System.Int32) DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
                        collection.Add(LoadFromReader(holder, reader));
					} while (reader.Read());
					collection.IsLoading = false;
				}
				return collection;
			}
            catch (SqlException exception)
            {
                if (reTryOnSqlException && (exception.Number == 1205))
                {
                    LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exception)), LogEntryLevel.Error);

                    if (reader != null)
                    {
                        reader.Close();
                    }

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
		#endregion
		
		#region GetCollectionCount

		/// <summary>
		///  Gets the count of ServiceLevelAgreementCollection
		/// </summary>
		/// <param name="entityQuery">The query parameters.</param>
		/// <param name="includePendingDeletion">Set to true to include ServiceLevelAgreement in the count that are marked for deletion (status = 1).</param>
		/// <returns>The amount of ServiceLevelAgreement in the query</returns>
		internal Int32 GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion)
		{
            // A null query counts every row and uses the 30-second default timeout.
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
		///  Gets the count of ServiceLevelAgreementCollection
		/// </summary>
		/// <param name="entityQuery">The query parameters.</param>
		/// <param name="includePendingDeletion">Set to true to include ServiceLevelAgreement in the count that are marked for deletion (status = 1).</param>
		/// <param name="commandTimeout">The SQL command timeout in seconds to use.</param>
		/// <returns>The amount of ServiceLevelAgreement in the query</returns>
		internal Int32 GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, Int32 commandTimeout)
        {
            return GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, true);
        }

        /// <summary>
		///  Gets the count of ServiceLevelAgreementCollection
		/// </summary>
		/// <param name="entityQuery">The query parameters.</param>
		/// <param name="includePendingDeletion">Set to true to include ServiceLevelAgreement in the count that are marked for deletion (status = 1).</param>
		/// <param name="commandTimeout">The SQL command timeout in seconds to use.</param>
		/// <returns>The amount of ServiceLevelAgreement in the query</returns>
        private Int32 GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, Int32 commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder query = new StringBuilder();
			
			// This gives "SELECT COUNT(SLA.ID) FROM SLA", with any filter, joins and where clause
			// appended after it.
			query.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", "SLA", "ID");
			
			
			if (!includePendingDeletion)
			{
				
				if (entityQuery != null)
				{
					// With a query, the pending-deletion filter is added to the caller's
					// EntityQuery itself, so it reaches the SQL through GetResolvedWhereClause.
					// The caller's query keeps the added condition afterward.
					entityQuery.CustomWhereCondition += string.Format(" {0}.{1} != 1 ", "SLA", "PENDING_DELETION");
				}
				else
				{
					// With no query, the filter is written straight into the text, giving "SELECT
					// COUNT(SLA.ID) FROM SLA WHERE SLA.PENDING_DELETION != 1 ".
					query.AppendFormat(" WHERE {0}.{1} != 1 ", "SLA", "PENDING_DELETION");
				}
				
			}
			
			// The joins are appended before the where clause, so they follow the FROM part and
			// precede WHERE.
			if (entityQuery != null)
			{				
				query.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				query.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

            try
            {
                // SQL Server's COUNT returns int, so the unboxing cast matches the scalar type.
                return (int)DataAccessService.ExecuteScalar(CommandType.Text, query.ToString(), commandTimeout);
            }
            catch (SqlException exception)
            {
                if (reTryOnSqlException && (exception.Number == 1205))
                {
                    LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exception)), LogEntryLevel.Error);

                    // There is no reader to release, so the count is simply run once more with
                    // retry disabled.
                    return GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, false);
                }
                else
                {
                    throw;
                }
            }
		}
		#endregion
		
		#endregion
		
		#region Support Methods
		
		#region GetReader
		
		/// <summary>
		///  Gets the reader for ServiceLevelAgreement and the specified LoadSpan
		/// </summary>
        /// <param name="loadSpan">cSupport.Entities.LoadSpans.ServiceLevelAgreementLoadSpan</param>
		/// <returns>IDataReader</returns>
		/// <remarks>This leaves the reader open, therefore it must not be exposed by the Service.</remarks>
		protected IDataReader GetReader(Fenvolia.cSupport.Entities.LoadSpans.ServiceLevelAgreementLoadSpan loadSpan, EntityQuery entityQuery)
        {
			// Callers without their own timeout get 30 seconds.
			return GetReader(loadSpan, entityQuery, 30);
        }

		/// <summary>
		///  Gets the specific reader for ServiceLevelAgreement and the specified LoadSpan
		/// </summary>
        /// <param name="loadSpan">cSupport.Entities.LoadSpans.ServiceLevelAgreementLoadSpan</param>
		/// <returns>IDataReader</returns>
		/// <remarks>This leaves the reader open, therefore it must not be exposed by the Service.</remarks>
		protected IDataReader GetReader(Fenvolia.cSupport.Entities.LoadSpans.ServiceLevelAgreementLoadSpan loadSpan, EntityQuery entityQuery, Int32 commandTimeout)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            
            IDataReader reader = null;
            string selectStatement = GetSelectStatement(loadSpan, entityQuery);
            
            // The reader is returned still open. Every caller here closes it in a finally block,
            // and any new caller must do the same.
            DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);
            
            return reader;
        }
        #endregion
        #endregion
    }
}
