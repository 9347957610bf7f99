/*
 * Maps PurchaseCustomerWorkHistory entities to the PURCHASE_CUSTOMER_WORK_HISTORY table. Writes
 * build parameterized INSERT or UPDATE text from the load span's dirty properties. Reads build
 * SELECT text from the span's loadable, non-dirty columns, plus optional joins, filter, sort and
 * ROW_NUMBER paging taken from an EntityQuery. Parameters collect on the shared DataAccessService
 * and are cleared in finally blocks, so a parameter must be consumed by the next Execute before
 * clearing. Insert, Update, the Load overloads, LoadCollection and GetCollectionCount each forward
 * to a private overload with a retry flag, and rows become entities through LoadFromReader.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.LoggingManagement;
using Fenvolia.cSupport.Entities.Generated;
using CustomExceptions = Fenvolia.Exceptions;
using System.Data;
using Fenvolia.Data.Access;

namespace Fenvolia.cSupport.Providers.Generated
{ 
	/// <summary>
	/// Relies on ProviderBase for the Validate helpers and for DataAccessService, whose parameter
	/// list is shared state between the methods below.
	/// </summary>
	internal abstract class PurchaseCustomerWorkHistoryProviderBase : ProviderBase
	{
		/// <summary>
		/// Builds an entity that holds only the identifier and span, then fills it. A missing row
		/// raises EntryNotFoundException from the private Load instead of returning null.
		/// </summary>
		internal virtual PurchaseCustomerWorkHistory Get(System.Int32 identifier, PurchaseCustomerWorkHistoryLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");
			PurchaseCustomerWorkHistory purchaseCustomerWorkHistory = new PurchaseCustomerWorkHistory(identifier, loadSpan);
			return Load(purchaseCustomerWorkHistory);
		}

		/// <summary>
		/// Load writes onto the instance passed in, so its return value is not needed here; the
		/// instance must really be a PurchaseCustomerWorkHistory because Load casts it before
		/// reading.
		/// </summary>
		internal virtual void Fill(PurchaseCustomerWorkHistoryBase purchaseCustomerWorkHistory)
		{
			Load(purchaseCustomerWorkHistory);
		}

		internal virtual void Insert(PurchaseCustomerWorkHistory purchaseCustomerWorkHistory)
		{
			Insert(purchaseCustomerWorkHistory, true);
		}

		/// <summary>
		/// Writes only dirty properties. The column list and the VALUES list are built in step, so
		/// the nth column always pairs with the nth parameter name.
		/// </summary>
		private void Insert(PurchaseCustomerWorkHistory purchaseCustomerWorkHistory, bool reTryOnSqlException)
		{
			ValidateEntity(purchaseCustomerWorkHistory, "purchaseCustomerWorkHistory", false);
			ValidateLoadSpan(purchaseCustomerWorkHistory.LoadSpan, "purchaseCustomerWorkHistory.LoadSpan");
			
			// Stays 0 when the retry path returns early; in that case the nested call has already
			// set the identifier on the entity.
			Int32 identifier = 0;
			try
			{
				StringBuilder insertStatement = new StringBuilder("INSERT INTO PURCHASE_CUSTOMER_WORK_HISTORY");
				// With nothing dirty the statement becomes "INSERT INTO
				// PURCHASE_CUSTOMER_WORK_HISTORY DEFAULT VALUES", so table defaults fill every
				// column.
				if (purchaseCustomerWorkHistory.LoadSpan.IsDirty)
				{
					insertStatement.Append(" (");
					StringBuilder values = new StringBuilder(" VALUES (");
					
					if (purchaseCustomerWorkHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
					{
						// DateTime.MinValue is treated as "no date" and stored as NULL rather than
						// as the earliest possible date.
						if (purchaseCustomerWorkHistory.CreatedDate == DateTime.MinValue)
						{
							DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, purchaseCustomerWorkHistory.CreatedDate);
						}
						
						insertStatement.AppendFormat("[{0}],", "DT_CREATED");
						values.Append("@CreatedDate,");
					}	
					if (purchaseCustomerWorkHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
					{
						// A null string is sent as DBNull.Value so that the parameter carries an
						// SQL NULL.
						if (purchaseCustomerWorkHistory.Entry == null)
						{
							DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, purchaseCustomerWorkHistory.Entry);
						}
						
						insertStatement.AppendFormat("[{0}],", "ENTRY");
						values.Append("@Entry,");
					}	
					if (purchaseCustomerWorkHistory.LoadSpan.PurchaseNumber.State == LoadSpanState.Dirty)
					{
						if (purchaseCustomerWorkHistory.PurchaseNumber == null)
						{
							DataAccessService.AddParameter("@PurchaseNumber", DataDefinitionsBase.PurchaseNumberColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@PurchaseNumber", DataDefinitionsBase.PurchaseNumberColumn, purchaseCustomerWorkHistory.PurchaseNumber);
						}
						
						insertStatement.AppendFormat("[{0}],", "PURCHASE_NUMBER");
						values.Append("@PurchaseNumber,");
					}	
					if (purchaseCustomerWorkHistory.LoadSpan.Owner.State == LoadSpanState.Dirty)
					{
						// An Owner that is null or still new has no stored row to point at, so the
						// foreign key is written as NULL.
						if (purchaseCustomerWorkHistory.Owner == null || purchaseCustomerWorkHistory.Owner.IsNew)
						{
							DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, purchaseCustomerWorkHistory.Owner.Identifier);
						}
						
						insertStatement.AppendFormat("[{0}],", "ID_OWNER");
						values.Append("@OwnerIdentifier,");
					}	
					// Strips the trailing comma from both lists. For example, with CreatedDate and
					// Entry dirty the result is "INSERT INTO PURCHASE_CUSTOMER_WORK_HISTORY
					// ([DT_CREATED],[ENTRY]) VALUES (@CreatedDate,@Entry)".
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

				// Output parameter that receives SCOPE_IDENTITY(), the identity value created in
				// the same scope as the insert, because both run in one batch.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int, 4);
				
				insertStatement.Append(" SET @identifier = SCOPE_IDENTITY()");
				DataAccessService.Execute(CommandType.Text, insertStatement.ToString());
				
				// Must be read here, before the finally block clears the parameter list.
				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException e)
			{
				// If a deadlock occurred, the insert statment will be executed one more time.
				if (reTryOnSqlException && e.Number == 1205)
				{
					// Error 1205 is SQL Server's deadlock-victim error. Parameters are cleared
					// first because the nested call re-adds the same names, and the nested call
					// passes false so at most one retry happens.
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, CustomExceptions.ExceptionManager.BuildMessage(e)), LogEntryLevel.Informational);
					DataAccessService.ClearParameters();
					Insert(purchaseCustomerWorkHistory, false);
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

			// Runs only after a successful first attempt; on the retry path the return above skips
			// it.
			purchaseCustomerWorkHistory.SetIdentifier(identifier);
		}

		internal virtual void Update(PurchaseCustomerWorkHistory purchaseCustomerWorkHistory)
		{
			Update(purchaseCustomerWorkHistory, true);
		}

		/// <summary>
		/// Returns without touching the database when IsBaseDirty is false. Otherwise it builds a
		/// SET list of the dirty columns only and targets the row by its identifier.
		/// </summary>
		private void Update(PurchaseCustomerWorkHistory purchaseCustomerWorkHistory, bool reTryOnSqlException)
		{
			ValidateEntity(purchaseCustomerWorkHistory, "purchaseCustomerWorkHistory");
			ValidateLoadSpan(purchaseCustomerWorkHistory.LoadSpan, "purchaseCustomerWorkHistory.LoadSpan");
			if (!purchaseCustomerWorkHistory.LoadSpan.IsBaseDirty) return;

			StringBuilder updateStatement = new StringBuilder("UPDATE PURCHASE_CUSTOMER_WORK_HISTORY SET ");

			try
			{
				if (purchaseCustomerWorkHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
				{
					// As in Insert, DateTime.MinValue is stored as NULL.
					if (purchaseCustomerWorkHistory.CreatedDate == DateTime.MinValue)
					{
						DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, purchaseCustomerWorkHistory.CreatedDate);
					}
					
					updateStatement.AppendFormat("[{0}]{1}", "DT_CREATED", " = @CreatedDate,");
				}	
				if (purchaseCustomerWorkHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, purchaseCustomerWorkHistory.Entry);
					
					updateStatement.AppendFormat("[{0}]{1}", "ENTRY", " = @Entry,");
				}	
				if (purchaseCustomerWorkHistory.LoadSpan.PurchaseNumber.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@PurchaseNumber", DataDefinitionsBase.PurchaseNumberColumn, purchaseCustomerWorkHistory.PurchaseNumber);
					
					updateStatement.AppendFormat("[{0}]{1}", "PURCHASE_NUMBER", " = @PurchaseNumber,");
				}	
				if (purchaseCustomerWorkHistory.LoadSpan.Owner.State == LoadSpanState.Dirty)
				{
					// A null or new Owner clears the foreign key, matching Insert.
					if (purchaseCustomerWorkHistory.Owner == null || purchaseCustomerWorkHistory.Owner.IsNew)
					{
						DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, purchaseCustomerWorkHistory.Owner.Identifier);
					}
					
					updateStatement.AppendFormat("[{0}]{1}", "ID_OWNER", " = @OwnerIdentifier,");
				}	
				// Removes the last comma. For example, with only PurchaseNumber dirty the text is
				// "UPDATE PURCHASE_CUSTOMER_WORK_HISTORY SET [PURCHASE_NUMBER] = @PurchaseNumber
				// WHERE ID = @identifier".
				updateStatement.Remove(updateStatement.Length - 1, 1);
				updateStatement.Append(" WHERE ID = @identifier");

				// Added after the SET parameters; parameters bind by name, so their order does not
				// matter.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, purchaseCustomerWorkHistory.Identifier);

				DataAccessService.Execute(CommandType.Text, updateStatement.ToString());
			}
			catch (SqlException e)
			{
				// If a deadlock occurred, the update statment will be executed one more time.
				if (reTryOnSqlException && e.Number == 1205)
				{
					// Same one-shot deadlock retry as Insert, with the parameters cleared before
					// the statement is rebuilt.
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, CustomExceptions.ExceptionManager.BuildMessage(e)), LogEntryLevel.Informational);
					DataAccessService.ClearParameters();
					Update(purchaseCustomerWorkHistory, false);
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

		protected PurchaseCustomerWorkHistory Load(PurchaseCustomerWorkHistoryBase purchaseCustomerWorkHistory)
		{
			ValidateEntity(purchaseCustomerWorkHistory, "purchaseCustomerWorkHistory");

			EntityQuery entityQuery = new EntityQuery();
			// Resolves to "PURCHASE_CUSTOMER_WORK_HISTORY.ID = @identifier", qualified so that it
			// stays unambiguous when joins are added.
			entityQuery.CustomWhereCondition = String.Format("{0}.{1} = @identifier", "PURCHASE_CUSTOMER_WORK_HISTORY", "ID");
			
			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, purchaseCustomerWorkHistory.Identifier);
			
				return Load(purchaseCustomerWorkHistory, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		protected PurchaseCustomerWorkHistory Load(PurchaseCustomerWorkHistoryBase purchaseCustomerWorkHistory, EntityQuery entityQuery)
		{
			return Load(purchaseCustomerWorkHistory, entityQuery, true);
		}

		/// <summary>
		/// Uses only the first row. EntryNotFoundException is not a SqlException, so a missing row
		/// is never retried.
		/// </summary>
		private PurchaseCustomerWorkHistory Load(PurchaseCustomerWorkHistoryBase purchaseCustomerWorkHistory, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(purchaseCustomerWorkHistory, "purchaseCustomerWorkHistory");
			IDataReader reader = null;
			
			try
			{
				reader = GetReader(purchaseCustomerWorkHistory.LoadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					return LoadFromReader((PurchaseCustomerWorkHistory)purchaseCustomerWorkHistory, reader);
				}
				else
				{
					var e = new CustomExceptions.EntryNotFoundException("No entry was found for the supplied Identifier.");
					// Carries the requested identifier so that callers can report which row was
					// missing.
					e.AdditionalInformation.Add("Identifier", purchaseCustomerWorkHistory.Identifier.ToString());
					throw e;
				}
			}
			catch (SqlException e)
			{
				// If a deadlock occurred, the select statment will be executed one more time.
				if (reTryOnSqlException && e.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, CustomExceptions.ExceptionManager.BuildMessage(e)), LogEntryLevel.Informational);
					// Closes the first reader before the nested call opens a new one.
					if (reader != null) reader.Close();
					return Load(purchaseCustomerWorkHistory, entityQuery, false);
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

		protected PurchaseCustomerWorkHistory Load(PurchaseCustomerWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Builds a new entity from the ID column of the first row. Unlike the entity overload, it
		/// returns null when there is no row, and any further rows are ignored.
		/// </summary>
		private PurchaseCustomerWorkHistory Load(PurchaseCustomerWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			IDataReader reader = null;

			try
			{
				reader = GetReader(loadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					return LoadFromReader(new PurchaseCustomerWorkHistory(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan), reader);
				}

				return null;
			}
			catch (SqlException e)
			{
				// If a deadlock occurred, the select statment will be executed one more time.
				if (reTryOnSqlException && e.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, CustomExceptions.ExceptionManager.BuildMessage(e)), LogEntryLevel.Informational);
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
		/// The timeout comes from the query's SqlTimeout, or 30 when no query is given.
		/// </summary>
		protected virtual PurchaseCustomerWorkHistoryCollection LoadCollection(PurchaseCustomerWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			return LoadCollection(loadSpan, entityQuery, 30);
		}

		protected virtual PurchaseCustomerWorkHistoryCollection LoadCollection(PurchaseCustomerWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Returns an empty collection, not null, when nothing matches. IsLoading stays true while
		/// the rows are added and is reset once the reader is exhausted.
		/// </summary>
		private PurchaseCustomerWorkHistoryCollection LoadCollection(PurchaseCustomerWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			IDataReader reader = null;
			PurchaseCustomerWorkHistoryCollection purchaseCustomerWorkHistoryCollection = new PurchaseCustomerWorkHistoryCollection();
			
			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);

				if (reader != null && reader.Read())
				{
					purchaseCustomerWorkHistoryCollection.IsLoading = true;
					
					PurchaseCustomerWorkHistory purchaseCustomerWorkHistory;
					
					do
					{
						// Each row gets its own entity that shares the same load span instance;
						// the ID defaults to 0 if the column reads as empty.
						purchaseCustomerWorkHistory = new PurchaseCustomerWorkHistory(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
						purchaseCustomerWorkHistoryCollection.Add(LoadFromReader(purchaseCustomerWorkHistory, reader));
					}
					while (reader.Read());
					
					purchaseCustomerWorkHistoryCollection.IsLoading = false;
				}

				return purchaseCustomerWorkHistoryCollection;
			}
			catch (SqlException e)
			{
				// If a deadlock occurred, the select statment will be executed one more time.
				if (reTryOnSqlException && e.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, CustomExceptions.ExceptionManager.BuildMessage(e)), LogEntryLevel.Informational);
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
				// If needed, close the reader
				if (reader != null) reader.Close();
			}
		}

		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			}
			
			return GetCollectionCount(entityQuery, 30);
		}

		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Counts with the same joins and filter as GetSelectStatement but without sorting or
		/// paging. With no query the text is "SELECT COUNT(PURCHASE_CUSTOMER_WORK_HISTORY.ID) FROM
		/// PURCHASE_CUSTOMER_WORK_HISTORY".
		/// </summary>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder countStatement = new StringBuilder();
			
			countStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", "PURCHASE_CUSTOMER_WORK_HISTORY", "ID");
			
			if (entityQuery != null)
			{
				countStatement.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				countStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			try
			{
				// COUNT yields an SQL int, which arrives boxed as Int32, so the direct cast
				// matches.
				return (Int32)DataAccessService.ExecuteScalar(CommandType.Text, countStatement.ToString(), commandTimeout);
			}
			catch (SqlException e)
			{
				if (reTryOnSqlException && e.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, CustomExceptions.ExceptionManager.BuildMessage(e)), LogEntryLevel.Informational);
					// The retry reuses the statement text unchanged.
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}

		protected IDataReader GetReader(PurchaseCustomerWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return GetReader(loadSpan, entityQuery, 30); // 30 set as a default.
		}

		protected IDataReader GetReader(PurchaseCustomerWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			IDataReader dataReader = null;
			String selectStatement = GetSelectStatement(loadSpan, entityQuery);

			DataAccessService.Execute(CommandType.Text, selectStatement, out dataReader, commandTimeout);
			return dataReader;
		}

		/// <summary>
		/// Copies only columns that the span loads and that are not dirty. These are exactly the
		/// columns GetColumnsToSelect adds, so every read matches a selected column and unsaved
		/// edits are not overwritten. When LoadProperties is false, the entity keeps only its
		/// identifier.
		/// </summary>
		protected PurchaseCustomerWorkHistory LoadFromReader(PurchaseCustomerWorkHistory purchaseCustomerWorkHistory, IDataReader reader)
		{
			ValidateEntity(purchaseCustomerWorkHistory, "purchaseCustomerWorkHistory");
			
			if (purchaseCustomerWorkHistory.LoadSpan.LoadProperties)
			{
				// Set private loading variable on entity
				purchaseCustomerWorkHistory.SetLoadingStatus(true);

				
				if (purchaseCustomerWorkHistory.LoadSpan.CreatedDate.Load && purchaseCustomerWorkHistory.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
				{									
					purchaseCustomerWorkHistory.CreatedDate = DataAccessHelper.GetValueFromReader(reader, "DT_CREATED", DateTime.MinValue);
				}
				if (purchaseCustomerWorkHistory.LoadSpan.Entry.Load && purchaseCustomerWorkHistory.LoadSpan.Entry.State != LoadSpanState.Dirty)
				{									
					purchaseCustomerWorkHistory.Entry = DataAccessHelper.GetValueFromReader(reader, "ENTRY", String.Empty);
				}
				if (purchaseCustomerWorkHistory.LoadSpan.PurchaseNumber.Load && purchaseCustomerWorkHistory.LoadSpan.PurchaseNumber.State != LoadSpanState.Dirty)
				{									
					purchaseCustomerWorkHistory.PurchaseNumber = DataAccessHelper.GetValueFromReader(reader, "PURCHASE_NUMBER", String.Empty);
				}
				{ 
					Int32 reference = 0;

					if (purchaseCustomerWorkHistory.LoadSpan.Owner.Load && purchaseCustomerWorkHistory.LoadSpan.Owner.State != LoadSpanState.Dirty)
					{
										
						reference = DataAccessHelper.GetValueFromReader(reader, "ID_OWNER", 0);

						// A positive ID replaces Owner only when it differs, so an attached Owner
						// with the same ID is kept. For example, a current owner of 7 and a column
						// value of 7 leaves Owner unchanged, while 9 gives new
						// SupportRepresentative(9). A value of 0 or less gives an empty
						// SupportRepresentative.
						if (reference > 0)
						{
							if (reference != purchaseCustomerWorkHistory.Owner.Identifier)
							{
								purchaseCustomerWorkHistory.Owner = new SupportRepresentative(reference);
							}
						}
						else
						{
							purchaseCustomerWorkHistory.Owner = new SupportRepresentative();
						}
					}
				}

				// Don't forget to turn off loading 
				purchaseCustomerWorkHistory.SetLoadingStatus(false);
			}

			return purchaseCustomerWorkHistory;
		}

		/// <summary>
		/// Without paging, the text is "SELECT cols FROM PURCHASE_CUSTOMER_WORK_HISTORY", then
		/// joins, the where clause and ORDER BY. With paging, that query plus a RowNum column is
		/// wrapped in an outer SELECT that filters on RowNum.
		/// </summary>
		protected String GetSelectStatement(PurchaseCustomerWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			StringBuilder selectStatement = new StringBuilder("SELECT ");
			
			String columnsToSelect = GetColumnsToSelect(loadSpan);
			selectStatement.Append(columnsToSelect);

			// ROW_NUMBER follows the query's sort, or the ID column when no sort is given, so
			// every page has a stable order.
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");
				
				if (String.IsNullOrEmpty(entityQuery.SortExpression))
				{
					selectStatement.Append(String.Format("{0}.{1}", "PURCHASE_CUSTOMER_WORK_HISTORY", "ID"));
				}
				else
				{
					selectStatement.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
				}

				selectStatement.Append(") as RowNum");
			}

			selectStatement.AppendFormat(" FROM {0} ", "PURCHASE_CUSTOMER_WORK_HISTORY");
			
			if (entityQuery != null)
			{
				selectStatement.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				selectStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			// Skipped when paging, because the order then comes from ROW_NUMBER and SQL Server
			// rejects ORDER BY inside a derived table without TOP.
			if (entityQuery != null && !String.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				selectStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// The derived table is given the table's own name as its alias, so the qualified
				// column names in the outer SELECT still resolve.
				selectStatement.Insert(0, String.Format("SELECT {0} FROM (", columnsToSelect));
				// The bounds are one-based and inclusive. For example, StartRowIndex 20 and
				// MaximumRows 10 give "RowNum BETWEEN 21 AND 30".
				selectStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", "PURCHASE_CUSTOMER_WORK_HISTORY", (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return selectStatement.ToString();
		}

		/// <summary>
		/// ID always comes first because every entity is built from the "ID" column. The other
		/// columns are bracketed and qualified, and dirty ones are left out so that edits survive a
		/// reload.
		/// </summary>
		protected String GetColumnsToSelect(PurchaseCustomerWorkHistoryLoadSpan loadSpan)
		{
			StringBuilder columnsToSelect = new StringBuilder();
			columnsToSelect.AppendFormat("{0}.{1}", "PURCHASE_CUSTOMER_WORK_HISTORY", "ID");
			
			if (loadSpan.CreatedDate.Load && loadSpan.CreatedDate.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", "PURCHASE_CUSTOMER_WORK_HISTORY", "DT_CREATED");
			}
			if (loadSpan.Entry.Load && loadSpan.Entry.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", "PURCHASE_CUSTOMER_WORK_HISTORY", "ENTRY");
			}
			if (loadSpan.PurchaseNumber.Load && loadSpan.PurchaseNumber.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", "PURCHASE_CUSTOMER_WORK_HISTORY", "PURCHASE_NUMBER");
			}
			if (loadSpan.Owner.Load && loadSpan.Owner.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", "PURCHASE_CUSTOMER_WORK_HISTORY", "ID_OWNER");
			}
	
			return columnsToSelect.ToString();
		}

		/// <summary>
		/// Holds column names and typed ColumnInfo values for parameters, and two static methods
		/// that EntityQuery calls back to turn property names into SQL.
		/// </summary>
		internal class DataDefinitionsBase
		{		
			public const string Table = "PURCHASE_CUSTOMER_WORK_HISTORY";
			
			public const string Identifier = "ID";
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int);
			public const string CreatedDate = "DT_CREATED";
			public static readonly ColumnInfo CreatedDateColumn = new ColumnInfo("DT_CREATED", ParameterType.DateTime, 8);
			public const string Entry = "ENTRY";
			public static readonly ColumnInfo EntryColumn = new ColumnInfo("ENTRY", ParameterType.Text);
			public const string PurchaseNumber = "PURCHASE_NUMBER";
			public static readonly ColumnInfo PurchaseNumberColumn = new ColumnInfo("PURCHASE_NUMBER", ParameterType.String, 50);
			public const string OwnerIdentifier = "ID_OWNER";
			public static readonly ColumnInfo OwnerIdentifierColumn = new ColumnInfo("ID_OWNER", ParameterType.Int);

			/// <summary>
			/// Accepts a bare property name or one followed by a space, for example "CreatedDate
			/// DESC", which becomes "PURCHASE_CUSTOMER_WORK_HISTORY.DT_CREATED DESC" when no alias
			/// is given. A path starting with "Owner." is passed to the representative definitions
			/// under the alias "REPS__ID_OWNER", and anything else throws NotSupportedException.
			/// </summary>
			public static String ResolvePropertyName(string valueContainingPropertyName, String tableAlias)
			{
				if (String.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}

				String columnAlias = tableAlias + ".";

				// Checked first, so "Owner.Identifier" resolves against the joined table and not
				// against this table's Identifier.
				if (valueContainingPropertyName.StartsWith("Owner."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", String.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", "REPS", OwnerIdentifier));
				}
				else if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", columnAlias + Identifier);
				}
				else if (valueContainingPropertyName.Equals("CreatedDate") || valueContainingPropertyName.StartsWith("CreatedDate "))
				{
					return valueContainingPropertyName.Replace("CreatedDate", columnAlias + CreatedDate);
				}
				else if (valueContainingPropertyName.Equals("Entry") || valueContainingPropertyName.StartsWith("Entry "))
				{
					return valueContainingPropertyName.Replace("Entry", columnAlias + Entry);
				}
				else if (valueContainingPropertyName.Equals("PurchaseNumber") || valueContainingPropertyName.StartsWith("PurchaseNumber "))
				{
					return valueContainingPropertyName.Replace("PurchaseNumber", columnAlias + PurchaseNumber);
				}
				throw new NotSupportedException(String.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}

			/// <summary>
			/// Only paths starting with "Owner." add a join; every other name adds nothing. The
			/// join is added only if no existing join string contains the alias, so several Owner.*
			/// properties share one join.
			/// </summary>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, Boolean innerJoin, String tableAlias)
			{
				if (String.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}

				String joinTableAlias = null;

				if (valueContainingPropertyName.StartsWith("Owner."))
				{
					joinTableAlias = String.Format("{0}__{1}", "REPS", OwnerIdentifier);
					
					if (joins.TrueForAll(delegate(String value)
					{
						return value.Contains(joinTableAlias) == false;
					}))
					{
						// Produces, for example, " LEFT OUTER JOIN REPS AS REPS__ID_OWNER ON
						// PURCHASE_CUSTOMER_WORK_HISTORY.ID_OWNER = REPS__ID_OWNER.ID".
						joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "REPS", joinTableAlias, tableAlias, OwnerIdentifier, Identifier));
					}
					
					valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", String.Empty);
					// Recurses with the join alias, so that nested paths can add joins relative to
					// the representative table.
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
			}
		}
	}
}
