using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using System.Data;
using System.Data.SqlClient;
using Fenvolia.LoggingManagement;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// This is a ProviderBase class that supports the provider model for entities and collections.
	/// </summary>
	internal abstract class CustomerAuditHistoryProviderBase : ProviderBase
	{
		#region Get

		/// <summary>
		/// Gets a CustomerAuditHistory type with the supplied identifier.
		/// <seealso cref="CustomerAuditHistory"/>
		/// </summary>
		/// <returns>A CustomerAuditHistory which can then be filled with data.</returns>
		/// <exception cref="EntryNotFoundException">Thrown if the supplied entry is not found in the database.</exception>
		internal virtual CustomerAuditHistory Get(int identifier, CustomerAuditHistoryLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			// The entity starts with only the identifier and load span. Load then fills it, or
			// throws EntryNotFoundException when no row has that ID.
			CustomerAuditHistory customerAuditHistory = new CustomerAuditHistory(identifier, loadSpan);
            return Load(customerAuditHistory);
			
		}

		#endregion

		#region Fill

		/// <summary>
		/// Fills the supplied CustomerAuditHistory type with the data from the database base on the LoadSpan and PropertyState values.
		/// </summary>
		/// <param name="customerAuditHistory">A valid CustomerAuditHistory type.</param>
		/// <exception cref="EntryNotFoundException">Thrown if the supplied entry is not found in the database.</exception>
		internal virtual void Fill(CustomerAuditHistoryBase customerAuditHistory)
		{
		    Load(customerAuditHistory);
		}

		#endregion

		#region Insert

		/// <summary>
		/// Inserts the supplied CustomerAuditHistory instance into into the database.
		/// </summary>
		/// <param name="customerAuditHistory">A valid CustomerAuditHistory type.</param>
		internal virtual void Insert(CustomerAuditHistory customerAuditHistory)
		{
			Insert(customerAuditHistory, true);
		}

		private void Insert(CustomerAuditHistory customerAuditHistory, bool reTryOnSqlException)
		{
			ValidateEntity(customerAuditHistory, "customerAuditHistory", false);
			ValidateLoadSpan(customerAuditHistory.LoadSpan, "customerAuditHistory.LoadSpan");

			// This needs to be outside of the try/finally block because we need to make sure that the 
			// ApplyIdentifier method gets called and it's the last call that can be made before leaving the method. 
			int identifier = 0;
			try
			{			
				StringBuilder stringBuilder = new StringBuilder("INSERT INTO CUSTOMER_AUDIT_HISTORY");
			
				if(customerAuditHistory.LoadSpan.IsDirty)
				{
					stringBuilder.Append(" (");
					StringBuilder values = new StringBuilder(" VALUES (");

					
					
					if (customerAuditHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
					{
						// DateTime.MinValue stands for "no date" and is stored as NULL. It also
						// lies below the range of the SQL Server datetime type.
						if(customerAuditHistory.CreatedDate == DateTime.MinValue)
						{
							DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, customerAuditHistory.CreatedDate);
						}
						
						stringBuilder.AppendFormat("[{0}],", DataDefinitionsBase.CreatedDate);
						values.Append("@CreatedDate,");
					}

					if (customerAuditHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
					{
						if(customerAuditHistory.Entry == null)
						{
							DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, customerAuditHistory.Entry);
						}
						
						stringBuilder.AppendFormat("[{0}],", DataDefinitionsBase.Entry);
						values.Append("@Entry,");
					}

					if (customerAuditHistory.LoadSpan.Owner.State == LoadSpanState.Dirty)
					{
						// A new related entity has no database identifier yet, so the foreign key
						// is written as NULL. A null related entity is written as NULL as well.
						if(customerAuditHistory.Owner == null || customerAuditHistory.Owner.IsNew)
						{
							DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, customerAuditHistory.Owner.Identifier);
						}

						stringBuilder.AppendFormat("[{0}],", DataDefinitionsBase.OwnerIdentifier);
						values.Append("@OwnerIdentifier,");
					}

					if (customerAuditHistory.LoadSpan.Customer.State == LoadSpanState.Dirty)
					{
						if(customerAuditHistory.Customer == null || customerAuditHistory.Customer.IsNew)
						{
							DataAccessService.AddParameter("@CustomerIdentifier", DataDefinitionsBase.CustomerIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@CustomerIdentifier", DataDefinitionsBase.CustomerIdentifierColumn, customerAuditHistory.Customer.Identifier);
						}

						stringBuilder.AppendFormat("[{0}],", DataDefinitionsBase.CustomerIdentifier);
						values.Append("@CustomerIdentifier,");
					}

					// Each dirty branch ends its column name and its parameter name with a comma.
					// This drops the last comma from both lists before they are closed.
					stringBuilder.Remove(stringBuilder.Length - 1, 1);
					values.Remove(values.Length - 1, 1);

					
					values.Append(")");
					stringBuilder.Append(")");
					stringBuilder.Append(values.ToString());
				}
				else
				{
					// With no dirty properties there is no column list to build, so the row is
					// inserted with every column at its default value.
					stringBuilder.Append(" DEFAULT VALUES");
				}
				
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				// SCOPE_IDENTITY runs in the same batch as the INSERT. It returns the identity
				// generated by this statement's scope, which is then read back through the output
				// parameter.
				stringBuilder.Append(" SET @identifier = SCOPE_IDENTITY()");
				
				DataAccessService.Execute(CommandType.Text, stringBuilder.ToString());		
				DataAccessService.GetParameterValue("@identifier", out identifier);				
			}
			catch(SqlException sqlException)
				{
				// 1205 is the SQL Server error raised when this session is chosen as a deadlock
				// victim. The retry passes false, so a second failure of any kind is rethrown
				// rather than retried again.
				if(reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", System.Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					// The retry adds the same parameter names again, so the parameters from the
					// failed attempt must be removed first.
					DataAccessService.ClearParameters();
					Insert(customerAuditHistory, false);
					// The retried call has already set the identifier and cleared the parameters.
					// Returning here keeps this outer call from going on to SetIdentifier with an
					// identifier that is still 0.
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
			
			// DO NOT REMOVE THIS LINE! This call replaces the temporary identifier with
			// the one obtained from the SQL insert.
			customerAuditHistory.SetIdentifier(identifier);			
		}

		#endregion

		#region Update
		
		/// <summary>
		/// Updates the supplied CustomerAuditHistory instance into into the database.
		/// </summary>
		/// <remarks>
		/// If the IsDirty flag is set, the database is updated.
		/// </remarks>
		/// <param name="customerAuditHistory">A valid CustomerAuditHistory type.</param>
		internal virtual void Update(CustomerAuditHistory customerAuditHistory)
		{
			Update(customerAuditHistory, true);
		}
		
		private void Update(CustomerAuditHistory customerAuditHistory, bool reTryOnSqlException)
		{
            ValidateEntity(customerAuditHistory, "customerAuditHistory");
			ValidateLoadSpan(customerAuditHistory.LoadSpan, "customerAuditHistory.LoadSpan");

			// This supports base functionality (inheritance) and if false no save needs to occur for the current object.
            if (!customerAuditHistory.LoadSpan.IsBaseDirty) return;

			StringBuilder stringBuilder = new StringBuilder("UPDATE CUSTOMER_AUDIT_HISTORY SET ");
				
			try
			{
				
				if (customerAuditHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
				{
					if(customerAuditHistory.CreatedDate == DateTime.MinValue)
					{
						DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, customerAuditHistory.CreatedDate);
					}
					stringBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.CreatedDate, " = @CreatedDate,");
				}
				if (customerAuditHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, customerAuditHistory.Entry);
					stringBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.Entry, " = @Entry,");
				}
				if (customerAuditHistory.LoadSpan.Owner.State == LoadSpanState.Dirty)
				{
					if(customerAuditHistory.Owner.IsNew)
					{
						DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, customerAuditHistory.Owner.Identifier);
					}
					stringBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.OwnerIdentifier, " = @OwnerIdentifier,");
				}
				if (customerAuditHistory.LoadSpan.Customer.State == LoadSpanState.Dirty)
				{
					if(customerAuditHistory.Customer.IsNew)
					{
						DataAccessService.AddParameter("@CustomerIdentifier", DataDefinitionsBase.CustomerIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@CustomerIdentifier", DataDefinitionsBase.CustomerIdentifierColumn, customerAuditHistory.Customer.Identifier);
					}
					stringBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.CustomerIdentifier, " = @CustomerIdentifier,");
				}

				stringBuilder.Remove(stringBuilder.Length - 1, 1);
				stringBuilder.Append(" WHERE ID = @identifier");
				
				// The WHERE clause binds to the entity's own identifier, so the UPDATE affects at
				// most the one row with that ID.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, customerAuditHistory.Identifier);
				
				DataAccessService.Execute(CommandType.Text, stringBuilder.ToString());
			}
			catch(SqlException sqlException)
			{
				if(reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", System.Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					DataAccessService.ClearParameters();
					// Nothing follows the retry, so no return is needed. The finally block clears
					// the parameters again after the nested call.
					Update(customerAuditHistory, false);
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

		/// <summary>
		/// Loads an instance of the CustomerAuditHistory base from the database.
		/// </summary>
		/// <param name="customerAuditHistory">A valid CustomerAuditHistory type.</param>
		/// <exception cref="EntryNotFoundException">Thrown when the supplied identifier is not found in the database.</exception>
		protected CustomerAuditHistory Load(CustomerAuditHistoryBase customerAuditHistory)
		{
			ValidateEntity(customerAuditHistory, "customerAuditHistory");
			
			EntityQuery customEntityQuery = new EntityQuery();
			// The WHERE condition refers to @identifier, so the parameter must be added before the
			// nested Load runs its command. It is cleared in the finally block so it does not
			// carry over into the next command.
			customEntityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", "CUSTOMER_AUDIT_HISTORY", "ID");

			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, customerAuditHistory.Identifier);
				return Load(customerAuditHistory, customEntityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Loads an instance of the CustomerAuditHistory base from the database.
		/// </summary>
		/// <param name="customerAuditHistory">A valid CustomerAuditHistory type.</param>
		/// <param name="entityQuery">Query that defines the WHERE and ORDER BY clauses. This is optional.</param>
		/// <exception cref="EntryNotFoundException">Thrown when the supplied identifier is not found in the database.</exception>
		protected CustomerAuditHistory Load(CustomerAuditHistoryBase customerAuditHistory, EntityQuery entityQuery)
		{
			return Load(customerAuditHistory, entityQuery, true);
		}

		private CustomerAuditHistory Load(CustomerAuditHistoryBase customerAuditHistory, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(customerAuditHistory, "customerAuditHistory");

			IDataReader reader = null;
			try
			{	
				reader = GetReader(customerAuditHistory.LoadSpan, entityQuery);

				// A null reader or an empty result counts as "not found" here. The overload that
				// takes only a load span returns null instead of throwing.
				if(reader != null && reader.Read())
				{
					// Only the first row is used; any further rows are ignored.
					return LoadFromReader((CustomerAuditHistory)customerAuditHistory, reader);
				}

				EntryNotFoundException entryNotFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
                entryNotFoundException.AdditionalInformation.Add("Identifier", customerAuditHistory.Identifier.ToString());
                throw entryNotFoundException;
			}
			catch(SqlException sqlException)
			{
				if(reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", System.Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					// The reader is closed before the retry so that only one reader is open at a
					// time. The finally block closes it again after the retry returns.
					if(reader != null)
						reader.Close();
					return Load(customerAuditHistory, entityQuery, false);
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
		/// Loads an instance of the CustomerAuditHistory base from the database.
		/// </summary>
		protected CustomerAuditHistory Load(CustomerAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		private CustomerAuditHistory Load(CustomerAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			try
			{	
				reader = GetReader(loadSpan, entityQuery);

				if(reader != null && reader.Read())
				{
					// If the ID column is NULL, the identifier falls back to 0.
					CustomerAuditHistory customerAuditHistory = new CustomerAuditHistory(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
					return LoadFromReader(customerAuditHistory, reader);
				}

				return null;
			}
			catch(SqlException sqlException)
			{
				if(reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", System.Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					if(reader != null)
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
		
		#region LoadCollection

		/// <summary>
		/// Loads an instance of the CustomerAuditHistoryCollection class with a list of CustomerAuditHistory entities from the database based on the supplied query.
		/// </summary>
		/// <param name="entityQuery">This query contains the WHERE and ORDER BY SQL clauses to execute.</param>
		/// <returns>This will return an empty collection if no entries are found.</returns>
		protected virtual CustomerAuditHistoryCollection LoadCollection(CustomerAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// With no query there is no SqlTimeout to read, so 30 is used, the same default that
			// GetReader uses.
			if(entityQuery != null)			
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			else
				return LoadCollection(loadSpan, entityQuery, 30);			
		}

		/// <summary>
		/// Loads an instance of the CustomerAuditHistoryCollection class with a list of CustomerAuditHistory entities from the database based on the supplied query.
		/// </summary>
		/// <param name="entityQuery">This query contains the WHERE and ORDER BY SQL clauses to execute.</param>
		/// <returns>This will return an empty collection if no entries are found.</returns>
		protected virtual CustomerAuditHistoryCollection LoadCollection(CustomerAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		private CustomerAuditHistoryCollection LoadCollection(CustomerAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			CustomerAuditHistoryCollection customerAuditHistoryCollection = new CustomerAuditHistoryCollection();
			
			try
			{	
				reader = GetReader(loadSpan, entityQuery, commandTimeout);
				
				// The reader.Read() is called once before the loop to check if the reader has any records that will be loaded.
				if(reader != null && reader.Read())
				{
					// IsLoading stays true while the rows are added one by one and is set back to
					// false once the last row is in. With no rows it is never set.
					customerAuditHistoryCollection.IsLoading = true;
					CustomerAuditHistory customerAuditHistory = null;
					do
					{
						customerAuditHistory = new CustomerAuditHistory(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);	
						customerAuditHistoryCollection.Add(LoadFromReader(customerAuditHistory, reader));
					}
					while(reader.Read());

					customerAuditHistoryCollection.IsLoading = false;
				}
				
				return customerAuditHistoryCollection;
			}
			catch(SqlException sqlException)
			{
				if(reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", System.Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					if(reader != null)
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
		
		/// <summary>
		/// Gets the count of all records from the database based on the supplied query.
		/// </summary>
		/// <param name="entityQuery">This query contains the WHERE clause to execute.</param>
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			if(entityQuery != null)
				return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			else
				return GetCollectionCount(entityQuery, 30);
		}
		
		/// <summary>
		/// Gets the count of all records from the database based on the supplied query.
		/// </summary>
		/// <param name="entityQuery">This query contains the WHERE clause to execute.</param>
		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}

		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder sqlQuery = new StringBuilder();
			// The count uses the same joins and WHERE clause as the select, so it matches the
			// unpaged list. Sorting and paging do not apply to a count.
			sqlQuery.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", "CUSTOMER_AUDIT_HISTORY", "ID");

			if (entityQuery != null)
			{
				sqlQuery.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				sqlQuery.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			try
			{
				// COUNT returns an int in SQL Server, so the scalar is cast directly.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, sqlQuery.ToString(), commandTimeout);
			}
			catch(SqlException sqlException)
			{
				if(reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", System.Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}			
		}
		
		#endregion
		
		#region SQL Query Methods
		/// <summary>
		/// Gets an IDataReader with the results of a sql select based on the supplied EntityQuery.
		/// </summary>
		/// <returns>A IDataReader with the CustomerAuditHistory entry if found, otherwise null.</returns>
		[SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", MessageId = "reader")]
		protected IDataReader GetReader(CustomerAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// The command timeout defaults to 30 when none is given.
			return GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Gets an IDataReader with the results of a sql select based on the supplied EntityQuery.
		/// </summary>
		/// <returns>A IDataReader with the CustomerAuditHistory entry if found, otherwise null.</returns>
		[SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", MessageId = "reader")]
		protected IDataReader GetReader(CustomerAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			IDataReader reader = null;
			string selectSql = GetSelectStatement(loadSpan, entityQuery);			
			// The reader is returned still open, and ownership passes to the caller, which must
			// close it. This is also why the dispose warning is suppressed here.
			DataAccessService.Execute(CommandType.Text, selectSql, out reader, commandTimeout);
			
			return reader;			
		}				
		
		/// <summary>
		/// Loads an instance of the CustomerAuditHistory class from the supplied IDataReader.
		/// </summary>
		/// <param name="reader">A valid IDataReader instance.</param>
		protected CustomerAuditHistory LoadFromReader(CustomerAuditHistory customerAuditHistory, IDataReader reader)
		{
			ValidateEntity(customerAuditHistory, "customerAuditHistory");
			
			// When LoadProperties is false, the entity is returned as it came in and the row's
			// values are ignored.
			if(customerAuditHistory.LoadSpan.LoadProperties)
			{
				// The loading status is set to true while values from the row are assigned and set
				// back to false after the last one.
				customerAuditHistory.SetLoadingStatus(true);

				// Properties that are dirty are skipped so that unsaved in-memory values are not
				// overwritten by database values. These conditions must stay identical to those in
				// GetColumnsToSelect, because a skipped column is not in the result set at all.
				if ((customerAuditHistory.LoadSpan.CreatedDate.Load) & (customerAuditHistory.LoadSpan.CreatedDate.State != LoadSpanState.Dirty) )
				{
				customerAuditHistory.CreatedDate = DataAccessHelper.GetValueFromReader(reader, "DT_CREATED", DateTime.MinValue);   
				}
				if ((customerAuditHistory.LoadSpan.Entry.Load) & (customerAuditHistory.LoadSpan.Entry.State != LoadSpanState.Dirty) )
				{
				customerAuditHistory.Entry = DataAccessHelper.GetValueFromReader(reader, "ENTRY", string.Empty);   
				}
				int foreignIdentifier = 0;
				if ((customerAuditHistory.LoadSpan.Owner.Load) & (customerAuditHistory.LoadSpan.Owner.State != LoadSpanState.Dirty) )
				{
				foreignIdentifier = DataAccessHelper.GetValueFromReader(reader, "ID_OWNER", 0);
				// A foreign key of 0 means NULL or an absent value, and the property then gets an
				// empty SupportRepresentative. A matching identifier keeps the existing instance.
				// A different identifier replaces it with a new one that carries only the
				// identifier.
				if(foreignIdentifier > 0)
				{
					if(foreignIdentifier != customerAuditHistory.Owner.Identifier)
						customerAuditHistory.Owner = new SupportRepresentative(foreignIdentifier);
				}
				else
				{
					customerAuditHistory.Owner = new SupportRepresentative();
				}
				}
				if ((customerAuditHistory.LoadSpan.Customer.Load) & (customerAuditHistory.LoadSpan.Customer.State != LoadSpanState.Dirty) )
				{
				foreignIdentifier = DataAccessHelper.GetValueFromReader(reader, "ID_CUSTOMER", 0);
				if(foreignIdentifier > 0)
				{
					if(foreignIdentifier != customerAuditHistory.Customer.Identifier)
						customerAuditHistory.Customer = new Customer(foreignIdentifier);
				}
				else
				{
					customerAuditHistory.Customer = new Customer();
				}
				}
				customerAuditHistory.SetLoadingStatus(false);
			}
			return customerAuditHistory;
		}
		
		/// <summary>
		/// Gets a select statement based on the supplied EntityQuery.
		/// </summary>
		/// <returns>A string with the entire sql select statement.</returns>
		protected string GetSelectStatement(CustomerAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			StringBuilder sqlQuery = new StringBuilder("SELECT ");
				
			string columnsClause = GetColumnsToSelect(loadSpan);
			sqlQuery.Append(columnsClause);
			
			if(entityQuery != null && entityQuery.EnablePaging)
			{
				// The row number is computed in the inner query, in the same pass as the joins and
				// the WHERE clause, so paging counts only the filtered rows.
				sqlQuery.Append(", ROW_NUMBER() OVER(ORDER BY ");
				
				// ROW_NUMBER() OVER requires an ORDER BY, so ID is the fallback ordering when no
				// sort expression is given.
				if(String.IsNullOrEmpty(entityQuery.SortExpression))
				{
					sqlQuery.Append(string.Format("{0}.{1}", "CUSTOMER_AUDIT_HISTORY", "ID"));
				}
				else
				{
					sqlQuery.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));	
				}
				sqlQuery.Append(") as RowNum");
			}
			
			// The trailing space lets the join and WHERE text be appended directly after the table
			// name.
			sqlQuery.AppendFormat(" FROM {0} ", "CUSTOMER_AUDIT_HISTORY");
			
			if (entityQuery != null)
			{
				sqlQuery.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				sqlQuery.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}
			
			if(entityQuery != null) 
			{
				// ORDER BY is added only when paging is off. When paging is on, the sort
				// expression goes into ROW_NUMBER() OVER instead, and the query is wrapped in a
				// derived table, where SQL Server rejects a plain ORDER BY.
				if((!String.IsNullOrEmpty(entityQuery.SortExpression)) && (!entityQuery.EnablePaging))
					sqlQuery.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}
			
			if(entityQuery != null) 
			{
				if(entityQuery.EnablePaging)
				{
					// RowNum cannot be filtered in the same SELECT that defines it, so the query
					// built so far becomes a derived table. The derived table is aliased
					// CUSTOMER_AUDIT_HISTORY, which lets the repeated column list, with its
					// table-prefixed names, resolve against it. The outer SELECT lists only those
					// columns, so RowNum is not returned.
					sqlQuery.Insert(0, string.Format("SELECT {0} FROM (", columnsClause));
					// ROW_NUMBER counts from 1 while StartRowIndex counts from 0, so the bounds
					// are shifted by one. For example, StartRowIndex 20 and MaximumRows 10 give
					// "RowNum BETWEEN 21 AND 30", which is rows 21 through 30 of the sorted set.
					sqlQuery.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", "CUSTOMER_AUDIT_HISTORY", (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
				}
			}
			
			return sqlQuery.ToString();
		}
		
		/// <summary>
		/// Gets a select statement columns based on the supplied load span.
		/// </summary>
		/// <returns>A string with the comma seperated columns to be selected.</returns>
		protected string GetColumnsToSelect(CustomerAuditHistoryLoadSpan loadSpan)
		{
			StringBuilder stringBuilder = new StringBuilder();

			// ID is always selected first. This means the optional columns can each start with ",
			// ", and readers can always read "ID".
			stringBuilder.AppendFormat("{0}.{1}", "CUSTOMER_AUDIT_HISTORY", "ID");

			// A dirty property is not selected, so LoadFromReader never reads it; see the matching
			// conditions there.
			if((loadSpan.CreatedDate.Load) & (loadSpan.CreatedDate.State != LoadSpanState.Dirty))
				stringBuilder.AppendFormat(", {0}.[{1}]", "CUSTOMER_AUDIT_HISTORY", DataDefinitionsBase.CreatedDate);
			
			if((loadSpan.Entry.Load) & (loadSpan.Entry.State != LoadSpanState.Dirty))
				stringBuilder.AppendFormat(", {0}.[{1}]", "CUSTOMER_AUDIT_HISTORY", DataDefinitionsBase.Entry);
			
			if((loadSpan.Owner.Load) & (loadSpan.Owner.State != LoadSpanState.Dirty))
				stringBuilder.AppendFormat(", {0}.[{1}]", "CUSTOMER_AUDIT_HISTORY", DataDefinitionsBase.OwnerIdentifier);
			
			if((loadSpan.Customer.Load) & (loadSpan.Customer.State != LoadSpanState.Dirty))
				stringBuilder.AppendFormat(", {0}.[{1}]", "CUSTOMER_AUDIT_HISTORY", DataDefinitionsBase.CustomerIdentifier);
			
			return stringBuilder.ToString();
		}
		#endregion SQL Query Methods
	
		#region Class DataDefinitionsBase
		
		/// <summary>
		/// This class contains the definition for all of the columns in CUSTOMER_AUDIT_HISTORY.
		/// </summary>
		internal class DataDefinitionsBase
		{
		    #region Public Static Readonly ColumnInfo instances
			
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);
			public static readonly ColumnInfo CreatedDateColumn = new ColumnInfo("DT_CREATED", ParameterType.DateTime, 8);
			public static readonly ColumnInfo EntryColumn = new ColumnInfo("ENTRY", ParameterType.String);
			public static readonly ColumnInfo OwnerIdentifierColumn = new ColumnInfo("ID_OWNER", ParameterType.Int32);
			public static readonly ColumnInfo CustomerIdentifierColumn = new ColumnInfo("ID_CUSTOMER", ParameterType.Int32);

			#endregion
			
			#region Public Constants
			
			/// <summary>Represents database table CUSTOMER_AUDIT_HISTORY.</summary>
			public const string Table = "CUSTOMER_AUDIT_HISTORY";

			/// <summary>Represents database column ID in table CUSTOMER_AUDIT_HISTORY.</summary>
			public const string Identifier = "ID";

			/// <summary>Represents database column DT_CREATED in table CUSTOMER_AUDIT_HISTORY.</summary>
			public const string CreatedDate = "DT_CREATED";

			/// <summary>Represents database column ENTRY in table CUSTOMER_AUDIT_HISTORY.</summary>
			public const string Entry = "ENTRY";

			/// <summary>Represents database column ID_OWNER in table CUSTOMER_AUDIT_HISTORY.</summary>
			public const string OwnerIdentifier = "ID_OWNER";

			/// <summary>Represents database column ID_CUSTOMER in table CUSTOMER_AUDIT_HISTORY.</summary>
			public const string CustomerIdentifier = "ID_CUSTOMER";

			#endregion
			
			#region ResolvePropertyName
			
			/// <summary>
			/// This static method resolves the name of a define property (which would match the name of the 
			/// corresponding CustomerAuditHistory class property
			/// to the name of the mathing column name in the CUSTOMER_AUDIT_HISTORY 
			/// database table. If tableAlias is supplied via the tableAlias parameter then
			/// it will use the table alias for matching column name which is useful when joins are used in a query.
			/// If no tableAlias is supplied then the default table name will be used which is determined by
			/// the Table constant
			/// </summary>
			/// <param name="valueContainingPropertyName">Can be a property name by itself or with a child property. Examples of valid value
			/// are "CustomerAuditHistoryId" or "CustomerAuditHistoryId ASC" or "CustomerAuditHistoryId ASC, Name DESC, ...n"
			/// </param>
			/// <param name="tableAlias">Table alias may be null, empty or a valid table alias.</param>
			/// <returns>A fully resolved sql column name. For example calling this method may resolve "AccountId ASC"
			/// to a value of "[AccountId] ASC".
			/// </returns>
			/// <exception cref="NotSupportedException">Thrown if no match on the property can be found.</exception>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{

				if(string.IsNullOrEmpty(tableAlias))
					tableAlias = Table;

				// Without an alias, the table name is used as the prefix. For example,
				// "CreatedDate DESC" resolves to "CUSTOMER_AUDIT_HISTORY.DT_CREATED DESC".
				string stringFormat = tableAlias + ".{0}";

                // First we try to check to see if we are dealing with any foreign properties.
                if (valueContainingPropertyName.StartsWith("Owner."))
                {
					valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", string.Empty);
					// The alias is built as "<table>__ID_OWNER" and must match the alias that
					// AddJoinsForPropertyName gives the joined table. Otherwise the resolved
					// column refers to a table that is not in the query.
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, DataDefinitionsBase.OwnerIdentifier));
                }
                if (valueContainingPropertyName.StartsWith("Customer."))
                {
					valueContainingPropertyName = valueContainingPropertyName.Replace("Customer.", string.Empty);
					return CustomerProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", CustomerProviderBase.DataDefinitionsBase.Table, DataDefinitionsBase.CustomerIdentifier));
                }

				// Matching an exact name, or a name followed by a space, lets sort directions
				// through ("Identifier ASC" becomes "CUSTOMER_AUDIT_HISTORY.ID ASC"). It also
				// rejects a longer name that merely starts with "Identifier".
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", string.Format(stringFormat, Identifier));
				}
				
				if (valueContainingPropertyName.Equals("CreatedDate") || valueContainingPropertyName.StartsWith("CreatedDate "))
				{
					return valueContainingPropertyName.Replace("CreatedDate", string.Format(stringFormat, CreatedDate));
				}
				
				if (valueContainingPropertyName.Equals("Entry") || valueContainingPropertyName.StartsWith("Entry "))
				{
					return valueContainingPropertyName.Replace("Entry", string.Format(stringFormat, Entry));
				}
				
				// Only Identifier, CreatedDate, Entry and the Owner. and Customer. paths resolve.
				// Any other name, including "Owner" without a dot, ends up here.
				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));         

			}			
			#endregion			

			#region AddJoinsForPropertyName
			
			/// <summary>
			/// This static method determines which joins are needed for the passed in
			/// valueContainingPropertyName and adds that to the list of joins which can be used to perform the 
			/// query.
			/// </summary>
			/// <param name="valueContainingPropertyName">Example "AccountId ASC", "Name"</param>
			/// <param name="joins">This is the list of joins that will be used to to return as a string.</param>
			/// <param name="innerJoin">True if you need to build the string so as to use an inner join otherwise false to use a left outer join.</param>
			/// <param name="tableAlias">Table alias may be null, empty or a valid table alias.</param>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				if(string.IsNullOrEmpty(tableAlias))
					tableAlias = Table;

                if (valueContainingPropertyName.StartsWith("Owner."))
                {
                    string joinTableAlias = string.Format("{0}__{1}", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, DataDefinitionsBase.OwnerIdentifier);
                    // A join is added only once per alias, so sorting or filtering on several
                    // properties of the same related table does not join that table twice.
                    if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
                        joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, DataDefinitionsBase.OwnerIdentifier, DataDefinitionsBase.Identifier));

					valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", string.Empty);
					// The remaining path is passed on with the join alias, so nested properties
					// can add their own joins beneath this one.
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                }
                if (valueContainingPropertyName.StartsWith("Customer."))
                {
                    string joinTableAlias = string.Format("{0}__{1}", CustomerProviderBase.DataDefinitionsBase.Table, DataDefinitionsBase.CustomerIdentifier);
                    if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
                        joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", CustomerProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, DataDefinitionsBase.CustomerIdentifier, DataDefinitionsBase.Identifier));

					valueContainingPropertyName = valueContainingPropertyName.Replace("Customer.", string.Empty);
					CustomerProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                }
			}

			#endregion			
		}
		#endregion Class DataDefinitionsBase
    }
}
