using System;
using System.Text;
using System.Data;
using Fenvolia;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;


namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// This class provides methods for managing values in the PROBLEM_CUSTOM_NOTIFICATIONS table within the cSupport database.
	/// </summary>
	internal abstract class ProblemCustomNotificationProviderBase : ProviderBase
	{

		#region DataDefinitions class

		/// <summary>
		/// Holds the table name, the column names and the parameter type and size of each column.
		/// These are used both for building SQL and for resolving property names from queries.
		/// </summary>
		internal class DataDefinitionsBase
		{
			#region Members

			public const string Table = "PROBLEM_CUSTOM_NOTIFICATIONS";

			public const string Identifier = "ID";
			public const string Subject = "SUBJECT";
			public const string Message = "MESSAGE_TEXT";
			public const string IncludeAttachments = "INCLUDE_ATTACHMENTS_FROM_PROBLEM";
			public const string Guid = "GUID";
			public const string NotificationEvent = "PROBLEM_EVENT_TYPE";
			public const string Recipients = "RECIPIENTS";
			public const string DeliveryPriority = "DELIV_PRIORITY";

			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);
			/// <summary>
			/// SUBJECT is a 255-character ANSI string parameter, and MESSAGE_TEXT is sent as Text
			/// with no size.
			/// </summary>
			public static readonly ColumnInfo SubjectColumn = new ColumnInfo("SUBJECT", ParameterType.AnsiString, 255);
			public static readonly ColumnInfo MessageColumn = new ColumnInfo("MESSAGE_TEXT", ParameterType.Text);
			public static readonly ColumnInfo IncludeAttachmentsColumn = new ColumnInfo("INCLUDE_ATTACHMENTS_FROM_PROBLEM", ParameterType.AnsiStringFixedLength, 1);
			public static readonly ColumnInfo GuidColumn = new ColumnInfo("GUID", ParameterType.Guid, 16);
			public static readonly ColumnInfo NotificationEventColumn = new ColumnInfo("PROBLEM_EVENT_TYPE", ParameterType.Int32);
			public static readonly ColumnInfo RecipientsColumn = new ColumnInfo("RECIPIENTS", ParameterType.Int32);
			public static readonly ColumnInfo DeliveryPriorityColumn = new ColumnInfo("DELIV_PRIORITY", ParameterType.Int32);

			#endregion

			#region Methods

			/// <summary>
			/// Maps a property name, optionally followed by a space and more text such as a sort
			/// direction, to its alias-qualified column. Qualifying the column avoids
			/// ambiguous-column errors when the query joins other tables.
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				/// We need to perform the following substitutions to avoid ambiguous columns errors if there
				/// are columns in other tables (because of a join) with the names specified in the constants.
				/// If an alias is specified we also need to put it in front of the column name.

				if (String.IsNullOrEmpty(tableAlias)) { tableAlias = Table; }
				string aliasWithColumCharacter = tableAlias + ".";

				// With no alias, "Subject DESC" becomes "PROBLEM_CUSTOM_NOTIFICATIONS.SUBJECT
				// DESC", and with alias "p" it becomes "p.SUBJECT DESC". A property name is
				// matched only when it is the whole value or is followed by a space.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier ")) { return valueContainingPropertyName.Replace("Identifier", aliasWithColumCharacter + Identifier); }
				if (valueContainingPropertyName.Equals("Subject") || valueContainingPropertyName.StartsWith("Subject ")) { return valueContainingPropertyName.Replace("Subject", aliasWithColumCharacter + Subject); }
				if (valueContainingPropertyName.Equals("Message") || valueContainingPropertyName.StartsWith("Message ")) { return valueContainingPropertyName.Replace("Message", aliasWithColumCharacter + Message); }
				if (valueContainingPropertyName.Equals("IncludeAttachments") || valueContainingPropertyName.StartsWith("IncludeAttachments ")) { return valueContainingPropertyName.Replace("IncludeAttachments", aliasWithColumCharacter + IncludeAttachments); }
				if (valueContainingPropertyName.Equals("Guid") || valueContainingPropertyName.StartsWith("Guid ")) { return valueContainingPropertyName.Replace("Guid", aliasWithColumCharacter + Guid); }
				if (valueContainingPropertyName.Equals("NotificationEvent") || valueContainingPropertyName.StartsWith("NotificationEvent ")) { return valueContainingPropertyName.Replace("NotificationEvent", aliasWithColumCharacter + NotificationEvent); }
				if (valueContainingPropertyName.Equals("Recipients") || valueContainingPropertyName.StartsWith("Recipients ")) { return valueContainingPropertyName.Replace("Recipients", aliasWithColumCharacter + Recipients); }
				if (valueContainingPropertyName.Equals("DeliveryPriority") || valueContainingPropertyName.StartsWith("DeliveryPriority ")) { return valueContainingPropertyName.Replace("DeliveryPriority", aliasWithColumCharacter + DeliveryPriority); }

				// Any other text, including a known name followed by anything but a space, throws
				// NotSupportedException instead of passing through unchanged.
				throw new NotSupportedException(String.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}

			#endregion
		}

		#endregion

		#region Constructors

		protected ProblemCustomNotificationProviderBase()
		{ }

		#endregion

		#region ProblemCustomNotification Methods

		/// <summary>
		/// Gets an instance of the ProblemCustomNotification class using an identifier value.
		/// </summary>
		/// <param name="identifier">The value used to uniquely identify the ProblemCustomNotification instance to get.</param>
		/// <param name="loadSpan">A load span object that specifies what values to load from the database.</param>
		/// <returns>An instance of the ProblemCustomNotification class that had the specified identifier value.
		/// Null is returned when the specified identifier value doesn't exist.</returns>
		internal virtual ProblemCustomNotification Get(int identifier, ProblemCustomNotificationLoadSpan loadSpan)
		{
			// The identifier and load span are checked before any SQL runs.
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			// The new instance carries only the identifier and load span. Load then fills it from
			// the row with that ID.
			ProblemCustomNotification problemCustomNotification = new ProblemCustomNotification(identifier, loadSpan);
			return this.Load(problemCustomNotification);
		}

		/// <summary>
		/// Fills an instance of the ProblemCustomNotification class retaining initialized values.
		/// </summary>
		/// <param name="problemCustomNotification">The ProblemCustomNotification instance that you want to fill with data.</param>
		internal virtual void Fill(ProblemCustomNotificationBase problemCustomNotification)
		{
			// Fill and Get share the same ID-based load, so dirty values already set on the entity
			// are kept.
			Load(problemCustomNotification);
		}

		/// <summary>
		/// Inserts the supplied ProblemCustomNotification object into the datasource.
		/// </summary>
		/// <param name="problemCustomNotification">The ProblemCustomNotification object that is to be inserted into the datasource.</param>
		/// <remarks>When the records of the ProblemCustomNotification object that is inserted causes a new identity value to be generated,
		/// we need to communicate that up to the component. The value is stored in a property in the supplied object.</remarks>
		internal virtual void Insert(ProblemCustomNotification problemCustomNotification)
		{
			// The public entry allows one retry after a deadlock, and the private overload's flag
			// stops a second one.
			Insert(problemCustomNotification, true);
		}

		private void Insert(ProblemCustomNotification problemCustomNotification, bool reTryOnSqlException)
		{
			ValidateEntity(problemCustomNotification, "problemCustomNotification", false);
			ValidateLoadSpan(problemCustomNotification.LoadSpan, "problemCustomNotification.LoadSpan");

			int newIdentifier = 0;

			try
			{
				StringBuilder commandText = new StringBuilder("INSERT INTO PROBLEM_CUSTOM_NOTIFICATIONS");
				// Only columns marked dirty are inserted, and the rest take their database
				// defaults. When nothing is dirty, DEFAULT VALUES is used because an empty column
				// list is not valid SQL.
				if (problemCustomNotification.LoadSpan.IsDirty)
				{
					commandText.Append(" (");
					StringBuilder valuesString = new StringBuilder(" VALUES (");

					if (problemCustomNotification.LoadSpan.Subject.State == LoadSpanState.Dirty)
					{
						// A null string is sent as DBNull, which stores NULL, because a parameter
						// whose value is null is not sent as SQL NULL.
						if (problemCustomNotification.Subject == null) { DataAccessService.AddParameter("@Subject", ProblemCustomNotificationProviderBase.DataDefinitionsBase.SubjectColumn, System.DBNull.Value); }
						else { DataAccessService.AddParameter("@Subject", ProblemCustomNotificationProviderBase.DataDefinitionsBase.SubjectColumn, problemCustomNotification.Subject); }
						commandText.AppendFormat("[{0}],", "SUBJECT");
						valuesString.Append("@Subject,");
					}
					if (problemCustomNotification.LoadSpan.Message.State == LoadSpanState.Dirty)
					{
						if (problemCustomNotification.Message == null) { DataAccessService.AddParameter("@Message", ProblemCustomNotificationProviderBase.DataDefinitionsBase.MessageColumn, System.DBNull.Value); }
						else { DataAccessService.AddParameter("@Message", ProblemCustomNotificationProviderBase.DataDefinitionsBase.MessageColumn, problemCustomNotification.Message); }
						commandText.AppendFormat("[{0}],", "MESSAGE_TEXT");
						valuesString.Append("@Message,");
					}
					if (problemCustomNotification.LoadSpan.IncludeAttachments.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@IncludeAttachments", ProblemCustomNotificationProviderBase.DataDefinitionsBase.IncludeAttachmentsColumn, problemCustomNotification.IncludeAttachments);
						commandText.AppendFormat("[{0}],", "INCLUDE_ATTACHMENTS_FROM_PROBLEM");
						valuesString.Append("@IncludeAttachments,");
					}
					if (problemCustomNotification.LoadSpan.Guid.State == LoadSpanState.Dirty)
					{
						// Guid.Empty is stored as NULL. LoadFromReader reads NULL back as
						// Guid.Empty, so the value round-trips.
						if (problemCustomNotification.Guid == System.Guid.Empty) { DataAccessService.AddParameter("@Guid", ProblemCustomNotificationProviderBase.DataDefinitionsBase.GuidColumn, System.DBNull.Value); }
						else { DataAccessService.AddParameter("@Guid", ProblemCustomNotificationProviderBase.DataDefinitionsBase.GuidColumn, problemCustomNotification.Guid); }
						commandText.AppendFormat("[{0}],", "GUID");
						valuesString.Append("@Guid,");
					}
					if (problemCustomNotification.LoadSpan.NotificationEvent.State == LoadSpanState.Dirty)
					{
						// Enum properties are stored as their integer values, and LoadFromReader
						// casts them back.
						DataAccessService.AddParameter("@NotificationEvent", ProblemCustomNotificationProviderBase.DataDefinitionsBase.NotificationEventColumn, (int)problemCustomNotification.NotificationEvent);
						commandText.AppendFormat("[{0}],", "PROBLEM_EVENT_TYPE");
						valuesString.Append("@NotificationEvent,");
					}
					if (problemCustomNotification.LoadSpan.Recipients.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@Recipients", ProblemCustomNotificationProviderBase.DataDefinitionsBase.RecipientsColumn, (int)problemCustomNotification.Recipients);
						commandText.AppendFormat("[{0}],", "RECIPIENTS");
						valuesString.Append("@Recipients,");
					}
					if (problemCustomNotification.LoadSpan.DeliveryPriority.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@DeliveryPriority", ProblemCustomNotificationProviderBase.DataDefinitionsBase.DeliveryPriorityColumn, (int)problemCustomNotification.DeliveryPriority);
						commandText.AppendFormat("[{0}],", "DELIV_PRIORITY");
						valuesString.Append("@DeliveryPriority,");
					}

					// remove the trailing comma and close the paranthesis
					commandText.Remove(commandText.Length-1, 1);
					valuesString.Remove(valuesString.Length-1, 1);
					valuesString.Append(")");

					commandText.Append(")");
					commandText.Append(valuesString.ToString());
				}
				else { commandText.Append(" DEFAULT VALUES"); }

				DataAccessService.AddParameter("@identifier", System.Data.ParameterDirection.Output, ParameterType.Int32, 4);
				// SCOPE_IDENTITY runs in the same batch as the INSERT, so it returns the identity
				// created by this statement's scope. It does not return one created by a trigger.
				commandText.Append(" SET @identifier = SCOPE_IDENTITY()");
				DataAccessService.Execute(System.Data.CommandType.Text, commandText.ToString());
				DataAccessService.GetParameterValue("@identifier", out newIdentifier);
			}
			catch (System.Data.SqlClient.SqlException sqlException)
			{
				// Deal with deadlocks and connection loss.
				// 1205 occurs when a SQL deadlock occurs.
				// The insert can be reperformed at this point because it failed and no records were inserted.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time." + Environment.NewLine + ExceptionManager.BuildMessage(sqlException), LogEntryLevel.Warning);
					// Parameters are cleared before the second attempt because the recursive call
					// adds every parameter again under the same names.
					DataAccessService.ClearParameters();
					// Passing false means a second deadlock is rethrown, so each statement runs at
					// most twice.
					this.Insert(problemCustomNotification, false);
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

			// The identity produced by SCOPE_IDENTITY is written back to the entity so callers can
			// see the new row's ID.
			problemCustomNotification.SetIdentifier(newIdentifier);
		}

		/// <summary>
		/// Updates the supplied ProblemCustomNotification object in the datasource.
		/// </summary>
		/// <param name="problemCustomNotification">The ProblemCustomNotification object that is to be updated in the datasource.</param>
		internal virtual void Update(ProblemCustomNotification problemCustomNotification)
		{
			// Same single-retry rule as Insert.
			this.Update(problemCustomNotification, true);
		}

		private void Update(ProblemCustomNotification problemCustomNotification, bool reTryOnSqlException)
		{
			ValidateEntity(problemCustomNotification, "problemCustomNotification");
			ValidateLoadSpan(problemCustomNotification.LoadSpan, "problemCustomNotification.LoadSpan");

			// We can't update anything since no values have been changed.
			if (!((ProblemCustomNotificationLoadSpanBase)problemCustomNotification.LoadSpan).IsBaseDirty)
			{ return; }

			// At least one of the column blocks below must append, because the trailing-comma
			// removal assumes a comma is there. The IsBaseDirty check above is relied on for this.
			StringBuilder commandText = new StringBuilder("UPDATE PROBLEM_CUSTOM_NOTIFICATIONS SET ");

			try
			{
				if (problemCustomNotification.LoadSpan.Subject.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Subject", ProblemCustomNotificationProviderBase.DataDefinitionsBase.SubjectColumn, problemCustomNotification.Subject);
					commandText.AppendFormat("[{0}]{1}", "SUBJECT", " = @Subject,");
				}
				if (problemCustomNotification.LoadSpan.Message.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Message", ProblemCustomNotificationProviderBase.DataDefinitionsBase.MessageColumn, problemCustomNotification.Message);
					commandText.AppendFormat("[{0}]{1}", "MESSAGE_TEXT", " = @Message,");
				}
				if (problemCustomNotification.LoadSpan.IncludeAttachments.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@IncludeAttachments", ProblemCustomNotificationProviderBase.DataDefinitionsBase.IncludeAttachmentsColumn, problemCustomNotification.IncludeAttachments);
					commandText.AppendFormat("[{0}]{1}", "INCLUDE_ATTACHMENTS_FROM_PROBLEM", " = @IncludeAttachments,");
				}
				if (problemCustomNotification.LoadSpan.Guid.State == LoadSpanState.Dirty)
				{
					if (problemCustomNotification.Guid == System.Guid.Empty) { DataAccessService.AddParameter("@Guid", ProblemCustomNotificationProviderBase.DataDefinitionsBase.GuidColumn, System.DBNull.Value); }
					else { DataAccessService.AddParameter("@Guid", ProblemCustomNotificationProviderBase.DataDefinitionsBase.GuidColumn, problemCustomNotification.Guid); }
					commandText.AppendFormat("[{0}]{1}", "GUID", " = @Guid,");
				}
				if (problemCustomNotification.LoadSpan.NotificationEvent.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@NotificationEvent", ProblemCustomNotificationProviderBase.DataDefinitionsBase.NotificationEventColumn, (int)problemCustomNotification.NotificationEvent);
					commandText.AppendFormat("[{0}]{1}", "PROBLEM_EVENT_TYPE", " = @NotificationEvent,");
				}
				if (problemCustomNotification.LoadSpan.Recipients.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Recipients", ProblemCustomNotificationProviderBase.DataDefinitionsBase.RecipientsColumn, (int)problemCustomNotification.Recipients);
					commandText.AppendFormat("[{0}]{1}", "RECIPIENTS", " = @Recipients,");
				}
				if (problemCustomNotification.LoadSpan.DeliveryPriority.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@DeliveryPriority", ProblemCustomNotificationProviderBase.DataDefinitionsBase.DeliveryPriorityColumn, (int)problemCustomNotification.DeliveryPriority);
					commandText.AppendFormat("[{0}]{1}", "DELIV_PRIORITY", " = @DeliveryPriority,");
				}

				// remove the trailing comma and add the where clause
				commandText.Remove(commandText.Length-1, 1);
				// The row to update is chosen only by ID, which the entity's Identifier supplies.
				commandText.Append(" WHERE ID = @identifier");

				DataAccessService.AddParameter("@identifier", ProblemCustomNotificationProviderBase.DataDefinitionsBase.IdentifierColumn, problemCustomNotification.Identifier);
				DataAccessService.Execute(System.Data.CommandType.Text, commandText.ToString());
			}
			catch (System.Data.SqlClient.SqlException sqlException)
			{
				// Deal with deadlocks and connection loss.
				// 1205 occurs when a SQL deadlock occurs.
				// The update can be reperformed at this point because it failed and no records were updated.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish("A SQL deadlock or connection error occurred. The update statment will be executed one more time." + Environment.NewLine + ExceptionManager.BuildMessage(sqlException), LogEntryLevel.Warning);
					DataAccessService.ClearParameters();
					this.Update(problemCustomNotification, false);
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

		/// <summary>
		/// Loads records from the datasource into the supplied ProblemCustomNotification object.
		/// </summary>
		/// <param name="problemCustomNotification">The ProblemCustomNotification object that is to be loaded from the datasource.</param>
		/// <returns>An instance of the ProblemCustomNotification object that was supplied. It is returned to create friendlier assignment code.</returns>
		protected ProblemCustomNotification Load(ProblemCustomNotificationBase problemCustomNotification)
		{
			ValidateEntity(problemCustomNotification, "problemCustomNotification");

			EntityQuery entityQuery = new EntityQuery();
			// ID is qualified with the table name so the condition stays unambiguous if the query
			// adds joins.
			entityQuery.CustomWhereCondition = String.Format("{0}.{1} = @identifier", "PROBLEM_CUSTOM_NOTIFICATIONS", "ID");

			try
			{
				// The @identifier parameter is added here, outside the retrying overload. Because
				// that overload does not clear parameters, the value is still present when it
				// reruns the select after a deadlock. It is cleared only once both attempts have
				// finished.
				DataAccessService.AddParameter("@identifier", ProblemCustomNotificationProviderBase.DataDefinitionsBase.IdentifierColumn, problemCustomNotification.Identifier);
				return this.Load(problemCustomNotification, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Loads records from the datasource into the supplied ProblemCustomNotification object.
		/// </summary>
		/// <param name="problemCustomNotification">The ProblemCustomNotification object that is to be loaded from the datasource.</param>
		/// <param name="entityQuery">An EntityQuery object that specifies the filter, sort order, and paging to use.</param>
		/// <returns>An instance of the supplied ProblemCustomNotification object. It is returned to create friendlier assignment code.</returns>
		protected ProblemCustomNotification Load(ProblemCustomNotificationBase problemCustomNotification, EntityQuery entityQuery)
		{
			// Starts with retry enabled, and the recursive call disables it.
			return this.Load(problemCustomNotification, entityQuery, true);
		}

		private ProblemCustomNotification Load(ProblemCustomNotificationBase problemCustomNotification, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(problemCustomNotification, "problemCustomNotification");

			IDataReader reader = null;

			try
			{
				reader = this.GetReader(problemCustomNotification.LoadSpan, entityQuery);

				// In this overload a missing row throws EntryNotFoundException carrying the
				// identifier. It does not return null.
				if (reader != null && reader.Read())
				{
					problemCustomNotification = LoadFromReader((ProblemCustomNotification)problemCustomNotification, reader);
					return (ProblemCustomNotification)problemCustomNotification;
				}
				else
				{
					EntryNotFoundException enfe = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					enfe.AdditionalInformation.Add("Identifier", problemCustomNotification.Identifier.ToString());
					throw enfe;
				}
			}
			catch (System.Data.SqlClient.SqlException sqlException)
			{
				// Deal with deadlocks and connection loss.
				// 1205 occurs when a SQL deadlock occurs.
				// The select can be reperformed at this point because it failed and no records were read.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + Environment.NewLine + ExceptionManager.BuildMessage(sqlException), LogEntryLevel.Warning);
					// The first reader is closed before retrying, so it does not stay open
					// alongside the reader of the second attempt.
					if (reader != null) { reader.Close(); }
					return this.Load(problemCustomNotification, entityQuery, false);
				}
				else
				{
					throw;
				}
			}

			finally
			{
				if (reader != null) { reader.Close(); }
			}
		}

		/// <summary>
		/// Loads the first ProblemCustomNotification object from the datasource that matches an EntityQuery object.
		/// </summary>
		/// <param name="loadSpan">A load span object that specifies what values to load from the database.</param>
		/// <param name="entityQuery">An EntityQuery object that specifies the filter, sort order, and paging to use.</param>
		/// <returns>An instance of the ProblemCustomNotification class that matches the supplied EntityQuery object.
		/// Null is returned when no record matches.</returns>
		protected ProblemCustomNotification Load(ProblemCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Starts with retry enabled, and the recursive call disables it.
			return this.Load(loadSpan, entityQuery, true);
		}

		private ProblemCustomNotification Load(ProblemCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			try
			{
				reader = this.GetReader(loadSpan, entityQuery);

				// In this overload no matching row returns null, and only the first matching row
				// is used.
				if (reader != null && reader.Read())
				{
					ProblemCustomNotification problemCustomNotification = new ProblemCustomNotification(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
					return this.LoadFromReader(problemCustomNotification, reader);
				}
				return null;
			}
			catch (System.Data.SqlClient.SqlException sqlException)
			{
				// Deal with deadlocks and connection loss.
				// 1205 occurs when a SQL deadlock occurs.
				// The select can be reperformed at this point because it failed and no records were read.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + Environment.NewLine + ExceptionManager.BuildMessage(sqlException), LogEntryLevel.Warning);
					if (reader != null) { reader.Close(); }
					return this.Load(loadSpan, entityQuery, false);
				}
				else
				{
					throw;
				}
			}

			finally
			{
				if (reader != null) { reader.Close(); }
			}
		}

		/// <summary>
		/// Loads a collection of ProblemCustomNotification objects from the datasource using an EntityQuery object that can contain a filter, sort order, and paging information.
		/// </summary>
		/// <param name="loadSpan">A load span object that specifies what values to load from the database.</param>
		/// <param name="entityQuery">An EntityQuery object that specifies the filter, sort order, and paging to use.</param>
		/// <returns>An instance of the ProblemCustomNotificationCollection class that contains ProblemCustomNotification objects
		/// that have values that match the supplied EntityQuery object.</returns>
		protected virtual ProblemCustomNotificationCollection LoadCollection(ProblemCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// When no query is given, the command timeout is 30 seconds. Otherwise the query's
			// SqlTimeout is used.
			int commandTimeout = (entityQuery != null) ? entityQuery.SqlTimeout : 30;
			return this.LoadCollection(loadSpan, entityQuery, commandTimeout);
		}

		/// <summary>
		/// Loads a collection of ProblemCustomNotification objects from the datasource using an EntityQuery object that can contain a filter, sort order, and paging information.
		/// </summary>
		/// <param name="loadSpan">A load span object that specifies what values to load from the database.</param>
		/// <param name="entityQuery">An EntityQuery object that specifies the filter, sort order, and paging to use.</param>
		/// <param name="commandTimeout">The number of seconds before the generated SQL statement times out.</param>
		/// <returns>An instance of the ProblemCustomNotificationCollection class that contains ProblemCustomNotification objects
		/// that have values that match the supplied EntityQuery object.</returns>
		protected virtual ProblemCustomNotificationCollection LoadCollection(ProblemCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			// Starts with retry enabled, and the recursive call disables it.
			return this.LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		private ProblemCustomNotificationCollection LoadCollection(ProblemCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			ProblemCustomNotificationCollection problemCustomNotificationCollection = new ProblemCustomNotificationCollection();

			try
			{
				reader = this.GetReader(loadSpan, entityQuery, commandTimeout);

				// With no rows, an empty collection is returned rather than null.
				if (reader != null && reader.Read())
				{
					// IsLoading is true only while rows from the reader are being added.
					problemCustomNotificationCollection.IsLoading = true;

					// The do is needed so that we don't perform reader.Read() twice the first time through this loop.
					ProblemCustomNotification problemCustomNotification = null;
					do
					{
						// Each row gets its own entity instance, built from its ID, and all
						// instances share the same load span object.
						problemCustomNotification = new ProblemCustomNotification(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
						problemCustomNotificationCollection.Add(this.LoadFromReader(problemCustomNotification, reader));
					} while (reader.Read());

					problemCustomNotificationCollection.IsLoading = false;
				}
				return problemCustomNotificationCollection;
			}
			catch (System.Data.SqlClient.SqlException sqlException)
			{
				// Deal with deadlocks and connection loss.
				// 1205 occurs when a SQL deadlock occurs.
				// The select can be reperformed at this point because it failed and no records were read.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + Environment.NewLine + ExceptionManager.BuildMessage(sqlException), LogEntryLevel.Warning);
					if (reader != null) { reader.Close(); }
					return this.LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}

			finally
			{
				if (reader != null) { reader.Close(); }
			}
		}

        /// <summary>
		/// Gets the total number of records using an EntityQuery object that can contain a filter.
		/// </summary>
        /// <param name="entityQuery">An EntityQuery object that specifies the filter to use.</param>
		/// <returns>The number of ProblemCustomNotifications objects.</returns>
        internal int GetCollectionCount(EntityQuery entityQuery)
        {
            int commandTimeout = (entityQuery != null) ? entityQuery.SqlTimeout : 30;
            return this.GetCollectionCount(entityQuery, commandTimeout);
		}

		/// <summary>
		/// Gets the total number of records using an EntityQuery object that can contain a filter.
		/// </summary>
		/// <param name="entityQuery">An EntityQuery object that specifies the filter to use.</param>
		/// <param name="commandTimeout">The number of seconds before the generated SQL statement times out.</param>
		/// <returns>The number of ProblemCustomNotifications objects.</returns>
		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
            // Starts with retry enabled, and the recursive call disables it.
            return this.GetCollectionCount(entityQuery, commandTimeout, true);
        }

		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
            StringBuilder commandText = new StringBuilder();
			// The count uses the same join and resolved WHERE clause as the select, but no sort or
			// paging, so it gives the total across all pages.
			commandText.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", "PROBLEM_CUSTOM_NOTIFICATIONS", "ID");

            if (entityQuery != null)
            {
                commandText.Append(entityQuery.GetJoinStatement(null));
                commandText.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(ProblemCustomNotificationProviderBase.DataDefinitionsBase.ResolvePropertyName)));
            }

            try
            {
                return (int)DataAccessService.ExecuteScalar(System.Data.CommandType.Text, commandText.ToString(), commandTimeout);
            }
            catch (System.Data.SqlClient.SqlException sqlException)
            {
                // Deal with deadlocks and connection loss.
                // 1205 occurs when a SQL deadlock occurs.
                // The select can be reperformed at this point because it failed and no records were read.
                if (reTryOnSqlException && sqlException.Number == 1205)
                {
                    LoggingManager.Publish("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + Environment.NewLine + ExceptionManager.BuildMessage(sqlException), LogEntryLevel.Warning);
                    // Unlike the other retries, this one has no reader to close and no parameters
                    // to clear, because this method adds none.
                    return GetCollectionCount(entityQuery, commandTimeout, false);
                }
                else
                {
                    throw;
                }
            }
        }

		protected IDataReader GetReader(ProblemCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery)
		{
			int commandTimeout = (entityQuery != null) ? entityQuery.SqlTimeout : 30;
			return this.GetReader(loadSpan, entityQuery, commandTimeout);
		}

        protected IDataReader GetReader(ProblemCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            IDataReader reader = null;

            string selectStatement = this.GetSelectStatement(loadSpan, entityQuery);

            // The caller owns the returned reader and must close it. Every caller in this class
            // does so in a finally block.
            DataAccessService.Execute(System.Data.CommandType.Text, selectStatement, out reader, commandTimeout);
            return reader;
        }

        protected ProblemCustomNotification LoadFromReader(ProblemCustomNotification problemCustomNotification, IDataReader reader)
        {
            ValidateEntity(problemCustomNotification, "problemCustomNotification");

            // When the load span's LoadProperties is false, the entity is returned with only what
            // it already held.
            if (problemCustomNotification.LoadSpan.LoadProperties)
            {
                // All property assignments sit between the two SetLoadingStatus calls, and the
                // false call must come after the last of them.
                problemCustomNotification.SetLoadingStatus(true);

                // Fields marked dirty are neither selected nor overwritten, so unsaved changes on
                // the entity survive a reload. GetColumnsToSelect uses the same condition for each
                // field, and the two must stay in step or a column is read that was never
                // selected.
                if (problemCustomNotification.LoadSpan.Subject.Load && problemCustomNotification.LoadSpan.Subject.State != LoadSpanState.Dirty)
                { problemCustomNotification.Subject = DataAccessHelper.GetValueFromReader(reader, "SUBJECT", string.Empty); }

                if (problemCustomNotification.LoadSpan.Message.Load && problemCustomNotification.LoadSpan.Message.State != LoadSpanState.Dirty)
                { problemCustomNotification.Message = DataAccessHelper.GetValueFromReader(reader, "MESSAGE_TEXT", string.Empty); }

                if (problemCustomNotification.LoadSpan.IncludeAttachments.Load && problemCustomNotification.LoadSpan.IncludeAttachments.State != LoadSpanState.Dirty)
                { problemCustomNotification.IncludeAttachments = DataAccessHelper.GetValueFromReader(reader, "INCLUDE_ATTACHMENTS_FROM_PROBLEM", false); }

                if (problemCustomNotification.LoadSpan.Guid.Load && problemCustomNotification.LoadSpan.Guid.State != LoadSpanState.Dirty)
                { problemCustomNotification.Guid = DataAccessHelper.GetValueFromReader(reader, "GUID", System.Guid.Empty); }

                if (problemCustomNotification.LoadSpan.NotificationEvent.Load && problemCustomNotification.LoadSpan.NotificationEvent.State != LoadSpanState.Dirty)
                { problemCustomNotification.NotificationEvent = (ProblemNotificationEvent)(DataAccessHelper.GetValueFromReader(reader, "PROBLEM_EVENT_TYPE", 0)); }

                if (problemCustomNotification.LoadSpan.Recipients.Load && problemCustomNotification.LoadSpan.Recipients.State != LoadSpanState.Dirty)
                { problemCustomNotification.Recipients = (IncidentNotificationRecipient)(DataAccessHelper.GetValueFromReader(reader, "RECIPIENTS", 0)); }

                // DeliveryPriority is the only field given -1 rather than 0 as the value passed to
                // the reader helper.
                if (problemCustomNotification.LoadSpan.DeliveryPriority.Load && problemCustomNotification.LoadSpan.DeliveryPriority.State != LoadSpanState.Dirty)
                { problemCustomNotification.DeliveryPriority = (EmailPriority)(DataAccessHelper.GetValueFromReader(reader, "DELIV_PRIORITY", -1)); }

                problemCustomNotification.SetLoadingStatus(false);
            }

            return problemCustomNotification;
        }

        /// <summary>
        /// Builds the SELECT for a load span and an optional query. With only Subject loaded and
        /// paging from row 0 for 10 rows, the result is: SELECT PROBLEM_CUSTOM_NOTIFICATIONS.ID,
        /// PROBLEM_CUSTOM_NOTIFICATIONS.[SUBJECT] FROM (SELECT the same columns, ROW_NUMBER()
        /// OVER(ORDER BY PROBLEM_CUSTOM_NOTIFICATIONS.ID) as RowNum FROM
        /// PROBLEM_CUSTOM_NOTIFICATIONS) as PROBLEM_CUSTOM_NOTIFICATIONS WHERE RowNum BETWEEN 1 AND
        /// 10.
        /// </summary>
        protected string GetSelectStatement(ProblemCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            StringBuilder selectStatement = new StringBuilder("SELECT ");
            string columnsToSelect = GetColumnsToSelect(loadSpan);
            selectStatement.Append(columnsToSelect);

            #region SQL for paging

            // We will use the below construct of the SQL Select command to achieve the paging.
            // SELECT ID, PROCESS_COUNT, ACTIVE, RowNum
            // FROM (
            // SELECT ID, PROCESS_COUNT, ACTIVE, ROW_NUMBER() OVER(ORDER BY GroupID) as RowNum
            // FROM dbo.BOUNCED_MESSAGES) as BOUNCED_MESSAGES
            // WHERE RowNum BETWEEN 1 AND 10

            if (entityQuery != null && entityQuery.EnablePaging)
            {
                // ROW_NUMBER requires an ORDER BY, so the ID column is used when no sort
                // expression is given.
                selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");
                if (String.IsNullOrEmpty(entityQuery.SortExpression))
                {
                    selectStatement.Append(String.Format("{0}.{1}", "PROBLEM_CUSTOM_NOTIFICATIONS", "ID"));
                }
                else
                {
                    selectStatement.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(ProblemCustomNotificationProviderBase.DataDefinitionsBase.ResolvePropertyName)));
                }
                selectStatement.Append(") as RowNum");
            }

            #endregion

            selectStatement.AppendFormat(" FROM {0} ", "PROBLEM_CUSTOM_NOTIFICATIONS");

            if (entityQuery != null)
            {
                selectStatement.Append(entityQuery.GetJoinStatement(null));
                selectStatement.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(ProblemCustomNotificationProviderBase.DataDefinitionsBase.ResolvePropertyName)));
            }

            // ORDER BY is left out when paging because SQL Server rejects ORDER BY inside a
            // derived table. The sort is applied through the ROW_NUMBER OVER clause instead.
            if (entityQuery != null && !String.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
            {
                selectStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(ProblemCustomNotificationProviderBase.DataDefinitionsBase.ResolvePropertyName)));
            }

            #region SQL for paging

            if (entityQuery != null && entityQuery.EnablePaging)
            {
                // When paging, the whole statement built so far becomes a derived table aliased
                // with the table name. Because of that alias, the outer select can reuse the same
                // table-qualified column list, and RowNum can be filtered in the outer WHERE.
                selectStatement.Insert(0, String.Format("SELECT {0} FROM (", columnsToSelect));

                // A row number based paging value cannot start with 0.
                selectStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", "PROBLEM_CUSTOM_NOTIFICATIONS", (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
            }

            #endregion

            return selectStatement.ToString();
        }

        protected string GetColumnsToSelect(ProblemCustomNotificationLoadSpan loadSpan)
        {
            StringBuilder columnsToSelect = new StringBuilder();
            // ID is always selected first, whatever the load span says, because new entities are
            // constructed from it before their other fields are read.
            columnsToSelect.AppendFormat("{0}.{1}", "PROBLEM_CUSTOM_NOTIFICATIONS", "ID");

            // Each condition here must match the one for the same field in LoadFromReader.
            if (loadSpan.Subject.Load && loadSpan.Subject.State != LoadSpanState.Dirty)
            { columnsToSelect.AppendFormat(", {0}.[{1}]", "PROBLEM_CUSTOM_NOTIFICATIONS", "SUBJECT"); }

            if (loadSpan.Message.Load && loadSpan.Message.State != LoadSpanState.Dirty)
            { columnsToSelect.AppendFormat(", {0}.[{1}]", "PROBLEM_CUSTOM_NOTIFICATIONS", "MESSAGE_TEXT"); }

            if (loadSpan.IncludeAttachments.Load && loadSpan.IncludeAttachments.State != LoadSpanState.Dirty)
            { columnsToSelect.AppendFormat(", {0}.[{1}]", "PROBLEM_CUSTOM_NOTIFICATIONS", "INCLUDE_ATTACHMENTS_FROM_PROBLEM"); }

            if (loadSpan.Guid.Load && loadSpan.Guid.State != LoadSpanState.Dirty)
            { columnsToSelect.AppendFormat(", {0}.[{1}]", "PROBLEM_CUSTOM_NOTIFICATIONS", "GUID"); }

            if (loadSpan.NotificationEvent.Load && loadSpan.NotificationEvent.State != LoadSpanState.Dirty)
            { columnsToSelect.AppendFormat(", {0}.[{1}]", "PROBLEM_CUSTOM_NOTIFICATIONS", "PROBLEM_EVENT_TYPE"); }

            if (loadSpan.Recipients.Load && loadSpan.Recipients.State != LoadSpanState.Dirty)
            { columnsToSelect.AppendFormat(", {0}.[{1}]", "PROBLEM_CUSTOM_NOTIFICATIONS", "RECIPIENTS"); }

            if (loadSpan.DeliveryPriority.Load && loadSpan.DeliveryPriority.State != LoadSpanState.Dirty)
            { columnsToSelect.AppendFormat(", {0}.[{1}]", "PROBLEM_CUSTOM_NOTIFICATIONS", "DELIV_PRIORITY"); }

            return columnsToSelect.ToString();
        }

        #endregion
    }
}
