namespace Fenvolia.cSupport.Providers.Generated
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Text;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.Generated;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.Data;
	using Fenvolia.Data.Access;
	using Fenvolia.Exceptions;

	/// <summary>
	///		Provides the database interaction for a ChangeWorkflow.
	/// </summary>
	internal abstract class ChangeWorkflowProviderBase : ProviderBase
	{

		#region Get
		/// <summary>
		///		Gets a particular ChangeWorkflow based on the supplied identifier.
		/// </summary>
		/// <param name="identifier">
		///		The identifier for the object you want returned.
		/// </param>
		/// <param name="loadSpan">
		///		Specifies the LoadSpan for data being loaded into the entity.
		/// </param>
		/// <returns>
		///     The ChangeWorkflow object corresponding to the supplied identifier and LoadSpan.
		/// </returns>
		internal virtual ChangeWorkflow Get(
			int identifier,
			ChangeWorkflowLoadSpan loadSpan)
		{
			// Through Load, this throws EntryNotFoundException when no row has this identifier; it
			// never returns null.
			this.ValidateIdentifier(identifier);

			this.ValidateLoadSpan(loadSpan, "loadSpan");

			ChangeWorkflow changeWorkflow = new ChangeWorkflow(identifier, loadSpan);

			return this.Load(changeWorkflow);
		}
		#endregion

		#region Fill
		/// <summary>
		///		Fills the change workflow with data from the database. 
		/// </summary>
		/// <param name="changeWorkflow">
		///		The ChangeWorkflow instance to fill.
		///	</param>
		internal virtual void Fill(ChangeWorkflowBase changeWorkflow)
		{
			// The row is loaded through a cast to ChangeWorkflow, so the instance passed here must
			// be a ChangeWorkflow.
			this.Load(changeWorkflow);
		}
		#endregion
		#region Insert
		/// <summary>
		///	Inserts a new changeWorkflow into the data store.
		/// </summary>
		/// <param name="changeWorkflow">
		///	The changeWorkflow to insert.
		/// </param>
		internal virtual void Insert(ChangeWorkflow changeWorkflow)
		{
			// This is the public entry point. A deadlock on the first attempt is retried once.
			this.Insert(changeWorkflow, true);
		}

		/// <summary>
		///	Inserts a new changeWorkflow into the data store.
		/// </summary>
		/// <param name="changeWorkflow">
		///	The changeWorkflow to insert.
		/// </param>
		/// <param name="reTryOnSqlException">
		///	Indicates that the insert should be retried if a connection error or deadlock is encountered.
		/// </param>
		private void Insert(ChangeWorkflow changeWorkflow, bool reTryOnSqlException)
		{
			this.ValidateEntity(changeWorkflow, "changeWorkflow", false);

			this.ValidateLoadSpan(changeWorkflow.LoadSpan, "changeWorkflow.LoadSpan");

			int identifier = 0;

			try
			{
				StringBuilder columnNameClause = new StringBuilder("INSERT INTO ");

				columnNameClause.Append(DataDefinitionsBase.Table);

				#region determine whether to include primary key in INSERT statement
				// When nothing is dirty, the row is created from column defaults ("INSERT INTO
				// CHANGE_WORKFLOWS DEFAULT VALUES"), because an empty column list is not valid
				// SQL.
				if (changeWorkflow.LoadSpan.IsDirty)
				{
					columnNameClause.Append(" (");

					StringBuilder valueClause = new StringBuilder(" VALUES (");
					if (changeWorkflow.LoadSpan.Workflow.State == LoadSpanState.Dirty)
					{
						// A null Workflow is stored as database NULL.
						if (changeWorkflow.Workflow == null)
						{
							this.DataAccessService.AddParameter("@Workflow", DataDefinitionsBase.WorkflowColumn, DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@Workflow", DataDefinitionsBase.WorkflowColumn, changeWorkflow.Workflow);
						}

						// Each column and each value is followed by a comma. The trailing one is
						// stripped below.
						columnNameClause.AppendFormat("[{0}]", DataDefinitionsBase.Workflow);
						columnNameClause.Append(",");
						valueClause.Append("@Workflow");
						valueClause.Append(",");
					}

				#endregion

					// Drop the trailing commas. Example result: "INSERT INTO CHANGE_WORKFLOWS
					// ([WORKFLOW]) VALUES (@Workflow) SET @identifier = SCOPE_IDENTITY()".
					columnNameClause.Remove(columnNameClause.Length -1 , 1);
					valueClause.Remove(valueClause.Length -1 , 1);
					valueClause.Append(")");

					columnNameClause.Append(")");

					columnNameClause.Append(valueClause.ToString());
				}
				else
				{
					columnNameClause.Append(" DEFAULT VALUES");
				}

				// This is a 4-byte int output parameter that receives the new row's identity.
				this.DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int, 4);

				// SCOPE_IDENTITY returns the identity generated in this batch's scope, so
				// identities created by triggers on other tables are not picked up.
				columnNameClause.Append(" SET @identifier = SCOPE_IDENTITY()");

				this.DataAccessService.Execute(CommandType.Text, columnNameClause.ToString());

				this.DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException)
				{
					// 1205 is the SQL Server error number for a deadlock victim. Any other
					// SqlException, or a deadlock on the second attempt, goes to the caller.
					if (ex.Number == 1205)
					{
					LoggingManagement.LoggingManager.Publish(
						string.Format(
							"A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", 
							Environment.NewLine,
							Exceptions.ExceptionManager.BuildMessage(ex)),
							LoggingManagement.LogEntryLevel.Warning);

						// The failed attempt's parameters are cleared first, because the retry
						// adds @Workflow and @identifier again.
						this.DataAccessService.ClearParameters();

						// Passing false limits this to a single retry.
						this.Insert(changeWorkflow, false);
						return;
					}
					else
					{
						throw;
					}
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// ensure that all resources used by the DataAccessService are freed.
				this.DataAccessService.ClearParameters();
			}

			// The entity receives its database identity only after the statement has run and the
			// parameters have been cleared.
			changeWorkflow.SetIdentifier(identifier);
		}
		#endregion
		#region Update
		/// <summary>
		///     Updates the supplied changeWorkflow in the data store, based on changeWorkflow.Id.
		/// </summary>
		/// <param name="changeWorkflow">
		///		The changeWorkflow to update.
		/// </param>
		internal virtual void Update(ChangeWorkflow changeWorkflow)
		{
			this.Update(changeWorkflow, true);
		}

		/// <summary>
		///     Updates the supplied changeWorkflow in the data store, based on changeWorkflow.Id.
		/// </summary>
		/// <param name="changeWorkflow">
		///		The changeWorkflow to update.
		/// </param>
		/// <param name="reTryOnSqlException">
		///	Indicates that the update should be retried if a connection error or deadlock is encountered.
		/// </param>
		private void Update(ChangeWorkflow changeWorkflow, bool reTryOnSqlException)
		{
			this.ValidateEntity(changeWorkflow, "changeWorkflow");

			this.ValidateLoadSpan(changeWorkflow.LoadSpan, "changeWorkflow.LoadSpan");

			// Nothing is sent to the database when no base column is dirty.
			if (!changeWorkflow.LoadSpan.IsBaseDirty)
			{
				// nothing to update
				return;
			}

			StringBuilder sql = new StringBuilder("UPDATE ");

			sql.AppendFormat("{0} SET ", DataDefinitionsBase.Table);

			try
			{
				// Only the Workflow column is written, and only when its load span marks it Dirty.
				if (changeWorkflow.LoadSpan.Workflow.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@Workflow", DataDefinitionsBase.WorkflowColumn, changeWorkflow.Workflow);

					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.Workflow, " = @Workflow,");
				}

				// Strip the comma after the last assignment. Example: "UPDATE CHANGE_WORKFLOWS SET
				// [WORKFLOW] = @Workflow WHERE ID = @identifier".
				sql.Remove(sql.Length - 1, 1);

				sql.Append(" WHERE ");
				sql.AppendFormat("{0} = @identifier", DataDefinitionsBase.Identifier);

				this.DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, changeWorkflow.Identifier);

				this.DataAccessService.Execute(CommandType.Text, sql.ToString());
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException)
				{
					// A deadlock (error 1205) is retried once, after clearing the parameters that
					// the retry adds again.
					if (ex.Number == 1205)
					{
					LoggingManagement.LoggingManager.Publish(
							string.Format(
							"A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", 
							Environment.NewLine,
							Exceptions.ExceptionManager.BuildMessage(ex)),
							LoggingManagement.LogEntryLevel.Warning);

						this.DataAccessService.ClearParameters();

						this.Update(changeWorkflow, false);
					}
					else
					{
						throw;
					}
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// ensure that all resources used by the DataAccessService are freed.
				this.DataAccessService.ClearParameters();
			}
		}
		#endregion

		#region Protected methods
		#region Load
		/// <summary>
		///		Reads data for the supplied ChangeWorkflow based on supplied
		///		Identifier.
		/// </summary>
		/// <param name="changeWorkflow">
		///     The ChangeWorkflow being loaded.
		/// </param>
		/// <returns>
		///     The loaded ChangeWorkflow.
		/// </returns>
		protected ChangeWorkflow Load(ChangeWorkflowBase changeWorkflow)
		{
			this.ValidateEntity(changeWorkflow, "changeWorkflow");

			EntityQuery entityQuery = new EntityQuery();
			// The column is qualified with the table name so that the condition stays unambiguous
			// if joins are present.
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			try
			{
				// The parameter stays bound for the whole load, including a deadlock retry inside
				// it, and is cleared only afterwards.
				this.DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, changeWorkflow.Identifier);

				return this.Load(changeWorkflow, entityQuery);
			}
			finally
			{
				// ensure that all resources used by the DataAccessService are freed.
				this.DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		///		Reads data for the supplied ChangeWorkflow based on supplied
		///		EntityQuery.  The EntityQuery should return a single row.
		///		If more than one row is returned, only the first row will be loaded.
		/// </summary>
		/// <param name="changeWorkflow">
		///     The ChangeWorkflow being loaded.
		/// </param>
		/// <param name="entityQuery">
		///     The EntityQuery containing the criteria for the items to retrieve.
		///     EntityQuery should return a single row.
		///		If more than one row is returned, only the first row will be loaded.  
		/// </param>
		/// <returns>
		///     The loaded ChangeWorkflow.
		/// </returns>
		protected ChangeWorkflow Load(ChangeWorkflowBase changeWorkflow, EntityQuery entityQuery)
		{
			return this.Load(changeWorkflow, entityQuery, true);
		}

		/// <summary>
		///		Reads data for the supplied ChangeWorkflow based on supplied
		///		EntityQuery.  The EntityQuery should return a single row.
		///		If more than one row is returned, only the first row will be loaded.
		/// </summary>
		/// <param name="changeWorkflow">
		///     The ChangeWorkflow being loaded.
		/// </param>
		/// <param name="entityQuery">
		///     The EntityQuery containing the criteria for the items to retrieve.
		///     EntityQuery should return a single row.
		///		If more than one row is returned, only the first row will be loaded.  
		/// </param>
		/// <param name="reTryOnSqlException">
		///	Indicates if the Load should be retried when a connection error or deadlock is encountered.
		/// </param>
		/// <returns>
		///     The loaded ChangeWorkflow.
		/// </returns>
		private ChangeWorkflow Load(ChangeWorkflowBase changeWorkflow, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			this.ValidateEntity(changeWorkflow, "changeWorkflow");

			IDataReader reader = null;

			try
			{
				reader = this.GetReader(changeWorkflow.LoadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					// Only the first row is loaded. Any further rows are ignored.
					return this.LoadFromReader((ChangeWorkflow)changeWorkflow, reader);
				}

				// An empty result throws, with the identifier attached to the exception. This is
				// not a SqlException, so it is never retried.
				EntryNotFoundException entryNotFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
				entryNotFoundException.AdditionalInformation.Add("Identifier", changeWorkflow.Identifier.ToString());
				throw entryNotFoundException;
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException)
				{
					if (ex.Number == 1205)
					{
					LoggingManagement.LoggingManager.Publish(
							string.Format(
							"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", 
							Environment.NewLine,
							Exceptions.ExceptionManager.BuildMessage(ex)),
							LoggingManagement.LogEntryLevel.Warning);

						// The reader from the failed attempt is closed before the query runs
						// again. Parameters are not cleared here, so the caller's @identifier is
						// still bound for the retry.
						if (reader != null)
						{
							reader.Close();
						}

						return this.Load(changeWorkflow, entityQuery, false);
					}
					else
					{
						throw;
					}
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
		///		Reads data for the ChangeWorkflow whose Identifier and LoadSpan matches the values
		///		supplied in the specified criteria.  The EntityQuery should return a single row.
		///		If more than one row is returned, only the first row will be loaded.
		/// </summary>
		/// <param name="loadSpan">
		///     Determines values to select from database.
		/// </param>
		/// <param name="entityQuery">
		///     The EntityQuery containing the criteria for the items to retrieve.
		///     EntityQuery should return a single row.
		///		If more than one row is returned, only the first row will be loaded.  
		/// </param>
		/// <returns>
		///     The loaded ChangeWorkflow, or null if no data is found.
		/// </returns>
		protected ChangeWorkflow Load(
			ChangeWorkflowLoadSpan loadSpan,
			EntityQuery entityQuery)
		{

			return this.Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		///		Reads data for the ChangeWorkflow whose Identifier and LoadSpan matches the values
		///		supplied in the specified criteria.  The EntityQuery should return a single row.
		///		If more than one row is returned, only the first row will be loaded.
		/// </summary>
		/// <param name="loadSpan">
		///     Determines values to select from database.
		/// </param>
		/// <param name="entityQuery">
		///     The EntityQuery containing the criteria for the items to retrieve.
		///     EntityQuery should return a single row.
		///		If more than one row is returned, only the first row will be loaded.  
		/// </param>
		/// <param name="reTryOnSqlException">
		///	Indicates if the Load should be retried when a connection error or deadlock is encountered.
		/// </param>
		/// <returns>
		///     The loaded ChangeWorkflow, or null if no data is found.
		/// </returns>
		private ChangeWorkflow Load(
			ChangeWorkflowLoadSpan loadSpan,
			EntityQuery entityQuery,
			bool reTryOnSqlException)
		{

			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			try
			{
				reader = this.GetReader(loadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					// The entity is built from the row's ID column, with 0 used if the value is
					// null.
					return this.LoadFromReader(new ChangeWorkflow(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan), reader);
				}

				// Unlike the entity-based overload, an empty result gives null instead of an
				// exception.
				return null;
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException)
				{
					if (ex.Number == 1205)
					{
					LoggingManagement.LoggingManager.Publish(
							string.Format(
							"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", 
							Environment.NewLine,
							Exceptions.ExceptionManager.BuildMessage(ex)),
							LoggingManagement.LogEntryLevel.Warning);

						if (reader != null)
						{
							reader.Close();
						}

						// This is a single retry with the same load span and query.
						return this.Load(loadSpan, entityQuery, false);
					}
					else
					{
						throw;
					}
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
		#region LoadCollection
		/// <summary>
		///     Gets a collection of items from the data store based on the supplied EntityQuery.
		/// </summary>
		/// <param name="loadSpan">
		///		Specifies the LoadSpan for data being loaded into the collection.
		/// </param>
		/// <param name="entityQuery">
		///     Specifies criteria for the query.
		/// </param>
		/// <returns>
		///     An ChangeWorkflowCollection that is loaded with all the items in the data store.
		/// </returns>
		protected virtual ChangeWorkflowCollection LoadCollection(
			ChangeWorkflowLoadSpan loadSpan,
			EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				// A query supplies its own SqlTimeout.
				return this.LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}

			// A null query loads every row with a command timeout of 30.
			return this.LoadCollection(loadSpan, entityQuery, 30); // Default Timeout
		}

		/// <summary>
		///     Gets a collection of items from the data store based on the supplied EntityQuery
		///		and Command Timeout.
		/// </summary>
		/// <param name="loadSpan">
		///		Specifies the LoadSpan for data being loaded into the collection.
		/// </param>
		/// <param name="entityQuery">
		///     Specifies criteria for the query.
		/// </param>
		/// <param name="commandTimeout">
		///     Specifies the Timeout for the queries
		/// </param>
		/// <returns>
		///     An ChangeWorkflowCollection that is loaded with all the items in the data store.
		/// </returns>
		protected virtual ChangeWorkflowCollection LoadCollection(
			ChangeWorkflowLoadSpan loadSpan,
			EntityQuery entityQuery,
			int commandTimeout)
		{

			return this.LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		///     Gets a collection of items from the data store based on the supplied EntityQuery
		///		and Command Timeout.
		/// </summary>
		/// <param name="loadSpan">
		///		Specifies the LoadSpan for data being loaded into the collection.
		/// </param>
		/// <param name="entityQuery">
		///     Specifies criteria for the query.
		/// </param>
		/// <param name="commandTimeout">
		///     Specifies the Timeout for the queries
		/// </param>
		/// <param name="reTryOnSqlException">
		///		Indicates that the load should be retried if a connection error or deadlock is encountered.
		/// </param>
		/// <returns>
		///     An ChangeWorkflowCollection that is loaded with all the items in the data store.
		/// </returns>
		private ChangeWorkflowCollection LoadCollection(
			ChangeWorkflowLoadSpan loadSpan,
			EntityQuery entityQuery,
			int commandTimeout,
			bool reTryOnSqlException)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			ChangeWorkflowCollection collection = new ChangeWorkflowCollection();

			try
			{
				reader = this.GetReader(loadSpan, entityQuery, commandTimeout);

				// An empty result returns an empty collection, never null.
				if (reader != null && reader.Read())
				{
					// IsLoading is true only while reader rows are being added. It is set only
					// when at least one row exists.
					collection.IsLoading = true;

					ChangeWorkflow item = null;

					do
					{
						item = new ChangeWorkflow(
						DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
						collection.Add(this.LoadFromReader(item, reader));
					}
					while (reader.Read());

					collection.IsLoading = false;
				}

				return collection;
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException)
				{
					if (ex.Number == 1205)
					{
					LoggingManagement.LoggingManager.Publish(
							string.Format(
							"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", 
							Environment.NewLine,
							Exceptions.ExceptionManager.BuildMessage(ex)),
							LoggingManagement.LogEntryLevel.Warning);

						if (reader != null)
						{
							reader.Close();
						}

						// The retry builds a new collection, so rows added before the deadlock are
						// discarded rather than duplicated.
						return this.LoadCollection(loadSpan, entityQuery, commandTimeout, false);
					}
					else
					{
						throw;
					}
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
		///     Gets the count of the items that match the specified criteria.
		/// </summary>
		/// <param name="entityQuery">
		///     An EntityQuery containing the criteria for a query.
		/// </param>
		/// <returns>
		///     An integer containing the count of all the items in the data store.
		/// </returns>
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				return this.GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			}

			// A null query counts every row with a timeout of 30.
			return this.GetCollectionCount(entityQuery, 30); // Default Timeout
		}

		/// <summary>
		///     Gets the count of the items that match the specified criteria.
		/// </summary>
		/// <param name="entityQuery">
		///     An EntityQuery containing the criteria for a query.
		/// </param>
		/// <param name="commandTimeout">
		///     Specifies the Timeout for the queries
		/// </param>
		/// <returns>
		///     An integer containing the count of all the items in the data store.
		/// </returns>
		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return this.GetCollectionCount(entityQuery, commandTimeout, true);
		}

		/// <summary>
		///     Gets the count of the items that match the specified criteria.
		/// </summary>
		/// <param name="entityQuery">
		///     An EntityQuery containing the criteria for a query.
		/// </param>
		/// <param name="commandTimeout">
		///     Specifies the Timeout for the queries
		/// </param>
		/// <param name="reTryOnSqlException">
		///		Indicates that the load should be retried if a connection error or deadlock is encountered.
		/// </param>
		/// <returns>
		///     An integer containing the count of all the items in the data store.
		/// </returns>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			// The count uses the same joins and WHERE clause as the select but no paging or
			// sorting, so it gives the total across all pages.
			StringBuilder sql = new StringBuilder();

			// Start with the count command
			sql.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			// Apply the joins
			if (entityQuery != null)
			{
				sql.Append(entityQuery.GetJoinStatement(null));

				// Apply the criteria
				sql.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			try
			{
				// COUNT returns an int in SQL Server, so the scalar is unboxed directly.
				return (int)this.DataAccessService.ExecuteScalar(CommandType.Text, sql.ToString(), commandTimeout);
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException)
				{
					if (ex.Number == 1205)
					{
					LoggingManagement.LoggingManager.Publish(
							string.Format(
							"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", 
							Environment.NewLine,
							Exceptions.ExceptionManager.BuildMessage(ex)),
							LoggingManagement.LogEntryLevel.Warning);

						// This is a single retry after a deadlock (error 1205). No parameters need
						// clearing here.
						return this.GetCollectionCount(entityQuery, commandTimeout, false);
					}
					else
					{
						throw;
					}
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
		/// Gets a reader for the items in the data store as an entity collection based on the supplied EntityQuery.
		/// </summary>
		/// <param name="loadSpan">
		///		Specifies the LoadSpan for the data being loaded.
		/// </param>
		/// <param name="entityQuery">
		///     Specifies criteria for the query.
		/// </param>
		/// <returns>
		///     A reader that is loaded with all the items in the data store.
		/// </returns>
		protected IDataReader GetReader(ChangeWorkflowLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// This always uses a timeout of 30. A query's SqlTimeout takes effect only through the
			// overload that takes commandTimeout.
			return this.GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Gets a reader for the items in the data store as an entity collection based on the supplied EntityQuery
		///		and Command Timeout.
		/// The returned IDataReader should be closed by the calling method.
		/// </summary>
		/// <param name="loadSpan">
		///		Specifies the LoadSpan for the data being loaded.
		/// </param>
		/// <param name="entityQuery">
		///     Specifies criteria for the query.
		/// </param>
		/// <param name="commandTimeout">
		///     Specifies the Timeout for the queries
		/// </param>
		/// <returns>
		///     A reader that is loaded with all the items in the data store.
		/// </returns>
		protected IDataReader GetReader(ChangeWorkflowLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			string sql = this.GetSelectStatement(loadSpan, entityQuery);

			// The caller owns the returned reader and must close it. Every loader here does so in
			// a finally block.
			DataAccessService.Execute(CommandType.Text, sql, out reader, commandTimeout);

			return reader;
		}
		#endregion

		#region LoadFromReader
		/// <summary>
		///     Loads an entity with data from a data reader.
		/// </summary>
		/// <param name="reader">
		///     The data reader that contains the loaded items.
		/// </param>
		/// <param name="changeWorkflow">
		///     The changeWorkflow object to load.
		/// </param>
		/// <returns>
		/// 	The loaded changeWorkflow.
		/// </returns>
		protected ChangeWorkflow LoadFromReader(
			ChangeWorkflow changeWorkflow, 
			System.Data.IDataReader reader)
		{
			this.ValidateEntity(changeWorkflow, "changeWorkflow");

			// When the load span does not ask for properties, the entity is returned holding only
			// its identifier.
			if (changeWorkflow.LoadSpan.LoadProperties)
			{
				changeWorkflow.SetLoadingStatus(true);

				// A Dirty Workflow keeps its unsaved value instead of being overwritten. This test
				// must match GetColumnsToSelect, which leaves the column out of the SELECT under
				// the same condition. Database NULL becomes an empty string.
				if (changeWorkflow.LoadSpan.Workflow.Load && changeWorkflow.LoadSpan.Workflow.State != LoadSpanState.Dirty)
				{
					changeWorkflow.Workflow = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Workflow, String.Empty);
				}

				changeWorkflow.SetLoadingStatus(false);
			}

			return changeWorkflow;
		}
		#endregion

		#region GetSelectStatement
		/// <summary>
		///     Returns the sql statement to retrieve the ChangeWorkflow(s) from the data store.
		/// </summary>
		/// <param name="loadSpan">
		///		Specifies the LoadSpan for data being loaded.
		/// </param>
		/// <param name="entityQuery">
		///     An EntityQuery containing the criteria for a query. 
		/// </param>
		/// <returns>
		///     A sql statement to retrieve the ChangeWorkflow(s) from the data store.
		/// </returns>
		protected string GetSelectStatement(ChangeWorkflowLoadSpan loadSpan, EntityQuery entityQuery)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder query = new StringBuilder("SELECT ");

			string columnsToSelect = this.GetColumnsToSelect(loadSpan);
			query.Append(columnsToSelect);

			// Handle paging by adding the ROW_NUMBER code after the select clause.
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// ROW_NUMBER requires an ORDER BY. Without a sort expression, rows are numbered by
				// ID.
				query.Append(", ROW_NUMBER() OVER(ORDER BY ");

				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					query.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					query.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
				}

				query.Append(") as RowNum");
			}

			// get our table name
			query.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			if (entityQuery != null)
			{
				// Add the joins.
				query.Append(entityQuery.GetJoinStatement(null));

				// Add the criteria.
				query.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			// Handle sorting if we are not paging (else the sorting is handled by the ROW_NUMBER function).
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				// When paging, ORDER BY is left out because SQL Server does not allow it in the
				// derived table built below. The sort goes into ROW_NUMBER instead.
				query.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			// Handle paging by wrapping the query that includes the ROW_NUMBER function in outer sql that applies the ROW_NUMBER function results.
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// The inner query is aliased with the table name, so the same column list, such as
				// "CHANGE_WORKFLOWS.ID", resolves against the derived table.
				query.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));

				// StartRowIndex is zero-based and RowNum is one-based. Example: StartRowIndex 20
				// and MaximumRows 10 give "RowNum BETWEEN 21 AND 30".
				query.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return query.ToString();
		}
		#endregion
		#region GetColumnsToSelect
		/// <summary>
		///     Returns the columns that should be selected for the specified load span.
		/// </summary>
		/// <returns>Sql column(s) to select.</returns>
		protected string GetColumnsToSelect(ChangeWorkflowLoadSpan loadSpan)
		{
			StringBuilder columnsToSelect = new StringBuilder();
			// ID is always selected because every loader reads the identifier from it.
			columnsToSelect.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			

			// Keep this test in step with LoadFromReader, which reads the Workflow column under
			// the same condition.
			if (loadSpan.Workflow.Load && loadSpan.Workflow.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Workflow);
			}

			return columnsToSelect.ToString();
		}
		#endregion
		#endregion

		#region DataDefinitions
		/// <summary>
		///		Defines the table, columns, and constraints used by the ChangeWorkflow Provider.
		/// </summary>
		internal class DataDefinitionsBase
		{
			/// <summary>
			///		Name of the CHANGE_WORKFLOWS table.
			/// </summary>
			public const string Table = "CHANGE_WORKFLOWS";

			/// <summary>
			///		Name of the Identifier column.
			/// </summary>
			public const string Identifier = "ID";

			/// <summary>
			///     ColumnInfo for the Identifier column.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int);

			/// <summary>
			///		Name of the Workflow column.
			/// </summary>
			public const string Workflow = "WORKFLOW";

			/// <summary>
			///     ColumnInfo for the Workflow column.
			/// </summary>
			public static readonly ColumnInfo WorkflowColumn = new ColumnInfo("WORKFLOW", ParameterType.NVarChar);

			/// <summary>
			///     Resolves the property reference in the value supplied in valueContainingPropertyName with the column name
			/// </summary>
			/// <param name="valueContainingPropertyName">The value that contains a reference to a property to resolve to a column name</param>
			/// <param name="tableAlias">The table alias that should be used if necessary</param>
			/// <returns>The modified value.</returns>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// Use the default table on the provider if tableAlias is not supplied.
				if (string.IsNullOrEmpty(tableAlias))
				{
					// Without an alias, the table name is used. Example: "Identifier DESC" becomes
					// "CHANGE_WORKFLOWS.ID DESC", and with alias "cw" it becomes "cw.ID DESC".
					tableAlias = Table;
				}

				string columnPrefix = tableAlias + ".";

				// Matching is case-sensitive and accepts the bare name or the name followed by a
				// space, as in a sort direction. Replace substitutes every occurrence of the name
				// in the value.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", columnPrefix + Identifier);
				}
				else if (valueContainingPropertyName.Equals("Workflow") || valueContainingPropertyName.StartsWith("Workflow "))
				{
					return valueContainingPropertyName.Replace("Workflow", columnPrefix + Workflow);
				}

				// Any other property name is rejected.
				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}
		}
		#endregion
	}
}
