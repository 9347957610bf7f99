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
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.Collections;

#endregion


namespace Fenvolia.cSupport.Providers.Generated
{
    /// <summary>
    /// This class is the base provider class for <c cref="ProblemWorkHistory" /> instances.
    /// </summary>
    abstract class ProblemWorkHistoryProviderBase : ProviderBase
    {
        #region DataDefinitionsBase

        /// <summary>
        /// This class holds all the database specific definitions that are used by the data acces layer for <see cref="ProblemWorkHistory" /> instances.
        /// </summary>
        internal class DataDefinitionsBase
        {
            #region Column Definitions
            /// <summary>
            /// Insert and Update spell out the table name as a literal rather than using this
            /// constant. A rename has to change both places.
            /// </summary>
            public const string Table = "PROBLEM_WORK_HISTORY";

            public const string Identifier = "ID";
            public const string CreatedDate = "DT_CREATED";
            public const string Entry = "ENTRY";
            public const string ProblemNumber = "PROBLEM_NUMBER";
            public const string TimeWorked = "TIME_WORKED";
            public const string OwnerIdentifier = "ID_OWNER";
            #endregion


            #region Column Infos
            public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Int32);
            public static readonly ColumnInfo CreatedDateColumn = new ColumnInfo(CreatedDate, ParameterType.DateTime, 8);
            public static readonly ColumnInfo EntryColumn = new ColumnInfo(Entry, ParameterType.String);
            public static readonly ColumnInfo ProblemNumberColumn = new ColumnInfo(ProblemNumber, ParameterType.AnsiString, 50);
            public static readonly ColumnInfo TimeWorkedColumn = new ColumnInfo(TimeWorked, ParameterType.Int32, 4);
            public static readonly ColumnInfo OwnerIdentifierColumn = new ColumnInfo(OwnerIdentifier, ParameterType.Int32);
            #endregion


            #region ResolvePropertyName
            /// <summary>
            /// Returns a correct database column name that corresponds to the property name supplied in <c cref="valueContainingPropertyName" />.
            /// </summary>
            /// <param name="valueContainingPropertyName">The parameter values to parse for column names.</param>
            /// <param name="tableAlias">An optional parameter that allow you to specify what table alias should be used when resolving property names.</param>
            /// <returns>A new <see cref="string" /> with the real column names.</returns>
            public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
            {
                // A null or empty alias falls back to the table name. Example: "Entry" resolves to
                // "PROBLEM_WORK_HISTORY.ENTRY".
                if (string.IsNullOrEmpty(tableAlias))
                {
                    tableAlias = Table;
                }

                string columnPrefix = tableAlias + ".";

                if (valueContainingPropertyName.StartsWith("Owner."))
                {
					valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", string.Empty);
                    // Owner-prefixed names are resolved by the representative definitions against
                    // the join alias "REPS__ID_OWNER". The alias must match the one
                    // AddJoinsForPropertyName creates, or the resolved column would refer to a
                    // table that was never joined.
                    return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "REPS", OwnerIdentifier));
                }

                // The "Name " form with a trailing space accepts sort fragments such as
                // "Identifier DESC". Replace swaps only the property name and keeps the direction.
                // Example: "TimeWorked DESC" becomes "PROBLEM_WORK_HISTORY.TIME_WORKED DESC".
                if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
                {
                    return valueContainingPropertyName.Replace("Identifier", columnPrefix + Identifier);
                }

                if (valueContainingPropertyName.Equals("CreatedDate") || valueContainingPropertyName.StartsWith("CreatedDate "))
                {
                    return valueContainingPropertyName.Replace("CreatedDate", columnPrefix + CreatedDate);
                }

                if (valueContainingPropertyName.Equals("Entry") || valueContainingPropertyName.StartsWith("Entry "))
                {
                    return valueContainingPropertyName.Replace("Entry", columnPrefix + Entry);
                }

                if (valueContainingPropertyName.Equals("ProblemNumber") || valueContainingPropertyName.StartsWith("ProblemNumber "))
                {
                    return valueContainingPropertyName.Replace("ProblemNumber", columnPrefix + ProblemNumber);
                }

                if (valueContainingPropertyName.Equals("TimeWorked") || valueContainingPropertyName.StartsWith("TimeWorked "))
                {
                    return valueContainingPropertyName.Replace("TimeWorked", columnPrefix + TimeWorked);
                }

                // Only the five names above and Owner-prefixed names resolve. Anything else
                // throws, including a bare "Owner" or "OwnerIdentifier", and so does any filter or
                // sort that uses them.
                throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
            }
            #endregion

            #region AddJoinsForPropertyName
            /// <summary>
            /// A helper method used to dynamically add required joins to a join statement.
            /// </summary>
            /// <param name="valueContainingPropertyName">The parameter value to parse for property names.</param>
            /// <param name="joins">The collection of joins to add to.</param>
            /// <param name="innerJoin">True to use an inner join, false to use a left outer join</param>
            /// <param name="tableAlias">An optional parameter that allow you to specify what table alias should be used when resolving property names.</param>
            public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
            {
                if (string.IsNullOrEmpty(tableAlias))
                {
                    tableAlias = Table;
                }

				// Only Owner-prefixed names need a join. Plain column names add nothing to the
				// list.
				if (valueContainingPropertyName.StartsWith("Owner."))
                {
                    string joinTableAlias = string.Format("{0}__{1}", "REPS", OwnerIdentifier);
                    // The alias is checked against every existing join, so several Owner.-prefixed
                    // properties in one query produce a single join. The join string reads " LEFT
                    // OUTER JOIN REPS AS REPS__ID_OWNER ON PROBLEM_WORK_HISTORY.ID_OWNER =
                    // REPS__ID_OWNER.ID".
                    if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
                    {
                        // innerJoin decides whether rows without an owner are dropped (INNER) or
                        // kept with NULL owner columns (LEFT OUTER).
                        joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "REPS", joinTableAlias, tableAlias, OwnerIdentifier, Identifier));
                    }
                    valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", string.Empty);
					// The join alias becomes the table alias one level down. Deeper prefixes such
					// as "Owner.X.Y" then chain their joins off REPS__ID_OWNER instead of this
					// table.
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                }
            }
            #endregion
        }
        #endregion


        #region Get
        /// <summary>
        /// Gets a <see cref="ProblemWorkHistory" /> instance based on the specified parameters.
        /// </summary>
        /// <param name="identifier">The Identifier of the <see cref="ProblemWorkHistory" /> to get.</param>
        /// <param name="loadSpan">The definition of which properties that should be loaded on the <see cref="ProblemWorkHistory" />.</param>
        /// <returns>A <see cref="ProblemWorkHistory" /> instance.</returns>
        internal virtual ProblemWorkHistory Get(int identifier, ProblemWorkHistoryLoadSpan loadSpan)
        {
            // Set needed variables
            ValidateIdentifier(identifier);
            // The identifier and load span are checked before a placeholder is built. Load then
            // fills that placeholder, or throws if the row does not exist.
            ValidateLoadSpan(loadSpan, "loadSpan");

            // Setup temporary place holder instances
            ProblemWorkHistory problemWorkHistory = new ProblemWorkHistory(identifier, loadSpan);

            // Delegate call to inner method that will use problemWorkHistory as a data container
            return Load(problemWorkHistory);
        }
        #endregion


        #region Fill
        /// <summary>
        /// Fills the specified <see cref="ProblemWorkHistory" /> instance by loading all of its properties.
        /// </summary>
        /// <param name="problemWorkHistory">The <see cref="ProblemWorkHistory" /> to load.</param>
        internal virtual void Fill(ProblemWorkHistoryBase problemWorkHistory)
        {
            // Delegate call to inner method that will use problemWorkHistory
            Load(problemWorkHistory);
        }
        #endregion


        #region Insert
        /// <summary>
        /// Saves a new <see cref="ProblemWorkHistory" /> instance to the database.
        /// </summary>
        /// <param name="problemWorkHistory">The <see cref="ProblemWorkHistory" /> to save.</param>
        internal virtual void Insert(ProblemWorkHistory problemWorkHistory)
        {
            // The public entry allows one deadlock retry. The private overload with false is the
            // final attempt.
            Insert(problemWorkHistory, true);
        }

        /// <summary>
        /// Internal operational method of Insert().
        /// </summary>
        /// <param name="problemWorkHistory">The <see cref="ProblemWorkHistory" /> to save.</param>
        /// <param name="reTryOnSqlException">A value indicating wether to retry this operation if a SqlException is thrown.</param>
        private void Insert(ProblemWorkHistory problemWorkHistory, bool reTryOnSqlException)
        {
            // Set needed variables
            ValidateEntity(problemWorkHistory, "problemWorkHistory", false);
            ValidateLoadSpan(problemWorkHistory.LoadSpan, "problemWorkHistory.LoadSpan");

            // Declare needed variables
            int identifier = 0;

            // Only SQL error 1205 (deadlock victim) is retried, and only once, because the rerun
            // passes false. The rerun sets the identifier on the instance itself. That is why this
            // call returns right after it: falling through would overwrite the identity with the
            // local identifier, which is still 0.
            try
            {
                // Create sql insert statements
                StringBuilder sql = new StringBuilder("INSERT INTO PROBLEM_WORK_HISTORY");

                // Only insert the values marked as dirty
                if (problemWorkHistory.LoadSpan.IsDirty)
                {
                    // Append OPEN parenthesis
                    sql.Append(" (");

                    StringBuilder valuesSql = new StringBuilder(" VALUES (");

                    if (problemWorkHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
                    {
                        // DateTime.MinValue stands for "no date" and is written as NULL.
                        // LoadFromReader maps a NULL back to MinValue, so the sentinel
                        // round-trips.
                        if (problemWorkHistory.CreatedDate == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, problemWorkHistory.CreatedDate);
                        }

                        // Each dirty column appends a trailing comma to both the column list and
                        // the values list. The last one is removed from each list after all fields
                        // are processed.
                        sql.AppendFormat("[{0}],", DataDefinitionsBase.CreatedDate);
                        valuesSql.Append("@CreatedDate,");
                    }

                    if (problemWorkHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
                    {
                        if (problemWorkHistory.Entry == null)
                        {
                            DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, problemWorkHistory.Entry);
                        }

                        sql.AppendFormat("[{0}],", DataDefinitionsBase.Entry);
                        valuesSql.Append("@Entry,");
                    }

                    if (problemWorkHistory.LoadSpan.ProblemNumber.State == LoadSpanState.Dirty)
                    {
                        if (problemWorkHistory.ProblemNumber == null)
                        {
                            DataAccessService.AddParameter("@ProblemNumber", DataDefinitionsBase.ProblemNumberColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@ProblemNumber", DataDefinitionsBase.ProblemNumberColumn, problemWorkHistory.ProblemNumber);
                        }

                        sql.AppendFormat("[{0}],", DataDefinitionsBase.ProblemNumber);
                        valuesSql.Append("@ProblemNumber,");
                    }

                    // TimeWorked is an int with no null state, so it is always written as a value.
                    if (problemWorkHistory.LoadSpan.TimeWorked.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@TimeWorked", DataDefinitionsBase.TimeWorkedColumn, problemWorkHistory.TimeWorked);

                        sql.AppendFormat("[{0}],", DataDefinitionsBase.TimeWorked);
                        valuesSql.Append("@TimeWorked,");
                    }

                    if (problemWorkHistory.LoadSpan.Owner.State == LoadSpanState.Dirty)
                    {
                        // An owner that is missing or not yet saved has no database identity, so
                        // ID_OWNER is written as NULL instead of its identifier.
                        if (problemWorkHistory.Owner == null || problemWorkHistory.Owner.IsNew)
                        {
                            DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, problemWorkHistory.Owner.Identifier);
                        }

                        sql.AppendFormat("[{0}],", DataDefinitionsBase.OwnerIdentifier);
                        valuesSql.Append("@OwnerIdentifier,");
                    }

                    // Remove trailing comma
                    sql.Remove(sql.Length - 1, 1);

                    valuesSql.Remove(valuesSql.Length - 1, 1);

                    // Append VALUES and CLOSE parenthesis
                    valuesSql.Append(")");
                    // This closes the column list. The VALUES list is closed separately and then
                    // appended after it.
                    sql.Append(")");

                    // Append the values sql to the end of the init values sql 
                    sql.Append(valuesSql.ToString());
                }
                // No data was marked as dirty so we just create a new empty row
                else
                {
                    // Reached when nothing is dirty. A row is still created, with every column at
                    // its database default, and still gets an identity. Example of the dirty path:
                    // "INSERT INTO PROBLEM_WORK_HISTORY ([ENTRY],[TIME_WORKED]) VALUES
                    // (@Entry,@TimeWorked) SET @identifier = SCOPE_IDENTITY()".
                    sql.Append(" DEFAULT VALUES");
                }

                // Setup variables
                DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);

                // This runs in the same batch as the INSERT, so SCOPE_IDENTITY returns the
                // identity created by this statement in this scope. An identity generated by a
                // trigger is not returned. The output parameter carries the value back to the
                // caller.
                sql.Append(" SET @identifier = SCOPE_IDENTITY()");

                // Execute sql
                DataAccessService.Execute(CommandType.Text, sql.ToString());

                // Get created identity
                DataAccessService.GetParameterValue("@identifier", out identifier);
            }
            catch (SqlException sqlException)
            {
                // Deadlock or connection error
                if (reTryOnSqlException && sqlException.Number == 1205)
                {
                    // Log the failure
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

                    // Make sure we can reuse the parameters collection
                    DataAccessService.ClearParameters();

                    // Rerun insert
                    Insert(problemWorkHistory, false);

                    // The rerun has already set the created identity on the instance
                    return;
                }
                else
                {
                    // Any other SQL error, or a second 1205 during the rerun, propagates
                    // unchanged. Parameters are still cleared by the finally block.
                    throw;
                }
            }
            finally
            {
                // Make sure we can reuse the parameters collection
                DataAccessService.ClearParameters();
            }

            // Set the created identity on the instance
            problemWorkHistory.SetIdentifier(identifier);
        }
        #endregion


        #region Update
        /// <summary>
        /// Saves changes to an existing <see cref="ProblemWorkHistory" /> instance to the database.
        /// </summary>
        /// <param name="problemWorkHistory">The <see cref="ProblemWorkHistory" /> to update.</param>
        internal virtual void Update(ProblemWorkHistory problemWorkHistory)
        {
            // The public entry allows one deadlock retry. The private overload with false is the
            // final attempt.
            Update(problemWorkHistory, true);
        }

        /// <summary>
        /// Internal operational method of Update().
        /// </summary>
        /// <param name="problemWorkHistory">The <see cref="ProblemWorkHistory" /> to update.</param>
        /// <param name="reTryOnSqlException">A value indicating wether to retry this operation if a SqlException is thrown.</param>
        private void Update(ProblemWorkHistory problemWorkHistory, bool reTryOnSqlException)
        {
            // Set needed variables
            ValidateEntity(problemWorkHistory, "problemWorkHistory");
            ValidateLoadSpan(problemWorkHistory.LoadSpan, "problemWorkHistory.LoadSpan");

            // Only save if any property has been changed
            if (!problemWorkHistory.LoadSpan.IsBaseDirty)
            {
                // Nothing dirty means nothing to write, so no statement is sent and no parameters
                // are added.
                return;
            }

            // Create sql update statement
            StringBuilder sql = new StringBuilder("UPDATE PROBLEM_WORK_HISTORY SET ");

            // As with Insert, only error 1205 is retried, once. The finally block clears
            // parameters whether or not the rerun happened.
            try
            {
                // Only update the values marked as dirty
                if (problemWorkHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
                {
                    if (problemWorkHistory.CreatedDate == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, problemWorkHistory.CreatedDate);
                    }

                    sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.CreatedDate, " = @CreatedDate,");
                }

                if (problemWorkHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, problemWorkHistory.Entry);

                    sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.Entry, " = @Entry,");
                }

                if (problemWorkHistory.LoadSpan.ProblemNumber.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@ProblemNumber", DataDefinitionsBase.ProblemNumberColumn, problemWorkHistory.ProblemNumber);

                    sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.ProblemNumber, " = @ProblemNumber,");
                }

                if (problemWorkHistory.LoadSpan.TimeWorked.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@TimeWorked", DataDefinitionsBase.TimeWorkedColumn, problemWorkHistory.TimeWorked);

                    sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.TimeWorked, " = @TimeWorked,");
                }

                if (problemWorkHistory.LoadSpan.Owner.State == LoadSpanState.Dirty)
                {
                    if (problemWorkHistory.Owner == null || problemWorkHistory.Owner.IsNew)
                    {
                        DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, problemWorkHistory.Owner.Identifier);
                    }

                    sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.OwnerIdentifier, " = @OwnerIdentifier,");
                }

                // Remove trailing comma
                sql.Remove(sql.Length - 1, 1);

                // Append WHERE clause with identifier
                sql.Append(" WHERE ID = @identifier");

                // The identifier is added last. Parameters are matched by name, so their order
                // does not need to follow the SET list.
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, problemWorkHistory.Identifier);

                // Execute sql
                DataAccessService.Execute(CommandType.Text, sql.ToString());
            }
            catch (SqlException sqlException)
            {
                // Deadlock or connection error
                if (reTryOnSqlException && sqlException.Number == 1205)
                {
                    // Log the failure
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

                    // Make sure we can reuse the parameters collection
                    DataAccessService.ClearParameters();

                    // Rerun update
                    Update(problemWorkHistory, false);
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                // Make sure we can reuse the parameters collection
                DataAccessService.ClearParameters();
            }
        }
        #endregion

        #region Load
        /// <summary>
        /// Loads a <see cref="ProblemWorkHistory" /> instance from the database using another <see cref="ProblemWorkHistory" /> instance as a data container.
        /// </summary>
        /// <param name="problemWorkHistory">The <see cref="ProblemWorkHistory" /> to use as a data container.</param>
        /// <returns>The <see cref="ProblemWorkHistory" /> supplied within the <c see cref="problemWorkHistory" /> parameter.</returns>
        protected ProblemWorkHistory Load(ProblemWorkHistoryBase problemWorkHistory)
        {
            // Set needed variables
            ValidateEntity(problemWorkHistory, "problemWorkHistory");

            // Create the entity query
            EntityQuery entityQuery = new EntityQuery();
            // The column is qualified with the table name because joins added by the query can
            // bring in other tables with their own ID column. An unqualified ID would then be
            // ambiguous.
            entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            // @identifier must be added before the inner Load builds and executes the reader,
            // since the where condition refers to it. It is cleared here rather than in the inner
            // Load, so it survives a deadlock retry.
            try
            {
                // Setup variables
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, problemWorkHistory.Identifier);

                // Delegate call to inner method which will make use of problemWorkHistory
                return Load(problemWorkHistory, entityQuery);
            }
            finally
            {
                // Make sure we can reuse the parameters collection
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Loads a <see cref="ProblemWorkHistory" /> instance from the database using another <see cref="ProblemWorkHistory" /> instance as a data container.
        /// The <c cref="entityQuery" /> parameter is used for query definitions in the where, order by and limit clauses.
        /// </summary>
        /// <param name="problemWorkHistory">The <see cref="ProblemWorkHistory" /> to use as a data container.</param>
        /// <param name="entityQuery">The <see cref="EntityQuery" /> instance that holds the query definitions.</param>
        /// <returns>The <see cref="ProblemWorkHistory" /> supplied within the <c see cref="problemWorkHistory" /> parameter.</returns>
        protected ProblemWorkHistory Load(ProblemWorkHistoryBase problemWorkHistory, EntityQuery entityQuery)
        {
            // Delegate call to inner method 
            return Load(problemWorkHistory, entityQuery, true);
        }

        /// <summary>
        /// Internal operational method of Load().
        /// </summary>
        /// <param name="problemWorkHistory">The <see cref="ProblemWorkHistory" /> to use as a data container.</param>
        /// <param name="entityQuery">The <see cref="EntityQuery" /> instance that holds the query definitions.</param>
        /// <param name="reTryOnSqlException">A value indicating wether to retry this operation if a SqlException is thrown.</param>
        /// <returns>The <see cref="ProblemWorkHistory" /> supplied within the <c see cref="problemWorkHistory" /> parameter.</returns>
        private ProblemWorkHistory Load(ProblemWorkHistoryBase problemWorkHistory, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            // Set needed variables
            ValidateEntity(problemWorkHistory, "problemWorkHistory");

            // Declare needed variables
            IDataReader reader = null;

            // The select retries do not clear parameters, unlike Insert and Update. Parameters the
            // caller added, such as @identifier from the Load overload above, are still present
            // for the rerun. The caller's finally block clears them afterwards.
            try
            {
                // Get reader
                reader = GetReader(problemWorkHistory.LoadSpan, entityQuery);

                // Advance reader and load instance values from the reader
                if (reader != null && reader.Read())
                {
                    // The container must actually be a ProblemWorkHistory; the cast throws
                    // otherwise. The instance passed in is the one filled and returned.
                    return LoadFromReader((ProblemWorkHistory)problemWorkHistory, reader);
                }
                else
                {
                    // A missing row is an error when loading into an existing container. The
                    // load-span overload instead returns null for the same case.
                    EntryNotFoundException ex = new EntryNotFoundException("No entry was found for the supplied Identifier.");
                    ex.AdditionalInformation.Add("Identifier", problemWorkHistory.Identifier.ToString());
                    throw ex;
                }
            }
            catch (SqlException sqlException)
            {
                // Deadlock or connection error
                if (reTryOnSqlException && sqlException.Number == 1205)
                {
                    // Log the failure
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

                    // Make sure the reader is closed
                    if (reader != null)
                    {
                        reader.Close();
                    }

                    // Rerun load
                    return Load(problemWorkHistory, entityQuery, false);
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                // Make sure the reader is closed
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }
				
        
		/// <summary>
        /// Loads a <see cref="ProblemWorkHistory" /> instance from the database using another <see cref="ProblemWorkHistory" /> instance as a data container.
		/// The <c cref="entityQuery" /> parameter is used for query definitions in the where, order by and limit clauses.
        /// </summary>
        /// <param name="loadSpan">The <see cref="ProblemWorkHistoryLoadSpan" /> the <see cref="ProblemWorkHistory" />.</param>
        /// <param name="entityQuery">The <see cref="EntityQuery" /> instance that holds the query definitions.</param>
        /// <returns>A new <see cref="ProblemWorkHistory" /> instance.</returns>
        protected ProblemWorkHistory Load(ProblemWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery)
        {
            // Delegate call to inner method 
            return Load(loadSpan, entityQuery, true);
        }

        /// <summary>
        /// Internal operational method of Load().
        /// </summary>
        /// <param name="loadSpan">The <see cref="ProblemWorkHistoryLoadSpan" /> the <see cref="ProblemWorkHistory" />.</param>
        /// <param name="entityQuery">The <see cref="EntityQuery" /> instance that holds the query definitions.</param>
        /// <param name="reTryOnSqlException">A value indicating wether to retry this operation if a SqlException is thrown.</param>
        /// <returns>A new <see cref="ProblemWorkHistory" /> instance.</returns>
        private ProblemWorkHistory Load(ProblemWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            // Set needed variables
            ValidateLoadSpan(loadSpan, "loadSpan");

            // Declare needed variables
            IDataReader reader = null;

            try
            {
                // Get reader
                reader = GetReader(loadSpan, entityQuery);

                // Call select, advance reader and load instance values from the reader
                if (reader != null && reader.Read())
                {
                    // The identifier is read first so the new instance is created with its
                    // identity before the other fields are filled.
                    int identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0);
                    return LoadFromReader(new ProblemWorkHistory(identifier, loadSpan), reader);
                }
                else
                {
                    // No matching row yields null here. Only the first row is used if the query
                    // matches several.
                    return null;
                }
            }
            catch (SqlException sqlException)
            {
                // Deadlock or connection error
                if (reTryOnSqlException && sqlException.Number == 1205)
                {
                    // Log the failure
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

                    // Make sure the reader is closed
                    if (reader != null)
                    {
                        reader.Close();
                    }

                    // Rerun load
                    return Load(loadSpan, entityQuery, false);
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                // Make sure the reader is closed
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }
	    #endregion

        #region LoadCollection
		/// <summary>
        /// Loads a <see cref="ProblemWorkHistoryCollection" /> from the database.
		/// </summary>
        /// <param name="loadSpan">The <see cref="ProblemWorkHistoryLoadSpan" /> the <see cref="ProblemWorkHistory" />.</param>
        /// <param name="entityQuery">The <see cref="EntityQuery" /> instance that holds the query definitions.</param>
        /// <returns>A <see cref="ProblemWorkHistoryCollection" /> instance containing all the entries retrieved.</returns>
		protected virtual ProblemWorkHistoryCollection LoadCollection(ProblemWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// With no query, the command timeout defaults to 30 seconds. Otherwise the query's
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
        /// Loads a <see cref="ProblemWorkHistoryCollection" /> from the database.
        /// </summary>
        /// <param name="loadSpan">The <see cref="ProblemWorkHistoryLoadSpan" /> the <see cref="ProblemWorkHistory" />.</param>
        /// <param name="entityQuery">The <see cref="EntityQuery" /> instance that holds the query definitions.</param>
        /// <param name="commandTimeout">The number of seconds before the database command times out.</param>
        /// <returns>A <see cref="ProblemWorkHistoryCollection" /> instance containing all the entries retrieved.</returns>
		protected virtual ProblemWorkHistoryCollection LoadCollection(ProblemWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
            // Delegate call to inner method 
            return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

        /// <summary>
        /// Internal operational method of LoadCollection().
        /// </summary>
        /// <param name="loadSpan">The <see cref="ProblemWorkHistoryLoadSpan" /> the <see cref="ProblemWorkHistory" />.</param>
        /// <param name="entityQuery">The <see cref="EntityQuery" /> instance that holds the query definitions.</param>
        /// <param name="commandTimeout">The number of seconds before the database command times out.</param>
        /// <param name="reTryOnSqlException">A value indicating wether to retry this operation if a SqlException is thrown.</param>
        /// <returns>A <see cref="ProblemWorkHistoryCollection" /> instance containing all the entries retrieved.</returns>
        private ProblemWorkHistoryCollection LoadCollection(ProblemWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
            // Set needed variables
			ValidateLoadSpan(loadSpan, "loadSpan");

			// Declare needed variables
            IDataReader reader = null;
			ProblemWorkHistoryCollection collection = new ProblemWorkHistoryCollection();

            // A rerun builds its own collection. Rows read before a deadlock are dropped together
            // with this one and are not duplicated.
            try
            {
                // Get reader
                reader = GetReader(loadSpan, entityQuery, commandTimeout);

				// Advance reader and load instance values from the reader
				if (reader != null && reader.Read())
				{
					// IsLoading is set only when at least one row exists. An empty result returns
					// an empty collection, never null.
					collection.IsLoading = true;

				    ProblemWorkHistory tmpProblemWorkHistory = null;

					do
					{
                        int identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0);
                        tmpProblemWorkHistory = new ProblemWorkHistory(identifier, loadSpan);
						collection.Add(LoadFromReader(tmpProblemWorkHistory, reader));
					}
					while (reader.Read());

					collection.IsLoading = false;
                }

                // The collection is returned even when the reader was null or empty.
                return collection;
            }
            catch (SqlException sqlException)
            {
                // Deadlock or connection error
                if (reTryOnSqlException && sqlException.Number == 1205)
                {
                    // Log the failure
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

                    // Make sure the reader is closed
                    if (reader != null)
                    {
                        reader.Close();
                    }

                    // Rerun load collection
					return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                // Make sure the reader is closed
                if (reader != null)
                {
                    reader.Close();
                }
            }
		}
		#endregion

		#region GetCollectionCount
		/// <summary>
		/// Gets the number of <see cref="ProblemWorkHistory" /> instances matching the specified criteria.
		/// </summary>
		/// <param name="entityQuery">The <see cref="EntityQuery" /> instance that holds the query definitions.</param>
		/// <returns>Total number of <see cref="ProblemWorkHistory" /> instances that matches the specified criteria.</returns>
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				return this.GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				return this.GetCollectionCount(entityQuery, 30);
			}
		}

		/// <summary>
		/// Gets the number of <see cref="ProblemWorkHistory" /> instances matching the specified criteria.
		/// </summary>
		/// <param name="entityQuery">The <see cref="EntityQuery" /> instance that holds the query definitions.</param>
        /// <param name="commandTimeout">The number of seconds before the database command times out.</param>
		/// <returns>Total number of <see cref="ProblemWorkHistory" /> instances that matches the specified criteria.</returns>
        internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
        {
            // Delegate call to inner method 
            return this.GetCollectionCount(entityQuery, commandTimeout, true);
        }

        /// <summary>
        /// Internal operational method of GetCollectionCount().
        /// </summary>
        /// <param name="entityQuery">The <see cref="EntityQuery" /> instance that holds the query definitions.</param>
        /// <param name="commandTimeout">The number of seconds before the database command times out.</param>
        /// <param name="reTryOnSqlException">A value indicating wether to retry this operation if a SqlException is thrown.</param>
        /// <returns>Total number of <see cref="ProblemWorkHistory" /> instances that matches the specified criteria.</returns>
        private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
            // Create sql count statement
            StringBuilder sql = new StringBuilder();
            // Counting the qualified ID counts matching rows while staying unambiguous after
            // joins. Sorting and paging settings are ignored, so the count covers all rows that
            // match the filter.
            sql.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            // Append joins and where if supplied
            if (entityQuery != null)
            {
                sql.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
                sql.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
            }

            // Execute sql and return the value
            try
            {
                // The scalar is cast straight to int. COUNT returns int in SQL Server.
                return (int)DataAccessService.ExecuteScalar(CommandType.Text, sql.ToString(), commandTimeout);
            }
            // Deadlock or connection error
            catch (SqlException sqlException)
            {
                if (reTryOnSqlException && sqlException.Number == 1205)
                {
                    // Log the failure
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

                    // Rerun
                    return this.GetCollectionCount(entityQuery, commandTimeout, false);
                }
                else
                {
                    throw;
                }
            }
        }
		#endregion
        

        #region Helper methods
        /// <summary>
        /// Gets an open <see cref="IDataReader" /> from the database based on the passed in arguments.
        /// </summary>
        /// <param name="entityQuery">The <see cref="EntityQuery" /> instance that holds the query definitions.</param>
        /// <param name="loadSpan">The <see cref="ProblemWorkHistoryLoadSpan" /> the <see cref="ProblemWorkHistory" />.</param>
        /// <returns>An open <see cref="IDataReader" /> that should be closed when you are done using it.</returns>
        protected IDataReader GetReader(ProblemWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery)
        {
            // Delegate call to inner method 
            return GetReader(loadSpan, entityQuery, 30);
        }

        /// <summary>
        /// Gets an open <see cref="IDataReader" /> from the database based on the passed in arguments.
        /// </summary>
        /// <param name="entityQuery">The <see cref="EntityQuery" /> instance that holds the query definitions.</param>
        /// <param name="loadSpan">The <see cref="ProblemWorkHistoryLoadSpan" /> the <see cref="ProblemWorkHistory" />.</param>
        /// <param name="commandTimeout">The number of seconds before the database command times out.</param>
        /// <returns>An open <see cref="IDataReader" /> that should be closed when you are done using it.</returns>
        protected IDataReader GetReader(ProblemWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            // Set needed variables
            ValidateLoadSpan(loadSpan, "loadSpan");

            // Declare needed variables
            IDataReader reader = null;
            // GetReader itself does not clear parameters. Anything the caller added stays in the
            // collection while this statement executes.
            string selectStatement = GetSelectStatement(loadSpan, entityQuery);

            // Execute sql and return the reader
            DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);
            
            // The reader is returned open. The caller owns it and must close it, as every Load
            // method does in its finally block.
            return reader;
        }

        /// <summary>
        /// Loads an instance of <see cref="ProblemWorkHistory" /> from the supploed <see cref="IDataReader" />.
        /// </summary>
        /// <param name="problemWorkHistory">The <see cref="ProblemWorkHistory" /> to fill.</param>
        /// <param name="reader">The <see cref="IDataReader" /> to retrieve values from.</param>
        /// <returns>A <see cref="ProblemWorkHistory" /> with values from the supploed <see cref="IDataReader" />.</returns>
		protected ProblemWorkHistory LoadFromReader(ProblemWorkHistory problemWorkHistory, IDataReader reader)
        {
            // Validate the supplied instance
            ValidateEntity(problemWorkHistory, "problemWorkHistory");

            // Do not parse the reader unless data should be loaded
            if (problemWorkHistory.LoadSpan.LoadProperties)
            {
                // Indicate that we are now loading this instance
                problemWorkHistory.SetLoadingStatus(true);

                // Set values from the reader but only set those which isnt marked as dirty
                if (problemWorkHistory.LoadSpan.CreatedDate.Load && problemWorkHistory.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
                {
                    // Fields marked dirty are never overwritten from the reader, so unsaved edits
                    // survive a reload. These conditions must match GetColumnsToSelect exactly. A
                    // field read here but not selected there would ask the reader for a column
                    // that is not in the result.
                    problemWorkHistory.CreatedDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CreatedDate, DateTime.MinValue);
                }

                if (problemWorkHistory.LoadSpan.Entry.Load && problemWorkHistory.LoadSpan.Entry.State != LoadSpanState.Dirty)
                {
                    // Entry and ProblemNumber come back as empty strings, not null, when the
                    // column yields no value.
                    problemWorkHistory.Entry = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Entry, string.Empty);
                }

                if (problemWorkHistory.LoadSpan.ProblemNumber.Load && problemWorkHistory.LoadSpan.ProblemNumber.State != LoadSpanState.Dirty)
                {
                    problemWorkHistory.ProblemNumber = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ProblemNumber, string.Empty);
                }

                if (problemWorkHistory.LoadSpan.TimeWorked.Load && problemWorkHistory.LoadSpan.TimeWorked.State != LoadSpanState.Dirty)
                {
                    problemWorkHistory.TimeWorked = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.TimeWorked, 0);
                }

                // Declare needed variables
                int providerValue = 0;

                // Only set this property's value if it was indicated to load and it isnt dirty
                if (problemWorkHistory.LoadSpan.Owner.Load && problemWorkHistory.LoadSpan.Owner.State != LoadSpanState.Dirty)
                {
                    // The default of 0 is returned when ID_OWNER yields no value, which selects
                    // the empty-owner branch below.
                    providerValue = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.OwnerIdentifier, 0);

                    // Compare the new a Identifier with the existing one and set the instance to null if detected that we are loading another instance of the property
                    if (providerValue > 0)
                    {
                        // An Owner with the same identifier keeps its existing instance, along
                        // with whatever was already loaded on it. Only a different identifier
                        // replaces it with a new SupportRepresentative. Owner must be non-null
                        // here, since its Identifier is read for the comparison.
                        if (providerValue != problemWorkHistory.Owner.Identifier)
                        {
                            problemWorkHistory.Owner = new SupportRepresentative(providerValue);
                        }
                    }
                    else
                    {
                        // A database NULL or 0 in ID_OWNER becomes an empty SupportRepresentative
                        // rather than null. That keeps Owner non-null for the comparison above on
                        // later loads.
                        problemWorkHistory.Owner = new SupportRepresentative();
                    }
                }


                // Indicate that we are now done loading this instance
                problemWorkHistory.SetLoadingStatus(false);
            }

            // Return the new loaded instance
            return problemWorkHistory;
        }

        /// <summary>
        /// Returns a SELECT SQL statment containing the required columns.
        /// </summary>
        /// <param name="loadSpan">The <see cref="ProblemWorkHistoryLoadSpan" /> the <see cref="ProblemWorkHistory" />.</param>
        /// <param name="entityQuery">The <see cref="EntityQuery" /> instance that holds the query definitions.</param>
        /// <returns>A <see cref="string" /> holding an SQL SELECT statement.</returns>
        protected string GetSelectStatement(ProblemWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery)
        {
            // Validate the supplied loadspan is the correct type
            ValidateLoadSpan(loadSpan, "loadSpan");

            // Init SQL strings
            StringBuilder sql = new StringBuilder("SELECT ");

            // Append columns
            string columnsToSelect = GetColumnsToSelect(loadSpan);
            
            // With paging on, the statement becomes "SELECT cols FROM (SELECT cols, ROW_NUMBER()
            // OVER(ORDER BY ...) as RowNum FROM ... joins where) as PROBLEM_WORK_HISTORY WHERE
            // RowNum BETWEEN a AND b". The sort expression goes into the OVER clause instead of a
            // trailing ORDER BY. SQL Server rejects ORDER BY inside a derived table unless TOP or
            // similar is present.
            sql.Append(columnsToSelect);

            // Add row number to the select statement, if paging is enabled
            if (entityQuery != null && entityQuery.EnablePaging)
            {
                // Begin sub query.
                sql.Append(", ROW_NUMBER() OVER(ORDER BY ");

                // We must have an order by in order to be able to page the result. If none 
                // is supplied we use the identifier to make sure we always have the same result.
                if (string.IsNullOrEmpty(entityQuery.SortExpression))
                {
                    // Sort by identity field
                    sql.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
                }
                else
                {
                    // Add the real sort expression to the sql.
                    sql.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
                }

                // End sub query. 
                sql.Append(") as RowNum");
            }

            // Append table name
            sql.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

            // Append joins and where if supplied
            if (entityQuery != null)
            {
                // Joins must precede the WHERE clause, since the resolved filter can refer to join
                // aliases such as REPS__ID_OWNER.
                sql.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
                sql.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
            }

            // Append order by if supplied
            if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
            {
                // The ORDER BY is skipped when paging, because the whole statement is later
                // wrapped as a derived table. The sort has already been placed in ROW_NUMBER.
                sql.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
            }

            // Returns the Sql statement based on if the paging is used or not.
            if (entityQuery != null && entityQuery.EnablePaging)
            {
                // An additional SELECT clause is needed to filter on the row number when paging is used.
                sql.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));

                // Paging is one-based and inclusive. StartRowIndex is treated as a zero-based
                // offset, so StartRowIndex 20 with MaximumRows 10 yields "RowNum BETWEEN 21 AND
                // 30", which is ten rows. The derived table is aliased with the table name itself,
                // so the outer SELECT can reuse the same "PROBLEM_WORK_HISTORY."-qualified column
                // list that was built for the inner query.
                sql.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
            }

            // Return sql string
            return sql.ToString();
        }

        /// <summary>
        /// A helper method used to dynamically append column names to a sql statement
        /// </summary>
        /// <param name="loadSpan">The <see cref="ProblemWorkHistoryLoadSpan" /> the <see cref="ProblemWorkHistory" />.</param>
        /// <returns>A <see cref="string" /> containing a list of column names. The string is suited for SELECT statements.</returns>
        protected string GetColumnsToSelect(ProblemWorkHistoryLoadSpan loadSpan)
        {
            StringBuilder sql = new StringBuilder();
            // ID is always selected, even when no other column is. Load and LoadCollection read it
            // from every row to build the instance, and paging and counting rely on it as the
            // fallback key.
            sql.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            // Dirty fields are left out of the SELECT. This mirrors LoadFromReader, which skips
            // them when reading, so both places must change together.
            if (loadSpan.CreatedDate.Load && loadSpan.CreatedDate.State != LoadSpanState.Dirty)
            {
                sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CreatedDate);
            }
            if (loadSpan.Entry.Load && loadSpan.Entry.State != LoadSpanState.Dirty)
            {
                sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Entry);
            }
            if (loadSpan.ProblemNumber.Load && loadSpan.ProblemNumber.State != LoadSpanState.Dirty)
            {
                sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ProblemNumber);
            }
            if (loadSpan.TimeWorked.Load && loadSpan.TimeWorked.State != LoadSpanState.Dirty)
            {
                sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.TimeWorked);
            }
            // Only the foreign key is selected. The owner row is not joined for loading, and
            // LoadFromReader builds a SupportRepresentative from the identifier alone.
            if (loadSpan.Owner.Load && loadSpan.Owner.State != LoadSpanState.Dirty)
            {
                sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.OwnerIdentifier);
            }

            // The result starts with the ID column and has no trailing comma. Example with Entry
            // and Owner loaded: "PROBLEM_WORK_HISTORY.ID, PROBLEM_WORK_HISTORY.[ENTRY],
            // PROBLEM_WORK_HISTORY.[ID_OWNER]".
            return sql.ToString();
        }
        #endregion
    }
}
