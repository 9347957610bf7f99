/*
 * Maps the CHANGE_WORK_HISTORY table to ChangeWorkHistory entities by building SQL text and
 * running it through the shared DataAccessService, which holds parameters between AddParameter and
 * Execute until ClearParameters empties it. Reads go from Get or Load through GetReader and
 * GetSelectStatement, and then LoadFromReader copies the selected columns into the entity. Insert
 * and Update write only the fields the load span marks Dirty, and a new row's database identity is
 * set back on the entity. DataDefinitionsBase turns property names from an EntityQuery into column
 * references and joins. Every statement is retried once when SQL Server reports error 1205.
 */
namespace Fenvolia.cSupport.Providers.Generated
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Text;
	using System.Collections.Generic;

	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Entities.LoadSpans.Generated;
	using Fenvolia.cSupport.Entities.Generated;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.Data.Access;
	using Fenvolia.Exceptions;
	using Fenvolia.LoggingManagement;

	/// <summary>
	/// The base object for the ChangeWorkHistoryProvider class.
	/// </summary>
	internal abstract class ChangeWorkHistoryProviderBase : ProviderBase
	{
		#region Inner Class(es)

		/// <summary>
		/// A class containing all needed data definitions to use this object.
		/// </summary>
		internal class DataDefinitionsBase
		{
			public DataDefinitionsBase()
			{
			}

			#region Table Definition

			/// <summary>
			/// Unqualified table name; it also serves as the default alias and as the alias of the
			/// paging subquery, so column references like CHANGE_WORK_HISTORY.ID work inside and
			/// outside it.
			/// </summary>
			public const string Table = @"CHANGE_WORK_HISTORY";

			#endregion

			#region Identifier Column Definitions

			public const string Identifier = @"ID";

			#endregion

			#region CreatedDate Column Definitions

			public const string CreatedDate = @"DT_CREATED";

			#endregion

			#region Entry Column Definitions

			public const string Entry = @"ENTRY";

			#endregion

			#region ChangeNumber Column Definitions

			public const string ChangeNumber = @"CHANGE_NUMBER";

			#endregion

			#region TimeWorked Column Definitions

			public const string TimeWorked = @"TIME_WORKED";

			#endregion

			#region OwnerIdentifier Column Definitions

			public const string OwnerIdentifier = @"ID_OWNER";

			#endregion

			#region Load Methods

			/// <summary>
			/// Turns an expression that starts with a property name into a qualified column,
			/// keeping any suffix; for example "TimeWorked DESC" with no alias becomes
			/// "CHANGE_WORK_HISTORY.TIME_WORKED DESC". Any property not listed here, including
			/// OwnerIdentifier, ends in NotSupportedException.
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// Set the tableAlias to the standard table if none has been specified.
				if (string.IsNullOrEmpty(tableAlias))
					tableAlias = DataDefinitionsBase.Table;

				// Every branch below qualifies its column with this prefix, so callers that joined
				// this table under another alias get columns under that alias.
				string aliasPrepend = tableAlias + ".";

				// Is this SupportRepresentative related?
				if (valueContainingPropertyName.StartsWith(@"Owner."))
				{
					// Removes the navigation prefix so the representative provider sees a name of
					// its own, such as "Name" from "Owner.Name".
					valueContainingPropertyName = valueContainingPropertyName.Replace(@"Owner.", string.Empty);

					// The alias passed on must match the one AddJoinsForPropertyName gives the
					// joined REPS table, here "REPS__ID_OWNER", or the resolved column would point
					// at an alias that the query never declares.
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(
						valueContainingPropertyName,
						string.Format("{0}__{1}", @"REPS", DataDefinitionsBase.OwnerIdentifier));
				}

				// Matching the bare name or the name followed by a space accepts sort suffixes
				// such as " ASC" but stops a longer property name that starts with the same text
				// from matching this branch.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					// Replace swaps every occurrence of the property name, so the suffix after the
					// space is kept unchanged.
					return valueContainingPropertyName.Replace(@"Identifier", aliasPrepend + DataDefinitionsBase.Identifier);
				}

				if (valueContainingPropertyName.Equals("CreatedDate") || valueContainingPropertyName.StartsWith("CreatedDate "))
				{
					return valueContainingPropertyName.Replace(@"CreatedDate", aliasPrepend + DataDefinitionsBase.CreatedDate);
				}

				if (valueContainingPropertyName.Equals("Entry") || valueContainingPropertyName.StartsWith("Entry "))
				{
					return valueContainingPropertyName.Replace(@"Entry", aliasPrepend + DataDefinitionsBase.Entry);
				}

				if (valueContainingPropertyName.Equals("ChangeNumber") || valueContainingPropertyName.StartsWith("ChangeNumber "))
				{
					return valueContainingPropertyName.Replace(@"ChangeNumber", aliasPrepend + DataDefinitionsBase.ChangeNumber);
				}

				if (valueContainingPropertyName.Equals("TimeWorked") || valueContainingPropertyName.StartsWith("TimeWorked "))
				{
					return valueContainingPropertyName.Replace(@"TimeWorked", aliasPrepend + DataDefinitionsBase.TimeWorked);
				}

				// Reached for empty input as well as for unknown names, since an empty string
				// matches none of the checks above.
				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}

			/// <summary>
			/// Adds the joins a property path needs to the shared list; only "Owner." paths need
			/// one, so other names leave the list unchanged. With no alias and innerJoin false,
			/// "Owner.Name" adds " LEFT OUTER JOIN REPS AS REPS__ID_OWNER ON
			/// CHANGE_WORK_HISTORY.ID_OWNER = REPS__ID_OWNER.ID" and then hands "Name" on.
			/// </summary>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				// Set the tableAlias to the standard table if none has been specified.
				if (string.IsNullOrEmpty(tableAlias))
					tableAlias = DataDefinitionsBase.Table;

				// Is this SupportRepresentative related?
				if (valueContainingPropertyName.StartsWith(@"Owner."))
				{
					// The alias is built from the foreign key column, so it is the same on every
					// call and ResolvePropertyName can build it again on its own.
					string joinTableAlias = string.Format(
						"{0}__{1}",
						@"REPS",
						DataDefinitionsBase.OwnerIdentifier);

					// For these bases we don't want to add the join if it's already been added.
					if (joins.TrueForAll(value => { return !value.Contains(joinTableAlias); }))
					{
						// INNER drops history rows that have no matching representative, while
						// LEFT OUTER keeps them with null representative columns.
						joins.Add(
							string.Format(" {0} JOIN {1} AS {3} ON {2}.{4} = {3}.{5}", (innerJoin) ? "INNER" : "LEFT OUTER", @"REPS", tableAlias, joinTableAlias, DataDefinitionsBase.OwnerIdentifier, DataDefinitionsBase.Identifier));
					}

					// Strip off what we just handled.
					valueContainingPropertyName = valueContainingPropertyName.Replace(@"Owner.", string.Empty);

					// Recurses with the joined alias, so a deeper path on the representative can
					// add its own joins relative to REPS__ID_OWNER.
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(
						valueContainingPropertyName,
						joins,
						innerJoin,
						joinTableAlias);
				}
			}

			#endregion

			#region Column Definitions - ColumnInfo

			/// <summary>
			/// Each ColumnInfo pairs a column name with the parameter type, plus a size on some
			/// columns, and AddParameter takes these when binding values for this table.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(@"ID", ParameterType.Int32);
			public static readonly ColumnInfo CreatedDateColumn = new ColumnInfo(@"DT_CREATED", ParameterType.DateTime, 8);
			public static readonly ColumnInfo EntryColumn = new ColumnInfo(@"ENTRY", ParameterType.String);
			public static readonly ColumnInfo ChangeNumberColumn = new ColumnInfo(@"CHANGE_NUMBER", ParameterType.AnsiStringFixedLength, 50);
			public static readonly ColumnInfo TimeWorkedColumn = new ColumnInfo(@"TIME_WORKED", ParameterType.Int32, 4);
			public static readonly ColumnInfo OwnerIdentifierColumn = new ColumnInfo(@"ID_OWNER", ParameterType.Int32);

			#endregion
		}

		#endregion

		#region Get methods

		/// <summary>
		/// Gets the <see cref="ChangeWorkHistory"/> that has the specified identifier.
		/// </summary>
		/// <param name="identifier">The identifier of the <see cref="ChangeWorkHistory"/> to get.</param>
		/// <param name="loadSpan">An optional <see cref="LoadSpan"/> to apply to the entity.</param>
		/// <exception cref="EntryNotFoundException">Thrown when the identifier cannot be found in the database.</exception>
		internal virtual ChangeWorkHistory Get(
			int identifier,
			ChangeWorkHistoryLoadSpan loadSpan)
		{
			// Validation comes before the entity is built, so a bad identifier or load span fails
			// before any database work.
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			// The new entity carries only the identifier and load span; Load fills the rest from
			// the database.
			ChangeWorkHistory returnValue = new ChangeWorkHistory(identifier, loadSpan);

			// Throws EntryNotFoundException when no row has this identifier, unlike the load-span
			// overload of Load, which returns null.
			return this.Load(returnValue);
		}

		/// <summary>
		/// Fills the supplied entity with the data from the database that pertains to their Identifier.
		/// </summary>
		/// <param name="changeWorkHistory">The <see cref="ChangeWorkHistory"/> to fill.</param>
		/// <exception cref="EntryNotFoundException">Thrown when the entities identifier cannot be found in the database.</exception>
		internal virtual void Fill(ChangeWorkHistoryBase changeWorkHistory)
		{
			// The returned entity is discarded because Load fills the supplied instance in place.
			this.Load(changeWorkHistory);
		}

		#endregion

		#region Insert

		/// <summary>
		/// Inserts the supplied <see cref="ChangeWorkHistory"/>.
		/// </summary>
		/// <param name="changeWorkHistory">The <see cref="ChangeWorkHistory"/> to Insert.</param>
		internal virtual void Insert(ChangeWorkHistory changeWorkHistory)
		{
			// Allows one retry; the private overload calls itself with false so a second deadlock
			// is rethrown.
			this.Insert(changeWorkHistory, true);
		}

		/// <summary>
		/// Inserts the supplied <see cref="ChangeWorkHistory"/>.
		/// </summary>
		/// <param name="changeWorkHistory">The <see cref="ChangeWorkHistory"/> to Insert.</param>
		/// <param name="reTryOnSqlException">Whether to re try this method if a deadlock or connection error occurs.</param>
		private void Insert(ChangeWorkHistory changeWorkHistory, bool reTryOnSqlException)
		{
			// The entity must carry a load span, because the dirty state of each field decides
			// which columns go into the insert.
			ValidateEntity(changeWorkHistory, "changeWorkHistory", false);
			ValidateLoadSpan(changeWorkHistory.LoadSpan, "changeWorkHistory.LoadSpan");

			// Stays 0 unless GetParameterValue sets it after the statement runs.
			int insertedIdentifier = 0;

			try
			{
				// The statement is built as text while the matching parameters are added to
				// DataAccessService, and each column added here must have its parameter added as
				// well.
				StringBuilder insert = new StringBuilder(@"INSERT INTO CHANGE_WORK_HISTORY");
			
				// A clean load span means nothing was set, so the row is inserted with the table
				// defaults instead of an empty column list.
				if (changeWorkHistory.LoadSpan.IsDirty)
				{
                    // The column list and the values list are built side by side in the same
                    // order, so each column lines up with its parameter.
                    insert.Append(@" (");
                        
                    StringBuilder values = new StringBuilder(@" VALUES (");
				
				    #region CreatedDate
			
				    // Only fields marked Dirty are written, so fields that were never set take the
				    // database default.
				    if (changeWorkHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
				    {
                        // DateTime.MinValue stands for "no date" in the entity and is stored as
                        // NULL.
                        if (changeWorkHistory.CreatedDate == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, changeWorkHistory.CreatedDate);
                        }
                    
					    insert.AppendFormat(@"[{0}],", @"DT_CREATED");
					    values.Append(@"@CreatedDate,");
				    }

					#endregion
					
					#region Entry
			
				    if (changeWorkHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
				    {
                        // A null string is stored as NULL rather than sent as a null parameter
                        // value.
                        if (changeWorkHistory.Entry == null)
                        {
                            DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, changeWorkHistory.Entry);
                        }
                    
					    insert.AppendFormat(@"[{0}],", @"ENTRY");
					    values.Append(@"@Entry,");
				    }

					#endregion
					
					#region ChangeNumber
			
				    if (changeWorkHistory.LoadSpan.ChangeNumber.State == LoadSpanState.Dirty)
				    {
                        if (changeWorkHistory.ChangeNumber == null)
                        {
                            DataAccessService.AddParameter("@ChangeNumber", DataDefinitionsBase.ChangeNumberColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@ChangeNumber", DataDefinitionsBase.ChangeNumberColumn, changeWorkHistory.ChangeNumber);
                        }
                    
					    insert.AppendFormat(@"[{0}],", @"CHANGE_NUMBER");
					    values.Append(@"@ChangeNumber,");
				    }

					#endregion
					
					#region TimeWorked
			
				    // TimeWorked is a value type and has no null case, so its value is always
				    // bound.
				    if (changeWorkHistory.LoadSpan.TimeWorked.State == LoadSpanState.Dirty)
				    {
                        DataAccessService.AddParameter("@TimeWorked", DataDefinitionsBase.TimeWorkedColumn, changeWorkHistory.TimeWorked);
                    
					    insert.AppendFormat(@"[{0}],", @"TIME_WORKED");
					    values.Append(@"@TimeWorked,");
				    }

					#endregion
					
					#region Owner_SupportRepresentative__Member
			
				    if (
					    changeWorkHistory.LoadSpan.Owner.State == LoadSpanState.Dirty)
				    {
					    // An owner that is missing or not yet saved has no database identifier to
					    // point to, so the foreign key is stored as NULL.
					    if (changeWorkHistory.Owner == null || changeWorkHistory.Owner.IsNew)
					    {
						    DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
					    }
					    else
					    {
						    DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, changeWorkHistory.Owner.Identifier);
					    }

					    insert.AppendFormat(@"[{0}],", @"ID_OWNER");
					    values.Append(@"@OwnerIdentifier,");
				    }

					#endregion
					
						
				    // Drops the trailing comma left by the last column; with Entry and TimeWorked
				    // dirty the result is "INSERT INTO CHANGE_WORK_HISTORY ([ENTRY],[TIME_WORKED])
				    // VALUES (@Entry,@TimeWorked)".
				    insert.Remove(insert.Length - 1, 1);
				
				    values.Remove(values.Length - 1, 1);
				    values.Append(@")");
				
				    // The column list is closed before the VALUES clause is appended to it.
				    insert.Append(@")");
				    insert.Append(values.ToString());
                }    
                else
                {
                    // Gives "INSERT INTO CHANGE_WORK_HISTORY DEFAULT VALUES" before the identity
                    // assignment is appended.
                    insert.Append(@" DEFAULT VALUES");
                }    
			
				// An output parameter, so the identity assigned in the same batch can be read back
				// after Execute.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				insert.Append(@" SET @identifier = SCOPE_IDENTITY()");

				DataAccessService.Execute(System.Data.CommandType.Text, insert.ToString());

				// Must run before the finally block clears the parameters, or the output value
				// would be lost.
				DataAccessService.GetParameterValue("@identifier", out insertedIdentifier);
			}
			catch (SqlException sex)
			{
				// SQL Error - Deadlock detected
				if (reTryOnSqlException && sex.Number == 1205)
				{
					// Error 1205 is SQL Server's deadlock victim error; it is logged as a warning
					// and not rethrown while a retry is still allowed.
					LoggingManager.Publish(
						string.Format(
							"A SQL deadlock or connection error connection error occurred. " +
							"The insert statment will be executed one more time.{0}" +
							"{1}", Environment.NewLine, ExceptionManager.BuildMessage(sex)),
						LogEntryLevel.Warning);

					// Cleared before the retry because the nested call adds every parameter again
					// under the same names.
					DataAccessService.ClearParameters();

					// Try just one more time.
					this.Insert(changeWorkHistory, false);

					// The nested call has already set the identifier of the inserted row.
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

			// Reached only on the success path, since the retry path returns early and its own
			// call has already set the identifier.
			changeWorkHistory.SetIdentifier(insertedIdentifier);
		}

		#endregion

		#region Update Methods

		/// <summary>
		/// Updates the supplied <see cref="ChangeWorkHistory"/>.
		/// </summary>
		/// <param name="changeWorkHistory">The <see cref="ChangeWorkHistory"/> to Update.</param>
		internal virtual void Update(ChangeWorkHistory changeWorkHistory)
		{
			// Same single-retry scheme as Insert.
			this.Update(changeWorkHistory, true);
		}

		/// <summary>
		/// Updates the supplied <see cref="ChangeWorkHistory"/>.
		/// </summary>
		/// <param name="changeWorkHistory">The <see cref="ChangeWorkHistory"/> to Update.</param>
		/// <param name="reTryOnSqlException">Whether to re try this method if a deadlock or connection error occurs.</param>
		private void Update(ChangeWorkHistory changeWorkHistory, bool reTryOnSqlException)
		{
			ValidateEntity(changeWorkHistory, "changeWorkHistory");
			ValidateLoadSpan(changeWorkHistory.LoadSpan, "changeWorkHistory.LoadSpan");

			// Returns before any SQL or parameters are built when no field of this table changed,
			// which also avoids an UPDATE with an empty SET list.
			if (!((ChangeWorkHistoryLoadSpanBase)changeWorkHistory.LoadSpan).IsBaseDirty)
			{
				return;
			}

			// Dirty fields are added as "[COLUMN] = @Param," pairs, and the last comma is removed
			// before the WHERE clause.
			StringBuilder setLength = new StringBuilder("UPDATE CHANGE_WORK_HISTORY SET ");

			try
			{
				#region CreatedDate

				if (changeWorkHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
				{
                    // Same MinValue-to-NULL rule as in Insert, so a cleared date is stored as NULL
                    // on both paths.
                    if (changeWorkHistory.CreatedDate == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, changeWorkHistory.CreatedDate);
                    }
                    
					setLength.AppendFormat("[{0}]{1}", @"DT_CREATED", @" = @CreatedDate,");	
				}

				#endregion
				
				#region Entry

				if (changeWorkHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
				{
                    // Unlike Insert, Entry and ChangeNumber are bound here without a null check.
                    DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, changeWorkHistory.Entry);
                    
					setLength.AppendFormat("[{0}]{1}", @"ENTRY", @" = @Entry,");	
				}

				#endregion
				
				#region ChangeNumber

				if (changeWorkHistory.LoadSpan.ChangeNumber.State == LoadSpanState.Dirty)
				{
                    DataAccessService.AddParameter("@ChangeNumber", DataDefinitionsBase.ChangeNumberColumn, changeWorkHistory.ChangeNumber);
                    
					setLength.AppendFormat("[{0}]{1}", @"CHANGE_NUMBER", @" = @ChangeNumber,");	
				}

				#endregion
				
				#region TimeWorked

				if (changeWorkHistory.LoadSpan.TimeWorked.State == LoadSpanState.Dirty)
				{
                    DataAccessService.AddParameter("@TimeWorked", DataDefinitionsBase.TimeWorkedColumn, changeWorkHistory.TimeWorked);
                    
					setLength.AppendFormat("[{0}]{1}", @"TIME_WORKED", @" = @TimeWorked,");	
				}

				#endregion
				
				#region Owner_SupportRepresentative__Member

				if (changeWorkHistory.LoadSpan.Owner.State == LoadSpanState.Dirty)
				{
					// A dirty owner that is not yet saved is stored as a NULL foreign key, as in
					// Insert.
					if (changeWorkHistory.Owner.IsNew)
					{
						DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, changeWorkHistory.Owner.Identifier);
					}

					setLength.AppendFormat("[{0}]{1}", @"ID_OWNER", @" = @OwnerIdentifier,");	
				}

				#endregion

					
				// With only TimeWorked dirty this gives "UPDATE CHANGE_WORK_HISTORY SET
				// [TIME_WORKED] = @TimeWorked WHERE ID = @identifier".
				setLength.Remove(setLength.Length - 1, 1);
				setLength.Append(@" WHERE ID = @identifier");
				
				// The key is bound as a parameter on every update, so only the row with the
				// entity's own identifier is changed.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, changeWorkHistory.Identifier);
				DataAccessService.Execute(System.Data.CommandType.Text, setLength.ToString());
			}
			catch (SqlException sex)
			{ 
				// Is this a deadlock?
				if (reTryOnSqlException && sex.Number == 1205)
				{
					LoggingManager.Publish(
						string.Format(
							"A SQL deadlock or connection error occurred. " +
							"The update statment will be executed one more time.{0}" +
							"{1}", Environment.NewLine, ExceptionManager.BuildMessage(sex)),
						LogEntryLevel.Warning);

					DataAccessService.ClearParameters();

					// Try just one more time.
					this.Update(changeWorkHistory, false);

					return;
				}

				throw;
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		#endregion

		#region Load Methods

		protected ChangeWorkHistory Load(ChangeWorkHistoryBase changeWorkHistory)
		{
			// Checked here as well as in the overload, because the entity's Identifier is read
			// below.
			ValidateEntity(changeWorkHistory, "changeWorkHistory");

			EntityQuery entityQuery = new EntityQuery();
			// The condition refers to the @identifier parameter added just below, so both must be
			// in place before the query runs.
			entityQuery.CustomWhereCondition =
				string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			try
			{
				// This parameter stays on DataAccessService through the nested Load and its retry,
				// and is cleared only in the finally block below.
				DataAccessService.AddParameter(
					"@identifier", DataDefinitionsBase.IdentifierColumn, changeWorkHistory.Identifier);

				// The cast inside the nested Load expects the supplied ChangeWorkHistoryBase to be
				// a ChangeWorkHistory.
				return this.Load(changeWorkHistory, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		protected ChangeWorkHistory Load(ChangeWorkHistoryBase changeWorkHistory, EntityQuery entityQuery)
		{
			return this.Load(changeWorkHistory, entityQuery, true);
		}

		/// <summary>
		/// Uses the entity's own load span for the column list, and fills the supplied instance
		/// rather than creating one.
		/// </summary>
		private ChangeWorkHistory Load(ChangeWorkHistoryBase changeWorkHistory, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(changeWorkHistory, "changeWorkHistory");

			IDataReader reader = null;

			try
			{
				// The select is built from the load span and query, and any parameters it refers
				// to must already be on DataAccessService.
				reader = this.GetReader(changeWorkHistory.LoadSpan, entityQuery);

				// Only the first row is used; any further rows the query returns are ignored.
				if (reader != null && reader.Read())
				{
					return this.LoadFromReader((ChangeWorkHistory)changeWorkHistory, reader);
				}
				else
				{
					// The identifier is attached as extra data, so logs show which key was
					// missing.
					EntryNotFoundException enfex = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					enfex.AdditionalInformation.Add("Identifier", changeWorkHistory.Identifier.ToString());

					throw enfex;
				}
			}
			catch (SqlException sex)
			{
				// SQL Error - Deadlock detected
				if (reTryOnSqlException && sex.Number == 1205)
				{
					LoggingManager.Publish(
						string.Format(
							"A SQL deadlock or connection error occurred. " +
							"The select statment will be executed one more time.{0}" +
							"{1}", Environment.NewLine, ExceptionManager.BuildMessage(sex)),
						LogEntryLevel.Warning);

					// Close the database connection if it's still open
					if (reader != null)
					{
						// Closed before the retry opens a new reader; the finally block closes it
						// again afterwards.
						reader.Close();
					}

					// Try just one more time.
					return this.Load(changeWorkHistory, entityQuery, false);
				}

				throw;
			}
			finally
			{
				if (reader != null)
					reader.Close();
			}
		}

		protected ChangeWorkHistory Load(ChangeWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return this.Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Builds a new entity from the first row that matches the query, for callers that have no
		/// identifier up front.
		/// </summary>
		private ChangeWorkHistory Load(ChangeWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			try
			{
				reader = this.GetReader(loadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					// The ID column is always selected, so the entity's identifier comes from the
					// row, and 0 is the fallback if the value is null.
					return this.LoadFromReader(new ChangeWorkHistory(DataAccessHelper.GetValueFromReader(reader, @"ID", 0), loadSpan), reader);
				}
				else
				{
					// No matching row gives null here rather than an exception.
					return null;
				}
			}
			catch (SqlException sex)
			{
				// SQL Error - Deadlock detected
				if (reTryOnSqlException && sex.Number == 1205)
				{
					LoggingManager.Publish(
						string.Format(
							"A SQL deadlock or connection error occurred. " +
							"The select statment will be executed one more time.{0}" +
							"{1}", Environment.NewLine, ExceptionManager.BuildMessage(sex)),
						LogEntryLevel.Warning);

					// Close the database connection if it's still open
					if (reader != null)
					{
						reader.Close();
					}

					// Try just one more time.
					return this.Load(loadSpan, entityQuery, false);
				}

				throw;
			}
			finally
			{
				if (reader != null)
					reader.Close();
			}
		}

		#endregion
		
		#region LoadCollection methods

		protected virtual ChangeWorkHistoryCollection LoadCollection(ChangeWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// With no query there is no timeout setting to read, so the 30-second default used by
			// GetReader applies.
			if (entityQuery != null)
				return this.LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			else
				return this.LoadCollection(loadSpan, entityQuery, 30);
		}

		protected virtual ChangeWorkHistoryCollection LoadCollection(ChangeWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return this.LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Reads every row of the result into its own entity, all sharing the same load span
		/// instance.
		/// </summary>
		private ChangeWorkHistoryCollection LoadCollection(ChangeWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			// Created before the query runs, so an empty result returns an empty collection rather
			// than null.
			ChangeWorkHistoryCollection collection = new ChangeWorkHistoryCollection();

			try
			{
				reader = this.GetReader(loadSpan, entityQuery, commandTimeout);

				if (reader != null && reader.Read())
				{
					// IsLoading stays set while rows are added and is reset after the last one; an
					// exception between these steps leaves the flag set on the collection.
					collection.IsLoading = true;

					ChangeWorkHistory changeWorkHistory = null;

					do
					{
						changeWorkHistory = new ChangeWorkHistory(DataAccessHelper.GetValueFromReader(reader, @"ID", 0), loadSpan);
						collection.Add(this.LoadFromReader(changeWorkHistory, reader));
					} 
					while (reader.Read());

					collection.IsLoading = false;
				}

				// Also reached when the first Read returns false, giving the empty collection.
				return collection;
			}
			catch (SqlException sex)
			{
				// SQL Error - Deadlock detected
				if (reTryOnSqlException && sex.Number == 1205)
				{
					LoggingManager.Publish(
						string.Format(
							"A SQL deadlock or connection error occurred. " +
							"The select statment will be executed one more time.{0}" +
							"{1}", Environment.NewLine, ExceptionManager.BuildMessage(sex)),
						LogEntryLevel.Warning);

					// Close the database connection if it's still open
					if (reader != null)
					{
						reader.Close();
					}

					// Try just one more time.
					return this.LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}

				throw;
			}
			finally
			{
				if (reader != null)
					reader.Close();
			}
		}

		#endregion

		#region Collection Count Methods

		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			if (entityQuery != null)
				return this.GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			else
				return this.GetCollectionCount(entityQuery, 30);
		}

		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return this.GetCollectionCount(entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Counts matching rows with the same joins and where clause as GetSelectStatement, but
		/// ignores paging and sorting.
		/// </summary>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder countStatement = new StringBuilder();
			countStatement.AppendFormat(
			"SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (entityQuery != null)
			{
				// Joins are added before the where clause because conditions on "Owner."
				// properties refer to the REPS__ID_OWNER alias the joins declare.
				countStatement.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(ChangeWorkHistoryProviderBase.DataDefinitionsBase.AddJoinsForPropertyName)));
				countStatement.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(ChangeWorkHistoryProviderBase.DataDefinitionsBase.ResolvePropertyName)));
			}

			try
			{
				// COUNT returns an int in SQL Server, so the boxed scalar is unboxed straight to
				// int.
				return (int) DataAccessService.ExecuteScalar(System.Data.CommandType.Text, countStatement.ToString(), commandTimeout);
			}
			catch (SqlException sex)
			{
				// SQL Error - Deadlock detected
				if (reTryOnSqlException && sex.Number == 1205)
				{
					LoggingManager.Publish(
						string.Format(
							"A SQL deadlock or connection error occurred. " +
							"The select statment will be executed one more time.{0}" +
							"{1}", Environment.NewLine, ExceptionManager.BuildMessage(sex)),
						LogEntryLevel.Warning);

					// Try just one more time.
					return this.GetCollectionCount(entityQuery, commandTimeout, false);
				}

				throw;
			}
		}

		#endregion

		#region GetReader methods

		/// <summary>
		/// A 30-second default timeout is applied when the caller gives none.
		/// </summary>
		protected IDataReader GetReader(ChangeWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return this.GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// The caller owns the returned reader and has to close it; every Load and LoadCollection
		/// path here does so in a finally block.
		/// </summary>
		protected IDataReader GetReader(ChangeWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			string selectStatement = this.GetSelectStatement(loadSpan, entityQuery);

			DataAccessService.Execute(System.Data.CommandType.Text, selectStatement, out reader, commandTimeout);

			return reader; 
		}

		/// <summary>
		/// Copies the loaded columns of the current reader row into the entity; it reads exactly
		/// the columns GetColumnsToSelect chose, under the same Load and not-Dirty test.
		/// </summary>
		protected ChangeWorkHistory LoadFromReader(ChangeWorkHistory changeWorkHistory, IDataReader reader)
		{
			ValidateEntity(changeWorkHistory, "changeWorkHistory");

			// When the span does not load properties, the entity is returned with only its
			// identifier.
			if (changeWorkHistory.LoadSpan.LoadProperties)
			{
				changeWorkHistory.SetLoadingStatus(true);

				#region CreatedDate

				// Dirty fields are skipped so unsaved changes in memory are not overwritten by
				// database values; GetColumnsToSelect omits them for the same reason.
				if (changeWorkHistory.LoadSpan.CreatedDate.Load && changeWorkHistory.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
				{
					changeWorkHistory.CreatedDate = DataAccessHelper.GetValueFromReader(reader, @"DT_CREATED", DateTime.MinValue);
				}
				
				#endregion
				
				#region Entry

				if (changeWorkHistory.LoadSpan.Entry.Load && changeWorkHistory.LoadSpan.Entry.State != LoadSpanState.Dirty)
				{
					changeWorkHistory.Entry = DataAccessHelper.GetValueFromReader(reader, @"ENTRY", string.Empty);
				}
				
				#endregion
				
				#region ChangeNumber

				if (changeWorkHistory.LoadSpan.ChangeNumber.Load && changeWorkHistory.LoadSpan.ChangeNumber.State != LoadSpanState.Dirty)
				{
					changeWorkHistory.ChangeNumber = DataAccessHelper.GetValueFromReader(reader, @"CHANGE_NUMBER", string.Empty);
				}
				
				#endregion
				
				#region TimeWorked

				if (changeWorkHistory.LoadSpan.TimeWorked.Load && changeWorkHistory.LoadSpan.TimeWorked.State != LoadSpanState.Dirty)
				{
					changeWorkHistory.TimeWorked = DataAccessHelper.GetValueFromReader(reader, @"TIME_WORKED", 0);
				}
				
				#endregion
				
				#region Owner_SupportRepresentative__Member

				// Holds the foreign key read from the row, with 0 meaning NULL or no owner.
				int ownerFromReader = default(int);

				if (changeWorkHistory.LoadSpan.Owner.Load &&
					changeWorkHistory.LoadSpan.Owner.State != LoadSpanState.Dirty)
				{
					ownerFromReader = DataAccessHelper.GetValueFromReader(reader, @"ID_OWNER", 0);

					// A NULL or 0 key falls to the else branch below and gets an empty
					// SupportRepresentative in place of null.
					if (ownerFromReader > 0)
					{
						// An owner object already holding the same identifier is kept, so any data
						// already loaded into it is not replaced by a bare instance.
						if (ownerFromReader != changeWorkHistory.Owner.Identifier)
						{
							changeWorkHistory.Owner = new SupportRepresentative(ownerFromReader);
						}
					}
					else
					{
						// A new empty representative instance stands for "no owner" here.
						changeWorkHistory.Owner = new SupportRepresentative();
					}
				}

				#endregion

					
				// Loading status is turned on before the fields are set and off afterwards, so the
				// assignments above happen while the entity is marked as loading.
				changeWorkHistory.SetLoadingStatus(false);
			}
			
			return changeWorkHistory;
		}

		#endregion

		#region GetSelectStatement

		/// <summary>
		/// Builds the SELECT for a load span and optional query; with paging it wraps the query in
		/// a subquery that is numbered by ROW_NUMBER.
		/// </summary>
		protected string GetSelectStatement(ChangeWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder select = new StringBuilder("SELECT ");

			string columnsToSelect = this.GetColumnsToSelect(loadSpan);
			select.Append(columnsToSelect);

			// Add paging select columns
			
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// The row number follows the query's sort expression, or the ID column if there is
				// none, so page boundaries stay stable between calls.
				select.Append(", ROW_NUMBER() OVER(ORDER BY ");
				// An empty sort expression falls back to CHANGE_WORK_HISTORY.ID, which is always
				// in the select list.
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					select.Append(
						string.Format(
							"{0}.{1}",
							DataDefinitionsBase.Table,
							DataDefinitionsBase.Identifier));
				}
				else
				{
					select.Append(
						entityQuery.GetResolvedSortExpression(
							new EntityQuery.ResolvePropertyNameDelegate(ChangeWorkHistoryProviderBase.DataDefinitionsBase.ResolvePropertyName)));
				}
				select.Append(@") as RowNum");
			}

			// The table is not aliased here, so the table-qualified columns and the where
			// conditions resolve against it directly.
			select.AppendFormat(@" FROM {0} ", DataDefinitionsBase.Table);

			if (entityQuery != null)
			{
				// Joins come before the where clause, which may refer to joined aliases.
				select.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(ChangeWorkHistoryProviderBase.DataDefinitionsBase.AddJoinsForPropertyName)));
				select.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(ChangeWorkHistoryProviderBase.DataDefinitionsBase.ResolvePropertyName)));
			}

			// No sorting for paging, that's handled elsewhere
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				// When paging is on, ordering is done by RowNum in the outer query below.
				select.AppendFormat(
					@" ORDER BY {0}",
					entityQuery.GetResolvedSortExpression(
					new EntityQuery.ResolvePropertyNameDelegate(ChangeWorkHistoryProviderBase.DataDefinitionsBase.ResolvePropertyName)));
			}

			// Based on the following at http://www.codeproject.com/aspnet/GridViewPaging2007.asp
			// Bottom paging algorithm
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// The outer SELECT uses the same table-qualified columns, which resolve because
				// the subquery is given the table name as its alias.
				select.Insert(0, string.Format(@"SELECT {0} FROM (", columnsToSelect));
				
				// StartRowIndex is zero-based and RowNum is one-based, so StartRowIndex 20 with
				// MaximumRows 10 selects RowNum 21 to 30.
				select.AppendFormat(
					@") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table,
					(entityQuery.StartRowIndex + 1).ToString(),
					(entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return select.ToString();
		}

		/// <summary>
		/// Builds the comma-separated column list; ID comes first and is always included because
		/// the Load paths and the count depend on it.
		/// </summary>
		protected string GetColumnsToSelect(ChangeWorkHistoryLoadSpan loadSpan)
		{
			StringBuilder select = new StringBuilder();

			// ID has no brackets, while the optional columns below are wrapped in brackets.
			select.AppendFormat(@"{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);		
			
			// Same condition as LoadFromReader, so every column it reads has been selected; Dirty
			// fields are left out because their values in memory are kept.
			if (loadSpan.CreatedDate.Load && loadSpan.CreatedDate.State != LoadSpanState.Dirty)
			{
				select.AppendFormat(@", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CreatedDate);
			}
	
			if (loadSpan.Entry.Load && loadSpan.Entry.State != LoadSpanState.Dirty)
			{
				select.AppendFormat(@", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Entry);
			}
	
			if (loadSpan.ChangeNumber.Load && loadSpan.ChangeNumber.State != LoadSpanState.Dirty)
			{
				select.AppendFormat(@", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ChangeNumber);
			}
	
			if (loadSpan.TimeWorked.Load && loadSpan.TimeWorked.State != LoadSpanState.Dirty)
			{
				select.AppendFormat(@", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.TimeWorked);
			}
	
			if (loadSpan.Owner.Load && loadSpan.Owner.State != LoadSpanState.Dirty)
			{
				select.AppendFormat(@", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.OwnerIdentifier);
			}

			return select.ToString();
		}

		#endregion
	}
}
