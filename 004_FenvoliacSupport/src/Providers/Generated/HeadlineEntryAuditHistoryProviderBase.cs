#region

using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;

#endregion

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// Provides an abstract class for the manipulation and navigation of 
	/// <see cref="HeadlineEntryAuditHistory"/> entities.
	/// </summary>
	internal abstract class HeadlineEntryAuditHistoryProviderBase : ProviderBase
	{
		/// <summary>
		/// A unique identifier for the data elements defining the HEADLINE_AUDIT_HISTORY table.
		/// </summary>
		internal class DataDefinitionsBase
		{
			/// <summary>
			/// The <see cref="Data.Access.ColumnInfo"/> corresponding to the ID data store element.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);

			/// <summary>
			/// The <see cref="Data.Access.ColumnInfo"/> corresponding to the DT_CREATED data store element.
			/// </summary>
			public static readonly ColumnInfo CreatedDateColumn = new ColumnInfo("DT_CREATED", ParameterType.DateTime, 8);

			/// <summary>
			/// The <see cref="Data.Access.ColumnInfo"/> corresponding to the ENTRY data store element.
			/// </summary>
			public static readonly ColumnInfo EntryColumn = new ColumnInfo("ENTRY", ParameterType.String);

			/// <summary>
			/// The <see cref="Data.Access.ColumnInfo"/> corresponding to the ID_OWNER data store element.
			/// </summary>
			public static readonly ColumnInfo OwnerIdentifierColumn = new ColumnInfo("ID_OWNER", ParameterType.Int32);

			/// <summary>
			/// The <see cref="Data.Access.ColumnInfo"/> corresponding to the ID_HEADLINE data store element.
			/// </summary>
			public static readonly ColumnInfo HeadlineEntryIdentifierColumn = new ColumnInfo("ID_HEADLINE", ParameterType.Int32);

			/// <summary>
			/// The name of the HEADLINE_AUDIT_HISTORY table.
			/// </summary>
			public const string Table = "HEADLINE_AUDIT_HISTORY";
			/// <summary>
			/// The name of the Identifier column.
			/// </summary>
			public const string Identifier = "ID";
			/// <summary>
			/// The name of the CreatedDate column.
			/// </summary>
			public const string CreatedDate = "DT_CREATED";
			/// <summary>
			/// The name of the Entry column.
			/// </summary>
			public const string Entry = "ENTRY";
			/// <summary>
			/// The name of the OwnerIdentifier column.
			/// </summary>
			public const string OwnerIdentifier = "ID_OWNER";
			/// <summary>
			/// The name of the HeadlineEntryIdentifier column.
			/// </summary>
			public const string HeadlineEntryIdentifier = "ID_HEADLINE";

			/// <summary>
			/// Resolves a property name valueContainingPropertyName from a WhereClause into the sql-correct name which may differ in cases where we're creating self joins.
			/// </summary>
			/// <param name="valueContainingPropertyName">The valueContainingPropertyName to resolve.</param>
			/// <param name="tableAlias">The table alias.</param>
			/// <returns>The name of the property that is completely resolved</returns>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// A null or empty alias falls back to the table name.
				if (string.IsNullOrEmpty(tableAlias))
					tableAlias = Table;

				string alias = tableAlias + ".";

				// Paths through Owner or HeadlineEntry are handed to the related provider under
				// the alias of the join added by AddJoinsForPropertyName, REPS__ID_OWNER or
				// HEADLINES__ID_HEADLINE, so both methods must build the same alias.
				if (valueContainingPropertyName.StartsWith("Owner."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", string.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName,
																		   string.Format("{0}__{1}", "REPS", OwnerIdentifier));
				}
				if (valueContainingPropertyName.StartsWith("HeadlineEntry."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("HeadlineEntry.", string.Empty);
					return HeadlineProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName,
																		   string.Format("{0}__{1}", "HEADLINES", HeadlineEntryIdentifier));
				}
				// A bare name or a name followed by a space is accepted, so "Identifier DESC"
				// becomes "HEADLINE_AUDIT_HISTORY.ID DESC". The required space keeps names such as
				// "EntryX" from matching. Owner and HeadlineEntry resolve only through a dotted
				// path, not on their own.
				if (valueContainingPropertyName.Equals("Identifier")
					|| valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", alias + Identifier);
				}
				if (valueContainingPropertyName.Equals("CreatedDate")
					|| valueContainingPropertyName.StartsWith("CreatedDate "))
				{
					return valueContainingPropertyName.Replace("CreatedDate", alias + CreatedDate);
				}
				if (valueContainingPropertyName.Equals("Entry")
					|| valueContainingPropertyName.StartsWith("Entry "))
				{
					return valueContainingPropertyName.Replace("Entry", alias + Entry);
				}
				// Names that cannot be resolved throw here instead of reaching SQL.
				throw new System.NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}

			/// <summary>
			/// Adds the joins for property name.
			/// </summary>
			/// <param name="valueContainingPropertyName">Name of the valueContainingPropertyName.</param>
			/// <param name="joins">The joins.</param>
			/// <param name="innerJoin">if set to <c>true</c> [inner join].</param>
			/// <param name="tableAlias">The table alias.</param>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				if (string.IsNullOrEmpty(tableAlias))
					tableAlias = Table;

				string joinTableAlias = null;
				if (valueContainingPropertyName.StartsWith("Owner."))
				{
					joinTableAlias = string.Format("{0}__{1}", "REPS", OwnerIdentifier);
					// A join is added once per alias; the Contains check skips it when an earlier
					// property already produced it. INNER drops rows with no related record, LEFT
					// OUTER keeps them.
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
							innerJoin ? "INNER" : "LEFT OUTER",
							"REPS",
							joinTableAlias,
							tableAlias,
							OwnerIdentifier,
							Identifier));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", string.Empty);
					// The rest of the path is joined relative to the REPS alias, so deeper joins
					// chain from the owner rather than from this table.
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				if (valueContainingPropertyName.StartsWith("HeadlineEntry."))
				{
					joinTableAlias = string.Format("{0}__{1}", "HEADLINES", HeadlineEntryIdentifier);
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
							innerJoin ? "INNER" : "LEFT OUTER",
							"HEADLINES",
							joinTableAlias,
							tableAlias,
							HeadlineEntryIdentifier,
							Identifier));
					}
				}
			}
		}

		#region Get

		/// <summary>Returns an instance of the Fenvolia.cSupport.Entities.HeadlineEntryAuditHistory class. 
		/// The entity with this <paramref name="identifier"/> will be loaded. 
		/// Use the <paramref name="loadSpan"/> to
		/// specify loading options for the loaded entity.
		/// </summary>
		/// <param name="identifier">The entity with this identifier will be loaded.</param>
		/// <param name="loadSpan">Specifies loading options for the entity loaded from the data store.
		/// If null, nothing will be loaded.</param>
		internal virtual HeadlineEntryAuditHistory Get(int identifier, HeadlineEntryAuditHistoryLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			// The instance starts with only its identifier and load span; Load fills the columns
			// the span selects.
			HeadlineEntryAuditHistory instance = new HeadlineEntryAuditHistory(identifier, loadSpan);

			return Load(instance);
		}

		#endregion

		#region Fill

		/// <summary>
		/// Fills the specified instance based on its Identifier resolved from the data store.
		/// </summary>
		/// <param name="headlineEntryAuditHistory">The instance to fill.</param>
		internal virtual void Fill(HeadlineEntryAuditHistoryBase headlineEntryAuditHistory)
		{
			Load(headlineEntryAuditHistory);
		}
		
		#endregion
		
		#region Insert

		/// <summary>
		/// Inserts the specified instance into the data store.
		/// </summary>
		/// <param name="headlineEntryAuditHistory">The instance to insert.</param>
		internal virtual void Insert(HeadlineEntryAuditHistory headlineEntryAuditHistory)
		{
			// Entry point for inserts; only this first attempt may retry.
			Insert(headlineEntryAuditHistory, true);
		}

		private void Insert(HeadlineEntryAuditHistory headlineEntryAuditHistory, bool reTryOnSqlException)
		{
			ValidateEntity(headlineEntryAuditHistory, "headlineEntryAuditHistory", false);
			ValidateLoadSpan(headlineEntryAuditHistory.LoadSpan, "headlineEntryAuditHistory.LoadSpan");

			int identifier = 0;
			try
			{
				System.Text.StringBuilder sqlStatement = new StringBuilder("INSERT INTO HEADLINE_AUDIT_HISTORY");
				if (headlineEntryAuditHistory.LoadSpan.IsDirty)
				{
					sqlStatement.Append(" (");
					StringBuilder values = new StringBuilder(" VALUES (");

					if (headlineEntryAuditHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
					{
						// DateTime.MinValue stands for an unset date and is stored as NULL. It
						// also lies before the earliest value the SQL Server datetime type
						// accepts.
						if (headlineEntryAuditHistory.CreatedDate == System.DateTime.MinValue)
							DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, System.DBNull.Value);
						else
							DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, headlineEntryAuditHistory.CreatedDate);


						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.CreatedDate);
						values.Append("@CreatedDate,");
					}
					if (headlineEntryAuditHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
					{
						if (headlineEntryAuditHistory.Entry == null)
							DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, System.DBNull.Value);
						else
							DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, headlineEntryAuditHistory.Entry);


						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.Entry);
						values.Append("@Entry,");
					}
					if (headlineEntryAuditHistory.LoadSpan.Owner.State == LoadSpanState.Dirty)
					{
						// An owner that is absent or not yet saved has no stored identifier, so
						// the foreign key is written as NULL. The cast to object makes the null
						// test a reference comparison, bypassing any == overload on the entity
						// type.
						if ((object) headlineEntryAuditHistory.Owner == null || headlineEntryAuditHistory.Owner.IsNew)
							DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, System.DBNull.Value);
						else
							DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, headlineEntryAuditHistory.Owner.Identifier);


						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.OwnerIdentifier);
						values.Append("@OwnerIdentifier,");
					}
					if (headlineEntryAuditHistory.LoadSpan.HeadlineEntry.State == LoadSpanState.Dirty)
					{
						// Same rule as for Owner: a missing or unsaved headline is written as
						// NULL.
						if ((object) headlineEntryAuditHistory.HeadlineEntry == null || headlineEntryAuditHistory.HeadlineEntry.IsNew)
							DataAccessService.AddParameter("@HeadlineEntryIdentifier", DataDefinitionsBase.HeadlineEntryIdentifierColumn, System.DBNull.Value);
						else
							DataAccessService.AddParameter("@HeadlineEntryIdentifier", DataDefinitionsBase.HeadlineEntryIdentifierColumn, headlineEntryAuditHistory.HeadlineEntry.Identifier);


						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.HeadlineEntryIdentifier);
						values.Append("@HeadlineEntryIdentifier,");
					}

					// Every column name and value was appended with a trailing comma. The last one
					// is dropped before each list is closed.
					sqlStatement.Remove(sqlStatement.Length - 1, 1);
					values.Remove(values.Length - 1, 1);
					values.Append(")");
					sqlStatement.Append(")");
					sqlStatement.Append(values.ToString());
				}
				else
				{
					// With no dirty column the row is inserted with every column taking its
					// default.
					sqlStatement.Append(" DEFAULT VALUES");
				}
				
				// always set new identity.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				// SCOPE_IDENTITY returns the identity generated in this scope, so identities
				// produced by triggers on the table are not picked up. The value comes back
				// through the output parameter read below.
				sqlStatement.Append(" SET @identifier = SCOPE_IDENTITY()");
				
				DataAccessService.Execute(System.Data.CommandType.Text, sqlStatement.ToString());

				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch(SqlException exception)
			{
				// Error 1205 is SQL Server's deadlock-victim error. Only the first attempt may
				// retry; the second call passes false, so a second 1205, or any other
				// SqlException, propagates.
				if (reTryOnSqlException && exception.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}",
						System.Environment.NewLine,
						ExceptionManager.BuildMessage(exception)),
						LogEntryLevel.Warning);

					// Parameters are cleared before retrying because the retried call adds the
					// same parameter names again. This frame's finally clears them once more after
					// the retry returns.
					DataAccessService.ClearParameters();
					Insert(headlineEntryAuditHistory, false);
					// The retried call has already set the identifier on the entity, so returning
					// here keeps this frame from overwriting it with its own local identifier,
					// which is still 0.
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

			headlineEntryAuditHistory.SetIdentifier(identifier);
		}

		#endregion

		#region Update

		/// <summary>
		/// Persists an updated instance of the Fenvolia.cSupport.Entities.HeadlineEntryAuditHistory class to the data store.
		/// </summary>
		/// <param name="headlineEntryAuditHistory">The updated instance which should be persisted.</param>
		internal virtual void Update(HeadlineEntryAuditHistory headlineEntryAuditHistory)
		{
			Update(headlineEntryAuditHistory, true);
		}

		private void Update(HeadlineEntryAuditHistory headlineEntryAuditHistory, bool reTryOnSqlException)
		{
			ValidateEntity(headlineEntryAuditHistory, "headlineEntryAuditHistory");
			ValidateLoadSpan(headlineEntryAuditHistory.LoadSpan, "headlineEntryAuditHistory.LoadSpan");

			// Nothing is written when no base column is dirty, so there is no statement and no
			// round trip.
			if (((HeadlineEntryAuditHistoryLoadSpanBase) headlineEntryAuditHistory.LoadSpan).IsBaseDirty == false)
				return;

			StringBuilder sqlStatement = new System.Text.StringBuilder("UPDATE HEADLINE_AUDIT_HISTORY SET ");
			try
			{

				if (headlineEntryAuditHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
				{
					if (headlineEntryAuditHistory.CreatedDate == System.DateTime.MinValue)
						DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, System.DBNull.Value);
					else
						DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, headlineEntryAuditHistory.CreatedDate);


					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.CreatedDate, " = @CreatedDate,");
				}
				if (headlineEntryAuditHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, headlineEntryAuditHistory.Entry);

					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Entry, " = @Entry,");
				}
				if (headlineEntryAuditHistory.LoadSpan.Owner.State == LoadSpanState.Dirty)
				{
					if (headlineEntryAuditHistory.Owner.IsNew)
						DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, System.DBNull.Value);
					else
						DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, headlineEntryAuditHistory.Owner.Identifier);

					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.OwnerIdentifier, " = @OwnerIdentifier,");
				}
				if (headlineEntryAuditHistory.LoadSpan.HeadlineEntry.State == LoadSpanState.Dirty)
				{
					if (headlineEntryAuditHistory.HeadlineEntry.IsNew)
						DataAccessService.AddParameter("@HeadlineEntryIdentifier", DataDefinitionsBase.HeadlineEntryIdentifierColumn, System.DBNull.Value);
					else
						DataAccessService.AddParameter("@HeadlineEntryIdentifier", DataDefinitionsBase.HeadlineEntryIdentifierColumn, headlineEntryAuditHistory.HeadlineEntry.Identifier);

					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.HeadlineEntryIdentifier, " = @HeadlineEntryIdentifier,");
				}

				// Drops the trailing comma after the last SET assignment.
				sqlStatement.Remove(sqlStatement.Length - 1, 1);

				sqlStatement.Append(" WHERE ID = @identifier");

				// The key parameter is bound after the SET list; the WHERE clause matches the
				// single row with this ID.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, headlineEntryAuditHistory.Identifier);
				
				DataAccessService.Execute(System.Data.CommandType.Text, sqlStatement.ToString());
			}
			catch (SqlException exception)
			{
				if (reTryOnSqlException  && exception.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}",
						System.Environment.NewLine,
						ExceptionManager.BuildMessage(exception)),
						LogEntryLevel.Warning);

					DataAccessService.ClearParameters();
					// Nothing follows the retry in this method, so no return is needed.
					Update(headlineEntryAuditHistory, false);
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

		#region Load

		#region Load

		/// <summary>
		/// Returns a fully populated HeadlineEntryAuditHistory.
		/// </summary>
		/// <param name="headlineEntryAuditHistory">The HeadlineEntryAuditHistory being loaded.</param>
		/// <returns>A fully populated HeadlineEntryAuditHistory.</returns>
		protected HeadlineEntryAuditHistory Load(HeadlineEntryAuditHistoryBase headlineEntryAuditHistory)
		{
			ValidateEntity(headlineEntryAuditHistory, "headlineEntryAuditHistory");

			EntityQuery query = new EntityQuery();
			query.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			try
			{
				// @identifier is consumed by the CustomWhereCondition above, so it must be bound
				// before the reader executes. It is cleared only after loading ends, including any
				// retry.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, headlineEntryAuditHistory.Identifier);
				return Load(headlineEntryAuditHistory, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Returns a fully populated HeadlineEntryAuditHistory.
		/// Using the query will trump any load span settings.
		/// </summary>
		/// <param name="headlineEntryAuditHistory">The HeadlineEntryAuditHistory being loaded.</param>
		/// <param name="entityQuery">Specifies a his.entityQuery to be used to select, sort and page entities.</param>
		/// <returns>A fully populated HeadlineEntryAuditHistory.</returns>
		protected HeadlineEntryAuditHistory Load(HeadlineEntryAuditHistoryBase headlineEntryAuditHistory, EntityQuery entityQuery)
		{
			return Load(headlineEntryAuditHistory, entityQuery, true);
		}

		private HeadlineEntryAuditHistory Load(HeadlineEntryAuditHistoryBase headlineEntryAuditHistory, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(headlineEntryAuditHistory, "headlineEntryAuditHistory");

			IDataReader reader = null;
			try
			{
				reader = GetReader(headlineEntryAuditHistory.LoadSpan, entityQuery);

				// Only the first row is used. A missing row raises EntryNotFoundException carrying
				// the identifier, whereas the load-span overload below returns null.
				if (reader != null && reader.Read())
				{
					return LoadFromReader((HeadlineEntryAuditHistory) headlineEntryAuditHistory, reader);
				}
				else
				{
					EntryNotFoundException exception = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					exception.AdditionalInformation.Add("Identifier", headlineEntryAuditHistory.Identifier.ToString());
					throw exception;
				}
			}
			catch (SqlException exception)
			{
				if (reTryOnSqlException && exception.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						System.Environment.NewLine,
						ExceptionManager.BuildMessage(exception)),
						LogEntryLevel.Warning);

					// The reader is closed before retrying so the first attempt's reader is not
					// left open during the second; the finally closes it again once the retry
					// returns.
					if (reader != null)
						reader.Close();

					// This overload does not clear parameters before retrying, so the @identifier
					// bound by the caller is still in place for the second attempt.
					return Load(headlineEntryAuditHistory, entityQuery, false);
				}
					
				throw;
			}
			finally
			{
				if (reader != null) reader.Close();
			}
		}

		/// <summary>
		/// Returns a HeadlineEntryAuditHistory.
		/// Using the query will trump any load span settings.
		/// </summary>
		///   /// <param name="loadSpan">Specifies a span of loadable items for the <see cref="HeadlineEntryAuditHistory"/> entities.</param>
		/// <param name="entityQuery">Specifies a his.entityQuery to be used to select, sort and page entities.</param>
		/// <returns>A fully populated HeadlineEntryAuditHistory.</returns>
		protected HeadlineEntryAuditHistory Load(HeadlineEntryAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		private HeadlineEntryAuditHistory Load(HeadlineEntryAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			try
			{
				reader = GetReader(loadSpan, entityQuery);

				// The entity is built from the ID column, which GetColumnsToSelect always
				// includes. Returns null when nothing matches.
				if (reader != null && reader.Read())
				{
					HeadlineEntryAuditHistory entity = new HeadlineEntryAuditHistory(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
					return LoadFromReader(entity, reader);
				}
				else
				{
					return null;
				}
			}
			catch (SqlException exception)
			{
				if (reTryOnSqlException && exception.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						System.Environment.NewLine,
						ExceptionManager.BuildMessage(exception)),
						LogEntryLevel.Warning);

					if (reader != null)
						reader.Close();

					return Load(loadSpan, entityQuery, false);
				}
					
				throw;
			}
			finally
			{
				if (reader != null) reader.Close();
			}
		}

		/// <summary>
		/// Returns an <see cref="Collections.HeadlineEntryAuditHistoryCollection"/> with the members loaded from a data store.
		/// </summary>
		/// <param name="loadSpan">Specifies a span of loadable items for the <see cref="HeadlineEntryAuditHistory"/> entities.</param>
		/// <param name="entityQuery">Specifies a his.entityQuery to be used to select, sort and page entities.</param>
		/// <returns>A <see cref="Collections.HeadlineEntryAuditHistoryCollection"/> with the members loaded from a data store.</returns>
		protected virtual HeadlineEntryAuditHistoryCollection LoadCollection(HeadlineEntryAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Without a query the command timeout defaults to 30 seconds.
			if (entityQuery != null)
			{
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				return LoadCollection(loadSpan, entityQuery, 30);
			}
		}

		/// <summary>
		/// Returns an <see cref="Collections.HeadlineEntryAuditHistoryCollection"/> with the members loaded from a data store.
		/// </summary>
		/// <param name="loadSpan">Specifies a span of loadable items for the <see cref="HeadlineEntryAuditHistory"/> entities.</param>
		/// <param name="entityQuery">Specifies a his.entityQuery to be used to select, sort and page entities.</param>
		/// <param name="commandTimeout">Command timeout in seconds to wait for the statement execution to finish.</param>
		/// <returns>A <see cref="Collections.HeadlineEntryAuditHistoryCollection"/> with the members loaded from a data store.</returns>
		protected virtual HeadlineEntryAuditHistoryCollection LoadCollection(HeadlineEntryAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		private HeadlineEntryAuditHistoryCollection LoadCollection(HeadlineEntryAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			HeadlineEntryAuditHistoryCollection headlineEntryAuditHistoryCollection = new HeadlineEntryAuditHistoryCollection();
			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);

				// IsLoading is set only while rows are being added. With no rows the empty
				// collection is returned, never null.
				if (reader != null && reader.Read())
				{
					headlineEntryAuditHistoryCollection.IsLoading = true;
					HeadlineEntryAuditHistory headlineEntryAuditHistory = null;
					do
					{
						// Each row gets its own entity, all sharing the same load span.
						headlineEntryAuditHistory = new HeadlineEntryAuditHistory(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
						headlineEntryAuditHistoryCollection.Add(LoadFromReader(headlineEntryAuditHistory, reader));
					} while (reader.Read());
					headlineEntryAuditHistoryCollection.IsLoading = false;
				}
				return headlineEntryAuditHistoryCollection;
			}
			catch (SqlException exception)
			{
				if (reTryOnSqlException && exception.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						System.Environment.NewLine,
						ExceptionManager.BuildMessage(exception)),
						LogEntryLevel.Warning);

					if (reader != null)
						reader.Close();

					return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
					
				throw;
			}
			finally
			{
				if (reader != null) reader.Close();
			}
		}

		#endregion

		#region Count

		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				return GetCollectionCount(entityQuery, 30);
			}
		}

		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return GetCollectionCount(entityQuery,  commandTimeout, true);
		}

		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder sqlStatement = new StringBuilder();
			// COUNT over ID counts the matching rows. Joins are appended before the WHERE clause
			// because the clause may refer to joined aliases. The query's sort and paging settings
			// are not applied.
			sqlStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (entityQuery != null)
			{
				sqlStatement.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				sqlStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			try
			{
				return (int) DataAccessService.ExecuteScalar(CommandType.Text, sqlStatement.ToString(), commandTimeout);
			}
			catch (SqlException exception)
			{
				if (reTryOnSqlException && exception.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						System.Environment.NewLine,
						ExceptionManager.BuildMessage(exception)),
						LogEntryLevel.Warning);

					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
					
				throw;
			}
		}

		#endregion

		#region Helpers

		/// <summary>
		/// Returns a <see cref="IDataReader"/> containing data for the <see cref="HeadlineEntryAuditHistory"/> entity. Remember to close this reader.
		/// </summary>
		///   /// <param name="loadSpan">Specifies a span of loadable items for the <see cref="HeadlineEntryAuditHistory"/> entities.</param>
		/// <param name="entityQuery">Specifies a his.entityQuery to be used to select, sort and page entities.</param>
		/// <returns>An opened database reader containing the unloaded entity data for the <see cref="HeadlineEntryAuditHistory"/> entity.
		/// Remember to close this reader when you are done with it.</returns>
		protected IDataReader GetReader(HeadlineEntryAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// This overload always uses 30 seconds and does not read entityQuery.SqlTimeout.
			return GetReader(loadSpan, entityQuery, 30);
		}

		protected IDataReader GetReader(HeadlineEntryAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			string selectStatement = GetSelectStatement(loadSpan, entityQuery);
			// The caller owns the returned reader and must close it.
			DataAccessService.Execute(System.Data.CommandType.Text, selectStatement, out reader, commandTimeout);
			
			return reader;
		}

		/// <summary>
		/// Loads the specified reader.
		/// </summary>
		/// <param name="headlineEntryAuditHistory">The HeadlineEntryAuditHistory being loaded.</param>
		/// <param name="reader">The reader.</param>
		/// <returns></returns>
		protected HeadlineEntryAuditHistory LoadFromReader(HeadlineEntryAuditHistory headlineEntryAuditHistory, System.Data.IDataReader reader)
		{
			ValidateEntity(headlineEntryAuditHistory, "headlineEntryAuditHistory");
			if (headlineEntryAuditHistory.LoadSpan.LoadProperties == true)
			{
				headlineEntryAuditHistory.SetLoadingStatus(true);

		            
				// Dirty properties are neither selected nor read, so values changed in memory and
				// not yet saved are not overwritten. These checks must stay in step with
				// GetColumnsToSelect, since the reader only holds the columns chosen there.
				if (headlineEntryAuditHistory.LoadSpan.CreatedDate.Load
					&& headlineEntryAuditHistory.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
				{
					headlineEntryAuditHistory.CreatedDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CreatedDate, System.DateTime.MinValue);
				}
		            
				if (headlineEntryAuditHistory.LoadSpan.Entry.Load
					&& headlineEntryAuditHistory.LoadSpan.Entry.State != LoadSpanState.Dirty)
				{
					headlineEntryAuditHistory.Entry = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Entry, string.Empty);
				}
		            
				int secondaryEntityIdentifier = 0;
				if (headlineEntryAuditHistory.LoadSpan.Owner.Load
					&& headlineEntryAuditHistory.LoadSpan.Owner.State != LoadSpanState.Dirty)
				{
					secondaryEntityIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.OwnerIdentifier, 0);
					// A NULL foreign key reads as 0 and yields an empty SupportRepresentative. A
					// referenced entity with the same identifier is kept, so data already loaded
					// into it is not replaced.
					if (secondaryEntityIdentifier > 0)
					{
						if (secondaryEntityIdentifier != headlineEntryAuditHistory.Owner.Identifier)
							headlineEntryAuditHistory.Owner = new SupportRepresentative(secondaryEntityIdentifier);
					}
					else
					{
						headlineEntryAuditHistory.Owner = new SupportRepresentative();
					}
				}
				if (headlineEntryAuditHistory.LoadSpan.HeadlineEntry.Load
					&& headlineEntryAuditHistory.LoadSpan.HeadlineEntry.State != LoadSpanState.Dirty)
				{
					// Same rules as for Owner: 0 gives an empty Headline, an unchanged identifier
					// keeps the existing instance.
					secondaryEntityIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.HeadlineEntryIdentifier, 0);
					if (secondaryEntityIdentifier > 0)
					{
						if (secondaryEntityIdentifier != headlineEntryAuditHistory.HeadlineEntry.Identifier)
							headlineEntryAuditHistory.HeadlineEntry = new Headline(secondaryEntityIdentifier);
					}
					else
					{
						headlineEntryAuditHistory.HeadlineEntry = new Headline();
					}
				}

				headlineEntryAuditHistory.SetLoadingStatus(false);
			}

			return headlineEntryAuditHistory;
		}

		protected string GetSelectStatement(HeadlineEntryAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder sqlStatement = new System.Text.StringBuilder("SELECT ");

			string columns = GetColumnsToSelect(loadSpan);
			sqlStatement.Append(columns);

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				sqlStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");
				// Without a sort expression the row numbers follow ID, so a page always has a
				// defined order to number by.
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					sqlStatement.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					sqlStatement.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
				}
				sqlStatement.Append(") as RowNum");
			}

			sqlStatement.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			if (entityQuery != null)
			{
				sqlStatement.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				sqlStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));

			}

			// Sorting and paging.
			if (entityQuery != null && string.IsNullOrEmpty(entityQuery.SortExpression) == false && entityQuery.EnablePaging == false)
			{
				sqlStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// When paging, the built query becomes a derived table aliased with the table's
				// own name, so the outer column list, qualified with HEADLINE_AUDIT_HISTORY, still
				// resolves against it. For StartRowIndex 20 and MaximumRows 10 the filter is
				// RowNum BETWEEN 21 AND 30, turning the zero-based start index into one-based row
				// numbers.
				sqlStatement.Insert(0, string.Format("SELECT {0} FROM (", columns));
				sqlStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum",
					DataDefinitionsBase.Table,
					(entityQuery.StartRowIndex + 1).ToString(),
					(entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return sqlStatement.ToString();
		}

		protected string GetColumnsToSelect(HeadlineEntryAuditHistoryLoadSpan loadSpan)
		{
			StringBuilder columns = new StringBuilder();
			// ID is always selected because the loaders build each entity from it.
			columns.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (loadSpan.CreatedDate.Load  && loadSpan.CreatedDate.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CreatedDate);
			}
			if (loadSpan.Entry.Load  && loadSpan.Entry.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Entry);
			}
			if (loadSpan.Owner.Load  && loadSpan.Owner.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.OwnerIdentifier);
			}
			if (loadSpan.HeadlineEntry.Load  && loadSpan.HeadlineEntry.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.HeadlineEntryIdentifier);
			}

			return columns.ToString();
		}

		#endregion

		#endregion
	}
}
