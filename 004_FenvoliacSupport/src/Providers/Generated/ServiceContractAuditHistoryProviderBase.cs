/*
 * Maps ServiceContractAuditHistory entities to and from the SERVICE_CONTRACT_AUDIT_HISTORY table
 * using SQL text built at run time. Insert and Update turn the fields the load span marks dirty
 * into column lists and named parameters on the shared DataAccessService. Reads go through
 * GetSelectStatement and GetReader, then LoadFromReader copies each row into an entity. Parameters
 * are shared state: they are added before a statement runs and cleared in finally blocks, so
 * callers must not leave stale ones behind. Each public operation retries once when SQL Server
 * reports error 1205.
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
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// Holds the per-entity SQL logic; callers create entities through Get or the protected Load
	/// and LoadCollection overloads, and save them through Insert and Update.
	/// </summary>
	internal abstract class ServiceContractAuditHistoryProviderBase : ProviderBase
	{
		#region Get Methods

		/// <summary>
		/// Builds an entity that carries only the identifier and load span, then lets Load fill it.
		/// Load throws EntryNotFoundException when no row has that identifier, so Get never returns
		/// null.
		/// </summary>
		internal virtual ServiceContractAuditHistory Get(int identifier, ServiceContractAuditHistoryLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			var entity = new ServiceContractAuditHistory(identifier, loadSpan);
			return Load(entity);
		}

		/// <summary>
		/// Reloads an existing entity in place. The object must really be a
		/// ServiceContractAuditHistory, because LoadFromReader is reached through a cast to that
		/// type.
		/// </summary>
		internal virtual void Fill(cSupport.Entities.Generated.ServiceContractAuditHistoryBase serviceContractAuditHistory)
		{
			Load(serviceContractAuditHistory);
		}

		#endregion

		#region Insert Methods

		internal virtual void Insert(ServiceContractAuditHistory serviceContractAuditHistory)
		{
			Insert(serviceContractAuditHistory, true);
		}

		/// <summary>
		/// The flag allows exactly one retry. The recursive call passes false, so a second error
		/// 1205 is rethrown.
		/// </summary>
		private void Insert(ServiceContractAuditHistory serviceContractAuditHistory, bool reTryOnSqlException)
		{
			ValidateEntity(serviceContractAuditHistory, "serviceContractAuditHistory", false);
			ValidateLoadSpan(serviceContractAuditHistory.LoadSpan, "serviceContractAuditHistory.LoadSpan");

			// Stays 0 unless the statement runs and the output parameter is read back.
			int identifier = 0;
			try
			{
				// The column list goes into sql and the matching parameter names go into
				// valuesSql. Each field appends to both in the same order, so the two lists line
				// up position by position.
				var sql = new StringBuilder("INSERT INTO SERVICE_CONTRACT_AUDIT_HISTORY");

				#region Write Insert Statement

				// With nothing dirty the statement becomes "INSERT INTO
				// SERVICE_CONTRACT_AUDIT_HISTORY DEFAULT VALUES", and only the identity is read
				// back.
				if (serviceContractAuditHistory.LoadSpan.IsDirty)
				{
					sql.Append(" (");
					var valuesSql = new StringBuilder(" VALUES (");

					#region CreatedDate

					// DateTime.MinValue is the in-memory "no date" value, so it is stored as NULL
					// rather than as a real date.
					if (serviceContractAuditHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
					{
						if (serviceContractAuditHistory.CreatedDate == DateTime.MinValue)
							DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, serviceContractAuditHistory.CreatedDate);

						sql.AppendFormat("[{0}],", DataDefinitionsBase.CreatedDate);
						valuesSql.Append("@CreatedDate,");
					}

					#endregion

					#region Entry

					if (serviceContractAuditHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
					{
						if (serviceContractAuditHistory.Entry == null)
							DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, serviceContractAuditHistory.Entry);

						sql.AppendFormat("[{0}],", DataDefinitionsBase.Entry);
						valuesSql.Append("@Entry,");
					}

					#endregion

					#region Owner

					if (serviceContractAuditHistory.LoadSpan.Owner.State == LoadSpanState.Dirty)
					{
						// A referenced entity that is new has no database identifier yet, so the
						// foreign key is written as NULL.
						if (serviceContractAuditHistory.Owner == null || serviceContractAuditHistory.Owner.IsNew)
							DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, serviceContractAuditHistory.Owner.Identifier);

						sql.AppendFormat("[{0}],", DataDefinitionsBase.OwnerIdentifier);
						valuesSql.Append("@OwnerIdentifier,");
					}

					#endregion

					#region ServiceContract

					if (serviceContractAuditHistory.LoadSpan.ServiceContract.State == LoadSpanState.Dirty)
					{
						if (serviceContractAuditHistory.ServiceContract == null || serviceContractAuditHistory.ServiceContract.IsNew)
							DataAccessService.AddParameter("@ServiceContractIdentifier", DataDefinitionsBase.ServiceContractIdentifierColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@ServiceContractIdentifier", DataDefinitionsBase.ServiceContractIdentifierColumn, serviceContractAuditHistory.ServiceContract.Identifier);

						sql.AppendFormat("[{0}],", DataDefinitionsBase.ServiceContractIdentifier);
						valuesSql.Append("@ServiceContractIdentifier,");
					}

					#endregion

					// Each column and each value was appended with a trailing comma; the last
					// comma is dropped before the lists are closed. For example
					// "([DT_CREATED],[ENTRY]," becomes "([DT_CREATED],[ENTRY])".
					sql.Remove(sql.Length - 1, 1);
					valuesSql.Remove(valuesSql.Length - 1, 1);

					valuesSql.Append(")");
					sql.Append(")");

					sql.Append(valuesSql.ToString());
				}
				else
				{
					sql.Append(" DEFAULT VALUES");
				}

				// The output parameter is set in the same batch as the insert. SCOPE_IDENTITY()
				// therefore returns the identity generated by this INSERT, not one produced
				// elsewhere.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int, 4);
				sql.Append(" SET @identifier = SCOPE_IDENTITY()");

				DataAccessService.Execute(CommandType.Text, sql.ToString());
				DataAccessService.GetParameterValue("@identifier", out identifier);

				#endregion
			}
			catch (SqlException sx)
			{
				#region SQL Deadlock and/or Timeout Handling

				// Only SQL error number 1205 is retried, and only on the first attempt; every
				// other SqlException propagates unchanged.
				if (reTryOnSqlException && ((sx.Number == 1205)))
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sx)), LogEntryLevel.Warning);
					// The retry adds the same parameter names again, so the ones from the failed
					// attempt are removed first.
					DataAccessService.ClearParameters();

					// The inner call stores the new identifier itself. The return skips the
					// SetIdentifier below, which would otherwise overwrite it with the 0 left in
					// this frame.
					Insert(serviceContractAuditHistory, false);
					return;
				}
				else
				{
					throw;
				}

				#endregion
			}
			finally
			{
				DataAccessService.ClearParameters();
			}

			// Runs only after a successful execute, so a failed insert leaves the entity's
			// identifier unchanged.
			serviceContractAuditHistory.SetIdentifier(identifier);
		}

		#endregion

		#region Update Methods

		internal virtual void Update(ServiceContractAuditHistory serviceContractAuditHistory)
		{
			Update(serviceContractAuditHistory, true);
		}

		/// <summary>
		/// Follows the same single-retry pattern as Insert. After a successful retry, control falls
		/// through the finally block and the method ends normally.
		/// </summary>
		private void Update(ServiceContractAuditHistory serviceContractAuditHistory, bool reTryOnSqlException)
		{
			ValidateEntity(serviceContractAuditHistory, "serviceContractAuditHistory");
			ValidateLoadSpan(serviceContractAuditHistory.LoadSpan, "serviceContractAuditHistory.LoadSpan");

			// No statement is sent when no base column is dirty, so an unchanged entity costs no
			// round trip.
			if (!serviceContractAuditHistory.LoadSpan.IsBaseDirty)
				return;

			var sql = new StringBuilder("UPDATE SERVICE_CONTRACT_AUDIT_HISTORY SET ");

			try
			{
				#region CreatedDate

				if (serviceContractAuditHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
				{
					if (serviceContractAuditHistory.CreatedDate == DateTime.MinValue)
						DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
					else
						DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, serviceContractAuditHistory.CreatedDate);

					// Each assignment ends with a comma, such as "[DT_CREATED] = @CreatedDate,";
					// the trailing comma is removed before the WHERE clause is added.
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.CreatedDate, " = @CreatedDate,");
				}

				#endregion

				#region Entry

				if (serviceContractAuditHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, serviceContractAuditHistory.Entry);

					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.Entry, " = @Entry,");
				}

				#endregion

				#region Owner

				// This branch reads Owner.IsNew directly, so the dirty Owner must be non-null when
				// Update runs.
				if (serviceContractAuditHistory.LoadSpan.Owner.State == LoadSpanState.Dirty)
				{
					if (serviceContractAuditHistory.Owner.IsNew)
						DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
					else
						DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, serviceContractAuditHistory.Owner.Identifier);

					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.OwnerIdentifier, " = @OwnerIdentifier,");
				}

				#endregion

				#region ServiceContract

				if (serviceContractAuditHistory.LoadSpan.ServiceContract.State == LoadSpanState.Dirty)
				{
					if (serviceContractAuditHistory.ServiceContract.IsNew)
						DataAccessService.AddParameter("@ServiceContractIdentifier", DataDefinitionsBase.ServiceContractIdentifierColumn, DBNull.Value);
					else
						DataAccessService.AddParameter("@ServiceContractIdentifier", DataDefinitionsBase.ServiceContractIdentifierColumn, serviceContractAuditHistory.ServiceContract.Identifier);

					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.ServiceContractIdentifier, " = @ServiceContractIdentifier,");
				}

				#endregion

				sql.Remove(sql.Length - 1, 1);

				// The row is matched on the entity's own identifier, which is bound as @identifier
				// just below.
				sql.Append(" WHERE ID = @identifier");
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, serviceContractAuditHistory.Identifier);

				DataAccessService.Execute(CommandType.Text, sql.ToString());
			}
			catch (SqlException sx)
			{
				#region SQL Deadlock and/or Timeout Handling

				if (reTryOnSqlException && ((sx.Number == 1205)))
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sx)), LogEntryLevel.Warning);
					DataAccessService.ClearParameters();

					Update(serviceContractAuditHistory, false);
				}
				else
				{
					throw;
				}

				#endregion
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		#endregion Update Methods

		#region Load Methods

		protected ServiceContractAuditHistory Load(cSupport.Entities.Generated.ServiceContractAuditHistoryBase serviceContractAuditHistory)
		{
			ValidateEntity(serviceContractAuditHistory, "serviceContractAuditHistory");

			var entityQuery = new EntityQuery();
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, serviceContractAuditHistory.Identifier);
				return Load(serviceContractAuditHistory, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		protected ServiceContractAuditHistory Load(cSupport.Entities.Generated.ServiceContractAuditHistoryBase serviceContractAuditHistory, EntityQuery entityQuery)
		{
			return Load(serviceContractAuditHistory, entityQuery, true);
		}

		/// <summary>
		/// Unlike the load-span overload, this version treats a missing row as an error. It throws
		/// EntryNotFoundException and records the identifier in AdditionalInformation.
		/// </summary>
		private ServiceContractAuditHistory Load(cSupport.Entities.Generated.ServiceContractAuditHistoryBase serviceContractAuditHistory, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(serviceContractAuditHistory, "serviceContractAuditHistory");

			IDataReader reader = null;
			try
			{
				reader = GetReader(serviceContractAuditHistory.LoadSpan, entityQuery);
				// Only the first row is used; any further rows the query returns are ignored.
				if (reader != null && reader.Read())
				{
					return LoadFromReader((ServiceContractAuditHistory)serviceContractAuditHistory, reader);
				}
				else
				{
					var gx = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					gx.AdditionalInformation.Add("Identifier", serviceContractAuditHistory.Identifier.ToString());

					throw gx;
				}
			}
			catch (SqlException sx)
			{
				#region SQL Deadlock and/or Timeout Handling

				// Parameters are not cleared here, so those the caller added, such as @identifier
				// from Load(entity), are still present for the retried query.
				if (reTryOnSqlException && ((sx.Number == 1205)))
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sx)), LogEntryLevel.Warning);

					if (reader != null)
						reader.Close();

					return Load(serviceContractAuditHistory, entityQuery, false);
				}
				else
				{
					throw;
				}

				#endregion
			}
			finally
			{
				if (reader != null)
					reader.Close();
			}
		}

		protected ServiceContractAuditHistory Load(ServiceContractAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Creates the entity from the ID column of the first row. Returns null when the query
		/// matches nothing, rather than throwing.
		/// </summary>
		private ServiceContractAuditHistory Load(ServiceContractAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			try
			{
				reader = GetReader(loadSpan, entityQuery);
				if (reader != null && reader.Read())
				{
					// If ID is NULL, the fallback of 0 is used as the identifier.
					var serviceContractAuditHistory = new ServiceContractAuditHistory(DataAccessHelper.GetValueFromReader<int>(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
					return LoadFromReader(serviceContractAuditHistory, reader);
				}

				return null;
			}
			catch (SqlException sx)
			{
				#region SQL Deadlock and/or Timeout Handling

				if (reTryOnSqlException && ((sx.Number == 1205)))
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sx)), LogEntryLevel.Warning);

					if (reader != null)
						reader.Close();

					return Load(loadSpan, entityQuery, false);
				}
				else
				{
					throw;
				}

				#endregion
			}
			finally
			{
				if (reader != null)
					reader.Close();
			}
		}

		#endregion

		#region LoadCollection Methods

		/// <summary>
		/// A null query uses a 30-second command timeout; otherwise the query's SqlTimeout is used.
		/// </summary>
		protected virtual ServiceContractAuditHistoryCollection LoadCollection(ServiceContractAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			if (entityQuery != null)
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			else
				return LoadCollection(loadSpan, entityQuery, 30);
		}

		protected virtual ServiceContractAuditHistoryCollection LoadCollection(ServiceContractAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Always returns a collection, which is empty when no rows match, and never null.
		/// </summary>
		private ServiceContractAuditHistoryCollection LoadCollection(ServiceContractAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			var collection = new ServiceContractAuditHistoryCollection();
			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);
				if (reader != null && reader.Read())
				{
					// IsLoading is set around the bulk Add calls and reset after the last row. It
					// is not reset if a row throws partway through.
					collection.IsLoading = true;
					ServiceContractAuditHistory serviceContractAuditHistory = null;

					do
					{
						// Each row gets its own entity, and every entity shares the same loadSpan
						// instance passed in.
						serviceContractAuditHistory = new ServiceContractAuditHistory(DataAccessHelper.GetValueFromReader<int>(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
						collection.Add(LoadFromReader(serviceContractAuditHistory, reader));
					} while (reader.Read());

					collection.IsLoading = false;
				}

				return collection;
			}
			catch (SqlException sx)
			{
				#region SQL Deadlock and/or Timeout Handling

				if (reTryOnSqlException && ((sx.Number == 1205)))
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sx)), LogEntryLevel.Warning);

					if (reader != null)
						reader.Close();

					return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}

				#endregion
			}
			finally
			{
				if (reader != null)
					reader.Close();
			}
		}

		#endregion

		#region GetCollectionCount Methods

		/// <summary>
		/// Counting follows the same timeout rule as LoadCollection: the query's SqlTimeout, or 30
		/// seconds when the query is null.
		/// </summary>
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

		/// <summary>
		/// Counts rows using the query's joins and WHERE clause only. Sorting and paging do not
		/// apply, so the count covers every matching row, not one page.
		/// </summary>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			var sql = new StringBuilder();
			// Produces "SELECT COUNT(SERVICE_CONTRACT_AUDIT_HISTORY.ID) FROM
			// SERVICE_CONTRACT_AUDIT_HISTORY", which is then followed by any joins and the WHERE
			// clause.
			sql.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (entityQuery != null)
			{
				sql.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				sql.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			try
			{
				object result = DataAccessService.ExecuteScalar(CommandType.Text, sql.ToString(), commandTimeout);
				// COUNT returns an SQL int, which arrives as a boxed Int32 and is unboxed
				// directly.
				return (int)result;
			}
			catch (SqlException sx)
			{
				#region SQL Deadlock and/or Timeout Handling

				if (reTryOnSqlException && ((sx.Number == 1205)))
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sx)), LogEntryLevel.Warning);
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}

				#endregion
			}
		}

		#endregion

		#region GetReader Methods

		/// <summary>
		/// Always uses 30 seconds and ignores entityQuery.SqlTimeout. Both single-entity Load
		/// overloads read through this overload.
		/// </summary>
		protected IDataReader GetReader(ServiceContractAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Runs the generated SELECT and hands back the open reader. The caller owns it and must
		/// close it, as every Load method here does in finally.
		/// </summary>
		protected IDataReader GetReader(ServiceContractAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			string selectStatement = GetSelectStatement(loadSpan, entityQuery);

			DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);

			return reader;
		}

		#endregion

		#region LoadFromReader Methods

		/// <summary>
		/// Copies the current reader row into the entity. The conditions here must stay identical
		/// to those in GetColumnsToSelect, because reading a column that was not selected would
		/// fail.
		/// </summary>
		protected ServiceContractAuditHistory LoadFromReader(ServiceContractAuditHistory serviceContractAuditHistory, IDataReader reader)
		{
			ValidateEntity(serviceContractAuditHistory, "serviceContractAuditHistory");

			// With LoadProperties off, the entity is returned untouched, carrying only its
			// identifier.
			if (serviceContractAuditHistory.LoadSpan.LoadProperties)
			{
				serviceContractAuditHistory.SetLoadingStatus(true);
				// Dirty fields are skipped, so unsaved in-memory changes are not overwritten by
				// database values.
				if (serviceContractAuditHistory.LoadSpan.CreatedDate.Load && serviceContractAuditHistory.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
					serviceContractAuditHistory.CreatedDate = DataAccessHelper.GetValueFromReader<DateTime>(reader, DataDefinitionsBase.CreatedDate, DateTime.MinValue);
				if (serviceContractAuditHistory.LoadSpan.Entry.Load && serviceContractAuditHistory.LoadSpan.Entry.State != LoadSpanState.Dirty)
					serviceContractAuditHistory.Entry = DataAccessHelper.GetValueFromReader<string>(reader, DataDefinitionsBase.Entry, string.Empty);
				int identifier = 0;
				// The same identifier variable is reused for both foreign keys; each branch
				// assigns it before reading it.
				if (serviceContractAuditHistory.LoadSpan.Owner.Load && serviceContractAuditHistory.LoadSpan.Owner.State != LoadSpanState.Dirty)
				{
					identifier = DataAccessHelper.GetValueFromReader<int>(reader, DataDefinitionsBase.OwnerIdentifier, 0);

					if (identifier > 0)
					{
						// If the row points at the entity already held, the existing object is
						// kept along with whatever it has loaded. Otherwise a new entity carrying
						// only the identifier replaces it.
						if (identifier != serviceContractAuditHistory.Owner.Identifier)
							serviceContractAuditHistory.Owner = new cSupport.Entities.SupportRepresentative(identifier);
					}
					else
					{
						// A NULL or non-positive key yields a parameterless SupportRepresentative
						// rather than null. This lets later code read Owner.Identifier without a
						// null check.
						serviceContractAuditHistory.Owner = new cSupport.Entities.SupportRepresentative();
					}
				}
				if (serviceContractAuditHistory.LoadSpan.ServiceContract.Load && serviceContractAuditHistory.LoadSpan.ServiceContract.State != LoadSpanState.Dirty)
				{
					identifier = DataAccessHelper.GetValueFromReader<int>(reader, DataDefinitionsBase.ServiceContractIdentifier, 0);

					if (identifier > 0)
					{
						if (identifier != serviceContractAuditHistory.ServiceContract.Identifier)
							serviceContractAuditHistory.ServiceContract = new cSupport.Entities.ServiceContract(identifier);
					}
					else
					{
						serviceContractAuditHistory.ServiceContract = new cSupport.Entities.ServiceContract();
					}
				}

				serviceContractAuditHistory.SetLoadingStatus(false);
			}

			return serviceContractAuditHistory;
		}

		#endregion

		#region GetSelectStatement Methods

		/// <summary>
		/// Builds a plain SELECT, or a paged one when the query enables paging. Any joins and WHERE
		/// clause come from the query, with property names resolved through DataDefinitionsBase.
		/// </summary>
		protected string GetSelectStatement(ServiceContractAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			var sql = new StringBuilder("SELECT ");
			var columnsToSelect = GetColumnsToSelect(loadSpan);

			sql.Append(columnsToSelect);

			// When paging, the sort order goes into ROW_NUMBER. The query's sort expression is
			// used if present; otherwise rows are numbered by TABLE.ID.
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				sql.Append(", ROW_NUMBER() OVER(ORDER BY ");
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
					sql.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				else
					sql.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));

				sql.Append(") as RowNum");
			}

			sql.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			if (entityQuery != null)
			{
				sql.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				sql.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			// An ORDER BY is emitted only when not paging, because in the paged form the order
			// comes from RowNum.
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
				sql.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// Wraps the inner query in an outer SELECT of the same columns. The derived table
				// is aliased with the table name, so the column list, which is qualified with that
				// name, still resolves.
				sql.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
				// Converts a zero-based start into an inclusive one-based range. For example,
				// StartRowIndex 20 with MaximumRows 10 gives "WHERE RowNum BETWEEN 21 AND 30".
				sql.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return sql.ToString();
		}

		/// <summary>
		/// ID is always selected first. For a span that loads only Entry, the result is
		/// "SERVICE_CONTRACT_AUDIT_HISTORY.ID, SERVICE_CONTRACT_AUDIT_HISTORY.[ENTRY]".
		/// </summary>
		protected string GetColumnsToSelect(ServiceContractAuditHistoryLoadSpan loadSpan)
		{
			var sql = new StringBuilder();
			sql.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (loadSpan.CreatedDate.Load && loadSpan.CreatedDate.State != LoadSpanState.Dirty)
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CreatedDate);
			if (loadSpan.Entry.Load && loadSpan.Entry.State != LoadSpanState.Dirty)
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Entry);
			if (loadSpan.Owner.Load && loadSpan.Owner.State != LoadSpanState.Dirty)
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.OwnerIdentifier);
			if (loadSpan.ServiceContract.Load && loadSpan.ServiceContract.State != LoadSpanState.Dirty)
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ServiceContractIdentifier);

			return sql.ToString();
		}

		#endregion

		/// <summary>
		/// Central list of the table and column names, plus the ColumnInfo descriptors that
		/// parameters are typed by. Both the SQL builders above and other providers that join to
		/// this table read these.
		/// </summary>
		internal class DataDefinitionsBase
		{
			public const string Table = "SERVICE_CONTRACT_AUDIT_HISTORY";

			public const string Identifier = "ID";
			public const string CreatedDate = "DT_CREATED";
			public const string Entry = "ENTRY";
			public const string OwnerIdentifier = "ID_OWNER";
			public const string ServiceContractIdentifier = "ID_SERVICE_CONTRACT";

			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Int);
			public static readonly ColumnInfo CreatedDateColumn = new ColumnInfo(CreatedDate, ParameterType.DateTime, 8);
			public static readonly ColumnInfo EntryColumn = new ColumnInfo(Entry, ParameterType.String);
			public static readonly ColumnInfo OwnerIdentifierColumn = new ColumnInfo(OwnerIdentifier, ParameterType.Int);
			public static readonly ColumnInfo ServiceContractIdentifierColumn = new ColumnInfo(ServiceContractIdentifier, ParameterType.Int);

			/// <summary>
			/// Turns an entity property name, optionally followed by text such as " DESC", into a
			/// qualified column. For example, "CreatedDate DESC" with no alias becomes
			/// "SERVICE_CONTRACT_AUDIT_HISTORY.DT_CREATED DESC".
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				if (string.IsNullOrEmpty(tableAlias))
					tableAlias = Table;

				string completeTableAlias = tableAlias + ".";

				// Paths into a related entity are passed on to that entity's resolver. The alias
				// passed along is the one AddJoinsForPropertyName gives the join, such as
				// "REPS__ID_OWNER".
				if (valueContainingPropertyName.StartsWith("Owner."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", string.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "REPS", OwnerIdentifier));
				}
				if (valueContainingPropertyName.StartsWith("ServiceContract."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("ServiceContract.", string.Empty);
					return ServiceContractProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "SERVICE_CONTRACTS", ServiceContractIdentifier));
				}

				// Only Identifier, CreatedDate and Entry resolve as plain names here. Any other
				// name, including a bare "Owner", throws NotSupportedException.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
					return valueContainingPropertyName.Replace("Identifier", completeTableAlias + Identifier);
				else if (valueContainingPropertyName.Equals("CreatedDate") || valueContainingPropertyName.StartsWith("CreatedDate "))
					return valueContainingPropertyName.Replace("CreatedDate", completeTableAlias + CreatedDate);
				else if (valueContainingPropertyName.Equals("Entry") || valueContainingPropertyName.StartsWith("Entry "))
					return valueContainingPropertyName.Replace("Entry", completeTableAlias + Entry);
				else
					throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}

			/// <summary>
			/// Adds the join needed for an "Owner." or "ServiceContract." path, choosing INNER or
			/// LEFT OUTER from the flag. It then recurses into the related provider with the
			/// shortened path.
			/// </summary>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				string joinTableAlias;
				if (string.IsNullOrEmpty(tableAlias))
					tableAlias = Table;

				if (valueContainingPropertyName.StartsWith("Owner."))
				{
					joinTableAlias = string.Format("{0}__{1}", "REPS", OwnerIdentifier);
					// A join is added only if no existing entry already contains its alias, so
					// several sort or filter terms on the same relation share one join.
					if (joins.TrueForAll(delegate(string value) { return (!value.Contains(joinTableAlias)); }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "REPS", joinTableAlias, tableAlias, OwnerIdentifier, Identifier));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", string.Empty);
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				if (valueContainingPropertyName.StartsWith("ServiceContract."))
				{
					joinTableAlias = string.Format("{0}__{1}", "SERVICE_CONTRACTS", ServiceContractIdentifier);
					if (joins.TrueForAll(delegate(string value) { return (!value.Contains(joinTableAlias)); }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "SERVICE_CONTRACTS", joinTableAlias, tableAlias, ServiceContractIdentifier, Identifier));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("ServiceContract.", string.Empty);
					ServiceContractProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
			}
		}
	}
}
