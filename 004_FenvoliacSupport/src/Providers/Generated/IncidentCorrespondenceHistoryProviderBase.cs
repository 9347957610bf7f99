namespace Fenvolia.cSupport.Providers.Generated
{
	using System;
	using System.Collections.Generic;
	using System.Text;
	using System.Data;
	using System.Data.SqlClient;

	using Fenvolia.Data.Access;
	using Fenvolia.Exceptions;
	using Fenvolia.LoggingManagement;

	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.LoadSpans;

	/// <summary>
	/// This is the base data-access provider for correspondence history rows. Every statement
	/// collects its parameters in DataAccessService and clears them afterwards, and each operation
	/// retries once after a deadlock.
	/// </summary>
	internal abstract class IncidentCorrespondenceHistoryProviderBase : ProviderBase
				{
		#region Methods

		/// <summary>
		/// Returns an populated instance of <see cref="Entities.IncidentCorrespondenceHistory"/> for the supplied identifier.
		/// </summary>
		/// <param name="identifier">The identifier of the entity to be loaded.</param>
		/// <param name="loadSpan">Used to determine which properties should be loaded.</param>
		/// <returns>An instance of <see cref="Entities.IncidentCorrespondenceHistory"/> that is populated with values from the data source.</returns>
		internal virtual Entities.IncidentCorrespondenceHistory Get(int identifier, IncidentCorrespondenceHistoryLoadSpan loadSpan)
					{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			// The entity starts with only its identifier and load span. Load fills it or throws
			// EntryNotFoundException when no row has that identifier.
			Entities.IncidentCorrespondenceHistory incidentCorrespondenceHistory = new Entities.IncidentCorrespondenceHistory(identifier, loadSpan);

			return Load(incidentCorrespondenceHistory);
					}

		/// <summary>
		/// Populate the <see cref="Entities.Generated.IncidentCorrespondenceHistoryBase"/> with values from the data source.
		/// </summary>
		/// <param name="incidentCorrespondenceHistory">An instance of <see cref="Entities.Generated.IncidentCorrespondenceHistoryBase"/> with at least an entity identifier.</param>
		internal virtual void Fill(Entities.Generated.IncidentCorrespondenceHistoryBase incidentCorrespondenceHistory)
		{
			Load(incidentCorrespondenceHistory);
		}

		/// <summary>
		/// Insert an instance of <see cref="Entities.IncidentCorrespondenceHistory"/> into the data source.
		/// The instance will be populated with it's identifier after the insert occurs.
		/// </summary>
		/// <param name="incidentCorrespondenceHistory">The <see cref="Entities.IncidentCorrespondenceHistory"/> to insert.</param>
		internal virtual void Insert(Entities.IncidentCorrespondenceHistory incidentCorrespondenceHistory)
		{
			this.Insert(incidentCorrespondenceHistory, true);
		}

		private void Insert(Entities.IncidentCorrespondenceHistory incidentCorrespondenceHistory, bool reTryOnSqlException)
		{
			ValidateEntity(incidentCorrespondenceHistory, "incidentCorrespondenceHistory", false);
			ValidateLoadSpan(incidentCorrespondenceHistory.LoadSpan, "incidentCorrespondenceHistory.LoadSpan");
			// The identifier stays 0 unless the INSERT completes and the output parameter is read.
			int identifier = 0;
			
			try
			{
				StringBuilder insertStatement = new StringBuilder("INSERT INTO " + DataDefinitionsBase.Table);

				if (incidentCorrespondenceHistory.LoadSpan.IsDirty)
						{
					insertStatement.Append(" (");
					StringBuilder valuesStatement = new StringBuilder(" VALUES (");
					
					if (incidentCorrespondenceHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
							{
						// DateTime.MinValue means "no date" for this entity and is written as
						// NULL. It also lies outside the range of the SQL Server datetime type.
						if (incidentCorrespondenceHistory.CreatedDate == DateTime.MinValue)
							{
							DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
							}
						else
							{
							DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, incidentCorrespondenceHistory.CreatedDate);
							}
						
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.CreatedDateColumn.Name);
						valuesStatement.Append("@CreatedDate,");
							}
					
					if (incidentCorrespondenceHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
							{
						if (incidentCorrespondenceHistory.Entry == null)
							{
							DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, DBNull.Value);
							}
						else
							{
							DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, incidentCorrespondenceHistory.Entry);
							}
						
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.EntryColumn.Name);
						valuesStatement.Append("@Entry,");
							}
					
					if (incidentCorrespondenceHistory.LoadSpan.IncidentNumber.State == LoadSpanState.Dirty)
							{
						if (incidentCorrespondenceHistory.IncidentNumber == null)
							{
							DataAccessService.AddParameter("@IncidentNumber", DataDefinitionsBase.IncidentNumberColumn, DBNull.Value);
							}
						else
							{
							DataAccessService.AddParameter("@IncidentNumber", DataDefinitionsBase.IncidentNumberColumn, incidentCorrespondenceHistory.IncidentNumber);
							}
						
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.IncidentNumberColumn.Name);
						valuesStatement.Append("@IncidentNumber,");
							}
					
					if (incidentCorrespondenceHistory.LoadSpan.Owner.State == LoadSpanState.Dirty)
							{
						// A representative that is not yet saved has no usable identifier, so the
						// row gets NULL instead.
						if (incidentCorrespondenceHistory.Owner == null || incidentCorrespondenceHistory.Owner.IsNew)
							{
							DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
							}
						else
							{
							DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, incidentCorrespondenceHistory.Owner.Identifier);
							}
						
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.OwnerIdentifierColumn.Name);
						valuesStatement.Append("@OwnerIdentifier,");
							}
					
					// Every column and every value is appended with a trailing comma, and the last
					// comma of each list is dropped here before the lists are closed.
					insertStatement.Remove(insertStatement.Length - 1, 1);
					valuesStatement.Remove(valuesStatement.Length - 1, 1);
					valuesStatement.Append(")");
					insertStatement.Append(")");
					insertStatement.Append(valuesStatement.ToString());
						}
					else
					{
					// When nothing is dirty, the row is created from the column defaults alone.
					insertStatement.Append(" DEFAULT VALUES");
					}

				// @identifier is an output parameter. SCOPE_IDENTITY() fills it with the identity
				// value created by this INSERT in the same batch, which is read back after
				// execution.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				insertStatement.Append(" SET @identifier = SCOPE_IDENTITY()");
				DataAccessService.Execute(CommandType.Text, insertStatement.ToString());
				DataAccessService.GetParameterValue("@identifier", out identifier);
					}
			catch(SqlException sqlException)
					{
				// 1205 is the SQL Server error number for a transaction chosen as deadlock victim.
				// The statement is run once more with retrying turned off, so a second deadlock is
				// rethrown; other SQL errors are rethrown at once.
				if (reTryOnSqlException && sqlException.Number == 1205) // There was a SQL deadlock error
						{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Error);
					
					// The parameter list is emptied first, because the second attempt adds the
					// same parameter names again.
					DataAccessService.ClearParameters();
					this.Insert(incidentCorrespondenceHistory, false);
					return;
						}
					else
					{
					throw;
					}
					}
			finally
				{
				// This runs after success, failure and the retry path, so no parameter outlives
				// this statement.
				DataAccessService.ClearParameters();
				}
			
			incidentCorrespondenceHistory.SetIdentifier(identifier);
					}

		/// <summary>
		/// Update the provided instance of <see cref="Entities.IncidentCorrespondenceHistory"/> into the data source.
		/// </summary>
		/// <param name="incidentCorrespondenceHistory">The <see cref="Entities.IncidentCorrespondenceHistory"/> to update.</param>
		internal virtual void Update(Entities.IncidentCorrespondenceHistory incidentCorrespondenceHistory)
		{
			this.Update(incidentCorrespondenceHistory, true);
		}

		private void Update(Entities.IncidentCorrespondenceHistory incidentCorrespondenceHistory, bool reTryOnSqlException)
		{
			ValidateEntity(incidentCorrespondenceHistory, "incidentCorrespondenceHistory");
			ValidateLoadSpan(incidentCorrespondenceHistory.LoadSpan, "incidentCorrespondenceHistory.LoadSpan");
			
			// Nothing to write; returning here also avoids building a SET clause with no columns.
			if (!incidentCorrespondenceHistory.LoadSpan.IsBaseDirty) 
				{
				return; 
				}

			StringBuilder updateStatement = new StringBuilder("UPDATE " + DataDefinitionsBase.Table + " SET ");

			try
				{
				if (incidentCorrespondenceHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
						{
					if (incidentCorrespondenceHistory.CreatedDate == DateTime.MinValue)
						{
						DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
						}
					else
						{
						DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, incidentCorrespondenceHistory.CreatedDate);
						}
					
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.CreatedDateColumn.Name, " = @CreatedDate,");
					}
				
				if (incidentCorrespondenceHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
						{
					DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, incidentCorrespondenceHistory.Entry);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.EntryColumn.Name, " = @Entry,");
					}
				
				if (incidentCorrespondenceHistory.LoadSpan.IncidentNumber.State == LoadSpanState.Dirty)
						{
					DataAccessService.AddParameter("@IncidentNumber", DataDefinitionsBase.IncidentNumberColumn, incidentCorrespondenceHistory.IncidentNumber);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.IncidentNumberColumn.Name, " = @IncidentNumber,");
					}
				
				if (incidentCorrespondenceHistory.LoadSpan.Owner.State == LoadSpanState.Dirty)
						{
					if (incidentCorrespondenceHistory.Owner.IsNew)
						{
						DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
						}
					else
						{
						DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, incidentCorrespondenceHistory.Owner.Identifier);
						}
					
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.OwnerIdentifierColumn.Name, " = @OwnerIdentifier,");
					}
				
				// This drops the trailing comma left by the last SET assignment.
				updateStatement.Remove(updateStatement.Length - 1, 1);
				updateStatement.Append(" WHERE " + DataDefinitionsBase.IdentifierColumn.Name + " = @identifier");

				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, incidentCorrespondenceHistory.Identifier);
				DataAccessService.Execute(CommandType.Text, updateStatement.ToString());
				}
			catch (SqlException sqlException)
				{
				if (reTryOnSqlException && sqlException.Number == 1205) // There was a SQL deadlock error
								{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Error);

					DataAccessService.ClearParameters();
					this.Update(incidentCorrespondenceHistory, false);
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

		/// <summary>
		/// Populate the provided instance of <see cref="Entities.IncidentCorrespondenceHistory"/> with values from the data source.
		/// </summary>
		/// <param name="incidentCorrespondenceHistory">The <see cref="Entities.IncidentCorrespondenceHistory"/> containing at least an identifier to load from.</param>
		protected Entities.IncidentCorrespondenceHistory Load(Entities.Generated.IncidentCorrespondenceHistoryBase incidentCorrespondenceHistory)
			{
			ValidateEntity(incidentCorrespondenceHistory, "incidentCorrespondenceHistory");

			EntityQuery query = new EntityQuery();
			// This condition refers to @identifier, which is added just below and stays registered
			// until the finally block. The retry inside the inner Load can reuse it because that
			// path does not clear parameters.
			query.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.IdentifierColumn.Name);

			try
				{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, incidentCorrespondenceHistory.Identifier);
				
				return Load(incidentCorrespondenceHistory, query);
				}
			finally
				{
				DataAccessService.ClearParameters();
				}
			}

		/// <summary>
		/// Populate the provided instance of <see cref="Entities.IncidentCorrespondenceHistory"/> with values from the data source.
		/// </summary>
		/// <param name="incidentCorrespondenceHistory">The <see cref="Entities.IncidentCorrespondenceHistory"/> containing at least an identifier to load from.</param>
		/// <param name="entityQuery">A query that expresses the filter, sort and order to be used when loading the entity.</param>
		protected Entities.IncidentCorrespondenceHistory Load(Entities.Generated.IncidentCorrespondenceHistoryBase incidentCorrespondenceHistory, EntityQuery entityQuery)
		{
			return this.Load(incidentCorrespondenceHistory, entityQuery, true);
		}

		/// <summary>
		/// The reader is closed in finally on every path, including after a rethrow.
		/// </summary>
		private Entities.IncidentCorrespondenceHistory Load(Entities.Generated.IncidentCorrespondenceHistoryBase incidentCorrespondenceHistory, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(incidentCorrespondenceHistory, "incidentCorrespondenceHistory");
			IDataReader reader = null;

			try
					{
				reader = GetReader(incidentCorrespondenceHistory.LoadSpan, entityQuery);

				if (reader != null && reader.Read())
						{
					// The entity passed in must actually be an
					// Entities.IncidentCorrespondenceHistory, or this cast throws.
					return LoadFromReader((Entities.IncidentCorrespondenceHistory)incidentCorrespondenceHistory, reader);
					}
				else
					{
					// An absent row is reported as an exception carrying the identifier, never as
					// a null result.
					EntryNotFoundException enfe = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					enfe.AdditionalInformation.Add("Identifier", incidentCorrespondenceHistory.Identifier.ToString());
					throw enfe;
					}
				}
			catch (SqlException sqlException)
				{
				if (reTryOnSqlException && sqlException.Number == 1205) // There was a SQL deadlock error
						{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Error);

					// The failed reader is closed before the second attempt opens a new one.
					if (reader != null)
							{
						reader.Close();
						}
					
					return this.Load(incidentCorrespondenceHistory, entityQuery, false);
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
		/// Only the first row of the query is used. When nothing matches, this overload returns
		/// null instead of throwing.
		/// </summary>
		protected Entities.IncidentCorrespondenceHistory Load(IncidentCorrespondenceHistoryLoadSpan loadSpan, EntityQuery entityQuery)
					{
			return this.Load(loadSpan, entityQuery, true);
					}

		private Entities.IncidentCorrespondenceHistory Load(IncidentCorrespondenceHistoryLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
					{
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			IDataReader reader = null;

			try
				{
				reader = GetReader(loadSpan, entityQuery);

				if (reader != null && reader.Read())
									{
					// The identifier column is always selected first by GetColumnsToSelect, and a
					// NULL identifier gives 0.
					return LoadFromReader(new Entities.IncidentCorrespondenceHistory(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.IdentifierColumn.Name, 0), loadSpan), reader);
									}

				return null;
									}
			catch (SqlException sqlException)
									{
				if (reTryOnSqlException && sqlException.Number == 1205) // There was a SQL deadlock error
													{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Error);

					if (reader != null)
													{
						reader.Close();
						}

					return this.Load(loadSpan, entityQuery, false);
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
			/// Gets a collection populated with new instances of <see cref="Entities.IncidentCorrespondenceHistory"/> from the data source.
			/// </summary>
			/// <param name="loadSpan">A group of flags indicating which properties should be loaded into new instances <see cref="Entities.IncidentCorrespondenceHistory"/>.</param>
			/// <param name="entityQuery">A query that expresses the filter, sort and order to be used when loading the entity collection.</param>
			/// <returns>An instance of <see cref="IncidentCorrespondenceHistoryCollection"/>.</returns> 
			protected virtual IncidentCorrespondenceHistoryCollection LoadCollection(IncidentCorrespondenceHistoryLoadSpan loadSpan, EntityQuery entityQuery)
			{
				// A query without its own SqlTimeout setting is not possible here, so 30 is used
				// when no query is given.
				if (entityQuery != null)
								{
					return this.LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
													}
				else
					{
					return this.LoadCollection(loadSpan, entityQuery, 30);
          }
        }

			/// <summary>
			/// Gets a collection populated with new instances of <see cref="Entities.IncidentCorrespondenceHistory"/> from the data source.
			/// </summary>
			/// <param name="loadSpan">A group of flags indicating which properties should be loaded into new instances <see cref="Entities.IncidentCorrespondenceHistory"/>.</param>
			/// <param name="entityQuery">A query that expresses the filter, sort and order to be used when loading the entity collection.</param>
			/// <param name="commandTimeout">The SQL command timeout value to apply when performing the data access operation.</param>
			/// <returns>An instance of <see cref="IncidentCorrespondenceHistoryCollection"/>.</returns>
			protected virtual IncidentCorrespondenceHistoryCollection LoadCollection(IncidentCorrespondenceHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
			{
				return this.LoadCollection(loadSpan, entityQuery, commandTimeout, true);
        }
        
			private IncidentCorrespondenceHistoryCollection LoadCollection(IncidentCorrespondenceHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
				{
				ValidateLoadSpan(loadSpan, "loadSpan");
				
				IDataReader reader = null;
				// When no rows match, an empty collection is returned, never null.
				IncidentCorrespondenceHistoryCollection incidentCorrespondenceHistoryCollection = new IncidentCorrespondenceHistoryCollection();
			
				try
					{
					reader = GetReader(loadSpan, entityQuery, commandTimeout);

					if (reader != null && reader.Read())
						{
						// IsLoading is set only while rows are being added, and an empty result
						// never changes it.
						incidentCorrespondenceHistoryCollection.IsLoading = true;
						Entities.IncidentCorrespondenceHistory incidentCorrespondenceHistory = null;

						do
							{
							incidentCorrespondenceHistory = new Entities.IncidentCorrespondenceHistory(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.IdentifierColumn.Name, 0), loadSpan);
							incidentCorrespondenceHistoryCollection.Add(LoadFromReader(incidentCorrespondenceHistory, reader));
							}
						while(reader.Read());
					
						incidentCorrespondenceHistoryCollection.IsLoading = false;
						}

					return incidentCorrespondenceHistoryCollection;
					}
				catch (SqlException sqlException)
						{
					if (reTryOnSqlException && sqlException.Number == 1205) // There was a SQL deadlock error
						{
						LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Error);
						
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
			/// Gets the count of objects that match the <paramref name="entityQuery"/> provided.
			/// </summary>
			/// <param name="entityQuery">A query that expresses the filter, sort and order to be used when getting the count.</param>
			/// <returns>The <see cref="Int32"/> number of objects that match the <paramref name="entityQuery"/> provided.</returns>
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
			/// Gets the count of objects that match the <paramref name="entityQuery"/> provided.
			/// </summary>
			/// <param name="entityQuery">A query that expresses the filter, sort and order to be used when getting the count.</param>
			/// <param name="commandTimeout">The SQL command timeout value to apply when performing the data access operation.</param>
			/// <returns>The <see cref="Int32"/> number of objects that match the <paramref name="entityQuery"/> provided.</returns>
			internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
				{
				return this.GetCollectionCount(entityQuery, commandTimeout, true);
				}

			/// <summary>
			/// The statement is rebuilt on the retry, since the recursive call starts again from
			/// the top.
			/// </summary>
			private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
				{
				StringBuilder countStatement = new StringBuilder();
				
				// Only joins and the WHERE clause are appended. Sorting and paging do not change a
				// count, so they are left out.
				countStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.IdentifierColumn.Name);	

			if (entityQuery != null)
						{
				countStatement.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				countStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
						}
			
				try
			{
					// COUNT returns an int in SQL Server, which makes this cast match the scalar
					// type.
					return (int) DataAccessService.ExecuteScalar(CommandType.Text, countStatement.ToString(), commandTimeout);
			}
				catch (SqlException sqlException)
				{
					if (reTryOnSqlException && sqlException.Number == 1205) // There was a SQL deadlock error
					{
						LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Error);
						
						return GetCollectionCount(entityQuery, commandTimeout, false);
					}
						else
						{
						throw;
						}
					}
			}

			#region IDataReader Wrappers

		/// <summary>
			/// Returns a <see cref="IDataReader"/> that reads from a view containing data for <see cref="Entities.IncidentCorrespondenceHistory"/> instances
		/// referenced from elsewhere in the data source.
		/// </summary>
			/// <param name="loadSpan">Used to determine which properties should be loaded.</param>
		/// <param name="entityQuery">A query that expresses the filter, sort and order to be used when loading the entity.</param>
		/// <returns><see cref="IDataReader"/>that reads from a view containing data for <see cref="Entities.IncidentCorrespondenceHistory"/> instances</returns>
			protected IDataReader GetReader(IncidentCorrespondenceHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
                // This overload always passes 30 and ignores entityQuery.SqlTimeout. The
                // single-entity Load methods read through it.
                return GetReader(loadSpan, entityQuery, 30);
			}

		/// <summary>
		/// Returns a <see cref="IDataReader"/> that reads from a view containing data for <see cref="Entities.IncidentCorrespondenceHistory"/> instances
		/// referenced from elsewhere in the data source.
		/// </summary>
			/// <param name="loadSpan">Used to determine which properties should be loaded.</param>
		/// <param name="entityQuery">A query that expresses the filter, sort and order to be used when loading the entity.</param>
		/// <returns><see cref="IDataReader"/>that reads from a view containing data for <see cref="Entities.IncidentCorrespondenceHistory"/> instances</returns>
			/// <param name="commandTimeout">The SQL command timeout value to apply when performing the data access operation.</param>
			protected IDataReader GetReader(IncidentCorrespondenceHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			string selectStatement = GetSelectStatement(loadSpan, entityQuery);
			
				DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);
			
			return reader;
			}

			#endregion
			  
		/// <summary>
		/// Returns a <see cref="Entities.IncidentCorrespondenceHistory">Entities.IncidentCorrespondenceHistory</see> poulated with data from the current reader state.
		/// </summary>
			/// <param name="incidentCorrespondenceHistory">The <see cref="Entities.IncidentCorrespondenceHistory"/> containing at least an identifier to load from.</param>
		/// <param name="reader">The <see cref="IDataReader"/> to read data from.</param>
		/// <returns>A <see cref="Entities.IncidentCorrespondenceHistory">Entities.IncidentCorrespondenceHistory</see>.</returns>
			protected Entities.IncidentCorrespondenceHistory LoadFromReader(Entities.IncidentCorrespondenceHistory incidentCorrespondenceHistory, IDataReader reader)
		{
			ValidateEntity(incidentCorrespondenceHistory, "incidentCorrespondenceHistory");

			// When the load span does not load properties, the entity comes back with only its
			// identifier set.
			if (incidentCorrespondenceHistory.LoadSpan.LoadProperties)
						{
				incidentCorrespondenceHistory.SetLoadingStatus(true);
				
				// Dirty properties are skipped so unsaved values in memory are not overwritten.
				// These conditions must match the ones in GetColumnsToSelect, because a property
				// read here is only in the reader if that method selected its column.
				if (incidentCorrespondenceHistory.LoadSpan.CreatedDate.Load && incidentCorrespondenceHistory.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
					{
					incidentCorrespondenceHistory.CreatedDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CreatedDateColumn.Name, DateTime.MinValue);
					}
				
				if (incidentCorrespondenceHistory.LoadSpan.Entry.Load && incidentCorrespondenceHistory.LoadSpan.Entry.State != LoadSpanState.Dirty)
					{
					incidentCorrespondenceHistory.Entry = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.EntryColumn.Name, string.Empty);
					}
				
				if (incidentCorrespondenceHistory.LoadSpan.IncidentNumber.Load && incidentCorrespondenceHistory.LoadSpan.IncidentNumber.State != LoadSpanState.Dirty)
					{
					incidentCorrespondenceHistory.IncidentNumber = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.IncidentNumberColumn.Name, string.Empty);
					}
				
				int ownerIdentifier = 0;
				
				if (incidentCorrespondenceHistory.LoadSpan.Owner.Load && incidentCorrespondenceHistory.LoadSpan.Owner.State != LoadSpanState.Dirty)
							{
					ownerIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.OwnerIdentifierColumn.Name, 0);
					
					// A positive identifier replaces the owner only when it differs, so an owner
					// instance already attached for the same representative is kept. A NULL column
					// reads as 0 and leaves an empty, new representative.
					if (ownerIdentifier > 0)
						{
						if (ownerIdentifier != incidentCorrespondenceHistory.Owner.Identifier)
							{
							incidentCorrespondenceHistory.Owner = new Entities.SupportRepresentative(ownerIdentifier);
							}
						}
					else
						{
						incidentCorrespondenceHistory.Owner = new Entities.SupportRepresentative();
						}
							}
				
				incidentCorrespondenceHistory.SetLoadingStatus(false);
						}

			return incidentCorrespondenceHistory;
		}

			#region SELECT and Column String Functions

			/// <summary>
			/// Creates a SQL select statement containing the columns and views required to perform a load, based on the load span specified.
			/// </summary>
			/// <param name="loadSpan">Used to determine which properties should be loaded.</param>
			/// <param name="entityQuery">A query that expresses the filter, sort and order to be used when loading the entity.</param>
			/// <returns>A select statement appropriate for the specified load context.</returns>
			protected string GetSelectStatement(IncidentCorrespondenceHistoryLoadSpan loadSpan, EntityQuery entityQuery)
						{
			ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder selectStatement = new StringBuilder("SELECT ");
			
			string columnsToSelectStatement = GetColumnsToSelect(loadSpan);
			selectStatement.Append(columnsToSelectStatement);
			
			// When paging, each row is numbered by the sort expression, or by identifier when none
			// is given. The ORDER BY then lives inside OVER, and the separate ORDER BY below is
			// skipped.
			if (entityQuery != null && entityQuery.EnablePaging)
						{
				selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");
				
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
					{
					selectStatement.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.IdentifierColumn.Name));
					}
				else
					{
					selectStatement.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));	
					}			
				
				selectStatement.Append(") as RowNum");
						}
			
			selectStatement.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			if (entityQuery != null)
						{
				selectStatement.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				selectStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
						}
			
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
						{
				selectStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
						}
			
			if (entityQuery != null && entityQuery.EnablePaging)
						{
				// This wraps everything built so far as a derived table, selecting the same
				// columns and dropping RowNum.
				selectStatement.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelectStatement));
				// The derived table is aliased with the table name so that the column list,
				// qualified as INCIDENT_CORRESPONDENCE_HISTORY.column, still resolves in the outer
				// SELECT. The outer query keeps only rows StartRowIndex + 1 through StartRowIndex
				// + MaximumRows; for example, a StartRowIndex of 20 and a MaximumRows of 10 gives
				// rows 21 to 30.
				selectStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
						}
			
			return selectStatement.ToString();
						}

		/// <summary>
		/// Returns a string containing the column names required to populate the properties specified by this load span.
		/// </summary>
		/// <param name="loadSpan">Used to determine which properties should be loaded.</param>
		/// <returns></returns>
			protected string GetColumnsToSelect(IncidentCorrespondenceHistoryLoadSpan loadSpan)
		{
			StringBuilder columnsToSelectStatement = new StringBuilder();

			// The identifier is always selected, because every entity is constructed from it
			// before its other properties are read.
			columnsToSelectStatement.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.IdentifierColumn.Name);
			
			// This keeps the same Load and not-Dirty rule as LoadFromReader. Selecting a column
			// there that is not added here leaves the reader without it.
			if (loadSpan.CreatedDate.Load && loadSpan.CreatedDate.State != LoadSpanState.Dirty)
						{
				columnsToSelectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CreatedDateColumn.Name);
						}
			
			if (loadSpan.Entry.Load && loadSpan.Entry.State != LoadSpanState.Dirty)
						{
				columnsToSelectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.EntryColumn.Name);
						}
			
			if (loadSpan.IncidentNumber.Load && loadSpan.IncidentNumber.State != LoadSpanState.Dirty)
						{
				columnsToSelectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.IncidentNumberColumn.Name);
						}
			
			if (loadSpan.Owner.Load && loadSpan.Owner.State != LoadSpanState.Dirty)
						{
				columnsToSelectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.OwnerIdentifierColumn.Name);
						}
			
			return columnsToSelectStatement.ToString();
		}

		#endregion

		#endregion

		#region Inner Classes

		/// <summary>
		/// This class maps entity properties to the table and column names, and resolves query
		/// property names and joins for them.
		/// </summary>
		internal class DataDefinitionsBase
			{
			#region Table Info

			/// <summary>
			/// The name of the table in the database that this provider uses.
			/// </summary>
			public const string Table = "INCIDENT_CORRESPONDENCE_HISTORY";

			#endregion

			#region Column Info

			/// <summary>
			/// Contains information used when reading and writing to columns that map to the <See cref="Entities.IncidentCorrespondenceHistory">Entities.IncidentCorrespondenceHistory</See>.<see cref="Entities.IncidentCorrespondenceHistory.Identifier">Identifier</see> property.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);

			/// <summary>
			/// These names duplicate the ColumnInfo names above and are the ones
			/// ResolvePropertyName and AddJoinsForPropertyName use, so a column rename must change
			/// both.
			/// </summary>
			public const string Identifier = "ID";
			
			/// <summary>
			/// Contains information used when reading and writing to columns that map to the <See cref="Entities.IncidentCorrespondenceHistory">Entities.IncidentCorrespondenceHistory</See>.<see cref="Entities.IncidentCorrespondenceHistory.CreatedDate">CreatedDate</see> property.
			/// </summary>
			public static readonly ColumnInfo CreatedDateColumn = new ColumnInfo("DT_CREATED", ParameterType.DateTime, 8);

			public const string CreatedDate = "DT_CREATED";
			
			/// <summary>
			/// Contains information used when reading and writing to columns that map to the <See cref="Entities.IncidentCorrespondenceHistory">Entities.IncidentCorrespondenceHistory</See>.<see cref="Entities.IncidentCorrespondenceHistory.Entry">Entry</see> property.
			/// </summary>
			public static readonly ColumnInfo EntryColumn = new ColumnInfo("ENTRY", ParameterType.String);

			public const string Entry = "ENTRY";
			
			/// <summary>
			/// Contains information used when reading and writing to columns that map to the <See cref="Entities.IncidentCorrespondenceHistory">Entities.IncidentCorrespondenceHistory</See>.<see cref="Entities.IncidentCorrespondenceHistory.IncidentNumber">IncidentNumber</see> property.
			/// </summary>
			public static readonly ColumnInfo IncidentNumberColumn = new ColumnInfo("INCIDENT_NUMBER", ParameterType.AnsiString, 50);

			public const string IncidentNumber = "INCIDENT_NUMBER";
			
			/// <summary>
			/// Contains information used when reading and writing to columns that map to the <See cref="Entities.IncidentCorrespondenceHistory">Entities.IncidentCorrespondenceHistory</See>.<see cref="Entities.IncidentCorrespondenceHistory.Owner">Owner</see> property.
			/// </summary>
			public static readonly ColumnInfo OwnerIdentifierColumn = new ColumnInfo("ID_OWNER", ParameterType.Int32);

			public const string OwnerIdentifier = "ID_OWNER";
			
			#endregion

			#region Property Name Resolution

			/// <summary>
			/// Resolves property names used in entity queries to their data source column name counterparts.
			/// </summary>
			/// <param name="valueContainingPropertyName">A value that contains a property name needing resolution.</param>
			/// <param name="tableAlias">A value specifying the table alias or an empty string if not using alias.</param>
			/// <returns>The resolved property name.</returns>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
				{
				// An empty alias falls back to the table name, giving for example
				// "INCIDENT_CORRESPONDENCE_HISTORY.ID".
				if (string.IsNullOrEmpty(tableAlias))
					{
					tableAlias = Table;
					}
				
				string aliasOrTable = tableAlias + ".";
				
				// An "Owner." path resolves against the representative's columns under the alias
				// REPS__ID_OWNER. AddJoinsForPropertyName builds the same alias, and the two must
				// stay equal or the resolved column names no longer match the join.
				if (valueContainingPropertyName.StartsWith("Owner."))
					{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", string.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "REPS", OwnerIdentifier));
					}
				
				// The exact name matches a plain property, and the name followed by a space
				// carries a sort direction. For example, "CreatedDate DESC" becomes
				// "INCIDENT_CORRESPONDENCE_HISTORY.DT_CREATED DESC". Replace rewrites every
				// occurrence of the name in the value.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
					{
					return valueContainingPropertyName.Replace("Identifier", aliasOrTable + Identifier);
					}
				
				if (valueContainingPropertyName.Equals("CreatedDate") || valueContainingPropertyName.StartsWith("CreatedDate "))
					{
					return valueContainingPropertyName.Replace("CreatedDate", aliasOrTable + CreatedDate);
					}
				
				if (valueContainingPropertyName.Equals("Entry") || valueContainingPropertyName.StartsWith("Entry "))
					{
					return valueContainingPropertyName.Replace("Entry", aliasOrTable + Entry);
					}
				
				if (valueContainingPropertyName.Equals("IncidentNumber") || valueContainingPropertyName.StartsWith("IncidentNumber "))
					{
					return valueContainingPropertyName.Replace("IncidentNumber", aliasOrTable + IncidentNumber);
					}
				
				// Any other name, including a bare "Owner", is rejected rather than passed into
				// the SQL text.
				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
				}

			/// <summary>
			/// Adds joins to the join list based on the content of
			/// </summary>
			/// <param name="valueContainingPropertyName">A value that contains a property name needing potential join resolution.</param>
			/// <param name="joins">A generic list of strings containing joins.  Add to this list if necessary to support the provided property name.</param>
			/// <param name="innerJoin">A value indicating whether to use inner joins where possible.  If false, left outer joins will be used.</param>
			/// <param name="tableAlias">A value specifying the table alias or an empty string if not using an alias.</param>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
							{
				string joinTableAlias = null;
				
				if (string.IsNullOrEmpty(tableAlias))
					{
					tableAlias = Table;
					}
				
				if (valueContainingPropertyName.StartsWith("Owner."))
					{
					joinTableAlias = string.Format("{0}__{1}", "REPS", OwnerIdentifier);
					
					// The join is added only once per alias, however many Owner paths the query
					// uses. The check is a substring test over the existing join strings.
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
						{
						// With no alias and innerJoin false, this reads " LEFT OUTER JOIN REPS AS
						// REPS__ID_OWNER ON INCIDENT_CORRESPONDENCE_HISTORY.ID_OWNER =
						// REPS__ID_OWNER.ID".
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "REPS", joinTableAlias, tableAlias, OwnerIdentifier, Identifier));
						}
				
					valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", string.Empty);
					// The rest of the path is handed to the representative's definitions with the
					// join alias as its table alias, so deeper paths can add their own joins.
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
					}
					}
			#endregion
			}

		#endregion
	}
}
