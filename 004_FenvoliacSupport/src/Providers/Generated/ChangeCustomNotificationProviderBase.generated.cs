/*
 * Reads and writes rows of the CHANGE_CUSTOM_NOTIFICATIONS table for ChangeCustomNotification
 * entities, building SQL text at run time from a load span that marks which columns to read and
 * which hold unsaved edits. Inserts and updates bind only dirty columns as parameters. Selects use
 * GetSelectStatement and GetColumnsToSelect to pick loadable, non-dirty columns, and
 * LoadFromReader then copies those same columns onto entities. Parameters are collected on the
 * shared DataAccessService before a command runs, so every path clears them in a finally block
 * before the next command adds its own. Each command is retried once when SQL Server reports error
 * 1205, and DataDefinitionsBase maps property names to columns for where and sort text.
 */
using System;
using Fenvolia;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Fenvolia.LoggingManagement;


using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// Provider to hold direct data access methods for the <see cref="Fenvolia.cSupport.Entities.ChangeCustomNotification"/> domain entity.
	/// </summary>
	internal abstract class ChangeCustomNotificationProviderBase : ProviderBase
	{
		#region Data Access

		#region Public/Internal Methods
		/// <summary>
		/// Builds a new entity holding only the identifier and load span, then fills it through
		/// Load, which throws EntryNotFoundException when no row has that identifier, so a caller
		/// never receives null from here.
		/// </summary>
		internal virtual ChangeCustomNotification Get(int identifier, ChangeCustomNotificationLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			ChangeCustomNotification changeCustomNotification = new ChangeCustomNotification(identifier, loadSpan);

			return Load(changeCustomNotification);
		}
		
		/// <summary>
		/// Loads the row for the entity's existing Identifier into that same instance; Load returns
		/// the instance it was given, so its return value is not needed. LoadFromReader is reached
		/// through a cast to ChangeCustomNotification, so an instance of another derived type fails
		/// at that cast.
		/// </summary>
		internal virtual void Fill(ChangeCustomNotificationBase changeCustomNotification)
		{
			Load(changeCustomNotification);
		}
		
		/// <summary>
		/// Entry point for inserts; passes true so one retry is allowed on error 1205.
		/// </summary>
		internal virtual void Insert(ChangeCustomNotification changeCustomNotification)
		{
			Insert(changeCustomNotification, true);
		}
		
		/// <summary>
		/// reTryOnSqlException is true on the first attempt and false on the retry, so a second
		/// 1205 error is rethrown instead of recursing again.
		/// </summary>
		private void Insert(ChangeCustomNotification changeCustomNotification, bool reTryOnSqlException)
		{
			// Validation runs before any parameter is added, so a rejected entity leaves the
			// shared parameters untouched.
			ValidateEntity(changeCustomNotification, "changeCustomNotification", false);
			ValidateLoadSpan(changeCustomNotification.LoadSpan, "changeCustomNotification.LoadSpan");

			// Stays 0 unless the command runs and the output parameter is read back.
			int identifier = 0;

			try
			{
				StringBuilder query = new StringBuilder("INSERT INTO " + DataDefinitionsBase.Table);
	
				// With no dirty property the statement falls back to DEFAULT VALUES, so the
				// database supplies every column.
				if (changeCustomNotification.LoadSpan.IsDirty)
				{
					query.Append(" (");
	
					// The column list and the VALUES list are built side by side in the same
					// order, so each column lines up with its parameter.
					StringBuilder queryValues = new StringBuilder(" VALUES (");
	
					// Each property is added only when its span state is Dirty; columns left out
					// take whatever the database supplies for them.
					if (changeCustomNotification.LoadSpan.Subject.State == LoadSpanState.Dirty)
					{
						// A null Subject is sent as DBNull so the column receives SQL NULL.
						if (changeCustomNotification.Subject == null)
						{
							DataAccessService.AddParameter(
								"@Subject",
								DataDefinitionsBase.SubjectColumn,
								DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter(
								"@Subject",
								DataDefinitionsBase.SubjectColumn,
								changeCustomNotification.Subject);
						}
	
						query.AppendFormat("[{0}],", DataDefinitionsBase.Subject);
						queryValues.Append("@Subject,");
					}
	
					if (changeCustomNotification.LoadSpan.Message.State == LoadSpanState.Dirty)
					{
						if (changeCustomNotification.Message == null)
						{
							DataAccessService.AddParameter(
								"@Message",
								DataDefinitionsBase.MessageColumn,
								DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter(
								"@Message",
								DataDefinitionsBase.MessageColumn,
								changeCustomNotification.Message);
						}
	
						query.AppendFormat("[{0}],", DataDefinitionsBase.Message);
						queryValues.Append("@Message,");
					}
	
					if (changeCustomNotification.LoadSpan.IncludeAttachments.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter(
							"@IncludeAttachments",
							DataDefinitionsBase.IncludeAttachmentsColumn,
							changeCustomNotification.IncludeAttachments);
	
						query.AppendFormat("[{0}],", DataDefinitionsBase.IncludeAttachments);
						queryValues.Append("@IncludeAttachments,");
					}
	
					if (changeCustomNotification.LoadSpan.Guid.State == LoadSpanState.Dirty)
					{
						// Guid.Empty is written as NULL rather than as a value.
						if (changeCustomNotification.Guid == Guid.Empty)
						{
							DataAccessService.AddParameter(
								"@Guid",
								DataDefinitionsBase.GuidColumn,
								DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter(
								"@Guid",
								DataDefinitionsBase.GuidColumn,
								changeCustomNotification.Guid);
						}
	
						query.AppendFormat("[{0}],", DataDefinitionsBase.Guid);
						queryValues.Append("@Guid,");
					}
	
					if (changeCustomNotification.LoadSpan.NotificationEvent.State == LoadSpanState.Dirty)
					{
						// Enum values are stored numerically: NotificationEvent as a 64-bit value,
						// Recipients and DeliveryPriority below as 32-bit values, matching the
						// parameter types in DataDefinitionsBase.
						DataAccessService.AddParameter(
							"@NotificationEvent",
							DataDefinitionsBase.NotificationEventColumn,
							(long)changeCustomNotification.NotificationEvent);
	
						query.AppendFormat("[{0}],", DataDefinitionsBase.NotificationEvent);
						queryValues.Append("@NotificationEvent,");
					}
	
					if (changeCustomNotification.LoadSpan.Recipients.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter(
							"@Recipients",
							DataDefinitionsBase.RecipientsColumn,
							(int)changeCustomNotification.Recipients);
	
						query.AppendFormat("[{0}],", DataDefinitionsBase.Recipients);
						queryValues.Append("@Recipients,");
					}
	
					if (changeCustomNotification.LoadSpan.DeliveryPriority.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter(
							"@DeliveryPriority",
							DataDefinitionsBase.DeliveryPriorityColumn,
							(int)changeCustomNotification.DeliveryPriority);
	
						query.AppendFormat("[{0}],", DataDefinitionsBase.DeliveryPriority);
						queryValues.Append("@DeliveryPriority,");
					}
	
					// Every column and parameter was appended with a trailing comma, so the last
					// character of each list is dropped. Example: with only Subject and Guid dirty
					// the text becomes INSERT INTO CHANGE_CUSTOM_NOTIFICATIONS ([SUBJECT],[GUID])
					// VALUES (@Subject,@Guid).
					query.Remove(query.Length - 1, 1);
					queryValues.Remove(queryValues.Length - 1, 1);
	
					queryValues.Append(")");
					query.Append(")");
					query.Append(queryValues.ToString());
				}
				else
				{
					query.Append(" DEFAULT VALUES");
				}
				
				// SCOPE_IDENTITY returns the identity value created in the same scope, and the
				// output parameter carries it back after Execute; GetParameterValue has to run
				// before the finally block clears the parameters.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				query.Append(" SET @identifier = SCOPE_IDENTITY()");
				DataAccessService.Execute(CommandType.Text, query.ToString());
				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException sqlEx)
			{
				// Error 1205 is the case the log message reports as a deadlock. The bound
				// parameters are cleared first because the retry adds them all again.
				if (reTryOnSqlException && (sqlEx.Number == 1205))
				{
					LoggingManager.Publish("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time." + Environment.NewLine + ExceptionManager.BuildMessage(sqlEx), LogEntryLevel.Debug);

					DataAccessService.ClearParameters();
					Insert(changeCustomNotification, false);
					// The retry call has already set the identifier on the entity, so this frame
					// returns before reaching its own SetIdentifier.
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Runs on success, on rethrow and after the retry, leaving no parameters behind
				// for the next command.
				DataAccessService.ClearParameters();
			}

			// Reached only after a successful first attempt; copies the generated key onto the
			// entity.
			changeCustomNotification.SetIdentifier(identifier);
		}

		/// <summary>
		/// Entry point for updates; passes true so one retry is allowed on error 1205.
		/// </summary>
		internal virtual void Update(ChangeCustomNotification changeCustomNotification)
		{
			Update(changeCustomNotification, true);
		}

		private void Update(ChangeCustomNotification changeCustomNotification, bool reTryOnSqlException)
		{
			ValidateEntity(changeCustomNotification, "changeCustomNotification");
			ValidateLoadSpan(changeCustomNotification.LoadSpan, "changeCustomNotification.LoadSpan");

			// When no base column is dirty, no statement is built and the database is not
			// contacted.
			if (!((ChangeCustomNotificationLoadSpanBase)changeCustomNotification.LoadSpan).IsBaseDirty)
			{
				return;
			}

			StringBuilder query = new StringBuilder("UPDATE " + DataDefinitionsBase.Table + " SET ");
			
			try
			{
				// Only dirty properties appear in SET, each written as [COLUMN] = @Param followed
				// by a comma.
				if (changeCustomNotification.LoadSpan.Subject.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter(
						"@Subject", 
						DataDefinitionsBase.SubjectColumn, 
						changeCustomNotification.Subject);

					query.AppendFormat("[{0}]{1}", DataDefinitionsBase.Subject, " = @Subject,");
				}
				
				if (changeCustomNotification.LoadSpan.Message.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter(
						"@Message", 
						DataDefinitionsBase.MessageColumn, 
						changeCustomNotification.Message);

					query.AppendFormat("[{0}]{1}", DataDefinitionsBase.Message, " = @Message,");
				}
				
				if (changeCustomNotification.LoadSpan.IncludeAttachments.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter(
						"@IncludeAttachments", 
						DataDefinitionsBase.IncludeAttachmentsColumn, 
						changeCustomNotification.IncludeAttachments);

					query.AppendFormat("[{0}]{1}", DataDefinitionsBase.IncludeAttachments, " = @IncludeAttachments,");
				}
				
				if (changeCustomNotification.LoadSpan.Guid.State == LoadSpanState.Dirty)
				{
					// As in Insert, Guid.Empty is written as NULL.
					if (changeCustomNotification.Guid == Guid.Empty)
					{
						DataAccessService.AddParameter(
							"@Guid", 
							DataDefinitionsBase.GuidColumn, 
							DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter(
							"@Guid", 
							DataDefinitionsBase.GuidColumn, 
							changeCustomNotification.Guid);
					}

					query.AppendFormat("[{0}]{1}", DataDefinitionsBase.Guid, " = @Guid,");
				}
				
				if (changeCustomNotification.LoadSpan.NotificationEvent.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter(
						"@NotificationEvent", 
						DataDefinitionsBase.NotificationEventColumn, 
						(long)changeCustomNotification.NotificationEvent);

					query.AppendFormat("[{0}]{1}", DataDefinitionsBase.NotificationEvent, " = @NotificationEvent,");
				}
				
				if (changeCustomNotification.LoadSpan.Recipients.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter(
						"@Recipients", 
						DataDefinitionsBase.RecipientsColumn, 
						(int)changeCustomNotification.Recipients);

					query.AppendFormat("[{0}]{1}", DataDefinitionsBase.Recipients, " = @Recipients,");
				}
				
				if (changeCustomNotification.LoadSpan.DeliveryPriority.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter(
						"@DeliveryPriority", 
						DataDefinitionsBase.DeliveryPriorityColumn, 
						(int)changeCustomNotification.DeliveryPriority);

					query.AppendFormat("[{0}]{1}", DataDefinitionsBase.DeliveryPriority, " = @DeliveryPriority,");
				}
				
				// Drops the last comma, then limits the update to this entity's row. Example: with
				// only Message dirty the text is UPDATE CHANGE_CUSTOM_NOTIFICATIONS SET
				// [MESSAGE_TEXT] = @Message WHERE ID = @identifier.
				query.Remove(query.Length - 1, 1);
				query.Append(" WHERE " + DataDefinitionsBase.Identifier + " = @identifier");
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, changeCustomNotification.Identifier);
				DataAccessService.Execute(CommandType.Text, query.ToString());
			}
			catch (SqlException sqlEx)
			{
				// Same single-retry rule as Insert; both the retry's finally block and this
				// frame's finally block clear the parameters.
				if(reTryOnSqlException && (sqlEx.Number == 1205))
				{
					LoggingManager.Publish("A SQL deadlock or connection error occurred. The update statment will be executed one more time." + Environment.NewLine + ExceptionManager.BuildMessage(sqlEx), LogEntryLevel.Debug);
					
					DataAccessService.ClearParameters();
					Update(changeCustomNotification, false);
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

		protected ChangeCustomNotification Load(ChangeCustomNotificationBase changeCustomNotification)
		{
			ValidateEntity(changeCustomNotification, "changeCustomNotification");

			EntityQuery entityQuery = new EntityQuery();

			// Produces CHANGE_CUSTOM_NOTIFICATIONS.ID = @identifier.
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, changeCustomNotification.Identifier);
				return Load(changeCustomNotification, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		protected ChangeCustomNotification Load(ChangeCustomNotificationBase changeCustomNotification, EntityQuery entityQuery)
		{
			return Load(changeCustomNotification, entityQuery, true);
		}

		/// <summary>
		/// Reads the first row the query returns into the given entity; any later rows are ignored.
		/// If there is no row, the EntryNotFoundException carries the entity's Identifier in
		/// AdditionalInformation.
		/// </summary>
		private ChangeCustomNotification Load(ChangeCustomNotificationBase changeCustomNotification, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(changeCustomNotification, "changeCustomNotification");

			IDataReader reader = null;
			
			try
			{
				reader = GetReader(changeCustomNotification.LoadSpan, entityQuery);

				if ((reader != null) && reader.Read())
				{
					return LoadFromReader((ChangeCustomNotification)changeCustomNotification, reader);
				}

				EntryNotFoundException entryNotFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
				entryNotFoundException.AdditionalInformation.Add("Identifier", changeCustomNotification.Identifier.ToString());
				throw entryNotFoundException;

			}
			catch (SqlException sqlEx)
			{
				if (reTryOnSqlException && (sqlEx.Number == 1205))
				{
					LoggingManager.Publish("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + Environment.NewLine + ExceptionManager.BuildMessage(sqlEx), LogEntryLevel.Debug);

					// The reader from the failed attempt is closed before the retry opens a new
					// one.
					if (reader != null)
					{
						reader.Close();
					}

					return Load(changeCustomNotification, entityQuery, false);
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
		
		protected ChangeCustomNotification Load(ChangeCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Unlike the entity overload, this creates the entity from the first row, taking its
		/// identifier from the ID column with 0 as the default. It returns null instead of throwing
		/// when the query yields no row.
		/// </summary>
		private ChangeCustomNotification Load(ChangeCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			
			try
			{
				reader = GetReader(loadSpan, entityQuery);

				if ((reader != null) && reader.Read())
				{
					return LoadFromReader(
						new ChangeCustomNotification(
							DataAccessHelper.GetValueFromReader(
								reader, DataDefinitionsBase.Identifier, 0), 
							loadSpan), 
						reader);
				}
				else
				{
					return null;
				}
			}
			catch (SqlException sqlEx)
			{
				if (reTryOnSqlException && (sqlEx.Number == 1205))
				{
					LoggingManager.Publish("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + Environment.NewLine + ExceptionManager.BuildMessage(sqlEx), LogEntryLevel.Debug);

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
		/// Uses the query's SqlTimeout when a query is given, and a timeout of 30 when entityQuery
		/// is null.
		/// </summary>
		protected virtual ChangeCustomNotificationCollection LoadCollection(ChangeCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				return LoadCollection(loadSpan, entityQuery, 30);
			}
		}
		
		protected virtual ChangeCustomNotificationCollection LoadCollection(ChangeCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Builds one new entity per row, all sharing the same load span, and returns an empty
		/// collection, not null, when there are no rows.
		/// </summary>
		private ChangeCustomNotificationCollection LoadCollection(ChangeCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			ChangeCustomNotificationCollection changeCustomNotificationCollection = new ChangeCustomNotificationCollection();

			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);

				if ((reader != null) && reader.Read())
				{
					// IsLoading is set on the collection while rows are added and cleared after
					// the last one.
					changeCustomNotificationCollection.IsLoading = true;

					ChangeCustomNotification changeCustomNotification = null;

					do
					{
						changeCustomNotification = new ChangeCustomNotification(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);

						changeCustomNotificationCollection.Add(LoadFromReader(changeCustomNotification, reader));

					}
					while (reader.Read());

					changeCustomNotificationCollection.IsLoading = false;
				}

				return changeCustomNotificationCollection;
			}
			catch (SqlException sqlEx)
			{
				if (reTryOnSqlException && (sqlEx.Number == 1205))
				{
					LoggingManager.Publish("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + Environment.NewLine + ExceptionManager.BuildMessage(sqlEx), LogEntryLevel.Debug);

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
		/// Counts rows matching the query's join and where text; sort and paging settings play no
		/// part in the count.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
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
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}

		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder query = new StringBuilder();
			// Example with no query: SELECT COUNT(CHANGE_CUSTOM_NOTIFICATIONS.ID) FROM
			// CHANGE_CUSTOM_NOTIFICATIONS, with any join and where text appended after it.
			query.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (entityQuery != null)
			{
				query.Append(entityQuery.GetJoinStatement(null));
				query.Append(entityQuery.GetResolvedWhereClause(ChangeCustomNotificationProviderBase.DataDefinitionsBase.ResolvePropertyName));
			}

			try
			{
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, query.ToString(), commandTimeout);
			}
			catch (SqlException sqlEx)
			{
				if (reTryOnSqlException && (sqlEx.Number == 1205))
				{
					LoggingManager.Publish("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + Environment.NewLine + ExceptionManager.BuildMessage(sqlEx), LogEntryLevel.Debug);

					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Uses a timeout of 30 regardless of entityQuery.SqlTimeout.
		/// </summary>
		protected IDataReader GetReader(ChangeCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Builds the select and runs it, returning an open reader. Each Load method here closes
		/// the reader it gets in a finally block.
		/// </summary>
		protected IDataReader GetReader(ChangeCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			string query = GetSelectStatement(loadSpan, entityQuery);

			DataAccessService.Execute(CommandType.Text, query, out reader, commandTimeout);

			return reader;
		}

		/// <summary>
		/// Copies columns from the reader's current row onto the entity without advancing the
		/// reader. When LoadProperties is false nothing is copied and the entity is returned as it
		/// came.
		/// </summary>
		protected ChangeCustomNotification LoadFromReader(ChangeCustomNotification changeCustomNotification, IDataReader reader)
		{
			ValidateEntity(changeCustomNotification, "changeCustomNotification");

			if (changeCustomNotification.LoadSpan.LoadProperties)
			{
				// Loading status is set on the entity for the span of the property assignments
				// below and cleared after them.
				changeCustomNotification.SetLoadingStatus(true);

				// The Load and not-Dirty test mirrors GetColumnsToSelect, so only columns the
				// select included are read, and a dirty property keeps its unsaved value.
				if (changeCustomNotification.LoadSpan.Subject.Load && changeCustomNotification.LoadSpan.Subject.State != LoadSpanState.Dirty)
				{
					// Each read passes a default of the property's type: empty string, false,
					// Guid.Empty, a 64-bit 0, 0 and -1. The numeric results are cast to their enum
					// types.
					changeCustomNotification.Subject = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Subject, String.Empty);
				}

				if (changeCustomNotification.LoadSpan.Message.Load && changeCustomNotification.LoadSpan.Message.State != LoadSpanState.Dirty)
				{
					changeCustomNotification.Message = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Message, String.Empty);
				}

				if (changeCustomNotification.LoadSpan.IncludeAttachments.Load && changeCustomNotification.LoadSpan.IncludeAttachments.State != LoadSpanState.Dirty)
				{
					changeCustomNotification.IncludeAttachments = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.IncludeAttachments, false);
				}

				if (changeCustomNotification.LoadSpan.Guid.Load && changeCustomNotification.LoadSpan.Guid.State != LoadSpanState.Dirty)
				{
					changeCustomNotification.Guid = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Guid, Guid.Empty);
				}

				if (changeCustomNotification.LoadSpan.NotificationEvent.Load && changeCustomNotification.LoadSpan.NotificationEvent.State != LoadSpanState.Dirty)
				{
					changeCustomNotification.NotificationEvent = (ChangeNotificationEvent)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.NotificationEvent, (Int64)0);
				}

				if (changeCustomNotification.LoadSpan.Recipients.Load && changeCustomNotification.LoadSpan.Recipients.State != LoadSpanState.Dirty)
				{
					changeCustomNotification.Recipients = (IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Recipients, 0);
				}

				if (changeCustomNotification.LoadSpan.DeliveryPriority.Load && changeCustomNotification.LoadSpan.DeliveryPriority.State != LoadSpanState.Dirty)
				{
					changeCustomNotification.DeliveryPriority = (EmailPriority)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.DeliveryPriority, -1);
				}

				changeCustomNotification.SetLoadingStatus(false);
			}

			return changeCustomNotification;
		}

		/// <summary>
		/// Builds a plain select, or with paging a numbered inner select wrapped in an outer select
		/// that keeps one page.
		/// </summary>
		protected string GetSelectStatement(ChangeCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder query = new StringBuilder("SELECT ");

			string columnsToSelect = GetColumnsToSelect(loadSpan);

			query.Append(columnsToSelect);

			// With paging, the sort goes into ROW_NUMBER and defaults to the ID column when no
			// sort expression is given.
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				query.Append(", ROW_NUMBER() OVER(ORDER BY ");

				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					query.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					query.Append(entityQuery.GetResolvedSortExpression(ChangeCustomNotificationProviderBase.DataDefinitionsBase.ResolvePropertyName));
				}

				query.Append(") as RowNum");
			}

			query.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			if (entityQuery != null)
			{
				query.Append(entityQuery.GetJoinStatement(null));
				query.Append(entityQuery.GetResolvedWhereClause(ChangeCustomNotificationProviderBase.DataDefinitionsBase.ResolvePropertyName));
			}

			// Without paging, a sort expression becomes a trailing ORDER BY; with paging the outer
			// select orders by RowNum instead.
			if (entityQuery != null && (!string.IsNullOrEmpty(entityQuery.SortExpression)) && (!entityQuery.EnablePaging))
			{
				query.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(ChangeCustomNotificationProviderBase.DataDefinitionsBase.ResolvePropertyName));
			}

			// Example: StartRowIndex 20 and MaximumRows 10 give RowNum BETWEEN 21 AND 30. The
			// inner select is aliased with the table name, so the outer column list, qualified
			// with that name, still resolves.
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				query.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
				query.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return query.ToString();
		}

		/// <summary>
		/// The ID column is always selected first so readers can build entities from it. Other
		/// columns follow only when the span asks to load them and they are not dirty.
		/// </summary>
		protected string GetColumnsToSelect(ChangeCustomNotificationLoadSpan loadSpan)
		{
			StringBuilder columnsToSelect = new StringBuilder();

			columnsToSelect.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (loadSpan.Subject.Load && loadSpan.Subject.State != LoadSpanState.Dirty)
			{
				// Column names are bracketed and qualified with the table name, so they stay
				// unambiguous when the query adds joins.
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Subject);
			}

			if (loadSpan.Message.Load && loadSpan.Message.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Message);
			}

			if (loadSpan.IncludeAttachments.Load && loadSpan.IncludeAttachments.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.IncludeAttachments);
			}

			if (loadSpan.Guid.Load && loadSpan.Guid.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Guid);
			}

			if (loadSpan.NotificationEvent.Load && loadSpan.NotificationEvent.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.NotificationEvent);
			}

			if (loadSpan.Recipients.Load && loadSpan.Recipients.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Recipients);
			}

			if (loadSpan.DeliveryPriority.Load && loadSpan.DeliveryPriority.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DeliveryPriority);
			}

			return columnsToSelect.ToString();
		}
		#endregion Public/Internal Methods

		#region Data Definitions
		/// <summary>
		/// Holds the column names, the parameter metadata and the property-name resolution used by
		/// every statement built above.
		/// </summary>
		internal class DataDefinitionsBase
		{
			public const string Table = "CHANGE_CUSTOM_NOTIFICATIONS";
			public const string Identifier = "ID";
			public const string Subject = "SUBJECT";
			public const string Message = "MESSAGE_TEXT";
			public const string IncludeAttachments = "INCLUDE_ATTACHMENTS_FROM_CHANGE";
			public const string Guid = "GUID";
			public const string NotificationEvent = "CHANGE_EVENT_TYPE";
			public const string Recipients = "RECIPIENTS";
			public const string DeliveryPriority = "DELIV_PRIORITY";
			
			/// <summary>
			/// Each ColumnInfo pairs a column name with its parameter type, and for some columns a
			/// size, used when binding that column.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Int32);
			public static readonly ColumnInfo SubjectColumn = new ColumnInfo(Subject, ParameterType.AnsiString, 255);
			public static readonly ColumnInfo MessageColumn = new ColumnInfo(Message, ParameterType.Xml);
			public static readonly ColumnInfo IncludeAttachmentsColumn = new ColumnInfo(IncludeAttachments, ParameterType.Boolean, 1);
			public static readonly ColumnInfo GuidColumn = new ColumnInfo(Guid, ParameterType.Guid, 16);
			public static readonly ColumnInfo NotificationEventColumn = new ColumnInfo(NotificationEvent, ParameterType.Int64);
			public static readonly ColumnInfo RecipientsColumn = new ColumnInfo(Recipients, ParameterType.Int32);
			public static readonly ColumnInfo DeliveryPriorityColumn = new ColumnInfo(DeliveryPriority, ParameterType.Int32);


            /// <summary>
            /// Rewrites a property name, alone or followed by a space and more text such as a sort
            /// direction, into a qualified column. Example: "Subject DESC" with no alias becomes
            /// "CHANGE_CUSTOM_NOTIFICATIONS.SUBJECT DESC". Text that does not start with a known
            /// property name throws NotSupportedException.
            /// </summary>
            public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
            {
                // A null or empty alias falls back to the table name.
                if (string.IsNullOrEmpty(tableAlias))
                {
                    tableAlias = Table;
                }
                string resolvedPropertyName = tableAlias + ".";

                if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
                {
                    // Replace rewrites every occurrence of the name in the text, not only the
                    // leading one.
                    return valueContainingPropertyName.Replace("Identifier", resolvedPropertyName + Identifier);
                }
                if (valueContainingPropertyName.Equals("Subject") || valueContainingPropertyName.StartsWith("Subject "))
                {
                    return valueContainingPropertyName.Replace("Subject", resolvedPropertyName + Subject);
                }
                if (valueContainingPropertyName.Equals("Message") || valueContainingPropertyName.StartsWith("Message "))
                {
                    return valueContainingPropertyName.Replace("Message", resolvedPropertyName + Message);
                }
                if (valueContainingPropertyName.Equals("IncludeAttachments") || valueContainingPropertyName.StartsWith("IncludeAttachments "))
                {
                    return valueContainingPropertyName.Replace("IncludeAttachments", resolvedPropertyName + IncludeAttachments);
                }
                if (valueContainingPropertyName.Equals("Guid") || valueContainingPropertyName.StartsWith("Guid "))
                {
                    return valueContainingPropertyName.Replace("Guid", resolvedPropertyName + Guid);
                }
                if (valueContainingPropertyName.Equals("NotificationEvent") || valueContainingPropertyName.StartsWith("NotificationEvent "))
                {
                    return valueContainingPropertyName.Replace("NotificationEvent", resolvedPropertyName + NotificationEvent);
                }
                if (valueContainingPropertyName.Equals("Recipients") || valueContainingPropertyName.StartsWith("Recipients "))
                {
                    return valueContainingPropertyName.Replace("Recipients", resolvedPropertyName + Recipients);
                }
                if (valueContainingPropertyName.Equals("DeliveryPriority") || valueContainingPropertyName.StartsWith("DeliveryPriority "))
                {
                    return valueContainingPropertyName.Replace("DeliveryPriority", resolvedPropertyName + DeliveryPriority);
                }

                throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
            }
		}
		#endregion Data Definitions

		#endregion Data Access

		#region Constructors
		/// <summary>
		/// The class is abstract, so only derived providers create instances through this
		/// constructor.
		/// </summary>
		protected ChangeCustomNotificationProviderBase()
		{
		}
		#endregion
	}
}
