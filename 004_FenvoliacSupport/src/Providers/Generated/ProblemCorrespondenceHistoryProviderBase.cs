/*
 * Reads and writes rows of the PROBLEM_CORRESPONDENCE_HISTORY table for
 * ProblemCorrespondenceHistory entities, building SQL text with parameters at run time. The
 * entity's load span decides which columns take part. Inserts and updates send only columns marked
 * dirty. Selects fetch only columns flagged to load that are not dirty, and LoadFromReader copies
 * those same columns back. Parameters collect on the shared DataAccessService and are cleared
 * after each statement. The insert, update, load and count paths catch SQL Server error 1205, log
 * a warning and run once more before rethrowing, and the nested DataDefinitionsBase class turns
 * property names in an EntityQuery into column references and joins to the REPS table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;

namespace Fenvolia.cSupport.Providers.Generated
{
	
	/// <summary>
	/// Being abstract, it is used through a derived provider; every statement goes through the
	/// DataAccessService and the validation helpers inherited from ProviderBase.
	/// </summary>
	internal abstract class ProblemCorrespondenceHistoryProviderBase : ProviderBase
	{
		
		/// <summary>
		/// Loads one entity by identifier with the columns the load span selects. It throws
		/// EntryNotFoundException when no row has that identifier, unlike Load(loadSpan,
		/// entityQuery), which returns null.
		/// </summary>
		internal virtual ProblemCorrespondenceHistory Get(int identifier, ProblemCorrespondenceHistoryLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			ProblemCorrespondenceHistory problemCorrespondenceHistory = new ProblemCorrespondenceHistory(identifier, loadSpan);
			return this.Load(problemCorrespondenceHistory);
		}
		
		#region Fill Methods
		
		
		/// <summary>
		/// Refreshes an existing entity in place from its row, using its own Identifier and
		/// LoadSpan. The argument must really be a ProblemCorrespondenceHistory, because the reader
		/// path casts it to that type.
		/// </summary>
		internal virtual void Fill(ProblemCorrespondenceHistoryBase problemCorrespondenceHistory)
		{
			this.Load(problemCorrespondenceHistory);
		}
		
		#endregion
		
		#region Insert Methods
		
		/// <summary>
		/// Inserts the entity and writes the identity generated by the database back onto it; a
		/// deadlock is retried once.
		/// </summary>
		internal virtual void Insert(ProblemCorrespondenceHistory problemCorrespondenceHistory)
		{
			this.Insert(problemCorrespondenceHistory, true);
		}

		private void Insert(ProblemCorrespondenceHistory problemCorrespondenceHistory, bool reTryOnSqlException)
		{
			ValidateEntity(problemCorrespondenceHistory, "problemCorrespondenceHistory", false);
			ValidateLoadSpan(problemCorrespondenceHistory.LoadSpan, "problemCorrespondenceHistory.LoadSpan");
			// Stays 0 unless the statement runs and the output parameter is read.
			int generatedIdentifier = 0;
			
			try
			{
				// With only CreatedDate and Entry dirty, the finished text is INSERT INTO
				// PROBLEM_CORRESPONDENCE_HISTORY ([DT_CREATED],[ENTRY]) VALUES
				// (@CreatedDate,@Entry) SET @identifier = SCOPE_IDENTITY().
				StringBuilder insertStatement = new StringBuilder("INSERT INTO " + DataDefinitionsBase.Table);
				
				// When the load span reports nothing dirty, the row is created with DEFAULT
				// VALUES, so its columns take their database defaults.
				if (problemCorrespondenceHistory.LoadSpan.IsDirty)
				{
					insertStatement.Append(" (");
					StringBuilder valuesClause = new StringBuilder(" VALUES (");
					
					if (problemCorrespondenceHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
					{
						// DateTime.MinValue is written as NULL rather than as a date.
						if (problemCorrespondenceHistory.CreatedDate.Equals(System.DateTime.MinValue))
						{
							this.DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, problemCorrespondenceHistory.CreatedDate);
						}
						
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.CreatedDate);
						valuesClause.AppendFormat("@CreatedDate,");
					}
					
					if (problemCorrespondenceHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
					{
						if (problemCorrespondenceHistory.Entry == null)
						{
							this.DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, problemCorrespondenceHistory.Entry);
						}
						
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.Entry);
						valuesClause.AppendFormat("@Entry,");
					}
					
					if (problemCorrespondenceHistory.LoadSpan.ProblemNumber.State == LoadSpanState.Dirty)
					{
						if (problemCorrespondenceHistory.ProblemNumber == null)
						{
							this.DataAccessService.AddParameter("@ProblemNumber", DataDefinitionsBase.ProblemNumberColumn, DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@ProblemNumber", DataDefinitionsBase.ProblemNumberColumn, problemCorrespondenceHistory.ProblemNumber);
						}
						
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.ProblemNumber);
						valuesClause.AppendFormat("@ProblemNumber,");
					}
					
					if (problemCorrespondenceHistory.LoadSpan.Owner.State == LoadSpanState.Dirty)
					{
						// An owner that is null or not yet saved (IsNew) has no identifier to
						// point to, so the foreign key is written as NULL; the owner must be saved
						// first for the link to be stored.
						if (problemCorrespondenceHistory.Owner == null || problemCorrespondenceHistory.Owner.IsNew)
						{
							this.DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);	
						}
						else
						{
							this.DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, problemCorrespondenceHistory.Owner.Identifier);
						}
						
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.OwnerIdentifier);
						valuesClause.AppendFormat("@OwnerIdentifier,");
					}

					
					// Each column fragment ends in a comma, so dropping the last character of each
					// builder leaves a comma-separated list. This relies on at least one of the
					// four columns having been appended.
					insertStatement.Remove(insertStatement.Length - 1, 1); //Remove the trailing comma
					valuesClause.Remove(valuesClause.Length - 1, 1); //Remove the trailing comma
					
					valuesClause.Append(")"); //Close the values clause
					insertStatement.Append(")"); //Close the column specifier
					insertStatement.Append(valuesClause.ToString()); //Add the VALUES clause
				}
				else
				{
					insertStatement.Append(" DEFAULT VALUES");
				}
				
				// The output parameter receives SCOPE_IDENTITY(), the identity value generated by
				// this INSERT in the same batch.
				this.DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				insertStatement.Append(" SET @identifier = SCOPE_IDENTITY()");
									

				this.DataAccessService.Execute(CommandType.Text, insertStatement.ToString());
				this.DataAccessService.GetParameterValue("@identifier", out generatedIdentifier);
			}
			catch (SqlException sqlException)
			{
				// Only error number 1205, SQL Server's deadlock-victim error, is retried, and only
				// while reTryOnSqlException is true, so there are at most two attempts.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", System.Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					// Parameters from the failed attempt are cleared so the retry starts from an
					// empty set and adds them again.
					this.DataAccessService.ClearParameters();
					this.Insert(problemCorrespondenceHistory, false);
					// Returning here skips SetIdentifier below: the nested call has already set
					// the identifier, while this call's generatedIdentifier is still 0.
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Runs on success, on failure and after a retry, so no parameter is left on the
				// shared DataAccessService for the next statement.
				this.DataAccessService.ClearParameters();
			}
			
			problemCorrespondenceHistory.SetIdentifier(generatedIdentifier);
		}

		#endregion
			
		#region Update Methods
		
		/// <summary>
		/// Writes the dirty columns of an existing row, matched by Identifier; nothing is sent when
		/// IsBaseDirty is false.
		/// </summary>
		internal virtual void Update(ProblemCorrespondenceHistory problemCorrespondenceHistory)
		{
			this.Update(problemCorrespondenceHistory, true);
		}

		private void Update(ProblemCorrespondenceHistory problemCorrespondenceHistory, bool reTryOnSqlException)
		{
			ValidateEntity(problemCorrespondenceHistory, "problemCorrespondenceHistory");
			ValidateLoadSpan(problemCorrespondenceHistory.LoadSpan, "problemCorrespondenceHistory.LoadSpan");
			
			if (problemCorrespondenceHistory.LoadSpan.IsBaseDirty)
			{
				StringBuilder updateStatement = new StringBuilder("UPDATE " + DataDefinitionsBase.Table + " SET ");
				
				try
				{
				
					if (problemCorrespondenceHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
					{					
						if (problemCorrespondenceHistory.CreatedDate.Equals(System.DateTime.MinValue))
						{
							this.DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, problemCorrespondenceHistory.CreatedDate);
						}
						
						updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.CreatedDate, " = @CreatedDate,");
					}
					
					if (problemCorrespondenceHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
					{					
						// Entry and ProblemNumber are passed straight through here; only Insert
						// checks them for null.
						this.DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, problemCorrespondenceHistory.Entry);
						updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Entry, " = @Entry,");
					}
					
					if (problemCorrespondenceHistory.LoadSpan.ProblemNumber.State == LoadSpanState.Dirty)
					{					
						this.DataAccessService.AddParameter("@ProblemNumber", DataDefinitionsBase.ProblemNumberColumn, problemCorrespondenceHistory.ProblemNumber);
						updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ProblemNumber, " = @ProblemNumber,");
					}
					
					if (problemCorrespondenceHistory.LoadSpan.Owner.State == LoadSpanState.Dirty)
					{
						// An owner not yet saved is written as NULL, as in Insert.
						if (problemCorrespondenceHistory.Owner.IsNew)
						{
							this.DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);								
						}
						else
						{
							this.DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, problemCorrespondenceHistory.Owner.Identifier);	
						}

						updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.OwnerIdentifier, " = @OwnerIdentifier,");
					}

					updateStatement.Remove(updateStatement.Length - 1, 1); //Remove the trailing comma
					// With only ProblemNumber dirty, the text becomes UPDATE
					// PROBLEM_CORRESPONDENCE_HISTORY SET [PROBLEM_NUMBER] = @ProblemNumber WHERE
					// ID = @identifier.
					updateStatement.Append(" WHERE " + DataDefinitionsBase.Identifier + " = " +  "@identifier");
					this.DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, problemCorrespondenceHistory.Identifier);
					
					this.DataAccessService.Execute(CommandType.Text, updateStatement.ToString());							
				}
				catch (SqlException sqlException)
				{
					if (reTryOnSqlException && sqlException.Number == 1205)
					{
						LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", System.Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
						this.DataAccessService.ClearParameters();
						// Nothing follows the retry except the finally block, so no return is
						// needed here.
						this.Update(problemCorrespondenceHistory, false);
					}
					else
					{
						throw;
					}
				}
				finally
				{
					this.DataAccessService.ClearParameters();
				}				
			}
		}

		#endregion		
		
		#region Load Methods
		
		protected ProblemCorrespondenceHistory Load(ProblemCorrespondenceHistoryBase problemCorrespondenceHistory)
		{
			this.ValidateEntity(problemCorrespondenceHistory, "problemCorrespondenceHistory");			

			EntityQuery whereClause = new EntityQuery();
			// Qualified with the table name so the condition stays unambiguous when a joined table
			// such as REPS also has an ID column.
			whereClause.CustomWhereCondition = String.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			try
			{
				this.DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, problemCorrespondenceHistory.Identifier);
				return this.Load(problemCorrespondenceHistory, whereClause);
			}
			finally
			{
				this.DataAccessService.ClearParameters();
			}
		}

		protected ProblemCorrespondenceHistory Load(ProblemCorrespondenceHistoryBase problemCorrespondenceHistory, EntityQuery entityQuery)
		{
			return this.Load(problemCorrespondenceHistory, entityQuery, true);
		}

		/// <summary>
		/// Reads only the first row. The argument is cast to ProblemCorrespondenceHistory, so
		/// another subtype of ProblemCorrespondenceHistoryBase throws InvalidCastException when a
		/// row is found.
		/// </summary>
		private ProblemCorrespondenceHistory Load(ProblemCorrespondenceHistoryBase problemCorrespondenceHistory, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			this.ValidateEntity(problemCorrespondenceHistory, "problemCorrespondenceHistory");

			IDataReader reader = null;
			try
			{
				reader = this.GetReader(problemCorrespondenceHistory.LoadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					return this.LoadFromReader((ProblemCorrespondenceHistory)problemCorrespondenceHistory, reader);
				}
				else
				{
					// An empty result is an error here, whereas Load(loadSpan, entityQuery)
					// returns null.
					EntryNotFoundException entryNotFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					entryNotFoundException.AdditionalInformation.Add("Identifier", problemCorrespondenceHistory.Identifier.ToString());
					throw entryNotFoundException;
				}
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", System.Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
				
					// The first reader is closed before the retry opens a new one. This path
					// leaves clearing parameters to the caller, as Load(entity) does in its
					// finally block.
					if (reader != null)
					{
						reader.Close();
					}
				
					return this.Load(problemCorrespondenceHistory, entityQuery, false);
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

		protected ProblemCorrespondenceHistory Load(ProblemCorrespondenceHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return this.Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Returns null when no row matches. Otherwise it builds a new entity from the ID column of
		/// the first row, with 0 passed as the fallback value.
		/// </summary>
		private ProblemCorrespondenceHistory Load(ProblemCorrespondenceHistoryLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			try
			{
				reader = this.GetReader(loadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					return this.LoadFromReader(new ProblemCorrespondenceHistory((DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0)), loadSpan), reader);
				}
				else
				{
					return null;
				}
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", System.Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
				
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

		/// <summary>
		/// Uses the query's SqlTimeout, or 30 when the query is null; a null query selects every
		/// row with no filter or order.
		/// </summary>
		protected virtual ProblemCorrespondenceHistoryCollection LoadCollection(ProblemCorrespondenceHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				return LoadCollection(loadSpan, entityQuery, 30); //Use the default SQL timeout
			}
		}

		protected virtual ProblemCorrespondenceHistoryCollection LoadCollection(ProblemCorrespondenceHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return this.LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}


		private ProblemCorrespondenceHistoryCollection LoadCollection(ProblemCorrespondenceHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			// Created before the read, so an empty result returns an empty collection, never null.
			ProblemCorrespondenceHistoryCollection problemCorrespondenceHistoryCollection = new ProblemCorrespondenceHistoryCollection();

			try
			{
				reader = this.GetReader(loadSpan, entityQuery, commandTimeout);

				if (reader != null && reader.Read())
				{
					// IsLoading is true while rows are added and reset after the last one.
					problemCorrespondenceHistoryCollection.IsLoading = true;
					ProblemCorrespondenceHistory problemCorrespondenceHistory = null;

					do
					{
						// Each entity is built from the row's ID and the same loadSpan object that
						// was passed in.
						problemCorrespondenceHistory = new ProblemCorrespondenceHistory(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
						problemCorrespondenceHistoryCollection.Add(this.LoadFromReader(problemCorrespondenceHistory, reader));
					} while (reader.Read());
					
					problemCorrespondenceHistoryCollection.IsLoading = false;
				}

				return problemCorrespondenceHistoryCollection;
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", System.Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
				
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
		
		/// <summary>
		/// Counts the rows matching the query's joins and where clause; with a null query the count
		/// covers the whole table.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				return this.GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				return this.GetCollectionCount(entityQuery, 30); //Use the default SQL timeout
			}
			
		}
		
		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return this.GetCollectionCount(entityQuery, commandTimeout, true);	
		}

		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder selectStatementBuilder = new StringBuilder();
			// No sort or paging is applied, so the count is the total before StartRowIndex and
			// MaximumRows. With a null query the text is SELECT
			// COUNT(PROBLEM_CORRESPONDENCE_HISTORY.ID) FROM PROBLEM_CORRESPONDENCE_HISTORY.
			selectStatementBuilder.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (entityQuery != null)
			{
				selectStatementBuilder.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				selectStatementBuilder.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			try
			{
				// The scalar result is unboxed straight to int, which matches the int that COUNT
				// returns in SQL Server.
				return (int)this.DataAccessService.ExecuteScalar(CommandType.Text, selectStatementBuilder.ToString(), commandTimeout);
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", System.Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
				
					return this.GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}
		
		/// <summary>
		/// This overload always passes a timeout of 30, not entityQuery.SqlTimeout; the
		/// single-entity Load methods call it.
		/// </summary>
		protected IDataReader GetReader(ProblemCorrespondenceHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// The caller owns the returned reader and must close it, as the Load methods do in their
		/// finally blocks.
		/// </summary>
		protected IDataReader GetReader(ProblemCorrespondenceHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");
			
			IDataReader reader = null;
			string selectStatement = GetSelectStatement(loadSpan, entityQuery);
			this.DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);
			return reader;
		}

		/// <summary>
		/// Copies only the columns GetColumnsToSelect includes, using the same Load and not-Dirty
		/// tests. The two methods must change together, or a read will ask for a column that was
		/// not selected; skipping dirty columns keeps unsaved local values on reload.
		/// </summary>
		protected ProblemCorrespondenceHistory LoadFromReader(ProblemCorrespondenceHistory problemCorrespondenceHistory, IDataReader reader)
		{		
			this.ValidateEntity(problemCorrespondenceHistory, "problemCorrespondenceHistory");

			if (problemCorrespondenceHistory.LoadSpan.LoadProperties == true)
			{
				// Set to true before the property setters run and back to false after the last
				// one.
				problemCorrespondenceHistory.SetLoadingStatus(true);

				if (problemCorrespondenceHistory.LoadSpan.CreatedDate.Load && problemCorrespondenceHistory.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
				{
					problemCorrespondenceHistory.CreatedDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CreatedDate, System.DateTime.MinValue);
				}		
		
				if (problemCorrespondenceHistory.LoadSpan.Entry.Load && problemCorrespondenceHistory.LoadSpan.Entry.State != LoadSpanState.Dirty)
				{
					problemCorrespondenceHistory.Entry = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Entry, String.Empty);
				}		
		
				if (problemCorrespondenceHistory.LoadSpan.ProblemNumber.Load && problemCorrespondenceHistory.LoadSpan.ProblemNumber.State != LoadSpanState.Dirty)
				{
					problemCorrespondenceHistory.ProblemNumber = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ProblemNumber, String.Empty);
				}		
		

				int ownerIdentifier = 0;
				if (problemCorrespondenceHistory.LoadSpan.Owner.Load && problemCorrespondenceHistory.LoadSpan.Owner.State != LoadSpanState.Dirty)
				{
					ownerIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.OwnerIdentifier, 0);
							
					// An ID above 0 that differs from the current owner replaces Owner with a new
					// SupportRepresentative holding only that ID, while the same ID keeps the
					// existing object and whatever it has loaded. A value of 0 or less, such as
					// the 0 fallback, sets an empty SupportRepresentative.
					if (ownerIdentifier > 0)
					{			
						if (ownerIdentifier != problemCorrespondenceHistory.Owner.Identifier)
						{
							problemCorrespondenceHistory.Owner = new SupportRepresentative(ownerIdentifier);			
						}
					}
					else
					{
						problemCorrespondenceHistory.Owner = new SupportRepresentative();						
					}			
				}
				
				problemCorrespondenceHistory.SetLoadingStatus(false);
			}
			return problemCorrespondenceHistory;
		}


		/// <summary>
		/// With paging on, StartRowIndex 20 and MaximumRows 10, the result is SELECT cols FROM
		/// (SELECT cols, ROW_NUMBER() OVER(ORDER BY PROBLEM_CORRESPONDENCE_HISTORY.ID) as RowNum
		/// FROM PROBLEM_CORRESPONDENCE_HISTORY joins where) as PROBLEM_CORRESPONDENCE_HISTORY WHERE
		/// RowNum BETWEEN 21 AND 30 ORDER BY RowNum.
		/// </summary>
		protected string GetSelectStatement(ProblemCorrespondenceHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{			
			this.ValidateLoadSpan(loadSpan, "loadSpan");
		
			StringBuilder selectStatement = new StringBuilder("SELECT ");

			string selectColumns = GetColumnsToSelect(loadSpan);
			selectStatement.Append(selectColumns);

			// ROW_NUMBER numbers the rows in sort order, falling back to the table's ID, so paging
			// has a fixed order even without a sort expression.
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");
				if (String.IsNullOrEmpty(entityQuery.SortExpression))
				{
					selectStatement.Append(String.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					selectStatement.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
				}
				selectStatement.Append(") as RowNum");
			}

			selectStatement.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);
			
			if (entityQuery != null)
			{
				selectStatement.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				selectStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}
			
			// When paging, the sort already drives ROW_NUMBER, so the inner query, which becomes a
			// derived table, gets no ORDER BY of its own.
			if (entityQuery != null && !String.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				selectStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// The outer SELECT reuses the column list qualified by table name, which resolves
				// because the derived table is aliased with that table name. StartRowIndex is
				// zero-based, hence the +1 on the lower bound.
				selectStatement.Insert(0, String.Format("SELECT {0} FROM (", selectColumns));
				selectStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return selectStatement.ToString();
		}

		/// <summary>
		/// With only Entry set to load and not dirty, this returns
		/// PROBLEM_CORRESPONDENCE_HISTORY.ID, PROBLEM_CORRESPONDENCE_HISTORY.[ENTRY].
		/// </summary>
		protected string GetColumnsToSelect(ProblemCorrespondenceHistoryLoadSpan loadSpan)
		{
			StringBuilder columns = new StringBuilder();
			
			// ID is always selected first, so the code that builds entities from a reader can
			// always read the identifier.
			columns.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
	
			if (loadSpan.CreatedDate.Load && loadSpan.CreatedDate.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CreatedDate);
			}	
	
			if (loadSpan.Entry.Load && loadSpan.Entry.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Entry);
			}	
	
			if (loadSpan.ProblemNumber.Load && loadSpan.ProblemNumber.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ProblemNumber);
			}	
	
			if (loadSpan.Owner.Load && loadSpan.Owner.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.OwnerIdentifier);
			}

			return columns.ToString();
		}
		
		#endregion
		
		#region DataDefinitionsBase Inner Class
		
		/// <summary>
		/// Holds the column names of the table, the parameter type of each column, and the
		/// translators EntityQuery uses for property names in joins, where clauses and sort
		/// expressions.
		/// </summary>
		internal class DataDefinitionsBase
		{
			public const string Table = "PROBLEM_CORRESPONDENCE_HISTORY";
			public const string Identifier = "ID";
			public const string CreatedDate = "DT_CREATED";
			public const string Entry = "ENTRY";
			public const string ProblemNumber = "PROBLEM_NUMBER";
			public const string OwnerIdentifier = "ID_OWNER";
			
			
			/// <summary>
			/// ProblemNumber parameters are declared as VarChar of size 50 and Entry as Text; the
			/// identifier columns are Int32.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(DataDefinitionsBase.Identifier, ParameterType.Int32);
			public static readonly ColumnInfo CreatedDateColumn = new ColumnInfo(DataDefinitionsBase.CreatedDate, ParameterType.DateTime, 8);
			public static readonly ColumnInfo EntryColumn = new ColumnInfo(DataDefinitionsBase.Entry, ParameterType.Text);
			public static readonly ColumnInfo ProblemNumberColumn = new ColumnInfo(DataDefinitionsBase.ProblemNumber, ParameterType.VarChar, 50);
			public static readonly ColumnInfo OwnerIdentifierColumn = new ColumnInfo(DataDefinitionsBase.OwnerIdentifier, ParameterType.Int32);

			/// <summary>
			/// Turns a property name, alone or followed by a space and more text, into a qualified
			/// column: with no alias, CreatedDate DESC becomes
			/// PROBLEM_CORRESPONDENCE_HISTORY.DT_CREATED DESC. Owner.X goes to
			/// SupportRepresentativeProviderBase with the alias REPS__ID_OWNER, the same one
			/// AddJoinsForPropertyName creates; any other name throws NotSupportedException.
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				if (String.IsNullOrEmpty(tableAlias))
				{
					tableAlias = DataDefinitionsBase.Table;
				}

				String tableNameDot = tableAlias + ".";
				if (valueContainingPropertyName.StartsWith("Owner."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", String.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", "REPS", DataDefinitionsBase.OwnerIdentifier));
				}
				else if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier" + " "))
				{
					// Replace changes every occurrence of the name in the text, not only the
					// leading one.
					return valueContainingPropertyName.Replace("Identifier", tableNameDot + DataDefinitionsBase.Identifier);
				}
				else if (valueContainingPropertyName.Equals("CreatedDate") || valueContainingPropertyName.StartsWith("CreatedDate" + " "))
				{
					return valueContainingPropertyName.Replace("CreatedDate", tableNameDot + DataDefinitionsBase.CreatedDate);
				}
				else if (valueContainingPropertyName.Equals("Entry") || valueContainingPropertyName.StartsWith("Entry" + " "))
				{
					return valueContainingPropertyName.Replace("Entry", tableNameDot + DataDefinitionsBase.Entry);
				}
				else if (valueContainingPropertyName.Equals("ProblemNumber") || valueContainingPropertyName.StartsWith("ProblemNumber" + " "))
				{
					return valueContainingPropertyName.Replace("ProblemNumber", tableNameDot + DataDefinitionsBase.ProblemNumber);
				}
				else
				{
					throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
				}
			}

			/// <summary>
			/// Adds at most one REPS join per alias, skipping it when an existing join already
			/// contains the alias text, then lets SupportRepresentativeProviderBase add deeper
			/// joins relative to that alias. With no alias and innerJoin false, the join is LEFT
			/// OUTER JOIN REPS AS REPS__ID_OWNER ON PROBLEM_CORRESPONDENCE_HISTORY.ID_OWNER =
			/// REPS__ID_OWNER.ID; names without the Owner. prefix add nothing.
			/// </summary>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				if (String.IsNullOrEmpty(tableAlias))
				{
					tableAlias = DataDefinitionsBase.Table;
				}

				if (valueContainingPropertyName.StartsWith("Owner."))
				{
					string joinTableAlias = String.Format("{0}__{1}", "REPS", DataDefinitionsBase.OwnerIdentifier);
					
					if (joins.TrueForAll(value => {return !value.Contains(joinTableAlias);}))
					{
						joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "REPS", joinTableAlias, tableAlias, DataDefinitionsBase.OwnerIdentifier, DataDefinitionsBase.Identifier));
					}
					
					valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", String.Empty);
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
			}
		}
		
		#endregion
	}	
}
