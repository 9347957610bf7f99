/*
 * Maps problem-notification entities to and from rows of the PROBLEM_NOTIFY_QUEUE table by
 * building SQL text by hand and running it through DataAccessService. Each entity's load span
 * drives both directions: fields marked Dirty are written by Insert and Update, and fields marked
 * Load but not Dirty are selected by GetColumnsToSelect and copied back by LoadFromReader, so
 * those two methods must test the same conditions. Named parameters are added to
 * DataAccessService, which every method here shares, before a statement runs, and are cleared in
 * finally blocks afterwards. Each public entry point calls a private overload with a retry flag,
 * so a SQL Server deadlock (error 1205) is logged and the statement is run at most one more time.
 * The nested DataDefinitionsBase holds the column names and parameter metadata, and turns dotted
 * property paths into aliased columns and joins for filtering and sorting.
 */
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
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;

#endregion

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// Abstract provider for ProblemNotification rows; the internal and protected virtual members
	/// are the points a derived provider can override, while the private overloads carry the
	/// one-shot deadlock retry.
	/// </summary>
	internal abstract class ProblemNotificationProviderBase : ProviderBase
	{
	
		/// <summary>
		/// Creates a fresh entity carrying the identifier and load span, then fills it from the
		/// matching row; when no row has that ID the load step throws EntryNotFoundException
		/// instead of returning null.
		/// </summary>
		internal virtual ProblemNotification Get(int identifier, ProblemNotificationLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			// The entity is built before any query because Load(ProblemNotificationBase) reads
			// both its Identifier (for the WHERE parameter) and its LoadSpan (for the column list)
			// from it.
			ProblemNotification problemNotification = new ProblemNotification(identifier, loadSpan);
			return this.Load(problemNotification);
		}
	
		/// <summary>
		/// Refreshes an existing entity in place; the return value of Load is dropped because
		/// LoadFromReader fills and returns the same instance it was given. The argument must
		/// really be a ProblemNotification, since the load step casts it to that type.
		/// </summary>
		internal virtual void Fill(ProblemNotificationBase problemNotification)
		{
			this.Load(problemNotification);
		}
	
		/// <summary>
		/// Public insert; enables the single deadlock retry.
		/// </summary>
		internal virtual void Insert(ProblemNotification problemNotification)
		{
			this.Insert(problemNotification, true);
		}

		/// <summary>
		/// Builds an INSERT that lists only the columns whose load-span state is Dirty, runs it,
		/// and writes the identity value generated by the database back onto the entity. When
		/// reTryOnSqlException is false a second deadlock is rethrown to the caller.
		/// </summary>
		private void Insert(ProblemNotification problemNotification, bool reTryOnSqlException)
		{
			ValidateEntity(problemNotification, "problemNotification", false);
			ValidateLoadSpan(problemNotification.LoadSpan, "problemNotification.LoadSpan");

			// Stays 0 only until the statement succeeds; on any failure control leaves before
			// SetIdentifier is reached.
			int newId = 0;
			try
			{
				StringBuilder sqlStatement = new StringBuilder("INSERT INTO " + DataDefinitionsBase.Table);
				// A span with no dirty fields takes the else branch and inserts a row made
				// entirely of column defaults.
				if (problemNotification.LoadSpan.IsDirty)
				{
					sqlStatement.Append(" (");
					// The column list and the VALUES list are grown side by side in the same
					// order, so the Nth column always lines up with the Nth parameter.
					StringBuilder sqlValuesStatement = new StringBuilder(" VALUES (");
				
					if (problemNotification.LoadSpan.DateCreated.State == LoadSpanState.Dirty)
					{
                        // DateTime.MinValue is treated as "no date" and stored as NULL;
                        // LoadFromReader uses the same value as its fallback, so an unset date
                        // round-trips.
                        if (problemNotification.DateCreated == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter("@DateCreated", DataDefinitionsBase.DateCreatedColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@DateCreated", DataDefinitionsBase.DateCreatedColumn, problemNotification.DateCreated);
                        }
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.DateCreated);
						sqlValuesStatement.Append("@DateCreated,");
					}
					if (problemNotification.LoadSpan.Message.State == LoadSpanState.Dirty)
					{
                        // A null string is sent as DBNull so the column is written as NULL rather
                        // than failing on a null parameter value.
                        if (problemNotification.Message == null)
                        {
                            DataAccessService.AddParameter("@Message", DataDefinitionsBase.MessageColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@Message", DataDefinitionsBase.MessageColumn, problemNotification.Message);
                        }
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.Message);
						sqlValuesStatement.Append("@Message,");
					}
					if (problemNotification.LoadSpan.ProblemNumber.State == LoadSpanState.Dirty)
					{
                        if (problemNotification.ProblemNumber == null)
                        {
                            DataAccessService.AddParameter("@ProblemNumber", DataDefinitionsBase.ProblemNumberColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@ProblemNumber", DataDefinitionsBase.ProblemNumberColumn, problemNotification.ProblemNumber);
                        }
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.ProblemNumber);
						sqlValuesStatement.Append("@ProblemNumber,");
					}
					// ProblemEvent is a value type, so there is no null case; the enum is stored
					// as its integer value in the TYPE column.
					if (problemNotification.LoadSpan.ProblemEvent.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ProblemEvent", DataDefinitionsBase.ProblemEventColumn, (int)problemNotification.ProblemEvent);
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.ProblemEvent);
						sqlValuesStatement.Append("@ProblemEvent,");
					}
					if (problemNotification.LoadSpan.Problem.State == LoadSpanState.Dirty)
					{
                        // A related entity that is missing or still new has no database identifier
                        // yet, so the foreign key is written as NULL instead of pointing at a row
                        // that does not exist.
                        if (problemNotification.Problem == null || problemNotification.Problem.IsNew)
                        {
                            DataAccessService.AddParameter("@ProblemIdentifier", DataDefinitionsBase.ProblemIdentifierColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@ProblemIdentifier", DataDefinitionsBase.ProblemIdentifierColumn, problemNotification.Problem.Identifier);
                        }
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.ProblemIdentifier);
						sqlValuesStatement.Append("@ProblemIdentifier,");
					}
					// Assignee, OldAssignee, Author and InitiatingSupportRep all follow the
					// Problem pattern: NULL for a missing or new entity, otherwise its Identifier.
					if (problemNotification.LoadSpan.Assignee.State == LoadSpanState.Dirty)
					{
                        if (problemNotification.Assignee == null || problemNotification.Assignee.IsNew)
                        {
                            DataAccessService.AddParameter("@AssigneeIdentifier", DataDefinitionsBase.AssigneeIdentifierColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@AssigneeIdentifier", DataDefinitionsBase.AssigneeIdentifierColumn, problemNotification.Assignee.Identifier);
                        }
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.AssigneeIdentifier);
						sqlValuesStatement.Append("@AssigneeIdentifier,");
					}
					if (problemNotification.LoadSpan.OldAssignee.State == LoadSpanState.Dirty)
					{
                        if (problemNotification.OldAssignee == null || problemNotification.OldAssignee.IsNew)
                        {
                            DataAccessService.AddParameter("@OldAssigneeIdentifier", DataDefinitionsBase.OldAssigneeIdentifierColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@OldAssigneeIdentifier", DataDefinitionsBase.OldAssigneeIdentifierColumn, problemNotification.OldAssignee.Identifier);
                        }
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.OldAssigneeIdentifier);
						sqlValuesStatement.Append("@OldAssigneeIdentifier,");
					}
					if (problemNotification.LoadSpan.Author.State == LoadSpanState.Dirty)
					{
                        if (problemNotification.Author == null || problemNotification.Author.IsNew)
                        {
                            DataAccessService.AddParameter("@AuthorIdentifier", DataDefinitionsBase.AuthorIdentifierColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@AuthorIdentifier", DataDefinitionsBase.AuthorIdentifierColumn, problemNotification.Author.Identifier);
                        }
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.AuthorIdentifier);
						sqlValuesStatement.Append("@AuthorIdentifier,");
					}
					if (problemNotification.LoadSpan.InitiatingSupportRep.State == LoadSpanState.Dirty)
					{
                        if (problemNotification.InitiatingSupportRep == null || problemNotification.InitiatingSupportRep.IsNew)
                        {
                            DataAccessService.AddParameter("@InitiatingSupportRepIdentifier", DataDefinitionsBase.InitiatingSupportRepIdentifierColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@InitiatingSupportRepIdentifier", DataDefinitionsBase.InitiatingSupportRepIdentifierColumn, problemNotification.InitiatingSupportRep.Identifier);
                        }
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.InitiatingSupportRepIdentifier);
						sqlValuesStatement.Append("@InitiatingSupportRepIdentifier,");
					}			  
					// Each appended column and parameter ends with a comma, so the last character
					// of both builders is cut before closing them. For example, with only
					// DateCreated and Message dirty the text becomes INSERT INTO
					// PROBLEM_NOTIFY_QUEUE ([DT_CREATED],[MESSAGE]) VALUES
					// (@DateCreated,@Message).
					sqlStatement.Remove(sqlStatement.Length - 1, 1);
					sqlValuesStatement.Remove(sqlValuesStatement.Length - 1, 1);
					sqlValuesStatement.Append(")");
					sqlStatement.Append(")");
					sqlStatement.Append(sqlValuesStatement.ToString());
				}
				else
				{
					// Yields INSERT INTO PROBLEM_NOTIFY_QUEUE DEFAULT VALUES, which still produces
					// a new identity value for the output parameter below.
					sqlStatement.Append(" DEFAULT VALUES");
				}

				// A 4-byte int output parameter receives the new key from the same batch, so no
				// second round trip is needed to find it.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int, 4);
				// SCOPE_IDENTITY returns the identity value created in the current scope, which is
				// this INSERT, not one made by a trigger on another table.
				sqlStatement.Append(" SET @identifier = SCOPE_IDENTITY()");

				DataAccessService.Execute(CommandType.Text, sqlStatement.ToString());

				// Copies the output parameter into newId; this must happen before the finally
				// block clears the parameters.
				DataAccessService.GetParameterValue("@identifier", out newId);
			}
			catch (SqlException sqlEx)
			{
				// Only the deadlock-victim error is retried, and only when the flag is still true;
				// any other SqlException, or a second deadlock, is rethrown unchanged.
				if (reTryOnSqlException && sqlEx.Number == 1205)		//Transaction (Process ID x) was deadlocked on resources with another process and ha
				{														//	been chosen as the deadlock victim. Rerun the transaction.

					LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlEx)), LogEntryLevel.Error);
					// The parameter set is emptied so the repeated insert can add the same names
					// again from a clean state.
					DataAccessService.ClearParameters();
					// The inner call runs with the flag false, which caps the retries at one and
					// performs the full insert, including SetIdentifier.
					this.Insert(problemNotification, false);
					// Returning here skips the outer SetIdentifier, which would otherwise
					// overwrite the identifier the inner call just set with the still-zero newId.
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				//Always clear the parameters while in a repository method
				DataAccessService.ClearParameters();
			}

			// Reached only after a successful execute; gives the in-memory entity the key the
			// database generated.
			problemNotification.SetIdentifier(newId);
		}
		
		/// <summary>
		/// Public update; enables the single deadlock retry.
		/// </summary>
		internal virtual void Update(ProblemNotification problemNotification)
		{
			this.Update(problemNotification, true);
		}

		/// <summary>
		/// Builds an UPDATE ... SET over the dirty columns only and applies it to the row whose ID
		/// equals the entity's identifier.
		/// </summary>
		private void Update(ProblemNotification problemNotification, bool reTryOnSqlException)
		{
			ValidateEntity(problemNotification, "problemNotification");
			ValidateLoadSpan(problemNotification.LoadSpan, "problemNotification.LoadSpan");

			// With nothing dirty on the entity itself, no statement is built and the database is
			// not contacted.
			if (!problemNotification.LoadSpan.IsBaseDirty)
			{
				return;
			}

			StringBuilder sqlStatement = new StringBuilder("UPDATE " + DataDefinitionsBase.Table + " SET ");
			try
			{
				if (problemNotification.LoadSpan.DateCreated.State == LoadSpanState.Dirty)
				{
                    // Same MinValue-to-NULL rule as Insert, so clearing a date locally clears it
                    // in the row.
                    if (problemNotification.DateCreated == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@DateCreated", DataDefinitionsBase.DateCreatedColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@DateCreated", DataDefinitionsBase.DateCreatedColumn, problemNotification.DateCreated);
                    }
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.DateCreated, " = @DateCreated,");
				}
				if (problemNotification.LoadSpan.Message.State == LoadSpanState.Dirty)
				{
					// The property value goes straight into the parameter here.
					DataAccessService.AddParameter("@Message", DataDefinitionsBase.MessageColumn, problemNotification.Message);
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Message, " = @Message,");
				}
				if (problemNotification.LoadSpan.ProblemNumber.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ProblemNumber", DataDefinitionsBase.ProblemNumberColumn, problemNotification.ProblemNumber);
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ProblemNumber, " = @ProblemNumber,");
				}
				if (problemNotification.LoadSpan.ProblemEvent.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ProblemEvent", DataDefinitionsBase.ProblemEventColumn, (int)problemNotification.ProblemEvent);
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ProblemEvent, " = @ProblemEvent,");
				}
				if (problemNotification.LoadSpan.Problem.State == LoadSpanState.Dirty)
				{
                    // Problem is dereferenced directly, so a Problem marked Dirty must be non-null
                    // when Update runs; a new, unsaved one clears the foreign key to NULL.
                    if (problemNotification.Problem.IsNew)
                    {
                        DataAccessService.AddParameter("@ProblemIdentifier", DataDefinitionsBase.ProblemIdentifierColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@ProblemIdentifier", DataDefinitionsBase.ProblemIdentifierColumn, problemNotification.Problem.Identifier);
                    }
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ProblemIdentifier, " = @ProblemIdentifier,");
				}
				// The four support-representative references follow the same rule as Problem: NULL
				// when IsNew, otherwise the referenced identifier.
				if (problemNotification.LoadSpan.Assignee.State == LoadSpanState.Dirty)
				{
                    if (problemNotification.Assignee.IsNew)
                    {
                        DataAccessService.AddParameter("@AssigneeIdentifier", DataDefinitionsBase.AssigneeIdentifierColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@AssigneeIdentifier", DataDefinitionsBase.AssigneeIdentifierColumn, problemNotification.Assignee.Identifier);
                    }
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.AssigneeIdentifier, " = @AssigneeIdentifier,");
				}
				if (problemNotification.LoadSpan.OldAssignee.State == LoadSpanState.Dirty)
				{
                    if (problemNotification.OldAssignee.IsNew)
                    {
                        DataAccessService.AddParameter("@OldAssigneeIdentifier", DataDefinitionsBase.OldAssigneeIdentifierColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@OldAssigneeIdentifier", DataDefinitionsBase.OldAssigneeIdentifierColumn, problemNotification.OldAssignee.Identifier);
                    }
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.OldAssigneeIdentifier, " = @OldAssigneeIdentifier,");
				}
				if (problemNotification.LoadSpan.Author.State == LoadSpanState.Dirty)
				{
                    if (problemNotification.Author.IsNew)
                    {
                        DataAccessService.AddParameter("@AuthorIdentifier", DataDefinitionsBase.AuthorIdentifierColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@AuthorIdentifier", DataDefinitionsBase.AuthorIdentifierColumn, problemNotification.Author.Identifier);
                    }
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.AuthorIdentifier, " = @AuthorIdentifier,");
				}
				if (problemNotification.LoadSpan.InitiatingSupportRep.State == LoadSpanState.Dirty)
				{
                    if (problemNotification.InitiatingSupportRep.IsNew)
                    {
                        DataAccessService.AddParameter("@InitiatingSupportRepIdentifier", DataDefinitionsBase.InitiatingSupportRepIdentifierColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@InitiatingSupportRepIdentifier", DataDefinitionsBase.InitiatingSupportRepIdentifierColumn, problemNotification.InitiatingSupportRep.Identifier);
                    }
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.InitiatingSupportRepIdentifier, " = @InitiatingSupportRepIdentifier,");
				}			  
				// Drops the comma left by the last SET item. With only Message dirty the result is
				// UPDATE PROBLEM_NOTIFY_QUEUE SET [MESSAGE] = @Message WHERE ID = @identifier.
				sqlStatement.Remove(sqlStatement.Length - 1, 1);
				sqlStatement.Append(" WHERE ID = @identifier");

				// Parameters are matched by name, so adding @identifier after the SET parameters
				// has no effect on the order they are bound.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, problemNotification.Identifier);

				DataAccessService.Execute(CommandType.Text, sqlStatement.ToString());
			}
			catch (SqlException sqlEx)
			{
				// Same single deadlock retry as Insert; other errors propagate.
				if (reTryOnSqlException && sqlEx.Number == 1205)		//Transaction (Process ID x) was deadlocked on resources with another process and ha
				{														//been chosen as the deadlock victim. Rerun the transaction.

					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlEx)), LogEntryLevel.Error);
					DataAccessService.ClearParameters();	//Need to clear paramaters incase some of them are stored/outside repo
					// The retry does the whole update; there is no return because nothing follows
					// the try block except the finally, which clears the parameters once more.
					this.Update(problemNotification, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				//Always clear the parameters while in a repository method
				DataAccessService.ClearParameters();
			}
		}

		protected ProblemNotification Load(ProblemNotificationBase problemNotification)
		{
			ValidateEntity(problemNotification, "problemNotification");

			EntityQuery entityQuery = new EntityQuery();
			// For example the condition reads PROBLEM_NOTIFY_QUEUE.ID = @identifier, qualified
			// with the table name so it stays unambiguous when the query adds joins.
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, problemNotification.Identifier);

				return this.Load(problemNotification, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Runs the query with the deadlock retry enabled.
		/// </summary>
		protected ProblemNotification Load(ProblemNotificationBase problemNotification, EntityQuery entityQuery)
		{
			return Load(problemNotification, entityQuery, true);
		}

		/// <summary>
		/// Executes the select for the entity's own load span and fills the entity from the first
		/// row. No row at all is an error here, unlike the load-span overload below, which returns
		/// null.
		/// </summary>
		private ProblemNotification Load(ProblemNotificationBase problemNotification, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(problemNotification, "problemNotification");

			IDataReader reader = null;
			try
			{
				reader = this.GetReader(problemNotification.LoadSpan, entityQuery);
				// Only the first row is used; any further rows the query returns are ignored.
				if (reader != null && reader.Read())
				{
					// The cast requires the argument to be a ProblemNotification instance; the
					// same object is filled and returned.
					return this.LoadFromReader((ProblemNotification)problemNotification, reader);
				}
				else
				{
					// This exception is not a SqlException, so it passes straight through the
					// catch block below; the finally block still closes the reader.
					EntryNotFoundException ex = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					ex.AdditionalInformation.Add("Identifier", problemNotification.Identifier.ToString());
					throw ex;
				}
			}
			catch (SqlException sqlEx)
			{
				if (reTryOnSqlException && sqlEx.Number == 1205)		//Transaction (Process ID x) was deadlocked on resources with another process and ha
				{														//	been chosen as the deadlock victim. Rerun the transaction.
					
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlEx)), LogEntryLevel.Error);
					// The failed reader is closed before the retry opens a new one; the finally
					// block closes it again afterwards.
					if (reader != null)
					{
						reader.Close();
					}
					// Parameters are deliberately left in place here, because the caller's
					// @identifier must still be bound when the query runs again.
					return this.Load(problemNotification, entityQuery, false);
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
		/// Loads the first row matching an arbitrary query into a new entity; the caller supplies
		/// the load span rather than an entity.
		/// </summary>
		protected ProblemNotification Load(ProblemNotificationLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return this.Load(loadSpan, entityQuery, true);
		}
	
		private ProblemNotification Load(ProblemNotificationLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			try
			{
				reader = this.GetReader(loadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
                    // The key comes from the ID column, which GetColumnsToSelect always puts
                    // first, so it is present whatever the span selects.
                    ProblemNotification problemNotificationEntity = new ProblemNotification(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
                    return this.LoadFromReader(problemNotificationEntity, reader);
				}
				// No matching row yields null here, not an exception.
				return null;
			}
			catch (SqlException sqlEx)
			{
				if (reTryOnSqlException && sqlEx.Number == 1205)		//Transaction (Process ID x) was deadlocked on resources with another process and ha
				{														//	been chosen as the deadlock victim. Rerun the transaction.
					
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlEx)), LogEntryLevel.Error);
					if (reader != null)
					{
						reader.Close();
					}
					// Repeats the whole query once with retry disabled; a second deadlock
					// propagates.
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

		/// <summary>
		/// Picks the command timeout from the query, or 30 seconds when no query is given, and
		/// loads every matching row.
		/// </summary>
		protected virtual ProblemNotificationCollection LoadCollection(ProblemNotificationLoadSpan loadSpan, EntityQuery entityQuery)
		{
			if(entityQuery != null)
			{
				return this.LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				return this.LoadCollection(loadSpan, entityQuery, 30);
			}
		}

		protected virtual ProblemNotificationCollection LoadCollection(ProblemNotificationLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return this.LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}
	
		/// <summary>
		/// Runs the select and builds one new entity per row. An empty result gives an empty
		/// collection, never null.
		/// </summary>
		private ProblemNotificationCollection LoadCollection(ProblemNotificationLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			ProblemNotificationCollection problemNotificationCollection = new ProblemNotificationCollection();
			try
			{
				reader = this.GetReader(loadSpan, entityQuery, commandTimeout);

				// The first Read both checks for rows and moves onto the first one, so the loop
				// below is a do-while; a plain while would call Read again and skip that row.
				if (reader != null && reader.Read())
				{
					// IsLoading is switched on only around the fill loop and reset once every row
					// has been added.
					problemNotificationCollection.IsLoading = true;
					ProblemNotification problemNotificationEntity = null;
					do  
					{
                        // Every row gets its own entity sharing the same load span object, keyed
                        // by the row's ID column.
                        problemNotificationEntity = new ProblemNotification(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
						problemNotificationCollection.Add(this.LoadFromReader(problemNotificationEntity, reader));
					} while (reader.Read());
					problemNotificationCollection.IsLoading = false;
				}
				return problemNotificationCollection;
			}
			catch (SqlException sqlEx)
			{
				if (reTryOnSqlException && sqlEx.Number == 1205)		//Transaction (Process ID x) was deadlocked on resources with another process and ha
				{														//	been chosen as the deadlock victim. Rerun the transaction.
					
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlEx)), LogEntryLevel.Error);
					if (reader != null)
					{
						reader.Close();
					}
					// The retry keeps the caller's timeout and discards nothing but the closed
					// reader; the collection is rebuilt by the inner call.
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
	
		/// <summary>
		/// Same timeout choice as LoadCollection: the query's SqlTimeout, or 30 seconds without a
		/// query.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
            if (entityQuery != null)
            {
                return this.GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
            }
            else
            {
                return this.GetCollectionCount(entityQuery, 30);
            }
		}

		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return this.GetCollectionCount(entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Counts rows with the same joins and WHERE clause the select would use, but without
		/// columns, sorting or paging. With no query the text is just SELECT
		/// COUNT(PROBLEM_NOTIFY_QUEUE.ID) FROM PROBLEM_NOTIFY_QUEUE.
		/// </summary>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder sqlStatement = new StringBuilder();
			sqlStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (entityQuery != null)
			{
				// Joins are appended before the WHERE clause so that filters on related-entity
				// properties can refer to the joined aliases.
				sqlStatement.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				sqlStatement.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}
			try
			{
				// COUNT returns a SQL int, which arrives boxed and is unboxed to int here.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, sqlStatement.ToString(), commandTimeout);
			}
			catch (SqlException sqlEx)
			{
				if (reTryOnSqlException && sqlEx.Number == 1205)		//Transaction (Process ID x) was deadlocked on resources with another process and ha
				{														//	been chosen as the deadlock victim. Rerun the transaction.
					
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlEx)), LogEntryLevel.Error);
					// There is no reader or parameter state to reset, so the count is simply
					// requested again with retry disabled.
					return this.GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Uses a fixed 30-second timeout; the single-entity Load methods come through here, so
		/// they do not use the query's SqlTimeout.
		/// </summary>
		protected IDataReader GetReader(ProblemNotificationLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Builds the select text and executes it, handing back an open reader; ownership passes to
		/// the caller, and every caller in this class closes it in a finally block.
		/// </summary>
		protected IDataReader GetReader(ProblemNotificationLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			string sqlStatement = GetSelectStatement(loadSpan, entityQuery);
			DataAccessService.Execute(CommandType.Text, sqlStatement, out reader, commandTimeout);

			return reader;
		}
	
		/// <summary>
		/// Copies the selected columns from the current row into the entity. A field is read only
		/// if its span part says Load and it is not Dirty, so unsaved local changes are never
		/// overwritten by database values. The tested conditions mirror GetColumnsToSelect, which
		/// guarantees each column read here is in the result set.
		/// </summary>
		protected ProblemNotification LoadFromReader(ProblemNotification problemNotification, IDataReader reader)
		{
			ValidateEntity(problemNotification, "problemNotification");

			// When the span does not ask for properties, the entity comes back with only the
			// identifier it was constructed with.
			if (problemNotification.LoadSpan.LoadProperties)
			{
				// The loading status is set for the duration of the assignments and cleared at the
				// end of this block.
				problemNotification.SetLoadingStatus(true);

				//DateCreated
				if (problemNotification.LoadSpan.DateCreated.Load && problemNotification.LoadSpan.DateCreated.State != LoadSpanState.Dirty)
				{
					// DateTime.MinValue is the fallback passed to the helper, the same value
					// Insert and Update turn into NULL.
					problemNotification.DateCreated = DataAccessHelper.GetValueFromReader(reader, "DT_CREATED", DateTime.MinValue);
				}
				//Message
				if (problemNotification.LoadSpan.Message.Load && problemNotification.LoadSpan.Message.State != LoadSpanState.Dirty)
				{
					// string.Empty is the fallback passed to the helper for MESSAGE.
					problemNotification.Message = DataAccessHelper.GetValueFromReader(reader, "MESSAGE", string.Empty);
				}
				//ProblemNumber
				if (problemNotification.LoadSpan.ProblemNumber.Load && problemNotification.LoadSpan.ProblemNumber.State != LoadSpanState.Dirty)
				{
					problemNotification.ProblemNumber = DataAccessHelper.GetValueFromReader(reader, "PROBLEM_NUMBER", string.Empty);
				}
				
				//ProblemEvent					
				if (problemNotification.LoadSpan.ProblemEvent.Load && problemNotification.LoadSpan.ProblemEvent.State != LoadSpanState.Dirty)
				{
					// The stored integer is cast to the enum without checking that it is a defined
					// member.
					problemNotification.ProblemEvent = (ProblemNotificationEvent)DataAccessHelper.GetValueFromReader(reader, "TYPE", 0);
				}
				
				// One scratch variable is reused for each foreign-key column below.
				int supportEntityIdentifier = 0;
				//Problem
				if (problemNotification.LoadSpan.Problem.Load && problemNotification.LoadSpan.Problem.State != LoadSpanState.Dirty)
				{
					// The current reference is replaced only when the stored key differs, so an
					// already-loaded object with the same key is kept. For example, with
					// ID_PROBLEM 42 and a current Problem whose Identifier is 42 nothing changes;
					// 57 gives new Problem(57); 0 or less gives an empty new Problem().
					supportEntityIdentifier = DataAccessHelper.GetValueFromReader(reader, "ID_PROBLEM", 0);
					if (supportEntityIdentifier > 0)
					{
						// The existing Problem is dereferenced here, so it must not be null when
						// this field is loaded.
						if (supportEntityIdentifier != problemNotification.Problem.Identifier)
						{
							problemNotification.Problem = new Problem(supportEntityIdentifier);
						}
					}
					else
					{
						problemNotification.Problem = new Problem();
					}
				}
				//AssigneeIdentifier
				if (problemNotification.LoadSpan.Assignee.Load && problemNotification.LoadSpan.Assignee.State != LoadSpanState.Dirty)
				{
					// The assignee's key lives in ID_REP; same keep, replace or reset rule as
					// Problem.
					supportEntityIdentifier = DataAccessHelper.GetValueFromReader(reader, "ID_REP", 0);
					if (supportEntityIdentifier > 0)
					{
						if (supportEntityIdentifier != problemNotification.Assignee.Identifier)
						{
							problemNotification.Assignee = new SupportRepresentative(supportEntityIdentifier);
						}
					}
					else
					{
						problemNotification.Assignee = new SupportRepresentative();
					}
				}
				//OldAssigneeIdentifier
				if (problemNotification.LoadSpan.OldAssignee.Load && problemNotification.LoadSpan.OldAssignee.State != LoadSpanState.Dirty)
				{
					// The previous assignee's key is read from ID_OLD_REP with the same rule.
					supportEntityIdentifier = DataAccessHelper.GetValueFromReader(reader, "ID_OLD_REP", 0);
					if (supportEntityIdentifier > 0)
					{
						if (supportEntityIdentifier != problemNotification.OldAssignee.Identifier)
						{
							problemNotification.OldAssignee = new SupportRepresentative(supportEntityIdentifier);
						}
					}
					else
					{
						problemNotification.OldAssignee = new SupportRepresentative();
					}
				}
				//AuthorIdentifier
				if (problemNotification.LoadSpan.Author.Load && problemNotification.LoadSpan.Author.State != LoadSpanState.Dirty)
				{
					// The author's key is read from ID_AUTHOR with the same rule.
					supportEntityIdentifier = DataAccessHelper.GetValueFromReader(reader, "ID_AUTHOR", 0);
					if (supportEntityIdentifier > 0)
					{
						if (supportEntityIdentifier != problemNotification.Author.Identifier)
						{
							problemNotification.Author = new SupportRepresentative(supportEntityIdentifier);
						}
					}
					else
					{
						problemNotification.Author = new SupportRepresentative();
					}
				}
				//InitiatingSupportRepIdentifier
				if (problemNotification.LoadSpan.InitiatingSupportRep.Load && problemNotification.LoadSpan.InitiatingSupportRep.State != LoadSpanState.Dirty)
				{
					// The initiating representative's key is read from ID_INITIATING_REP with the
					// same rule.
					supportEntityIdentifier = DataAccessHelper.GetValueFromReader(reader, "ID_INITIATING_REP", 0);
					if (supportEntityIdentifier > 0)
					{
						if (supportEntityIdentifier != problemNotification.InitiatingSupportRep.Identifier)
						{
							problemNotification.InitiatingSupportRep = new SupportRepresentative(supportEntityIdentifier);
						}
					}
					else
					{
						problemNotification.InitiatingSupportRep = new SupportRepresentative();
					}
				}			
				// Clears the loading status set at the start of the block.
				problemNotification.SetLoadingStatus(false);
			}
			return problemNotification;
		}

		/// <summary>
		/// Assembles the select text: the column list, an optional ROW_NUMBER column for paging,
		/// FROM, joins, WHERE, then either an ORDER BY or a paging wrapper. A null query selects
		/// every row of the table.
		/// </summary>
		protected string GetSelectStatement(ProblemNotificationLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder sqlStatement = new StringBuilder("SELECT ");
			string columnsToSelect = GetColumnsToSelect(loadSpan);
			sqlStatement.Append(columnsToSelect);

			// With paging on, each row is numbered by the requested sort, or by ID when no sort is
			// given, so page boundaries are stable.
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				sqlStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					sqlStatement.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					sqlStatement.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
				}
				sqlStatement.Append(") as RowNum");
			}
			sqlStatement.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);
			
			if (entityQuery != null)
			{
				sqlStatement.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				sqlStatement.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			// ORDER BY is added only without paging: the paged form orders by RowNum outside, and
			// SQL Server rejects an ORDER BY inside a derived table that has no TOP.
			if (entityQuery != null && !String.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				sqlStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// The inner query becomes a derived table aliased with the table's own name, so
				// the same table-qualified column list still resolves in the outer SELECT.
				sqlStatement.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
				// The start index is zero-based and RowNum is one-based. For example,
				// StartRowIndex 20 and MaximumRows 10 give RowNum BETWEEN 21 AND 30.
				sqlStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return sqlStatement.ToString();
		}

		/// <summary>
		/// Lists the columns to select: ID always comes first, and each other column is added only
		/// when its span part is Load and not Dirty. A span loading only Message gives
		/// PROBLEM_NOTIFY_QUEUE.ID, PROBLEM_NOTIFY_QUEUE.[MESSAGE].
		/// </summary>
		protected string GetColumnsToSelect(ProblemNotificationLoadSpan loadSpan)
		{
			StringBuilder sqlStatement = new StringBuilder();
			sqlStatement.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			if (loadSpan.DateCreated.Load && loadSpan.DateCreated.State != LoadSpanState.Dirty)
			{
				sqlStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DateCreated);
			}
			if (loadSpan.Message.Load && loadSpan.Message.State != LoadSpanState.Dirty)
			{
				sqlStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Message);
			}
			if (loadSpan.ProblemNumber.Load && loadSpan.ProblemNumber.State != LoadSpanState.Dirty)
			{
				sqlStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ProblemNumber);
			}
			if (loadSpan.ProblemEvent.Load && loadSpan.ProblemEvent.State != LoadSpanState.Dirty)
			{
				sqlStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ProblemEvent);
			}
			if (loadSpan.Problem.Load && loadSpan.Problem.State != LoadSpanState.Dirty)
			{
				sqlStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ProblemIdentifier);
			}
			if (loadSpan.Assignee.Load && loadSpan.Assignee.State != LoadSpanState.Dirty)
			{
				sqlStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AssigneeIdentifier);
			}
			if (loadSpan.OldAssignee.Load && loadSpan.OldAssignee.State != LoadSpanState.Dirty)
			{
				sqlStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.OldAssigneeIdentifier);
			}
			if (loadSpan.Author.Load && loadSpan.Author.State != LoadSpanState.Dirty)
			{
				sqlStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AuthorIdentifier);
			}
			if (loadSpan.InitiatingSupportRep.Load && loadSpan.InitiatingSupportRep.State != LoadSpanState.Dirty)
			{
				sqlStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.InitiatingSupportRepIdentifier);
			}			  
			return sqlStatement.ToString();
		}

		/// <summary>
		/// Holds the table name, column names and parameter metadata shared by every statement
		/// above, plus the resolvers that EntityQuery calls back into for WHERE, ORDER BY and join
		/// text.
		/// </summary>
		internal class DataDefinitionsBase
		{
			/// <summary>
			/// Every statement and every unaliased column reference in this provider uses this
			/// table name.
			/// </summary>
			public const string Table =							"PROBLEM_NOTIFY_QUEUE";
			public const string Identifier =					"ID";
			public const string DateCreated = 					"DT_CREATED";
			public const string Message =						"MESSAGE";
			public const string ProblemNumber =					"PROBLEM_NUMBER";
			/// <summary>
			/// The ProblemEvent property is stored in a column named TYPE.
			/// </summary>
			public const string ProblemEvent = 					"TYPE";
			public const string ProblemIdentifier =				"ID_PROBLEM";
			/// <summary>
			/// The Assignee reference is stored in ID_REP, and OldAssignee in ID_OLD_REP.
			/// </summary>
			public const string AssigneeIdentifier =			"ID_REP";
			public const string OldAssigneeIdentifier =			"ID_OLD_REP";
			public const string AuthorIdentifier =				"ID_AUTHOR";
			public const string InitiatingSupportRepIdentifier = "ID_INITIATING_REP";


			/// <summary>
			/// ColumnInfo pairs a column with its parameter type; AddParameter uses these when
			/// binding values.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Int);
			public static readonly ColumnInfo DateCreatedColumn = new ColumnInfo(DateCreated, ParameterType.DateTime);
			public static readonly ColumnInfo MessageColumn = new ColumnInfo(Message, ParameterType.String);
			/// <summary>
			/// PROBLEM_NUMBER is bound as a fixed-length char parameter of 10.
			/// </summary>
			public static readonly ColumnInfo ProblemNumberColumn = new ColumnInfo(ProblemNumber, ParameterType.Char, 10);
			public static readonly ColumnInfo ProblemEventColumn = new ColumnInfo(ProblemEvent, ParameterType.Int);
			public static readonly ColumnInfo ProblemIdentifierColumn = new ColumnInfo(ProblemIdentifier, ParameterType.Int);
			public static readonly ColumnInfo AssigneeIdentifierColumn = new ColumnInfo(AssigneeIdentifier, ParameterType.Int);
			public static readonly ColumnInfo OldAssigneeIdentifierColumn = new ColumnInfo(OldAssigneeIdentifier, ParameterType.Int);
			public static readonly ColumnInfo AuthorIdentifierColumn = new ColumnInfo(AuthorIdentifier, ParameterType.Int);
			public static readonly ColumnInfo InitiatingSupportRepIdentifierColumn = new ColumnInfo(InitiatingSupportRepIdentifier, ParameterType.Int);

			/// <summary>
			/// Turns a property expression into a table-qualified column. A plain property keeps
			/// any trailing text, so "Message DESC" becomes PROBLEM_NOTIFY_QUEUE.MESSAGE DESC. A
			/// path with a related-entity prefix is handed to that entity's provider with the alias
			/// AddJoinsForPropertyName gives the join, for example PROBLEMS__ID_PROBLEM, so the two
			/// methods must build aliases the same way.
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// With no alias given, columns are qualified with the table name itself.
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}

				StringBuilder combinedValueContainingName = new StringBuilder(tableAlias);
				combinedValueContainingName.Append(".");

				//Resolve any derived properties
				if (valueContainingPropertyName.StartsWith("Problem."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Problem.", string.Empty);
					return ProblemProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "PROBLEMS", ProblemIdentifier));
				}
				if (valueContainingPropertyName.StartsWith("Assignee."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Assignee.", string.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "REPS", AssigneeIdentifier));
				}
				if (valueContainingPropertyName.StartsWith("OldAssignee."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("OldAssignee.", string.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "REPS", OldAssigneeIdentifier));
				}
				if (valueContainingPropertyName.StartsWith("Author."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Author.", string.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "REPS", AuthorIdentifier));
				}
				if (valueContainingPropertyName.StartsWith("InitiatingSupportRep."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("InitiatingSupportRep.", string.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "REPS", InitiatingSupportRepIdentifier));
				}			

				//Resolve properties of this entity				
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", combinedValueContainingName + Identifier);
				}
				if (valueContainingPropertyName.Equals("DateCreated") || valueContainingPropertyName.StartsWith("DateCreated "))
				{
					return valueContainingPropertyName.Replace("DateCreated", combinedValueContainingName + DateCreated);
				}
				if (valueContainingPropertyName.Equals("Message") || valueContainingPropertyName.StartsWith("Message "))
				{
					return valueContainingPropertyName.Replace("Message", combinedValueContainingName + Message);
				}
				if (valueContainingPropertyName.Equals("ProblemNumber") || valueContainingPropertyName.StartsWith("ProblemNumber "))
				{
					return valueContainingPropertyName.Replace("ProblemNumber", combinedValueContainingName + ProblemNumber);
				}
				if (valueContainingPropertyName.Equals("ProblemEvent") || valueContainingPropertyName.StartsWith("ProblemEvent "))
				{
					return valueContainingPropertyName.Replace("ProblemEvent", combinedValueContainingName + ProblemEvent);
				}											
				
				// Any other name, including a related-entity name without a dotted sub-property,
				// is rejected.
				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}

			/// <summary>
			/// Adds the join needed to reach each related-entity prefix and then recurses into that
			/// entity's provider with the new alias for deeper paths. With an empty alias and
			/// innerJoin false, an Assignee path adds LEFT OUTER JOIN REPS AS REPS__ID_REP ON
			/// PROBLEM_NOTIFY_QUEUE.ID_REP = REPS__ID_REP.ID. Names without a prefix add no join
			/// and, unlike ResolvePropertyName, do not throw.
			/// </summary>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				string joinTableAlias;
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}

				//Resolve joins for any derived properties
				if (valueContainingPropertyName.StartsWith("Problem."))
				{
					// The alias is built from the foreign-key column, so Assignee, OldAssignee,
					// Author and InitiatingSupportRep can each join REPS without their aliases
					// clashing.
					joinTableAlias = string.Format("{0}__{1}", "PROBLEMS", ProblemIdentifier);
					// TrueForAll is true on an empty list, so the first join is always added;
					// later paths through the same alias find it already present and do not add it
					// twice.
					if (joins.TrueForAll(delegate(string value) { return !(value.Contains(joinTableAlias)); }))
					{				
						// The join condition uses this class's Identifier constant, ID, as the key
						// column of the joined table.
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", 
							(innerJoin ? "INNER" : "LEFT OUTER"), 
							"PROBLEMS", 
							joinTableAlias, tableAlias, 
							ProblemIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("Problem.", string.Empty);
					// The nested call receives the path with the prefix removed and the join
					// alias, so it can add joins further out from the joined table.
					ProblemProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				if (valueContainingPropertyName.StartsWith("Assignee."))
				{
					// The four representative joins differ only in the foreign-key column used for
					// the ON clause and the alias.
					joinTableAlias = string.Format("{0}__{1}", "REPS", AssigneeIdentifier);
					if (joins.TrueForAll(delegate(string value) { return !(value.Contains(joinTableAlias)); }))
					{				
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", 
							(innerJoin ? "INNER" : "LEFT OUTER"), 
							"REPS", 
							joinTableAlias, tableAlias, 
							AssigneeIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("Assignee.", string.Empty);
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				if (valueContainingPropertyName.StartsWith("OldAssignee."))
				{
					joinTableAlias = string.Format("{0}__{1}", "REPS", OldAssigneeIdentifier);
					if (joins.TrueForAll(delegate(string value) { return !(value.Contains(joinTableAlias)); }))
					{				
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", 
							(innerJoin ? "INNER" : "LEFT OUTER"), 
							"REPS", 
							joinTableAlias, tableAlias, 
							OldAssigneeIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("OldAssignee.", string.Empty);
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				if (valueContainingPropertyName.StartsWith("Author."))
				{
					joinTableAlias = string.Format("{0}__{1}", "REPS", AuthorIdentifier);
					if (joins.TrueForAll(delegate(string value) { return !(value.Contains(joinTableAlias)); }))
					{				
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", 
							(innerJoin ? "INNER" : "LEFT OUTER"), 
							"REPS", 
							joinTableAlias, tableAlias, 
							AuthorIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("Author.", string.Empty);
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				if (valueContainingPropertyName.StartsWith("InitiatingSupportRep."))
				{
					joinTableAlias = string.Format("{0}__{1}", "REPS", InitiatingSupportRepIdentifier);
					if (joins.TrueForAll(delegate(string value) { return !(value.Contains(joinTableAlias)); }))
					{				
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", 
							(innerJoin ? "INNER" : "LEFT OUTER"), 
							"REPS", 
							joinTableAlias, tableAlias, 
							InitiatingSupportRepIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("InitiatingSupportRep.", string.Empty);
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}			
			}
		}
	}
}
