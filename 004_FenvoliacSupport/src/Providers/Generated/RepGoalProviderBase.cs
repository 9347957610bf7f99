/*
 * Stores and reads RepGoal entities in the REP_GOALS table using SQL text assembled at run time.
 * Insert and Update write only the properties whose load-span state is Dirty. The read paths build
 * their SELECT through GetSelectStatement and GetColumnsToSelect, then fill entities row by row
 * through LoadFromReader. The database operations all keep parameters on the shared
 * DataAccessService and clear them in finally blocks. Each public database entry point calls a
 * private overload with a retry flag, which reruns the statement once after SQL Server error 1205.
 * DataDefinitionsBase turns property names used in queries into column references and adds the
 * joins that SupportRepresentative paths need.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;

using Fenvolia.Data.Access;
using Fenvolia.Exceptions;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers.Generated
{
    /// <summary>
    /// Data-access base for RepGoal, built on ProviderBase's validation helpers and
    /// DataAccessService; most overloads come in public/private pairs where the private one carries
    /// the single-retry flag.
    /// </summary>
    internal abstract class RepGoalProviderBase: ProviderBase
    {
        /// <summary>
        /// Builds an entity holding only the identifier and load span, then lets Load fetch the
        /// row; a missing row ends in EntryNotFoundException rather than a null result.
        /// </summary>
        internal virtual RepGoal Get(int identifier, RepGoalLoadSpan loadSpan)
        {
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");
            
            RepGoal repGoal = new RepGoal(identifier, loadSpan);
            return Load(repGoal);
        }

        /// <summary>
        /// Fills the passed entity in place and discards Load's return value; because
        /// LoadFromReader is reached through a cast to RepGoal, the argument must be a RepGoal at
        /// run time or an InvalidCastException follows.
        /// </summary>
        internal virtual void Fill(Entities.Generated.RepGoalBase repGoal)
        {            
            Load(repGoal);
        }

        /// <summary>
        /// First attempt, with the deadlock retry still allowed.
        /// </summary>
        internal virtual void Insert(RepGoal repGoal)
        {
            Insert(repGoal, true);
        }
        private void Insert(RepGoal repGoal, bool reTryOnSqlException)
        {            
            ValidateEntity(repGoal, "repGoal", false);
            ValidateLoadSpan(repGoal.LoadSpan, "repGoal.LoadSpan");            
            
            int insertedIdentifier = 0;
            try
            {            
                StringBuilder insert = new StringBuilder("INSERT INTO REP_GOALS");
                // When nothing is dirty the row is created from column defaults; otherwise only
                // dirty columns are listed, e.g. Goal and DeadlineDate dirty gives "INSERT INTO
                // REP_GOALS ([GOAL],[DT_DEADLINE]) VALUES (@Goal,@DeadlineDate)".
                if (repGoal.LoadSpan.IsDirty)
                {
                    insert.Append(" (");                
                    StringBuilder values = new StringBuilder(" VALUES (");    
    
                    if (repGoal.LoadSpan.Goal.State == LoadSpanState.Dirty)
                    {                        
                        // A null goal is stored as SQL NULL.
                        if (repGoal.Goal == null)
                        {
                            DataAccessService.AddParameter("@Goal", DataDefinitionsBase.GoalColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@Goal", DataDefinitionsBase.GoalColumn, repGoal.Goal);
                        }
                        insert.AppendFormat("[{0}],", "GOAL");
                        values.Append("@Goal,");
                    }
                    if (repGoal.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
                    {                        
                        // DateTime.MinValue serves as "no date" and is written as NULL; it is also
                        // the default LoadFromReader passes when reading these date columns.
                        if (repGoal.CreatedDate == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, repGoal.CreatedDate);
                        }
                        insert.AppendFormat("[{0}],", "DT_CREATED");
                        values.Append("@CreatedDate,");
                    }
                    if (repGoal.LoadSpan.DeadlineDate.State == LoadSpanState.Dirty)
                    {                        
                        if (repGoal.DeadlineDate == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter("@DeadlineDate", DataDefinitionsBase.DeadlineDateColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@DeadlineDate", DataDefinitionsBase.DeadlineDateColumn, repGoal.DeadlineDate);
                        }
                        insert.AppendFormat("[{0}],", "DT_DEADLINE");
                        values.Append("@DeadlineDate,");
                    }
                    if (repGoal.LoadSpan.ActualFinishDate.State == LoadSpanState.Dirty)
                    {                        
                        if (repGoal.ActualFinishDate == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter("@ActualFinishDate", DataDefinitionsBase.ActualFinishDateColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@ActualFinishDate", DataDefinitionsBase.ActualFinishDateColumn, repGoal.ActualFinishDate);
                        }
                        insert.AppendFormat("[{0}],", "DT_ACTUAL_FINISH");
                        values.Append("@ActualFinishDate,");
                    }
                    if (repGoal.LoadSpan.SupportRepresentative.State == LoadSpanState.Dirty)
                    {
                        // A representative that is null or not yet saved has no identifier to
                        // reference, so the foreign key column gets NULL.
                        if (repGoal.SupportRepresentative == null || repGoal.SupportRepresentative.IsNew)
                        {
                            DataAccessService.AddParameter("@SupportRepresentativeIdentifier", DataDefinitionsBase.SupportRepresentativeIdentifierColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@SupportRepresentativeIdentifier", DataDefinitionsBase.SupportRepresentativeIdentifierColumn, repGoal.SupportRepresentative.Identifier);
                        }
                        insert.AppendFormat("[{0}],", "ID_REP");
                        values.Append("@SupportRepresentativeIdentifier,");
                    }        
                    
                    // Each column and value was appended with a trailing comma, so the last one is
                    // cut before the lists are closed.
                    insert.Remove(insert.Length - 1, 1);
                    values.Remove(values.Length - 1, 1);
                    values.Append(")");
                    insert.Append(")");
                    
                    insert.Append(values.ToString());            
                }
                else
                {
                    insert.Append(" DEFAULT VALUES");
                }            
                
                // The output parameter carries the new key back; SCOPE_IDENTITY returns the
                // identity created in this batch's scope, not one made by a trigger.
                DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
                insert.Append(" SET @identifier = SCOPE_IDENTITY()");
                
                DataAccessService.Execute(CommandType.Text, insert.ToString());

                // Read only after Execute succeeds; if execution throws, the identifier is never
                // assigned to the entity.
                DataAccessService.GetParameterValue("@identifier", out insertedIdentifier);
            }
            catch (SqlException ex)
            {
                // 1205 is SQL Server's deadlock-victim error; the recursive call passes false, so
                // a second deadlock is rethrown instead of looping.
                if (reTryOnSqlException && ex.Number == 1205)
                {
                    // a deadlock occurred, so try it again
                    LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, Exceptions.ExceptionManager.BuildMessage(ex)), LoggingManagement.LogEntryLevel.Warning);                    
                    // Parameters are cleared first because the recursive call adds the same names
                    // again.
                    DataAccessService.ClearParameters();
                    Insert(repGoal, false);
                    // Returning here skips SetIdentifier below, since the retried call has already
                    // set it.
                    return;
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                // Runs after success, after a rethrow and after the retry returns, so no parameter
                // from this statement reaches the next command.
                DataAccessService.ClearParameters();
            }                                        
                        
            // Only reached on a first-attempt success; the entity stops being new only once the
            // database has produced its key.
            repGoal.SetIdentifier(insertedIdentifier);
        }

		/// <summary>
		/// Public update entry point, starting with the retry allowed.
		/// </summary>
		internal virtual void Update(RepGoal repGoal)
        {
            Update(repGoal, true);
        }
        private void Update(RepGoal repGoal, bool reTryOnSqlException)
        {
            ValidateEntity(repGoal, "repGoal");
            ValidateLoadSpan(repGoal.LoadSpan, "repGoal.LoadSpan");           

            // Nothing in the base columns changed, so no statement is sent and no parameters are
            // added.
            if (!repGoal.LoadSpan.IsBaseDirty)
            {
                return;
            }

            StringBuilder update = new StringBuilder("UPDATE REP_GOALS SET ");
            
            try
            {
                if (repGoal.LoadSpan.Goal.State == LoadSpanState.Dirty)
                {                    
                    DataAccessService.AddParameter("@Goal", DataDefinitionsBase.GoalColumn, repGoal.Goal);
                    update.AppendFormat("[{0}]{1}", "GOAL", " = @Goal,");
                }
                if (repGoal.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
                {                    
                    if (repGoal.CreatedDate == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, repGoal.CreatedDate);
                    }
                    update.AppendFormat("[{0}]{1}", "DT_CREATED", " = @CreatedDate,");
                }
                if (repGoal.LoadSpan.DeadlineDate.State == LoadSpanState.Dirty)
                {                    
                    if (repGoal.DeadlineDate == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@DeadlineDate", DataDefinitionsBase.DeadlineDateColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@DeadlineDate", DataDefinitionsBase.DeadlineDateColumn, repGoal.DeadlineDate);
                    }
                    update.AppendFormat("[{0}]{1}", "DT_DEADLINE", " = @DeadlineDate,");
                }
                if (repGoal.LoadSpan.ActualFinishDate.State == LoadSpanState.Dirty)
                {                    
                    if (repGoal.ActualFinishDate == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@ActualFinishDate", DataDefinitionsBase.ActualFinishDateColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@ActualFinishDate", DataDefinitionsBase.ActualFinishDateColumn, repGoal.ActualFinishDate);
                    }
                    update.AppendFormat("[{0}]{1}", "DT_ACTUAL_FINISH", " = @ActualFinishDate,");
                }
                if (repGoal.LoadSpan.SupportRepresentative.State == LoadSpanState.Dirty)
                {
                    // An unsaved representative is written as a NULL foreign key, as in Insert.
                    if (repGoal.SupportRepresentative.IsNew)
                    {
                        DataAccessService.AddParameter("@SupportRepresentativeIdentifier", DataDefinitionsBase.SupportRepresentativeIdentifierColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@SupportRepresentativeIdentifier", DataDefinitionsBase.SupportRepresentativeIdentifierColumn, repGoal.SupportRepresentative.Identifier);
                    }
                    update.AppendFormat("[{0}]{1}", "ID_REP", " = @SupportRepresentativeIdentifier,");
                }
                
                // Drops the trailing comma, e.g. "UPDATE REP_GOALS SET [GOAL] =
                // @Goal,[DT_DEADLINE] = @DeadlineDate WHERE ID = @identifier".
                update.Remove(update.Length - 1, 1);
                
                update.Append(" WHERE ID = @identifier");
                
                // The key parameter is added after the SET parameters; the WHERE clause limits the
                // update to this entity's row.
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, repGoal.Identifier);

                DataAccessService.Execute(CommandType.Text, update.ToString());
            }
            catch (SqlException ex)
            {
                if (reTryOnSqlException && ex.Number == 1205)
                {
                    // a deadlock occurred, so try it again
                    LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, Exceptions.ExceptionManager.BuildMessage(ex)), LoggingManagement.LogEntryLevel.Warning);
                    // Cleared before retrying because the recursive call rebuilds every parameter,
                    // including @identifier.
                    DataAccessService.ClearParameters();
                    Update(repGoal, false);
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

		protected RepGoal Load(Entities.Generated.RepGoalBase repGoal)
		{            			
			ValidateEntity(repGoal, "repGoal");			

            EntityQuery entityQuery = new EntityQuery();
            // The condition is qualified with the table name because joins from the query could
            // add other tables that also have an ID column.
            entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", "REP_GOALS", "ID");

			try
			{
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, repGoal.Identifier);

                return Load(repGoal, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		protected RepGoal Load(Entities.Generated.RepGoalBase repGoal, EntityQuery entityQuery)
		{
            return Load(repGoal, entityQuery, true);
        }
		/// <summary>
		/// Reads only the first matching row; any further rows are ignored.
		/// </summary>
		private RepGoal Load(Entities.Generated.RepGoalBase repGoal, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(repGoal, "repGoal");

            IDataReader reader = null;

            try
            {
                reader = GetReader(repGoal.LoadSpan, entityQuery);

                if (reader != null && reader.Read())
                {
                    return LoadFromReader((RepGoal)repGoal, reader);
                }
                else
                {
                    // An empty result is treated as an error here, unlike the load-span overload,
                    // which returns null.
                    EntryNotFoundException ex = new EntryNotFoundException("No entry was found for the supplied Identifier.");
                    ex.AdditionalInformation.Add("Identifier", repGoal.Identifier.ToString());
                    throw ex;
                }
            }
            catch (SqlException ex)
            {
                if (reTryOnSqlException && ex.Number == 1205)
                {
                    // a deadlock occurred, so try it again
                    LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Exceptions.ExceptionManager.BuildMessage(ex)), LoggingManagement.LogEntryLevel.Warning);
                    // The reader is closed before the retry opens a new one on the same
                    // connection.
                    if (reader != null)
                    {
                        reader.Close();
                    }
                    return Load(repGoal, entityQuery, false);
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

	    protected RepGoal Load(RepGoalLoadSpan loadSpan, EntityQuery entityQuery)
	    {
            return Load(loadSpan, entityQuery, true);
        }
	    /// <summary>
	    /// Creates the entity from the row's ID column, with 0 as the default, and returns null
	    /// when no row matches.
	    /// </summary>
	    private RepGoal Load(RepGoalLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
        {
			ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader  = null;

            try
            {
                reader = GetReader(loadSpan, entityQuery);

                if (reader != null && reader.Read())
                {
	                return LoadFromReader(new RepGoal(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan), reader);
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
                    // a deadlock occurred, so try it again
                    LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Exceptions.ExceptionManager.BuildMessage(ex)), LoggingManagement.LogEntryLevel.Warning);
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

        /// <summary>
        /// Uses the query's SqlTimeout when a query is given, otherwise 30.
        /// </summary>
        protected virtual RepGoalCollection LoadCollection(RepGoalLoadSpan loadSpan, EntityQuery entityQuery)
        {
			int commandTimeout = 30;
            if (entityQuery != null)
            {
                commandTimeout = entityQuery.SqlTimeout;
            }
            return LoadCollection(loadSpan, entityQuery, commandTimeout);
        }
        protected virtual RepGoalCollection LoadCollection(RepGoalLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
        }
        /// <summary>
        /// Returns an empty collection when nothing matches; on success the result is never null.
        /// </summary>
        private RepGoalCollection LoadCollection(RepGoalLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
            RepGoalCollection repGoalCollection = new RepGoalCollection();

            try
            {
                reader = GetReader(loadSpan, entityQuery, commandTimeout);

                // The first Read both tests for rows and moves to row one, so the loop is a
                // do-while that processes that row before reading again.
                if (reader != null && reader.Read())                
                {
                    // IsLoading is raised while rows are added and lowered after the last one.
                    repGoalCollection.IsLoading = true;
                
                    RepGoal repGoal = null;
                    do
                    {
	                    repGoal = new RepGoal(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
                        repGoalCollection.Add(LoadFromReader(repGoal, reader));                        					
					}while (reader.Read());

                    repGoalCollection.IsLoading = false;
                }

                return repGoalCollection;
            }
            catch (SqlException ex)
            {
                if (reTryOnSqlException && ex.Number == 1205)
                {
                    // a deadlock occurred, so try it again
                    LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Exceptions.ExceptionManager.BuildMessage(ex)), LoggingManagement.LogEntryLevel.Warning);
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

        /// <summary>
        /// Same timeout rule as LoadCollection: 30 unless a query supplies SqlTimeout.
        /// </summary>
        internal int GetCollectionCount(EntityQuery entityQuery)
        {
	        int commandTimeout = 30;
            if (entityQuery != null)
            {
                commandTimeout = entityQuery.SqlTimeout;
            }
            return GetCollectionCount(entityQuery, commandTimeout);
        }
        internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
        {
            return GetCollectionCount(entityQuery, commandTimeout, true);
        }
        /// <summary>
        /// Counts with the same joins and WHERE as the collection query but ignores sorting and
        /// paging, so it gives the total across all pages.
        /// </summary>
        private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
            StringBuilder select = new StringBuilder();  
            select.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", "REP_GOALS", "ID");

            if (entityQuery != null)
            {
                select.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
                select.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));                
            }
            
            try
            {                
                // COUNT yields a SQL int, which the cast unboxes directly.
                return (int)DataAccessService.ExecuteScalar(CommandType.Text, select.ToString(), commandTimeout);                
            }
            catch (SqlException ex)
            {
                if (reTryOnSqlException && ex.Number == 1205)
                {
                    // a deadlock occurred, so try it again
                    LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Exceptions.ExceptionManager.BuildMessage(ex)), LoggingManagement.LogEntryLevel.Warning);
                    return GetCollectionCount(entityQuery, commandTimeout, false); 
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Uses a fixed 30-second command timeout.
        /// </summary>
        protected IDataReader GetReader(RepGoalLoadSpan loadSpan, EntityQuery entityQuery)
        {
            return GetReader(loadSpan, entityQuery, 30);
        }
        /// <summary>
        /// The returned reader is open; the caller owns it and must close it, as the Load and
        /// LoadCollection overloads do in their finally blocks.
        /// </summary>
        protected IDataReader GetReader(RepGoalLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;
            string select = GetSelectStatement(loadSpan, entityQuery);
            DataAccessService.Execute(CommandType.Text, select, out reader, commandTimeout); 
            return reader;
        }
        
        /// <summary>
        /// Copies columns from the current row into the entity; if LoadProperties is false, the
        /// entity keeps only its identifier.
        /// </summary>
        protected RepGoal LoadFromReader(RepGoal repGoal, IDataReader reader)
        {            
            ValidateEntity(repGoal, "repGoal");
            
            // SetLoadingStatus brackets the assignments so the entity can tell loading apart from
            // user edits.
            if (repGoal.LoadSpan.LoadProperties)
            {
                repGoal.SetLoadingStatus(true);

	            // Properties already marked Dirty are skipped so unsaved edits survive a reload;
	            // these conditions match GetColumnsToSelect, so only selected columns are read.
	            if (repGoal.LoadSpan.Goal.Load && repGoal.LoadSpan.Goal.State != LoadSpanState.Dirty)
	            {
		            repGoal.Goal = DataAccessHelper.GetValueFromReader(reader, "GOAL", string.Empty);
	            }
	            if (repGoal.LoadSpan.CreatedDate.Load && repGoal.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
	            {
		            repGoal.CreatedDate = DataAccessHelper.GetValueFromReader(reader, "DT_CREATED", DateTime.MinValue);
	            }
	            if (repGoal.LoadSpan.DeadlineDate.Load && repGoal.LoadSpan.DeadlineDate.State != LoadSpanState.Dirty)
	            {
		            repGoal.DeadlineDate = DataAccessHelper.GetValueFromReader(reader, "DT_DEADLINE", DateTime.MinValue);
	            }
	            if (repGoal.LoadSpan.ActualFinishDate.Load && repGoal.LoadSpan.ActualFinishDate.State != LoadSpanState.Dirty)
	            {
		            repGoal.ActualFinishDate = DataAccessHelper.GetValueFromReader(reader, "DT_ACTUAL_FINISH", DateTime.MinValue);
	            }
	            
	            int identifier = 0;
	            if (repGoal.LoadSpan.SupportRepresentative.Load && repGoal.LoadSpan.SupportRepresentative.State != LoadSpanState.Dirty)
                {
                    identifier = DataAccessHelper.GetValueFromReader(reader, "ID_REP", 0);
                    // A positive key keeps the existing representative object when its identifier
                    // matches and replaces it otherwise; 0, the default for a NULL column, gives a
                    // fresh empty representative.
                    if (identifier > 0)
                    {
                        if (identifier != repGoal.SupportRepresentative.Identifier)
                        {
                            repGoal.SupportRepresentative = new SupportRepresentative(identifier);
                        }
                    }
                    else
                    {
                        repGoal.SupportRepresentative = new SupportRepresentative();
                    }                    
                }	            
	            
                repGoal.SetLoadingStatus(false);
            }
                        
            return repGoal;
        }
        
        /// <summary>
        /// Example with paging, StartRowIndex 20 and MaximumRows 10: the inner query adds
        /// "ROW_NUMBER() OVER(ORDER BY ...) as RowNum" and is wrapped as "SELECT cols FROM (...) as
        /// REP_GOALS WHERE RowNum BETWEEN 21 AND 30 ORDER BY RowNum".
        /// </summary>
        protected string GetSelectStatement(RepGoalLoadSpan loadSpan, EntityQuery entityQuery)
        {
			ValidateLoadSpan(loadSpan, "loadSpan");            
            
            StringBuilder select = new StringBuilder("SELECT ");

            string columnsToSelect = GetColumnsToSelect(loadSpan);

            select.Append(columnsToSelect);
            
            // add the row number for paging
            if (entityQuery != null && entityQuery.EnablePaging)
            {                            
                // With paging enabled, the sort is applied inside ROW_NUMBER, falling back to
                // REP_GOALS.ID when no sort expression is given.
                select.Append(", ROW_NUMBER() OVER(ORDER BY ");
                if (string.IsNullOrEmpty(entityQuery.SortExpression))
                {
                    select.Append(string.Format("{0}.{1}", "REP_GOALS", "ID"));
                }
                else
                {
                    select.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
                }
				select.Append(") as RowNum");
            }
                        
            // add from table(s)
            select.AppendFormat(" FROM {0} ", "REP_GOALS");

            // add joins and filters
            if (entityQuery != null)
            {
                select.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
                select.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
            }
            
            // add order by only here if paging is not enabled
            if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
            {
                // SQL Server does not allow ORDER BY inside a derived table without TOP, so an
                // ordinary ORDER BY is added only when paging is off.
                select.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
            }
            
            // apply paging
            if (entityQuery != null && entityQuery.EnablePaging)
            {  
            	// The outer select reuses the column list with its REP_GOALS prefixes; this works
            	// because the derived table is aliased REP_GOALS.
            	select.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
                // StartRowIndex is zero-based while ROW_NUMBER starts at 1, hence the +1 on the
                // lower bound; the upper bound is inclusive.
                select.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", "REP_GOALS", (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
            }

            return select.ToString();
        }
        
        /// <summary>
        /// ID is always selected because the Load overloads build entities from it; other columns
        /// follow the same Load and not-Dirty rule as LoadFromReader.
        /// </summary>
        protected string GetColumnsToSelect(RepGoalLoadSpan loadSpan)
        {            
            StringBuilder columnsToSelect = new StringBuilder();
            
            columnsToSelect.AppendFormat("{0}.{1}", "REP_GOALS", "ID");

            if (loadSpan.Goal.Load && loadSpan.Goal.State != LoadSpanState.Dirty)
            {
                columnsToSelect.AppendFormat(", {0}.[{1}]", "REP_GOALS", "GOAL");
            }
            if (loadSpan.CreatedDate.Load && loadSpan.CreatedDate.State != LoadSpanState.Dirty)
            {
                columnsToSelect.AppendFormat(", {0}.[{1}]", "REP_GOALS", "DT_CREATED");
            }
            if (loadSpan.DeadlineDate.Load && loadSpan.DeadlineDate.State != LoadSpanState.Dirty)
            {
                columnsToSelect.AppendFormat(", {0}.[{1}]", "REP_GOALS", "DT_DEADLINE");
            }
            if (loadSpan.ActualFinishDate.Load && loadSpan.ActualFinishDate.State != LoadSpanState.Dirty)
            {
                columnsToSelect.AppendFormat(", {0}.[{1}]", "REP_GOALS", "DT_ACTUAL_FINISH");
            }
            if (loadSpan.SupportRepresentative.Load && loadSpan.SupportRepresentative.State != LoadSpanState.Dirty)
            {
                columnsToSelect.AppendFormat(", {0}.[{1}]", "REP_GOALS", "ID_REP");
            }

            return columnsToSelect.ToString();
        }

        /// <summary>
        /// Column names of REP_GOALS together with the ColumnInfo used for parameter typing; the
        /// date columns declare a size of 8.
        /// </summary>
        internal class DataDefinitionsBase
        {
            public const string Table = "REP_GOALS";
            public const string Identifier = "ID";
            public readonly static ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);
            public const string Goal = "GOAL";
            public readonly static ColumnInfo GoalColumn = new ColumnInfo("GOAL", ParameterType.String);
            public const string CreatedDate = "DT_CREATED";
            public readonly static ColumnInfo CreatedDateColumn = new ColumnInfo("DT_CREATED", ParameterType.DateTime, 8);
            public const string DeadlineDate = "DT_DEADLINE";
            public readonly static ColumnInfo DeadlineDateColumn = new ColumnInfo("DT_DEADLINE", ParameterType.DateTime, 8);
            public const string ActualFinishDate = "DT_ACTUAL_FINISH";
            public readonly static ColumnInfo ActualFinishDateColumn = new ColumnInfo("DT_ACTUAL_FINISH", ParameterType.DateTime, 8);
            public const string SupportRepresentativeIdentifier = "ID_REP";
            public readonly static ColumnInfo SupportRepresentativeIdentifierColumn = new ColumnInfo("ID_REP", ParameterType.Int32);

            /// <summary>
            /// Maps a property name, optionally followed by more text, to a column, e.g.
            /// "DeadlineDate DESC" with no alias gives "REP_GOALS.DT_DEADLINE DESC"; Replace
            /// changes every occurrence of the name in the string.
            /// </summary>
            public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
            {                
                // append table name (or alias) if needed
                if (string.IsNullOrEmpty(tableAlias))
                {
                    // Without an alias, columns are qualified with the base table name, which the
                    // FROM and paging wrapper both use.
                    tableAlias = Table;
                }
                string prefix = tableAlias + ".";
                
                // resolve 2 level expressions
                if (valueContainingPropertyName.StartsWith("SupportRepresentative."))
                {
                    valueContainingPropertyName = valueContainingPropertyName.Replace("SupportRepresentative.", string.Empty);
                    // Nested names are handed to the representative provider with the alias
                    // REPS__ID_REP, the same alias AddJoinsForPropertyName gives the joined table.
                    return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "REPS", SupportRepresentativeIdentifier));
                }
                
                // resolve base level properties
                if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
                {
                    return valueContainingPropertyName.Replace("Identifier", prefix + Identifier);
                }
                if (valueContainingPropertyName.Equals("Goal") || valueContainingPropertyName.StartsWith("Goal "))
                {
                    return valueContainingPropertyName.Replace("Goal", prefix + Goal);
                }
                if (valueContainingPropertyName.Equals("CreatedDate") || valueContainingPropertyName.StartsWith("CreatedDate "))
                {
                    return valueContainingPropertyName.Replace("CreatedDate", prefix + CreatedDate);
                }
                if (valueContainingPropertyName.Equals("DeadlineDate") || valueContainingPropertyName.StartsWith("DeadlineDate "))
                {
                    return valueContainingPropertyName.Replace("DeadlineDate", prefix + DeadlineDate);
                }
                if (valueContainingPropertyName.Equals("ActualFinishDate") || valueContainingPropertyName.StartsWith("ActualFinishDate "))
                {
                    return valueContainingPropertyName.Replace("ActualFinishDate", prefix + ActualFinishDate);
                }



                // the value passed in did not contain a supported property
                throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
            }
            /// <summary>
            /// Adds join clauses only for "SupportRepresentative." paths; base-level properties
            /// need no join and leave the list unchanged.
            /// </summary>
            public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
            {                
                // append table name (or alias) if needed
                if (string.IsNullOrEmpty(tableAlias))
                {
                    tableAlias = Table;
                }
                
                // check if this is a 2 level expression
	            if (valueContainingPropertyName.StartsWith("SupportRepresentative."))
	            {
	            	// The alias is built the same way as in ResolvePropertyName, so the resolved
	            	// column references match this join.
	            	string joinTableAlias = string.Format("{0}__{1}", "REPS", SupportRepresentativeIdentifier);
	            	// add table alias join statement
	            	if (joins.TrueForAll(delegate(string value){return !value.Contains(joinTableAlias);}))
		            {
		                // Added only if no existing entry mentions the alias, so several filters
		                // on the representative share one join, e.g. " LEFT OUTER JOIN REPS AS
		                // REPS__ID_REP ON REP_GOALS.ID_REP = REPS__ID_REP.ID".
		                joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "REPS", joinTableAlias, tableAlias, SupportRepresentativeIdentifier, Identifier));
		            }
		            // remove table alias reference from property name and recursively call this method on the child
		            valueContainingPropertyName = valueContainingPropertyName.Replace("SupportRepresentative.", string.Empty);		            
		            // The remaining part of the path is passed on with this join's alias as the
		            // parent, so deeper paths can add joins from the representative table.
		            SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
	            }	            
            }
        }
    }
}
