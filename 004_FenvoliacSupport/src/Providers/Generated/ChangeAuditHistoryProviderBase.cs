using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Collections.Generic;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// An abstract base class for <see cref="ChangeAuditHistory" /> providers.
	/// </summary>
	internal abstract class ChangeAuditHistoryProviderBase : ProviderBase
	{
		#region  ChangeAuditHistory

		#region Get

		/// <summary>
		/// Retrieves an <see cref="ChangeAuditHistory" /> instance using the 
		/// supplied <paramref name="identifier" /> and using the <paramref name="loadSpan" /> 
		/// to control the amount of information to load.
		/// </summary>
		internal virtual ChangeAuditHistory Get(int identifier, ChangeAuditHistoryLoadSpan loadSpan)
		{
			// The new instance carries only the identifier and load span; Load fills it and throws
			// EntryNotFoundException when no row matches.
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			// Create the primed and initialized ChangeAuditHistory instance
			ChangeAuditHistory changeAuditHistoryInstance = new ChangeAuditHistory(identifier, loadSpan);
			// Populate any properties based upon the load span
			return Load(changeAuditHistoryInstance);
		}

		#endregion

		#region Fill

		/// <summary>
		/// Populates the supplied <paramref name="changeAuditHistory" /> based 
		/// upon the completely initialized and valid internal <see cref="Generated.ChangeAuditHistoryBase.LoadSpan" />
		/// </summary>
		internal virtual void Fill(Fenvolia.cSupport.Entities.Generated.ChangeAuditHistoryBase changeAuditHistory)
		{
			// The entity is filled in place, so the returned reference is not needed.
			Load(changeAuditHistory);
		}

		#endregion

		#region Insert

		/// <summary>
		/// Inserts a new entry into the data store based upon the available values in the <see cref="LoadSpan" />.
		/// </summary>
		/// <param name="changeAuditHistory">The changeAuditHistory to Insert.</param>
		internal virtual void Insert(ChangeAuditHistory changeAuditHistory)
		{
			// Public callers always get the single deadlock retry.
			Insert(changeAuditHistory, true);
		}
	
		/// <summary>
		/// Error 1205 is a SQL Server deadlock. Only that number is retried, and only when
		/// reTryOnSqlException is true, so at most two attempts run. Every other SqlException is
		/// rethrown.
		/// </summary>
		private void Insert(ChangeAuditHistory changeAuditHistory, bool reTryOnSqlException)
		{
			ValidateEntity(changeAuditHistory, "changeAuditHistory", false);
			ValidateLoadSpan(changeAuditHistory.LoadSpan, "changeAuditHistory.LoadSpan");
			
			// Stays 0 unless the output parameter is read after a successful execute.
			int identifier = default(int);

			try
			{
				StringBuilder insertCommand = new StringBuilder(@"INSERT INTO " +
					ChangeAuditHistoryProviderBase.DataDefinitionsBase.Table);

				// Make sure we have some dirty load requests
				if (changeAuditHistory.LoadSpan.IsDirty)
				{
					insertCommand.Append(" (");
					StringBuilder values = new StringBuilder(" VALUES (");
					
					#region CreatedDate

					if (changeAuditHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
					{
						// DateTime.MinValue stands for "no date" and is stored as NULL.
						if (changeAuditHistory.CreatedDate == DateTime.MinValue)
						{
							DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, changeAuditHistory.CreatedDate);
						}

						insertCommand.AppendFormat("[{0}],",ChangeAuditHistoryProviderBase.DataDefinitionsBase.CreatedDate);
						values.Append("@CreatedDate,");
					}
					
					#endregion

					#region Entry

					if (changeAuditHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
					{
						if (changeAuditHistory.Entry == null)
						{
							DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, changeAuditHistory.Entry);
						}

						insertCommand.AppendFormat("[{0}],",ChangeAuditHistoryProviderBase.DataDefinitionsBase.Entry);
						values.Append("@Entry,");
					}
					
					#endregion

					#region ChangeNumber

					if (changeAuditHistory.LoadSpan.ChangeNumber.State == LoadSpanState.Dirty)
					{
						if (changeAuditHistory.ChangeNumber == null)
						{
							DataAccessService.AddParameter("@ChangeNumber", DataDefinitionsBase.ChangeNumberColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@ChangeNumber", DataDefinitionsBase.ChangeNumberColumn, changeAuditHistory.ChangeNumber);
						}

						insertCommand.AppendFormat("[{0}],",ChangeAuditHistoryProviderBase.DataDefinitionsBase.ChangeNumber);
						values.Append("@ChangeNumber,");
					}
					
					#endregion

					#region Owner

					if (changeAuditHistory.LoadSpan.Owner.State == LoadSpanState.Dirty)
					{
						// A missing or not yet saved owner has no usable identifier, so the
						// foreign key is written as NULL.
						if (changeAuditHistory.Owner == null || changeAuditHistory.Owner.IsNew)
						{
							DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, changeAuditHistory.Owner.Identifier);
						}

						insertCommand.AppendFormat("[{0}],",ChangeAuditHistoryProviderBase.DataDefinitionsBase.OwnerIdentifier);
						values.Append("@OwnerIdentifier,");
					}
					
					#endregion

					// This strips the comma after the last column in both lists. It takes for
					// granted that at least one block above added a column.
					insertCommand.Remove(insertCommand.Length - 1, 1);
					values.Remove(values.Length - 1, 1);
					values.Append(")");

					insertCommand.Append(")");
					insertCommand.Append(values.ToString());
				}
				else
				{
					// With no dirty property the statement is "INSERT INTO table DEFAULT VALUES",
					// which still creates a row and an identity.
					insertCommand.Append(" DEFAULT VALUES");
				}
				
				// An output parameter of 4 bytes holds the new int key. SCOPE_IDENTITY() runs in
				// the same batch as the INSERT, so it returns the identity made by this statement.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int, 4);
				insertCommand.Append(" SET @identifier = SCOPE_IDENTITY()");

				DataAccessService.Execute(CommandType.Text, insertCommand.ToString());

				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch(SqlException se)
			{
				// handle deadlock or connection error and re-try (do not infinite loop)
				if (reTryOnSqlException && se.Number == 1205)
				{
					LoggingManager.Publish(
						String.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(se)),
						LogEntryLevel.Debug);
					// The retry adds the same parameter names again, so they must be cleared
					// first. The finally block clears them once more after the retry returns.
					DataAccessService.ClearParameters();
					// this only re-tries a single time to prevent an infinite loop.
					Insert(changeAuditHistory, false);
					// the re-try has already set the identifier
					return;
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

			// Only reached once the insert has succeeded, so the entity never gets an identifier
			// from a failed attempt.
			changeAuditHistory.SetIdentifier(identifier);
		}

		#endregion

		#region Update

		/// <summary>
		/// Updates the existing back in the data store.
		/// </summary>
		/// <param name="changeAuditHistory">The changeAuditHistory to Update.</param>
		internal virtual void Update(ChangeAuditHistory changeAuditHistory)
		{
			Update(changeAuditHistory, true);
		}
		
		private void Update(ChangeAuditHistory changeAuditHistory, bool reTryOnSqlException)
		{
			ValidateEntity(changeAuditHistory, "changeAuditHistory");
			ValidateLoadSpan(changeAuditHistory.LoadSpan, "changeAuditHistory.LoadSpan");

			// If we are not dirty then get out
			if (!changeAuditHistory.LoadSpan.IsBaseDirty)
			{
				return;
			}

			StringBuilder updateCommand = new StringBuilder("UPDATE " +
				ChangeAuditHistoryProviderBase.DataDefinitionsBase.Table + " SET ");

			try
			{
				#region CreatedDate

				if (changeAuditHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
				{
					if (changeAuditHistory.CreatedDate == DateTime.MinValue)
					{
						DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, changeAuditHistory.CreatedDate);
					}

					updateCommand.AppendFormat("[{0}]{1}", ChangeAuditHistoryProviderBase.DataDefinitionsBase.CreatedDate, " = @CreatedDate,");
				}
				
				#endregion

				#region Entry

				if (changeAuditHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, changeAuditHistory.Entry);

					updateCommand.AppendFormat("[{0}]{1}", ChangeAuditHistoryProviderBase.DataDefinitionsBase.Entry, " = @Entry,");
				}
				
				#endregion

				#region ChangeNumber

				if (changeAuditHistory.LoadSpan.ChangeNumber.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ChangeNumber", DataDefinitionsBase.ChangeNumberColumn, changeAuditHistory.ChangeNumber);

					updateCommand.AppendFormat("[{0}]{1}", ChangeAuditHistoryProviderBase.DataDefinitionsBase.ChangeNumber, " = @ChangeNumber,");
				}
				
				#endregion

				#region Owner

				if (changeAuditHistory.LoadSpan.Owner.State == LoadSpanState.Dirty)
				{
					if (changeAuditHistory.Owner.IsNew)
					{
						DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, changeAuditHistory.Owner.Identifier);
					}

					updateCommand.AppendFormat("[{0}]{1}", ChangeAuditHistoryProviderBase.DataDefinitionsBase.OwnerIdentifier, " = @OwnerIdentifier,");
				}
				
				#endregion

				// Remove the last comma
				updateCommand.Remove(updateCommand.Length - 1, 1);

				// The key parameter is added last, after every SET parameter, and the same name is
				// used for the WHERE condition.
				updateCommand.Append(" WHERE " + ChangeAuditHistoryProviderBase.DataDefinitionsBase.Identifier + " = @identifier");

				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, changeAuditHistory.Identifier);
				DataAccessService.Execute(CommandType.Text, updateCommand.ToString());

			}
			catch(SqlException se)
			{
				// handle deadlock or connection error and re-try (do not infinite loop)
				if (reTryOnSqlException && se.Number == 1205)
				{
					LoggingManager.Publish(
						String.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(se)),
						LogEntryLevel.Debug);
					DataAccessService.ClearParameters();
					// this only re-tries a single time to prevent an infinite loop.
					Update(changeAuditHistory, false);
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


		#endregion

		#region Load(ChangeAuditHistory) [via EntityQuery filtering]


		/// <summary>
		/// Returns the supplied <see cref="ChangeAuditHistory" /> instance filled with the DataSource data for its identifier.
		/// </summary>
		protected ChangeAuditHistory Load(Fenvolia.cSupport.Entities.Generated.ChangeAuditHistoryBase changeAuditHistory)
		{
			ValidateEntity(changeAuditHistory, "changeAuditHistory");

			// Setup the query
			EntityQuery query = new EntityQuery();
			// The condition refers to @identifier, so the parameter below must be added before the
			// reader is created. The finally block clears it, so nothing carries over to the next
			// command.
			query.CustomWhereCondition = String.Format("{0}.{1} = @identifier", ChangeAuditHistoryProviderBase.DataDefinitionsBase.Table, ChangeAuditHistoryProviderBase.DataDefinitionsBase.Identifier);

			try
			{
				// Add the identifier parameter
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, changeAuditHistory.Identifier);

				// Load the fields
				return Load(changeAuditHistory, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Returns the supplied <see cref="ChangeAuditHistory" /> instance filled with the DataSource data selected by <paramref name="entityQuery"/>.
		/// </summary>
		protected ChangeAuditHistory Load(Fenvolia.cSupport.Entities.Generated.ChangeAuditHistoryBase changeAuditHistory, EntityQuery entityQuery)
		{
			// Re-try on sql exception
			return Load(changeAuditHistory, entityQuery, true);
		}

		/// <summary>
		/// Only the first row is used. An empty result throws EntryNotFoundException carrying the
		/// identifier. That exception is not a SqlException, so it is never retried.
		/// </summary>
		private ChangeAuditHistory Load(Fenvolia.cSupport.Entities.Generated.ChangeAuditHistoryBase changeAuditHistory, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(changeAuditHistory, "changeAuditHistory");

			IDataReader reader = null;

			try
			{
				// Create the initial reader
				reader = GetReader(changeAuditHistory.LoadSpan, entityQuery);

				// make sure we can read
				if (reader != null && reader.Read())
				{
					return LoadFromReader((ChangeAuditHistory)changeAuditHistory, reader);
				}
				else
				{
					// No record found so throw
					EntryNotFoundException entryNotFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					entryNotFoundException.AdditionalInformation.Add("Identifier", changeAuditHistory.Identifier.ToString());
					throw entryNotFoundException;
				}
			}
			catch(SqlException se)
			{
				// handle deadlock or connection error and re-try (do not infinite loop)
				if (reTryOnSqlException && se.Number == 1205)
				{
					// Parameters are not cleared here because the caller's @identifier must still
					// be present for the second attempt.
					LoggingManager.Publish(
						String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(se)),
						LogEntryLevel.Debug);

					// clean up the reader
					if (reader != null)
					{
						reader.Close();
					}
					// this only re-tries a single time to prevent an infinite loop.
					return Load(changeAuditHistory, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Close the reader
				if (reader != null)
				{
					reader.Close();
				}
			}
		}

		#endregion

		#region Load(LoadSpan) [via EntityQuery filtering]

		/// <summary>
		/// Returns a new or cached instance of the <see cref="ChangeAuditHistory" /> type.
		/// </summary>		
		protected ChangeAuditHistory Load(ChangeAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Default to re-try on SQL connection deadlocks or connection loss errors.
			return Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Unlike the entity overload, an empty result returns null instead of throwing. Only the
		/// first row is used.
		/// </summary>
		private ChangeAuditHistory Load(ChangeAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			try
			{
				// Create the initial reader
				reader = GetReader(loadSpan, entityQuery);

				// make sure we can read
				if (reader != null && reader.Read())
				{
					// The identifier is taken from the row (0 if NULL) to build a fresh instance
					// before the other fields are read.
					return LoadFromReader(
						new ChangeAuditHistory(DataAccessHelper.GetValueFromReader(reader, ChangeAuditHistoryProviderBase.DataDefinitionsBase.Identifier, 0), loadSpan),
						reader);
				}
				else
				{
					return null;
				}
			}
			catch(SqlException se)
			{
				// handle deadlock or connection error and re-try (do not infinite loop)
				if (reTryOnSqlException && se.Number == 1205)
				{
					LoggingManager.Publish(
						String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(se)),
						LogEntryLevel.Debug);

					// clean up the reader
					if (reader != null)
					{
						reader.Close();
					}
					// this only re-tries a single time to prevent an infinite loop.
					return Load(loadSpan, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Close the reader
				if (reader != null)
				{
					reader.Close();
				}
			}
		}

		#endregion

		#region LoadCollection

		protected virtual ChangeAuditHistoryCollection LoadCollection(ChangeAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				// With no query there is no SqlTimeout to use, so 30 seconds applies.
				return LoadCollection(loadSpan, entityQuery, 30);
			}
		}

		protected virtual ChangeAuditHistoryCollection LoadCollection(ChangeAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			// Re-try on sql deadlock
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// An empty result gives an empty collection, never null. A retry builds a new collection,
		/// so rows read before the failure are discarded.
		/// </summary>
		private ChangeAuditHistoryCollection LoadCollection(ChangeAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			IDataReader reader = null;
			ChangeAuditHistoryCollection changeAuditHistoryCollection = new ChangeAuditHistoryCollection();

			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);

				if (reader != null && reader.Read())
				{
					// IsLoading stays true only while rows from the reader are being added.
					changeAuditHistoryCollection.IsLoading = true;

					ChangeAuditHistory changeAuditHistoryInstance = null;
					do 
					{
						changeAuditHistoryInstance = new ChangeAuditHistory(DataAccessHelper.GetValueFromReader(reader, ChangeAuditHistoryProviderBase.DataDefinitionsBase.Identifier, 0), loadSpan);
						changeAuditHistoryCollection.Add(LoadFromReader(changeAuditHistoryInstance, reader));
					}
					while (reader.Read());

					changeAuditHistoryCollection.IsLoading = false;
				}

				return changeAuditHistoryCollection;
			}		
			catch(SqlException se)
			{
				// handle deadlock or connection error and re-try (do not infinite loop)
				if (reTryOnSqlException && se.Number == 1205)
				{
					LoggingManager.Publish(
						String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(se)),
						LogEntryLevel.Debug);

					// clean up the reader
					if (reader != null)
					{
						reader.Close();
					}
					// this only re-tries a single time to prevent an infinite loop.
					return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Close the reader
				if (reader != null)
				{
					reader.Close();
				}
			}
		}

		#endregion

		#region GetCollectionCount

		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			// See if there is an entity query they supplied
			if (entityQuery != null)
			{
				return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				return GetCollectionCount(entityQuery, 30);
			}
		}

		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			// Re-try on sql deadlock
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// The count applies the same joins and WHERE clause as the select, so it matches the
		/// unpaged row total. Parameters are not cleared here, so any the caller added remain for
		/// the retry.
		/// </summary>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			// Init the select statment buider
			StringBuilder selectStatement = new StringBuilder();	
			selectStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}",
				ChangeAuditHistoryProviderBase.DataDefinitionsBase.Table,
				ChangeAuditHistoryProviderBase.DataDefinitionsBase.Identifier);

			// See if there is an entity query they supplied
			if (entityQuery != null)
			{
				// Build the join statment
				selectStatement.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(ChangeAuditHistoryProviderBase.DataDefinitionsBase.AddJoinsForPropertyName)));
				// Build the WHERE clause for the statment if we have one
				selectStatement.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(ChangeAuditHistoryProviderBase.DataDefinitionsBase.ResolvePropertyName)));
			}

			try
			{
				// We know we need all fields so we can do a straight select
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, selectStatement.ToString(), commandTimeout);
			}		
			catch(SqlException se)
			{
				// handle deadlock or connection error and re-try (do not infinite loop)
				if (reTryOnSqlException && se.Number == 1205)
				{
					LoggingManager.Publish(
						String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(se)),
						LogEntryLevel.Debug);
					// this only re-tries a single time to prevent an infinite loop.
					return GetCollectionCount(entityQuery, commandTimeout, false);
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
		/// Returns a data reader using the supplied <paramref name="loadSpan" />.
		/// </summary>
		protected IDataReader GetReader(ChangeAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Set a 30 second default sql timeout
			return GetReader(loadSpan, entityQuery, 30);
		}
		/// <summary>
		/// Returns a data reader using the supplied <paramref name="loadSpan" />.
		/// </summary>
		protected IDataReader GetReader(ChangeAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			// The reader is returned open; the caller owns it and must close it.
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			
			string commandText = GetSelectStatement(loadSpan, entityQuery);

			DataAccessService.Execute(CommandType.Text, commandText, out reader, commandTimeout);

			return reader;
		}

		#endregion
		
		/// <summary>
		/// Each read below uses the same Load-and-not-Dirty test as GetColumnsToSelect; the two
		/// must stay in step, or a column is read that the SELECT never fetched. Dirty properties
		/// are skipped so unsaved edits are not overwritten by stored values.
		/// </summary>
		protected ChangeAuditHistory LoadFromReader(ChangeAuditHistory changeAuditHistory, IDataReader reader)
		{
			ValidateEntity(changeAuditHistory, "changeAuditHistory");

			// Make sure we should be loading
			if (changeAuditHistory.LoadSpan.LoadProperties)
			{
				// This method is being executed so Load is running
				changeAuditHistory.SetLoadingStatus(true);
				
				// Load CreatedDate if required and we are not dirty
				if (changeAuditHistory.LoadSpan.CreatedDate.Load && changeAuditHistory.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
				{
					// A NULL date comes back as DateTime.MinValue, which Insert and Update turn
					// back into NULL, so an empty date survives a save and reload unchanged.
					changeAuditHistory.CreatedDate = DataAccessHelper.GetValueFromReader(reader, ChangeAuditHistoryProviderBase.DataDefinitionsBase.CreatedDate, DateTime.MinValue);
				}
				
				// Load Entry if required and we are not dirty
				if (changeAuditHistory.LoadSpan.Entry.Load && changeAuditHistory.LoadSpan.Entry.State != LoadSpanState.Dirty)
				{
					// A NULL entry is read as String.Empty, so a reloaded and re-inserted row
					// stores an empty string where NULL was before.
					changeAuditHistory.Entry = DataAccessHelper.GetValueFromReader(reader, ChangeAuditHistoryProviderBase.DataDefinitionsBase.Entry, String.Empty);
				}
				
				// Load ChangeNumber if required and we are not dirty
				if (changeAuditHistory.LoadSpan.ChangeNumber.Load && changeAuditHistory.LoadSpan.ChangeNumber.State != LoadSpanState.Dirty)
				{
					changeAuditHistory.ChangeNumber = DataAccessHelper.GetValueFromReader(reader, ChangeAuditHistoryProviderBase.DataDefinitionsBase.ChangeNumber, String.Empty);
				}
				
				// Load Owner if required and we are not dirty
				int ownerIdentifier = 0;
				if (changeAuditHistory.LoadSpan.Owner.Load && changeAuditHistory.LoadSpan.Owner.State != LoadSpanState.Dirty)
				{
					ownerIdentifier = DataAccessHelper.GetValueFromReader(reader, ChangeAuditHistoryProviderBase.DataDefinitionsBase.OwnerIdentifier, 0);
					
					if (ownerIdentifier > 0)
					{
						// See if the identifiers are equal, if they are then no need to create a new instance
						if (ownerIdentifier != changeAuditHistory.Owner.Identifier)
						{
							changeAuditHistory.Owner = new SupportRepresentative(ownerIdentifier);
						}
					}
					else
					{
						// Zero covers both a NULL column and a row without an owner; either way
						// the entity gets an empty SupportRepresentative.
						changeAuditHistory.Owner = new SupportRepresentative();
					}
				}


				// We are done loading
				changeAuditHistory.SetLoadingStatus(false);
			}

			return changeAuditHistory;
		}

		#region GetSelectStatement
		/// <summary>
		/// Returns a select statment with the column listing and calls the overloaded
		/// GetSelectStatement.
		/// </summary>
		protected string GetSelectStatement(ChangeAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			// Init the select statment builder
			StringBuilder selectStatement = new StringBuilder("SELECT ");

			// Get the columns to select
			string columnsToSelect = GetColumnsToSelect(loadSpan);
			// Append the column list
			selectStatement.Append(columnsToSelect);

			// If paging then select our artificial sorting row
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// ROW_NUMBER needs an ORDER BY, so with no sort expression the identifier sets the
				// page order.
				selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");
				if (String.IsNullOrEmpty(entityQuery.SortExpression))
				{
					selectStatement.Append(String.Format("{0}.{1}", ChangeAuditHistoryProviderBase.DataDefinitionsBase.Table, ChangeAuditHistoryProviderBase.DataDefinitionsBase.Identifier));
				}
				else
				{
					selectStatement.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(ChangeAuditHistoryProviderBase.DataDefinitionsBase.ResolvePropertyName)));
				}
				selectStatement.Append(") as RowNum");
			}

			// Append the main table
			selectStatement.AppendFormat(" FROM {0} ", ChangeAuditHistoryProviderBase.DataDefinitionsBase.Table);

			// See if there is an entity query they supplied
			if (entityQuery != null)
			{
				// Build the join statment
				selectStatement.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(ChangeAuditHistoryProviderBase.DataDefinitionsBase.AddJoinsForPropertyName)));
				// Build the WHERE clause for the statment if we have one
				selectStatement.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(ChangeAuditHistoryProviderBase.DataDefinitionsBase.ResolvePropertyName)));
			}

			// See if there is an entity query they supplied with a sort expression
			// but paging is off since we have a custom ROW_NUMBER statment
			if (entityQuery != null && !String.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				// NOTE: the ORDER BY statement must follow the WHERE clause
				selectStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(ChangeAuditHistoryProviderBase.DataDefinitionsBase.ResolvePropertyName)));
			}

			// Check if we are paging
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// Add the base select with the artificial sorting row
				selectStatement.Insert(0, String.Format("SELECT {0} FROM (",
					columnsToSelect));
				// Everything after the WHERE
				selectStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum",
					ChangeAuditHistoryProviderBase.DataDefinitionsBase.Table,
					(entityQuery.StartRowIndex + 1).ToString(),
					(entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			// Get out the select statment
			return selectStatement.ToString();
		}
		#endregion

		#region GetColumnsToSelect

		/// <summary>
		/// The key always comes first, so every row can build an instance even when no other
		/// property is requested. Dirty properties are left out to match LoadFromReader.
		/// </summary>
		protected string GetColumnsToSelect(ChangeAuditHistoryLoadSpan loadSpan)
		{
			// Init the column list
			StringBuilder columnList = new StringBuilder();
			// Always include the PK
			columnList.AppendFormat("{0}.{1}", ChangeAuditHistoryProviderBase.DataDefinitionsBase.Table, ChangeAuditHistoryProviderBase.DataDefinitionsBase.Identifier);

			// Add any load properties
			
			// Add CreatedDate if required
			if (loadSpan.CreatedDate.Load && loadSpan.CreatedDate.State != LoadSpanState.Dirty)
			{
				// Append the comma too
				columnList.AppendFormat(", {0}.[{1}]",ChangeAuditHistoryProviderBase.DataDefinitionsBase.Table, ChangeAuditHistoryProviderBase.DataDefinitionsBase.CreatedDate);
			}
			
			// Add Entry if required
			if (loadSpan.Entry.Load && loadSpan.Entry.State != LoadSpanState.Dirty)
			{
				// Append the comma too
				columnList.AppendFormat(", {0}.[{1}]",ChangeAuditHistoryProviderBase.DataDefinitionsBase.Table, ChangeAuditHistoryProviderBase.DataDefinitionsBase.Entry);
			}
			
			// Add ChangeNumber if required
			if (loadSpan.ChangeNumber.Load && loadSpan.ChangeNumber.State != LoadSpanState.Dirty)
			{
				// Append the comma too
				columnList.AppendFormat(", {0}.[{1}]",ChangeAuditHistoryProviderBase.DataDefinitionsBase.Table, ChangeAuditHistoryProviderBase.DataDefinitionsBase.ChangeNumber);
			}
			
			// Add Owner if required
			if (loadSpan.Owner.Load && loadSpan.Owner.State != LoadSpanState.Dirty)
			{
				// Append the comma too
				columnList.AppendFormat(", {0}.[{1}]",ChangeAuditHistoryProviderBase.DataDefinitionsBase.Table, ChangeAuditHistoryProviderBase.DataDefinitionsBase.OwnerIdentifier);
			}

			// Return the requested columns
			return columnList.ToString();
		}

		#endregion
		
		#endregion
		#region  DataDefinitions

		/// <summary>
		/// A struct of the ChangeAuditHistory provider data definition constants
		/// that are available in this library.  Internal <see cref="ChangeAuditHistoryProviderBase" /> 
		/// and sub-type providers may use this to share a common definition.
		/// </summary>
		internal class DataDefinitionsBase
		{
			// Table + columns
			public const string Table = "CHANGE_AUDIT_HISTORY";
			public const string Identifier = "ID";
			public const string CreatedDate = "DT_CREATED";
			public const string Entry = "ENTRY";
			public const string ChangeNumber = "CHANGE_NUMBER";
			public const string OwnerIdentifier = "ID_OWNER";


			// Column infos
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(DataDefinitionsBase.Identifier, ParameterType.Int);
			/// <summary>
			/// Size 8 fits a SQL datetime value.
			/// </summary>
			public static readonly ColumnInfo CreatedDateColumn = new ColumnInfo(DataDefinitionsBase.CreatedDate, ParameterType.DateTime, 8);
			public static readonly ColumnInfo EntryColumn = new ColumnInfo(DataDefinitionsBase.Entry, ParameterType.String);
			/// <summary>
			/// Sent as a non-Unicode string of at most 50 characters.
			/// </summary>
			public static readonly ColumnInfo ChangeNumberColumn = new ColumnInfo(DataDefinitionsBase.ChangeNumber, ParameterType.AnsiString, 50);
			public static readonly ColumnInfo OwnerIdentifierColumn = new ColumnInfo(DataDefinitionsBase.OwnerIdentifier, ParameterType.Int);

			/// <summary>
			/// Maps a property name, alone or followed by a space and more text, to a qualified
			/// column. For example, "CreatedDate DESC" becomes "CHANGE_AUDIT_HISTORY.DT_CREATED
			/// DESC". Names that are not listed, including "Owner" without a dot, throw
			/// NotSupportedException.
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// DataSource's do not need to include their table name in a query unless 
				// there are multile tables with identical column names.  To include the table 
				// name in a query is supported and can be done by passing the table name 
				// as the prefix to an existing column definition.

				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = ChangeAuditHistoryProviderBase.DataDefinitionsBase.Table;
				}

				string tableNameDot = tableAlias + ".";

				// If they are using a ICollectable value then we need to resolve the property on the relative property to that collectable
				if (valueContainingPropertyName.StartsWith("Owner."))
				{
					// "Owner.X" is resolved by the representative definitions against the join
					// alias "REPS__ID_OWNER", which must match the alias AddJoinsForPropertyName
					// gives the join.
					valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", String.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "REPS", ChangeAuditHistoryProviderBase.DataDefinitionsBase.OwnerIdentifier));
				}
				else if (valueContainingPropertyName.Equals("Identifier") ||
						 valueContainingPropertyName.StartsWith("Identifier "))
				{
					// Replace swaps every occurrence of the property name in the string, not only
					// the first.
					return valueContainingPropertyName.Replace("Identifier", tableNameDot + ChangeAuditHistoryProviderBase.DataDefinitionsBase.Identifier);
				}
				else if (valueContainingPropertyName.Equals("CreatedDate") ||
						 valueContainingPropertyName.StartsWith("CreatedDate "))
				{
					return valueContainingPropertyName.Replace("CreatedDate", tableNameDot + ChangeAuditHistoryProviderBase.DataDefinitionsBase.CreatedDate);
				}
				else if (valueContainingPropertyName.Equals("Entry") ||
						 valueContainingPropertyName.StartsWith("Entry "))
				{
					return valueContainingPropertyName.Replace("Entry", tableNameDot + ChangeAuditHistoryProviderBase.DataDefinitionsBase.Entry);
				}
				else if (valueContainingPropertyName.Equals("ChangeNumber") ||
						 valueContainingPropertyName.StartsWith("ChangeNumber "))
				{
					return valueContainingPropertyName.Replace("ChangeNumber", tableNameDot + ChangeAuditHistoryProviderBase.DataDefinitionsBase.ChangeNumber);
				}
				else
				{
					throw new NotSupportedException(String.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
				}
			}
			
			/// <summary>
			/// Only "Owner." properties need a join. All others add nothing, since their columns
			/// are on this table.
			/// </summary>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				// Init
				string joinTableAlias = null;

				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = ChangeAuditHistoryProviderBase.DataDefinitionsBase.Table;
				}

				// If they are using a ICollectable value then we need to add the join for the relative properties collectable
				if (valueContainingPropertyName.StartsWith("Owner."))
				{
					joinTableAlias = string.Format("{0}__{1}", "REPS", DataDefinitionsBase.OwnerIdentifier);
					// Only add this join condition to the array list if the condition has not already been added
					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
					{
						// With the default alias this gives " LEFT OUTER JOIN REPS AS
						// REPS__ID_OWNER ON CHANGE_AUDIT_HISTORY.ID_OWNER = REPS__ID_OWNER.ID".
						joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
							innerJoin ? "INNER" : "LEFT OUTER",
							"REPS",
							joinTableAlias,
							tableAlias,
							// Relative column to join
							ChangeAuditHistoryProviderBase.DataDefinitionsBase.OwnerIdentifier,
							// Related table's PK
							ChangeAuditHistoryProviderBase.DataDefinitionsBase.Identifier
							));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", String.Empty);
					// The rest of the property is handed on with the join alias, so deeper
					// properties join from the representative table.
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				
			}
		}
		#endregion
	}
}
