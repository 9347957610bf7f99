/*
 * Stores and reads rows of the CONFIGURATION_ITEM_WORK_HISTORY table for
 * ConfigurationItemWorkHistory entities by building SQL text and running it through
 * DataAccessService. The nested DataDefinitionsBase maps entity property paths to columns and LEFT
 * OUTER or INNER joins, and EntityQuery calls back into it to build WHERE, ORDER BY and join text.
 * Each public entry point delegates to a private overload that takes a retry flag, so a command
 * that fails with SQL Server deadlock error 1205 is run one more time and any other SqlException
 * is rethrown. Parameters are added to the shared DataAccessService before a command runs and
 * cleared in finally blocks, so they must be added after any earlier clear and before Execute.
 * Which columns are written or read is decided by each property's Load flag and Dirty state in the
 * entity's LoadSpan.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Fenvolia.Data;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// This class allows storage and retrieval of the entity using a database
	/// provider by implementing the abstract methods inherited from the base
	/// class.
	/// </summary>
	internal abstract class ConfigurationItemWorkHistoryProviderBase : ProviderBase
	{
		#region Definitions

		/// <summary>
		/// Contains definitions for the data layer related to the specified database table.
		/// </summary>
		internal class DataDefinitionsBase
		{
			#region Database Table Information

			/// <summary>
			/// The name of the database table which contains the information for
			/// this entity.
			/// </summary>
			public const string Table = "CONFIGURATION_ITEM_WORK_HISTORY";

			/// <summary>
			///  The name of the primary identifier column.
			/// </summary>
			public const string Identifier = "ID";

			/// <summary>
			///  The name of the CreatedDate column.
			/// </summary>
			public const string CreatedDate = "DT_CREATED";
			/// <summary>
			///  The name of the Entry column.
			/// </summary>
			public const string Entry = "ENTRY";
			/// <summary>
			///  The name of the OwnerIdentifier column.
			/// </summary>
			public const string OwnerIdentifier = "ID_OWNER";
			/// <summary>
			///  The name of the ConfigurationItemIdentifier column.
			/// </summary>
			public const string ConfigurationItemIdentifier = "ID_CONFIGURATION_ITEM";
			#endregion

			#region Column Info

			/// <summary>
			///  Contains database information about the Identifier column.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn =
				new ColumnInfo("ID", ParameterType.Int32);

			/// <summary>
			///  Contains database information about the CreatedDate column.
			/// </summary>
			public static readonly ColumnInfo CreatedDateColumn =
				new ColumnInfo("DT_CREATED", ParameterType.DateTime, 8);

			/// <summary>
			///  Contains database information about the Entry column.
			/// </summary>
			public static readonly ColumnInfo EntryColumn =
				new ColumnInfo("ENTRY", ParameterType.Text);

			/// <summary>
			///  Contains database information about the OwnerIdentifier column.
			/// </summary>
			public static readonly ColumnInfo OwnerIdentifierColumn =
				new ColumnInfo("ID_OWNER", ParameterType.Int32);

			/// <summary>
			///  Contains database information about the ConfigurationItemIdentifier column.
			/// </summary>
			public static readonly ColumnInfo ConfigurationItemIdentifierColumn =
				new ColumnInfo("ID_CONFIGURATION_ITEM", ParameterType.Int32);
			#endregion

			#region Query Management Functions

			/// <summary>
			/// Resolves a property name to the corresponding name found in the data store, prefixed
			/// by the <paramref name="tableAlias"/> reference, or by the <see cref="Table"/> constant
			/// when no alias is supplied.
			/// </summary>
			/// <param name="valueContainingPropertyName">The data binding expression that potentially contains a property name.</param>
			/// <returns>If found; the corresponding data store column name prefixed by table alias, otherwise; the passed in property name.</returns>
			public static string ResolvePropertyName(
				string valueContainingPropertyName, string tableAlias)
			{
				// With no alias, names are qualified by the bare table name, e.g.
				// "CONFIGURATION_ITEM_WORK_HISTORY.", which matches the unaliased FROM clause
				// built in GetSelectStatement.
				if (String.IsNullOrEmpty(tableAlias)) { tableAlias = Table; }
				string resolvedName = (tableAlias + ".");

				// A path through a reference is handed to the referenced table's resolver, with
				// the join alias that AddJoinsForPropertyName gives that table. For example,
				// "Owner.X" becomes "X", resolved against the alias "REPS__ID_OWNER". This keeps
				// the resolved column in line with the join that was added.
				if (valueContainingPropertyName.StartsWith("Owner."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", string.Empty);

					return SupportRepresentativeProviderBase.DataDefinitionsBase.
						ResolvePropertyName(valueContainingPropertyName,
						String.Format("{0}__{1}", "REPS",
							OwnerIdentifier));
				}
				else if (valueContainingPropertyName.StartsWith("ConfigurationItem."))
				{
					// The prefix is stripped with Replace, so every occurrence of
					// "ConfigurationItem." in the expression is removed, not just the leading one.
					valueContainingPropertyName = valueContainingPropertyName.Replace("ConfigurationItem.", string.Empty);

					return ConfigurationItemProviderBase.DataDefinitionsBase.
						ResolvePropertyName(valueContainingPropertyName,
						String.Format("{0}__{1}", "CONFIGURATION_ITEMS",
							ConfigurationItemIdentifier));
				}
				else if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					// Replace substitutes every occurrence of the property name, so any text after
					// the space is kept and only the name itself is qualified.
					return valueContainingPropertyName.Replace("Identifier", (resolvedName + Identifier));
				}
				else if (valueContainingPropertyName.Equals("CreatedDate") || valueContainingPropertyName.StartsWith("CreatedDate "))
				{
					return valueContainingPropertyName.Replace("CreatedDate", (resolvedName + CreatedDate));
				}
				else if (valueContainingPropertyName.Equals("Entry") || valueContainingPropertyName.StartsWith("Entry "))
				{
					return valueContainingPropertyName.Replace("Entry", (resolvedName + Entry));
				}

				// Names not matched above reach this throw, including the foreign key properties
				// OwnerIdentifier and ConfigurationItemIdentifier and any empty string. Callers
				// passing raw column names therefore get NotSupportedException instead of a
				// passed-through value.
				throw new NotSupportedException(String.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}
			/// <summary>
			/// Examines the specified <paramref name="valueContainingPropertyName"/> to see if it
			/// contains a reference to a property that requires a join statement in order to resolve
			/// the value into an appropriate data source column. If so, the join criteria are added
			/// to the collection. Otherwise nothing is added to the collection being populated.
			/// </summary>
			/// <param name="valueContainingPropertyName">The value to examine for property name references.</param>
			/// <param name="joins">A collection of join statements to be populated.</param>
			/// <param name="innerJoin">Indicates if joins are to be inner joins, default is outer joins.</param>
			public static void AddJoinsForPropertyName(
				string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				string joinTableAlias;
				// The default alias must be the same one ResolvePropertyName uses, or the ON
				// clause would point at a name that is not in the FROM clause.
				if (String.IsNullOrEmpty(tableAlias)) { tableAlias = Table; }

				if (valueContainingPropertyName.StartsWith("Owner."))
				{
					// The alias joins the target table name with this table's foreign key column,
					// giving "REPS__ID_OWNER". This way two references to the same table through
					// different keys get different aliases.
					joinTableAlias = String.Format("{0}__{1}", "REPS",
								  OwnerIdentifier);

					// A join is added only if no existing entry mentions the alias. Several
					// properties reached through Owner therefore produce a single join, e.g. "
					// LEFT OUTER JOIN REPS AS REPS__ID_OWNER ON
					// CONFIGURATION_ITEM_WORK_HISTORY.ID_OWNER = REPS__ID_OWNER.ID".
					if (joins.TrueForAll(
						delegate(string value)
						{
							return !value.Contains(joinTableAlias);
						}
						))
					{
						joins.Add(
							String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
							innerJoin ? "INNER" : "LEFT OUTER", "REPS", joinTableAlias, tableAlias, OwnerIdentifier, Identifier));
					}

					// After the join for this level is added, the rest of the path is passed to
					// the referenced table's own join builder with the new alias as parent. Deeper
					// paths such as "Owner.A.B" can then chain further joins off REPS__ID_OWNER.
					valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", string.Empty);

					SupportRepresentativeProviderBase.DataDefinitionsBase.
						AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				// This is a separate if, not an else-if, and it tests the value after the Owner
				// prefix may already have been removed above.
				if (valueContainingPropertyName.StartsWith("ConfigurationItem."))
				{
					joinTableAlias = String.Format("{0}__{1}", "CONFIGURATION_ITEMS",
								  ConfigurationItemIdentifier);

					if (joins.TrueForAll(
						delegate(string value)
						{
							return !value.Contains(joinTableAlias);
						}
						))
					{
						joins.Add(
							String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
							innerJoin ? "INNER" : "LEFT OUTER", "CONFIGURATION_ITEMS", joinTableAlias, tableAlias, ConfigurationItemIdentifier, Identifier));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("ConfigurationItem.", string.Empty);

					ConfigurationItemProviderBase.DataDefinitionsBase.
						AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
			}
			#endregion
		}
		#endregion

		#region Shared Methods

		/// <summary>
		/// Builds a fresh entity carrying the identifier and load span, then fills it from the
		/// database. If no row has that identifier, Load throws EntryNotFoundException rather than
		/// returning null.
		/// </summary>
		internal virtual ConfigurationItemWorkHistory Get(Int32 identifier, ConfigurationItemWorkHistoryLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			ConfigurationItemWorkHistory configurationItemWorkHistory = new ConfigurationItemWorkHistory(identifier, loadSpan);

			return Load(configurationItemWorkHistory);
		}

		/// <summary>
		/// Reloads an existing entity in place by its current Identifier; the entity returned by
		/// Load is the same instance, so the result is not needed here.
		/// </summary>
		internal virtual void Fill(ConfigurationItemWorkHistoryBase configurationItemWorkHistory)
		{
			Load(configurationItemWorkHistory);
		}

		internal virtual void Insert(ConfigurationItemWorkHistory configurationItemWorkHistory)
		{
			Insert(configurationItemWorkHistory, true);
		}

		/// <summary>
		/// When reTryOnSqlException is true, a deadlock causes one recursive call with false, so an
		/// insert is attempted at most twice.
		/// </summary>
		private void Insert(ConfigurationItemWorkHistory configurationItemWorkHistory, bool reTryOnSqlException)
		{
			// The extra false argument is passed only here, not in Update, so validation here
			// accepts an entity that has not been saved yet.
			ValidateEntity(configurationItemWorkHistory, "configurationItemWorkHistory", false);
			ValidateLoadSpan(configurationItemWorkHistory.LoadSpan, "configurationItemWorkHistory.LoadSpan");

			int generatedIdentifier = 0;

			try
			{
				// Only properties whose load span state is Dirty become columns. When nothing is
				// dirty, the row is inserted with DEFAULT VALUES and the database supplies every
				// column.
				StringBuilder statement = new StringBuilder("INSERT INTO CONFIGURATION_ITEM_WORK_HISTORY");

				if (configurationItemWorkHistory.LoadSpan.IsDirty)
				{
					statement.Append(" (");
					StringBuilder values = new StringBuilder(" VALUES (");

					#region Determine columns to insert.

					// DateTime.MinValue is the entity's "no date" value and is written as NULL
					// instead of as a date.
					if (configurationItemWorkHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
					{
						if (configurationItemWorkHistory.CreatedDate == DateTime.MinValue)
						{
							DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn,
								configurationItemWorkHistory.CreatedDate);
						}

						// Each column and placeholder is added with a trailing comma that is
						// trimmed once all four properties have been checked. For example, with
						// only Entry dirty, the statement becomes "INSERT INTO
						// CONFIGURATION_ITEM_WORK_HISTORY ([ENTRY]) VALUES (@Entry)".
						statement.AppendFormat("[{0}],", DataDefinitionsBase.CreatedDate);
						values.Append("@CreatedDate,");
					}

					if (configurationItemWorkHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
					{
						if (configurationItemWorkHistory.Entry == null)
						{
							DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn,
								configurationItemWorkHistory.Entry);
						}

						statement.AppendFormat("[{0}],", DataDefinitionsBase.Entry);
						values.Append("@Entry,");
					}

					if (configurationItemWorkHistory.LoadSpan.Owner.State == LoadSpanState.Dirty)
					{
						// A missing reference, or one whose IsNew is true, has no stored
						// identifier to point at, so the foreign key is written as NULL.
						if (configurationItemWorkHistory.Owner == null || configurationItemWorkHistory.Owner.IsNew)
						{
							DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn,
								configurationItemWorkHistory.Owner.Identifier);
						}

						statement.AppendFormat("[{0}],", DataDefinitionsBase.OwnerIdentifier);
						values.Append("@OwnerIdentifier,");
					}

					if (configurationItemWorkHistory.LoadSpan.ConfigurationItem.State == LoadSpanState.Dirty)
					{
						if (configurationItemWorkHistory.ConfigurationItem == null || configurationItemWorkHistory.ConfigurationItem.IsNew)
						{
							DataAccessService.AddParameter("@ConfigurationItemIdentifier", DataDefinitionsBase.ConfigurationItemIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@ConfigurationItemIdentifier", DataDefinitionsBase.ConfigurationItemIdentifierColumn,
								configurationItemWorkHistory.ConfigurationItem.Identifier);
						}

						statement.AppendFormat("[{0}],", DataDefinitionsBase.ConfigurationItemIdentifier);
						values.Append("@ConfigurationItemIdentifier,");
					}

					// Removing the last character drops the trailing comma from both the column
					// list and the values list before they are closed and joined.
					statement.Remove(statement.Length - 1, 1);
					values.Remove(values.Length - 1, 1);
					values.Append(")");
					statement.Append(")");
					statement.Append(values.ToString());

					#endregion
				}
				else
				{
					statement.Append(" DEFAULT VALUES");
				}

				// The output parameter is added after the column parameters; the appended SET then
				// copies SCOPE_IDENTITY(), the identity value generated by this insert's scope,
				// into it.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);

				statement.Append(" SET @identifier = SCOPE_IDENTITY()");

				#region Execute the insert statement.

				DataAccessService.Execute(CommandType.Text, statement.ToString());

				// The new key is read from the output parameter before the finally block clears
				// the parameters, because the clear would discard it.
				DataAccessService.GetParameterValue("@identifier", out generatedIdentifier);

				#endregion
			}
			catch (SqlException sqlException)
			{
				#region ON DEADLOCK RETRY

				// Only error 1205, SQL Server's deadlock-victim error, is retried; every other
				// SqlException, and a second deadlock, is rethrown to the caller.
				if (reTryOnSqlException && (
					sqlException.Number == 1205))
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Error);

					// Parameters are cleared before the retry, because the inner call adds the
					// same parameter names again from the start.
					DataAccessService.ClearParameters();

					Insert(configurationItemWorkHistory, false);
					// The inner call has already set the identifier, so this return skips the
					// SetIdentifier below, which would otherwise overwrite it with 0. The finally
					// block still runs afterward.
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

			// This runs only after a successful first attempt; an exception skips it and leaves
			// the entity without an identifier.
			configurationItemWorkHistory.SetIdentifier(generatedIdentifier);
		}

		internal virtual void Update(ConfigurationItemWorkHistory configurationItemWorkHistory)
		{
			Update(configurationItemWorkHistory, true);
		}

		/// <summary>
		/// Runs an UPDATE of only the Dirty properties for the row whose ID equals the entity's
		/// Identifier. A deadlock is retried once in the same way as Insert.
		/// </summary>
		private void Update(ConfigurationItemWorkHistory configurationItemWorkHistory, bool reTryOnSqlException)
		{
			ValidateEntity(configurationItemWorkHistory, "configurationItemWorkHistory");
			ValidateLoadSpan(configurationItemWorkHistory.LoadSpan, "configurationItemWorkHistory.LoadSpan");

			// If no base property is dirty, no statement is built or sent, because a SET list with
			// no columns would not be valid SQL.
			if (!configurationItemWorkHistory.LoadSpan.IsBaseDirty) { return; }

			StringBuilder statement = new StringBuilder("UPDATE CONFIGURATION_ITEM_WORK_HISTORY SET ");

			try
			{
				#region Add columns to update.

				if (configurationItemWorkHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
				{
					// As in Insert, DateTime.MinValue is stored as NULL.
					if (configurationItemWorkHistory.CreatedDate == DateTime.MinValue)
					{
						DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn,
							configurationItemWorkHistory.CreatedDate);
					}

					statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.CreatedDate, " = @CreatedDate,");
				}

				if (configurationItemWorkHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
				{
					// Unlike the other dirty properties and unlike Insert, Entry is passed as-is
					// here, with no mapping of null to DBNull.
					DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn,
						configurationItemWorkHistory.Entry);

					statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Entry, " = @Entry,");
				}

				if (configurationItemWorkHistory.LoadSpan.Owner.State == LoadSpanState.Dirty)
				{
					// An unsaved referenced entity clears the foreign key to NULL instead of
					// writing an identifier that does not exist yet.
					if (configurationItemWorkHistory.Owner.IsNew)
					{
						DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn,
							configurationItemWorkHistory.Owner.Identifier);
					}

					statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.OwnerIdentifier, " = @OwnerIdentifier,");
				}

				if (configurationItemWorkHistory.LoadSpan.ConfigurationItem.State == LoadSpanState.Dirty)
				{
					if (configurationItemWorkHistory.ConfigurationItem.IsNew)
					{
						DataAccessService.AddParameter("@ConfigurationItemIdentifier", DataDefinitionsBase.ConfigurationItemIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@ConfigurationItemIdentifier", DataDefinitionsBase.ConfigurationItemIdentifierColumn,
							configurationItemWorkHistory.ConfigurationItem.Identifier);
					}

					statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ConfigurationItemIdentifier, " = @ConfigurationItemIdentifier,");
				}

				// This removes the trailing comma of the last SET item before the WHERE clause
				// that limits the update to this entity's row by ID.
				statement.Remove(statement.Length - 1, 1);
				statement.Append(" WHERE ID = @identifier");
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, configurationItemWorkHistory.Identifier);
				#endregion

				#region Execute the update statement.

				DataAccessService.Execute(CommandType.Text, statement.ToString());

				#endregion
			}
			catch (SqlException sqlException)
			{
				#region ON DEADLOCK RETRY

				if (reTryOnSqlException && (
					sqlException.Number == 1205))
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Error);

					DataAccessService.ClearParameters();

					// Unlike Insert, there is no return after the retry; control falls through to
					// the finally block and the method ends normally.
					Update(configurationItemWorkHistory, false);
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

		protected ConfigurationItemWorkHistory Load(ConfigurationItemWorkHistoryBase configurationItemWorkHistory)
		{
			ValidateEntity(configurationItemWorkHistory, "configurationItemWorkHistory");

			EntityQuery entityQuery = new EntityQuery();

			// The condition is qualified with the table name so the ID column stays unambiguous if
			// the query also adds joins.
			entityQuery.CustomWhereCondition =
				String.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, configurationItemWorkHistory.Identifier);

				return Load(configurationItemWorkHistory, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		protected ConfigurationItemWorkHistory Load(ConfigurationItemWorkHistoryBase configurationItemWorkHistory, EntityQuery entityQuery)
		{
			return Load(configurationItemWorkHistory, entityQuery, true);
		}

		/// <summary>
		/// Reads the first matching row into the supplied entity. Any further rows are ignored.
		/// </summary>
		private ConfigurationItemWorkHistory Load(ConfigurationItemWorkHistoryBase configurationItemWorkHistory,
			EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(configurationItemWorkHistory, "configurationItemWorkHistory");

			IDataReader reader = null;

			try
			{
				reader = GetReader(configurationItemWorkHistory.LoadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					// The base-typed argument is cast down to ConfigurationItemWorkHistory, which
					// LoadFromReader requires.
					return LoadFromReader((ConfigurationItemWorkHistory) configurationItemWorkHistory, reader);
				}

				// No row, or a null reader, is reported as a missing entry, with the requested
				// identifier attached as additional information.
				EntryNotFoundException entryNotFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
				entryNotFoundException.AdditionalInformation.Add("Identifier", configurationItemWorkHistory.Identifier.ToString());
				throw entryNotFoundException;
			}
			catch (SqlException sqlException)
			{
				#region ON DEADLOCK RETRY

				if (reTryOnSqlException && (
					sqlException.Number == 1205))
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Error);

					// The reader is closed before the retry so the earlier result set is released
					// before the query is sent again; the finally block closes it again afterward.
					if (reader != null) { reader.Close(); }

					return Load(configurationItemWorkHistory, entityQuery, false);
				}
				throw;

				#endregion
			}
			finally
			{
				if (reader != null) { reader.Close(); }
			}
		}

		protected ConfigurationItemWorkHistory Load(ConfigurationItemWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Unlike the entity overload, this one builds a new entity from the row's ID and returns
		/// null when nothing matches, so callers must check for null.
		/// </summary>
		private ConfigurationItemWorkHistory Load(ConfigurationItemWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			try
			{
				reader = GetReader(loadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					return LoadFromReader(
						new ConfigurationItemWorkHistory(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0),
							   loadSpan),
						reader);
				}

				return null;
			}
			catch (SqlException sqlException)
			{
				#region ON DEADLOCK RETRY

				if (reTryOnSqlException && (
					sqlException.Number == 1205))
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Error);

					if (reader != null) { reader.Close(); }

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
				if (reader != null) { reader.Close(); }
			}
		}

		/// <summary>
		/// The timeout comes from the query's SqlTimeout when a query is given, otherwise 30 is
		/// used.
		/// </summary>
		protected virtual ConfigurationItemWorkHistoryCollection LoadCollection(ConfigurationItemWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			
			return LoadCollection(loadSpan, entityQuery, 30);
		}

		protected virtual ConfigurationItemWorkHistoryCollection LoadCollection(ConfigurationItemWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// The collection is created before the try, so a query that returns no rows yields an
		/// empty collection, never null.
		/// </summary>
		private ConfigurationItemWorkHistoryCollection LoadCollection(
			ConfigurationItemWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			ConfigurationItemWorkHistoryCollection configurationItemWorkHistoryCollection = new ConfigurationItemWorkHistoryCollection();

			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);

				if (reader != null && reader.Read())
				{
					// IsLoading is set to true only while rows are being added and reset after the
					// loop. If LoadFromReader throws partway through, the flag stays true on the
					// discarded collection.
					configurationItemWorkHistoryCollection.IsLoading = true;

					ConfigurationItemWorkHistory configurationItemWorkHistory = null;

					// The first Read in the if condition has already moved to row one, so a
					// do-while is used to process that row before reading the next.
					do
					{
						configurationItemWorkHistory = new ConfigurationItemWorkHistory(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), 
							  loadSpan);
						
						configurationItemWorkHistoryCollection.Add(LoadFromReader(configurationItemWorkHistory, reader));
					}
					while (reader.Read());
					configurationItemWorkHistoryCollection.IsLoading = false;
				}

				return configurationItemWorkHistoryCollection;
			}
			catch (SqlException sqlException)
			{
				#region ON DEADLOCK RETRY

				if (reTryOnSqlException && (
					sqlException.Number == 1205))
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Error);

					if (reader != null) { reader.Close(); }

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
				if (reader != null) { reader.Close(); }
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
		/// Counts matching rows using the same joins and WHERE clause as GetSelectStatement, but
		/// with no paging or ORDER BY. For example, a query filtering on "Owner.X" gets the REPS
		/// join so the condition can resolve.
		/// </summary>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder statement = new StringBuilder();

			statement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (entityQuery != null)
			{
				statement.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				statement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			try
			{
				// The scalar is cast straight to int, which matches the int result that COUNT
				// returns in SQL Server.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, statement.ToString(), commandTimeout);
			}
			catch (SqlException sqlException)
			{
				#region ON DEADLOCK RETRY

				if (reTryOnSqlException && (
					sqlException.Number == 1205))
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Error);

					// No parameters are cleared before this retry, so any parameters the caller
					// added are still there for the second attempt.
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}

				#endregion
			}
		}

		/// <summary>
		/// This overload uses a fixed timeout of 30 regardless of entityQuery.SqlTimeout; both
		/// single-entity Load paths call it.
		/// </summary>
		protected IDataReader GetReader(ConfigurationItemWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return GetReader(loadSpan, entityQuery, 30);
		}

		protected IDataReader GetReader(ConfigurationItemWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			string selectStatement = GetSelectStatement(loadSpan, entityQuery);

			DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);

			return reader;
		}

		/// <summary>
		/// Copies selected columns into the entity inside a SetLoadingStatus(true/false) bracket.
		/// Properties whose state is Dirty are skipped so unsaved in-memory changes survive a
		/// reload. The Load and Dirty tests here must stay the same as in GetColumnsToSelect, or a
		/// property would be read from a column that was not selected.
		/// </summary>
		protected ConfigurationItemWorkHistory LoadFromReader(
			ConfigurationItemWorkHistory configurationItemWorkHistory, IDataReader reader)
		{
			ValidateEntity(configurationItemWorkHistory, "configurationItemWorkHistory");

			if (configurationItemWorkHistory.LoadSpan.LoadProperties)
			{
				configurationItemWorkHistory.SetLoadingStatus(true);

				#region Load primitive property values.

				if (configurationItemWorkHistory.LoadSpan.CreatedDate.Load && configurationItemWorkHistory.LoadSpan.CreatedDate.State !=
					LoadSpanState.Dirty)
				{
					// A null DT_CREATED comes back as DateTime.MinValue, and a null ENTRY as an
					// empty string. These are the same "empty" values that Insert and Update check
					// for.
					configurationItemWorkHistory.CreatedDate = DataAccessHelper.
						GetValueFromReader(reader, DataDefinitionsBase.CreatedDate, DateTime.MinValue);
				}
				if (configurationItemWorkHistory.LoadSpan.Entry.Load && configurationItemWorkHistory.LoadSpan.Entry.State !=
					LoadSpanState.Dirty)
				{
					configurationItemWorkHistory.Entry = DataAccessHelper.
						GetValueFromReader(reader, DataDefinitionsBase.Entry, String.Empty);
				}
				#endregion

				#region Load Object Reference(s) if needed.

				// References are set only as shells that carry an identifier; the referenced rows
				// themselves are not read here.
				Int32 referencedIdentifier = 0;

				if (configurationItemWorkHistory.LoadSpan.Owner.Load && configurationItemWorkHistory.LoadSpan.Owner.State !=
					LoadSpanState.Dirty)
				{
					referencedIdentifier = DataAccessHelper.
						GetValueFromReader(reader, DataDefinitionsBase.OwnerIdentifier, 0);

					// If the stored key equals the current reference's Identifier, the existing
					// object is kept, along with any data already loaded into it. A key of 0 or
					// NULL replaces the reference with a new, empty SupportRepresentative.
					if (referencedIdentifier > 0)
					{
						if (referencedIdentifier != configurationItemWorkHistory.Owner.Identifier)
						{
							configurationItemWorkHistory.Owner = new SupportRepresentative(referencedIdentifier);
						}
					}
					else
					{
						configurationItemWorkHistory.Owner = new SupportRepresentative();
					}
				}
				if (configurationItemWorkHistory.LoadSpan.ConfigurationItem.Load && configurationItemWorkHistory.LoadSpan.ConfigurationItem.State !=
					LoadSpanState.Dirty)
				{
					referencedIdentifier = DataAccessHelper.
						GetValueFromReader(reader, DataDefinitionsBase.ConfigurationItemIdentifier, 0);

					// Uses the same rule as Owner: a changed positive key creates a new
					// ConfigurationItem with that identifier, and a missing key yields an empty
					// ConfigurationItem.
					if (referencedIdentifier > 0)
					{
						if (referencedIdentifier != configurationItemWorkHistory.ConfigurationItem.Identifier)
						{
							configurationItemWorkHistory.ConfigurationItem = new ConfigurationItem(referencedIdentifier);
						}
					}
					else
					{
						configurationItemWorkHistory.ConfigurationItem = new ConfigurationItem();
					}
				}
				#endregion

				configurationItemWorkHistory.SetLoadingStatus(false);
			}

			return configurationItemWorkHistory;
		}

		/// <summary>
		/// Builds a SELECT of the load span's columns plus joins and WHERE clause from the query.
		/// When paging is on, the result is wrapped in an outer SELECT that filters on a ROW_NUMBER
		/// column.
		/// </summary>
		protected string GetSelectStatement(
			ConfigurationItemWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder statement = new StringBuilder("SELECT ");

			string columns = GetColumnsToSelect(loadSpan);

			statement.Append(columns);

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				statement.Append(", ROW_NUMBER() OVER(ORDER BY ");

				// Without a sort expression, paging is ordered by ID so row numbers stay stable
				// from one page request to the next.
				if (String.IsNullOrEmpty(entityQuery.SortExpression))
				{
					statement.Append(String.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					statement.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
				}

				statement.Append(") as RowNum");
			}

			statement.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			if (entityQuery != null)
			{
				statement.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				statement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			// The sort is applied here only when not paging; when paging, it is already inside
			// ROW_NUMBER's OVER clause, and the outer query orders by RowNum.
			if (entityQuery != null && !String.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				statement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// The subquery is aliased with the table's own name, so the outer column list,
				// which is qualified with that name, still resolves against it.
				statement.Insert(0, String.Format("SELECT {0} FROM (", columns));
				// StartRowIndex is zero-based and RowNum is one-based: with StartRowIndex 20 and
				// MaximumRows 10, rows 21 to 30 are returned.
				statement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum",
					DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return statement.ToString();
		}

		protected string GetColumnsToSelect(ConfigurationItemWorkHistoryLoadSpan loadSpan)
		{
			StringBuilder columns = new StringBuilder();

			#region Columns

			// ID is always selected first and unbracketed, because the loaders read it from every
			// row to construct entities. The other columns are bracketed. For example, with only
			// CreatedDate and Entry to load, this returns "CONFIGURATION_ITEM_WORK_HISTORY.ID,
			// CONFIGURATION_ITEM_WORK_HISTORY.[DT_CREATED],
			// CONFIGURATION_ITEM_WORK_HISTORY.[ENTRY]".
			columns.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (loadSpan.CreatedDate.Load && loadSpan.CreatedDate.State !=
				LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CreatedDate);
			}
			if (loadSpan.Entry.Load && loadSpan.Entry.State !=
				LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Entry);
			}
			// For references, only the foreign key column is selected; LoadFromReader turns it
			// into an object that carries just that identifier.
			if (loadSpan.Owner.Load && loadSpan.Owner.State !=
				LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.OwnerIdentifier);
			}
			if (loadSpan.ConfigurationItem.Load && loadSpan.ConfigurationItem.State !=
				LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ConfigurationItemIdentifier);
			}
			#endregion

			return columns.ToString();
		}
		#endregion
	}
}
