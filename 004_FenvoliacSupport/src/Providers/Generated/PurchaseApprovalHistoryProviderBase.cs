#pragma warning disable 1591
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.cSupport.Providers.Generated;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;
using ParameterType=Fenvolia.Data.Access.ParameterType;

#endregion

namespace Fenvolia.cSupport.Providers.Generated {
  /// <summary>
	/// This is an ADO.Net data provider for the <see cref="PurchaseApprovalHistory"/> entity type.
	/// </summary>
	internal abstract class PurchaseApprovalHistoryProviderBase:ProviderBase {
		#region Public Methods

		/// <summary>
		/// This method which loads an entity based on the 
		/// supplied identifier.
		/// </summary>
		/// <param name="identifier">The identifier of this entity.</param>
		/// <param name="loadSpan">Specifies if we should eager load child entities or not.</param>
		/// <returns>The <see cref="PurchaseApprovalHistory"/> entity found in the data store that
		/// uniquely matches the supplied identifier.</returns>
		internal virtual PurchaseApprovalHistory Get(Int32 identifier, PurchaseApprovalHistoryLoadSpan loadSpan) {
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			// Load throws EntryNotFoundException when no row has this identifier, so Get never
			// returns null.
			PurchaseApprovalHistory entity = new PurchaseApprovalHistory(identifier, loadSpan);
			return Load(entity);
		}

		/// <summary>
		/// This method which loads an entity for DataSet purposes.
		/// </summary>
		/// <param name="purchaseApprovalHistory">The entity to load.</param>
		internal virtual void Fill(PurchaseApprovalHistoryBase purchaseApprovalHistory) {
			Load(purchaseApprovalHistory);
		}

		/// <summary>
		/// Inserts the supplied entity into the data store as a new record.
		/// </summary>
		/// <param name="purchaseApprovalHistory">The entity to insert.</param>
		internal virtual void Insert(PurchaseApprovalHistory purchaseApprovalHistory) {
			Insert(purchaseApprovalHistory, true);
		}

		private void Insert(PurchaseApprovalHistory purchaseApprovalHistory, bool reTryOnSqlException) {
			ValidateEntity(purchaseApprovalHistory, "purchaseApprovalHistory", false);
			ValidateLoadSpan(purchaseApprovalHistory.LoadSpan, "purchaseApprovalHistory.LoadSpan");

			Int32 identifier = 0;
			try {
				StringBuilder insertBuilder = new StringBuilder("INSERT INTO PURCHASE_APPROVAL_HISTORY");
				if(purchaseApprovalHistory.LoadSpan.IsDirty) {
					insertBuilder.Append(" (");

					StringBuilder valueBuilder = new StringBuilder(" VALUES (");
					if(purchaseApprovalHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty) {
						// DateTime.MinValue stands for "no date" and is stored as NULL;
						// LoadFromReader turns NULL back into DateTime.MinValue, so the value
						// round-trips. A SQL Server datetime column also cannot hold year 1.
						if(purchaseApprovalHistory.CreatedDate == DateTime.MinValue) {
							DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
						}
						else {
							DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, purchaseApprovalHistory.CreatedDate);
						}
						insertBuilder.AppendFormat("[{0}],", DataDefinitionsBase.CreatedDate);
						valueBuilder.Append("@CreatedDate,");
					}
					if(purchaseApprovalHistory.LoadSpan.Entry.State == LoadSpanState.Dirty) {
						if(purchaseApprovalHistory.Entry == null) {
							DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, DBNull.Value);
						}
						else {
							DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, purchaseApprovalHistory.Entry);
						}
						insertBuilder.AppendFormat("[{0}],", DataDefinitionsBase.Entry);
						valueBuilder.Append("@Entry,");
					}
					if(purchaseApprovalHistory.LoadSpan.PurchaseNumber.State == LoadSpanState.Dirty) {
						if(purchaseApprovalHistory.PurchaseNumber == null) {
							DataAccessService.AddParameter("@PurchaseNumber", DataDefinitionsBase.PurchaseNumberColumn, DBNull.Value);
						}
						else {
							DataAccessService.AddParameter("@PurchaseNumber", DataDefinitionsBase.PurchaseNumberColumn, purchaseApprovalHistory.PurchaseNumber);
						}
						insertBuilder.AppendFormat("[{0}],", DataDefinitionsBase.PurchaseNumber);
						valueBuilder.Append("@PurchaseNumber,");
					}
					if(purchaseApprovalHistory.LoadSpan.Owner.State == LoadSpanState.Dirty) {
						// An owner that has not been saved has no database identifier, so it is
						// stored as NULL, the same as a missing owner.
						if(purchaseApprovalHistory.Owner == null || purchaseApprovalHistory.Owner.IsNew) {
							DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
						}
						else {
							DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, purchaseApprovalHistory.Owner.Identifier);
						}
						insertBuilder.AppendFormat("[{0}],", DataDefinitionsBase.OwnerIdentifier);
						valueBuilder.Append("@OwnerIdentifier,");
					}
					// Every column appended above ends with a comma; this strips the last one from
					// both lists.
					insertBuilder.Remove(insertBuilder.Length - 1, 1);
					valueBuilder.Remove(valueBuilder.Length - 1, 1);
					valueBuilder.Append(")");
					insertBuilder.Append(")");
					insertBuilder.Append(valueBuilder.ToString());
				}
				else {
					insertBuilder.Append(" DEFAULT VALUES");
				}
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int, 4);
				// SCOPE_IDENTITY returns the identity created in this statement's scope, so
				// identities made by triggers on other tables do not end up in @identifier.
				insertBuilder.Append(" SET @identifier = SCOPE_IDENTITY()");
				DataAccessService.Execute(CommandType.Text, insertBuilder.ToString());
				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch(SqlException e) {
				// Only SQL Server error 1205, raised when this session is chosen as a deadlock
				// victim and its work is rolled back, is retried, and only once: the retry passes
				// false, so a second failure is rethrown.
				if(reTryOnSqlException && (e.Number == 1205)){
				    LoggingManager.Publish(
				      string.Format(
				        "A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}",
				        Environment.NewLine,
				        ExceptionManager.BuildMessage(e)), 
				      LogEntryLevel.Warning);
				  // Parameters of the failed attempt are cleared first, because the retry adds
				  // every parameter again on the same DataAccessService.
				  DataAccessService.ClearParameters();
				  Insert(purchaseApprovalHistory, false);
				  return;
				} else {
				    throw;
				}
			}
			finally {
				// Runs after success and after a rethrow alike, so parameters never carry over to
				// the next command.
				DataAccessService.ClearParameters();
			}

			purchaseApprovalHistory.SetIdentifier(identifier);
		}

		/// <summary>
		/// Updates the supplied entity in the data store.
		/// </summary>
		/// <param name="purchaseApprovalHistory">The entity is update.</param>
		internal virtual void Update(PurchaseApprovalHistory purchaseApprovalHistory) {
			Update(purchaseApprovalHistory, true);
		}

		private void Update(PurchaseApprovalHistory purchaseApprovalHistory, bool reTryOnSqlException) {
			ValidateEntity(purchaseApprovalHistory, "purchaseApprovalHistory");
			ValidateLoadSpan(purchaseApprovalHistory.LoadSpan, "purchaseApprovalHistory.LoadSpan");
			// When no base property has changed, no statement is sent.
			if(!((PurchaseApprovalHistoryLoadSpanBase)purchaseApprovalHistory.LoadSpan).IsBaseDirty) return;

			StringBuilder updateBuilder = new StringBuilder("UPDATE PURCHASE_APPROVAL_HISTORY SET ");
			try {
				if(purchaseApprovalHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty) {
					if(purchaseApprovalHistory.CreatedDate == DateTime.MinValue) {
						DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
					}
					else {
						DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, purchaseApprovalHistory.CreatedDate);
					}
					updateBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.CreatedDate, " = @CreatedDate,");
				}
				if(purchaseApprovalHistory.LoadSpan.Entry.State == LoadSpanState.Dirty) {
					DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, purchaseApprovalHistory.Entry);
					updateBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.Entry, " = @Entry,");
				}
				if(purchaseApprovalHistory.LoadSpan.PurchaseNumber.State == LoadSpanState.Dirty) {
					DataAccessService.AddParameter("@PurchaseNumber", DataDefinitionsBase.PurchaseNumberColumn, purchaseApprovalHistory.PurchaseNumber);
					updateBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.PurchaseNumber, " = @PurchaseNumber,");
				}
				if(purchaseApprovalHistory.LoadSpan.Owner.State == LoadSpanState.Dirty) {
					// Owner is dereferenced without a null check here, so a dirty Owner must be
					// set; an unsaved one is stored as NULL.
					if(purchaseApprovalHistory.Owner.IsNew) {
						DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
					}
					else {
						DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, purchaseApprovalHistory.Owner.Identifier);
					}
					updateBuilder.AppendFormat("[{0}]{1}", DataDefinitionsBase.OwnerIdentifier, " = @OwnerIdentifier,");
				}
				// Strips the comma after the last SET assignment.
				updateBuilder.Remove(updateBuilder.Length - 1, 1);
				updateBuilder.Append(" WHERE ID = @identifier");
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, purchaseApprovalHistory.Identifier);
				DataAccessService.Execute(CommandType.Text, updateBuilder.ToString());
			}
			catch(SqlException e) {
				if(reTryOnSqlException && (e.Number == 1205)){
				    LoggingManager.Publish(
				      string.Format(
				        "A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}",
				        Environment.NewLine,
				        ExceptionManager.BuildMessage(e)), 
				      LogEntryLevel.Warning);		
				  DataAccessService.ClearParameters();
				  Update(purchaseApprovalHistory, false);
				} else {
				    throw;
				}
			}
			finally {
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// This method loads the values for the supplied entity object.
		/// </summary>
		/// <param name="purchaseApprovalHistory"> The PurchaseApprovalHistory entity to load.</param>
		/// <returns>The <see cref="PurchaseApprovalHistory"/> entity with the loaded values.</returns>
		protected PurchaseApprovalHistory Load(PurchaseApprovalHistoryBase purchaseApprovalHistory) {
			ValidateEntity(purchaseApprovalHistory, "purchaseApprovalHistory");

			EntityQuery query = new EntityQuery();
			// The condition refers to @identifier, which must be added before the load runs and is
			// cleared afterwards so later commands on the service start with no parameters.
			query.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			try {
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, purchaseApprovalHistory.Identifier);
				return Load(purchaseApprovalHistory, query);
			}
			finally {
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// This method loads the values for the supplied entity object.
		/// </summary>
		/// <param name="purchaseApprovalHistory">The PurchaseApprovalHistory entity to load.</param>
		/// <param name="entityQuery">An EntityQuery instance.</param>
		/// <returns>The <see cref="PurchaseApprovalHistory"/> entity with the loaded values.</returns>
		protected PurchaseApprovalHistory Load(PurchaseApprovalHistoryBase purchaseApprovalHistory, EntityQuery entityQuery) {
		  return Load(purchaseApprovalHistory, entityQuery, true);
		}
		
    private PurchaseApprovalHistory Load(PurchaseApprovalHistoryBase purchaseApprovalHistory, EntityQuery entityQuery, bool reTryOnSqlException) {
			ValidateEntity(purchaseApprovalHistory, "purchaseApprovalHistory");

			IDataReader reader = null;
			try {
				reader = GetReader(purchaseApprovalHistory.LoadSpan, entityQuery);
				if(reader != null && reader.Read()) {
					// Only the first row is used. The cast throws InvalidCastException if the
					// entity is not a PurchaseApprovalHistory.
					return LoadFromReader((PurchaseApprovalHistory)purchaseApprovalHistory, reader);
				}

				// Unlike the load by LoadSpan, which returns null, a missing row here is an error
				// that carries the identifier in AdditionalInformation.
				EntryNotFoundException exception = new EntryNotFoundException("No entry was found for the supplied Identifier.");
				exception.AdditionalInformation.Add("Identifier", purchaseApprovalHistory.Identifier.ToString());
				throw exception;
			}
			catch(SqlException e) {
				if(reTryOnSqlException && (e.Number == 1205)){
				    LoggingManager.Publish(
				      string.Format(
				        "A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
				        Environment.NewLine,
				        ExceptionManager.BuildMessage(e)), 
				      LogEntryLevel.Warning);
              // The reader is closed before the retry opens a new one.
              if(reader != null) {
                reader.Close();
              }
				  return Load(purchaseApprovalHistory, entityQuery, false);
				} else {
				    throw;
				}
			}
			finally {
				if(reader != null) {
					reader.Close();
				}
			}
		}
		
		/// <summary>
		/// This method loads the values into a PurchaseApprovalHistory from the LoadSpan parameter provided.
		/// </summary>
		/// <param name="loadSpan">The LoadSpan used to load the entity.</param>
		/// <param name="entityQuery">An EntityQuery instance.</param>
		/// <returns>The <see cref="PurchaseApprovalHistory"/> entity with the loaded values.</returns>
		protected PurchaseApprovalHistory Load(PurchaseApprovalHistoryLoadSpan loadSpan, EntityQuery entityQuery) {
		  return Load(loadSpan, entityQuery, true);
		}
		
    private PurchaseApprovalHistory Load(PurchaseApprovalHistoryLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException) {
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			try {
				reader = GetReader(loadSpan, entityQuery);
				if(reader != null && reader.Read()) {
				    PurchaseApprovalHistory entity = new PurchaseApprovalHistory(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
					return LoadFromReader(entity, reader);
				}

				// No matching row gives null, not an exception.
				return null;
			}
			catch(SqlException e) {
				if(reTryOnSqlException && (e.Number == 1205)){
				    LoggingManager.Publish(
				      string.Format(
				        "A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
				        Environment.NewLine,
				        ExceptionManager.BuildMessage(e)), 
				      LogEntryLevel.Warning);
              if(reader != null) {
                reader.Close();
              }
				  return Load(loadSpan, entityQuery, false);
				} else {
				    throw;
				}
			}
			finally {
				if(reader != null) {
					reader.Close();
				}
			}
		}

        /// <summary>
		/// This method loads a collection of entities from the data store.
		/// </summary>
		/// <param name="loadSpan">An LoadSpan.</param>
		/// <param name="entityQuery">An EntityQuery instance.</param>
		/// <returns>A <see cref="PurchaseApprovalHistoryCollection"/> containing all entities found which 
		/// match the search criteria.</returns>
		protected virtual PurchaseApprovalHistoryCollection LoadCollection(PurchaseApprovalHistoryLoadSpan loadSpan, EntityQuery entityQuery) {
		  // The query's own SqlTimeout applies. Without a query, the default of 30 seconds is used
		  // and every entry is loaded.
		  if(entityQuery != null) {
		    return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
		  }		    
			
			return LoadCollection(loadSpan, entityQuery, 30); // Default SQL command timout of 30 seconds
		}

		/// <summary>
		/// This method loads a collection of entities from the data store.
		/// </summary>
		/// <param name="loadSpan">An LoadSpan.</param>
		/// <param name="entityQuery">An EntityQuery instance.</param>
		/// <param name="commandTimeout">The SQL command timeout in seconds.</param>
		/// <returns>A <see cref="PurchaseApprovalHistoryCollection"/> containing all entities found which 
		/// match the search criteria.</returns>
		protected virtual PurchaseApprovalHistoryCollection LoadCollection(PurchaseApprovalHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout) {
		  return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}
		
    private PurchaseApprovalHistoryCollection LoadCollection(PurchaseApprovalHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException) {
      ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			
			PurchaseApprovalHistoryCollection collection = new PurchaseApprovalHistoryCollection();
			try {
				reader = GetReader(loadSpan, entityQuery, commandTimeout);
				if(reader != null && reader.Read()) {
				  // IsLoading is true only while rows are being added. An empty result returns an
				  // empty collection, never null.
				  collection.IsLoading = true;
				  PurchaseApprovalHistory entity = null;
					do {
						entity = new PurchaseApprovalHistory(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);						
						collection.Add(LoadFromReader(entity, reader));
					}
					while(reader.Read());

					collection.IsLoading = false;
				}

				return collection;
			}
			catch(SqlException e) {
				if(reTryOnSqlException && (e.Number == 1205)){
				    LoggingManager.Publish(
				      string.Format(
				        "A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
				        Environment.NewLine,
				        ExceptionManager.BuildMessage(e)), 
				      LogEntryLevel.Warning);
              if(reader != null) {
                reader.Close();
              }
				  return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				} else {
				    throw;
				}
			}
			finally {
				if(reader != null) {
					reader.Close();
				}
			}
		}
		
		/// <summary>
		/// This method loads the number of entities expected to be retrieved for the supplied EntityQuery.
		/// </summary>
		/// <param name="entityQuery">An EntityQuery instance.</param>
		/// <returns>Number of entities expected to be retrieved.</returns>
		internal int GetCollectionCount(EntityQuery entityQuery) {
		  		  
		  // Without a query, the count covers the whole table with the 30-second default.
		  if(entityQuery != null) {
		    return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
		  }		    
			
			return GetCollectionCount(entityQuery, 30); // Default SQL command timout of 30 seconds
		}
		
		/// <summary>
		/// This method loads the number of entities expected to be retrieved for the supplied EntityQuery.
		/// </summary>
		/// <param name="entityQuery">An EntityQuery instance.</param>
		/// <param name="commandTimeout">The SQL command timeout in seconds.</param>
		/// <returns>Number of entities expected to be retrieved.</returns>
		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout) {
		  return GetCollectionCount(entityQuery, commandTimeout, true);
		}
		
    private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException) {

			StringBuilder selectBuilder = new StringBuilder();
		  // The count uses the same joins and WHERE clause as the select but no sort or paging, so
		  // it gives the total behind all pages.
		  selectBuilder.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
		  
		  if(entityQuery != null) {
        selectBuilder.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
        selectBuilder.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));		    
		  }
		  
			try {
				// COUNT returns a SQL int, which arrives boxed as Int32.
				return (Int32)DataAccessService.ExecuteScalar(CommandType.Text, selectBuilder.ToString(), commandTimeout);
			}
			catch(SqlException e) {
				if(reTryOnSqlException && (e.Number == 1205)){
				    LoggingManager.Publish(
				      string.Format(
				        "A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
				        Environment.NewLine,
				        ExceptionManager.BuildMessage(e)), 
				      LogEntryLevel.Warning);
				  return GetCollectionCount(entityQuery, commandTimeout, false);
				} else {
				    throw;
				}
			}
		}	
		
		/// <summary>
		/// This method returns a data reader and loads the data requested.
		/// </summary>
		/// <param name="loadSpan">The LoadSpan for an PurchaseApprovalHistory instance.</param>
		/// <param name="entityQuery">An EntityQuery instance.</param>
		/// <returns>A <see cref="IDataReader"/> containing the data requested.</returns>
		protected IDataReader GetReader(PurchaseApprovalHistoryLoadSpan loadSpan, EntityQuery entityQuery) {
		  // Single-entity loads come through here, so they always use 30 seconds whatever
		  // SqlTimeout the query holds.
		  return GetReader(loadSpan, entityQuery, 30); // Default SQL command timout of 30 seconds
		}

		/// <summary>
		/// This method returns a data reader and loads the data requested.
		/// </summary>
		/// <param name="loadSpan">The LoadSpan for an PurchaseApprovalHistory instance.</param>
		/// <param name="entityQuery">An EntityQuery instance.</param>
		/// <param name="commandTimeout">The SQL command timeout in seconds.</param>
		/// <returns>A <see cref="IDataReader"/> containing the data requested.</returns>
		protected IDataReader GetReader(PurchaseApprovalHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout) {
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			string selectStatment = GetSelectStatement(loadSpan, entityQuery);
			DataAccessService.Execute(CommandType.Text, selectStatment, out reader, commandTimeout);
			return reader;
		}

		/// <summary>
		/// This method loads the values for the supplied entity object.
		/// </summary>
		/// <param name="purchaseApprovalHistory">The PurchaseApprovalHistory entity to load.</param>
		/// <param name="reader">Contains the data needed to load this entity.</param>
		/// <returns>The <see cref="PurchaseApprovalHistory"/> entity with the loaded values.</returns>
		protected PurchaseApprovalHistory LoadFromReader(PurchaseApprovalHistory purchaseApprovalHistory, IDataReader reader) {
			ValidateEntity(purchaseApprovalHistory, "purchaseApprovalHistory");

			if(purchaseApprovalHistory.LoadSpan.LoadProperties) {
				// The assignments below happen while the entity is in loading status, which is
				// switched off after the last one.
				purchaseApprovalHistory.SetLoadingStatus(true);
				if(purchaseApprovalHistory.LoadSpan.CreatedDate.Load && purchaseApprovalHistory.LoadSpan.CreatedDate.State != LoadSpanState.Dirty) {
					purchaseApprovalHistory.CreatedDate = DataAccessHelper.GetValueFromReader(reader, "DT_CREATED", DateTime.MinValue);
				}
				if(purchaseApprovalHistory.LoadSpan.Entry.Load && purchaseApprovalHistory.LoadSpan.Entry.State != LoadSpanState.Dirty) {
					purchaseApprovalHistory.Entry = DataAccessHelper.GetValueFromReader(reader, "ENTRY", string.Empty);
				}
				if(purchaseApprovalHistory.LoadSpan.PurchaseNumber.Load && purchaseApprovalHistory.LoadSpan.PurchaseNumber.State != LoadSpanState.Dirty) {
					purchaseApprovalHistory.PurchaseNumber = DataAccessHelper.GetValueFromReader(reader, "PURCHASE_NUMBER", string.Empty);
				}
				Int32 ownerIdentifier = 0;
				if(purchaseApprovalHistory.LoadSpan.Owner.Load && purchaseApprovalHistory.LoadSpan.Owner.State != LoadSpanState.Dirty) {
				    // A NULL ID_OWNER reads as 0.
				    ownerIdentifier = DataAccessHelper.GetValueFromReader(reader, "ID_OWNER", 0);
					// For a positive id, the current Owner is kept when it already has that
					// identifier, so Owner must not be null on this path. Otherwise it is replaced
					// by a representative that holds only the identifier.
					if(ownerIdentifier > 0) {
						if(ownerIdentifier != purchaseApprovalHistory.Owner.Identifier) {
							purchaseApprovalHistory.Owner = new SupportRepresentative(ownerIdentifier);
						}
					}
					else {
						// Zero or a negative id means no owner; an empty, unsaved representative
						// is set instead of null.
						purchaseApprovalHistory.Owner = new SupportRepresentative();
					}
				}

				purchaseApprovalHistory.SetLoadingStatus(false);
			}

			return purchaseApprovalHistory;
		}

		/// <summary>
		/// Generates the SQL SELECT statment based on the supplied LoadSpan.
		/// </summary>
		/// <param name="loadSpan">Contains a list of properties to select.</param>		
		/// <param name="entityQuery">An EntityQuery instance.</param>
		/// <returns>A SQl SELECT statement.</returns>
		protected string GetSelectStatement(PurchaseApprovalHistoryLoadSpan loadSpan, EntityQuery entityQuery) {
			ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder selectBuilder = new StringBuilder("SELECT ");

			string columnsToSelect = GetColumnsToSelect(loadSpan);
			selectBuilder.Append(columnsToSelect);
			
			if(entityQuery != null && entityQuery.EnablePaging) {
			  selectBuilder.Append(", ROW_NUMBER() OVER(ORDER BY ");
			  // Without a sort expression, rows are numbered by identifier, so page boundaries
			  // follow a unique column.
			  if(string.IsNullOrEmpty(entityQuery.SortExpression)) {
			    selectBuilder.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
			  } else {
			    selectBuilder.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			  }
			  selectBuilder.Append(") as RowNum");
			}

			selectBuilder.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			if(entityQuery != null) {
			  selectBuilder.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
			  selectBuilder.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}
						
		  // SQL Server rejects ORDER BY inside a derived table without TOP, so with paging the
		  // sort goes only into ROW_NUMBER() OVER.
		  if(entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging) {
		    selectBuilder.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
		  }		  
		  
		  if(entityQuery != null && entityQuery.EnablePaging) {
		    // When paging, the statement built so far becomes a derived table: SELECT columns FROM
		    // ( SELECT columns, ROW_NUMBER() ... ) as PURCHASE_APPROVAL_HISTORY WHERE RowNum
		    // BETWEEN .... The derived table takes the table name as its alias, so the
		    // table-qualified column list still resolves in the outer query.
		    selectBuilder.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
		    // StartRowIndex is zero-based and ROW_NUMBER is one-based. Example: StartRowIndex 20
		    // and MaximumRows 10 give RowNum BETWEEN 21 AND 30.
		    selectBuilder.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
		  }
		  		  
			return selectBuilder.ToString();
		}

		/// <summary>
		/// Generates a column select statement based on the supplied LoadSpan.
		/// </summary>
		/// <param name="loadSpan">Contains a list of properties to select.</param>
		/// <returns>A string containing a list of columns to be selected.</returns>
		protected string GetColumnsToSelect(PurchaseApprovalHistoryLoadSpan loadSpan) {
			StringBuilder columnsToSelect = new StringBuilder();
			// The identifier is always selected because the load methods build each entity from
			// it.
			columnsToSelect.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			// These conditions must stay identical to those in LoadFromReader, since a column read
			// there but not selected here fails at read time. Dirty properties are neither
			// selected nor read, so a load does not overwrite unsaved changes.
			if(loadSpan.CreatedDate.Load && loadSpan.CreatedDate.State != LoadSpanState.Dirty) {
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CreatedDate);
			}
			if(loadSpan.Entry.Load && loadSpan.Entry.State != LoadSpanState.Dirty) {
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Entry);
			}
			if(loadSpan.PurchaseNumber.Load && loadSpan.PurchaseNumber.State != LoadSpanState.Dirty) {
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PurchaseNumber);
			}
			if(loadSpan.Owner.Load && loadSpan.Owner.State != LoadSpanState.Dirty) {
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.OwnerIdentifier);
			}

			return columnsToSelect.ToString();
		}

		#endregion
		
		/// <summary>
    /// This class defines the data definitions.
    /// </summary>
    internal class DataDefinitionsBase {
      #region Column Definitions
      
      /// <summary>
      /// The Identifier column
      /// </summary>
		  public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int);
		  
		  /// <summary>
      /// The CreatedDate column
      /// </summary>
		  public static readonly ColumnInfo CreatedDateColumn = new ColumnInfo("DT_CREATED", ParameterType.DateTime, 8);
		  
		  /// <summary>
      /// The Entry column
      /// </summary>
		  public static readonly ColumnInfo EntryColumn = new ColumnInfo("ENTRY", ParameterType.Text);
		  
		  /// <summary>
      /// The PurchaseNumber column
      /// </summary>
		  public static readonly ColumnInfo PurchaseNumberColumn = new ColumnInfo("PURCHASE_NUMBER", ParameterType.NVarChar, 50);
		  
		  /// <summary>
      /// The OwnerIdentifier column
      /// </summary>
		  public static readonly ColumnInfo OwnerIdentifierColumn = new ColumnInfo("ID_OWNER", ParameterType.Int);

		  #endregion

      #region Misc. Data Definition Items
		  
		  /// <summary>
      /// The name of the database table the entities are persisted to.
      /// </summary>
		  public const string Table = "PURCHASE_APPROVAL_HISTORY";

		  /// <summary>
      /// The name of the Identifier column.
      /// </summary>
		  public const string Identifier = "ID";

		  /// <summary>
      /// The name of the CreatedDate column.
      /// </summary>
		  public const string CreatedDate = "DT_CREATED";

		  /// <summary>
      /// The name of the Entry column.
      /// </summary>
		  public const string Entry = "ENTRY";

		  /// <summary>
      /// The name of the PurchaseNumber column.
      /// </summary>
		  public const string PurchaseNumber = "PURCHASE_NUMBER";

		  /// <summary>
      /// The name of the OwnerIdentifier column.
      /// </summary>
		  public const string OwnerIdentifier = "ID_OWNER";
		  
		  #endregion
		  
		  #region Data Definition Methods

      /// <summary>
      /// Resolves a property name to its table column name in the current context.
      /// </summary>
      /// <param name="valueContainingPropertyName">A reference to a property name; example "Id" for EmployeeType.Id.</param>
      /// <param name="tableAlias">An alias for the table being filtered on.</param>
      /// <returns>A resolved name that can be used in a database query.</returns>
      /// <exception cref="NotSupportedException">Thrown if a supported tablename could not be found in "valueContainingPropertyName".</exception>
      public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias) {
        if(string.IsNullOrEmpty(tableAlias)) {
          tableAlias = Table;
        }
        string tableNameWithPrefix = tableAlias + ".";
		    if (valueContainingPropertyName.StartsWith("Owner.")) {
          valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", string.Empty);
          // The alias REPS__ID_OWNER must match the one built in AddJoinsForPropertyName, or the
          // resolved column refers to a table that was never joined. Example: "Owner.X" is
          // resolved by the representative provider as "X" against REPS__ID_OWNER.
          return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "REPS", OwnerIdentifier));
        } else if(valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier ")) {
		      return valueContainingPropertyName.Replace("Identifier", tableNameWithPrefix + Identifier);
		    } else if(valueContainingPropertyName.Equals("CreatedDate") || valueContainingPropertyName.StartsWith("CreatedDate ")) {
		      return valueContainingPropertyName.Replace("CreatedDate", tableNameWithPrefix + CreatedDate);
		    } else if(valueContainingPropertyName.Equals("Entry") || valueContainingPropertyName.StartsWith("Entry ")) {
		      return valueContainingPropertyName.Replace("Entry", tableNameWithPrefix + Entry);
		    } else if(valueContainingPropertyName.Equals("PurchaseNumber") || valueContainingPropertyName.StartsWith("PurchaseNumber ")) {
		      return valueContainingPropertyName.Replace("PurchaseNumber", tableNameWithPrefix + PurchaseNumber);
		    } else {
          // Any name without a branch here throws NotSupportedException back to the code building
          // the filter or sort.
          throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
        }
      }

      /// <summary>
      /// Finds a Table name and resolves any join requirements if the Table name is found
      /// in <paramref name="valueContainingPropertyName"/>.
      /// </summary>
      /// <param name="valueContainingPropertyName">A string value containing a property name.</param>
      /// <param name="joins">A list of joins that will be appended to if the Table name in <paramref name="valueContainingPropertyName"/> requires joins.</param>
      /// <param name="innerJoin">Whether the joins should be an INNER JOIN.</param>
      /// <param name="tableAlias">An alias for the table being filtered on.</param>
      public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias) {
				string joinTableAlias = null;
				if(string.IsNullOrEmpty(tableAlias)) {
				  tableAlias = Table;
				}

		    if (valueContainingPropertyName.StartsWith("Owner.")) {
          // This is the same alias as in ResolvePropertyName; a change here must be made there
          // too.
          joinTableAlias = string.Format("{0}__{1}", "REPS", OwnerIdentifier);
          // A join is added only once per alias, however many filter or sort terms refer to the
          // owner.
          if(joins.TrueForAll(value => !value.Contains(joinTableAlias))) {
		        // Example with innerJoin false and no alias given: " LEFT OUTER JOIN REPS AS
		        // REPS__ID_OWNER ON PURCHASE_APPROVAL_HISTORY.ID_OWNER = REPS__ID_OWNER.ID". The
		        // outer join keeps entries that have no owner.
		        joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "REPS", joinTableAlias, tableAlias, OwnerIdentifier, Identifier));
				  }
			    valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", string.Empty);
          // The rest of the path is passed on with the join alias, so any further joins the
          // representative needs chain off that alias.
          SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
		    }
      }
		  #endregion
		}
	}
}
#pragma warning restore 1591
