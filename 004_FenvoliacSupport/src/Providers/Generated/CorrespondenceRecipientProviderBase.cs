/*
 * Maps correspondence recipients to the EMAIL_RECIPIENTS table. It builds parameterized INSERT and
 * UPDATE statements from the columns the load span marks dirty, builds SELECT statements from the
 * columns it marks for loading, and fills entities from data readers. Each database call registers
 * its parameters on the shared DataAccessService, runs, and clears them in a finally block. The
 * insert, update, load and count paths retry once on SQL Server error 1205 (deadlock victim) after
 * logging it. DataDefinitionsBase holds the column names and turns property names in query
 * expressions into column references and joins.
 */
using System;
using System.Text;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;


using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using LoadSpans = Fenvolia.cSupport.Entities.LoadSpans;


namespace Fenvolia.cSupport.Providers.Generated
{
    internal abstract class CorrespondenceRecipientProviderBase : ProviderBase
    {
		/// <summary>
		/// Creates an entity that carries only the identifier and load span, and Load fills it.
		/// Load throws EntryNotFoundException when no row has that identifier.
		/// </summary>
		internal virtual CorrespondenceRecipient Get(int identifier, LoadSpans.CorrespondenceRecipientLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			CorrespondenceRecipient correspondenceRecipient = new CorrespondenceRecipient(identifier, loadSpan);
			
			return Load(correspondenceRecipient);
		}

		/// <summary>
		/// Fills an existing entity in place. The entity must be a CorrespondenceRecipient, because
		/// the reader path casts it to that type before loading.
		/// </summary>
		internal virtual void Fill(CorrespondenceRecipientBase correspondenceRecipient)
		{
			Load(correspondenceRecipient);
		}
		
		internal virtual void Insert(CorrespondenceRecipient correspondenceRecipient)
		{
			Insert(correspondenceRecipient, true);
		}

		private void Insert(CorrespondenceRecipient correspondenceRecipient, bool reTryOnSqlException)
		{
			ValidateEntity(correspondenceRecipient, "correspondenceRecipient", false);
			ValidateLoadSpan(correspondenceRecipient.LoadSpan, "correspondenceRecipient.LoadSpan");
  			
			int identifier = 0;

			try
			{
				StringBuilder sqlStatement = new StringBuilder("INSERT INTO EMAIL_RECIPIENTS");

				// When nothing is dirty, the statement becomes INSERT INTO EMAIL_RECIPIENTS
				// DEFAULT VALUES, so the table supplies every column.
				if (correspondenceRecipient.LoadSpan.IsDirty)
				{
					sqlStatement.Append(" (");
					StringBuilder values = new StringBuilder(" VALUES (");
					
					// Each dirty property adds a bracketed column to the column list and a
					// matching placeholder to the VALUES list, both ending in a comma that is
					// trimmed later.
					if (correspondenceRecipient.LoadSpan.Recipient.State == LoadSpans.LoadSpanState.Dirty)
					{
						if (correspondenceRecipient.Recipient == null)
						{
							DataAccessService.AddParameter("@Recipient", DataDefinitionsBase.RecipientColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Recipient", DataDefinitionsBase.RecipientColumn, correspondenceRecipient.Recipient);
						}
						
						sqlStatement.AppendFormat("[{0}],", "RECIPIENT");
						values.Append("@Recipient,");
					}
	
					if (correspondenceRecipient.LoadSpan.Type.State == LoadSpans.LoadSpanState.Dirty)
					{
						// The enum is narrowed to byte and widened to short to match the Int16
						// column; for example, enum value 2 becomes short 2.
						DataAccessService.AddParameter("@Type", DataDefinitionsBase.TypeColumn, (short)(byte)correspondenceRecipient.Type);
						
						sqlStatement.AppendFormat("[{0}],", "RECIPIENT_TYPE");
						values.Append("@Type,");
					}
	
					if (correspondenceRecipient.LoadSpan.Correspondence.State == LoadSpans.LoadSpanState.Dirty)
					{
						// A correspondence that is missing or not yet saved has no identifier to
						// store, so the foreign key is written as NULL.
						if ((correspondenceRecipient.Correspondence == null) || correspondenceRecipient.Correspondence.IsNew)
						{
							DataAccessService.AddParameter("@CorrespondenceIdentifier", DataDefinitionsBase.CorrespondenceIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@CorrespondenceIdentifier", DataDefinitionsBase.CorrespondenceIdentifierColumn, correspondenceRecipient.Correspondence.Identifier);
						}
						
						sqlStatement.AppendFormat("[{0}],", "ID_EMAIL_MESSAGE");
						values.Append("@CorrespondenceIdentifier,");
					}
	
					// Trims the trailing commas and closes both lists. For example, with Recipient
					// and Type dirty this gives INSERT INTO EMAIL_RECIPIENTS
					// ([RECIPIENT],[RECIPIENT_TYPE]) VALUES (@Recipient,@Type).
					sqlStatement.Remove(sqlStatement.Length - 1, 1);
					values.Remove(values.Length - 1, 1);
					values.Append(")");
					sqlStatement.Append(")");
					sqlStatement.Append(values.ToString());
				}
				else
				{
					sqlStatement.Append(" DEFAULT VALUES");
				}
				
				// The Int32 output parameter receives SCOPE_IDENTITY(), the identity generated by
				// this insert in the same batch, and it is read back after execution.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				sqlStatement.Append(" SET @identifier = SCOPE_IDENTITY()");
  				DataAccessService.Execute(CommandType.Text, sqlStatement.ToString());
  				
  				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException e)
			{
				// The insert is rebuilt from the start with retry disabled, so a second deadlock
				// propagates. Parameters are cleared first because the recursive call adds the
				// same names again. The return skips SetIdentifier because the recursive call has
				// already set it.
				if (reTryOnSqlException && (e.Number == 1205))
				{
					LoggingManager.Publish("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time." + System.Environment.NewLine + ExceptionManager.BuildMessage(e), LogEntryLevel.Informational);
					
					DataAccessService.ClearParameters();
					Insert(correspondenceRecipient, false);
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

			// Reached only after the first attempt succeeds; the new database identity becomes the
			// entity's identifier.
			correspondenceRecipient.SetIdentifier(identifier);
		}

		internal virtual void Update(CorrespondenceRecipient correspondenceRecipient)
		{
			Update(correspondenceRecipient, true);
		}

		private void Update(CorrespondenceRecipient correspondenceRecipient, bool reTryOnSqlException)
		{
			ValidateEntity(correspondenceRecipient, "correspondenceRecipient");
			ValidateLoadSpan(correspondenceRecipient.LoadSpan, "correspondenceRecipient.LoadSpan");
			
			// When the load span reports no base changes, no statement is sent.
			if (!correspondenceRecipient.LoadSpan.IsBaseDirty) return;
  			
			StringBuilder sqlStatement = new StringBuilder("UPDATE EMAIL_RECIPIENTS SET ");

			try
			{
				// The SET list holds only dirty properties. For example, with only Type dirty the
				// statement is UPDATE EMAIL_RECIPIENTS SET [RECIPIENT_TYPE] = @Type WHERE ID =
				// @identifier.
				if (correspondenceRecipient.LoadSpan.Recipient.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Recipient", DataDefinitionsBase.RecipientColumn, correspondenceRecipient.Recipient);
					sqlStatement.AppendFormat("[{0}]{1}", "RECIPIENT", " = @Recipient,");
				}

				if (correspondenceRecipient.LoadSpan.Type.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Type", DataDefinitionsBase.TypeColumn, (short)(byte)correspondenceRecipient.Type);
					sqlStatement.AppendFormat("[{0}]{1}", "RECIPIENT_TYPE", " = @Type,");
				}

				if (correspondenceRecipient.LoadSpan.Correspondence.State == LoadSpans.LoadSpanState.Dirty)
				{
					// An unsaved correspondence has no identifier yet, so the foreign key is set
					// to NULL.
					if (correspondenceRecipient.Correspondence.IsNew)
					{
						DataAccessService.AddParameter("@CorrespondenceIdentifier", DataDefinitionsBase.CorrespondenceIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@CorrespondenceIdentifier", DataDefinitionsBase.CorrespondenceIdentifierColumn, correspondenceRecipient.Correspondence.Identifier);
					}
					
					sqlStatement.AppendFormat("[{0}]{1}", "ID_EMAIL_MESSAGE", " = @CorrespondenceIdentifier,");
				}

				// Removes the comma after the last SET assignment before the WHERE clause is
				// added.
				sqlStatement.Remove(sqlStatement.Length - 1, 1);
				sqlStatement.Append(" WHERE ID = @identifier");

				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, correspondenceRecipient.Identifier);

				DataAccessService.Execute(CommandType.Text, sqlStatement.ToString());
			}
			catch (SqlException e)
			{
				// The update is retried once with retry disabled. Nothing follows the catch block,
				// so no return is needed.
				if (reTryOnSqlException && (e.Number == 1205))
				{
					LoggingManager.Publish("A SQL deadlock or connection error occurred. The update statment will be executed one more time." + System.Environment.NewLine + ExceptionManager.BuildMessage(e), LogEntryLevel.Informational);

					DataAccessService.ClearParameters();
					Update(correspondenceRecipient, false);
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
		
		protected CorrespondenceRecipient Load(CorrespondenceRecipientBase correspondenceRecipient)
		{
			ValidateEntity(correspondenceRecipient, "correspondenceRecipient");

  			EntityQuery entityQuery = new EntityQuery();
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", "EMAIL_RECIPIENTS", "ID");
			
			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, correspondenceRecipient.Identifier);
  				return Load(correspondenceRecipient, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
		
		protected CorrespondenceRecipient Load(CorrespondenceRecipientBase correspondenceRecipient, EntityQuery entityQuery)
		{
			return Load(correspondenceRecipient, entityQuery, true);
		}

		/// <summary>
		/// Only the first row is used. If no row matches, EntryNotFoundException is thrown with the
		/// identifier in AdditionalInformation. That exception is not a SqlException, so it is
		/// never retried.
		/// </summary>
		private CorrespondenceRecipient Load(CorrespondenceRecipientBase correspondenceRecipient, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(correspondenceRecipient, "correspondenceRecipient");
  			
			IDataReader reader = null;

			try
			{
				reader = GetReader(correspondenceRecipient.LoadSpan, entityQuery);

					if (reader != null && reader.Read())
					{
						return LoadFromReader((CorrespondenceRecipient)correspondenceRecipient, reader);
					}
		
				EntryNotFoundException entryNotFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
				entryNotFoundException.AdditionalInformation.Add("Identifier", correspondenceRecipient.Identifier.ToString());
				throw entryNotFoundException;
			}
			catch (SqlException e)
			{
				if (reTryOnSqlException && (e.Number == 1205))
				{
					LoggingManager.Publish("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + System.Environment.NewLine + ExceptionManager.BuildMessage(e), LogEntryLevel.Informational);
					
					// Closes the failed attempt's reader before the retry opens its own.
					if (reader != null) reader.Close();
					return Load(correspondenceRecipient, entityQuery, false);
				}
				else
				{
				   throw;
				}
			}
			finally
			{
  				if (reader != null) reader.Close();
			}
		}

		protected CorrespondenceRecipient Load(LoadSpans.CorrespondenceRecipientLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Unlike the entity overload, this returns null when nothing matches. The entity is built
		/// from the ID column, which defaults to 0 when missing.
		/// </summary>
		private CorrespondenceRecipient Load(LoadSpans.CorrespondenceRecipientLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
  			
			IDataReader reader = null;

			try
			{
				reader = GetReader(loadSpan, entityQuery);
				if ((reader != null) && reader.Read())
				{
					return LoadFromReader(new CorrespondenceRecipient(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan), reader);
				}
	
				return null;
			}
			catch (SqlException e)
			{
				if (reTryOnSqlException && (e.Number == 1205))
				{
					LoggingManager.Publish("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + System.Environment.NewLine + ExceptionManager.BuildMessage(e), LogEntryLevel.Informational);
					
					if (reader != null) reader.Close();
					return Load(loadSpan, entityQuery, false);
				}
				else
				{
				   throw;
				}
			}
			finally
			{
  				if (reader != null) reader.Close();
			}
		}

		/// <summary>
		/// Uses the query's SqlTimeout when a query is given and 30 seconds otherwise.
		/// </summary>
		protected virtual CorrespondenceRecipientCollection LoadCollection(LoadSpans.CorrespondenceRecipientLoadSpan loadSpan, EntityQuery entityQuery)
		{
		    if (entityQuery != null)
		    {
		        return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
		    }
		    
		    return LoadCollection(loadSpan, entityQuery, 30);
		}
		
		protected virtual CorrespondenceRecipientCollection LoadCollection(LoadSpans.CorrespondenceRecipientLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}
		
		/// <summary>
		/// Returns an empty collection, never null, when no rows match. The collection is flagged
		/// IsLoading only while rows are being added. A retry discards the partly filled collection
		/// and builds a new one.
		/// </summary>
		private CorrespondenceRecipientCollection LoadCollection(LoadSpans.CorrespondenceRecipientLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
  			
			IDataReader reader = null;
			CorrespondenceRecipientCollection correspondenceRecipientCollection = new CorrespondenceRecipientCollection();

			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);
				if ((reader != null) && reader.Read())
				{
					correspondenceRecipientCollection.IsLoading = true;
					CorrespondenceRecipient correspondenceRecipient = null;
	
					do
					{
						// Each row produces a new entity that shares the same load span, so every
						// entity reads the same set of columns.
						correspondenceRecipient = new CorrespondenceRecipient(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
						correspondenceRecipientCollection.Add(LoadFromReader(correspondenceRecipient, reader));
					}
					while(reader.Read());
					
					correspondenceRecipientCollection.IsLoading = false;
				}
				
				return correspondenceRecipientCollection;
			}
			catch(SqlException e)
			{
				if (reTryOnSqlException && (e.Number == 1205))
				{
					LoggingManager.Publish("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + System.Environment.NewLine + ExceptionManager.BuildMessage(e), LogEntryLevel.Informational);
					
					if (reader != null) reader.Close();
					return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				else
				{
				   throw;
				}
			}
			finally
			{
  				if (reader != null) reader.Close();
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
        /// Builds SELECT COUNT(EMAIL_RECIPIENTS.ID) FROM EMAIL_RECIPIENTS plus the query's joins
        /// and filter, without any sort. This method neither adds nor clears parameters, so any
        /// parameter the filter names must already be registered by the caller.
        /// </summary>
        private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {      
            StringBuilder sqlStatement = new StringBuilder();
    
			sqlStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", "EMAIL_RECIPIENTS", "ID");
			
		    if (entityQuery != null)
		    {
			    sqlStatement.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
			    sqlStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
		    }
		    
		    try
		    {        
				// The scalar result is cast to int. No reader is opened, so the retry has nothing
				// to close.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, sqlStatement.ToString(), commandTimeout);
		    }
		    catch (SqlException e)
	    	{
				if (reTryOnSqlException && (e.Number == 1205))
				{
					LoggingManager.Publish("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + System.Environment.NewLine + ExceptionManager.BuildMessage(e), LogEntryLevel.Informational);
					
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
				   throw;
				}
	    	}
        }
		
		protected IDataReader GetReader(LoadSpans.CorrespondenceRecipientLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return GetReader(loadSpan, entityQuery, 30);
		}
		
		/// <summary>
		/// The caller owns the returned reader and must close it; the loaders in this class do so
		/// in finally blocks.
		/// </summary>
		protected IDataReader GetReader(LoadSpans.CorrespondenceRecipientLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
  			
			IDataReader reader = null;
			string statement = GetSelectStatement(loadSpan, entityQuery);

	        DataAccessService.Execute(CommandType.Text, statement, out reader, commandTimeout);
	
			return reader;
		}
		
		/// <summary>
		/// A property is read only when the load span requests it and it is not dirty. This matches
		/// GetColumnsToSelect, so pending changes are not overwritten and only selected columns are
		/// read. Nothing is read when LoadProperties is false.
		/// </summary>
		protected CorrespondenceRecipient LoadFromReader(CorrespondenceRecipient correspondenceRecipient, IDataReader reader)
		{
			ValidateEntity(correspondenceRecipient, "correspondenceRecipient");
  
			if (correspondenceRecipient.LoadSpan.LoadProperties)
			{
				// SetLoadingStatus brackets the property assignments made from the reader.
				correspondenceRecipient.SetLoadingStatus(true);

				if (correspondenceRecipient.LoadSpan.Recipient.Load && (correspondenceRecipient.LoadSpan.Recipient.State != LoadSpans.LoadSpanState.Dirty))
				{
					correspondenceRecipient.Recipient = DataAccessHelper.GetValueFromReader(reader, "RECIPIENT", string.Empty);
				}

				if (correspondenceRecipient.LoadSpan.Type.Load && (correspondenceRecipient.LoadSpan.Type.State != LoadSpans.LoadSpanState.Dirty))
				{
					// RECIPIENT_TYPE is read as a short (0 when missing), narrowed to byte, then
					// cast to the enum; for example, 3 becomes EmailRecipientType value 3.
					correspondenceRecipient.Type = (EmailRecipientType)(byte)DataAccessHelper.GetValueFromReader(reader, "RECIPIENT_TYPE", (short)0);
				}

				if (correspondenceRecipient.LoadSpan.Correspondence.Load && (correspondenceRecipient.LoadSpan.Correspondence.State != LoadSpans.LoadSpanState.Dirty))
				{
					int identifier;
					
					identifier = DataAccessHelper.GetValueFromReader(reader, "ID_EMAIL_MESSAGE", 0);
					// A positive foreign key replaces the correspondence only when it differs, so
					// an attached instance with the same identifier is kept. A key of 0 or less
					// gives a new Correspondence with no identifier.
					if (identifier > 0)
					{
						if (identifier != correspondenceRecipient.Correspondence.Identifier)
						{
							correspondenceRecipient.Correspondence = new Correspondence(identifier);
						}
					}
					else
					{
						correspondenceRecipient.Correspondence = new Correspondence();
					}
				}

				correspondenceRecipient.SetLoadingStatus(false);
			}

			return correspondenceRecipient;
		}
		
		protected string GetSelectStatement(LoadSpans.CorrespondenceRecipientLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			StringBuilder sqlStatement = new StringBuilder("SELECT ");
			
			string columnsToSelect = GetColumnsToSelect(loadSpan);
			sqlStatement.Append(columnsToSelect);


			// With paging, the sort goes inside ROW_NUMBER() OVER(...) rather than a trailing
			// ORDER BY, because the select then becomes a derived table. The sort falls back to
			// EMAIL_RECIPIENTS.ID when none is given.
			if ((entityQuery != null) && (entityQuery.EnablePaging))
			{
				sqlStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");

				if(string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					sqlStatement.Append(string.Format("{0}.{1}", "EMAIL_RECIPIENTS", "ID"));
				}
				else
				{
					sqlStatement.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
				}

				sqlStatement.Append(") as RowNum");
			}
			

			sqlStatement.AppendFormat(" FROM {0} ", "EMAIL_RECIPIENTS");
			
      		if (entityQuery != null)
      		{
      			sqlStatement.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				sqlStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
      		}
			
			// A trailing ORDER BY is added only for sorted, unpaged queries.
			if ((entityQuery != null) && (!string.IsNullOrEmpty(entityQuery.SortExpression)) && (!entityQuery.EnablePaging))
			{
				sqlStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}

			if ((entityQuery != null) && (entityQuery.EnablePaging))
			{
				// Wraps the statement in an outer select aliased EMAIL_RECIPIENTS, so the same
				// qualified column list still resolves. For example, StartRowIndex 20 and
				// MaximumRows 10 give RowNum BETWEEN 21 AND 30.
				sqlStatement.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
				sqlStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", "EMAIL_RECIPIENTS", (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}
			
			return sqlStatement.ToString();
		}
		
		/// <summary>
		/// The ID column is always selected first, because the loaders read it to build each
		/// entity. Dirty or unrequested columns are left out.
		/// </summary>
		protected string GetColumnsToSelect(LoadSpans.CorrespondenceRecipientLoadSpan loadSpan)
		{
			StringBuilder columnsToSelect = new StringBuilder();
			
			// Identifier
			columnsToSelect.AppendFormat("{0}.{1}", "EMAIL_RECIPIENTS", "ID");

			if (loadSpan.Recipient.Load && (loadSpan.Recipient.State != LoadSpans.LoadSpanState.Dirty))
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", "EMAIL_RECIPIENTS", "RECIPIENT");
			}

			if (loadSpan.Type.Load && (loadSpan.Type.State != LoadSpans.LoadSpanState.Dirty))
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", "EMAIL_RECIPIENTS", "RECIPIENT_TYPE");
			}

			if (loadSpan.Correspondence.Load && (loadSpan.Correspondence.State != LoadSpans.LoadSpanState.Dirty))
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", "EMAIL_RECIPIENTS", "ID_EMAIL_MESSAGE");
			}
  
			return columnsToSelect.ToString();
		}
		
		/// <summary>
		/// Holds the table and column names and the parameter types for each column; Recipient is a
		/// 255-length string.
		/// </summary>
		internal class DataDefinitionsBase
		{
			public const string Table					= "EMAIL_RECIPIENTS";
			public const string Identifier				= "ID";
			public const string Recipient				= "RECIPIENT";
			public const string Type					= "RECIPIENT_TYPE";
			public const string CorrespondenceIdentifier = "ID_EMAIL_MESSAGE";
			
			public static readonly ColumnInfo IdentifierColumn = 
				new ColumnInfo(Identifier, ParameterType.Int32);
			public static readonly ColumnInfo RecipientColumn = 
				new ColumnInfo(Recipient, ParameterType.String, 255);
			public static readonly ColumnInfo TypeColumn = 
				new ColumnInfo(Type, ParameterType.Int16);
			public static readonly ColumnInfo CorrespondenceIdentifierColumn = 
				new ColumnInfo(CorrespondenceIdentifier, ParameterType.Int32);

			/// <summary>
			/// Turns a property expression into a column reference. For example, "Type DESC"
			/// becomes "EMAIL_RECIPIENTS.RECIPIENT_TYPE DESC", using the alias when one is given.
			/// Names starting with "Correspondence." are resolved by the correspondence definitions
			/// under the alias used by AddJoinsForPropertyName. Any other name throws
			/// NotSupportedException.
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}

				string replacementText = tableAlias + ".";

				if (valueContainingPropertyName.StartsWith("Correspondence."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Correspondence.", string.Empty);
					return CorrespondenceProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "EMAIL_MESSAGE", CorrespondenceIdentifier));
				}
				else if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", replacementText + Identifier);
				}
				else if (valueContainingPropertyName.Equals("Recipient") || valueContainingPropertyName.StartsWith("Recipient "))
				{
					return valueContainingPropertyName.Replace("Recipient", replacementText + Recipient);
				}
				else if (valueContainingPropertyName.Equals("Type") || valueContainingPropertyName.StartsWith("Type "))
				{
					return valueContainingPropertyName.Replace("Type", replacementText + Type);
				}
				else
				{
				    throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
				}
			}

			/// <summary>
			/// Only names starting with "Correspondence." add a join, for example " LEFT OUTER JOIN
			/// EMAIL_MESSAGE AS EMAIL_MESSAGE__ID_EMAIL_MESSAGE ON
			/// EMAIL_RECIPIENTS.ID_EMAIL_MESSAGE = EMAIL_MESSAGE__ID_EMAIL_MESSAGE.ID". Other names
			/// add nothing.
			/// </summary>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				if(string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}

				if (valueContainingPropertyName.StartsWith("Correspondence."))
				{
					string joinTableAlias = string.Format("{0}__{1}", "EMAIL_MESSAGE", CorrespondenceIdentifier);

					// The alias check stops several expressions on the same path from adding a
					// duplicate join. The rest of the path is then passed on with the join alias,
					// so deeper paths can add further joins.
					if(joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "EMAIL_MESSAGE", joinTableAlias, tableAlias, CorrespondenceIdentifier, Identifier));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("Correspondence.", string.Empty);
					CorrespondenceProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
			}
		}
    }
}
