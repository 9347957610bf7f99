/*
 * Reads service level agreement rows from the SLA table into entities: one row by identifier, the
 * first row of a query, every matching row as a collection, a row count, or another agreement with
 * the same name. Every reading path asks GetReader for an open IDataReader built from a load span
 * and an EntityQuery, hands each row to LoadFromReader, and closes the reader in a finally block.
 * Query parameters live on the shared DataAccessService, so the identifier and name lookups add
 * them before the reader opens and clear them after it closes. Each query path catches
 * SqlException 1205 once, logs it, and calls itself again with retrying switched off.
 */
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
    using Fenvolia.cSupport.Entities.LoadSpans;


    internal abstract partial class ServiceLevelAgreementProviderBase : ProviderBase
    {
        #region LoadMethods
        
        #region Load

        /// <summary>
		/// Loads an entity&lt;ServiceLevelAgreement&gt;. This EntityLoader method loads all of the non-collection properties.
		/// </summary>
		protected Fenvolia.cSupport.Entities.ServiceLevelAgreement Load(Fenvolia.cSupport.Entities.Generated.ServiceLevelAgreementBase serviceLevelAgreement)
        {
            // The entity is checked before its Identifier is read for the parameter. If
            // ValidateEntity throws, nothing has been added to the shared DataAccessService yet,
            // so the finally below has nothing to clean up.
            ValidateEntity(serviceLevelAgreement, "serviceLevelAgreement");
            
            // A fresh query carries only the identifier condition, so no caller's joins or filters
            // mix in. The entity's own LoadSpan, which is passed to GetReader further down, alone
            // decides what is selected and filled.
            EntityQuery query = new EntityQuery();
            // The query matches on the SLA.ID column against the @identifier parameter that is
            // added below.
            query.CustomWhereCondition = string.Format("{0}.{1} = @identifier", "SLA", "ID");

            // The try starts before the parameter is added. Every exit after that point passes
            // through the finally, whether Load returns, throws EntryNotFoundException, or
            // rethrows a SqlException.
            try
            {                
                // The parameter stays registered until the finally block, so the single deadlock
                // retry inside Load still sees @identifier. Clearing it afterwards keeps it out of
                // later commands on the shared DataAccessService.
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, serviceLevelAgreement.Identifier);

                // This goes through the two-argument overload, which passes true and so allows the
                // single deadlock retry. The entity returned is the same instance that was passed
                // in, now filled from the row.
                return Load(serviceLevelAgreement, query);
            }
            finally
            {
                // Clearing after the call, and never before it, keeps @identifier in place for
                // both the first attempt and the retry. GetDuplicateEntity adds its own
                // @identifier, and that would meet this one on the same service if this one were
                // left behind.
                DataAccessService.ClearParameters();
            }
        }

		/// <summary>
		/// Loads an entity&lt;ServiceLevelAgreement&gt; with the given query. This EntityLoader method loads all of the non-collection properties.
		/// </summary>
		protected Fenvolia.cSupport.Entities.ServiceLevelAgreement Load(Fenvolia.cSupport.Entities.Generated.ServiceLevelAgreementBase serviceLevelAgreement, EntityQuery entityQuery)
		{
			// Passing true lets the private overload retry once. Its recursive call passes false,
			// so the recursion is never more than two calls deep.
			return Load(serviceLevelAgreement, entityQuery, true);
		}

        /// <summary>
		/// Loads an entity&lt;ServiceLevelAgreement&gt; with the given query. This EntityLoader method loads all of the non-collection properties.
		/// </summary>
        private Fenvolia.cSupport.Entities.ServiceLevelAgreement Load(Fenvolia.cSupport.Entities.Generated.ServiceLevelAgreementBase serviceLevelAgreement, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            // The private overload is also the target of its own retry, so validation runs again
            // on the same entity before the second attempt.
            ValidateEntity(serviceLevelAgreement, "serviceLevelAgreement");

            // The reader is declared outside the try so that both the catch and the finally can
            // close it. It stays null when GetReader itself throws.
            IDataReader reader = null;

            try
            {
                // GetReader without a timeout uses its 30-second default, so an identifier load
                // never uses the query's SqlTimeout. Only LoadCollection passes a timeout of its
                // own.
                reader = GetReader(serviceLevelAgreement.LoadSpan, entityQuery);

                // A null reader is treated like an empty result and falls through to the not-found
                // branch. Only the first row is read; a second row with the same identifier would
                // be ignored.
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
                    // The identifier is stored as text in AdditionalInformation, so the exception
                    // records which row was asked for even after the parameters are cleared.
                    exception.AdditionalInformation.Add("Identifier", serviceLevelAgreement.Identifier.ToString());

                    // The exception is thrown inside the try, so this method's finally still
                    // closes the reader. The caller's finally then clears @identifier.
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
                    // The log entry is written at Error level before the retry. It holds a fixed
                    // sentence, a newline, and the text ExceptionManager.BuildMessage builds from
                    // the original exception.
                    LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exception)), LogEntryLevel.Error);

                    // The reader is null here if GetReader threw. It is open if Read or
                    // LoadFromReader threw after the reader was returned.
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
                    // A bare throw keeps the original stack trace. This branch handles every error
                    // number other than 1205, and also a 1205 raised during the retry, when the
                    // flag is false.
                    throw;
                }
            }
            finally
            {
                // This runs on every exit path, including after a retry has already closed the
                // reader and returned.
                if (reader != null)
                {
                    // This close covers the normal return after LoadFromReader and the not-found
                    // throw, because neither of those passes through the catch.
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
			// Unlike the identifier overload, this path adds and clears no parameters itself. Any
			// parameter named in the query's condition must already be registered on
			// DataAccessService by the caller.
			return Load(loadSpan, entityQuery, true);
        }
        
        /// <summary>
		/// Loads an entity&lt;ServiceLevelAgreement&gt;. Executes the Dynamic Query and returns the first ServiceLevelAgreement.
		/// </summary>
		private Fenvolia.cSupport.Entities.ServiceLevelAgreement Load(Fenvolia.cSupport.Entities.LoadSpans.ServiceLevelAgreementLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
            // The load span is checked here instead of an entity, because this path creates its
            // own entity from the row.
            ValidateLoadSpan(loadSpan, "loadSpan");
            
            // The reader starts as null so that the catch and the finally can tell whether a
            // reader was ever opened.
            IDataReader reader = null;
            
            try
            {			
                // The caller's query is passed through unchanged. As with the identifier load,
                // GetReader's 30-second default applies, not entityQuery.SqlTimeout.
                reader = GetReader(loadSpan, entityQuery);

                // Only the first row is used, and any further rows are ignored. An empty result
                // falls through to the null return.
                if ((reader != null) && (reader.Read()))
                {
                    // The new entity takes its identifier from the ID column, with 0 as the
                    // fallback handed to GetValueFromReader, and it shares the caller's load span.
                    // LoadFromReader therefore fills exactly the properties that span asks for.
                    return LoadFromReader(new Fenvolia.cSupport.Entities.ServiceLevelAgreement(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan), reader);
                }
            }
            catch (SqlException exception)
            {
                // The retry rule matches the identifier load. One 1205 is retried, and everything
                // else, including a second 1205, is rethrown.
                if (reTryOnSqlException && (exception.Number == 1205))
                {
                    // The log text is built the same way as in the other paths, so every retry
                    // leaves the same kind of entry at Error level.
                    LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exception)), LogEntryLevel.Error);

                    // The reader from the failed attempt exists only if the failure came after
                    // GetReader returned.
                    if (reader != null)
                    {
                        // Closing it here means the failed attempt's reader is released before the
                        // second query opens a new one.
                        reader.Close();
                    }

			        // No entity has been returned from the failed attempt, so the retry starts
			        // from the row query again with nothing carried over.
			        return Load(loadSpan, entityQuery, false);
                }
                else
                {
                    // Rethrowing leaves the finally to close any reader that was opened.
                    throw;
                }
            }
            finally
            {
                // This runs after a successful return, after an empty result, and after a rethrow,
                // so no exit leaves a reader open.
                if (reader != null)
                {
                    // After a retry this Close is reached a second time for the first reader,
                    // because the catch has already closed it.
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
            // With a query, its own SqlTimeout is passed along as is, so a query whose timeout is
            // 0 passes 0 on to GetReader unchanged.
            if (entityQuery != null)
            {
                // A null query has no SqlTimeout to read, so the overload below falls back to 30
                // seconds.
                return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
            }
            else
            {
                // The null query itself is still passed on, and GetReader receives it as null
                // along with the 30-second timeout.
                return LoadCollection(loadSpan, entityQuery, 30);
            }
		}
		
		/// <summary>
		/// Loads an entity&lt;ServiceLevelAgreement&gt;. Executes the given Dynamic Query, iterates through the DataReader and returns a ServiceLevelAgreementCollection.
		/// </summary>
		protected virtual Fenvolia.cSupport.Entities.Collections.ServiceLevelAgreementCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.ServiceLevelAgreementLoadSpan loadSpan, EntityQuery entityQuery, Int32 commandTimeout)
        {
            // Passing true allows one retry. The private overload's recursive call passes false.
            return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
        }

        /// <summary>
        /// Loads an entity&lt;ServiceLevelAgreement&gt;. Executes the given Dynamic Query, iterates through the DataReader and returns a ServiceLevelAgreementCollection.
		/// </summary>
        private Fenvolia.cSupport.Entities.Collections.ServiceLevelAgreementCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.ServiceLevelAgreementLoadSpan loadSpan, EntityQuery entityQuery, Int32 commandTimeout, bool reTryOnSqlException)
        {
            // The load span is validated before anything else runs, because every entity in the
            // collection is created with it.
            ValidateLoadSpan(loadSpan, "loadSpan");
            
            // The reader starts as null; it stays null if GetReader throws, and the catch and
            // finally check for that.
            IDataReader reader = null;
            // The collection is created before the query runs, so an empty result or a null reader
            // returns it empty instead of null.
            Fenvolia.cSupport.Entities.Collections.ServiceLevelAgreementCollection collection = new Fenvolia.cSupport.Entities.Collections.ServiceLevelAgreementCollection();
            
			try
			{
			    // This is the only reading path that hands a caller-chosen timeout to GetReader;
			    // the single-entity loads rely on its default.
			    reader = GetReader(loadSpan, entityQuery, commandTimeout);
			    
			    // An empty result returns an empty collection, never null.
			    if ((reader != null) && reader.Read())
			    {			
			        // IsLoading is true only while rows read from the reader are added, and is
			        // reset once the last row is read.
			        collection.IsLoading = true;
                    // The holder variable is reassigned on every row, and each pass creates a new
                    // entity.
                    Fenvolia.cSupport.Entities.ServiceLevelAgreement holder = null;
					// A do-while is used because the Read in the test above has already moved to
					// the first row. A plain while loop would call Read again first and skip that
					// row.
					do {
                        // A new entity is created for each row from its ID column and shares the
                        // same load span.
                        holder = new Fenvolia.cSupport.Entities.ServiceLevelAgreement(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
                        // Each row gets its own entity. Reusing one instance would leave every
                        // element pointing at the same object, which would hold the last row's
                        // values.
                        collection.Add(LoadFromReader(holder, reader));
					} while (reader.Read());
					// A SqlException thrown inside the loop skips this reset. The retry then
					// builds a new collection in its own call, so the half-filled one is dropped.
					collection.IsLoading = false;
				}
				// The collection is returned from inside the try, so the finally closes the reader
				// before the caller receives the result.
				return collection;
			}
            catch (SqlException exception)
            {
                // The retry test is the same as in the single-entity paths: only error 1205, and
                // only while the flag is still true.
                if (reTryOnSqlException && (exception.Number == 1205))
                {
                    // The deadlock is logged at Error level before the query is run again.
                    LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exception)), LogEntryLevel.Error);

                    // The reader can be open and partly read here if the deadlock came during the
                    // loop.
                    if (reader != null)
                    {
                        // Closing the reader here releases the failed attempt's reader before the
                        // second attempt opens its own.
                        reader.Close();
                    }

			        // The retry returns the collection built by its own call, so rows read before
			        // the deadlock are never added twice.
			        return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
                }
                else
                {
                    // Any other SqlException is rethrown with its original stack trace, and the
                    // finally still closes the reader.
                    throw;
                }
            }
			finally
			{
				// The reader is closed on every exit, including the normal return of the
				// collection.
				if (reader != null) 
				{
					// After a retry this closes a reader that the catch has already closed.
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
                // A query with a SqlTimeout of 0 passes 0 along unchanged, so the fallback applies
                // only when there is no query at all.
                return GetCollectionCount(entityQuery, includePendingDeletion, entityQuery.SqlTimeout);
            }
            else
            {
                // The null query is passed on, and the private overload then writes any
                // pending-deletion filter straight into the SQL text.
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
            // Passing true allows one retry on error 1205.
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
			// The SQL is built as text, and its only filters come from the EntityQuery or the
			// fixed pending-deletion condition.
			StringBuilder query = new StringBuilder();
			
			// This gives "SELECT COUNT(SLA.ID) FROM SLA", with any filter, joins and where clause
			// appended after it.
			query.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", "SLA", "ID");
			
			
			// When includePendingDeletion is true, nothing is added, so the count includes rows
			// whose PENDING_DELETION is 1.
			if (!includePendingDeletion)
			{
				
				// Worked example: for a condition "SLA.TYPE = 2" the condition becomes "SLA.TYPE =
				// 2 AND SLA.PENDING_DELETION != 1 ". For an empty condition it becomes "
				// SLA.PENDING_DELETION != 1 ", so the separator depends on whether a condition was
				// already there.
				if (entityQuery != null)
				{
					// With a query, the pending-deletion filter is added to the caller's
					// EntityQuery itself, so it reaches the SQL through GetResolvedWhereClause.
					// The caller's query keeps the added condition afterward.
					entityQuery.CustomWhereCondition += string.Format("{0}{1}.{2} != 1 ", string.IsNullOrEmpty(entityQuery.CustomWhereCondition) ? " " : " AND ", "SLA", "PENDING_DELETION");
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
				// The join text is appended straight after "FROM SLA".
				// DataDefinitionsBase.AddJoinsForPropertyName supplies the joins for any property
				// that the query refers to.
				query.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				// The where clause, including any pending-deletion condition added above, comes
				// from this resolved text. DataDefinitionsBase.ResolvePropertyName turns property
				// names into column names.
				query.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

            // Only the execution sits inside the try. An exception thrown while the text is built
            // above propagates at once and is never retried.
            try
            {
                // SQL Server's COUNT returns int, so the unboxing cast matches the scalar type.
                return (int)DataAccessService.ExecuteScalar(CommandType.Text, query.ToString(), commandTimeout);
            }
            catch (SqlException exception)
            {
                // The count is retried under the same rule as the readers: one retry for 1205, and
                // a rethrow for everything else.
                if (reTryOnSqlException && (exception.Number == 1205))
                {
                    // The log entry uses the same wording and Error level as the reader paths.
                    LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exception)), LogEntryLevel.Error);

                    // There is no reader to release, so the count is simply run once more with
                    // retry disabled.
                    return GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, false);
                }
                else
                {
                    // A bare throw keeps the original stack trace, for a non-deadlock error or for
                    // a second deadlock.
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
            // The load span is checked here as well, because this method is protected and can be
            // reached without passing through the load methods.
            ValidateLoadSpan(loadSpan, "loadSpan");
            
            // The reader is filled through the out parameter of Execute and is never read inside
            // this method.
            IDataReader reader = null;
            // The select statement is built from the span and the query before execution. A null
            // query is passed to GetSelectStatement as it is.
            string selectStatement = GetSelectStatement(loadSpan, entityQuery);
            
            // The reader is returned still open. Every caller here closes it in a finally block,
            // and any new caller must do the same.
            DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);
            
            // The open reader is returned to the caller, who owns it from this point on.
            return reader;
        }
        #endregion
        #endregion
    

		#region GetDuplicateEntity

		/// <summary>
		/// Returns another agreement with the same name, compared without regard to letter case,
		/// or null when there is none. The agreement's own identifier is excluded, so a saved
		/// agreement never matches itself; only the first match is returned.
		/// </summary>
		internal virtual Fenvolia.cSupport.Entities.ServiceLevelAgreement GetDuplicateEntity(Fenvolia.cSupport.Entities.ServiceLevelAgreement serviceLevelAgreement, Fenvolia.cSupport.Entities.LoadSpans.ServiceLevelAgreementLoadSpan loadSpan)
		{
			// The entity check runs before any parameter is added, so if it throws,
			// DataAccessService is left untouched.
			ValidateEntity(serviceLevelAgreement, "serviceLevelAgreement", false);
			// The load span is validated here because the duplicate, when one is found, is created
			// and filled with it.
			ValidateLoadSpan(loadSpan, "loadSpan");

			// The reader is declared outside the try so the finally can close it on every exit.
			IDataReader reader = null;

			// The condition is built by hand and later assigned as the query's
			// CustomWhereCondition.
			StringBuilder whereClause = new StringBuilder();
			// The table and identifier names come from DataDefinitionsBase, not from literals as
			// in the load paths.
			whereClause.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			// Excluding the agreement's own identifier is what stops an already saved agreement
			// from reporting itself as its own duplicate.
			whereClause.Append(" != @identifier ");

			// Both parameters are added inside the try, so the finally clears them even if
			// GetReader or LoadFromReader throws.
			try
			{
				// The parameter is named @identifier, like the one in the identifier load. Each
				// method clears its own parameters, so the two never meet on DataAccessService.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, serviceLevelAgreement.Identifier);
				// The name is passed as a parameter, never written into the SQL text, so its
				// characters cannot change the condition.
				DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, serviceLevelAgreement.Name);
				// LOWER is applied to both sides, which makes the match case-insensitive whatever
				// the column's collation. For example, "Gold" and "GOLD" both compare as "gold".
				whereClause.Append(" AND LOWER(");
				// The column name is written in brackets, so a column name that is a reserved word
				// still resolves.
				whereClause.AppendFormat("{0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Name);
				// The finished condition has the form "table.identifier != @identifier AND
				// LOWER(table.[name]) = LOWER(@Name)".
				whereClause.Append(") = LOWER(@Name)");

				// A fresh query is used, so only this condition filters the rows.
				EntityQuery entityQuery = new EntityQuery();
				// The whole condition is set at once after it is built, so the query never sees a
				// partial clause.
				entityQuery.CustomWhereCondition = whereClause.ToString();

				// GetReader's 30-second default timeout applies. This path has no deadlock retry,
				// so any SqlException propagates straight to the caller.
				reader = GetReader(loadSpan, entityQuery);
				// Only the first matching row is used. Any further duplicates are left unread, and
				// the finally closes the reader.
				if (reader != null && reader.Read())
				{
					// The duplicate is a new entity built from the row's identifier, and it uses
					// the span the caller passed, not the one on the agreement being checked.
					Fenvolia.cSupport.Entities.ServiceLevelAgreement duplicateEntity = new Fenvolia.cSupport.Entities.ServiceLevelAgreement(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
					// LoadFromReader fills the new entity from the current row and returns that
					// same instance.
					return this.LoadFromReader(duplicateEntity, reader);
				}

				// An empty result returns null, never an exception, so callers test the result for
				// null.
				return null;
			}
			finally
			{
				// The parameters are cleared before the reader is closed, and both steps run on
				// every exit.
				DataAccessService.ClearParameters();

				// The reader is null here only if GetReader was never reached or threw.
				if (reader != null)
				{
					// Closing the reader here releases it on the null return, on the duplicate
					// return, and when an exception is thrown.
					reader.Close();
				}
			}
		}

		#endregion

		/// <summary>
		/// Copies the columns GetColumnsToSelect chose for this span from the reader's current row
		/// into the agreement, and returns it.
		/// </summary>
		/// <remarks>
		/// The same test as in GetColumnsToSelect decides each property: its Load flag set and
		/// its state not Dirty, so a change not saved yet survives a reload. Loading status is on
		/// while the values are assigned, so each setter marks its member Loaded instead of Dirty.
		/// NULL reads as the type's empty value (0, false, an empty string); an approval cycle
		/// whose key is NULL or 0 becomes a new empty cycle, and one whose key is unchanged keeps
		/// the instance already held.
		/// </remarks>
		protected Fenvolia.cSupport.Entities.ServiceLevelAgreement LoadFromReader(Fenvolia.cSupport.Entities.ServiceLevelAgreement serviceLevelAgreement, IDataReader reader)
		{
			// The entity is validated before its LoadSpan is read. Every caller in this class has
			// already validated it, and this call repeats the check.
			this.ValidateEntity(serviceLevelAgreement, "serviceLevelAgreement");

			// When LoadProperties is false, nothing is read, the loading status is never touched,
			// and the entity is returned unchanged.
			if (serviceLevelAgreement.LoadSpan.LoadProperties)
			{
				// This call is paired with the one before the return. An exception thrown by any
				// read between the two leaves the status on.
				serviceLevelAgreement.SetLoadingStatus(true);

				// One variable is shared as scratch space by the six approval cycle blocks at the
				// end, and each block assigns it before testing it.
				int navigationPropertyIdentifierValue;
				// Every block that follows has the same shape: read one column only when the span
				// asks for that property and the property is not Dirty, and otherwise leave the
				// current value as it is.
				if (serviceLevelAgreement.LoadSpan.Name.Load && serviceLevelAgreement.LoadSpan.Name.State != LoadSpanState.Dirty)
				{
					// The name falls back to string.Empty, never null, which is the value the
					// LOWER(@Name) test in GetDuplicateEntity would receive from an entity loaded
					// this way.
					serviceLevelAgreement.Name = DataAccessHelper.GetValueFromReader(reader, "SLA_NAME", string.Empty);
				}

				if (serviceLevelAgreement.LoadSpan.IsDefault.Load && serviceLevelAgreement.LoadSpan.IsDefault.State != LoadSpanState.Dirty)
				{
					// Flag columns such as this one are read with false as the fallback passed to
					// GetValueFromReader.
					serviceLevelAgreement.IsDefault = DataAccessHelper.GetValueFromReader(reader, "SLA_IS_DEFAULT", false);
				}

				// The weekday hours come in start and end pairs. The columns are named with a
				// three-letter day prefix and are read in week order from SUN through SAT, each
				// with 0 as the fallback.
				if (serviceLevelAgreement.LoadSpan.SundayStartTime.Load && serviceLevelAgreement.LoadSpan.SundayStartTime.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.SundayStartTime = DataAccessHelper.GetValueFromReader(reader, "SUN_TIME_START", 0);
				}

				// Each end time is tested on its own, so a span can load a day's start time
				// without its end time, or the end time without the start.
				if (serviceLevelAgreement.LoadSpan.SundayEndTime.Load && serviceLevelAgreement.LoadSpan.SundayEndTime.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.SundayEndTime = DataAccessHelper.GetValueFromReader(reader, "SUN_TIME_END", 0);
				}

				if (serviceLevelAgreement.LoadSpan.MondayStartTime.Load && serviceLevelAgreement.LoadSpan.MondayStartTime.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.MondayStartTime = DataAccessHelper.GetValueFromReader(reader, "MON_TIME_START", 0);
				}

				if (serviceLevelAgreement.LoadSpan.MondayEndTime.Load && serviceLevelAgreement.LoadSpan.MondayEndTime.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.MondayEndTime = DataAccessHelper.GetValueFromReader(reader, "MON_TIME_END", 0);
				}

				if (serviceLevelAgreement.LoadSpan.TuesdayStartTime.Load && serviceLevelAgreement.LoadSpan.TuesdayStartTime.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.TuesdayStartTime = DataAccessHelper.GetValueFromReader(reader, "TUE_TIME_START", 0);
				}

				if (serviceLevelAgreement.LoadSpan.TuesdayEndTime.Load && serviceLevelAgreement.LoadSpan.TuesdayEndTime.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.TuesdayEndTime = DataAccessHelper.GetValueFromReader(reader, "TUE_TIME_END", 0);
				}

				if (serviceLevelAgreement.LoadSpan.WednesdayStartTime.Load && serviceLevelAgreement.LoadSpan.WednesdayStartTime.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.WednesdayStartTime = DataAccessHelper.GetValueFromReader(reader, "WED_TIME_START", 0);
				}

				if (serviceLevelAgreement.LoadSpan.WednesdayEndTime.Load && serviceLevelAgreement.LoadSpan.WednesdayEndTime.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.WednesdayEndTime = DataAccessHelper.GetValueFromReader(reader, "WED_TIME_END", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ThursdayStartTime.Load && serviceLevelAgreement.LoadSpan.ThursdayStartTime.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ThursdayStartTime = DataAccessHelper.GetValueFromReader(reader, "THU_TIME_START", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ThursdayEndTime.Load && serviceLevelAgreement.LoadSpan.ThursdayEndTime.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ThursdayEndTime = DataAccessHelper.GetValueFromReader(reader, "THU_TIME_END", 0);
				}

				if (serviceLevelAgreement.LoadSpan.FridayStartTime.Load && serviceLevelAgreement.LoadSpan.FridayStartTime.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.FridayStartTime = DataAccessHelper.GetValueFromReader(reader, "FRI_TIME_START", 0);
				}

				if (serviceLevelAgreement.LoadSpan.FridayEndTime.Load && serviceLevelAgreement.LoadSpan.FridayEndTime.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.FridayEndTime = DataAccessHelper.GetValueFromReader(reader, "FRI_TIME_END", 0);
				}

				if (serviceLevelAgreement.LoadSpan.SaturdayStartTime.Load && serviceLevelAgreement.LoadSpan.SaturdayStartTime.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.SaturdayStartTime = DataAccessHelper.GetValueFromReader(reader, "SAT_TIME_START", 0);
				}

				if (serviceLevelAgreement.LoadSpan.SaturdayEndTime.Load && serviceLevelAgreement.LoadSpan.SaturdayEndTime.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.SaturdayEndTime = DataAccessHelper.GetValueFromReader(reader, "SAT_TIME_END", 0);
				}

				// This flag reads the SEND_CLOSE_RES_TO_CUST column; the property name and the
				// column name do not match word for word.
				if (serviceLevelAgreement.LoadSpan.IncludeResolutionInClosureNotification.Load && serviceLevelAgreement.LoadSpan.IncludeResolutionInClosureNotification.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.IncludeResolutionInClosureNotification = DataAccessHelper.GetValueFromReader(reader, "SEND_CLOSE_RES_TO_CUST", false);
				}

				// The IP1 to IP4 columns map to the Low, Medium, High and Emergency priority
				// properties in that order. Each level has an EXCEED_THRESH column and a
				// WARNING_INTERVAL column.
				if (serviceLevelAgreement.LoadSpan.LowPriorityThreshold.Load && serviceLevelAgreement.LoadSpan.LowPriorityThreshold.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.LowPriorityThreshold = DataAccessHelper.GetValueFromReader(reader, "IP1_EXCEED_THRESH", 0);
				}

				if (serviceLevelAgreement.LoadSpan.LowPriorityWarningInterval.Load && serviceLevelAgreement.LoadSpan.LowPriorityWarningInterval.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.LowPriorityWarningInterval = DataAccessHelper.GetValueFromReader(reader, "IP1_WARNING_INTERVAL", 0);
				}

				if (serviceLevelAgreement.LoadSpan.MediumPriorityThreshold.Load && serviceLevelAgreement.LoadSpan.MediumPriorityThreshold.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.MediumPriorityThreshold = DataAccessHelper.GetValueFromReader(reader, "IP2_EXCEED_THRESH", 0);
				}

				if (serviceLevelAgreement.LoadSpan.MediumPriorityWarningInterval.Load && serviceLevelAgreement.LoadSpan.MediumPriorityWarningInterval.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.MediumPriorityWarningInterval = DataAccessHelper.GetValueFromReader(reader, "IP2_WARNING_INTERVAL", 0);
				}

				if (serviceLevelAgreement.LoadSpan.HighPriorityThreshold.Load && serviceLevelAgreement.LoadSpan.HighPriorityThreshold.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.HighPriorityThreshold = DataAccessHelper.GetValueFromReader(reader, "IP3_EXCEED_THRESH", 0);
				}

				if (serviceLevelAgreement.LoadSpan.HighPriorityWarningInterval.Load && serviceLevelAgreement.LoadSpan.HighPriorityWarningInterval.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.HighPriorityWarningInterval = DataAccessHelper.GetValueFromReader(reader, "IP3_WARNING_INTERVAL", 0);
				}

				if (serviceLevelAgreement.LoadSpan.EmergencyPriorityThreshold.Load && serviceLevelAgreement.LoadSpan.EmergencyPriorityThreshold.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.EmergencyPriorityThreshold = DataAccessHelper.GetValueFromReader(reader, "IP4_EXCEED_THRESH", 0);
				}

				if (serviceLevelAgreement.LoadSpan.EmergencyPriorityWarningInterval.Load && serviceLevelAgreement.LoadSpan.EmergencyPriorityWarningInterval.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.EmergencyPriorityWarningInterval = DataAccessHelper.GetValueFromReader(reader, "IP4_WARNING_INTERVAL", 0);
				}

				// This property reads the IP4_MAX_TIMESTAMP column. Only the emergency level has
				// such a column, and this line is the only place that links the two names.
				if (serviceLevelAgreement.LoadSpan.EmergencyPriorityMaxEscalaions.Load && serviceLevelAgreement.LoadSpan.EmergencyPriorityMaxEscalaions.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.EmergencyPriorityMaxEscalaions = DataAccessHelper.GetValueFromReader(reader, "IP4_MAX_TIMESTAMP", 0);
				}

				// The AR1 to AR4 columns map to the First through Fourth auto-route properties,
				// each with a threshold column and a warning interval column.
				if (serviceLevelAgreement.LoadSpan.FirstAutoRouteThreshold.Load && serviceLevelAgreement.LoadSpan.FirstAutoRouteThreshold.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.FirstAutoRouteThreshold = DataAccessHelper.GetValueFromReader(reader, "AR1_EXCEED_THRESH", 0);
				}

				if (serviceLevelAgreement.LoadSpan.FirstAutoRouteWarningInterval.Load && serviceLevelAgreement.LoadSpan.FirstAutoRouteWarningInterval.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.FirstAutoRouteWarningInterval = DataAccessHelper.GetValueFromReader(reader, "AR1_WARNING_INTERVAL", 0);
				}

				if (serviceLevelAgreement.LoadSpan.SecondAutoRouteThreshold.Load && serviceLevelAgreement.LoadSpan.SecondAutoRouteThreshold.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.SecondAutoRouteThreshold = DataAccessHelper.GetValueFromReader(reader, "AR2_EXCEED_THRESH", 0);
				}

				if (serviceLevelAgreement.LoadSpan.SecondAutoRouteWarningInterval.Load && serviceLevelAgreement.LoadSpan.SecondAutoRouteWarningInterval.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.SecondAutoRouteWarningInterval = DataAccessHelper.GetValueFromReader(reader, "AR2_WARNING_INTERVAL", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ThirdAutoRouteThreshold.Load && serviceLevelAgreement.LoadSpan.ThirdAutoRouteThreshold.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ThirdAutoRouteThreshold = DataAccessHelper.GetValueFromReader(reader, "AR3_EXCEED_THRESH", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ThirdAutoRouteWarningInterval.Load && serviceLevelAgreement.LoadSpan.ThirdAutoRouteWarningInterval.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ThirdAutoRouteWarningInterval = DataAccessHelper.GetValueFromReader(reader, "AR3_WARNING_INTERVAL", 0);
				}

				if (serviceLevelAgreement.LoadSpan.FourthAutoRouteThreshold.Load && serviceLevelAgreement.LoadSpan.FourthAutoRouteThreshold.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.FourthAutoRouteThreshold = DataAccessHelper.GetValueFromReader(reader, "AR4_EXCEED_THRESH", 0);
				}

				if (serviceLevelAgreement.LoadSpan.FourthAutoRouteWarningInterval.Load && serviceLevelAgreement.LoadSpan.FourthAutoRouteWarningInterval.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.FourthAutoRouteWarningInterval = DataAccessHelper.GetValueFromReader(reader, "AR4_WARNING_INTERVAL", 0);
				}

				// Properties with the Change prefix read the matching CHANGE_-prefixed column and
				// keep the same IP and AR numbering as the plain properties above.
				if (serviceLevelAgreement.LoadSpan.ChangeLowPriorityThreshold.Load && serviceLevelAgreement.LoadSpan.ChangeLowPriorityThreshold.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ChangeLowPriorityThreshold = DataAccessHelper.GetValueFromReader(reader, "CHANGE_IP1_EXCEED_THRESH", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ChangeLowPriorityWarningInterval.Load && serviceLevelAgreement.LoadSpan.ChangeLowPriorityWarningInterval.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ChangeLowPriorityWarningInterval = DataAccessHelper.GetValueFromReader(reader, "CHANGE_IP1_WARNING_INTERVAL", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ChangeMediumPriorityThreshold.Load && serviceLevelAgreement.LoadSpan.ChangeMediumPriorityThreshold.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ChangeMediumPriorityThreshold = DataAccessHelper.GetValueFromReader(reader, "CHANGE_IP2_EXCEED_THRESH", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ChangeMediumPriorityWarningInterval.Load && serviceLevelAgreement.LoadSpan.ChangeMediumPriorityWarningInterval.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ChangeMediumPriorityWarningInterval = DataAccessHelper.GetValueFromReader(reader, "CHANGE_IP2_WARNING_INTERVAL", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ChangeHighPriorityThreshold.Load && serviceLevelAgreement.LoadSpan.ChangeHighPriorityThreshold.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ChangeHighPriorityThreshold = DataAccessHelper.GetValueFromReader(reader, "CHANGE_IP3_EXCEED_THRESH", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ChangeHighPriorityWarningInterval.Load && serviceLevelAgreement.LoadSpan.ChangeHighPriorityWarningInterval.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ChangeHighPriorityWarningInterval = DataAccessHelper.GetValueFromReader(reader, "CHANGE_IP3_WARNING_INTERVAL", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ChangeEmergencyPriorityThreshold.Load && serviceLevelAgreement.LoadSpan.ChangeEmergencyPriorityThreshold.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ChangeEmergencyPriorityThreshold = DataAccessHelper.GetValueFromReader(reader, "CHANGE_IP4_EXCEED_THRESH", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ChangeEmergencyPriorityWarningInterval.Load && serviceLevelAgreement.LoadSpan.ChangeEmergencyPriorityWarningInterval.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ChangeEmergencyPriorityWarningInterval = DataAccessHelper.GetValueFromReader(reader, "CHANGE_IP4_WARNING_INTERVAL", 0);
				}

				// The emergency escalation limit for changes reads CHANGE_IP4_MAX_TIMESTAMP, in
				// the same way as the plain property reads IP4_MAX_TIMESTAMP.
				if (serviceLevelAgreement.LoadSpan.ChangeEmergencyPriorityMaxEscalaions.Load && serviceLevelAgreement.LoadSpan.ChangeEmergencyPriorityMaxEscalaions.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ChangeEmergencyPriorityMaxEscalaions = DataAccessHelper.GetValueFromReader(reader, "CHANGE_IP4_MAX_TIMESTAMP", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ChangeFirstAutoRouteThreshold.Load && serviceLevelAgreement.LoadSpan.ChangeFirstAutoRouteThreshold.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ChangeFirstAutoRouteThreshold = DataAccessHelper.GetValueFromReader(reader, "CHANGE_AR1_EXCEED_THRESH", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ChangeFirstAutoRouteWarningInterval.Load && serviceLevelAgreement.LoadSpan.ChangeFirstAutoRouteWarningInterval.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ChangeFirstAutoRouteWarningInterval = DataAccessHelper.GetValueFromReader(reader, "CHANGE_AR1_WARNING_INTERVAL", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ChangeSecondAutoRouteThreshold.Load && serviceLevelAgreement.LoadSpan.ChangeSecondAutoRouteThreshold.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ChangeSecondAutoRouteThreshold = DataAccessHelper.GetValueFromReader(reader, "CHANGE_AR2_EXCEED_THRESH", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ChangeSecondAutoRouteWarningInterval.Load && serviceLevelAgreement.LoadSpan.ChangeSecondAutoRouteWarningInterval.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ChangeSecondAutoRouteWarningInterval = DataAccessHelper.GetValueFromReader(reader, "CHANGE_AR2_WARNING_INTERVAL", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ChangeThirdAutoRouteThreshold.Load && serviceLevelAgreement.LoadSpan.ChangeThirdAutoRouteThreshold.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ChangeThirdAutoRouteThreshold = DataAccessHelper.GetValueFromReader(reader, "CHANGE_AR3_EXCEED_THRESH", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ChangeThirdAutoRouteWarningInterval.Load && serviceLevelAgreement.LoadSpan.ChangeThirdAutoRouteWarningInterval.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ChangeThirdAutoRouteWarningInterval = DataAccessHelper.GetValueFromReader(reader, "CHANGE_AR3_WARNING_INTERVAL", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ChangeFourthAutoRouteThreshold.Load && serviceLevelAgreement.LoadSpan.ChangeFourthAutoRouteThreshold.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ChangeFourthAutoRouteThreshold = DataAccessHelper.GetValueFromReader(reader, "CHANGE_AR4_EXCEED_THRESH", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ChangeFourthAutoRouteWarningInterval.Load && serviceLevelAgreement.LoadSpan.ChangeFourthAutoRouteWarningInterval.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ChangeFourthAutoRouteWarningInterval = DataAccessHelper.GetValueFromReader(reader, "CHANGE_AR4_WARNING_INTERVAL", 0);
				}

				// The closure and acknowledgment timings follow the same pair of threshold and
				// warning interval, with 0 as the fallback.
				if (serviceLevelAgreement.LoadSpan.ClosureExceededThreshold.Load && serviceLevelAgreement.LoadSpan.ClosureExceededThreshold.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ClosureExceededThreshold = DataAccessHelper.GetValueFromReader(reader, "CLOSE_EXCEED_THRESH", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ClosureWarningInterval.Load && serviceLevelAgreement.LoadSpan.ClosureWarningInterval.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ClosureWarningInterval = DataAccessHelper.GetValueFromReader(reader, "CLOSE_WARNING_INTERVAL", 0);
				}

				if (serviceLevelAgreement.LoadSpan.AcknowledgmentExceededThreshold.Load && serviceLevelAgreement.LoadSpan.AcknowledgmentExceededThreshold.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.AcknowledgmentExceededThreshold = DataAccessHelper.GetValueFromReader(reader, "ACKNOWLEDGMENT_EXCEED_THRESH", 0);
				}

				if (serviceLevelAgreement.LoadSpan.AcknowledgmentWarningInterval.Load && serviceLevelAgreement.LoadSpan.AcknowledgmentWarningInterval.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.AcknowledgmentWarningInterval = DataAccessHelper.GetValueFromReader(reader, "ACKNOWLEDGMENT_WARNING_INTERVAL", 0);
				}

				// Both approval flags fall back to false, so a row that yields no value leaves
				// approval off.
				if (serviceLevelAgreement.LoadSpan.ApprovalRequired.Load && serviceLevelAgreement.LoadSpan.ApprovalRequired.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ApprovalRequired = DataAccessHelper.GetValueFromReader(reader, "REQUIRE_APPROVAL", false);
				}

				if (serviceLevelAgreement.LoadSpan.ChangeApprovalRequired.Load && serviceLevelAgreement.LoadSpan.ChangeApprovalRequired.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ChangeApprovalRequired = DataAccessHelper.GetValueFromReader(reader, "CHANGE_REQUIRE_APPROVAL", false);
				}

				// The same PENDING_DELETION column is the one the count excludes with "!= 1", and
				// here it is read as a flag.
				if (serviceLevelAgreement.LoadSpan.PendingDeletion.Load && serviceLevelAgreement.LoadSpan.PendingDeletion.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.PendingDeletion = DataAccessHelper.GetValueFromReader(reader, "PENDING_DELETION", false);
				}

				// The three date warning intervals are plain integers read with 0 as the fallback.
				if (serviceLevelAgreement.LoadSpan.ScheduledImplementationDateWarningInterval.Load && serviceLevelAgreement.LoadSpan.ScheduledImplementationDateWarningInterval.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ScheduledImplementationDateWarningInterval = DataAccessHelper.GetValueFromReader(reader, "SCHEDULED_IMP_DATE_WARNING_INTERVAL", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ReviewDateWarningInterval.Load && serviceLevelAgreement.LoadSpan.ReviewDateWarningInterval.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ReviewDateWarningInterval = DataAccessHelper.GetValueFromReader(reader, "REVIEW_DATE_WARNING_INTERVAL", 0);
				}

				if (serviceLevelAgreement.LoadSpan.DueDateWarningInterval.Load && serviceLevelAgreement.LoadSpan.DueDateWarningInterval.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.DueDateWarningInterval = DataAccessHelper.GetValueFromReader(reader, "DUE_DATE_WARNING_INTERVAL", 0);
				}

				if (serviceLevelAgreement.LoadSpan.DaysOpen.Load && serviceLevelAgreement.LoadSpan.DaysOpen.State != LoadSpanState.Dirty)
				{
					// The integer is cast straight to WeekDays. An enum cast in C# does no range
					// check, so any stored number, including combinations or undefined values, is
					// kept as it is.
					serviceLevelAgreement.DaysOpen = (Fenvolia.cSupport.Entities.WeekDays)DataAccessHelper.GetValueFromReader(reader, "DAYS_ENABLED", 0);
				}

				if (serviceLevelAgreement.LoadSpan.EscalationType.Load && serviceLevelAgreement.LoadSpan.EscalationType.State != LoadSpanState.Dirty)
				{
					// The cast works the same way for EscalationTypes, and the fallback 0 becomes
					// the enum's zero value.
					serviceLevelAgreement.EscalationType = (Fenvolia.cSupport.Entities.EscalationTypes)DataAccessHelper.GetValueFromReader(reader, "TYPE", 0);
				}

				if (serviceLevelAgreement.LoadSpan.RouteMethod.Load && serviceLevelAgreement.LoadSpan.RouteMethod.State != LoadSpanState.Dirty)
				{
					// The AR_ROUTING_TYPE column supplies the route method, cast to
					// IncidentEscalationRouteMethod with no check on the value.
					serviceLevelAgreement.RouteMethod = (Fenvolia.cSupport.Entities.IncidentEscalationRouteMethod)DataAccessHelper.GetValueFromReader(reader, "AR_ROUTING_TYPE", 0);
				}

				if (serviceLevelAgreement.LoadSpan.DesktopIncidentCreateWhoToNotify.Load && serviceLevelAgreement.LoadSpan.DesktopIncidentCreateWhoToNotify.State != LoadSpanState.Dirty)
				{
					// Every WhoToNotify property from here on is an integer column cast to
					// IncidentNotificationRecipient. The fallback 0 becomes that enum's zero
					// value, whatever name it carries.
					serviceLevelAgreement.DesktopIncidentCreateWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "NOTIFY_ON_REP_CREATE", 0);
				}

				if (serviceLevelAgreement.LoadSpan.EudIncidentCreateWhoToNotify.Load && serviceLevelAgreement.LoadSpan.EudIncidentCreateWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.EudIncidentCreateWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "NOTIFY_ON_CUST_CREATE", 0);
				}

				if (serviceLevelAgreement.LoadSpan.EmailIncidentCreateWhoToNotify.Load && serviceLevelAgreement.LoadSpan.EmailIncidentCreateWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.EmailIncidentCreateWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "NOTIFY_ON_EMAIL_RECEIVE", 0);
				}

				if (serviceLevelAgreement.LoadSpan.IncidentRouteWhoToNotify.Load && serviceLevelAgreement.LoadSpan.IncidentRouteWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.IncidentRouteWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "NOTIFY_ON_ROUTE", 0);
				}

				if (serviceLevelAgreement.LoadSpan.CustomerHistoryAddWhoToNotify.Load && serviceLevelAgreement.LoadSpan.CustomerHistoryAddWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.CustomerHistoryAddWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "NOTIFY_ON_CUST_HISTORY_ADD", 0);
				}

				if (serviceLevelAgreement.LoadSpan.IncidentClosureWhoToNotify.Load && serviceLevelAgreement.LoadSpan.IncidentClosureWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.IncidentClosureWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "NOTIFY_ON_CLOSE", 0);
				}

				if (serviceLevelAgreement.LoadSpan.IncidentReopenWhoToNotify.Load && serviceLevelAgreement.LoadSpan.IncidentReopenWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.IncidentReopenWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "NOTIFY_ON_REOPEN", 0);
				}

				if (serviceLevelAgreement.LoadSpan.LowPriorityWhoToNotify.Load && serviceLevelAgreement.LoadSpan.LowPriorityWhoToNotify.State != LoadSpanState.Dirty)
				{
					// Each priority and auto-route level has an EXCEED_NOTIFY_LIST column and a
					// WARNING_NOTIFY_LIST column, mapped in the same IP and AR order as the
					// thresholds.
					serviceLevelAgreement.LowPriorityWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "IP1_EXCEED_NOTIFY_LIST", 0);
				}

				if (serviceLevelAgreement.LoadSpan.LowPriorityWarningWhoToNotify.Load && serviceLevelAgreement.LoadSpan.LowPriorityWarningWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.LowPriorityWarningWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "IP1_WARNING_NOTIFY_LIST", 0);
				}

				if (serviceLevelAgreement.LoadSpan.MediumPriorityWhoToNotify.Load && serviceLevelAgreement.LoadSpan.MediumPriorityWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.MediumPriorityWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "IP2_EXCEED_NOTIFY_LIST", 0);
				}

				if (serviceLevelAgreement.LoadSpan.MediumPriorityWarningWhoToNotify.Load && serviceLevelAgreement.LoadSpan.MediumPriorityWarningWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.MediumPriorityWarningWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "IP2_WARNING_NOTIFY_LIST", 0);
				}

				if (serviceLevelAgreement.LoadSpan.HighPriorityWhoToNotify.Load && serviceLevelAgreement.LoadSpan.HighPriorityWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.HighPriorityWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "IP3_EXCEED_NOTIFY_LIST", 0);
				}

				if (serviceLevelAgreement.LoadSpan.HighPriorityWarningWhoToNotify.Load && serviceLevelAgreement.LoadSpan.HighPriorityWarningWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.HighPriorityWarningWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "IP3_WARNING_NOTIFY_LIST", 0);
				}

				if (serviceLevelAgreement.LoadSpan.EmergencyPriorityWhoToNotify.Load && serviceLevelAgreement.LoadSpan.EmergencyPriorityWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.EmergencyPriorityWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "IP4_EXCEED_NOTIFY_LIST", 0);
				}

				if (serviceLevelAgreement.LoadSpan.EmergencyPriorityWarningWhoToNotify.Load && serviceLevelAgreement.LoadSpan.EmergencyPriorityWarningWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.EmergencyPriorityWarningWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "IP4_WARNING_NOTIFY_LIST", 0);
				}

				if (serviceLevelAgreement.LoadSpan.FirstAutoRouteWhoToNotify.Load && serviceLevelAgreement.LoadSpan.FirstAutoRouteWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.FirstAutoRouteWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "AR1_EXCEED_NOTIFY_LIST", 0);
				}

				if (serviceLevelAgreement.LoadSpan.FirstAutoRouteWarningWhoToNotify.Load && serviceLevelAgreement.LoadSpan.FirstAutoRouteWarningWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.FirstAutoRouteWarningWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "AR1_WARNING_NOTIFY_LIST", 0);
				}

				if (serviceLevelAgreement.LoadSpan.SecondAutoRouteWhoToNotify.Load && serviceLevelAgreement.LoadSpan.SecondAutoRouteWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.SecondAutoRouteWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "AR2_EXCEED_NOTIFY_LIST", 0);
				}

				if (serviceLevelAgreement.LoadSpan.SecondAutoRouteWarningWhoToNotify.Load && serviceLevelAgreement.LoadSpan.SecondAutoRouteWarningWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.SecondAutoRouteWarningWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "AR2_WARNING_NOTIFY_LIST", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ThirdAutoRouteWhoToNotify.Load && serviceLevelAgreement.LoadSpan.ThirdAutoRouteWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ThirdAutoRouteWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "AR3_EXCEED_NOTIFY_LIST", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ThirdAutoRouteWarningWhoToNotify.Load && serviceLevelAgreement.LoadSpan.ThirdAutoRouteWarningWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ThirdAutoRouteWarningWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "AR3_WARNING_NOTIFY_LIST", 0);
				}

				if (serviceLevelAgreement.LoadSpan.FourthAutoRouteWhoToNotify.Load && serviceLevelAgreement.LoadSpan.FourthAutoRouteWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.FourthAutoRouteWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "AR4_EXCEED_NOTIFY_LIST", 0);
				}

				if (serviceLevelAgreement.LoadSpan.FourthAutoRouteWarningWhoToNotify.Load && serviceLevelAgreement.LoadSpan.FourthAutoRouteWarningWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.FourthAutoRouteWarningWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "AR4_WARNING_NOTIFY_LIST", 0);
				}

				// The change recipient lists repeat the incident layout with CHANGE_-prefixed
				// columns.
				if (serviceLevelAgreement.LoadSpan.ChangeLowPriorityWhoToNotify.Load && serviceLevelAgreement.LoadSpan.ChangeLowPriorityWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ChangeLowPriorityWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "CHANGE_IP1_EXCEED_NOTIFY_LIST", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ChangeLowPriorityWarningWhoToNotify.Load && serviceLevelAgreement.LoadSpan.ChangeLowPriorityWarningWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ChangeLowPriorityWarningWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "CHANGE_IP1_WARNING_NOTIFY_LIST", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ChangeMediumPriorityWhoToNotify.Load && serviceLevelAgreement.LoadSpan.ChangeMediumPriorityWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ChangeMediumPriorityWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "CHANGE_IP2_EXCEED_NOTIFY_LIST", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ChangeMediumPriorityWarningWhoToNotify.Load && serviceLevelAgreement.LoadSpan.ChangeMediumPriorityWarningWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ChangeMediumPriorityWarningWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "CHANGE_IP2_WARNING_NOTIFY_LIST", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ChangeHighPriorityWhoToNotify.Load && serviceLevelAgreement.LoadSpan.ChangeHighPriorityWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ChangeHighPriorityWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "CHANGE_IP3_EXCEED_NOTIFY_LIST", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ChangeHighPriorityWarningWhoToNotify.Load && serviceLevelAgreement.LoadSpan.ChangeHighPriorityWarningWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ChangeHighPriorityWarningWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "CHANGE_IP3_WARNING_NOTIFY_LIST", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ChangeEmergencyPriorityWhoToNotify.Load && serviceLevelAgreement.LoadSpan.ChangeEmergencyPriorityWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ChangeEmergencyPriorityWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "CHANGE_IP4_EXCEED_NOTIFY_LIST", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ChangeEmergencyPriorityWarningWhoToNotify.Load && serviceLevelAgreement.LoadSpan.ChangeEmergencyPriorityWarningWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ChangeEmergencyPriorityWarningWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "CHANGE_IP4_WARNING_NOTIFY_LIST", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ChangeFirstAutoRouteWhoToNotify.Load && serviceLevelAgreement.LoadSpan.ChangeFirstAutoRouteWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ChangeFirstAutoRouteWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "CHANGE_AR1_EXCEED_NOTIFY_LIST", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ChangeFirstAutoRouteWarningWhoToNotify.Load && serviceLevelAgreement.LoadSpan.ChangeFirstAutoRouteWarningWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ChangeFirstAutoRouteWarningWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "CHANGE_AR1_WARNING_NOTIFY_LIST", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ChangeChangeFirstAutoRouteWarningWhoToNotify.Load && serviceLevelAgreement.LoadSpan.ChangeChangeFirstAutoRouteWarningWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ChangeChangeFirstAutoRouteWarningWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "CHANGE_AR1_WARNING_NOTIFY_LIST", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ChangeSecondAutoRouteWhoToNotify.Load && serviceLevelAgreement.LoadSpan.ChangeSecondAutoRouteWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ChangeSecondAutoRouteWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "CHANGE_AR2_EXCEED_NOTIFY_LIST", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ChangeSecondAutoRouteWarningWhoToNotify.Load && serviceLevelAgreement.LoadSpan.ChangeSecondAutoRouteWarningWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ChangeSecondAutoRouteWarningWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "CHANGE_AR2_WARNING_NOTIFY_LIST", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ChangeThirdAutoRouteWhoToNotify.Load && serviceLevelAgreement.LoadSpan.ChangeThirdAutoRouteWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ChangeThirdAutoRouteWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "CHANGE_AR3_EXCEED_NOTIFY_LIST", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ChangeThirdAutoRouteWarningWhoToNotify.Load && serviceLevelAgreement.LoadSpan.ChangeThirdAutoRouteWarningWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ChangeThirdAutoRouteWarningWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "CHANGE_AR3_WARNING_NOTIFY_LIST", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ChangeFourthAutoRouteWhoToNotify.Load && serviceLevelAgreement.LoadSpan.ChangeFourthAutoRouteWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ChangeFourthAutoRouteWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "CHANGE_AR4_EXCEED_NOTIFY_LIST", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ChangeFourthAutoRouteWarningWhoToNotify.Load && serviceLevelAgreement.LoadSpan.ChangeFourthAutoRouteWarningWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ChangeFourthAutoRouteWarningWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "CHANGE_AR4_WARNING_NOTIFY_LIST", 0);
				}

				// The closure, acknowledgment, converted and pending-assignment recipient lists
				// are each read from their own NOTIFY_LIST column.
				if (serviceLevelAgreement.LoadSpan.ClosureExceededWhoToNotify.Load && serviceLevelAgreement.LoadSpan.ClosureExceededWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ClosureExceededWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "CLOSE_EXCEED_NOTIFY_LIST", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ClosureWarningWhoToNotify.Load && serviceLevelAgreement.LoadSpan.ClosureWarningWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ClosureWarningWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "CLOSE_WARNING_NOTIFY_LIST", 0);
				}

				if (serviceLevelAgreement.LoadSpan.AcknowledgmentWhoToNotify.Load && serviceLevelAgreement.LoadSpan.AcknowledgmentWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.AcknowledgmentWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "ACKNOWLDEGMENT_NOTIFY_LIST", 0);
				}

				if (serviceLevelAgreement.LoadSpan.AcknowledgmentExceededWhoToNotify.Load && serviceLevelAgreement.LoadSpan.AcknowledgmentExceededWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.AcknowledgmentExceededWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "ACKNOWLDEGMENT_EXCEED_NOTIFY_LIST", 0);
				}

				if (serviceLevelAgreement.LoadSpan.AcknowledgmentWarningWhoToNotify.Load && serviceLevelAgreement.LoadSpan.AcknowledgmentWarningWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.AcknowledgmentWarningWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "ACKNOWLDEGMENT_WARNING_NOTIFY_LIST", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ConvertedWhoToNotify.Load && serviceLevelAgreement.LoadSpan.ConvertedWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ConvertedWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "CONVERTED_NOTIFY_LIST", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ConvertedWarningWhoToNotify.Load && serviceLevelAgreement.LoadSpan.ConvertedWarningWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ConvertedWarningWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "CONVERTED_WARNING_NOTIFY_LIST", 0);
				}

				if (serviceLevelAgreement.LoadSpan.PendingAssignmentWhoToNotify.Load && serviceLevelAgreement.LoadSpan.PendingAssignmentWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.PendingAssignmentWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "PENDING_ASS_NOTIFY_LIST", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ApprovalEntityToCheckFirst.Load && serviceLevelAgreement.LoadSpan.ApprovalEntityToCheckFirst.State != LoadSpanState.Dirty)
				{
					// The three approval entity settings are read in first, second and third order
					// and cast to EntityTypes with no range check.
					serviceLevelAgreement.ApprovalEntityToCheckFirst = (Fenvolia.cSupport.Entities.EntityTypes)DataAccessHelper.GetValueFromReader(reader, "APPROVAL_ENTITY_TO_CHECK_FIRST", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ApprovalEntityToCheckSecond.Load && serviceLevelAgreement.LoadSpan.ApprovalEntityToCheckSecond.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ApprovalEntityToCheckSecond = (Fenvolia.cSupport.Entities.EntityTypes)DataAccessHelper.GetValueFromReader(reader, "APPROVAL_ENTITY_TO_CHECK_SECOND", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ApprovalEntityToCheckThird.Load && serviceLevelAgreement.LoadSpan.ApprovalEntityToCheckThird.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ApprovalEntityToCheckThird = (Fenvolia.cSupport.Entities.EntityTypes)DataAccessHelper.GetValueFromReader(reader, "APPROVAL_ENTITY_TO_CHECK_THIRD", 0);
				}

				// The change approval entity settings mirror those three with CHANGE_-prefixed
				// columns.
				if (serviceLevelAgreement.LoadSpan.ChangeApprovalEntityToCheckFirst.Load && serviceLevelAgreement.LoadSpan.ChangeApprovalEntityToCheckFirst.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ChangeApprovalEntityToCheckFirst = (Fenvolia.cSupport.Entities.EntityTypes)DataAccessHelper.GetValueFromReader(reader, "CHANGE_APPROVAL_ENTITY_TO_CHECK_FIRST", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ChangeApprovalEntityToCheckSecond.Load && serviceLevelAgreement.LoadSpan.ChangeApprovalEntityToCheckSecond.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ChangeApprovalEntityToCheckSecond = (Fenvolia.cSupport.Entities.EntityTypes)DataAccessHelper.GetValueFromReader(reader, "CHANGE_APPROVAL_ENTITY_TO_CHECK_SECOND", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ChangeApprovalEntityToCheckThird.Load && serviceLevelAgreement.LoadSpan.ChangeApprovalEntityToCheckThird.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ChangeApprovalEntityToCheckThird = (Fenvolia.cSupport.Entities.EntityTypes)DataAccessHelper.GetValueFromReader(reader, "CHANGE_APPROVAL_ENTITY_TO_CHECK_THIRD", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ChangeCreationWhoToNotify.Load && serviceLevelAgreement.LoadSpan.ChangeCreationWhoToNotify.State != LoadSpanState.Dirty)
				{
					// The change event recipients are read from columns ending in _NOTIFY, not
					// _NOTIFY_LIST, and are cast to the same enum.
					serviceLevelAgreement.ChangeCreationWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "CHANGE_CREATION_NOTIFY", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ChangeCustomerCreationWhoToNotify.Load && serviceLevelAgreement.LoadSpan.ChangeCustomerCreationWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ChangeCustomerCreationWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "CHANGE_CUSTOMER_CREATION_NOTIFY", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ChangeClosedWhoToNotify.Load && serviceLevelAgreement.LoadSpan.ChangeClosedWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ChangeClosedWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "CHANGE_CLOSED_NOTIFY", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ChangeWorkHistoryAddWhoToNotify.Load && serviceLevelAgreement.LoadSpan.ChangeWorkHistoryAddWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ChangeWorkHistoryAddWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "CHANGE_ADD_WH_NOTIFY", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ChangeCustomerWorkHistoryAddWhoToNotify.Load && serviceLevelAgreement.LoadSpan.ChangeCustomerWorkHistoryAddWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ChangeCustomerWorkHistoryAddWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "CHANGE_ADD_WH_CUSTOMER_NOTIFY", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ChangeReassignmentWhoToNotify.Load && serviceLevelAgreement.LoadSpan.ChangeReassignmentWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ChangeReassignmentWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "CHANGE_REASSIGNMENT_NOTIFY", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ScheduledImplementationWarningWhoToNotify.Load && serviceLevelAgreement.LoadSpan.ScheduledImplementationWarningWhoToNotify.State != LoadSpanState.Dirty)
				{
					// Each of the scheduled implementation, review and due dates has a warning
					// recipient and a recipient for the date itself.
					serviceLevelAgreement.ScheduledImplementationWarningWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "SCHEDULED_IMP_DATE_WARNING_NOTIFY", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ScheduledImplementationWhoToNotify.Load && serviceLevelAgreement.LoadSpan.ScheduledImplementationWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ScheduledImplementationWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "SCHEDULED_IMP_DATE_NOTIFY", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ReviewWarningWhoToNotify.Load && serviceLevelAgreement.LoadSpan.ReviewWarningWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ReviewWarningWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "REVIEW_DATE_WARNING_NOTIFY", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ReviewWhoToNotify.Load && serviceLevelAgreement.LoadSpan.ReviewWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ReviewWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "REVIEW_DATE_NOTIFY", 0);
				}

				if (serviceLevelAgreement.LoadSpan.DueWarningWhoToNotify.Load && serviceLevelAgreement.LoadSpan.DueWarningWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.DueWarningWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "DUE_DATE_WARNING_NOTIFY", 0);
				}

				if (serviceLevelAgreement.LoadSpan.DueWhoToNotify.Load && serviceLevelAgreement.LoadSpan.DueWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.DueWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "DUE_DATE_NOTIFY", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ResultsRecordedWhoToNotify.Load && serviceLevelAgreement.LoadSpan.ResultsRecordedWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ResultsRecordedWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "RESULTS_RECORDED_NOTIFY", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ChangeConvertedWhoToNotify.Load && serviceLevelAgreement.LoadSpan.ChangeConvertedWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ChangeConvertedWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "CHANGE_CONVERTED_NOTIFY_LIST", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ChangeConvertedWarningWhoToNotify.Load && serviceLevelAgreement.LoadSpan.ChangeConvertedWarningWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ChangeConvertedWarningWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "CHANGE_CONVERTED_WARNING_NOTIFY_LIST", 0);
				}

				if (serviceLevelAgreement.LoadSpan.ChangePendingAssignmentWhoToNotify.Load && serviceLevelAgreement.LoadSpan.ChangePendingAssignmentWhoToNotify.State != LoadSpanState.Dirty)
				{
					serviceLevelAgreement.ChangePendingAssignmentWhoToNotify = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "CHANGE_PENDING_ASS_NOTIFY_LIST", 0);
				}

				// The approval cycle is linked by key, not loaded. Worked example: if the current
				// cycle's Identifier is 7 and the column holds 7, the instance is kept; 9 replaces
				// it with new ApprovalCycle(9); 0 or a negative value replaces it with an empty
				// ApprovalCycle.
				if (serviceLevelAgreement.LoadSpan.ApprovalCycleToRunFirst.Load && serviceLevelAgreement.LoadSpan.ApprovalCycleToRunFirst.State != LoadSpanState.Dirty)
				{
					// The key is read into the shared scratch variable, with 0 as the fallback.
					navigationPropertyIdentifierValue = DataAccessHelper.GetValueFromReader(reader, "ID_APPROVAL_CYCLE_TO_RUN_FIRST", 0);
					// Only positive keys count as a link, so 0 and negative values both take the
					// empty-cycle branch.
					if (navigationPropertyIdentifierValue > 0)
					{
						// The current cycle's Identifier is read, so the property must not be null
						// when the key is positive. Keeping the same instance preserves whatever
						// that cycle already holds.
						if (navigationPropertyIdentifierValue != serviceLevelAgreement.ApprovalCycleToRunFirst.Identifier) { serviceLevelAgreement.ApprovalCycleToRunFirst = new Fenvolia.cSupport.Entities.ApprovalCycle(navigationPropertyIdentifierValue); }
					}
					else
					{
						// An empty cycle is assigned, never null, so later reads of Identifier on
						// this property still have an object to read from.
						serviceLevelAgreement.ApprovalCycleToRunFirst = new Fenvolia.cSupport.Entities.ApprovalCycle();
					}
				}

				// The default entity-check cycle follows the same rule: keep the instance on a
				// matching key, create a new cycle on a different positive key, and assign an
				// empty cycle otherwise.
				if (serviceLevelAgreement.LoadSpan.ApprovalCycleEntityCheckDefault.Load && serviceLevelAgreement.LoadSpan.ApprovalCycleEntityCheckDefault.State != LoadSpanState.Dirty)
				{
					navigationPropertyIdentifierValue = DataAccessHelper.GetValueFromReader(reader, "ID_APPROVAL_CYCLE_ENTITY_CHECK_DEFAULT", 0);
					if (navigationPropertyIdentifierValue > 0)
					{
						// A new ApprovalCycle built from the key holds only that identifier.
						// Nothing in this method reads the cycle's own columns.
						if (navigationPropertyIdentifierValue != serviceLevelAgreement.ApprovalCycleEntityCheckDefault.Identifier) { serviceLevelAgreement.ApprovalCycleEntityCheckDefault = new Fenvolia.cSupport.Entities.ApprovalCycle(navigationPropertyIdentifierValue); }
					}
					else
					{
						serviceLevelAgreement.ApprovalCycleEntityCheckDefault = new Fenvolia.cSupport.Entities.ApprovalCycle();
					}
				}

				// The last-run cycle uses the same key test as the first-run cycle, reading
				// ID_APPROVAL_CYCLE_TO_RUN_LAST.
				if (serviceLevelAgreement.LoadSpan.ApprovalCycleToRunLast.Load && serviceLevelAgreement.LoadSpan.ApprovalCycleToRunLast.State != LoadSpanState.Dirty)
				{
					navigationPropertyIdentifierValue = DataAccessHelper.GetValueFromReader(reader, "ID_APPROVAL_CYCLE_TO_RUN_LAST", 0);
					if (navigationPropertyIdentifierValue > 0)
					{
						if (navigationPropertyIdentifierValue != serviceLevelAgreement.ApprovalCycleToRunLast.Identifier) { serviceLevelAgreement.ApprovalCycleToRunLast = new Fenvolia.cSupport.Entities.ApprovalCycle(navigationPropertyIdentifierValue); }
					}
					else
					{
						serviceLevelAgreement.ApprovalCycleToRunLast = new Fenvolia.cSupport.Entities.ApprovalCycle();
					}
				}

				// The three change approval cycles repeat the incident cycle logic with
				// ID_CHANGE_-prefixed key columns.
				if (serviceLevelAgreement.LoadSpan.ChangeApprovalCycleToRunFirst.Load && serviceLevelAgreement.LoadSpan.ChangeApprovalCycleToRunFirst.State != LoadSpanState.Dirty)
				{
					navigationPropertyIdentifierValue = DataAccessHelper.GetValueFromReader(reader, "ID_CHANGE_APPROVAL_CYCLE_TO_RUN_FIRST", 0);
					if (navigationPropertyIdentifierValue > 0)
					{
						if (navigationPropertyIdentifierValue != serviceLevelAgreement.ChangeApprovalCycleToRunFirst.Identifier) { serviceLevelAgreement.ChangeApprovalCycleToRunFirst = new Fenvolia.cSupport.Entities.ApprovalCycle(navigationPropertyIdentifierValue); }
					}
					else
					{
						serviceLevelAgreement.ChangeApprovalCycleToRunFirst = new Fenvolia.cSupport.Entities.ApprovalCycle();
					}
				}

				// This block reads ID_CHANGE_APPROVAL_CYCLE_ENTITY_CHECK_DEFAULT, and a positive
				// key that matches keeps the cycle already held.
				if (serviceLevelAgreement.LoadSpan.ChangeApprovalCycleEntityCheckDefault.Load && serviceLevelAgreement.LoadSpan.ChangeApprovalCycleEntityCheckDefault.State != LoadSpanState.Dirty)
				{
					navigationPropertyIdentifierValue = DataAccessHelper.GetValueFromReader(reader, "ID_CHANGE_APPROVAL_CYCLE_ENTITY_CHECK_DEFAULT", 0);
					if (navigationPropertyIdentifierValue > 0)
					{
						if (navigationPropertyIdentifierValue != serviceLevelAgreement.ChangeApprovalCycleEntityCheckDefault.Identifier) { serviceLevelAgreement.ChangeApprovalCycleEntityCheckDefault = new Fenvolia.cSupport.Entities.ApprovalCycle(navigationPropertyIdentifierValue); }
					}
					else
					{
						serviceLevelAgreement.ChangeApprovalCycleEntityCheckDefault = new Fenvolia.cSupport.Entities.ApprovalCycle();
					}
				}

				// This is the last navigation property. After it, the loading status is switched
				// off.
				if (serviceLevelAgreement.LoadSpan.ChangeApprovalCycleToRunLast.Load && serviceLevelAgreement.LoadSpan.ChangeApprovalCycleToRunLast.State != LoadSpanState.Dirty)
				{
					navigationPropertyIdentifierValue = DataAccessHelper.GetValueFromReader(reader, "ID_CHANGE_APPROVAL_CYCLE_TO_RUN_LAST", 0);
					if (navigationPropertyIdentifierValue > 0)
					{
						if (navigationPropertyIdentifierValue != serviceLevelAgreement.ChangeApprovalCycleToRunLast.Identifier) { serviceLevelAgreement.ChangeApprovalCycleToRunLast = new Fenvolia.cSupport.Entities.ApprovalCycle(navigationPropertyIdentifierValue); }
					}
					else
					{
						serviceLevelAgreement.ChangeApprovalCycleToRunLast = new Fenvolia.cSupport.Entities.ApprovalCycle();
					}
				}

				// This call is reached only when LoadProperties was true. After it, property
				// setters once again mark members as changed.
				serviceLevelAgreement.SetLoadingStatus(false);
			}

			// The same instance that was passed in is returned, not a copy. The identifier load
			// relies on this when it returns the result of its cast entity.
			return serviceLevelAgreement;
		}
    }
}
