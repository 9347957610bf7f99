/*
 * Builds and runs SQL text against CONFIGURATION_ITEM_CORRESPONDENCE_HISTORY to read, insert,
 * update and count rows for ConfigurationItemCorrespondenceHistory entities. DataDefinitionsBase
 * maps entity property paths to qualified column names and join clauses, and EntityQuery uses it
 * when building WHERE, ORDER BY and JOIN text. Reads go through GetSelectStatement, GetReader and
 * LoadFromReader; the load span decides which columns are selected and copied into the entity, and
 * dirty columns are always left out of both steps. Every command uses the shared DataAccessService
 * parameter list, so each public entry point adds its parameters and clears them in a finally
 * block. Insert, update, load and count each retry exactly once when a SqlException carries number
 * 1205.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using Fenvolia;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;
using Fenvolia.Data;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Providers;


namespace Fenvolia.cSupport.Providers.Generated
{
	///<summary>
	/// This is the base class to access the ConfigurationItemCorrespondenceHistory entity in the database.
	///</summary> 
	internal abstract class ConfigurationItemCorrespondenceHistoryProviderBase : Fenvolia.cSupport.Providers.ProviderBase
	{
		#region Data Definition
		/// <summary>
		/// Holds the column names, their ColumnInfo parameter metadata and the resolvers that
		/// EntityQuery calls back into. Other providers reach these resolvers when they follow a
		/// navigation path into this table.
		/// </summary>
		internal class DataDefinitionsBase
		{
			/// <summary>
			/// Besides naming the table, this value is the default alias that the resolvers use
			/// when the caller passes a null or empty alias.
			/// </summary>
			public const string Table = "CONFIGURATION_ITEM_CORRESPONDENCE_HISTORY";

			public const string Identifier = "ID";

			/// <summary>
			/// Each column name comes with a ColumnInfo that gives its parameter type, and Insert,
			/// Update and Load use it when they add typed parameters for that column.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Int32);

			public const string CreatedDate = "DT_CREATED";

			public static readonly ColumnInfo CreatedDateColumn = new ColumnInfo(CreatedDate, ParameterType.DateTime, 8);

			public const string Entry = "ENTRY";

			public static readonly ColumnInfo EntryColumn = new ColumnInfo(Entry, ParameterType.AnsiStringFixedLength);

			public const string OwnerIdentifier = "ID_OWNER";

			public static readonly ColumnInfo OwnerIdentifierColumn = new ColumnInfo(OwnerIdentifier, ParameterType.Int32);

			public const string ConfigurationItemIdentifier = "ID_CONFIGURATION_ITEM";

			public static readonly ColumnInfo ConfigurationItemIdentifierColumn = new ColumnInfo(ConfigurationItemIdentifier, ParameterType.Int32);

			/// <summary>
			/// Turns a property expression such as "CreatedDate DESC" into SQL over the given
			/// alias. Paths that start with "Owner." or "ConfigurationItem." have the prefix
			/// stripped and go to the related provider's resolver with that provider's join alias.
			/// Only Identifier, CreatedDate and Entry resolve directly. The foreign-key columns
			/// have no direct property name here.
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// Top-level calls from EntityQuery pass no alias, so this table's own name
				// qualifies the columns. Nested calls pass the join alias instead.
				if (string.IsNullOrEmpty(tableAlias))
					tableAlias = Table;
				string tableAliasDot = tableAlias + ".";

				// The prefix test runs before the direct names, so a path like "Owner.Identifier"
				// resolves against the joined table and not against this table's ID column.
				if (valueContainingPropertyName.StartsWith("Owner."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", string.Empty);
					// The alias is built exactly as AddJoinsForPropertyName builds it, e.g.
					// "REPS__ID_OWNER", so the resolved column lines up with the alias declared in
					// the join clause.
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "REPS", OwnerIdentifier));
				}
				if (valueContainingPropertyName.StartsWith("ConfigurationItem."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("ConfigurationItem.", string.Empty);
					return ConfigurationItemProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "CONFIGURATION_ITEMS", ConfigurationItemIdentifier));
				}


				// The name must match exactly or be followed by a space, which lets a sort
				// direction ride along, e.g. "Identifier DESC". A name like "IdentifierX" falls
				// through to the exception.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					// Replace swaps every occurrence of the property name. With no alias,
					// "Identifier DESC" becomes "CONFIGURATION_ITEM_CORRESPONDENCE_HISTORY.ID
					// DESC".
					return valueContainingPropertyName.Replace("Identifier", tableAliasDot + Identifier);
				}
				else if (valueContainingPropertyName.Equals("CreatedDate") || valueContainingPropertyName.StartsWith("CreatedDate "))
				{
					return valueContainingPropertyName.Replace("CreatedDate", tableAliasDot + CreatedDate);
				}
				else if (valueContainingPropertyName.Equals("Entry") || valueContainingPropertyName.StartsWith("Entry "))
				{
					return valueContainingPropertyName.Replace("Entry", tableAliasDot + Entry);
				}
				else
				{
					// An unknown name stops query building here, so a sort or filter on an
					// unmapped property fails before any SQL is sent.
					throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
				}
			}

			/// <summary>
			/// Adds to the shared joins list the JOIN clauses that a navigation path needs, then
			/// recurses into the related provider so that deeper paths add their own joins with the
			/// new alias as the parent.
			/// </summary>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				if (string.IsNullOrEmpty(tableAlias))
					tableAlias = Table;

				if (valueContainingPropertyName.StartsWith("Owner."))
				{
					string joinTableAlias = string.Format("{0}__{1}", "REPS", OwnerIdentifier);
					// A join is added only if no existing entry already contains its alias, so
					// several "Owner." properties share one join. The innerJoin flag of the first
					// call that adds it is the one that sticks.
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						// With the default alias this yields " LEFT OUTER JOIN REPS AS
						// REPS__ID_OWNER ON CONFIGURATION_ITEM_CORRESPONDENCE_HISTORY.ID_OWNER =
						// REPS__ID_OWNER.ID". The joined key column is this class's Identifier
						// constant, "ID".
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
						innerJoin ? "INNER" : "LEFT OUTER",
						"REPS",
						joinTableAlias,
						tableAlias,
						OwnerIdentifier,

						Identifier));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", string.Empty);
					// The stripped remainder is passed on with the join alias as the parent, so a
					// path like "Owner.X.Y" can chain a further join off REPS__ID_OWNER.
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				if (valueContainingPropertyName.StartsWith("ConfigurationItem."))
				{
					// Built with the same pattern that ResolvePropertyName uses for
					// ConfigurationItem paths, giving
					// "CONFIGURATION_ITEMS__ID_CONFIGURATION_ITEM".
					string joinTableAlias = string.Format("{0}__{1}", "CONFIGURATION_ITEMS", ConfigurationItemIdentifier);
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
						innerJoin ? "INNER" : "LEFT OUTER",
						"CONFIGURATION_ITEMS",
						joinTableAlias,
						tableAlias,
						ConfigurationItemIdentifier,

						Identifier));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("ConfigurationItem.", string.Empty);
					// The ConfigurationItem provider receives the remainder and the join alias, so
					// it can add joins for deeper paths.
					ConfigurationItemProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
			}
		}
		#endregion

		#region Get

		/// <summary>
		/// Gets an existing ConfigurationItemCorrespondenceHistory from the database without navigating to any child or parent entities.
		/// </summary>
		/// <exception cref="EntryNotFoundException"> </exception>
		/// <returns>A new ConfigurationItemCorrespondenceHistory entity object</returns>
		internal virtual Fenvolia.cSupport.Entities.ConfigurationItemCorrespondenceHistory Get(int identifier, ConfigurationItemCorrespondenceHistoryLoadSpan loadSpan)
		{
			// Both arguments are checked before any entity exists, so invalid input fails without
			// touching the database.
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			// A fresh entity carries only the identifier and load span. Load then queries by that
			// identifier and fills the entity, or throws EntryNotFoundException if no row matches.
			Fenvolia.cSupport.Entities.ConfigurationItemCorrespondenceHistory configurationItemCorrespondenceHistory = new Fenvolia.cSupport.Entities.ConfigurationItemCorrespondenceHistory(identifier,loadSpan);
            
			return Load(configurationItemCorrespondenceHistory);
		}

		
		
		#endregion

		#region Fill
		
		/// <summary>
		/// Updates an existing ConfigurationItemCorrespondenceHistory from the database without navigating to any child or parent entities.
		/// </summary>
		/// <param name="configurationItemCorrespondenceHistory">The existing ConfigurationItemCorrespondenceHistory to fill.</param>
		/// <exception cref="EntryNotFoundException"> </exception>
		internal virtual void Fill(Fenvolia.cSupport.Entities.Generated.ConfigurationItemCorrespondenceHistoryBase configurationItemCorrespondenceHistory)
		{
			// Refills the caller's own instance in place through the identifier-based Load. The
			// return value is dropped because it is the same object.
			Load(configurationItemCorrespondenceHistory);
		}
		
		#endregion

		#region Insert
		
		/// <summary>
		/// Use this method to persist a ConfigurationItemCorrespondenceHistory entity thas is currently in New state in the database.
		/// </summary>
		/// <exception cref="EntityViolatesUniqueContraintException"> </exception>
		/// <param name="configurationItemCorrespondenceHistory"></param>
		internal virtual void Insert(Fenvolia.cSupport.Entities.ConfigurationItemCorrespondenceHistory configurationItemCorrespondenceHistory)
		{
			// The public overload always allows one retry. The private overload calls itself with
			// false, so the retry cannot repeat.
			Insert(configurationItemCorrespondenceHistory, true); //true = reTryOnSqlException
		}

		/// <summary>
		/// Builds an INSERT that lists only the dirty columns, runs it together with SCOPE_IDENTITY
		/// in one batch, and writes the new key back into the entity.
		/// </summary>
		private void Insert(Fenvolia.cSupport.Entities.ConfigurationItemCorrespondenceHistory configurationItemCorrespondenceHistory, bool reTryOnSqlException)
		{
			// The third argument passes false where Update and Load pass nothing to
			// ValidateEntity. This is the only call in the class that does so.
			ValidateEntity(configurationItemCorrespondenceHistory, "configurationItemCorrespondenceHistory", false);
			ValidateLoadSpan(configurationItemCorrespondenceHistory.LoadSpan, "configurationItemCorrespondenceHistory.LoadSpan");

			// Stays 0 unless the output parameter is read, and SetIdentifier runs only after the
			// try block succeeds.
			int identifierAssigned = 0;
			try
			{
				StringBuilder insertStatement = new StringBuilder("INSERT INTO CONFIGURATION_ITEM_CORRESPONDENCE_HISTORY");

				// Column and value lists grow in step. Each dirty column appends "[COL]," to one
				// list and "@Param," to the other, so the positions in the two lists always match.
				if (configurationItemCorrespondenceHistory.LoadSpan.IsDirty)
				{
					insertStatement.Append(" (");
					StringBuilder valuesStatement = new StringBuilder(" VALUES (");
					if (configurationItemCorrespondenceHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
					{
						// DateTime.MinValue stands for "no date" and is stored as NULL.
						// LoadFromReader maps NULL back to MinValue.
						if (configurationItemCorrespondenceHistory.CreatedDate == DateTime.MinValue)
						{
							DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, configurationItemCorrespondenceHistory.CreatedDate);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.CreatedDate);
						valuesStatement.Append("@CreatedDate,");
					}
					if (configurationItemCorrespondenceHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
					{
						// A null Entry is written as NULL. Update does not make this check.
						if (configurationItemCorrespondenceHistory.Entry == null)
						{
							DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, configurationItemCorrespondenceHistory.Entry);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.Entry);
						valuesStatement.Append("@Entry,");
					}
					if (configurationItemCorrespondenceHistory.LoadSpan.Owner.State == LoadSpanState.Dirty)
					{
						// A related entity that is null or still new has no database key yet, so
						// the foreign key is stored as NULL instead of a placeholder identifier.
						if (configurationItemCorrespondenceHistory.Owner == null || configurationItemCorrespondenceHistory.Owner.IsNew)
						{
							DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, configurationItemCorrespondenceHistory.Owner.Identifier);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.OwnerIdentifier);
						valuesStatement.Append("@OwnerIdentifier,");
					}
					if (configurationItemCorrespondenceHistory.LoadSpan.ConfigurationItem.State == LoadSpanState.Dirty)
					{
						if (configurationItemCorrespondenceHistory.ConfigurationItem == null || configurationItemCorrespondenceHistory.ConfigurationItem.IsNew)
						{
							DataAccessService.AddParameter("@ConfigurationItemIdentifier", DataDefinitionsBase.ConfigurationItemIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@ConfigurationItemIdentifier", DataDefinitionsBase.ConfigurationItemIdentifierColumn, configurationItemCorrespondenceHistory.ConfigurationItem.Identifier);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.ConfigurationItemIdentifier);
						valuesStatement.Append("@ConfigurationItemIdentifier,");
					}

					// Drops the trailing comma left by the last appended column. IsDirty being
					// true is relied on to mean that at least one column was appended.
					insertStatement.Remove(insertStatement.Length - 1, 1);

					valuesStatement.Remove(valuesStatement.Length - 1, 1);
					valuesStatement.Append(")");

					insertStatement.Append(")");
					insertStatement.Append(valuesStatement.ToString());
				}
				else
				{
					// With nothing dirty the row is created with column defaults, e.g. "INSERT
					// INTO CONFIGURATION_ITEM_CORRESPONDENCE_HISTORY DEFAULT VALUES SET
					// @identifier = SCOPE_IDENTITY()".
					insertStatement.Append(" DEFAULT VALUES");
				}

				// The output parameter is added after the column parameters, in both the DEFAULT
				// VALUES and the column-list paths.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				// SCOPE_IDENTITY runs in the same batch as the INSERT, so it returns the identity
				// created by this statement.
				insertStatement.Append(" SET @identifier = SCOPE_IDENTITY()");

				DataAccessService.Execute(CommandType.Text, insertStatement.ToString());

				// Copies the output value into identifierAssigned once Execute has returned.
				DataAccessService.GetParameterValue("@identifier", out identifierAssigned);
			}
			catch (SqlException sqlEx)
			{
				// Only error number 1205 triggers the retry, and only on the first attempt. Every
				// other SqlException is rethrown unchanged.
				if (reTryOnSqlException && sqlEx.Number == 1205) //Deadlock or connection error
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlEx)), LogEntryLevel.Informational);
					// Parameters are cleared first because the recursive call adds them all again.
					// Without this the shared list would hold each name twice.
					DataAccessService.ClearParameters();
					Insert(configurationItemCorrespondenceHistory, false);
					// The retried call has already run SetIdentifier on success, so returning here
					// skips a second write with identifierAssigned still 0.
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Runs after success, after a rethrow and after a retry, so no parameters leak
				// into the next command on the shared DataAccessService.
				DataAccessService.ClearParameters();
			}

			// Gives the entity the key the database generated. It is reached only when the first
			// attempt succeeds.
			configurationItemCorrespondenceHistory.SetIdentifier(identifierAssigned);
		}

		#endregion

		#region Update

		/// <summary>
		/// Use this method to persist a ConfigurationItemCorrespondenceHistory entity thas is currently in Existing state in the database.
		/// If the client is not responsible for checking concurrency this method will either update without checking for optimistic concurrency
		/// violations, or the record will have to be reloaded and updated, or the changes may have to be manually merged.
		/// </summary>
		/// <exception cref="OptimisticConcurrencyException"> </exception>
		/// <exception cref="OptimisticConcurrencyHardException"> </exception>
		/// <exception cref="EntityViolatesUniqueContraintException"> </exception>
		/// <param name="configurationItemCorrespondenceHistory"></param>
		internal virtual void Update(Fenvolia.cSupport.Entities.ConfigurationItemCorrespondenceHistory configurationItemCorrespondenceHistory)
		{
			// Allows one retry. The private overload passes false when it recurses.
			Update(configurationItemCorrespondenceHistory, true); //true = reTryOnSqlException
		}

		private void Update(Fenvolia.cSupport.Entities.ConfigurationItemCorrespondenceHistory configurationItemCorrespondenceHistory, bool reTryOnSqlException)
		{
			// The two-argument validation is the same check that Load uses for entities that
			// already exist.
			ValidateEntity(configurationItemCorrespondenceHistory, "configurationItemCorrespondenceHistory");
			ValidateLoadSpan(configurationItemCorrespondenceHistory.LoadSpan, "configurationItemCorrespondenceHistory.LoadSpan");

			// With no dirty base columns, nothing is sent and no parameters are added, so there is
			// nothing to clear.
			if (!configurationItemCorrespondenceHistory.LoadSpan.IsBaseDirty)
				return; //if no columns are dirty, don't bother updating

			// Only the dirty columns appear in the SET list, e.g. "UPDATE
			// CONFIGURATION_ITEM_CORRESPONDENCE_HISTORY SET [ENTRY] = @Entry WHERE ID =
			// @identifier".
			StringBuilder updateStatement = new StringBuilder("UPDATE CONFIGURATION_ITEM_CORRESPONDENCE_HISTORY SET ");
			try
			{
				if (configurationItemCorrespondenceHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
				{
					if (configurationItemCorrespondenceHistory.CreatedDate == DateTime.MinValue)
					{
						DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, configurationItemCorrespondenceHistory.CreatedDate);
					}
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.CreatedDate, " = @CreatedDate,");
				}
				if (configurationItemCorrespondenceHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
				{
					// Entry is passed as it stands, with no null-to-DBNull mapping like the one
					// Insert has.
					DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, configurationItemCorrespondenceHistory.Entry);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Entry, " = @Entry,");
				}
				if (configurationItemCorrespondenceHistory.LoadSpan.Owner.State == LoadSpanState.Dirty)
				{
					// A related entity that is still new has no key yet, so the foreign key is set
					// to NULL. Unlike Insert, there is no null check on Owner here.
					if (configurationItemCorrespondenceHistory.Owner.IsNew)
					{
						DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, configurationItemCorrespondenceHistory.Owner.Identifier);
					}
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.OwnerIdentifier, " = @OwnerIdentifier,");
				}
				if (configurationItemCorrespondenceHistory.LoadSpan.ConfigurationItem.State == LoadSpanState.Dirty)
				{
					if (configurationItemCorrespondenceHistory.ConfigurationItem.IsNew)
					{
						DataAccessService.AddParameter("@ConfigurationItemIdentifier", DataDefinitionsBase.ConfigurationItemIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@ConfigurationItemIdentifier", DataDefinitionsBase.ConfigurationItemIdentifierColumn, configurationItemCorrespondenceHistory.ConfigurationItem.Identifier);
					}
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ConfigurationItemIdentifier, " = @ConfigurationItemIdentifier,");
				}
				// Removes the trailing comma after the last "= @Param," pair. IsBaseDirty is
				// relied on to mean that at least one pair was appended.
				updateStatement.Remove(updateStatement.Length - 1, 1);
				updateStatement.Append(" WHERE ID = @identifier");

				// The key parameter is added last, after all SET parameters, and is matched by the
				// WHERE clause.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, configurationItemCorrespondenceHistory.Identifier);

				DataAccessService.Execute(CommandType.Text, updateStatement.ToString());
			}
			catch (SqlException sqlEx)
			{
				// Same single retry rule as Insert: error 1205 on the first attempt only.
				if (reTryOnSqlException && sqlEx.Number == 1205) //Deadlock or connection error
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlEx)), LogEntryLevel.Informational);
					DataAccessService.ClearParameters();
					// The parameters were cleared just before, so the recursive call rebuilds both
					// the statement and its parameters.
					Update(configurationItemCorrespondenceHistory, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Clears on every path, including after a retry whose own finally has already
				// cleared the list.
				DataAccessService.ClearParameters();
			}
		}

		#endregion

		#region Load

		/// <summary>
		/// Loads an existing ConfigurationItemCorrespondenceHistory from the database without navigating to any child or parent entities.
		/// </summary>
		/// <exception cref="EntryNotFoundException"> </exception>
		protected Fenvolia.cSupport.Entities.ConfigurationItemCorrespondenceHistory Load(Fenvolia.cSupport.Entities.Generated.ConfigurationItemCorrespondenceHistoryBase configurationItemCorrespondenceHistory)
		{
			// Owns the @identifier parameter for the whole read. It adds the parameter, delegates
			// to the query-based Load, and clears the list even if that throws.
			ValidateEntity(configurationItemCorrespondenceHistory, "configurationItemCorrespondenceHistory");

			EntityQuery query = new EntityQuery();
			// Written with the literal table name, which is also the default alias, so the
			// condition matches the FROM clause GetSelectStatement produces.
			query.CustomWhereCondition = string.Format("{0}.{1} = @identifier", "CONFIGURATION_ITEM_CORRESPONDENCE_HISTORY", "ID");

			try
			{
				// Added before the query runs. The inner Load leaves the parameter list alone, so
				// a retried select reuses it.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, configurationItemCorrespondenceHistory.Identifier);

				return Load(configurationItemCorrespondenceHistory, query);
			}
			finally
			{
				// Clears the parameter whether the load returned a result, threw
				// EntryNotFoundException or threw a SqlException.
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Loads an existing ConfigurationItemCorrespondenceHistory from the database without navigating to any child or parent entities.
		/// </summary>
		/// <exception cref="EntryNotFoundException"> </exception>
		protected Fenvolia.cSupport.Entities.ConfigurationItemCorrespondenceHistory Load(Fenvolia.cSupport.Entities.Generated.ConfigurationItemCorrespondenceHistoryBase configurationItemCorrespondenceHistory, EntityQuery entityQuery)
		{
			// Allows one retry on error 1205 through the private overload.
			return Load(configurationItemCorrespondenceHistory, entityQuery, true); //true = reTryOnSqlException
		}

		/// <summary>
		/// Fills an existing entity from the first row the query returns and throws
		/// EntryNotFoundException when there is none. The caller supplies and clears any parameters
		/// the query needs.
		/// </summary>
		private Fenvolia.cSupport.Entities.ConfigurationItemCorrespondenceHistory Load(Fenvolia.cSupport.Entities.Generated.ConfigurationItemCorrespondenceHistoryBase configurationItemCorrespondenceHistory, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(configurationItemCorrespondenceHistory, "configurationItemCorrespondenceHistory");

			IDataReader reader = null;
			try
			{
				// Uses the two-argument GetReader, so this read always runs with the 30-second
				// default and ignores entityQuery.SqlTimeout.
				reader = GetReader(configurationItemCorrespondenceHistory.LoadSpan, entityQuery);

				// Only the first row is read. Any further rows matched by a custom condition are
				// ignored.
				if (reader != null && reader.Read())
				{
					// The cast assumes the instance is the concrete
					// ConfigurationItemCorrespondenceHistory type that LoadFromReader takes.
					return LoadFromReader((Fenvolia.cSupport.Entities.ConfigurationItemCorrespondenceHistory) configurationItemCorrespondenceHistory, reader);
				}
				else
				{
					// A missing row is an error on this path. The identifier goes into
					// AdditionalInformation so a logged exception shows which key was missing.
					Fenvolia.Exceptions.EntryNotFoundException ex = new Fenvolia.Exceptions.EntryNotFoundException("No entry was found for the supplied Identifier.");
					ex.AdditionalInformation.Add("Identifier", configurationItemCorrespondenceHistory.Identifier.ToString());
					throw ex;
				}
			}
			catch (SqlException sqlEx)
			{
				// EntryNotFoundException is not a SqlException, so it skips this handler and
				// reaches the caller directly.
				if (reTryOnSqlException && sqlEx.Number == 1205) //Deadlock or connection error
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlEx)), LogEntryLevel.Informational);
					if (reader != null)
						reader.Close();
					// The reader is closed before the recursive call opens a new one, so two
					// readers are never open at once.
					return Load(configurationItemCorrespondenceHistory, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Closes the reader on every exit, including after the catch block has already
				// closed it for a retry.
				if (reader != null)
					reader.Close();
				//Do not clear parameters here. They do not need to be added again if we retry the load on sql error. They get cleared in Get() or they are supposed to me managed in Load(ConfigurationItemCorrespondenceHistoryLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
			}
		}

		/// <summary>
		/// Loads an existing ConfigurationItemCorrespondenceHistory from the database without navigating to any child or parent entities.
		/// </summary>
		/// <returns>Null if no entry was found, otherwise the ConfigurationItemCorrespondenceHistory is loaded with the supplied loadSpan.</returns>
		protected Fenvolia.cSupport.Entities.ConfigurationItemCorrespondenceHistory Load(ConfigurationItemCorrespondenceHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Single retry on error 1205, the same as the other Load overloads.
			return Load(loadSpan, entityQuery, true); //true = reTryOnSqlException
		}

		/// <summary>
		/// Returns a new entity built from the first matching row, or null when nothing matches.
		/// Unlike the entity-based Load, this overload does not throw for a missing row.
		/// </summary>
		private Fenvolia.cSupport.Entities.ConfigurationItemCorrespondenceHistory Load(ConfigurationItemCorrespondenceHistoryLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			try
			{
				reader = GetReader(loadSpan, entityQuery);
				if (reader != null && reader.Read())
				{
					// The key comes from the ID column, which GetColumnsToSelect always selects,
					// and defaults to 0 if the value cannot be read.
					return LoadFromReader(new Fenvolia.cSupport.Entities.ConfigurationItemCorrespondenceHistory(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan), reader);
				}
				else
				{
					// Returns null instead of throwing, so callers must check for null before
					// using the result.
					return null;
				}
			}
			catch (SqlException sqlEx)
			{
				if (reTryOnSqlException && sqlEx.Number == 1205) //Deadlock or connection error
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlEx)), LogEntryLevel.Informational);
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
				//Do not clear parameters here. They do not need to be added again if we retry the load on sql error. They get cleared in Get() or they are supposed to me managed where the load statment was made at first.
			}
		}

		#endregion

		#region LoadCollection

		/// <summary>
		/// Gets all existing ConfigurationItemCorrespondenceHistory entities in the database.
		/// WARNING! This method could potentially return an extreme amount of entities, so its use is not recommended.
		/// </summary>
		protected virtual Fenvolia.cSupport.Entities.Collections.ConfigurationItemCorrespondenceHistoryCollection LoadCollection(ConfigurationItemCorrespondenceHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// A null query falls back to a 30-second command timeout. Otherwise the query's own
			// SqlTimeout is used.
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
		/// Gets all existing ConfigurationItemCorrespondenceHistory entities in the database.
		/// WARNING! This method could potentially return an extreme amount of entities, so its use is not recommended.
		/// </summary>
		protected virtual Fenvolia.cSupport.Entities.Collections.ConfigurationItemCorrespondenceHistoryCollection LoadCollection(ConfigurationItemCorrespondenceHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			// Allows one retry on error 1205.
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true); //true = reTryOnSqlException
		}

		/// <summary>
		/// Reads every row the query matches into a collection, building one entity per row with
		/// the shared load span.
		/// </summary>
		private Fenvolia.cSupport.Entities.Collections.ConfigurationItemCorrespondenceHistoryCollection LoadCollection(ConfigurationItemCorrespondenceHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			// Created before the query runs, so a query that matches no rows yields an empty
			// collection and not null.
			Fenvolia.cSupport.Entities.Collections.ConfigurationItemCorrespondenceHistoryCollection configurationItemCorrespondenceHistoryCollection = new Fenvolia.cSupport.Entities.Collections.ConfigurationItemCorrespondenceHistoryCollection();
			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);

				if (reader != null && reader.Read())
				{
					// IsLoading is true only while rows are added. It is not reset if
					// LoadFromReader throws partway through.
					configurationItemCorrespondenceHistoryCollection.IsLoading = true;
					Fenvolia.cSupport.Entities.ConfigurationItemCorrespondenceHistory configurationItemCorrespondenceHistory = null;
					do
					{
						// Each row gets its own entity, but all entities share the same loadSpan
						// instance that was passed in.
						configurationItemCorrespondenceHistory = new Fenvolia.cSupport.Entities.ConfigurationItemCorrespondenceHistory(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
						configurationItemCorrespondenceHistoryCollection.Add(LoadFromReader(configurationItemCorrespondenceHistory, reader));
					} while (reader.Read());
					configurationItemCorrespondenceHistoryCollection.IsLoading = false;
				}

				return configurationItemCorrespondenceHistoryCollection;
			}
			catch (SqlException sqlEx)
			{
				if (reTryOnSqlException && sqlEx.Number == 1205) //Deadlock or connection error
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlEx)), LogEntryLevel.Informational);
					if (reader != null)
						reader.Close();
					// The retry builds a new, empty collection, so rows read before the error are
					// not duplicated.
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
				//Do not clear parameters here. They do not need to be added again if we retry the load on sql error. They get cleared in Get() or they are supposed to me managed where the load statment was made at first.
			}
		}

		#endregion

		#region GetCollectionCount

		/// <summary>
		/// Counts the rows that the query's joins and WHERE clause match. A null query counts the
		/// whole table with a 30-second timeout.
		/// </summary>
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


		/// <summary>
		/// Allows one retry on error 1205.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, commandTimeout, true); //true = reTryOnSqlException
		}

		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder sb = new StringBuilder();
			// Counts non-null ID values, e.g. "SELECT
			// COUNT(CONFIGURATION_ITEM_CORRESPONDENCE_HISTORY.ID) FROM
			// CONFIGURATION_ITEM_CORRESPONDENCE_HISTORY".
			sb.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", "CONFIGURATION_ITEM_CORRESPONDENCE_HISTORY", "ID");

			if (entityQuery != null)
			{
				// Joins go in before the WHERE clause so that navigation filters such as "Owner.X"
				// can refer to the joined aliases. Sort and paging settings are ignored for
				// counts.
				sb.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				sb.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			try
			{
				// COUNT returns a SQL int, which comes back as a boxed Int32, so the unboxing cast
				// matches that type.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, sb.ToString(), commandTimeout);
			}
			catch (SqlException sqlEx)
			{
				if (reTryOnSqlException && sqlEx.Number == 1205) //Deadlock or connection error
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlEx)), LogEntryLevel.Informational);
					// No reader is open on this path, so the retry just runs the scalar query
					// again with the parameters still in place.
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}

		#endregion

		#region GetReader

		protected IDataReader GetReader(ConfigurationItemCorrespondenceHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Used by both single-entity Load overloads, so those reads always run with this fixed
			// timeout.
			return GetReader(loadSpan, entityQuery, 30); //30 = default command timeout
		}

		protected IDataReader GetReader(ConfigurationItemCorrespondenceHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			IDataReader reader = null;
			// The SQL is built from the load span and the query. Any parameters it refers to must
			// already be on DataAccessService.
			string finalSql = GetSelectStatement(loadSpan, entityQuery);

			// The caller owns the returned reader and must close it. Each caller here closes it in
			// a finally block.
			DataAccessService.Execute(CommandType.Text, finalSql, out reader, commandTimeout);

			return reader;
		}

		#endregion

		#region LoadFromReader

		/// <summary>
		/// Copies the current row into the entity, but only for columns the load span marks for
		/// loading that are not dirty. Related entities are rebuilt from their foreign-key values.
		/// </summary>
		protected Fenvolia.cSupport.Entities.ConfigurationItemCorrespondenceHistory LoadFromReader(Fenvolia.cSupport.Entities.ConfigurationItemCorrespondenceHistory configurationItemCorrespondenceHistory, IDataReader reader)
		{
			ValidateEntity(configurationItemCorrespondenceHistory, "configurationItemCorrespondenceHistory");

			// When LoadProperties is false, the entity is returned as it is and the reader is not
			// touched beyond the ID already read.
			if (configurationItemCorrespondenceHistory.LoadSpan.LoadProperties)
			{
				configurationItemCorrespondenceHistory.SetLoadingStatus(true);
				// These conditions must match GetColumnsToSelect exactly. Reading a column that
				// was not selected would fail, and skipping dirty ones keeps unsaved edits from
				// being overwritten.
				if (configurationItemCorrespondenceHistory.LoadSpan.CreatedDate.Load && configurationItemCorrespondenceHistory.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
				{
					// A NULL date becomes DateTime.MinValue, the same value Insert and Update turn
					// back into NULL.
					configurationItemCorrespondenceHistory.CreatedDate = DataAccessHelper.GetValueFromReader(reader, "DT_CREATED", DateTime.MinValue);
				}
				if (configurationItemCorrespondenceHistory.LoadSpan.Entry.Load && configurationItemCorrespondenceHistory.LoadSpan.Entry.State != LoadSpanState.Dirty)
				{
					// A NULL entry is read as an empty string, not null.
					configurationItemCorrespondenceHistory.Entry = DataAccessHelper.GetValueFromReader(reader, "ENTRY", string.Empty);
				}

				// One local is reused for both foreign keys, and each key is read again before it
				// is used.
				int tempIdentifier = 0;
				if (configurationItemCorrespondenceHistory.LoadSpan.Owner.Load && configurationItemCorrespondenceHistory.LoadSpan.Owner.State != LoadSpanState.Dirty)
				{
					tempIdentifier = DataAccessHelper.GetValueFromReader(reader, "ID_OWNER", 0);
					// A key above 0 means a related row exists. NULL, or a missing value read as
					// 0, leads to the else branch.
					if (tempIdentifier > 0)
					{
						// When the key matches the current Owner, the existing object is kept
						// along with whatever state it already has. A new object is created only
						// when the key differs.
						if (tempIdentifier != configurationItemCorrespondenceHistory.Owner.Identifier)
						{
							configurationItemCorrespondenceHistory.Owner = new Fenvolia.cSupport.Entities.SupportRepresentative(tempIdentifier);
						}
					}
					else
					{
						// With no key, Owner becomes a new, empty SupportRepresentative instead of
						// null, which Update relies on when it checks Owner.IsNew.
						configurationItemCorrespondenceHistory.Owner = new Fenvolia.cSupport.Entities.SupportRepresentative();
					}
				}
				if (configurationItemCorrespondenceHistory.LoadSpan.ConfigurationItem.Load && configurationItemCorrespondenceHistory.LoadSpan.ConfigurationItem.State != LoadSpanState.Dirty)
				{
					// Same rule as Owner: a positive and different key replaces ConfigurationItem,
					// a matching key keeps it, and no key installs an empty instance.
					tempIdentifier = DataAccessHelper.GetValueFromReader(reader, "ID_CONFIGURATION_ITEM", 0);
					if (tempIdentifier > 0)
					{
						if (tempIdentifier != configurationItemCorrespondenceHistory.ConfigurationItem.Identifier)
						{
							configurationItemCorrespondenceHistory.ConfigurationItem = new Fenvolia.cSupport.Entities.ConfigurationItem(tempIdentifier);
						}
					}
					else
					{
						configurationItemCorrespondenceHistory.ConfigurationItem = new Fenvolia.cSupport.Entities.ConfigurationItem();
					}
				}
				// Closes the SetLoadingStatus(true) call made before the first assignment above.
				configurationItemCorrespondenceHistory.SetLoadingStatus(false);
			}
			return configurationItemCorrespondenceHistory;
		}
		#endregion

		#region SelectStatement

		/// <summary>
		/// Builds the SELECT for the load span and query. With paging it wraps the query in an
		/// outer select that filters on a ROW_NUMBER column.
		/// </summary>
		protected string GetSelectStatement(ConfigurationItemCorrespondenceHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder sb = new StringBuilder("SELECT ");

			string selectedColumns = GetColumnsToSelect(loadSpan);
			sb.Append(selectedColumns);

			// The RowNum column is added only in the paged form. It is ordered by the query's sort
			// expression or, if there is none, by ID.
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				//Select Column
				sb.Append(", ROW_NUMBER() OVER(ORDER BY ");
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					sb.Append(string.Format("{0}.{1}", "CONFIGURATION_ITEM_CORRESPONDENCE_HISTORY", "ID"));
				}
				else
				{
					sb.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
				}
				sb.Append(") as RowNum");
			}
			// The FROM clause uses the bare table name with no alias, matching the qualified names
			// the resolvers and GetColumnsToSelect produce.
			sb.AppendFormat(" FROM {0} ", "CONFIGURATION_ITEM_CORRESPONDENCE_HISTORY");

			if (entityQuery != null)
			{
				// Joins must come before the WHERE clause, and both are built through the
				// DataDefinitionsBase callbacks that resolve the property paths.
				sb.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				sb.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}
			// A plain ORDER BY is added only without paging, because the paged form orders by
			// RowNum in the outer select.
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				sb.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// The outer SELECT reuses the inner column list. Its table-qualified names still
				// resolve because the derived table is given the same name as the table.
				sb.Insert(0, string.Format("SELECT {0} FROM (", selectedColumns));
				// StartRowIndex is zero-based. With StartRowIndex 20 and MaximumRows 10, the
				// filter is "RowNum BETWEEN 21 AND 30".
				sb.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", "CONFIGURATION_ITEM_CORRESPONDENCE_HISTORY",
				(entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return sb.ToString();
		}

		/// <summary>
		/// Lists the columns to read for the given load span, always starting with the table's ID.
		/// </summary>
		protected string GetColumnsToSelect(ConfigurationItemCorrespondenceHistoryLoadSpan loadSpan)
		{
			StringBuilder sb = new StringBuilder();

			// ID is always selected because the load overloads that create new entities read it to
			// build each one.
			sb.AppendFormat("{0}.{1}", "CONFIGURATION_ITEM_CORRESPONDENCE_HISTORY", "ID");

			// Dirty columns are left out so that LoadFromReader, which applies the same test,
			// never overwrites values that have not been saved.
			if (loadSpan.CreatedDate.Load && loadSpan.CreatedDate.State != LoadSpanState.Dirty)
			{
				sb.AppendFormat(", {0}.[{1}]", "CONFIGURATION_ITEM_CORRESPONDENCE_HISTORY", "DT_CREATED");
			}
			if (loadSpan.Entry.Load && loadSpan.Entry.State != LoadSpanState.Dirty)
			{
				sb.AppendFormat(", {0}.[{1}]", "CONFIGURATION_ITEM_CORRESPONDENCE_HISTORY", "ENTRY");
			}
			if (loadSpan.Owner.Load && loadSpan.Owner.State != LoadSpanState.Dirty)
			{
				sb.AppendFormat(", {0}.[{1}]", "CONFIGURATION_ITEM_CORRESPONDENCE_HISTORY", "ID_OWNER");
			}
			if (loadSpan.ConfigurationItem.Load && loadSpan.ConfigurationItem.State != LoadSpanState.Dirty)
			{
				sb.AppendFormat(", {0}.[{1}]", "CONFIGURATION_ITEM_CORRESPONDENCE_HISTORY", "ID_CONFIGURATION_ITEM");
			}

			return sb.ToString();
		}

		#endregion
	}
}
