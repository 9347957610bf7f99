namespace Fenvolia.cSupport.Providers.Generated
{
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
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Providers;

	#endregion

	/// <summary>
	/// Contains the base implementation for loading and persisting <see cref="CustomerWorkHistory"/> instances.
	/// </summary>
	internal abstract class CustomerWorkHistoryProviderBase : ProviderBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="CustomerWorkHistoryProviderBase"/> class.
		/// </summary>
		protected CustomerWorkHistoryProviderBase() {}

		#region Get

		/// <summary>
		/// Creates, loads and returns a <see cref="CustomerWorkHistory"/> based on the supplied Identifier.
		/// </summary>
		internal virtual CustomerWorkHistory Get(int identifier, CustomerWorkHistoryLoadSpan loadSpan)
		{
			//validate parameters
			this.ValidateIdentifier(identifier);
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			//create a new instance and return the loaded value
			CustomerWorkHistory newEntity = new CustomerWorkHistory(identifier, loadSpan);
			// Get never returns null; a missing row surfaces as EntryNotFoundException from Load.
			return this.Load((Fenvolia.cSupport.Entities.Generated.CustomerWorkHistoryBase)newEntity);
		}

		#endregion Get

		#region Fill

		/// <summary>
		/// Fills the a new instance of <see cref="CustomerWorkHistory"/> with all data contained in the data source pointing to by the Identifier property.
		/// </summary>
		/// <param name="customerWorkHistory">The customerWorkHistory.</param>
		internal virtual void Fill(Fenvolia.cSupport.Entities.Generated.CustomerWorkHistoryBase customerWorkHistory)
		{
			// Fill loads the supplied instance in place; the returned reference is the same object
			// and is not needed.
			this.Load(customerWorkHistory);
		}

		#endregion Fill

		#region Insert
		/// <summary>
		/// Inserts the supplied <see cref="CustomerWorkHistory"/> and sets the new unique ID.
		/// </summary>
		/// <param name="customerWorkHistory">The customerWorkHistory.</param>
		internal virtual void Insert(CustomerWorkHistory customerWorkHistory)
		{
			this.Insert(customerWorkHistory, true);
		}

		/// <summary>
		/// Inserts the supplied <see cref="CustomerWorkHistory"/> and sets the new unique ID.
		/// </summary>
		/// <param name="customerWorkHistory">The customerWorkHistory.</param>
		private void Insert(CustomerWorkHistory customerWorkHistory, bool reTryOnSqlException)
		{
			this.ValidateEntity(customerWorkHistory, "customerWorkHistory", false);
			this.ValidateLoadSpan(customerWorkHistory.LoadSpan, "customerWorkHistory.LoadSpan");

			int identifier = 0;
			try
			{
				StringBuilder query = new StringBuilder("INSERT INTO CUSTOMER_WORK_HISTORY");

				//check load span to see if we need to write any values into the db
				//if not, just rely on database to set default values
				if (customerWorkHistory.LoadSpan.IsDirty)
				{
					query.Append(" (");

					StringBuilder values = new StringBuilder(" VALUES (");

					//figure out which columns need to be inserted
					if (customerWorkHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
					{
						//check if value can be nullified or added as is
						if (customerWorkHistory.CreatedDate == DateTime.MinValue)
						{
							DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, customerWorkHistory.CreatedDate);
						}

						query.AppendFormat("[{0}],", "DT_CREATED");
						values.Append("@CreatedDate,");
					}
					if (customerWorkHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
					{
						//check if value can be nullified or added as is
						if (customerWorkHistory.Entry == null)
						{
							DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, customerWorkHistory.Entry);
						}

						query.AppendFormat("[{0}],", "ENTRY");
						values.Append("@Entry,");
					}
					if (customerWorkHistory.LoadSpan.IncidentNumber.State == LoadSpanState.Dirty)
					{
						//check if value can be nullified or added as is
						if (customerWorkHistory.IncidentNumber == null)
						{
							DataAccessService.AddParameter("@IncidentNumber", DataDefinitionsBase.IncidentNumberColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@IncidentNumber", DataDefinitionsBase.IncidentNumberColumn, customerWorkHistory.IncidentNumber);
						}

						query.AppendFormat("[{0}],", "INCIDENT_NUMBER");
						values.Append("@IncidentNumber,");
					}
					// A bool can never be null, so there is no NULL branch as the other columns
					// have.
					if (customerWorkHistory.LoadSpan.IsSystemCreated.State == LoadSpanState.Dirty)
					{
						//string containing data to insert is validated by load span
						DataAccessService.AddParameter("@IsSystemCreated", DataDefinitionsBase.IsSystemCreatedColumn, customerWorkHistory.IsSystemCreated);

						query.AppendFormat("[{0}],", "SYSTEM_CREATED");
						values.Append("@IsSystemCreated,");
					}
					if (customerWorkHistory.LoadSpan.Owner.State == LoadSpanState.Dirty)
					{
						//check if value can be nullified or added as is
						if (customerWorkHistory.Owner == null || customerWorkHistory.Owner.IsNew)
						{
							DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, customerWorkHistory.Owner.Identifier);
						}

						query.AppendFormat("[{0}],", "ID_OWNER");
						values.Append("@OwnerIdentifier,");
					}

					//remove trailing ',' from the query
					query.Remove(query.Length - 1, 1);
					//remove trailing ',' from the values
					values.Remove(values.Length - 1, 1);
					// Each dirty column adds exactly one trailing comma, so removing the last
					// character drops only the final separator.
					values.Append(")");

					query.Append(")");
					query.Append(values.ToString());
				}
				else
				{
					query.Append(" DEFAULT VALUES");
				}

				// The identity is fetched in the same batch with SCOPE_IDENTITY, so an identity
				// generated by a trigger or another session is not returned.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);

				//append check for new identity value
				query.Append(" SET @identifier = SCOPE_IDENTITY()");

				//execute the query
				DataAccessService.Execute(CommandType.Text, query.ToString());

				//get the new identifier for this instance from the output parameter
				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException sqlex)
			{
				// 1205 is the SQL Server deadlock-victim error. Any other SqlException, or a
				// second deadlock on the retry, is rethrown.
				if (reTryOnSqlException && sqlex.Number == 1205)
				{
					//SQL Database Error 1205 - Deadlock Victim
					LoggingManager.Publish(
						string.Format(
						"A SQL deadlock or connection error connection error occurred. " +
						"The insert statment will be executed one more time.{0}{1}", Environment.NewLine,
						ExceptionManager.BuildMessage(sqlex)), LogEntryLevel.Error);

					//deadlock occurred, clear parameters of failed query and re-try
					DataAccessService.ClearParameters();
					// Passing false limits this to a single retry. The retry sets the identifier
					// itself, so the return below skips SetIdentifier, which would otherwise
					// overwrite it with 0.
					this.Insert(customerWorkHistory, false);

					//the retry has already set the new identifier
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// DataAccessService keeps its parameters between calls, so they are cleared on
				// every path, including rethrow and retry, before the next statement adds its own.
				DataAccessService.ClearParameters();
			}

			customerWorkHistory.SetIdentifier(identifier);
		}
		#endregion Insert

		#region Update
		/// <summary>
		/// Updates the supplied <see cref="CustomerWorkHistory"/>.
		/// </summary>
		/// <param name="customerWorkHistory">The customerWorkHistory.</param>
		internal virtual void Update(CustomerWorkHistory customerWorkHistory)
		{
			this.Update(customerWorkHistory, true);
		}

		/// <summary>
		/// Updates the supplied <see cref="CustomerWorkHistory"/>.
		/// </summary>
		/// <param name="customerWorkHistory">The customerWorkHistory.</param>
		private void Update(CustomerWorkHistory customerWorkHistory, bool reTryOnSqlException)
		{
			this.ValidateEntity(customerWorkHistory, "customerWorkHistory");
			this.ValidateLoadSpan(customerWorkHistory.LoadSpan, "customerWorkHistory.LoadSpan");

			//don't do anything if no properties are dirty
			if (!((Fenvolia.cSupport.Entities.LoadSpans.Generated.CustomerWorkHistoryLoadSpanBase)customerWorkHistory.LoadSpan).IsBaseDirty)
			{ return; }

			StringBuilder query = new StringBuilder("UPDATE CUSTOMER_WORK_HISTORY SET ");
			try
			{
				//prepare query
				if (customerWorkHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
				{
					//check if value can be nullified or added as is
					if (customerWorkHistory.CreatedDate == DateTime.MinValue)
					{
						DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, customerWorkHistory.CreatedDate);
					}

					query.AppendFormat("[{0}]{1}", "DT_CREATED", " = @CreatedDate,");
				}
				if (customerWorkHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
				{
					//string containing data to insert is validated by load span
					DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, customerWorkHistory.Entry);

					query.AppendFormat("[{0}]{1}", "ENTRY", " = @Entry,");
				}
				if (customerWorkHistory.LoadSpan.IncidentNumber.State == LoadSpanState.Dirty)
				{
					//string containing data to insert is validated by load span
					DataAccessService.AddParameter("@IncidentNumber", DataDefinitionsBase.IncidentNumberColumn, customerWorkHistory.IncidentNumber);

					query.AppendFormat("[{0}]{1}", "INCIDENT_NUMBER", " = @IncidentNumber,");
				}
				if (customerWorkHistory.LoadSpan.IsSystemCreated.State == LoadSpanState.Dirty)
				{
					//string containing data to insert is validated by load span
					DataAccessService.AddParameter("@IsSystemCreated", DataDefinitionsBase.IsSystemCreatedColumn, customerWorkHistory.IsSystemCreated);

					query.AppendFormat("[{0}]{1}", "SYSTEM_CREATED", " = @IsSystemCreated,");
				}
				if (customerWorkHistory.LoadSpan.Owner.State == LoadSpanState.Dirty)
				{
					//check if value can be nullified or added as is
					if (customerWorkHistory.Owner.IsNew)
					{
						// A representative that has not been saved yet is stored as a NULL foreign
						// key, the same as in Insert.
						DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, customerWorkHistory.Owner.Identifier);
					}

					query.AppendFormat("[{0}]{1}", "ID_OWNER", " = @OwnerIdentifier,");
				}

				//update the query to remove trailing ','
				query.Remove(query.Length - 1, 1);

				//finish the query with a limitation in the WHERE clause
				query.Append(" WHERE ID = @identifier");

				//add parameters
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, customerWorkHistory.Identifier);

				//execute the query
				DataAccessService.Execute(CommandType.Text, query.ToString());
			}
			catch (SqlException sqlex)
			{
				if (reTryOnSqlException && sqlex.Number == 1205)
				{
					//SQL Database Error 1205 - Deadlock Victim
					LoggingManager.Publish(
						string.Format(
						"A SQL deadlock or connection error occurred. " +
						"The update statment will be executed one more time.{0}{1}", Environment.NewLine,
						ExceptionManager.BuildMessage(sqlex)), LogEntryLevel.Error);

					//deadlock occurred, clear parameters of failed query and re-try
					DataAccessService.ClearParameters();
					// This is the only retry, because it passes false. There is no identifier to
					// set afterwards, so no return is needed.
					this.Update(customerWorkHistory, false);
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
		#endregion Update

		#region Load
		/// <summary>
		/// Performs the necessary database interaction to load the CustomerWorkHistory
		/// instance based on the supplied Identifier.
		/// </summary>
		/// <param name="customerWorkHistory">The customerWorkHistory.</param>
		/// <exception cref="EntryNotFoundException{CustomerWorkHistory}">
		/// Thrown if the supplied <c>Identifier</c> could not be found in the database.
		/// </exception>
		protected CustomerWorkHistory Load(Fenvolia.cSupport.Entities.Generated.CustomerWorkHistoryBase customerWorkHistory)
		{
			this.ValidateEntity(customerWorkHistory, "customerWorkHistory");

			EntityQuery entityQuery = new EntityQuery();
			entityQuery.CustomWhereCondition = string.Format
				("{0}.{1} = @identifier", "CUSTOMER_WORK_HISTORY", "ID");

			try
			{
				// GetReader adds no parameters, so @identifier must be on DataAccessService before
				// the query that refers to it runs. The finally block removes it afterwards.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, customerWorkHistory.Identifier);

				return this.Load(customerWorkHistory, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Performs the necessary database interaction to load the CustomerWorkHistory
		/// instance based on the supplied EntityQuery.
		/// </summary>
		/// <param name="customerWorkHistory">The customerWorkHistory.</param>
		/// <param name="entityQuery">The entity query.</param>
		/// <exception cref="EntryNotFoundException{CustomerWorkHistory}">
		/// Thrown if the execution of the query result in an <c>SqlDataReader</c> with no records.
		/// </exception>
		protected CustomerWorkHistory Load(Fenvolia.cSupport.Entities.Generated.CustomerWorkHistoryBase customerWorkHistory, EntityQuery entityQuery)
		{
			return this.Load(customerWorkHistory, entityQuery, true);
		}

		/// <summary>
		/// Performs the necessary database interaction to load the CustomerWorkHistory
		/// instance based on the supplied EntityQuery.
		/// </summary>
		/// <param name="customerWorkHistory">The customerWorkHistory.</param>
		/// <param name="entityQuery">The entity query.</param>
		/// <exception cref="EntryNotFoundException{CustomerWorkHistory}">
		/// Thrown if the execution of the query result in an <c>SqlDataReader</c> with no records.
		/// </exception>
		private CustomerWorkHistory Load(Fenvolia.cSupport.Entities.Generated.CustomerWorkHistoryBase customerWorkHistory, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			this.ValidateEntity(customerWorkHistory, "customerWorkHistory");

			IDataReader reader = null;
			try
			{
				reader = this.GetReader(customerWorkHistory.LoadSpan, entityQuery);
				if (reader != null && reader.Read())
				{
					//delegate to object to load itself
					return this.LoadFromReader((CustomerWorkHistory)customerWorkHistory, reader);
				}
				else
				{
					// A null reader is treated the same as a reader with no rows.
					EntryNotFoundException ex = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					ex.AdditionalInformation.Add("Identifier", customerWorkHistory.Identifier.ToString());
					throw ex;
				}
			}
			catch (SqlException sqlex)
			{
				if (reTryOnSqlException && sqlex.Number == 1205)
				{
					//SQL Database Error 1205 - Deadlock Victim
					LoggingManager.Publish(
						string.Format(
						"A SQL deadlock or connection error occurred. " +
						"The select statment will be executed one more time.{0}{1}", Environment.NewLine,
						ExceptionManager.BuildMessage(sqlex)), LogEntryLevel.Error);

					//deadlock occurred, close the reader of failed query and re-try
					if (reader != null)
					{
						// The failed reader is closed before the retry opens a new one on the same
						// service.
						reader.Close();
					}

					// Parameters are not cleared before this retry, because the WHERE condition
					// still needs the @identifier that the calling Load added.
					return this.Load(customerWorkHistory, entityQuery, false);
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
		/// Performs the necessary database interaction to load the CustomerWorkHistory
		/// instance based on the supplied EntityQuery.
		/// </summary>
		protected CustomerWorkHistory Load(CustomerWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return this.Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Performs the necessary database interaction to load the CustomerWorkHistory
		/// instance based on the supplied EntityQuery.
		/// </summary>
		private CustomerWorkHistory Load(CustomerWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			try
			{
				reader = this.GetReader(loadSpan, entityQuery);
				if (reader != null && reader.Read())
				{
					CustomerWorkHistory entity = new CustomerWorkHistory(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);

					//delegate to object to load itself
					return this.LoadFromReader(entity, reader);
				}
				else
				{
					// Unlike the entity overload, a missing row yields null here instead of
					// EntryNotFoundException.
					return null;
				}
			}
			catch (SqlException sqlex)
			{
				if (reTryOnSqlException && sqlex.Number == 1205)
				{
					//SQL Database Error 1205 - Deadlock Victim
					LoggingManager.Publish(
						string.Format(
						"A SQL deadlock or connection error occurred. " +
						"The select statment will be executed one more time.{0}{1}", Environment.NewLine,
						ExceptionManager.BuildMessage(sqlex)), LogEntryLevel.Error);

					//deadlock occurred, close the reader of failed query and re-try
					if (reader != null)
					{
						reader.Close();
					}

					return this.Load(loadSpan, entityQuery, false);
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
		#endregion Load

		#region LoadCollection

		/// <summary>
		/// Performs the necessary database interaction to load a collection of
		/// CustomerWorkHistoryCollection instances based on the supplied EntityQuery.
		/// </summary>
		protected virtual CustomerWorkHistoryCollection LoadCollection(CustomerWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				return this.LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				// A null query selects every row with a default timeout of 30.
				return this.LoadCollection(loadSpan, entityQuery, 30);
			}
		}

		/// <summary>
		/// Performs the necessary database interaction to load a collection of
		/// CustomerWorkHistoryCollection instances based on the supplied EntityQuery.
		/// </summary>
		protected virtual CustomerWorkHistoryCollection LoadCollection(CustomerWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return this.LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Performs the necessary database interaction to load a collection of
		/// CustomerWorkHistoryCollection instances based on the supplied EntityQuery.
		/// </summary>
		private CustomerWorkHistoryCollection LoadCollection(CustomerWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			CustomerWorkHistoryCollection collection = new CustomerWorkHistoryCollection();
			try
			{
				reader = this.GetReader(loadSpan, entityQuery, commandTimeout);
				if (reader != null && reader.Read())
				{
					collection.IsLoading = true;

					CustomerWorkHistory instance = null;
					do
					{
						instance = new CustomerWorkHistory(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
						collection.Add(this.LoadFromReader(instance, reader));
					} while (reader.Read());

					collection.IsLoading = false;
				}

				// An empty result returns an empty collection, never null. IsLoading is only
				// switched on when at least one row exists.
				return collection;
			}
			catch (SqlException sqlex)
			{
				if (reTryOnSqlException && sqlex.Number == 1205)
				{
					//SQL Database Error 1205 - Deadlock Victim
					LoggingManager.Publish(
						string.Format(
						"A SQL deadlock or connection error occurred. " +
						"The select statment will be executed one more time.{0}{1}", Environment.NewLine,
						ExceptionManager.BuildMessage(sqlex)), LogEntryLevel.Error);

					//deadlock occurred, close the reader of failed query and re-try
					if (reader != null)
					{
						reader.Close();
					}

					// The retry builds a new collection, so rows read before the deadlock are
					// discarded and not duplicated.
					return this.LoadCollection(loadSpan, entityQuery, commandTimeout, false);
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

		#region GetCollectionCount
		/// <summary>
		/// Gets the number of CustomerWorkHistory instances associated with the supplied EntityQuery.
		/// </summary>
		/// <param name="entityQuery">The entity query.</param>
		/// <returns></returns>
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				// The query's own timeout is used only when a query is supplied.
				return this.GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				return this.GetCollectionCount(entityQuery, 30);
			}
		}

		/// <summary>
		/// Gets the number of CustomerWorkHistory instances associated with the supplied EntityQuery.
		/// </summary>
		/// <param name="entityQuery">The entity query.</param>
		/// <returns></returns>
		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return this.GetCollectionCount(entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Gets the number of CustomerWorkHistory instances associated with the supplied EntityQuery.
		/// </summary>
		/// <param name="entityQuery">The entity query.</param>
		/// <returns></returns>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			//prepare the query to return a row count
			StringBuilder countQuery = new StringBuilder();
			// The count uses the same joins and filter as GetSelectStatement, but no paging or
			// sort, so it gives the total number of rows across all pages.
			countQuery.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", "CUSTOMER_WORK_HISTORY", "ID");

			//append join and possible filter expressions to query
			if (entityQuery != null)
			{
				countQuery.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				countQuery.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			try
			{
				//execude the query and return the result as an int
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, countQuery.ToString(), commandTimeout);
			}
			catch (SqlException sqlex)
			{
				if (reTryOnSqlException && sqlex.Number == 1205)
				{
					//SQL Database Error 1205 - Deadlock Victim
					LoggingManager.Publish(
						string.Format(
						"A SQL deadlock or connection error occurred. " +
						"The select statment will be executed one more time.{0}{1}", Environment.NewLine,
						ExceptionManager.BuildMessage(sqlex)), LogEntryLevel.Error);

					// No parameters are cleared here, so any parameters the caller added for the
					// filter are still present for the retry.
					return this.GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}
		#endregion
		#endregion LoadCollection

		#region Misc Methods
		/// <summary>
		/// Gets an IDataReader containing the values from a Select query built from the suplied load span.
		/// </summary>
		protected IDataReader GetReader(CustomerWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// This overload always uses a timeout of 30 and does not read entityQuery.SqlTimeout.
			// That is the same default LoadCollection uses when no query is given.
			return this.GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Gets an IDataReader containing the values from a Select query built from the suplied load span.
		/// </summary>
		protected IDataReader GetReader(CustomerWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			//prepare the query we are going to use the values from
			string query = this.GetSelectStatement(loadSpan, entityQuery);

			IDataReader reader = null;
			// The caller owns the returned reader and must close it, as the Load methods do in
			// their finally blocks.
			DataAccessService.Execute(CommandType.Text, query, out reader, commandTimeout);

			return reader;
		}

		protected CustomerWorkHistory LoadFromReader(CustomerWorkHistory customerWorkHistory, IDataReader reader)
		{
			this.ValidateEntity(customerWorkHistory, "customerWorkHistory");

			// When the load span does not ask for properties, the entity is returned with only its
			// identifier set.
			if (customerWorkHistory.LoadSpan.LoadProperties)
			{
				customerWorkHistory.SetLoadingStatus(true);

				// Dirty properties are skipped so that in-memory changes are not overwritten by
				// database values. This condition must match GetColumnsToSelect, so that every
				// column read here was selected.
				if (customerWorkHistory.LoadSpan.CreatedDate.Load && customerWorkHistory.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
				{
					customerWorkHistory.CreatedDate = DataAccessHelper.GetValueFromReader(reader, "DT_CREATED", System.DateTime.MinValue);
				}
				if (customerWorkHistory.LoadSpan.Entry.Load && customerWorkHistory.LoadSpan.Entry.State != LoadSpanState.Dirty)
				{
					customerWorkHistory.Entry = DataAccessHelper.GetValueFromReader(reader, "ENTRY", string.Empty);
				}
				if (customerWorkHistory.LoadSpan.IncidentNumber.Load && customerWorkHistory.LoadSpan.IncidentNumber.State != LoadSpanState.Dirty)
				{
					customerWorkHistory.IncidentNumber = DataAccessHelper.GetValueFromReader(reader, "INCIDENT_NUMBER", string.Empty);
				}
				if (customerWorkHistory.LoadSpan.IsSystemCreated.Load && customerWorkHistory.LoadSpan.IsSystemCreated.State != LoadSpanState.Dirty)
				{
					customerWorkHistory.IsSystemCreated = DataAccessHelper.GetValueFromReader(reader, "SYSTEM_CREATED", false);
				}
				if (customerWorkHistory.LoadSpan.Owner.Load && customerWorkHistory.LoadSpan.Owner.State != LoadSpanState.Dirty)
				{
					//load the foreign key identifier of the owner for this instance
					int identifier = DataAccessHelper.GetValueFromReader(reader, "ID_OWNER", 0);
					// A NULL ID_OWNER reads as 0 and becomes an empty SupportRepresentative, never
					// null.
					if (identifier > 0)
					{
						//don't reload the instance if the foreign key has not changed
						if (identifier != customerWorkHistory.Owner.Identifier)
						{
							customerWorkHistory.Owner = new SupportRepresentative(identifier);
						}
					}
					else
					{
						customerWorkHistory.Owner = new SupportRepresentative();
					}
				}

				customerWorkHistory.SetLoadingStatus(false);
			}

			return customerWorkHistory;
		}

		#region GetSelectStatement

		/// <summary>
		/// Builds a select query.
		/// </summary>
		protected string GetSelectStatement(CustomerWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			//always select the primary key
			StringBuilder query = new StringBuilder("SELECT ");

			string columnsToSelect = this.GetColumnsToSelect(loadSpan);
			query.Append(columnsToSelect);

			//if paging was enabled add paging related column
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// Without a sort expression the rows are numbered by ID, so page boundaries stay
				// stable between calls.
				query.Append(", ROW_NUMBER() OVER(ORDER BY ");
				if (String.IsNullOrEmpty(entityQuery.SortExpression))
				{
					query.Append(string.Format("{0}.{1}", "CUSTOMER_WORK_HISTORY", "ID"));
				}
				else
				{
					query.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
				}
				query.Append(") as RowNum");
			}

			query.AppendFormat(" FROM {0} ", "CUSTOMER_WORK_HISTORY");

			//append join and possible filter expressions to query
			if (entityQuery != null)
			{
				query.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				query.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			//if sorting was enabled and paging is not enabled append the sort expression
			if (entityQuery != null && !String.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				// With paging the sort goes into ROW_NUMBER instead, because SQL Server rejects an
				// ORDER BY inside the derived table the paged query wraps this in.
				query.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			//if paging was enabled modify the string to retrieve a page
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				query.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
				// StartRowIndex is zero-based and ROW_NUMBER starts at 1, so StartRowIndex 20 with
				// MaximumRows 10 gives "RowNum BETWEEN 21 AND 30". The outer select reuses the
				// CUSTOMER_WORK_HISTORY-prefixed column list, which resolves because the derived
				// table is aliased with that same name, and it leaves RowNum out.
				query.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", "CUSTOMER_WORK_HISTORY", (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return query.ToString();
		}

		/// <summary>
		/// Gets the columns to select.
		/// </summary>
		protected string GetColumnsToSelect(CustomerWorkHistoryLoadSpan loadSpan)
		{
			//always select the primary key
			StringBuilder querySelectPart = new StringBuilder();
			// The table prefix keeps ID unambiguous once REPS is joined, since the join condition
			// refers to the representative's own ID column.
			querySelectPart.AppendFormat("{0}.{1}", "CUSTOMER_WORK_HISTORY", "ID");

			if (loadSpan.CreatedDate.Load && loadSpan.CreatedDate.State != LoadSpanState.Dirty)
			{
				querySelectPart.AppendFormat(", {0}.[{1}]", "CUSTOMER_WORK_HISTORY", "DT_CREATED");
			}
			if (loadSpan.Entry.Load && loadSpan.Entry.State != LoadSpanState.Dirty)
			{
				querySelectPart.AppendFormat(", {0}.[{1}]", "CUSTOMER_WORK_HISTORY", "ENTRY");
			}
			if (loadSpan.IncidentNumber.Load && loadSpan.IncidentNumber.State != LoadSpanState.Dirty)
			{
				querySelectPart.AppendFormat(", {0}.[{1}]", "CUSTOMER_WORK_HISTORY", "INCIDENT_NUMBER");
			}
			if (loadSpan.IsSystemCreated.Load && loadSpan.IsSystemCreated.State != LoadSpanState.Dirty)
			{
				querySelectPart.AppendFormat(", {0}.[{1}]", "CUSTOMER_WORK_HISTORY", "SYSTEM_CREATED");
			}
			if (loadSpan.Owner.Load && loadSpan.Owner.State != LoadSpanState.Dirty)
			{
				querySelectPart.AppendFormat(", {0}.[{1}]", "CUSTOMER_WORK_HISTORY", "ID_OWNER");
			}

			return querySelectPart.ToString();
		}
		#endregion GetSelectStatement
		#endregion Misc Methods

		#region DataDefinitionsBase Inner Class
		internal class DataDefinitionsBase
		{
			/// <summary>
			/// The queries above use literal column names instead of these constants, so a renamed
			/// column has to be changed in both places.
			/// </summary>
			public const string Table = "CUSTOMER_WORK_HISTORY";
			public const string Identifier = "ID";
			public readonly static ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);
			public const string CreatedDate = "DT_CREATED";
			public readonly static ColumnInfo CreatedDateColumn = new ColumnInfo("DT_CREATED", ParameterType.DateTime, 8);
			public const string Entry = "ENTRY";
			public readonly static ColumnInfo EntryColumn = new ColumnInfo("ENTRY", ParameterType.StringLong);
			public const string IncidentNumber = "INCIDENT_NUMBER";
			public readonly static ColumnInfo IncidentNumberColumn = new ColumnInfo("INCIDENT_NUMBER", ParameterType.String, 50);
			public const string IsSystemCreated = "SYSTEM_CREATED";
			public readonly static ColumnInfo IsSystemCreatedColumn = new ColumnInfo("SYSTEM_CREATED", ParameterType.Boolean);
			public const string OwnerIdentifier = "ID_OWNER";
			public readonly static ColumnInfo OwnerIdentifierColumn = new ColumnInfo("ID_OWNER", ParameterType.Int32);

			/// <summary>
			/// Resolves the name of the property in the supplied value to a database object.
			/// </summary>
			/// <returns></returns>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				if (string.IsNullOrEmpty(tableAlias))
				{
					// With no alias, columns are qualified with the table name, which matches the
					// FROM clause built in GetSelectStatement.
					tableAlias = DataDefinitionsBase.Table;
				}

				string prefix = tableAlias + ".";

				//check if this value contains any properties that might require a join
				if (valueContainingPropertyName.StartsWith("Owner."))
				{
					//trim
					valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", string.Empty);

					//invoke called object for the actual resolving
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "REPS", DataDefinitionsBase.OwnerIdentifier));
				}

				// A name matches only on its own or followed by a space, so "CreatedDate DESC"
				// becomes "CUSTOMER_WORK_HISTORY.DT_CREATED DESC" and the sort direction survives.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", prefix + DataDefinitionsBase.Identifier);
				}
				if (valueContainingPropertyName.Equals("CreatedDate") || valueContainingPropertyName.StartsWith("CreatedDate "))
				{
					return valueContainingPropertyName.Replace("CreatedDate", prefix + DataDefinitionsBase.CreatedDate);
				}
				if (valueContainingPropertyName.Equals("Entry") || valueContainingPropertyName.StartsWith("Entry "))
				{
					return valueContainingPropertyName.Replace("Entry", prefix + DataDefinitionsBase.Entry);
				}
				if (valueContainingPropertyName.Equals("IncidentNumber") || valueContainingPropertyName.StartsWith("IncidentNumber "))
				{
					return valueContainingPropertyName.Replace("IncidentNumber", prefix + DataDefinitionsBase.IncidentNumber);
				}
				if (valueContainingPropertyName.Equals("IsSystemCreated") || valueContainingPropertyName.StartsWith("IsSystemCreated "))
				{
					return valueContainingPropertyName.Replace("IsSystemCreated", prefix + DataDefinitionsBase.IsSystemCreated);
				}

				// Any name outside this list, including a bare "Owner", throws here instead of
				// reaching the SQL text.
				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}

			/// <summary>
			/// Checks if the supplied value contains references to properties on other entities that needs to be joined when querying.
			/// </summary>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = DataDefinitionsBase.Table;
				}

				//check if this value contains any properties that might require a join
				if (valueContainingPropertyName.StartsWith("Owner."))
				{
					//add the join unless it is already present
					string joinTableAlias = string.Format("{0}__{1}", "REPS", DataDefinitionsBase.OwnerIdentifier);
					// Joins are matched by alias text, so filtering and sorting on several Owner
					// properties adds the REPS join once instead of declaring the same alias
					// twice.
					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
					{
						// This produces " LEFT OUTER JOIN REPS AS REPS__ID_OWNER ON
						// CUSTOMER_WORK_HISTORY.ID_OWNER = REPS__ID_OWNER.ID". The
						// representative's own joins then chain from REPS__ID_OWNER.
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", (innerJoin ? "INNER" : "LEFT OUTER"), "REPS", joinTableAlias, tableAlias, DataDefinitionsBase.OwnerIdentifier, DataDefinitionsBase.Identifier));
					}

					//trim
					valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", string.Empty);

					//invoke called object for the actual trimming
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
			}
		}
		#endregion DataDefinitionsBase Inner Class
	}
}
