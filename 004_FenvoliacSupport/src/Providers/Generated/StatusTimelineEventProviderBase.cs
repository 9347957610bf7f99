using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Text;
using Fenvolia.Data;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Providers.Generated
{
	#region StatusTimelineEventProviderBase

	/// <summary>
	/// This is the data access base for the STATUS_TIMELINE_EVENTS table. Every read and write
	/// retries once on a SQL Server deadlock. Parameters accumulate on DataAccessService between
	/// AddParameter and Execute, so each method that adds them clears them in a finally block.
	/// </summary>
	internal abstract class StatusTimelineEventProviderBase : ProviderBase
	{

		#region Get(int identifier, StatusTimelineEventLoadSpan loadSpan)

		/// <summary>
		/// Loads the StatusTimelineEvent with the supplied identifier.
		/// </summary>
		/// <param name="identifier">The identifier of the StatusTimelineEvent to load.</param>
		/// <param name="loadSpan">The load span to use to load the StatusTimelineEvent.</param>
		/// <returns>StatusTimelineEvent</returns>
		internal virtual Fenvolia.cSupport.Entities.StatusTimelineEvent Get(int identifier, StatusTimelineEventLoadSpan loadSpan)
		{
			// The entity is built with only the identifier and load span. Load fills it and throws
			// EntryNotFoundException if no row matches.
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			Fenvolia.cSupport.Entities.StatusTimelineEvent statusTimelineEvent = new Fenvolia.cSupport.Entities.StatusTimelineEvent(identifier, loadSpan);
			return Load(statusTimelineEvent);
		}

		#endregion

		#region Fill(StatusTimelineEventBase statusTimelineEvent)

		/// <summary>
		/// Loads the supplied StatusTimelineEvent entity. The supplied entity will be updated with the loaded values.
		/// This method will load the dependent entities associated with this type based on the underlying StatusTimelineEventLoadSpan that is supplied with the StatusTimelineEvent.
		/// </summary>
		/// <param name="statusTimelineEvent">The supplied StatusTimelineEvent entity will be filled with values from the repository.</param>
		internal virtual void Fill(Fenvolia.cSupport.Entities.Generated.StatusTimelineEventBase statusTimelineEvent)
		{
			// This follows the same path as Get but fills the caller's instance. A missing row
			// throws EntryNotFoundException.
			this.Load(statusTimelineEvent);
		}
		#endregion

		#region Insert(StatusTimelineEvent statusTimelineEvent)

		/// <summary>
		/// Inserts the supplied StatusTimelineEvent. 
		/// </summary>
		/// <param name="statusTimelineEvent">The StatusTimelineEvent to insert.</param>
		internal virtual void Insert(Fenvolia.cSupport.Entities.StatusTimelineEvent statusTimelineEvent)
		{
			// Public callers always get the single deadlock retry.
			this.Insert(statusTimelineEvent, true);
		}

		/// <summary>
		/// Used to insert the supplied StatusTimelineEvent. 
		/// </summary>
		/// <param name="statusTimelineEvent">The StatusTimelineEvent to insert.</param>
		/// <param name="reTryOnSqlException">If true, the insert statment will be executed again should a SQL deadlock or connection error occur.</param>
		private void Insert(Fenvolia.cSupport.Entities.StatusTimelineEvent statusTimelineEvent, bool reTryOnSqlException)
		{
			base.ValidateEntity(statusTimelineEvent, "statusTimelineEvent", false);
			base.ValidateLoadSpan(statusTimelineEvent.LoadSpan, "statusTimelineEvent.LoadSpan");
			int identifier = 0;

			try
			{
				// Table and column names come from constants. Every value is passed as a
				// parameter.
				StringBuilder insertStatement = new StringBuilder("INSERT INTO " + DataDefinitionsBase.Table);
				if (statusTimelineEvent.LoadSpan.IsDirty)
				{
					insertStatement.Append(" (");
					StringBuilder paramaterStatement = new StringBuilder(" VALUES (");

					if (statusTimelineEvent.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
					{
						// DateTime.MinValue stands for "no date" and is stored as NULL.
						// LoadFromReader maps a missing value back to DateTime.MinValue.
						if (statusTimelineEvent.CreatedDate == DateTime.MinValue)
						{
							DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, statusTimelineEvent.CreatedDate);
						}

						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.CreatedDate);
						paramaterStatement.Append("@CreatedDate,");
					}

					if (statusTimelineEvent.LoadSpan.Incident.State == LoadSpanState.Dirty)
					{
						// A related entity that is null or still new has no stored identifier to
						// reference, so the foreign key column is written as NULL.
						if (statusTimelineEvent.Incident == null || statusTimelineEvent.Incident.IsNew)
						{
							DataAccessService.AddParameter("@IncidentIdentifier", DataDefinitionsBase.IncidentIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@IncidentIdentifier", DataDefinitionsBase.IncidentIdentifierColumn, statusTimelineEvent.Incident.Identifier);
						}

						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.IncidentIdentifier);
						paramaterStatement.Append("@IncidentIdentifier,");
					}

					if (statusTimelineEvent.LoadSpan.Problem.State == LoadSpanState.Dirty)
					{
						if (statusTimelineEvent.Problem == null || statusTimelineEvent.Problem.IsNew)
						{
							DataAccessService.AddParameter("@ProblemIdentifier", DataDefinitionsBase.ProblemIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@ProblemIdentifier", DataDefinitionsBase.ProblemIdentifierColumn, statusTimelineEvent.Problem.Identifier);
						}

						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.ProblemIdentifier);
						paramaterStatement.Append("@ProblemIdentifier,");
					}

					if (statusTimelineEvent.LoadSpan.Change.State == LoadSpanState.Dirty)
					{
						if (statusTimelineEvent.Change == null || statusTimelineEvent.Change.IsNew)
						{
							DataAccessService.AddParameter("@ChangeIdentifier", DataDefinitionsBase.ChangeIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@ChangeIdentifier", DataDefinitionsBase.ChangeIdentifierColumn, statusTimelineEvent.Change.Identifier);
						}

						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.ChangeIdentifier);
						paramaterStatement.Append("@ChangeIdentifier,");
					}

					if (statusTimelineEvent.LoadSpan.IncidentStatus.State == LoadSpanState.Dirty)
					{
						if (statusTimelineEvent.IncidentStatus == null || statusTimelineEvent.IncidentStatus.IsNew)
						{
							DataAccessService.AddParameter("@IncidentStatusIdentifier", DataDefinitionsBase.IncidentStatusIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@IncidentStatusIdentifier", DataDefinitionsBase.IncidentStatusIdentifierColumn, statusTimelineEvent.IncidentStatus.Identifier);
						}

						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.IncidentStatusIdentifier);
						paramaterStatement.Append("@IncidentStatusIdentifier,");
					}

					if (statusTimelineEvent.LoadSpan.ProblemStatus.State == LoadSpanState.Dirty)
					{
						if (statusTimelineEvent.ProblemStatus == null || statusTimelineEvent.ProblemStatus.IsNew)
						{
							DataAccessService.AddParameter("@ProblemStatusIdentifier", DataDefinitionsBase.ProblemStatusIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@ProblemStatusIdentifier", DataDefinitionsBase.ProblemStatusIdentifierColumn, statusTimelineEvent.ProblemStatus.Identifier);
						}

						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.ProblemStatusIdentifier);
						paramaterStatement.Append("@ProblemStatusIdentifier,");
					}

					if (statusTimelineEvent.LoadSpan.ChangeStatus.State == LoadSpanState.Dirty)
					{
						if (statusTimelineEvent.ChangeStatus == null || statusTimelineEvent.ChangeStatus.IsNew)
						{
							DataAccessService.AddParameter("@ChangeStatusIdentifier", DataDefinitionsBase.ChangeStatusIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@ChangeStatusIdentifier", DataDefinitionsBase.ChangeStatusIdentifierColumn, statusTimelineEvent.ChangeStatus.Identifier);
						}

						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.ChangeStatusIdentifier);
						paramaterStatement.Append("@ChangeStatusIdentifier,");
					}

					// This drops the trailing comma left by the last column and by the last
					// parameter. Both lists are appended in the same order inside the same
					// branches, so column and value positions always line up.
					insertStatement.Remove(insertStatement.Length - 1, 1);
					paramaterStatement.Remove(paramaterStatement.Length - 1, 1);
					paramaterStatement.Append(")");
					insertStatement.Append(")");
					insertStatement.Append(paramaterStatement.ToString());

				}
				else
				{
					// When nothing in the load span is dirty, the row is created with every column
					// at its default.
					insertStatement.Append(" DEFAULT VALUES");
				}

				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				// SCOPE_IDENTITY returns the identity generated in the current scope only, so an
				// identity produced by a trigger on another table does not leak into @identifier.
				// The value comes back through the output parameter declared just above.
				insertStatement.Append(" SET @identifier = SCOPE_IDENTITY()");

				DataAccessService.Execute(CommandType.Text, insertStatement.ToString());
				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException sqlException)
			{
				// Error 1205 is the SQL Server error raised when a statement is chosen as a
				// deadlock victim. Only that number is retried. The recursive call passes false,
				// so a second failure of any kind propagates and there is at most one retry per
				// call.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					string message = string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", System.Environment.NewLine, ExceptionManager.BuildMessage(sqlException));
					LoggingManager.Publish(message, LogEntryLevel.Informational);

					// Parameters added before the failure are removed here because the retry adds
					// every parameter again from the start. Leaving them would bind each name
					// twice on the second attempt.
					DataAccessService.ClearParameters();
					Insert(statusTimelineEvent, false);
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

			statusTimelineEvent.SetIdentifier(identifier);
		}

		#endregion

		#region Update(Entities.StatusTimelineEvent statusTimelineEvent)

		/// <summary>
		/// Persists the supplied StatusTimelineEvent.
		/// </summary>
		/// <param name="statusTimelineEvent">The StatusTimelineEvent to update or persist.</param>
		internal virtual void Update(Fenvolia.cSupport.Entities.StatusTimelineEvent statusTimelineEvent)
		{
			// Public callers always get the single deadlock retry.
			this.Update(statusTimelineEvent, true);
		}

		/// <summary>
		/// Used to update the supplied StatusTimelineEvent. 
		/// </summary>
		/// <param name="statusTimelineEvent">The StatusTimelineEvent to udpate.</param>
		/// <param name="reTryOnSqlException">If true, the update statment will be executed again should a SQL deadlock or connection error occur.</param>
		private void Update(Fenvolia.cSupport.Entities.StatusTimelineEvent statusTimelineEvent, bool reTryOnSqlException)
		{
			base.ValidateEntity(statusTimelineEvent, "statusTimelineEvent");
			base.ValidateLoadSpan(statusTimelineEvent.LoadSpan, "statusTimelineEvent.LoadSpan");

			// This returns before any parameter is added when no column changed, so no UPDATE is
			// sent.
			if (!((Fenvolia.cSupport.Entities.LoadSpans.Generated.StatusTimelineEventLoadSpanBase)statusTimelineEvent.LoadSpan).IsBaseDirty)
			{
				return;
			}

			StringBuilder updateStatement = new StringBuilder("UPDATE " + DataDefinitionsBase.Table + " SET ");

			try
			{
				if (statusTimelineEvent.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
				{
					if (statusTimelineEvent.CreatedDate == DateTime.MinValue)
					{
						DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, statusTimelineEvent.CreatedDate);
					}

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.CreatedDate, " = @CreatedDate,");
				}

				if (statusTimelineEvent.LoadSpan.Incident.State == LoadSpanState.Dirty)
				{
					if (statusTimelineEvent.Incident == null || statusTimelineEvent.Incident.IsNew)
					{
						DataAccessService.AddParameter("@IncidentIdentifier", DataDefinitionsBase.IncidentIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@IncidentIdentifier", DataDefinitionsBase.IncidentIdentifierColumn, statusTimelineEvent.Incident.Identifier);
					}

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.IncidentIdentifier, " = @IncidentIdentifier,");
				}

				if (statusTimelineEvent.LoadSpan.Problem.State == LoadSpanState.Dirty)
				{
					if (statusTimelineEvent.Problem == null || statusTimelineEvent.Problem.IsNew)
					{
						DataAccessService.AddParameter("@ProblemIdentifier", DataDefinitionsBase.ProblemIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@ProblemIdentifier", DataDefinitionsBase.ProblemIdentifierColumn, statusTimelineEvent.Problem.Identifier);
					}

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ProblemIdentifier, " = @ProblemIdentifier,");
				}

				if (statusTimelineEvent.LoadSpan.Change.State == LoadSpanState.Dirty)
				{
					if (statusTimelineEvent.Change == null || statusTimelineEvent.Change.IsNew)
					{
						DataAccessService.AddParameter("@ChangeIdentifier", DataDefinitionsBase.ChangeIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@ChangeIdentifier", DataDefinitionsBase.ChangeIdentifierColumn, statusTimelineEvent.Change.Identifier);
					}

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ChangeIdentifier, " = @ChangeIdentifier,");
				}

				if (statusTimelineEvent.LoadSpan.IncidentStatus.State == LoadSpanState.Dirty)
				{
					if (statusTimelineEvent.IncidentStatus == null || statusTimelineEvent.IncidentStatus.IsNew)
					{
						DataAccessService.AddParameter("@IncidentStatusIdentifier", DataDefinitionsBase.IncidentStatusIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@IncidentStatusIdentifier", DataDefinitionsBase.IncidentStatusIdentifierColumn, statusTimelineEvent.IncidentStatus.Identifier);
					}

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.IncidentStatusIdentifier, " = @IncidentStatusIdentifier,");
				}

				if (statusTimelineEvent.LoadSpan.ProblemStatus.State == LoadSpanState.Dirty)
				{
					if (statusTimelineEvent.ProblemStatus == null || statusTimelineEvent.ProblemStatus.IsNew)
					{
						DataAccessService.AddParameter("@ProblemStatusIdentifier", DataDefinitionsBase.ProblemStatusIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@ProblemStatusIdentifier", DataDefinitionsBase.ProblemStatusIdentifierColumn, statusTimelineEvent.ProblemStatus.Identifier);
					}

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ProblemStatusIdentifier, " = @ProblemStatusIdentifier,");
				}

				if (statusTimelineEvent.LoadSpan.ChangeStatus.State == LoadSpanState.Dirty)
				{
					if (statusTimelineEvent.ChangeStatus == null || statusTimelineEvent.ChangeStatus.IsNew)
					{
						DataAccessService.AddParameter("@ChangeStatusIdentifier", DataDefinitionsBase.ChangeStatusIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@ChangeStatusIdentifier", DataDefinitionsBase.ChangeStatusIdentifierColumn, statusTimelineEvent.ChangeStatus.Identifier);
					}

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ChangeStatusIdentifier, " = @ChangeStatusIdentifier,");
				}

				// This drops the trailing comma left by the last assignment.
				updateStatement.Remove(updateStatement.Length - 1, 1);
				// Only the row with this entity's identifier is updated. No row count is checked,
				// so an identifier that matches no row passes silently.
				updateStatement.Append(" WHERE " + DataDefinitionsBase.Identifier + " = @identifier");

				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, statusTimelineEvent.Identifier);

				DataAccessService.Execute(CommandType.Text, updateStatement.ToString());
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					string message = string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", System.Environment.NewLine, ExceptionManager.BuildMessage(sqlException));
					LoggingManager.Publish(message, LogEntryLevel.Informational);

					DataAccessService.ClearParameters();
					Update(statusTimelineEvent, false);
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

		#region Load

		/// <summary>
		/// Used to load an existing entity.
		/// </summary>
		/// <param name="statusTimelineEvent">The StatusTimelineEvent entity to load.</param>
		/// <returns>The loaded StatusTimelineEvent.</returns>
		protected Fenvolia.cSupport.Entities.StatusTimelineEvent Load(Fenvolia.cSupport.Entities.Generated.StatusTimelineEventBase statusTimelineEvent)
		{
			base.ValidateEntity(statusTimelineEvent, "statusTimelineEvent");

			EntityQuery entityQuery = new EntityQuery();
			// The identifier column is qualified with the table name because joins added by the
			// query bring in other tables, and their keys are also named ID.
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			try
			{
				// The select built from entityQuery refers to @identifier, so it must be bound
				// before the load runs. The select retries in the private Load overloads do not
				// clear parameters, so @identifier stays bound for the second attempt. Clearing
				// happens only here, after the whole load including any retry.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, statusTimelineEvent.Identifier);
				return Load(statusTimelineEvent, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Used to load an existing entity.
		/// </summary>
		/// <param name="statusTimelineEvent">The entity type.</param>
		/// <param name="entityQuery">The EntityQuery instance to use to create the where clause for the select statement.</param>
		/// <returns>The loaded EntityType.</returns>
		protected Fenvolia.cSupport.Entities.StatusTimelineEvent Load(Fenvolia.cSupport.Entities.Generated.StatusTimelineEventBase statusTimelineEvent, EntityQuery entityQuery)
		{
			return Load(statusTimelineEvent, entityQuery, true);
		}
        
		/// <summary>
		/// Used to load an existing entity.
		/// </summary>
		/// <param name="statusTimelineEvent">The entity type.</param>
		/// <param name="entityQuery">The EntityQuery instance to use to create the where clause for the select statement.</param>
		/// <param name="reTryOnSqlException">If true, the select statment will be executed again should a SQL deadlock or connection error occur.</param>
		/// <returns>The loaded EntityType.</returns>
		private Fenvolia.cSupport.Entities.StatusTimelineEvent Load(Fenvolia.cSupport.Entities.Generated.StatusTimelineEventBase statusTimelineEvent, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			base.ValidateEntity(statusTimelineEvent, "statusTimelineEvent");
			IDataReader reader = null;

			try
			{
				reader = this.GetReader(statusTimelineEvent.LoadSpan, entityQuery);
				// Unlike the load-span overload below, which returns null, a missing row here
				// raises EntryNotFoundException and carries the identifier as additional
				// information.
				if (reader != null && reader.Read())
				{
					// Fill accepts a StatusTimelineEventBase, so the instance must be a
					// StatusTimelineEvent at run time, or this cast throws InvalidCastException.
					return LoadFromReader((Fenvolia.cSupport.Entities.StatusTimelineEvent)statusTimelineEvent, reader);
				}
				else
				{
					EntryNotFoundException entryNotFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					entryNotFoundException.AdditionalInformation.Add("Identifier", statusTimelineEvent.Identifier.ToString());
					throw entryNotFoundException;
				}
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					string message = string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", System.Environment.NewLine, ExceptionManager.BuildMessage(sqlException));
					LoggingManager.Publish(message, LogEntryLevel.Informational);

					// The failed reader is closed before the retry. The finally block closes it
					// again after the retry returns, because the retry opens and closes its own
					// reader in a separate call.
					if (reader != null)
					{
						reader.Close();
					}

					return this.Load(statusTimelineEvent, entityQuery, false);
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
		/// Used to load the first StatusTimelineEvent that matches the supplied EntityQuery.
		/// </summary>
		/// <param name="loadSpan">The load span to use to load the StatusTimelineEvent.</param>
		/// <param name="entityQuery">The EntityQuery instance to use to create the where clause for the select statement.</param>
		/// <returns>The loaded StatusTimelineEvent, or null if no entry was found.</returns>
		protected Fenvolia.cSupport.Entities.StatusTimelineEvent Load(StatusTimelineEventLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Used to load the first StatusTimelineEvent that matches the supplied EntityQuery.
		/// </summary>
		/// <param name="loadSpan">The load span to use to load the StatusTimelineEvent.</param>
		/// <param name="entityQuery">The EntityQuery instance to use to create the where clause for the select statement.</param>
		/// <param name="reTryOnSqlException">If true, the select statment will be executed again should a SQL deadlock or connection error occur.</param>
		/// <returns>The loaded StatusTimelineEvent, or null if no entry was found.</returns>
		private Fenvolia.cSupport.Entities.StatusTimelineEvent Load(StatusTimelineEventLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			IDataReader reader = null;

			try
			{
				reader = this.GetReader(loadSpan, entityQuery);
				if (reader != null && reader.Read())
				{
					Fenvolia.cSupport.Entities.StatusTimelineEvent entity = new Fenvolia.cSupport.Entities.StatusTimelineEvent(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
					return LoadFromReader(entity, reader);
				}

				// No matching row returns null. Only the first row is read, and any further rows
				// are ignored.
				return null;
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					string message = string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", System.Environment.NewLine, ExceptionManager.BuildMessage(sqlException));
					LoggingManager.Publish(message, LogEntryLevel.Informational);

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

		#endregion

		#region Load Collection

		/// <summary>
		/// Used to load a collection of StatusTimelineEventCollection objects.
		/// </summary>
		/// <param name="loadSpan">The load span to use to load the supplied StatusTimelineEvent.</param>
		/// <param name="entityQuery">The entity query to use to filter and sort the returned collection.</param>
		/// <returns>A StatusTimelineEventCollection.</returns>
		protected virtual Fenvolia.cSupport.Entities.Collections.StatusTimelineEventCollection LoadCollection(StatusTimelineEventLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// A null query falls back to a 30-second command timeout. The single-entity loads
			// always use 30 seconds via GetReader.
			if (entityQuery != null)
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);

			return LoadCollection(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Used to load a collection of StatusTimelineEventCollection objects.
		/// </summary>
		/// <param name="loadSpan">The load span to use to load the supplied StatusTimelineEvent.</param>
		/// <param name="entityQuery">The entity query to use to filter and sort the returned collection.</param>
		/// <param name="commandTimeout">The SQL command timeout.</param>
		/// <returns>A StatusTimelineEventCollection.</returns>
		protected virtual Fenvolia.cSupport.Entities.Collections.StatusTimelineEventCollection LoadCollection(StatusTimelineEventLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Used to load a collection of StatusTimelineEventCollection objects.
		/// </summary>
		/// <param name="loadSpan">The load span to use to load the supplied StatusTimelineEvent.</param>
		/// <param name="entityQuery">The entity query to use to filter and sort the returned collection.</param>
		/// <param name="commandTimeout">The SQL command timeout.</param>
		/// <param name="reTryOnSqlException">If true, the collection select statment will be executed again should a SQL deadlock or connection error occur.</param>
		/// <returns>A StatusTimelineEventCollection.</returns>
		private Fenvolia.cSupport.Entities.Collections.StatusTimelineEventCollection LoadCollection(StatusTimelineEventLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			IDataReader reader = null;
			Fenvolia.cSupport.Entities.Collections.StatusTimelineEventCollection statusTimelineEvents = new Fenvolia.cSupport.Entities.Collections.StatusTimelineEventCollection();
			try
			{
				reader = this.GetReader(loadSpan, entityQuery, commandTimeout);
				// An empty result returns an empty collection, never null. In that case IsLoading
				// is never set.
				if (reader != null && reader.Read())
				{
					// IsLoading is true only while the rows are being added.
					statusTimelineEvents.IsLoading = true;
					Fenvolia.cSupport.Entities.StatusTimelineEvent entity;

					do
					{
						// Every entity in the collection shares the same loadSpan instance.
						entity = new Fenvolia.cSupport.Entities.StatusTimelineEvent(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
						statusTimelineEvents.Add(LoadFromReader(entity, reader));
					}
					while (reader.Read());
					statusTimelineEvents.IsLoading = false;
				}

				return statusTimelineEvents;
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					string message = string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", System.Environment.NewLine, ExceptionManager.BuildMessage(sqlException));
					LoggingManager.Publish(message, LogEntryLevel.Informational);

					if (reader != null)
					{
						reader.Close();
					}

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

		#endregion

		/// <summary>
		/// Used to get a row count for the supplied EntityQuery.
		/// </summary>
		/// <param name="entityQuery">The entity query to use to filter the returned collection.</param>
		/// <returns>The total record count.</returns>
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			if (entityQuery != null)
				return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);

			return GetCollectionCount(entityQuery, 30);
		}

		/// <summary>
		/// Used to get a row count for the supplied EntityQuery.
		/// </summary>
		/// <param name="entityQuery">The entity query to use to filter the returned collection.</param>
		/// <param name="commandTimeout">The SQL command timeout.</param>
		/// <returns>The total record count.</returns>
		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Used to get a row count for the supplied EntityQuery.
		/// </summary>
		/// <param name="entityQuery">The entity query to use to filter the returned collection.</param>
		/// <param name="commandTimeout">The SQL command timeout.</param>
		/// <param name="reTryOnSqlException">If true, the count statment will be executed again should a SQL deadlock or connection error occur.</param>
		/// <returns>The total record count.</returns>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder countStatement = new StringBuilder();
			// This counts identifiers across all rows matching the filter. Paging and sorting are
			// ignored, so the result is the total for every page.
			countStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			if (entityQuery != null)
			{
				// Joins are added before the WHERE clause because the filter may name properties
				// of related tables.
				countStatement.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				countStatement.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			try
			{
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, countStatement.ToString(), commandTimeout);
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					string message = string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", System.Environment.NewLine, ExceptionManager.BuildMessage(sqlException));
					LoggingManager.Publish(message, LogEntryLevel.Informational);
					// A count binds no parameters, so nothing has to be cleared before the retry.
					return this.GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Used to get an IDataReader with the result set of the select statement used when Loading.
		/// </summary>
		/// <param name="loadSpan">The load span for the loader.</param>
		/// <param name="entityQuery">The query to use when creating the where clause for the select statement.</param>
		/// <returns>An IDataReader for the successfully executed statement.</returns>
		protected IDataReader GetReader(StatusTimelineEventLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// The default 30-second command timeout.
			return GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Used to get an IDataReader with the result set of the select statement used when Loading.
		/// </summary>
		/// <param name="loadSpan">The load span for the loader.</param>
		/// <param name="entityQuery">The query to use when creating the where clause for the select statement.</param>
		/// <param name="commandTimeout">The amount of time, in seconds, to wait for the command to execute. The default is 30 seconds.</param>
		/// <returns>An IDataReader for the successfully executed statement.</returns>
		protected IDataReader GetReader(StatusTimelineEventLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			IDataReader reader = null;

			// The reader is returned open. Every caller closes it in its own finally block.
			string selectStatement = this.GetSelectStatement(loadSpan, entityQuery);
			DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);

			return reader;
		}

		#region LoadFromReader

		/// <summary>
		/// Loads a StatusTimelineEvent oject from the supplied IDataReader.
		/// </summary>
		/// <param name="reader">The IDataReader to read the data from.</param>
		/// <param name="statusTimelineEvent">The StatusTimelineEvent to fill with the data..</param>
		/// <returns>The filled StatusTimelineEvent.</returns>
		protected Fenvolia.cSupport.Entities.StatusTimelineEvent LoadFromReader(Fenvolia.cSupport.Entities.StatusTimelineEvent statusTimelineEvent, IDataReader reader)
		{
			base.ValidateEntity(statusTimelineEvent, "statusTimelineEvent");

			if (statusTimelineEvent.LoadSpan.LoadProperties)
			{
				statusTimelineEvent.SetLoadingStatus(true);
				// The same Load-and-not-Dirty test as in GetColumnsToSelect. If only one side
				// changes, a column is read that was never selected, or a selected column is
				// ignored.
				if (statusTimelineEvent.LoadSpan.CreatedDate.Load && statusTimelineEvent.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
				{
					// A missing date falls back to DateTime.MinValue, the same value that Insert
					// and Update write back as NULL.
					statusTimelineEvent.CreatedDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CreatedDate, DateTime.MinValue);
				}

				int identifierToLoad;
				if (statusTimelineEvent.LoadSpan.Incident.Load && statusTimelineEvent.LoadSpan.Incident.State != LoadSpanState.Dirty)
				{
					identifierToLoad = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.IncidentIdentifier, 0);
					// A positive identifier means a related row exists. If the current Incident
					// already has that identifier, the existing object is kept, so data loaded
					// into it earlier is not discarded. Otherwise it is replaced by a new instance
					// that carries only the identifier.
					if (identifierToLoad > 0)
					{
						// This reads Incident.Identifier, so Incident must be non-null here
						// whenever the row holds a positive identifier.
						if (identifierToLoad != statusTimelineEvent.Incident.Identifier)
						{
							statusTimelineEvent.Incident = new Fenvolia.cSupport.Entities.Incident(identifierToLoad);
						}
					}
					else
					{
						// An identifier of zero or below, including the fallback 0 for a missing
						// value, yields a fresh instance created without an identifier rather than
						// null. After a load the property is therefore never null.
						statusTimelineEvent.Incident = new Fenvolia.cSupport.Entities.Incident();
					}
				}
				if (statusTimelineEvent.LoadSpan.Problem.Load && statusTimelineEvent.LoadSpan.Problem.State != LoadSpanState.Dirty)
				{
					identifierToLoad = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ProblemIdentifier, 0);
					if (identifierToLoad > 0)
					{
						if (identifierToLoad != statusTimelineEvent.Problem.Identifier)
						{
							statusTimelineEvent.Problem = new Fenvolia.cSupport.Entities.Problem(identifierToLoad);
						}
					}
					else
					{
						statusTimelineEvent.Problem = new Fenvolia.cSupport.Entities.Problem();
					}
				}
				if (statusTimelineEvent.LoadSpan.Change.Load && statusTimelineEvent.LoadSpan.Change.State != LoadSpanState.Dirty)
				{
					identifierToLoad = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ChangeIdentifier, 0);
					if (identifierToLoad > 0)
					{
						if (identifierToLoad != statusTimelineEvent.Change.Identifier)
						{
							statusTimelineEvent.Change = new Fenvolia.cSupport.Entities.Change(identifierToLoad);
						}
					}
					else
					{
						statusTimelineEvent.Change = new Fenvolia.cSupport.Entities.Change();
					}
				}
				if (statusTimelineEvent.LoadSpan.IncidentStatus.Load && statusTimelineEvent.LoadSpan.IncidentStatus.State != LoadSpanState.Dirty)
				{
					identifierToLoad = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.IncidentStatusIdentifier, 0);
					if (identifierToLoad > 0)
					{
						if (identifierToLoad != statusTimelineEvent.IncidentStatus.Identifier)
						{
							statusTimelineEvent.IncidentStatus = new Fenvolia.cSupport.Entities.IncidentStatus(identifierToLoad);
						}
					}
					else
					{
						statusTimelineEvent.IncidentStatus = new Fenvolia.cSupport.Entities.IncidentStatus();
					}
				}
				if (statusTimelineEvent.LoadSpan.ProblemStatus.Load && statusTimelineEvent.LoadSpan.ProblemStatus.State != LoadSpanState.Dirty)
				{
					identifierToLoad = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ProblemStatusIdentifier, 0);
					if (identifierToLoad > 0)
					{
						if (identifierToLoad != statusTimelineEvent.ProblemStatus.Identifier)
						{
							statusTimelineEvent.ProblemStatus = new Fenvolia.cSupport.Entities.ProblemStatus(identifierToLoad);
						}
					}
					else
					{
						statusTimelineEvent.ProblemStatus = new Fenvolia.cSupport.Entities.ProblemStatus();
					}
				}
				if (statusTimelineEvent.LoadSpan.ChangeStatus.Load && statusTimelineEvent.LoadSpan.ChangeStatus.State != LoadSpanState.Dirty)
				{
					identifierToLoad = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ChangeStatusIdentifier, 0);
					if (identifierToLoad > 0)
					{
						if (identifierToLoad != statusTimelineEvent.ChangeStatus.Identifier)
						{
							statusTimelineEvent.ChangeStatus = new Fenvolia.cSupport.Entities.ChangeStatus(identifierToLoad);
						}
					}
					else
					{
						statusTimelineEvent.ChangeStatus = new Fenvolia.cSupport.Entities.ChangeStatus();
					}
				}
				statusTimelineEvent.SetLoadingStatus(false);
			}

			return statusTimelineEvent;
		}

		#endregion

		#region GetSelectStatement

		/// <summary>
		/// Returns the select statement to load the supplied StatusTimelineEvent.
		/// </summary>
		/// <param name="loadSpan">The loadspan to use to get the columns to select and resulting properties.</param>
		/// <param name="entityQuery">The EntityQuery to use to construct the where clause.</param>
		/// <returns>The select statement.</returns>
		protected string GetSelectStatement(StatusTimelineEventLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder selectStatement = new StringBuilder("SELECT ");
			string columns = this.GetColumnsToSelect(loadSpan);
			selectStatement.Append(columns);
			// With paging, a row number is computed over the sort order before the page window is
			// applied.
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");
				// Without a sort expression, rows are numbered by identifier, so the numbering has
				// a fixed order and consecutive pages do not overlap.
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					selectStatement.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					selectStatement.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
				}
				selectStatement.Append(") as RowNum");
			}
			selectStatement.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			if (entityQuery != null)
			{
				selectStatement.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				selectStatement.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			// When paging, the sort is applied through the OVER clause instead. SQL Server rejects
			// ORDER BY inside a derived table unless TOP is used, so ORDER BY is appended only to
			// unpaged statements.
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				selectStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// Paging wraps the statement as a derived table and keeps only one window of row
				// numbers. The inner columns are prefixed with the table name, and the derived
				// table is given that same name as its alias, so the repeated column list still
				// resolves in the outer select.
				selectStatement.Insert(0, string.Format("SELECT {0} FROM (", columns));
				// StartRowIndex is zero-based and ROW_NUMBER is one-based. For example,
				// StartRowIndex 20 and MaximumRows 10 give RowNum BETWEEN 21 AND 30. MaximumRows 0
				// gives BETWEEN 21 AND 20, which returns no rows.
				selectStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return selectStatement.ToString();
		}

		#endregion

		#region GetColumnsToSelect

		/// <summary>
		/// Returns the columns to select based on the supplied load span.
		/// </summary>
		/// <param name="loadSpan">The loadspan to get the columns to select from.</param>
		/// <returns>A properly formatted select column based on the supplied load span.</returns>
		protected string GetColumnsToSelect(StatusTimelineEventLoadSpan loadSpan)
		{
			StringBuilder columns = new StringBuilder();

			// The identifier is always selected first. Load and LoadCollection read it from every
			// row to construct each entity.
			columns.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			// A property whose load span state is Dirty is neither selected here nor read in
			// LoadFromReader, so a load never overwrites an unsaved in-memory change. The
			// conditions in this method and in LoadFromReader must stay identical, because
			// LoadFromReader reads each column by name.
			if (loadSpan.CreatedDate.Load && loadSpan.CreatedDate.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CreatedDate);
			}
			if (loadSpan.Incident.Load && loadSpan.Incident.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.IncidentIdentifier);
			}
			if (loadSpan.Problem.Load && loadSpan.Problem.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ProblemIdentifier);
			}
			if (loadSpan.Change.Load && loadSpan.Change.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ChangeIdentifier);
			}
			if (loadSpan.IncidentStatus.Load && loadSpan.IncidentStatus.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.IncidentStatusIdentifier);
			}
			if (loadSpan.ProblemStatus.Load && loadSpan.ProblemStatus.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ProblemStatusIdentifier);
			}
			if (loadSpan.ChangeStatus.Load && loadSpan.ChangeStatus.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ChangeStatusIdentifier);
			}
			return columns.ToString();
		}

		#endregion

		#region Local Variables

		/// <summary>
		/// Used to cache column information for querying.
		/// </summary>
		internal class DataDefinitionsBase
		{
			#region Table Name

			/// <summary>
			/// The name of the Status timeline events table.
			/// </summary>
			public const string Table = "STATUS_TIMELINE_EVENTS";

			#endregion

			#region Fields

			/// <summary>
			/// The name of the identifier field.
			/// </summary>
			public const string Identifier = "ID";

			/// <summary>
			/// The column information of the identifier field.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Int32);

			/// <summary>
			/// The name of the created date field.
			/// </summary>
			public const string CreatedDate = "DT_CREATED";

			/// <summary>
			/// The column information of the created date field.
			/// </summary>
			public static readonly ColumnInfo CreatedDateColumn = new ColumnInfo(CreatedDate, ParameterType.DateTime, 8);

			/// <summary>
			/// The name of the incident identifier field.
			/// </summary>
			public const string IncidentIdentifier = "ID_INCIDENT";

			/// <summary>
			/// The column information of the incident identifier field.
			/// </summary>
			public static readonly ColumnInfo IncidentIdentifierColumn = new ColumnInfo(IncidentIdentifier, ParameterType.Int32);

			/// <summary>
			/// The name of the problem identifier field.
			/// </summary>
			public const string ProblemIdentifier = "ID_PROBLEM";

			/// <summary>
			/// The column information of the problem identifier field.
			/// </summary>
			public static readonly ColumnInfo ProblemIdentifierColumn = new ColumnInfo(ProblemIdentifier, ParameterType.Int32);

			/// <summary>
			/// The name of the change identifier field.
			/// </summary>
			public const string ChangeIdentifier = "ID_CHANGE";

			/// <summary>
			/// The column information of the change identifier field.
			/// </summary>
			public static readonly ColumnInfo ChangeIdentifierColumn = new ColumnInfo(ChangeIdentifier, ParameterType.Int32);

			/// <summary>
			/// The name of the incident status identifier field.
			/// </summary>
			public const string IncidentStatusIdentifier = "ID_INCIDENT_STATUS";

			/// <summary>
			/// The column information of the incident status identifier field.
			/// </summary>
			public static readonly ColumnInfo IncidentStatusIdentifierColumn = new ColumnInfo(IncidentStatusIdentifier, ParameterType.Int32);

			/// <summary>
			/// The name of the problem status identifier field.
			/// </summary>
			public const string ProblemStatusIdentifier = "ID_PROBLEM_STATUS";

			/// <summary>
			/// The column information of the problem status identifier field.
			/// </summary>
			public static readonly ColumnInfo ProblemStatusIdentifierColumn = new ColumnInfo(ProblemStatusIdentifier, ParameterType.Int32);

			/// <summary>
			/// The name of the change status identifier field.
			/// </summary>
			public const string ChangeStatusIdentifier = "ID_CHANGE_STATUS";

			/// <summary>
			/// The column information of the change status identifier field.
			/// </summary>
			public static readonly ColumnInfo ChangeStatusIdentifierColumn = new ColumnInfo(ChangeStatusIdentifier, ParameterType.Int32);
			#endregion

			/// <summary>
			/// Used to resolve the specified property name to the appropriate table and column.
			/// </summary>
			/// <param name="valueContainingPropertyName">The value containing the property name that will be resolved.</param>
			/// <param name="tableAlias">The alias for the table for the currently loading entity.</param>
			/// <returns>The value with the property name replaced by the table and column.</returns>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// An empty alias means this is the top-level entity, so its own table name is
				// used.
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}
				string tableColumnPrefix = tableAlias + ".";
				
				// See if this property name is for the Incident type.
				if (valueContainingPropertyName.StartsWith("Incident."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Incident.", string.Empty);
					// The remainder is resolved against the join alias, for example
					// "INCIDENTS__ID_INCIDENT". This alias must match the one
					// AddJoinsForPropertyName gives the same join, or the resolved column names a
					// table that is not in the statement.
					return IncidentProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "INCIDENTS", IncidentIdentifier));
				}
				// See if this property name is for the Problem type.
				else if (valueContainingPropertyName.StartsWith("Problem."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Problem.", string.Empty);
					return ProblemProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "PROBLEMS", ProblemIdentifier));
				}
				// See if this property name is for the Change type.
				else if (valueContainingPropertyName.StartsWith("Change."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Change.", string.Empty);
					return ChangeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "CHANGES", ChangeIdentifier));
				}
				// See if this property name is for the IncidentStatus type.
				else if (valueContainingPropertyName.StartsWith("IncidentStatus."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("IncidentStatus.", string.Empty);
					return IncidentStatusProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "INCIDENT_STATUSES", IncidentStatusIdentifier));
				}
				// See if this property name is for the ProblemStatus type.
				else if (valueContainingPropertyName.StartsWith("ProblemStatus."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("ProblemStatus.", string.Empty);
					return ProblemStatusProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "PROBLEM_STATUSES", ProblemStatusIdentifier));
				}
				// See if this property name is for the ChangeStatus type.
				else if (valueContainingPropertyName.StartsWith("ChangeStatus."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("ChangeStatus.", string.Empty);
					return ChangeStatusProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "CHANGE_STATUSES", ChangeStatusIdentifier));
				}
				// Not mapped to a property name, assume the property is a part of this current type.
				else
				{
					// Besides the bare name, a name followed by a space is accepted, so sort
					// expressions work. For example, "CreatedDate DESC" becomes
					// "STATUS_TIMELINE_EVENTS.DT_CREATED DESC".
					if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
					{
						return valueContainingPropertyName.Replace("Identifier", tableColumnPrefix + Identifier);
					}
					else if (valueContainingPropertyName.Equals("CreatedDate") || valueContainingPropertyName.StartsWith("CreatedDate "))
					{
						return valueContainingPropertyName.Replace("CreatedDate", tableColumnPrefix + CreatedDate);
					}
					else
					{
						// Any other property name of this type, including a related-entity name
						// given without a dot, is rejected.
						throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
					}
				}
			}

			/// <summary>
			/// Used to dynamically add joins based on the supplied property name.
			/// </summary>
			/// <param name="valueContainingPropertyName">The value containing the property name.</param>
			/// <param name="joins">The current list of joins.</param>
			/// <param name="innerJoin">If true, an INNER JOIN will be used otherwise a LEFT OUTER JOIN will be used.</param>
			/// <param name="tableAlias">The alias for the table for the currently loading entity.</param>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{

				// An empty alias means the joins start from this entity's own table.
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}

				string joinTableAlias;
 
 			
				// See if this property name is for the Incident type.
				if (valueContainingPropertyName.StartsWith("Incident."))
				{
					joinTableAlias = string.Format("{0}__{1}", "INCIDENTS", IncidentIdentifier);
					// The alias is added only if no existing join already contains it, so a
					// property used in both the filter and the sort joins its table once.
					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
					{
						// An example result: " LEFT OUTER JOIN INCIDENTS AS INCIDENTS__ID_INCIDENT
						// ON STATUS_TIMELINE_EVENTS.ID_INCIDENT = INCIDENTS__ID_INCIDENT.ID". The
						// joined table's key is taken from this class's Identifier, "ID". An INNER
						// join drops events whose foreign key is NULL, while a LEFT OUTER join
						// keeps them.
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "INCIDENTS", joinTableAlias, tableAlias, IncidentIdentifier, Identifier));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("Incident.", string.Empty);
					// The remainder goes to the incident provider with this join's alias, so
					// deeper property paths add their joins beneath this one.
					IncidentProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				// See if this property name is for the Problem type.
				if (valueContainingPropertyName.StartsWith("Problem."))
				{
					joinTableAlias = string.Format("{0}__{1}", "PROBLEMS", ProblemIdentifier);
					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "PROBLEMS", joinTableAlias, tableAlias, ProblemIdentifier, Identifier));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("Problem.", string.Empty);
					ProblemProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				// See if this property name is for the Change type.
				if (valueContainingPropertyName.StartsWith("Change."))
				{
					joinTableAlias = string.Format("{0}__{1}", "CHANGES", ChangeIdentifier);
					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "CHANGES", joinTableAlias, tableAlias, ChangeIdentifier, Identifier));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("Change.", string.Empty);
					ChangeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				// See if this property name is for the IncidentStatus type.
				if (valueContainingPropertyName.StartsWith("IncidentStatus."))
				{
					// Unlike the three joins above, the status joins hand nothing on to a status
					// provider, so no further joins are added beneath them.
					joinTableAlias = string.Format("{0}__{1}", "INCIDENT_STATUSES", IncidentStatusIdentifier);
					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "INCIDENT_STATUSES", joinTableAlias, tableAlias, IncidentStatusIdentifier, Identifier));
					}
				}
				// See if this property name is for the ProblemStatus type.
				if (valueContainingPropertyName.StartsWith("ProblemStatus."))
				{
					joinTableAlias = string.Format("{0}__{1}", "PROBLEM_STATUSES", ProblemStatusIdentifier);
					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "PROBLEM_STATUSES", joinTableAlias, tableAlias, ProblemStatusIdentifier, Identifier));
					}
				}
				// See if this property name is for the ChangeStatus type.
				if (valueContainingPropertyName.StartsWith("ChangeStatus."))
				{
					joinTableAlias = string.Format("{0}__{1}", "CHANGE_STATUSES", ChangeStatusIdentifier);
					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "CHANGE_STATUSES", joinTableAlias, tableAlias, ChangeStatusIdentifier, Identifier));
					}
				}
			}
		}

		#endregion


	}

	#endregion

}
