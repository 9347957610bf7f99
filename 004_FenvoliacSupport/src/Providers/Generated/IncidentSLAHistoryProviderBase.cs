/*
 * Maps IncidentSLAHistory entities to the INCIDENT_SLA_HISTORY table by building SQL text at run
 * time and running it through the shared DataAccessService. Property names from an EntityQuery are
 * turned into column references and REPS joins by the nested definitions class, which
 * GetSelectStatement and GetCollectionCount pass in as delegates. GetColumnsToSelect and
 * LoadFromReader apply the same load-span test, so every column read has been selected. Insert and
 * Update write only properties whose load-span state is Dirty; they add named parameters to
 * DataAccessService and clear them in finally blocks, because those parameters persist between
 * calls. Each insert, update, load and count path catches SQL Server error 1205, logs a warning
 * and repeats itself once with retrying switched off.
 */
using System;
using System.Data;
using System.Text;
using Fenvolia.Data.Access;
using System.Data.SqlClient;
using System.Collections.Generic;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.LoggingManagement;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// Supplies true data access methods for IncidentSLAHistory entity.
	/// </summary>
	internal abstract class IncidentSLAHistoryProviderBase : ProviderBase
	{     
		#region Data Definitions
		// Member that holds all the column information for the entity.
		internal class DataDefinitionsBase
		{
			/// <summary>
			/// Table and column names used to build SQL text; LoadFromReader also uses the same
			/// strings to look up reader columns, so renaming one changes both the SQL and the
			/// lookup.
			/// </summary>
			public const string Table = "INCIDENT_SLA_HISTORY";
			public const string Identifier = "ID";
			public const string CreatedDate = "DT_CREATED";
			public const string Entry = "ENTRY";
			public const string IncidentNumber = "INCIDENT_NUMBER";
			public const string OwnerIdentifier = "ID_OWNER";

			/// <summary>
			/// Parameter metadata for each column, with the sizes given here (8 and 50), handed to
			/// AddParameter whenever Insert, Update or Load binds a value for that column.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Int);
			public static readonly ColumnInfo CreatedDateColumn = new ColumnInfo(CreatedDate, ParameterType.SmallDateTime, 8);
			public static readonly ColumnInfo EntryColumn = new ColumnInfo(Entry, ParameterType.Text);
			public static readonly ColumnInfo IncidentNumberColumn = new ColumnInfo(IncidentNumber, ParameterType.VarChar, 50);
			public static readonly ColumnInfo OwnerIdentifierColumn = new ColumnInfo(OwnerIdentifier, ParameterType.Int);
            
			/// <summary>
			/// Method to resolve the property name for the search clause
			/// </summary>
			/// <param name="valueContainingPropertyName">
			/// A value containing the property for which to retrieve a property name. This value can contain other data as well.
			/// </param>
			/// <param name="tableAlias">
			/// Optional.  The alias of the table to which this search clause refers.
			/// </param>
			/// <returns> the resolved property name</returns>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// Maps a property name, which may be followed by more text such as a sort
				// direction, to a qualified column. With no alias the table name is used, so
				// "CreatedDate DESC" becomes "INCIDENT_SLA_HISTORY.DT_CREATED DESC". A name
				// matches only when it is equal to the property or followed by a space, which
				// keeps one name from matching a longer name that begins with it.
				if (String.IsNullOrEmpty(tableAlias)) { tableAlias = Table; }
				string fullyQualifiedColumn = tableAlias + ".";

				// Table column checks
                if (valueContainingPropertyName.StartsWith("Owner."))
                {
                    // The Owner prefix is stripped and the remaining name is resolved by the
                    // representative definitions against the alias REPS__ID_OWNER.
                    // AddJoinsForPropertyName gives the joined REPS table that same alias, so the
                    // two must stay in step or the resolved column refers to an alias the query
                    // never declares.
                    valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", String.Empty);
                    return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, "REPS__" + OwnerIdentifier);
                }
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					// Replace changes every occurrence of the property name in the value, not just
					// the leading one.
					return valueContainingPropertyName.Replace("Identifier", fullyQualifiedColumn + Identifier);
				}
				if (valueContainingPropertyName.Equals("CreatedDate") || valueContainingPropertyName.StartsWith("CreatedDate "))
				{
					return valueContainingPropertyName.Replace("CreatedDate", fullyQualifiedColumn + CreatedDate);
				}
				if (valueContainingPropertyName.Equals("Entry") || valueContainingPropertyName.StartsWith("Entry "))
				{
					return valueContainingPropertyName.Replace("Entry", fullyQualifiedColumn + Entry);
				}
				if (valueContainingPropertyName.Equals("IncidentNumber") || valueContainingPropertyName.StartsWith("IncidentNumber "))
				{
					return valueContainingPropertyName.Replace("IncidentNumber", fullyQualifiedColumn + IncidentNumber);
				}

				// Any value that matches none of the checks above ends here, including an empty
				// string; a null value already fails at the first StartsWith call.
				throw new NotSupportedException(String.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));				
			}

			/// <summary>
			/// Adds the joins that a property name needs to the shared list. Only Owner paths need
			/// a join, and any other name leaves the list unchanged. For an Owner path with the
			/// default alias and innerJoin false, the entry is " LEFT OUTER JOIN REPS AS
			/// REPS__ID_OWNER ON INCIDENT_SLA_HISTORY.ID_OWNER = REPS__ID_OWNER.ID".
			/// </summary>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				if (String.IsNullOrEmpty(tableAlias)) { tableAlias = Table; }

				// Foreign key table column checks
				if (valueContainingPropertyName.StartsWith("Owner."))
				{
					string joinTableAlias = "REPS__" + OwnerIdentifier;
					// The join is skipped when any existing entry already mentions the alias, so
					// several filters on Owner properties share a single join.
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(
							String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
							innerJoin ? "INNER" : "LEFT OUTER",
							"REPS",
							joinTableAlias,
							tableAlias,
							OwnerIdentifier,
							Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", String.Empty);
					// The join alias is passed on as the table alias, so deeper paths under Owner
					// join from the representative table rather than from this one.
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
			}
		}
		#endregion 

		#region Get methods
		/// <summary>
		/// Returns an instance of the IncidentSLAHistory entity from the database.
		/// </summary>
		internal virtual IncidentSLAHistory Get(int identifier, IncidentSLAHistoryLoadSpan loadSpan)
		{
			// Builds an entity with the given key and load span and fills it through Load, which
			// throws EntryNotFoundException when no row has that identifier.
			this.ValidateIdentifier(identifier);
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IncidentSLAHistory incidentSLAHistory = new IncidentSLAHistory(identifier, loadSpan);
			return this.Load(incidentSLAHistory);
		}
		#endregion 

		#region Fill methods
		/// <summary>
		/// Fills the supplied <see cref="Entities.IncidentSLAHistory"/> with data from the datasource.
		/// </summary>
		/// <param name="incidentSLAHistory">An existing IncidentSLAHistory instance that acts as a container for the data to load.</param>
		internal virtual void Fill(Entities.Generated.IncidentSLAHistoryBase incidentSLAHistory)
		{
			// The return value of Load is dropped; the supplied instance itself receives the
			// column values.
			this.Load(incidentSLAHistory);
		}
		#endregion 

		#region Insert methods
		/// <summary>
		/// Inserts a new record for the supplied IncidentSLAHistory into the datasource.
		/// </summary>
		internal virtual void Insert(IncidentSLAHistory incidentSLAHistory)
		{
			this.Insert(incidentSLAHistory, true);
		}

		/// <summary>
		/// Writes the new row and then stores the identity value the database assigned back on the
		/// entity through SetIdentifier.
		/// </summary>
		private void Insert(IncidentSLAHistory incidentSLAHistory, bool reTryOnSqlException)
		{
			this.ValidateEntity(incidentSLAHistory, "incidentSLAHistory", false);
			this.ValidateLoadSpan(incidentSLAHistory.LoadSpan, "incidentSLAHistory.LoadSpan");

			int identifier = 0;
			try
			{
				StringBuilder sqlQuery = new StringBuilder("INSERT INTO INCIDENT_SLA_HISTORY");
				// Only dirty properties become columns. When the span as a whole is not dirty, the
				// row is created from the column defaults.
				if (incidentSLAHistory.LoadSpan.IsDirty)
				{
					sqlQuery.Append(" (");
					StringBuilder paramsToInsert = new StringBuilder(" VALUES (");

					// Each dirty property adds three things: a parameter, a bracketed column name
					// and a placeholder. Properties that are not dirty are left to the column
					// default.
					if (incidentSLAHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
					{
						// DateTime.MinValue marks an unset date and is written as NULL.
						if (incidentSLAHistory.CreatedDate == DateTime.MinValue)
						{
							DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, incidentSLAHistory.CreatedDate);
						}
						sqlQuery.AppendFormat("[{0}],", DataDefinitionsBase.CreatedDate);
						paramsToInsert.Append("@CreatedDate,");
					}

					if (incidentSLAHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
					{
						if (incidentSLAHistory.Entry == null)
						{
							DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, incidentSLAHistory.Entry);
						}
						sqlQuery.AppendFormat("[{0}],", DataDefinitionsBase.Entry);
						paramsToInsert.Append("@Entry,");
					}

					if (incidentSLAHistory.LoadSpan.IncidentNumber.State == LoadSpanState.Dirty)
					{
						if (incidentSLAHistory.IncidentNumber == null)
						{
							DataAccessService.AddParameter("@IncidentNumber", DataDefinitionsBase.IncidentNumberColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@IncidentNumber", DataDefinitionsBase.IncidentNumberColumn, incidentSLAHistory.IncidentNumber);
						}
						sqlQuery.AppendFormat("[{0}],", DataDefinitionsBase.IncidentNumber);
						paramsToInsert.Append("@IncidentNumber,");
					}

					if (incidentSLAHistory.LoadSpan.Owner.State == LoadSpanState.Dirty)
					{
						// An owner that is null or not yet saved has no usable identifier, so the
						// foreign key is written as NULL.
						if (incidentSLAHistory.Owner == null || incidentSLAHistory.Owner.IsNew)
						{
							DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, incidentSLAHistory.Owner.Identifier);
						}
						sqlQuery.AppendFormat("[{0}],", DataDefinitionsBase.OwnerIdentifier);
						paramsToInsert.Append("@OwnerIdentifier,");
					}

					// Each column and each placeholder was appended with a trailing comma, and
					// removing the last one closes both lists. With only Entry and Owner dirty,
					// the text reads "INSERT INTO INCIDENT_SLA_HISTORY ([ENTRY],[ID_OWNER]) VALUES
					// (@Entry,@OwnerIdentifier)".
					sqlQuery.Remove(sqlQuery.Length - 1, 1);
					paramsToInsert.Remove(paramsToInsert.Length - 1, 1);
					paramsToInsert.Append(")");

					sqlQuery.Append(")");
					sqlQuery.Append(paramsToInsert.ToString());
				}
				else
				{
					sqlQuery.Append(" DEFAULT VALUES");
				}
				// The output parameter and the SET statement run in the same batch as the insert,
				// so SCOPE_IDENTITY returns the ID that this insert produced. GetParameterValue
				// then copies it into identifier.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int, 4);
				sqlQuery.Append(" SET @identifier = SCOPE_IDENTITY()");

				// Execute the insert command
				DataAccessService.Execute(CommandType.Text, sqlQuery.ToString());
				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException sqlException)
			{
				// SQL Server error 1205 marks the command as a deadlock victim. The insert is
				// tried once more with retrying switched off, so a second deadlock is rethrown.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(
						String.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}",
						Environment.NewLine,
						ExceptionManager.BuildMessage(sqlException)),
						LogEntryLevel.Warning);

					// Parameters added by the failed attempt are removed first, because the
					// repeated call adds the same names again.
					DataAccessService.ClearParameters();
					this.Insert(incidentSLAHistory, false);
					// The repeated call sets the identifier itself, so this path returns before
					// reaching SetIdentifier below.
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Runs on every path, so no parameter stays on the shared DataAccessService for
				// the next command.
				DataAccessService.ClearParameters();
			}

			// Update to loaded status
			incidentSLAHistory.SetIdentifier(identifier);
		}
		#endregion 

		#region Update methods		
		/// <summary>
		/// Updates the record for the supplied IncidentSLAHistory in the datasource.
		/// </summary>
		internal virtual void Update(IncidentSLAHistory incidentSLAHistory)
		{
			this.Update(incidentSLAHistory, true);
		}

		/// <summary>
		/// Writes the dirty properties of an existing row, selected by its Identifier.
		/// </summary>
		private void Update(IncidentSLAHistory incidentSLAHistory, bool reTryOnSqlException)
		{
			this.ValidateEntity(incidentSLAHistory, "incidentSLAHistory");
			this.ValidateLoadSpan(incidentSLAHistory.LoadSpan, "incidentSLAHistory.LoadSpan");

			// Nothing is sent when no base property is dirty, and the row is left as it is.
			if (!incidentSLAHistory.LoadSpan.IsBaseDirty) { return; }

			StringBuilder sqlQuery = new StringBuilder("UPDATE INCIDENT_SLA_HISTORY SET ");
			try
			{
				if (incidentSLAHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
				{
					if (incidentSLAHistory.CreatedDate == DateTime.MinValue)
					{
						DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, incidentSLAHistory.CreatedDate);
					}
					sqlQuery.AppendFormat("[{0}]{1}", DataDefinitionsBase.CreatedDate, " = @CreatedDate,");
				}

				if (incidentSLAHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, incidentSLAHistory.Entry);
					sqlQuery.AppendFormat("[{0}]{1}", DataDefinitionsBase.Entry, " = @Entry,");
				}

				if (incidentSLAHistory.LoadSpan.IncidentNumber.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@IncidentNumber", DataDefinitionsBase.IncidentNumberColumn, incidentSLAHistory.IncidentNumber);
					sqlQuery.AppendFormat("[{0}]{1}", DataDefinitionsBase.IncidentNumber, " = @IncidentNumber,");
				}

				if (incidentSLAHistory.LoadSpan.Owner.State == LoadSpanState.Dirty)
				{
					if (incidentSLAHistory.Owner == null || incidentSLAHistory.Owner.IsNew)
					{
						DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, incidentSLAHistory.Owner.Identifier);
					}
					sqlQuery.AppendFormat("[{0}]{1}", DataDefinitionsBase.OwnerIdentifier, " = @OwnerIdentifier,");
				}

				// Drops the trailing comma after the last assignment. For example, when only Entry
				// is dirty the text becomes "UPDATE INCIDENT_SLA_HISTORY SET [ENTRY] = @Entry
				// WHERE ID = @identifier".
				sqlQuery.Remove(sqlQuery.Length - 1, 1);
				sqlQuery.Append(" WHERE ID = @identifier");
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, incidentSLAHistory.Identifier);

				DataAccessService.Execute(CommandType.Text, sqlQuery.ToString());
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(
						String.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}",
						Environment.NewLine,
						ExceptionManager.BuildMessage(sqlException)),
						LogEntryLevel.Warning);

					DataAccessService.ClearParameters();
					// There is no return after the repeated call; control passes on to the finally
					// block, which clears the parameters again.
					this.Update(incidentSLAHistory, false);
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
        
		#region Load methods
		protected IncidentSLAHistory Load(Entities.Generated.IncidentSLAHistoryBase incidentSLAHistory)
		{
			this.ValidateEntity(incidentSLAHistory, "incidentSLAHistory");

			EntityQuery entityQuery = new EntityQuery();
			entityQuery.CustomWhereCondition = String.Format("{0}.{1} = @identifier", IncidentSLAHistoryProviderBase.DataDefinitionsBase.Table, IncidentSLAHistoryProviderBase.DataDefinitionsBase.Identifier);

			try
			{
				DataAccessService.AddParameter("@identifier", IncidentSLAHistoryProviderBase.DataDefinitionsBase.IdentifierColumn, incidentSLAHistory.Identifier);
				return this.Load(incidentSLAHistory, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Loads into the supplied entity with retrying switched on.
		/// </summary>
		protected IncidentSLAHistory Load(Entities.Generated.IncidentSLAHistoryBase incidentSLAHistory, EntityQuery entityQuery)
		{
			return this.Load(incidentSLAHistory, entityQuery, true);
		}

		/// <summary>
		/// Fills an existing entity from the first row the query returns and ignores any further
		/// rows.
		/// </summary>
		private IncidentSLAHistory Load(Entities.Generated.IncidentSLAHistoryBase incidentSLAHistory, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			this.ValidateEntity(incidentSLAHistory, "incidentSLAHistory");

			IDataReader dataReader = null;
			try
			{
				dataReader = this.GetReader(incidentSLAHistory.LoadSpan, entityQuery);
				if (dataReader != null && dataReader.Read())
				{
					// The cast requires the instance passed in to be an IncidentSLAHistory, not
					// just its base type.
					return LoadFromReader((IncidentSLAHistory)incidentSLAHistory, dataReader);
				}

				// A missing row is an error on this path, unlike the load-span overload below,
				// which returns null.
				EntryNotFoundException entryNotFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
				entryNotFoundException.AdditionalInformation.Add("Identifier", incidentSLAHistory.Identifier.ToString());
				throw entryNotFoundException;
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(
						String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						Environment.NewLine,
						ExceptionManager.BuildMessage(sqlException)),
						LogEntryLevel.Warning);

					// The reader from the failed attempt is closed before the repeated call opens
					// another one.
					if (dataReader != null) { dataReader.Close(); }
					return this.Load(incidentSLAHistory, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (dataReader != null) { dataReader.Close(); }
			}
		}

		/// <summary>
		/// Builds a new entity from the query with retrying switched on.
		/// </summary>
		protected IncidentSLAHistory Load(IncidentSLAHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return this.Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Builds a new entity from the first row the query returns, reading its ID with 0 as the
		/// fallback. Returns null when the query yields no rows.
		/// </summary>
		private IncidentSLAHistory Load(IncidentSLAHistoryLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader dataReader = null;
			try
			{
				dataReader = this.GetReader(loadSpan, entityQuery);

				if (dataReader != null && dataReader.Read())
				{
					int identifier = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(dataReader, DataDefinitionsBase.Identifier, 0);
					IncidentSLAHistory incidentSLAHistory = new IncidentSLAHistory(identifier, loadSpan);
					return LoadFromReader(incidentSLAHistory, dataReader);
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
					LoggingManager.Publish(
						String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						Environment.NewLine,
						ExceptionManager.BuildMessage(sqlException)),
						LogEntryLevel.Warning);

					if (dataReader != null) { dataReader.Close(); }
					return this.Load(loadSpan, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (dataReader != null) { dataReader.Close(); }
			}
		}
		#endregion
        
		#region LoadCollection methods
		/// <summary>
		/// A null query falls back to a timeout of 30; otherwise the query's own SqlTimeout is
		/// used.
		/// </summary>
		protected virtual IncidentSLAHistoryCollection LoadCollection(IncidentSLAHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			if (entityQuery == null) { return LoadCollection(loadSpan, entityQuery, 30); }
			else { return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout); }
		}

		protected virtual IncidentSLAHistoryCollection LoadCollection(IncidentSLAHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return this.LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Returns an empty collection, not null, when no row matches the query.
		/// </summary>
		private IncidentSLAHistoryCollection LoadCollection(IncidentSLAHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader dataReader = null;
			IncidentSLAHistoryCollection incidentSLAHistoryCollection = new IncidentSLAHistoryCollection();
			try
			{
				dataReader = this.GetReader(loadSpan, entityQuery, commandTimeout);

				if (dataReader != null && dataReader.Read())
				{
					// IsLoading is set while rows are added and cleared after the last one.
					incidentSLAHistoryCollection.IsLoading = true;
					IncidentSLAHistory incidentSLAHistory = null;
					do
					{
						int identifier = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(dataReader, DataDefinitionsBase.Identifier, 0);
						incidentSLAHistory = new IncidentSLAHistory(identifier, loadSpan);
						incidentSLAHistoryCollection.Add(LoadFromReader(incidentSLAHistory, dataReader));
					} while (dataReader.Read());

					incidentSLAHistoryCollection.IsLoading = false;
				}

				return incidentSLAHistoryCollection;
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(
						String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						Environment.NewLine,
						ExceptionManager.BuildMessage(sqlException)),
						LogEntryLevel.Warning);

					if (dataReader != null) { dataReader.Close(); }
					// The repeated call builds its own collection, so rows read before the
					// deadlock are dropped rather than added twice.
					return this.LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (dataReader != null) { dataReader.Close(); }
			}
		}
		#endregion 

		#region GetCollectionCount methods
		/// <summary>
		/// Uses the same timeout rule as LoadCollection: 30 for a null query, otherwise SqlTimeout.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			if (entityQuery == null) { return GetCollectionCount(entityQuery, 30); }
			else { return GetCollectionCount(entityQuery, entityQuery.SqlTimeout); }
		}

		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return this.GetCollectionCount(entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Counts rows by running "SELECT COUNT(INCIDENT_SLA_HISTORY.ID) FROM INCIDENT_SLA_HISTORY"
		/// plus the query's joins and where clause. Sorting and paging settings are not used here.
		/// </summary>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder sqlQuery = new StringBuilder();
			sqlQuery.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", IncidentSLAHistoryProviderBase.DataDefinitionsBase.Table, IncidentSLAHistoryProviderBase.DataDefinitionsBase.Identifier);

			if (entityQuery != null)
			{
				// Joins are appended before the where clause because the resolved where text can
				// refer to join aliases such as REPS__ID_OWNER.
				sqlQuery.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				sqlQuery.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			try
			{
				// This method adds and clears no parameters, so any that the caller has put on
				// DataAccessService are still in place when this command runs.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, sqlQuery.ToString(), commandTimeout);
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(
						String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						Environment.NewLine,
						ExceptionManager.BuildMessage(sqlException)),
						LogEntryLevel.Warning);

					return this.GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}
		#endregion 

		#region GetReader methods
		protected IDataReader GetReader(IncidentSLAHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Uses 30 as the timeout whatever SqlTimeout the query carries. Callers that need the
			// query's timeout use the three-argument overload.
			return this.GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Returns the open reader from DataAccessService and leaves closing it to the caller, as
		/// the Load methods do in their finally blocks.
		/// </summary>
		protected IDataReader GetReader(IncidentSLAHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");
			IDataReader dataReader = null;

			string sqlQuery = this.GetSelectStatement(loadSpan, entityQuery);

			DataAccessService.Execute(CommandType.Text, sqlQuery, out dataReader, commandTimeout);
			return dataReader;
		}
		#endregion

		#region LoadFromReader methods
		protected IncidentSLAHistory LoadFromReader(IncidentSLAHistory incidentSLAHistory, IDataReader reader)
		{
			this.ValidateEntity(incidentSLAHistory, "incidentSLAHistory");
			// When the span does not ask for properties, the entity is returned unchanged.
			if (incidentSLAHistory.LoadSpan.LoadProperties)
			{
				// The setters below run with loading status switched on, and it is switched off
				// after the last one.
				incidentSLAHistory.SetLoadingStatus(true);

				// A property is read only when the span loads it and it has no unsaved edit, which
				// is the same test GetColumnsToSelect uses. The MinValue fallback here is the same
				// marker that Insert and Update write as NULL.
				if (incidentSLAHistory.LoadSpan.CreatedDate.Load && incidentSLAHistory.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
				{
					incidentSLAHistory.CreatedDate = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CreatedDate, DateTime.MinValue);
				}
				if (incidentSLAHistory.LoadSpan.Entry.Load && incidentSLAHistory.LoadSpan.Entry.State != LoadSpanState.Dirty)
				{
					incidentSLAHistory.Entry = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Entry, string.Empty);
				}
				if (incidentSLAHistory.LoadSpan.IncidentNumber.Load && incidentSLAHistory.LoadSpan.IncidentNumber.State != LoadSpanState.Dirty)
				{
					incidentSLAHistory.IncidentNumber = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.IncidentNumber, string.Empty);
				}
				int ownerIdentifier = 0;
				if (incidentSLAHistory.LoadSpan.Owner.Load && incidentSLAHistory.LoadSpan.Owner.State != LoadSpanState.Dirty)
				{
					ownerIdentifier = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.OwnerIdentifier, 0);
					// A positive key that differs from the current owner's replaces the owner with
					// a new SupportRepresentative built from that key. The same key keeps the
					// existing instance and whatever it already holds. A key of 0 or less, such as
					// the fallback 0, sets an empty representative.
					if (ownerIdentifier > 0)
					{
						if (ownerIdentifier != incidentSLAHistory.Owner.Identifier)
						{
							incidentSLAHistory.Owner = new SupportRepresentative(ownerIdentifier);
						}
					}
					else
					{
						incidentSLAHistory.Owner = new SupportRepresentative();
					}
				}
				incidentSLAHistory.SetLoadingStatus(false);
			}
			return incidentSLAHistory;
		}
		#endregion 

		#region GetSelectStatement methods
		protected string GetSelectStatement(IncidentSLAHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Builds the full SELECT statement. With paging, the inner query adds ROW_NUMBER over
			// the sort expression, or over the ID when no sort is given, and an outer query
			// filters on it. For example, StartRowIndex 20 and MaximumRows 10 give "WHERE RowNum
			// BETWEEN 21 AND 30".
			this.ValidateLoadSpan(loadSpan, "loadSpan");
			StringBuilder sqlQuery = new StringBuilder("SELECT ");

			string columnsToSelect = GetColumnsToSelect(loadSpan);
			sqlQuery.Append(columnsToSelect);

			// Add a row number if required
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				sqlQuery.Append(", ROW_NUMBER() OVER(ORDER BY ");
				if (String.IsNullOrEmpty(entityQuery.SortExpression))
				{
					sqlQuery.Append(String.Format("{0}.{1}", IncidentSLAHistoryProviderBase.DataDefinitionsBase.Table, IncidentSLAHistoryProviderBase.DataDefinitionsBase.Identifier));
				}
				else
				{
					sqlQuery.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
				}
				sqlQuery.Append(") as RowNum");
			}

			sqlQuery.AppendFormat(" FROM {0} ", IncidentSLAHistoryProviderBase.DataDefinitionsBase.Table);

			if (entityQuery != null)
			{
				sqlQuery.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				sqlQuery.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			if (entityQuery != null)
			{
				// ORDER BY is left out when paging, because the outer query orders by RowNum and
				// the sort has already decided the row numbers.
				if (!String.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
				{
					sqlQuery.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
				}
			}

			// Paging
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// The derived table is aliased as INCIDENT_SLA_HISTORY, so the qualified column
				// list from GetColumnsToSelect can be reused unchanged in the outer SELECT.
				sqlQuery.Insert(0, String.Format("SELECT {0} FROM (", columnsToSelect));
				sqlQuery.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum",
					IncidentSLAHistoryProviderBase.DataDefinitionsBase.Table,
					(entityQuery.StartRowIndex + 1).ToString(),
					(entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return sqlQuery.ToString();
		}

		protected string GetColumnsToSelect(IncidentSLAHistoryLoadSpan loadSpan)
		{
			// ID is always selected because LoadCollection and the load-span Load read it to build
			// each entity.
			StringBuilder selectColumns = new StringBuilder();

			selectColumns.AppendFormat("{0}.{1}", IncidentSLAHistoryProviderBase.DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			// This Load-and-not-Dirty test must stay the same as in LoadFromReader, which reads
			// these columns by name. For example, a span that loads only Entry yields
			// "INCIDENT_SLA_HISTORY.ID, INCIDENT_SLA_HISTORY.[ENTRY]".
			if (loadSpan.CreatedDate.Load && loadSpan.CreatedDate.State != LoadSpanState.Dirty)
			{
				selectColumns.AppendFormat(", {0}.[{1}]", IncidentSLAHistoryProviderBase.DataDefinitionsBase.Table, DataDefinitionsBase.CreatedDate);
			}
			if (loadSpan.Entry.Load && loadSpan.Entry.State != LoadSpanState.Dirty)
			{
				selectColumns.AppendFormat(", {0}.[{1}]", IncidentSLAHistoryProviderBase.DataDefinitionsBase.Table, DataDefinitionsBase.Entry);
			}
			if (loadSpan.IncidentNumber.Load && loadSpan.IncidentNumber.State != LoadSpanState.Dirty)
			{
				selectColumns.AppendFormat(", {0}.[{1}]", IncidentSLAHistoryProviderBase.DataDefinitionsBase.Table, DataDefinitionsBase.IncidentNumber);
			}
			if (loadSpan.Owner.Load && loadSpan.Owner.State != LoadSpanState.Dirty)
			{
				selectColumns.AppendFormat(", {0}.[{1}]", IncidentSLAHistoryProviderBase.DataDefinitionsBase.Table, DataDefinitionsBase.OwnerIdentifier);
			}

			return selectColumns.ToString();
		}
		#endregion 
	}
}
