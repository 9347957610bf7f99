/*
 * Maps ChangeWorkflowGroup entities to the CHANGE_WORKFLOW_GROUP_RELATIONSHIP table through
 * hand-built SQL text run by the inherited DataAccessService. The load span drives the SQL in both
 * directions. Its Load flags choose the columns that are selected and read back, and its Dirty
 * states choose the columns that are written. Insert, Update, the Load overloads, LoadCollection
 * and GetCollectionCount each retry once on SQL error 1205 by calling themselves with the retry
 * flag set to false. Parameters are added to the shared service before execution and cleared in
 * finally blocks, so each command starts with an empty parameter set.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Collections.Generic;
using System.Text;

using Fenvolia;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;
using Fenvolia.Data.Access;

using Fenvolia.cSupport;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Generated;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// This class is the base class for the <see cref="ChangeWorkflowGroupProvider"/> and
	/// provides implementations of the data persistence methods for the <see cref="ChangeWorkflowGroup"/> class.
	/// </summary>
	[ToolboxItem(false)]
	internal abstract class ChangeWorkflowGroupProviderBase : ProviderBase
	{
		
		#region Get

		#region DataDefinitionsBase

		/// <summary>
		/// Holds the table and column names and maps entity property names in queries to SQL column
		/// references and joins. EntityQuery uses these as callbacks when it builds where, sort and
		/// join clauses.
		/// </summary>
		internal class DataDefinitionsBase
		{
			public const string Table = "CHANGE_WORKFLOW_GROUP_RELATIONSHIP";
			
			public const string Identifier = "ID";
			public const string WorkflowGroupGuid = "WORKFLOW_GROUP_GUID";
			public const string ChangeIdentifier = "ID_CHANGE";

			#region Identifier

			/// <summary>
			/// Column metadata is used when adding typed parameters, and the GUID column declares a
			/// size of 16.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int);

			#endregion

			#region WorkflowGroupGuid

			public static readonly ColumnInfo WorkflowGroupGuidColumn = new ColumnInfo("WORKFLOW_GROUP_GUID", ParameterType.UniqueIdentifier, 16);

			#endregion

			#region ChangeIdentifier

			public static readonly ColumnInfo ChangeIdentifierColumn = new ColumnInfo("ID_CHANGE", ParameterType.Int);

			#endregion
			
			#region PropertyNameResolving

			/// <summary>
			/// Rewrites a property name to a qualified column, keeping any trailing text such as a
			/// sort direction. For example, "Identifier DESC" with no alias becomes
			/// "CHANGE_WORKFLOW_GROUP_RELATIONSHIP.ID DESC". Any unrecognized name throws
			/// NotSupportedException.
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				if(String.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}
				
				string tablePrefix = tableAlias + ".";
			    
			    // A "Change." path is stripped and resolved by the Change definitions against the
			    // alias CHANGES__ID_CHANGE. That alias matches the one AddJoinsForPropertyName
			    // gives the joined table.
			    if(valueContainingPropertyName.StartsWith("Change."))
			    {
			        valueContainingPropertyName = valueContainingPropertyName.Replace("Change.", String.Empty);
			        return ChangeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", "CHANGES", ChangeIdentifier));
			    }
			    
			    else if(valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", tablePrefix + Identifier);
				}
			    else if(valueContainingPropertyName.Equals("WorkflowGroupGuid") || valueContainingPropertyName.StartsWith("WorkflowGroupGuid "))
				{
					return valueContainingPropertyName.Replace("WorkflowGroupGuid", tablePrefix + WorkflowGroupGuid);
				}
			    

				throw new NotSupportedException(String.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}

			#endregion

			#region JoinResolving

			/// <summary>
			/// Adds the join needed for a "Change." property to the shared join list. For the
			/// default alias it adds " INNER JOIN CHANGES AS CHANGES__ID_CHANGE ON
			/// CHANGE_WORKFLOW_GROUP_RELATIONSHIP.ID_CHANGE = CHANGES__ID_CHANGE.ID", or LEFT OUTER
			/// when innerJoin is false. Other property names need no join and add nothing.
			/// </summary>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
			    string joinTableAlias = null;
			    
			    if(String.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}
			    
			    if(valueContainingPropertyName.StartsWith("Change."))
			    {
			        joinTableAlias = String.Format("{0}__{1}", "CHANGES", ChangeIdentifier);
			        
			        // A join is skipped if any existing entry already contains the alias, so
			        // several Change properties in one query share a single join.
			        if(joins.TrueForAll(value => !value.Contains(joinTableAlias)))
			        {
					    joins.Add(
					        String.Format(
								" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
								
								innerJoin ? "INNER" : "LEFT OUTER",
								"CHANGES",
								joinTableAlias,
								tableAlias,
			                    ChangeIdentifier, Identifier
							)
						);
					}
			        
			        valueContainingPropertyName = valueContainingPropertyName.Replace("Change.", String.Empty);
			        // The remaining path is passed on with the join alias, so deeper properties of
			        // Change can add their own joins from there.
			        ChangeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
			    }
			}

			#endregion
		}

		#endregion

		#region Constructors

		protected ChangeWorkflowGroupProviderBase()
		{

		}

		#endregion

        #region Get

		/// <summary>
		/// Builds an entity holding only the identifier and load span, then fills it from the
		/// database. Load throws EntryNotFoundException when no row has that ID.
		/// </summary>
		internal virtual ChangeWorkflowGroup Get(int identifier, ChangeWorkflowGroupLoadSpan loadSpan)
		{
			this.ValidateIdentifier(identifier);
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			ChangeWorkflowGroup entityInstance = new ChangeWorkflowGroup(identifier, loadSpan);
			return Load(entityInstance);
		}

        #endregion
        


        #region Fill

        /// <summary>
        /// Fills an existing entity in place by its Identifier, using the entity's own load span.
        /// </summary>
        internal virtual void Fill(ChangeWorkflowGroupBase changeWorkflowGroup)
		{
			Load(changeWorkflowGroup);
		}

		#endregion





        #region Insert

        internal virtual void Insert(ChangeWorkflowGroup changeWorkflowGroup)
        {
			this.Insert(changeWorkflowGroup, true);
        }
        
		/// <summary>
		/// The reTryOnSqlException flag allows exactly one retry: the public overload passes true
		/// and the retry passes false.
		/// </summary>
		private void Insert(ChangeWorkflowGroup changeWorkflowGroup, bool reTryOnSqlException)
		{
			this.ValidateEntity(changeWorkflowGroup, "changeWorkflowGroup", false);
			this.ValidateLoadSpan(changeWorkflowGroup.LoadSpan, "changeWorkflowGroup.LoadSpan");

			int newIdentifier = 0;      
			      
			try
			{
			    StringBuilder commandText = new StringBuilder("INSERT INTO CHANGE_WORKFLOW_GROUP_RELATIONSHIP");
			    
			    // When nothing in the load span is dirty, the row is inserted with DEFAULT VALUES.
			    // Otherwise only dirty columns are listed. For example, if both fields are dirty,
			    // the text is "INSERT INTO CHANGE_WORKFLOW_GROUP_RELATIONSHIP
			    // ([WORKFLOW_GROUP_GUID],[ID_CHANGE]) VALUES
			    // (@WorkflowGroupGuid,@ChangeIdentifier)".
			    if(changeWorkflowGroup.LoadSpan.IsDirty == true)
			    {
			        commandText.Append(" (");

			        StringBuilder valuesClause = new StringBuilder(" VALUES (");
			
			        if(changeWorkflowGroup.LoadSpan.WorkflowGroupGuid.State == LoadSpanState.Dirty)
			        {
                        // Guid.Empty is stored as a database NULL.
                        if(changeWorkflowGroup.WorkflowGroupGuid == Guid.Empty)
                        {
                            DataAccessService.AddParameter("@WorkflowGroupGuid", DataDefinitionsBase.WorkflowGroupGuidColumn, DBNull.Value);
                        }
                        else
                        {
					        DataAccessService.AddParameter("@WorkflowGroupGuid", DataDefinitionsBase.WorkflowGroupGuidColumn, changeWorkflowGroup.WorkflowGroupGuid);
					    }

	    				commandText.AppendFormat("[{0}],", "WORKFLOW_GROUP_GUID");
				        valuesClause.Append("@WorkflowGroupGuid,");
			        }
			        
			        if(changeWorkflowGroup.LoadSpan.Change.State == LoadSpanState.Dirty)
			        {
			            // A missing or unsaved Change has no usable identifier yet, so ID_CHANGE
			            // is written as NULL.
			            if(changeWorkflowGroup.Change == null || changeWorkflowGroup.Change.IsNew)
                        {
                            DataAccessService.AddParameter("@ChangeIdentifier", DataDefinitionsBase.ChangeIdentifierColumn, DBNull.Value);
                        }
                        else
                        {
					        DataAccessService.AddParameter("@ChangeIdentifier", DataDefinitionsBase.ChangeIdentifierColumn, changeWorkflowGroup.Change.Identifier);
					    }

	    				commandText.AppendFormat("[{0}],", "ID_CHANGE");
				        valuesClause.Append("@ChangeIdentifier,");
			        }
			        

			        // Each column and value is appended with a trailing comma, and these removals
			        // drop the last one before the lists are closed.
			        commandText.Remove(commandText.Length - 1, 1);
			        valuesClause.Remove(valuesClause.Length - 1, 1);
			        valuesClause.Append(")");

				    commandText.Append(")");
				    commandText.Append(valuesClause.ToString());
			    }
			    else
			    {
			        commandText.Append(" DEFAULT VALUES");
			    }

				// fetch the new Identifier
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int, 4);
				// SCOPE_IDENTITY() gives the identity value created by this INSERT in the same
				// scope, and the output parameter carries it back to the caller.
				commandText.Append(" SET @identifier = SCOPE_IDENTITY()");

				// insert the change workflow group record in the database
				this.DataAccessService.Execute(CommandType.Text, commandText.ToString());

				// get out the Identifier
				this.DataAccessService.GetParameterValue("@identifier", out newIdentifier);
			}
			catch(SqlException sqlEx)
			{
				// Catch the SQL exception to see if we need to attempt a retry
				// sql error code 1205 is a deadlock
				if(reTryOnSqlException && sqlEx.Number == 1205)
				{
					// The nested call starts with cleared parameters and retry disabled, so a
					// second deadlock is rethrown to the caller.
					LoggingManager.Publish("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time." + Environment.NewLine + ExceptionManager.BuildMessage(sqlEx), LogEntryLevel.Error);

					// Clear the parameters collection and retry the method
					DataAccessService.ClearParameters();
					Insert(changeWorkflowGroup, false);
					// The nested call has already set the new identifier, so this call returns
					// without reaching SetIdentifier.
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// be sure to clear the parameters otherwise the Op may throw an exception
				DataAccessService.ClearParameters();
			}

			// Runs only after a successful execution. When the DEFAULT VALUES path was taken, the
			// new ID is likewise read from the output parameter.
			changeWorkflowGroup.SetIdentifier(newIdentifier);
		}

		#endregion
		
		#region Update

		internal virtual void Update(ChangeWorkflowGroup changeWorkflowGroup)
		{
			this.Update(changeWorkflowGroup, true);
		}
		
		private void Update(ChangeWorkflowGroup changeWorkflowGroup, bool reTryOnSqlException)
		{
			this.ValidateEntity(changeWorkflowGroup, "changeWorkflowGroup");
			this.ValidateLoadSpan(changeWorkflowGroup.LoadSpan, "changeWorkflowGroup.LoadSpan");

			// Nothing is sent when no base field is dirty, and that skip also prevents running an
			// UPDATE whose SET list is empty.
			if(!changeWorkflowGroup.LoadSpan.IsBaseDirty)
			{
				return;
			}

			StringBuilder commandText = new StringBuilder("UPDATE CHANGE_WORKFLOW_GROUP_RELATIONSHIP SET ");

			try
			{
			        
			        if(changeWorkflowGroup.LoadSpan.WorkflowGroupGuid.State == LoadSpanState.Dirty)
			        {
                        if(changeWorkflowGroup.WorkflowGroupGuid == Guid.Empty)
                        {
                            DataAccessService.AddParameter("@WorkflowGroupGuid", DataDefinitionsBase.WorkflowGroupGuidColumn, DBNull.Value);
                        }
                        else
                        {
					        DataAccessService.AddParameter("@WorkflowGroupGuid", DataDefinitionsBase.WorkflowGroupGuidColumn, changeWorkflowGroup.WorkflowGroupGuid);
					    }

				        commandText.AppendFormat("[{0}]{1}", "WORKFLOW_GROUP_GUID", " = @WorkflowGroupGuid,");
			        }
			        
			        if(changeWorkflowGroup.LoadSpan.Change.State == LoadSpanState.Dirty)
			        {
			            // Unlike Insert, this branch does not check for a null Change, so an
			            // unsaved Change becomes NULL and a saved one becomes its Identifier.
			            if(changeWorkflowGroup.Change.IsNew)
                        {
                            DataAccessService.AddParameter("@ChangeIdentifier", DataDefinitionsBase.ChangeIdentifierColumn, DBNull.Value);
                        }
                        else
                        {
					        DataAccessService.AddParameter("@ChangeIdentifier", DataDefinitionsBase.ChangeIdentifierColumn, changeWorkflowGroup.Change.Identifier);
					    }

				        commandText.AppendFormat("[{0}]{1}", "ID_CHANGE", " = @ChangeIdentifier,");
			        }
			        

				// Drops the trailing comma from the last SET assignment before the WHERE clause is
				// added.
				commandText.Remove(commandText.Length - 1, 1);
				commandText.Append(" WHERE ID = @identifier");
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, changeWorkflowGroup.Identifier);

				this.DataAccessService.Execute(CommandType.Text, commandText.ToString());
			}
			catch(SqlException sqlEx)
			{
				// Catch the SQL exception to see if we need to attempt a retry
				// sql error code 1205 is a deadlock
				if(reTryOnSqlException && sqlEx.Number == 1205)
				{
					LoggingManager.Publish("A SQL deadlock or connection error occurred. The update statment will be executed one more time." + Environment.NewLine + ExceptionManager.BuildMessage(sqlEx), LogEntryLevel.Error);

					// Clear the parameters collection and retry the method
					DataAccessService.ClearParameters();
					// With no return here, control falls through to the finally block after the
					// single retry, and a second deadlock propagates from inside this call.
					Update(changeWorkflowGroup, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// be sure to clear the parameters otherwise the Op may throw an exception
				DataAccessService.ClearParameters();
			}
		}

		#endregion

        
        #region Load

		protected ChangeWorkflowGroup Load(ChangeWorkflowGroupBase changeWorkflowGroup)
		{
			this.ValidateEntity(changeWorkflowGroup, "changeWorkflowGroup");
	        EntityQuery entityQuery = new EntityQuery();
	        // The condition is a fixed string that refers to @identifier, so the parameter must be
	        // added before the select runs and cleared afterwards.
	        entityQuery.CustomWhereCondition = String.Format("{0}.{1} = @identifier", "CHANGE_WORKFLOW_GROUP_RELATIONSHIP", "ID");
	        
	        try
	        {
	            // The identifier parameter is added before the reader is opened, which lets it
	            // apply to the custom where condition built above.
	            DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, changeWorkflowGroup.Identifier);
	            return Load(changeWorkflowGroup, entityQuery);
	        }
	        finally
	        {
	            DataAccessService.ClearParameters();
	        }
		}

		protected ChangeWorkflowGroup Load(ChangeWorkflowGroupBase changeWorkflowGroup, EntityQuery entityQuery)
		{
		    return this.Load(changeWorkflowGroup, entityQuery, true);
		}
		
		private ChangeWorkflowGroup Load(ChangeWorkflowGroupBase changeWorkflowGroup, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			this.ValidateEntity(changeWorkflowGroup, "changeWorkflowGroup");

			IDataReader reader = null;

			try
			{
				reader = GetReader(changeWorkflowGroup.LoadSpan, entityQuery);

				// Only the first row is used; any further rows matching the query are ignored.
				if(reader != null && reader.Read())
				{
					return LoadFromReader((ChangeWorkflowGroup)changeWorkflowGroup, reader);
				}
				else
				{
				    // A missing row is an error here, unlike the load-span overload below, which
				    // returns null.
				    EntryNotFoundException entryNotFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
				    entryNotFoundException.AdditionalInformation.Add("Identifier", changeWorkflowGroup.Identifier.ToString());
					throw entryNotFoundException;
				}
			}
			catch(SqlException sqlEx)
			{
				// Catch the SQL exception to see if we need to attempt a retry
				// sql error code 1205 is a deadlock
				if(reTryOnSqlException && sqlEx.Number == 1205)
				{
					LoggingManager.Publish("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + Environment.NewLine + ExceptionManager.BuildMessage(sqlEx), LogEntryLevel.Error);
					
					if(reader != null)
					{
				    	reader.Close();
				    }

					// The reader from the failed attempt is closed before the retry opens a new
					// one.
					return Load(changeWorkflowGroup, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if(reader != null)
				{
			    	reader.Close();
			    }
			}
		}

		protected ChangeWorkflowGroup Load(ChangeWorkflowGroupLoadSpan loadSpan, EntityQuery entityQuery)
		{
		    return this.Load(loadSpan, entityQuery, true);
		}

		private ChangeWorkflowGroup Load(ChangeWorkflowGroupLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			try
			{
				reader = GetReader(loadSpan, entityQuery);

				if(reader != null && reader.Read())
				{
					// The entity is created from the ID column, and 0 is used if the column is
					// NULL.
					ChangeWorkflowGroup changeWorkflowGroup = new ChangeWorkflowGroup(DataAccessHelper.GetValueFromReader<int>(reader, "ID", 0), loadSpan);
					return LoadFromReader(changeWorkflowGroup, reader);
				}

				// Returns null when no row matches, so callers must check for it.
				return null;
			}
			catch(SqlException sqlEx)
			{
				// Catch the SQL exception to see if we need to attempt a retry
				// sql error code 1205 is a deadlock
				if(reTryOnSqlException && sqlEx.Number == 1205)
				{
					LoggingManager.Publish("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + Environment.NewLine + ExceptionManager.BuildMessage(sqlEx), LogEntryLevel.Error);

					if(reader != null)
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
				if(reader != null)
				{
			    	reader.Close();
			    }
			}
		}

		#endregion

        #region LoadCollection

		protected virtual ChangeWorkflowGroupCollection LoadCollection(ChangeWorkflowGroupLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// A missing query uses a command timeout of 30; otherwise the query's own SqlTimeout
			// is used.
			if (entityQuery != null)
			{
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				return LoadCollection(loadSpan, entityQuery, 30);
			}
		}

		protected virtual ChangeWorkflowGroupCollection LoadCollection(ChangeWorkflowGroupLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return this.LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		private ChangeWorkflowGroupCollection LoadCollection(ChangeWorkflowGroupLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout,  bool reTryOnSqlException)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			ChangeWorkflowGroupCollection changeWorkflowGroupCollection = new ChangeWorkflowGroupCollection();

			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);

				if(reader != null && reader.Read())
				{
					// IsLoading is set while rows are added, and reset once all rows are read.
					// With no rows, an empty collection is returned without changing the flag.
					changeWorkflowGroupCollection.IsLoading = true;

					ChangeWorkflowGroup changeWorkflowGroup = null;
					do
					{
						// Every row gets its own entity, and all entities share the same loadSpan
						// instance.
						changeWorkflowGroup = new ChangeWorkflowGroup(DataAccessHelper.GetValueFromReader<int>(reader, "ID", 0), loadSpan);
						changeWorkflowGroupCollection.Add(LoadFromReader(changeWorkflowGroup, reader));
					} while (reader.Read());

					changeWorkflowGroupCollection.IsLoading = false;
				}

				return changeWorkflowGroupCollection;
			}
			catch(SqlException sqlEx)
			{
				// Catch the SQL exception to see if we need to attempt a retry
				// sql error code 1205 is a deadlock
				if(reTryOnSqlException && sqlEx.Number == 1205)
				{
					LoggingManager.Publish("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + Environment.NewLine + ExceptionManager.BuildMessage(sqlEx), LogEntryLevel.Error);

					if(reader != null)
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
				if(reader != null)
			    {
			    	reader.Close();
			    }
			}
		}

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
		    return GetCollectionCount(entityQuery, commandTimeout, true);
		}

		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder selectStatement = new StringBuilder();
			
			// Counts IDs with the same joins and where clause the select uses, but without sorting
			// or paging. For example, with no query the text is "SELECT
			// COUNT(CHANGE_WORKFLOW_GROUP_RELATIONSHIP.ID) FROM
			// CHANGE_WORKFLOW_GROUP_RELATIONSHIP".
			selectStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", "CHANGE_WORKFLOW_GROUP_RELATIONSHIP", "ID");
			
			if(entityQuery != null)
			{
				selectStatement.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				selectStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			try
			{
				// No parameters are added or cleared here, so any parameter the where clause
				// refers to must already be on the service.
				return (int)this.DataAccessService.ExecuteScalar(CommandType.Text, selectStatement.ToString(), commandTimeout);
			}
			catch(SqlException sqlEx)
			{
				// Catch the SQL exception to see if we need to attempt a retry
				// sql error code 1205 is a deadlock
				if(reTryOnSqlException && sqlEx.Number == 1205)
				{
					LoggingManager.Publish("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + Environment.NewLine + ExceptionManager.BuildMessage(sqlEx), LogEntryLevel.Error);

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

		protected IDataReader GetReader(ChangeWorkflowGroupLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Uses a fixed command timeout of 30 for single-entity loads.
			return GetReader(loadSpan, entityQuery, 30);
		}

		protected IDataReader GetReader(ChangeWorkflowGroupLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			string sqlStatement = GetSelectStatement(loadSpan, entityQuery);
			// The reader is returned open, and the Load methods close it in their finally blocks.
			this.DataAccessService.Execute(CommandType.Text, sqlStatement, out reader, commandTimeout);

			return reader;
		}

		protected ChangeWorkflowGroup LoadFromReader(ChangeWorkflowGroup changeWorkflowGroup, IDataReader reader)
		{
			this.ValidateEntity(changeWorkflowGroup, "changeWorkflowGroup");

			// When LoadProperties is false, the entity is returned unchanged with only its
			// identifier.
			if(changeWorkflowGroup.LoadSpan.LoadProperties == true)
			{
				int lookupIdentifier;

			    changeWorkflowGroup.SetLoadingStatus(true);
			    
			    // Fields marked dirty are skipped so that unsaved edits are not overwritten. These
			    // conditions match GetColumnsToSelect, so each column read here was selected.
			    if(changeWorkflowGroup.LoadSpan.WorkflowGroupGuid.Load && changeWorkflowGroup.LoadSpan.WorkflowGroupGuid.State != LoadSpanState.Dirty)
			    {
				    	changeWorkflowGroup.WorkflowGroupGuid = DataAccessHelper.GetValueFromReader<Guid>(reader, "WORKFLOW_GROUP_GUID", Guid.Empty);
			    }

			    if(changeWorkflowGroup.LoadSpan.Change.Load && changeWorkflowGroup.LoadSpan.Change.State != LoadSpanState.Dirty)
			    {
			        lookupIdentifier = DataAccessHelper.GetValueFromReader<int>(reader, "ID_CHANGE", 0);

			        // A positive ID_CHANGE replaces Change only when it points to a different row,
			        // so an already-loaded Change with the same ID is kept. A NULL or 0 value
			        // gives an empty new Change.
			        if(lookupIdentifier > 0)
			        {
	    		        if(lookupIdentifier != changeWorkflowGroup.Change.Identifier)
	    		        {
	    		        	changeWorkflowGroup.Change = new Change(lookupIdentifier);
	    		        }
			        }
			        else
			        {
			            changeWorkflowGroup.Change = new Change();
			        }
			    }
			    
			    changeWorkflowGroup.SetLoadingStatus(false);
			}

			return changeWorkflowGroup;
		}

		protected string GetSelectStatement(ChangeWorkflowGroupLoadSpan loadSpan, EntityQuery entityQuery)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			#region Core Select Statement
			
			StringBuilder selectStatement = new StringBuilder("SELECT ");
			string columnsToSelect = this.GetColumnsToSelect(loadSpan);
			selectStatement.Append(columnsToSelect);
			
			// For paging, the inner select adds a RowNum column numbered in sort order, or by ID
			// when there is no sort expression.
			if(entityQuery != null && entityQuery.EnablePaging == true)
			{
				selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");

				if(String.IsNullOrEmpty(entityQuery.SortExpression))
				{
					selectStatement.Append(String.Format("{0}.{1}", "CHANGE_WORKFLOW_GROUP_RELATIONSHIP", "ID"));
				}
				else
				{
					selectStatement.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
				}

				selectStatement.Append(") as RowNum");
			}

			selectStatement.AppendFormat(" FROM {0} ", "CHANGE_WORKFLOW_GROUP_RELATIONSHIP");
			
			if(entityQuery != null)
			{
				selectStatement.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				selectStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}
			
			// ORDER BY is added only without paging, since the paged form orders by RowNum in the
			// outer select.
			if(entityQuery != null && !String.IsNullOrEmpty(entityQuery.SortExpression) && entityQuery.EnablePaging != true)
			{
				selectStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}
			
			#endregion
			
			#region Paged Statement

		    // if paging is enabled then modify the statement to return paged data
		    if(entityQuery != null && entityQuery.EnablePaging == true)
		    {
				// inject the SELECT keyword back into the string
				selectStatement.Insert(0, String.Format("SELECT {0} FROM (", columnsToSelect));
				
				// add in the RowNum criteria
				selectStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", "CHANGE_WORKFLOW_GROUP_RELATIONSHIP", (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}
			
			#endregion

			// With paging, the inner query is wrapped as "SELECT cols FROM (inner) as
			// CHANGE_WORKFLOW_GROUP_RELATIONSHIP WHERE RowNum BETWEEN a AND b ORDER BY RowNum".
			// For example, StartRowIndex 20 and MaximumRows 10 give rows 21 to 30.
			return selectStatement.ToString();
		}

		protected string GetColumnsToSelect(ChangeWorkflowGroupLoadSpan loadSpan)
		{
			StringBuilder columnsToSelect = new StringBuilder();

			// The ID column is always selected, because every entity is built from it.
			columnsToSelect.AppendFormat("{0}.{1}", "CHANGE_WORKFLOW_GROUP_RELATIONSHIP", "ID");
			
			// Dirty fields are left out of the select, since LoadFromReader would not read them.
			if(loadSpan.WorkflowGroupGuid.Load && loadSpan.WorkflowGroupGuid.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", "CHANGE_WORKFLOW_GROUP_RELATIONSHIP", "WORKFLOW_GROUP_GUID");
			}
			
			if(loadSpan.Change.Load && loadSpan.Change.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", "CHANGE_WORKFLOW_GROUP_RELATIONSHIP", "ID_CHANGE");
			}
			

			return columnsToSelect.ToString();
		}

		#endregion

		#endregion

	}
}
