using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Text;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// Provides access to the persistent store of <see cref="Fenvolia.cSupport.Entities.ChangeStatus"/>
	/// entities.
	/// </summary>
	/// <remarks>
	/// All exceptions intended to be handled by the Presentation Layer
	/// will be inherited from <see cref="Fenvolia.Exceptions.FenvoliaException"/>. All other exceptions
	/// that may be thrown are not intended to be handled at the Presentation Layer.
	/// Such exceptions will be inherited from <see cref="System.Exception"/>.
	/// </remarks>
	internal abstract class ChangeStatusProviderBase : ProviderBase
	{
		#region Data Initialization

		/// <summary>
		/// Returns a new <see cref="Fenvolia.cSupport.Entities.ChangeStatus"/> instance filled with the DataReader's current record.
		/// </summary>
		/// <param name="identifier">The Identifier property of <see cref="Fenvolia.cSupport.Entities.ChangeStatus"/> to load.</param>
		/// <param name="loadSpan">The LoadSpan property of <see cref="Fenvolia.cSupport.Entities.ChangeStatus"/> to load.</param>
		/// <returns>A <see cref="Fenvolia.cSupport.Entities.ChangeStatus"/>.</returns>
		internal virtual ChangeStatus Get(int identifier, ChangeStatusLoadSpan loadSpan)
		{
			// Validate input
			ValidateIdentifier(identifier);
			// Get always reads through the identifier overload of Load, so an unknown identifier
			// raises EntryNotFoundException and never returns null.
			ValidateLoadSpan(loadSpan, "loadSpan");

			// Prepare Entity to be loaded
			ChangeStatus changeStatus = new ChangeStatus(identifier, loadSpan);

			// Load Entity
			return Load(changeStatus);
		}

		/// <summary>
		/// Fills the provided <see cref="Fenvolia.cSupport.Entities.Generated.ChangeStatusBase"/>
		/// with values from the persistent store.
		/// </summary>
		/// <remarks>
		/// Does not perform a LoadSpan operation.
		/// </remarks>
		/// <param name="changeStatus">The <see cref="Fenvolia.cSupport.Entities.Generated.ChangeStatusBase"/>
		/// to fill with values from the persistent store.</param>
		internal virtual void Fill(ChangeStatusBase changeStatus)
		{
			// The returned instance is discarded. The values are written into the argument itself,
			// and a missing row still throws.
			Load(changeStatus);
		}

		/// <summary>
		/// Inserts a <see cref="Fenvolia.cSupport.Entities.ChangeStatus"/>.
		/// </summary>
		/// <remarks>
		/// <para>This method will throw an exception if insertion fails.</para>
		/// <para>Do not call this method directly from the Presentation Layer.
		/// Use <see cref="Fenvolia.cSupport.Facades.ChangeStatusFacade"/>.</para>
		/// <para>Within an exception handling block, you should catch the
		/// <see cref="Fenvolia.Exceptions.FenvoliaException"/> that is intended for
		/// the Presentation Layer. You may let all other exceptions be
		/// handled by the application's global exception handler.</para>
		/// </remarks>
		/// <param name="changeStatus">The <see cref="Fenvolia.cSupport.Entities.ChangeStatus"/> to insert.</param>
		internal virtual void Insert(ChangeStatus changeStatus)
		{
			Insert(changeStatus, true);
		}
		
		/// <summary>
		/// Inserts a <see cref="Fenvolia.cSupport.Entities.ChangeStatus"/>.
		/// </summary>
		/// <param name="changeStatus">The <see cref="Fenvolia.cSupport.Entities.ChangeStatus"/> to insert.</param>
		/// <param name="reTryOnSqlException">A value indicating whether or not to re-try the stored procedure when a SQL exception occurs.</param>
		private void Insert(ChangeStatus changeStatus, bool reTryOnSqlException)
		{
			// Validate input
			ValidateEntity(changeStatus, "changeStatus", false);
			ValidateLoadSpan(changeStatus.LoadSpan, "changeStatus.LoadSpan");

			// Identifier from SQL
			int identifier = 0;
			
			// Build insert statement
			try
			{
				StringBuilder insertStatement = new StringBuilder("INSERT INTO CHANGE_STATUSES");
				// Only dirty columns appear in the column list, so columns that were never set
				// take their database defaults. For example, with Label and Type dirty the
				// statement is "INSERT INTO CHANGE_STATUSES ([LABEL],[TYPE]) VALUES
				// (@Label,@Type)", followed by the identity assignment.
				if (changeStatus.LoadSpan.IsDirty)
				{
					insertStatement.Append(" (");
					StringBuilder valuesClause = new StringBuilder(" VALUES (");

					// Insert only dirty columns.
					if (changeStatus.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
					{
						// Each dirty column adds its parameter, its column name and its
						// placeholder together, so the column list and the VALUES list stay
						// aligned in the same order.
						base.DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, changeStatus.PendingDeletion);
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.PendingDeletion);
						valuesClause.Append("@PendingDeletion,");
					}
					
					if (changeStatus.LoadSpan.Label.State == LoadSpanState.Dirty)
					{
						// A null label is sent as DBNull.Value because ADO.NET treats a plain null
						// parameter value as not supplied rather than as SQL NULL.
						if (changeStatus.Label == null)
						{
							base.DataAccessService.AddParameter("@Label", DataDefinitionsBase.LabelColumn, DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter("@Label", DataDefinitionsBase.LabelColumn, changeStatus.Label);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.Label);
						valuesClause.Append("@Label,");
					}
					
					if (changeStatus.LoadSpan.Position.State == LoadSpanState.Dirty)
					{
						base.DataAccessService.AddParameter("@Position", DataDefinitionsBase.PositionColumn, changeStatus.Position);
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.Position);
						valuesClause.Append("@Position,");
					}
					
					if (changeStatus.LoadSpan.EudLabel.State == LoadSpanState.Dirty)
					{
						if (changeStatus.EudLabel == null)
						{
							base.DataAccessService.AddParameter("@EudLabel", DataDefinitionsBase.EudLabelColumn, DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter("@EudLabel", DataDefinitionsBase.EudLabelColumn, changeStatus.EudLabel);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.EudLabel);
						valuesClause.Append("@EudLabel,");
					}
					
					if (changeStatus.LoadSpan.Type.State == LoadSpanState.Dirty)
					{
						// The enum is stored as its Int32 value because the TYPE column is
						// declared as Int32. LoadFromReader casts it back to ChangeStatusTypes.
						base.DataAccessService.AddParameter("@Type", DataDefinitionsBase.TypeColumn, (Int32) changeStatus.Type);
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.Type);
						valuesClause.Append("@Type,");
					}
					
					// Remove trailing ","
					insertStatement.Remove(insertStatement.Length - 1, 1);
					// Both lists end with a comma here. One character is trimmed from each before
					// the closing parentheses are added.
					valuesClause.Remove(valuesClause.Length - 1, 1);

					// Finish the clause
					valuesClause.Append(")");
					insertStatement.Append(")");
					insertStatement.Append(valuesClause.ToString());
				}
				else
				{
					insertStatement.Append(" DEFAULT VALUES");
				}
			
				// Output the new identifier.
				base.DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, sizeof(Int32));
				// SCOPE_IDENTITY returns the identity created in this batch's scope. Identities
				// created by triggers on other tables do not change it. The value comes back
				// through the output parameter added above.
				insertStatement.Append(" SET @identifier = SCOPE_IDENTITY()");
	
				// Run the insert
				base.DataAccessService.Execute(CommandType.Text, insertStatement.ToString());
	
				// Get Sql generated identifier
				base.DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException sqlException)
			{
				// Error 1205 is SQL Server choosing this session as a deadlock victim. The retry
				// passes false, so the statement runs at most twice, and any other SqlException is
				// rethrown unchanged. The parameters are cleared first because the retry adds them
				// again.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					// Log the deadlock
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					// Clear the parameters
					base.DataAccessService.ClearParameters();
					
					// Re-try the procedure
					Insert(changeStatus, false);
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Clean up the parameter collection
				base.DataAccessService.ClearParameters();
			}

			// Set the Identifier on the ChangeStatus
			changeStatus.SetIdentifier(identifier);
		}

		/// <summary>
		/// Updates a <see cref="Fenvolia.cSupport.Entities.ChangeStatus"/>.
		/// </summary>
		/// <remarks>
		/// <para>This method will throw an exception if the update fails.</para>
		/// <para>Do not call this method directly from the Presentation Layer.
		/// Use <see cref="Fenvolia.cSupport.Facades.ChangeStatusFacade"/>.</para>
		/// <para>Within an exception handling block, you should catch the
		/// <see cref="Fenvolia.Exceptions.FenvoliaException"/> that is intended for
		/// the Presentation Layer. You may let all other exceptions be
		/// handled by the application's global exception handler.</para>
		/// </remarks>
		/// <param name="changeStatus">The <see cref="Fenvolia.cSupport.Entities.ChangeStatus"/> to update.</param>
		internal virtual void Update(ChangeStatus changeStatus)
		{
			Update(changeStatus, true);
		}

		/// <summary>
		/// Updates a <see cref="Fenvolia.cSupport.Entities.ChangeStatus"/>.
		/// </summary>
		/// <param name="changeStatus">The <see cref="Fenvolia.cSupport.Entities.ChangeStatus"/> to update.</param>
		/// <param name="reTryOnSqlException">A value indicating whether or not to re-try the stored procedure when a SQL exception occurs.</param>
		private void Update(ChangeStatus changeStatus, bool reTryOnSqlException)
		{
			// Validate input
			ValidateEntity(changeStatus, "changeStatus");
			ValidateLoadSpan(changeStatus.LoadSpan, "changeStatus.LoadSpan");

			// Check to see if at least one column has been modified (has a load state of Dirty)
			if (!((ChangeStatusLoadSpanBase) changeStatus.LoadSpan).IsBaseDirty)
			{
				// There is nothing to update, do nothing:
				return;
			}

			// Build update statement
			StringBuilder updateStatement = new StringBuilder("UPDATE CHANGE_STATUSES SET ");
			// The method gets this far only when at least one column is dirty, so the SET list is
			// never empty, and removing the trailing character always removes a comma. ID itself
			// is never part of the SET list.
			try
			{
				// Update dirty properties only - Identifier cannot be updated
				if (changeStatus.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
				{
					base.DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, changeStatus.PendingDeletion);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.PendingDeletion, " = @PendingDeletion,");
				}
				
				if (changeStatus.LoadSpan.Label.State == LoadSpanState.Dirty)
				{
					base.DataAccessService.AddParameter("@Label", DataDefinitionsBase.LabelColumn, changeStatus.Label);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Label, " = @Label,");
				}
				
				if (changeStatus.LoadSpan.Position.State == LoadSpanState.Dirty)
				{
					base.DataAccessService.AddParameter("@Position", DataDefinitionsBase.PositionColumn, changeStatus.Position);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Position, " = @Position,");
				}
				
				if (changeStatus.LoadSpan.EudLabel.State == LoadSpanState.Dirty)
				{
					base.DataAccessService.AddParameter("@EudLabel", DataDefinitionsBase.EudLabelColumn, changeStatus.EudLabel);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.EudLabel, " = @EudLabel,");
				}
				
				if (changeStatus.LoadSpan.Type.State == LoadSpanState.Dirty)
				{
					base.DataAccessService.AddParameter("@Type", DataDefinitionsBase.TypeColumn, (Int32) changeStatus.Type);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Type, " = @Type,");
				}
				
				// Remove trailing ","
				updateStatement.Remove(updateStatement.Length - 1, 1);

				// Append where clause
				updateStatement.Append(" WHERE ID = @identifier");

				// Set parameters
				base.DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, changeStatus.Identifier);

				// Run the update
				base.DataAccessService.Execute(CommandType.Text, updateStatement.ToString());
			}
			catch (SqlException sqlException)
			{
				// Error 1205 is the SQL Server deadlock-victim error. The single retry rebuilds
				// the statement and its parameters from the entity's current dirty state.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					// Log the deadlock
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					// Clear the parameters
					base.DataAccessService.ClearParameters();
					
					// Re-try the procedure
					Update(changeStatus, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Clean up the parameter collection
				base.DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Returns a new <see cref="Fenvolia.cSupport.Entities.ChangeStatus"/> instance filled with the DataReader's current record.
		/// </summary>
		/// <param name="changeStatus">The changeStatus intance to load.</param>
		/// <returns>A <see cref="Fenvolia.cSupport.Entities.ChangeStatus"/>.</returns>
		protected ChangeStatus Load(ChangeStatusBase changeStatus)
		{
			// Validate input
			ValidateEntity(changeStatus, "changeStatus");

			// Prepare the where clause
			EntityQuery entityQuery = new EntityQuery();
			// The condition is qualified with the table name so that it stays unambiguous when the
			// query adds joins.
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			// Load Entity
			try
			{
				// The parameter must be added before Load builds and runs the reader. The finally
				// block clears it on both the success path and the not-found path.
				base.DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, changeStatus.Identifier);

				return Load(changeStatus, entityQuery);
			}
			finally
			{
				// Clean up the parameter collection
				base.DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Returns a new <see cref="Fenvolia.cSupport.Entities.ChangeStatus"/> instance filled with the DataReader's current record.
		/// </summary>
		/// <param name="changeStatus">The changeStatus intance to load.</param>
		/// <param name="entityQuery">The entityQuery instance to use for filtering.</param>
		/// <returns>A <see cref="Fenvolia.cSupport.Entities.ChangeStatus"/>.</returns>
		protected ChangeStatus Load(ChangeStatusBase changeStatus, EntityQuery entityQuery)
		{
			return Load(changeStatus, entityQuery, true);
		}

		/// <summary>
		/// Returns a new <see cref="Fenvolia.cSupport.Entities.ChangeStatus"/> instance filled with the DataReader's current record.
		/// </summary>
		/// <param name="changeStatus">The changeStatus intance to load.</param>
		/// <param name="entityQuery">The entityQuery instance to use for filtering.</param>
		/// <param name="reTryOnSqlException">A value indicating whether or not to re-try the stored procedure when a SQL exception occurs.</param>
		/// <returns>A <see cref="Fenvolia.cSupport.Entities.ChangeStatus"/>.</returns>
		private ChangeStatus Load(ChangeStatusBase changeStatus, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			// Validate input
			ValidateEntity(changeStatus, "changeStatus");

			// Load Entity
			IDataReader reader = null;
			try
			{
				reader = GetReader(changeStatus.LoadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					// The cast requires the argument to be a ChangeStatus, even though the
					// parameter type is ChangeStatusBase. This holds for instances passed in
					// through Fill as well.
					return LoadFromReader((ChangeStatus)changeStatus, reader);
				}
				else
				{
					// This overload treats a missing row as an error. The LoadSpan-only overload
					// returns null in that case.
					EntryNotFoundException entryNotFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					entryNotFoundException.AdditionalInformation.Add("Identifier", changeStatus.Identifier.ToString());
					throw entryNotFoundException;
				}
			}
			catch(SqlException sqlException)
			{
				// Only deadlock error 1205 is retried, and only once. The reader is closed before
				// the retry opens a new one.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					// Log the deadlock
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					if (reader != null)
					{
						// Close the open connection
						reader.Close();
					}

					// Re-try the procedure
					return Load(changeStatus, entityQuery, false);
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
		/// Returns a new <see cref="Fenvolia.cSupport.Entities.ChangeStatus"/> instance filled with the DataReader's current record.
		/// </summary>
		/// <param name="loadSpan">The load span to use for this instance.</param>
		/// <param name="entityQuery">The entityQuery instance to use for filtering.</param>
		/// <returns>A <see cref="Fenvolia.cSupport.Entities.ChangeStatus"/>.</returns>
		protected ChangeStatus Load(ChangeStatusLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Returns a new <see cref="Fenvolia.cSupport.Entities.ChangeStatus"/> instance filled with the DataReader's current record.
		/// </summary>
		/// <param name="loadSpan">The load span to use for this instance.</param>
		/// <param name="entityQuery">The entityQuery instance to use for filtering.</param>
		/// <param name="reTryOnSqlException">A value indicating whether or not to re-try the stored procedure when a SQL exception occurs.</param>
		/// <returns>A <see cref="Fenvolia.cSupport.Entities.ChangeStatus"/>.</returns>
		private ChangeStatus Load(ChangeStatusLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			// Validate input
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			// Load Entity
			IDataReader reader = null;
			try
			{
				reader = GetReader(loadSpan, entityQuery);

				// Only the first row is used. If several rows match the query, the rest are
				// ignored, and no row gives null.
				if (reader != null && reader.Read())
				{
					// The identifier is read from the row before the other columns.
					// GetColumnsToSelect always selects ID for this reason.
					ChangeStatus changeStatus = new ChangeStatus(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
					return LoadFromReader(changeStatus, reader);
				}

				// No record was found
				return null;
			}
			catch(SqlException sqlException)
			{
				// Only deadlock error 1205 is retried, and only once. The reader is closed before
				// the retry opens a new one.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					// Log the deadlock
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					if (reader != null)
					{
						// Close the open connection
						reader.Close();
					}

					// Re-try the procedure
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
		/// Returns a collection of <see cref="Fenvolia.cSupport.Entities.ChangeStatus"/>.
		/// </summary>
		/// <param name="loadSpan">The load span to use for this instance.</param>
		/// <param name="entityQuery">The entityQuery instance to use for filtering.</param>
		/// <returns>A <see cref="Fenvolia.cSupport.Entities.Collections.ChangeStatusCollection"/>.</returns>
		protected virtual ChangeStatusCollection LoadCollection(ChangeStatusLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// With no query, the timeout is 30 seconds. Otherwise the query's SqlTimeout is used.
			if (entityQuery != null)
			{
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}

			return LoadCollection(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Returns a collection of <see cref="Fenvolia.cSupport.Entities.ChangeStatus"/>.
		/// </summary>
		/// <param name="loadSpan">The load span to use for this instance.</param>
		/// <param name="entityQuery">The entityQuery instance to use for filtering.</param>
		/// <param name="commandTimeout">The command-timeout value to use for this instance.</param>
		/// <returns>A <see cref="Fenvolia.cSupport.Entities.Collections.ChangeStatusCollection"/>.</returns>
		protected virtual ChangeStatusCollection LoadCollection(ChangeStatusLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Returns a collection of <see cref="Fenvolia.cSupport.Entities.ChangeStatus"/>.
		/// </summary>
		/// <param name="loadSpan">The load span to use for this instance.</param>
		/// <param name="entityQuery">The entityQuery instance to use for filtering.</param>
		/// <param name="commandTimeout">The command-timeout value to use for this instance.</param>
		/// <param name="reTryOnSqlException">A value indicating whether or not to re-try the stored procedure when a SQL exception occurs.</param>
		/// <returns>A <see cref="Fenvolia.cSupport.Entities.Collections.ChangeStatusCollection"/>.</returns>
		private ChangeStatusCollection LoadCollection(ChangeStatusLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			// Validate input
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			// Prepare variables
			IDataReader reader = null;
			ChangeStatusCollection collection = new ChangeStatusCollection();

			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);

				// Load collection
				if (reader != null && reader.Read())
				{
					collection.IsLoading = true;

					// Initialize objects
					ChangeStatus changeStatus = null;

					do
					{
						changeStatus = new ChangeStatus(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
						collection.Add(LoadFromReader(changeStatus, reader));
					} while (reader.Read());

					collection.IsLoading = false;
				}
					
				// Return the collection
				return collection;
			}
			catch(SqlException sqlException)
			{
				// Only deadlock error 1205 is retried, and only once. The retry builds a new,
				// empty collection, so rows from the failed attempt are not kept.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					// Log the deadlock
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					if (reader != null)
					{
						// Close the open connection
						reader.Close();
					}

					// Re-try the procedure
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
		/// Gets the <see cref="Fenvolia.cSupport.Entities.ChangeStatus"/> total record count.
		/// </summary>
		/// <param name="entityQuery">The entityQuery instance to use for filtering.</param>
		/// <param name="includePendingDeletion">A value indicating whether or not to include records that are marked as pending deletion.</param>
		/// <returns>Total number of ChangeStatus entities.</returns>
		internal int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion)
		{
			// With no query, the timeout is 30 seconds. Otherwise the query's SqlTimeout is used.
			if (entityQuery != null)
			{
				return GetCollectionCount(entityQuery, includePendingDeletion, entityQuery.SqlTimeout);
			}

			return GetCollectionCount(entityQuery, includePendingDeletion, 30);
		}
		
		/// <summary>
		/// Gets <see cref="Fenvolia.cSupport.Entities.ChangeStatus"/> total record count.
		/// </summary>
		/// <param name="entityQuery">The entityQuery instance to use for filtering.</param>
		/// <param name="includePendingDeletion">A value indicating whether or not to include records that are marked as pending deletion.</param>
		/// <param name="commandTimeout">The command-timeout value to use for this instance.</param>
		/// <returns>Total number of ChangeStatus entities.</returns>
		internal int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, true);
		}

		/// <summary>
		/// Gets <see cref="Fenvolia.cSupport.Entities.ChangeStatus"/> total record count.
		/// </summary>
		/// <param name="entityQuery">The entityQuery instance to use for filtering.</param>
		/// <param name="includePendingDeletion">A value indicating whether or not to include records that are marked as pending deletion.</param>
		/// <param name="commandTimeout">The command-timeout value to use for this instance.</param>
		/// <param name="reTryOnSqlException">A value indicating whether or not to re-try the stored procedure when a SQL exception occurs.</param>
		/// <returns>Total number of ChangeStatus entities.</returns>
		private int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, int commandTimeout, bool reTryOnSqlException)
		{
			// Prepare the select statement
			StringBuilder selectStatement = new StringBuilder();
			// COUNT on the ID column counts every row that matches the filter and joins.
			selectStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			// Pending-deletion rows are left out with "!= 1". In SQL, a NULL PENDING_DELETION also
			// fails that comparison, so such rows are left out too.
			if (!includePendingDeletion)
			{
				if (entityQuery != null)
				{
					entityQuery.CustomWhereCondition += string.Format("{0}{1}.{2} != 1 ", string.IsNullOrEmpty(entityQuery.CustomWhereCondition) ? " " : " AND ", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
				}
				else
				{
					// With no query, the pending-deletion filter is the only WHERE clause.
					selectStatement.AppendFormat(" WHERE {0}.{1} != 1 ", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
				}
			}

			// Append joins
			if (entityQuery != null)
			{
				// The joins must come before the WHERE clause that the query resolves.
				selectStatement.Append(entityQuery.GetJoinStatement(null)); 
				selectStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			// Return the total number of records
			try
			{
				// COUNT returns int in SQL Server, so the scalar result can be unboxed directly as
				// Int32.
				return (Int32) base.DataAccessService.ExecuteScalar(CommandType.Text, selectStatement.ToString(), commandTimeout);
			}
			catch(SqlException sqlException)
			{
				// Only deadlock error 1205 is retried, and only once. This count uses no
				// parameters, so none need to be cleared before the retry.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					// Log the deadlock
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					// Re-try the procedure
					return GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Returns a data reader for the select statement built from the passed paramaters
		/// </summary>
		/// <param name="loadSpan">The load span to use for this instance.</param>
		/// <param name="entityQuery">The entityQuery instance to use for filtering.</param>
		/// <returns>A <see cref="System.Data.IDataReader"/>.</returns>
		protected IDataReader GetReader(ChangeStatusLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// This overload always uses 30 seconds. It does not read SqlTimeout from the query.
			return GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Returns a data reader for the select statement built from the passed paramaters
		/// </summary>
		/// <param name="loadSpan">The load span to use for this instance.</param>
		/// <param name="entityQuery">The entityQuery instance to use for filtering.</param>
		/// <param name="commandTimeout">The command-timeout value to use for this instance.</param>
		/// <returns>A <see cref="System.Data.IDataReader"/>.</returns>
		protected IDataReader GetReader(ChangeStatusLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			// Validate input
			ValidateLoadSpan(loadSpan, "loadSpan");

			// Prepare the cursor.
			IDataReader reader = null;

			// Prepare the select statment
			string selectStatment = GetSelectStatement(loadSpan, entityQuery);

			// Execute the select statement
			base.DataAccessService.Execute(CommandType.Text, selectStatment, out reader, commandTimeout);

			// Returns the reader
			return reader;
		}

		/// <summary>
		/// Returns a <see cref="Fenvolia.cSupport.Entities.ChangeStatus"/> object with the Properties filled with data from the data source
		/// </summary>
		/// <param name="changeStatus">The <see cref="Fenvolia.cSupport.Entities.ChangeStatus"/> to fill with data from the datasource.</param>
		/// <param name="reader">The datasource to load from.</param>
		/// <returns>A <see cref="Fenvolia.cSupport.Entities.ChangeStatus"/>.</returns>
		protected ChangeStatus LoadFromReader(ChangeStatus changeStatus, IDataReader reader)
		{
			// Validate input
			ValidateEntity(changeStatus, "changeStatus");

			// Dirty properties are skipped so that a reload never overwrites values that have not
			// been saved yet. The third argument of each helper call is the fallback value for
			// that property: empty string for labels, 0 for Position and Type, false for
			// PendingDeletion.
			if (changeStatus.LoadSpan.LoadProperties)
			{
				// Raise the flag to indicate you are loading properties from data source.
				changeStatus.SetLoadingStatus(true);
				
				if (changeStatus.LoadSpan.PendingDeletion.Load && changeStatus.LoadSpan.PendingDeletion.State != LoadSpanState.Dirty)
				{
					changeStatus.PendingDeletion = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.PendingDeletion, false);
				}
				
				if (changeStatus.LoadSpan.Label.Load && changeStatus.LoadSpan.Label.State != LoadSpanState.Dirty)
				{
					changeStatus.Label = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Label, String.Empty);
				}
				
				if (changeStatus.LoadSpan.Position.Load && changeStatus.LoadSpan.Position.State != LoadSpanState.Dirty)
				{
					changeStatus.Position = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Position, 0);
				}
				
				if (changeStatus.LoadSpan.EudLabel.Load && changeStatus.LoadSpan.EudLabel.State != LoadSpanState.Dirty)
				{
					changeStatus.EudLabel = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.EudLabel, String.Empty);
				}
				
				if (changeStatus.LoadSpan.Type.Load && changeStatus.LoadSpan.Type.State != LoadSpanState.Dirty)
				{
					changeStatus.Type = (ChangeStatusTypes) DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Type, 0);
				}

				// Lower the flag to indicate you are done loading properties from data source.
				changeStatus.SetLoadingStatus(false);
			}

			return changeStatus;
		}

		/// <summary>
		/// Returns a string to use for the SELECT statement.
		/// </summary>
		/// <param name="loadSpan">The load span to use for this instance.</param>
		/// <param name="entityQuery">The entityQuery instance to use for filtering.</param>
		/// <returns>A <see cref="System.String"/>.</returns>
		protected string GetSelectStatement(ChangeStatusLoadSpan loadSpan, EntityQuery entityQuery)
		{	
			// Validate input
			ValidateLoadSpan(loadSpan, "loadSpan");

			// Prepare the select statement
			StringBuilder selectStatement = new StringBuilder("SELECT ");

			// Prepare the column names
			string columnsClause = GetColumnsToSelect(loadSpan);
			selectStatement.Append(columnsClause);	

			// Prepare the sort expression
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// When paging, the sort expression goes into the ROW_NUMBER window instead of an
				// ORDER BY clause. SQL Server does not accept ORDER BY inside a derived table
				// unless TOP or OFFSET is also given. With no sort expression, rows are numbered
				// by ID.
				selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					selectStatement.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					selectStatement.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
				}
				selectStatement.Append(") as RowNum");
			}
	
			// Append name of table
			selectStatement.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			// Append joins
			if (entityQuery != null)
			{
				// Joins from the query come after FROM and before its resolved WHERE clause. A
				// null query gives an unfiltered select.
				selectStatement.Append(entityQuery.GetJoinStatement(null)); 
				selectStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			// Apply the sorting
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				// A plain ORDER BY is added only when there is no paging, because paging moves the
				// sort into ROW_NUMBER.
				selectStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}

			// Append paging
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// Paging wraps the inner query as a derived table aliased with the table name, so
				// the table-prefixed column list selects the same columns again without RowNum.
				// For example, StartRowIndex 20 and MaximumRows 10 give RowNum BETWEEN 21 AND 30,
				// because ROW_NUMBER starts at 1.
				selectStatement.Insert(0, string.Format("SELECT {0} FROM (", columnsClause));
				selectStatement.AppendFormat(@") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum",
					DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			// Return the select statement
			return selectStatement.ToString();
		}

		/// <summary>
		/// Returns a list of columns (delimited by a comma) to use for the SELECT statement.
		/// </summary>
		/// <param name="loadSpan">The load span to use for this instance.</param>
		/// <returns>A <see cref="System.String"/>.</returns>
		protected string GetColumnsToSelect(ChangeStatusLoadSpan loadSpan)
		{
			// Prepare the select statement
			StringBuilder selectStatement = new StringBuilder();
			
			// Cycle through each property available, and selectively
			// choose to load only load marked as True to load (or not dirty)
			selectStatement.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			// Each column here uses the same Load-and-not-Dirty condition as LoadFromReader, and
			// the two methods must stay in step. LoadFromReader reads by column name, so reading a
			// column that was not selected would fail at runtime.
			if (loadSpan.PendingDeletion.Load && loadSpan.PendingDeletion.State != LoadSpanState.Dirty)
			{
				selectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
			}

			if (loadSpan.Label.Load && loadSpan.Label.State != LoadSpanState.Dirty)
			{
				selectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Label);
			}

			if (loadSpan.Position.Load && loadSpan.Position.State != LoadSpanState.Dirty)
			{
				selectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Position);
			}

			if (loadSpan.EudLabel.Load && loadSpan.EudLabel.State != LoadSpanState.Dirty)
			{
				selectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.EudLabel);
			}

			if (loadSpan.Type.Load && loadSpan.Type.State != LoadSpanState.Dirty)
			{
				selectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Type);
			}

			return selectStatement.ToString();
		}

		/// <summary>
		/// Finds another non-deleted record whose label matches this entity's label, ignoring case.
		/// Only the first match is returned, and null means there is no duplicate. Unlike the other
		/// reads, this method does not retry on deadlock.
		/// </summary>
		internal virtual ChangeStatus GetDuplicateEntity(ChangeStatus changeStatus, ChangeStatusLoadSpan loadSpan)
		{
			// Validate input
			ValidateEntity(changeStatus, "changeStatus", false);
			ValidateLoadSpan(loadSpan, "loadSpan");

			// Prepare the cursor.
			IDataReader reader = null;

			// Prepare the where clause
			StringBuilder whereClause = new StringBuilder();
			whereClause.Append(DataDefinitionsBase.Identifier);
			// Excluding the entity's own identifier lets an existing record keep its own label
			// without being reported as its own duplicate.
			whereClause.Append(" != @identifier ");
			
			try
			{
				base.DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, changeStatus.Identifier);
				
				base.DataAccessService.AddParameter("@Label", DataDefinitionsBase.LabelColumn, changeStatus.Label);
				// Both sides are passed through LOWER, so labels such as "Open" and "OPEN" count
				// as duplicates.
				whereClause.Append(" AND LOWER(");
				whereClause.AppendFormat("[{0}]", DataDefinitionsBase.Label);
				whereClause.Append(") = LOWER(@Label)");
				
				// Records pending deletion do not block reuse of their label.
				whereClause.AppendFormat(" AND {0} != 1", DataDefinitionsBase.PendingDeletion);
				
				// Fetch entity
				EntityQuery entityQuery = new EntityQuery();
				entityQuery.CustomWhereCondition = whereClause.ToString();

				// Fetch
				reader = GetReader(loadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					ChangeStatus entity = new ChangeStatus(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
					return LoadFromReader(entity, reader);
				}

				return null;
			}
			finally
			{
				// Parameters are cleared on every exit path, including when a duplicate is
				// returned, so the next command starts with an empty parameter list.
				DataAccessService.ClearParameters();
				if (reader != null)
				{
					reader.Close();
				}
			}
		}
		
		#endregion
	
		#region DataDefinitionsBase

		// Because a generated class can then be subclassed should there be
		// a need for customization, we declare the constants here. A subclass
		// will shadow the base version by declaring its own version.
		internal class DataDefinitionsBase
		{
			// Table
			public const string Table = "CHANGE_STATUSES";
		
			// Identifier
			public const string Identifier = "ID";

			// Columns
			public const string PendingDeletion = "PENDING_DELETION";
			public const string Label = "LABEL";
			public const string Position = "POSITION";
			public const string EudLabel = "LABEL_EUD";
			public const string Type = "TYPE";

			// Column info
			public readonly static ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);
			/// <summary>
			/// The sizes given here are the parameter sizes. Both label parameters are declared as
			/// VarChar with length 20.
			/// </summary>
			public readonly static ColumnInfo PendingDeletionColumn = new ColumnInfo("PENDING_DELETION", ParameterType.Boolean, 1);
			/// <summary>
			/// The label parameter is declared as VarChar with length 20.
			/// </summary>
			public readonly static ColumnInfo LabelColumn = new ColumnInfo("LABEL", ParameterType.VarChar, 20);
			public readonly static ColumnInfo PositionColumn = new ColumnInfo("POSITION", ParameterType.Int32);
			public readonly static ColumnInfo EudLabelColumn = new ColumnInfo("LABEL_EUD", ParameterType.VarChar, 20);
			public readonly static ColumnInfo TypeColumn = new ColumnInfo("TYPE", ParameterType.Int32);

			// Helper methods
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// An empty alias falls back to the table name, so resolved names match the prefix
				// that GetColumnsToSelect uses.
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}

				// For example, with no alias, "Position DESC" becomes "CHANGE_STATUSES.POSITION
				// DESC".
				string resolveWith = tableAlias + ".";
			
				// Identifier
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", resolveWith + Identifier);
				}
			
				// Columns
				if (valueContainingPropertyName.Equals("PendingDeletion") || valueContainingPropertyName.StartsWith("PendingDeletion "))
				{
					return valueContainingPropertyName.Replace("PendingDeletion", resolveWith + PendingDeletion);
				}
				// "EudLabel" does not start with "Label", so it falls through to its own branch
				// below.
				if (valueContainingPropertyName.Equals("Label") || valueContainingPropertyName.StartsWith("Label "))
				{
					return valueContainingPropertyName.Replace("Label", resolveWith + Label);
				}
				if (valueContainingPropertyName.Equals("Position") || valueContainingPropertyName.StartsWith("Position "))
				{
					return valueContainingPropertyName.Replace("Position", resolveWith + Position);
				}
				if (valueContainingPropertyName.Equals("EudLabel") || valueContainingPropertyName.StartsWith("EudLabel "))
				{
					return valueContainingPropertyName.Replace("EudLabel", resolveWith + EudLabel);
				}
				if (valueContainingPropertyName.Equals("Type") || valueContainingPropertyName.StartsWith("Type "))
				{
					return valueContainingPropertyName.Replace("Type", resolveWith + Type);
				}

				// Only the six property names above can be used in sort and filter expressions.
				// Any other name throws.
				throw new NotSupportedException(String.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}
		}

		#endregion
	}
}
