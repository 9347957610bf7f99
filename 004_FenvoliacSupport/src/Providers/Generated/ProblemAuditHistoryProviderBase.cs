/*
 * Reads and writes PROBLEM_AUDIT_HISTORY rows for ProblemAuditHistory entities through the
 * DataAccessService inherited from ProviderBase. Inserts and updates write only the properties
 * that the entity's load span marks Dirty. Reads build a SELECT from the columns the load span
 * requests, optionally joined, filtered, sorted and paged by an EntityQuery, and copy the reader
 * values into entities. Every insert, update, load and count retries once on SQL Server error 1205
 * (deadlock victim), logging a warning first. Parameters accumulate on the shared
 * DataAccessService, so the insert, update and identifier-load paths clear them in finally blocks.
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
	/// Abstract base holding the SQL plumbing for audit-history entities; its only constructor is
	/// protected, so it is used through a derived provider.
	/// </summary>
	internal abstract class ProblemAuditHistoryProviderBase : ProviderBase
	{
		/// <summary>
		/// Creates a fresh entity carrying the identifier and load span, then fills it through the
		/// identifier-based Load, which throws EntryNotFoundException when no row matches.
		/// </summary>
		internal virtual ProblemAuditHistory Get(int identifier, ProblemAuditHistoryLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");
			ProblemAuditHistory problemAuditHistory = new ProblemAuditHistory(identifier, loadSpan);

			return Load(problemAuditHistory);
		}

		/// <summary>
		/// Repopulates an existing entity in place, so the returned reference is ignored.
		/// LoadFromReader casts the argument to ProblemAuditHistory, so a base instance of any
		/// other concrete type fails with InvalidCastException.
		/// </summary>
		internal virtual void Fill(Fenvolia.cSupport.Entities.Generated.ProblemAuditHistoryBase problemAuditHistory)
		{
			Load(problemAuditHistory);
		}

		internal virtual void Insert(ProblemAuditHistory problemAuditHistory)
		{
			Insert(problemAuditHistory, true);
		}

		/// <summary>
		/// The flag allows exactly one retry: the public overload passes true and the retry passes
		/// false, so a second deadlock is rethrown.
		/// </summary>
		private void Insert(ProblemAuditHistory problemAuditHistory, bool reTryOnSqlException)
		{
			ValidateEntity(problemAuditHistory, "problemAuditHistory", false);
			ValidateLoadSpan(problemAuditHistory.LoadSpan, "problemAuditHistory.LoadSpan");

			int identifier = 0;

			try {
				StringBuilder sqlStatement = new StringBuilder("INSERT INTO PROBLEM_AUDIT_HISTORY");

				// Only Dirty properties become columns. If only Entry is dirty, the text is
				// "INSERT INTO PROBLEM_AUDIT_HISTORY ([ENTRY]) VALUES (@Entry)". If the span is
				// not dirty at all, DEFAULT VALUES is used instead.
				if (problemAuditHistory.LoadSpan.IsDirty) {
					sqlStatement.Append(" (");
					StringBuilder sqlStatementValues = new StringBuilder(" VALUES (");

					if (problemAuditHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty) {
						// DateTime.MinValue stands for "no date" and is stored as NULL. This
						// matches LoadFromReader, which reads a NULL DT_CREATED back as
						// DateTime.MinValue.
						if (problemAuditHistory.CreatedDate == DateTime.MinValue) {
							DataAccessService.AddParameter("@CreatedDate", ProblemAuditHistoryProviderBase.DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
						} else {
							DataAccessService.AddParameter("@CreatedDate", ProblemAuditHistoryProviderBase.DataDefinitionsBase.CreatedDateColumn, problemAuditHistory.CreatedDate);
						}

						sqlStatement.AppendFormat("[{0}],", ProblemAuditHistoryProviderBase.DataDefinitionsBase.CreatedDate);
						sqlStatementValues.Append("@CreatedDate,");
					}
					if (problemAuditHistory.LoadSpan.Entry.State == LoadSpanState.Dirty) {
						if (problemAuditHistory.Entry == null) {
							DataAccessService.AddParameter("@Entry", ProblemAuditHistoryProviderBase.DataDefinitionsBase.EntryColumn, DBNull.Value);
						} else {
							DataAccessService.AddParameter("@Entry", ProblemAuditHistoryProviderBase.DataDefinitionsBase.EntryColumn, problemAuditHistory.Entry);
						}

						sqlStatement.AppendFormat("[{0}],", ProblemAuditHistoryProviderBase.DataDefinitionsBase.Entry);
						sqlStatementValues.Append("@Entry,");
					}
					if (problemAuditHistory.LoadSpan.ProblemNumber.State == LoadSpanState.Dirty) {
						if (problemAuditHistory.ProblemNumber == null) {
							DataAccessService.AddParameter("@ProblemNumber", ProblemAuditHistoryProviderBase.DataDefinitionsBase.ProblemNumberColumn, DBNull.Value);
						} else {
							DataAccessService.AddParameter("@ProblemNumber", ProblemAuditHistoryProviderBase.DataDefinitionsBase.ProblemNumberColumn, problemAuditHistory.ProblemNumber);
						}

						sqlStatement.AppendFormat("[{0}],", ProblemAuditHistoryProviderBase.DataDefinitionsBase.ProblemNumber);
						sqlStatementValues.Append("@ProblemNumber,");
					}
					if (problemAuditHistory.LoadSpan.Owner.State == LoadSpanState.Dirty) {
						// An owner that is missing or not yet saved (IsNew) has no usable
						// identifier, so the foreign key is written as NULL.
						if (problemAuditHistory.Owner == null || problemAuditHistory.Owner.IsNew) {
							DataAccessService.AddParameter("@OwnerIdentifier", ProblemAuditHistoryProviderBase.DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
						} else {
							DataAccessService.AddParameter("@OwnerIdentifier", ProblemAuditHistoryProviderBase.DataDefinitionsBase.OwnerIdentifierColumn, problemAuditHistory.Owner.Identifier);
						}

						sqlStatement.AppendFormat("[{0}],", ProblemAuditHistoryProviderBase.DataDefinitionsBase.OwnerIdentifier);
						sqlStatementValues.Append("@OwnerIdentifier,");
					}

					// Each column and placeholder was appended with a trailing comma, so the last
					// comma in each list is dropped before the lists are closed.
					sqlStatement.Remove(sqlStatement.Length - 1, 1);
					sqlStatementValues.Remove(sqlStatementValues.Length - 1, 1);

					sqlStatementValues.Append(")");
					sqlStatement.Append(")");

					sqlStatement.Append(sqlStatementValues.ToString());
				} else {
					sqlStatement.Append(" DEFAULT VALUES");
				}

				// The output parameter is filled by SCOPE_IDENTITY() in the same batch, so it
				// receives the ID generated by this insert rather than one from another scope.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				sqlStatement.Append(" SET @identifier = SCOPE_IDENTITY()");

				DataAccessService.Execute(CommandType.Text, sqlStatement.ToString());

				DataAccessService.GetParameterValue("@identifier", out identifier);
			} catch (SqlException sqlException) {
				// On a deadlock, parameters are cleared before recursing because the retry adds
				// them all again. Without the clear, names such as @Entry would be duplicated.
				if (reTryOnSqlException && sqlException.Number == 1205) {
					LoggingManager.Publish(string.Format(
						"A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}",
						Environment.NewLine, ExceptionManager.BuildMessage(sqlException)
					), LogEntryLevel.Warning);

					DataAccessService.ClearParameters();

					Insert(problemAuditHistory, false);
					// Returning here matters: the inner call has already set the identifier, and
					// falling through would overwrite it with 0.
					return;
				} else {
					throw;
				}
			} finally {
				// Runs on success and on failure, so the shared DataAccessService never carries
				// this statement's parameters into the next call.
				DataAccessService.ClearParameters();
			}

			// Reached only after a successful execute, so an exception leaves the entity without
			// the new identifier.
			problemAuditHistory.SetIdentifier(identifier);
		}

		internal virtual void Update(ProblemAuditHistory problemAuditHistory)
		{
			Update(problemAuditHistory, true);
		}

		/// <summary>
		/// Same single-retry scheme as Insert. A Dirty Owner is dereferenced without a null check,
		/// so it must be set before calling.
		/// </summary>
		private void Update(ProblemAuditHistory problemAuditHistory, bool reTryOnSqlException)
		{
			ValidateEntity(problemAuditHistory, "problemAuditHistory");
			ValidateLoadSpan(problemAuditHistory.LoadSpan, "problemAuditHistory.LoadSpan");

			// When no base property is dirty, no SQL is sent at all.
			if (!problemAuditHistory.LoadSpan.IsBaseDirty) {
				return;
			}

			StringBuilder sqlStatement = new StringBuilder("UPDATE PROBLEM_AUDIT_HISTORY SET ");

			try {
				if (problemAuditHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty) {
					if (problemAuditHistory.CreatedDate == DateTime.MinValue) {
						DataAccessService.AddParameter("@CreatedDate", ProblemAuditHistoryProviderBase.DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
					} else {
						DataAccessService.AddParameter("@CreatedDate", ProblemAuditHistoryProviderBase.DataDefinitionsBase.CreatedDateColumn, problemAuditHistory.CreatedDate);
					}

					sqlStatement.AppendFormat("[{0}]{1}", ProblemAuditHistoryProviderBase.DataDefinitionsBase.CreatedDate, " = @CreatedDate,");
				}
				if (problemAuditHistory.LoadSpan.Entry.State == LoadSpanState.Dirty) {
					DataAccessService.AddParameter("@Entry", ProblemAuditHistoryProviderBase.DataDefinitionsBase.EntryColumn, problemAuditHistory.Entry);

					sqlStatement.AppendFormat("[{0}]{1}", ProblemAuditHistoryProviderBase.DataDefinitionsBase.Entry, " = @Entry,");
				}
				if (problemAuditHistory.LoadSpan.ProblemNumber.State == LoadSpanState.Dirty) {
					DataAccessService.AddParameter("@ProblemNumber", ProblemAuditHistoryProviderBase.DataDefinitionsBase.ProblemNumberColumn, problemAuditHistory.ProblemNumber);

					sqlStatement.AppendFormat("[{0}]{1}", ProblemAuditHistoryProviderBase.DataDefinitionsBase.ProblemNumber, " = @ProblemNumber,");
				}
				if (problemAuditHistory.LoadSpan.Owner.State == LoadSpanState.Dirty) {
					if (problemAuditHistory.Owner.IsNew) {
						DataAccessService.AddParameter("@OwnerIdentifier", ProblemAuditHistoryProviderBase.DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
					} else {
						DataAccessService.AddParameter("@OwnerIdentifier", ProblemAuditHistoryProviderBase.DataDefinitionsBase.OwnerIdentifierColumn, problemAuditHistory.Owner.Identifier);
					}

					sqlStatement.AppendFormat("[{0}]{1}", ProblemAuditHistoryProviderBase.DataDefinitionsBase.OwnerIdentifier, " = @OwnerIdentifier,");
				}


				// Removes the trailing comma of the last assignment. With Entry and ProblemNumber
				// dirty, the result is "UPDATE PROBLEM_AUDIT_HISTORY SET [ENTRY] =
				// @Entry,[PROBLEM_NUMBER] = @ProblemNumber WHERE ID = @identifier".
				sqlStatement.Remove(sqlStatement.Length - 1, 1);
				sqlStatement.Append(" WHERE ID = @identifier");

				DataAccessService.AddParameter("@identifier", ProblemAuditHistoryProviderBase.DataDefinitionsBase.IdentifierColumn, problemAuditHistory.Identifier);

				DataAccessService.Execute(CommandType.Text, sqlStatement.ToString());
			} catch (SqlException sqlException) {
				if (reTryOnSqlException && sqlException.Number == 1205) {
					LoggingManager.Publish(string.Format(
						"A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}",
						Environment.NewLine, ExceptionManager.BuildMessage(sqlException)
					), LogEntryLevel.Warning);

					DataAccessService.ClearParameters();

					// Nothing follows the try block, so unlike Insert no explicit return is needed
					// after the retry.
					Update(problemAuditHistory, false);
				} else {
					throw;
				}
			} finally {
				DataAccessService.ClearParameters();
			}
		}

		protected ProblemAuditHistory Load(Fenvolia.cSupport.Entities.Generated.ProblemAuditHistoryBase problemAuditHistory)
		{
			ValidateEntity(problemAuditHistory, "problemAuditHistory");

			EntityQuery entityQuery = new EntityQuery();
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", ProblemAuditHistoryProviderBase.DataDefinitionsBase.Table, ProblemAuditHistoryProviderBase.DataDefinitionsBase.Identifier);

			try {
				DataAccessService.AddParameter("@identifier", ProblemAuditHistoryProviderBase.DataDefinitionsBase.IdentifierColumn, problemAuditHistory.Identifier);
				return Load(problemAuditHistory, entityQuery);
			} finally {
				DataAccessService.ClearParameters();
			}
		}

		protected ProblemAuditHistory Load(Fenvolia.cSupport.Entities.Generated.ProblemAuditHistoryBase problemAuditHistory, EntityQuery entityQuery)
		{
			return Load(problemAuditHistory, entityQuery, true);
		}

		/// <summary>
		/// Fills the given entity from the first row. A missing row throws EntryNotFoundException
		/// with the identifier attached; that is not a SqlException, so it is never retried.
		/// </summary>
		private ProblemAuditHistory Load(Fenvolia.cSupport.Entities.Generated.ProblemAuditHistoryBase problemAuditHistory, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(problemAuditHistory, "problemAuditHistory");

			IDataReader reader = null;
			try {
				reader = this.GetReader(problemAuditHistory.LoadSpan, entityQuery);
				if (reader != null && reader.Read()) {
					return this.LoadFromReader((ProblemAuditHistory)problemAuditHistory, reader);
				} else {
					EntryNotFoundException executeException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					executeException.AdditionalInformation.Add("Identifier", problemAuditHistory.Identifier.ToString());
					throw executeException;
				}
			} catch (SqlException sqlException) {
				if (reTryOnSqlException && sqlException.Number == 1205) {
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					// The reader is closed before the retry opens a new one. The finally block
					// closes it again on every path.
					if (reader != null) {
						reader.Close();
					}

					return Load(problemAuditHistory, entityQuery, false);
				} else {
					throw;
				}
			} finally {
				if (reader != null) {
					reader.Close();
				}
			}
		}

		protected ProblemAuditHistory Load(ProblemAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Unlike the entity overload, a missing row returns null instead of throwing. The new
		/// entity takes its identifier from the ID column, or 0 if that column is NULL.
		/// </summary>
		private ProblemAuditHistory Load(ProblemAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			try {
				reader = this.GetReader(loadSpan, entityQuery);
				if (reader != null && reader.Read()) {
					return this.LoadFromReader(new ProblemAuditHistory(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan), reader);
				}
			} catch (SqlException sqlException) {
				if (reTryOnSqlException && sqlException.Number == 1205) {
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					if (reader != null) {
						reader.Close();
					}

					return Load(loadSpan, entityQuery, false);
				} else {
					throw;
				}
			} finally {
				if (reader != null) {
					reader.Close();
				}
			}

			return null;
		}

		/// <summary>
		/// Uses the query's SqlTimeout; a null query falls back to a timeout of 30.
		/// </summary>
		protected virtual ProblemAuditHistoryCollection LoadCollection(ProblemAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			if (entityQuery != null) {
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			} else {
				return LoadCollection(loadSpan, entityQuery, 30);
			}
		}

		protected virtual ProblemAuditHistoryCollection LoadCollection(ProblemAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Always returns a collection, which is empty when no rows match. IsLoading is true while
		/// rows are added and is reset after the last one.
		/// </summary>
		private ProblemAuditHistoryCollection LoadCollection(ProblemAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			ProblemAuditHistoryCollection problemAuditHistoryCollection = new ProblemAuditHistoryCollection();
			try {
				reader = this.GetReader(loadSpan, entityQuery, commandTimeout);
				if (reader != null && reader.Read()) {
					problemAuditHistoryCollection.IsLoading = true;

					ProblemAuditHistory problemAuditHistory = null;
					do {
						// Each row produces its own entity, and every entity shares the same load
						// span instance.
						problemAuditHistory = new ProblemAuditHistory(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
						problemAuditHistoryCollection.Add(this.LoadFromReader(problemAuditHistory, reader));
					} while (reader.Read());

					problemAuditHistoryCollection.IsLoading = false;
				}
			} catch (SqlException sqlException) {
				if (reTryOnSqlException && sqlException.Number == 1205) {
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					if (reader != null) {
						reader.Close();
					}

					return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				} else {
					throw;
				}
			} finally {
				if (reader != null) {
					reader.Close();
				}
			}

			return problemAuditHistoryCollection;
		}

		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			if (entityQuery != null) {
				return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			} else {
				return GetCollectionCount(entityQuery, 30);
			}
		}

		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Builds "SELECT COUNT(PROBLEM_AUDIT_HISTORY.ID) FROM PROBLEM_AUDIT_HISTORY", plus the
		/// query's joins and WHERE clause. No parameters are added here, so the filter must be
		/// resolved inside the where text itself.
		/// </summary>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder sqlStatement = new StringBuilder();
			sqlStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", ProblemAuditHistoryProviderBase.DataDefinitionsBase.Table, ProblemAuditHistoryProviderBase.DataDefinitionsBase.Identifier);

			if (entityQuery != null) {
				sqlStatement.Append(entityQuery.GetJoinStatement(ProblemAuditHistoryProviderBase.DataDefinitionsBase.AddJoinsForPropertyName));
				sqlStatement.Append(entityQuery.GetResolvedWhereClause(ProblemAuditHistoryProviderBase.DataDefinitionsBase.ResolvePropertyName));
			}

			try {
				// The scalar is cast straight to Int32, which matches COUNT's int result.
				return (Int32)DataAccessService.ExecuteScalar(CommandType.Text, sqlStatement.ToString(), commandTimeout);
			} catch (SqlException sqlException) {
				if (reTryOnSqlException && sqlException.Number == 1205) {
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					return GetCollectionCount(entityQuery, commandTimeout, false);
				} else {
					throw;
				}
			}
		}

		/// <summary>
		/// Uses a fixed timeout of 30 and ignores any SqlTimeout on the query.
		/// </summary>
		protected IDataReader GetReader(ProblemAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Returns the open reader from the data layer. The caller owns it and must close it, as
		/// the Load methods do in their finally blocks.
		/// </summary>
		protected IDataReader GetReader(ProblemAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader dataReader = null;

			string sqlStatement = this.GetSelectStatement(loadSpan, entityQuery);
			DataAccessService.Execute(CommandType.Text, sqlStatement, out dataReader, commandTimeout);

			return dataReader;
		}

		/// <summary>
		/// Copies reader values into the entity only when the span requests loading. A Dirty
		/// property is skipped so unsaved edits are not overwritten, and its column was not
		/// selected anyway.
		/// </summary>
		protected ProblemAuditHistory LoadFromReader(ProblemAuditHistory problemAuditHistory, IDataReader reader)
		{
			ValidateEntity(problemAuditHistory, "problemAuditHistory");

			if (problemAuditHistory.LoadSpan.LoadProperties) {
				// The loading status brackets the assignments so the setters below can tell a load
				// from a user edit.
				problemAuditHistory.SetLoadingStatus(true);

				if (problemAuditHistory.LoadSpan.CreatedDate.Load && (problemAuditHistory.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)) {
					problemAuditHistory.CreatedDate = DataAccessHelper.GetValueFromReader(reader, ProblemAuditHistoryProviderBase.DataDefinitionsBase.CreatedDate, DateTime.MinValue);
				}
				if (problemAuditHistory.LoadSpan.Entry.Load && (problemAuditHistory.LoadSpan.Entry.State != LoadSpanState.Dirty)) {
					// A NULL string column becomes string.Empty, not null. A NULL date becomes
					// DateTime.MinValue.
					problemAuditHistory.Entry = DataAccessHelper.GetValueFromReader(reader, ProblemAuditHistoryProviderBase.DataDefinitionsBase.Entry, string.Empty);
				}
				if (problemAuditHistory.LoadSpan.ProblemNumber.Load && (problemAuditHistory.LoadSpan.ProblemNumber.State != LoadSpanState.Dirty)) {
					problemAuditHistory.ProblemNumber = DataAccessHelper.GetValueFromReader(reader, ProblemAuditHistoryProviderBase.DataDefinitionsBase.ProblemNumber, string.Empty);
				}
				if (problemAuditHistory.LoadSpan.Owner.Load && (problemAuditHistory.LoadSpan.Owner.State != LoadSpanState.Dirty)) {
					int ownerIdentifier = DataAccessHelper.GetValueFromReader(reader, ProblemAuditHistoryProviderBase.DataDefinitionsBase.OwnerIdentifier, 0);
					// A positive owner ID replaces Owner only if it differs from the current one,
					// so an already-loaded matching owner object is kept. An ID of 0 or NULL
					// yields an empty SupportRepresentative rather than null.
					if (ownerIdentifier > 0) {
						if (ownerIdentifier != problemAuditHistory.Owner.Identifier) {
							problemAuditHistory.Owner = new SupportRepresentative(ownerIdentifier);
						}
					} else {
						problemAuditHistory.Owner = new SupportRepresentative();
					}
				}
				problemAuditHistory.SetLoadingStatus(false);
			}

			return problemAuditHistory;
		}

		/// <summary>
		/// Assembles SELECT, joins, WHERE and either ORDER BY or paging, all from the load span and
		/// the optional EntityQuery.
		/// </summary>
		protected string GetSelectStatement(ProblemAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder sqlStatement = new StringBuilder("SELECT ");

			string columns = GetColumnsToSelect(loadSpan);
			sqlStatement.Append(columns);

			// When paging, the row number is computed with the requested sort, or with ID if no
			// sort is given, inside an inner query that the outer query filters.
			if (entityQuery != null && entityQuery.EnablePaging) {
				sqlStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");
				if (string.IsNullOrEmpty(entityQuery.SortExpression)) {
					sqlStatement.Append(string.Format("{0}.{1}", ProblemAuditHistoryProviderBase.DataDefinitionsBase.Table, ProblemAuditHistoryProviderBase.DataDefinitionsBase.Identifier));
				} else {
					sqlStatement.Append(entityQuery.GetResolvedSortExpression(ProblemAuditHistoryProviderBase.DataDefinitionsBase.ResolvePropertyName));
				}
				sqlStatement.Append(") as RowNum");
			}

			sqlStatement.AppendFormat(" FROM {0} ", ProblemAuditHistoryProviderBase.DataDefinitionsBase.Table);

			if (entityQuery != null) {
				sqlStatement.Append(entityQuery.GetJoinStatement(ProblemAuditHistoryProviderBase.DataDefinitionsBase.AddJoinsForPropertyName));
				sqlStatement.Append(entityQuery.GetResolvedWhereClause(ProblemAuditHistoryProviderBase.DataDefinitionsBase.ResolvePropertyName));
			}

			// ORDER BY is added only when not paging, because the paged form already sorts inside
			// ROW_NUMBER and orders the outer query by RowNum.
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging) {
				sqlStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(ProblemAuditHistoryProviderBase.DataDefinitionsBase.ResolvePropertyName));
			}

			if (entityQuery != null && entityQuery.EnablePaging) {
				// The inner query is wrapped and given the table name as its alias, so the
				// table-prefixed column list stays valid in the outer SELECT. With StartRowIndex
				// 20 and MaximumRows 10, the outer query keeps rows 21 to 30.
				sqlStatement.Insert(0, string.Format("SELECT {0} FROM (", columns));
				sqlStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", ProblemAuditHistoryProviderBase.DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1), (entityQuery.StartRowIndex + entityQuery.MaximumRows));
			}

			return sqlStatement.ToString();
		}

		/// <summary>
		/// ID is always selected because the loaders read the "ID" column to build each entity.
		/// Every other column follows the same "Load and not Dirty" rule as LoadFromReader, so
		/// every field that method reads is present.
		/// </summary>
		protected string GetColumnsToSelect(ProblemAuditHistoryLoadSpan loadSpan)
		{
			StringBuilder sqlColumns = new StringBuilder();

			sqlColumns.AppendFormat("{0}.{1}", ProblemAuditHistoryProviderBase.DataDefinitionsBase.Table, ProblemAuditHistoryProviderBase.DataDefinitionsBase.Identifier);

			if (loadSpan.CreatedDate.Load && (loadSpan.CreatedDate.State != LoadSpanState.Dirty)) {
				sqlColumns.AppendFormat(", {0}.[{1}]", ProblemAuditHistoryProviderBase.DataDefinitionsBase.Table, ProblemAuditHistoryProviderBase.DataDefinitionsBase.CreatedDate);
			}
			if (loadSpan.Entry.Load && (loadSpan.Entry.State != LoadSpanState.Dirty)) {
				sqlColumns.AppendFormat(", {0}.[{1}]", ProblemAuditHistoryProviderBase.DataDefinitionsBase.Table, ProblemAuditHistoryProviderBase.DataDefinitionsBase.Entry);
			}
			if (loadSpan.ProblemNumber.Load && (loadSpan.ProblemNumber.State != LoadSpanState.Dirty)) {
				sqlColumns.AppendFormat(", {0}.[{1}]", ProblemAuditHistoryProviderBase.DataDefinitionsBase.Table, ProblemAuditHistoryProviderBase.DataDefinitionsBase.ProblemNumber);
			}
			if (loadSpan.Owner.Load && (loadSpan.Owner.State != LoadSpanState.Dirty)) {
				sqlColumns.AppendFormat(", {0}.[{1}]", ProblemAuditHistoryProviderBase.DataDefinitionsBase.Table, ProblemAuditHistoryProviderBase.DataDefinitionsBase.OwnerIdentifier);
			}

			return sqlColumns.ToString();
		}

		/// <summary>
		/// Maps each property to its column name, and to a ColumnInfo that gives the parameter type
		/// and, for two columns, a size (8 for the date, 50 for the problem number).
		/// </summary>
		internal class DataDefinitionsBase
		{
			public const string Table = "PROBLEM_AUDIT_HISTORY";
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);
			public const string Identifier = "ID";
			public static readonly ColumnInfo CreatedDateColumn = new ColumnInfo("DT_CREATED", ParameterType.DateTime, 8);
			public const string CreatedDate = "DT_CREATED";
			public static readonly ColumnInfo EntryColumn = new ColumnInfo("ENTRY", ParameterType.String);
			public const string Entry = "ENTRY";
			public static readonly ColumnInfo ProblemNumberColumn = new ColumnInfo("PROBLEM_NUMBER", ParameterType.String, 50);
			public const string ProblemNumber = "PROBLEM_NUMBER";
			public static readonly ColumnInfo OwnerIdentifierColumn = new ColumnInfo("ID_OWNER", ParameterType.Int32);
			public const string OwnerIdentifier = "ID_OWNER";

			/// <summary>
			/// Rewrites a property expression into a qualified column, for example turning
			/// "CreatedDate DESC" into "PROBLEM_AUDIT_HISTORY.DT_CREATED DESC". An "Owner." path is
			/// handed to the representative definitions under the alias REPS__ID_OWNER. Any other
			/// name, including a bare "Owner", throws NotSupportedException.
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// An empty alias falls back to the table name, so the default FROM clause resolves
				// without an alias.
				if (string.IsNullOrEmpty(tableAlias)) {
					tableAlias = Table;
				}
				string tablePrefix = tableAlias + ".";

				if (valueContainingPropertyName.StartsWith("Owner.")) {
					valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", string.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "REPS", OwnerIdentifier));
				} else if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier ")) {
					return valueContainingPropertyName.Replace("Identifier", tablePrefix + ProblemAuditHistoryProviderBase.DataDefinitionsBase.Identifier);
				} else if (valueContainingPropertyName.Equals("CreatedDate") || valueContainingPropertyName.StartsWith("CreatedDate ")) {
					return valueContainingPropertyName.Replace("CreatedDate", tablePrefix + ProblemAuditHistoryProviderBase.DataDefinitionsBase.CreatedDate);
				} else if (valueContainingPropertyName.Equals("Entry") || valueContainingPropertyName.StartsWith("Entry ")) {
					return valueContainingPropertyName.Replace("Entry", tablePrefix + ProblemAuditHistoryProviderBase.DataDefinitionsBase.Entry);
				} else if (valueContainingPropertyName.Equals("ProblemNumber") || valueContainingPropertyName.StartsWith("ProblemNumber ")) {
					return valueContainingPropertyName.Replace("ProblemNumber", tablePrefix + ProblemAuditHistoryProviderBase.DataDefinitionsBase.ProblemNumber);
				} else {
					throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
				}
			}

			/// <summary>
			/// Only "Owner." paths need a join; all other properties live on this table and add
			/// nothing.
			/// </summary>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				if (string.IsNullOrEmpty(tableAlias)) {
					tableAlias = Table;
				}

				if (valueContainingPropertyName.StartsWith("Owner.")) {
					string joinTableAlias = string.Format("{0}__{1}", "REPS", OwnerIdentifier);

					// The join is added only if no existing entry mentions the alias, so sorting
					// and filtering on several owner fields produce a single JOIN.
					if (joins.TrueForAll(value => { return !value.Contains(joinTableAlias); })) {
						// Produces, for example, " LEFT OUTER JOIN REPS AS REPS__ID_OWNER ON
						// PROBLEM_AUDIT_HISTORY.ID_OWNER = REPS__ID_OWNER.ID", or INNER when
						// innerJoin is true.
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
							innerJoin ? "INNER" : "LEFT OUTER",
							"REPS",
							joinTableAlias,
							tableAlias,
							ProblemAuditHistoryProviderBase.DataDefinitionsBase.OwnerIdentifier,
							Identifier
						));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", string.Empty);
					// Passes the remainder of the path on, so deeper paths through the
					// representative can add their own joins relative to REPS__ID_OWNER.
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
			}
		}

		protected ProblemAuditHistoryProviderBase()
		{
		}
	}
}
