#pragma warning disable 109
namespace Fenvolia.cSupport.Providers.Generated
{
	#region WorkflowApprovalCycleHistoryProviderBase

	/// <summary>
	/// This class is the base class for any <see cref="WorkflowApprovalCycleHistoryProvider"/> implementation.
	/// </summary>
	internal abstract class WorkflowApprovalCycleHistoryProviderBase : ProviderBase
	{
		#region GetById

		#region GetById

		/// <summary>
		/// Retrieves an existing <see cref="WorkflowApprovalCycleHistory"/> instance with the supplied <c>identifier</c>.
		/// </summary>
		internal virtual Fenvolia.cSupport.Entities.WorkflowApprovalCycleHistory Get(int identifier, Fenvolia.cSupport.Entities.LoadSpans.WorkflowApprovalCycleHistoryLoadSpan loadSpan)
		{
			// The new instance carries only the identifier and the load span. Load then fills it,
			// and throws EntryNotFoundException when no row has this ID.
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			Fenvolia.cSupport.Entities.WorkflowApprovalCycleHistory workflowApprovalCycleHistory = new Fenvolia.cSupport.Entities.WorkflowApprovalCycleHistory(identifier, loadSpan);
			return Load(workflowApprovalCycleHistory);
		} // Get

		#endregion GetById

		#region Fill

		/// <summary>
		/// Fills the supplied <see cref="WorkflowApprovalCycleHistory"/> instance with the values stored in the persistence layer.
		/// </summary>
		/// <param name="workflowApprovalCycleHistory">The instance that should be filled.</param>
		internal virtual void Fill(Fenvolia.cSupport.Entities.Generated.WorkflowApprovalCycleHistoryBase workflowApprovalCycleHistory)
		{
			// Fills the given instance in place; the reference that Load returns is not needed
			// here.
			Load(workflowApprovalCycleHistory);
		} // Fill

		#endregion Fill

		#endregion GetById

		#region Insert

		/// <summary>
		/// Inserts the <see cref="WorkflowApprovalCycleHistory"/> instance into the persistence layer and sets its identifier.
		/// </summary>
		/// <param name="workflowApprovalCycleHistory">The instance that should be persisted.</param>
		internal virtual void Insert(Fenvolia.cSupport.Entities.WorkflowApprovalCycleHistory workflowApprovalCycleHistory)
		{
			// The public entry enables one retry after a deadlock. The retry itself passes false,
			// so at most two attempts are made.
			Insert(workflowApprovalCycleHistory, true);
		}
		
		/// <summary>
		/// Generates an SQL statement using the supplied <see cref="WorkflowApprovalCycleHistory"/> instance and executes it using the <see cref="IDataAccessService"/>.
		/// If the insert operation resulted in a SQL deadlock or connection error, the insert statement
		/// will be executed one more time.
		/// </summary>
		/// <param name="workflowApprovalCycleHistory">The container for the values that will be supplied to the insert statement.</param>
		private void Insert(Fenvolia.cSupport.Entities.WorkflowApprovalCycleHistory workflowApprovalCycleHistory, bool reTryOnSqlException)
		{
			ValidateEntity(workflowApprovalCycleHistory, "workflowApprovalCycleHistory", false);
			ValidateLoadSpan(workflowApprovalCycleHistory.LoadSpan, "workflowApprovalCycleHistory.LoadSpan");
			
			int identifierValue = 0;
			try
			{
				System.Text.StringBuilder insertStatement = new System.Text.StringBuilder("INSERT INTO WORKFLOW_APPROVAL_CYCLES_HISTORY_RELATIONSHIP");
				if (workflowApprovalCycleHistory.LoadSpan.IsDirty)
				{
					insertStatement.Append(" (");
					System.Text.StringBuilder values = new System.Text.StringBuilder(" VALUES (");
					// Only Dirty properties become columns of the insert. Any column that is left
					// out receives its database default.
					if (workflowApprovalCycleHistory.LoadSpan.IsAfter.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@IsAfter", DataDefinitionsBase.IsAfterColumn, workflowApprovalCycleHistory.IsAfter);
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.IsAfter);
						values.Append("@IsAfter,");
					}
					if (workflowApprovalCycleHistory.LoadSpan.Synopsis.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						if (workflowApprovalCycleHistory.Synopsis == null)
						{
							// A null synopsis is stored as NULL. LoadFromReader passes
							// string.Empty as the fallback for this column when it reads the value
							// back.
							DataAccessService.AddParameter("@Synopsis", DataDefinitionsBase.SynopsisColumn, System.DBNull.Value);
						}
						else
						{
							// SynopsisColumn declares this parameter as VarChar with a length of
							// 50.
							DataAccessService.AddParameter("@Synopsis", DataDefinitionsBase.SynopsisColumn, workflowApprovalCycleHistory.Synopsis);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.Synopsis);
						values.Append("@Synopsis,");
					}
					if (workflowApprovalCycleHistory.LoadSpan.WorkflowApprovalCycle.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						// An unsaved related entity has no stored identifier yet, so the link is
						// written as NULL, the same as when no entity is set. On reload that NULL
						// comes back as a new empty entity, not as null.
						if (workflowApprovalCycleHistory.WorkflowApprovalCycle == null || workflowApprovalCycleHistory.WorkflowApprovalCycle.IsNew)
						{
							DataAccessService.AddParameter("@WorkflowApprovalCycleIdentifier", DataDefinitionsBase.WorkflowApprovalCycleIdentifierColumn, System.DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@WorkflowApprovalCycleIdentifier", DataDefinitionsBase.WorkflowApprovalCycleIdentifierColumn, workflowApprovalCycleHistory.WorkflowApprovalCycle.Identifier);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.WorkflowApprovalCycleIdentifier);
						values.Append("@WorkflowApprovalCycleIdentifier,");
					}
					if (workflowApprovalCycleHistory.LoadSpan.IncidentApprovalHistoryEntry.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						if (workflowApprovalCycleHistory.IncidentApprovalHistoryEntry == null || workflowApprovalCycleHistory.IncidentApprovalHistoryEntry.IsNew)
						{
							DataAccessService.AddParameter("@IncidentApprovalHistoryEntryIdentifier", DataDefinitionsBase.IncidentApprovalHistoryEntryIdentifierColumn, System.DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@IncidentApprovalHistoryEntryIdentifier", DataDefinitionsBase.IncidentApprovalHistoryEntryIdentifierColumn, workflowApprovalCycleHistory.IncidentApprovalHistoryEntry.Identifier);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.IncidentApprovalHistoryEntryIdentifier);
						values.Append("@IncidentApprovalHistoryEntryIdentifier,");
					}
					if (workflowApprovalCycleHistory.LoadSpan.ChangeApprovalHistoryEntry.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						if (workflowApprovalCycleHistory.ChangeApprovalHistoryEntry == null || workflowApprovalCycleHistory.ChangeApprovalHistoryEntry.IsNew)
						{
							DataAccessService.AddParameter("@ChangeApprovalHistoryEntryIdentifier", DataDefinitionsBase.ChangeApprovalHistoryEntryIdentifierColumn, System.DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@ChangeApprovalHistoryEntryIdentifier", DataDefinitionsBase.ChangeApprovalHistoryEntryIdentifierColumn, workflowApprovalCycleHistory.ChangeApprovalHistoryEntry.Identifier);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.ChangeApprovalHistoryEntryIdentifier);
						values.Append("@ChangeApprovalHistoryEntryIdentifier,");
					}
					if (workflowApprovalCycleHistory.LoadSpan.PurchaseApprovalHistoryEntry.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						if (workflowApprovalCycleHistory.PurchaseApprovalHistoryEntry == null || workflowApprovalCycleHistory.PurchaseApprovalHistoryEntry.IsNew)
						{
							DataAccessService.AddParameter("@PurchaseApprovalHistoryEntryIdentifier", DataDefinitionsBase.PurchaseApprovalHistoryEntryIdentifierColumn, System.DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@PurchaseApprovalHistoryEntryIdentifier", DataDefinitionsBase.PurchaseApprovalHistoryEntryIdentifierColumn, workflowApprovalCycleHistory.PurchaseApprovalHistoryEntry.Identifier);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.PurchaseApprovalHistoryEntryIdentifier);
						values.Append("@PurchaseApprovalHistoryEntryIdentifier,");
					}
					// Both lists end with a comma after their last entry, so one character is
					// removed from each before they are closed. With IsAfter and Synopsis dirty
					// the result is INSERT INTO WORKFLOW_APPROVAL_CYCLES_HISTORY_RELATIONSHIP
					// ([IS_AFTER],[SYNOPSIS]) VALUES (@IsAfter,@Synopsis).
					insertStatement.Remove(insertStatement.Length - 1, 1);
					values.Remove(values.Length - 1, 1);
					values.Append(")");
					insertStatement.Append(")");
					insertStatement.Append(values.ToString());
				}
				else
				{
					insertStatement.Append(" DEFAULT VALUES");
				}
				// Declared as an output parameter of type Int and size 4, so its value can be read
				// after Execute.
				DataAccessService.AddParameter("@identifier", System.Data.ParameterDirection.Output, Fenvolia.Data.Access.ParameterType.Int, 4);
				// The output parameter is set in the same batch as the INSERT. SCOPE_IDENTITY
				// returns the identity created in this scope, so identities generated by triggers
				// in other scopes do not end up in @identifier.
				insertStatement.Append(" SET @identifier = SCOPE_IDENTITY()");
				DataAccessService.Execute(System.Data.CommandType.Text, insertStatement.ToString());
				DataAccessService.GetParameterValue("@identifier", out identifierValue);
			}
			catch (System.Data.SqlClient.SqlException exception)
			{
				// If error is 1205, deadlock occurred - we'll simply try again.
				if (reTryOnSqlException && exception.Number == 1205)
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", System.Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(exception)), Fenvolia.LoggingManagement.LogEntryLevel.Warning);
					// Parameters are cleared before the second attempt because it adds the same
					// parameter names again.
					DataAccessService.ClearParameters();
					Insert(workflowApprovalCycleHistory, false);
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
			// Stores the identity produced by the database on the entity, so that later calls to
			// Update target this row.
			workflowApprovalCycleHistory.SetIdentifier(identifierValue);
		} // Insert

		#endregion Insert

		#region Update

		/// <summary>
		/// Persists the changed properties of the <see cref="WorkflowApprovalCycleHistory"/> instance.
		/// </summary>
		/// <param name="workflowApprovalCycleHistory">The instance that should be updated.</param>
		internal virtual void Update(Fenvolia.cSupport.Entities.WorkflowApprovalCycleHistory workflowApprovalCycleHistory)
		{
			// Same retry rule as Insert: at most two attempts, and only for error 1205.
			Update(workflowApprovalCycleHistory, true);
		}
		
		/// <summary>
		/// Generates an SQL statement using the supplied <see cref="WorkflowApprovalCycleHistory"/> instance and executes it using the <see cref="IDataAccessService"/>.
		/// If the update operation resulted in a SQL deadlock or connection error, the update statement
		/// will be executed one more time.
		/// </summary>
		/// <param name="workflowApprovalCycleHistory">The container for the values that will be supplied to the update statement.</param>
		private void Update(Fenvolia.cSupport.Entities.WorkflowApprovalCycleHistory workflowApprovalCycleHistory, bool reTryOnSqlException)
		{
			ValidateEntity(workflowApprovalCycleHistory, "workflowApprovalCycleHistory");
			ValidateLoadSpan(workflowApprovalCycleHistory.LoadSpan, "workflowApprovalCycleHistory.LoadSpan");
			
			// When IsBaseDirty is false the method returns before any parameter is added or any
			// statement is sent.
			if (workflowApprovalCycleHistory.LoadSpan.IsBaseDirty == false)
			{
				return;
			}
			
			System.Text.StringBuilder updateStatement = new System.Text.StringBuilder("UPDATE WORKFLOW_APPROVAL_CYCLES_HISTORY_RELATIONSHIP SET ");
			try
			{
				if (workflowApprovalCycleHistory.LoadSpan.IsAfter.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@IsAfter", DataDefinitionsBase.IsAfterColumn, workflowApprovalCycleHistory.IsAfter);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.IsAfter, " = @IsAfter,");
				}
				if (workflowApprovalCycleHistory.LoadSpan.Synopsis.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					if (workflowApprovalCycleHistory.Synopsis == null)
					{
						DataAccessService.AddParameter("@Synopsis", DataDefinitionsBase.SynopsisColumn, System.DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@Synopsis", DataDefinitionsBase.SynopsisColumn, workflowApprovalCycleHistory.Synopsis);
					}
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Synopsis, " = @Synopsis,");
				}
				if (workflowApprovalCycleHistory.LoadSpan.WorkflowApprovalCycle.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					// As on insert, an unsaved or missing related entity is written as NULL.
					if (workflowApprovalCycleHistory.WorkflowApprovalCycle == null || workflowApprovalCycleHistory.WorkflowApprovalCycle.IsNew)
					{
						DataAccessService.AddParameter("@WorkflowApprovalCycleIdentifier", DataDefinitionsBase.WorkflowApprovalCycleIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@WorkflowApprovalCycleIdentifier", DataDefinitionsBase.WorkflowApprovalCycleIdentifierColumn, workflowApprovalCycleHistory.WorkflowApprovalCycle.Identifier);
					}
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.WorkflowApprovalCycleIdentifier, " = @WorkflowApprovalCycleIdentifier,");
				}
				if (workflowApprovalCycleHistory.LoadSpan.IncidentApprovalHistoryEntry.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					if (workflowApprovalCycleHistory.IncidentApprovalHistoryEntry == null || workflowApprovalCycleHistory.IncidentApprovalHistoryEntry.IsNew)
					{
						DataAccessService.AddParameter("@IncidentApprovalHistoryEntryIdentifier", DataDefinitionsBase.IncidentApprovalHistoryEntryIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@IncidentApprovalHistoryEntryIdentifier", DataDefinitionsBase.IncidentApprovalHistoryEntryIdentifierColumn, workflowApprovalCycleHistory.IncidentApprovalHistoryEntry.Identifier);
					}
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.IncidentApprovalHistoryEntryIdentifier, " = @IncidentApprovalHistoryEntryIdentifier,");
				}
				if (workflowApprovalCycleHistory.LoadSpan.ChangeApprovalHistoryEntry.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					if (workflowApprovalCycleHistory.ChangeApprovalHistoryEntry == null || workflowApprovalCycleHistory.ChangeApprovalHistoryEntry.IsNew)
					{
						DataAccessService.AddParameter("@ChangeApprovalHistoryEntryIdentifier", DataDefinitionsBase.ChangeApprovalHistoryEntryIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@ChangeApprovalHistoryEntryIdentifier", DataDefinitionsBase.ChangeApprovalHistoryEntryIdentifierColumn, workflowApprovalCycleHistory.ChangeApprovalHistoryEntry.Identifier);
					}
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ChangeApprovalHistoryEntryIdentifier, " = @ChangeApprovalHistoryEntryIdentifier,");
				}
				if (workflowApprovalCycleHistory.LoadSpan.PurchaseApprovalHistoryEntry.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					if (workflowApprovalCycleHistory.PurchaseApprovalHistoryEntry == null || workflowApprovalCycleHistory.PurchaseApprovalHistoryEntry.IsNew)
					{
						DataAccessService.AddParameter("@PurchaseApprovalHistoryEntryIdentifier", DataDefinitionsBase.PurchaseApprovalHistoryEntryIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@PurchaseApprovalHistoryEntryIdentifier", DataDefinitionsBase.PurchaseApprovalHistoryEntryIdentifierColumn, workflowApprovalCycleHistory.PurchaseApprovalHistoryEntry.Identifier);
					}
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.PurchaseApprovalHistoryEntryIdentifier, " = @PurchaseApprovalHistoryEntryIdentifier,");
				}
				// Removes the comma after the last assignment. With IsAfter and Synopsis dirty the
				// statement reads UPDATE WORKFLOW_APPROVAL_CYCLES_HISTORY_RELATIONSHIP SET
				// [IS_AFTER] = @IsAfter,[SYNOPSIS] = @Synopsis WHERE ID = @identifier.
				updateStatement.Remove(updateStatement.Length - 1, 1);
				updateStatement.Append(" WHERE ID = @identifier");
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, workflowApprovalCycleHistory.Identifier);
				DataAccessService.Execute(System.Data.CommandType.Text, updateStatement.ToString());
			}
			catch (System.Data.SqlClient.SqlException exception)
			{
				// If error is 1205, deadlock occurred - we'll simply try again.
				if (reTryOnSqlException && exception.Number == 1205)
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", System.Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(exception)), Fenvolia.LoggingManagement.LogEntryLevel.Warning);
					// Cleared for the same reason as on insert: the second attempt adds every
					// parameter again.
					DataAccessService.ClearParameters();
					Update(workflowApprovalCycleHistory, false);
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
		} // Update

		#endregion Update

		#region Load
		
		/// <summary>
		/// Loads the supplied instance with the supplied identifier from the persistence layer.
		/// </summary>
		/// <exception cref="Fenvolia.Exceptions.EntryNotFoundException">If no database entry is found for the supplied Identifier.</exception>
		protected Fenvolia.cSupport.Entities.WorkflowApprovalCycleHistory Load(Fenvolia.cSupport.Entities.Generated.WorkflowApprovalCycleHistoryBase workflowApprovalCycleHistory)
		{
			ValidateEntity(workflowApprovalCycleHistory, "workflowApprovalCycleHistory");
			
			EntityQuery entityQuery = new EntityQuery();
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			try
			{
				// @identifier stays in place for the whole inner Load, including its one retry,
				// and is removed only in the finally block below.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, workflowApprovalCycleHistory.Identifier);
				return Load(workflowApprovalCycleHistory, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		} // Load
		
		/// <summary>
		/// Loads the supplied instance from the persistence layer, using the suppled <see cref="EntityQuery"/> parameters.
		/// </summary>
		/// <exception cref="Fenvolia.Exceptions.EntryNotFoundException">If no database entry is found for the supplied <paramref name="entityQuery"/>.</exception>
		protected Fenvolia.cSupport.Entities.WorkflowApprovalCycleHistory Load(Fenvolia.cSupport.Entities.Generated.WorkflowApprovalCycleHistoryBase workflowApprovalCycleHistory, EntityQuery entityQuery)
		{
			return Load(workflowApprovalCycleHistory, entityQuery, true);
		} // Load
		
		private Fenvolia.cSupport.Entities.WorkflowApprovalCycleHistory Load(Fenvolia.cSupport.Entities.Generated.WorkflowApprovalCycleHistoryBase workflowApprovalCycleHistory, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(workflowApprovalCycleHistory, "workflowApprovalCycleHistory");
			
			System.Data.IDataReader reader = null;
			try
			{
				reader = GetReader(workflowApprovalCycleHistory.LoadSpan, entityQuery);
				if (reader != null && reader.Read())
				{
					// The cast requires the supplied instance to be a
					// WorkflowApprovalCycleHistory. Any other subclass of
					// WorkflowApprovalCycleHistoryBase causes an InvalidCastException.
					return LoadFromReader((Fenvolia.cSupport.Entities.WorkflowApprovalCycleHistory)workflowApprovalCycleHistory, reader);
				}
				// Unlike the overload that takes a load span and returns null, this path always
				// throws when no row matches. The exception reports the identifier of the supplied
				// instance.
				Fenvolia.Exceptions.EntryNotFoundException entryNotFoundException = new Fenvolia.Exceptions.EntryNotFoundException("No entry was found for the supplied Identifier.");
				entryNotFoundException.AdditionalInformation.Add("Identifier", workflowApprovalCycleHistory.Identifier.ToString());
				throw entryNotFoundException;
			}
			catch (System.Data.SqlClient.SqlException exception)
			{
				// If error is 1205, deadlock occurred - we'll simply try again.
				if (reTryOnSqlException && exception.Number == 1205)
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", System.Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(exception)), Fenvolia.LoggingManagement.LogEntryLevel.Warning);
					if (reader != null) reader.Close();
					// Parameters are not cleared before this retry. The @identifier value added by
					// the calling Load overload must still be present when the statement runs
					// again. The reader is closed first so that the connection is free for the new
					// reader.
					return Load(workflowApprovalCycleHistory, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (reader != null) reader.Close();
			}
		} // Load
		
		#endregion Load

		#region LoadCollection
		/// <summary>
		/// Loads the first <see cref="WorkflowApprovalCycleHistory"/> object that matches the supplied parameters, or null if there is none.
		/// </summary>
		protected Fenvolia.cSupport.Entities.WorkflowApprovalCycleHistory Load(Fenvolia.cSupport.Entities.LoadSpans.WorkflowApprovalCycleHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Loads the first <see cref="WorkflowApprovalCycleHistory"/> object that matches the supplied parameters, or null if there is none.
		/// </summary>
		private Fenvolia.cSupport.Entities.WorkflowApprovalCycleHistory Load(Fenvolia.cSupport.Entities.LoadSpans.WorkflowApprovalCycleHistoryLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			System.Data.IDataReader reader = null;
			try
			{
				reader = GetReader(loadSpan, entityQuery);
				if (reader != null && reader.Read())
				{
					return LoadFromReader(new Fenvolia.cSupport.Entities.WorkflowApprovalCycleHistory(Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan), reader);
				}
				// No matching row gives null here, not an exception. When several rows match, only
				// the first is used.
				return null;
			}
			catch (System.Data.SqlClient.SqlException exception)
			{
				// If error is 1205, deadlock occurred - we'll simply try again.
				if (reTryOnSqlException && exception.Number == 1205)
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", System.Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(exception)), Fenvolia.LoggingManagement.LogEntryLevel.Warning);
					if (reader != null) reader.Close();
					return Load(loadSpan, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (reader != null) reader.Close();
			}
		}

		/// <summary>
		/// Builds and returns/(loads) a collection of <see cref="WorkflowApprovalCycleHistory"/> objects, using the
		/// supplied <see cref="Fenvolia.cSupport.Entities.LoadSpans.WorkflowApprovalCycleHistoryLoadSpan"/> and <see cref="EntityQuery"/>.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <param name="entityQuery">The entity query.</param>
		/// <returns>A collection of <see cref="WorkflowApprovalCycleHistory"/> objects.</returns>
		protected virtual Fenvolia.cSupport.Entities.Collections.WorkflowApprovalCycleHistoryCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.WorkflowApprovalCycleHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				// Use the timeout of the entityQuery; without an entityQuery the default timeout of 30 seconds is used.
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			return LoadCollection(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Builds and returns/(loads) a collection of <see cref="WorkflowApprovalCycleHistory"/> objects, using the
		/// supplied <see cref="Fenvolia.cSupport.Entities.LoadSpans.WorkflowApprovalCycleHistoryLoadSpan"/>, <see cref="EntityQuery"/>, and <c>commandTimeout</c>.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <param name="entityQuery">The entity query.</param>
		/// <param name="commandTimeout">The SQL command time out.</param>
		/// <returns>A collection of <see cref="WorkflowApprovalCycleHistory"/> objects.</returns>
		protected virtual Fenvolia.cSupport.Entities.Collections.WorkflowApprovalCycleHistoryCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.WorkflowApprovalCycleHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Builds and returns/(loads) a collection of <see cref="WorkflowApprovalCycleHistory"/> objects, using the
		/// supplied <see cref="Fenvolia.cSupport.Entities.LoadSpans.WorkflowApprovalCycleHistoryLoadSpan"/>, <see cref="EntityQuery"/>, and <c>commandTimeout</c>.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <param name="entityQuery">The entity query.</param>
		/// <param name="commandTimeout">The SQL command time out.</param>
		/// <param name="reTryOnSqlException">If true, the operation will be retried one time if the an SQL "deadlock/(connection error)" occurs. If the operation fails a second time, or if a different SQL error occurs, the exception will be rethrown.</param>
		/// <returns>A collection of <see cref="WorkflowApprovalCycleHistory"/> objects.</returns>
		private Fenvolia.cSupport.Entities.Collections.WorkflowApprovalCycleHistoryCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.WorkflowApprovalCycleHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			System.Data.IDataReader reader = null;
			Fenvolia.cSupport.Entities.Collections.WorkflowApprovalCycleHistoryCollection workflowApprovalCycleHistories = new Fenvolia.cSupport.Entities.Collections.WorkflowApprovalCycleHistoryCollection();
			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);
				if (reader != null && reader.Read())
				{
					// IsLoading is set only while rows are being added, and only when at least one
					// row exists. An empty result returns an empty collection, never null.
					workflowApprovalCycleHistories.IsLoading = true;
					Fenvolia.cSupport.Entities.WorkflowApprovalCycleHistory workflowApprovalCycleHistory = null;
					do
					{
						// The ID column is read first to construct the entity; GetColumnsToSelect
						// always includes it.
						workflowApprovalCycleHistory = new Fenvolia.cSupport.Entities.WorkflowApprovalCycleHistory(Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
						workflowApprovalCycleHistories.Add(LoadFromReader(workflowApprovalCycleHistory, reader));
					} while (reader.Read());
					workflowApprovalCycleHistories.IsLoading = false;
				}
				return workflowApprovalCycleHistories;
			}
			catch (System.Data.SqlClient.SqlException exception)
			{
				// If error is 1205, deadlock occurred - we'll simply try again.
				if (reTryOnSqlException && exception.Number == 1205)
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", System.Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(exception)), Fenvolia.LoggingManagement.LogEntryLevel.Warning);
					if (reader != null) reader.Close();
					return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (reader != null) reader.Close();
			}
		} // LoadCollection
		
		/// <summary>
		/// Gets the collection count using the supplied <see cref="EntityQuery"/> container.
		/// </summary>
		/// <param name="entityQuery">The entity query.</param>
		/// <returns>The number of entries in the collection.</returns>
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				// Use the timeout of the entityQuery; without an entityQuery the default timeout of 30 seconds is used.
				return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			}
			return GetCollectionCount(entityQuery, 30);
		}
		
		/// <summary>
		/// Gets the collection count using the supplied <see cref="EntityQuery"/> container.
		/// </summary>
		/// <param name="entityQuery">The entity query.</param>
		/// <param name="commandTimeout">The SQL command timeout.</param>
		/// <returns>The number of entries in the collection.</returns>
		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}
		
		/// <summary>
		/// Gets the collection count using the supplied <see cref="EntityQuery"/> container.
		/// </summary>
		/// <param name="entityQuery">The entity query.</param>
		/// <param name="commandTimeout">The SQL command timeout.</param>
		/// <param name="reTryOnSqlException">If true, will reExecute the command one time if a deadlock condition occured.</param>
		/// <returns>The number of entries in the collection.</returns>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			System.Text.StringBuilder query = new System.Text.StringBuilder();
			query.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			if (entityQuery != null)
			{
				query.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				query.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}
			try
			{
				// The count uses the same joins and WHERE clause as the select, but no sorting or
				// paging, so it is the total number of matching rows across all pages.
				return (int)DataAccessService.ExecuteScalar(System.Data.CommandType.Text, query.ToString(), commandTimeout);
			}
			catch (System.Data.SqlClient.SqlException exception)
			{
				// If error is 1205, deadlock occurred - we'll simply try again.
				if (reTryOnSqlException && exception.Number == 1205)
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", System.Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(exception)), Fenvolia.LoggingManagement.LogEntryLevel.Warning);
					// There is no reader or parameter to release here, so the retry simply runs
					// the same query again.
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		} // GetCollectionCount
		#endregion
		
		#region GetReader
		
		/// <summary>
		/// Return an IDataReader that can be used to initialize a <see cref="WorkflowApprovalCycleHistory"/> object.
		/// </summary>
		protected System.Data.IDataReader GetReader(Fenvolia.cSupport.Entities.LoadSpans.WorkflowApprovalCycleHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Single-entity loads come through this overload and always use a 30 second timeout.
			// Only LoadCollection and GetCollectionCount pass entityQuery.SqlTimeout.
			return GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Return an IDataReader that can be used to initialize a <see cref="WorkflowApprovalCycleHistory"/> object.
		/// </summary>
		protected System.Data.IDataReader GetReader(Fenvolia.cSupport.Entities.LoadSpans.WorkflowApprovalCycleHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			System.Data.IDataReader reader = null;
			string selectStatement = GetSelectStatement(loadSpan, entityQuery);
			// The reader is returned open. Callers must close it, and every caller in this class
			// does so in a finally block.
			DataAccessService.Execute(System.Data.CommandType.Text, selectStatement, out reader, commandTimeout);
			return reader;
		} // GetReader
		
		#endregion GetReader
		
		#region LoadFromReader

		/// <summary>
		/// Sets the properties of the supplied <see cref="WorkflowApprovalCycleHistory"/> object according to the values from the supplied reader.
		/// </summary>
		/// <param name="workflowApprovalCycleHistory">The <see cref="WorkflowApprovalCycleHistory"/> object that should be filled with the reader's data.</param>
		/// <param name="reader">A reader that is placed on the data row that should be used to fill the properties of the supplied <see cref="WorkflowApprovalCycleHistory"/> object.</param>
		protected Fenvolia.cSupport.Entities.WorkflowApprovalCycleHistory LoadFromReader(Fenvolia.cSupport.Entities.WorkflowApprovalCycleHistory workflowApprovalCycleHistory, System.Data.IDataReader reader)
		{
			ValidateEntity(workflowApprovalCycleHistory, "workflowApprovalCycleHistory");
			
			// When LoadProperties is false, the instance is returned without reading any column
			// from the reader.
			if (workflowApprovalCycleHistory.LoadSpan.LoadProperties)
			{
				workflowApprovalCycleHistory.SetLoadingStatus(true);
				// Dirty properties are skipped, so a reload keeps unsaved changes.
				// GetColumnsToSelect leaves the same columns out of the query.
				if (workflowApprovalCycleHistory.LoadSpan.IsAfter.Load && workflowApprovalCycleHistory.LoadSpan.IsAfter.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					workflowApprovalCycleHistory.IsAfter = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.IsAfter, false);
				}
				if (workflowApprovalCycleHistory.LoadSpan.Synopsis.Load && workflowApprovalCycleHistory.LoadSpan.Synopsis.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					workflowApprovalCycleHistory.Synopsis = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Synopsis, string.Empty);
				}
				// A single variable is reused for all four foreign keys. Each branch overwrites it
				// before using it.
				int foreignKeyValue = 0;
				if (workflowApprovalCycleHistory.LoadSpan.WorkflowApprovalCycle.Load && workflowApprovalCycleHistory.LoadSpan.WorkflowApprovalCycle.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					foreignKeyValue = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.WorkflowApprovalCycleIdentifier, 0);
					// A stored key of zero or less means there is no link; 0 is also the fallback
					// passed to GetValueFromReader above. The property is then set to a new
					// unsaved entity rather than to null.
					if (foreignKeyValue > 0)
					{
						// When the stored key equals the identifier of the current related
						// instance, that instance is kept along with whatever of it is already
						// loaded. Only a different key replaces it with a new instance that
						// carries just the identifier.
						if (foreignKeyValue != workflowApprovalCycleHistory.WorkflowApprovalCycle.Identifier)
						{
							workflowApprovalCycleHistory.WorkflowApprovalCycle = new Fenvolia.cSupport.Entities.WorkflowApprovalCycle(foreignKeyValue);
						}
					}
					else
					{
						workflowApprovalCycleHistory.WorkflowApprovalCycle = new Fenvolia.cSupport.Entities.WorkflowApprovalCycle();
					}
				}
				if (workflowApprovalCycleHistory.LoadSpan.IncidentApprovalHistoryEntry.Load && workflowApprovalCycleHistory.LoadSpan.IncidentApprovalHistoryEntry.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					foreignKeyValue = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.IncidentApprovalHistoryEntryIdentifier, 0);
					if (foreignKeyValue > 0)
					{
						if (foreignKeyValue != workflowApprovalCycleHistory.IncidentApprovalHistoryEntry.Identifier)
						{
							workflowApprovalCycleHistory.IncidentApprovalHistoryEntry = new Fenvolia.cSupport.Entities.IncidentApprovalHistory(foreignKeyValue);
						}
					}
					else
					{
						workflowApprovalCycleHistory.IncidentApprovalHistoryEntry = new Fenvolia.cSupport.Entities.IncidentApprovalHistory();
					}
				}
				if (workflowApprovalCycleHistory.LoadSpan.ChangeApprovalHistoryEntry.Load && workflowApprovalCycleHistory.LoadSpan.ChangeApprovalHistoryEntry.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					foreignKeyValue = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ChangeApprovalHistoryEntryIdentifier, 0);
					if (foreignKeyValue > 0)
					{
						if (foreignKeyValue != workflowApprovalCycleHistory.ChangeApprovalHistoryEntry.Identifier)
						{
							workflowApprovalCycleHistory.ChangeApprovalHistoryEntry = new Fenvolia.cSupport.Entities.ChangeApprovalHistory(foreignKeyValue);
						}
					}
					else
					{
						workflowApprovalCycleHistory.ChangeApprovalHistoryEntry = new Fenvolia.cSupport.Entities.ChangeApprovalHistory();
					}
				}
				if (workflowApprovalCycleHistory.LoadSpan.PurchaseApprovalHistoryEntry.Load && workflowApprovalCycleHistory.LoadSpan.PurchaseApprovalHistoryEntry.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					foreignKeyValue = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.PurchaseApprovalHistoryEntryIdentifier, 0);
					if (foreignKeyValue > 0)
					{
						if (foreignKeyValue != workflowApprovalCycleHistory.PurchaseApprovalHistoryEntry.Identifier)
						{
							workflowApprovalCycleHistory.PurchaseApprovalHistoryEntry = new Fenvolia.cSupport.Entities.PurchaseApprovalHistory(foreignKeyValue);
						}
					}
					else
					{
						workflowApprovalCycleHistory.PurchaseApprovalHistoryEntry = new Fenvolia.cSupport.Entities.PurchaseApprovalHistory();
					}
				}
				workflowApprovalCycleHistory.SetLoadingStatus(false);
			}
			return workflowApprovalCycleHistory;
		} // LoadFromReader

		#endregion LoadFromReader
		
		#region GetSelectStatement

		/// <summary>
		/// Constructs an SQL statement that should be used to retrieve one or more <see cref="WorkflowApprovalCycleHistory"/> objects
		/// from the persistence layer, respecting the supplied <see cref="Fenvolia.cSupport.Entities.LoadSpans.WorkflowApprovalCycleHistoryLoadSpan"/> and <see cref="EntityQuery"/> parameters.
		/// </summary>
		/// <param name="loadSpan">Defines the properties that should be loaded.</param>
		/// <param name="entityQuery">Defines the criterias that should be used to filter the results. May be null for no filtering.</param>
		/// <returns>A valid SQL statement that may be used to retrieve one or more <see cref="WorkflowApprovalCycleHistory"/> objects from the persistence layer.</returns>
		protected string GetSelectStatement(Fenvolia.cSupport.Entities.LoadSpans.WorkflowApprovalCycleHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			System.Text.StringBuilder query = new System.Text.StringBuilder("SELECT ");
			string columnsToSelect = GetColumnsToSelect(loadSpan);
			query.Append(columnsToSelect);
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				query.Append(", ROW_NUMBER() OVER(ORDER BY ");
				// Without a sort expression the rows are numbered by ID, so the same row always
				// lands on the same page.
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					query.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					query.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
				}
				query.Append(") as RowNum");
			}
			query.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);
			if (entityQuery != null)
			{
				query.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				query.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}
			// When paging, the sort expression is used only inside the OVER clause of ROW_NUMBER.
			// SQL Server rejects ORDER BY inside a derived table without TOP, so no ORDER BY is
			// appended in that case.
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				query.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}
			if (entityQuery != null && entityQuery.EnablePaging == true)
			{
				// For paging, the filtered query becomes a derived table that numbers its rows,
				// and an outer select keeps one page: SELECT cols FROM (SELECT cols, ROW_NUMBER()
				// OVER(ORDER BY ...) as RowNum FROM ... WHERE ...) as
				// WORKFLOW_APPROVAL_CYCLES_HISTORY_RELATIONSHIP WHERE RowNum BETWEEN 21 AND 30.
				query.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
				// The derived table is aliased with the table name itself, so the table-qualified
				// column list from GetColumnsToSelect still resolves in the outer select.
				// StartRowIndex is zero-based while ROW_NUMBER starts at 1, hence the +1, and
				// BETWEEN includes both bounds: StartRowIndex 20 with MaximumRows 10 keeps rows 21
				// to 30.
				query.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}
			return query.ToString();
		} // GetSelectStatement

		#endregion GetSelectStatement
		
		#region GetColumnsToSelect
		
		protected string GetColumnsToSelect(Fenvolia.cSupport.Entities.LoadSpans.WorkflowApprovalCycleHistoryLoadSpan loadSpan)
		{
			System.Text.StringBuilder query = new System.Text.StringBuilder();
			// ID is always selected. The single-entity and collection loaders both read the ID
			// column to construct each entity before any other column is read.
			query.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			// These conditions must match the ones in LoadFromReader. A column is selected only
			// when it is requested and not Dirty, and LoadFromReader reads exactly those columns.
			// A Dirty property is left out so that its unsaved value is not overwritten by the
			// stored one.
			if (loadSpan.IsAfter.Load && loadSpan.IsAfter.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				query.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.IsAfter);
			}
			if (loadSpan.Synopsis.Load && loadSpan.Synopsis.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				query.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Synopsis);
			}
			if (loadSpan.WorkflowApprovalCycle.Load && loadSpan.WorkflowApprovalCycle.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				query.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WorkflowApprovalCycleIdentifier);
			}
			if (loadSpan.IncidentApprovalHistoryEntry.Load && loadSpan.IncidentApprovalHistoryEntry.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				query.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.IncidentApprovalHistoryEntryIdentifier);
			}
			if (loadSpan.ChangeApprovalHistoryEntry.Load && loadSpan.ChangeApprovalHistoryEntry.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				query.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ChangeApprovalHistoryEntryIdentifier);
			}
			if (loadSpan.PurchaseApprovalHistoryEntry.Load && loadSpan.PurchaseApprovalHistoryEntry.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				query.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PurchaseApprovalHistoryEntryIdentifier);
			}
			return query.ToString();
		} // GetColumnsToSelect
		
		#endregion GetColumnsToSelect

		#region DataDefinitionsBase nested class

		/// <summary>
		/// This class is used contain constant information about the <see cref="WorkflowApprovalCycleHistory"/> entity.
		/// </summary>
		internal class DataDefinitionsBase
		{
			#region Definitions declarations

			/// <summary>
			/// Defines the Table name for the <see cref="WorkflowApprovalCycleHistory"/> entity.
			/// </summary>
			public const string Table = "WORKFLOW_APPROVAL_CYCLES_HISTORY_RELATIONSHIP";

			/// <summary>
			/// Defines the Identifier property name.
			/// </summary>
			public const string Identifier = "ID";

			/// <summary>
			/// Defines the IsAfter property name.
			/// </summary>
			public const string IsAfter = "IS_AFTER";

			/// <summary>
			/// Defines the Synopsis property name.
			/// </summary>
			public const string Synopsis = "SYNOPSIS";

			/// <summary>
			/// Defines the WorkflowApprovalCycleIdentifier property name.
			/// </summary>
			public const string WorkflowApprovalCycleIdentifier = "ID_CYCLE";

			/// <summary>
			/// Defines the IncidentApprovalHistoryEntryIdentifier property name.
			/// </summary>
			public const string IncidentApprovalHistoryEntryIdentifier = "ID_INCIDENT_ENTRY";

			/// <summary>
			/// Defines the ChangeApprovalHistoryEntryIdentifier property name.
			/// </summary>
			public const string ChangeApprovalHistoryEntryIdentifier = "ID_CHANGE_ENTRY";

			/// <summary>
			/// Defines the PurchaseApprovalHistoryEntryIdentifier property name.
			/// </summary>
			public const string PurchaseApprovalHistoryEntryIdentifier = "ID_PURCHASE_ENTRY";



			#endregion Definitions declarations
			
			#region Definitions declarations (ColumnInfo)

			/// <summary>
			/// Defines the <see cref="Fenvolia.Data.Access.ColumnInfo"/> for the Identifier column.
			/// </summary>
			public static readonly Fenvolia.Data.Access.ColumnInfo IdentifierColumn = new Fenvolia.Data.Access.ColumnInfo("ID", Fenvolia.Data.Access.ParameterType.Int);

			/// <summary>
			/// Defines the <see cref="Fenvolia.Data.Access.ColumnInfo"/> for the IsAfter column.
			/// </summary>
			public static readonly Fenvolia.Data.Access.ColumnInfo IsAfterColumn = new Fenvolia.Data.Access.ColumnInfo("IS_AFTER", Fenvolia.Data.Access.ParameterType.Boolean);

			/// <summary>
			/// Defines the <see cref="Fenvolia.Data.Access.ColumnInfo"/> for the Synopsis column.
			/// </summary>
			public static readonly Fenvolia.Data.Access.ColumnInfo SynopsisColumn = new Fenvolia.Data.Access.ColumnInfo("SYNOPSIS", Fenvolia.Data.Access.ParameterType.VarChar, 50);

			/// <summary>
			/// Defines the <see cref="Fenvolia.Data.Access.ColumnInfo"/> for the WorkflowApprovalCycleIdentifier column.
			/// </summary>
			public static readonly Fenvolia.Data.Access.ColumnInfo WorkflowApprovalCycleIdentifierColumn = new Fenvolia.Data.Access.ColumnInfo("ID_CYCLE", Fenvolia.Data.Access.ParameterType.Int);

			/// <summary>
			/// Defines the <see cref="Fenvolia.Data.Access.ColumnInfo"/> for the IncidentApprovalHistoryEntryIdentifier column.
			/// </summary>
			public static readonly Fenvolia.Data.Access.ColumnInfo IncidentApprovalHistoryEntryIdentifierColumn = new Fenvolia.Data.Access.ColumnInfo("ID_INCIDENT_ENTRY", Fenvolia.Data.Access.ParameterType.Int);

			/// <summary>
			/// Defines the <see cref="Fenvolia.Data.Access.ColumnInfo"/> for the ChangeApprovalHistoryEntryIdentifier column.
			/// </summary>
			public static readonly Fenvolia.Data.Access.ColumnInfo ChangeApprovalHistoryEntryIdentifierColumn = new Fenvolia.Data.Access.ColumnInfo("ID_CHANGE_ENTRY", Fenvolia.Data.Access.ParameterType.Int);

			/// <summary>
			/// Defines the <see cref="Fenvolia.Data.Access.ColumnInfo"/> for the PurchaseApprovalHistoryEntryIdentifier column.
			/// </summary>
			public static readonly Fenvolia.Data.Access.ColumnInfo PurchaseApprovalHistoryEntryIdentifierColumn = new Fenvolia.Data.Access.ColumnInfo("ID_PURCHASE_ENTRY", Fenvolia.Data.Access.ParameterType.Int);



			#endregion Definitions declarations (ColumnInfo)
			
			#region ResolvePropertyName

			/// <summary>
			/// Replaces human readable property names with table aliases that can be used in SQL statements.
			/// </summary>
			/// <param name="valueContainingPropertyName">The value containing property.</param>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// An empty alias means this table is the root of the query, so the table name
				// itself is used as the alias.
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}
				string resolvedPropertyName = tableAlias + "."; 
				// A dotted path is handed to the related provider with the remainder of the path
				// and the alias TABLE__COLUMN. For example, "WorkflowApprovalCycle.X" is resolved
				// against the alias WORKFLOW_APPROVAL_CYCLES__ID_CYCLE. These aliases must match
				// the ones built in AddJoinsForPropertyName, or the resolved name refers to a
				// table that is not joined.
				if (valueContainingPropertyName.StartsWith("WorkflowApprovalCycle."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("WorkflowApprovalCycle.", string.Empty);
					return Fenvolia.cSupport.Providers.Generated.WorkflowApprovalCycleProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "WORKFLOW_APPROVAL_CYCLES", WorkflowApprovalCycleIdentifier));
				}
				if (valueContainingPropertyName.StartsWith("IncidentApprovalHistoryEntry."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("IncidentApprovalHistoryEntry.", string.Empty);
					return Fenvolia.cSupport.Providers.Generated.IncidentApprovalHistoryProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "INCIDENT_APPROVAL_HISTORY", IncidentApprovalHistoryEntryIdentifier));
				}
				if (valueContainingPropertyName.StartsWith("ChangeApprovalHistoryEntry."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("ChangeApprovalHistoryEntry.", string.Empty);
					return Fenvolia.cSupport.Providers.Generated.ChangeApprovalHistoryProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "CHANGE_APPROVAL_HISTORY", ChangeApprovalHistoryEntryIdentifier));
				}
				if (valueContainingPropertyName.StartsWith("PurchaseApprovalHistoryEntry."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("PurchaseApprovalHistoryEntry.", string.Empty);
					return Fenvolia.cSupport.Providers.Generated.PurchaseApprovalHistoryProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "PURCHASE_APPROVAL_HISTORY", PurchaseApprovalHistoryEntryIdentifier));
				}
				// Matches either the exact name or the name followed by a space, so a sort suffix
				// is kept: "Identifier DESC" becomes
				// "WORKFLOW_APPROVAL_CYCLES_HISTORY_RELATIONSHIP.ID DESC". A name such as
				// "IdentifierX" does not match.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", resolvedPropertyName + Identifier);
				}
				if (valueContainingPropertyName.Equals("IsAfter") || valueContainingPropertyName.StartsWith("IsAfter "))
				{
					return valueContainingPropertyName.Replace("IsAfter", resolvedPropertyName + IsAfter);
				}
				if (valueContainingPropertyName.Equals("Synopsis") || valueContainingPropertyName.StartsWith("Synopsis "))
				{
					return valueContainingPropertyName.Replace("Synopsis", resolvedPropertyName + Synopsis);
				}
				// Only Identifier, IsAfter, Synopsis and paths through the four related entities
				// can be resolved. Bare link names such as "WorkflowApprovalCycle" end up here and
				// throw.
				throw new System.NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			} // ResolvePropertyName

			#endregion ResolvePropertyName

			#region "AddJoinsForPropertyName"

			/// <summary>
			/// Provided for internal use only.
			/// </summary>
			/// <param name="valueContainingPropertyName">Should contain the (exact) name of a property of the <see cref="WorkflowApprovalCycleHistory"/> entity, or the name of it's property, separated by dot-symbols.</param>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, System.Collections.Generic.List<string> joins, bool innerJoin, string tableAlias)
			{
				// An empty alias means this table is the root of the query, so the joins start
				// from the table name.
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}
				string joinTableAlias;
				// A name without one of the four relation prefixes adds no join at all.
				if (valueContainingPropertyName.StartsWith("WorkflowApprovalCycle."))
				{
					joinTableAlias = string.Format("{0}__{1}", "WORKFLOW_APPROVAL_CYCLES", WorkflowApprovalCycleIdentifier);
					// A join is added only once per alias, so several criteria on the same
					// relation share a single join.
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						// Example with innerJoin false: " LEFT OUTER JOIN WORKFLOW_APPROVAL_CYCLES
						// AS WORKFLOW_APPROVAL_CYCLES__ID_CYCLE ON
						// WORKFLOW_APPROVAL_CYCLES_HISTORY_RELATIONSHIP.ID_CYCLE =
						// WORKFLOW_APPROVAL_CYCLES__ID_CYCLE.ID".
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "WORKFLOW_APPROVAL_CYCLES", joinTableAlias, tableAlias, WorkflowApprovalCycleIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("WorkflowApprovalCycle.", string.Empty);
					// The rest of the path is passed on with the new alias, so deeper paths chain
					// their joins from the table just joined.
					Fenvolia.cSupport.Providers.Generated.WorkflowApprovalCycleProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				if (valueContainingPropertyName.StartsWith("IncidentApprovalHistoryEntry."))
				{
					joinTableAlias = string.Format("{0}__{1}", "INCIDENT_APPROVAL_HISTORY", IncidentApprovalHistoryEntryIdentifier);
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "INCIDENT_APPROVAL_HISTORY", joinTableAlias, tableAlias, IncidentApprovalHistoryEntryIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("IncidentApprovalHistoryEntry.", string.Empty);
					Fenvolia.cSupport.Providers.Generated.IncidentApprovalHistoryProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				if (valueContainingPropertyName.StartsWith("ChangeApprovalHistoryEntry."))
				{
					joinTableAlias = string.Format("{0}__{1}", "CHANGE_APPROVAL_HISTORY", ChangeApprovalHistoryEntryIdentifier);
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "CHANGE_APPROVAL_HISTORY", joinTableAlias, tableAlias, ChangeApprovalHistoryEntryIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("ChangeApprovalHistoryEntry.", string.Empty);
					Fenvolia.cSupport.Providers.Generated.ChangeApprovalHistoryProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				if (valueContainingPropertyName.StartsWith("PurchaseApprovalHistoryEntry."))
				{
					joinTableAlias = string.Format("{0}__{1}", "PURCHASE_APPROVAL_HISTORY", PurchaseApprovalHistoryEntryIdentifier);
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "PURCHASE_APPROVAL_HISTORY", joinTableAlias, tableAlias, PurchaseApprovalHistoryEntryIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("PurchaseApprovalHistoryEntry.", string.Empty);
					Fenvolia.cSupport.Providers.Generated.PurchaseApprovalHistoryProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
			}
			#endregion "AddJoinsForPropertyName"
		} // DataDefinitionsBase
		#endregion DataDefinitionsBase nested class
	} // WorkflowApprovalCycleHistoryProviderBase
	#endregion WorkflowApprovalCycleHistoryProviderBase
} // Fenvolia.cSupport.Providers.Generated
#pragma warning restore 109
