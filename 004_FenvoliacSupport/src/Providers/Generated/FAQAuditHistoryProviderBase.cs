/*
 * Reads and writes FAQ audit history entities against the FAQ_AUDIT_HISTORY table by building SQL
 * text at run time and running it through the shared DataAccessService. A load span decides which
 * columns each statement touches: reads select only columns that are requested and not dirty, and
 * writes send only dirty columns. Parameters are added to DataAccessService before each Execute
 * and cleared in a finally block afterwards, so every statement assumes it starts with an empty
 * parameter list. Each database operation retries once when SQL Server reports error 1205
 * (deadlock victim), logging a warning first. The nested DataDefinitionsBase turns dotted property
 * names used in sorts and filters into column names and joins on the REPS and FAQS tables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// This class provides generated data access methods for the <c>FAQAuditHistory</c> entity.
	/// </summary>
	abstract internal class FAQAuditHistoryProviderBase : ProviderBase
	{
		#region Get Methods
		/// <summary>
		/// <para>Gets an instance of the <c>FAQAuditHistory</c> entity that has a <see cref="Fenvolia.cSupport.Entities.Generated.FAQAuditHistoryBase.Identifier">Identifier</see> value equal to the supplied <c>identifier</c> argument.</para>
		/// <para><remarks>This function will throw an exception if an entry could not be found with the supplied arguments.</remarks></para>
		/// </summary>
		internal virtual FAQAuditHistory Get(int identifier, FAQAuditHistoryLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			// The new entity carries only its identifier and the requested load span; Load then
			// fills it in place and throws EntryNotFoundException if no row has that ID.
			FAQAuditHistory fAQAuditHistory = new FAQAuditHistory(identifier, loadSpan);
			
			return Load(fAQAuditHistory);
		}
		#endregion

		#region Fill Methods
		/// <summary>
		/// <para>Fills empty loadable properties in the <paramref name="fAQAuditHistory"/> entity instance.</para>
		/// <para><remarks>This function will throw an exception if the entity instance is missing.</remarks></para>
		/// </summary>
		internal virtual void Fill(Fenvolia.cSupport.Entities.Generated.FAQAuditHistoryBase fAQAuditHistory)
		{
			// The same path as Get, but it reuses the caller's instance, so columns already marked
			// dirty in its load span are neither selected nor overwritten.
			Load(fAQAuditHistory);
		}
		#endregion

		#region Insert Methods
		/// <summary>
		/// <para>Translates the current entity to a parameterized INSERT statement and then executes this query.</para>
		/// </summary>
		/// <param name="fAQAuditHistory"><c>FAQAuditHistory</c> entity instance. </param>
		internal virtual void Insert(FAQAuditHistory fAQAuditHistory)
		{
			Insert(fAQAuditHistory, true);
		}
		/// <summary>
		/// <para>Translates the current entity to a parameterized INSERT statement and then executes this query.</para>
		/// </summary>
		/// <param name="fAQAuditHistory"><c>FAQAuditHistory</c> entity instance. </param>
		/// <param name="reTryOnSqlException">Determines if the insert command is to be re-attempted on a SQL deadlock/connection error occurrence.</param>
		private void Insert(FAQAuditHistory fAQAuditHistory, bool reTryOnSqlException)
		{
			// The statement below is built from the load span's dirty flags, so the span must be
			// present before any SQL text is assembled.
			ValidateEntity(fAQAuditHistory, "fAQAuditHistory", false);
			ValidateLoadSpan(fAQAuditHistory.LoadSpan, "fAQAuditHistory.LoadSpan");
			int identityValue = 0;

			try
			{
				// Column and value lists are built side by side so their order always matches,
				// e.g. CreatedDate and Entry dirty gives "INSERT INTO FAQ_AUDIT_HISTORY
				// ([DT_CREATED],[ENTRY]) VALUES (@CreatedDate,@Entry)".
				StringBuilder insertStatement = new StringBuilder("INSERT INTO FAQ_AUDIT_HISTORY");

				// Only dirty properties become columns; any column left out of the list takes its
				// database default.
				if (fAQAuditHistory.LoadSpan.IsDirty)
				{
					insertStatement.Append(" (");
					StringBuilder valuesStatement = new StringBuilder(" VALUES (");

					if (fAQAuditHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
					{
						// DateTime.MinValue is the entity's "no date" value and is written as
						// NULL, matching how LoadFromReader maps a missing date back to MinValue.
						if (fAQAuditHistory.CreatedDate == DateTime.MinValue) 
							DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, fAQAuditHistory.CreatedDate);

						insertStatement.AppendFormat("[{0}],", "DT_CREATED");
						valuesStatement.Append("@CreatedDate,");
					}

					if (fAQAuditHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
					{
						if (fAQAuditHistory.Entry == null) 
							DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, fAQAuditHistory.Entry);

						insertStatement.AppendFormat("[{0}],", "ENTRY");
						valuesStatement.Append("@Entry,");
					}

					if (fAQAuditHistory.LoadSpan.Owner.State == LoadSpanState.Dirty)
					{
						// A related owner that is absent or not yet saved has no row ID to point
						// at, so the foreign key is written as NULL.
						if (fAQAuditHistory.Owner == null || fAQAuditHistory.Owner.IsNew) 
							DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, fAQAuditHistory.Owner.Identifier);

						insertStatement.AppendFormat("[{0}],", "ID_OWNER");
						valuesStatement.Append("@OwnerIdentifier,");
					}

					if (fAQAuditHistory.LoadSpan.FAQEntry.State == LoadSpanState.Dirty)
					{
						// As with Owner, an FAQ entry that is null or still new is stored as a
						// NULL ID_FAQ.
						if (fAQAuditHistory.FAQEntry == null || fAQAuditHistory.FAQEntry.IsNew) 
							DataAccessService.AddParameter("@FAQEntryIdentifier", DataDefinitionsBase.FAQEntryIdentifierColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@FAQEntryIdentifier", DataDefinitionsBase.FAQEntryIdentifierColumn, fAQAuditHistory.FAQEntry.Identifier);

						insertStatement.AppendFormat("[{0}],", "ID_FAQ");
						valuesStatement.Append("@FAQEntryIdentifier,");
					}

					// Each column branch ends its fragment with a comma; this strips the last one
					// from both lists before the closing parentheses go on.
					insertStatement.Remove(insertStatement.Length - 1, 1);
					valuesStatement.Remove(valuesStatement.Length - 1, 1);

					valuesStatement.Append(")");
					insertStatement.Append(")");
					insertStatement.Append(valuesStatement.ToString());
				}
				else
				{
					// With nothing dirty, the row is created entirely from table defaults, giving
					// "INSERT INTO FAQ_AUDIT_HISTORY DEFAULT VALUES".
					insertStatement.Append(" DEFAULT VALUES");
				}

				// The output parameter is filled by the SET appended to the same batch, so
				// SCOPE_IDENTITY() returns the ID generated by this INSERT.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				insertStatement.Append(" SET @identifier = SCOPE_IDENTITY()");

				DataAccessService.Execute(CommandType.Text, insertStatement.ToString());
				// identityValue stays 0 if execution fails; it is read only after a successful
				// Execute.
				DataAccessService.GetParameterValue("@identifier", out identityValue);
			}
			catch (SqlException sqlEx)
			{
				// Only the first attempt may retry; the recursive call passes false, so a second
				// deadlock is rethrown to the caller.
				if (reTryOnSqlException && sqlEx.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", System.Environment.NewLine, ExceptionManager.BuildMessage(sqlEx)), LogEntryLevel.Warning);
					// The parameters from the failed attempt are removed first, because the retry
					// adds the same names again.
					DataAccessService.ClearParameters();
					Insert(fAQAuditHistory, false);
					// Returning here skips the SetIdentifier below, which would otherwise
					// overwrite the ID set by the retry with this attempt's 0.
					return;
				}
				else throw;
			}
			finally
			{
				// Runs on success, on rethrow and after a retry, so DataAccessService never keeps
				// parameters into the next statement.
				DataAccessService.ClearParameters();
			}

			// Gives the in-memory entity the database-generated key, so later Update and Load
			// calls can find its row.
			fAQAuditHistory.SetIdentifier(identityValue);
		}
		#endregion

		#region Update Methods
		/// <summary>
		///  <para>Translates the current entity to a parameterized UPDATE statement and then executes this query.</para>
		/// <para><remarks>This function will throw an exception if the entity instance is missing.</remarks></para>
		/// </summary>
		internal virtual void Update(FAQAuditHistory fAQAuditHistory)
		{
			Update(fAQAuditHistory, true);
		}
		/// <summary>
		/// <para>Translates the current entity to a parameterized UPDATE statement and then executes this query.</para>
		/// <para><remarks>This function will throw an exception if the entity instance is missing.</remarks></para>
		/// </summary>
		/// <param name="fAQAuditHistory"><c>FAQAuditHistory</c> entity instance. </param>
		/// <param name="reTryOnSqlException">Determines if the update command is to be re-attempted on a SQL deadlock/connection error occurrence.</param>
		private void Update(FAQAuditHistory fAQAuditHistory, bool reTryOnSqlException)
		{
			ValidateEntity(fAQAuditHistory, "fAQAuditHistory");
			ValidateLoadSpan(fAQAuditHistory.LoadSpan, "fAQAuditHistory.LoadSpan");

			// IsBaseDirty false means no column changed, so no UPDATE is sent and nothing touches
			// the database.
			if (!fAQAuditHistory.LoadSpan.IsBaseDirty) return;

			// Each dirty column appends "[COL] = @Param,", e.g. only Entry dirty yields "UPDATE
			// FAQ_AUDIT_HISTORY SET [ENTRY] = @Entry WHERE ID = @identifier".
			StringBuilder updateStatement = new StringBuilder("UPDATE FAQ_AUDIT_HISTORY SET ");

			try
			{
				if (fAQAuditHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
				{
					// The MinValue-to-NULL rule matches Insert, so an unset date stays NULL after
					// an update as well.
					if (fAQAuditHistory.CreatedDate == DateTime.MinValue) 
						DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
					else
						DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, fAQAuditHistory.CreatedDate);

					updateStatement.AppendFormat("[{0}]{1}", "DT_CREATED", " = @CreatedDate,");
				}

				if (fAQAuditHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, fAQAuditHistory.Entry);
					updateStatement.AppendFormat("[{0}]{1}", "ENTRY", " = @Entry,");
				}

				if (fAQAuditHistory.LoadSpan.Owner.State == LoadSpanState.Dirty) 
				{
					// A new, unsaved owner clears the foreign key to NULL instead of pointing at a
					// row that does not exist yet.
					if (fAQAuditHistory.Owner.IsNew) 
						DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
					else
						DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, fAQAuditHistory.Owner.Identifier);

					updateStatement.AppendFormat("[{0}]{1}", "ID_OWNER", " = @OwnerIdentifier,");
				}

				if (fAQAuditHistory.LoadSpan.FAQEntry.State == LoadSpanState.Dirty) 
				{
					// Same rule as Owner: a new FAQ entry clears ID_FAQ to NULL.
					if (fAQAuditHistory.FAQEntry.IsNew) 
						DataAccessService.AddParameter("@FAQEntryIdentifier", DataDefinitionsBase.FAQEntryIdentifierColumn, DBNull.Value);
					else
						DataAccessService.AddParameter("@FAQEntryIdentifier", DataDefinitionsBase.FAQEntryIdentifierColumn, fAQAuditHistory.FAQEntry.Identifier);

					updateStatement.AppendFormat("[{0}]{1}", "ID_FAQ", " = @FAQEntryIdentifier,");
				}

				// Drops the trailing comma from the last SET fragment before the WHERE clause is
				// added.
				updateStatement.Remove(updateStatement.Length - 1, 1);
				updateStatement.Append(" WHERE ID = @identifier");

			    // The row is matched on the entity's current identifier, so an entity that was
			    // never inserted or loaded targets whatever row has that ID.
			    DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, fAQAuditHistory.Identifier);

				DataAccessService.Execute(CommandType.Text, updateStatement.ToString());
			}
			catch (SqlException sqlEx)
			{
				// One retry on deadlock, after the parameters from the failed attempt are cleared;
				// the inner call's own finally clears them again.
				if (reTryOnSqlException && sqlEx.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", System.Environment.NewLine, ExceptionManager.BuildMessage(sqlEx)), LogEntryLevel.Warning);
					DataAccessService.ClearParameters();
					Update(fAQAuditHistory, false);
				}
				else throw;
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
		#endregion
		
		#region Load Methods

		protected FAQAuditHistory Load(Fenvolia.cSupport.Entities.Generated.FAQAuditHistoryBase fAQAuditHistory)
		{
			ValidateEntity(fAQAuditHistory, "fAQAuditHistory");
			EntityQuery entityQuery = new EntityQuery();
			// Fixed key filter; the @identifier parameter it names is added just below and must
			// exist when GetReader runs the SELECT.
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			
			try
			{
				// The parameter is added outside the inner Load, so it is still in place if that
				// Load retries after a deadlock.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, fAQAuditHistory.Identifier);
				
				return this.Load(fAQAuditHistory, entityQuery);
			}
			finally
			{
				// Clears @identifier only after the read, and any retry inside it, has finished.
				DataAccessService.ClearParameters();
			}
		}

		protected FAQAuditHistory Load(Fenvolia.cSupport.Entities.Generated.FAQAuditHistoryBase fAQAuditHistory, EntityQuery entityQuery)
		{
			return Load(fAQAuditHistory, entityQuery, true);
		}
		private FAQAuditHistory Load(Fenvolia.cSupport.Entities.Generated.FAQAuditHistoryBase fAQAuditHistory, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(fAQAuditHistory, "fAQAuditHistory");
			IDataReader reader = null;

			try
			{
				// The entity's own load span decides which columns are selected and later copied.
				reader = this.GetReader(fAQAuditHistory.LoadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					// Fills the caller's instance in place and returns it; the cast requires the
					// instance to be a FAQAuditHistory.
					return LoadFromReader(fAQAuditHistory as FAQAuditHistory, reader);
				}
				else
				{
					// No row for the ID is treated as an error here, unlike the load-span overload
					// below, which returns null.
					EntryNotFoundException entryNotFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					entryNotFoundException.AdditionalInformation.Add("Identifier", fAQAuditHistory.Identifier.ToString());
					throw entryNotFoundException;
				}
			}
			catch (SqlException sqlEx)
			{
				if (reTryOnSqlException && sqlEx.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", System.Environment.NewLine, ExceptionManager.BuildMessage(sqlEx)), LogEntryLevel.Warning);
					// The reader from the failed attempt is closed before the retry opens a new
					// one.
					if (reader != null) reader.Close();
					return Load(fAQAuditHistory, entityQuery, false);
				}
				else throw;
			}
			finally
			{
				// Closes whichever reader is still open on success or error; a retry closes its
				// own reader.
				if (reader != null) reader.Close();
			}
		}

		protected FAQAuditHistory Load(FAQAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}
		private FAQAuditHistory Load(FAQAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			IDataReader reader = null;

			try
			{
				reader = this.GetReader(loadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					// The identifier is taken from the ID column, which GetColumnsToSelect always
					// includes; 0 is used when the reader gives no value.
					FAQAuditHistory fAQAuditHistory = new FAQAuditHistory(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
					return this.LoadFromReader(fAQAuditHistory, reader);
				}

				// An empty result gives null rather than an exception, so callers must check the
				// return value.
				return null;
			}
			catch (SqlException sqlEx)
			{
				if (reTryOnSqlException && sqlEx.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", System.Environment.NewLine, ExceptionManager.BuildMessage(sqlEx)), LogEntryLevel.Warning);
					if (reader != null) reader.Close();
					return Load(loadSpan, entityQuery, false);
				}
				else throw;
			}
			finally
			{
				if (reader != null) reader.Close();
			}
		}

		#endregion

		#region LoadCollection Methods
		protected virtual FAQAuditHistoryCollection LoadCollection(FAQAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// With no query the command timeout falls back to 30, the same default GetReader uses.
			if (entityQuery != null)
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			else
				return LoadCollection(loadSpan, entityQuery, 30);
		}
		protected virtual FAQAuditHistoryCollection LoadCollection(FAQAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}
		private FAQAuditHistoryCollection LoadCollection(FAQAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			IDataReader reader = null;
			// The collection is created before the query runs, so an empty result set returns an
			// empty collection, not null.
			FAQAuditHistoryCollection fAQAuditHistoryCollection = new FAQAuditHistoryCollection();

			try
			{
				reader = this.GetReader(loadSpan, entityQuery, commandTimeout);

				if (reader != null && reader.Read())
				{
					// IsLoading is true only while rows are added; it is reset after the loop ends
					// normally.
					fAQAuditHistoryCollection.IsLoading = true;
					FAQAuditHistory fAQAuditHistory = null;

					do
					{
						// Each row gets a new entity with the same load span, and LoadFromReader
						// fills it from the current row before it is added.
						fAQAuditHistory = new FAQAuditHistory(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
						fAQAuditHistoryCollection.Add(this.LoadFromReader(fAQAuditHistory, reader));
					} while (reader.Read());

					fAQAuditHistoryCollection.IsLoading = false;
				}

				return fAQAuditHistoryCollection;
			}
			catch (SqlException sqlEx)
			{
				if (reTryOnSqlException && sqlEx.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", System.Environment.NewLine, ExceptionManager.BuildMessage(sqlEx)), LogEntryLevel.Warning);
					if (reader != null) reader.Close();
					// The retry starts again with a new, empty collection, so rows read before the
					// deadlock are not added twice.
					return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				else throw;
			}
			finally
			{
				if (reader != null) reader.Close();
			}
		}
		#endregion

		#region GetCollectionCount Methods
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			if (entityQuery != null)
				return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			else
				return GetCollectionCount(entityQuery, 30);
		}
		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder selectStatement = new StringBuilder();

			// Gives "SELECT COUNT(FAQ_AUDIT_HISTORY.ID) FROM FAQ_AUDIT_HISTORY", followed by the
			// same joins and WHERE clause GetSelectStatement uses, but without sorting or paging.
			selectStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (entityQuery != null)
			{
				// Joins must come before the WHERE clause, because filters on Owner.* or
				// FAQEntry.* refer to the REPS__ID_OWNER and FAQS__ID_FAQ aliases these joins
				// create.
				selectStatement.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				selectStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			try
			{
				// ExecuteScalar's result is cast directly to int, matching what COUNT returns.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, selectStatement.ToString(), commandTimeout);
			}
			catch (SqlException sqlEx)
			{
				if (reTryOnSqlException && sqlEx.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", System.Environment.NewLine, ExceptionManager.BuildMessage(sqlEx)), LogEntryLevel.Warning);
					// No parameters are used here, so the retry simply runs the same text again.
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else throw;
			}
		}
		#endregion



		#region Private Utility Methods
		protected IDataReader GetReader(FAQAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return GetReader(loadSpan, entityQuery, 30);
		}
		protected IDataReader GetReader(FAQAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			// The SQL is built as text from the load span and query, and any parameters already
			// added to DataAccessService go with it.
			string selectSQL = GetSelectStatement(loadSpan, entityQuery);

			// The open reader is handed back to the caller, which must close it; each Load method
			// does so in its finally block.
			DataAccessService.Execute(CommandType.Text, selectSQL, out reader, commandTimeout);
			
			return reader;
		}
		protected FAQAuditHistory LoadFromReader(FAQAuditHistory fAQAuditHistory, IDataReader reader)
		{
			ValidateEntity(fAQAuditHistory, "fAQAuditHistory");

			// When the load span turns property loading off, the entity is returned with only its
			// identifier.
			if (fAQAuditHistory.LoadSpan.LoadProperties)
			{
				fAQAuditHistory.SetLoadingStatus(true);

				// Dirty properties are skipped so unsaved changes are not overwritten; this must
				// match GetColumnsToSelect, which leaves those columns out of the SELECT.
				if (fAQAuditHistory.LoadSpan.CreatedDate.Load && fAQAuditHistory.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
				{
					fAQAuditHistory.CreatedDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CreatedDate, DateTime.MinValue);
				}
				if (fAQAuditHistory.LoadSpan.Entry.Load && fAQAuditHistory.LoadSpan.Entry.State != LoadSpanState.Dirty)
				{
					fAQAuditHistory.Entry = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Entry, string.Empty);
				}
				// One variable is reused for both foreign keys; each branch sets it before reading
				// it.
				int identifierFieldValue = 0;

				if (fAQAuditHistory.LoadSpan.Owner.Load && fAQAuditHistory.LoadSpan.Owner.State != LoadSpanState.Dirty)
				{
					identifierFieldValue = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.OwnerIdentifier, 0);

					// A key of 0 or less means no related row, and the owner becomes an empty
					// SupportRepresentative.
					if (identifierFieldValue > 0)
					{
						// An owner already holding the same ID is kept, so its loaded state
						// survives; only a different ID gets a new reference object, e.g. 7 vs 9
						// replaces it.
						if (identifierFieldValue != fAQAuditHistory.Owner.Identifier)
							fAQAuditHistory.Owner = new SupportRepresentative(identifierFieldValue);
					}
					else
						fAQAuditHistory.Owner = new SupportRepresentative();
				}
				if (fAQAuditHistory.LoadSpan.FAQEntry.Load && fAQAuditHistory.LoadSpan.FAQEntry.State != LoadSpanState.Dirty)
				{
					// Same rule as Owner: a positive ID different from the current one creates a
					// new FrequentlyAskedQuestion, 0 or less gives an empty one.
					identifierFieldValue = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FAQEntryIdentifier, 0);

					if (identifierFieldValue > 0)
					{
						if (identifierFieldValue != fAQAuditHistory.FAQEntry.Identifier)
							fAQAuditHistory.FAQEntry = new FrequentlyAskedQuestion(identifierFieldValue);
					}
					else
						fAQAuditHistory.FAQEntry = new FrequentlyAskedQuestion();
				}

				fAQAuditHistory.SetLoadingStatus(false);
			}

			return fAQAuditHistory;
		}
		protected string GetSelectStatement(FAQAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			StringBuilder selectStatement = new StringBuilder("SELECT ");
			string columnsToSelect = this.GetColumnsToSelect(loadSpan);
			selectStatement.Append(columnsToSelect);

			// Paging adds a ROW_NUMBER column ordered by the sort expression, or by the table's ID
			// when no sort is given, so row numbers are always defined.
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");
				
				if (string.IsNullOrEmpty(entityQuery.SortExpression)) 
					selectStatement.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				else 
					selectStatement.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
				
				selectStatement.Append(") as RowNum");
			}

			// The trailing space keeps the table name apart from the join or WHERE text appended
			// next.
			selectStatement.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			if (entityQuery != null)
			{
				selectStatement.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				selectStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			// Without paging, the sort goes in a plain ORDER BY; with paging it is already inside
			// OVER(...).
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
				selectStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// Wraps the inner query as "SELECT cols FROM ( ... ) as FAQ_AUDIT_HISTORY"; naming
				// the subquery after the table lets the outer column list's
				// FAQ_AUDIT_HISTORY.ID-style prefixes still resolve.
				selectStatement.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
				// StartRowIndex is zero-based and RowNum one-based, e.g. StartRowIndex 20 and
				// MaximumRows 10 give RowNum BETWEEN 21 AND 30.
				selectStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}
			
			return selectStatement.ToString();
		}
		protected string GetColumnsToSelect(FAQAuditHistoryLoadSpan loadSpan)
		{
			StringBuilder selectStatement = new StringBuilder();

			// ID is always selected, whatever the load span says, because the Load methods build
			// entities from it.
			selectStatement.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			// Each optional column is added only when it is requested and not dirty, the same test
			// LoadFromReader uses before reading it.
			if (loadSpan.CreatedDate.Load && loadSpan.CreatedDate.State != LoadSpanState.Dirty)
				selectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CreatedDate);
			if (loadSpan.Entry.Load && loadSpan.Entry.State != LoadSpanState.Dirty)
				selectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Entry);
			if (loadSpan.Owner.Load && loadSpan.Owner.State != LoadSpanState.Dirty)
				selectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.OwnerIdentifier);
			if (loadSpan.FAQEntry.Load && loadSpan.FAQEntry.State != LoadSpanState.Dirty)
				selectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FAQEntryIdentifier);

			return selectStatement.ToString();
		}
		#endregion
		
		
		#region Custom Data Definitions
		/// <summary>
		/// Table and column names, parameter column metadata and property-name resolution are kept
		/// here and shared by all the SQL builders above.
		/// </summary>
		internal class DataDefinitionsBase
		{
			#region Table Definition
			public const string Table = "FAQ_AUDIT_HISTORY";
			#endregion
			
			#region Column Definitions
			public const string Identifier = "ID";
			public const string CreatedDate = "DT_CREATED";
			public const string Entry = "ENTRY";
			public const string OwnerIdentifier = "ID_OWNER";
			public const string FAQEntryIdentifier = "ID_FAQ";
			#endregion
	    
			/// <summary>
			/// ColumnInfo pairs a column with its parameter type for AddParameter; CreatedDate is
			/// the only one given a size, 8.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);
			public static readonly ColumnInfo CreatedDateColumn = new ColumnInfo("DT_CREATED", ParameterType.DateTime, 8);
			public static readonly ColumnInfo EntryColumn = new ColumnInfo("ENTRY", ParameterType.String);
			public static readonly ColumnInfo OwnerIdentifierColumn = new ColumnInfo("ID_OWNER", ParameterType.Int32);
			public static readonly ColumnInfo FAQEntryIdentifierColumn = new ColumnInfo("ID_FAQ", ParameterType.Int32);

			#region Property/Join Resolution Methods
			/// <summary>
			/// Turns a property name, optionally followed by text such as a sort direction, into a
			/// qualified column, e.g. "CreatedDate DESC" with no alias gives
			/// "FAQ_AUDIT_HISTORY.DT_CREATED DESC".
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// A null or empty alias means the base table itself; joined tables pass in their
				// own alias.
				if (string.IsNullOrEmpty(tableAlias)) tableAlias = Table;
				string tableNameAlias = tableAlias + ".";

				// "Owner.X" is passed to the representative definitions with alias REPS__ID_OWNER,
				// the same alias AddJoinsForPropertyName gives that join.
				if (valueContainingPropertyName.StartsWith("Owner."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", string.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "REPS", DataDefinitionsBase.OwnerIdentifier));
				}
				else if (valueContainingPropertyName.StartsWith("FAQEntry."))
				{
					// "FAQEntry.X" is resolved by the FAQ definitions against the FAQS__ID_FAQ
					// join alias.
					valueContainingPropertyName = valueContainingPropertyName.Replace("FAQEntry.", string.Empty);
					return FrequentlyAskedQuestionProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "FAQS", DataDefinitionsBase.FAQEntryIdentifier));
				}
				else if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					// Matching the exact name, or the name followed by a space, keeps other names
					// that only begin with "Identifier" from matching here; Replace then swaps the
					// name for the qualified column.
					return valueContainingPropertyName.Replace("Identifier", tableNameAlias + DataDefinitionsBase.Identifier);
				}
				else if (valueContainingPropertyName.Equals("CreatedDate") || valueContainingPropertyName.StartsWith("CreatedDate "))
				{
					return valueContainingPropertyName.Replace("CreatedDate", tableNameAlias + DataDefinitionsBase.CreatedDate);
				}
				else if (valueContainingPropertyName.Equals("Entry") || valueContainingPropertyName.StartsWith("Entry "))
				{
					// "Entry ASC" becomes "FAQ_AUDIT_HISTORY.ENTRY ASC"; any other name, including
					// Owner or FAQEntry without a dot, reaches the NotSupportedException below.
					return valueContainingPropertyName.Replace("Entry", tableNameAlias + DataDefinitionsBase.Entry);
				}
				else 
					throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}
			/// <summary>
			/// Adds the join clauses needed for a dotted property name to the shared list; plain
			/// column names add nothing.
			/// </summary>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				string joinTableAlias;

				if (string.IsNullOrEmpty(tableAlias)) tableAlias = Table;

				if (valueContainingPropertyName.StartsWith("Owner."))
				{
					joinTableAlias = string.Format("{0}__{1}", "REPS", DataDefinitionsBase.OwnerIdentifier);

					// A join is added only if no existing entry already contains its alias, so
					// several filters on Owner.* share one join; e.g. " LEFT OUTER JOIN REPS AS
					// REPS__ID_OWNER ON FAQ_AUDIT_HISTORY.ID_OWNER = REPS__ID_OWNER.ID".
					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
							innerJoin ? "INNER" : "LEFT OUTER", "REPS", joinTableAlias, tableAlias, DataDefinitionsBase.OwnerIdentifier, DataDefinitionsBase.Identifier));

					valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", string.Empty);
					// The rest of the name is passed on with the join alias, so deeper paths can
					// add joins from the representative table.
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				
				}
				// A separate if rather than else-if; it is tested against the name as it stands
				// after the Owner branch may have stripped its prefix.
				if (valueContainingPropertyName.StartsWith("FAQEntry."))
				{
					joinTableAlias = string.Format("{0}__{1}", "FAQS", DataDefinitionsBase.FAQEntryIdentifier);

					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
							innerJoin ? "INNER" : "LEFT OUTER", "FAQS", joinTableAlias, tableAlias, DataDefinitionsBase.FAQEntryIdentifier, DataDefinitionsBase.Identifier));

					// The rest of the name is passed to the FAQ definitions with the FAQS__ID_FAQ
					// alias so nested properties can add their joins too.
					valueContainingPropertyName = valueContainingPropertyName.Replace("FAQEntry.", string.Empty);
					FrequentlyAskedQuestionProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				
				}
			}
			#endregion
		}
		#endregion
	}
}
