using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;

using FW = mivaTix.Framework;

using Fenvolia.Exceptions;
using Fenvolia.Data.Access;
using Fenvolia.LoggingManagement;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Generated;

namespace Fenvolia.cSupport.Providers.Generated
{
	
	/// <summary>
	/// Generated data access for the WORKFLOW_APPROVAL_CYCLES table. Every statement takes its
	/// parameters from the shared DataAccessService list, so each method clears that list in a
	/// finally block. Otherwise a later statement would inherit stale or duplicate parameters.
	/// </summary>
	[ExportProvider(ProviderType.Generated)]
	internal abstract class WorkflowApprovalCycleProviderBase : ProviderBase
	{
		#region Fill methods
		
		/// <remarks>
		/// Returns a <see cref="WorkflowApprovalCycle"/> based on an identifier of type <see cref="System.Int32"/>.
		/// </remarks>
		/// <param name="identifier">
		/// The identifier of type <see cref="System.Int32"/> with which to retreive a <see cref="WorkflowApprovalCycle"/>.
		/// </param>
		/// <param name="loadSpan">
		/// A <see cref="WorkflowApprovalCycleLoadSpan"/> defining which properties should be set on the returned <see cref="WorkflowApprovalCycle"/> instance.
		/// </param>
		/// <returns>a <see cref="WorkflowApprovalCycle"/> if the identifier could be found; otherwise null.</returns>		
		internal virtual WorkflowApprovalCycle Get(System.Int32 identifier, WorkflowApprovalCycleLoadSpan loadSpan)
		{
		
			// Get throws EntryNotFoundException when no row matches, because it goes through the
			// entity overload of Load. It does not return null.
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");
			// The entity is created with the requested identifier and load span, and Load fills
			// its properties from the row.
			WorkflowApprovalCycle entity = new WorkflowApprovalCycle(identifier, loadSpan);
			return Load(entity);
		}
			
		/// <summary>
		/// Fill a <see cref="Fenvolia.cSupport.Entities.WorkflowApprovalCycle" /> entity instance.
		/// </summary>
		/// <remarks>
		/// Fill is used internally by the core library and is not for client usage,
		/// use <see cref="Get(System.Int32,WorkflowApprovalCycleLoadSpan)"/> to retreive instances of <see cref="Fenvolia.cSupport.Entities.WorkflowApprovalCycle" />.
		/// </remarks>
		/// <param name="workflowApprovalCycle">The entity instance to fill.</param>		
		internal virtual void Fill(WorkflowApprovalCycleBase workflowApprovalCycle)
		{		
			// Fill loads into the instance the caller passes in, using that instance's own
			// identifier and load span.
			Load(workflowApprovalCycle);
		}
		#endregion

		#region Insert methods

		/// <summary>
		/// Insert a new <see cref="Fenvolia.cSupport.Entities.WorkflowApprovalCycle" /> instance.
		/// </summary>
		/// <remarks>
		/// The <see cref="Fenvolia.cSupport.Entities.LoadSpans.WorkflowApprovalCycleLoadSpan"/>
		/// is used internally to determine which properties have been set with their appropriate values.
		/// </remarks>
		/// <param name="workflowApprovalCycle">
		/// The <see cref="Fenvolia.cSupport.Entities.WorkflowApprovalCycle" /> instance containing the data to insert.
		/// </param>
		internal virtual void Insert(WorkflowApprovalCycle workflowApprovalCycle)
		{
			Insert(workflowApprovalCycle, true);
		}
		
		/// <summary>
		/// The retry flag allows a single retry. The recursive call passes false, so a second
		/// deadlock is rethrown.
		/// </summary>
		private void Insert(WorkflowApprovalCycle workflowApprovalCycle, bool reTryOnSqlException)
		{
			ValidateEntity(workflowApprovalCycle, "workflowApprovalCycle", false);
			ValidateLoadSpan(workflowApprovalCycle.LoadSpan, "workflowApprovalCycle.LoadSpan");
			// This stays 0 unless the output parameter is read back after a successful execute.
			System.Int32 identifier = 0;

			try
			{
			
				StringBuilder statement = new StringBuilder(string.Concat("INSERT INTO ", DataDefinitionsBase.Table));
			
				// Only dirty properties become columns. If nothing is dirty, the row is inserted
				// with DEFAULT VALUES.
				if (workflowApprovalCycle.LoadSpan.IsDirty)
				{
				
					statement.Append(" (");
					StringBuilder values = new StringBuilder(" VALUES (");

					if (workflowApprovalCycle.LoadSpan.WorkflowGroupGuid.State == LoadSpanState.Dirty)
					{
						// Guid.Empty is written as NULL rather than as a guid value.
						if(workflowApprovalCycle.WorkflowGroupGuid == System.Guid.Empty)
							DataAccessService.AddParameter("@WorkflowGroupGuid", DataDefinitionsBase.WorkflowGroupGuidColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@WorkflowGroupGuid", DataDefinitionsBase.WorkflowGroupGuidColumn, workflowApprovalCycle.WorkflowGroupGuid);

						statement.AppendFormat("[{0}],", DataDefinitionsBase.WorkflowGroupGuid);
						values.Append("@WorkflowGroupGuid,");
					}

					if (workflowApprovalCycle.LoadSpan.Status.State == LoadSpanState.Dirty)
					{
					
						// The enum is stored as its Int32 value.
						DataAccessService.AddParameter("@Status", DataDefinitionsBase.StatusColumn, (System.Int32)workflowApprovalCycle.Status);

						statement.AppendFormat("[{0}],", DataDefinitionsBase.Status);
						values.Append("@Status,");
					}

					if (workflowApprovalCycle.LoadSpan.ApprovalCycle.State == LoadSpanState.Dirty)
					{
						// An unset or unsaved referenced cycle has no usable identifier yet, so
						// the foreign key is written as NULL.
						if(workflowApprovalCycle.ApprovalCycle == null || workflowApprovalCycle.ApprovalCycle.IsNew)
							DataAccessService.AddParameter("@ApprovalCycleIdentifier", DataDefinitionsBase.ApprovalCycleIdentifierColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@ApprovalCycleIdentifier", DataDefinitionsBase.ApprovalCycleIdentifierColumn, workflowApprovalCycle.ApprovalCycle.Identifier);

						statement.AppendFormat("[{0}],", DataDefinitionsBase.ApprovalCycleIdentifier);
						values.Append("@ApprovalCycleIdentifier,");
					}
				
					// Each column and value ends with a trailing comma. The last comma is removed
					// from both lists before they are closed, for example "([STATUS],[ID_CYCLE])
					// VALUES (@Status,@ApprovalCycleIdentifier)".
					statement.Remove(statement.Length - 1, 1);
					values.Remove(values.Length - 1, 1);
					values.Append(")");
					statement.Append(")");					
					statement.Append(values.ToString());
				}
				else
					statement.Append(" DEFAULT VALUES");
				
				// The new identity is returned in the same batch through an output parameter.
				// SCOPE_IDENTITY limits it to the row inserted by this statement.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				statement.Append(" SET @identifier = SCOPE_IDENTITY()");
				DataAccessService.Execute(CommandType.Text, statement.ToString());				
				DataAccessService.GetParameterValue("@identifier", out identifier);
			
			}
			catch (SqlException ex)
			{
				// Only error 1205, a deadlock victim, is retried. Every other SqlException is
				// rethrown unchanged.
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Error);
					// Parameters must be cleared before the retry because the retry adds the same
					// parameter names again.
					DataAccessService.ClearParameters();
					Insert(workflowApprovalCycle, false);
					// This return is required. The inner call has already set the identifier, and
					// falling through would overwrite it with 0.
					return;
				}
				else
					throw;
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
			// This runs only after a successful execute, so a failed insert leaves the entity's
			// identifier untouched.
			workflowApprovalCycle.SetIdentifier(identifier);
		}
		#endregion

		#region Update methods
		/// <summary>
		/// Update a <see cref="Fenvolia.cSupport.Entities.WorkflowApprovalCycle" /> instance.
		/// </summary>
		/// <remarks>
		/// The <see cref="Fenvolia.cSupport.Entities.LoadSpans.WorkflowApprovalCycleLoadSpan"/>
		/// is used internally to determine which properties have been set with their appropriate values.		
		/// </remarks>
		/// <param name="workflowApprovalCycle">
		/// The <see cref="Fenvolia.cSupport.Entities.WorkflowApprovalCycle" /> instance containing the data to update.
		/// </param>		
		internal virtual void Update(WorkflowApprovalCycle workflowApprovalCycle)
		{
			Update(workflowApprovalCycle, true);
		}
		
		private void Update(WorkflowApprovalCycle workflowApprovalCycle, bool reTryOnSqlException)
		{
			ValidateEntity(workflowApprovalCycle, "workflowApprovalCycle");
			ValidateLoadSpan(workflowApprovalCycle.LoadSpan, "workflowApprovalCycle.LoadSpan");
			// If no base property is dirty, no statement is sent at all.
			if(!workflowApprovalCycle.LoadSpan.IsBaseDirty)
				return;

			StringBuilder statement = new StringBuilder(string.Concat("UPDATE ", DataDefinitionsBase.Table, " SET "));

			try
			{
			
				if(workflowApprovalCycle.LoadSpan.WorkflowGroupGuid.State == LoadSpanState.Dirty)
				{
					if(workflowApprovalCycle.WorkflowGroupGuid == System.Guid.Empty)
						DataAccessService.AddParameter("@WorkflowGroupGuid", DataDefinitionsBase.WorkflowGroupGuidColumn, DBNull.Value);
					else
						DataAccessService.AddParameter("@WorkflowGroupGuid", DataDefinitionsBase.WorkflowGroupGuidColumn, workflowApprovalCycle.WorkflowGroupGuid);

					// Each assignment ends with a comma, and the last comma is stripped before the
					// WHERE clause is appended.
					statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.WorkflowGroupGuid, " = @WorkflowGroupGuid,");
				}

				if(workflowApprovalCycle.LoadSpan.Status.State == LoadSpanState.Dirty)
				{				
					DataAccessService.AddParameter("@Status", DataDefinitionsBase.StatusColumn, (System.Int32)workflowApprovalCycle.Status);

					statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Status, " = @Status,");
				}

				if(workflowApprovalCycle.LoadSpan.ApprovalCycle.State == LoadSpanState.Dirty)
				{
					if(workflowApprovalCycle.ApprovalCycle == null || workflowApprovalCycle.ApprovalCycle.IsNew)
						DataAccessService.AddParameter("@ApprovalCycleIdentifier", DataDefinitionsBase.ApprovalCycleIdentifierColumn, DBNull.Value);
					else
						DataAccessService.AddParameter("@ApprovalCycleIdentifier", DataDefinitionsBase.ApprovalCycleIdentifierColumn, workflowApprovalCycle.ApprovalCycle.Identifier);

					statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ApprovalCycleIdentifier, " = @ApprovalCycleIdentifier,");
				}				
		
				// Example result: "UPDATE WORKFLOW_APPROVAL_CYCLES SET [STATUS] = @Status WHERE ID
				// = @identifier".
				statement.Remove(statement.Length - 1, 1);
				statement.Append(" WHERE ID = @identifier");
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, workflowApprovalCycle.Identifier);
				DataAccessService.Execute(CommandType.Text, statement.ToString());
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Error);
					// Parameters are cleared so the retry can add the same names again. The outer
					// finally then clears the list a second time.
					DataAccessService.ClearParameters();
					Update(workflowApprovalCycle, false);
				}
				else
					throw;
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
		#endregion

		#region Load methods
				
		/// <summary>
		/// Load the data for a specified instance of <see cref="Fenvolia.cSupport.Entities.WorkflowApprovalCycle" />.
		/// </summary>
		/// <param name="workflowApprovalCycle">An instance of <see cref="Fenvolia.cSupport.Entities.WorkflowApprovalCycle" />.</param>
		protected WorkflowApprovalCycle Load(WorkflowApprovalCycleBase workflowApprovalCycle)
		{
			ValidateEntity(workflowApprovalCycle, "workflowApprovalCycle");
			EntityQuery query = new EntityQuery();
			// The condition refers to @identifier, so the parameter must be added before the
			// reader executes.
			query.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			try
			{			
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, workflowApprovalCycle.Identifier);
				// The parameter list is cleared in finally even when the lookup throws
				// EntryNotFoundException.
				return Load(workflowApprovalCycle, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}			
		}
		/// <summary>
		/// Load the data for a specified <see cref="Fenvolia.cSupport.Entities.WorkflowApprovalCycle" /> instance using the
		/// supplied <see cref="EntityQuery"/> instance.
		/// </summary>		
		/// <param name="workflowApprovalCycle">An instance of <see cref="Fenvolia.cSupport.Entities.WorkflowApprovalCycle" />.</param>		
		/// <param name="entityQuery">
		/// An instance implementing the <see cref="EntityQuery"/> interface.
		/// For example <see cref="Fenvolia.cSupport.Entities.WorkflowApprovalCycleQuery" />.
		/// </param>
		protected WorkflowApprovalCycle Load(WorkflowApprovalCycleBase workflowApprovalCycle, EntityQuery entityQuery)
		{
			return Load(workflowApprovalCycle, entityQuery, true);
		}
		
		private WorkflowApprovalCycle Load(WorkflowApprovalCycleBase workflowApprovalCycle, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(workflowApprovalCycle, "workflowApprovalCycle");
			
			IDataReader reader = null;			
			try
			{
				reader = GetReader(workflowApprovalCycle.LoadSpan, entityQuery);
				// Only the first row is read. A missing row is an error on this path, while the
				// load span overload returns null instead.
				if (reader != null && reader.Read())
					return LoadFromReader((WorkflowApprovalCycle)workflowApprovalCycle, reader);
				else
				{
					EntryNotFoundException entryNotFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					entryNotFoundException.AdditionalInformation.Add("Identifier", workflowApprovalCycle.Identifier.ToString());
					throw entryNotFoundException;
				}
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{			
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Error);
					// The reader is closed before the retry because the retry opens a new reader
					// for the same statement.
					if (reader != null)
						reader.Close();
					return Load(workflowApprovalCycle, entityQuery, false);
				}
				else
					throw;
			}
			finally
			{			
				if (reader != null)
					reader.Close();
			}		
		}

		/// <summary>
		/// Load the first <see cref="Fenvolia.cSupport.Entities.WorkflowApprovalCycle" /> returned by the
		/// supplied <see cref="EntityQuery"/> instance.
		/// </summary>
		/// <param name="loadSpan">
		/// A <see cref="WorkflowApprovalCycleLoadSpan" /> containing the properties that should be loaded for the returned <see cref="WorkflowApprovalCycle" />.
		/// </param>
		/// <param name="entityQuery">
		/// An instance implementing the <see cref="EntityQuery"/> interface.
		/// For example <see cref="Fenvolia.cSupport.Entities.WorkflowApprovalCycleQuery" />.
		/// </param>
		/// <returns>a <see cref="WorkflowApprovalCycle"/> if an entry could be found; otherwise null.</returns>
		protected WorkflowApprovalCycle Load(WorkflowApprovalCycleLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		private WorkflowApprovalCycle Load(WorkflowApprovalCycleLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			try
			{
				reader = GetReader(loadSpan, entityQuery);
				// The identifier comes from the row itself, because the caller supplies no entity.
				if (reader != null && reader.Read())
					return LoadFromReader(
						new WorkflowApprovalCycle(
							DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0),
							loadSpan),
						reader);
				else
					return null;
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Error);
					if (reader != null)
						reader.Close();
					return Load(loadSpan, entityQuery, false);
				}
				else
					throw;
			}
			finally
			{
				if (reader != null)
					reader.Close();
			}
		}
		#endregion

		#region LoadCollection methods

		/// <summary>
		/// Load the data for a collection of <see cref="Fenvolia.cSupport.Entities.WorkflowApprovalCycle" /> instances using the
		/// supplied <see cref="EntityQuery"/> instance.
		/// </summary>						
		/// <param name="loadSpan">
		/// A <see cref="WorkflowApprovalCycleLoadSpan" /> containing the properties that should be loaded for each returned <see cref="WorkflowApprovalCycle" />.
		/// </param>
		/// <param name="entityQuery">
		/// An instance implementing the <see cref="EntityQuery"/> interface.
		/// For example <see cref="Fenvolia.cSupport.Entities.WorkflowApprovalCycleQuery" />.
		/// </param>
		protected virtual WorkflowApprovalCycleCollection LoadCollection(WorkflowApprovalCycleLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Without a query, the command timeout falls back to 30 seconds. Otherwise the query's
			// SqlTimeout is used.
			if (entityQuery != null)
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			else
				return LoadCollection(loadSpan, entityQuery, 30);
		}
		/// <summary>
		/// Load the data for a collection of <see cref="Fenvolia.cSupport.Entities.WorkflowApprovalCycle" /> instances using the
		/// supplied <see cref="EntityQuery"/> instance.	
		/// </summary>							
		/// <param name="loadSpan">
		/// A <see cref="WorkflowApprovalCycleLoadSpan" /> containing the properties that should be loaded for each returned <see cref="WorkflowApprovalCycle" />.
		/// </param>
		/// <param name="entityQuery">
		/// An instance implementing the <see cref="EntityQuery"/> interface.
		/// For example <see cref="Fenvolia.cSupport.Entities.WorkflowApprovalCycleQuery" />.
		/// </param>
		/// <param name="commandTimeout">
		/// An <see cref="System.Int32"/> value representing the time in seconds to wait for the SQL server to retrive the data.		
		/// <para>The default application value should be at least 30.</para>
		/// </param>		
		protected virtual WorkflowApprovalCycleCollection LoadCollection(WorkflowApprovalCycleLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{			
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		private WorkflowApprovalCycleCollection LoadCollection(WorkflowApprovalCycleLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{			
			ValidateLoadSpan(loadSpan, "loadSpan");
			IDataReader reader = null;
			// An empty result returns this empty collection, never null.
			WorkflowApprovalCycleCollection workflowApprovalCycleCollection = new WorkflowApprovalCycleCollection();
			
			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);
				if (reader != null && reader.Read())
				{
					// IsLoading brackets the adds so the collection can tell rows loaded from the
					// database apart from later additions.
					workflowApprovalCycleCollection.IsLoading = true;
					WorkflowApprovalCycle workflowApprovalCycle = null;
					
					do
					{
						workflowApprovalCycle = new WorkflowApprovalCycle(
							DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0),
							loadSpan);
						workflowApprovalCycleCollection.Add(LoadFromReader(workflowApprovalCycle, reader));
					
					}
					while (reader.Read());
					workflowApprovalCycleCollection.IsLoading = false;
				}
				return workflowApprovalCycleCollection;
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{					
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Error);
					if (reader != null)
						reader.Close();
					return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				else
					throw;
			}
			finally
			{
				if (reader != null)
					reader.Close();
			}				
		}
		#endregion

		#region GetCollectionCount methods

		/// <summary>
		/// Count the amount of entries that a specified <see cref="EntityQuery"/> instance will return.
		/// </summary>		
		/// <param name="entityQuery">
		/// An instance implementing the <see cref="EntityQuery"/> interface.
		/// For example <see cref="Fenvolia.cSupport.Entities.WorkflowApprovalCycleQuery" />.
		/// </param>
		/// <returns>An <see cref="System.Int32"/> representation of the amount of entries that the supplied query will return.</returns>
		internal Int32 GetCollectionCount(EntityQuery entityQuery)
		{			
			if (entityQuery != null)
				return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			else
				return GetCollectionCount(entityQuery, 30);
		}
		
		/// <summary>
		/// Count the amount of entries that a specified <see cref="EntityQuery"/> instance will return.
		/// </summary>		
		/// <param name="entityQuery">
		/// An instance implementing the <see cref="EntityQuery"/> interface.
		/// For example <see cref="Fenvolia.cSupport.Entities.WorkflowApprovalCycleQuery" />.
		/// </param>
		/// <param name="commandTimeout">
		/// An <see cref="System.Int32"/> value representing the time in seconds to wait for the SQL server to retrive the data.		
		/// <para>The default application value should be at least 30.</para>
		/// </param>
		/// <returns>An <see cref="System.Int32"/> representation of the amount of entries that the supplied query will return.</returns>
		internal Int32 GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}
		private Int32 GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{			
			StringBuilder sql = new StringBuilder();
			// This uses the same join and WHERE building as GetSelectStatement, so the count
			// matches the unpaged select. Sorting and paging do not apply to a count.
			sql.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			
			if (entityQuery != null)
			{
				sql.Append(
					entityQuery.GetJoinStatement(
						new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)
						)
					);
				sql.Append(
					entityQuery.GetResolvedWhereClause(
						new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)
						)
					);
			}			

			try
			{			
				// The cast assumes COUNT returns an Int32 scalar, which SQL Server COUNT does.
				return (Int32)DataAccessService.ExecuteScalar(
						CommandType.Text,
						sql.ToString(), commandTimeout
					);
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Error);
					// There is no reader or parameter list to reset here before the single retry.
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
					throw;
			}
		}

		#endregion

		#region GetReader methods

		/// <summary>
		/// Get a <see cref="IDataReader"/> instance based on a <see cref="Fenvolia.cSupport.Entities.Generated.WorkflowApprovalCycleBase" /> instance.
		/// </summary>
		/// <param name="loadSpan">
		/// A <see cref="WorkflowApprovalCycleLoadSpan" /> containing the properties that should be loaded.
		/// </param>
		/// <param name="entityQuery">
		/// An instance implementing the <see cref="EntityQuery"/> interface, for example <see cref="Fenvolia.cSupport.Entities.WorkflowApprovalCycleQuery" />.
		/// </param>
		/// <returns>A populated <see cref="IDataReader"/> instance.</returns>
		protected IDataReader GetReader(WorkflowApprovalCycleLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// This overload always uses a 30-second command timeout.
			return GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Get a <see cref="IDataReader"/> instance based on a <see cref="Fenvolia.cSupport.Entities.Generated.WorkflowApprovalCycleBase" /> instance.
		/// </summary>
		/// <param name="loadSpan">
		/// A <see cref="WorkflowApprovalCycleLoadSpan" /> containing the properties that should be loaded.
		/// </param>
		/// <param name="entityQuery">
		/// An instance implementing the <see cref="EntityQuery"/> interface, for example <see cref="Fenvolia.cSupport.Entities.WorkflowApprovalCycleQuery" />.
		/// </param>
		/// <param name="commandTimeout">
		/// An <see cref="System.Int32"/> value representing the time in seconds to wait for the SQL server to retrive the data.		
		/// <para>The default application value should be at least 30.</para>
		/// </param>
		/// <returns>A populated <see cref="IDataReader"/> instance.</returns>
		protected IDataReader GetReader(WorkflowApprovalCycleLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			IDataReader reader = null;
			string statement = GetSelectStatement(loadSpan, entityQuery);
									
			// The caller owns the returned reader and must close it. Every caller shown does so in
			// finally.
			DataAccessService.Execute(CommandType.Text, statement, out reader, commandTimeout);
			return reader;			
		}

		#endregion

		#region LoadFromReader method
		/// <summary>
		/// Loads a <see cref="Fenvolia.cSupport.Entities.Generated.WorkflowApprovalCycleBase" />.
		/// </summary>
		/// <param name="workflowApprovalCycle">The instance of <see cref="Fenvolia.cSupport.Entities.Generated.WorkflowApprovalCycleBase" /> to fill.</param>
		/// <param name="reader">The <see cref="IDataReader"/> to use as source.</param>
		/// <returns>A populated instance of <see cref="Fenvolia.cSupport.Entities.Generated.WorkflowApprovalCycleBase" />.</returns>
		protected WorkflowApprovalCycle LoadFromReader(WorkflowApprovalCycle workflowApprovalCycle, IDataReader reader)
		{
			ValidateEntity(workflowApprovalCycle, "workflowApprovalCycle");
			// When LoadProperties is false, the entity is returned with only the identifier it was
			// built with.
			if (workflowApprovalCycle.LoadSpan.LoadProperties)
			{
				// The loading status brackets the property sets so they are marked as loaded
				// values rather than user edits.
				workflowApprovalCycle.SetLoadingStatus(true);
				// Dirty properties are skipped so that unsaved in-memory changes are not
				// overwritten by database values. GetColumnsToSelect omits the same columns.
				if (workflowApprovalCycle.LoadSpan.WorkflowGroupGuid.Load && workflowApprovalCycle.LoadSpan.WorkflowGroupGuid.State != LoadSpanState.Dirty)
					workflowApprovalCycle.WorkflowGroupGuid = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.WorkflowGroupGuid, System.Guid.Empty);
				if (workflowApprovalCycle.LoadSpan.Status.Load && workflowApprovalCycle.LoadSpan.Status.State != LoadSpanState.Dirty)
					workflowApprovalCycle.Status = (ApprovalStatus)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Status, -1);
				if (workflowApprovalCycle.LoadSpan.ApprovalCycle.Load && workflowApprovalCycle.LoadSpan.ApprovalCycle.State != LoadSpanState.Dirty)
				{
					int v = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ApprovalCycleIdentifier, 0);
					// A positive key keeps the existing ApprovalCycle instance when it already has
					// that identifier. A new instance is created only when the key differs.
					if (v > 0)
					{
						if (v != workflowApprovalCycle.ApprovalCycle.Identifier)
							workflowApprovalCycle.ApprovalCycle = new ApprovalCycle(v);
					}
					else
						workflowApprovalCycle.ApprovalCycle = new ApprovalCycle();
				}

				workflowApprovalCycle.SetLoadingStatus(false);
			}
			return workflowApprovalCycle;
		}
		#endregion

		#region GetSelectStatement method

		/// <summary>
		/// Build a <see cref="System.String"/> representation of  
		/// the SQL statement which will be based on a <see cref="Fenvolia.cSupport.Entities.Generated.WorkflowApprovalCycleBase" /> instance.
		/// </summary>
		/// <param name="loadSpan">
		/// A <see cref="WorkflowApprovalCycleLoadSpan" /> containing the properties that should be loaded.
		/// </param>
		/// <param name="entityQuery">
		/// An instance implementing the <see cref="EntityQuery"/> interface, for example <see cref="Fenvolia.cSupport.Entities.WorkflowApprovalCycleQuery" />.
		/// </param>
		/// <returns>A <see cref="System.String"/> representation of a select statement.</returns>
		protected string GetSelectStatement(WorkflowApprovalCycleLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			StringBuilder builder = new StringBuilder("SELECT ");
			string columns = GetColumnsToSelect(loadSpan);
			builder.Append(columns);
			// In paging mode a ROW_NUMBER column is added, ordered by the sort expression or by ID
			// when no sort expression is given.
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				builder.Append(", ROW_NUMBER() OVER(ORDER BY ");
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
					builder.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				else
					builder.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
				builder.Append(") as RowNum");
			}
			builder.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);
			if (entityQuery != null)
			{
				builder.Append(
					entityQuery.GetJoinStatement(
						new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)
						)
					);
				builder.Append(
					entityQuery.GetResolvedWhereClause(
						new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)
						)
					);
			}
			// ORDER BY is added only when paging is off. SQL Server rejects ORDER BY inside the
			// derived table that paging wraps around this select.
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
				builder.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// The outer select reuses the table-qualified column list. The derived table is
				// aliased with the table name so names like WORKFLOW_APPROVAL_CYCLES.ID still
				// resolve and RowNum stays hidden.
				builder.Insert(0, string.Format("SELECT {0} FROM (", columns));
				// StartRowIndex is zero-based and RowNum is one-based. For example, StartRowIndex
				// 20 with MaximumRows 10 gives BETWEEN 21 AND 30.
				builder.AppendFormat(
					") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum",
						DataDefinitionsBase.Table,
						(entityQuery.StartRowIndex + 1).ToString(),
						(entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}
			return builder.ToString();
		}

		/// <summary>
		/// Build a <see cref="System.String"/> representation of  
		/// the columns that should be selected using a <see cref="WorkflowApprovalCycleLoadSpan"/> as source.
		/// </summary>
		/// <param name="loadSpan">
		/// A <see cref="WorkflowApprovalCycleLoadSpan" /> containing the properties that should be loaded.
		/// </param>
		/// <returns>A <see cref="System.String"/> representation of the columns to select when querying the database.</returns>
		protected string GetColumnsToSelect(WorkflowApprovalCycleLoadSpan loadSpan)
		{
			StringBuilder result = new StringBuilder();

			// ID is always selected because every reader path builds the entity from it.
			result.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			// Dirty properties are not selected because LoadFromReader would not overwrite them
			// anyway.
			if (loadSpan.WorkflowGroupGuid.Load && loadSpan.WorkflowGroupGuid.State != LoadSpanState.Dirty)
				result.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WorkflowGroupGuid);
			if (loadSpan.Status.Load && loadSpan.Status.State != LoadSpanState.Dirty)
				result.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Status);
			if (loadSpan.ApprovalCycle.Load && loadSpan.ApprovalCycle.State != LoadSpanState.Dirty)
				result.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ApprovalCycleIdentifier);
		
			return result.ToString();
		}

		#endregion

		#region DataDefinitions class
		/// <summary>
		/// This class holds the metadata associated with <see cref="Fenvolia.cSupport.Entities.Generated.WorkflowApprovalCycleBase" />.
		/// This class should not be used by external code.  Use the derived class and/or
		/// <see cref="Fenvolia.cSupport.Entities.WorkflowApprovalCycleQuery"/> and <see cref="Fenvolia.cSupport.Entities.WorkflowApprovalCycleSortOrder"/> classes for querying functionality.
		/// </summary>
		internal class DataDefinitionsBase
		{		
			#region Names
			/// <summary>
			/// Represents the name of the database table that the <see cref="Fenvolia.cSupport.Entities.Generated.WorkflowApprovalCycleBase" /> type maps to.
			/// </summary>
			public const string Table = "WORKFLOW_APPROVAL_CYCLES";
			/// <summary>
			/// Represents the name of the Identifier field in the database.
			/// </summary>
			public const string Identifier = "ID";
			/// <summary>
			/// Represents the name of the WorkflowGroupGuid field in the database.
			/// </summary>
			public const string WorkflowGroupGuid = "WORKFLOW_GROUP_GUID";
			/// <summary>
			/// Represents the name of the Status field in the database.
			/// </summary>
			public const string Status = "STATUS";
			/// <summary>
			/// Represents the name of the ApprovalCycleIdentifier field in the database.
			/// </summary>
			public const string ApprovalCycleIdentifier = "ID_CYCLE";
			#endregion

			#region Columns
			/// <summary>
			/// Represents the metdata for the table field <see cref="DataDefinitionsBase.Identifier"/>.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Int32);

			/// <summary>
			/// Represents the metdata for the table field <see cref="DataDefinitionsBase.WorkflowGroupGuid"/>.
			/// </summary>
			public static readonly ColumnInfo WorkflowGroupGuidColumn = new ColumnInfo(WorkflowGroupGuid, ParameterType.Guid, 16);

			/// <summary>
			/// Represents the metdata for the table field <see cref="DataDefinitionsBase.Status"/>.
			/// </summary>
			public static readonly ColumnInfo StatusColumn = new ColumnInfo(Status, ParameterType.Int32);

			/// <summary>
			/// Represents the metdata for the table field <see cref="DataDefinitionsBase.ApprovalCycleIdentifier"/>.
			/// </summary>
			public static readonly ColumnInfo ApprovalCycleIdentifierColumn = new ColumnInfo(ApprovalCycleIdentifier, ParameterType.Int32);
			#endregion

			#region ResolvePropertyName method
			/// <summary>
			/// Extract the name of the database field and append a supplied table alias.
			/// </summary>
			/// <param name="valueContainingPropertyName">A <see cref="System.String"/> containing the property name.</param>
			/// <param name="tableAlias">A <see cref="System.String"/> representation of the table name, or alias for the table, to append for the field in the database.</param>
			/// <returns>The <see cref="System.String"/> equivilent of the property name with the supplied table alias appended.</returns>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{

				// With no alias, fields are qualified with the table name itself.
				if (string.IsNullOrEmpty(tableAlias))
					tableAlias = Table;
				string table = tableAlias + ".";

				#region check if the query contains a property from the ApprovalCycle entity
				// Properties of the related cycle are delegated with the alias
				// APPROVAL_CYCLES__ID_CYCLE. This alias must match the one AddJoinsForPropertyName
				// uses for the join.
				if (valueContainingPropertyName.StartsWith("ApprovalCycle."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("ApprovalCycle.", string.Empty);
					return ApprovalCycleProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "APPROVAL_CYCLES", ApprovalCycleIdentifier));
				}
				#endregion
				// The property must be the whole value or be followed by a space. For example,
				// "Status DESC" becomes "WORKFLOW_APPROVAL_CYCLES.STATUS DESC".
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
					return valueContainingPropertyName.Replace("Identifier", table + Identifier);
				else if (valueContainingPropertyName.Equals("WorkflowGroupGuid") || valueContainingPropertyName.StartsWith("WorkflowGroupGuid "))
					return valueContainingPropertyName.Replace("WorkflowGroupGuid", table + WorkflowGroupGuid);
				else if (valueContainingPropertyName.Equals("Status") || valueContainingPropertyName.StartsWith("Status "))
					return valueContainingPropertyName.Replace("Status", table + Status);

				 // Any other property name, including a null-free string that matches none of the
				 // above, is rejected.
				 throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}
			#endregion

			#region AddJoinsForPropertyName method
			/// <summary>
			/// Adds the necessary join statements to a <see cref="List&lt;string&gt;"/> to join other database tables to the 
			/// current <see cref="Fenvolia.cSupport.Entities.Generated.WorkflowApprovalCycleBase" />.
			/// </summary>
			/// <param name="valueContainingPropertyName">A <see cref="System.String"/> containing the property name.</param>
			/// <param name="joins">The <see cref="List&lt;string&gt;"/> to which the join statement will be appended.</param>
			/// <param name="innerJoin">A <see cref="System.Boolean"/> indicating wether or not the join should be marked as a "inner join" or a "left outer join".</param>			
			/// <param name="tableAlias">A <see cref="System.String"/> representation of the table name, or alias for the table, to append for the field in the database.</param>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				#region check if the query contains a property from the ApprovalCycle entity
				// Only ApprovalCycle properties need a join. Local properties add nothing to the
				// list.
				if (valueContainingPropertyName.StartsWith("ApprovalCycle."))
				{
					string joinTableAlias = null;
					if (string.IsNullOrEmpty(tableAlias))
						tableAlias = Table;
					joinTableAlias = string.Format("{0}__{1}", "APPROVAL_CYCLES", ApprovalCycleIdentifier);
					// The join is added once per alias, however many ApprovalCycle properties the
					// query uses. An example is " LEFT OUTER JOIN APPROVAL_CYCLES AS
					// APPROVAL_CYCLES__ID_CYCLE ON WORKFLOW_APPROVAL_CYCLES.ID_CYCLE =
					// APPROVAL_CYCLES__ID_CYCLE.ID".
					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "APPROVAL_CYCLES", joinTableAlias, tableAlias, ApprovalCycleIdentifier, Identifier));
					valueContainingPropertyName = valueContainingPropertyName.Replace("ApprovalCycle.", string.Empty);
					// Nested properties are passed on with the join alias so deeper joins chain
					// from the joined table.
					ApprovalCycleProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				#endregion
			}
			#endregion
		}
		#endregion
	}
}
