/*
 * Reads and writes rows of the CHANGE_CORRESPONDENCE_HISTORY table for ChangeCorrespondenceHistory
 * entities, using each entity's load span to decide which columns are read or written. Reads go
 * from Get, Fill or a query-based Load through GetReader, which builds SQL with GetSelectStatement
 * and GetColumnsToSelect, and then LoadFromReader copies the row's values onto the entity. Insert
 * and Update build parameterized SQL from the load-span fields marked Dirty and run it through
 * DataAccessService. DataAccessService holds a parameter collection shared across calls, so
 * parameters must be added before the command runs and are cleared in finally blocks afterwards.
 * Every public path retries once when SQL Server reports error 1205, a deadlock.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Fenvolia.Data;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// Base class for the <see cref="Fenvolia.cSupport.Entities.ChangeCorrespondenceHistory"/> data provider.
	/// </summary>
	internal abstract class ChangeCorrespondenceHistoryProviderBase : ProviderBase
	{

		#region Get Methods

		/// <summary>
		/// Gets a <see cref="Fenvolia.cSupport.Entities.ChangeCorrespondenceHistory"/>".
		/// </summary>
		/// <param name="identifier">The identifier.</param>
		/// <param name="loadSpan">The load span that defines what properties are populated.</param>
		/// <returns>A <see cref="Fenvolia.cSupport.Entities.ChangeCorrespondenceHistory"/>.</returns>
		internal virtual Fenvolia.cSupport.Entities.ChangeCorrespondenceHistory Get(int identifier, Fenvolia.cSupport.Entities.LoadSpans.ChangeCorrespondenceHistoryLoadSpan loadSpan)
		{
			// Both checks run before any entity is built, so a bad identifier or load span fails
			// before any SQL is built or run.
			this.ValidateIdentifier(identifier);
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			// The new entity carries only the identifier and load span; Load fills the remaining
			// properties in place by matching the ID column.
			Fenvolia.cSupport.Entities.ChangeCorrespondenceHistory changeCorrespondenceHistory = new Fenvolia.cSupport.Entities.ChangeCorrespondenceHistory(identifier, loadSpan);

			// Throws EntryNotFoundException when no row has this identifier, rather than returning
			// null.
			return this.Load(changeCorrespondenceHistory);
		}

		/// <summary>
		/// Populates a <see cref="Fenvolia.cSupport.Entities.Generated.ChangeCorrespondenceHistoryBase"/>.
		/// </summary>
		/// <param name="changeCorrespondenceHistory">The change correspondence history.</param>
		internal virtual void Fill(Fenvolia.cSupport.Entities.Generated.ChangeCorrespondenceHistoryBase changeCorrespondenceHistory)
		{
			// The returned entity is discarded because Load fills the same instance in place. Load
			// casts it to ChangeCorrespondenceHistory, so an argument of any other runtime type
			// fails with an InvalidCastException.
			this.Load(changeCorrespondenceHistory);
		}

		#endregion

		#region Insert Methods

		/// <summary>
		/// Persists a newly created ChangeCorrespondenceHistory instance.
		/// <para>The ChangeCorrespondenceHistory identifier field is populated with the value obtained from the data source.</para>
		/// </summary>
		/// <param name="changeCorrespondenceHistory">The change correspondence history.</param>
		internal virtual void Insert(Fenvolia.cSupport.Entities.ChangeCorrespondenceHistory changeCorrespondenceHistory)
		{
			// True allows exactly one retry after a deadlock; the retry itself passes false, so a
			// second deadlock is rethrown.
			this.Insert(changeCorrespondenceHistory, true);
		}

		private void Insert(Fenvolia.cSupport.Entities.ChangeCorrespondenceHistory changeCorrespondenceHistory, bool reTryOnSqlException)
		{
			ValidateEntity(changeCorrespondenceHistory, "changeCorrespondenceHistory", false);
			ValidateLoadSpan(changeCorrespondenceHistory.LoadSpan, "changeCorrespondenceHistory.LoadSpan");

			// Stays 0 unless the output parameter is read after a successful execute.
			int identifier = 0;
			try
			{
				StringBuilder sql = new StringBuilder("INSERT INTO CHANGE_CORRESPONDENCE_HISTORY");

				// IsDirty picks between an explicit column list and DEFAULT VALUES. With
				// CreatedDate and Entry dirty the text becomes "INSERT INTO
				// CHANGE_CORRESPONDENCE_HISTORY ([DT_CREATED],[ENTRY]) VALUES
				// (@CreatedDate,@Entry)".
				if (changeCorrespondenceHistory.LoadSpan.IsDirty)
				{
					sql.Append(" (");
					StringBuilder sqlValuesClause = new StringBuilder(" VALUES (");

					if (changeCorrespondenceHistory.LoadSpan.CreatedDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						// DateTime.MinValue stands for "no date" and is written as NULL. This
						// matches LoadFromReader, which falls back to DateTime.MinValue when it
						// reads the column.
						if (changeCorrespondenceHistory.CreatedDate == DateTime.MinValue)
							DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, changeCorrespondenceHistory.CreatedDate);

						sql.AppendFormat("[{0}],", "DT_CREATED");
						sqlValuesClause.Append("@CreatedDate,");
					}

					if (changeCorrespondenceHistory.LoadSpan.Entry.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						// A null string is sent as DBNull so the parameter still has a value to
						// bind.
						if (changeCorrespondenceHistory.Entry == null)
							DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, changeCorrespondenceHistory.Entry);

						sql.AppendFormat("[{0}],", "ENTRY");
						sqlValuesClause.Append("@Entry,");
					}

					if (changeCorrespondenceHistory.LoadSpan.ChangeNumber.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						if (changeCorrespondenceHistory.ChangeNumber == null)
							DataAccessService.AddParameter("@ChangeNumber", DataDefinitionsBase.ChangeNumberColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@ChangeNumber", DataDefinitionsBase.ChangeNumberColumn, changeCorrespondenceHistory.ChangeNumber);

						sql.AppendFormat("[{0}],", "CHANGE_NUMBER");
						sqlValuesClause.Append("@ChangeNumber,");
					}

					if (changeCorrespondenceHistory.LoadSpan.Owner.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						// An owner that is null or not yet persisted (IsNew) has no usable
						// identifier, so ID_OWNER is stored as NULL.
						if (changeCorrespondenceHistory.Owner == null || changeCorrespondenceHistory.Owner.IsNew)
							DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, changeCorrespondenceHistory.Owner.Identifier);

						sql.AppendFormat("[{0}],", "ID_OWNER");
						sqlValuesClause.Append("@OwnerIdentifier,");
					}

					// Each column and placeholder was appended with a trailing comma, so the final
					// comma is removed from both lists before they are closed with ")".
					sql.Remove(sql.Length - 1, 1);
					sqlValuesClause.Remove(sqlValuesClause.Length - 1, 1);
					sqlValuesClause.Append(")");
					sql.Append(")");
					sql.Append(sqlValuesClause.ToString());
				}
				else
				{
					// INSERT using default values
					sql.Append(" DEFAULT VALUES");
				}

				// The output parameter and the SET statement go into the same batch as the INSERT.
				// SCOPE_IDENTITY() then returns the identity generated by this statement's scope.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				sql.Append(" SET @identifier = SCOPE_IDENTITY()");

				DataAccessService.Execute(CommandType.Text, sql.ToString());
				// Reads the new identity from the output parameter into the local variable.
				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException sqlException)
			{
				// Only deadlock error 1205 is retried, and only when this is the first attempt.
				// Every other SqlException propagates unchanged.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					// Parameters from the failed attempt are cleared first, because the retry adds
					// the same names again.
					DataAccessService.ClearParameters();
					this.Insert(changeCorrespondenceHistory, false);
					// The retry has already set the identifier on success, so this call returns
					// here and skips SetIdentifier. The finally block still clears parameters.
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Runs on success, on rethrow and after the retry, so the shared parameter
				// collection never carries values into the next command.
				DataAccessService.ClearParameters();
			}
			// Only reached when the execute in this call succeeded; the entity then receives its
			// database-generated identifier.
			changeCorrespondenceHistory.SetIdentifier(identifier);
		}

		#endregion

		#region Update Methods

		/// <summary>	
		/// Persists the values of an existing ChangeCorrespondenceHistory instance.
		/// </summary>
		/// <param name="changeCorrespondenceHistory">The change correspondence history.</param>
		internal virtual void Update(Fenvolia.cSupport.Entities.ChangeCorrespondenceHistory changeCorrespondenceHistory)
		{
			// One deadlock retry is allowed, as in Insert.
			this.Update(changeCorrespondenceHistory, true);
		}

		private void Update(Fenvolia.cSupport.Entities.ChangeCorrespondenceHistory changeCorrespondenceHistory, bool reTryOnSqlException)
		{
			ValidateEntity(changeCorrespondenceHistory, "changeCorrespondenceHistory");
			ValidateLoadSpan(changeCorrespondenceHistory.LoadSpan, "changeCorrespondenceHistory.LoadSpan");

			// Returns when IsBaseDirty is false, without adding parameters or contacting the
			// database.
			if (!changeCorrespondenceHistory.LoadSpan.IsBaseDirty)
				return;

			// Each dirty column appends "[COLUMN] = @Param," and the trailing comma is trimmed
			// before the WHERE clause. For example, "UPDATE CHANGE_CORRESPONDENCE_HISTORY SET
			// [ENTRY] = @Entry WHERE ID = @identifier".
			StringBuilder sql = new StringBuilder("UPDATE CHANGE_CORRESPONDENCE_HISTORY SET ");

			try
			{
				if (changeCorrespondenceHistory.LoadSpan.CreatedDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					// As in Insert, DateTime.MinValue is written as NULL.
					if (changeCorrespondenceHistory.CreatedDate == DateTime.MinValue)
						DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
					else
						DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, changeCorrespondenceHistory.CreatedDate);

					sql.AppendFormat("[{0}]{1}", "DT_CREATED", " = @CreatedDate,");
				}

				if (changeCorrespondenceHistory.LoadSpan.Entry.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					// Entry is passed as it stands here, without the null-to-DBNull mapping that
					// Insert uses.
					DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, changeCorrespondenceHistory.Entry);

					sql.AppendFormat("[{0}]{1}", "ENTRY", " = @Entry,");
				}

				if (changeCorrespondenceHistory.LoadSpan.ChangeNumber.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ChangeNumber", DataDefinitionsBase.ChangeNumberColumn, changeCorrespondenceHistory.ChangeNumber);

					sql.AppendFormat("[{0}]{1}", "CHANGE_NUMBER", " = @ChangeNumber,");
				}

				if (changeCorrespondenceHistory.LoadSpan.Owner.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					// A missing or unsaved owner clears ID_OWNER to NULL.
					if (changeCorrespondenceHistory.Owner == null || changeCorrespondenceHistory.Owner.IsNew)
						DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
					else
						DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, changeCorrespondenceHistory.Owner.Identifier);

					sql.AppendFormat("[{0}]{1}", "ID_OWNER", " = @OwnerIdentifier,");
				}

				sql.Remove(sql.Length - 1, 1);
				sql.Append(" WHERE ID = @identifier");

				// The row is matched on the entity's existing identifier, and that identifier is
				// never changed by the update.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, changeCorrespondenceHistory.Identifier);
				DataAccessService.Execute(CommandType.Text, sql.ToString());
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					// After logging, the retry runs with retries disabled. Control then falls
					// through to the finally block, which clears parameters again.
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					DataAccessService.ClearParameters();
					this.Update(changeCorrespondenceHistory, false);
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

		#region Get Methods

		#region Load Methods

		/// <summary>
		/// Loads a <see cref="Fenvolia.cSupport.Entities.ChangeCorrespondenceHistory" />.		
		/// </summary>
		/// <param name="changeCorrespondenceHistory">The change correspondence history.</param>
		/// <returns>A populated object.</returns>
		/// <exception cref="Fenvolia.Exceptions.EntryNotFoundException"/>
		/// <exception cref="Fenvolia.Data.Access.DataAccessException"/>
		protected Fenvolia.cSupport.Entities.ChangeCorrespondenceHistory Load(Fenvolia.cSupport.Entities.Generated.ChangeCorrespondenceHistoryBase changeCorrespondenceHistory)
		{
			// Loads one row by identifier and fills the passed entity in place.
			ValidateEntity(changeCorrespondenceHistory, "changeCorrespondenceHistory");

			EntityQuery query = new EntityQuery();
			// Produces the condition "CHANGE_CORRESPONDENCE_HISTORY.ID = @identifier", which
			// EntityQuery resolves into the WHERE clause.
			query.CustomWhereCondition = String.Format("{0}.{1} = @identifier", "CHANGE_CORRESPONDENCE_HISTORY", "ID");

			try
			{
				// The parameter is added inside the try, so the finally block removes it even when
				// loading throws.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, changeCorrespondenceHistory.Identifier);

				// A deadlock retry inside this call reuses @identifier, which is still in the
				// collection because clearing only happens in this method's finally block.
				return this.Load(changeCorrespondenceHistory, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Loads a <see cref="Fenvolia.cSupport.Entities.ChangeCorrespondenceHistory" />.		
		/// </summary>
		/// <param name="changeCorrespondenceHistory">The change correspondence history.</param>
		/// <param name="entityQuery">The entity query.</param>
		/// <returns>A <see cref="Fenvolia.cSupport.Entities.ChangeCorrespondenceHistory" />.</returns>
		protected Fenvolia.cSupport.Entities.ChangeCorrespondenceHistory Load(Fenvolia.cSupport.Entities.Generated.ChangeCorrespondenceHistoryBase changeCorrespondenceHistory, EntityQuery entityQuery)
		{
			// Enables one deadlock retry.
			return this.Load(changeCorrespondenceHistory, entityQuery, true);
		}

		private Fenvolia.cSupport.Entities.ChangeCorrespondenceHistory Load(Fenvolia.cSupport.Entities.Generated.ChangeCorrespondenceHistoryBase changeCorrespondenceHistory, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(changeCorrespondenceHistory, "changeCorrespondenceHistory");

			IDataReader reader = null;

			try
			{
				// The two-argument GetReader always uses a 30-second timeout, not
				// entityQuery.SqlTimeout.
				reader = this.GetReader(changeCorrespondenceHistory.LoadSpan, entityQuery);

				// Only the first row is used; further rows are ignored.
				if (reader != null && reader.Read())
				{
					// The cast requires the runtime type to be ChangeCorrespondenceHistory.
					// LoadFromReader fills and returns the same instance.
					return this.LoadFromReader((Fenvolia.cSupport.Entities.ChangeCorrespondenceHistory)changeCorrespondenceHistory, reader);
				}
				else
				{
					// A missing row is an error here, unlike the load-span overload, which returns
					// null. The identifier is attached to the exception for diagnostics.
					var ex = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					ex.AdditionalInformation.Add("Identifier", changeCorrespondenceHistory.Identifier.ToString());

					throw ex;
				}
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					// The first reader is closed before the retry opens another one.
					if (reader != null)
						reader.Close();

					return this.Load(changeCorrespondenceHistory, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Closes the reader on every exit path, including thrown EntryNotFoundException.
				if (reader != null)
					reader.Close();
			}
		}

		/// <summary>
		/// Loads the first <see cref="Fenvolia.cSupport.Entities.ChangeCorrespondenceHistory" /> matching the entity query.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <param name="entityQuery">The entity query.</param>
		/// <returns>A <see cref="Fenvolia.cSupport.Entities.ChangeCorrespondenceHistory" />, or null if none was found.</returns>
		protected Fenvolia.cSupport.Entities.ChangeCorrespondenceHistory Load(Fenvolia.cSupport.Entities.LoadSpans.ChangeCorrespondenceHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Returns the first matching row as a new entity, or null when nothing matches.
			return this.Load(loadSpan, entityQuery, true);
		}

		private Fenvolia.cSupport.Entities.ChangeCorrespondenceHistory Load(Fenvolia.cSupport.Entities.LoadSpans.ChangeCorrespondenceHistoryLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			try
			{
				reader = this.GetReader(loadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					// The entity's identifier comes from the ID column, falling back to 0.
					// GetColumnsToSelect always includes ID, so the column is present.
					return this.LoadFromReader(new Fenvolia.cSupport.Entities.ChangeCorrespondenceHistory(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan), reader);
				}

				// A missing row is not an error in this overload.
				return null;
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					if (reader != null)
						reader.Close();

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
					reader.Close();
			}
		}

		#endregion

		#region LoadFromSql

		/// <summary>
		/// Loads a collection of <see cref="Fenvolia.cSupport.Entities.ChangeCorrespondenceHistory"/> objects from the database
		/// matching the supplied entity query.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <param name="entityQuery">The entity query.</param>
		/// <returns>A collection of <see cref="Fenvolia.cSupport.Entities.ChangeCorrespondenceHistory"/> objects.</returns>
		protected virtual Fenvolia.cSupport.Entities.Collections.ChangeCorrespondenceHistoryCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.ChangeCorrespondenceHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// A null query means no filter, and the timeout then defaults to 30 seconds.
			if (entityQuery != null)
				return this.LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			else
				return this.LoadCollection(loadSpan, entityQuery, 30);
		}


		/// <summary>
		/// Loads a collection of <see cref="Fenvolia.cSupport.Entities.ChangeCorrespondenceHistory"/> objects from the database
		/// matching the supplied entity query.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <param name="entityQuery">The entity query.</param>
		/// <param name="commandTimeout">The command timeout.</param>
		/// <returns>A collection of <see cref="Fenvolia.cSupport.Entities.ChangeCorrespondenceHistory"/> objects.</returns>
		protected virtual Fenvolia.cSupport.Entities.Collections.ChangeCorrespondenceHistoryCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.ChangeCorrespondenceHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return this.LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		private Fenvolia.cSupport.Entities.Collections.ChangeCorrespondenceHistoryCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.ChangeCorrespondenceHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			// The collection is created up front, so an empty result returns an empty collection
			// rather than null.
			Fenvolia.cSupport.Entities.Collections.ChangeCorrespondenceHistoryCollection changeCorrespondenceHistoryCollection = new Fenvolia.cSupport.Entities.Collections.ChangeCorrespondenceHistoryCollection();

			try
			{
				reader = this.GetReader(loadSpan, entityQuery, commandTimeout);

				// The first Read is done here so that IsLoading is only toggled when at least one
				// row exists. The do-while loop then consumes that row before reading the next.
				if ((reader != null) && reader.Read())
				{
					// IsLoading stays true while rows are added and is reset after the last one.
					changeCorrespondenceHistoryCollection.IsLoading = true;

					Fenvolia.cSupport.Entities.ChangeCorrespondenceHistory item = null;
					do
					{
						// Every row gets a fresh entity built from its ID and the shared load
						// span.
						item = new Fenvolia.cSupport.Entities.ChangeCorrespondenceHistory(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
						changeCorrespondenceHistoryCollection.Add(this.LoadFromReader(item, reader));
					} while (reader.Read());

					changeCorrespondenceHistoryCollection.IsLoading = false;
				}

				return changeCorrespondenceHistoryCollection;
			}
			catch (SqlException sqlException)
			{
				// The same single deadlock retry as the other reads. The new reader starts from
				// the first row, so the collection returned comes entirely from the retried query.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					if (reader != null)
						reader.Close();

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
					reader.Close();
			}
		}

		#endregion

		#region GetCollection Related Methods

		/// <summary>
		/// Counts matching rows with the same join and WHERE rules as the select, defaulting to a
		/// 30-second timeout when no query is given.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			if (entityQuery != null)
				return this.GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			else
				return this.GetCollectionCount(entityQuery, 30);
		}

		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return this.GetCollectionCount(entityQuery, commandTimeout, true);
		}

		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder sql = new StringBuilder();
			// Produces "SELECT COUNT(CHANGE_CORRESPONDENCE_HISTORY.ID) FROM
			// CHANGE_CORRESPONDENCE_HISTORY", with joins and the WHERE clause appended when a
			// query is given.
			sql.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (entityQuery != null)
			{
				// Joins come before the WHERE clause so that conditions on Owner.* properties can
				// refer to the joined alias.
				sql.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				sql.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			try
			{
				// The scalar result is cast directly to int, so the command must return exactly
				// the COUNT value.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, sql.ToString(), commandTimeout);
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					// No reader is open here, so the retry only needs to run the statement again.
					return this.GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}

		#endregion

		#region Reader Methods

		protected IDataReader GetReader(Fenvolia.cSupport.Entities.LoadSpans.ChangeCorrespondenceHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// The timeout is fixed at 30 seconds regardless of the query.
			return this.GetReader(loadSpan, entityQuery, 30);
		}

		protected IDataReader GetReader(Fenvolia.cSupport.Entities.LoadSpans.ChangeCorrespondenceHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			string sql = this.GetSelectStatement(loadSpan, entityQuery);

			// The reader is returned open, and callers close it in their finally blocks.
			DataAccessService.Execute(CommandType.Text, sql, out reader, commandTimeout);

			return reader;
		}

		#endregion

		#region LoadFromReader

		/// <summary>
		/// Loads a <see cref="Fenvolia.cSupport.Entities.ChangeCorrespondenceHistory"/> with values from an <see cref="IDataReader"/>.
		/// </summary>
		/// <param name="changeCorrespondenceHistory">The change correspondence history.</param>
		/// <param name="reader">The data reader.</param>
		/// <returns>A <see cref="Fenvolia.cSupport.Entities.ChangeCorrespondenceHistory"/>.</returns>
		protected Fenvolia.cSupport.Entities.ChangeCorrespondenceHistory LoadFromReader(Fenvolia.cSupport.Entities.ChangeCorrespondenceHistory changeCorrespondenceHistory, IDataReader reader)
		{
			// Assigns values onto the passed instance and returns that same instance.
			ValidateEntity(changeCorrespondenceHistory, "changeCorrespondenceHistory");

			// When LoadProperties is false, the entity is returned unchanged and the reader is not
			// touched.
			if (changeCorrespondenceHistory.LoadSpan.LoadProperties)
			{
				// SetLoadingStatus(true) and SetLoadingStatus(false) bracket the property
				// assignments below.
				changeCorrespondenceHistory.SetLoadingStatus(true);

				// Fields marked Dirty are skipped so that unsaved changes are not overwritten.
				// This is the same condition GetColumnsToSelect uses, so every column read here
				// was also selected.
				if (changeCorrespondenceHistory.LoadSpan.CreatedDate.Load && changeCorrespondenceHistory.LoadSpan.CreatedDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					changeCorrespondenceHistory.CreatedDate = DataAccessHelper.GetValueFromReader(reader, "DT_CREATED", DateTime.MinValue);

				if (changeCorrespondenceHistory.LoadSpan.Entry.Load && changeCorrespondenceHistory.LoadSpan.Entry.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					changeCorrespondenceHistory.Entry = DataAccessHelper.GetValueFromReader(reader, "ENTRY", string.Empty);

				if (changeCorrespondenceHistory.LoadSpan.ChangeNumber.Load && changeCorrespondenceHistory.LoadSpan.ChangeNumber.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					changeCorrespondenceHistory.ChangeNumber = DataAccessHelper.GetValueFromReader(reader, "CHANGE_NUMBER", string.Empty);

				int ownerIdentifier = 0;
				if (changeCorrespondenceHistory.LoadSpan.Owner.Load && changeCorrespondenceHistory.LoadSpan.Owner.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					// 0 is the fallback passed to GetValueFromReader.
					ownerIdentifier = DataAccessHelper.GetValueFromReader(reader, "ID_OWNER", 0);
					if (ownerIdentifier > 0)
					{
						// The Owner object is only replaced when the identifier changed. For
						// example, if the row holds 7 and Owner.Identifier is already 7, the
						// existing object is kept.
						if (ownerIdentifier != changeCorrespondenceHistory.Owner.Identifier)
							changeCorrespondenceHistory.Owner = new Fenvolia.cSupport.Entities.SupportRepresentative(ownerIdentifier);
					}
					else
					{
						// Zero or a negative value means no owner, and a parameterless
						// SupportRepresentative is assigned in place of null.
						changeCorrespondenceHistory.Owner = new Fenvolia.cSupport.Entities.SupportRepresentative();
					}
				}

				changeCorrespondenceHistory.SetLoadingStatus(false);

			}

			return changeCorrespondenceHistory;
		}

		#endregion

		#region Select Statement
		/// <summary>
		/// Gets the select statement.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <param name="entityQuery">The entity query.</param>
		/// <returns>The select statment.</returns>
		protected string GetSelectStatement(Fenvolia.cSupport.Entities.LoadSpans.ChangeCorrespondenceHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder sql = new StringBuilder("SELECT ");
			// The column list is kept in a variable because paging repeats it in the outer query.
			string columnsToSelect = this.GetColumnsToSelect(loadSpan);
			sql.Append(columnsToSelect);

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// Paging adds a row number ordered by the sort expression, or by
				// CHANGE_CORRESPONDENCE_HISTORY.ID when no sort expression is given.
				sql.Append(", ROW_NUMBER() OVER(ORDER BY ");

				if (String.IsNullOrEmpty(entityQuery.SortExpression))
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
				sql.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				sql.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			// ORDER BY is only placed on the inner query when paging is off; with paging, the
			// order comes from ROW_NUMBER and the final ORDER BY RowNum.
			if (entityQuery != null && !String.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				sql.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// The derived table is aliased with the table name, so the column list qualified
				// as CHANGE_CORRESPONDENCE_HISTORY.col still resolves in the outer query.
				sql.Insert(0, String.Format("SELECT {0} FROM (", columnsToSelect));
				// StartRowIndex is zero-based while ROW_NUMBER starts at 1. For example,
				// StartRowIndex 20 with MaximumRows 10 gives "RowNum BETWEEN 21 AND 30".
				sql.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return sql.ToString();
		}

		/// <summary>
		/// Gets the columns to select.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <returns>The columns to select.</returns>
		protected string GetColumnsToSelect(Fenvolia.cSupport.Entities.LoadSpans.ChangeCorrespondenceHistoryLoadSpan loadSpan)
		{
			StringBuilder sql = new StringBuilder();

			// ID is always selected first, because the load methods build each entity from it.
			sql.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			// Produces entries such as ", CHANGE_CORRESPONDENCE_HISTORY.[DT_CREATED]". Columns
			// that are not requested, or whose values are Dirty, are left out.
			if (loadSpan.CreatedDate.Load && loadSpan.CreatedDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				sql.AppendFormat(", {0}.[{1}]", "CHANGE_CORRESPONDENCE_HISTORY", "DT_CREATED");

			if (loadSpan.Entry.Load && loadSpan.Entry.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				sql.AppendFormat(", {0}.[{1}]", "CHANGE_CORRESPONDENCE_HISTORY", "ENTRY");

			if (loadSpan.ChangeNumber.Load && loadSpan.ChangeNumber.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				sql.AppendFormat(", {0}.[{1}]", "CHANGE_CORRESPONDENCE_HISTORY", "CHANGE_NUMBER");

			if (loadSpan.Owner.Load && loadSpan.Owner.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				sql.AppendFormat(", {0}.[{1}]", "CHANGE_CORRESPONDENCE_HISTORY", "ID_OWNER");

			return sql.ToString();
		}
		#endregion

		#endregion

		#region DataDefinitions

		/// <summary>
		/// Holds the table and column names and parameter metadata for this table, and maps entity
		/// property paths to SQL for EntityQuery.
		/// </summary>
		internal class DataDefinitionsBase
		{
			#region Data Columns

			// The Data Columns are prebuilt ColumnInfo objects that can be used in Parameters.
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Int32);
			/// <summary>
			/// The static fields can use the constants declared below because const values are
			/// fixed at compile time and do not depend on initialization order.
			/// </summary>
			public static readonly ColumnInfo CreatedDateColumn = new ColumnInfo(CreatedDate, ParameterType.DateTime, 8);
			public static readonly ColumnInfo EntryColumn = new ColumnInfo(Entry, ParameterType.Text);
			public static readonly ColumnInfo ChangeNumberColumn = new ColumnInfo(ChangeNumber, ParameterType.String, 50);
			public static readonly ColumnInfo OwnerIdentifierColumn = new ColumnInfo(OwnerIdentifier, ParameterType.Int32);

			#endregion

			#region Table and Columns Information
			// If columns or tables are added to the database you may have to modify these definitions.

			/// <summary>The table name this class maps to.</summary>
			public const string Table = "CHANGE_CORRESPONDENCE_HISTORY";
			/// <summary>
			/// These constants must match the literal column names used in the SQL strings and
			/// reader calls above.
			/// </summary>
			public const string Identifier = "ID";
			public const string CreatedDate = "DT_CREATED";
			public const string Entry = "ENTRY";
			public const string ChangeNumber = "CHANGE_NUMBER";
			public const string OwnerIdentifier = "ID_OWNER";

			#endregion

			/// <summary>
			/// Rewrites a property name, optionally followed by a space and more text, into a
			/// qualified column. With a null alias, "CreatedDate DESC" becomes
			/// "CHANGE_CORRESPONDENCE_HISTORY.DT_CREATED DESC".
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// A null or empty alias falls back to the table name.
				if (String.IsNullOrEmpty(tableAlias))
					tableAlias = DataDefinitionsBase.Table;

				string aliasDotDelimter = tableAlias + ".";

				// Owner.XYZ -> defer to SupportRepresentative
				if (valueContainingPropertyName.StartsWith("Owner."))
				{
					// Replace removes every occurrence of "Owner.", not only the leading one.
					valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", string.Empty);
					// The rest of the path is resolved by SupportRepresentative under the alias
					// "REPS__ID_OWNER". That is the same alias AddJoinsForPropertyName gives the
					// joined table.
					return Fenvolia.cSupport.Providers.Generated.SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", "REPS", OwnerIdentifier));
				}
				// Matching requires the exact name or the name followed by a space, so "EntryX"
				// does not match Entry. Names with no match, including "OwnerIdentifier", reach
				// the NotSupportedException.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
					return valueContainingPropertyName.Replace("Identifier", aliasDotDelimter + DataDefinitionsBase.Identifier);
				if (valueContainingPropertyName.Equals("CreatedDate") || valueContainingPropertyName.StartsWith("CreatedDate "))
					return valueContainingPropertyName.Replace("CreatedDate", aliasDotDelimter + DataDefinitionsBase.CreatedDate);
				if (valueContainingPropertyName.Equals("Entry") || valueContainingPropertyName.StartsWith("Entry "))
					return valueContainingPropertyName.Replace("Entry", aliasDotDelimter + DataDefinitionsBase.Entry);
				if (valueContainingPropertyName.Equals("ChangeNumber") || valueContainingPropertyName.StartsWith("ChangeNumber "))
					return valueContainingPropertyName.Replace("ChangeNumber", aliasDotDelimter + DataDefinitionsBase.ChangeNumber);

				// Names that match no supported property are rejected with NotSupportedException.
				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}

			/// <summary>
			/// Only Owner.* paths add joins; any other property name leaves the list unchanged.
			/// </summary>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, System.Collections.Generic.List<string> joins, bool innerJoin, string tableAlias)
			{
				string joinTableAlias = null;

				if (String.IsNullOrEmpty(tableAlias))
					tableAlias = DataDefinitionsBase.Table;

				// Owner.XYZ -> defer to SupportRepresentative
				if (valueContainingPropertyName.StartsWith("Owner."))
				{
					// This alias must match the one ResolvePropertyName uses, otherwise resolved
					// columns would refer to a table that was never joined.
					joinTableAlias = String.Format("{0}__{1}", "REPS", OwnerIdentifier);
					// The join is added only when no existing entry contains the alias, so several
					// Owner.* properties share one join. It reads, for example, " LEFT OUTER JOIN
					// REPS AS REPS__ID_OWNER ON CHANGE_CORRESPONDENCE_HISTORY.ID_OWNER =
					// REPS__ID_OWNER.ID".
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
						joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", (innerJoin ? "INNER" : "LEFT OUTER"), "REPS", joinTableAlias, tableAlias, OwnerIdentifier, Identifier));

					valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", string.Empty);
					// Deeper paths are passed on with the joined alias, so SupportRepresentative
					// can add its own joins relative to REPS__ID_OWNER.
					Fenvolia.cSupport.Providers.Generated.SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
			}
		}
		#endregion
	}
}
