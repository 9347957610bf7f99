/*
 * Builds and runs the SQL for the SOFTWARE_LICENSE_AUDIT_HISTORY table. It reads single rows or
 * collections, counts matches, and inserts and updates audit-history entities, assembling each
 * statement as text and binding values as parameters on the shared DataAccessService. The nested
 * definitions class maps property names and dotted paths such as Owner.X to column names and join
 * clauses, and EntityQuery uses them to build WHERE, ORDER BY and JOIN text. A load span decides
 * the column set: GetColumnsToSelect and LoadFromReader select and read the same columns, while
 * Insert and Update write only properties marked dirty. Parameters stay on the data service
 * between AddParameter and Execute, so Insert, Update and the identifier-based Load clear them in
 * finally blocks.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Text;

using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// Every database operation here builds a text command and binds its values through
	/// DataAccessService parameters. On SqlException number 1205, SQL Server's deadlock-victim
	/// error, it logs a warning and calls itself once more with retry turned off, so there are at
	/// most two attempts.
	/// </summary>
	internal abstract class SoftwareLicenseAuditHistoryProviderBase : ProviderBase
	{
	
		/// <summary>
		/// Holds the table and column names and the typed column descriptors used when binding
		/// parameters. It also holds the two callbacks EntityQuery takes to turn property names in
		/// where, sort and join text into SQL against a table alias.
		/// </summary>
		internal class DataDefinitionsBase
		{
			public const string Table	 										= "SOFTWARE_LICENSE_AUDIT_HISTORY";
			
			public const string Identifier 										= "ID";
			public const string CreatedDate 									= "DT_CREATED";
			public const string Entry 											= "ENTRY";
			public const string OwnerIdentifier 								= "ID_OWNER";
			public const string SoftwareLicenseIdentifier 						= "ID_SOFTWARE_LICENSE";

			public static readonly ColumnInfo IdentifierColumn					= new ColumnInfo(Identifier, ParameterType.Int32);
			public static readonly ColumnInfo CreatedDateColumn					= new ColumnInfo(CreatedDate, ParameterType.DateTime, 8);
			public static readonly ColumnInfo EntryColumn						= new ColumnInfo(Entry, ParameterType.String);
			public static readonly ColumnInfo OwnerIdentifierColumn				= new ColumnInfo(OwnerIdentifier, ParameterType.Int32);
			public static readonly ColumnInfo SoftwareLicenseIdentifierColumn	= new ColumnInfo(SoftwareLicenseIdentifier, ParameterType.Int32);

			/// <summary>
			/// Turns a property reference into SQL text. With no alias it uses the table name, so
			/// "CreatedDate DESC" becomes "SOFTWARE_LICENSE_AUDIT_HISTORY.DT_CREATED DESC". Owner.
			/// and SoftwareLicense. prefixes are stripped, and the rest is handed to the related
			/// provider with the alias its join uses. Anything unmatched throws
			/// NotSupportedException.
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}
				
			    string tableAliasPlusDot = tableAlias + ".";
				
				if (valueContainingPropertyName.StartsWith("Owner."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", string.Empty);
					
					// This alias must equal the one AddJoinsForPropertyName gives the join,
					// REPS__ID_OWNER; otherwise the resolved column names a table that is not in
					// the FROM clause.
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "REPS", OwnerIdentifier));
				}

				if (valueContainingPropertyName.StartsWith("SoftwareLicense."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("SoftwareLicense.", string.Empty);
					
					return SoftwareLicenseProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "SOFTWARE_LICENSES", SoftwareLicenseIdentifier));
				}
			    
				// Matches the exact name or the name followed by a space, so a trailing sort
				// direction is kept and passes through the Replace unchanged.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", tableAliasPlusDot + Identifier);
				}
				
				if (valueContainingPropertyName.Equals("CreatedDate") || valueContainingPropertyName.StartsWith("CreatedDate "))
				{
					return valueContainingPropertyName.Replace("CreatedDate", tableAliasPlusDot + CreatedDate);
				}
				
				if (valueContainingPropertyName.Equals("Entry") || valueContainingPropertyName.StartsWith("Entry "))
				{
					return valueContainingPropertyName.Replace("Entry", tableAliasPlusDot + Entry);
				}
				
				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}
			
			/// <summary>
			/// Appends the JOIN clause a dotted property path needs. For "Owner.X" with no alias
			/// and innerJoin false it adds " LEFT OUTER JOIN REPS AS REPS__ID_OWNER ON
			/// SOFTWARE_LICENSE_AUDIT_HISTORY.ID_OWNER = REPS__ID_OWNER.ID". Plain column names add
			/// nothing.
			/// </summary>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}

				if (valueContainingPropertyName.StartsWith("Owner."))
				{
					string joinTableAlias = string.Format("{0}__{1}", "REPS", OwnerIdentifier);
					
					// Skips the join when any existing entry already contains the alias, so
					// several properties on the same related table share one join.
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "REPS", joinTableAlias, tableAlias, OwnerIdentifier, Identifier));
					}
					
					valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", string.Empty);

					// Passing the join alias lets the representative provider chain further joins
					// from REPS__ID_OWNER for deeper paths.
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if (valueContainingPropertyName.StartsWith("SoftwareLicense."))
				{
					string joinTableAlias = string.Format("{0}__{1}", "SOFTWARE_LICENSES", SoftwareLicenseIdentifier);
					
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "SOFTWARE_LICENSES", joinTableAlias, tableAlias, SoftwareLicenseIdentifier, Identifier));
					}
				}
			}
			
		}
		
		
		#region Get...

		/// <summary>
		/// Gets a populated SoftwareLicenseAuditHistory entity based on the supplied parameters.
		/// </summary>
		internal virtual SoftwareLicenseAuditHistory Get(int identifier, SoftwareLicenseAuditHistoryLoadSpan loadSpan)
		{
			// Builds a shell entity that carries only the identifier and load span, then lets Load
			// fill it. A missing row surfaces as EntryNotFoundException from Load.
			ValidateIdentifier(identifier);
    	    ValidateLoadSpan(loadSpan, "loadSpan");

			SoftwareLicenseAuditHistory softwareLicenseAuditHistory = new SoftwareLicenseAuditHistory(identifier, loadSpan);

			return Load(softwareLicenseAuditHistory);
		}

		#endregion

		#region Fill...

		/// <summary>
		/// Populates the properties of softwareLicenseAuditHistory.
		/// </summary>
		/// <param name="softwareLicenseAuditHistory">The entity to load.</param> 
		internal virtual void Fill(SoftwareLicenseAuditHistoryBase softwareLicenseAuditHistory)
		{
			// Refreshes an existing entity in place by its identifier. The private Load casts it
			// to SoftwareLicenseAuditHistory, so the argument must be of that type.
			Load(softwareLicenseAuditHistory);
		}

		#endregion

		#region Insert...

		/// <summary>
		/// Puts the data in the supplied SoftwareLicenseAuditHistory entity into a new record in the SoftwareLicenseAuditHistory table of the database.
		/// </summary>
		/// <param name="softwareLicenseAuditHistory">The entity to insert.</param>
		internal virtual void Insert(SoftwareLicenseAuditHistory softwareLicenseAuditHistory)
		{
			// Starts with retry enabled; the private overload passes false on its second attempt.
			Insert(softwareLicenseAuditHistory, true);
		}

		private void Insert(SoftwareLicenseAuditHistory softwareLicenseAuditHistory, bool reTryOnSqlException)
		{
			ValidateEntity(softwareLicenseAuditHistory, "softwareLicenseAuditHistory", false);
			ValidateLoadSpan(softwareLicenseAuditHistory.LoadSpan, "softwareLicenseAuditHistory.LoadSpan");
			
			// Stays 0 unless the output parameter is read after a successful execute.
			int identifier = 0;
			
			try
			{
				StringBuilder updateStatement = new StringBuilder("INSERT INTO SOFTWARE_LICENSE_AUDIT_HISTORY");

				// Only properties whose load-span state is Dirty get a column and a parameter.
				// With only Entry dirty the text becomes "INSERT INTO
				// SOFTWARE_LICENSE_AUDIT_HISTORY ([ENTRY]) VALUES (@Entry) SET @identifier =
				// SCOPE_IDENTITY()". When the span is not dirty, the statement uses DEFAULT VALUES
				// instead.
				if (softwareLicenseAuditHistory.LoadSpan.IsDirty)
				{
					updateStatement.Append(" (");
					StringBuilder values = new StringBuilder(" VALUES (");

					if (softwareLicenseAuditHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
					{
						// DateTime.MinValue is the entity's no-value marker, and LoadFromReader
						// produces it for NULL, so it is written back as NULL.
						if (softwareLicenseAuditHistory.CreatedDate == DateTime.MinValue)
						{
							DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
						}
						else 
						{
							DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, softwareLicenseAuditHistory.CreatedDate);
						}
						
			            // Each column name and its parameter are appended with a trailing comma,
			            // in the same order in both lists, so the positions line up.
			            updateStatement.AppendFormat("[{0}],", DataDefinitionsBase.CreatedDate);
						values.Append("@CreatedDate,");
					}

					if (softwareLicenseAuditHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
					{
						if (softwareLicenseAuditHistory.Entry == null)
						{
							DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, DBNull.Value);
						}
						else 
						{
							DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, softwareLicenseAuditHistory.Entry);
						}
						
			            updateStatement.AppendFormat("[{0}],", DataDefinitionsBase.Entry);
						values.Append("@Entry,");
					}

					if (softwareLicenseAuditHistory.LoadSpan.Owner.State == LoadSpanState.Dirty)
					{
						// A missing or unsaved representative has no database identifier to
						// reference, so the foreign key is written as NULL.
						if (softwareLicenseAuditHistory.Owner == null || softwareLicenseAuditHistory.Owner.IsNew)
						{
							DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, softwareLicenseAuditHistory.Owner.Identifier);
						}
						
			            updateStatement.AppendFormat("[{0}],", DataDefinitionsBase.OwnerIdentifier);
						values.Append("@OwnerIdentifier,");
					}

					if (softwareLicenseAuditHistory.LoadSpan.SoftwareLicense.State == LoadSpanState.Dirty)
					{
						if (softwareLicenseAuditHistory.SoftwareLicense == null || softwareLicenseAuditHistory.SoftwareLicense.IsNew)
						{
							DataAccessService.AddParameter("@SoftwareLicenseIdentifier", DataDefinitionsBase.SoftwareLicenseIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@SoftwareLicenseIdentifier", DataDefinitionsBase.SoftwareLicenseIdentifierColumn, softwareLicenseAuditHistory.SoftwareLicense.Identifier);
						}
						
			            updateStatement.AppendFormat("[{0}],", DataDefinitionsBase.SoftwareLicenseIdentifier);
						values.Append("@SoftwareLicenseIdentifier,");
					}
					
					// Drops the comma after the last column and the last value, then closes both
					// lists to form valid column and VALUES lists.
					updateStatement.Remove(updateStatement.Length - 1, 1);
					values.Remove(values.Length - 1, 1);
					values.Append(")");

					updateStatement.Append(")");
					updateStatement.Append(values.ToString());
				}
				else 
				{
					updateStatement.Append(" DEFAULT VALUES");
				}

				// This output parameter receives the new row's identity. SCOPE_IDENTITY returns
				// the identity generated in this command's scope, so identities created by
				// triggers in other scopes are not picked up.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				
				updateStatement.Append(" SET @identifier = SCOPE_IDENTITY()");
				
				DataAccessService.Execute(CommandType.Text, updateStatement.ToString());
				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch(SqlException sqlException)
			{
				// Parameters are cleared before the second attempt because that attempt adds every
				// one of them again.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
				
					DataAccessService.ClearParameters();
				
					Insert(softwareLicenseAuditHistory, false);
					// The inner call has already set the identifier, so returning here keeps the
					// line below from overwriting it with 0; the finally block still runs.
					return;
				}
				else 
				{
					// Other SQL errors, and a second 1205, propagate unchanged after the finally
					// block clears the parameters.
					throw;
				}
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
			
			// Reached only after a successful first attempt; gives the entity its generated key.
			softwareLicenseAuditHistory.SetIdentifier(identifier);

		}
		
		#endregion
			
		#region Update...

		/// <summary>
		/// Updates a record in the SoftwareLicenseAuditHistory table of the database with the data in the supplied SoftwareLicenseAuditHistory entity.
		/// </summary>
		/// <param name="softwareLicenseAuditHistory">The entity to update.</param>
		internal virtual void Update(SoftwareLicenseAuditHistory softwareLicenseAuditHistory)
		{
			Update(softwareLicenseAuditHistory, true);
		}

		private void Update(SoftwareLicenseAuditHistory softwareLicenseAuditHistory, bool reTryOnSqlException)
		{
			ValidateEntity(softwareLicenseAuditHistory, "softwareLicenseAuditHistory");
			ValidateLoadSpan(softwareLicenseAuditHistory.LoadSpan, "softwareLicenseAuditHistory.LoadSpan");
			
			// When no mapped column is dirty, the method returns without any database call, so
			// saving an unchanged entity costs nothing.
			if (!((SoftwareLicenseAuditHistoryLoadSpanBase)softwareLicenseAuditHistory.LoadSpan).IsBaseDirty)
			{
				return;
			}

			// Each dirty column adds "[COLUMN] = @Param,". With CreatedDate and Owner dirty the
			// result is "UPDATE SOFTWARE_LICENSE_AUDIT_HISTORY SET [DT_CREATED] =
			// @CreatedDate,[ID_OWNER] = @OwnerIdentifier WHERE ID = @identifier".
			StringBuilder updateStatement = new StringBuilder("UPDATE SOFTWARE_LICENSE_AUDIT_HISTORY SET ");
			
			try
			{
				if (softwareLicenseAuditHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
				{
					if (softwareLicenseAuditHistory.CreatedDate == DateTime.MinValue)
					{
						DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
					}
					else 
					{
						DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, softwareLicenseAuditHistory.CreatedDate);
					}
					
		            updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.CreatedDate, " = @CreatedDate,");
				}

				if (softwareLicenseAuditHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, softwareLicenseAuditHistory.Entry);
					
		            updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Entry, " = @Entry,");
				}

				if (softwareLicenseAuditHistory.LoadSpan.Owner.State == LoadSpanState.Dirty)
				{
					// An owner that is still new has no stored identifier, so the column is set to
					// NULL.
					if (softwareLicenseAuditHistory.Owner.IsNew)
					{
						DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, softwareLicenseAuditHistory.Owner.Identifier);
					}
					
		            updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.OwnerIdentifier, " = @OwnerIdentifier,");
				}

				if (softwareLicenseAuditHistory.LoadSpan.SoftwareLicense.State == LoadSpanState.Dirty)
				{
					if (softwareLicenseAuditHistory.SoftwareLicense.IsNew)
					{
						DataAccessService.AddParameter("@SoftwareLicenseIdentifier", DataDefinitionsBase.SoftwareLicenseIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@SoftwareLicenseIdentifier", DataDefinitionsBase.SoftwareLicenseIdentifierColumn, softwareLicenseAuditHistory.SoftwareLicense.Identifier);
					}
					
		            updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.SoftwareLicenseIdentifier, " = @SoftwareLicenseIdentifier,");
				}


				// Removes the comma left by the last assignment before the WHERE clause is added.
				updateStatement.Remove(updateStatement.Length - 1, 1);
				updateStatement.Append(" WHERE ID = @identifier");
				
				// The row is chosen by the entity's existing identifier, bound after the SET
				// parameters.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, softwareLicenseAuditHistory.Identifier);
				
				DataAccessService.Execute(CommandType.Text, updateStatement.ToString());
			}
			catch(SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
				
					// Clears the first attempt's parameters so the retry can add them again. There
					// is no return, but nothing follows the try statement, so the method ends
					// after the retry.
					DataAccessService.ClearParameters();
					Update(softwareLicenseAuditHistory, false);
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

		#region Load...

		/// <summary>
		/// Loads the supplied SoftwareLicenseAuditHistory entity.
		/// </summary>
		/// <param name="softwareLicenseAuditHistory">The entity to load.</param>     
		/// <returns>Returns a populated SoftwareLicenseAuditHistory entity.</returns>
		protected SoftwareLicenseAuditHistory Load(SoftwareLicenseAuditHistoryBase softwareLicenseAuditHistory)
		{
			ValidateEntity(softwareLicenseAuditHistory, "softwareLicenseAuditHistory");
			
			EntityQuery entityQuery = new EntityQuery();
			// Names the column in table.column form, the same form GetColumnsToSelect and the
			// paging wrapper use.
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			try
			{
			    // @identifier is bound before the reader opens and removed in finally, after the
			    // inner Load has closed the reader.
			    DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, softwareLicenseAuditHistory.Identifier);
			    
				return Load(softwareLicenseAuditHistory, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Loads the supplied SoftwareLicenseAuditHistory entity using the supplied EntityQuery.
		/// </summary>
		/// <param name="softwareLicenseAuditHistory">The entity to load.</param>
		/// <param name="entityQuery">The query to apply to the load.</param>
		/// <returns>Returns a populated SoftwareLicenseAuditHistory entity.</returns>
		protected SoftwareLicenseAuditHistory Load(SoftwareLicenseAuditHistoryBase softwareLicenseAuditHistory, EntityQuery entityQuery)
		{
			return Load(softwareLicenseAuditHistory, entityQuery, true);
		}

		/// <summary>
		/// Only the first row is used. No row means there is no record for the identifier, reported
		/// as EntryNotFoundException with the identifier attached.
		/// </summary>
		private SoftwareLicenseAuditHistory Load(SoftwareLicenseAuditHistoryBase softwareLicenseAuditHistory, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(softwareLicenseAuditHistory, "softwareLicenseAuditHistory");

			IDataReader reader = null;

			try
			{
				reader = GetReader(softwareLicenseAuditHistory.LoadSpan, entityQuery);
				
				if (reader != null && reader.Read())
				{
					// The cast means the argument must be a SoftwareLicenseAuditHistory, not some
					// other SoftwareLicenseAuditHistoryBase.
					return LoadFromReader((SoftwareLicenseAuditHistory)softwareLicenseAuditHistory, reader);
				}
				else 
				{
	                EntryNotFoundException entryNotFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					entryNotFoundException.AdditionalInformation.Add("Identifier", softwareLicenseAuditHistory.Identifier.ToString());
	                throw entryNotFoundException;
				}
			}
			catch(SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					
					// This catch does not clear parameters, so values the caller bound, such as
					// @identifier, are still present for the second attempt. The first reader is
					// closed before the retry opens a new one.
					if (reader != null)
					{
						reader.Close();
					}
					
					return Load(softwareLicenseAuditHistory, entityQuery, false);
				}
				else 
				{
					throw;
				}
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
			}
		}

		/// <summary>
		/// Loads the supplied SoftwareLicenseAuditHistoryLoadSpan using the supplied EntityQuery.
		/// </summary>
		/// <param name="loadSpan">The load directives.</param>
		/// <param name="entityQuery">The query to apply to the load.</param>
		/// <returns>Returns a populated SoftwareLicenseAuditHistory entity.</returns>
		protected SoftwareLicenseAuditHistory Load(SoftwareLicenseAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Unlike the entity overload, this creates the entity from the first row's ID and returns
		/// null when nothing matches, so callers must handle null.
		/// </summary>
		private SoftwareLicenseAuditHistory Load(SoftwareLicenseAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			try
			{
				reader = GetReader(loadSpan, entityQuery);
				
				if (reader != null && reader.Read())
				{
		            // GetColumnsToSelect always puts ID in the select list, so this read finds it;
		            // 0 is the fallback when the value is missing.
		            SoftwareLicenseAuditHistory softwareLicenseAuditHistory = new SoftwareLicenseAuditHistory((int)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);

					return LoadFromReader(softwareLicenseAuditHistory, reader);
				}
				else 
				{
					return null;
				}
			}
			catch(SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					
					if (reader != null)
					{
						reader.Close();
					}
					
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
				{
					reader.Close();
				}
			}
		}

		#endregion
	
		#region LoadCollection...

		/// <summary>
		/// Loads a collection of SoftwareLicenseAuditHistory entities using the supplied EntityQuery.
		/// </summary>
		/// <param name="loadSpan">The load directives.</param>
		/// <param name="entityQuery">The query to apply to the load.</param>
		/// <returns>Returns a collection of populated SoftwareLicenseAuditHistory entities.</returns>
		protected virtual SoftwareLicenseAuditHistoryCollection LoadCollection(SoftwareLicenseAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// A null query falls back to a timeout of 30, the same value the short GetReader
			// overload uses.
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
		/// Loads a collection of SoftwareLicenseAuditHistory entities using the supplied EntityQuery.
		/// </summary>
		/// <param name="loadSpan">The load directives.</param>
		/// <param name="entityQuery">The query to apply to the load.</param>
		/// <param name="commandTimeout">The time to wait on the command execution before throwing an exception.</param>
		/// <returns>Returns a collection of populated SoftwareLicenseAuditHistory entities.</returns>
		protected virtual SoftwareLicenseAuditHistoryCollection LoadCollection(SoftwareLicenseAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Each attempt builds its own collection, so a retry returns only rows from its own read
		/// and not leftovers from the failed attempt.
		/// </summary>
		private SoftwareLicenseAuditHistoryCollection LoadCollection(SoftwareLicenseAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
	        
            IDataReader reader = null;
		    SoftwareLicenseAuditHistoryCollection softwareLicenseAuditHistoryCollection = new SoftwareLicenseAuditHistoryCollection();
            	
            try
            {
	            reader = GetReader(loadSpan, entityQuery, commandTimeout);
	            
	            // No rows gives an empty collection, not null.
	            if (reader != null && reader.Read())
	            {
	            	// IsLoading is raised before the bulk adds and lowered after the last row has
	            	// been added.
	            	softwareLicenseAuditHistoryCollection.IsLoading = true;
	            
	                SoftwareLicenseAuditHistory softwareLicenseAuditHistory = null;

					do
					{
		                // Every row gets its own entity, built from its ID and the same loadSpan
		                // argument, so all rows read the same column set.
		                softwareLicenseAuditHistory = new SoftwareLicenseAuditHistory((int)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan); 
		                softwareLicenseAuditHistoryCollection.Add(LoadFromReader(softwareLicenseAuditHistory, reader));
					}
					while(reader.Read());
					
					softwareLicenseAuditHistoryCollection.IsLoading = false;
				}
				
				return softwareLicenseAuditHistoryCollection;			
			}
			catch(SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					
					if (reader != null)
					{
						reader.Close();
					}
					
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
				{
					reader.Close();
				}
			}
		}

		/// <summary>
		/// Returns the count of SoftwareLicenseAuditHistory entities in the database based on the supplied EntityQuery.
		/// </summary>
		/// <param name="entityQuery">The query to apply to the load.</param>
		/// <returns>Returns an integer representing the count.</returns>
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
		/// Returns the count of SoftwareLicenseAuditHistory entities in the database based on the supplied EntityQuery.
		/// </summary>
		/// <param name="entityQuery">The query to apply to the load.</param>
		/// <param name="commandTimeout">The time to wait on the command execution before throwing an exception.</param>
		/// <returns>Returns an integer representing the count.</returns>
		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Counts ID values using the same joins and where clause a select would use, but without a
		/// column list, sorting or paging. A null query gives "SELECT
		/// COUNT(SOFTWARE_LICENSE_AUDIT_HISTORY.ID) FROM SOFTWARE_LICENSE_AUDIT_HISTORY".
		/// </summary>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder countStatement = new StringBuilder();
			countStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (entityQuery != null)
			{
				// Joins must come before the where clause because the resolved conditions may
				// refer to join aliases such as REPS__ID_OWNER.
				countStatement.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				countStatement.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			try
			{
				// ExecuteScalar's result is unboxed directly to int, which matches the int type
				// SQL Server returns for COUNT.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, countStatement.ToString(), commandTimeout);
			}
			catch(SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					
					// No reader or parameters are held here, so the retry simply runs the same
					// statement again.
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else 
				{
					throw;
				}
			}
		}

		#endregion

		#region GetReader, LoadFromReader, GetSelectStatement and GetColumnsToSelect...
		
		/// <summary>
		/// Returns an IDataReader for the supplied SoftwareLicenseAuditHistoryLoadSpan using the supplied EntityQuery.
		/// </summary>
		/// <param name="loadSpan">The load directives.</param>
		/// <param name="entityQuery">The query to apply to the load.</param>
		/// <returns>Returns an IDataReader for the supplied SoftwareLicenseAuditHistoryLoadSpan using the supplied EntityQuery.</returns>
		protected IDataReader GetReader(SoftwareLicenseAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Always uses 30 and does not read entityQuery.SqlTimeout. The single-entity Load
			// methods go through this overload, while LoadCollection passes its own timeout.
			return GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Returns an IDataReader for the supplied SoftwareLicenseAuditHistoryLoadSpan using the supplied EntityQuery.
		/// </summary>
		/// <param name="loadSpan">The load directives.</param>
		/// <param name="entityQuery">The query to apply to the load.</param>
		/// <param name="commandTimeout">The time to wait on the command execution before throwing an exception.</param>
		/// <returns>Returns an IDataReader for the supplied SoftwareLicenseAuditHistoryLoadSpan using the supplied EntityQuery.</returns>
		protected IDataReader GetReader(SoftwareLicenseAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

		    IDataReader reader = null;
			// The reader is returned open; callers own it and close it in their finally blocks.
			string fullSelectStatement = GetSelectStatement(loadSpan, entityQuery);

		    DataAccessService.Execute(CommandType.Text, fullSelectStatement, out reader, commandTimeout);
			
			return reader;	
		}

		/// <summary>
		/// Loads the supplied SoftwareLicenseAuditHistory entity from the supplied IDataReader.
		/// </summary>
		/// <param name="softwareLicenseAuditHistory">The entity to load.</param>
		/// <param name="reader">The IDataReader to use when loading the entity.</param>
		/// <returns>Returns a populated SoftwareLicenseAuditHistory entity.</returns>
		protected SoftwareLicenseAuditHistory LoadFromReader(SoftwareLicenseAuditHistory softwareLicenseAuditHistory, IDataReader reader)
		{
			ValidateEntity(softwareLicenseAuditHistory, "softwareLicenseAuditHistory");

			// With LoadProperties false, only the identifier given at construction is set, and the
			// entity is returned as it came.
			if (softwareLicenseAuditHistory.LoadSpan.LoadProperties)
			{
				softwareLicenseAuditHistory.SetLoadingStatus(true);
				
				// Each property is read only when the span asks for it and it is not Dirty, the
				// same test GetColumnsToSelect applies. So every column read here was selected,
				// and unsaved in-memory edits are not overwritten; keep both methods' conditions
				// in step.
				if (softwareLicenseAuditHistory.LoadSpan.CreatedDate.Load && softwareLicenseAuditHistory.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
				{
					// NULL or missing values come back as the fallback passed in:
					// DateTime.MinValue here, an empty string for Entry, and 0 for the foreign
					// keys.
					softwareLicenseAuditHistory.CreatedDate = (DateTime)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CreatedDate, DateTime.MinValue);
				}

				if (softwareLicenseAuditHistory.LoadSpan.Entry.Load && softwareLicenseAuditHistory.LoadSpan.Entry.State != LoadSpanState.Dirty)
				{
					softwareLicenseAuditHistory.Entry = (string)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Entry, string.Empty);
				}

				// Shared by both foreign-key reads; each one assigns it before use.
				int identifier = 0;

				if (softwareLicenseAuditHistory.LoadSpan.Owner.Load && softwareLicenseAuditHistory.LoadSpan.Owner.State != LoadSpanState.Dirty)
				{
					identifier = (int)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.OwnerIdentifier, 0);
					
					// For a stored key of 7, an owner already holding 7 is kept as is, and any
					// other owner is replaced by new SupportRepresentative(7). A key of 0 or NULL
					// gives an empty SupportRepresentative.
					if (identifier > 0)
					{
						if (identifier != softwareLicenseAuditHistory.Owner.Identifier)
						{
							softwareLicenseAuditHistory.Owner = new SupportRepresentative(identifier);
						}
					}
					else 
					{
						softwareLicenseAuditHistory.Owner = new SupportRepresentative();
					}
				}

				if (softwareLicenseAuditHistory.LoadSpan.SoftwareLicense.Load && softwareLicenseAuditHistory.LoadSpan.SoftwareLicense.State != LoadSpanState.Dirty)
				{
					// Same rule as the owner: a positive key keeps a matching license or creates a
					// new one with that identifier, and 0 gives an empty SoftwareLicense.
					identifier = (int)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.SoftwareLicenseIdentifier, 0);
					
					if (identifier > 0)
					{
						if (identifier != softwareLicenseAuditHistory.SoftwareLicense.Identifier)
						{
							softwareLicenseAuditHistory.SoftwareLicense = new SoftwareLicense(identifier);
						}
					}
					else 
					{
						softwareLicenseAuditHistory.SoftwareLicense = new SoftwareLicense();
					}
				}
				
				softwareLicenseAuditHistory.SetLoadingStatus(false);			
			}
			return softwareLicenseAuditHistory;
		}

		/// <summary>
		/// Build and return the SQL SELECT statment.
		/// </summary>
		/// <param name="loadSpan">The load directives.</param>
		/// <param name="entityQuery">The query to apply to the load.</param>
		/// <returns>Returns a string containing the full select statment.</returns>
		protected string GetSelectStatement(SoftwareLicenseAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Builds the SELECT from GetColumnsToSelect and the query's joins and where clause. It
			// then adds either a plain ORDER BY or, when paging, a ROW_NUMBER wrapper.
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			StringBuilder selectStatement = new StringBuilder("SELECT ");

			string columnsToSelect = GetColumnsToSelect(loadSpan);
			selectStatement.Append(columnsToSelect);
			
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// Paging numbers rows by the resolved sort expression, or by table ID when the
				// query has no sort expression.
				selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");
				
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
			        selectStatement.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else 
				{
					selectStatement.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
				}
				
				selectStatement.Append(") as RowNum");
			}

			selectStatement.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			if (entityQuery != null)
			{
				selectStatement.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				selectStatement.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			// Without paging, the sort goes in a plain ORDER BY. With paging it already sits
			// inside ROW_NUMBER, and the outer query orders by RowNum instead.
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				string sortExpression = entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName));
				selectStatement.AppendFormat(" ORDER BY {0}", sortExpression);
			}

		    if (entityQuery != null && entityQuery.EnablePaging)
		    {
		    	// Wraps the whole statement as a derived table aliased with the table's own name,
		    	// so the outer SELECT can reuse the same table-qualified column list. With
		    	// StartRowIndex 20 and MaximumRows 10 the filter is RowNum BETWEEN 21 AND 30,
		    	// turning the zero-based start into a one-based row number.
		    	selectStatement.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
	            selectStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
		    }
			
			return selectStatement.ToString();
		}						

		/// <summary>
		/// Returns a comma delimited string of fields to select, based on the supplied loadSpan.
		/// </summary>
		/// <returns>Returns a comma delimited string of fields to select.</returns>
		protected string GetColumnsToSelect(SoftwareLicenseAuditHistoryLoadSpan loadSpan)
		{
			StringBuilder columnsToSelect = new StringBuilder();

			// ID always comes first and unconditionally, because the collection and load-span
			// paths build each entity from it.
			columnsToSelect.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			
			// Dirty properties are left out because LoadFromReader will not read them; the
			// bracketed names match the form Insert and Update write.
			if (loadSpan.CreatedDate.Load && loadSpan.CreatedDate.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CreatedDate);
			}
			
			if (loadSpan.Entry.Load && loadSpan.Entry.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Entry);
			}
			
			if (loadSpan.Owner.Load && loadSpan.Owner.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.OwnerIdentifier);
			}
			
			if (loadSpan.SoftwareLicense.Load && loadSpan.SoftwareLicense.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SoftwareLicenseIdentifier);
			}

			return columnsToSelect.ToString();
		}

		#endregion
	}
}
