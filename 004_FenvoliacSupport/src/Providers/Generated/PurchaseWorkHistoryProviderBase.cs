/*
 * Reads and writes rows of the PURCHASE_WORK_HISTORY table for PurchaseWorkHistory entities. It
 * builds SQL text by hand and runs it through the inherited DataAccessService. Each entity's load
 * span decides which columns a SELECT reads and which dirty fields an INSERT or UPDATE writes.
 * Every statement first adds named parameters to DataAccessService, then executes, then clears
 * them in a finally block. Parameters therefore live only for one call, and a caller that adds its
 * own must do so just before the call that uses them. Each database operation is retried once when
 * SQL Server reports error 1205. The nested DataDefinitionsBase turns EntityQuery property paths
 * into column names and joins.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;

using Fenvolia;
using Fenvolia.LoggingManagement;
using Fenvolia.Data;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// Provides base functionality for the PurchaseWorkHistoryProvider class.
	/// </summary>
	internal abstract class PurchaseWorkHistoryProviderBase : Fenvolia.cSupport.Providers.ProviderBase
	{
		/// <summary>
		/// Retrieves associated PurchaseWorkHistory information given an identifier
		/// </summary>
		/// <param name="identifier">The identifier of the purchase work history</param>
		/// <returns>The entity of the purchase work history requested</returns>
		internal virtual PurchaseWorkHistory Get(int identifier, PurchaseWorkHistoryLoadSpan loadSpan)
		{
			// Validation runs before the entity is built. A bad identifier or a null load span
			// therefore fails before any SQL is sent.
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");
			// A fresh entity carries only the identifier and load span. Load then fills in the
			// columns that the span asks for, and throws EntryNotFoundException when no row has
			// this ID.
			PurchaseWorkHistory purchaseWorkHistory = new PurchaseWorkHistory(identifier, loadSpan);
			return Load(purchaseWorkHistory);
		}

		/// <summary>
		/// Retrieves associated PurchaseWorkHistory information
		/// </summary>
		/// <param name="purchaseWorkHistory">A <see cref="PurchaseWorkHistory"/> that needs to be initialized.</param>
		internal virtual void Fill(PurchaseWorkHistoryBase purchaseWorkHistory)
		{
			// Fills the caller's own instance rather than a new one. The returned reference is
			// dropped because it is the same object that was passed in.
			Load(purchaseWorkHistory);
		}

		/// <summary>
		/// Inserts the PurchaseWorkHistory in the data source.
		/// </summary>
		internal virtual void Insert(PurchaseWorkHistory purchaseWorkHistory)
		{
			// The public entry point always allows one retry. The private overload passes false on
			// its retry, so a second 1205 error is rethrown instead of looping.
			Insert(purchaseWorkHistory, true);
		}

		/// <summary>
		/// Inserts the PurchaseWorkHistory in the data source.
		/// </summary>
		private void Insert(PurchaseWorkHistory purchaseWorkHistory, bool reTryOnSqlException)
		{

			ValidateEntity(purchaseWorkHistory, "purchaseWorkHistory", false);
			ValidateLoadSpan(purchaseWorkHistory.LoadSpan, "purchaseWorkHistory.LoadSpan");

			// Stays 0 unless the statement runs to the end. SetIdentifier below is reached only on
			// the success path of this call.
			Int32 PURCHASE_WORK_HISTORY_ID = 0;
			
			try
			{

				StringBuilder sqlStatement = new StringBuilder("INSERT INTO PURCHASE_WORK_HISTORY");
				// Only fields whose load-span state is Dirty become columns. Every other column
				// takes its database default, and an entity with no dirty data uses DEFAULT VALUES
				// instead.
				if(purchaseWorkHistory.LoadSpan.IsDirty)
				{
					sqlStatement.Append(" (");
					StringBuilder valuesToInsert = new StringBuilder(" VALUES (");
					
					if(purchaseWorkHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
					{
						// DateTime.MinValue stands for an unset date, so it is written as SQL NULL
						// rather than as the year 1.
						if(purchaseWorkHistory.CreatedDate == DateTime.MinValue)
						{
							DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, purchaseWorkHistory.CreatedDate);
						}
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.CreatedDate);
						valuesToInsert.Append("@CreatedDate,");
					}
					
					if(purchaseWorkHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
					{
						if(purchaseWorkHistory.Entry == null)
						{
							DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, purchaseWorkHistory.Entry);
						}
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.Entry);
						valuesToInsert.Append("@Entry,");
					}
					
					if(purchaseWorkHistory.LoadSpan.PurchaseNumber.State == LoadSpanState.Dirty)
					{
						if(purchaseWorkHistory.PurchaseNumber == null)
						{
							DataAccessService.AddParameter("@PurchaseNumber", DataDefinitionsBase.PurchaseNumberColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@PurchaseNumber", DataDefinitionsBase.PurchaseNumberColumn, purchaseWorkHistory.PurchaseNumber);
						}
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.PurchaseNumber);
						valuesToInsert.Append("@PurchaseNumber,");
					}
					
					if(purchaseWorkHistory.LoadSpan.TimeWorked.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@TimeWorked", DataDefinitionsBase.TimeWorkedColumn, purchaseWorkHistory.TimeWorked);
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.TimeWorked);
						valuesToInsert.Append("@TimeWorked,");
					}
					
					if(purchaseWorkHistory.LoadSpan.Owner.State == LoadSpanState.Dirty)
					{
						// A missing Owner or an Owner not yet saved (IsNew) has no usable key, so
						// the foreign key column is written as NULL.
						if(purchaseWorkHistory.Owner == null || purchaseWorkHistory.Owner.IsNew)
						{
							DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, purchaseWorkHistory.Owner.Identifier);
						}
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.OwnerIdentifier);
						valuesToInsert.Append("@OwnerIdentifier,");
					}
					
					// Each column and value was appended with a trailing comma. Dropping the last
					// one closes both lists. For example, if only Entry and TimeWorked are dirty,
					// the statement becomes INSERT INTO PURCHASE_WORK_HISTORY
					// ([ENTRY],[TIME_WORKED]) VALUES (@Entry,@TimeWorked).
					sqlStatement.Remove(sqlStatement.Length-1, 1);
					valuesToInsert.Remove(valuesToInsert.Length-1, 1);
					valuesToInsert.Append(")");
					sqlStatement.Append(")");
					sqlStatement.Append(valuesToInsert.ToString());
				}
				else
				{
					sqlStatement.Append(" DEFAULT VALUES");
				}

				// An output parameter receives the new row's identity. It must be added before
				// Execute so that the batch's SET statement has a variable to assign.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);

				// SCOPE_IDENTITY returns the identity created in this batch, so identity values
				// from other sessions are not picked up.
				sqlStatement.Append(" SET @identifier = SCOPE_IDENTITY()");
				DataAccessService.Execute(CommandType.Text, sqlStatement.ToString());
				DataAccessService.GetParameterValue("@identifier", out PURCHASE_WORK_HISTORY_ID);

			}
			catch(SqlException sqlException)
			{
				// Only error 1205 triggers the single retry. The log text calls it a deadlock or
				// connection error; every other SqlException, and a second 1205, is rethrown
				// unchanged.
				if(reTryOnSqlException && (sqlException.Number == 1205))
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					
					// The retry adds every parameter again, so the parameters from the first
					// attempt must be cleared first to avoid duplicate names.
					DataAccessService.ClearParameters();

					Insert(purchaseWorkHistory, false);
					// The retried call has already set the identifier. Returning here skips the
					// SetIdentifier below, which would otherwise write 0 over it.
					return;
				}

				throw;
			}
			finally
			{
				// Runs on success, on rethrow and after a retry, so no parameter is left behind on
				// the shared DataAccessService for the next statement.
				DataAccessService.ClearParameters();
			}

			// Gives the entity its database key only after the insert has succeeded.
			purchaseWorkHistory.SetIdentifier(PURCHASE_WORK_HISTORY_ID);
		}

		/// <summary>
		/// Updates the PurchaseWorkHistory in the data source.
		/// </summary>
		internal virtual void Update(PurchaseWorkHistory purchaseWorkHistory)
		{
			Update(purchaseWorkHistory, true);
		}
		
		/// <summary>
		/// Updates the PurchaseWorkHistory in the data source.
		/// </summary>
		private void Update(PurchaseWorkHistory purchaseWorkHistory, bool reTryOnSqlException)
		{

			ValidateEntity(purchaseWorkHistory, "purchaseWorkHistory");
			ValidateLoadSpan(purchaseWorkHistory.LoadSpan, "purchaseWorkHistory.LoadSpan");
			
			// IsBaseDirty false means no column of this row changed. The method returns without
			// touching the database, and no parameters have been added yet.
			if(!purchaseWorkHistory.LoadSpan.IsBaseDirty)
			{
				return;
			}
			
			StringBuilder sqlStatement = new StringBuilder("UPDATE PURCHASE_WORK_HISTORY SET ");

			try
			{

				// Builds a SET list that has one "[column] = @param," entry per dirty field. Clean
				// fields keep their stored values.
				if(purchaseWorkHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
				{
					if(purchaseWorkHistory.CreatedDate == DateTime.MinValue)
					{
						DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, purchaseWorkHistory.CreatedDate);
					}
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.CreatedDate, " = @CreatedDate,");
				}
							
				if(purchaseWorkHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
				{
						DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, purchaseWorkHistory.Entry);
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Entry, " = @Entry,");
				}
							
				if(purchaseWorkHistory.LoadSpan.PurchaseNumber.State == LoadSpanState.Dirty)
				{
						DataAccessService.AddParameter("@PurchaseNumber", DataDefinitionsBase.PurchaseNumberColumn, purchaseWorkHistory.PurchaseNumber);
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.PurchaseNumber, " = @PurchaseNumber,");
				}
							
				if(purchaseWorkHistory.LoadSpan.TimeWorked.State == LoadSpanState.Dirty)
				{
						DataAccessService.AddParameter("@TimeWorked", DataDefinitionsBase.TimeWorkedColumn, purchaseWorkHistory.TimeWorked);
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.TimeWorked, " = @TimeWorked,");
				}
							
				if(purchaseWorkHistory.LoadSpan.Owner.State == LoadSpanState.Dirty)
				{
					// An unsaved Owner (IsNew) has no key yet, so the foreign key is cleared to
					// NULL.
					if(purchaseWorkHistory.Owner.IsNew)
					{
						DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, purchaseWorkHistory.Owner.Identifier);
					}
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.OwnerIdentifier, " = @OwnerIdentifier,");
				}
							
				// Removes the comma left by the last SET entry. The early return above guarantees
				// that at least one base field is dirty.
				sqlStatement.Remove(sqlStatement.Length-1, 1);

				sqlStatement.Append(" WHERE ID = @identifier");
				// The key parameter is added last. Its name matches the WHERE clause, so only the
				// row with this entity's Identifier is updated.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, purchaseWorkHistory.Identifier);
				DataAccessService.Execute(CommandType.Text, sqlStatement.ToString());

			}
			catch(SqlException sqlException)
			{
				if(reTryOnSqlException && (sqlException.Number == 1205))
				{
					// Same single-retry rule as Insert: clear the parameters, run once more with
					// retry disabled, and let the finally block clear again.
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					DataAccessService.ClearParameters();

					Update(purchaseWorkHistory, false);
					return;
				}

				throw;
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		protected PurchaseWorkHistory Load(PurchaseWorkHistoryBase purchaseWorkHistory)
		{
			ValidateEntity(purchaseWorkHistory, "purchaseWorkHistory");
			
			EntityQuery query = new EntityQuery();
			query.CustomWhereCondition = String.Format("{0}.{1} = @identifier", "PURCHASE_WORK_HISTORY", "ID");
			
			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, purchaseWorkHistory.Identifier);
				return Load(purchaseWorkHistory, query);
			}
			finally
			{
				// The parameter is cleared here rather than in the inner loader. It therefore
				// stays available if the inner loader retries after error 1205.
				DataAccessService.ClearParameters();
			}
		}
		
		protected PurchaseWorkHistory Load(PurchaseWorkHistoryBase purchaseWorkHistory, EntityQuery entityQuery)
		{
			return Load(purchaseWorkHistory, entityQuery, true);
		}

		/// <summary>
		/// Fills an existing entity instance from the first row that the query returns. At runtime
		/// the argument must be a PurchaseWorkHistory, because it is cast before LoadFromReader.
		/// </summary>
		private PurchaseWorkHistory Load(PurchaseWorkHistoryBase purchaseWorkHistory, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(purchaseWorkHistory, "purchaseWorkHistory");

			IDataReader reader = null;
			
			try
			{
				reader = GetReader(purchaseWorkHistory.LoadSpan, entityQuery);
				
				// Only the first row is used. Any further rows matched by the query are ignored.
				if(reader != null && reader.Read())
				{
					return LoadFromReader((PurchaseWorkHistory)purchaseWorkHistory, reader);
				}
				
				// A missing row is an error in this overload. The load-span overload below returns
				// null instead.
				EntryNotFoundException exception = new EntryNotFoundException("No entry was found for the supplied Identifier.");
				exception.AdditionalInformation.Add("Identifier", purchaseWorkHistory.Identifier.ToString());
				throw exception;
			}
			catch(SqlException sqlException)
			{
				if(reTryOnSqlException && (sqlException.Number == 1205))
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					
					// The reader from the failed attempt is closed before the retry opens a new
					// one. The finally block closes it again when the outer call ends.
					if(reader != null)
					{
						reader.Close();
					}

					return Load(purchaseWorkHistory, entityQuery, false);
				}

				throw;
			}
			finally
			{
				if(reader != null)
				{
				reader.Close();
			}
		}
		}

		protected PurchaseWorkHistory Load(PurchaseWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Builds a new entity from the first matching row. The ID column read from the row becomes
		/// its identifier, and it takes the given load span.
		/// </summary>
		private PurchaseWorkHistory Load(PurchaseWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			
			try
			{
				reader = GetReader(loadSpan, entityQuery);
				
				if(reader != null && reader.Read())
				{
					return LoadFromReader(new PurchaseWorkHistory(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan), reader);
				}
				
				// No row yields null rather than an exception, so callers must test the result.
				return null;
			}
			catch(SqlException sqlException)
			{
				if(reTryOnSqlException && (sqlException.Number == 1205))
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					
					if(reader != null)
					{
						reader.Close();
					}

					return Load(loadSpan, entityQuery, false);
				}

				throw;
			}
			finally
			{
				if(reader != null)
				{
				reader.Close();
			}
		}
		}

		protected virtual PurchaseWorkHistoryCollection LoadCollection(PurchaseWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Uses the query's own SqlTimeout, falling back to 30 when there is no query.
			return LoadCollection(loadSpan, entityQuery, entityQuery != null ? entityQuery.SqlTimeout : 30);
		}
		
		protected virtual PurchaseWorkHistoryCollection LoadCollection(PurchaseWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		private PurchaseWorkHistoryCollection LoadCollection(PurchaseWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			IDataReader reader = null;
			// The collection is created before the query runs. A query with no rows therefore
			// returns an empty collection, not null.
			PurchaseWorkHistoryCollection purchaseWorkHistorys = new PurchaseWorkHistoryCollection();

			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);
				
				if(reader != null && reader.Read())
				{
					// IsLoading is set true while rows are added and false after the loop. It is
					// not reset if a read throws partway through the rows.
					purchaseWorkHistorys.IsLoading = true;
					PurchaseWorkHistory purchaseWorkHistory = null;
					
					do
					{
						// Each row gets its own entity, keyed by its ID column and sharing the
						// caller's load span, then filled by LoadFromReader.
						purchaseWorkHistory = new PurchaseWorkHistory(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
						purchaseWorkHistorys.Add(LoadFromReader(purchaseWorkHistory, reader));
					}
					while(reader.Read());
					
					purchaseWorkHistorys.IsLoading = false;
				}
				
				return purchaseWorkHistorys;
			}
			catch(SqlException sqlException)
			{
				if(reTryOnSqlException && (sqlException.Number == 1205))
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					
					if(reader != null)
					{
						reader.Close();
					}

					// The retry starts with a fresh reader and carries the same timeout forward.
					// Any partly filled collection from the failed attempt is discarded, because
					// the new call builds its own.
					return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}

				throw;
			}
			finally
			{
				if(reader != null)
				{
				reader.Close();
			}
		}
		}
		
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			return GetCollectionCount(entityQuery, entityQuery != null ? entityQuery.SqlTimeout : 30);
		}
		
		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Counts the rows the query would select. It uses the same join and where builders as
		/// GetSelectStatement, but leaves out sorting and paging.
		/// </summary>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder sqlStatement = new StringBuilder();
			sqlStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", "PURCHASE_WORK_HISTORY", "ID");
			
			if(entityQuery != null)
			{
				sqlStatement.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				sqlStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}
			
			try
			{
				// ExecuteScalar returns the COUNT value as an object, which is unboxed to Int32.
				return (Int32)DataAccessService.ExecuteScalar(CommandType.Text, sqlStatement.ToString(), commandTimeout);
			}
			catch(SqlException sqlException)
			{
				if(reTryOnSqlException && (sqlException.Number == 1205))
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					// No reader or parameters need cleanup here, so the retry simply runs the same
					// statement once more.
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}

				throw;
			}
		}
		protected IDataReader GetReader(PurchaseWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// This overload always uses a 30 second timeout and does not read
			// entityQuery.SqlTimeout.
			return GetReader(loadSpan, entityQuery, 30);
		}

		protected IDataReader GetReader(PurchaseWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			IDataReader reader = null;
			string selectStatement = GetSelectStatement(loadSpan, entityQuery);
			// The reader comes back through the out parameter. The caller owns it and must close
			// it, as every Load overload does in its finally block.
			DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);
			return reader;
		}

		protected PurchaseWorkHistory LoadFromReader(PurchaseWorkHistory purchaseWorkHistory, IDataReader reader)
		{
			ValidateEntity(purchaseWorkHistory, "purchaseWorkHistory");
			
			// When LoadProperties is false, the entity is returned with only its identifier set.
			if(purchaseWorkHistory.LoadSpan.LoadProperties)
			{
				// The loading status is on while properties are set from the row, and switched off
				// after the last one.
				purchaseWorkHistory.SetLoadingStatus(true);
				
				// Each property is read only if the span asks for it and it is not Dirty. The same
				// test in GetColumnsToSelect puts exactly these columns into the SELECT, and
				// skipping Dirty fields keeps unsaved edits from being overwritten.
				if(purchaseWorkHistory.LoadSpan.CreatedDate.Load && purchaseWorkHistory.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
				{
					// A NULL DT_CREATED comes back as DateTime.MinValue, the same value Insert and
					// Update treat as unset.
					purchaseWorkHistory.CreatedDate = DataAccessHelper.GetValueFromReader(reader, "DT_CREATED", DateTime.MinValue);
				}

				if(purchaseWorkHistory.LoadSpan.Entry.Load && purchaseWorkHistory.LoadSpan.Entry.State != LoadSpanState.Dirty)
				{
					purchaseWorkHistory.Entry = DataAccessHelper.GetValueFromReader(reader, "ENTRY", String.Empty);
				}

				if(purchaseWorkHistory.LoadSpan.PurchaseNumber.Load && purchaseWorkHistory.LoadSpan.PurchaseNumber.State != LoadSpanState.Dirty)
				{
					purchaseWorkHistory.PurchaseNumber = DataAccessHelper.GetValueFromReader(reader, "PURCHASE_NUMBER", String.Empty);
				}

				if(purchaseWorkHistory.LoadSpan.TimeWorked.Load && purchaseWorkHistory.LoadSpan.TimeWorked.State != LoadSpanState.Dirty)
				{
					purchaseWorkHistory.TimeWorked = DataAccessHelper.GetValueFromReader(reader, "TIME_WORKED", 0);
				}

				if(purchaseWorkHistory.LoadSpan.Owner.Load && purchaseWorkHistory.LoadSpan.Owner.State != LoadSpanState.Dirty)
				{
					Int32 OWNER_ID = 0;
					// A NULL ID_OWNER is read as 0.
					OWNER_ID = DataAccessHelper.GetValueFromReader(reader, "ID_OWNER", 0);
					
					if(OWNER_ID > 0)
					{
						// A new SupportRepresentative is created only when the key differs from
						// the current Owner's. With the same key, the existing Owner object is
						// kept.
						if(OWNER_ID != purchaseWorkHistory.Owner.Identifier)
						{
							purchaseWorkHistory.Owner = new SupportRepresentative(OWNER_ID);
						}
					}
					else
					{
						// A key of 0 or less means no owner, so an empty SupportRepresentative is
						// assigned instead of null.
						purchaseWorkHistory.Owner = new SupportRepresentative();
					}
				}

				purchaseWorkHistory.SetLoadingStatus(false);
			}

			return purchaseWorkHistory;
		}

		/// <summary>
		/// Builds a SELECT of the load span's columns plus the query's joins, where clause and
		/// sort. With paging on, this becomes an inner query numbered by ROW_NUMBER and wrapped in
		/// an outer query that filters by row number.
		/// </summary>
		protected string GetSelectStatement(PurchaseWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			StringBuilder sqlStatement = new StringBuilder("SELECT ");
			string columnsToSelect = GetColumnsToSelect(loadSpan);
			sqlStatement.Append(columnsToSelect);
			
			if(entityQuery != null && entityQuery.EnablePaging)
			{
				// ROW_NUMBER follows the query's sort, or the ID when no sort is given. The row
				// numbers therefore match the order the caller asked for.
				sqlStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");
				
				if(String.IsNullOrEmpty(entityQuery.SortExpression))
				{
					sqlStatement.Append(String.Format("{0}.{1}", "PURCHASE_WORK_HISTORY", "ID"));
				}
				else
				{
					sqlStatement.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
				}

				sqlStatement.Append(") as RowNum");
			}

			sqlStatement.AppendFormat(" FROM {0} ", "PURCHASE_WORK_HISTORY");
			
			if(entityQuery != null)
			{
				sqlStatement.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				sqlStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			// ORDER BY is added here only without paging. With paging, the order comes from the
			// outer ORDER BY RowNum.
			if (entityQuery != null && !String.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				sqlStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}

			if(entityQuery != null && entityQuery.EnablePaging)
			{
				// The outer query reuses the same column list, prefixed with
				// PURCHASE_WORK_HISTORY. That works because the inner query is aliased under that
				// same name.
				sqlStatement.Insert(0, String.Format("SELECT {0} FROM (", columnsToSelect));
				// Row numbers start at 1, so the window is StartRowIndex+1 through
				// StartRowIndex+MaximumRows. For example, StartRowIndex 20 and MaximumRows 10 give
				// RowNum BETWEEN 21 AND 30.
				sqlStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", "PURCHASE_WORK_HISTORY", (entityQuery.StartRowIndex+1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return sqlStatement.ToString();
		}

		protected string GetColumnsToSelect(PurchaseWorkHistoryLoadSpan loadSpan)
		{
			StringBuilder sqlStatement = new StringBuilder();
			// ID is always selected, because the collection and load-span loaders read it to build
			// each entity.
			sqlStatement.AppendFormat("{0}.{1}", "PURCHASE_WORK_HISTORY", "ID");

			if(loadSpan.CreatedDate.Load && loadSpan.CreatedDate.State != LoadSpanState.Dirty)
			{
				sqlStatement.AppendFormat(", {0}.[{1}]", "PURCHASE_WORK_HISTORY", "DT_CREATED");
			}
			if(loadSpan.Entry.Load && loadSpan.Entry.State != LoadSpanState.Dirty)
			{
				sqlStatement.AppendFormat(", {0}.[{1}]", "PURCHASE_WORK_HISTORY", "ENTRY");
			}
			if(loadSpan.PurchaseNumber.Load && loadSpan.PurchaseNumber.State != LoadSpanState.Dirty)
			{
				sqlStatement.AppendFormat(", {0}.[{1}]", "PURCHASE_WORK_HISTORY", "PURCHASE_NUMBER");
			}
			if(loadSpan.TimeWorked.Load && loadSpan.TimeWorked.State != LoadSpanState.Dirty)
			{
				sqlStatement.AppendFormat(", {0}.[{1}]", "PURCHASE_WORK_HISTORY", "TIME_WORKED");
			}
			if(loadSpan.Owner.Load && loadSpan.Owner.State != LoadSpanState.Dirty)
			{
				sqlStatement.AppendFormat(", {0}.[{1}]", "PURCHASE_WORK_HISTORY", "ID_OWNER");
			}

			return sqlStatement.ToString();
		}

		#region Data Definitions

		/// <summary>
		/// Holds the table and column names together with the typed ColumnInfo used when adding
		/// parameters. The static methods are passed to EntityQuery to turn property names into
		/// SQL.
		/// </summary>
		internal class DataDefinitionsBase 
		{
			public const string Table = "PURCHASE_WORK_HISTORY";
			public readonly static ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);
			public const string Identifier = "ID";
			public readonly static ColumnInfo CreatedDateColumn = new ColumnInfo("DT_CREATED", ParameterType.DateTime2, 8);
			public const string CreatedDate = "DT_CREATED";
			public readonly static ColumnInfo EntryColumn = new ColumnInfo("ENTRY", ParameterType.Text);
			public const string Entry = "ENTRY";
			public readonly static ColumnInfo PurchaseNumberColumn = new ColumnInfo("PURCHASE_NUMBER", ParameterType.Char, 50);
			public const string PurchaseNumber = "PURCHASE_NUMBER";
			public readonly static ColumnInfo TimeWorkedColumn = new ColumnInfo("TIME_WORKED", ParameterType.Int32, 4);
			public const string TimeWorked = "TIME_WORKED";
			public readonly static ColumnInfo OwnerIdentifierColumn = new ColumnInfo("ID_OWNER", ParameterType.Int32);
			public const string OwnerIdentifier = "ID_OWNER";
	
			/// <summary>
			/// Turns a property name, optionally followed by a space and more text such as a sort
			/// direction, into a qualified column. For example, "CreatedDate DESC" with no alias
			/// becomes "PURCHASE_WORK_HISTORY.DT_CREATED DESC".
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				if(String.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}

				string columnAccess = tableAlias + ".";

				// Owner paths are checked first and handed to the SupportRepresentative
				// definitions with the join alias "REPS__ID_OWNER". AddJoinsForPropertyName
				// creates a join under that same alias.
				if (valueContainingPropertyName.StartsWith("Owner."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", String.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "REPS", OwnerIdentifier));
				}
				// Matching the exact name, or the name followed by a space, keeps a longer
				// property name from matching a shorter one that shares its start.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", columnAccess + Identifier);
				}
				if(valueContainingPropertyName.Equals("CreatedDate") || valueContainingPropertyName.StartsWith("CreatedDate "))
				{
					return valueContainingPropertyName.Replace("CreatedDate", columnAccess + CreatedDate);
				}
				if(valueContainingPropertyName.Equals("Entry") || valueContainingPropertyName.StartsWith("Entry "))
				{
					return valueContainingPropertyName.Replace("Entry", columnAccess + Entry);
				}
				if(valueContainingPropertyName.Equals("PurchaseNumber") || valueContainingPropertyName.StartsWith("PurchaseNumber "))
				{
					return valueContainingPropertyName.Replace("PurchaseNumber", columnAccess + PurchaseNumber);
				}
				if(valueContainingPropertyName.Equals("TimeWorked") || valueContainingPropertyName.StartsWith("TimeWorked "))
				{
					return valueContainingPropertyName.Replace("TimeWorked", columnAccess + TimeWorked);
				}

				// Any other name, including one whose Owner path is not handled here, throws
				// NotSupportedException. The table has no mapping for it.
				throw new NotSupportedException(String.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}
			
			/// <summary>
			/// Adds the join that an "Owner." property path needs. Any other property is on this
			/// table and needs no join.
			/// </summary>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, System.Collections.Generic.List<string> joins, bool innerJoin, string tableAlias)
			{
				string joinTableAlias = null;
				
				if(String.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}
	
				// The SQL alias is only added if it does not already exist.
				if(valueContainingPropertyName.StartsWith("Owner."))
				{
					// The alias is built from the related table and the foreign key column, giving
					// "REPS__ID_OWNER". It must match the alias ResolvePropertyName uses.
					joinTableAlias = string.Format("{0}__{1}", "REPS", OwnerIdentifier);
					
					if (joins.TrueForAll(delegate(string value)
					    {
						    return !value.Contains(joinTableAlias);
					    }))
					{
						// For example, with no alias and innerJoin false, this adds " LEFT OUTER
						// JOIN REPS AS REPS__ID_OWNER ON PURCHASE_WORK_HISTORY.ID_OWNER =
						// REPS__ID_OWNER.ID".
						joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "REPS", joinTableAlias, tableAlias, OwnerIdentifier, Identifier));
					}
					
					valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", String.Empty);
					// The rest of the path is passed on with the new alias, so the
					// SupportRepresentative definitions can add any further joins from REPS.
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
			}
		}
	
		#endregion
	}
}
