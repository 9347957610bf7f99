/*
 * Maps a notification entity to rows of the SERVICE_CONTRACT_CUSTOM_NOTIFICATIONS table: it reads
 * single rows or pages of rows into entities, counts matches, and writes back only the properties
 * the entity's load span marks as dirty. Each public entry point builds SQL text in a
 * StringBuilder, registers its values as named parameters on the shared DataAccessService,
 * executes, and then clears those parameters in a finally block so the next command starts empty.
 * The load span decides both which columns are selected and which are copied from the reader, and
 * DataDefinitionsBase supplies the table, column names and parameter metadata for every statement.
 * Each statement catches a SqlException with number 1205, logs a warning and runs itself once more
 * with retrying turned off, so a second failure is rethrown.
 */
namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// An abstract class that defines all the available functionality based on the <see cref="Fenvolia.cSupport.Entities.ServiceContractCustomNotification">ServiceContractCustomNotification</see> entity type.
	/// </summary>
	internal abstract class ServiceContractCustomNotificationProviderBase : ProviderBase
	{
#region Get
		/// <summary>
		/// Builds a new entity carrying only the identifier and the chosen load span, then fills it
		/// from the row whose ID matches; when no row exists, Load throws EntryNotFoundException
		/// rather than returning null.
		/// </summary>
		internal virtual Fenvolia.cSupport.Entities.ServiceContractCustomNotification Get(int identifier, Fenvolia.cSupport.Entities.LoadSpans.ServiceContractCustomNotificationLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			// The constructor arguments are what Load needs: the identifier is bound to the WHERE
			// parameter and the load span chooses the columns.
			var serviceContractCustomNotification = new Fenvolia.cSupport.Entities.ServiceContractCustomNotification(identifier, loadSpan);
			return Load(serviceContractCustomNotification);
		}
#endregion

#region Fill
		/// <summary>
		/// Refreshes an existing instance in place through the same identifier lookup as Get; the
		/// entity that Load returns is the same object, so it is discarded here.
		/// </summary>
		internal virtual void Fill(Fenvolia.cSupport.Entities.Generated.ServiceContractCustomNotificationBase serviceContractCustomNotification)
		{
			Load(serviceContractCustomNotification);
		}
#endregion

#region Insert
		/// <summary>
		/// The public insert always allows one deadlock retry; the private overload below is then
		/// called with false so the retry cannot repeat.
		/// </summary>
		internal virtual void Insert(Fenvolia.cSupport.Entities.ServiceContractCustomNotification serviceContractCustomNotification)
		{
			Insert(serviceContractCustomNotification, true);
		}

		private void Insert(Fenvolia.cSupport.Entities.ServiceContractCustomNotification serviceContractCustomNotification, bool reTryOnSqlException )
		{
			// After validation, the entity's span is read column by column, and only dirty
			// properties become parameters and columns of the INSERT.
			ValidateEntity(serviceContractCustomNotification, "serviceContractCustomNotification", false);
			ValidateLoadSpan(serviceContractCustomNotification.LoadSpan, "serviceContractCustomNotification.LoadSpan");

			// Stays 0 until the output parameter is read back after a successful execute.
			int identifier = 0;
			try 
			{
			System.Text.StringBuilder sql = new System.Text.StringBuilder("INSERT INTO SERVICE_CONTRACT_CUSTOM_NOTIFICATIONS");
			// With no dirty property, the else branch emits INSERT ... DEFAULT VALUES, so the row
			// still gets created and still returns a new identity.
			if (serviceContractCustomNotification.LoadSpan.IsDirty)
			{
				sql.Append(" (");

				// The column list and the VALUES list are built side by side in the same order, so
				// the nth column always lines up with the nth parameter name.
				var values = new System.Text.StringBuilder(" VALUES (");

				if (serviceContractCustomNotification.LoadSpan.Subject.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					// A null string is sent as DBNull so the column stores SQL NULL instead of the
					// command failing on a missing parameter value.
					if (serviceContractCustomNotification.Subject == null)
					{
						DataAccessService.AddParameter("@Subject", DataDefinitionsBase.SubjectColumn, System.DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@Subject", DataDefinitionsBase.SubjectColumn, serviceContractCustomNotification.Subject);
					}
				
					sql.AppendFormat("[{0}],", "SUBJECT");
					values.Append("@Subject,");
				}
				if (serviceContractCustomNotification.LoadSpan.Message.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					if (serviceContractCustomNotification.Message == null)
					{
						DataAccessService.AddParameter("@Message", DataDefinitionsBase.MessageColumn, System.DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@Message", DataDefinitionsBase.MessageColumn, serviceContractCustomNotification.Message);
					}
				
					sql.AppendFormat("[{0}],", "MESSAGE_TEXT");
					values.Append("@Message,");
				}
				if (serviceContractCustomNotification.LoadSpan.IncludeAttachments.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@IncludeAttachments", DataDefinitionsBase.IncludeAttachmentsColumn, serviceContractCustomNotification.IncludeAttachments);
				
					sql.AppendFormat("[{0}],", "INCLUDE_ATTACHMENTS_FROM_SERVICE_CONTRACT");
					values.Append("@IncludeAttachments,");
				}
				if (serviceContractCustomNotification.LoadSpan.Guid.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					// Guid.Empty stands for "no value" and is stored as NULL; on a later read,
					// GetValueFromReader is given Guid.Empty as its default, so the two forms line
					// up.
					if (serviceContractCustomNotification.Guid == System.Guid.Empty)
					{
						DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, System.DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, serviceContractCustomNotification.Guid);
					}
				
					sql.AppendFormat("[{0}],", "GUID");
					values.Append("@Guid,");
				}
				if (serviceContractCustomNotification.LoadSpan.NotificationEvent.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					// Enum values are cast to int because the column is declared Int32 in
					// DataDefinitionsBase.
					DataAccessService.AddParameter("@NotificationEvent", DataDefinitionsBase.NotificationEventColumn, (int)serviceContractCustomNotification.NotificationEvent);
				
					sql.AppendFormat("[{0}],", "SERVICE_CONTRACT_EVENT_TYPE");
					values.Append("@NotificationEvent,");
				}
				if (serviceContractCustomNotification.LoadSpan.Recipients.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Recipients", DataDefinitionsBase.RecipientsColumn, (int)serviceContractCustomNotification.Recipients);
				
					sql.AppendFormat("[{0}],", "RECIPIENTS");
					values.Append("@Recipients,");
				}
				if (serviceContractCustomNotification.LoadSpan.DeliveryPriority.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@DeliveryPriority", DataDefinitionsBase.DeliveryPriorityColumn, (int)serviceContractCustomNotification.DeliveryPriority);
				
					sql.AppendFormat("[{0}],", "DELIV_PRIORITY");
					values.Append("@DeliveryPriority,");
				}

				// Every column and value was appended with a trailing comma; cutting the last
				// character of each list closes it. For example, with only Subject and Guid dirty
				// the text becomes INSERT INTO SERVICE_CONTRACT_CUSTOM_NOTIFICATIONS
				// ([SUBJECT],[GUID]) VALUES (@Subject,@Guid).
				sql.Remove(sql.Length - 1, 1);
				values.Remove(values.Length - 1, 1);
				values.Append(")");
				sql.Append(")");
				sql.Append(values.ToString());
			}
			else
			{
				sql.Append(" DEFAULT VALUES");
			}

			// The output parameter must be registered before Execute, because the batch assigns it
			// through SET @identifier = SCOPE_IDENTITY(), the identity created by this INSERT in
			// the same scope.
			DataAccessService.AddParameter("@identifier", System.Data.ParameterDirection.Output, Fenvolia.Data.Access.ParameterType.Int32, 4);
			sql.Append(" SET @identifier = SCOPE_IDENTITY()");

			DataAccessService.Execute(System.Data.CommandType.Text, sql.ToString());
			// Copies the database-generated key out of the output parameter once the batch has
			// run.
			DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch(System.Data.SqlClient.SqlException sqlException)
			{
				// If the error is a deadlock try the insert again.
				if (reTryOnSqlException && sqlException.Number == 1205) // 1205 = Deadlock
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(
						string.Format(
							"A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", 
							System.Environment.NewLine, 
							Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)), 
						Fenvolia.LoggingManagement.LogEntryLevel.Warning);
						// Parameters from the failed attempt are cleared first, because the
						// recursive call registers the same names again.
						DataAccessService.ClearParameters();
						Insert(serviceContractCustomNotification, false);
						// Returning here skips SetIdentifier in this frame, since the inner call
						// has already set the identifier on success.
						return;
					}
				else
				{
					// Throw any exceptions (again).
					throw;
				}
			}
			finally
			{
				// Runs on success, on rethrow and after a retry, so no parameter is ever left
				// behind for the next command on DataAccessService.
				DataAccessService.ClearParameters();
			}

			// Only reached after a first attempt that did not throw; it gives the entity the new
			// key, so it can then go through Update and Load by ID.
			serviceContractCustomNotification.SetIdentifier(identifier);
		}
#endregion

#region Update
		/// <summary>
		/// Entry point for saving changes to an existing row; the same single deadlock retry
		/// applies as for Insert.
		/// </summary>
		internal virtual void Update(Fenvolia.cSupport.Entities.ServiceContractCustomNotification serviceContractCustomNotification)
		{
			Update(serviceContractCustomNotification, true);
		}

		private void Update(Fenvolia.cSupport.Entities.ServiceContractCustomNotification serviceContractCustomNotification, bool reTryOnSqlException )
		{
			ValidateEntity(serviceContractCustomNotification, "serviceContractCustomNotification");
			ValidateLoadSpan(serviceContractCustomNotification.LoadSpan, "serviceContractCustomNotification.LoadSpan");

			// IsBaseDirty false means nothing in this table's columns has changed, so no command
			// is sent and no parameter is added.
			if (!serviceContractCustomNotification.LoadSpan.IsBaseDirty)
			{
				return;
			}
			
			// Each dirty column below appends "[COLUMN] = @Param," so the SET list grows in
			// property order.
			System.Text.StringBuilder sql = new System.Text.StringBuilder("UPDATE SERVICE_CONTRACT_CUSTOM_NOTIFICATIONS SET ");

			try 
			{

				if (serviceContractCustomNotification.LoadSpan.Subject.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					// Unlike Insert, Subject and Message are passed as they are here, while Guid
					// is still mapped from Guid.Empty to DBNull below.
					DataAccessService.AddParameter("@Subject", DataDefinitionsBase.SubjectColumn, serviceContractCustomNotification.Subject);
					sql.AppendFormat("[{0}]{1}", "SUBJECT", " = @Subject,");
				}
				if (serviceContractCustomNotification.LoadSpan.Message.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Message", DataDefinitionsBase.MessageColumn, serviceContractCustomNotification.Message);
					sql.AppendFormat("[{0}]{1}", "MESSAGE_TEXT", " = @Message,");
				}
				if (serviceContractCustomNotification.LoadSpan.IncludeAttachments.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@IncludeAttachments", DataDefinitionsBase.IncludeAttachmentsColumn, serviceContractCustomNotification.IncludeAttachments);
					sql.AppendFormat("[{0}]{1}", "INCLUDE_ATTACHMENTS_FROM_SERVICE_CONTRACT", " = @IncludeAttachments,");
				}
				if (serviceContractCustomNotification.LoadSpan.Guid.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					if (serviceContractCustomNotification.Guid == System.Guid.Empty)
					{
						DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, System.DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, serviceContractCustomNotification.Guid);
					}
					sql.AppendFormat("[{0}]{1}", "GUID", " = @Guid,");
				}
				if (serviceContractCustomNotification.LoadSpan.NotificationEvent.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@NotificationEvent", DataDefinitionsBase.NotificationEventColumn, (int)serviceContractCustomNotification.NotificationEvent);
					sql.AppendFormat("[{0}]{1}", "SERVICE_CONTRACT_EVENT_TYPE", " = @NotificationEvent,");
				}
				if (serviceContractCustomNotification.LoadSpan.Recipients.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Recipients", DataDefinitionsBase.RecipientsColumn, (int)serviceContractCustomNotification.Recipients);
					sql.AppendFormat("[{0}]{1}", "RECIPIENTS", " = @Recipients,");
				}
				if (serviceContractCustomNotification.LoadSpan.DeliveryPriority.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@DeliveryPriority", DataDefinitionsBase.DeliveryPriorityColumn, (int)serviceContractCustomNotification.DeliveryPriority);
					sql.AppendFormat("[{0}]{1}", "DELIV_PRIORITY", " = @DeliveryPriority,");
				}
				// Drops the trailing comma of the last SET item before the WHERE clause is added;
				// for example, [SUBJECT] = @Subject,[DELIV_PRIORITY] = @DeliveryPriority, ends up
				// without its final comma.
				sql.Remove(sql.Length - 1, 1);
				sql.Append(" WHERE ID = @identifier");

				// The row is picked by the entity's Identifier, which Insert or a load must have
				// set beforehand.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, serviceContractCustomNotification.Identifier);
				DataAccessService.Execute(System.Data.CommandType.Text, sql.ToString());
			}
			catch(System.Data.SqlClient.SqlException sqlException)
			{
				// If the error is a deadlock try the update again.
				if (reTryOnSqlException && sqlException.Number == 1205) // 1205 = Deadlock
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(
						string.Format(
							"A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", 
							System.Environment.NewLine, 
							Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)), 
						Fenvolia.LoggingManagement.LogEntryLevel.Warning);
					DataAccessService.ClearParameters();
					// The retry runs with false, so a second deadlock reaches the else branch of
					// that call and is rethrown; the outer finally then clears parameters once
					// more.
					Update(serviceContractCustomNotification, false);
				}
				else
				{
					// Throw any exceptions (again).
					throw;
				}
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
#endregion

#region Load methods
		protected Fenvolia.cSupport.Entities.ServiceContractCustomNotification Load(Fenvolia.cSupport.Entities.Generated.ServiceContractCustomNotificationBase serviceContractCustomNotification)
		{
			ValidateEntity(serviceContractCustomNotification, "serviceContractCustomNotification");

			var entityQuery = new EntityQuery();
			// Gives, for example, SERVICE_CONTRACT_CUSTOM_NOTIFICATIONS.ID = @identifier, which
			// the query's resolved WHERE clause carries into GetSelectStatement.
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			try
			{
				// The parameter has to be on DataAccessService before GetReader runs the SELECT,
				// because the SQL text only names it.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, serviceContractCustomNotification.Identifier);

				return Load(serviceContractCustomNotification, entityQuery);
			}
			finally
			{
				// Clears @identifier whether the load succeeded, threw EntryNotFoundException or
				// threw a database error.
				DataAccessService.ClearParameters();
			}
		}

		protected Fenvolia.cSupport.Entities.ServiceContractCustomNotification Load(Fenvolia.cSupport.Entities.Generated.ServiceContractCustomNotificationBase serviceContractCustomNotification, EntityQuery entityQuery)
		{
			return Load(serviceContractCustomNotification, entityQuery, true);
		}

		/// <summary>
		/// Fills the given instance from the first row of the query; unlike the load-span overload,
		/// an empty result is an error here, not null.
		/// </summary>
		private Fenvolia.cSupport.Entities.ServiceContractCustomNotification Load(Fenvolia.cSupport.Entities.Generated.ServiceContractCustomNotificationBase serviceContractCustomNotification, EntityQuery entityQuery, bool reTryOnSqlException )
		{
			ValidateEntity(serviceContractCustomNotification, "serviceContractCustomNotification");

			System.Data.IDataReader reader = null;

			try
			{
				reader = GetReader(serviceContractCustomNotification.LoadSpan, entityQuery);

				if (reader != null && reader.Read())
				{	
					// The cast requires the instance to be a ServiceContractCustomNotification at
					// run time; only the first row is used even if the query matches more.
					return LoadFromReader((Fenvolia.cSupport.Entities.ServiceContractCustomNotification)serviceContractCustomNotification, reader);
				}
				else
				{
					// A null reader and a reader with no rows are both reported as not found, with
					// the Identifier added as extra information.
					var entryNotFoundException = new Fenvolia.Exceptions.EntryNotFoundException("No entry was found for the supplied Identifier.");
					entryNotFoundException.AdditionalInformation.Add("Identifier", serviceContractCustomNotification.Identifier.ToString());
					throw entryNotFoundException;
				}
			}
			catch(System.Data.SqlClient.SqlException sqlException)
			{
				// If the error is a deadlock try the select again.
				if (reTryOnSqlException && sqlException.Number == 1205) // 1205 = Deadlock
				{
				Fenvolia.LoggingManagement.LoggingManager.Publish(
				string.Format(
				"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", 
				System.Environment.NewLine, 
				Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)), 
				Fenvolia.LoggingManagement.LogEntryLevel.Warning);
				// The reader from the failed attempt is closed and set to null before the retry,
				// so the finally block of this frame does not close it a second time.
				if (reader != null) {reader.Close(); reader = null;}
					return Load(serviceContractCustomNotification, entityQuery, false);
				}
				else
				{
					// Throw any exceptions (again).
					throw;
				}
			}
			finally
			{
				if (reader != null) reader.Close();
			}
		}

		protected Fenvolia.cSupport.Entities.ServiceContractCustomNotification Load(Fenvolia.cSupport.Entities.LoadSpans.ServiceContractCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Builds a new entity from the first matching row, taking the ID column for its
		/// identifier; when nothing matches it returns null rather than throwing.
		/// </summary>
		private Fenvolia.cSupport.Entities.ServiceContractCustomNotification Load(Fenvolia.cSupport.Entities.LoadSpans.ServiceContractCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException )
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			System.Data.IDataReader reader = null;

			try
			{
				reader = GetReader(loadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					// GetValueFromReader is given 0 as the default for ID; the new entity then
					// receives the load span and its properties are copied from the same row.
					var serviceContractCustomNotification = new Fenvolia.cSupport.Entities.ServiceContractCustomNotification(Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
					return LoadFromReader(serviceContractCustomNotification, reader);
				}

				return null;
			}
			catch(System.Data.SqlClient.SqlException sqlException)
			{
				// If the error is a deadlock try the select again.
				if (reTryOnSqlException && sqlException.Number == 1205) // 1205 = Deadlock
				{
				Fenvolia.LoggingManagement.LoggingManager.Publish(
				string.Format(
				"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", 
				System.Environment.NewLine, 
				Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)), 
				Fenvolia.LoggingManagement.LogEntryLevel.Warning);
				if (reader != null) {reader.Close(); reader = null;}
					return Load(loadSpan, entityQuery, false);
				}
				else
				{
					// Throw any exceptions (again).
					throw;
				}
			}
			finally
			{
				if (reader != null) reader.Close();
			}
		}
#endregion

#region LoadCollection methods
		/// <summary>
		/// Picks the command timeout: the query's SqlTimeout when a query is given, otherwise 30.
		/// </summary>
		protected virtual Fenvolia.cSupport.Entities.Collections.ServiceContractCustomNotificationCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.ServiceContractCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{ return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout); }
			else
			{ return LoadCollection(loadSpan, entityQuery, 30); }
		}

		protected virtual Fenvolia.cSupport.Entities.Collections.ServiceContractCustomNotificationCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.ServiceContractCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}
		
		/// <summary>
		/// Reads every row of the query into a new collection; an empty result gives an empty
		/// collection, never null.
		/// </summary>
		private Fenvolia.cSupport.Entities.Collections.ServiceContractCustomNotificationCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.ServiceContractCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			System.Data.IDataReader reader = null;
			// Created before the try, so a retry builds its own collection and this one is
			// dropped.
			var serviceContractCustomNotifications = new Fenvolia.cSupport.Entities.Collections.ServiceContractCustomNotificationCollection();

			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);

				if (reader != null && reader.Read())
				{
					// IsLoading is true while rows are added and is set back to false after the
					// last row; it is not reset when LoadFromReader or Read throws midway.
					serviceContractCustomNotifications.IsLoading = true;
					Fenvolia.cSupport.Entities.ServiceContractCustomNotification serviceContractCustomNotification = null;
					// A do-while is used because the first Read in the if condition has already
					// moved to row one; a while loop would skip that row.
					do
					{
						// Each row gets a fresh entity with its own ID, all sharing the same load
						// span object.
						serviceContractCustomNotification = new Fenvolia.cSupport.Entities.ServiceContractCustomNotification(Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
						serviceContractCustomNotifications.Add(LoadFromReader(serviceContractCustomNotification, reader));
					} while (reader.Read());
					serviceContractCustomNotifications.IsLoading = false;
				}

				return serviceContractCustomNotifications;
			}
			catch(System.Data.SqlClient.SqlException sqlException)
			{
				// If the error is a deadlock try the select again.
				if (reTryOnSqlException && sqlException.Number == 1205) // 1205 = Deadlock
				{
				Fenvolia.LoggingManagement.LoggingManager.Publish(
				string.Format(
				"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", 
				System.Environment.NewLine, 
				Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)), 
				Fenvolia.LoggingManagement.LogEntryLevel.Warning);
				if (reader != null) {reader.Close(); reader = null;}
					return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				else
				{
					// Throw any exceptions (again).
					throw;
				}
			}
			finally
			{
				if (reader != null) reader.Close();
			}
		}

		/// <summary>
		/// Same timeout choice as LoadCollection: SqlTimeout from the query, or 30 when the query
		/// is null.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{ return GetCollectionCount(entityQuery, entityQuery.SqlTimeout); }
			else
			{ return GetCollectionCount(entityQuery, 30); }
		}

		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Counts matching rows with the same joins and resolved WHERE clause that
		/// GetSelectStatement uses, so a count and a collection built from one EntityQuery cover
		/// the same rows.
		/// </summary>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			var sql = new System.Text.StringBuilder();
			
			// Gives, for example, SELECT COUNT(SERVICE_CONTRACT_CUSTOM_NOTIFICATIONS.ID) FROM
			// SERVICE_CONTRACT_CUSTOM_NOTIFICATIONS, followed by joins and WHERE text when a query
			// is given.
			sql.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (entityQuery != null)
			{
				sql.Append(entityQuery.GetJoinStatement(null));
				sql.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			try
			{
				// This method adds no parameters itself; any parameters that the WHERE clause
				// names must already be on DataAccessService when it runs.
				return (int)DataAccessService.ExecuteScalar(System.Data.CommandType.Text, sql.ToString(), commandTimeout);
			}
			catch(System.Data.SqlClient.SqlException sqlException)
			{
				// If the error is a deadlock try the select again.
				if (reTryOnSqlException && sqlException.Number == 1205) // 1205 = Deadlock
				{
				Fenvolia.LoggingManagement.LoggingManager.Publish(
				string.Format(
				"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", 
				System.Environment.NewLine, 
				Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)), 
				Fenvolia.LoggingManagement.LogEntryLevel.Warning);
					// No reader is involved here, so the retry needs no cleanup before it reruns
					// the scalar query once with retrying turned off.
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					// Throw any exceptions (again).
					throw;
				}
			}
		}
#endregion

#region Methods used to load
		/// <summary>
		/// This overload always uses 30 and does not read entityQuery.SqlTimeout; both
		/// single-entity Load paths come through here.
		/// </summary>
		protected System.Data.IDataReader GetReader(Fenvolia.cSupport.Entities.LoadSpans.ServiceContractCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Produces an open reader for the SELECT built from the span and the query; callers must
		/// close it, which every Load and LoadCollection method does in its finally block.
		/// </summary>
		protected System.Data.IDataReader GetReader(Fenvolia.cSupport.Entities.LoadSpans.ServiceContractCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			System.Data.IDataReader reader = null;
			var sql = GetSelectStatement(loadSpan, entityQuery);

			// Get the reader.
			DataAccessService.Execute(System.Data.CommandType.Text, sql, out reader, commandTimeout);

			return reader;
		}

		/// <summary>
		/// Copies columns from the current reader row into the entity, but only when the span's
		/// LoadProperties is set; otherwise the entity is returned with just its identifier.
		/// </summary>
		protected Fenvolia.cSupport.Entities.ServiceContractCustomNotification LoadFromReader(Fenvolia.cSupport.Entities.ServiceContractCustomNotification serviceContractCustomNotification, System.Data.IDataReader reader)
		{
			ValidateEntity(serviceContractCustomNotification, "serviceContractCustomNotification");

			if (serviceContractCustomNotification.LoadSpan.LoadProperties)
			{
				// The loading status is set around the assignments, and the entity is given that
				// status while property setters run during the copy.
				serviceContractCustomNotification.SetLoadingStatus(true);
 				
				// The conditions here match GetColumnsToSelect exactly, so every column read below
				// was selected; a property marked dirty is skipped so unsaved edits are not
				// overwritten by database values.
				if (serviceContractCustomNotification.LoadSpan.Subject.Load && serviceContractCustomNotification.LoadSpan.Subject.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					// Each GetValueFromReader call gets a default matching the property type:
					// string.Empty, false, Guid.Empty, 0 for the two enums, and -1 for
					// DeliveryPriority.
					serviceContractCustomNotification.Subject = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "SUBJECT", string.Empty);
				}
				if (serviceContractCustomNotification.LoadSpan.Message.Load && serviceContractCustomNotification.LoadSpan.Message.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					serviceContractCustomNotification.Message = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "MESSAGE_TEXT", string.Empty);
				}
				if (serviceContractCustomNotification.LoadSpan.IncludeAttachments.Load && serviceContractCustomNotification.LoadSpan.IncludeAttachments.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					serviceContractCustomNotification.IncludeAttachments = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "INCLUDE_ATTACHMENTS_FROM_SERVICE_CONTRACT", false);
				}
				if (serviceContractCustomNotification.LoadSpan.Guid.Load && serviceContractCustomNotification.LoadSpan.Guid.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					serviceContractCustomNotification.Guid = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "GUID", System.Guid.Empty);
				}
				if (serviceContractCustomNotification.LoadSpan.NotificationEvent.Load && serviceContractCustomNotification.LoadSpan.NotificationEvent.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					// The integer column is cast straight to the enum type; a value with no named
					// member still converts without error.
					serviceContractCustomNotification.NotificationEvent = (Fenvolia.cSupport.Entities.ServiceContractNotificationEvent)Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "SERVICE_CONTRACT_EVENT_TYPE", 0);
				}
				if (serviceContractCustomNotification.LoadSpan.Recipients.Load && serviceContractCustomNotification.LoadSpan.Recipients.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					serviceContractCustomNotification.Recipients = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "RECIPIENTS", 0);
				}
				if (serviceContractCustomNotification.LoadSpan.DeliveryPriority.Load && serviceContractCustomNotification.LoadSpan.DeliveryPriority.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					serviceContractCustomNotification.DeliveryPriority = (Fenvolia.cSupport.Entities.EmailPriority)Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, "DELIV_PRIORITY", -1);
				}

				serviceContractCustomNotification.SetLoadingStatus(false);
			}
			
			return serviceContractCustomNotification;
		}

		/// <summary>
		/// Builds the SELECT for a load span and an optional query; with paging on, the plain query
		/// is wrapped in an outer SELECT that keeps only one window of row numbers.
		/// </summary>
		protected string GetSelectStatement(Fenvolia.cSupport.Entities.LoadSpans.ServiceContractCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");			

			var sql = new System.Text.StringBuilder("SELECT ");
			var columnsToSelect = GetColumnsToSelect(loadSpan);
			
			sql.Append(columnsToSelect);

			// ROW_NUMBER is added as an extra RowNum column inside the inner query, ordered by the
			// resolved sort expression or by ID when no sort is given, so row numbers stay stable.
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				sql.Append(", ROW_NUMBER() OVER(ORDER BY ");
				
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					sql.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					sql.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
				}
				
				sql.Append(") as RowNum");
			}

			sql.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			if (entityQuery != null)
			{
				sql.Append(entityQuery.GetJoinStatement(null));
				sql.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			// A plain ORDER BY is added only without paging; with paging, the ordering lives in
			// OVER(...) and the outer query orders by RowNum.
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				sql.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// The outer SELECT reuses the same column list, and the derived table is aliased
				// with the table name, so references such as
				// SERVICE_CONTRACT_CUSTOM_NOTIFICATIONS.ID still resolve against it.
				sql.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
				// StartRowIndex counts from zero while RowNum counts from one. For example,
				// StartRowIndex 20 and MaximumRows 10 give RowNum BETWEEN 21 AND 30, which is rows
				// 21 to 30.
				sql.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return sql.ToString();
		}
		
		/// <summary>
		/// Returns the comma-separated column list; the ID column always comes first, so
		/// LoadFromReader and the ID lookups can always find it.
		/// </summary>
		protected string GetColumnsToSelect(Fenvolia.cSupport.Entities.LoadSpans.ServiceContractCustomNotificationLoadSpan loadSpan)
		{
			var sql = new System.Text.StringBuilder();
			
			sql.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			// A column is listed only when the span asks to load it and the property is not dirty,
			// the same test LoadFromReader applies before reading it.
			if (loadSpan.Subject.Load && loadSpan.Subject.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Subject);
			}
			if (loadSpan.Message.Load && loadSpan.Message.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Message);
			}
			if (loadSpan.IncludeAttachments.Load && loadSpan.IncludeAttachments.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.IncludeAttachments);
			}
			if (loadSpan.Guid.Load && loadSpan.Guid.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Guid);
			}
			if (loadSpan.NotificationEvent.Load && loadSpan.NotificationEvent.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.NotificationEvent);
			}
			if (loadSpan.Recipients.Load && loadSpan.Recipients.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Recipients);
			}
			if (loadSpan.DeliveryPriority.Load && loadSpan.DeliveryPriority.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DeliveryPriority);
			}
			return sql.ToString();
		}
#endregion

	/// <summary>
	/// Holds the table name, the column names and the ColumnInfo parameter metadata that every
	/// statement in the provider builds on, along with the mapping from property names to qualified
	/// columns.
	/// </summary>
	internal class DataDefinitionsBase
	{
		public const string Table = "SERVICE_CONTRACT_CUSTOM_NOTIFICATIONS";
		public const string Identifier = "ID";
		public const string Subject = "SUBJECT";
		public const string Message = "MESSAGE_TEXT";
		public const string IncludeAttachments = "INCLUDE_ATTACHMENTS_FROM_SERVICE_CONTRACT";
		public const string Guid = "GUID";
		public const string NotificationEvent = "SERVICE_CONTRACT_EVENT_TYPE";
		public const string Recipients = "RECIPIENTS";
		public const string DeliveryPriority = "DELIV_PRIORITY";

		public static readonly Fenvolia.Data.Access.ColumnInfo IdentifierColumn = new Fenvolia.Data.Access.ColumnInfo(Identifier, Fenvolia.Data.Access.ParameterType.Int32); 
		public static readonly Fenvolia.Data.Access.ColumnInfo SubjectColumn = new Fenvolia.Data.Access.ColumnInfo(Subject, Fenvolia.Data.Access.ParameterType.String, 255); 
		public static readonly Fenvolia.Data.Access.ColumnInfo MessageColumn = new Fenvolia.Data.Access.ColumnInfo(Message, Fenvolia.Data.Access.ParameterType.Text); 
		public static readonly Fenvolia.Data.Access.ColumnInfo IncludeAttachmentsColumn = new Fenvolia.Data.Access.ColumnInfo(IncludeAttachments, Fenvolia.Data.Access.ParameterType.Boolean, 1); 
		public static readonly Fenvolia.Data.Access.ColumnInfo GuidColumn = new Fenvolia.Data.Access.ColumnInfo(Guid, Fenvolia.Data.Access.ParameterType.Guid, 16); 
		public static readonly Fenvolia.Data.Access.ColumnInfo NotificationEventColumn = new Fenvolia.Data.Access.ColumnInfo(NotificationEvent, Fenvolia.Data.Access.ParameterType.Int32); 
		public static readonly Fenvolia.Data.Access.ColumnInfo RecipientsColumn = new Fenvolia.Data.Access.ColumnInfo(Recipients, Fenvolia.Data.Access.ParameterType.Int32); 
		public static readonly Fenvolia.Data.Access.ColumnInfo DeliveryPriorityColumn = new Fenvolia.Data.Access.ColumnInfo(DeliveryPriority, Fenvolia.Data.Access.ParameterType.Int32); 
		/// <summary>
		/// Turns a property name, or a property name followed by a space and more text such as a
		/// sort direction, into a qualified column reference for sort expressions and WHERE
		/// clauses.
		/// </summary>
		public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
		{
			// With no alias given, the table name itself is used as the qualifier, which matches
			// the unaliased FROM clause that GetSelectStatement emits.
			if (string.IsNullOrEmpty(tableAlias)) { tableAlias = Table; }
			string tableAndAliasName = tableAlias + ".";

			// Checks run in this order and the first match wins; Replace changes every occurrence
			// of the name in the string. For example, "Subject DESC" with no alias becomes
			// "SERVICE_CONTRACT_CUSTOM_NOTIFICATIONS.SUBJECT DESC".
			if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier ")) { return valueContainingPropertyName.Replace("Identifier", tableAndAliasName + Identifier); }
			if (valueContainingPropertyName.Equals("Subject") || valueContainingPropertyName.StartsWith("Subject ")) { return valueContainingPropertyName.Replace("Subject", tableAndAliasName + Subject); }
			if (valueContainingPropertyName.Equals("Message") || valueContainingPropertyName.StartsWith("Message ")) { return valueContainingPropertyName.Replace("Message", tableAndAliasName + Message); }
			if (valueContainingPropertyName.Equals("IncludeAttachments") || valueContainingPropertyName.StartsWith("IncludeAttachments ")) { return valueContainingPropertyName.Replace("IncludeAttachments", tableAndAliasName + IncludeAttachments); }
			if (valueContainingPropertyName.Equals("Guid") || valueContainingPropertyName.StartsWith("Guid ")) { return valueContainingPropertyName.Replace("Guid", tableAndAliasName + Guid); }
			if (valueContainingPropertyName.Equals("NotificationEvent") || valueContainingPropertyName.StartsWith("NotificationEvent ")) { return valueContainingPropertyName.Replace("NotificationEvent", tableAndAliasName + NotificationEvent); }
			if (valueContainingPropertyName.Equals("Recipients") || valueContainingPropertyName.StartsWith("Recipients ")) { return valueContainingPropertyName.Replace("Recipients", tableAndAliasName + Recipients); }
			if (valueContainingPropertyName.Equals("DeliveryPriority") || valueContainingPropertyName.StartsWith("DeliveryPriority ")) { return valueContainingPropertyName.Replace("DeliveryPriority", tableAndAliasName + DeliveryPriority); }
			// Any text that is neither an exact property name nor one followed by a space, such as
			// "SubjectText", ends here with NotSupportedException.
			throw new System.NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
		}
	}
}
}
