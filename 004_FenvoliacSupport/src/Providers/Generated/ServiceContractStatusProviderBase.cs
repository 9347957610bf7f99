/*
 * Reads and writes rows of the SERVICE_CONTRACT_STATUSES table for ServiceContractStatus entities
 * by building SQL text and passing it, with named parameters, to DataAccessService. Each entity's
 * load span drives the SQL. Its dirty flags pick the columns that Insert and Update write, and its
 * Load and State flags pick the columns that GetColumnsToSelect reads and LoadFromReader assigns,
 * so those two methods must test the same conditions. Parameters live on the shared
 * DataAccessService, so each operation adds its parameters, runs its command and clears them in a
 * finally block. Each database call here retries once after logging a warning when SQL Server
 * reports error 1205, and rethrows any other SqlException.
 */
namespace Fenvolia.cSupport.Providers.Generated
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Text;
	using Fenvolia.Exceptions;
	using Fenvolia.Data.Access;
	using Fenvolia.LoggingManagement;
	using Fenvolia;

	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.Generated;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Entities.LoadSpans.Generated;

	/// <summary>
	/// ServiceContractStatusProviderBase abstract class.
	/// </summary>
	internal abstract class ServiceContractStatusProviderBase : ProviderBase
	{
		#region Constructors
		#endregion

		#region Static Methods
		#endregion

		#region Standard Entity Operation Methods
		/// <summary>
		/// Builds an entity that holds only the identifier and load span, then lets Load fill it.
		/// Load throws EntryNotFoundException rather than returning null when no row matches.
		/// </summary>
		internal virtual ServiceContractStatus Get(
			Int32 identifier,
			ServiceContractStatusLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			ServiceContractStatus serviceContractStatus =
				new ServiceContractStatus(
				identifier,
				loadSpan);

			return Load(serviceContractStatus);
		}

		/// <summary>
		/// Refreshes an existing entity in place with the same identifier lookup as Get.
		/// LoadFromReader returns the same object it was given, so the result is dropped.
		/// </summary>
		internal virtual void Fill(ServiceContractStatusBase serviceContractStatus)
		{
			Load(serviceContractStatus);
		}

		/// <summary>
		/// Entry point that allows one retry on SQL error 1205 through the private overload.
		/// </summary>
		internal virtual void Insert(ServiceContractStatus serviceContractStatus)
		{
			Insert(serviceContractStatus, true);
		}

		private void Insert(ServiceContractStatus serviceContractStatus, bool reTryOnSqlException)
		{
			ValidateEntity(serviceContractStatus, "serviceContractStatus", false);
			ValidateLoadSpan(serviceContractStatus.LoadSpan, "serviceContractStatus.LoadSpan");

			int identifierToReturn = 0;

			try
			{
				StringBuilder insertStatement =
					new StringBuilder("INSERT INTO " + DataDefinitionsBase.Table);

				// When the span is not dirty, the row is inserted with every column at its
				// database default.
				if (serviceContractStatus.LoadSpan.IsDirty)
				{
					insertStatement.Append(" (");
					StringBuilder insertValuesStatement = new StringBuilder(" VALUES (");

					// Each dirty column adds a parameter, a bracketed column name and a matching
					// placeholder. Both lists grow in the same order, so the nth column lines up
					// with the nth value.
					if (serviceContractStatus.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, serviceContractStatus.PendingDeletion);
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.PendingDeletion);
						insertValuesStatement.Append("@PendingDeletion,");
					}

					if (serviceContractStatus.LoadSpan.Label.State == LoadSpanState.Dirty)
					{
						// A null label is sent as DBNull so the column is written as NULL.
						if (serviceContractStatus.Label == null)
							DataAccessService.AddParameter("@Label", DataDefinitionsBase.LabelColumn, System.DBNull.Value);
						else
							DataAccessService.AddParameter("@Label", DataDefinitionsBase.LabelColumn, serviceContractStatus.Label);
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.Label);
						insertValuesStatement.Append("@Label,");
					}

					if (serviceContractStatus.LoadSpan.Position.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@Position", DataDefinitionsBase.PositionColumn, serviceContractStatus.Position);
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.Position);
						insertValuesStatement.Append("@Position,");
					}

					if (serviceContractStatus.LoadSpan.EudLabel.State == LoadSpanState.Dirty)
					{
						if (serviceContractStatus.EudLabel == null)
							DataAccessService.AddParameter("@EudLabel", DataDefinitionsBase.EudLabelColumn, System.DBNull.Value);
						else
							DataAccessService.AddParameter("@EudLabel", DataDefinitionsBase.EudLabelColumn, serviceContractStatus.EudLabel);
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.EudLabel);
						insertValuesStatement.Append("@EudLabel,");
					}

					if (serviceContractStatus.LoadSpan.Type.State == LoadSpanState.Dirty)
					{
						// The enum is stored as its integer value, which matches the Int32
						// TypeColumn.
						DataAccessService.AddParameter("@Type", DataDefinitionsBase.TypeColumn, (int)serviceContractStatus.Type);
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.Type);
						insertValuesStatement.Append("@Type,");
					}

					// Each column name and each placeholder was written with a trailing comma, so
					// the last comma is removed before both lists are closed.
					insertStatement.Remove(insertStatement.Length - 1, 1);
					insertValuesStatement.Remove(insertValuesStatement.Length - 1, 1);
					insertValuesStatement.Append(")");
					insertStatement.Append(")");
					insertStatement.Append(insertValuesStatement.ToString());
				}
				else
					insertStatement.Append(" DEFAULT VALUES");

				// SCOPE_IDENTITY returns the identity generated in the same scope. The output
				// parameter carries that value back after Execute.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				insertStatement.Append(" SET @identifier = SCOPE_IDENTITY()");

				DataAccessService.Execute(
					CommandType.Text,
					insertStatement.ToString());

				// Must be read here, before the finally block clears the parameters.
				DataAccessService.GetParameterValue("@identifier", out identifierToReturn);
			}
			catch (System.Data.SqlClient.SqlException sqlException)
			{
				// Only error 1205 is retried, and only while retries are still allowed. The retry
				// passes false, so there are at most two attempts.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					// 1205 is deadlock, happens sometimes when making database calls with a web service
					// 1205 is also possble communication error in SQL Azure
					LoggingManager.Publish(
						string.Format(
							"A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}",
							Environment.NewLine,
							Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)),
						Fenvolia.LoggingManagement.LogEntryLevel.Warning);

					// clear parameter otherwise it will have old values
					DataAccessService.ClearParameters();

					// Returns at once because the nested call has already stored the identifier.
					// Falling through would overwrite it with the zero still held in
					// identifierToReturn.
					this.Insert(serviceContractStatus, false);	// don't retry again
					return;
				}
				else
					throw; // re-throw
			}
			finally
			{
				DataAccessService.ClearParameters();
			}

			// Reached only when the command succeeded on this call.
			serviceContractStatus.SetIdentifier(identifierToReturn);
		}

		/// <summary>
		/// Entry point that allows one retry on SQL error 1205 through the private overload.
		/// </summary>
		internal virtual void Update(ServiceContractStatus serviceContractStatus)
		{
			Update(serviceContractStatus, true);
		}

		/// <summary>
		/// Sets only the dirty columns on the row with the entity's identifier. It returns without
		/// touching the database when the load span reports no dirty base properties.
		/// </summary>
		private void Update(ServiceContractStatus serviceContractStatus, bool reTryOnSqlException)
		{
			ValidateEntity(serviceContractStatus, "serviceContractStatus");
			ValidateLoadSpan(serviceContractStatus.LoadSpan, "serviceContractStatus.LoadSpan");

			// update the entity only if it's dirty
			if (!((ServiceContractStatusLoadSpanBase)serviceContractStatus.LoadSpan).IsBaseDirty)
				return;

			// Example: with only Position dirty the command becomes "UPDATE
			// SERVICE_CONTRACT_STATUSES SET [POSITION] = @Position WHERE ID = @identifier".
			StringBuilder updateStatement = new StringBuilder("UPDATE " + DataDefinitionsBase.Table + " SET ");

			try
			{
				if (serviceContractStatus.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, serviceContractStatus.PendingDeletion);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.PendingDeletion, " = @PendingDeletion,");
				}

				if (serviceContractStatus.LoadSpan.Label.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Label", DataDefinitionsBase.LabelColumn, serviceContractStatus.Label);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Label, " = @Label,");
				}

				if (serviceContractStatus.LoadSpan.Position.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Position", DataDefinitionsBase.PositionColumn, serviceContractStatus.Position);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Position, " = @Position,");
				}

				if (serviceContractStatus.LoadSpan.EudLabel.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@EudLabel", DataDefinitionsBase.EudLabelColumn, serviceContractStatus.EudLabel);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.EudLabel, " = @EudLabel,");
				}

				if (serviceContractStatus.LoadSpan.Type.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Type", DataDefinitionsBase.TypeColumn, (int)serviceContractStatus.Type);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Type, " = @Type,");
				}

				// Drops the comma left after the last SET assignment.
				updateStatement.Remove(updateStatement.Length - 1, 1);
				updateStatement.Append(" WHERE " + DataDefinitionsBase.Identifier + " = @identifier");

				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, serviceContractStatus.Identifier);

				DataAccessService.Execute(CommandType.Text, updateStatement.ToString());
			}
			catch (System.Data.SqlClient.SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					// 1205 is deadlock, happens sometimes when making database calls with a web service
					// 1205 is also possble communication error in SQL Azure
					LoggingManager.Publish(
						string.Format(
							"A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}",
							Environment.NewLine,
							Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)),
						Fenvolia.LoggingManagement.LogEntryLevel.Warning);

					// clear parameter otherwise it will have old values
					DataAccessService.ClearParameters();

					// The nested attempt adds its own parameters. Nothing follows the try block,
					// so no early return is needed.
					this.Update(serviceContractStatus, false);	// don't retry again
				}
				else
					throw; // re-throw
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
		#endregion

		#region Entity Load Methods
		/// <summary>
		/// Looks up a row by the entity's identifier. The parameter is added before the inner Load
		/// builds and runs its select, and it is cleared afterwards whether the load succeeds or
		/// throws.
		/// </summary>
		protected ServiceContractStatus Load(ServiceContractStatusBase serviceContractStatus)
		{
			ValidateEntity(serviceContractStatus, "serviceContractStatus");

			EntityQuery query = new EntityQuery();
			// Example: this produces "SERVICE_CONTRACT_STATUSES.ID = @identifier".
			query.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, serviceContractStatus.Identifier);

				return Load(serviceContractStatus, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		protected ServiceContractStatus Load(ServiceContractStatusBase serviceContractStatus, EntityQuery entityQuery)
		{
			return Load(serviceContractStatus, entityQuery, true);
		}

		/// <summary>
		/// Fills the given entity from the first row the query returns and ignores any further
		/// rows. When no row comes back it throws EntryNotFoundException, recording the identifier
		/// in AdditionalInformation.
		/// </summary>
		private ServiceContractStatus Load(ServiceContractStatusBase serviceContractStatus, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(serviceContractStatus, "serviceContractStatus");

			IDataReader reader = null;

			try
			{
				reader = GetReader(serviceContractStatus.LoadSpan, entityQuery);

				// The cast requires the passed entity to be a ServiceContractStatus. Any other
				// ServiceContractStatusBase subtype throws InvalidCastException here.
				if (reader != null && reader.Read())
					return LoadFromReader((ServiceContractStatus)serviceContractStatus, reader);

				EntryNotFoundException ex = new EntryNotFoundException("No entry was found for the supplied Identifier.");
				ex.AdditionalInformation.Add("Identifier", serviceContractStatus.Identifier.ToString());

				throw ex;
			}
			catch (System.Data.SqlClient.SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					// 1205 is deadlock, happens sometimes when making database calls with a web service
					// 1205 is also possble communication error in SQL Azure
					LoggingManager.Publish(
						string.Format(
							"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
							Environment.NewLine,
							Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)),
						Fenvolia.LoggingManagement.LogEntryLevel.Warning);

					// Closes the first reader before the retry opens a new one.
					if (reader != null)
						reader.Close();

					return Load(serviceContractStatus, entityQuery, false);	// don't retry again
				}
				else
					throw; // re-throw
			}
			finally
			{
				if (reader != null)
					reader.Close();
			}
		}

		protected ServiceContractStatus Load(ServiceContractStatusLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Unlike the entity overload, this builds a new entity from the first row's identifier and
		/// returns null when the query yields no row.
		/// </summary>
		private ServiceContractStatus Load(ServiceContractStatusLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			try
			{
				reader = GetReader(loadSpan, entityQuery);

				// 0 is the fallback passed to GetValueFromReader for the identifier column.
				if (reader != null && reader.Read())
					return LoadFromReader(new ServiceContractStatus(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan), reader);
				else
					return null;
			}
			catch (System.Data.SqlClient.SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					// 1205 is deadlock, happens sometimes when making database calls with a web service
					// 1205 is also possble communication error in SQL Azure
					LoggingManager.Publish(
						string.Format(
							"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
							Environment.NewLine,
							Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)),
						Fenvolia.LoggingManagement.LogEntryLevel.Warning);

					if (reader != null)
						reader.Close();

					return Load(loadSpan, entityQuery, false);	// don't retry again
				}
				else
					throw; // re-throw
			}
			finally
			{
				if (reader != null)
					reader.Close();
			}
		}

		/// <summary>
		/// Uses the query's SqlTimeout, or 30 when no query is given.
		/// </summary>
		protected virtual ServiceContractStatusCollection LoadCollection(ServiceContractStatusLoadSpan loadSpan, EntityQuery entityQuery)
		{
			if (entityQuery != null)
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			else
				return LoadCollection(loadSpan, entityQuery, 30);
		}

		protected virtual ServiceContractStatusCollection LoadCollection(ServiceContractStatusLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Reads every row into a new collection. An empty result gives an empty collection, not
		/// null.
		/// </summary>
		private ServiceContractStatusCollection LoadCollection(ServiceContractStatusLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			ServiceContractStatusCollection serviceContractStatusCollection = new ServiceContractStatusCollection();

			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);

				if (reader != null && reader.Read())
				{
					// IsLoading is set to true while rows are added and reset once the reader is
					// exhausted.
					serviceContractStatusCollection.IsLoading = true;
					ServiceContractStatus serviceContractStatus;
					// Uses do-while because the Read call above has already moved onto the first
					// row.
					do
					{
						serviceContractStatus =
							new ServiceContractStatus(
							DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0),
							loadSpan);

						serviceContractStatusCollection.Add(LoadFromReader(serviceContractStatus, reader));
					}
					while (reader.Read());
					serviceContractStatusCollection.IsLoading = false;
				}
				return serviceContractStatusCollection;
			}
			catch (System.Data.SqlClient.SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					// 1205 is deadlock, happens sometimes when making database calls with a web service
					// 1205 is also possble communication error in SQL Azure
					LoggingManager.Publish(
						string.Format(
							"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
							Environment.NewLine,
							Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)),
						Fenvolia.LoggingManagement.LogEntryLevel.Warning);

					if (reader != null)
						reader.Close();

					return LoadCollection(loadSpan, entityQuery, commandTimeout, false);	// don't retry again
				}
				else
					throw; // re-throw
			}
			finally
			{
				if (reader != null)
					reader.Close();
			}
		}
		#endregion

		#region Entity Count Methods
		/// <summary>
		/// Counts the rows that match the query. When includePendingDeletion is false, rows whose
		/// pending-deletion column equals 1 are left out.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion)
		{
			if (entityQuery != null)
				return GetCollectionCount(entityQuery, includePendingDeletion, entityQuery.SqlTimeout);
			else
				return GetCollectionCount(entityQuery, includePendingDeletion, 30);
		}

		internal int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, true);
		}

		private int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder statement = new StringBuilder();

			// Example: "SELECT COUNT(SERVICE_CONTRACT_STATUSES.ID) FROM
			// SERVICE_CONTRACT_STATUSES".
			statement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (!includePendingDeletion)
			{
				// With a query, the filter is appended to that query object's
				// CustomWhereCondition, joined with AND when a condition already exists, so it
				// stays on the object after this call. Without a query, a WHERE clause is written
				// into the statement directly.
				if (entityQuery != null)
					entityQuery.CustomWhereCondition += string.Format("{0}{1}.{2} != 1 ", string.IsNullOrEmpty(entityQuery.CustomWhereCondition) ? " " : " AND ", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
				else
					statement.AppendFormat(" WHERE {0}.{1} != 1 ", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
			}

			if (entityQuery != null)
			{
				// Joins are appended before the where clause. ResolvePropertyName maps property
				// names in the clause to qualified columns.
				statement.Append(entityQuery.GetJoinStatement(null)); // we are not able to pass the provider ref for now

				statement.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			try
			{
				// The scalar result is cast directly to int.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, statement.ToString(), commandTimeout);
			}
			catch (System.Data.SqlClient.SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					// 1205 is deadlock, happens sometimes when making database calls with a web service
					LoggingManager.Publish(
						string.Format(
							"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
							Environment.NewLine,
							Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)),
						Fenvolia.LoggingManagement.LogEntryLevel.Warning);

					// This method adds no parameters, so unlike the other retries there is nothing
					// to clear before the second attempt.
					return GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, false);	// don't retry again
				}
				else
					throw; // re-throw
			}
		}
		#endregion

		#region SqlDataReader Methods
		/// <summary>
		/// Uses ProviderBase.DefaultCommandTimeout.
		/// </summary>
		protected IDataReader GetReader(ServiceContractStatusLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return GetReader(loadSpan, entityQuery, ProviderBase.DefaultCommandTimeout);
		}

		/// <summary>
		/// Builds the select for the span and query and runs it. The caller receives the open
		/// reader and closes it, as every caller here does in a finally block.
		/// </summary>
		protected IDataReader GetReader(ServiceContractStatusLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			string selectStatement = GetSelectStatement(loadSpan, entityQuery);

			DataAccessService.Execute(
				CommandType.Text,
				selectStatement,
				out reader,
				commandTimeout);

			return reader;
		}
		#endregion

		#region Entity Load From SqlDataReader Methods
		/// <summary>
		/// Copies columns from the reader's current row into the entity. A property is skipped when
		/// its span does not load it or when it is dirty, which keeps unsaved changes and matches
		/// the columns GetColumnsToSelect requested.
		/// </summary>
		protected ServiceContractStatus LoadFromReader(
			ServiceContractStatus serviceContractStatus,
			IDataReader reader)
		{
			ValidateEntity(serviceContractStatus, "serviceContractStatus");

			// When the span loads no properties, the entity is returned with only its identifier.
			if (serviceContractStatus.LoadSpan.LoadProperties)
			{
				// SetLoadingStatus(true) and SetLoadingStatus(false) bracket the property
				// assignments below.
				serviceContractStatus.SetLoadingStatus(true);

				if (serviceContractStatus.LoadSpan.PendingDeletion.Load
					&& serviceContractStatus.LoadSpan.PendingDeletion.State != LoadSpanState.Dirty)
				{
					serviceContractStatus.PendingDeletion = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.PendingDeletion, false);
				}
				if (serviceContractStatus.LoadSpan.Label.Load
					&& serviceContractStatus.LoadSpan.Label.State != LoadSpanState.Dirty)
				{
					// string.Empty here, and the third argument in the other calls, is the
					// fallback passed to GetValueFromReader.
					serviceContractStatus.Label = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Label, string.Empty);
				}
				if (serviceContractStatus.LoadSpan.Position.Load
					&& serviceContractStatus.LoadSpan.Position.State != LoadSpanState.Dirty)
				{
					serviceContractStatus.Position = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Position, 0);
				}
				if (serviceContractStatus.LoadSpan.EudLabel.Load
					&& serviceContractStatus.LoadSpan.EudLabel.State != LoadSpanState.Dirty)
				{
					serviceContractStatus.EudLabel = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.EudLabel, string.Empty);
				}
				if (serviceContractStatus.LoadSpan.Type.Load
					&& serviceContractStatus.LoadSpan.Type.State != LoadSpanState.Dirty)
				{
					// Read as an integer and cast to the enum, the reverse of how Insert and
					// Update store it.
					serviceContractStatus.Type = (ServiceContractStatusTypes)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Type, 0);
				}
				serviceContractStatus.SetLoadingStatus(false);
			}

			return serviceContractStatus;
		}
		#endregion

		#region Statement Helper Methods
		/// <summary>
		/// Without paging, builds columns, FROM, joins, the where clause and an optional ORDER BY.
		/// With paging, the inner query gains a ROW_NUMBER column and is wrapped in an outer select
		/// that keeps one page, ordered by that number.
		/// </summary>
		protected string GetSelectStatement(ServiceContractStatusLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder selectStatement = new StringBuilder("SELECT ");
			string columnsToSelect = GetColumnsToSelect(loadSpan);
			selectStatement.Append(columnsToSelect);

			// add the ROW_NUMBER() function to the statement if query has paging enabled, we need this to fetch a page
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// The row number follows the query's sort expression, or the identifier when none
				// is given, so pages are cut in a defined order.
				selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");

				// add ORDER BY expression to ROW_NUMBER() function
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
					selectStatement.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				else
					selectStatement.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));

				selectStatement.Append(") as RowNum");
			}

			// complete the FROM portion of the command
			selectStatement.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			// Add the Joins and Where clauses
			if (entityQuery != null)
			{
				selectStatement.Append(entityQuery.GetJoinStatement(null)); // we are not able to pass the provider ref for now

				selectStatement.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			// we already made the order by as we need it for the OVER argument of ROW_NUMBER()
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
				selectStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));

			// This script is based on assumption: Row count starts from 1 not 0
			// It makes a CTE with ADO.NET {fill columns} + ROW_NUMBER() function, then it selects the required rows only {where} row number is between {from} and {to}
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// Prepends the outer select with the same column list, so the RowNum column is not
				// returned to the reader.
				selectStatement.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));

				// The derived table is aliased with the table name so the table-qualified outer
				// column names still resolve. StartRowIndex is zero-based while RowNum starts at
				// 1. Example: StartRowIndex 20 and MaximumRows 10 give BETWEEN 21 AND 30.
				selectStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return selectStatement.ToString();
		}

		/// <summary>
		/// The identifier is always selected first because every load builds its entity from it.
		/// Each other column uses the same test as LoadFromReader: the span loads it and it is not
		/// dirty.
		/// </summary>
		protected string GetColumnsToSelect(ServiceContractStatusLoadSpan loadSpan)
		{
			StringBuilder selectClause = new StringBuilder();

			selectClause.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (loadSpan.PendingDeletion.Load
				&& loadSpan.PendingDeletion.State != LoadSpanState.Dirty)
			{
				selectClause.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
			}
			if (loadSpan.Label.Load
				&& loadSpan.Label.State != LoadSpanState.Dirty)
			{
				selectClause.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Label);
			}
			if (loadSpan.Position.Load
				&& loadSpan.Position.State != LoadSpanState.Dirty)
			{
				selectClause.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Position);
			}
			if (loadSpan.EudLabel.Load
				&& loadSpan.EudLabel.State != LoadSpanState.Dirty)
			{
				selectClause.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.EudLabel);
			}
			if (loadSpan.Type.Load
				&& loadSpan.Type.State != LoadSpanState.Dirty)
			{
				selectClause.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Type);
			}

			return selectClause.ToString();
		}

		/// <summary>
		/// This method will get an epmty instance of the ServiceContractStatus loaded with the passed primary key values 
		/// and try to fill it from the data source, returning the instance if the identified entry exist, or null if it doesn't
		/// </summary>
		internal virtual ServiceContractStatus GetDuplicateEntity(ServiceContractStatus serviceContractStatus, ServiceContractStatusLoadSpan loadSpan)
		{
			// Looks for another row whose label equals this entity's label, ignoring case, and
			// skips rows flagged for pending deletion.
			ValidateEntity(serviceContractStatus, "serviceContractStatus", false);
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			StringBuilder whereClause = new StringBuilder();

			whereClause.Append(DataDefinitionsBase.Identifier);
			// Excludes the entity's own row so it is not reported as its own duplicate.
			whereClause.Append(" != @identifier ");

			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, serviceContractStatus.Identifier);

				// The label is passed unchanged. The comparison applies LOWER to both sides.
				DataAccessService.AddParameter("@Label", DataDefinitionsBase.LabelColumn, serviceContractStatus.Label);
				whereClause.Append(" AND LOWER(");
				whereClause.AppendFormat("[{0}]", DataDefinitionsBase.Label);
				whereClause.Append(") = LOWER(@Label)");

				// Rows whose pending-deletion column equals 1 do not count as duplicates.
				whereClause.AppendFormat(" AND {0} != 1", DataDefinitionsBase.PendingDeletion);

				EntityQuery query = new EntityQuery();
				query.CustomWhereCondition = whereClause.ToString();

				reader = GetReader(loadSpan, query);

				// Only the first match is returned, as a new entity loaded with the given span. No
				// match returns null.
				if (reader != null && reader.Read())
				{
					ServiceContractStatus entity = new ServiceContractStatus(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
					return LoadFromReader(entity, reader);
				}
				else
					return null;
			}
			finally
			{
				// The parameters are cleared and the reader is closed on every path, including
				// exceptions.
				DataAccessService.ClearParameters();

				if (reader != null)
					reader.Close();
			}
		}
		#endregion

		#region Provider Data Definitions Class
		/// <summary>
		/// Holds the table name, the column names and the parameter metadata used by the provider.
		/// Every member other than the constructor is const or static.
		/// </summary>
		internal class DataDefinitionsBase
		{
			public DataDefinitionsBase() {}
			
			public const string Table = "SERVICE_CONTRACT_STATUSES";

			/// <summary>
			/// Const fields are compile-time constants, so these initializers can use names that
			/// are declared further down.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn =
				new ColumnInfo(
				Identifier,
				ParameterType.Int32);

			public const string Identifier = "ID";

			public static readonly ColumnInfo PendingDeletionColumn =
				new ColumnInfo(
				PendingDeletion,
				ParameterType.Boolean,
				1);

			public const string PendingDeletion = "PENDING_DELETION";

			/// <summary>
			/// LABEL and LABEL_EUD are both described as AnsiString parameters of length 20.
			/// </summary>
			public static readonly ColumnInfo LabelColumn =
				new ColumnInfo(
				Label,
				ParameterType.AnsiString,
				20);

			public const string Label = "LABEL";

			public static readonly ColumnInfo PositionColumn =
				new ColumnInfo(
				Position,
				ParameterType.Int32);

			public const string Position = "POSITION";

			public static readonly ColumnInfo EudLabelColumn =
				new ColumnInfo(
				EudLabel,
				ParameterType.AnsiString,
				20);

			public const string EudLabel = "LABEL_EUD";

			public static readonly ColumnInfo TypeColumn =
				new ColumnInfo(
				Type,
				ParameterType.Int32);

			public const string Type = "TYPE";

			/// <summary>
			/// Maps an entity property name, optionally followed by a space and more text such as a
			/// sort direction, to its qualified column. Example: "Label DESC" with no alias gives
			/// "SERVICE_CONTRACT_STATUSES.LABEL DESC", and "Type" with alias "t" gives "t.TYPE".
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				if (string.IsNullOrEmpty(tableAlias))
					tableAlias = Table;

				string refToUse = tableAlias + ".";

				// An exact match or a trailing space is required, so "EudLabel" does not pass the
				// "Label" test. Replace then swaps every occurrence of the property name in the
				// string.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
					return valueContainingPropertyName.Replace("Identifier", refToUse + Identifier);
				if (valueContainingPropertyName.Equals("PendingDeletion") || valueContainingPropertyName.StartsWith("PendingDeletion "))
					return valueContainingPropertyName.Replace("PendingDeletion", refToUse + PendingDeletion);
				if (valueContainingPropertyName.Equals("Label") || valueContainingPropertyName.StartsWith("Label "))
					return valueContainingPropertyName.Replace("Label", refToUse + Label);
				if (valueContainingPropertyName.Equals("Position") || valueContainingPropertyName.StartsWith("Position "))
					return valueContainingPropertyName.Replace("Position", refToUse + Position);
				if (valueContainingPropertyName.Equals("EudLabel") || valueContainingPropertyName.StartsWith("EudLabel "))
					return valueContainingPropertyName.Replace("EudLabel", refToUse + EudLabel);
				if (valueContainingPropertyName.Equals("Type") || valueContainingPropertyName.StartsWith("Type "))
					return valueContainingPropertyName.Replace("Type", refToUse + Type);

				// Text that matches none of the property names ends in NotSupportedException.
				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}
		}
		#endregion
	}
}
