/*
 * Reads and writes rows of the REP_WORK_HISTORY table by building SQL text at run time and running
 * it through the shared DataAccessService. The nested DataDefinitionsBase maps entity property
 * names to column names and join clauses, and EntityQuery uses it to turn where, sort and paging
 * requests into SQL. A RepWorkHistoryLoadSpan decides which columns are selected and read back
 * into an entity, and which dirty values Insert and Update write. Parameters are added to
 * DataAccessService before a command runs and are cleared afterwards, so they must be added in the
 * same call chain that executes. The methods that run commands retry once when SQL Server reports
 * error 1205, its deadlock-victim error.
 */
using Fenvolia.cSupport.Entities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// The base class for the RepWorkHistory entity provider.
	/// </summary>
	internal abstract class RepWorkHistoryProviderBase : ProviderBase
	{
		#region DataDefinitionsBase class

		/// <summary>
		/// Holds the table and column names for REP_WORK_HISTORY and translates entity property
		/// paths into qualified columns and joins. Its two static methods are passed as delegates
		/// to EntityQuery when building where, sort and join text.
		/// </summary>
		internal class DataDefinitionsBase
		{
			#region Fields
			/// <summary>
			/// Used as the default table alias by both translation methods whenever the caller
			/// passes no alias.
			/// </summary>
			public const string Table = "REP_WORK_HISTORY";
			public const string Identifier = "ID";
			public const string CreatedDate = "DT_CREATED";
			public const string Entry = "ENTRY";
			public const string IncidentNumber = "INCIDENT_NUMBER";
			public const string IsEditable = "IS_EDITABLE";
			public const string TimeWorked = "TIME_WORKED";
			public const string OwnerIdentifier = "ID_OWNER";
			public const string OwnerGroupIdentifierIdentifier = "ID_OWNER_GROUP";

			/// <summary>
			/// Column descriptors that pair a column name with its parameter type, and with a size
			/// for the date, incident-number and time-worked columns; every AddParameter call below
			/// uses them.
			/// </summary>
			public readonly static ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Int32);
			public readonly static ColumnInfo CreatedDateColumn = new ColumnInfo(CreatedDate, ParameterType.DateTime, 8);
			public readonly static ColumnInfo EntryColumn = new ColumnInfo(Entry, ParameterType.Xml);
			public readonly static ColumnInfo IncidentNumberColumn = new ColumnInfo(IncidentNumber, ParameterType.StringFixedLength, 50);
			public readonly static ColumnInfo IsEditableColumn = new ColumnInfo(IsEditable, ParameterType.Boolean);
			public readonly static ColumnInfo TimeWorkedColumn = new ColumnInfo(TimeWorked, ParameterType.Int32, 4);
			public readonly static ColumnInfo OwnerIdentifierColumn = new ColumnInfo(OwnerIdentifier, ParameterType.Int32);
			public readonly static ColumnInfo OwnerGroupIdentifierIdentifierColumn = new ColumnInfo(OwnerGroupIdentifierIdentifier, ParameterType.Int32);
			#endregion

			#region Methods
			/// <summary>
			/// Rewrites a property expression such as "TimeWorked DESC" into SQL text. With no
			/// alias this becomes "REP_WORK_HISTORY.TIME_WORKED DESC". Paths that start with
			/// "Owner." or "OwnerGroupIdentifier." are handed to the related provider with the
			/// alias that AddJoinsForPropertyName gives that join. Any other text throws
			/// NotSupportedException, and that includes the bare names Owner and
			/// OwnerGroupIdentifier.
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// An empty alias means the columns belong to the main table, so they are qualified
				// with REP_WORK_HISTORY.
				if (string.IsNullOrEmpty(tableAlias)) tableAlias = Table;
				string tableIdColumn = tableAlias + ".";
				
				// "Owner.Name" is cut down to "Name" and resolved against the alias
				// "REPS__ID_OWNER". That alias must match the one used in AddJoinsForPropertyName,
				// or the SQL would name a table that was never joined.
				if (valueContainingPropertyName.StartsWith("Owner."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", string.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "REPS", OwnerIdentifier));
				}
				if (valueContainingPropertyName.StartsWith("OwnerGroupIdentifier."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("OwnerGroupIdentifier.", string.Empty);
					return GroupProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "GROUPS", OwnerGroupIdentifierIdentifier));
				}
				// The match is either the exact name or the name followed by a space, so a
				// trailing direction such as " ASC" is kept. A longer name that only shares the
				// prefix does not match here.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", tableIdColumn + Identifier);
				}
				else if (valueContainingPropertyName.Equals("CreatedDate") || valueContainingPropertyName.StartsWith("CreatedDate "))
				{
					return valueContainingPropertyName.Replace("CreatedDate", tableIdColumn + CreatedDate);
				}
				else if (valueContainingPropertyName.Equals("Entry") || valueContainingPropertyName.StartsWith("Entry "))
				{
					return valueContainingPropertyName.Replace("Entry", tableIdColumn + Entry);
				}
				else if (valueContainingPropertyName.Equals("IncidentNumber") || valueContainingPropertyName.StartsWith("IncidentNumber "))
				{
					return valueContainingPropertyName.Replace("IncidentNumber", tableIdColumn + IncidentNumber);
				}
				else if (valueContainingPropertyName.Equals("IsEditable") || valueContainingPropertyName.StartsWith("IsEditable "))
				{
					return valueContainingPropertyName.Replace("IsEditable", tableIdColumn + IsEditable);
				}
				else if (valueContainingPropertyName.Equals("TimeWorked") || valueContainingPropertyName.StartsWith("TimeWorked "))
				{
					return valueContainingPropertyName.Replace("TimeWorked", tableIdColumn + TimeWorked);
				}
				// This is reached for any text that did not match one of the known prefixes or
				// property names.
				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}
			
			/// <summary>
			/// Adds the JOIN clauses a property path needs to the shared joins list, then recurses
			/// into the related provider for deeper paths. Plain column names add nothing.
			/// </summary>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				if (string.IsNullOrEmpty(tableAlias)) tableAlias = Table;

				// For "Owner.X" with no alias this adds " LEFT OUTER JOIN REPS AS REPS__ID_OWNER
				// ON REP_WORK_HISTORY.ID_OWNER = REPS__ID_OWNER.ID", or INNER when innerJoin is
				// set.
				if (valueContainingPropertyName.StartsWith("Owner."))
				{
					string joinTableAlias = string.Format("{0}__{1}", "REPS", OwnerIdentifier);
					// A join is added only if no existing entry contains its alias. When several
					// properties go through the same relation, they therefore share one join and
					// the alias is not declared twice.
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "REPS", joinTableAlias, tableAlias, OwnerIdentifier, Identifier));
						
					valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", string.Empty);
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				// Same as the Owner case, with the GROUPS table joined under the alias
				// "GROUPS__ID_OWNER_GROUP" on ID_OWNER_GROUP.
				if (valueContainingPropertyName.StartsWith("OwnerGroupIdentifier."))
				{
					string joinTableAlias = string.Format("{0}__{1}", "GROUPS", OwnerGroupIdentifierIdentifier);
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "GROUPS", joinTableAlias, tableAlias, OwnerGroupIdentifierIdentifier, Identifier));
						
					valueContainingPropertyName = valueContainingPropertyName.Replace("OwnerGroupIdentifier.", string.Empty);
					GroupProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
			}
			#endregion
		}
		#endregion
		
		#region RepWorkHistory Get methods.

		/// <summary>
		/// Loads a single &lt;see cref="RepWorkHistory"/&gt; from the data source.
		/// </summary>
		/// <param name="identifier">A unique identifier to be used for retrieval.</param>
		/// <param name="loadSpan">A &lt;see cref="RepWorkHistoryLoadSpan"/&gt; that defines the relationships and entity state to be loaded for the requested entity.</param>
		/// <returns>A unique &lt;see cref="RepWorkHistory"/&gt; instance.</returns>
		internal virtual RepWorkHistory Get(
			int identifier, 
			RepWorkHistoryLoadSpan loadSpan)
		{
			// The identifier and load span are checked before an entity shell is built. Load then
			// fills that shell from the row with the matching ID.
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			RepWorkHistory repWorkHistory = new RepWorkHistory(identifier, loadSpan);
			return this.Load(repWorkHistory);
		}
		
		/// <summary>
		/// Fills the supplied &lt;see cref="RepWorkHistory"/&gt; with the current data.
		/// </summary>
		/// <param name="repWorkHistory">A unique &lt;see cref="RepWorkHistory"/&gt; instance.</param>
		/// <exception cref="EntryNotFoundException">In the event that the &lt;i&gt;identifier&lt;/i&gt; supplied for the &lt;i&gt;repWorkHistory&lt;/i&gt; refers to an entity that no longer exists.</exception>
		/// <remarks>Note that the &lt;see cref="RepWorkHistory.LoadSpan"/&gt; will define the relationships to be reloaded.</remarks>
		internal virtual void Fill(RepWorkHistoryBase repWorkHistory)
		{
			// Load throws EntryNotFoundException when the row is gone, so Fill never leaves the
			// entity half-filled without saying so.
			this.Load(repWorkHistory);
		}
		#endregion

		#region RepWorkHistory Insert methods.

		/// <summary>
		/// Inserts a &lt;see cref="RepWorkHistory"/&gt; instance.
		/// </summary>
		/// <param name="repWorkHistory">A &lt;see cref="RepWorkHistory"/&gt; instance.</param>
		internal virtual void Insert(RepWorkHistory repWorkHistory)
		{
			// Public entry point. It allows one retry after a deadlock.
			this.Insert(repWorkHistory, true);
		}

		private void Insert(RepWorkHistory repWorkHistory, bool reTryOnSqlException)
		{			
			ValidateEntity(repWorkHistory, "repWorkHistory", false);
			ValidateLoadSpan(repWorkHistory.LoadSpan, "repWorkHistory.LoadSpan");

			// Stays 0 unless the output parameter is read after a successful execute.
			int identifier = 0;
			try
			{
				StringBuilder spName = new StringBuilder("INSERT INTO REP_WORK_HISTORY");
				// Column names and their parameter placeholders are appended in the same order to
				// two builders, so the nth column lines up with the nth value.
				if (repWorkHistory.LoadSpan.IsDirty)
				{
					spName.Append(" (");
					StringBuilder insValues = new StringBuilder(" VALUES (");
					
					if (repWorkHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
					{
						// DateTime.MinValue is treated as "no date" and is stored as NULL rather
						// than as that date.
						if (repWorkHistory.CreatedDate == DateTime.MinValue)
						{
							DataAccessService.AddParameter("@CreatedDate", RepWorkHistoryProviderBase.DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@CreatedDate", RepWorkHistoryProviderBase.DataDefinitionsBase.CreatedDateColumn, repWorkHistory.CreatedDate);
						}
						spName.AppendFormat("[{0}],", "DT_CREATED");
						insValues.Append("@CreatedDate,");
					}
					if (repWorkHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
					{
						// A null reference value is written as DBNull.Value so the column becomes
						// NULL.
						if (repWorkHistory.Entry == null)
						{
							DataAccessService.AddParameter("@Entry", RepWorkHistoryProviderBase.DataDefinitionsBase.EntryColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Entry", RepWorkHistoryProviderBase.DataDefinitionsBase.EntryColumn, repWorkHistory.Entry);
						}
						spName.AppendFormat("[{0}],", "ENTRY");
						insValues.Append("@Entry,");
					}
					if (repWorkHistory.LoadSpan.IncidentNumber.State == LoadSpanState.Dirty)
					{
						if (repWorkHistory.IncidentNumber == null)
						{
							DataAccessService.AddParameter("@IncidentNumber", RepWorkHistoryProviderBase.DataDefinitionsBase.IncidentNumberColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@IncidentNumber", RepWorkHistoryProviderBase.DataDefinitionsBase.IncidentNumberColumn, repWorkHistory.IncidentNumber);
						}
						spName.AppendFormat("[{0}],", "INCIDENT_NUMBER");
						insValues.Append("@IncidentNumber,");
					}
					if (repWorkHistory.LoadSpan.IsEditable.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@IsEditable", RepWorkHistoryProviderBase.DataDefinitionsBase.IsEditableColumn, repWorkHistory.IsEditable);
						spName.AppendFormat("[{0}],", "IS_EDITABLE");
						insValues.Append("@IsEditable,");
					}
					if (repWorkHistory.LoadSpan.TimeWorked.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@TimeWorked", RepWorkHistoryProviderBase.DataDefinitionsBase.TimeWorkedColumn, repWorkHistory.TimeWorked);
						spName.AppendFormat("[{0}],", "TIME_WORKED");
						insValues.Append("@TimeWorked,");
					}					
					if (repWorkHistory.LoadSpan.Owner.State == LoadSpanState.Dirty)
					{
						// A related owner that is missing or not yet saved has no usable ID, so
						// the foreign key is written as NULL.
						if (repWorkHistory.Owner == null || repWorkHistory.Owner.IsNew)
						{
							DataAccessService.AddParameter("@OwnerIdentifier", RepWorkHistoryProviderBase.DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@OwnerIdentifier", RepWorkHistoryProviderBase.DataDefinitionsBase.OwnerIdentifierColumn, repWorkHistory.Owner.Identifier);
						}
						spName.AppendFormat("[{0}],", "ID_OWNER");
						insValues.Append("@OwnerIdentifier,");
					}
					if (repWorkHistory.LoadSpan.OwnerGroupIdentifier.State == LoadSpanState.Dirty)
					{
						if (repWorkHistory.OwnerGroupIdentifier == null || repWorkHistory.OwnerGroupIdentifier.IsNew)
						{
							DataAccessService.AddParameter("@OwnerGroupIdentifierIdentifier", RepWorkHistoryProviderBase.DataDefinitionsBase.OwnerGroupIdentifierIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@OwnerGroupIdentifierIdentifier", RepWorkHistoryProviderBase.DataDefinitionsBase.OwnerGroupIdentifierIdentifierColumn, repWorkHistory.OwnerGroupIdentifier.Identifier);
						}
						spName.AppendFormat("[{0}],", "ID_OWNER_GROUP");
						insValues.Append("@OwnerGroupIdentifierIdentifier,");
					}
					
					// Each appended column and each placeholder ends with a comma. The last comma
					// of each list is dropped before the parentheses are closed.
					spName.Remove(spName.Length - 1, 1);
					insValues.Remove(insValues.Length - 1, 1);
					insValues.Append(")");
					
					spName.Append(")");
					spName.Append(insValues.ToString());
				}
				else
				{
					// When nothing is dirty, the row is created from the table's column defaults.
					spName.Append(" DEFAULT VALUES");
				}

				// The output parameter receives SCOPE_IDENTITY(), the identity value created by
				// this INSERT. It is added after the value parameters but is still part of the
				// same command.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				spName.Append(" SET @identifier = SCOPE_IDENTITY()");
				DataAccessService.Execute(CommandType.Text, spName.ToString());
				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException sqlException)
			{
				// Only the first attempt retries, and only for error 1205. Every other
				// SqlException, and any failure on the retry, is rethrown.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					DataAccessService.ClearParameters();
					// The parameters from the failed attempt are cleared first, because the retry
					// adds them all again. The return skips the SetIdentifier below, since the
					// inner call has already set the identifier.
					Insert(repWorkHistory, false);
					return;
				}
				else throw;
			}
			finally
			{
				// Runs on success and on failure, so the shared DataAccessService never carries
				// these parameters into the next command.
				DataAccessService.ClearParameters();
			}
			// Runs only after a successful execute, which gives the entity its database identity.
			repWorkHistory.SetIdentifier(identifier);
		}
		#endregion

		#region RepWorkHistory Update methods.

		/// <summary>
		/// Updates a &lt;see cref="RepWorkHistory"/&gt; instance.
		/// </summary>
		/// <param name="repWorkHistory">A &lt;see cref="RepWorkHistory"/&gt; instance.</param>
		internal virtual void Update(RepWorkHistory repWorkHistory)
		{
			// Public entry point. It allows one retry after a deadlock.
			this.Update(repWorkHistory, true);
		}
		
		private void Update(RepWorkHistory repWorkHistory, bool reTryOnSqlException)
		{
			ValidateEntity(repWorkHistory, "repWorkHistory");
			ValidateLoadSpan(repWorkHistory.LoadSpan, "repWorkHistory.LoadSpan");

			// When no base property is dirty, the method returns without any SQL or parameters.
			if (!repWorkHistory.LoadSpan.IsBaseDirty)
				return;
			
			// Builds "UPDATE REP_WORK_HISTORY SET [COL] = @Param, ... WHERE ID = @identifier" from
			// the dirty columns only.
			StringBuilder spName = new StringBuilder("UPDATE REP_WORK_HISTORY SET ");

			try
			{
				if (repWorkHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
				{
					if (repWorkHistory.CreatedDate == DateTime.MinValue)
					{
						DataAccessService.AddParameter("@CreatedDate", RepWorkHistoryProviderBase.DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@CreatedDate", RepWorkHistoryProviderBase.DataDefinitionsBase.CreatedDateColumn, repWorkHistory.CreatedDate);
					}
					spName.AppendFormat("[{0}]{1}", "DT_CREATED", " = @CreatedDate,");
				}
				if (repWorkHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Entry", RepWorkHistoryProviderBase.DataDefinitionsBase.EntryColumn, repWorkHistory.Entry);
					spName.AppendFormat("[{0}]{1}", "ENTRY", " = @Entry,");
				}
				if (repWorkHistory.LoadSpan.IncidentNumber.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@IncidentNumber", RepWorkHistoryProviderBase.DataDefinitionsBase.IncidentNumberColumn, repWorkHistory.IncidentNumber);
					spName.AppendFormat("[{0}]{1}", "INCIDENT_NUMBER", " = @IncidentNumber,");
				}
				if (repWorkHistory.LoadSpan.IsEditable.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@IsEditable", RepWorkHistoryProviderBase.DataDefinitionsBase.IsEditableColumn, repWorkHistory.IsEditable);
					spName.AppendFormat("[{0}]{1}", "IS_EDITABLE", " = @IsEditable,");
				}
				if (repWorkHistory.LoadSpan.TimeWorked.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@TimeWorked", RepWorkHistoryProviderBase.DataDefinitionsBase.TimeWorkedColumn, repWorkHistory.TimeWorked);
					spName.AppendFormat("[{0}]{1}", "TIME_WORKED", " = @TimeWorked,");
				}
				if (repWorkHistory.LoadSpan.Owner.State == LoadSpanState.Dirty)
				{	
					// An owner that is not yet saved has no ID, so the foreign key is set to NULL.
					if (repWorkHistory.Owner.IsNew)
					{
						DataAccessService.AddParameter("@OwnerIdentifier", RepWorkHistoryProviderBase.DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@OwnerIdentifier", RepWorkHistoryProviderBase.DataDefinitionsBase.OwnerIdentifierColumn, repWorkHistory.Owner.Identifier);
					}
					spName.AppendFormat("[{0}]{1}", "ID_OWNER", " = @OwnerIdentifier,");
				}
				if (repWorkHistory.LoadSpan.OwnerGroupIdentifier.State == LoadSpanState.Dirty)
				{	
					if (repWorkHistory.OwnerGroupIdentifier.IsNew)
					{
						DataAccessService.AddParameter("@OwnerGroupIdentifierIdentifier", RepWorkHistoryProviderBase.DataDefinitionsBase.OwnerGroupIdentifierIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@OwnerGroupIdentifierIdentifier", RepWorkHistoryProviderBase.DataDefinitionsBase.OwnerGroupIdentifierIdentifierColumn, repWorkHistory.OwnerGroupIdentifier.Identifier);
					}
					spName.AppendFormat("[{0}]{1}", "ID_OWNER_GROUP", " = @OwnerGroupIdentifierIdentifier,");
				}
				
				// Drops the trailing comma left by the last SET assignment.
				spName.Remove(spName.Length - 1, 1);

				spName.Append(" WHERE ID = @identifier");

				// The WHERE parameter is the entity's own identifier, so only its row is changed.
				DataAccessService.AddParameter("@identifier", RepWorkHistoryProviderBase.DataDefinitionsBase.IdentifierColumn, repWorkHistory.Identifier);
				DataAccessService.Execute(CommandType.Text, spName.ToString());
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					DataAccessService.ClearParameters();
					// The retry clears parameters and runs again without retry. After it, the
					// finally block clears the parameters once more.
					Update(repWorkHistory, false);
				}
				else throw;
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
		#endregion

		#region RepWorkHistory Load methods.

		/// <summary>
		/// Loads a &lt;see cref="RepWorkHistory"/&gt; with the previously supplied Identifier.
		/// </summary>
		/// <param name="repWorkHistory">A &lt;see cref="RepWorkHistory"/&gt; instance.</param>
		/// <returns>The loaded &lt;see cref="RepWorkHistory"/&gt; instance.</returns>
		/// <exception cref="EntryNotFoundException">In the event that the &lt;i&gt;identifier&lt;/i&gt; supplied for the &lt;i&gt;repWorkHistory&lt;/i&gt; refers to an entity that no longer exists.</exception>
		/// <remarks>Note that the &lt;see cref="RepWorkHistory.LoadSpan"/&gt; will define the relationships to be reloaded.</remarks>
		protected RepWorkHistory Load(RepWorkHistoryBase repWorkHistory)
		{
			ValidateEntity(repWorkHistory, "repWorkHistory");

			// The condition refers to @identifier, which is added below before the reader runs the
			// statement.
			string whereCondition = string.Format("{0}.{1} = @identifier", "REP_WORK_HISTORY", "ID");
			EntityQuery entityQuery = new EntityQuery();
			entityQuery.CustomWhereCondition = whereCondition;
			
			try
			{
				// The parameter must be present when GetReader executes inside the nested Load. It
				// is cleared in the finally block after the reader has been consumed.
				DataAccessService.AddParameter("@identifier", RepWorkHistoryProviderBase.DataDefinitionsBase.IdentifierColumn, repWorkHistory.Identifier);
				return Load(repWorkHistory, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		protected RepWorkHistory Load(RepWorkHistoryBase repWorkHistory, EntityQuery entityQuery)
		{
			return Load(repWorkHistory, entityQuery, true);
		}

		/// <summary>
		/// Reads only the first row the query returns into the supplied entity. If there is no row,
		/// it throws EntryNotFoundException with the identifier attached.
		/// </summary>
		private RepWorkHistory Load(RepWorkHistoryBase repWorkHistory, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(repWorkHistory, "repWorkHistory");
			
			IDataReader reader = null;
			try 
			{
				reader = GetReader(repWorkHistory.LoadSpan, entityQuery);
				// A null reader or an empty result both lead to the not-found exception.
				if (reader != null && reader.Read())
				{
					return LoadFromReader((RepWorkHistory)repWorkHistory, reader);
				}
				// Thrown inside the try block, but it is not a SqlException, so it passes through
				// without triggering a retry.
				EntryNotFoundException entryNotFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
				entryNotFoundException.AdditionalInformation.Add("Identifier", repWorkHistory.Identifier.ToString());
				throw entryNotFoundException;
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					// The reader is closed before re-executing so the retry does not leave the
					// first reader open.
					if (reader != null)
						reader.Close();
					return Load(repWorkHistory, entityQuery, false);
				}
				else throw;
			}
			finally
			{
				if (reader != null) reader.Close();
			}
		}

		protected RepWorkHistory Load(RepWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		private RepWorkHistory Load(RepWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			try
			{
				reader = GetReader(loadSpan, entityQuery);
				if (reader != null && reader.Read())
				{
					// Unlike the overload above, a new entity is built from the row's ID column,
					// with 0 used when the value is missing.
					RepWorkHistory repWorkHistory = new RepWorkHistory(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
					return LoadFromReader(repWorkHistory, reader);
				}
				// No matching row gives null here rather than an exception.
				return null;
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					if (reader != null)
						reader.Close();
					return Load(loadSpan, entityQuery, false);
				}
				else throw;
			}
			finally
			{
				if (reader != null) reader.Close();
			}
		}
		#endregion

		#region RepWorkHistory LoadCollection methods.

		protected virtual RepWorkHistoryCollection LoadCollection(RepWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// A null query falls back to a 30-second command timeout. Otherwise the query's own
			// SqlTimeout is used.
			if (entityQuery != null)
				return this.LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			return this.LoadCollection(loadSpan, entityQuery, 30);
		}

		protected virtual RepWorkHistoryCollection LoadCollection(RepWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		private RepWorkHistoryCollection LoadCollection(RepWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			IDataReader reader = null;
			// Created before the query runs, so an empty result returns an empty collection rather
			// than null.
			RepWorkHistoryCollection repWorkHistoryCollection = new RepWorkHistoryCollection();

			try 
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);
			
				if (reader != null && reader.Read())
				{
					// IsLoading is set for the whole fill and cleared after the last row.
					repWorkHistoryCollection.IsLoading = true;
					RepWorkHistory repWorkHistory = null;
					do
					{
						repWorkHistory = new RepWorkHistory(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
						repWorkHistoryCollection.Add(LoadFromReader(repWorkHistory, reader));
					}
					while (reader.Read());
					repWorkHistoryCollection.IsLoading = false;
				}
				
				return repWorkHistoryCollection;
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					if (reader != null)
						reader.Close();
					return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				else throw;
			}
			finally
			{
				if (reader != null) reader.Close();
			}
		}
		#endregion
		
		#region GetCollectionCount methods

		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			if (entityQuery != null)
				return this.GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			return this.GetCollectionCount(entityQuery, 30);
		}
		
		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return this.GetCollectionCount(entityQuery, commandTimeout, true);
		}
		
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder spName = new StringBuilder();
			// Counts IDs using the same joins and where clause as GetSelectStatement, but with no
			// sort or paging. The result is the total number of matching rows.
			spName.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", "REP_WORK_HISTORY", "ID");

			if (entityQuery != null)
			{
				// The join statement must come before the where clause, because the where clause
				// may refer to the aliases these joins declare.
				spName.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(RepWorkHistoryProviderBase.DataDefinitionsBase.AddJoinsForPropertyName)));
				spName.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(RepWorkHistoryProviderBase.DataDefinitionsBase.ResolvePropertyName)));
			}

			try
			{
				// COUNT returns an int in SQL Server, so the scalar result can be cast directly.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, spName.ToString(), commandTimeout);
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					// Unlike the other retries, this one adds no parameters, so nothing is cleared
					// before running again.
					return this.GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else throw;
			}
		}
		#endregion
	
		#region RepWorkHistory GetReader methods.
			
		protected IDataReader GetReader(RepWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Uses a fixed 30-second timeout. The single-entity Load methods call this overload,
			// so any SqlTimeout on their query is not used.
			return GetReader(loadSpan, entityQuery, 30);
		}
		
		protected IDataReader GetReader(RepWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			IDataReader reader = null;
			string spName = GetSelectStatement(loadSpan, entityQuery);
			
			// The reader is returned open. Each caller in this class closes it in a finally block.
			DataAccessService.Execute(CommandType.Text, spName, out reader, commandTimeout);
			
			return reader;
		}
		#endregion

		#region RepWorkHistory LoadFromReader methods.

		/// <summary>
		/// Copies the selected columns from the current row into the entity. It uses the same Load
		/// and not-Dirty test as GetColumnsToSelect, so it reads only columns that were selected,
		/// and values changed but not yet saved are kept.
		/// </summary>
		protected RepWorkHistory LoadFromReader(RepWorkHistory repWorkHistory, IDataReader reader)
		{
			ValidateEntity(repWorkHistory, "repWorkHistory");

			// If the load span does not ask for properties, the entity is returned with only its
			// identifier.
			if (repWorkHistory.LoadSpan.LoadProperties)
			{
				// The loading status is set around the assignments below and reset before
				// returning.
				repWorkHistory.SetLoadingStatus(true);
				if (repWorkHistory.LoadSpan.CreatedDate.Load && repWorkHistory.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
				{
					// Missing or NULL values fall back to DateTime.MinValue, empty strings, false
					// or 0. For the date, this is the same value that Insert and Update store as
					// NULL.
					repWorkHistory.CreatedDate = DataAccessHelper.GetValueFromReader(reader, "DT_CREATED", DateTime.MinValue);
				}
				if (repWorkHistory.LoadSpan.Entry.Load && repWorkHistory.LoadSpan.Entry.State != LoadSpanState.Dirty)
				{
					repWorkHistory.Entry = DataAccessHelper.GetValueFromReader(reader, "ENTRY", string.Empty);
				}
				if (repWorkHistory.LoadSpan.IncidentNumber.Load && repWorkHistory.LoadSpan.IncidentNumber.State != LoadSpanState.Dirty)
				{
					repWorkHistory.IncidentNumber = DataAccessHelper.GetValueFromReader(reader, "INCIDENT_NUMBER", string.Empty);
				}
				if (repWorkHistory.LoadSpan.IsEditable.Load && repWorkHistory.LoadSpan.IsEditable.State != LoadSpanState.Dirty)
				{
					repWorkHistory.IsEditable = DataAccessHelper.GetValueFromReader(reader, "IS_EDITABLE", false);
				}
				if (repWorkHistory.LoadSpan.TimeWorked.Load && repWorkHistory.LoadSpan.TimeWorked.State != LoadSpanState.Dirty)
				{
					repWorkHistory.TimeWorked = DataAccessHelper.GetValueFromReader(reader, "TIME_WORKED", 0);
				}
				// Holds each foreign key as it is read. It is reused for the owner and then for
				// the group.
				int identifier = 0;
				if (repWorkHistory.LoadSpan.Owner.Load && repWorkHistory.LoadSpan.Owner.State != LoadSpanState.Dirty)
				{
					identifier = DataAccessHelper.GetValueFromReader(reader, "ID_OWNER", 0);
					// A positive ID means a related row exists. A value of 0, which is also what a
					// NULL column gives here, is treated as no relation.
					if (identifier > 0)
					{
						// The existing owner instance is kept when it already has the same ID, so
						// any of its state that was loaded before is preserved.
						if (identifier != repWorkHistory.Owner.Identifier)
						{
							repWorkHistory.Owner = new SupportRepresentative(identifier);
						}
					}
					else
					{
						// Without a related row, the owner is replaced with a parameterless
						// SupportRepresentative.
						repWorkHistory.Owner = new SupportRepresentative();
					}
				}
				if (repWorkHistory.LoadSpan.OwnerGroupIdentifier.Load && repWorkHistory.LoadSpan.OwnerGroupIdentifier.State != LoadSpanState.Dirty)
				{
					identifier = DataAccessHelper.GetValueFromReader(reader, "ID_OWNER_GROUP", 0);
					if (identifier > 0)
					{
						if (identifier != repWorkHistory.OwnerGroupIdentifier.Identifier)
						{
							repWorkHistory.OwnerGroupIdentifier = new Group(identifier);
						}
					}
					else
					{
						repWorkHistory.OwnerGroupIdentifier = new Group();
					}
				}
				
				repWorkHistory.SetLoadingStatus(false);
			}
			return repWorkHistory;
		}
		
		#endregion
		
		#region GetSelectStatement methods
	
		/// <summary>
		/// Builds the SELECT for one page or for all rows, adding joins, where and sort through the
		/// DataDefinitionsBase delegates. A null entityQuery gives a plain select of the columns
		/// the load span allows.
		/// </summary>
		protected string GetSelectStatement(RepWorkHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder spName = new StringBuilder("SELECT ");
			
			string columnsToSelect = GetColumnsToSelect(loadSpan);
			spName.Append(columnsToSelect);
			
			// With paging, the sort goes into ROW_NUMBER() OVER(ORDER BY ...), and the table ID is
			// used when no sort expression is given, so row numbers always follow a defined order.
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				spName.Append(", ROW_NUMBER() OVER(ORDER BY ");
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
					spName.Append(string.Format("{0}.{1}", "REP_WORK_HISTORY", "ID"));
				else
					spName.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(RepWorkHistoryProviderBase.DataDefinitionsBase.ResolvePropertyName)));
				spName.Append(") as RowNum");
			}
			
			spName.AppendFormat(" FROM {0} ", "REP_WORK_HISTORY");
			if (entityQuery != null)
			{
				spName.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(RepWorkHistoryProviderBase.DataDefinitionsBase.AddJoinsForPropertyName)));
				spName.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(RepWorkHistoryProviderBase.DataDefinitionsBase.ResolvePropertyName)));
			}
			// The ORDER BY is added only without paging, because with paging the order is set by
			// RowNum.
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
				spName.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(RepWorkHistoryProviderBase.DataDefinitionsBase.ResolvePropertyName)));
				
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// Wraps the inner query as a derived table. The outer column list reuses the
				// qualified names "REP_WORK_HISTORY.COL", which is why the derived table is
				// aliased REP_WORK_HISTORY.
				spName.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
				// StartRowIndex is zero-based and RowNum starts at 1. With StartRowIndex 20 and
				// MaximumRows 10, the filter is "RowNum BETWEEN 21 AND 30".
				spName.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", "REP_WORK_HISTORY", (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return spName.ToString();
		}
		
		/// <summary>
		/// Lists the columns to select for the given load span.
		/// </summary>
		protected string GetColumnsToSelect(RepWorkHistoryLoadSpan loadSpan)
		{
			StringBuilder idsToSelect = new StringBuilder();
			// The ID column is always selected first, because the Load and LoadCollection
			// overloads read it to build each entity.
			idsToSelect.AppendFormat("{0}.{1}", "REP_WORK_HISTORY", "ID");
			if (loadSpan.CreatedDate.Load && loadSpan.CreatedDate.State != LoadSpanState.Dirty)
			{
				idsToSelect.AppendFormat(", {0}.[{1}]", "REP_WORK_HISTORY", "DT_CREATED");
			}
			if (loadSpan.Entry.Load && loadSpan.Entry.State != LoadSpanState.Dirty)
			{
				idsToSelect.AppendFormat(", {0}.[{1}]", "REP_WORK_HISTORY", "ENTRY");
			}
			if (loadSpan.IncidentNumber.Load && loadSpan.IncidentNumber.State != LoadSpanState.Dirty)
			{
				idsToSelect.AppendFormat(", {0}.[{1}]", "REP_WORK_HISTORY", "INCIDENT_NUMBER");
			}
			if (loadSpan.IsEditable.Load && loadSpan.IsEditable.State != LoadSpanState.Dirty)
			{
				idsToSelect.AppendFormat(", {0}.[{1}]", "REP_WORK_HISTORY", "IS_EDITABLE");
			}
			if (loadSpan.TimeWorked.Load && loadSpan.TimeWorked.State != LoadSpanState.Dirty)
			{
				idsToSelect.AppendFormat(", {0}.[{1}]", "REP_WORK_HISTORY", "TIME_WORKED");
			}
			if (loadSpan.Owner.Load && loadSpan.Owner.State != LoadSpanState.Dirty)
			{
				idsToSelect.AppendFormat(", {0}.[{1}]", "REP_WORK_HISTORY", "ID_OWNER");
			}
			if (loadSpan.OwnerGroupIdentifier.Load && loadSpan.OwnerGroupIdentifier.State != LoadSpanState.Dirty)
			{
				idsToSelect.AppendFormat(", {0}.[{1}]", "REP_WORK_HISTORY", "ID_OWNER_GROUP");
			}

			return idsToSelect.ToString();
		}
		#endregion
	}
}
