using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// This class is the base class for any <see cref="PurchaseCorrespondenceHistoryProvider"/> implementation. It exposes various data access functions
	/// that works against all available entities.
	/// </summary>
	internal abstract class PurchaseCorrespondenceHistoryProviderBase : ProviderBase
	{
		#region [ Constants ]

        /// <summary>
        /// This internal class is used to define column names for the <c>PURCHASE_CORRESPONDENCE_HISTORY</c> table
        /// that is avaliable in the database.
        /// </summary>
		internal class DataDefinitionsBase
		{
            /// <summary>
            /// These names are spliced directly into SQL text, so they must match the database
            /// columns exactly.
            /// </summary>
            public const string Table = "PURCHASE_CORRESPONDENCE_HISTORY";
            public const string Identifier = "ID";
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Int32);
            public const string CreatedDate = "DT_CREATED";
			public static readonly ColumnInfo CreatedDateColumn = new ColumnInfo(CreatedDate, ParameterType.DateTime, 8);
            public const string Entry = "ENTRY";
			public static readonly ColumnInfo EntryColumn = new ColumnInfo(Entry, ParameterType.AnsiStringFixedLength);
            public const string PurchaseNumber = "PURCHASE_NUMBER";
			/// <summary>
			/// The purchase number parameter is sized at 50 characters.
			/// </summary>
			public static readonly ColumnInfo PurchaseNumberColumn = new ColumnInfo(PurchaseNumber, ParameterType.String, 50);
            public const string OwnerIdentifier = "ID_OWNER";
			public static readonly ColumnInfo OwnerIdentifierColumn = new ColumnInfo(OwnerIdentifier, ParameterType.Int32);

			/// <summary>
			/// This method is used to convert the supplied parameter to 
			/// a column name or an alias to a column name for the <c>PURCHASE_CORRESPONDENCE_HISTORY</c> table.
            /// <para>Supported entity properties (case sensitive):</para>
            /// <para>Identifier, CreatedDate, Entry, PurchaseNumber, Owner.*</para>
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// An empty or null alias falls back to the table name, which matches how the
				// select statement qualifies columns.
				if (string.IsNullOrEmpty(tableAlias)) 
					tableAlias = PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.Table;

				string aliasDot = tableAlias + ".";
				if (valueContainingPropertyName.StartsWith("Owner."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", string.Empty);
					// The prefix is stripped and the rest is resolved by the representative
					// definitions against the join alias "REPS__ID_OWNER". AddJoinsForPropertyName
					// must have added that join, or the column reference has no table.
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "REPS", OwnerIdentifier));
				}
				else if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", aliasDot + Identifier);
				}
				else if (valueContainingPropertyName.Equals("CreatedDate") || valueContainingPropertyName.StartsWith("CreatedDate "))
				{
					return valueContainingPropertyName.Replace("CreatedDate", aliasDot + CreatedDate);
				}
				else if (valueContainingPropertyName.Equals("Entry") || valueContainingPropertyName.StartsWith("Entry "))
				{
					return valueContainingPropertyName.Replace("Entry", aliasDot + Entry);
				}
				else if (valueContainingPropertyName.Equals("PurchaseNumber") || valueContainingPropertyName.StartsWith("PurchaseNumber "))
				{
					return valueContainingPropertyName.Replace("PurchaseNumber", aliasDot + PurchaseNumber);
				}
				else
					throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}

			/// <summary>
			/// This method is used to add join statements for detecting the supplied parameter to 
			/// a column name or an alias to a column name for the <c>PURCHASE_CORRESPONDENCE_HISTORY</c> table.
            /// <para>Supported entity properties (case sensitive):</para>
            /// <para>Owner.*</para>
			/// </summary>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
                if (string.IsNullOrEmpty(tableAlias))
                    tableAlias = PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.Table;

                if (valueContainingPropertyName.StartsWith("Owner."))
                {
                    // This alias must match the one built in ResolvePropertyName. Both produce
                    // "REPS__ID_OWNER", so a resolved Owner.* column points at this join.
                    string joinTableAlias = string.Format("{0}__{1}", "REPS", OwnerIdentifier);
                    // The join is added only if no existing join text already contains the alias.
                    // Several Owner.* properties in one query therefore share a single join.
                    if (joins.TrueForAll(value => { return !value.Contains(joinTableAlias); }))
                        joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "REPS", joinTableAlias, tableAlias, OwnerIdentifier, Identifier));
					valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", string.Empty);
					// Nested Owner.* paths add their own joins relative to the owner alias,
					// recursively.
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                }
			}
		}

		#endregion [ Constants ]
		
		#region [ Public Methods ]

		/// <summary>
		/// This method is used to get the <see cref="PurchaseCorrespondenceHistory"/> entity that has the supplied identifier property.
		/// </summary>
		/// <exception cref="EntryNotFoundException">Thrown when no entity could be found for the supplied identifier.</exception>
		internal virtual PurchaseCorrespondenceHistory Get(int identifier, PurchaseCorrespondenceHistoryLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			// The new entity carries only the identifier and load span. Load fills it, or throws
			// EntryNotFoundException when no row has that ID.
			PurchaseCorrespondenceHistory purchaseCorrespondenceHistory = new PurchaseCorrespondenceHistory(identifier, loadSpan);
			return Load(purchaseCorrespondenceHistory);
		}

		/// <summary>
		/// This method is used to get and fill an existing <see cref="PurchaseCorrespondenceHistory"/> entity that has the specified Identifier.
		/// </summary>
		/// <exception cref="EntryNotFoundException">Thrown when no entity could be found for the supplied identifier.</exception>
		internal virtual void Fill(PurchaseCorrespondenceHistoryBase purchaseCorrespondenceHistory)
		{
			// The supplied entity is filled in place, and only its non-dirty, requested properties
			// change.
			Load(purchaseCorrespondenceHistory);
		}

		/// <summary>
		/// This method is used to persist a <see cref="PurchaseCorrespondenceHistory"/> entity to the database. Upon execution the dirty properties of the supplied entity
		/// will be persisted and the supplied entity will have its identity property set when the method returns.
		/// </summary>
		internal virtual void Insert(PurchaseCorrespondenceHistory purchaseCorrespondenceHistory)
		{
			Insert(purchaseCorrespondenceHistory, true);
		}

		private void Insert(PurchaseCorrespondenceHistory purchaseCorrespondenceHistory, bool reTryOnSqlException)
		{
			ValidateEntity(purchaseCorrespondenceHistory, "purchaseCorrespondenceHistory", false);
			ValidateLoadSpan(purchaseCorrespondenceHistory.LoadSpan, "purchaseCorrespondenceHistory.LoadSpan");

			// This stays 0 unless the output parameter is read back after a successful execute.
			int identifier = 0;

			try
			{
				StringBuilder insertSql = new StringBuilder(string.Format("INSERT INTO {0}", PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.Table));
				// Only dirty properties become columns. When nothing is dirty, DEFAULT VALUES lets
				// the database fill every column, because an empty column list would not be valid
				// SQL.
				if (purchaseCorrespondenceHistory.LoadSpan.IsDirty)
				{
					#region [ Build SQL statement ]

					#region [ Part #1 ]
					insertSql.Append(" (");
					StringBuilder argumentSql = new StringBuilder(" VALUES (");
					
					if (purchaseCorrespondenceHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
					{
						// DateTime.MinValue is treated as no date and stored as NULL.
						if (purchaseCorrespondenceHistory.CreatedDate == DateTime.MinValue)
							DataAccessService.AddParameter("@CreatedDate", PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@CreatedDate", PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.CreatedDateColumn, purchaseCorrespondenceHistory.CreatedDate);
						
						insertSql.AppendFormat("[{0}],", PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.CreatedDate);
						argumentSql.Append("@CreatedDate,");
					}
					if (purchaseCorrespondenceHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
					{
						if (purchaseCorrespondenceHistory.Entry == null)
							DataAccessService.AddParameter("@Entry", PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.EntryColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@Entry", PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.EntryColumn, purchaseCorrespondenceHistory.Entry);
						
						insertSql.AppendFormat("[{0}],", PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.Entry);
						argumentSql.Append("@Entry,");
					}
					if (purchaseCorrespondenceHistory.LoadSpan.PurchaseNumber.State == LoadSpanState.Dirty)
					{
						if (purchaseCorrespondenceHistory.PurchaseNumber == null)
							DataAccessService.AddParameter("@PurchaseNumber", PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.PurchaseNumberColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@PurchaseNumber", PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.PurchaseNumberColumn, purchaseCorrespondenceHistory.PurchaseNumber);
						
						insertSql.AppendFormat("[{0}],", PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.PurchaseNumber);
						argumentSql.Append("@PurchaseNumber,");
					}
					if (purchaseCorrespondenceHistory.LoadSpan.Owner.State == LoadSpanState.Dirty)
					{
						// An owner that is missing or not yet saved has no database identifier, so
						// the foreign key is written as NULL.
						if (purchaseCorrespondenceHistory.Owner == null || purchaseCorrespondenceHistory.Owner.IsNew)
							DataAccessService.AddParameter("@OwnerIdentifier", PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@OwnerIdentifier", PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.OwnerIdentifierColumn, purchaseCorrespondenceHistory.Owner.Identifier);
						
						insertSql.AppendFormat("[{0}],", PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.OwnerIdentifier);
						argumentSql.Append("@OwnerIdentifier,");
					}
					// This removes the trailing comma from both lists. For example: INSERT INTO
					// PURCHASE_CORRESPONDENCE_HISTORY ([ENTRY],[ID_OWNER]) VALUES
					// (@Entry,@OwnerIdentifier).
					insertSql.Remove(insertSql.Length - 1, 1);
					argumentSql.Remove(argumentSql.Length - 1, 1);
					argumentSql.Append(")");
					insertSql.Append(")");
					#endregion

					#region [ Part #2 ]
					insertSql.Append(argumentSql.ToString());
					#endregion
					
					#endregion
				}
				else
				{
					insertSql.Append(" DEFAULT VALUES");
				}

				// Grab the new identity
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				// SCOPE_IDENTITY runs in the same batch as the INSERT and returns the identity
				// generated in this scope only. Identities created by triggers on other tables are
				// not returned.
				insertSql.Append(" SET @identifier = SCOPE_IDENTITY()");

				// Persist
				DataAccessService.Execute(CommandType.Text, insertSql.ToString());

				// Get the identity
				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException ex)
			{
				// 1205 is SQL Server's deadlock-victim error number. The retry passes false, so a
				// second deadlock, or any other SqlException, propagates to the caller.
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
					// Parameters are cleared before the retry because the recursive call adds the
					// same parameter names again.
					DataAccessService.ClearParameters();
					Insert(purchaseCorrespondenceHistory, false);
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// This runs on every path, including after a retry, so the next statement starts
				// with no leftover parameters.
				DataAccessService.ClearParameters();
			}

			// Set the generated identity
			purchaseCorrespondenceHistory.SetIdentifier(identifier);
		}

		/// <summary>
		/// This method is used to update a <see cref="PurchaseCorrespondenceHistory"/> entity in the database. Upon execution the dirty properties of the supplied 
		/// entity will be persisted. 
		/// </summary>
		internal virtual void Update(PurchaseCorrespondenceHistory purchaseCorrespondenceHistory)
		{
			Update(purchaseCorrespondenceHistory, true);
		}

		private void Update(PurchaseCorrespondenceHistory purchaseCorrespondenceHistory, bool reTryOnSqlException)
		{
			ValidateEntity(purchaseCorrespondenceHistory, "purchaseCorrespondenceHistory");
			ValidateLoadSpan(purchaseCorrespondenceHistory.LoadSpan, "purchaseCorrespondenceHistory.LoadSpan");

			// Check to see which properties are dirty
			if (!purchaseCorrespondenceHistory.LoadSpan.IsBaseDirty)
				return;

			StringBuilder updateSql = new StringBuilder(string.Format("UPDATE {0} SET ", PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.Table));
			try
			{
				#region [ Build SQL statement ]
				if (purchaseCorrespondenceHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
				{
					if (purchaseCorrespondenceHistory.CreatedDate == DateTime.MinValue)
						DataAccessService.AddParameter("@CreatedDate", PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
					else
						DataAccessService.AddParameter("@CreatedDate", PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.CreatedDateColumn, purchaseCorrespondenceHistory.CreatedDate);
					
					updateSql.AppendFormat("[{0}]{1}", PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.CreatedDate, " = @CreatedDate,");
				}
				if (purchaseCorrespondenceHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Entry", PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.EntryColumn, purchaseCorrespondenceHistory.Entry);
					
					updateSql.AppendFormat("[{0}]{1}", PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.Entry, " = @Entry,");
				}
				if (purchaseCorrespondenceHistory.LoadSpan.PurchaseNumber.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@PurchaseNumber", PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.PurchaseNumberColumn, purchaseCorrespondenceHistory.PurchaseNumber);
					
					updateSql.AppendFormat("[{0}]{1}", PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.PurchaseNumber, " = @PurchaseNumber,");
				}
				if (purchaseCorrespondenceHistory.LoadSpan.Owner.State == LoadSpanState.Dirty)
				{
					// An owner that has not been saved yet is written as a NULL foreign key.
					if (purchaseCorrespondenceHistory.Owner.IsNew)
						DataAccessService.AddParameter("@OwnerIdentifier", PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
					else
						DataAccessService.AddParameter("@OwnerIdentifier", PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.OwnerIdentifierColumn, purchaseCorrespondenceHistory.Owner.Identifier);
					
					updateSql.AppendFormat("[{0}]{1}", PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.OwnerIdentifier, " = @OwnerIdentifier,");
				}
				// This removes the trailing comma. For example: UPDATE
				// PURCHASE_CORRESPONDENCE_HISTORY SET [ENTRY] = @Entry WHERE ID = @identifier.
				updateSql.Remove(updateSql.Length - 1, 1);
				updateSql.AppendFormat(" WHERE {0} = @identifier", PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.Identifier);
				
				DataAccessService.AddParameter("@identifier", PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.IdentifierColumn, purchaseCorrespondenceHistory.Identifier);
				#endregion

				// Persist
				DataAccessService.Execute(CommandType.Text, updateSql.ToString());
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
					DataAccessService.ClearParameters();
					Update(purchaseCorrespondenceHistory, false);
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

		#region [ Load ]

		/// <summary>
		/// This method is used to read the complete row for the supplied <see cref="PurchaseCorrespondenceHistory"/> entity from the database. 
		/// The operation will overwrite all properties in the supplied entity including the dirty ones.
		/// </summary>
		/// <exception cref="EntryNotFoundException">Thrown when no entity could be found for the supplied identifier.</exception>
		protected PurchaseCorrespondenceHistory Load(PurchaseCorrespondenceHistoryBase purchaseCorrespondenceHistory)
		{
			ValidateEntity(purchaseCorrespondenceHistory, "purchaseCorrespondenceHistory");

			// Build query
			EntityQuery entityQuery = new EntityQuery();
			// The value is passed as @identifier rather than embedded in the SQL text.
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.Table, PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.Identifier);

			try 
			{
				DataAccessService.AddParameter("@identifier", PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.IdentifierColumn, purchaseCorrespondenceHistory.Identifier);

				// The inner Load does not clear parameters when it retries, so @identifier is
				// still present for the second attempt. This finally then clears it once both
				// attempts are done.
				return Load(purchaseCorrespondenceHistory, entityQuery);
			}
			finally
			{		
				DataAccessService.ClearParameters();
			}
		}
		/// <summary>
		/// This method is used to read the complete row for the supplied <see cref="PurchaseCorrespondenceHistory"/> entity from the database and then fill the response
		/// into the specified <see cref="PurchaseCorrespondenceHistory" />. 
		/// The operation will overwrite all properties in the supplied entity including the dirty ones.
		/// </summary>
		/// <exception cref="EntryNotFoundException">Thrown when no entity matched the supplied EntityQuery.</exception>
		protected PurchaseCorrespondenceHistory Load(PurchaseCorrespondenceHistoryBase purchaseCorrespondenceHistory, EntityQuery entityQuery)
		{
			return Load(purchaseCorrespondenceHistory, entityQuery, true);
		}

		private PurchaseCorrespondenceHistory Load(PurchaseCorrespondenceHistoryBase purchaseCorrespondenceHistory, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(purchaseCorrespondenceHistory, "purchaseCorrespondenceHistory");

			IDataReader reader = null;
			try
			{
				// The query selects what the entity's own load span requests.
				reader = this.GetReader(purchaseCorrespondenceHistory.LoadSpan, entityQuery);

				// A missing row throws EntryNotFoundException here, whereas the load-span overload
				// returns null for the same case.
				if (reader != null && reader.Read())
				{
					// The cast requires the entity to be a PurchaseCorrespondenceHistory at run
					// time; any other PurchaseCorrespondenceHistoryBase subtype throws
					// InvalidCastException.
					return LoadFromReader((PurchaseCorrespondenceHistory)purchaseCorrespondenceHistory, reader);
				}
				else
				{
					EntryNotFoundException ex = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					ex.AdditionalInformation.Add("Identifier", purchaseCorrespondenceHistory.Identifier.ToString());
					throw ex;
				}
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
					// The first reader is closed before the retry opens a new one.
					if (reader != null)
						reader.Close();

					return Load(purchaseCorrespondenceHistory, entityQuery, false);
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
		/// <summary>
		/// This method is used to read a row(s) from the database based on the supplied loadspan. 
		/// </summary>
		/// <returns>The loaded entity or <value>null</value> when no row matched.</returns>
		protected PurchaseCorrespondenceHistory Load(PurchaseCorrespondenceHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		private PurchaseCorrespondenceHistory Load(PurchaseCorrespondenceHistoryLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			try
			{
				reader = this.GetReader(loadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					// A new entity is built from the row's ID, which defaults to 0 if the value is
					// absent, and the caller's load span.
					return LoadFromReader(new PurchaseCorrespondenceHistory(DataAccessHelper.GetValueFromReader(reader, PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.Identifier, 0), loadSpan), reader);
				}
				else
				{
					// A missing row returns null rather than throwing, and callers must check for
					// it.
					return null;
				}
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
					if (reader != null)
						reader.Close();

					return Load(loadSpan, entityQuery, false);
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

		#region [ LoadCollection ]
		/// <summary>
		/// This method is used to read a collection of entities from the database.
		/// </summary>
		protected virtual PurchaseCorrespondenceHistoryCollection LoadCollection(PurchaseCorrespondenceHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Without a query the timeout defaults to 30 seconds; otherwise the query's SqlTimeout
			// is used.
			if (entityQuery != null)
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			else
				return LoadCollection(loadSpan, entityQuery, 30);
		}
		/// <summary>
		/// This method is used to read a collection of entities from the database using a specified sqlTimout.
		/// </summary>
		protected virtual PurchaseCorrespondenceHistoryCollection LoadCollection(PurchaseCorrespondenceHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		private PurchaseCorrespondenceHistoryCollection LoadCollection(PurchaseCorrespondenceHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			PurchaseCorrespondenceHistoryCollection purchaseCorrespondenceHistoryCollection = new PurchaseCorrespondenceHistoryCollection();
			try
			{
				reader = this.GetReader(loadSpan, entityQuery, commandTimeout);

				if (reader != null && reader.Read())
				{
                    // IsLoading is set only when at least one row exists. An empty result returns
                    // an empty collection, never null.
                    purchaseCorrespondenceHistoryCollection.IsLoading = true;
                    PurchaseCorrespondenceHistory purchaseCorrespondenceHistory = null;
					do
					{
						// Every row gets its own entity, and all of them share the same load span.
						purchaseCorrespondenceHistory = new PurchaseCorrespondenceHistory(DataAccessHelper.GetValueFromReader(reader, PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.Identifier, 0), loadSpan);
						purchaseCorrespondenceHistoryCollection.Add(LoadFromReader(purchaseCorrespondenceHistory, reader));
					}
					while (reader.Read());

                    purchaseCorrespondenceHistoryCollection.IsLoading = false;
				}

				return purchaseCorrespondenceHistoryCollection;
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
					if (reader != null)
						reader.Close();

					return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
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

        #region [ GetCollectionCount ]
        /// <summary>
        /// This method is used to read the count for a collection of <see cref="PurchaseCorrespondenceHistory"/> entities from the database with the specified filters for paging and the
        /// where part of the query.
        /// </summary>
        internal int GetCollectionCount(EntityQuery entityQuery) 
		{
			// Without a query the timeout defaults to 30 seconds; otherwise the query's SqlTimeout
			// is used.
			if (entityQuery != null)
				return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			else
				return GetCollectionCount(entityQuery, 30); 
		}
        /// <summary>
        /// This method is used to read the count for a collection of <see cref="PurchaseCorrespondenceHistory"/> entities from the database with the specified filters for paging and the
        /// where part of the query.
        /// </summary>
        internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}

		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException) 
        {
			StringBuilder sql = new StringBuilder(); 

			// The count uses the same joins and WHERE clause as the select but no paging or
			// sorting. It therefore gives the total number of matching rows across all pages.
			sql.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.Table, PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.Identifier); 
			
			if (entityQuery != null)
			{
				sql.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.AddJoinsForPropertyName))); 
				sql.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.ResolvePropertyName))); 
			}

			try
			{
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, sql.ToString(), commandTimeout);
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}
		#endregion
		#endregion

		#region [ Protected Methods ]

		/// <summary>
		/// This method is used to create an <see cref="IDataReader"/> filled with data for a specific query and load span.
		/// </summary>
		/// <returns>An active <see cref="IDataReader"/> instance or <value>null</value>.</returns>
		protected IDataReader GetReader(PurchaseCorrespondenceHistoryLoadSpan loadSpan, EntityQuery entityQuery) 
		{
			// Single-entity loads come through this overload, so they always use a 30 second
			// timeout regardless of entityQuery.SqlTimeout.
			return GetReader(loadSpan, entityQuery, 30); 
		}
		protected IDataReader GetReader(PurchaseCorrespondenceHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{	
			ValidateLoadSpan(loadSpan, "loadSpan");
			IDataReader reader = null;
			string selectStatement = GetSelectStatement(loadSpan, entityQuery);
			DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);
			return reader;
		}
		/// <summary>
		/// This method is used to load the values into the supplied <see cref="PurchaseCorrespondenceHistory"/> entity from an active and selected <see cref="IDataReader"/>.
		/// </summary>
		/// <returns>The populated <see cref="PurchaseCorrespondenceHistory"/> entity.</returns>
		protected PurchaseCorrespondenceHistory LoadFromReader(PurchaseCorrespondenceHistory purchaseCorrespondenceHistory, IDataReader reader)
		{
			ValidateEntity(purchaseCorrespondenceHistory, "purchaseCorrespondenceHistory");

			// When LoadProperties is false the entity is returned with only its identifier set.
			if (purchaseCorrespondenceHistory.LoadSpan.LoadProperties)
			{
				purchaseCorrespondenceHistory.SetLoadingStatus(true);
				// Dirty properties are skipped so that unsaved changes survive a load.
				// GetColumnsToSelect skips the same columns, so these conditions must stay
				// identical to the column list, or the reader is asked for a column that was never
				// selected.
				if (purchaseCorrespondenceHistory.LoadSpan.CreatedDate.Load && purchaseCorrespondenceHistory.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
					purchaseCorrespondenceHistory.CreatedDate = DataAccessHelper.GetValueFromReader(reader, PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.CreatedDate, DateTime.MinValue);
				
				if (purchaseCorrespondenceHistory.LoadSpan.Entry.Load && purchaseCorrespondenceHistory.LoadSpan.Entry.State != LoadSpanState.Dirty)
					purchaseCorrespondenceHistory.Entry = DataAccessHelper.GetValueFromReader(reader, PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.Entry, string.Empty);
				
				if (purchaseCorrespondenceHistory.LoadSpan.PurchaseNumber.Load && purchaseCorrespondenceHistory.LoadSpan.PurchaseNumber.State != LoadSpanState.Dirty)
					purchaseCorrespondenceHistory.PurchaseNumber = DataAccessHelper.GetValueFromReader(reader, PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.PurchaseNumber, string.Empty);
				
				int tempOwner = 0;
				if (purchaseCorrespondenceHistory.LoadSpan.Owner.Load && purchaseCorrespondenceHistory.LoadSpan.Owner.State != LoadSpanState.Dirty)
				{
					tempOwner = DataAccessHelper.GetValueFromReader(reader, PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.OwnerIdentifier, 0);
					// An owner id of 0 or NULL gives an empty SupportRepresentative rather than
					// null. A positive id replaces Owner only when it differs, so an owner object
					// that is already attached with the same id is kept.
					if (tempOwner > 0)
					{
						// Owner must not be null at this point, because its Identifier is read
						// before any replacement.
						if (tempOwner != purchaseCorrespondenceHistory.Owner.Identifier)
						{
							purchaseCorrespondenceHistory.Owner = new SupportRepresentative(tempOwner);
						}
					}
					else
					{
						purchaseCorrespondenceHistory.Owner = new SupportRepresentative();
					}
				}
				
				
				purchaseCorrespondenceHistory.SetLoadingStatus(false);
			}

			return purchaseCorrespondenceHistory;
		}

		/// <summary>
		/// This method is used to create the select statment to be used when loading entities.
		/// </summary>
		protected string GetSelectStatement(PurchaseCorrespondenceHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder sql = new StringBuilder("SELECT ");
			string columnsToSelect = GetColumnsToSelect(loadSpan);
			sql.Append(columnsToSelect);
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// The row numbers follow the resolved sort expression. Without one they follow ID,
				// so every page still has a stable order to number against.
				sql.Append(", ROW_NUMBER() OVER(ORDER BY "); 
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
					sql.Append(string.Format("{0}.{1}", PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.Table, PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.Identifier));
				else
					sql.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.ResolvePropertyName)));
				sql.Append(") as RowNum");
			}

			sql.AppendFormat(" FROM {0} ", PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.Table);

			if (entityQuery != null)
			{
				sql.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.AddJoinsForPropertyName)));
				sql.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.ResolvePropertyName)));
			}

			// ORDER BY is appended only when paging is off. When paging is on, the sort expression
			// goes into ROW_NUMBER() instead, because SQL Server rejects ORDER BY inside a derived
			// table that has no TOP.
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				sql.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.ResolvePropertyName)));
			}

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// The derived table is aliased with the table name so that the outer column list,
				// which qualifies every column as PURCHASE_CORRESPONDENCE_HISTORY.X, still
				// resolves against it. For example: SELECT PURCHASE_CORRESPONDENCE_HISTORY.ID, ...
				// FROM (SELECT ..., ROW_NUMBER() OVER(ORDER BY PURCHASE_CORRESPONDENCE_HISTORY.ID)
				// as RowNum FROM PURCHASE_CORRESPONDENCE_HISTORY ...) as
				// PURCHASE_CORRESPONDENCE_HISTORY WHERE RowNum BETWEEN 1 AND 10.
				sql.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
				// StartRowIndex is zero based and the BETWEEN bounds are inclusive. With
				// StartRowIndex 20 and MaximumRows 10 the filter is RowNum BETWEEN 21 AND 30,
				// which is exactly ten rows.
				sql.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString()); 
			}

			return sql.ToString();
		}

		/// <summary>
		/// This method is used to find all the columns that should be used when building the select statment for <see cref="PurchaseCorrespondenceHistory"/> entities.
		/// </summary>
		protected string GetColumnsToSelect(PurchaseCorrespondenceHistoryLoadSpan loadSpan)
		{
			StringBuilder columns = new StringBuilder();

			// ID is always selected, even when no other property is loaded, because the loaders
			// build each entity from it.
			columns.AppendFormat("{0}.{1}", PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.Table, PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.Identifier);
			if (loadSpan.CreatedDate.Load && loadSpan.CreatedDate.State != LoadSpanState.Dirty)
				columns.AppendFormat(", {0}.[{1}]", PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.Table, PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.CreatedDate);
			if (loadSpan.Entry.Load && loadSpan.Entry.State != LoadSpanState.Dirty)
				columns.AppendFormat(", {0}.[{1}]", PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.Table, PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.Entry);
			if (loadSpan.PurchaseNumber.Load && loadSpan.PurchaseNumber.State != LoadSpanState.Dirty)
				columns.AppendFormat(", {0}.[{1}]", PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.Table, PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.PurchaseNumber);
			if (loadSpan.Owner.Load && loadSpan.Owner.State != LoadSpanState.Dirty)
				columns.AppendFormat(", {0}.[{1}]", PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.Table, PurchaseCorrespondenceHistoryProviderBase.DataDefinitionsBase.OwnerIdentifier);

			return columns.ToString();
		}
		#endregion
	}
}
